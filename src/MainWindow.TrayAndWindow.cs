/*
 * Gives the main window a notification-area presence and manages its size, close behaviour,
 * license-dependent startup state and localized text. SetupTrayIcon subclasses the window, adds
 * the tray icon and makes the close button hide the window instead of closing it. TrayWndProc then
 * routes tray clicks to RestoreWindow, a status balloon or the native context menu. The flags
 * _trayIconAdded, _trayIconRemoved and _realExit are shared by setup, teardown, the close handler
 * and the menu's exit command, and decide whether a close hides or ends the process.
 * UpdateTrayState needs SetupTrayIcon to have succeeded first, because it only modifies an icon
 * that is already present.
 */
using BitCheck.Controls;
using BitCheck.Helpers;
using BitCheck.Models;
using BitCheck.Services;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Media.Imaging;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.Json;
using Windows.Management.Deployment;
using WinRT.Interop;

namespace BitCheck
{
    public sealed partial class MainWindow : Window
    {
        // ----- Tray callback message and menu command ids -----
        private const int TrayCallbackMessage = 1025;
        /// <summary>
        /// Menu item ids that TrackPopupMenu returns for the chosen entry. A dismissed menu returns
        /// 0, which matches no case. The status item is added grayed, so its id is never returned.
        /// </summary>
        private const int TrayCmdStatus = 1000;
        private const int TrayCmdOpen = 1001;
        private const int TrayCmdExit = 1002;
        private const int TrayCmdCheckNow = 1003;
        private const int TrayCmdPause = 1004;
        private const int TrayCmdProtect = 1005;
        private const int TrayCmdSettings = 1006;

        // ----- Tray behavior -----
        private void SetupTrayIcon()
        {
            // Every failure below is swallowed, so setup can stop halfway, for example with the
            // close handler hooked but no icon added; _trayIconAdded then stays false.
            try
            {
                // ApplyLicenseRestrictions calls this on every license application, and this guard
                // turns the later calls into no-ops.
                if (_trayIconAdded)
                    return; // Already active.

                // Clearing the flag after a RemoveTrayIcon lets TrayWndProc and the close handler
                // treat the icon as live again.
                _trayIconRemoved = false;

                // _hWnd is shared with the subclass, all NOTIFYICONDATA calls, the DPI queries and
                // the menu owner, so setup stops here if it is zero.
                _hWnd = WindowNative.GetWindowHandle(this);
                if (_hWnd == IntPtr.Zero)
                    return;

                // ---- AppWindow API: intercept close button ----
                var windowId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(_hWnd);
                // The window is stored in _appWindow. RestoreWindow and FitWindowToContent do
                // nothing when it is null.
                _appWindow = AppWindow.GetFromWindowId(windowId);
                if (_appWindow != null)
                {
                    // Window and titlebar icon.
                    try
                    {
                        // A missing icon file just leaves the default window icon.
                        var icoPath = Path.Combine(AppContext.BaseDirectory, "Assets", "bitcheck_v7_final.ico");
                        if (File.Exists(icoPath))
                            _appWindow.SetIcon(icoPath);
                    }
                    catch { /* icon is cosmetic */ }

                    // Clean up a stale handler after a tray-icon teardown.
                    if (_appWindowClosingHandler != null)
                        _appWindow.Closing -= _appWindowClosingHandler;

                    // The handler reads the flags when the window is closed, not when it is
                    // created. A normal X click therefore hides the window until a real exit or a
                    // tray teardown sets one of them.
                    _appWindowClosingHandler = (s, e) =>
                    {
                        // If tray icon already removed (legit shutdown), let app close normally.
                        if (_trayIconRemoved || _realExit)
                        {
                            // OnWindowClosing ends in Environment.Exit, so the process terminates
                            // inside this handler and the close never completes normally.
                            e.Cancel = false;
                            // Trigger proper cleanup.
                            OnWindowClosing(null, null);
                        }
                        else
                        {
                            // X button -> hide to tray.
                            e.Cancel = true;
                            // Hiding keeps the process, timers and tray icon alive; RestoreWindow
                            // brings the window back.
                            _appWindow.Hide();
                        }
                    };
                    // The handler is kept in a field so a later setup can unsubscribe it first;
                    // otherwise two handlers would run per close.
                    _appWindow.Closing += _appWindowClosingHandler;
                }

                // ---- Window proc subclassing ----
                _traySubclassProc = TrayWndProc;
                // The delegate is held in a field so the garbage collector cannot reclaim it while
                // native code still calls it. Subclass id 1 must match the id used in
                // RemoveWindowSubclass. If subclassing fails, no icon is added.
                if (!NativeInterop.SetWindowSubclass(_hWnd, _traySubclassProc, 1, IntPtr.Zero))
                    return;

                // The pair hWnd plus uID 1 identifies this icon. NIM_MODIFY in UpdateTrayState and
                // NIM_DELETE in RemoveTrayIcon must use the same pair.
                var data = new NativeInterop.NOTIFYICONDATA();
                data.cbSize = Marshal.SizeOf(typeof(NativeInterop.NOTIFYICONDATA));
                data.hWnd = _hWnd;
                data.uID = 1;
                data.uFlags = NativeInterop.NIF_ICON | NativeInterop.NIF_MESSAGE | NativeInterop.NIF_TIP;
                data.uCallbackMessage = TrayCallbackMessage;
                // This tip is only provisional; UpdateTrayState replaces it with the drive state
                // right after a successful add.
                data.szTip = "BitCheck - " + L("MonitoringActive");

                // App icon. Priority: bitcheck_v7_final.ico -> exe icon -> shell32.
                try
                {
                    // Each fallback below runs only while hIcon is still zero, so the first source
                    // that yields an icon wins.
                    var icoPath = Path.Combine(AppContext.BaseDirectory, "Assets", "bitcheck_v7_final.ico");
                    if (File.Exists(icoPath))
                        data.hIcon = NativeInterop.ExtractIcon(IntPtr.Zero, icoPath, 0);

                    // Fallback: exe icon.
                    if (data.hIcon == IntPtr.Zero)
                    {
                        try
                        {
                            // Reading MainModule can throw; the catch lets the next fallback run.
                            var mod = Process.GetCurrentProcess()?.MainModule;
                            if (mod != null && !string.IsNullOrEmpty(mod.FileName))
                                data.hIcon = NativeInterop.ExtractIcon(IntPtr.Zero, mod.FileName, 0);
                        }
                        catch { }

                        // Last fallback: own exe path.
                        if (data.hIcon == IntPtr.Zero)
                        {
                            // Second attempt at the executable icon, through the process path
                            // instead of the module.
                            var exePath = Environment.ProcessPath;
                            if (!string.IsNullOrEmpty(exePath))
                                data.hIcon = NativeInterop.ExtractIcon(IntPtr.Zero, exePath, 0);
                        }
                    }

                    // Fallback: generic shell32 icon, so the tray icon never disappears.
                    if (data.hIcon == IntPtr.Zero)
                    {
                        // Last resort, so that NIM_ADD always gets some icon rather than an empty
                        // slot.
                        var shell32 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "shell32.dll");
                        if (!string.IsNullOrEmpty(shell32))
                            data.hIcon = NativeInterop.ExtractIcon(IntPtr.Zero, shell32, 8);
                    }
                }
                catch { }

                // ---- Let Explorer place the icon on the taskbar itself (NIM_ADD) ----
                if (NativeInterop.Shell_NotifyIcon(NativeInterop.NIM_ADD, ref data))
                {
                    // The flag is set only when the shell accepted the icon. UpdateTrayState
                    // checks it, so a failed add makes every later state update a no-op.
                    _trayIconAdded = true;
                    // hIcon reflects the state now.
                    UpdateTrayState(force: true);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Idempotent teardown: a second call returns at once. SetupTrayIcon can re-arm it by
        /// clearing _trayIconRemoved.
        /// </summary>
        private void RemoveTrayIcon()
        {
            if (_trayIconRemoved)
                return;

            // The flags are set before the native calls, so even if those throw, TrayWndProc,
            // UpdateTrayState and the close handler already treat the icon as gone.
            _trayIconRemoved = true;
            _trayIconAdded = false;

            // Removal uses the same proc and subclass id 1 as SetWindowSubclass; otherwise the
            // hook would stay installed.
            try
            {
                // Remove subclass hook.
                if (_hWnd != IntPtr.Zero && _traySubclassProc != null)
                    NativeInterop.RemoveWindowSubclass(_hWnd, _traySubclassProc, 1);

                // Only hWnd and uID are filled in, because the shell finds the icon to delete by
                // that pair alone.
                var data = new NativeInterop.NOTIFYICONDATA
                {
                    cbSize = Marshal.SizeOf(typeof(NativeInterop.NOTIFYICONDATA)),
                    hWnd = _hWnd,
                    uID = 1
                };
                NativeInterop.Shell_NotifyIcon(NativeInterop.NIM_DELETE, ref data);
            }
            catch { }
        }

        /// <summary>
        /// Sees every message sent to the main window, not only tray callbacks, so anything it does
        /// not handle must still reach the default processing.
        /// </summary>
        private nint TrayWndProc(nint hWnd, uint uMsg, nint wParam, nint lParam, uint uIdSubclass, nint dwRefData)
        {
            // After teardown the hook may still receive messages, so it passes them on untouched.
            if (_trayIconRemoved)
                return NativeInterop.DefSubclassProc(hWnd, uMsg, wParam, lParam);

            if (uMsg == TrayCallbackMessage)
            {
                // The shell reports the mouse event for the icon in the low 16 bits of lParam; the
                // mask drops the rest.
                uint notifyMessage = (uint)(lParam.ToInt64() & 0xFFFF);

                switch (notifyMessage)
                {
                    // A double click also produces button-up events, so a balloon may show before
                    // the window comes back.
                    case NativeInterop.WM_LBUTTONDBLCLK:
                        RestoreWindow();
                        break;

                    case NativeInterop.WM_LBUTTONUP:
                        // Single left click shows the overall status as a balloon instead of
                        // opening the window.
                        var (state, statusText) = GetOverallStatusBalloon();
                        ShowTrayBalloon(state, statusText);
                        break;

                    // Right-button release is the trigger for the context menu.
                    case NativeInterop.WM_RBUTTONUP:
                        ShowTrayContextMenu();
                        break;
                }
            }

            // Handled tray messages are forwarded as well, so default handling is never skipped.
            return NativeInterop.DefSubclassProc(hWnd, uMsg, wParam, lParam);
        }

        /// <summary>
        /// Whether notifications and alert sounds are paused (tray menu
        /// "Toasts &amp; sounds off for 1 hour").
        /// </summary>
        internal bool NotificationsPaused => DateTime.Now < _notificationsPausedUntil;

        // ----- Tray state: one highest-severity state from the drives -----
        private (string state, string tip) GetTrayState()
        {
            // Severity order is alert, warn, busy, ok, and the first match wins. For example, with
            // drive C needing backup and drive D critical, the result is ("alert", tip naming D).
            // Within one level the first card in list order is named.
            var critical = _driveCards.FirstOrDefault(c => c.IsCritical);
            if (critical != null)
                return ("alert", string.Format(L("Tray_TipAlert"), critical.DriveLetter));

            var needsBackupDrive = _driveCards.FirstOrDefault(c => c.NeedsBackup);
            if (needsBackupDrive != null)
                return ("warn", string.Format(L("Tray_TipWarn"), needsBackupDrive.DriveLetter));

            // A drive in any transition (initializing, encrypting or decrypting) makes the state
            // busy once no alert or warn applies.
            if (_driveCards.Any(c => c.IsInitializing || c.IsEncrypting || c.IsDecrypting))
                return ("busy", L("Tray_TipBusy"));

            // An empty drive list also ends here as "ok".
            return ("ok", L("Tray_TipOk"));
        }

        /// <summary>
        /// Swaps the tray icon and tooltip to the current drive state. force bypasses the
        /// unchanged-state check, which SetupTrayIcon uses to replace the provisional icon.
        /// </summary>
        private void UpdateTrayState(bool force = false)
        {
            // Does nothing until SetupTrayIcon has added the icon, and after any teardown.
            if (!_trayIconAdded || _trayIconRemoved || _hWnd == IntPtr.Zero)
                return;

            try
            {
                var (state, statusText) = GetTrayState();
                // The tip is truncated just below, before it becomes part of the change key, so
                // the key always matches what the shell received.
                var tip = "BitCheck – " + statusText;
                // The NOTIFYICONDATA tip is a 128-character fixed buffer.
                if (tip.Length > 127) tip = tip.Substring(0, 127);

                // The cached key is state plus tip. A repeated call with the same drive state
                // returns before loading any file or making a native call.
                if (!force && _trayStateKey == state + tip)
                    return;

                // The icon file is chosen by state name. A missing file leaves the current icon
                // and key unchanged, so the next call tries again.
                var icoPath = Path.Combine(AppContext.BaseDirectory, "Assets", $"tray_{state}.ico");
                if (!File.Exists(icoPath))
                    return;

                // Load in the tray icon's DPI size, so it stays crisp.
                uint dpi = NativeInterop.GetDpiForWindow(_hWnd);
                // The base tray size of 16 px is scaled by the window DPI: at 96 DPI this gives 16
                // px, at 144 DPI 24 px, and at 120 DPI 20 px.
                int size = (int)Math.Round(16.0 * dpi / 96.0);

                // A zero handle means the load failed; the old icon then stays and nothing leaks.
                var newIcon = NativeInterop.LoadImage(IntPtr.Zero, icoPath,
                    NativeInterop.IMAGE_ICON, size, size, NativeInterop.LR_LOADFROMFILE);
                if (newIcon == IntPtr.Zero)
                    return;

                var data = new NativeInterop.NOTIFYICONDATA
                {
                    cbSize = Marshal.SizeOf(typeof(NativeInterop.NOTIFYICONDATA)),
                    hWnd = _hWnd,
                    uID = 1,
                    uFlags = NativeInterop.NIF_ICON | NativeInterop.NIF_TIP,
                    hIcon = newIcon,
                    szTip = tip
                };

                // NIM_MODIFY replaces only icon + tip, without re-adding the icon. The icon it
                // replaced is destroyed; one the shell refused is destroyed at once.
                if (NativeInterop.Shell_NotifyIcon(NativeInterop.NIM_MODIFY, ref data))
                {
                    // The key is recorded only after the shell accepted the change. A refused
                    // update is therefore retried on the next call.
                    _trayStateKey = state + tip;
                    if (_trayStateIcon != IntPtr.Zero) NativeInterop.DestroyIcon(_trayStateIcon);
                    _trayStateIcon = newIcon;
                }
                else NativeInterop.DestroyIcon(newIcon);
            }
            catch (Exception ex)
            {
                // Failures are only traced; the tray keeps its previous look.
                LogService.Trace($"Tray state update failed: {ex.Message}");
            }
        }

        // ----- Context menu (right-click on tray icon) -----
        private void ShowTrayContextMenu()
        {
            // The position is read first so the menu opens where the click happened.
            NativeInterop.GetCursorPos(out var pt);

            // The first, grayed line repeats the same text as the tooltip.
            string statusText = GetTrayState().tip;

            // If a drive needs attention, surface it as a one-click action.
            var attentionDrive = _driveCards.FirstOrDefault(c => c.IsCritical || c.NeedsBackup);

            // The menu is built fresh for each right click, so labels, the protect item and the
            // pause check mark always reflect the current state.
            IntPtr hMenu = NativeInterop.CreatePopupMenu();
            NativeInterop.AppendMenu(hMenu, NativeInterop.MF_STRING | NativeInterop.MF_GRAYED, TrayCmdStatus, statusText);
            NativeInterop.AppendMenu(hMenu, NativeInterop.MF_SEPARATOR, 0, null);

            // The drive named here is the first card that is critical or needs backup, in list
            // order. This can differ from the tooltip: with C needing backup listed before a
            // critical D, the menu offers C while the tip names D.
            if (attentionDrive != null)
                NativeInterop.AppendMenu(hMenu, NativeInterop.MF_STRING, TrayCmdProtect, string.Format(L("Tray_ProtectDrive"), attentionDrive.DriveLetter));

            NativeInterop.AppendMenu(hMenu, NativeInterop.MF_STRING, TrayCmdOpen, L("Tray_Open"));
            NativeInterop.AppendMenu(hMenu, NativeInterop.MF_STRING, TrayCmdCheckNow, L("Tray_CheckNow"));
            NativeInterop.AppendMenu(hMenu, NativeInterop.MF_SEPARATOR, 0, null);

            // The check mark shows whether the one-hour pause is currently active.
            int pauseFlags = NativeInterop.MF_STRING | (NotificationsPaused ? NativeInterop.MF_CHECKED : 0);
            NativeInterop.AppendMenu(hMenu, (uint)pauseFlags, TrayCmdPause, L("Tray_PauseNotifications"));

            NativeInterop.AppendMenu(hMenu, NativeInterop.MF_STRING, TrayCmdSettings, L("Settings"));
            NativeInterop.AppendMenu(hMenu, NativeInterop.MF_SEPARATOR, 0, null);
            NativeInterop.AppendMenu(hMenu, NativeInterop.MF_STRING, TrayCmdExit, L("Tray_Exit"));

            // TrackPopupMenu requires a foreground window to work properly.
            NativeInterop.SetForegroundWindow(_hWnd);
            // With TPM_RETURNCMD the call blocks and returns the chosen id instead of posting a
            // command message, so the switch below handles the choice synchronously.
            int cmd = NativeInterop.TrackPopupMenu(hMenu, NativeInterop.TPM_RETURNCMD, pt.X, pt.Y, 0, _hWnd, IntPtr.Zero);
            // The menu is destroyed before any action runs, including the exit path that never
            // returns.
            NativeInterop.DestroyMenu(hMenu);

            switch (cmd)
            {
                // Open restores the window without running any other action.
                case TrayCmdOpen:
                    RestoreWindow();
                    break;

                // The window is shown first, so the scan's progress appears in the visible window.
                case TrayCmdCheckNow:
                    RestoreWindow();
                    RefreshButton_Click(null, null);
                    break;

                case TrayCmdPause:
                    // Toggles the pause: when paused, MinValue ends it at once; otherwise the
                    // pause runs one hour from now. NotificationsPaused compares against this
                    // time, so the pause lapses by itself.
                    _notificationsPausedUntil = NotificationsPaused
                        ? DateTime.MinValue
                        : DateTime.Now.AddHours(1);
                    LogService.Info($"Notifications paused until {_notificationsPausedUntil:HH:mm}");
                    break;

                case TrayCmdProtect:
                    // Main window and backup, the guided way (drive's own card).
                    RestoreWindow();
                    // Queued on the dispatcher so the backup runs after the restored window has
                    // been processed, not inside the menu callback.
                    _ = DispatcherQueue.TryEnqueue(async () => await SaveAllMissingKeysAsync(false));
                    break;

                case TrayCmdSettings:
                    RestoreWindow();
                    // Settings also restores the window first, then opens the same view as the
                    // settings button.
                    SettingsButton_Click(null, null);
                    break;

                case TrayCmdExit:
                    // True app shutdown.
                    _realExit = true;
                    // _realExit is set before teardown, so a close event raised during shutdown is
                    // not turned into a hide.
                    RemoveTrayIcon();
                    Application.Current.Exit();
                    // The process is ended right away, whatever Application.Exit does.
                    Environment.Exit(0);
                    break;
            }
        }

        // ----- Show window (from tray) -----
        private async void RestoreWindow()
        {
            // Without an AppWindow, a tray open or double click has no effect.
            if (_appWindow != null)
            {
                _appWindow.Show();
                // Show alone does not undo a minimize, so the window is also restored from the
                // minimized state.
                NativeInterop.ShowWindow(_hWnd, 9); // SW_RESTORE = un-minimize

                // Is pending-update dialog suppressed for 24h?
                bool showUpdate = true;
                // The 24-hour check applies only after the dialog has been shown once in this run.
                // For example, a prompt recorded 10 hours ago suppresses it; one recorded 30 hours
                // ago does not. The date is only read here.
                if (_updateDialogShown)
                {
                    var settings = _settingsService.GetSettings();
                    if (settings.LastUpdatePromptDate.HasValue &&
                        (DateTime.Now - settings.LastUpdatePromptDate.Value).TotalHours < 24)
                    {
                        showUpdate = false;
                    }
                }

                // Pending update dialog.
                if (showUpdate && _pendingUpdateVersion != null && !string.IsNullOrEmpty(_pendingUpdateUrl))
                {
                    // The flag is set before the await, so later restores apply the 24-hour check.
                    _updateDialogShown = true;
                    LogService.Info("Showing pending update dialog: " + _pendingUpdateVersion);
                    await ShowUpdateAvailableDialog(_pendingUpdateVersion, _pendingUpdateUrl, _pendingUpdateChangelog);
                }
            }
        }

        // ----- Close = terminate the process -----
        private void OnWindowClosing(object sender, WindowEventArgs args)
        {
            // Full shutdown path, reached from the close handler during a real exit or a tray
            // teardown; it never returns.
            _isAppClosing = true;

            // Stop timers so they don't fire during shutdown.
            _monitoringTimer?.Stop();
            // Both timers are stopped first so no tick runs while the tray icon is being removed.
            _updateCheckTimer?.Stop();

            // Remove tray icon.
            RemoveTrayIcon();

            LogService.Info("Application closing - terminating process.");

            // Real app shutdown closes the process. (X hides to tray instead.)
            _realExit = true;
            // Exit may throw during teardown; Environment.Exit then terminates the process
            // regardless.
            try { Application.Current?.Exit(); } catch { }
            Environment.Exit(0);
        }

        // ----- Apply license restrictions -----
        private void ApplyLicenseRestrictions()
        {
            // IMPORTANT: Timers are created in MainWindow constructor, not in InitializeComponent.
            // This method may be called before InitializeComponent completes.
            // Guard against null timers to prevent NullReferenceException at startup.
            if (_monitoringTimer == null) return;

            // ---- Start timers (applies to all license types) ----
            // First, start monitoring timer (independent of update check)
            if (_currentLicense == LicenseType.Pro || _currentLicense == LicenseType.Ultra)
            {
                // Pro and Ultra share this branch, which starts timers and the tray only if they
                // are not already running, so reapplying a license does not restart them.
                if (!_monitoringTimer.IsEnabled)
                    _monitoringTimer.Start();

                // Repeated calls are harmless because SetupTrayIcon returns early once the icon is
                // added.
                SetupTrayIcon();

                // Settings are read once, changed in memory, and saved only if something changed.
                var settings = _settingsService.GetSettings();
                // Start update check timer with Pro/Ultra license
                if (_updateCheckTimer != null && !_updateCheckTimer.IsEnabled)
                    _updateCheckTimer.Start();

                // Force Ultra defaults
                if (_currentLicense == LicenseType.Ultra)
                {
                    // modified gathers every forced change, so at most one save happens.
                    bool modified = false;

                    // 1. Ultra-only features
                    if (!settings.EnableCloudBackup)
                    {
                        // Ultra forces cloud backup on; a user who turns it off gets it back on
                        // the next license application.
                        settings.EnableCloudBackup = true;
                        modified = true;
                    }

                    // 2. Shared Pro+ defaults
                    if (!settings.RunAtStartup)
                    {
                        // Start at logon is forced on here, and StartupService.Apply below acts on
                        // it.
                        settings.RunAtStartup = true;
                        modified = true;
                    }
                    // Auto update is forced on in the same way.
                    if (!settings.AutoUpdate)
                    {
                        settings.AutoUpdate = true;
                        modified = true;
                    }

                    // Legacy Ultra installs didn't offer the email field —
                    // populate it from the license email on first upgrade,
                    // then switch the (otherwise empty) email backup on.
                    if (string.IsNullOrWhiteSpace(settings.BackupEmail))
                    {
                        // The license email is used only when the settings hold no backup email;
                        // an existing address is never overwritten.
                        var storedEmail = _licenseService.GetStoredLicense()?.Email;
                        if (!string.IsNullOrWhiteSpace(storedEmail))
                        {
                            settings.BackupEmail = storedEmail;
                            modified = true;
                        }
                    }
                    // Email backup is switched on only when an address exists, whether it was
                    // already set or just copied from the license.
                    if (!settings.EnableEmailBackup && !string.IsNullOrWhiteSpace(settings.BackupEmail))
                    {
                        settings.EnableEmailBackup = true;
                        modified = true;
                    }

                    // The log entry names all four features even when only one of them changed.
                    if (modified)
                    {
                        _settingsService.SaveSettings(settings);
                        LogService.Info("Ultra License: Forced default settings (Cloud, Startup, AutoUpdate, EmailBackup)");
                    }
                }

                // Initialize remote log support (transparent logging)
                LogService.Initialize(_machineHash, _currentLicense != LicenseType.Free, Environment.MachineName);
            }
            else
            {
                // Start update check timer for free version
                if (_updateCheckTimer != null && !_updateCheckTimer.IsEnabled)
                    _updateCheckTimer.Start();

                // Start monitoring timer for free version
                if (!_monitoringTimer.IsEnabled)
                    _monitoringTimer.Start();

                // Free users also get the tray icon, but the hidden window is shown again right
                // after, so the app cannot stay invisible.
                SetupTrayIcon();

                // Make sure window is visible for free users
                if (_appWindow != null && !_appWindow.IsVisible)
                    _appWindow.Show();

                // Downgrade from Pro/Ultra: drop Pro+ options from persisted settings.
                var settings = _settingsService.GetSettings();
                // The Pro+ options are cleared on every Free application, not only on a real
                // downgrade; the flags make the save conditional.
                bool modified = false;
                // Cloud backup is not reset here, only startup, auto update and email backup.
                if (settings.RunAtStartup) { settings.RunAtStartup = false; modified = true; }
                if (settings.AutoUpdate) { settings.AutoUpdate = false; modified = true; }
                if (settings.EnableEmailBackup) { settings.EnableEmailBackup = false; modified = true; }
                if (modified) _settingsService.SaveSettings(settings);
            }

            // The logon task follows RunAtStartup, whichever branch above last changed it.
            StartupService.Apply(_settingsService.GetSettings().RunAtStartup);

            // Always update footer and UI state after license change
            UpdateFooterStatus();

            // The button is null-checked because this can run before the XAML elements exist.
            if (BtnCoffee != null)
            {
                BtnCoffee.Visibility = _currentLicense == LicenseType.Free
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        // ----- Resize window for many drives on first show -----
        private void FitWindowToDrives(int driveCount)
        {
            // Refit after a license change renders the card/reason layout -
            // asynchronously, so the window is sized to its final height
            // instead of cropping the added content.
            if (!_fitHooked && DrivesPanel != null)
            {
                // The flag ensures only one SizeChanged handler is ever attached, however often
                // this is called.
                _fitHooked = true;
                // Every later layout change of the drives panel triggers another fit, so the
                // window can grow as cards are added.
                DrivesPanel.SizeChanged += (s, e) => FitWindowToContent();
            }
            // Low priority lets the pending layout finish before the sizes are measured.
            DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low, FitWindowToContent);
        }

        /// <summary>
        /// Grows the window just enough that the drives list fits unscrolled,
        /// up to the work area (the list scrolls beyond that). Only grows,
        /// never shrinks - a user-chosen larger size is respected.
        /// </summary>
        private void FitWindowToContent()
        {
            try
            {
                // _fitPending blocks the re-entry from the SizeChanged event that the resize
                // itself causes. A zero viewport means no layout has happened yet.
                if (_fitPending || _appWindow == null
                    || DrivesScroll == null || DrivesScroll.ViewportHeight <= 0)
                    return;

                // Overflow is the part of the list that does not fit. For example, an extent of
                // 900 and a viewport of 600 give 300 DIPs.
                double overflow = DrivesScroll.ExtentHeight - DrivesScroll.ViewportHeight;
                // Differences of one DIP or less are treated as rounding and ignored.
                if (overflow <= 1)
                    return;

                var hWnd = WindowNative.GetWindowHandle(this);
                var windowId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(hWnd);
                var display = DisplayArea.GetFromWindowId(
                    windowId, DisplayAreaFallback.Primary);
                if (display == null)
                    return;

                double dpiScale = NativeInterop.GetDpiForWindow(hWnd) / 96.0;
                // The overflow plus a 4-DIP margin is converted to physical pixels and rounded up:
                // 300 DIPs at 150% gives ceiling(304 × 1.5) = 456 px.
                int extra = (int)Math.Ceiling((overflow + 4) * dpiScale);
                // Capped at the work area height, so beyond that the list scrolls instead.
                int target = Math.Min(_appWindow.Size.Height + extra, display.WorkArea.Height);

                // The window is never shrunk, so a window the user made larger keeps its height.
                if (target <= _appWindow.Size.Height)
                    return; // already as tall as the screen allows

                // Set before Resize, because Resize raises SizeChanged synchronously or soon
                // after.
                _fitPending = true;
                _appWindow.Resize(new Windows.Graphics.SizeInt32(_appWindow.Size.Width, target));
                // The top edge is clamped so the taller window stays inside the work area: moved
                // up if its bottom would overflow, never above the top of the work area.
                int posY = Math.Max(display.WorkArea.Y,
                    Math.Min(_appWindow.Position.Y, display.WorkArea.Y + display.WorkArea.Height - target));
                _appWindow.Move(new Windows.Graphics.PointInt32(_appWindow.Position.X, posY));
                // The log shows the overflow in DIPs and the new height in physical pixels.
                LogService.Info($"[UI] {_driveCards.Count} drives - list needed {overflow:0} px more, window height {target}px.");

                // Release after the resize event has settled.
                DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low,
                    () => _fitPending = false);
            }
            catch (Exception ex)
            {
                // The flag is cleared on failure too; otherwise no later fit would ever run.
                _fitPending = false;
                LogService.Trace("FitWindowToContent: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the initial size and centers the window on its display. Unlike FitWindowToContent,
        /// this can also shrink the window.
        /// </summary>
        private void EnsureWindowSize()
        {
            try
            {
                var hWnd = WindowNative.GetWindowHandle(this);
                var windowId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(hWnd);
                var appWindow = AppWindow.GetFromWindowId(windowId);
                if (appWindow != null)
                {
                    // Natural size, in DIPs.
                    const double baseWidth = 1060;
                    // The base size is scaled by DPI below: at 125% it becomes 1325 × 900 physical
                    // pixels, then capped to the work area.
                    const double baseHeight = 720;

                    var display = DisplayArea.GetFromWindowId(windowId, DisplayAreaFallback.Primary);
                    if (display != null)
                    {
                        // AppWindow sizes are PHYSICAL pixels, so scale by DPI,
                        // capped at the work area.
                        double dpiScale = 1.0;
                        // If the DPI query fails, the base size is used unscaled.
                        try { dpiScale = NativeInterop.GetDpiForWindow(hWnd) / 96.0; } catch { }

                        // Each side is capped separately, so on a small screen the window fills
                        // the work area in that direction.
                        int width = Math.Min((int)(baseWidth * dpiScale), display.WorkArea.Width);
                        int height = Math.Min((int)(baseHeight * dpiScale), display.WorkArea.Height);

                        appWindow.Resize(new Windows.Graphics.SizeInt32(width, height));

                            // Branded icon in the titlebar too.
                            // SetIcon needs an ICO file.
                        try
                        {
                            var icoPath = Path.Combine(AppContext.BaseDirectory, "Assets", "bitcheck_v7_final.ico");
                            // Unlike SetupTrayIcon, there is no existence check; a missing file
                            // ends up in the catch.
                            appWindow.SetIcon(icoPath);
                        }
                        catch { /* icon is cosmetic */ }

                        // Center in the work area
                        var position = new Windows.Graphics.PointInt32(
                            display.WorkArea.X + (display.WorkArea.Width - width) / 2,
                            display.WorkArea.Y + (display.WorkArea.Height - height) / 2
                        );
                        // Centering uses the capped size, so a window capped to the work area
                        // starts at its origin.
                        appWindow.Move(position);
                    }
                    else
                    {
                        // Without display information a fixed size is used and the position is
                        // left alone.
                        appWindow.Resize(new Windows.Graphics.SizeInt32(1000, 800));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only the language is applied here; other settings are read where they are used.
        /// </summary>
        private void LoadSettings()
        {
            var settings = _settingsService.GetSettings();
            _localizationService.SetLanguage(settings.Language);
        }

        /// <summary>Hide the middle of a string (emails) - never log PII in full.</summary>
        private static string MaskEmail(string? email)
        {
            if (string.IsNullOrEmpty(email)) return "(none)";
            int at = email.IndexOf('@');
            if (at <= 1) return "***@" + (at >= 0 ? email[(at + 1)..] : "***");
            return email[0] + new string('*', at - 1) + email[at..];
        }

        private static string MaskLicenseKey(string? key)
        {
            // Keeps only the last four characters: a 10-character key becomes six asterisks plus
            // its final four. Keys of four characters or fewer are fully hidden.
            if (string.IsNullOrEmpty(key)) return "(none)";
            if (key.Length <= 4) return "****";
            return new string('*', key.Length - 4) + key[^4..];
        }

        // ----- Startup diagnostics: one structured block in the log -----
        private void LogStartupDiagnostics()
        {
            // Writes one multi-line entry with a single log call, so the block is not interleaved
            // with other log lines.
            try
            {
                var settings = _settingsService.GetSettings();
                var lic = _licenseService.GetStoredLicense();

                var sb = new StringBuilder();
                sb.AppendLine("========== BITCHECK STARTUP ==========");
                sb.AppendLine("Version: 6.3.1.0");
                // The fixed version line and the assembly version are logged separately, so the
                // two can be compared.
                sb.AppendLine($"Build: {System.Reflection.Assembly.GetExecutingAssembly().GetName().Version}");
                sb.AppendLine($"Packaged (Store): {IsPackagedApp()}");
                bool elevated = false;
                try
                {
                    // Any failure in the elevation check is logged as not elevated.
                    using var id = WindowsIdentity.GetCurrent();
                    elevated = new WindowsPrincipal(id).IsInRole(WindowsBuiltInRole.Administrator);
                }
                catch { }
                sb.AppendLine($"Elevated: {elevated}");
                sb.AppendLine($"TPM: {BitLockerService.GetTpmVersion()}");
                sb.AppendLine($"OS: {Environment.OSVersion} ({(Environment.Is64BitOperatingSystem ? "x64" : "x86")})");
                sb.AppendLine($".NET: {Environment.Version}");
                sb.AppendLine($"MachineHash: {_machineHash}");
                sb.AppendLine("Server: https://api.example/bitcheck/api.php");
                sb.AppendLine($"PackageName: {lic?.PackageName ?? "(none)"}");
                // Email and license key pass through the masking helpers; the machine hash is
                // logged in full.
                sb.AppendLine($"Email: {MaskEmail(lic?.Email)}");
                sb.AppendLine($"LicenseKey: {MaskLicenseKey(lic?.LicenseKey)}");
                sb.AppendLine($"LastVerified: {lic?.LastVerifiedDate:yyyy-MM-dd HH:mm:ss}");
                sb.AppendLine("--- Settings ---");
                sb.AppendLine($"CloudBackup: {settings.EnableCloudBackup}");
                sb.AppendLine($"EmailBackup: {settings.EnableEmailBackup} (email: {MaskEmail(settings.BackupEmail)})");
                sb.AppendLine($"AutoUpdate: {settings.AutoUpdate}");
                sb.AppendLine($"RunAtStartup: {settings.RunAtStartup}");
                sb.AppendLine($"Logging: {settings.EnableLogging}");
                sb.AppendLine($"Language: {settings.Language}");
                sb.AppendLine($"BackedUpDrives: [{string.Join(", ", settings.BackedUpDrives)}]");
                sb.AppendLine($"LastRemoteMessageId: {settings.LastRemoteMessageId}");
                sb.AppendLine($"PendingNotificationAcks: [{string.Join(", ", settings.PendingNotificationAcks)}]");
                sb.AppendLine($"SettingsModified: {settings.LastModified:yyyy-MM-dd HH:mm:ss}");
                sb.AppendLine("--- Paths ---");
                sb.AppendLine($"ExePath: {Environment.ProcessPath}");
                sb.AppendLine($"LogPath: {LogService.LogFilePath}");
                sb.AppendLine("========================================");

                LogService.Info(sb.ToString());
            }
            catch (Exception ex)
            {
                // A failure loses the whole block but never stops startup.
                LogService.Error("Startup diagnostics failed: " + ex.Message);
            }
        }

        private void LoadLicense()
        {
            var license = _licenseService.GetStoredLicense();
            // Ultra needs IsPro and the package name "ULTRA" in any case. Any other Pro package is
            // Pro, and a non-Pro license is Free whatever its package name.
            _currentLicense = license.IsPro ? (license.PackageName?.ToUpper() == "ULTRA" ? LicenseType.Ultra : LicenseType.Pro) : LicenseType.Free;
            SetLicense(_currentLicense);
        }

        /// <summary>
        /// Resets the title, labels, tooltips and the per-card text to the current language; it is
        /// called again when the language changes.
        /// </summary>
        private void RefreshUIStrings()
        {
            // ---- Service/portable suffix in the window title ----
            string modeTag = "";
            try
            {
                // service.tag takes precedence over portable.tag when both exist.
                if (File.Exists(Path.Combine(AppConfig.BaseDirectory, "service.tag")))
                    modeTag = " [SERVICE]";
                else if (File.Exists(Path.Combine(AppConfig.BaseDirectory, "portable.tag")))
                    modeTag = " [PORTABLE]";
            }
            catch { }

            Title = "BitCheck" + modeTag + " - " + L("AppTitleSlogan");

            if (File.Exists(Path.Combine(AppConfig.BaseDirectory, "service.tag")))
            {
                // Service mode also runs AutoDeployToClient on every text refresh, not only at
                // startup.
                AutoDeployToClient();
            }
            // Before the XAML elements exist, only the title and the service step run.
            if (BtnSettings == null) return;

            UpdateMetaText();
            if (TxtVersionFooter != null) TxtVersionFooter.Text = "v6.3.1.0";

            TxtBtnRefresh.Text = L("Refresh");
            TxtBtnHelp.Text = L("Help");
            TxtBtnSettings.Text = L("Settings");
            TxtBtnAccount.Text = L("MyAccount");
            TxtYourDrivesTitle.Text = L("YourDrives");
            TxtBtnCoffee.Text = L("Coffee");
            TxtBtnReportBug.Text = L("ReportBug");
            TxtBtnPrivacy.Text = L("PrivacyPolicy");
            HeroExplainText.Text = L("Hero_Explain");
            TxtCompare.Text = L("Upsell_Compare");
            NotificationLink.Content = L("Open");
            LoadingText.Text = L("Loading_Payment");

            // Tooltips
            ToolTipService.SetToolTip(BtnRefresh, L("TT_Refresh"));
            ToolTipService.SetToolTip(BtnSettings, L("TT_Settings"));
            ToolTipService.SetToolTip(BtnAccount, L("TT_Account"));
            ToolTipService.SetToolTip(BtnHelp, L("TT_Help"));
            ToolTipService.SetToolTip(BtnCoffee, L("TT_Coffee"));
            ToolTipService.SetToolTip(BtnReportBug, L("TT_ReportBug"));

            // These rebuild dynamic parts that hold localized text and cannot be changed by
            // setting one property.
            UpdateUpsellTexts();
            BuildTools(); // Rebuild tools for new language
            UpdateFooterStatus();

            // Update DriveCards with new localization
            foreach (var card in _driveCards)
            {
                // Cards keep their own localization reference, so each must be given the service
                // again.
                card.SetLocalization(_localizationService);
            }

            // Keep the scan stat until the first scan is done
            if (_firstScanDone)
                UpdateHero();
            else
                SetHeroScanning();
        }


        /// <summary>Footer progress line: first-scan text or "Checked at HH:mm". Shared by both status paths.</summary>
        private void UpdateMetaText()
        {
            // Null-checked because MetaText may not exist yet when this is called during startup.
            if (MetaText == null) return;
            // The time shown is when the last scan finished.
            MetaText.Text = _firstScanDone
                ? string.Format(L("Footer_Checked"), _lastScanTime.ToString("HH:mm"))
                : L("ScanProgress");
        }

        private void ReportBugButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new window per click; failures are logged rather than shown.
                var dlg = new BugReportWindow();
                dlg.Activate();
            }
            catch (Exception ex)
            {
                LogService.Error("BugReportWindow failed: " + ex.Message);
            }
        }

        private async void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled during the scan so repeated clicks cannot start overlapping
            // scans.
            if (BtnRefresh != null) BtnRefresh.IsEnabled = false;
            try
            {
                SetHeroScanning();
                // The scan runs on every call, even when started from the tray menu.
                await UpdateDrivesAsync(forceCheck: true); // Force ENABLED state check
                ShowToast(L("Toast_RefreshDone"), InfoBarSeverity.Success);
            }
            finally
            {
                // The finally block re-enables the button even when the scan throws, though that
                // exception still escapes this async void handler.
                if (BtnRefresh != null) BtnRefresh.IsEnabled = true;
            }
        }
    }
}
