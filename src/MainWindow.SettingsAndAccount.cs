/*
 * Builds the main window's settings dialog, account menu, license activation dialog and activation
 * success dialog in code. Each handler reads the current state from the settings, license and
 * localization services and shows a control tree. Changes are written back only when the primary
 * button is chosen. Activation and deactivation both end by saving the settings and calling
 * LoadLicense, so the window re-reads its license state. Dialogs run through ShowDialogAsync, and
 * outcomes are reported with ShowToast.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI;
using Microsoft.Win32;
using System;
using BitCheck.Services;
using BitCheck.Models;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Microsoft.UI.Xaml.Media.Imaging;

namespace BitCheck
{
    public sealed partial class MainWindow : Window
    {
        #region Settings & Account

        /// <summary>
        /// Changes to the settings object happen only after a Primary result, so Cancel discards
        /// every toggle change.
        /// </summary>
        private async void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            var settings = _settingsService.GetSettings();
            // This one flag controls how the toggles are built and also which values are written
            // back on save.
            bool isFree = _currentLicense == LicenseType.Free;

            var panel = new StackPanel { Spacing = 0, Width = 440 };

            // ── Language ──
            var row = new Grid { Padding = new Thickness(0, 4, 0, 8) };
            row.Children.Add(new TextBlock { Text = L("Settings_Language"), FontSize = 14, VerticalAlignment = VerticalAlignment.Center });
            var cmbLang = new ComboBox { MinWidth = 160, HorizontalAlignment = HorizontalAlignment.Right };
            cmbLang.Items.Add("Polski"); cmbLang.Items.Add("English");
            // Index 1 means English and index 0 means Polish. Any current language other than "EN"
            // preselects Polish, and the save step below maps the index back the same way.
            cmbLang.SelectedIndex = _localizationService.CurrentLanguage == "EN" ? 1 : 0;
            row.Children.Add(cmbLang);
            panel.Children.Add(row);

            // The builder appends rows to the same panel after the language row, so the on-screen
            // order follows the order of the calls below. It also receives isFree and this window.
            var builder = new SettingsBuilder { panel = panel, isFree = isFree, owner = this };

            // ── Protection ──
            builder.AddSectionHeader(L("Settings_SectionProtection"));
            // The fourth argument is true for exactly four toggles: cloud backup, startup,
            // backup-saved notice and auto-update. Those same four values are written back only
            // for non-free licenses.
            var tglCloud      = builder.AddToggleRow(L("Settings_CloudBackup"),   L("Settings_CloudBackupDesc"), settings.EnableCloudBackup, true);
            var tglStart      = builder.AddToggleRow(L("Settings_RunAtStartup"),  L("Settings_RunAtStartupDesc"), settings.RunAtStartup, true);

            // ── Notifications ──
            builder.AddSectionHeader(L("SetNotify_Header"));
            var tglNAction  = builder.AddToggleRow(L("SetNotify_Action"),   L("SetNotify_ActionHint"), settings.NotifyAction, false);
            var tglNRestart = builder.AddToggleRow(L("SetNotify_Restart"),  "",                        settings.NotifyRestart, false);
            var tglNSaved   = builder.AddToggleRow(L("SetNotify_Saved"),    "",                        settings.NotifyBackupSaved, true);
            var tglNUpdates = builder.AddToggleRow(L("SetNotify_Updates"),  "",                        settings.NotifyUpdates, false);

            // ── Other ──
            builder.AddSectionHeader(L("Settings_SectionOther"));
            // With a free license the toggle starts on whatever is stored. Saving leaves the
            // stored AutoUpdate unchanged, because that field is written only for non-free
            // licenses.
            var tglUpdate = builder.AddToggleRow(L("Settings_AutoUpdate"), "", isFree || settings.AutoUpdate, true);
            if (isFree) {
                tglUpdate.IsOn = true;
            }
            var tglLogs = builder.AddToggleRow(L("Settings_AppLogs"), L("Settings_AppLogsDesc"), settings.EnableLogging, false);

            // Open logs link
            var logRow = new Grid { Margin = new Thickness(0, 10, 0, 0) };
            var lnkLog = new HyperlinkButton { Content = L("Settings_OpenLogs"), Padding = new Thickness(0) };
            // Opens the log file right away, whatever the unsaved state of the logging toggle.
            lnkLog.Click += (s, ev) => LogService.OpenLogFile();
            logRow.Children.Add(lnkLog);
            logRow.Children.Add(new TextBlock {
                Text = "BitCheck 6.3.1.0",
                FontSize = 12, Foreground = Brush(148,163,184),
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center
            });
            panel.Children.Add(logRow);

            // Free licenses get an extra notice box with an upsell link. The text has a 110-pixel
            // right margin so it stays clear of the link, which sits right-aligned in the same
            // grid cell.
            if (isFree)
            {
                var blocked = new Border
                {
                    Background = Brush(245, 243, 255),
                    BorderBrush = Brush(221, 214, 254),
                    BorderThickness = new Thickness(1),
                    CornerRadius = new CornerRadius(10),
                    Padding = new Thickness(14, 10, 14, 10),
                    Margin = new Thickness(0, 12, 0, 0)
                };
                var blockedGrid = new Grid();
                blockedGrid.Children.Add(new TextBlock
                {
                    Text = L("Settings_ProHint"),
                    FontSize = 13,
                    Foreground = Brush(55, 48, 163),
                    VerticalAlignment = VerticalAlignment.Center,
                    TextWrapping = TextWrapping.Wrap,
                    Margin = new Thickness(0, 0, 110, 0)
                });
                var cta = new HyperlinkButton
                {
                    Content = L("UpsellC_Cta"),
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Padding = new Thickness(4, 0, 4, 0)
                };
                // Null is passed for both sender and args, so UpsellButton_Click must not depend
                // on either.
                cta.Click += (s, ev) => UpsellButton_Click(null, null);
                blockedGrid.Children.Add(cta);
                blocked.Child = blockedGrid;
                panel.Children.Add(blocked);
            }

            var dlg = new ContentDialog { Title = L("Settings_Title"), Content = panel, PrimaryButtonText = L("Save"), CloseButtonText = L("Cancel"), DefaultButton = ContentDialogButton.Primary };
            if (await ShowDialogAsync(dlg) == ContentDialogResult.Primary)
            {
                // For free licenses these four fields keep their loaded values, and their toggles
                // have no effect on what is saved.
                if (!isFree)
                {
                    settings.EnableCloudBackup = tglCloud.IsOn;
                    settings.RunAtStartup      = tglStart.IsOn;
                    settings.AutoUpdate        = tglUpdate.IsOn;
                    settings.NotifyBackupSaved = tglNSaved.IsOn;
                }
                settings.NotifyAction    = tglNAction.IsOn;
                settings.NotifyRestart   = tglNRestart.IsOn;
                settings.NotifyUpdates   = tglNUpdates.IsOn;
                settings.EnableLogging       = tglLogs.IsOn;

                // Applies the logging switch immediately rather than only through the saved
                // settings.
                LogService.Enabled = settings.EnableLogging;

                string newLang = cmbLang.SelectedIndex == 1 ? "EN" : "PL";
                // The comparison is made before Language is overwritten, so the UI refresh runs
                // only when the language really changes.
                bool langChanged = newLang != _localizationService.CurrentLanguage;
                settings.Language = newLang;

                // Settings are saved before the language switch and string refresh. The toast
                // after them is looked up through L, so it already appears in the new language.
                _settingsService.SaveSettings(settings);
                if (langChanged) { _localizationService.SetLanguage(newLang); RefreshUIStrings(); }
                // Runs after every save, whether or not anything license-related changed.
                ApplyLicenseRestrictions();
                ShowToast(L("ToastSettingsSaved"), InfoBarSeverity.Success);
            }
        }

        /// <summary>
        /// Builds a new menu on each click, so the items match the license state at that moment. A
        /// free license gets panel, buy and activate. Any other license gets a status line, a
        /// separator, panel, another separator and deactivate.
        /// </summary>
        private void AccountButton_Click(object sender, RoutedEventArgs e)
        {
            var flyout = new MenuFlyout();

            var licInfo = _licenseService.GetStoredLicense();
            if (_currentLicense != LicenseType.Free)
            {
                // This disabled item acts as a read-only status line. The format receives the
                // license type in upper case and the masked email; when no stored license exists,
                // MaskEmail receives null.
                var statusItem = new MenuFlyoutItem
                {
                    Text      = string.Format(L("Account_Status"), _currentLicense.ToString().ToUpperInvariant(), MaskEmail(licInfo?.Email)),
                    Icon      = new FontIcon { Glyph = "\uE73E" },
                    IsEnabled = false
                };
                flyout.Items.Add(statusItem);
                flyout.Items.Add(new MenuFlyoutSeparator());
            }

            var panelItem = new MenuFlyoutItem
            {
                Text      = L("Account_Panel"),
                Icon      = new FontIcon { Glyph = "\uE774" },
            };
            panelItem.Click += (s, args) => OpenUrl("https://account.example/panel/");
            flyout.Items.Add(panelItem);

            if (_currentLicense == LicenseType.Free)
            {
                var buyItem = new MenuFlyoutItem
                {
                    Text = L("Account_Buy"),
                    Icon = new FontIcon { Glyph = "\uE719" }
                };
                buyItem.Click += (s, args) => UpsellButton_Click(null, null);
                flyout.Items.Add(buyItem);

                var activateItem = new MenuFlyoutItem
                {
                    Text = L("Account_Activate"),
                    Icon = new FontIcon { Glyph = "\uE8D7" }
                };
                activateItem.Click += (s, args) => ShowActivationDialog();
                flyout.Items.Add(activateItem);
            }
            else
            {
                flyout.Items.Add(new MenuFlyoutSeparator());
                var deactivateItem = new MenuFlyoutItem
                {
                    Text = L("Account_Deactivate"),
                    Icon = new FontIcon { Glyph = "\uE711" }
                };
                // Deactivation asks for confirmation first. After that, the server result only
                // decides whether a warning is logged: the local key is cleared and saved in
                // either case.
                deactivateItem.Click += async (s, args) =>
                {
                    var confirm = await ShowConfirmAsync(L("Account_Deactivate"), L("Account_DeactivateConfirm"), L("Account_Deactivate"), null);
                    if (confirm != ContentDialogResult.Primary) return;

                    bool serverOk = await _licenseService.DeactivateLicenseAsync(_machineHash);
                    if (!serverOk) LogService.Warning("Deactivate: server did not confirm releasing this machine (offline?). Local license removed anyway.");

                    var settings = _settingsService.GetSettings();
                    settings.LicenseKey = "";
                    _settingsService.SaveSettings(settings);
                    ShowToast(L("License_Deactivated"), InfoBarSeverity.Informational);
                    // Once the key is blanked, reloading moves the window to whatever license
                    // state LoadLicense derives from the saved settings.
                    LoadLicense();
                };
                flyout.Items.Add(deactivateItem);
            }

            // The menu needs an element to anchor to, so it appears only when the sender is a
            // FrameworkElement; any other sender shows nothing.
            if (sender is FrameworkElement fe) flyout.ShowAt(fe);
        }

        /// <summary>
        /// Collects the email and key, requires both inside the dialog, then calls the license
        /// service with this machine's hash and handles success or failure.
        /// </summary>
        private async void ShowActivationDialog()
        {
            var txtEmail = new TextBox { Header = L("License_EmailLabel"), PlaceholderText = L("License_EmailPlaceholder") };
            var txtKey   = new TextBox { Header = L("License_KeyLabel"), PlaceholderText = L("License_KeyPlaceholder"), FontFamily = new Microsoft.UI.Xaml.Media.FontFamily("Consolas") };

            var panel = new StackPanel { Spacing = 12, Width = 420 };
            panel.Children.Add(new TextBlock { Text = L("License_Instruction"), TextWrapping = TextWrapping.Wrap, Foreground = Brush(71,85,105) });
            panel.Children.Add(txtEmail);
            panel.Children.Add(txtKey);

            // Hint + link to purchase
            var hintRow = new Grid();
            hintRow.Children.Add(NoteBox(L("License_NoKeyHint"), isError: false));
            var btnBuy = new HyperlinkButton { Content = L("Account_Buy"), HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0,0,8,0) };
            btnBuy.Click += (s, ev) => UpsellButton_Click(null, null);
            hintRow.Children.Add(btnBuy);
            panel.Children.Add(hintRow);

            var licError = new TextBlock { Text = L("License_ErrorEmpty"), Foreground = Brush(220,38,38), FontSize = 13, TextWrapping = TextWrapping.Wrap, Visibility = Visibility.Collapsed };
            // Inserted at index 3: after the instruction, email box and key box, and before the
            // hint row. This places the error directly under the two inputs.
            panel.Children.Insert(3, licError);

            var dlg = new ContentDialog
            {
                Title = L("License_Title"),
                Content = panel,
                PrimaryButtonText = L("License_Activate"),
                CloseButtonText = L("Cancel"),
                DefaultButton = ContentDialogButton.Primary
            };
            // Setting Cancel keeps the dialog open while either field is empty or whitespace. As a
            // result, the code after ShowDialogAsync only ever sees filled-in input.
            dlg.PrimaryButtonClick += (d, args) =>
            {
                if (string.IsNullOrWhiteSpace(txtEmail.Text) || string.IsNullOrWhiteSpace(txtKey.Text))
                {
                    args.Cancel = true;
                    licError.Visibility = Visibility.Visible;
                }
            };
            // Typing in either box hides the error again until the next failed attempt.
            txtEmail.TextChanged += (s2, e2) => licError.Visibility = Visibility.Collapsed;
            txtKey.TextChanged   += (s2, e2) => licError.Visibility = Visibility.Collapsed;

            if (await ShowDialogAsync(dlg) != ContentDialogResult.Primary) return;

            // The key is upper-cased and trimmed; the email is only trimmed. For example, " ab-12
            // " becomes "AB-12".
            var key   = txtKey.Text.ToUpperInvariant().Trim();
            var email = txtEmail.Text.Trim();
            ShowToast(L("License_Connecting"), InfoBarSeverity.Informational);

            var (success, resultMsg) = await _licenseService.ActivateLicenseAsync(email, key, _machineHash);
            if (success)
            {
                LogService.Info("Licencja aktywowana pomyślnie.");
                // The order matters here. Pro settings are saved first, then the success dialog is
                // awaited. Only after it closes is the license reloaded and the update check
                // started.
                EnableProFeaturesAfterActivation();
                await ShowActivationSuccessDialog();
                LoadLicense();
                // Any exception from the update check is swallowed, so a failing check cannot
                // interrupt the path after a successful activation.
                try { CheckUpdates(); } catch { }
            }
            else
            {
                LogService.Warning("Aktywacja licencji nie powiodła się: " + resultMsg);
                // Uses the generic message when the service returns no text.
                ShowToast(string.Format(L("License_Error"), resultMsg ?? L("License_ErrorGeneric")), InfoBarSeverity.Error);
            }
        }

        /// <summary>
        /// Unconditionally turns on startup, auto-update and cloud backup, overwriting any earlier
        /// user choice, and saves at once.
        /// </summary>
        private void EnableProFeaturesAfterActivation()
        {
            var settings = _settingsService.GetSettings();
            settings.RunAtStartup = true;
            settings.AutoUpdate = true;
            settings.EnableCloudBackup = true;
            _settingsService.SaveSettings(settings);
            LogService.Info("PRO features auto-enabled after activation");
        }

        /// <summary>
        /// Builds and shows the post-activation dialog. The Secondary button opens the account
        /// panel through OpenUrl; Primary just closes it.
        /// </summary>
        private async System.Threading.Tasks.Task ShowActivationSuccessDialog()
        {
            var successPanel = new StackPanel { Spacing = 10, Width = 420 };

            // Success banner
            var banner = new Border
            {
                Background = Brush(79, 70, 229),
                CornerRadius = new CornerRadius(10),
                Padding = new Thickness(16, 14, 16, 14)
            };
            var bannerContent = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 12 };
            var checkCircle = new Border
            {
                Width = 40, Height = 40,
                CornerRadius = new CornerRadius(20),
                Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(Argb(46, 255, 255, 255))
            };
            checkCircle.Child = new FontIcon { Glyph = "\uE73E", FontSize = 18, Foreground = Brush(255,255,255) };
            bannerContent.Children.Add(checkCircle);
            // The fixed width of 330 makes the message wrap inside the 420-wide panel, next to the
            // 40-pixel circle and the 12-pixel spacing.
            bannerContent.Children.Add(new TextBlock
            {
                Text = L("License_SuccessMessage"),
                Foreground = Brush(255,255,255),
                FontSize = 14,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
                Width = 330
            });
            banner.Child = bannerContent;
            successPanel.Children.Add(banner);

            // Description
            successPanel.Children.Add(new TextBlock
            {
                Text = L("License_NowActive"),
                FontSize = 13.5,
                Foreground = Brush(51,65,85),
                Margin = new Thickness(0, 6, 0, 0)
            });

            // Features list
            foreach (var txt in new[] { "License_Active1", "License_Active2", "License_Active3" })
            {
                // Each of the three localization keys becomes one row: a check icon plus wrapping
                // text.
                var row = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 10 };
                row.Children.Add(new FontIcon { Glyph = "\uE73E", FontSize = 14, Foreground = Brush(21,128,61) });
                row.Children.Add(new TextBlock { Text = L(txt), FontSize = 14, TextWrapping = TextWrapping.Wrap });
                successPanel.Children.Add(row);
            }

            // Hint to panel
            successPanel.Children.Add(new TextBlock
            {
                Text = L("License_PanelHint"),
                FontSize = 12.5,
                Foreground = Brush(100,116,139),
                Margin = new Thickness(0, 4, 0, 0),
                TextWrapping = TextWrapping.Wrap
            });

            // Waits 250 ms before building and showing the dialog. ShowActivationSuccessDialog is
            // called right after the activation dialog has returned.
            await System.Threading.Tasks.Task.Delay(250);
            var dlg = new ContentDialog
            {
                Title = L("License_SuccessTitle"),
                Content = successPanel,
                PrimaryButtonText = L("Great"),
                SecondaryButtonText = L("Account_Panel"),
                DefaultButton = ContentDialogButton.Primary
            };
            // Any result other than Secondary, including Primary, simply closes the dialog with no
            // further action.
            var choice = await ShowDialogAsync(dlg);
            if (choice == ContentDialogResult.Secondary)
                OpenUrl("https://account.example/panel/");
        }

        #endregion
    }
}
