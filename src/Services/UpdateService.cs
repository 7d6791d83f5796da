/*
 * Checks for updates and reports usage. CheckForUpdatesAsync builds a SHA-256 machine fingerprint,
 * reads the computer model and BIOS serial over WMI, and adds any stored license. It POSTs these
 * as JSON to the ping action, and ParseResponse turns the reply into UpdateInfo, using
 * CompareVersions to set UpdateAvailable. The fingerprint is cached in a static field shared by
 * every instance, and AcknowledgeNotificationAsync reuses it for the notification_seen action.
 * SetLicenseService must be called before a ping for license fields to carry values. Network and
 * parse errors are logged and turned into default results instead of being thrown to the caller.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace BitCheck.Services;

public class UpdateService : IUpdateService
{
    /// <summary>
    /// An expression-bodied property, so AppConfig.ServerUrl is called on every access and whatever
    /// it returns at call time is used.
    /// </summary>
    private static string API_URL =>
        AppConfig.ServerUrl("https://updates.example/bitcheck/api.php");

    /// <summary>
    /// Sent with each ping, and also used as the baseline for CompareVersions and as the fallback
    /// LatestVersion.
    /// </summary>
    public const string CURRENT_VERSION = "6.3.1.0";

    private static readonly HttpClient _httpClient;

    static UpdateService()
    {
        var handler = new HttpClientHandler
        {
            SslProtocols = System.Security.Authentication.SslProtocols.Tls12 | System.Security.Authentication.SslProtocols.Tls13
        };
        // One client is built here and shared by all instances and concurrent calls. A request
        // that exceeds the 10 s timeout surfaces as TaskCanceledException.
        _httpClient = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
    }

    // Set after construction via SetLicenseService; the stored license
    // (email and key) is sent along with /ping.
    private ILicenseService? _licenseService;
    public void SetLicenseService(ILicenseService licenseService)
    {
        _licenseService = licenseService;
    }

    /// <summary>
    /// Machine hash cached statically; computed once per process.
    /// </summary>
    private static string? _staticHashCache;

    /// <summary>
    /// Returns 64 lowercase hex characters, because the 32 SHA-256 bytes are each written with
    /// "x2". Once cached, the same value is returned for the rest of the process, even if the
    /// hardware query would now give a different result.
    /// </summary>
    public string GetMachineHash()
    {
        // Static cache: don't recompute within the same process.
        if (!string.IsNullOrEmpty(_staticHashCache))
        {
            return _staticHashCache;
        }

        try
        {
            // Primary fingerprint: machine name + logical processor count +
            // Win32_Processor.ProcessorId.
            var hardwareString = new System.Text.StringBuilder();
            hardwareString.Append(Environment.MachineName);
            // The parts are joined with no separators. With machine name "PC1", 8 logical
            // processors and an empty processor id, the hashed input is "PC18".
            hardwareString.Append(Environment.ProcessorCount);

            // An empty id from a failed WMI query does not reach the catch below, so the primary
            // hash is still computed, just from fewer inputs.
            var processorId = GetProcessorId();
            hardwareString.Append(processorId);

            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(hardwareString.ToString());
                var hash = sha256.ComputeHash(bytes);
                var sb = new System.Text.StringBuilder();
                foreach (var b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                _staticHashCache = sb.ToString().ToLowerInvariant();
                return _staticHashCache;
            }
        }
        catch
        {
            // Last resort: a hash of the machine name and the current year.
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                // Because the current year is part of the input, a process started in a different
                // year gets a different fallback hash.
                var fallback = System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + DateTime.Now.Year);
                var hash = sha256.ComputeHash(fallback);
                var sb = new System.Text.StringBuilder();
                foreach (var b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                _staticHashCache = sb.ToString().ToLowerInvariant();
                return _staticHashCache;
            }
        }
    }

    /// <summary>
    /// Retrieves Win32_Processor.ProcessorId. Empty on error.
    /// </summary>
    private string GetProcessorId()
    {
        try
        {
            using var searcher = new System.Management.ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");
            // Returns on the first row, so only the first enumerated processor is used. With no
            // rows, the loop ends and the method returns "".
            foreach (System.Management.ManagementObject obj in searcher.Get())
            {
                return obj["ProcessorId"]?.ToString() ?? "";
            }
        }
        catch { }
        return "";
    }

    private string GetModel()
    {
        try
        {
            using var searcher = new System.Management.ManagementObjectSearcher("SELECT Model FROM Win32_ComputerSystem");
            foreach (var obj in searcher.Get())
            {
                // A null Model, no rows or a failed query all yield the same default text, so the
                // ping always has a model string.
                return obj["Model"]?.ToString()?.Trim() ?? "Brak modelu";
            }
        }
        catch { }
        return "Brak modelu";
    }

    public string GetSerialNumber()
    {
        try
        {
            using var searcher = new System.Management.ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BIOS");
            foreach (var obj in searcher.Get())
            {
                // Same pattern as GetModel: the trimmed serial, or the default text when it is
                // missing or the query fails.
                return obj["SerialNumber"]?.ToString()?.Trim() ?? "Brak numeru seryjnego";
            }
        }
        catch { }
        return "Brak numeru seryjnego";
    }

    public async Task<UpdateInfo> CheckForUpdatesAsync()
    {
        try
        {
            // These three calls run synchronously before the first await, so their WMI queries
            // block the calling thread.
            var machineHash = GetMachineHash();
            var model = GetModel();
            var serialNumber = GetSerialNumber();
            // The stored license email and key are sent along with the ping.
            var json = System.Text.Json.JsonSerializer.Serialize(new
            {
                machine_hash = machineHash,
                version = CURRENT_VERSION,
                model = model,
                serial = serialNumber,
                email = _licenseService?.GetStoredLicense()?.Email,
                license_key = _licenseService?.GetStoredLicense()?.LicenseKey
            });
            var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync($"{API_URL}?action=ping", content);

            // A non-success status is not logged and falls through to the default result below.
            if (response.IsSuccessStatusCode)
            {
                var responseText = await response.Content.ReadAsStringAsync();
                return ParseResponse(responseText);
            }
        }
        catch (HttpRequestException ex)
        {
            LogService.Warning($"Update check network error: {ex.Message}");
        }
        catch (JsonException ex)
        {
            LogService.Error($"Update check response parse error: {ex.Message}");
        }
        catch (TaskCanceledException)
        {
            LogService.Warning("Update check timeout");
        }
        catch (Exception ex)
        {
            LogService.Error($"Update check unexpected error: {ex.Message}");
        }

        // Reached on any exception or non-success status. It reports the current version, no
        // update and zero statistics.
        return new UpdateInfo
        {
            LatestVersion = CURRENT_VERSION,
            UpdateAvailable = false,
            TotalMachines = 0,
            TotalRuns = 0
        };
    }

    /// <summary>
    /// Acknowledges that the admin message has been seen on this machine.
    /// Returns true for an empty id, false when the request fails.
    /// </summary>
    public async Task<bool> AcknowledgeNotificationAsync(string notifId)
    {
        // An empty or whitespace id counts as already acknowledged, so the caller sees success and
        // no request is sent.
        if (string.IsNullOrWhiteSpace(notifId)) return true;
        try
        {
            var machineHash = GetMachineHash();
            var json = JsonSerializer.Serialize(new
            {
                machine_hash = machineHash,
                notif_id = notifId,
            });
            var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
            var response = await _httpClient.PostAsync($"{API_URL}?action=notification_seen", content);
            if (!response.IsSuccessStatusCode)
            {
                LogService.Warning($"notification_seen HTTP {(int)response.StatusCode} for {notifId}");
                return false;
            }
            LogService.Info($"notification_seen OK: {notifId}");
            return true;
        }
        catch (Exception ex)
        {
            LogService.Warning($"notification_seen failed for {notifId}: {ex.Message}");
            return false;
        }
    }

    private UpdateInfo ParseResponse(string json)
    {
        // IsPingSuccess becomes true as soon as the JSON parses, before any field is read. If a
        // later read throws, for example GetInt32 on "run_count": "5", the flag stays true, fields
        // already read keep their values, and the catch resets only the version fields.
        var result = new UpdateInfo { IsPingSuccess = false };
        try
        {
            using var doc = JsonDocument.Parse(json);
            var root = doc.RootElement;
            result.IsPingSuccess = true;

            // Every key is optional, and an absent key leaves the UpdateInfo default in place.
            if (root.TryGetProperty("blocked", out var b))
            {
                result.IsBlocked = b.GetBoolean();
            }
            if (root.TryGetProperty("reason", out var r))
            {
                result.BlockedReason = r.GetString() ?? "";
            }
            if (root.TryGetProperty("run_count", out var rc))
            {
                result.RunCount = rc.GetInt32();
            }
            if (root.TryGetProperty("pro_active", out var pa))
            {
                result.ProActive = pa.GetBoolean();
            }
            if (root.TryGetProperty("package_name", out var pkg))
            {
                result.PackageName = pkg.GetString();
            }
            if (root.TryGetProperty("refresh_requested", out var rr))
            {
                result.RefreshRequested = rr.GetBoolean();
            }

            // In-app admin message.
            if (root.TryGetProperty("notification", out var notif) && notif.ValueKind != JsonValueKind.Null)
            {
                if (notif.TryGetProperty("id", out var nid))
                    result.RemoteMessageId = nid.GetString();
                if (notif.TryGetProperty("title", out var ntitle))
                    result.RemoteMessageTitle = ntitle.GetString();
                if (notif.TryGetProperty("body", out var nbody))
                    result.RemoteMessageBody = nbody.GetString();
                if (notif.TryGetProperty("url", out var nurl))
                    result.RemoteMessageUrl = nurl.GetString();
            }

            if (root.TryGetProperty("version", out var version))
            {
                if (version.TryGetProperty("latest_version", out var vLatest))
                {
                    // An explicit null latest_version keeps the current version, so no update is
                    // reported.
                    result.LatestVersion = vLatest.GetString() ?? CURRENT_VERSION;
                }
                if (version.TryGetProperty("download_url", out var dl))
                {
                    result.DownloadUrl = dl.GetString() ?? "";
                }
                if (version.TryGetProperty("changelog", out var cl))
                {
                    result.Changelog = cl.GetString() ?? "";
                }
            }

            if (root.TryGetProperty("stats", out var stats))
            {
                if (stats.TryGetProperty("total_machines", out var tm))
                {
                    result.TotalMachines = tm.GetInt32();
                }
                if (stats.TryGetProperty("total_runs", out var tr))
                {
                    result.TotalRuns = tr.GetInt32();
                }
                if (stats.TryGetProperty("active_machines_30d", out var am))
                {
                    result.ActiveMachines30d = am.GetInt32();
                }
            }

            result.UpdateAvailable = CompareVersions(result.LatestVersion, CURRENT_VERSION) > 0;
        }
        catch (Exception)
        {
            result.LatestVersion = CURRENT_VERSION; // Fallback to current on crash
            result.UpdateAvailable = false;
        }

        return result;
    }

    private int CompareVersions(string v1, string v2)
    {
        try
        {
            var parts1 = v1.Split('.');
            var parts2 = v2.Split('.');
            int maxLength = Math.Max(parts1.Length, parts2.Length);

            for (int i = 0; i < maxLength; i++)
            {
                int val1 = i < parts1.Length && int.TryParse(parts1[i], out int n1) ? n1 : 0;
                int val2 = i < parts2.Length && int.TryParse(parts2[i], out int n2) ? n2 : 0;

                if (val1 > val2) return 1;
                if (val1 < val2) return -1;
            }
            return 0;
        }
        catch
        {
            // Any exception, such as Split on a null argument, is treated as equal, so no update
            // is reported.
            return 0;
        }
    }
}
