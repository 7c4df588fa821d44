/*
 * Gives every test one Test state object that the runner reads through ITestExecutor; the generic
 * subclass creates that object with new() and exposes it to test code under its concrete type.
 */
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

internal abstract class TestExecutor : ITestExecutor
{
    public abstract Task Execute(CancellationToken cancellationToken);

    public Test State { get; }

    protected TestExecutor(Test state)
    {
        State = state;
    }
}

internal interface ITestExecutor
{
    Test State { get; }
    Task Execute(CancellationToken cancellationToken);
}

internal abstract class TestExecutor<TTestState>: TestExecutor
    where TTestState : Test, new()
{
    /// <summary>
    /// The cast always succeeds, because the constructor below hands the base a fresh TTestState.
    /// </summary>
    protected new TTestState State => (TTestState)base.State;
    protected TestExecutor() : base(new TTestState())
    {
    }
}
