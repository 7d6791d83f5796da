/*
 * Builds the status panel ("hero") at the top of the main window from the current drive cards.
 * UpdateHero resets the panel, counts cards by state, and picks exactly one branch in a fixed
 * priority order: no drives, unknown, critical, needs backup, pending restart, nothing encrypted,
 * in progress, then safe. Each branch sets the tone, kicker, title, subtitle and primary button
 * through small setters, and records a focus card in _heroFocus and the button's action in
 * _heroAction. After the branch, row visibility is derived from what the branch left visible, and
 * the side panel, details and tray are refreshed. Status chips and quick-save tiles are built in
 * code as new elements, and their containers are cleared on every call.
 */
using System;
using System.Linq;
using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using BitCheck.Controls;
using BitCheck.Models;

namespace BitCheck;

public sealed partial class MainWindow
{
    /// <summary>
    /// Recomputes the whole hero from _driveCards on every call. Text, the secondary button, the
    /// explain text and the focus card are reset first, so no branch inherits them from the
    /// previous state. It returns without touching anything when HeroTitle is null.
    /// </summary>
    private void UpdateHero()
    {
        if (HeroTitle is null) return;

        var cards = _driveCards;
        var settings = _settingsService.GetSettings();
        HeroSummary.Text = "";
        SetHeroSecondary(null);

        HeroExplainLink.Visibility = Visibility.Visible;
        HeroExplainText.Text = L("Hero_Explain");

        _heroFocus = null;
        // Counts drives that are encrypted or encrypting and also have a backup. With three cards,
        // two of them encrypted and one of those backed up, the summary is formatted with (3, 1).
        int backedUpCount = cards.Count(c => (c.IsEncrypted || c.IsEncrypting) && c.HasBackup);
        if (ScanStatusText != null)
            ScanStatusText.Text = string.Format(L("Drives_Summary"), cards.Count, backedUpCount);

        // With an empty list it returns after UpdateSidePanel, so the action-row and summary
        // visibility, UpdateDriveDetails and UpdateTrayState at the end are skipped in this case.
        if (cards.Count == 0)
        {
            SetHeroTone("\uEDA2", Brush(241, 245, 249), Brush(100, 116, 139), Brush(255, 255, 255), Brush(226, 232, 240));
            SetHeroKicker(null, null);
            HeroTitle.Text = L("Hero_NoDrivesTitle");
            HeroSubtitle.Text = L("Hero_NoDrivesSubtitle");
            SetHeroButton(HeroAction.Retry, "\uE72C", L("Refresh"));
            ShowHeroChips(null);
            ShowQuickSave(null);
            UpdateSidePanel();
            return;
        }

        // Encrypting drives count as encrypted here, so a drive that is mid-encryption keeps the
        // not-encrypted branch from being chosen.
        int encrypted = cards.Count(c => c.IsEncrypted || c.IsEncrypting);
        var critical = cards.Where(c => c.IsCritical).ToList();
        // "Pending restart" = still initializing, but no backup needed
        var restart = cards.Where(c => c.IsInitializing && !c.NeedsBackup).ToList();
        // An initializing drive that needs a backup lands here and not in restart, because the
        // restart filter excludes NeedsBackup and the needs-backup branch is tested first.
        var needsBackup = cards.Where(c => c.NeedsBackup).ToList();
        var unknown = cards.Where(c => c.IsUnknown).ToList();

        // Unknown status takes precedence over everything
        if (unknown.Count > 0)
        {
            // No focus card, no chips and no explain link. The title joins every unknown drive
            // letter with commas, e.g. "C:, D:".
            _heroFocus = null;
            SetHeroTone("\uE783", Brush(254, 226, 226), Brush(220, 38, 38), Brush(255, 255, 255), Brush(252, 165, 165));
            SetHeroKicker(L("Hero2_KickerAction"), Brush(220, 38, 38));
            HeroTitle.Text = string.Format(L("Hero_UnknownTitle"), string.Join(", ", unknown.Select(c => c.DriveLetter)));
            HeroSubtitle.Text = L("Hero_UnknownSub");
            SetHeroButton(HeroAction.Retry, "\uE72C", L("Refresh"));
            HeroExplainLink.Visibility = Visibility.Collapsed;
            ShowHeroChips(null);
            ShowQuickSave(null);
        }
        else if (critical.Count > 0)
        {
            // ---- Risk: an encrypted drive without a usable recovery key ----
            _heroFocus = critical[0];
            SetHeroTone("\uE814", Brush(254, 226, 226), Brush(220, 38, 38), Brush(255, 255, 255), Brush(252, 165, 165));
            SetHeroKicker(L("Hero2_KickerUrgent"), Brush(220, 38, 38));
            HeroTitle.Text = string.Format(L("Hero_CriticalTitle"), string.Join(", ", critical.Select(c => c.DriveLetter)));
            HeroSubtitle.Text = L("Hero_CriticalSubtitle");
            SetHeroButton(HeroAction.CreateKey, "\uE8D7", L("Hero_CriticalAction"));
            ShowHeroChips(_heroFocus);
            ShowQuickSave(null);
        }
        else if (needsBackup.Count > 0)
        {
            // The first drive needing a backup becomes the focus. Chips are shown only when
            // exactly one drive needs a backup; with two or more they are hidden, although
            // _heroFocus is still set.
            _heroFocus = needsBackup[0];
            string drives = string.Join(", ", needsBackup.Select(c => c.DriveLetter));
            SetHeroTone("\uE7BA", Brush(254, 243, 199), Brush(180, 83, 9), Brush(255, 255, 255), Brush(252, 211, 77));
            SetHeroKicker(L("Hero2_KickerAction"), Brush(180, 83, 9));
            // The singular or plural template is chosen by count, and both receive the same
            // comma-joined letter list.
            HeroTitle.Text = needsBackup.Count == 1
                ? string.Format(L("Hero2_NeedsBackupTitle1"), drives)
                : string.Format(L("Hero2_NeedsBackupTitleN"), drives);
            HeroSubtitle.Text = L("Hero2_NeedsBackupSub");
            SetHeroButton(HeroAction.SaveKeys, "\uE72E", L("Card_ActionProtect"));
            ShowHeroChips(needsBackup.Count == 1 ? _heroFocus : null);
            ShowQuickSave(null);
        }
        // ---- Pending restart ----
        else if (restart.Count > 0)
        {
            // The restart branch uses HeroAction.Restart and hides the explain link, unlike the
            // needs-backup branch above it.
            _heroFocus = restart[0];
            string drives = string.Join(", ", restart.Select(c => c.DriveLetter));
            SetHeroTone("\uE777", Brush(219, 234, 254), Brush(29, 78, 216), Brush(255, 255, 255), Brush(191, 219, 254));
            SetHeroKicker(L("Hero2_KickerChanges"), Brush(29, 78, 216));
            HeroTitle.Text = string.Format(L("Hero2_RestartTitle"), drives);
            HeroSubtitle.Text = L("Hero2_RestartSub");
            SetHeroButton(HeroAction.Restart, "\uE777", L("Hero2_RestartAction"));
            HeroExplainLink.Visibility = Visibility.Collapsed;
            ShowHeroChips(null);
            ShowQuickSave(null);
        }
        else if (encrypted == 0)
        {
            // Prefers the system drive and falls back to the first card; cards[0] exists because
            // the empty list returned earlier. The button text trims a trailing backslash, so
            // "C:\" becomes "C:".
            _heroFocus = cards.FirstOrDefault(c => c.IsSystemDrive) ?? cards[0];
            SetHeroTone("\uE785", Brush(241, 245, 249), Brush(71, 85, 105), Brush(255, 255, 255), Brush(226, 232, 240));
            SetHeroKicker(null, null);
            HeroTitle.Text = L("Hero2_NotEncTitle");
            HeroSubtitle.Text = L("Hero2_NotEncSub");
            SetHeroButton(HeroAction.EnableEncryption, "\uE72E",
                string.Format(L("Hero2_NotEncAction"), _heroFocus.DriveLetter.TrimEnd('\\')));
            // HeroExplainLink_Click compares the link text against this string to decide which
            // dialog opens, so this is the only branch whose link opens the encryption
            // explanation.
            HeroExplainText.Text = L("Hero2_NotEncLink");
            ShowHeroChips(null);
            ShowQuickSave(null);
        }
        // ---- In progress: a drive is encrypting or decrypting ----
        else if (cards.Any(c => c.IsEncrypting || c.IsDecrypting))
        {
            // Reached only when at least one drive is encrypted and none is unknown, critical,
            // needing a backup or pending restart. _heroFocus stays null and no button is shown.
            SetHeroTone("\uE72C", Brush(219, 234, 254), Brush(29, 78, 216), Brush(255, 255, 255), Brush(191, 219, 254));
            SetHeroKicker(L("Hero2_KickerChanges"), Brush(29, 78, 216));
            HeroTitle.Text = L("Hero_InProgressTitle");
            HeroSubtitle.Text = L("Hero_InProgressSubtitle");
            SetHeroButton(HeroAction.None, null, null);
            ShowHeroChips(null);
            ShowQuickSave(null);
        }
        // ---- Safe ----
        else
        {
            // Last fallback. The subtitle follows the license: Ultra and Pro get their own text,
            // and every other value gets the free text.
            SetHeroTone("\uE73E", Brush(220, 252, 231), Brush(21, 128, 61), Brush(255, 255, 255), Brush(187, 247, 208));
            SetHeroKicker(null, null);
            HeroTitle.Text = L("Hero2_SafeTitle");
            HeroSubtitle.Text = _currentLicense == LicenseType.Ultra ? L("Hero2_SafeSubUltra")
                : _currentLicense == LicenseType.Pro ? L("Hero2_SafeSubPro")
                : L("Hero2_SafeSubFree");
            SetHeroButton(HeroAction.None, null, null);
            HeroExplainLink.Visibility = Visibility.Collapsed;
            ShowHeroChips(null);
            ShowQuickSave(null);
        }

        // The action row shows if either the primary button or the explain link is still visible
        // after the branch. In the safe state both are hidden, so the row collapses.
        HeroActionRow.Visibility = (HeroPrimaryButton.Visibility == Visibility.Visible
            || HeroExplainLink.Visibility == Visibility.Visible)
            ? Visibility.Visible : Visibility.Collapsed;
        HeroSummary.Visibility = string.IsNullOrEmpty(HeroSummary.Text)
            ? Visibility.Collapsed : Visibility.Visible;

        // Runs only after the hero fields are settled, so these updates see the final _heroFocus
        // and _heroAction.
        UpdateSidePanel();
        UpdateDriveDetails();
        UpdateTrayState(false);
    }

    /// <summary>Colours the hero's icon circle, its glyph and the card around it.</summary>
    private void SetHeroTone(string glyph, SolidColorBrush circleBg, SolidColorBrush circleFg,
        SolidColorBrush cardBg, SolidColorBrush cardBorder)
    {
        HeroIcon.Glyph = glyph;
        HeroIcon.Foreground = circleFg;
        HeroIconCircle.Background = circleBg;
        HeroCard.Background = cardBg;
        HeroCard.BorderBrush = cardBorder;
    }

    /// <summary>Sets what the primary button does; a null text hides the button.</summary>
    private void SetHeroButton(HeroAction action, string glyph, string text)
    {
        // Visibility depends on text alone: a null glyph with non-null text still shows the
        // button, with an empty icon.
        _heroAction = action;
        HeroPrimaryButton.Visibility = text == null ? Visibility.Collapsed : Visibility.Visible;
        HeroPrimaryIcon.Glyph = glyph ?? "";
        HeroPrimaryText.Text = text ?? "";
    }

    /// <summary>Neutral "checking your drives" state until a scan has finished.</summary>
    private void SetHeroScanning()
    {
        // Unlike UpdateHero, this collapses the action row directly and does not touch quick-save,
        // the side panel, details or tray.
        SetHeroTone("\uE721", Brush(241, 245, 249), Brush(100, 116, 139), Brush(255, 255, 255), Brush(226, 232, 240));
        SetHeroKicker(null, null);
        HeroTitle.Text = L("Hero_ScanningTitle");
        HeroSubtitle.Text = L("Hero_ScanningSubtitle");
        HeroSummary.Text = "";
        HeroSummary.Visibility = Visibility.Collapsed;
        SetHeroButton(HeroAction.None, null, null);
        SetHeroSecondary(null);
        HeroExplainLink.Visibility = Visibility.Collapsed;
        HeroActionRow.Visibility = Visibility.Collapsed;
        ShowHeroChips(null);
    }

    // The link reads "Do I need encryption?" only in the not-encrypted state.
    private async void HeroExplainLink_Click(object sender, RoutedEventArgs e)
    {
        // The dialog is chosen by comparing the displayed link text with the not-encrypted link
        // text. Any other text, including the default explain text set at the top of UpdateHero,
        // opens the key dialog.
        if (HeroExplainText.Text == L("Hero2_NotEncLink")) await ShowExplainEncryptionDialog();
        else await ShowExplainKeyDialog();
    }

    // Short second-line phrase; hidden when empty
    private void SetHeroKicker(string text, SolidColorBrush fg)
    {
        // The foreground changes only when a brush is passed, so a null brush keeps the previous
        // colour.
        HeroKicker.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
        HeroKicker.Text = text ?? "";
        if (fg != null) HeroKicker.Foreground = fg;
    }

    // Third-line secondary action: when empty, the whole row takes no space
    private void SetHeroSecondary(string text)
    {
        HeroSecondaryButton.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
        HeroSecondaryText.Text = text ?? "";
    }

    /// <summary>
    /// Clicking the secondary button only clears its text, which hides it.
    /// </summary>
    private void HeroSecondaryButton_Click(object sender, RoutedEventArgs e)
        => SetHeroSecondary(null);

    // Hero status chips: protection layer / protection status / key
    private void ShowHeroChips(DriveCard card)
    {
        // Cleared on every call so repeated updates never stack extra pills.
        HeroChips.Children.Clear();
        if (card == null)
        {
            HeroChips.Visibility = Visibility.Collapsed;
            return;
        }
        HeroChips.Visibility = Visibility.Visible;

        // Encrypting counts as encrypted, so the layer chip and its tone agree with the hero's own
        // counting.
        bool encrypted = card.IsEncrypted || card.IsEncrypting;

        // 0 · Protection layer. Initializing → amber "waiting"
        if (card.IsInitializing)
        {
            // Initializing wins over an encryption percentage, so such a drive shows only the
            // waiting chip in column 0.
            AddChip(0, L("Chip_Waiting"), ChipTone.Warn);
        }
        else
        {
            // The percentage is truncated by the int cast, e.g. 42.9 displays as 42.
            string text = card.IsEncrypting
                ? string.Format(L("Chip_Encrypting"), (int)card.EncryptionPercentage)
                : (encrypted ? L("Chip_Encrypted") : L("Chip_NotEncrypted"));
            AddChip(0, text, encrypted ? ChipTone.Ok : ChipTone.Warn);
        }

        // 1 · Protection status
        bool on = string.Equals(card.ProtectionStatus, "On", StringComparison.OrdinalIgnoreCase);
        // Only "On", in any letter case, counts as on. Every other value, including null, shows
        // the off chip with a warning tone.
        AddChip(1, on ? L("Chip_ProtOn") : L("Chip_ProtOff"), on ? ChipTone.Ok : ChipTone.Warn);

        // 2 · Key
        ChipTone keyTone;
        // A missing or empty key is Bad. With a key present, the tone depends on whether a backup
        // exists.
        if (string.IsNullOrEmpty(card.RecoveryKey))
        {
            AddChip(2, L("Chip_NoKey"), ChipTone.Bad);
        }
        else
        {
            keyTone = card.HasBackup ? ChipTone.Ok : ChipTone.Warn;
            AddChip(2, card.HasBackup ? L("Chip_KeyCopy") : L("Chip_NoKeyCopy"), keyTone);
        }
    }

    /// <summary>
    /// AddChip maps Ok and Bad explicitly; Warn falls through the default arm.
    /// </summary>
    private enum ChipTone { Ok, Warn, Bad }

    private void AddChip(int column, string text, ChipTone tone)
    {
        var (bg, fg, icon) = tone switch
        {
            ChipTone.Ok => (Brush(240, 253, 244), Brush(20, 83, 45), "\uE73E"),
            ChipTone.Bad => (Brush(254, 226, 226), Brush(153, 27, 27), "\uE783"),
            _ => (Brush(254, 243, 199), Brush(120, 53, 15), "\uE7BA"),
        };
        // Each pill is an icon and text in one colour, and text in non-Ok chips is semibold so
        // warnings stand out from normal states.
        var content = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 7 };
        content.Children.Add(new FontIcon { Glyph = icon, FontSize = 13, Foreground = fg });
        content.Children.Add(new TextBlock
        {
            Text = text,
            FontSize = 13,
            Foreground = fg,
            FontWeight = tone == ChipTone.Ok ? FontWeights.Normal : FontWeights.SemiBold,
            TextTrimming = TextTrimming.CharacterEllipsis,
        });
        var pill = new Border
        {
            Background = bg,
            CornerRadius = new CornerRadius(8),
            Padding = new Thickness(10, 8, 10, 8),
            Child = content,
        };
        // The chip is placed by the Grid column attached property, 0 to 2 for the three chips;
        // this takes effect only if HeroChips lays out by grid columns.
        Grid.SetColumn(pill, column);
        HeroChips.Children.Add(pill);
    }

    // Quick-save panel: shown only when the recovery key is available
    private void ShowQuickSave(DriveCard card)
    {
        // A key counts as available only when the card is non-null and its RecoveryKey is
        // non-empty.
        QuickSaveGrid.Children.Clear();
        bool haveKey = card != null && !string.IsNullOrEmpty(card.RecoveryKey);
        QuickSaveCard.Visibility = haveKey
            ? Visibility.Visible : Visibility.Collapsed;
        // With a key, the quick-save row takes the star space and the drives row shrinks to auto
        // height. The drives card is hidden when there is at most one drive.
        QuickSaveRow.Height = haveKey ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
        DrivesRow.Height = haveKey ? GridLength.Auto : new GridLength(1, GridUnitType.Star);
        DrivesCard.Visibility = (haveKey && _driveCards.Count <= 1) ? Visibility.Collapsed : Visibility.Visible;
        if (!haveKey) return;

        QuickSaveTitle.Text = L("QS_Title");
        QuickSaveHint.Text = L("QS_Hint");

        // On the free license, the cloud and email tiles get a PRO tag.
        bool free = _currentLicense == LicenseType.Free;
        // The tiles form a 2×2 grid: cloud (highlighted, recommended) and email (highlighted) in
        // row 0, USB and print plain in row 1. Each lambda captures this card.
        AddSaveTile(0, 0, L("QS_Cloud"), L("QS_CloudDesc"), true, true, free,
            () => card.PickCloud());
        // The async lambda is converted to an Action, so the click handler does not wait for
        // PickEmailAsync to finish.
        AddSaveTile(0, 1, L("QS_Email"), L("QS_EmailDesc"), true, false, free,
            async () => await card.PickEmailAsync());
        AddSaveTile(1, 0, L("QS_Usb"), L("QS_UsbDesc"), false, false, false,
            () => card.PickUsb());
        AddSaveTile(1, 1, L("QS_Print"), L("QS_PrintDesc"), false, false, false,
            () => card.PickPrint());
    }

    private void AddSaveTile(int row, int col, string title, string desc, bool highlighted,
        bool recommended, bool proTag, Action onPick)
    {
        // "Recommended": white text on a solid background / "PRO": dark text on a light background
        Border Tag(string text, bool solid) => new()
        {
            Background = solid ? Brush(79, 70, 229) : Brush(224, 231, 255),
            CornerRadius = new CornerRadius(4),
            Padding = new Thickness(5, 1, 5, 2),
            VerticalAlignment = VerticalAlignment.Center,
            Child = new TextBlock
            {
                Text = text,
                FontSize = 9.5,
                FontWeight = FontWeights.Bold,
                Foreground = solid ? Brush(255, 255, 255) : Brush(67, 56, 202),
            },
        };
        var titleRow = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 6 };
        titleRow.Children.Add(new TextBlock
        {
            Text = title,
            FontSize = 14,
            FontWeight = FontWeights.SemiBold,
            Foreground = Brush(15, 23, 42),
        });
        // Tags follow the title in order, Recommended then PRO, and a tile may carry both.
        if (recommended) titleRow.Children.Add(Tag(L("QS_Recommended"), true));
        if (proTag) titleRow.Children.Add(Tag("PRO", false));

        var content = new StackPanel { Spacing = 4, VerticalAlignment = VerticalAlignment.Center };
        content.Children.Add(titleRow);
        content.Children.Add(new TextBlock
        {
            Text = desc,
            FontSize = 12.5,
            Foreground = Brush(71, 85, 105),
            TextWrapping = TextWrapping.Wrap,
        });

        // Highlighting changes the background, the border colour and the border thickness (2
        // instead of 1).
        var btn = new Button
        {
            Content = content,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Stretch,
            HorizontalContentAlignment = HorizontalAlignment.Left,
            VerticalContentAlignment = VerticalAlignment.Center,
            Padding = new Thickness(14, 10, 14, 10),
            CornerRadius = new CornerRadius(12),
            Background = highlighted ? Brush(245, 243, 255) : Brush(255, 255, 255),
            BorderBrush = highlighted ? Brush(129, 140, 248) : Brush(226, 232, 240),
            BorderThickness = new Thickness(highlighted ? 2 : 1),
        };
        // The handler stays attached for the button's life; the button is dropped when
        // ShowQuickSave clears QuickSaveGrid on its next call.
        btn.Click += (_, _) => onPick();
        Grid.SetRow(btn, row);
        Grid.SetColumn(btn, col);
        QuickSaveGrid.Children.Add(btn);
    }
}
