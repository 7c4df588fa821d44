/*
 * Entry point that runs App inside a single-instance guard named
 * "LiveStats.ALTAVAN.InArenaUtility", and disposes the guard once Run returns.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Processes;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Processes.Wpf;
using System;
using System.Windows;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility
{
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            using (SingleInstanceManager.Initialize(GetSingleInstanceManagerSetup()))
            {
                var app = new App();
                app.InitializeComponent();
                app.Run();
            }
        }

        /// <summary>
        /// When a later launch hands over its arguments, they are ignored and the existing main
        /// window is activated through the application dispatcher. A failed hand-over is shown in a
        /// message box.
        /// </summary>
        private static SingleInstanceManagerSetup GetSingleInstanceManagerSetup()
        {
            return new SingleInstanceManagerSetup("LiveStats.ALTAVAN.InArenaUtility")
            {
                ArgumentsHandler = (args) => Application.Current.MainWindow?.Activate(),
                ArgumentsHandlerInvoker = new ApplicationDispatcherInvoker(),
                DeliveryFailureNotification = (ex) => MessageBox.Show(ex.Message, "An error occured."),
            };
        }
    }
}
