/*
 * Renders one drive as a card row whose status text, icon colors, progress bar and primary button
 * are derived from the public properties on each Render call. Clicks become events for the hosting
 * page to act on. Setting a property does not redraw by itself; callers then call SetLocalization,
 * SetVersion, SetBackupStatus, RefreshUI or Render. Render checks the drive states in a fixed
 * priority order, and the primary-button handler repeats that order so the button does what its
 * label says. The protect, show-key and email flows build ContentDialogs in code and report the
 * outcome through events instead of acting themselves.
 */
using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using BitCheck.Services;
using System;
using System.Text.RegularExpressions;
using System.Timers;
using Windows.UI;

namespace BitCheck.Controls
{
    public sealed partial class DriveCard : UserControl
    {
        /// <summary>
        /// Edition flags written only by SetVersion. When both are false the user counts as free,
        /// which changes the protected-state message, adds PRO tags and sends cloud and email picks
        /// to UpgradeClicked.
        /// </summary>
        private bool _isPro;
        private bool _isUltra;
        /// <summary>
        /// Null until SetLocalization runs. Render does nothing while it is null, so no text
        /// appears before a service is supplied.
        /// </summary>
        private LocalizationService? _loc;

        /// <summary>
        /// Each int is cast to byte with no range check, so callers must pass 0 to 255; a value
        /// such as 300 would wrap instead of failing.
        /// </summary>
        private static Color Argb(int a, int r, int g, int b)
            => Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);

        /// <summary>
        /// Fully opaque; a new brush instance is created on every call, including on every Render.
        /// </summary>
        private static SolidColorBrush Brush(int r, int g, int b)
            => new(Argb(255, r, g, b));

        /// <summary>
        /// Severity handed to ApplyTone; Neutral is handled by its default case.
        /// </summary>
        private enum Tone { Success, Warning, Danger, Info, Neutral }

        /// <summary>
        /// The card does no drive or key work itself: it raises these events and the host
        /// subscribes and performs the action.
        /// </summary>
        public event EventHandler? CopyKeyClicked;
        public event EventHandler? ExportClicked;
        public event EventHandler? PrintClicked;
        public event EventHandler? CloudClicked;
        public event EventHandler<string>? EmailClicked;
        public event EventHandler? DetailsClicked;
        public event EventHandler? EnableBitLockerClicked;
        public event EventHandler? DecryptClicked;
        public event EventHandler? UpgradeClicked;
        public event EventHandler? CreateKeyClicked;

        /// <summary>
        /// Plain auto-properties with no change notification, so after setting them the host must
        /// call Render or RefreshUI to update the card.
        /// </summary>
        public string DriveName { get; set; }
        public string DriveLetter { get; set; }
        public string DriveType { get; set; }
        public string DriveSize { get; set; }
        public bool IsSystemDrive { get; set; }
        public bool IsRemovable { get; set; }
        public bool IsEncrypted { get; set; }
        public bool IsEncrypting { get; set; }
        public bool IsDecrypting { get; set; }
        /// <summary>
        /// Render clamps this to 0..100 before display, so 130 shows as 100 and -5 as 0.
        /// </summary>
        public double EncryptionPercentage { get; set; }
        public bool IsInitializing { get; set; }
        public string TpmVersion { get; set; }
        public string EncryptionType { get; set; }
        /// <summary>
        /// An empty, whitespace or "---" value counts as no date, and the last-backup sentence is
        /// left out.
        /// </summary>
        public string LastBackupDate { get; set; }
        /// <summary>
        /// An empty key hides the show-key menu item and most protect buttons, makes both key
        /// dialogs return at once, and turns an encrypting drive critical.
        /// </summary>
        public string RecoveryKey { get; set; }
        public string RecoveryKeyId { get; set; }

        // Backup verified. Without it a protected drive cannot be called protected.
        public bool HasBackup { get; private set; }

        // Row-scoped conversion label (if any).
        public string ConversionStatus { get; set; } = "";

        public string ProtectionStatus { get; set; } = "Off";

        /// <summary>
        /// Render checks this first, so an unknown drive shows the unknown status whatever other
        /// flags are set; it also hides Decrypt.
        /// </summary>
        public bool IsUnknown { get; set; }

        // Compact row mode (many drives). Title and subtitle collapse onto one
        // line and the chrome shrinks — display-only.
        public bool IsCompact { get; set; }

        // Encrypting with no recovery key.
        public bool IsCritical => IsEncrypting && string.IsNullOrEmpty(RecoveryKey);

        // Encrypted, but not backed up.
        public bool NeedsBackup => IsEncrypted && !HasBackup && !IsCritical;

        /// <summary>
        /// True only when neither edition flag is set.
        /// </summary>
        private bool IsFree => !_isPro && !_isUltra;

        public DriveCard()
        {
            // Creates the XAML-named elements; before this, Render stops at its TxtTitle null
            // check.
            InitializeComponent();
        }

        /// <summary>
        /// Falls back to the key itself when no service is set or the lookup yields null, so
        /// S("Cancel") returns "Cancel" before localization exists.
        /// </summary>
        private string S(string key) => _loc?.GetString(key) ?? key;

        public void SetLocalization(LocalizationService loc)
        {
            // Stored before rendering because Render returns early while _loc is null.
            _loc = loc;
            Render();
        }

        public void SetVersion(bool isPro, bool isUltra)
        {
            // Both flags are replaced together, then the card redraws so every IsFree-dependent
            // text and badge matches.
            _isPro = isPro;
            _isUltra = isUltra;
            Render();
        }

        public void SetBackupStatus(bool hasBackup)
        {
            // The only writer of HasBackup; the redraw moves an encrypted drive between the
            // needs-backup and protected states.
            HasBackup = hasBackup;
            Render();
        }

        /// <summary>
        /// Alias for Render, for hosts that changed properties directly.
        /// </summary>
        public void RefreshUI() => Render();

        // ------------------------------------------------------------------ Render

        public void Render()
        {
            // The service and the generated elements must both exist, otherwise the call does
            // nothing and a later Render is needed.
            if (_loc == null || TxtTitle == null) return;

            // A trailing backslash is dropped, so "D:\" becomes "D:" before it goes into the
            // title; a null letter becomes empty.
            string letter = (DriveLetter ?? "").TrimEnd('\\');
            string name = string.IsNullOrWhiteSpace(DriveName) ? "" : " — " + DriveName;
            // The title is rebuilt from scratch on each call, so the compact-mode append further
            // down never piles up across renders.
            TxtTitle.Text = string.Format(S("Card_Title"), letter) + name;

            // System wins over removable when both flags are set.
            string kind = IsSystemDrive ? S("Card_KindSystem")
                        : IsRemovable ? S("Card_KindRemovable")
                        : S("Card_KindInternal");
            // A size of "---" counts as unknown, giving just the kind instead of, for example,
            // kind plus " · 500 GB".
            TxtSubtitle.Text = string.IsNullOrWhiteSpace(DriveSize) || DriveSize == "---"
                ? kind
                : kind + " · " + DriveSize;

            // Name the protection algorithm underneath the drive type. Only shown
            // where a type actually exists — omitted on a drive that was never
            // encrypted.
            if (!string.IsNullOrWhiteSpace(EncryptionType) &&
                EncryptionType != "---" && EncryptionType != "None" &&
                (IsEncrypted || IsEncrypting))
            {
                TxtSubtitle.Text += " · " + EncryptionType;
            }

            // Removable is checked before system here, the reverse of the kind text above.
            DriveIcon.Glyph = IsRemovable ? "\uE88E"
                            : IsSystemDrive ? "\uE770"
                            : "\uEDA2";

            // Collapsed up front. Only the encrypting and decrypting branches reopen it through
            // ShowProgress, and the message-slot logic below reads this visibility.
            ProgressPanel.Visibility = Visibility.Collapsed;
            double pct = Math.Max(0, Math.Min(100, EncryptionPercentage));
            bool hasKey = !string.IsNullOrEmpty(RecoveryKey);

            // Exactly one branch runs, in this priority: unknown, critical, encrypting,
            // decrypting, waiting, protected, needs backup, not encrypted. For example, an
            // encrypting drive with no key lands in critical and shows no progress bar.
            if (IsUnknown)
            {
                ApplyTone(Tone.Danger, "\uE783", S("Card_StatusUnknown"));
                TxtMessage.Text = S("Card_MsgUnknown");
                SetPrimary(visible: false, null, null, accent: false);
            }
            else if (IsCritical)
            {
                ApplyTone(Tone.Danger, "\uE814", S("Card_StatusCritical"));
                TxtMessage.Text = S("Card_MsgCritical");
                SetPrimary(visible: true, "\uE8D7", S("Card_ActionCreateKey"), accent: true);
            }
            else if (IsEncrypting)
            {
                // The (int) cast truncates, so 99.7 percent reads as 99 and never rounds up to 100
                // early.
                ApplyTone(Tone.Info, "\uE72E", string.Format(S("Card_StatusEncrypting"), (int)pct));
                TxtMessage.Text = S("Card_MsgEncrypting");
                ShowProgress(pct);
                // The protect button needs a key to act on, and it is accented while no backup is
                // recorded.
                SetPrimary(visible: hasKey, "\uE72E", S("Card_ActionProtect"), accent: !HasBackup);
            }
            else if (IsDecrypting)
            {
                ApplyTone(Tone.Info, "\uE785", string.Format(S("Card_StatusDecrypting"), (int)pct));
                TxtMessage.Text = S("Card_MsgDecrypting");
                ShowProgress(pct);
                SetPrimary(visible: false, null, null, accent: false);
            }
            else if (IsEncrypted && IsInitializing)
            {
                // Reached only for an encrypted drive that is still initializing, with neither
                // conversion running.
                ApplyTone(Tone.Info, "\uE823", S("Card_StatusWaiting"));
                TxtMessage.Text = S("Card_MsgWaiting");
                SetPrimary(visible: hasKey, "\uE72E", S("Card_ActionProtect"), accent: !HasBackup);
            }
            else if (IsEncrypted && HasBackup)
            {
                ApplyTone(Tone.Success, "\uE73E", S("Card_StatusProtected"));
                // Free users are pointed to a file backup and paid editions to the cloud.
                string message = IsFree ? S("Card_MsgProtectedFile") : S("Card_MsgProtectedCloud");
                if (!string.IsNullOrWhiteSpace(LastBackupDate) && LastBackupDate != "---")
                {
                    message += " " + string.Format(S("Card_LastBackup"), LastBackupDate);
                }
                TxtMessage.Text = message;
                SetPrimary(visible: hasKey, "\uE72E", S("Card_ActionProtect"), accent: false);
            }
            else if (IsEncrypted)
            {
                // Encrypted with no recorded backup, the state NeedsBackup describes; here the
                // button is always accented.
                ApplyTone(Tone.Warning, "\uE7BA", S("Card_StatusNeedsBackup"));
                TxtMessage.Text = S("Card_MsgNeedsBackup");
                SetPrimary(visible: hasKey, "\uE72E", S("Card_ActionProtect"), accent: true);
            }
            else
            {
                // Every remaining case, including a card with all flags false, offers encryption.
                ApplyTone(Tone.Neutral, "\uE785", S("Card_StatusNotEncrypted"));
                TxtMessage.Text = IsRemovable ? S("Card_MsgNotEncryptedRemovable")
                                              : S("Card_MsgNotEncrypted");
                SetPrimary(visible: true, "\uE72E", S("Card_ActionEncrypt"), accent: false);
            }

            // The middle slot shows progress only; the message text lives on as
            // the status tooltip.
            bool showingProgress = ProgressPanel.Visibility == Visibility.Visible;
            // The message never shows inline. The panel stays open only while it holds a progress
            // bar.
            TxtMessage.Visibility = Visibility.Collapsed;
            MessagePanel.Visibility = showingProgress ? Visibility.Visible : Visibility.Collapsed;

            // Set after the branches so the tooltip carries the message of the state just chosen.
            ToolTipService.SetToolTip(StatusPill, TxtMessage.Text);

            // ---- Compact mode (scales to many drives) ---------------------
            CardRoot.Padding = IsCompact ? new Thickness(0, 4, 0, 4) : new Thickness(0, 12, 0, 12);
            // The corner radius is half the size, giving a circle at both 28 and 42.
            IconCircle.Width = IconCircle.Height = IsCompact ? 28 : 42;
            IconCircle.CornerRadius = new CornerRadius(IsCompact ? 14 : 21);
            DriveIcon.FontSize = IsCompact ? 14 : 18;
            StatusPill.Padding = new Thickness(0, 2, 6, 2);
            TxtTitle.FontSize = IsCompact ? 13.5 : 14.5;
            TxtSubtitle.Visibility = IsCompact ? Visibility.Collapsed : Visibility.Visible;
            // In compact mode the subtitle is hidden, so its text becomes the title tooltip and is
            // appended to the title; passing null otherwise removes a tooltip left from an earlier
            // compact render.
            ToolTipService.SetToolTip(TxtTitle, IsCompact ? TxtSubtitle.Text : null);
            if (IsCompact)
            {
                TxtTitle.Text += "  ·  " + TxtSubtitle.Text;
            }

            MenuShowKey.Text = S("Card_MenuShowKey");
            MenuDetails.Text = S("Card_MenuDetails");
            MenuDecrypt.Text = S("Card_MenuDecrypt");
            // Showing the key needs a key to show.
            MenuShowKey.Visibility = hasKey ? Visibility.Visible : Visibility.Collapsed;
            // Decrypt is offered only for a settled encrypted drive that is not converting and not
            // unknown. The separator copies its visibility so no lone divider remains.
            bool canDecrypt = IsEncrypted && !IsEncrypting && !IsDecrypting && !IsUnknown;
            MenuDecrypt.Visibility = canDecrypt ? Visibility.Visible : Visibility.Collapsed;
            MenuSeparator.Visibility = MenuDecrypt.Visibility;
            ToolTipService.SetToolTip(MoreButton, S("TT_More"));
        }

        /// <summary>
        /// Picks a brush set per tone. The status text and its icon share one foreground, and the
        /// drive icon circle gets its own background and foreground.
        /// </summary>
        private void ApplyTone(Tone tone, string glyph, string status)
        {
            SolidColorBrush pillBg, pillFg, circleBg, circleFg;
            switch (tone)
            {
                case Tone.Success:
                    pillBg = Brush(220, 252, 231); pillFg = Brush(22, 101, 52);
                    circleBg = Brush(220, 252, 231); circleFg = Brush(22, 163, 74);
                    break;
                case Tone.Warning:
                    pillBg = Brush(254, 243, 199); pillFg = Brush(146, 64, 14);
                    circleBg = Brush(254, 243, 199); circleFg = Brush(217, 119, 6);
                    break;
                case Tone.Danger:
                    pillBg = Brush(254, 226, 226); pillFg = Brush(153, 27, 27);
                    circleBg = Brush(254, 226, 226); circleFg = Brush(220, 38, 38);
                    break;
                case Tone.Info:
                    pillBg = Brush(219, 234, 254); pillFg = Brush(30, 64, 175);
                    circleBg = Brush(219, 234, 254); circleFg = Brush(37, 99, 235);
                    break;
                default:
                    pillBg = Brush(241, 245, 249); pillFg = Brush(71, 85, 105);
                    circleBg = Brush(241, 245, 249); circleFg = Brush(100, 116, 139);
                    break;
            }

            // A status is text, not a badge — no pill chrome.
            StatusPill.Background = null;
            TxtStatus.Foreground = pillFg;
            StatusIcon.Foreground = pillFg;
            StatusIcon.Glyph = glyph;
            TxtStatus.Text = status;

            IconCircle.Background = circleBg;
            DriveIcon.Foreground = circleFg;
        }

        /// <summary>
        /// Called only from Render's converting branches. The visibility set here is what Render
        /// later reads as showingProgress.
        /// </summary>
        private void ShowProgress(double pct)
        {
            ProgressPanel.Visibility = Visibility.Visible;
            ProgressConversion.Value = pct;
            TxtProgress.Text = string.Format(S("Card_ProgressText"), (int)pct);
        }

        /// <summary>
        /// When hidden it returns before touching glyph, text or style, so the null arguments
        /// passed in that case are never used and the old values stay.
        /// </summary>
        private void SetPrimary(bool visible, string? glyph, string? text, bool accent)
        {
            PrimaryButton.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            if (!visible) return;

            PrimaryIcon.Glyph = glyph;
            TxtPrimary.Text = text;
            PrimaryButton.Style = (Style)Application.Current.Resources[accent ? "AccentButtonStyle" : "DefaultButtonStyle"];
            PrimaryButton.Padding = IsCompact ? new Thickness(10, 3, 10, 3) : new Thickness(14, 7, 14, 7);
            TxtPrimary.FontSize = IsCompact ? 12.5 : 13;
            PrimaryButton.CornerRadius = new CornerRadius(8);
        }

        // ------------------------------------------------------------- Handlers

        // Short handle shown beside the key: trims the wrapping braces and caps
        // the display width.
        public static string ShortKeyId(string keyId)
        {
            // Braces are trimmed and at most eight characters kept, uppercased: "{abcdef12-3456}"
            // gives "ABCDEF12", "{ab}" gives "AB", and null or empty gives "".
            if (string.IsNullOrEmpty(keyId)) return "";
            string clean = keyId.Trim('{', '}');
            return clean.Length <= 8 ? clean.ToUpperInvariant() : clean[..8].ToUpperInvariant();
        }

        /// <summary>
        /// Follows Render's order so the action matches the label: critical creates a key, any
        /// encrypted or encrypting drive opens the protect options, and anything else asks to
        /// enable encryption. Unknown and decrypting drives hide the button.
        /// </summary>
        private async void PrimaryButton_Click(object sender, RoutedEventArgs e)
        {
            if (IsCritical)
            {
                CreateKeyClicked?.Invoke(this, EventArgs.Empty);
            }
            else if (IsEncrypted || IsEncrypting)
            {
                await ShowProtectOptionsAsync();
            }
            else
            {
                EnableBitLockerClicked?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Small rounded tag: solid gives a filled background with white text, otherwise a light
        /// fill with colored text. It is also reachable from other code in the assembly.
        /// </summary>
        internal static Border Badge(string text, bool solid)
        {
            return new Border
            {
                Background = solid ? Brush(79, 70, 229) : Brush(224, 231, 255),
                CornerRadius = new CornerRadius(4), Padding = new Thickness(6, 1, 6, 2),
                VerticalAlignment = VerticalAlignment.Center,
                Child = new TextBlock
                {
                    Text = text, FontSize = 10, FontWeight = FontWeights.Bold,
                    Foreground = solid ? Brush(255, 255, 255) : Brush(67, 56, 202),
                },
            };
        }

        // Protect the key with two recommended options (cloud, email) and two
        // plain ones (USB, print).
        private ContentDialog? _protectDialog;
        /// <summary>
        /// Holds the picked tile's action until the dialog has closed; the dialog field lets a tile
        /// click close it.
        /// </summary>
        private Action? _chosen;

        // One option tile: a circular glyph badge, name + optional badges in
        // bold, desc underneath.
        private Button ProtectCard(string glyph, string title, string desc, bool recommended, Action onPick)
        {
            // An auto-width column for the glyph circle and a star column so the text wraps in the
            // remaining width.
            var grid = new Grid { ColumnSpacing = 14 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var circle = new Border
            {
                Width = 40, Height = 40, CornerRadius = new CornerRadius(20),
                Background = recommended ? Brush(79, 70, 229) : Brush(238, 242, 255),
                Child = new FontIcon
                {
                    Glyph = glyph, FontSize = 17,
                    Foreground = recommended ? Brush(255, 255, 255) : Brush(79, 70, 229),
                },
            };
            grid.Children.Add(circle);

            var text = new StackPanel { Spacing = 2, VerticalAlignment = VerticalAlignment.Center };
            var head = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 6 };
            head.Children.Add(new TextBlock { Text = title, FontSize = 14.5, FontWeight = FontWeights.SemiBold, Foreground = Brush(15, 23, 42) });
            if (recommended)
            {
                head.Children.Add(Badge(S("Protect_Recommended").ToUpperInvariant(), true));
                // Free users also see a PRO tag on recommended tiles.
                if (IsFree) head.Children.Add(Badge("PRO", false));
            }
            text.Children.Add(head);
            text.Children.Add(new TextBlock { Text = desc, FontSize = 12.5, Foreground = Brush(100, 116, 139), TextWrapping = TextWrapping.Wrap });
            Grid.SetColumn(text, 1);
            grid.Children.Add(text);

            var btn = new Button
            {
                Content = grid,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                Padding = new Thickness(14, 12, 14, 12),
                CornerRadius = new CornerRadius(10),
                Background = recommended ? Brush(245, 243, 255) : Brush(255, 255, 255),
                BorderBrush = recommended ? Brush(129, 140, 248) : Brush(226, 232, 240),
                BorderThickness = new Thickness(recommended ? 2 : 1),
            };
            // The click only records the choice and hides the dialog. The action runs after
            // ShowAsync returns, so an option that opens its own dialog, like email capture, does
            // so once this one is gone, since WinUI allows only one ContentDialog open at a time.
            btn.Click += (s, a) => { _chosen = onPick; _protectDialog?.Hide(); };
            return btn;
        }

        // The cloud and email options route free users to the upgrade prompt instead.
        public void PickCloud() { if (IsFree) UpgradeClicked?.Invoke(this, EventArgs.Empty); else CloudClicked?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// For paid editions this opens the email capture dialog; EmailClicked fires only if a
        /// valid address is sent.
        /// </summary>
        public async System.Threading.Tasks.Task PickEmailAsync() { if (IsFree) UpgradeClicked?.Invoke(this, EventArgs.Empty); else await ShowEmailCaptureDialog(); }
        public void PickUsb() => ExportClicked?.Invoke(this, EventArgs.Empty);
        public void PickPrint() => PrintClicked?.Invoke(this, EventArgs.Empty);

        public async System.Threading.Tasks.Task ShowProtectOptionsAsync()
        {
            // Nothing to protect without a key, and a dialog cannot show without a XamlRoot.
            if (string.IsNullOrEmpty(RecoveryKey) || XamlRoot == null) return;

            // Cleared so a pick from an earlier showing cannot run again after a cancel.
            _protectDialog = null;
            _chosen = null;

            var stack = new StackPanel { Spacing = 10, Width = 420 };
            stack.Children.Add(new TextBlock
            {
                Text = S("Protect_Intro"), TextWrapping = TextWrapping.Wrap, Foreground = Brush(51, 65, 85),
                Margin = new Thickness(0, 0, 0, 4),
            });

            // Recommended tiles come first, then a line explaining why, then the plain USB and
            // print options.
            stack.Children.Add(ProtectCard("\uE753", S("Protect_CloudTitle"), S("Protect_CloudDesc"), true, () => PickCloud()));
            stack.Children.Add(ProtectCard("\uE715", S("Protect_EmailTitle"), S("Protect_EmailDesc"), true, async () => await PickEmailAsync()));
            stack.Children.Add(new TextBlock
            {
                Text = S("Protect_RecommendedWhy"), FontSize = 12, Foreground = Brush(79, 70, 229),
                TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4, -4, 4, 6),
            });
            stack.Children.Add(ProtectCard("\uE88E", S("Protect_UsbTitle"), S("Protect_UsbDesc"), false, () => ExportClicked?.Invoke(this, EventArgs.Empty)));
            stack.Children.Add(ProtectCard("\uE749", S("Protect_PrintTitle"), S("Protect_PrintDesc"), false, () => PrintClicked?.Invoke(this, EventArgs.Empty)));

            _protectDialog = new ContentDialog
            {
                Title = string.Format(S("Protect_Title"), (DriveLetter ?? "").TrimEnd('\\')),
                Content = stack,
                CloseButtonText = S("Cancel"),
                RequestedTheme = ElementTheme.Light,
                XamlRoot = XamlRoot,
            };

            // If showing throws, the choice is dropped. On Cancel, _chosen is still null and
            // nothing runs.
            try { await _protectDialog.ShowAsync(); } catch { return; }
            _chosen?.Invoke();
        }

        /// <summary>
        /// Public entry to the key dialog; the handler ignores sender and args, so a null args
        /// value is passed.
        /// </summary>
        public void ShowKey() => MenuShowKey_Click(this, null!);

        private async void MenuShowKey_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(RecoveryKey) || XamlRoot == null) return;

            var stack = new StackPanel { Spacing = 10, Width = 440 };
            // The id label appears only when an id exists, shortened through ShortKeyId.
            if (!string.IsNullOrEmpty(RecoveryKeyId))
            {
                stack.Children.Add(new TextBlock
                {
                    Text = string.Format(S("Card_KeyLabelWithId"), ShortKeyId(RecoveryKeyId)),
                    Foreground = Brush(100, 116, 139),
                    FontSize = 12.5,
                });
            }
            // Monospace, wrapping and selectable so the key can be read or selected by hand.
            stack.Children.Add(new Border
            {
                Background = Brush(248, 250, 252),
                BorderBrush = Brush(226, 232, 240), BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(8), Padding = new Thickness(14, 12, 14, 12),
                Child = new TextBlock
                {
                    Text = RecoveryKey,
                    FontFamily = new FontFamily("Consolas"),
                    FontSize = 15, TextWrapping = TextWrapping.Wrap,
                    IsTextSelectionEnabled = true,
                },
            });
            stack.Children.Add(new TextBlock
            {
                Text = S("ShowKey_Note"),
                TextWrapping = TextWrapping.Wrap, FontSize = 12.5,
                Foreground = Brush(100, 116, 139),
            });

            var dialog = new ContentDialog
            {
                Title = string.Format(S("ShowKey_Title"), (DriveLetter ?? "").TrimEnd('\\')),
                Content = stack,
                PrimaryButtonText = S("Card_Copy"),
                CloseButtonText = S("Close"),
                RequestedTheme = ElementTheme.Light,
                XamlRoot = XamlRoot,
            };

            try
            {
                // Copying is left to the host through CopyKeyClicked. Closing, or an exception
                // from showing, does nothing.
                if (await dialog.ShowAsync() == ContentDialogResult.Primary)
                    CopyKeyClicked?.Invoke(this, EventArgs.Empty);
            }
            catch { }
        }

        private void MenuDetails_Click(object sender, RoutedEventArgs e)
        {
            DetailsClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Forwarded unchanged; Render already limits when this menu item is visible.
        /// </summary>
        private void MenuDecrypt_Click(object sender, RoutedEventArgs e)
        {
            DecryptClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks for an address and validates it inside the dialog, so the dialog closes on Send
        /// only with an address that passes the check.
        /// </summary>
        private async System.Threading.Tasks.Task ShowEmailCaptureDialog()
        {
            var emailBox = new TextBox
            {
                PlaceholderText = S("Email_Placeholder"),
                Header = S("Email_Header"),
                InputScope = new InputScope
                {
                    Names = { new InputScopeName(InputScopeNameValue.EmailSmtpAddress) },
                },
            };
            var error = new TextBlock
            {
                Text = S("Toast_EmailInvalid"),
                Foreground = Brush(220, 38, 38),
                FontSize = 13, TextWrapping = TextWrapping.Wrap,
                Visibility = Visibility.Collapsed,
            };

            var stack = new StackPanel { Spacing = 12, Width = 380 };
            stack.Children.Add(new TextBlock
            {
                Text = S("Email_Intro"),
                TextWrapping = TextWrapping.Wrap,
                Foreground = Brush(71, 85, 105),
            });
            stack.Children.Add(emailBox);
            stack.Children.Add(error);

            var dialog = new ContentDialog
            {
                Title = S("Email_Title"),
                Content = stack,
                PrimaryButtonText = S("Email_Send"),
                CloseButtonText = S("Cancel"),
                DefaultButton = ContentDialogButton.Primary,
                RequestedTheme = ElementTheme.Light,
                XamlRoot = XamlRoot,
            };

            dialog.PrimaryButtonClick += (d, args) =>
            {
                string email = emailBox.Text?.Trim() ?? "";
                if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]{2,}$"))
                {
                    args.Cancel = true;
                    error.Visibility = Visibility.Visible;
                    emailBox.Focus(FocusState.Programmatic);
                }
            };
            // Any edit hides the error until the next failed Send.
            emailBox.TextChanged += (s, e) => error.Visibility = Visibility.Collapsed;

            ContentDialogResult result;
            try
            {
                result = await dialog.ShowAsync();
            }
            catch { return; }

            if (result == ContentDialogResult.Primary)
            {
                // Trimmed the same way as during validation, so the event receives exactly the
                // address that was checked.
                EmailClicked?.Invoke(this, emailBox.Text.Trim());
            }
        }
    }
}
