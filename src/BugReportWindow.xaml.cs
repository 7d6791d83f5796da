/*
 * Collects and submits a bug report from a small window. On construction it localizes the labels,
 * sizes itself by the monitor's DPI, centers itself in the work area, and fills in the last 50 log
 * lines and the saved email address. The send handler checks the description and email first. It
 * then locks the send button while it posts a multipart form holding the email, message, log
 * preview text and assembly version. A success marker in the reply closes the window; any other
 * outcome is shown in the status text. The log field sent is whatever the preview box holds, so an
 * error message written there by LoadLogs is sent instead of log lines.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using BitCheck.Services;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using WinRT.Interop;
using Windows.Graphics;

namespace BitCheck
{
    public partial class BugReportWindow : Window
    {
        /// <summary>
        /// A single static client is shared by every window instance and limited to TLS 1.2 or 1.3.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient(new HttpClientHandler
        {
            SslProtocols = System.Security.Authentication.SslProtocols.Tls12 | System.Security.Authentication.SslProtocols.Tls13
        });

        private readonly LocalizationService _loc;

        public BugReportWindow()
        {
            this.InitializeComponent();

            var settingsService = new SettingsService();
            // The language is read once from saved settings, and it must be set before
            // ApplyLocalization and the send handler's status messages use it.
            _loc = new LocalizationService(settingsService.GetSettings().Language);

            ApplyLocalization();

            IntPtr hWnd = WindowNative.GetWindowHandle(this);
            Microsoft.UI.WindowId windowId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(hWnd);
            AppWindow appWindow = AppWindow.GetFromWindowId(windowId);

            double scaleFactor = 1.0;
            // Window DPI over 96 gives the scale, so 144 DPI gives 1.5 and a 1050x840 pixel
            // window; if the call throws, the scale stays 1.0.
            try { scaleFactor = BitCheck.Helpers.NativeInterop.GetDpiForWindow(hWnd) / 96.0; } catch { }
            appWindow.Resize(new SizeInt32((int)(700 * scaleFactor), (int)(560 * scaleFactor)));

            try
            {
                // If the icon file is missing or setting it fails, the window keeps its default
                // icon.
                string iconPath = Path.Combine(AppContext.BaseDirectory, "Assets", "bitcheck_v7_final.ico");
                if (File.Exists(iconPath))
                {
                    appWindow.SetIcon(iconPath);
                }
            }
            catch { }

            DisplayArea displayArea =
                DisplayArea.GetFromWindowId(windowId, DisplayAreaFallback.Primary);
            if (displayArea != null)
            {
                var centeredPos = appWindow.Position;
                // This uses the size set by the Resize above, so the resize must come first: a
                // 1920-wide work area at X 0 with a 1050-wide window gives X = 435.
                centeredPos.X = displayArea.WorkArea.X + (displayArea.WorkArea.Width - appWindow.Size.Width) / 2;
                centeredPos.Y = displayArea.WorkArea.Y + (displayArea.WorkArea.Height - appWindow.Size.Height) / 2;
                appWindow.Move(centeredPos);
            }

            // Both calls fill controls that SendButton_Click later reads as the report content.
            LoadLogs();
            LoadEmail();
        }

        private void ApplyLocalization()
        {
            this.Title = _loc.GetString("Bug_WindowTitle");
            TxtHeaderTitle.Text = _loc.GetString("Bug_Title");
            TxtHeaderSubtitle.Text = _loc.GetString("Bug_Subtitle");
            TxtEmailLabel.Text = _loc.GetString("Bug_EmailLabel");
            TxtDescriptionLabel.Text = _loc.GetString("Bug_DescriptionLabel");
            TxtDescription.PlaceholderText = _loc.GetString("Bug_DescriptionPlaceholder");
            TxtLogHeader.Text = _loc.GetString("Bug_LogHeader");
            TxtLogNote.Text = _loc.GetString("Bug_LogNote");
            BtnCancel.Content = _loc.GetString("Cancel");
            TxtSend.Text = _loc.GetString("Bug_Send");
        }

        private void LoadEmail()
        {
            try
            {
                var settingsService = new SettingsService();
                var settings = settingsService.GetSettings();
                // An empty saved address leaves the box untouched, and any failure while reading
                // settings is ignored.
                if (!string.IsNullOrEmpty(settings.BackupEmail))
                    TxtEmail.Text = settings.BackupEmail;
            }
            catch { }
        }

        private void LoadLogs()
        {
            try
            {
                string logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BitCheck", "app_log.txt");
                if (File.Exists(logPath))
                {
                    string[] allLines = File.ReadAllLines(logPath);
                    // This keeps only the last 50 lines: 120 lines skip 70, while files under 50
                    // lines clamp the skip to 0 and keep everything.
                    string[] lastLines = allLines.Skip(Math.Max(0, allLines.Length - 50)).ToArray();
                    TxtLogPreview.Text = string.Join(Environment.NewLine, lastLines);
                }
                else
                {
                    // This message replaces the log text, so it is what gets sent as log_content.
                    TxtLogPreview.Text = $"Brak pliku logów w lokalizacji:\n{logPath}";
                }
            }
            catch (Exception ex)
            {
                TxtLogPreview.Text = $"Nie udało się wczytać logów: {ex.Message}";
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private async void SendButton_Click(object sender, RoutedEventArgs e)
        {
            // The description is checked before the email, and each failure returns before the
            // button is disabled.
            if (string.IsNullOrWhiteSpace(TxtDescription.Text))
            {
                TxtStatus.Text = _loc.GetString("Bug_ErrNoDescription");
                TxtStatus.Visibility = Visibility.Visible;
                return;
            }

            // The pattern needs text before a single @ and a dot after at least one domain
            // character, with no whitespace; only the trimmed text is checked, but the untrimmed
            // box text is sent.
            if (string.IsNullOrWhiteSpace(TxtEmail.Text) ||
                !Regex.IsMatch(TxtEmail.Text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
            {
                TxtStatus.Text = _loc.GetString("Bug_ErrEmail");
                TxtStatus.Visibility = Visibility.Visible;
                return;
            }

            // Disabling the button blocks a second submit while the request is pending, and the
            // finally block re-enables it.
            BtnSend.IsEnabled = false;
            IconSend.Visibility = Visibility.Collapsed;
            ProgressSend.Visibility = Visibility.Visible;
            ProgressSend.IsActive = true;
            TxtStatus.Visibility = Visibility.Collapsed;

            try
            {
                var formData = new MultipartFormDataContent();
                formData.Add(new StringContent("report_bug"), "action");
                formData.Add(new StringContent(TxtEmail.Text), "email");
                formData.Add(new StringContent(TxtDescription.Text), "message");
                formData.Add(new StringContent(TxtLogPreview.Text), "log_content");

                string appVersion = Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "unknown";
                formData.Add(new StringContent(appVersion), "app_version");

                var response = await _httpClient.PostAsync(AppConfig.ServerUrl("https://reports.example/bitcheck/api.php"), formData);
                string resultText = await response.Content.ReadAsStringAsync();

                // Success needs a 2xx status and one of two exact substrings, so a reply written
                // with a space after the colon counts as a failure.
                if (response.IsSuccessStatusCode && (resultText.Contains("\"success\":true") || resultText.Contains("\"status\":\"ok\"")))
                {
                    var successDialog = new ContentDialog
                    {
                        Title = _loc.GetString("Bug_SentTitle"),
                        Content = _loc.GetString("Bug_SentMessage"),
                        CloseButtonText = "OK",
                        XamlRoot = this.Content.XamlRoot
                    };
                    // Errors from showing the dialog are ignored so the window still closes.
                    try { await successDialog.ShowAsync(); } catch { }

                    this.Close();
                }
                else
                {
                    // Long server replies are cut to their first 200 characters.
                    TxtStatus.Text = $"{_loc.GetString("Bug_ErrSend")} {(resultText.Length > 200 ? resultText.Substring(0, 200) : resultText)}";
                    TxtStatus.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                // Network errors and other exceptions during the post or while reading the reply
                // are reported here.
                TxtStatus.Text = $"{_loc.GetString("Bug_ErrConnection")} {ex.Message}";
                TxtStatus.Visibility = Visibility.Visible;
            }
            finally
            {
                // This also runs after Close on success, so the controls are reset on every path.
                BtnSend.IsEnabled = true;
                IconSend.Visibility = Visibility.Visible;
                ProgressSend.Visibility = Visibility.Collapsed;
                ProgressSend.IsActive = false;
            }
        }
    }
}
