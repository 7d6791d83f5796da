/*
 * Shows a plan comparison dialog and runs the purchase flow that follows from it. ShowUpsellDialog
 * builds a FREE/PRO/ULTRA grid inside a ContentDialog and maps the button pressed to a product id
 * for StartCheckout; UpsellButton_Click goes to the Pro checkout directly. StartCheckout finds or
 * asks for an email, which is then saved to settings. It then asks the license service for a
 * checkout URL, opens it only if it is https, and offers a dialog to paste and activate the key
 * received. Everything runs on the UI thread through the window's own dialog, toast and overlay
 * helpers.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using System.Linq;
using Microsoft.UI.Xaml.Media;
using BitCheck.Services;
using BitCheck.Models;

namespace BitCheck
{
    public sealed partial class MainWindow : Window
    {
        private async Task ShowUpsellDialog()
        {
            // Table data: (Label, Free, Pro, Ultra, Except) — an Except text replaces all three columns.
            SolidColorBrush proAccent = Brush(79, 70, 229);      // indigo-600
            // The lighter frame brushes tint the body cells of the PRO and ULTRA columns, while
            // proAccent and ultraText fill their header cells.
            SolidColorBrush proFrame  = Brush(245, 243, 255);    // lavender ghost
            SolidColorBrush ultraText = Brush(30, 27, 75);       // indigo-950
            SolidColorBrush ultraFrame= Brush(238, 242, 255);    // indigo-50

            // The 560-pixel width fixes the table's layout; the star column for labels takes
            // whatever is left after the 72+84+84 fixed value columns.
            var panel = new StackPanel { Spacing = 16, Width = 560 };
            panel.Children.Add(new TextBlock
            {
                Text = L("UpsellC_Sub"),
                TextWrapping = TextWrapping.Wrap,
                FontSize = 14.5,
                Foreground = Brush(71, 85, 105),
            });

            // Comparison grid: Label | FREE | PRO | ULTRA — the PRO column has a colored background (upsell target)
            var table = new Grid
            {
                BorderBrush = Brush(226, 232, 240), BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(10),
            };
            table.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            table.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(72) });
            table.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
            table.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });

            var rows = new[] {
                (Label: "UpsellC_Row1", Free: true, Pro: true, Ultra: true, Except: (string)null),
                (Label: "UpsellC_Row2", Free: true, Pro: true, Ultra: true, Except: (string)null),
                (Label: "UpsellC_Row3", Free: false, Pro: true, Ultra: true, Except: (string)null),
                (Label: "UpsellC_Row4", Free: false, Pro: true, Ultra: true, Except: (string)null),
                (Label: "UpsellC_Row5", Free: false, Pro: true, Ultra: true, Except: (string)null),
                (Label: "UpsellC_Row6", Free: false, Pro: true, Ultra: true, Except: (string)null),
                (Label: "UpsellC_RowAutoMail", Free: false, Pro: false, Ultra: true, Except: (string)null),
                (Label: "UpsellC_RowDevices", Free: false, Pro: false, Ultra: false, Except: "1|10|100"),
                (Label: "UpsellC_RowPrice", Free: false, Pro: false, Ultra: false, Except: $"{L("UpsellC_PriceFree")}|{L("UpsellC_Price")}|{L("UpsellC_PriceUltra")}"),
            };
            // Uses <= so there is one extra auto-height row for the header: 9 data rows give 10
            // RowDefinitions, rows 0 through 9.
            for (int r = 0; r <= rows.Length; r++) table.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Wraps each element in a Border placed in the grid, so backgrounds and thin dividers
            // are drawn per cell rather than on the grid itself.
            void addCell(UIElement el, int row, int col, SolidColorBrush bg, bool divider)
            {
                // Columns 2 and 3 get no right border, so only the label and FREE columns draw a
                // vertical divider line.
                bool noRightDivider = col == 3 || col == 2;
                var border = new Border
                {
                    Background = bg ?? new SolidColorBrush(Microsoft.UI.Colors.Transparent),
                    BorderBrush = divider ? Brush(241, 245, 249) : new SolidColorBrush(Microsoft.UI.Colors.Transparent),
                    BorderThickness = new Thickness(0, 0, noRightDivider ? 0 : 1, divider ? 1 : 0),
                    Child = el,
                };
                Grid.SetRow(border, row);
                Grid.SetColumn(border, col);
                table.Children.Add(border);
            }

            // Header row: PRO column accented (preferred option), ULTRA more subdued
            addCell(Cell(L("UpsellC_Feature").ToUpperInvariant(), Brush(100, 116, 139), HorizontalAlignment.Left), 0, 0, Brush(248, 250, 252), true);
            addCell(Cell("FREE", Brush(100, 116, 139), HorizontalAlignment.Center), 0, 1, Brush(248, 250, 252), true);
            addCell(Cell("PRO", Brush(255, 255, 255), HorizontalAlignment.Center), 0, 2, proAccent, true);
            addCell(Cell("ULTRA", Brush(255, 255, 255), HorizontalAlignment.Center), 0, 3, ultraText, true);

            for (int i = 0; i < rows.Length; i++)
            {
                var rc = rows[i];
                // The last data row (price) gets no bottom divider and passes lastRow to Val, so
                // it can be styled apart from the rows above.
                bool lastRow = (i == rows.Length - 1);
                var lbl = new TextBlock { Text = L(rc.Label), FontSize = 13.5, Foreground = Brush(30, 41, 59), TextWrapping = TextWrapping.Wrap, Margin = new Thickness(14, 9, 8, 9) };
                // Data rows are shifted down by one because grid row 0 holds the header.
                addCell(lbl, i + 1, 0, null, !lastRow);
                if (rc.Except != null)
                {
                    var parts = rc.Except.Split('|');
                    addCell(Val(parts[0], lastRow), i + 1, 1, null, !lastRow);
                    addCell(Val(parts[1], lastRow), i + 1, 2, proFrame, !lastRow);
                    addCell(Val(parts[2], lastRow), i + 1, 3, ultraFrame, !lastRow);
                }
                else
                {
                    // Each tier column gets its own mark color; Mark receives the boolean, so the
                    // same call draws both included and not-included cells.
                    addCell(Mark(rc.Free, Brush(22, 163, 74)), i + 1, 1, null, !lastRow);
                    addCell(Mark(rc.Pro, Brush(67, 56, 202)), i + 1, 2, proFrame, !lastRow);
                    addCell(Mark(rc.Ultra, ultraText), i + 1, 3, ultraFrame, !lastRow);
                }
            }
            panel.Children.Add(table);

            // Pro owners only get the Ultra option
            bool upgradeToUltra = _currentLicense == LicenseType.Pro;

            var dialog = new ContentDialog
            {
                Title           = L("UpsellC_Title"),
                Content         = panel,
                PrimaryButtonText = upgradeToUltra ? null : L("UpsellC_Cta"),
                SecondaryButtonText = L("UpsellC_CtaUltra"),
                CloseButtonText = L("UpsellC_Stay"),
                DefaultButton   = upgradeToUltra ? ContentDialogButton.Secondary : ContentDialogButton.Primary,
            };
            // Raises the dialog's width cap so the 560-pixel panel plus dialog padding fits
            // without clipping.
            dialog.Resources["ContentDialogMaxWidth"] = 680.0;
            // The accent resources restyle the default button in the indigo used for the PRO
            // column, covering its normal, hover and pressed states.
            dialog.Resources["AccentButtonBackground"] = proAccent;
            dialog.Resources["AccentButtonBackgroundPointerOver"] = Brush(67, 56, 202);
            dialog.Resources["AccentButtonBackgroundPressed"] = Brush(55, 48, 163);
            dialog.Resources["AccentButtonForeground"] = Brush(255, 255, 255);
            dialog.Resources["AccentButtonForegroundPointerOver"] = Brush(255, 255, 255);
            dialog.Resources["AccentButtonForegroundPressed"] = Brush(238, 242, 255);

            var result = await ShowDialogAsync(dialog);
            // Close or dismissal matches neither branch, so no checkout starts.
            if (result == ContentDialogResult.Primary) StartCheckout("bitcheck_pro");
            else if (result == ContentDialogResult.Secondary) StartCheckout("bitcheck_ultra");
        }

        private void UpsellButton_Click(object sender, RoutedEventArgs e)
        {
            // Skips the comparison dialog entirely, whatever the current license is.
            StartCheckout("bitcheck_pro"); // opens Pro directly
        }

        // One-click purchase: email (prefilled + saved) -> checkout

        private async void StartCheckout(string product)
        {
            // async void has no caller to catch errors, so the whole flow sits in this try block.
            try
            {
                var settings = _settingsService.GetSettings();
                var email = settings.BackupEmail;
                // Falls back to the email of a stored license when no backup email is set in
                // settings.
                if (string.IsNullOrWhiteSpace(email)) email = _licenseService.GetStoredLicense()?.Email;

                // A stored address only needs an '@' to skip the prompt; the stricter IsValidEmail
                // check applies only to what is typed in the dialog.
                if (string.IsNullOrWhiteSpace(email) || !email.Contains("@"))
                {
                    var emailBox = new TextBox { Header = L("Buy_EmailHeader"), PlaceholderText = L("Buy_EmailPlaceholder"), Text = email ?? "", InputScope = new Microsoft.UI.Xaml.Input.InputScope { Names = { new Microsoft.UI.Xaml.Input.InputScopeName(Microsoft.UI.Xaml.Input.InputScopeNameValue.EmailSmtpAddress) } } };
                    var emailError = new TextBlock { Text = L("Toast_EmailInvalid"), Foreground = Brush(220, 38, 38), FontSize = 13, TextWrapping = Microsoft.UI.Xaml.TextWrapping.Wrap, Visibility = Microsoft.UI.Xaml.Visibility.Collapsed };
                    var panel = new StackPanel { Spacing = 10, MinWidth = 360 };
                    panel.Children.Add(new TextBlock { Text = L("Buy_EmailIntro"), TextWrapping = Microsoft.UI.Xaml.TextWrapping.Wrap });
                    panel.Children.Add(emailBox);
                    panel.Children.Add(emailError);
                    // Validate before closing: invalid email keeps the dialog open with an inline hint
                    var dialog = new ContentDialog { Title = L("Buy_Title"), Content = panel, PrimaryButtonText = L("Buy_Continue"), CloseButtonText = L("Cancel"), DefaultButton = ContentDialogButton.Primary };
                    // Setting args.Cancel keeps the dialog open, so Continue with an invalid
                    // address shows the red hint and returns focus to the box instead of closing.
                    dialog.PrimaryButtonClick += (d, args) =>
                    {
                        if (!IsValidEmail(emailBox.Text))
                        {
                            args.Cancel = true;
                            emailError.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                            emailBox.Focus(Microsoft.UI.Xaml.FocusState.Programmatic);
                        }
                    };
                    // Hides the hint again as soon as the user edits, so it never lingers over
                    // corrected text.
                    emailBox.TextChanged += (s2, e2) => emailError.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                    // Cancel or dismissal ends the whole purchase flow here without saving
                    // anything.
                    if (await ShowDialogAsync(dialog) != ContentDialogResult.Primary) return;
                    var enteredEmail = emailBox.Text.Trim();
                    settings.BackupEmail = enteredEmail;
                    _settingsService.SaveSettings(settings);
                    email = enteredEmail;
                }

                if (LoadingOverlay != null) LoadingOverlay.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                var result = await _licenseService.GetCheckoutUrlAsync(_machineHash, email, product);
                bool success = result.success;
                string url = result.checkoutUrl;
                string error = result.diagnostics;
                if (LoadingOverlay != null) LoadingOverlay.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                if (!success)
                {
                    // Shows the service's diagnostics text inside the localized error body through
                    // its format placeholder.
                    await ShowMessageAsync(L("Buy_ErrorTitle"), string.Format(L("Buy_ErrorBody"), error));
                    return;
                }

                // Allow only https checkout URLs
                if (!Uri.TryCreate(url, UriKind.Absolute, out var checkoutUri) || checkoutUri.Scheme != Uri.UriSchemeHttps)
                {
                    // A relative, malformed or non-https URL is logged and reported, and is never
                    // opened.
                    LogService.Error("Checkout URL rejected: " + url);
                    await ShowMessageAsync(L("Buy_ErrorTitle"), string.Format(L("Buy_ErrorBody"), "invalid checkout URL"));
                    return;
                }
                // Reached only after the https check, with the same string that was checked.
                OpenUrl(url);

                var panel2 = new StackPanel { Spacing = 12, MinWidth = 380 };
                panel2.Children.Add(new TextBlock { Text = L("Buy_Opened"), TextWrapping = Microsoft.UI.Xaml.TextWrapping.Wrap, Opacity = 0.85 });
                // Repeats the email in use, whether it came from settings, the license or the
                // prompt, so the user knows where the key will be sent.
                panel2.Children.Add(new TextBlock { Text = string.Format(L("Buy_KeyWillArrive"), email), TextWrapping = Microsoft.UI.Xaml.TextWrapping.Wrap, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold });
                var keyBox = new TextBox { Header = L("Buy_PasteKey"), PlaceholderText = "BC-PRO-XXXX-XXXX-XXXX", FontFamily = new Microsoft.UI.Xaml.Media.FontFamily("Consolas") };
                panel2.Children.Add(keyBox);

                var activateDialog = new ContentDialog
                {
                    Title = L("Buy_ActivateTitle"),
                    Content = panel2,
                    PrimaryButtonText = L("License_Activate"),
                    CloseButtonText = L("Later"),
                    DefaultButton = ContentDialogButton.Primary
                };

                if (await ShowDialogAsync(activateDialog) == ContentDialogResult.Primary)
                {
                    // Normalizes the pasted key to trimmed upper case before activation, so
                    // lower-case or padded input still matches the BC-PRO form shown in the
                    // placeholder.
                    var key = keyBox.Text.Trim().ToUpperInvariant();
                    if (string.IsNullOrWhiteSpace(key)) { ShowToast(L("Buy_NoKey"), InfoBarSeverity.Warning); return; }
                    var activation = await _licenseService.ActivateLicenseAsync(email, key, _machineHash);
                    bool ok = activation.success;
                    string msg = activation.error;
                    // On success, features are enabled and the license reloaded before the success
                    // dialog is awaited.
                    if (ok) { EnableProFeaturesAfterActivation(); LoadLicense(); await ShowActivationSuccessDialog(); }
                    else ShowToast(string.Format(L("License_Error"), msg), InfoBarSeverity.Error);
                }
                else
                {
                    // Choosing Later only shows an informational toast; the key can still be
                    // entered some other way afterwards.
                    ShowToast(L("Buy_ActivateLater"), InfoBarSeverity.Informational);
                }
            }
            catch (Exception ex)
            {
                // Hides the overlay in case the exception came from inside the checkout request,
                // which would otherwise leave it covering the window.
                if (LoadingOverlay != null) LoadingOverlay.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                LogService.Error("UpsellButton_Click Error: " + ex.Message);
            }
        }
    }
}
