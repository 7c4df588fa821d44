/*
 * Qualifiers that may apply to a foul. They are held as an array on the foul attributes, so
 * several can combine, such as Shooting with OneAndOne. Unknown is zero.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Fouls
{
    public enum FoulQualifier
    {
        Unknown,
        Double,
        ClassA,
        ClassB,
        Direct,
        Indirect,
        GameDisqualification,
        Fighting,
        Bench,
        Coach,
        CancelledFreeThrows,
        Offensive,
        Shooting,
        NonShooting,
        LooseBall,
        Administrative,
        ContactDeadBall,
        Lifting,
        Delay,
        OneAndOne,
    }
}
