using System;
using System.Diagnostics;
using System.Threading.Tasks;
using BitCheck.Helpers;
using BitCheck.Services;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace BitCheck
{
    public sealed partial class MainWindow
    {
        /// <summary>Shows one dialog at a time; a second caller waits until the first dialog closes.</summary>
        private async Task<ContentDialogResult> ShowDialogAsync(ContentDialog dialog)
        {
            await _dialogLock.WaitAsync();
            try
            {
                dialog.XamlRoot = RootGrid?.XamlRoot ?? Content.XamlRoot;
                dialog.RequestedTheme = ElementTheme.Light;
                return await dialog.ShowAsync();
            }
            finally
            {
                _dialogLock.Release();
            }
        }

        /// <summary>A soft note box: indigo for a hint, red for an error.</summary>
        private static UIElement NoteBox(string text, bool isError = false)
        {
            var fg = isError ? Brush(153, 27, 27) : Brush(55, 48, 163);
            var grid = new Grid { ColumnSpacing = 10 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.Children.Add(new FontIcon
            {
                Glyph = isError ? "\uE783" : "\uE946",
                FontSize = 14,
                Foreground = fg,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, 2, 0, 0),
            });
            var tb = new TextBlock { Text = text, FontSize = 13, Foreground = fg, TextWrapping = TextWrapping.Wrap };
            Grid.SetColumn(tb, 1);
            grid.Children.Add(tb);
            return new Border
            {
                Background = isError ? Brush(254, 226, 226) : Brush(238, 242, 255),
                BorderBrush = isError ? Brush(252, 165, 165) : Brush(199, 210, 254),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(10),
                Padding = new Thickness(12, 10, 12, 10),
                Child = grid,
            };
        }

        /// <summary>One numbered step: a small indigo circle with n, then the wrapping text.</summary>
        private static UIElement NumberedRow(int n, string text)
        {
            var grid = new Grid { ColumnSpacing = 12 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.Children.Add(new Border
            {
                Width = 22, Height = 22,
                CornerRadius = new CornerRadius(11),
                Background = Brush(224, 231, 255),
                VerticalAlignment = VerticalAlignment.Top,
                Child = new TextBlock
                {
                    Text = n.ToString(),
                    FontSize = 12, FontWeight = FontWeights.Bold,
                    Foreground = Brush(67, 56, 202),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                },
            });
            var tb = new TextBlock
            {
                Text = text, FontSize = 14,
                Foreground = Brush(15, 23, 42),
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
            };
            Grid.SetColumn(tb, 1);
            grid.Children.Add(tb);
            return grid;
        }

        private TextBlock DialogParagraph(string text) => new()
        {
            Text = text, FontSize = 14,
            Foreground = Brush(51, 65, 85),
            TextWrapping = TextWrapping.Wrap,
        };

        /// <summary>Shown once, on the first start; AppSettings.WelcomeShown remembers it.</summary>
        private async void ShowWelcomeIfFirstRun()
        {
            try
            {
                if (_settingsService.GetSettings().WelcomeShown) return;

                var steps = new StackPanel { Spacing = 10 };
                steps.Children.Add(NumberedRow(1, L("Welcome_Step1")));
                steps.Children.Add(NumberedRow(2, L("Welcome_Step2")));
                steps.Children.Add(NumberedRow(3, L("Welcome_Step3")));

                var panel = new StackPanel { Spacing = 14, Width = 440 };
                panel.Children.Add(DialogParagraph(L("Welcome_Intro")));
                panel.Children.Add(new Border
                {
                    Background = Brush(248, 250, 252),
                    BorderBrush = Brush(226, 232, 240),
                    BorderThickness = new Thickness(1),
                    CornerRadius = new CornerRadius(10),
                    Padding = new Thickness(14, 12, 14, 12),
                    Child = steps,
                });

                var dialog = new ContentDialog
                {
                    Title = L("Welcome_Title"),
                    Content = panel,
                    PrimaryButtonText = L("Welcome_Start"),
                    DefaultButton = ContentDialogButton.Primary,
                };
                await ShowDialogAsync(dialog);

                var settings = _settingsService.GetSettings();
                settings.WelcomeShown = true;
                _settingsService.SaveSettings(settings);
            }
            catch (Exception ex)
            {
                LogService.Warning("Welcome dialog failed: " + ex.Message);
            }
        }

        private Task ShowExplainKeyDialog() => ShowExplainDialog("Explain_Key");

        private Task ShowExplainEncryptionDialog() => ShowExplainDialog("Explain_Enc", "https://drivekeys.example/");

        /// <summary>Title and three paragraphs of one explanation (the last as a note), and an optional "more online" link.</summary>
        private async Task ShowExplainDialog(string prefix, string? moreUrl = null)
        {
            var panel = new StackPanel { Spacing = 12, Width = 440 };
            panel.Children.Add(DialogParagraph(L(prefix + "_P1")));
            panel.Children.Add(DialogParagraph(L(prefix + "_P2")));
            panel.Children.Add(NoteBox(L(prefix + "_P3")));
            if (moreUrl != null)
            {
                var more = new HyperlinkButton { Content = L("Explain_MoreOnline"), Padding = new Thickness(0) };
                more.Click += (s, e) => OpenUrl(moreUrl);
                panel.Children.Add(more);
            }

            var dialog = new ContentDialog
            {
                Title = L(prefix + "_Title"),
                Content = panel,
                CloseButtonText = L("Understood"),
                DefaultButton = ContentDialogButton.Close,
            };
            await ShowDialogAsync(dialog);
        }

        /// <summary>Starts the app again elevated and ends this instance; a cancelled UAC prompt keeps it running.</summary>
        private void RelaunchAsAdmin()
        {
            try
            {
                string? exePath = Environment.ProcessPath;
                if (string.IsNullOrEmpty(exePath)) return;
                Process.Start(new ProcessStartInfo(exePath) { UseShellExecute = true, Verb = "runas" });

                _realExit = true;
                Application.Current.Exit();
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                LogService.Warning("Relaunch as administrator cancelled: " + ex.Message);
            }
        }

        /// <summary>Brings the window to the front, also from the tray.</summary>
        private void ActivateWindow(IntPtr hWnd)
        {
            if (_appWindow != null && !_appWindow.IsVisible) _appWindow.Show();
            NativeInterop.ShowWindow(hWnd, 9); // SW_RESTORE
            NativeInterop.SetForegroundWindow(hWnd);
        }

        /// <summary>The dashboard is the only page: bring the drive list back to its top.</summary>
        private void NavigateToMainPage()
        {
            DrivesScroll?.ChangeView(null, 0, null);
        }

        private void NotificationLink_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_notificationUrl)) OpenUrl(_notificationUrl);
        }
    }
}
