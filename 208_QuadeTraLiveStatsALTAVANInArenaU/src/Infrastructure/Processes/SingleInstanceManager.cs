using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Processes
{
    /// <summary>
    /// Keeps one instance of the application per user. The first launch owns a named mutex and
    /// listens on a named pipe; a later launch sends its command-line arguments through the pipe
    /// and ends its process.
    /// </summary>
    public sealed class SingleInstanceManager : IDisposable
    {
        private readonly SingleInstanceManagerSetup setup;
        private readonly Mutex mutex;
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

        private SingleInstanceManager(SingleInstanceManagerSetup setup, Mutex mutex)
        {
            this.setup = setup;
            this.mutex = mutex;
            Task.Run(ListenAsync);
        }

        /// <summary>
        /// Returns in the first instance only; any later instance exits here.
        /// </summary>
        public static IDisposable Initialize(SingleInstanceManagerSetup setup)
        {
            var mutex = new Mutex(true, setup.Name + ".Mutex", out var isFirstInstance);
            if (isFirstInstance)
                return new SingleInstanceManager(setup, mutex);

            mutex.Dispose();
            try
            {
                using (var client = new NamedPipeClientStream(".", setup.Name, PipeDirection.Out))
                using (var writer = new StreamWriter(client))
                {
                    client.Connect(5000);
                    writer.Write(string.Join("\n", Environment.GetCommandLineArgs(), 1, Environment.GetCommandLineArgs().Length - 1));
                }
            }
            catch (Exception ex)
            {
                setup.DeliveryFailureNotification?.Invoke(ex);
            }
            Environment.Exit(0);
            return null;
        }

        private async Task ListenAsync()
        {
            while (!cancellation.IsCancellationRequested)
            {
                try
                {
                    using (var server = new NamedPipeServerStream(setup.Name, PipeDirection.In))
                    {
                        await server.WaitForConnectionAsync(cancellation.Token);
                        using (var reader = new StreamReader(server))
                        {
                            var text = await reader.ReadToEndAsync();
                            var args = text.Length == 0 ? new string[0] : text.Split('\n');
                            if (setup.ArgumentsHandlerInvoker != null)
                                setup.ArgumentsHandlerInvoker.Invoke(() => setup.ArgumentsHandler?.Invoke(args));
                            else
                                setup.ArgumentsHandler?.Invoke(args);
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                catch (IOException)
                {
                    // A launch that broke off while sending; the next one is awaited.
                }
            }
        }

        public void Dispose()
        {
            cancellation.Cancel();
            mutex.ReleaseMutex();
            mutex.Dispose();
        }
    }
}
