/*
 * Drives the main window's license badge and upsell panel, footer monitoring status, help and link
 * buttons, and proactive drive notifications. It also handles a few startup and lifecycle chores:
 * creating a desktop shortcut, detecting Windows Server, restarting the app, and copying the
 * executable into the per-user data folder. Notifications start in NotifyDriveStates, which picks
 * one kind per drive and passes it to Notify. Notify applies NotifyAllowed and a foreground-window
 * check, then tries a Windows toast and falls back to a tray balloon. Toast button clicks come
 * back through OnNotificationInvoked. _currentLicense, set by SetLicense, is read by the footer,
 * the notification gate, the comparison dialog and the footer tap handler.
 */
using System;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Documents;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Windows.UI;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text.Json;
using System.Net.Http;
using Microsoft.UI.Text;
using BitCheck.Services;
using BitCheck.Helpers;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Windows.Security.Credentials.UI;
using Windows.ApplicationModel;
using Windows.ApplicationModel.DataTransfer;
using System.Management;
using BitCheck.Models;
using Microsoft.Windows.ApplicationModel.WindowsAppRuntime;
using Windows.Storage;
using Microsoft.UI.Xaml.Input;
using BitCheck.Controls;

namespace BitCheck
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Stores the license and restyles the badge. It then rebuilds the upsell texts and reloads
        /// drives synchronously. Next it schedules a second drive refresh 1.5 seconds later on the
        /// thread pool, and finally applies the license restrictions.
        /// </summary>
        private void SetLicense(LicenseType type)
        {
            _currentLicense = type;
            // When the badge text element is absent, restyling is skipped, but the rest of the
            // method still runs.
            if (VersionBadgeText != null)
            {
                // The enum name is upper-cased invariantly, so LicenseType.Pro shows as "PRO"
                // whatever the UI culture.
                VersionBadgeText.Text = type.ToString().ToUpperInvariant();
                // Only Free and Pro are tested explicitly; any other license value gets the
                // styling in the final else branch.
                if (type == LicenseType.Free)
                {
                    VersionBadgeBorder.Background = Brush(226, 232, 240);
                    VersionBadgeText.Foreground = Brush(71, 85, 105);
                }
                else if (type == LicenseType.Pro)
                {
                    // PRO: fioletowy.
                    VersionBadgeBorder.Background = Brush(79, 70, 229);
                    VersionBadgeText.Foreground = Brush(255, 255, 255);
                }
                else // Plus
                {
                    // PLUS: granatowy.
                    VersionBadgeBorder.Background = Brush(30, 27, 75);
                    VersionBadgeText.Foreground = Brush(255, 255, 255);
                }
            }
            UpdateUpsellTexts();
            // A LoadDrives failure is logged and swallowed so that the upsell refresh already done
            // and the restrictions applied below are not abandoned.
            try { LoadDrives(); } catch (Exception ex) { LogService.Error($"LoadDrives failed: {ex.Message}"); }
            // The discarded task runs on a thread-pool thread, so an exception thrown by
            // UpdateDrivesAsync is not observed here. ApplyLicenseRestrictions does not wait for
            // this delayed refresh.
            _ = System.Threading.Tasks.Task.Run(async () => {
                await System.Threading.Tasks.Task.Delay(1500);
                await UpdateDrivesAsync(false);
            });
            ApplyLicenseRestrictions();
        }

        private void UpdateUpsellTexts()
        {
            // Only the container is null-checked. When it exists, the title, benefits panel,
            // price, button and compare texts are used without further checks.
            if (UpsellContainer == null) return;

            UpsellTitle.Text = L("UpsellC_Title");

            // Klucze benefitów (5 wierszy).
            UpsellBenefits.Children.Clear();
            // The benefits panel is cleared before this loop, so repeated calls from SetLicense
            // replace the rows instead of appending duplicates. Each key yields one row holding a
            // check icon and its localized text.
            string[] benefitKeys = { "Side_Benefit1", "Side_Benefit2", "Side_Benefit3", "Side_Benefit4", "Side_Benefit5" };
            foreach (var key in benefitKeys)
            {
                // The bottom-only border thickness draws a thin divider line under each benefit
                // row.
                var row = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Spacing = 10,
                    Padding = new Thickness(0, 7, 0, 7),
                    BorderBrush = Brush(241, 245, 249),
                    BorderThickness = new Thickness(0, 0, 0, 1)
                };
                // Glyph E73E (check).
                row.Children.Add(new FontIcon { Glyph = "\uE73E", FontSize = 13, Foreground = Brush(79, 70, 229) });
                // Wrapping lets a long translated benefit break onto several lines instead of
                // being clipped.
                row.Children.Add(new TextBlock { Text = L(key), FontSize = 13.5, Foreground = Brush(15, 23, 42), TextWrapping = TextWrapping.Wrap });
                UpsellBenefits.Children.Add(row);
            }

            UpsellPriceBig.Text = L("UpsellC_Price");
            UpsellPrice.Text = L("Side_PricePer");
            UpsellButtonText.Text = L("UpsellC_Cta");
            TxtCompare.Text = L("Side_Compare");
            // The side panel is refreshed after the upsell texts are set.
            UpdateSidePanel();
        }

        /// <summary>
        /// Creates the desktop shortcut at most once per user profile. It returns early if the
        /// shortcut already exists or if the tag file shows one was created before. Every failure
        /// is traced and ignored.
        /// </summary>
        private void CreateDesktopShortcutIfNeeded()
        {
            try
            {
                string desktopShortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "BitCheck.lnk");
                // An existing shortcut is left untouched and no tag file is written in this case.
                if (File.Exists(desktopShortcut)) return; // Already exists

                // Check the tag file so it doesn't reappear if user deleted it
                string tagFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BitCheck", "shortcut_created.tag");
                if (File.Exists(tagFilePath)) return;

                string? appId = null;
                // Package.Current throws in an unpackaged process. The empty catch leaves appId
                // null, which selects the direct executable branch below.
                try
                {
                    var pkg = Package.Current;
                    // FamilyName + "!App" is the documented AUMID and is stable across upgrades.
                    if (pkg != null) appId = pkg.Id.FamilyName + "!App";
                }
                catch { }

                // Creates the shell link COM object and drives it through its IShellLink
                // interface. The same object is later cast to IPersistFile to write the .lnk file.
                var link = (IShellLink)new ShellLink();
                string? exePath = Environment.ProcessPath;

                if (!string.IsNullOrEmpty(appId))
                {
                    // Packaged: launch via explorer.exe with the AUMID.
                    link.SetPath("C:\\Windows\\explorer.exe");
                    // With an argument of shell:AppsFolder\<family name>!App, explorer.exe
                    // launches the packaged app by its application user model ID rather than by a
                    // file path.
                    link.SetArguments($"shell:AppsFolder\\{appId}");
                }
                else
                {
                    // Unpackaged fallback (not a normal install path) — keep the looked-up exe path.
                    if (string.IsNullOrEmpty(exePath)) return;
                    // In the unpackaged case the link targets the running executable directly,
                    // with its folder as the working directory. Without a process path the method
                    // returns before saving anything.
                    link.SetPath(exePath);
                    link.SetWorkingDirectory(Path.GetDirectoryName(exePath)!);
                }
                link.SetDescription("BitCheck - BitLocker");
                // In both branches the icon comes from the current process executable, resource
                // index 0, whenever that path is known.
                if (!string.IsNullOrEmpty(exePath)) link.SetIconLocation(exePath, 0);

                ((System.Runtime.InteropServices.ComTypes.IPersistFile)link).Save(desktopShortcut, false);

                // Record creation so we don't re-create after user deletes it
                Directory.CreateDirectory(Path.GetDirectoryName(tagFilePath)!);
                // The tag is written only after Save succeeds, so any earlier exception leaves no
                // tag and the next call tries again. Only the file's existence is checked; the
                // round-trip timestamp it contains is informational.
                File.WriteAllText(tagFilePath, DateTime.Now.ToString("o"));
                LogService.Info("Desktop shortcut created: " + desktopShortcut);
            }
            catch (Exception ex)
            {
                // Non-critical — app still runs from tray/Start. Trace, not warning, to keep release logs clean.
                LogService.Trace("Desktop shortcut creation skipped: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries WMI for the OS product type and treats any value other than 1 (workstation) as a
        /// server.
        /// </summary>
        private bool IsWindowsServer()
        {
            try
            {
                using var searcher = new ManagementObjectSearcher("SELECT ProductType FROM Win32_OperatingSystem");
                foreach (var result in searcher.Get())
                {
                    // Only the first WMI result is read. A missing property or a value that is not
                    // a uint throws, and the catch then reports false.
                    var productType = (uint)result["ProductType"];
                    // ProductType: 1 = Workstation, 2 = Domain Controller, 3 = Server
                    return productType != 1; 
                }
            }
            catch { }
            // Reached when WMI returns no rows or fails, so uncertain systems are treated as
            // workstations.
            return false;
        }

        /// <summary>
        /// The flag is set before the first await, so a second call made while the dialog is open
        /// returns at once. It is never reset, so choosing Later still suppresses the alert for the
        /// rest of this window's lifetime.
        /// </summary>
        private async void ShowServerFeatureAlert()
        {
            if (_serverAlertShown) return;
            _serverAlertShown = true;

            var result = await ShowConfirmAsync(L("Server_Title"), L("Server_Body"), L("Server_Install"), L("Later"));

            if (result == ContentDialogResult.Primary)
            {
                ShowToast(L("Server_Installing"), InfoBarSeverity.Informational);
                // The service returns a success flag plus an error text, and that text is
                // formatted into the localized error body.
                var (success, error) = await _bitLockerService.InstallBitLockerFeatureAsync();
                if (success)
                {
                    await ShowMessageAsync(L("Server_DoneTitle"), L("Server_DoneBody"));
                }
                else
                {
                    await ShowMessageAsync(L("Server_ErrorTitle"), string.Format(L("Server_ErrorBody"), error));
                }
            }
        }



        /// <summary>
        /// Free shows a hollow grey dot, a free-tier label and a tooltip saying there is no
        /// auto-backup, and it stops the pulse animation. Other licenses show a filled green dot
        /// and start the pulse.
        /// </summary>
        private void UpdateFooterStatus()
        {
            if (TxtStatusFooter == null) return;

            // FREE: brak auto-backupu — szary status + wyjaśnienie w Tooltip.
            if (_currentLicense == LicenseType.Free)
            {
                MonitoringDot.Text = "○";
                MonitoringDot.Foreground = Brush(148, 163, 184);
                TxtStatusFooter.Text = L("Footer_FreeStatus");
                ToolTipService.SetToolTip(FooterStatusContainer, L("TT_NoAutoBackup"));
                // The null-conditional call tolerates a missing storyboard, for example before the
                // pulse resource is available.
                MonitoringPulse?.Stop();
                return;
            }

            MonitoringDot.Text = "●";
            MonitoringDot.Foreground = Brush(22, 163, 74);
            TxtStatusFooter.Text = L("MonitoringActive");
            ToolTipService.SetToolTip(FooterStatusContainer, L("TT_MonitoringActive"));
            // Begin is wrapped in try and failures are ignored, because the animation is purely
            // cosmetic.
            try { MonitoringPulse?.Begin(); } catch { }
        }

        /// <summary>
        /// A null PrimaryButtonText hides the buy button, so only Free users see it and have it as
        /// the default button. Others get a dialog with just Close.
        /// </summary>
        private async void CompareVersions_Click(object sender, RoutedEventArgs e)
        {
            var table = new VersionTable();
            table.Initialize(_localizationService);

            var dialog = new ContentDialog
            {
                Title = L("Compare_Title"),
                Content = table,
                PrimaryButtonText = _currentLicense == LicenseType.Free ? L("BuyPro") : null,
                CloseButtonText = L("Close"),
                DefaultButton = _currentLicense == LicenseType.Free ? ContentDialogButton.Primary : ContentDialogButton.Close
            };

            var result = await ShowDialogAsync(dialog);
            // Choosing buy reuses the upsell button handler, passing null for the sender and
            // arguments.
            if (result == ContentDialogResult.Primary)
                UpsellButton_Click(null, null);
        }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            // The menu is rebuilt on every click, so item texts always follow the current
            // localization.
            var menu = new MenuFlyout();

            var explainKeyMi = new MenuFlyoutItem { Text = L("Explain_Key_Title"), Icon = new FontIcon { Glyph = "\uE8D7" } };
            explainKeyMi.Click += async (s, a) => await ShowExplainKeyDialog();

            var explainEncMi = new MenuFlyoutItem { Text = L("Explain_Enc_Title"), Icon = new FontIcon { Glyph = "\uE72E" } };
            explainEncMi.Click += async (s, a) => await ShowExplainEncryptionDialog();

            var webMi = new MenuFlyoutItem { Text = L("Help_Online"), Icon = new FontIcon { Glyph = "\uE774" } };
            webMi.Click += (s, a) => OpenUrl("https://vendor.example/pomoc/");

            var bugMi = new MenuFlyoutItem { Text = L("ReportBug"), Icon = new FontIcon { Glyph = "\uE939" } };
            bugMi.Click += (s, a) => ReportBugButton_Click(null, null);

            menu.Items.Add(explainKeyMi);
            menu.Items.Add(explainEncMi);
            menu.Items.Add(new MenuFlyoutSeparator());
            menu.Items.Add(webMi);
            menu.Items.Add(bugMi);

            // The flyout is anchored to the clicked element. If the sender is not a
            // FrameworkElement, the menu is built but never shown.
            if (sender is FrameworkElement fe)
                menu.ShowAt(fe);
        }

        /// <summary>
        /// The sender is declared nullable, so this handler can also be invoked directly with null.
        /// </summary>
        private void PrivacyButton_Click(object? sender, RoutedEventArgs e)
        {
            OpenUrl("https://vendor.example/privacy/");
        }

        private void WebsiteButton_Click(object sender, RoutedEventArgs e)
        {
            OpenUrl("https://vendor.example/");
        }

        private void CoffeeButton_Click(object sender, RoutedEventArgs e)
        {
            OpenUrl("https://coffee.example/maker");
        }

        /// <summary>
        /// Returns the tray summary in priority order: no drives, then nothing encrypted, then
        /// encrypted drives lacking a backup, then all safe. For example, with C encrypted and
        /// backed up and D and E encrypted without a backup, the message lists "D, E".
        /// </summary>
        private (string title, string message) GetOverallStatusBalloon()
        {
            // Only the reference is copied into a local. The null and empty checks and the queries
            // below all read through that local.
            var cards = _driveCards;
            if (cards == null || cards.Count == 0)
                return ("BitCheck", L("Balloon_NoDrives"));

            // Unencrypted drives are ignored when checking backups, so a mix of one backed-up
            // encrypted drive and plain drives reports safe.
            var encrypted = cards.Where(d => d.IsEncrypted).ToList();
            if (encrypted.Count == 0)
                return ("BitCheck", L("Balloon_NotEncrypted"));

            var withoutBackup = encrypted.Where(d => !d.HasBackup).ToList();
            if (withoutBackup.Count > 0)
            {
                string letters = string.Join(", ", withoutBackup.Select(d => d.DriveLetter));
                return ("BitCheck - " + L("Balloon_AttentionTitle"), string.Format(L("Balloon_NeedsBackup"), letters));
            }

            return ("BitCheck - OK", L("Balloon_Safe"));
        }

        // =====================================================================
        // NOTIFICATIONS — Windows toast, tray-balloon fallback.
        // Non-urgent notifications never interrupt a client who is already looking at the app.
        // =====================================================================

        // Routine events are badge-only; proactive popups only for actionable states:
        //   Urgent   — drive at risk of losing access                          (always, once)
        //   Restart  — drive prepared but waiting for boot                    (once)
        //   Action   — needs protection                                       (once/24h)
        //   NewDrive — client plugged something in, not yet protected         (once)
        private enum NotifyKind { Urgent, Restart, Action, NewDrive, BackupSaved, Update, Message }

        // Per-kind gate: Free ⇒ backup-saved and new-drive notifications always silent.
        private bool NotifyAllowed(NotifyKind kind)
        {
            // Settings are re-read on every call, so toggles changed in the settings UI take
            // effect on the next notification.
            var s = _settingsService.GetSettings();
            // The global pause silences every kind except Urgent, which is always allowed even
            // when paused.
            if (kind != NotifyKind.Urgent && NotificationsPaused) return false; // main switch off
            // NewDrive is gated by the same backup-saved setting as BackupSaved, and both are
            // blocked for Free. Message shares the updates setting, and any unlisted kind is
            // allowed.
            return kind switch
            {
                NotifyKind.Urgent       => true, // always (losing access)
                NotifyKind.Action       => s.NotifyAction,
                NotifyKind.Restart      => s.NotifyRestart,
                NotifyKind.BackupSaved  => s.NotifyBackupSaved && _currentLicense != LicenseType.Free,
                NotifyKind.NewDrive     => s.NotifyBackupSaved && _currentLicense != LicenseType.Free,
                NotifyKind.Update       => s.NotifyUpdates,
                NotifyKind.Message      => s.NotifyUpdates,
                _                       => true
            };
        }

        /// <summary>
        /// Each button is a label plus an argument string. The arguments used in this code match
        /// the action names handled in OnNotificationInvoked.
        /// </summary>
        private void Notify(NotifyKind kind, string tag, string title, string body, string? drive = null,
            params (string text, string arg)[] buttons)
        {
            if (!NotifyAllowed(kind)) return;
            // Non-urgent notifications are skipped while the main window is in the foreground.
            if (kind != NotifyKind.Urgent && _hWnd != IntPtr.Zero && GetForegroundWindowNative() == _hWnd) return;
            // The drive letter travels with the toast as a "drive" entry only when one is given.
            // OnNotificationInvoked reads it back from the same key.
            var data = drive == null ? null : new Dictionary<string, string> { ["drive"] = drive };
            // NotificationService.Show returns false when the toast could not be shown —
            // fall back to the tray balloon in that case.
            bool toasted = NotificationService.Show(title, body, tag, data, buttons);
            // The balloon fallback carries no buttons or drive data, only the title and body.
            if (!toasted) ShowTrayBalloon(title, body);
            // The log line records which delivery path was used, so it is written only when the
            // gate and foreground checks passed.
            LogService.Info($"[Notify] {kind} '{title}' ({(toasted ? "toast" : "balloon")})");
        }

        private void OnNotificationInvoked(IDictionary<string, string> args)
        {
            // A missing key leaves its variable null. A null action matches no case, and a null
            // drive skips the drive-specific actions.
            args.TryGetValue("action", out var action);
            args.TryGetValue("drive", out var drive);
            // Values are read from the dictionary first, and the UI work is then enqueued on the
            // window's dispatcher queue so it runs on that thread.
            DispatcherQueue.TryEnqueue(() =>
            {
                switch (action)
                {
                    case "open":
                        // Only "open" checks for a zero window handle; the other cases call
                        // ActivateWindow without that check.
                        if (_hWnd != IntPtr.Zero) ActivateWindow(_hWnd);
                        NavigateToMainPage();
                        break;
                    case "protect":
                        // The protect handler is fire-and-forget, so its result and any exception
                        // are not observed here.
                        if (!string.IsNullOrEmpty(drive))
                            _ = DiskCard_ActionButton_Click(drive);
                        break;
                    case "createkey":
                        ActivateWindow(_hWnd);
                        if (!string.IsNullOrEmpty(drive))
                            _ = HandleCreateRecoveryKeyForDialogAsync(drive);
                        break;
                    case "encrypt":
                        ActivateWindow(_hWnd);
                        // The card is looked up by letter. An unknown or null drive matches
                        // nothing and the action does nothing.
                        var card = _driveCards.FirstOrDefault(x => x.DriveLetter == drive);
                        if (card != null) Card_EnableBitLockerClicked(card, EventArgs.Empty);
                        break;
                    case "restart":
                        ActivateWindow(_hWnd);
                        _ = ConfirmAndRestartAsync();
                        break;
                    // "later" / default → nothing
                }
            });
        }

        /// <summary>
        /// Decides proactive notifications after every drive refresh. Urgent (losing access) fires
        /// once per drive per session, restart once per drive per session, action at most once per
        /// 24h. newLetters = brand-new drives found at startup.
        /// </summary>
        private void NotifyDriveStates(IEnumerable<string>? newLetters)
        {
            // Each card falls into at most one branch, checked in this order: critical, then
            // initializing without a backup need, then needs backup. The session set's Add returns
            // false for a key already present, so the key is recorded even when Notify later drops
            // the popup.
            var settings = _settingsService.GetSettings();
            foreach (var d in _driveCards)
            {
                var letter = d.DriveLetter;
                if (d.IsCritical)
                {
                    if (_notifiedThisSession.Add("urgent:" + letter))
                        Notify(NotifyKind.Urgent, "urgent-" + letter,
                            L("Notify_UrgentTitle"), string.Format(L("Notify_UrgentBody"), letter),
                            drive: letter, (L("Notify_CreateKey"), "createkey"), (L("Tray_Open"), "open"));
                }
                else if (d.IsInitializing && !d.NeedsBackup)
                {
                    if (_notifiedThisSession.Add("restart:" + letter))
                        Notify(NotifyKind.Restart, "restart-" + letter,
                            string.Format(L("Hero2_RestartTitle"), letter), L("Notify_RestartBody"),
                            drive: letter, (L("Hero2_RestartAction"), "restart"), (L("Hero2_Later"), "later"));
                }
                else if (d.NeedsBackup)
                {
                    // 24h cooldown per drive.
                    settings.LastActionNotify ??= new Dictionary<string, DateTime>();
                    // Cooldown example: last popup at 09:00 and now 20:00 gives 11 hours, so it is
                    // skipped. At 10:00 the next day it is 25 hours, so the popup fires again.
                    if (settings.LastActionNotify.TryGetValue(letter, out var last) &&
                        (DateTime.Now - last).TotalHours < 24.0)
                        continue; // cooldown — the card keeps glowing regardless
                    // The timestamp is saved before Notify runs, so the 24-hour cooldown starts
                    // even if the gate or the foreground check drops the popup.
                    settings.LastActionNotify[letter] = DateTime.Now;
                    _settingsService.SaveSettings(settings);
                    Notify(NotifyKind.Action, "action-" + letter,
                        string.Format(L("Hero2_NeedsBackupTitle1"), letter), L("Notify_ActionBody"),
                        drive: letter, (L("Card_ActionProtect"), "protect"), (L("Hero2_Later"), "later"));
                }
            }

            // A null list is treated as empty. Letters with no matching card, and drives already
            // encrypted or encrypting, get no popup.
            foreach (var letter in newLetters ?? Enumerable.Empty<string>())
            {
                var card = _driveCards.FirstOrDefault(x => x.DriveLetter == letter);
                // NewDrive popup = a brand-new disk that is neither encrypted nor encrypting.
                if (card != null && !card.IsEncrypted && !card.IsEncrypting
                    && _notifiedThisSession.Add("new:" + letter))
                    Notify(NotifyKind.NewDrive, "new-" + letter,
                        string.Format(L("Notify_NewDriveTitle"), letter),
                        L("Notify_NewDriveBody"),
                        drive: letter, (L("Card_ActionEncrypt"), "encrypt"), (L("Notify_Skip"), "later"));
            }
        }

        /// <summary>
        /// Legacy tray balloon — used as fallback when toasts are unavailable.
        /// </summary>
        private void ShowTrayBalloon(string title, string message)
        {
            // Without a window handle or once the tray icon is removed, no balloon is shown at
            // all.
            if (_hWnd == IntPtr.Zero || _trayIconRemoved) return;
            var data = new NativeInterop.NOTIFYICONDATA();
            // Shell_NotifyIcon uses cbSize to recognise which version of the structure it was
            // given.
            data.cbSize = Marshal.SizeOf(typeof(NativeInterop.NOTIFYICONDATA));
            data.hWnd = _hWnd;
            // NIM_MODIFY changes the existing icon identified by this window handle and uID 1; it
            // does not add a new icon.
            data.uID = 1;
            // With only NIF_INFO set, just the balloon title, text and info flags are applied, and
            // the icon and tooltip stay unchanged.
            data.uFlags = NativeInterop.NIF_INFO;
            data.szInfoTitle = title;
            data.szInfo = message;
            data.dwInfoFlags = NativeInterop.NIIF_INFO;
            NativeInterop.Shell_NotifyIcon(NativeInterop.NIM_MODIFY, ref data);
        }

        /// <summary>
        /// Picks the plural resource key and formats the count into it. In Polish: 1 gives _1; 3,
        /// 22 and 34 give _2; 0, 5, 12 and 13 give _5, because 12 to 14 fail the teens test. Other
        /// languages use _1 for 1 and _2 for everything else, including 0.
        /// </summary>
        private string GetDrivesFoundString(int count)
        {
            string suffixKey = "DrivesFound_5";
            if (_localizationService.CurrentLanguage == "PL")
            {
                if (count == 1) suffixKey = "DrivesFound_1";
                else if (count % 10 >= 2 && count % 10 <= 4 && (count % 100 < 10 || count % 100 >= 20))
                    suffixKey = "DrivesFound_2";
            }
            else
            {
                suffixKey = count == 1 ? "DrivesFound_1" : "DrivesFound_2";
            }
            return string.Format(L(suffixKey), count);
        }

        /// <summary>
        /// Tries the Windows App SDK restart first. If that returns or throws, it starts a new copy
        /// of the executable and exits this one.
        /// </summary>
        private void RestartApplication()
        {
            try
            {
                LogService.Info("Restarting application...");

                // Microsoft's documented restart for a packaged (MSIX) app — same identity,
                // file handles released, the full normal startup path runs again.
                try
                {
                    // On success Restart does not return; otherwise it returns the failure reason and
                    // the exe fallback below runs.
                    var reason = Microsoft.Windows.AppLifecycle.AppInstance.Restart("");
                    // This line is reached only when Restart returned, so the returned reason is
                    // logged before the fallback runs.
                    LogService.Error("AppInstance.Restart failed: " + reason);
                }
                catch (Exception ex)
                {
                    LogService.Error("AppInstance.Restart failed: " + ex.Message);
                }

                // Fallback for unpackaged builds (Debug AnyCPU etc.).
                string? exePath = Environment.ProcessPath;
                // Without a process path the method returns, and the current instance keeps
                // running with no restart.
                if (string.IsNullOrEmpty(exePath)) return;
                // The new process is started before this one exits, so both run briefly and the
                // new one must cope with an instance that is still open.
                Process.Start(new ProcessStartInfo(exePath) { UseShellExecute = true });

                _realExit = true;
                Application.Current.Exit();
            }
            catch (Exception ex)
            {
                LogService.Error("RestartApplication FATAL: " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the running executable to BitCheck.exe under the per-user local application data
        /// folder and registers it under the current user's Run key so it starts at logon. Errors
        /// are logged and swallowed.
        /// </summary>
        private void AutoDeployToClient()
        {
            LogService.Warning("AutoDeployToClient: Service deployment mode detected. Installing to LocalAppData.");
            try
            {
                string appDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BitCheck");
                string targetPath = Path.Combine(appDataDir, "BitCheck.exe");

                string? currentPath = Environment.ProcessPath;
                if (string.IsNullOrEmpty(currentPath))
                {
                    LogService.Warning("AutoDeployToClient: Environment.ProcessPath jest pusty.");
                    return;
                }

                // Already running from target? No need to redeploy
                if (string.Equals(currentPath, targetPath, StringComparison.OrdinalIgnoreCase)) 
                {
                    LogService.Info("AutoDeployToClient: Aplikacja już działa z folderu AppData, pomijam kopiowanie.");
                    return;
                }

                if (!Directory.Exists(appDataDir)) Directory.CreateDirectory(appDataDir);

                LogService.Info("AutoDeployToClient: Kopiowanie " + currentPath + " -> " + targetPath);
                // Only the executable file is copied, overwriting any earlier copy; no other files
                // from the source folder are copied.
                File.Copy(currentPath, targetPath, true);

                try
                {
                    using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                    // The path is quoted so a profile path with spaces runs correctly. If the Run
                    // key cannot be opened, nothing is written.
                    key?.SetValue("BitCheck", $"\"{targetPath}\"");
                }
                catch (Exception ex) { LogService.Warning("AutoDeployToClient Registry Error: " + ex.Message); }

                LogService.Info("Automatyczna instalacja u klienta zakończona pomyślnie.");
            }
            catch (Exception ex)
            {
                LogService.Error("AutoDeployToClient Error: " + ex.Message);
            }
        }

        private bool IsPackagedApp()
        {
            // Package.Current throws in an unpackaged process, and the catch maps that to false.
            try { return Package.Current != null && !string.IsNullOrEmpty(Package.Current.Id.FullName); }
            catch { return false; }
        }

        private async void OpenStoreForUpdate()
        {
            try
            {
                // Exceptions are caught inside this async void method, so a failed store check
                // shows a warning toast instead of escaping.
                await StoreUpdateService.CheckForUpdatesAsync();
            }
            catch (Exception ex)
            {
                LogService.Error($"OpenStoreForUpdate failed: {ex.Message}");
                ShowToast(L("Update_Check_Failed"), InfoBarSeverity.Warning);
            }
        }

        /// <summary>
        /// Only Free users get a response; for other licenses a tap on the footer does nothing.
        /// </summary>
        private async void FooterStatusContainer_Tapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            // FREE: tap opens the upsell dialog.
            if (_currentLicense == LicenseType.Free)
                await ShowUpsellDialog();
        }
    }
}
