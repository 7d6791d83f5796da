using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using BitCheck.Models;
using BitCheck.Services;

namespace BitCheck
{
    public sealed partial class MainWindow : Window
    {
        private bool _updatePingRunning;
        // Version and time of the last update dialog this session (stops a re-prompt every 30 s).
        private string? _updateDialogVersion;
        private DateTime _updateDialogAt = DateTime.MinValue;

        /// <summary>
        /// Pings the server (start, 30 s timer, after activation) and acts on the answer: licence,
        /// drive report request, remote message, update offer. Never throws.
        /// </summary>
        private async void CheckUpdates()
        {
            // A slow ping (10 s timeout) must not overlap the next timer tick.
            if (_updatePingRunning) return;
            _updatePingRunning = true;
            try
            {
                var info = await _updateService.CheckForUpdatesAsync();
                await ApplyServerLicenseAsync(info);
                if (info.RefreshRequested)
                {
                    LogService.Info("Server requested a fresh drive report.");
                    await ReportDrivesAsync(force: true);
                }
                if (info.IsPingSuccess) await HandleRemoteMessageAsync(info);
                if (info.UpdateAvailable) OfferUpdate(info);
            }
            catch (Exception ex)
            {
                LogService.Error($"CheckUpdates failed: {ex.Message}");
            }
            finally
            {
                _updatePingRunning = false;
            }
        }

        /// <summary>
        /// Brings the local licence in line with the server. Only drops a paid licence or takes one
        /// the server hands out (pull_license); a failed ping changes nothing.
        /// </summary>
        private async Task ApplyServerLicenseAsync(UpdateInfo info)
        {
            bool paid = _currentLicense != LicenseType.Free;
            if (info.IsBlocked)
            {
                // Only a paid licence is dropped: DeactivateLicense writes blocked.tag in service
                // mode, and once Free there is nothing left to block, so this does not repeat.
                if (!paid)
                {
                    if (_notifiedThisSession.Add("license-blocked")) LogService.Warning($"Server reports this machine blocked: {info.BlockedReason}");
                    return;
                }
                LogService.Warning($"License blocked by server: {info.BlockedReason}");
                _licenseService.DeactivateLicense();
                LoadLicense();
                ShowToast(string.Format(L("Toast_LicenseBlocked"), info.BlockedReason), InfoBarSeverity.Error);
            }
            else if (!info.IsPingSuccess)
            {
                // Offline or failed ping: UpdateService has logged it; the licence stays as it is.
            }
            else if (paid && !info.ProActive)
            {
                LogService.Warning("License no longer active on the server; falling back to Free.");
                _licenseService.DeactivateLicense();
                LoadLicense();
                ShowToast(L("Toast_LicenseDeactivated"), InfoBarSeverity.Warning);
            }
            else if (info.ProActive && !paid)
            {
                if (await _licenseService.AutoActivateAsync(_machineHash))
                {
                    LogService.Info("License pulled from the server (pro_active).");
                    LoadLicense();
                }
                else LogService.Warning("Server reports pro_active, but pull_license failed.");
            }
            else if (info.ProActive)
            {
                _licenseService.RefreshVerificationDate();
                if (!string.IsNullOrEmpty(info.PackageName) && _licenseService.UpdateLicensePackage(info.PackageName))
                {
                    LogService.Info($"License package changed to {info.PackageName}.");
                    LoadLicense();
                }
            }
        }

        /// <summary>
        /// Retries acknowledgements that failed earlier, then shows a new admin message once
        /// (info bar + Message notification) and acknowledges it.
        /// </summary>
        private async Task HandleRemoteMessageAsync(UpdateInfo info)
        {
            var s = _settingsService.GetSettings();
            s.PendingNotificationAcks ??= new();
            bool changed = false;
            foreach (var pending in s.PendingNotificationAcks.ToList())
            {
                if (await _updateService.AcknowledgeNotificationAsync(pending))
                {
                    s.PendingNotificationAcks.Remove(pending);
                    changed = true;
                }
            }

            var id = info.RemoteMessageId;
            if (!string.IsNullOrEmpty(id) && id != s.LastRemoteMessageId)
            {
                s.LastRemoteMessageId = id;
                changed = true;
                string title = string.IsNullOrWhiteSpace(info.RemoteMessageTitle) ? L("Notification") : info.RemoteMessageTitle;
                string body = info.RemoteMessageBody ?? "";
                _notificationUrl = string.IsNullOrWhiteSpace(info.RemoteMessageUrl) ? null : info.RemoteMessageUrl;

                // Set directly (not ShowToast) so the auto-close timer leaves the message up.
                _infoBarTimer?.Stop();
                GlobalInfoBar.Title = title;
                GlobalInfoBar.Message = body;
                GlobalInfoBar.Severity = InfoBarSeverity.Informational;
                NotificationLink.Visibility = _notificationUrl != null ? Visibility.Visible : Visibility.Collapsed;
                GlobalInfoBar.IsOpen = true;
                // Later toasts use the same bar: drop the title and link once this one closes.
                GlobalInfoBar.Closed -= RemoteMessageBar_Closed;
                GlobalInfoBar.Closed += RemoteMessageBar_Closed;

                Notify(NotifyKind.Message, "message-" + id, title, body);
                LogService.Info($"Remote message shown: {id}");

                if (!await _updateService.AcknowledgeNotificationAsync(id) && !s.PendingNotificationAcks.Contains(id))
                    s.PendingNotificationAcks.Add(id);
            }
            if (!changed) return;
            // Read again: the awaits above may have let another save in.
            var fresh = _settingsService.GetSettings();
            fresh.PendingNotificationAcks = s.PendingNotificationAcks;
            fresh.LastRemoteMessageId = s.LastRemoteMessageId;
            _settingsService.SaveSettings(fresh);
        }

        private void RemoteMessageBar_Closed(InfoBar sender, InfoBarClosedEventArgs args)
        {
            sender.Closed -= RemoteMessageBar_Closed;
            sender.Title = "";
            NotificationLink.Visibility = Visibility.Collapsed;
            _notificationUrl = null;
        }

        /// <summary>
        /// Remembers the update and offers it: the dialog when the window is visible, otherwise one
        /// Update notification per version (its "open" action restores the window, which shows the
        /// pending dialog).
        /// </summary>
        private void OfferUpdate(UpdateInfo info)
        {
            var s = _settingsService.GetSettings();
            string version = info.LatestVersion;
            // Free: "Tell me about new versions" is always on (shown forced on, never saved).
            if (_currentLicense != LicenseType.Free && !s.AutoUpdate)
            {
                if (_notifiedThisSession.Add("update-off:" + version))
                    LogService.Info($"Update {version} available; update prompts are off in settings.");
                return;
            }
            if (_pendingUpdateVersion != version) LogService.Info($"Update available: {version}");
            _pendingUpdateVersion = version;
            _pendingUpdateUrl = info.DownloadUrl;
            _pendingUpdateChangelog = info.Changelog;

            if (_appWindow == null || _appWindow.IsVisible)
            {
                // Same 24 h "remind tomorrow" rule as RestoreWindow, plus once a day per version here.
                bool postponed = _updateDialogShown && s.LastUpdatePromptDate.HasValue &&
                    (DateTime.Now - s.LastUpdatePromptDate.Value).TotalHours < 24;
                bool shownRecently = _updateDialogVersion == version && (DateTime.Now - _updateDialogAt).TotalHours < 24;
                if (!postponed && !shownRecently)
                    _ = ShowUpdateAvailableDialog(version, info.DownloadUrl, info.Changelog);
            }
            else if (_notifiedThisSession.Add("update:" + version))
            {
                Notify(NotifyKind.Update, "update-" + version, L("Update_BalloonTitle"),
                    string.Format(L("Update_BalloonBody"), version), null, (L("Notify_UpdateAction"), "open"));
            }
        }

        private async Task ShowUpdateAvailableDialog(string version, string url, string? changelog)
        {
            _updateDialogShown = true;
            _updateDialogVersion = version;
            _updateDialogAt = DateTime.Now;
            bool packaged = IsPackagedApp();

            var panel = new StackPanel { Spacing = 12, Width = 420 };
            panel.Children.Add(new TextBlock
            {
                Text = string.Format(L("Update_Body"), version),
                FontSize = 14,
                Foreground = Brush(15, 23, 42),
                TextWrapping = TextWrapping.Wrap
            });
            if (!string.IsNullOrWhiteSpace(changelog))
            {
                panel.Children.Add(new Border
                {
                    Background = Brush(248, 250, 252),
                    BorderBrush = Brush(226, 232, 240),
                    BorderThickness = new Thickness(1),
                    CornerRadius = new CornerRadius(10),
                    Padding = new Thickness(14, 12, 14, 12),
                    Child = new ScrollViewer
                    {
                        MaxHeight = 220,
                        Content = new TextBlock { Text = changelog.Trim(), FontSize = 13, Foreground = Brush(100, 116, 139), TextWrapping = TextWrapping.Wrap }
                    }
                });
            }
            if (packaged) panel.Children.Add(NoteBox(L("Update_StoreHint")));

            var dlg = new ContentDialog
            {
                Title = L("Update_Title"),
                Content = panel,
                PrimaryButtonText = L("Update_Now"),
                CloseButtonText = L("Update_RemindTomorrow"),
                DefaultButton = ContentDialogButton.Primary
            };
            LogService.Info($"Update dialog shown: {version}");
            try
            {
                if (await ShowDialogAsync(dlg) == ContentDialogResult.Primary)
                {
                    LogService.Info($"Update {version} accepted ({(packaged ? "Store" : "download")}).");
                    if (packaged) OpenStoreForUpdate();
                    else await DownloadAndInstallUpdate(url, version);
                }
                else
                {
                    var s = _settingsService.GetSettings();
                    s.LastUpdatePromptDate = DateTime.Now;
                    _settingsService.SaveSettings(s);
                    LogService.Info($"Update {version} postponed by a day.");
                }
            }
            catch (Exception ex)
            {
                LogService.Error($"Update dialog failed: {ex.Message}");
            }
        }
    }
}
