/*
 * Creates the BitLocker, license, update, settings, localization and email backup services, then
 * runs the app through three DispatcherTimers: a drive scan every 10 seconds, an update check
 * every 30 seconds and a 5-second timer that closes the info bar. Startup work that needs the
 * visual tree (UI strings, license, diagnostics, update check, welcome screen) waits until the
 * root grid has loaded and is then queued onto the dispatcher. A BitLocker state-change event
 * shortens the scan interval to 100 ms, so the change shows without waiting out the 10 seconds.
 * Dialogs all pass through ShowDialogAsync, and ShowToast may be called from any thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Input;
using Windows.Foundation;
using Windows.UI.Text;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using WinRT;
using WinRT.Interop;
using BitCheck.Models;
using BitCheck.Services;
using BitCheck.Controls;
using BitCheck.Helpers;

namespace BitCheck
{
    public sealed partial class MainWindow : Window
    {
        private readonly BitLockerService _bitLockerService;
        private readonly LicenseService _licenseService;
        private readonly UpdateService _updateService;
        private readonly SettingsService _settingsService;
        private readonly LocalizationService _localizationService;
        private readonly EmailBackupService _emailBackupService;
        
        private LicenseType _currentLicense = LicenseType.Free;
        private List<DriveCard> _driveCards = new();
        private string _machineHash;
        /// <summary>
        /// Initial and maximum count are both one, so only one holder can be inside at a time.
        /// </summary>
        private SemaphoreSlim _scanSemaphore = new(1, 1);
        private readonly SemaphoreSlim _dialogLock = new(1, 1);
        private Dictionary<string, bool> _lastEncryptedStates = new();
        private string _trayStateKey = "";
        private IntPtr _trayStateIcon;
        private bool _isAppClosing = false;
        /// <summary>
        /// Volatile, so a write on one thread is seen by reads on other threads instead of a cached
        /// copy.
        /// </summary>
        private volatile bool _ongoingScan = false;
        /// <summary>
        /// MinValue is earlier than any real clock time, so it starts out in the past.
        /// </summary>
        private DateTime _notificationsPausedUntil = DateTime.MinValue;
        private string _lastReportSignature = "";
        private DateTime _lastReportTime = DateTime.MinValue;
        private bool _firstScanDone = false;
        private DateTime _lastScanTime;
        private DispatcherTimer? _monitoringTimer;
        private DispatcherTimer? _updateCheckTimer;
        private DispatcherTimer? _infoBarTimer;
        private AppWindow? _appWindow;
        private IntPtr _hWnd;
        private NativeInterop.SUBCLASSPROC? _traySubclassProc;
        private bool _trayIconRemoved = false;
        private bool _trayIconAdded = false;
        private bool _realExit = false;
        private bool _updateDialogShown = false;
        private string _pendingUpdateVersion;
        private string _pendingUpdateUrl;
        private string? _pendingUpdateChangelog;
        private string? _notificationUrl;
        private readonly HashSet<string> _notifiedThisSession = new();
        private TypedEventHandler<AppWindow, AppWindowClosingEventArgs>? _appWindowClosingHandler;
        private bool _fitHooked = false;
        private bool _fitPending = false;

        private enum HeroAction { ShowDashboard, ScanAgain, Protect, SaveKey, Backup, ViewKey, Defend, SetupPin, SetupRecovery, Upgrade, Troubleshoot, None, SaveKeys, CreateKey, Retry, LearnMore, Restart, Elevate, EnableEncryption }
        private HeroAction _heroAction;
        private DriveCard? _heroFocus;
        private bool _serverAlertShown;

        /// <summary>
        /// The int-to-byte casts run unchecked by default, so values outside 0–255 wrap; for
        /// example, 256 becomes 0.
        /// </summary>
        private static Windows.UI.Color Argb(int a, int r, int g, int b)
            => Windows.UI.Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);
        /// <summary>
        /// Alpha is fixed at 255, so every brush made here is fully opaque.
        /// </summary>
        private static SolidColorBrush Brush(int r, int g, int b) => new(Argb(255, r, g, b));

        /// <summary>
        /// Falls back to the key itself when the service is null or returns null, so L("Ok") gives
        /// "Ok" when no translation is found.
        /// </summary>
        private string L(string key) => _localizationService?.GetString(key) ?? key;

        public MainWindow()
        {
            InitializeComponent();
            _bitLockerService = new BitLockerService();
            _licenseService = new LicenseService();
            _updateService = new UpdateService();
            _settingsService = new SettingsService();
            _updateService.SetLicenseService(_licenseService);
            _emailBackupService = new EmailBackupService();
            // The settings service must already exist, because the language comes from its stored
            // settings.
            _localizationService = new LocalizationService(_settingsService.GetSettings().Language);
            _machineHash = _updateService.GetMachineHash();
            NotificationService.Initialize(OnNotificationInvoked);

            // TryEnqueue puts the startup work on the dispatcher queue instead of running it
            // inside the Loaded handler.
            RootGrid.Loaded += (s, e) =>
            {
                DispatcherQueue.TryEnqueue(() =>
                {
                    RefreshUIStrings();
                    LoadLicense();
                    LogStartupDiagnostics();
                    CheckUpdates();
                    ShowWelcomeIfFirstRun();
                });
            };

            Title = "BitCheck";
            SetHeroScanning();
            LoadSettings();
            // Set after LoadSettings, from the same settings object that the rest of startup
            // reads.
            LogService.Enabled = _settingsService.GetSettings().EnableLogging;
            EnsureWindowSize();
            SetupTrayIcon();

            _monitoringTimer = new DispatcherTimer();
            _monitoringTimer.Interval = TimeSpan.FromSeconds(10);
            _monitoringTimer.Tick += async (s, e) => await UpdateDrivesAsync(false);

            // The event comes from WMI monitoring and may arrive off the UI thread, while a
            // DispatcherTimer belongs to its own dispatcher, so the timer is only touched inside
            // TryEnqueue.
            _bitLockerService.OnBitLockerStateChanged += () =>
            {
                LogService.Trace("WMI Event: Triggering immediate Drive Refresh.");
                DispatcherQueue.TryEnqueue(() =>
                {
                    if (_monitoringTimer != null)
                    {
                        // Restarting at 100 ms makes the next tick, and so the next scan, come
                        // almost at once instead of up to 10 seconds later.
                        _monitoringTimer.Stop();
                        _monitoringTimer.Interval = TimeSpan.FromMilliseconds(100);
                        _monitoringTimer.Start();
                    }
                });
            };
            // Monitoring starts only after the handler is attached, so an early state change still
            // reaches it.
            _bitLockerService.StartEventMonitoring();

            _updateCheckTimer = new DispatcherTimer();
            _updateCheckTimer.Interval = TimeSpan.FromSeconds(30);
            _updateCheckTimer.Tick += (s, e) => CheckUpdates();

            _infoBarTimer = new DispatcherTimer();
            _infoBarTimer.Interval = TimeSpan.FromSeconds(5);
            _infoBarTimer.Tick += InfoBarTimer_Tick;

            CreateDesktopShortcutIfNeeded();
        }

        /// <summary>
        /// A one-button dialog; its text wraps at 440 pixels, and the close label defaults to the
        /// localized "Ok".
        /// </summary>
        private Task<ContentDialogResult> ShowMessageAsync(string title, string message, string? closeText = null)
        {
            var dlg = new ContentDialog
            {
                Title = title,
                Content = new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 440 },
                CloseButtonText = closeText ?? L("Ok"),
            };
            return ShowDialogAsync(dlg);
        }

        /// <summary>
        /// Making Primary the default button means Enter confirms; the close label defaults to the
        /// localized "Cancel".
        /// </summary>
        private Task<ContentDialogResult> ShowConfirmAsync(string title, string message, string primary, string? close = null)
        {
            var dlg = new ContentDialog
            {
                Title = title,
                Content = new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 440 },
                PrimaryButtonText = primary,
                CloseButtonText = close ?? L("Cancel"),
                DefaultButton = ContentDialogButton.Primary,
            };
            return ShowDialogAsync(dlg);
        }

        private void ShowToast(string message, InfoBarSeverity severity = InfoBarSeverity.Informational)
        {
            // Runs straight away on the UI thread; from any other thread it is queued, because the
            // InfoBar may only be changed on its own thread.
            if (DispatcherQueue.HasThreadAccess) DoShow(); else DispatcherQueue.TryEnqueue(DoShow);

            void DoShow()
            {
                // Returns quietly if the InfoBar does not exist yet, which leaves the timer
                // unchanged.
                if (GlobalInfoBar == null) return;
                
                // Stopping and then starting restarts the auto-dismiss countdown, so every new
                // message stays up for the full interval.
                _infoBarTimer?.Stop();
                GlobalInfoBar.Severity = severity;
                GlobalInfoBar.Message = message;
                GlobalInfoBar.IsOpen = true;
                
                _infoBarTimer?.Start();
            }
        }

        private void InfoBarTimer_Tick(object? sender, object e)
        {
            // Stopping on the first tick makes each message close once, after the 5-second
            // interval, instead of repeating.
            _infoBarTimer?.Stop();
            if (GlobalInfoBar != null) GlobalInfoBar.IsOpen = false;
        }

        private static void OpenUrl(string url)
        {
            // UseShellExecute lets the shell open the URL with its default handler; a failure is
            // logged and not thrown.
            try { Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }); }
            catch (Exception ex) { LogService.Error($"Failed to open URL {url}: {ex.Message}"); }
        }

        public void HideOnStartup()
        {
            try
            {
                if (_appWindow == null) return;
                // The window is hidden only while the tray icon exists, so it can still be brought
                // back from there; otherwise it is minimized to the taskbar.
                if (_trayIconAdded && !_trayIconRemoved) _appWindow.Hide();
                else if (_appWindow.Presenter is OverlappedPresenter p) p.Minimize();
                LogService.Info("Started minimized (logon task).");
            }
            catch (Exception ex) { LogService.Warning($"HideOnStartup failed: {ex.Message}"); }
        }

        /// <summary>
        /// Imported from user32 to get the handle of the window that currently has the foreground.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern nint GetForegroundWindowNative();
    }
}
