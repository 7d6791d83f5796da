/*
 * Fills the main window's side panel and hero area from the current drive cards, the saved
 * settings and the license tier. UpdateSidePanel fills the copies card and the background card,
 * with one layout for Free and another for Pro/Ultra. UpdateDriveDetails fills a two-by-two tile
 * grid for the drive picked by FocusDrive. BuildTools adds three tool buttons whose handlers look
 * up FocusDrive only when clicked. AddCopyRow and AddDetail only append new controls, so their
 * callers clear the container first. HeroPrimaryButton_Click routes the hero button by
 * _heroAction, and ConfirmAndRestartAsync asks before it runs shutdown.exe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using BitCheck.Controls;
using BitCheck.Models;
using BitCheck.Services;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.Win32;

namespace BitCheck
{
    // ----------------------------------------------------------------
    // Main window (UI Updates & Navigation)
    // ----------------------------------------------------------------
    public sealed partial class MainWindow : Window
    {
        private void UpdateSidePanel()
         {
             // Does nothing while UpsellContainer is still null, so the method can be called
             // before the named elements are available without touching any of them.
             if (UpsellContainer == null) return;
            bool isFree = _currentLicense == LicenseType.Free;

            // On both tiers the upsell is hidden and both cards are shown; the branches below only
            // change their content.
            UpsellContainer.Visibility = Visibility.Collapsed;
            CopiesCard.Visibility = Visibility.Visible;
            BackgroundCard.Visibility = Visibility.Visible;

            var settings = _settingsService.GetSettings();

            // --- Copies card ---
            if (isFree)
            {
                // Only drives that are encrypted or encrypting and also hold a recovery key count
                // as backup drives, so they set the total on every copy row.
                var backupDrives = _driveCards.Where(c =>
                    (c.IsEncrypted || c.IsEncrypting) && !string.IsNullOrEmpty(c.RecoveryKey)).ToList();
                // The null-conditional plus "== true" treats a missing ManualBackups list as no
                // offline copies saved, rather than throwing.
                int offlineDone = backupDrives.Count(c => settings.ManualBackups?.Contains(c.DriveLetter) == true);

                CopiesCard.Background = Brush(255, 255, 255);
                CopiesCard.BorderThickness = new Thickness(1);
                CopiesKicker.Visibility = Visibility.Collapsed;
                CopiesTitle.Text = L("Copies_Title");
                CopiesTitle.Foreground = Brush(15, 23, 42);
                CopiesHint.Text = L("Copies_HintFree");
                CopiesHint.Foreground = Brush(100, 116, 139);

                CopiesList.Children.Clear();
                // A Save action is passed only while some offline copies are missing. With two
                // backup drives and one manual backup, 1 < 2 gives a Save link. With zero backup
                // drives, 0 < 0 passes null, and the row shows "—".
                AddCopyRow(L("Copies_Offline"), offlineDone, backupDrives.Count, false,
                    offlineDone < backupDrives.Count ? (Action)(async () => await SaveAllMissingKeysAsync(true)) : null);
                // Cloud and email rows are locked on Free; the done and total values are ignored
                // by the locked branch of AddCopyRow.
                AddCopyRow(L("Copies_Cloud"), 0, backupDrives.Count, false, null, proLocked: true);
                AddCopyRow(L("Copies_Email"), 0, backupDrives.Count, false, null, proLocked: true);

                int driveCount = _driveCards.Count;
                int encryptedCount = _driveCards.Count(c => c.IsEncrypted || c.IsEncrypting);
                BackgroundTitle.Text = L("Bg_TitleFree");
                TxtMonitoring.Text = string.Format(L("Bg_EncryptedCount"), encryptedCount, driveCount);
                // Green only when at least one drive exists and every drive is encrypted or
                // encrypting. Zero drives or any unencrypted drive gives amber.
                DotMonitoring.Fill = (driveCount > 0 && encryptedCount == driveCount) ? Brush(22, 163, 74) : Brush(217, 119, 6);
                TxtStartup.Text = L("Bg_CheckOnOpen");
                DotStartup.Fill = Brush(148, 163, 184);
                SetTpmRow();

                // Free hides the license line and shows the Pro hint instead; the return skips
                // every paid-tier setting below.
                TxtLicenseValid.Text = "";
                TxtLicenseValid.Visibility = Visibility.Collapsed;
                ProHintLink.Visibility = Visibility.Visible;
                TxtProHint.Text = L("Bg_ProHint");
                return;
            }

            // Pro / Ultra
            ProHintLink.Visibility = Visibility.Collapsed;
            TxtLicenseValid.Visibility = Visibility.Visible;
            // On paid tiers the monitoring dot is green with no check on drive state, unlike the
            // Free branch.
            DotMonitoring.Fill = Brush(22, 163, 74);
            SetTpmRow();

            bool ultra = _currentLicense == LicenseType.Ultra;
            // Same backup-drive filter as the Free branch, so totals match between tiers.
            var backup = _driveCards.Where(c => (c.IsEncrypted || c.IsEncrypting) && !string.IsNullOrEmpty(c.RecoveryKey)).ToList();
            int total = backup.Count;
            // Cloud copies are counted from BackedUpDrives and email copies from the keys of
            // EmailedKeyHashes, both matched by DriveLetter.
            int cloudDone = backup.Count(c => settings.BackedUpDrives?.Contains(c.DriveLetter) == true);
            int emailDone = backup.Count(c => settings.EmailedKeyHashes?.ContainsKey(c.DriveLetter) == true);
            int offlineDone2 = backup.Count(c => settings.ManualBackups?.Contains(c.DriveLetter) == true);

            // Ultra gets a dark card, and the same flag is passed to each row as "dark" so ring
            // and text colours match.
            CopiesCard.Background = ultra ? Brush(30, 27, 75) : Brush(255, 255, 255);
            CopiesCard.BorderThickness = new Thickness(ultra ? 0 : 1);
            CopiesKicker.Visibility = ultra ? Visibility.Visible : Visibility.Collapsed;
            // The kicker text is set on both paid tiers even though only Ultra makes it visible.
            CopiesKicker.Text = L("Copies_UltraKicker");
            CopiesTitle.Text = L("Copies_Title");
            CopiesTitle.Foreground = ultra ? Brush(255, 255, 255) : Brush(15, 23, 42);
            CopiesHint.Text = ultra ? L("Copies_HintUltra") : L("Copies_HintPro");
            CopiesHint.Foreground = ultra ? Brush(199, 210, 254) : Brush(100, 116, 139);

            CopiesList.Children.Clear();
            // On paid tiers the rows run cloud, email, offline, and only the offline row can offer
            // a Save action.
            AddCopyRow(L("Copies_Cloud"), cloudDone, total, ultra);
            AddCopyRow(L("Copies_Email"), emailDone, total, ultra);
            AddCopyRow(L("Copies_Offline"), offlineDone2, total, ultra,
                offlineDone2 < total ? (Action)(async () => await SaveAllMissingKeysAsync(true)) : null);

            BackgroundTitle.Text = L("Bg_Title");
            TxtMonitoring.Text = L("Bg_Monitoring");
            TxtStartup.Text = settings.RunAtStartup ? L("Bg_Startup") : L("Bg_StartupOff");
            DotStartup.Fill = settings.RunAtStartup ? Brush(22, 163, 74) : Brush(148, 163, 184);

            // The license label is the enum name upper-cased, e.g. LicenseType.Ultra becomes
            // "ULTRA".
            string lic = _currentLicense.ToString().ToUpperInvariant();
            TxtLicenseValid.Text = string.Format(L("Bg_License"), lic);
        }

        // The single drive the hero panel reports on (System drive preferred, else the
        // first backed-up drive, else whatever drive exists).
        private DriveCard FocusDrive =>
            _heroFocus
            ?? _driveCards.FirstOrDefault(c => c.IsSystemDrive && !string.IsNullOrEmpty(c.RecoveryKey))
            ?? _driveCards.FirstOrDefault(c => !string.IsNullOrEmpty(c.RecoveryKey))
            ?? _driveCards.FirstOrDefault();

        /// <summary>
        /// The hero panel carries the focus drive's recovery details plus a tools
        /// card. They stay hidden whenever there are more than two drives, where they'd just
        /// add height.
        /// </summary>
        private void UpdateDriveDetails()
        {
            // The grid is cleared before the show check, so no old tiles remain when the panel is
            // hidden.
            DriveDetailsGrid.Children.Clear();
            var focus = FocusDrive;
            // Details appear only when there is a focus drive and the drive count is at most
            // CompactDriveCount.
            bool show = focus != null && _driveCards.Count <= CompactDriveCount;

            DriveDetailsPanel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;

            // The drive list gets first claim on the height; the details take what's left.
            // With no details the list expands.
            DrivesListRow.Height = show ? GridLength.Auto : new GridLength(1, GridUnitType.Star);
            // A zero-height details row plus a star-sized list row gives the whole height to the
            // drive list when details are hidden.
            DriveDetailsRow.Height = show ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
            if (!show) return;

            // The trailing backslash is dropped for the title, e.g. "C:\" becomes "C:".
            DriveDetailsTitle.Text = string.Format(L("Details_PanelTitle"), focus.DriveLetter.TrimEnd('\\'));

            var settings = _settingsService.GetSettings();
            // Blank, "---" and "None" are all shown as an em dash, so placeholder values never
            // appear as a method name.
            string method = !string.IsNullOrWhiteSpace(focus.EncryptionType) && focus.EncryptionType != "---" && focus.EncryptionType != "None"
                ? focus.EncryptionType : "—";
            string keyId = !string.IsNullOrEmpty(focus.RecoveryKeyId) ? DriveCard.ShortKeyId(focus.RecoveryKeyId) : L("Details_NoKey");
            // A real version gets a prefix, e.g. "2.0" becomes "TPM 2.0"; blank or "---" shows an
            // em dash.
            string unlock = !string.IsNullOrWhiteSpace(focus.TpmVersion) && focus.TpmVersion != "---"
                ? "TPM " + focus.TpmVersion : "—";
            // The backup date is looked up only when the drive reports a backup. An empty result
            // falls through to the "Never" text on the last tile.
            string lastCopy = focus.HasBackup ? GetBackupDateText(focus.DriveLetter, settings) : "";

            // Tiles fill a two-by-two layout: method and key id on row 0, unlock and last copy on
            // row 1.
            AddDetail(0, 0, L("Details_Method"), method);
            AddDetail(0, 1, L("Details_KeyId"), keyId, mono: true);
            AddDetail(1, 0, L("Details_Unlock"), unlock);
            AddDetail(1, 1, L("Details_LastCopy"), string.IsNullOrEmpty(lastCopy) ? L("Details_Never") : lastCopy);
        }

        /// <summary>
        /// Builds one label-over-value tile and places it in DriveDetailsGrid at the given row and
        /// column with Grid.SetRow and Grid.SetColumn.
        /// </summary>
        private void AddDetail(int row, int col, string label, string value, bool mono = false)
        {
            var tile = new Border
            {
                Background = Brush(248, 250, 252),
                CornerRadius = new CornerRadius(10),
                Padding = new Thickness(14, 10, 14, 10),
            };
            var stack = new StackPanel { Spacing = 2, VerticalAlignment = VerticalAlignment.Center };
            stack.Children.Add(new TextBlock { Text = label, FontSize = 12, Foreground = Brush(100, 116, 139) });
            // Character ellipsis trimming keeps long values inside the tile width instead of
            // wrapping.
            var valueText = new TextBlock
            {
                Text = value, FontSize = 14, FontWeight = FontWeights.SemiBold,
                Foreground = Brush(15, 23, 42), TextTrimming = TextTrimming.CharacterEllipsis,
            };
            // The monospaced font is used only for the key id tile.
            if (mono) valueText.FontFamily = new FontFamily("Consolas");
            stack.Children.Add(valueText);
            tile.Child = stack;
            Grid.SetRow(tile, row);
            Grid.SetColumn(tile, col);
            DriveDetailsGrid.Children.Add(tile);
        }

        /// <summary>
        /// Clears ToolsList first, so calling this again rebuilds the tool buttons instead of
        /// adding duplicates.
        /// </summary>
        private void BuildTools()
        {
            ToolsTitle.Text = L("Tools_Title");
            ToolsList.Children.Clear();

            // Local helper that builds one borderless, left-aligned button with an icon and a
            // label, and wires its click to the given action.
            void Tool(string glyph, string text, Action onClick)
            {
                var content = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 12 };
                content.Children.Add(new FontIcon
                {
                    Glyph = glyph, FontSize = 15,
                    Foreground = Brush(79, 70, 229),
                });
                content.Children.Add(new TextBlock { Text = text, FontSize = 13.5, Foreground = Brush(15, 23, 42) });

                var btn = new Button
                {
                    Content = content,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    HorizontalContentAlignment = HorizontalAlignment.Left,
                    Background = new SolidColorBrush(Microsoft.UI.Colors.Transparent),
                    BorderThickness = new Thickness(0),
                    Padding = new Thickness(8, 6, 8, 6),
                    CornerRadius = new CornerRadius(8),
                };
                // The sender and event arguments are discarded, because each tool action takes no
                // parameters.
                btn.Click += (_, _) => onClick();
                ToolsList.Children.Add(btn);
            }

            Tool("\uE7B3", L("Tools_ShowKey"), () =>
            {
                // The focus drive is resolved at click time, so the tool follows whichever drive
                // FocusDrive returns at that moment.
                var focus = FocusDrive;
                // The key is shown only when the focus drive exists and holds a recovery key;
                // otherwise the no-key text appears as a toast.
                if (focus != null && !string.IsNullOrEmpty(focus.RecoveryKey)) focus.ShowKey();
                else ShowToast(L("Details_NoKey"), InfoBarSeverity.Informational);
            });
            Tool("\uE946", L("Tools_Details"), () =>
            {
                var focus = FocusDrive;
                if (focus != null) Card_DetailsClicked(focus, EventArgs.Empty);
            });
            // Reuses the refresh button handler with null sender and arguments.
            Tool("\uE72C", L("Tools_CheckDrives"), () => RefreshButton_Click(null, null));
        }

        private void SetTpmRow()
        {
            // Takes the first non-blank TPM version other than "---" from any drive card, in list
            // order.
            string tpm = _driveCards.Select(c => c.TpmVersion)
                                    .FirstOrDefault(v => !string.IsNullOrWhiteSpace(v) && v != "---");
            TpmRow.Visibility = tpm != null ? Visibility.Visible : Visibility.Collapsed;
            // The text is updated only when a version is found, so a hidden row keeps whatever
            // text it had before.
            if (tpm != null) TxtTpm.Text = string.Format(L("Bg_Tpm"), tpm);
        }

        /// <summary>One row on the copies card. done/total count saved copies;
        ///  a null onSave keeps the row informational (e.g. nothing to save anywhere).</summary>
        private void AddCopyRow(string label, int done, int total, bool dark, Action? onSave = null, bool proLocked = false)
        {
            // The locked branch ignores done, total, dark and onSave. It always uses light colours
            // and shows a PRO badge that opens CompareVersions_Click.
            if (proLocked)
            {
                var row = new Grid { ColumnSpacing = 10, Padding = new Thickness(0, 3, 0, 3) };
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                var lockRing = new Border
                {
                    Width = 22, Height = 22, CornerRadius = new CornerRadius(11),
                    BorderBrush = Brush(226, 232, 240), BorderThickness = new Thickness(2)
                };
                row.Children.Add(lockRing);
                var labelText = new TextBlock { Text = label, FontSize = 13.5, Foreground = Brush(100, 116, 139),
                                                VerticalAlignment = VerticalAlignment.Center };
                Grid.SetColumn(labelText, 1);
                row.Children.Add(labelText);
                var unlock = new HyperlinkButton
                {
                    Padding = new Thickness(0),
                    Content = new Border
                    {
                        Background = Brush(238, 242, 255), CornerRadius = new CornerRadius(4),
                        Padding = new Thickness(5, 1, 5, 2),
                        Child = new TextBlock { Text = "PRO", FontSize = 9.5, FontWeight = FontWeights.Bold,
                            Foreground = Brush(67, 56, 202) }
                    }
                };
                unlock.Click += (_, _) => CompareVersions_Click(null, null);
                Grid.SetColumn(unlock, 2);
                row.Children.Add(unlock);
                CopiesList.Children.Add(row);
                return;
            }

            // A row is complete only when total is positive. A 0 / 0 row keeps the hollow ring and
            // shows "—" instead of a tick.
            bool complete = total > 0 && done >= total;
            var grid = new Grid { ColumnSpacing = 10, Padding = new Thickness(0, 3, 0, 3) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // Status ring/tick.
            var ring = new Border { Width = 22, Height = 22, CornerRadius = new CornerRadius(11) };
            if (complete)
            {
                ring.Background = Brush(22, 163, 74);
                ring.Child = new FontIcon { Glyph = "\uE73E", FontSize = 11, Foreground = Brush(255, 255, 255) };
            }
            else
            {
                // An incomplete row gets a hollow ring whose border colour follows the dark flag.
                ring.BorderBrush = dark ? Brush(129, 140, 248) : Brush(203, 213, 225);
                ring.BorderThickness = new Thickness(2);
            }
            grid.Children.Add(ring);

            var text = new TextBlock
            {
                Text = label,
                FontSize = 13.5,
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = dark ? Brush(255, 255, 255) : Brush(15, 23, 42),
            };
            Grid.SetColumn(text, 1);
            grid.Children.Add(text);

            // Right side: a Save action for the offline copy, otherwise a "done / total" tally.
            // A null onSave means nothing here is fixable -> the tally.
            FrameworkElement right;
            // A Save link replaces the tally only when an action was given and the row is
            // incomplete. For example, 1 of 2 with an action shows Save, while 2 of 2 shows a
            // green "2 / 2".
            if (onSave != null && !complete)
            {
                var save = new HyperlinkButton { Content = L("Copies_Save"), Padding = new Thickness(4, 0, 4, 0), FontSize = 12.5 };
                save.Click += (_, _) => onSave();
                right = save;
            }
            else
            {
                right = new TextBlock
                {
                    Text = total == 0 ? "—" : $"{done} / {total}",
                    FontSize = 13, FontWeight = FontWeights.SemiBold,
                    VerticalAlignment = VerticalAlignment.Center,
                    Foreground = complete ? (dark ? Brush(165, 180, 252) : Brush(21, 128, 61))
                                          : (dark ? Brush(199, 210, 254) : Brush(100, 116, 139)),
                };
            }
            Grid.SetColumn(right, 2);
            grid.Children.Add(right);

            CopiesList.Children.Add(grid);
        }

        // ---------- Hero actions ----------

        /// <summary>The hero's single action: explain, refresh, or bring the focus drive
        /// under protection — each branch enabled only when it can actually help.</summary>
        private async void HeroPrimaryButton_Click(object sender, RoutedEventArgs e)
        {
            // SaveKeys and CreateKey take the same path, both saving missing keys without a
            // success message. An action not listed here does nothing.
            switch (_heroAction)
            {
                case HeroAction.SaveKeys: await SaveAllMissingKeysAsync(showSuccess: false); break;
                case HeroAction.CreateKey: await SaveAllMissingKeysAsync(showSuccess: false); break;
                case HeroAction.Retry: RefreshButton_Click(null, null); break;
                case HeroAction.LearnMore: await ShowExplainEncryptionDialog(); break;
                case HeroAction.Restart: await ConfirmAndRestartAsync(); break;
                case HeroAction.Elevate: RelaunchAsAdmin(); break;
                case HeroAction.EnableEncryption:
                    // Uses _heroFocus directly rather than FocusDrive, so it does nothing when no
                    // hero focus drive is set.
                    if (_heroFocus != null) Card_EnableBitLockerClicked(_heroFocus, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>Restart the machine. One prompt explains it; after that it happens
        /// a few seconds later.</summary>
        private async Task ConfirmAndRestartAsync()
        {
            // Any result other than the primary button, such as cancel or closing the dialog,
            // leaves the machine running.
            var result = await ShowConfirmAsync(L("Hero2_RestartConfirmTitle"),
                L("Hero2_RestartConfirmBody"), L("Hero2_RestartAction"), null);
            if (result != ContentDialogResult.Primary) return;
            try
            {
                LogService.Info("User requested restart for the BitLocker hardware test.");
                // Runs shutdown.exe from the system folder with "/r /t 5", which restarts the
                // machine after five seconds without opening a console window.
                Process.Start(new ProcessStartInfo
                {
                    FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "shutdown.exe"),
                    Arguments = "/r /t 5",
                    CreateNoWindow = true, UseShellExecute = false
                });
            }
            catch (Exception ex)
            {
                // If the process fails to start, the message is logged and also shown as an error
                // toast.
                LogService.Error("Restart failed: " + ex.Message);
                ShowToast(ex.Message, InfoBarSeverity.Error);
            }
        }
    }
}
