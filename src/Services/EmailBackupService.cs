/*
 * Sends recovery-key backups, or a test request, as JSON to the server's email_backup action
 * through one shared HttpClient with a 30-second timeout. Both methods read the reply body the
 * same way. success=true gives (true, null); otherwise the server's "error" text, otherwise
 * "Unknown error". Any exception, such as a timeout or a non-JSON body, becomes (false, "Error:
 * …"). The HTTP status code is not checked; only the body decides.
 */
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace BitCheck.Services;

/// <summary>
/// Serwis do wysylania backupow kluczy odzyskiwania na dedykowany email
/// (bezposrednie wysylanie przez PHP API zamiast SMTP)
/// </summary>
public class EmailBackupService
{
    private static readonly HttpClient _httpClient = new() { Timeout = TimeSpan.FromSeconds(30) };
    /// <summary>
    /// Evaluated on every access, so each request resolves the URL through AppConfig.ServerUrl
    /// again.
    /// </summary>
    private static string API_URL => AppConfig.ServerUrl("https://backup-api.example/bitcheck/api.php");

    public async Task<(bool success, string? error)> SendBackupEmailAsync(
        string email,
        string machineName,
        string driveLetter,
        string recoveryKey,
        string machineHash,
        string? serialNumber)
    {
        try
        {
            // Any setting other than exactly "EN" is sent as "PL".
            var lang = new SettingsService().GetSettings().Language == "EN" ? "EN" : "PL";
            var request = new
            {
                email,
                machine_name = machineName,
                machine_hash = machineHash,
                drive_letter = driveLetter,
                recovery_key = recoveryKey,
                serial_number = serialNumber,
                lang,
                timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };

            var json = JsonSerializer.Serialize(request);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            // The recovery key travels in the request body; nothing is stored locally here.
            var response = await _httpClient.PostAsync($"{API_URL}?action=email_backup", content);
            var responseText = await response.Content.ReadAsStringAsync();

            using var doc = JsonDocument.Parse(responseText);
            var root = doc.RootElement;

            // GetBoolean throws if "success" is not a JSON boolean, which lands in the catch
            // below.
            if (root.TryGetProperty("success", out var success) && success.GetBoolean())
            {
                return (true, null);
            }

            if (root.TryGetProperty("error", out var error))
            {
                // GetString returns null when "error" is JSON null, so the error text can be null.
                return (false, error.GetString());
            }

            return (false, "Unknown error");
        }
        catch (Exception ex)
        {
            return (false, $"Error: {ex.Message}");
        }
    }

    public async Task<(bool success, string? error)> SendTestEmailAsync(string email, string machineHash)
    {
        try
        {
            // Carries only the email, machine hash and test flag, posted to the same action as a
            // real backup.
            var request = new
            {
                email,
                machine_hash = machineHash,
                test = true
            };

            var json = JsonSerializer.Serialize(request);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync($"{API_URL}?action=email_backup", content);
            var responseText = await response.Content.ReadAsStringAsync();

            using var doc = JsonDocument.Parse(responseText);
            var root = doc.RootElement;

            if (root.TryGetProperty("success", out var success) && success.GetBoolean())
            {
                return (true, null);
            }

            if (root.TryGetProperty("error", out var error))
            {
                return (false, error.GetString());
            }

            return (false, "Unknown error");
        }
        catch (Exception ex)
        {
            return (false, $"Error: {ex.Message}");
        }
    }
}
