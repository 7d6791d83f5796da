using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Windows.ApplicationModel.DataTransfer;
using BitCheck.Controls;
using BitCheck.Models;
using BitCheck.Services;

namespace BitCheck
{
    public sealed partial class MainWindow : Window
    {
        // Above this many drives the cards go compact (UpdateDriveDetails hides the details then too).
        private const int CompactDriveCount = 2;
        private bool _serverChecked;
        private string? _lastScanError;
        // Per-session back-off after a failed automatic upload ("cloud:C:", "mail:C:", "report").
        private readonly Dictionary<string, DateTime> _retryAfter = new();

        // ----- Scan -----

        /// <summary>
        /// Reads the drives and brings cards, hero, side panel and tray up to date. One scan at a
        /// time: timer ticks skip while one runs, forced scans wait for it.
        /// </summary>
        private async Task UpdateDrivesAsync(bool forceCheck)
        {
            if (_isAppClosing) return;
            // SetLicense calls this from the thread pool; the cards live on the UI thread.
            if (!DispatcherQueue.HasThreadAccess)
            {
                var done = new TaskCompletionSource();
                if (!DispatcherQueue.TryEnqueue(async () =>
                    {
                        try { await UpdateDrivesAsync(forceCheck); } finally { done.TrySetResult(); }
                    })) return;
                await done.Task;
                return;
            }

            if (!forceCheck && _ongoingScan) return;
            await _scanSemaphore.WaitAsync();
            _ongoingScan = true;
            try
            {
                if (_isAppClosing) return;

                List<BitCheck.Models.DriveInfo>? drives = null;
                try
                {
                    drives = await _bitLockerService.GetDrivesAsync();
                    _lastScanError = null;
                }
                catch (UnauthorizedAccessException ex)
                {
                    if (_lastScanError != ex.Message) LogService.Warning("Drive scan: " + ex.Message);
                    _lastScanError = ex.Message;
                    ShowScanError(notAdmin: true);
                    return;
                }
                catch (Exception ex)
                {
                    if (_lastScanError != ex.Message) LogService.Error($"Drive scan failed: {ex}");
                    _lastScanError = ex.Message;
                    ShowScanError(notAdmin: false);
                }
                if (_isAppClosing) return;

                // Once per session (elevated, so the WMI check means something): a server without
                // the BitLocker feature gets the install offer, whether or not the scan worked.
                if (!_serverChecked)
                {
                    _serverChecked = true;
                    if (await Task.Run(() => IsWindowsServer() && !_bitLockerService.IsBitLockerWmiAvailable()))
                        ShowServerFeatureAlert();
                }
                if (drives == null) return;

                var settings = _settingsService.GetSettings();
                var letters = drives.Select(d => d.Letter).ToHashSet();
                foreach (var gone in _driveCards.Where(c => !letters.Contains(c.DriveLetter)).ToList())
                {
                    DrivesPanel.Children.Remove(gone);
                    _driveCards.Remove(gone);
                    _lastEncryptedStates.Remove(gone.DriveLetter);
                }

                var newLetters = new List<string>();
                bool compact = drives.Count > CompactDriveCount;
                foreach (var d in drives)
                {
                    var card = _driveCards.FirstOrDefault(c => c.DriveLetter == d.Letter);
                    if (card == null)
                    {
                        card = new DriveCard();
                        card.CopyKeyClicked += Card_CopyKeyClicked;
                        card.ExportClicked += Card_ExportClicked;
                        card.PrintClicked += Card_PrintClicked;
                        card.CloudClicked += Card_CloudClicked;
                        card.EmailClicked += Card_EmailClicked;
                        card.DetailsClicked += Card_DetailsClicked;
                        card.EnableBitLockerClicked += Card_EnableBitLockerClicked;
                        card.DecryptClicked += Card_DecryptClicked;
                        card.UpgradeClicked += Card_UpgradeClicked;
                        card.CreateKeyClicked += Card_CreateKeyClicked;
                        card.SetLocalization(_localizationService);
                        _driveCards.Add(card);
                        DrivesPanel.Children.Add(card);
                        newLetters.Add(d.Letter);
                    }

                    card.DriveLetter = d.Letter;
                    card.DriveName = d.Name;
                    card.DriveType = d.Type;
                    card.DriveSize = d.Size;
                    card.ProtectionStatus = d.ProtectionStatus;
                    card.ConversionStatus = d.ConversionStatus;
                    card.TpmVersion = d.TpmVersion;
                    card.EncryptionType = d.EncryptionType;
                    card.IsEncrypted = d.IsEncrypted;
                    card.IsEncrypting = d.IsEncrypting;
                    card.IsDecrypting = d.IsDecrypting;
                    card.EncryptionPercentage = d.EncryptionPercentage;
                    card.IsInitializing = d.IsInitializing;
                    card.IsUnknown = d.StatusUnknown;
                    card.IsSystemDrive = d.IsSystemDrive;
                    card.IsRemovable = d.IsRemovable;
                    card.RecoveryKey = d.RecoveryKey;
                    card.RecoveryKeyId = d.RecoveryKeyId;
                    card.IsCompact = compact;
                    ApplyCardState(card, settings);

                    // Encryption has just finished: was encrypting on the last scan, now done.
                    if (_lastEncryptedStates.TryGetValue(d.Letter, out var wasEncrypting) && wasEncrypting
                        && d.IsEncrypted && !d.IsEncrypting)
                        ShowToast(string.Format(L("Toast_DriveEncrypted"), d.Letter), InfoBarSeverity.Success);
                    _lastEncryptedStates[d.Letter] = d.IsEncrypting;
                }

                _firstScanDone = true;
                _lastScanTime = DateTime.Now;
                UpdateHero();
                UpdateMetaText();
                FitWindowToDrives(_driveCards.Count);
                NotifyDriveStates(newLetters);
                UpdateTrayState();

                await AutoBackupAsync();
                await ReportDrivesAsync(false);
            }
            catch (Exception ex)
            {
                LogService.Error($"Drive update failed: {ex}");
            }
            finally
            {
                _ongoingScan = false;
                _scanSemaphore.Release();
                // A WMI event dropped the interval to 100 ms for this scan; back to the normal pace.
                if (_monitoringTimer != null && _monitoringTimer.Interval != TimeSpan.FromSeconds(10))
                    _monitoringTimer.Interval = TimeSpan.FromSeconds(10);
            }
        }

        /// <summary>
        /// The synchronous part of a licence change: scanning state before the first scan, and the
        /// known cards re-rendered for the new licence.
        /// </summary>
        private void LoadDrives()
        {
            if (!_firstScanDone) SetHeroScanning();
            var settings = _settingsService.GetSettings();
            foreach (var card in _driveCards)
            {
                card.SetLocalization(_localizationService);
                ApplyCardState(card, settings);
            }
            if (_firstScanDone) UpdateHero();
        }

        /// <summary>Licence, saved backup state and its date onto one card, then a render.</summary>
        private void ApplyCardState(DriveCard card, AppSettings settings)
        {
            string letter = card.DriveLetter;
            card.SetVersion(_currentLicense == LicenseType.Pro, _currentLicense == LicenseType.Ultra);
            card.SetBackupStatus(settings.BackedUpDrives?.Contains(letter) == true
                || settings.ManualBackups?.Contains(letter) == true
                || settings.EmailedKeyHashes?.ContainsKey(letter) == true);
            card.LastBackupDate = GetBackupDateText(letter, settings);
            card.RefreshUI();
        }

        private void ShowScanError(bool notAdmin)
        {
            if (HeroTitle is null) return;
            _heroFocus = null;
            if (notAdmin)
            {
                SetHeroTone("\uE7EF", Brush(254, 243, 199), Brush(180, 83, 9), Brush(255, 255, 255), Brush(252, 211, 77));
                SetHeroKicker(L("Hero2_KickerAction"), Brush(180, 83, 9));
                HeroTitle.Text = L("Hero_NotAdminTitle");
                HeroSubtitle.Text = L("Hero_NotAdminSub");
                SetHeroButton(HeroAction.Elevate, "\uE7EF", L("Hero_NotAdminAction"));
            }
            else
            {
                SetHeroTone("\uE783", Brush(254, 226, 226), Brush(220, 38, 38), Brush(255, 255, 255), Brush(252, 165, 165));
                SetHeroKicker(L("Hero2_KickerAction"), Brush(220, 38, 38));
                HeroTitle.Text = L("Hero_ErrorTitle");
                HeroSubtitle.Text = L("Hero_ErrorSubtitle");
                SetHeroButton(HeroAction.Retry, "\uE72C", L("Refresh"));
            }
            SetHeroSecondary(null);
            HeroSummary.Visibility = Visibility.Collapsed;
            HeroExplainLink.Visibility = Visibility.Collapsed;
            HeroActionRow.Visibility = Visibility.Visible;
            ShowHeroChips(null);
            ShowQuickSave(null);
        }

        // ----- Automatic copies (paid tiers) and the drive report -----

        /// <summary>
        /// Cloud copy of each key not yet in the online account (Pro, Ultra with the setting on),
        /// e-mail copy of each key that changed since the last e-mail (Ultra). A failed drive is
        /// retried on a later scan, not on every tick.
        /// </summary>
        private async Task AutoBackupAsync()
        {
            if (_currentLicense == LicenseType.Free) return;
            var settings = _settingsService.GetSettings();
            bool mail = _currentLicense == LicenseType.Ultra && settings.EnableEmailBackup && !string.IsNullOrWhiteSpace(settings.BackupEmail);
            if (!settings.EnableCloudBackup && !mail) return;

            bool changed = false;
            var withKey = _driveCards.Where(c => (c.IsEncrypted || c.IsEncrypting) && !string.IsNullOrEmpty(c.RecoveryKey)).ToList();
            foreach (var card in withKey)
            {
                if (_isAppClosing) return;
                string letter = card.DriveLetter;

                if (settings.EnableCloudBackup && settings.BackedUpDrives?.Contains(letter) != true && CanRetry("cloud:" + letter))
                {
                    var stored = _licenseService.GetStoredLicense();
                    if (await _licenseService.BackupKeyAsync(_machineHash, letter, card.RecoveryKey, "cloud", Environment.MachineName, stored?.Email))
                    {
                        LogService.Info("Automatic cloud backup OK: " + letter);
                        MarkBackup(letter, false);
                        changed = true;
                        ShowToast(string.Format(L("Toast_CloudAuto"), letter), InfoBarSeverity.Success);
                        Notify(NotifyKind.BackupSaved, "backup-" + letter, string.Format(L("Notify_BackupTitle"), letter), L("Notify_BackupBody"), letter);
                    }
                    else
                    {
                        LogService.Warning("Automatic cloud backup failed: " + letter);
                        _retryAfter["cloud:" + letter] = DateTime.Now.AddMinutes(30);
                        ShowToast(string.Format(L("Toast_CloudAutoError"), letter), InfoBarSeverity.Warning);
                    }
                }

                string hash = Sha256Hex(card.RecoveryKey);
                if (mail && settings.EmailedKeyHashes?.GetValueOrDefault(letter) != hash && CanRetry("mail:" + letter))
                {
                    var (ok, error) = await _emailBackupService.SendBackupEmailAsync(settings.BackupEmail!, Environment.MachineName,
                        letter, card.RecoveryKey, _machineHash, _updateService.GetSerialNumber());
                    if (ok)
                    {
                        LogService.Info("Automatic e-mail backup OK: " + letter);
                        var s = _settingsService.GetSettings();
                        (s.EmailedKeyHashes ??= new())[letter] = hash;
                        _settingsService.SaveSettings(s);
                        MarkBackup(letter, true);
                        changed = true;
                    }
                    else
                    {
                        LogService.Warning($"Automatic e-mail backup failed for {letter}: {error}");
                        _retryAfter["mail:" + letter] = DateTime.Now.AddMinutes(30);
                    }
                }
            }

            if (!changed) return;
            settings = _settingsService.GetSettings();
            foreach (var card in withKey) ApplyCardState(card, settings);
            UpdateHero();
        }

        private bool CanRetry(string key) => !_retryAfter.TryGetValue(key, out var t) || DateTime.Now >= t;

        private static string Sha256Hex(string text) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)));

        /// <summary>
        /// Reports the drive states and keys to the online account when they changed, at least once
        /// a day, or when forced (server request). The report carries the recovery keys, so it runs
        /// only where the user lets keys go to the account: paid licence with cloud backup on.
        /// </summary>
        private async Task ReportDrivesAsync(bool force)
        {
            if (_currentLicense == LicenseType.Free || !_settingsService.GetSettings().EnableCloudBackup || _driveCards.Count == 0) return;
            if (!force && !CanRetry("report")) return;

            var drives = _driveCards.Select(c => new DriveStatusReport
            {
                DriveLetter = c.DriveLetter,
                IsEncrypted = c.IsEncrypted || c.IsEncrypting,
                HasKey = !string.IsNullOrEmpty(c.RecoveryKey),
                RecoveryKey = c.RecoveryKey,
            }).ToList();
            string signature = Sha256Hex(string.Join(";", drives.Select(d => $"{d.DriveLetter}|{d.IsEncrypted}|{d.HasKey}|{d.RecoveryKey}")));
            if (!force && signature == _lastReportSignature && DateTime.Now - _lastReportTime < TimeSpan.FromHours(24)) return;

            var email = _licenseService.GetStoredLicense()?.Email ?? "";
            if (await _licenseService.ReportDrivesAsync(_machineHash, Environment.MachineName, email, UpdateService.CURRENT_VERSION, drives))
            {
                _lastReportSignature = signature;
                _lastReportTime = DateTime.Now;
                _retryAfter.Remove("report");
                LogService.Info($"Drive report sent ({drives.Count} drives).");
            }
            else
            {
                _retryAfter["report"] = DateTime.Now.AddMinutes(10);
                LogService.Warning("Drive report not accepted; retrying later.");
            }
        }

        // ----- Backup records -----

        /// <summary>Records a backup: manual (file, printout, e-mail) or online account, with its date.</summary>
        private void MarkBackup(string letter, bool manual)
        {
            var s = _settingsService.GetSettings();
            var list = manual ? (s.ManualBackups ??= new()) : (s.BackedUpDrives ??= new());
            if (!list.Contains(letter)) list.Add(letter);
            (s.BackupDates ??= new())[letter] = DateTime.Now;
            _settingsService.SaveSettings(s);
        }

        /// <summary>Date of the last recorded backup of a drive, "" when there is none.</summary>
        private string GetBackupDateText(string letter, AppSettings settings)
            => settings.BackupDates != null && settings.BackupDates.TryGetValue(letter, out var date)
                ? date.ToString("yyyy-MM-dd HH:mm") : "";

        // ----- Guided flows -----

        /// <summary>
        /// The guided protect flow for every drive missing a backup; a drive without a key gets
        /// one first. With nothing missing, the drives still without an offline copy (the copies
        /// card's Save).
        /// </summary>
        private async Task SaveAllMissingKeysAsync(bool showSuccess)
        {
            var settings = _settingsService.GetSettings();
            var letters = _driveCards.Where(c => c.IsCritical || c.NeedsBackup).Select(c => c.DriveLetter).ToList();
            if (letters.Count == 0)
                letters = _driveCards.Where(c => (c.IsEncrypted || c.IsEncrypting) && !string.IsNullOrEmpty(c.RecoveryKey)
                    && settings.ManualBackups?.Contains(c.DriveLetter) != true).Select(c => c.DriveLetter).ToList();
            if (letters.Count == 0) return;

            var started = DateTime.Now;
            foreach (var letter in letters)
            {
                var card = _driveCards.FirstOrDefault(c => c.DriveLetter == letter);
                if (card == null) continue;
                if (card.IsCritical)
                {
                    await HandleCreateRecoveryKeyForDialogAsync(letter);
                    // The rescan updated the card in place (or removed it).
                    card = _driveCards.FirstOrDefault(c => c.DriveLetter == letter);
                    if (card == null || string.IsNullOrEmpty(card.RecoveryKey)) continue;
                }
                await card.ShowProtectOptionsAsync();
                // A chosen option may open its own dialog (print check, e-mail); the next drive's
                // dialog can only open once it is closed.
                while (!_isAppClosing && card.XamlRoot != null
                       && VisualTreeHelper.GetOpenPopupsForXamlRoot(card.XamlRoot).Any(p => p.Child is ContentDialog))
                    await Task.Delay(300);
            }

            var after = _settingsService.GetSettings();
            bool saved = letters.Any(l => after.BackupDates?.TryGetValue(l, out var d) == true && d >= started);
            if (showSuccess && saved && !_driveCards.Any(c => c.IsCritical || c.NeedsBackup))
                ShowToast(L("Balloon_Safe"), InfoBarSeverity.Success);
        }

        private async Task HandleCreateRecoveryKeyForDialogAsync(string drive)
        {
            var (success, _, error) = await _bitLockerService.GenerateRecoveryKeyAsync(drive);
            if (success)
            {
                LogService.Info("Recovery key created: " + drive);
                ShowToast(string.Format(L("Toast_KeyCreated"), drive), InfoBarSeverity.Success);
            }
            else
            {
                LogService.Error($"Recovery key creation failed for {drive}: {error}");
                ShowToast(string.Format(L("Toast_KeyCreateError"), drive, error), InfoBarSeverity.Error);
            }
            await UpdateDrivesAsync(true);
        }

        /// <summary>The notification's "protect" action: window up, then the drive's protect options.</summary>
        private async Task DiskCard_ActionButton_Click(string drive)
        {
            var target = new DriveAction { owner = this, drive = drive, action = "protect" };
            RestoreWindow();
            var card = _driveCards.FirstOrDefault(target.MatchesDrive);
            if (card == null)
            {
                // Launched from the notification before the first scan finished.
                await UpdateDrivesAsync(true);
                card = _driveCards.FirstOrDefault(target.MatchesDrive);
            }
            if (card == null) { LogService.Warning("Protect action: drive not found: " + drive); return; }
            await card.ShowProtectOptionsAsync();
        }

        // ----- Card events without a handler elsewhere -----

        private void Card_CopyKeyClicked(object? sender, EventArgs e)
        {
            if (sender is not DriveCard card || string.IsNullOrEmpty(card.RecoveryKey)) return;
            string key = card.RecoveryKey;
            try
            {
                var package = new DataPackage();
                package.SetText(key);
                // Kept out of clipboard history and cloud sync: it is cleared again in 30 s.
                Clipboard.SetContentWithOptions(package, new ClipboardContentOptions { IsAllowedInHistory = false, IsRoamable = false });
                ShowToast(L("ToastKeyCopied"), InfoBarSeverity.Success);
                _ = ClearClipboardLaterAsync(key);
            }
            catch (Exception ex)
            {
                LogService.Error("Copy key failed: " + ex.Message);
            }
        }

        private async Task ClearClipboardLaterAsync(string key)
        {
            await Task.Delay(TimeSpan.FromSeconds(30));
            try
            {
                // Leave whatever the user copied since then.
                var content = Clipboard.GetContent();
                if (!content.Contains(StandardDataFormats.Text) || await content.GetTextAsync() != key) return;
                Clipboard.Clear();
            }
            catch
            {
                try { Clipboard.Clear(); } catch { }
            }
        }

        private async void Card_UpgradeClicked(object? sender, EventArgs e) => await ShowUpsellDialog();

        private async void Card_CreateKeyClicked(object? sender, EventArgs e)
        {
            if (sender is DriveCard card) await HandleCreateRecoveryKeyForDialogAsync(card.DriveLetter);
        }
    }
}
