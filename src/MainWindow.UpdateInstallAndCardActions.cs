/*
 * Downloads and installs an application update, and handles the per-drive card actions of the main
 * window. DownloadAndInstallUpdate checks the URL with AppConfig.IsTrustedUrl and streams the
 * installer to a temp folder, showing tray progress. It then checks the file's digital signature,
 * writes a batch script that swaps the running executable and restarts it, and exits the app. The
 * export, print, cloud and email handlers each, on success, call MarkBackup, refresh the card's
 * backup date and status, and call UpdateHero. The details, encrypt and decrypt handlers show
 * dialogs; encrypt and decrypt call the BitLocker service and refresh the drive list when it
 * succeeds.
 */
using System;

using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using BitCheck.Controls;
using BitCheck.Helpers;
using BitCheck.Models;
using BitCheck.Services;

using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using WinRT.Interop;

namespace BitCheck
{
    public sealed partial class MainWindow : Window
    {
        #region === Auto-update ===
        /// <summary>
        /// Any exception from the download, the disk or the process start lands in the outer catch,
        /// which only logs it and shows an error toast, so the app keeps running the current
        /// version. Only the fully successful path ends with the application exiting.
        /// </summary>
        private async Task DownloadAndInstallUpdate(string downloadUrl, string version)
        {
            try
            {
                // SECURITY: reject any update URL that isn't trusted. A manipulated server
                // response must not be able to make us download and run an arbitrary executable.
                if (!AppConfig.IsTrustedUrl(downloadUrl))
                {
                    LogService.Error($"Update rejected: untrusted download URL {downloadUrl}");
                    ShowToast(L("Update_Failed"), InfoBarSeverity.Error);
                    return;
                }

                // The folder name is fixed and CreateDirectory does nothing if the folder exists.
                // The file name includes the version, so an earlier download of the same version
                // is overwritten because of FileMode.Create below.
                var tempDir = Path.Combine(Path.GetTempPath(), "BitCheck_Update");
                Directory.CreateDirectory(tempDir);
                var tempFile = Path.Combine(tempDir, $"BitCheck-{version}.exe");

                ShowToast(L("Update_Downloading"), InfoBarSeverity.Informational);

                // With ResponseHeadersRead the call returns once the headers arrive, so the body
                // is streamed in chunks instead of being buffered whole. EnsureSuccessStatusCode
                // throws on a non-success status, and the outer catch turns that into an error
                // toast.
                using var response = await _sharedHttpClient.GetAsync(downloadUrl, HttpCompletionOption.ResponseHeadersRead);
                response.EnsureSuccessStatusCode();
                // -1 marks a missing Content-Length. Progress balloons are then skipped entirely,
                // but the download still runs to the end.
                var totalBytes = response.Content.Headers.ContentLength ?? -1L;
                long downloadedBytes = 0;

                // The using block closes the file before the signature check and the batch copy
                // read it. The stream is opened with FileShare.None, so while it stays open other
                // readers of the file would fail.
                using (var contentStream = await response.Content.ReadAsStreamAsync())
                using (var fileStream = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.None, 8192, true))
                {
                    // Reads use a 64 KiB buffer; the FileStream's 8 KiB buffer and async flag only
                    // affect how writes reach the disk.
                    var buffer = new byte[65536];
                    int bytesRead;
                    int lastBalloonPercent = 0;
                    while ((bytesRead = await contentStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                    {
                        await fileStream.WriteAsync(buffer, 0, bytesRead);
                        downloadedBytes += bytesRead;

                        if (totalBytes > 0)
                        {
                            // The code multiplies before dividing, in long arithmetic. For
                            // example, 30 MiB of a 120 MiB file gives 3,145,728,000 / 125,829,120
                            // = 25.
                            int percent = (int)(downloadedBytes * 100 / totalBytes);
                            // Feed the tray balloon with progress in ~25% steps (no hard animation needed).
                            if (percent >= lastBalloonPercent + 25)
                            {
                                // The code stores the actual percent rather than adding 25. If one
                                // chunk jumps from 24 to 27, the balloon shows 27 and the next one
                                // waits for 52.
                                lastBalloonPercent = percent;
                                // Sizes are shown in whole MiB; for example, 31,457,280 bytes
                                // divided by 1,048,576 shows as 30.
                                ShowTrayBalloon(L("Update_BalloonTitle"), $"{percent}% ({downloadedBytes / 1_048_576.0:F0}/{totalBytes / 1_048_576.0:F0} MB)");
                            }
                        }
                    }
                }

                LogService.Info($"Pobrano aktualizacje {version} ({downloadedBytes / (1024 * 1024.0):F1} MB)");

                // Require a valid digital signature on the downloaded update before it may
                // replace our executable: intact, chained to a trusted root and, when the running
                // exe is signed, from the same publisher. Any other file is rejected and deleted.
                try
                {
                    // CreateFromSignedFile throws CryptographicException for a file without a
                    // signature. The inner catch treats that as a rejection, the same as the
                    // explicit checks below.
                    var cert = X509Certificate.CreateFromSignedFile(tempFile);
                    string? ownPublisher = null;
                    // If the running executable has no signature, the exception is swallowed and
                    // ownPublisher stays null. The publisher comparison is then skipped, and only
                    // the certificate and NativeInterop.IsSignatureTrusted checks decide.
                    try { ownPublisher = X509Certificate.CreateFromSignedFile(Environment.ProcessPath!).Subject; } catch (CryptographicException) { }
                    // The file is rejected when there is no certificate, when IsSignatureTrusted
                    // returns false, or when a known own publisher differs from the certificate
                    // subject. Subjects are compared as exact, case-sensitive strings.
                    if (cert == null || !NativeInterop.IsSignatureTrusted(tempFile)
                        || (ownPublisher != null && cert.Subject != ownPublisher))
                    {
                        LogService.Error("Update rejected: downloaded file has no trusted digital signature.");
                        ShowToast(L("Update_NoSignature"), InfoBarSeverity.Error);
                        // The rejected download is removed so the unverified executable is not
                        // left in the temp folder; a failed delete is ignored so the method can
                        // still return.
                        try { File.Delete(tempFile); } catch { }
                        return;
                    }
                    LogService.Info($"Update signature verified: {cert.Subject}");
                }
                catch (CryptographicException)
                {
                    LogService.Error("Update rejected: invalid or missing digital signature.");
                    ShowToast(L("Update_NoSignature"), InfoBarSeverity.Error);
                    try { File.Delete(tempFile); } catch { }
                    return;
                }

                // The app is now committed to restarting; the localized message receives the
                // version through string.Format.
                ShowTrayBalloon(L("Update_BalloonTitle"), string.Format(L("Update_Restarting"), version));

                // Schedule swap: batch waits for old process to exit, copies new exe, restarts.
                var currentExePath = Environment.ProcessPath!;
                // The script lives in the same temp folder as the download, which also becomes its
                // working directory below.
                var batPath = Path.Combine(tempDir, "update.bat");
                // chcp 65001 switches the console to UTF-8. The script checks once a second
                // whether tasklist still shows this process ID; find sets errorlevel 0 on a match.
                // It has to wait because the running executable cannot be overwritten until this
                // process exits. The script then copies the new file over the old path; if the
                // copy fails, it pauses with a message. On success it starts the new executable,
                // deletes the download and deletes itself through %~f0. The PID and both paths are
                // fixed into the text here.
                var batContent = $@"@echo off
chcp 65001 >nul
echo Aktualizacja BitCheck...
:wait
timeout /t 1 /nobreak >nul
tasklist /FI ""PID eq {Environment.ProcessId}"" 2>nul | find ""{Environment.ProcessId}"" >nul
if not errorlevel 1 goto wait
echo Kopiowanie nowej wersji...
copy /Y ""{tempFile}"" ""{currentExePath}"" >nul
if errorlevel 1 (
    echo BLAD: Nie udalo sie skopiowac. Sprobuj recznie.
    pause
    exit /b 1
)
echo Uruchamianie BitCheck {version}...
start """" ""{currentExePath}""
del ""{tempFile}"" >nul 2>&1
del ""%~f0"" >nul 2>&1
";
                // The script text is written as UTF-8, the same code page the script selects with
                // chcp 65001.
                File.WriteAllText(batPath, batContent, Encoding.UTF8);

                // CreateNoWindow + UseShellExecute=false runs cmd.exe detached, its window
                // is hidden but cmd.exe keeps running after we exit (no black flash).
                var launchInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/c \"{batPath}\"",
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    WorkingDirectory = tempDir
                };
                LogService.Info($"Auto-update: uruchamiam update.bat (current={currentExePath}, new={tempFile})");
                // The returned Process is not kept; the script waits on this process ID, not on
                // the handle.
                Process.Start(launchInfo);

                // Exit is queued on the UI dispatcher instead of being called directly from this
                // async method. _realExit is set just before Application.Current.Exit is called.
                // The batch script's wait loop only moves on once this exit has happened.
                DispatcherQueue.TryEnqueue(() => { _realExit = true; Application.Current.Exit(); });
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged here, not the full exception.
                LogService.Error($"Auto-update failed: {ex.Message}");
                ShowToast(L("Update_Failed") + " " + ex.Message, InfoBarSeverity.Error);
            }
        }
        #endregion

        #region === Key Export & Printing (Dialogs) ===
        /// <summary>
        /// This is async void because it is an event handler. A critical card calls
        /// SaveAllMissingKeysAsync(false) instead of exporting this card on its own, and the bool
        /// result of ExportDriveKey is ignored here.
        /// </summary>
        private async void Card_ExportClicked(object sender, EventArgs e)
        {
            if (sender is not DriveCard card) return;

            if (card.IsCritical)
            {
                await SaveAllMissingKeysAsync(false);
            }
            else
            {
                await ExportDriveKey(card);
            }
        }

        /// <summary>
        /// Returns true only when a file was written and the backup was recorded. It returns false
        /// on cancel, on a path on the source drive, or on any exception, and an exception also
        /// shows an error dialog. The HTML is built before the dialog opens but is used only if the
        /// chosen name does not end in .txt.
        /// </summary>
        private async Task<bool> ExportDriveKey(DriveCard card)
        {
            try
            {
                // For example, "C:\" or "C:" becomes "C". This value feeds both the suggested file
                // name and the same-drive check.
                var cleanSource = card.DriveLetter.TrimEnd(':', '\\');
                var html = ExportService.GenerateHtml(card.DriveLetter, card.RecoveryKey!, card.RecoveryKeyId!,
                    Environment.MachineName, _localizationService.CurrentLanguage, false);

                // Pop a native Save File dialog via owner-explicit P/Invoke.
                // Easier than wiring up windows.storage imports for ContentDialog
                // with a custom file picker.
                string? selectedPath = null;
                // Passing this window's handle as owner makes the save dialog modal to it.
                IntPtr owner = WindowNative.GetWindowHandle(this);

                var ofn = new NativeInterop.OPENFILENAME
                {
                    lStructSize = Marshal.SizeOf<NativeInterop.OPENFILENAME>(),
                    hwndOwner = owner,
                    lpstrFilter = L("Export_FilterHtml") + " (*.html)\0*.html\0" + L("Export_FilterTxt") + " (*.txt)\0*.txt\0",
                };

                // Each 2048-byte native buffer holds 1024 UTF-16 characters, matching nMaxFile and
                // nMaxFileTitle below. Both buffers are freed in the finally block whether or not
                // the dialog succeeds.
                IntPtr fileBuf = Marshal.AllocHGlobal(2048);
                IntPtr titleBuf = Marshal.AllocHGlobal(2048);
                try
                {
                    // Zeroing the buffers ensures the suggested name ends with a null, because the
                    // copy below never writes one.
                    for (int i = 0; i < 2048; i++) { Marshal.WriteByte(fileBuf, i, 0); Marshal.WriteByte(titleBuf, i, 0); }
                    var initial = string.Format(L("Export_DefaultFileName"), cleanSource, Environment.MachineName);
                    // Characters that are invalid in file names, coming from the localized
                    // template or the machine name, are replaced with underscores so the dialog
                    // accepts the suggestion.
                    foreach (var c in Path.GetInvalidFileNameChars()) initial = initial.Replace(c, '_');
                    var bytes = Encoding.Unicode.GetBytes(initial);
                    // At most 2046 bytes are copied, so the last two zeroed bytes always remain as
                    // a UTF-16 terminator, even for a very long name.
                    Marshal.Copy(bytes, 0, fileBuf, Math.Min(bytes.Length, 2046));

                    ofn.lpstrFile = fileBuf;
                    ofn.nMaxFile = 1024;
                    ofn.lpstrFileTitle = titleBuf;
                    ofn.nMaxFileTitle = 1024;
                    // The dialog starts on the first ready removable drive when there is one, and
                    // on the Desktop otherwise.
                    ofn.lpstrInitialDir = FindRemovableDriveRoot() ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    ofn.lpstrTitle = string.Format(L("Export_DialogTitle"), card.DriveLetter);
                    // The "html" default extension is added when the user types a name without an
                    // extension.
                    ofn.lpstrDefExt = "html";
                    // Overwrite prompt, path must exist, explorer-style dialog.
                    ofn.Flags = 0x00000002 | 0x00000800 | 0x00080000;

                    // GetSaveFileName returns false on cancel or on error. selectedPath then stays
                    // null, and the method logs a cancel and returns false.
                    bool ok = NativeInterop.GetSaveFileName(ref ofn);
                    if (ok)
                    {
                        // PtrToStringUni stops at the first null. The Contains check trims
                        // anything after a null character if one is still present.
                        selectedPath = Marshal.PtrToStringUni(fileBuf);
                        if (selectedPath != null && selectedPath.Contains('\0'))
                            selectedPath = selectedPath.Substring(0, selectedPath.IndexOf('\0'));
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(fileBuf);
                    Marshal.FreeHGlobal(titleBuf);
                }

                if (string.IsNullOrEmpty(selectedPath))
                {
                    LogService.Info("Export canceled for drive " + card.DriveLetter);
                    return false;
                }

                // Never let someone save the key onto the encrypted drive itself
                // (if that drive is lost, the recovery key is lost with it).
                string sourcePrefix = cleanSource.ToUpperInvariant() + ":";
                // The comparison is case-insensitive; for drive C, "c:\keys\k.html" is rejected. A
                // path on another letter or a UNC path passes.
                if (selectedPath.ToUpperInvariant().StartsWith(sourcePrefix))
                {
                    await ShowMessageAsync(L("ExportSameDriveTitle"), L("ExportSameDriveError"));
                    return false;
                }

                // The text format is generated only for a .txt name; any other extension gets the
                // HTML prepared earlier.
                if (selectedPath.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                {
                    var txt = ExportService.GenerateText(card.DriveLetter, card.RecoveryKey!, card.RecoveryKeyId!,
                        Environment.MachineName, _localizationService.CurrentLanguage);
                    await File.WriteAllTextAsync(selectedPath, txt, Encoding.UTF8);
                }
                else
                {
                    await File.WriteAllTextAsync(selectedPath, html, Encoding.UTF8);
                }

                // Mark the drive as backed up in the user settings so the UI
                // can show the last backup date.
                MarkBackup(card.DriveLetter, true);
                // The date is read from fresh settings after MarkBackup, so the card shows the
                // backup that was just recorded.
                card.LastBackupDate = GetBackupDateText(card.DriveLetter, _settingsService.GetSettings());
                card.SetBackupStatus(true);
                // UpdateHero runs after the card's status changes, so the summary takes this card
                // into account.
                UpdateHero();

                LogService.Info($"[BC-200] Manual export OK: {card.DriveLetter}");
                ShowToast(string.Format(L("ToastExportSuccess"), selectedPath), InfoBarSeverity.Success);
                return true;
            }
            catch (Exception ex)
            {
                LogService.Error($"Export error: {ex}");
                await ShowMessageAsync(L("Export_ErrorTitle"), string.Format(L("Export_ErrorMessage"), ex.Message));
                return false;
            }
        }

        /// <summary>Root of the first ready removable drive (USB stick, card reader).</summary>
        private static string? FindRemovableDriveRoot()
        {
            try
            {
                // IsReady skips drives with no media, such as an empty card reader. Any
                // enumeration error returns null, so the caller falls back to the Desktop.
                return System.IO.DriveInfo.GetDrives()
                    .FirstOrDefault(d => d.IsReady && d.DriveType == DriveType.Removable)?.RootDirectory.FullName;
            }
            catch { return null; }
        }

        private async void Card_PrintClicked(object sender, EventArgs e)
        {
            // Without a recovery key there is nothing to print, and the handler returns before
            // anything is created.
            if (sender is not DriveCard card || string.IsNullOrEmpty(card.RecoveryKey)) return;

            string? tempFile = null;
            try
            {
                // The HTML export (plus its own print stylesheet) serves as the print sheet:
                // open it in the default browser, where the user prints with Ctrl+P.
                var html = ExportService.GenerateHtml(card.DriveLetter, card.RecoveryKey, card.RecoveryKeyId!,
                    Environment.MachineName, _localizationService.CurrentLanguage, true);
                // A GUID in the name keeps repeated print requests from overwriting each other's
                // files.
                tempFile = Path.Combine(Path.GetTempPath(), $"BitCheck_print_{Guid.NewGuid():N}.html");
                await File.WriteAllTextAsync(tempFile, html, Encoding.UTF8);
                OpenUrl(tempFile);

                // The backup is recorded only when the user picks the primary button; declining or
                // closing the dialog leaves the status unchanged.
                var verify = await ShowConfirmAsync(L("Print_ConfirmTitle"), L("Print_ConfirmMessage"),
                    L("Print_ConfirmYes"), L("Print_ConfirmNo"));
                if (verify == ContentDialogResult.Primary)
                {
                    MarkBackup(card.DriveLetter, true);
                    card.LastBackupDate = GetBackupDateText(card.DriveLetter, _settingsService.GetSettings());
                    card.SetBackupStatus(true);
                    UpdateHero();
                    LogService.Info($"Printed key confirmed: {card.DriveLetter}");
                    ShowToast(L("Print_Thanks"), InfoBarSeverity.Success);
                }
            }
            catch (Exception ex)
            {
                LogService.Error($"Print failed: {ex.Message}");
                ShowToast(L("Print_Error"), InfoBarSeverity.Error);
            }
            finally
            {
                // The browser needs a moment to read the file before we remove it.
                if (tempFile != null)
                {
                    // The delay runs in finally, after the confirmation dialog has closed or an
                    // error occurred. The file therefore lives at least five seconds beyond that
                    // point, and a failed delete is ignored.
                    await Task.Delay(TimeSpan.FromSeconds(5));
                    try { File.Delete(tempFile); } catch { }
                }
            }
        }

        private async void Card_CloudClicked(object sender, EventArgs e)
        {
            // The license check comes before the sender check, so a Free user gets the upsell
            // dialog whatever the sender is.
            if (_currentLicense == LicenseType.Free)
            {
                await ShowUpsellDialog();
                return;
            }
            if (sender is not DriveCard card) return;
            if (string.IsNullOrWhiteSpace(card.RecoveryKey))
            {
                ShowToast(string.Format(L("Toast_NoKey"), card.DriveLetter), InfoBarSeverity.Warning);
                return;
            }
            ShowToast(L("CloudBackupProgress"), InfoBarSeverity.Informational);
            try
            {
                var stored = _licenseService.GetStoredLicense();
                // The call passes "cloud" as a tag and the stored license email, which is null
                // when no license is stored.
                var ok = await _licenseService.BackupKeyAsync(_machineHash, card.DriveLetter, card.RecoveryKey, "cloud", Environment.MachineName, stored?.Email);
                if (ok)
                {
                    LogService.Info("Backup do chmury OK: " + card.DriveLetter);
                    // MarkBackup is called with false here, while the export, print and email
                    // paths pass true.
                    MarkBackup(card.DriveLetter, false);
                    card.LastBackupDate = GetBackupDateText(card.DriveLetter, _settingsService.GetSettings());
                    card.SetBackupStatus(true);
                    UpdateHero();
                    ShowToast(L("CloudBackupSuccess"), InfoBarSeverity.Success);
                }
                else
                {
                    LogService.Warning("Backup do chmury nie powiódł się: " + card.DriveLetter);
                    ShowToast(L("CloudBackupError"), InfoBarSeverity.Error);
                }
            }
            catch (Exception ex)
            {
                LogService.Error("Backup do chmury: " + ex.Message);
                ShowToast(L("CloudBackupError"), InfoBarSeverity.Error);
            }
        }

        /// <summary>
        /// A non-empty email from the card is used as given. Only an empty one falls back to the
        /// stored license email, and that fallback is allowed only for an Ultra license.
        /// </summary>
        private async void Card_EmailClicked(object sender, string email)
        {
            if (sender is not DriveCard card) return;

            var targetEmail = email;
            if (string.IsNullOrEmpty(targetEmail))
            {
                if (_currentLicense != LicenseType.Ultra)
                {
                    ShowToast(L("Toast_EmailUltraOnly"), InfoBarSeverity.Warning);
                    return;
                }

                var stored = _licenseService.GetStoredLicense();
                targetEmail = stored?.Email;
            }

            // The only format check is whether the text contains @. For example, "a@b" passes,
            // while "ab" and a null fallback are rejected.
            if (string.IsNullOrEmpty(targetEmail) || !targetEmail.Contains("@"))
            {
                ShowToast(L("Toast_EmailInvalid"), InfoBarSeverity.Warning);
                return;
            }

            try
            {
                var serialNumber = _updateService.GetSerialNumber();
                // On a false result, the service's error text goes into the toast. A thrown
                // exception is caught below and shows its message in the same toast.
                var (success, error) = await _emailBackupService.SendBackupEmailAsync(targetEmail, Environment.MachineName, card.DriveLetter, card.RecoveryKey, _machineHash, serialNumber);

                if (success)
                {
                    MarkBackup(card.DriveLetter, true);
                    card.LastBackupDate = GetBackupDateText(card.DriveLetter, _settingsService.GetSettings());
                    card.SetBackupStatus(true);
                    UpdateHero();
                    ShowToast(string.Format(L("Toast_EmailSent"), targetEmail), InfoBarSeverity.Success);
                }
                else
                {
                    ShowToast(string.Format(L("Toast_EmailError"), error), InfoBarSeverity.Error);
                }
            }
            catch (Exception ex)
            {
                LogService.Error("Failed to send email backup: " + ex.Message);
                ShowToast(string.Format(L("Toast_EmailError"), ex.Message), InfoBarSeverity.Error);
            }
        }

        private async void Card_DetailsClicked(object sender, EventArgs e)
        {
            if (sender is not DriveCard card) return;
            // A 2-column label/value grid instead of a monospace blob.
            var grid = new Grid { ColumnSpacing = 18, RowSpacing = 8, MinWidth = 380 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // Missing values are shown as a dash. An EncryptionType of "BRAK" is also shown as a
            // dash, and any ProtectionStatus other than "On" shows the off text.
            var rows = new List<(string Label, string Value)>
            {
                (L("Details_Drive"), card.DriveLetter + (string.IsNullOrEmpty(card.DriveName) ? "" : " (" + card.DriveName + ")")),
                (L("Details_Size"), card.DriveSize ?? "—"),
                (L("Details_Method"), string.IsNullOrEmpty(card.EncryptionType) || card.EncryptionType == "BRAK" ? "—" : card.EncryptionType),
                (L("Details_Protection"), card.ProtectionStatus == "On" ? L("Details_ProtectionOn") : L("Details_ProtectionOff")),
                (L("Details_Conversion"), card.ConversionStatus ?? "—"),
                (L("Details_KeyId"), string.IsNullOrEmpty(card.RecoveryKeyId) ? "—" : card.RecoveryKeyId),
            };

            // Row i places its label in column 0 and its value in column 1. The value wraps and
            // can be selected, so the key ID can be copied.
            for (int i = 0; i < rows.Count; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                var label = new TextBlock { Text = rows[i].Label, Foreground = Brush(100, 116, 139) };
                var value = new TextBlock { Text = rows[i].Value, FontWeight = FontWeights.SemiBold, TextWrapping = TextWrapping.Wrap, IsTextSelectionEnabled = true };
                Grid.SetRow(label, i); Grid.SetRow(value, i); Grid.SetColumn(value, 1);
                grid.Children.Add(label); grid.Children.Add(value);
            }

            var dialog = new ContentDialog
            {
                Title = string.Format(L("Details_Title"), card.DriveLetter),
                Content = grid,
                CloseButtonText = L("Close"),
            };
            await ShowDialogAsync(dialog);
        }

        private async void Card_EnableBitLockerClicked(object sender, EventArgs e)
        {
            // The handler does nothing for a drive that is already encrypted.
            if (sender is not DriveCard card || card.IsEncrypted) return;
            var stack = new StackPanel { Spacing = 10, Width = 440 };
            stack.Children.Add(new TextBlock
            {
                Text = string.Format(L("Encrypt_Body"), card.DriveLetter),
                TextWrapping = TextWrapping.Wrap
            });
            // Numbered "what will happen" facts in a soft well — no bullet points.
            var numbered = new StackPanel { Spacing = 10 };
            numbered.Children.Add(NumberedRow(1, L("Encrypt_Step1")));
            numbered.Children.Add(NumberedRow(2, L("Encrypt_Step2")));
            // Step 3 and the restart warning below are shown only for the system drive.
            if (card.IsSystemDrive) numbered.Children.Add(NumberedRow(3, L("Encrypt_Step3")));
            stack.Children.Add(new Border
            {
                Background = Brush(248, 250, 252),
                BorderBrush = Brush(226, 232, 240),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(10),
                Padding = new Thickness(14, 12, 14, 12),
                Child = numbered
            });
            if (card.IsSystemDrive)
                stack.Children.Add(NoteBox(L("Encrypt_RestartWarning")));
            var dialog = new ContentDialog
            {
                Title = L("Encrypt_Title"),
                Content = stack,
                PrimaryButtonText = L("Encrypt_Confirm"),
                CloseButtonText = L("Cancel"),
                DefaultButton = ContentDialogButton.Primary
            };
            // Encryption starts only on the primary button. On success UpdateDrivesAsync(true)
            // reloads the drives; on failure the service output goes into the error toast.
            if (await ShowDialogAsync(dialog) == ContentDialogResult.Primary)
            {
                ShowToast(string.Format(L("Encrypt_Starting"), card.DriveLetter), InfoBarSeverity.Informational);
                var (success, output) = await _bitLockerService.EncryptDriveAsync(card.DriveLetter);
                if (success)
                {
                    ShowToast(string.Format(L("Encrypt_Started"), card.DriveLetter), InfoBarSeverity.Success);
                    await UpdateDrivesAsync(true);
                }
                else ShowToast(string.Format(L("Encrypt_Error"), output), InfoBarSeverity.Error);
            }
        }

        private async void Card_DecryptClicked(object sender, EventArgs e)
        {
            if (sender is not DriveCard card) return;
            // No secondary button text is passed (null), so only the primary result starts
            // decryption.
            var result = await ShowConfirmAsync(L("Decrypt_Title"), string.Format(L("Decrypt_Body"), card.DriveLetter),
                L("Decrypt_Confirm"), null);
            if (result == ContentDialogResult.Primary)
            {
                ShowToast(string.Format(L("Decrypt_Starting"), card.DriveLetter), InfoBarSeverity.Informational);
                var (success, output) = await _bitLockerService.DecryptDriveAsync(card.DriveLetter);
                if (success)
                {
                    ShowToast(string.Format(L("Decrypt_Started"), card.DriveLetter), InfoBarSeverity.Success);
                    // The drive list is reloaded only on success; a failure shows the service
                    // output instead.
                    await UpdateDrivesAsync(true);
                }
                else ShowToast(string.Format(L("Decrypt_Error"), output), InfoBarSeverity.Error);
            }
        }
        #endregion
    }
}
