using BitCheck.Services;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;

namespace BitCheck
{
    public partial class App : Application
    {
        private MainWindow? _window;

        public App()
        {
            InitializeComponent();
        }

        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            _window = new MainWindow();
            _window.Activate();
            // The logon task starts the app in the background, in the tray.
            if (Environment.GetCommandLineArgs().Skip(1).Contains(StartupService.StartArgument, StringComparer.OrdinalIgnoreCase))
                _window.HideOnStartup();
        }

        /// <summary>
        /// With --cli the app runs one operation for a script and exits with its code; no window is
        /// created. Otherwise it starts the WinUI app.
        /// </summary>
        [STAThread]
        private static int Main()
        {
            var args = Environment.GetCommandLineArgs();
            if (CliService.IsCliLaunch(args))
            {
                LogService.Enabled = new SettingsService().GetSettings().EnableLogging;
                bool elevated;
                // Off Windows the check throws: that reads as not elevated.
                try { elevated = new BitLockerService().CheckAdminRights(); }
                catch { elevated = false; }
                return CliService.Run(args, elevated);
            }

            WinRT.ComWrappersSupport.InitializeComWrappers();
            Application.Start(p =>
            {
                SynchronizationContext.SetSynchronizationContext(
                    new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread()));
                new App();
            });
            return 0;
        }
    }
}
