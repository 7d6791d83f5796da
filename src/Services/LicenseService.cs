#nullable disable warnings
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace BitCheck.Services
{
    public class LicenseService : ILicenseService
    {
        private static string API_URL => AppConfig.ServerUrl("https://license.example/bitcheck/api.php");
        
        // Singleton HttpClient - zapobiega socket exhaustion i wyciekom pamięci przy wielokrotnych sprawdzeniach licencji.
        private static readonly HttpClient _httpClient;
        static LicenseService()
        {
            var handler = new HttpClientHandler
            {
                SslProtocols = System.Security.Authentication.SslProtocols.Tls12 | System.Security.Authentication.SslProtocols.Tls13
            };
            _httpClient = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(15) };
        }

        private LicenseInfo? _cachedLicense;
        
        // Sprawdza czy plik portable.tag lub service.tag istnieje w katalogu aplikacji
        private static bool IsPortableMode() =>
            File.Exists(Path.Combine(AppConfig.BaseDirectory, "portable.tag")) || IsServiceMode();
        private static bool IsServiceMode() => File.Exists(Path.Combine(AppConfig.BaseDirectory, "service.tag"));

        // Ścieżka przechowywania - LOKALNIE (AppData) lub PORTABLE (obok .exe)
        private static string LicenseFilePath =>
            IsPortableMode()
                ? Path.Combine(AppConfig.BaseDirectory, "license.json")
                : Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "BitCheck", "license.json");

        // Ścieżka do trwałej licencji Per-Device
        private static string ServiceLicPath =>
            Path.Combine(AppConfig.BaseDirectory, "service.lic");

        public LicenseInfo GetStoredLicense()
        {
            // Tryb Service: czytaj licencję z pliku service.lic (obok service.tag)
            if (IsServiceMode())
            {
                // REMOTE KILL SWITCH: obecność pliku blocked.tag blokuje licencję.
                if (File.Exists(Path.Combine(AppConfig.BaseDirectory, "blocked.tag")))
                {
                    LogService.Warning("Uruchomienie zablokowane: wykryto plik blocked.tag (Remote Kill-Switch)");
                    return new LicenseInfo { IsPro = false };
                }
                
                // PER-DEVICE: licencja z pliku service.lic, weryfikowana podpisem HMAC.
                if (File.Exists(ServiceLicPath))
                {
                    try
                    {
                        var json = File.ReadAllText(ServiceLicPath);
                        var opts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                        var license = JsonSerializer.Deserialize<LicenseInfo>(json, opts);
                        if (license != null && VerifyLicenseSignature(license))
                        {
                            license.IsPro = true;
                            return license;
                        }
                        if (license != null && string.IsNullOrEmpty(license.Signature))
                        {
                            LogService.Warning("service.lic without signature accepted (LEGACY). Re-issue this file with HMAC signature.");
                            license.IsPro = true;
                            return license;
                        }
                        LogService.Error("service.lic signature INVALID — rejecting (file may have been tampered or copied from another machine)");
                    }
                    catch (Exception ex)
                    {
                        LogService.Error("Błąd odczytu service.lic: " + ex.Message);
                    }
                }
                return new LicenseInfo { IsPro = false };
            }

            if (_cachedLicense != null) return _cachedLicense;

            try
            {
                if (File.Exists(LicenseFilePath))
                {
                    var json = File.ReadAllText(LicenseFilePath);
                    var license = JsonSerializer.Deserialize<LicenseInfo>(json);
                    if (license != null)
                    {
                        if (license.IsPro)
                        {
                            if (!string.IsNullOrEmpty(license.Signature))
                            {
                                if (!VerifyLicenseSignature(license))
                                {
                                    LogService.Error("license.json signature INVALID — file tampered or copied from another machine. Treating as unlicensed.");
                                    _cachedLicense = new LicenseInfo { IsPro = false };
                                    return _cachedLicense;
                                }
                            }
                            else
                            {
                                // Legacy file bez podpisu - reJESTRUJ W PODPISANYM FORMACIE
                                LogService.Warning("license.json without signature accepted (LEGACY). Re-saving with HMAC signature.");
                                SaveLicense(license);
                            }
                        }
                        _cachedLicense = license;
                        return _cachedLicense;
                    }
                }
            }
            catch
            {
                // Nieprawidłowy plik - ignorujemy
            }

            return new LicenseInfo { IsPro = false };
        }

        public async Task<(bool success, string? error)> ActivateLicenseAsync(string email, string licenseKey, string machineHash)
        {
            try
            {
                var data = new { email, license_key = licenseKey, machine_hash = machineHash };
                var json = JsonSerializer.Serialize(data);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await _httpClient.PostAsync($"{API_URL}?action=activate", content);
                var responseString = await response.Content.ReadAsStringAsync();
                using var doc = JsonDocument.Parse(responseString);
                var root = doc.RootElement;

                if (root.TryGetProperty("success", out var successProp) && successProp.GetBoolean())
                {
                    // Sukces! Zapisz lokalnie
                    var license = new LicenseInfo
                    {
                        IsPro = true,
                        Email = email,
                        LicenseKey = licenseKey,
                        PackageName = root.TryGetProperty("package_name", out var pkgProp) ? pkgProp.GetString() : "PRO",
                        LastVerifiedDate = DateTime.Now // Zapisz datę pierwszej aktywacji
                    };
                    SaveLicense(license);
                    _cachedLicense = license;
                    return (true, null);
                }
                else if (root.TryGetProperty("error", out var errorProp))
                {
                    return (false, errorProp.GetString());
                }

                return (false, "Nieznany błąd");
            }
            catch (Exception ex)
            {
                return (false, "Błąd połączenia: " + ex.Message);
            }
        }

        public async Task<(bool success, string checkoutUrl, string diagnostics)> GetCheckoutUrlAsync(string machineHash, string email, string product = "bitcheck_pro")
        {
            string? responseJson = null;
            var endpoint = AppConfig.ServerUrl("https://license.example/payments/index.php?action=checkout");
            try
            {
                if (product != "bitcheck_pro" && product != "bitcheck_ultra") product = "bitcheck_pro";
                var data = new
                {
                    product,
                    machine_hash = machineHash,
                    email
                };
                var json = JsonSerializer.Serialize(data);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(endpoint, content);
                responseJson = await response.Content.ReadAsStringAsync();
                using var doc = JsonDocument.Parse(responseJson);
                var root = doc.RootElement;

                // The URL may come as { ..., "checkout_url": "..." }
                if (root.TryGetProperty("checkout_url", out var urlProp))
                {
                    var url = urlProp.GetString();
                    return (true, url, null);
                }

                // Some endpoints wrap it as { "success": true, "url": "..." }
                if (root.TryGetProperty("success", out var successProp) && successProp.GetBoolean()
                    && root.TryGetProperty("url", out var urlProp2))
                {
                    return (true, urlProp2.GetString(), null);
                }

                // Error case - surface whatever the server returned for debugging
                var diag = root.TryGetProperty("error", out var errProp)
                    ? errProp.GetString()
                    : responseJson;
                return (false, null, diag);
            }
            catch (Exception ex)
            {
                return (false, null, string.IsNullOrEmpty(responseJson)
                    ? ex.Message
                    : responseJson);
            }
        }

        public Task<bool> CheckPendingActivationAsync(string email, string machineHash)
        {
            return Task.FromResult(false);
        }

        public async Task<bool> AutoActivateAsync(string machineHash)
        {
            try
            {
                var data = new { machine_hash = machineHash };
                var content = new StringContent(JsonSerializer.Serialize(data), Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync($"{API_URL}?action=pull_license", content);
                
                if (response.IsSuccessStatusCode)
                {
                    var resJson = await response.Content.ReadAsStringAsync();
                    using var doc = JsonDocument.Parse(resJson);
                    var root = doc.RootElement;
                    if (root.TryGetProperty("success", out var s) && s.GetBoolean())
                    {
                        var license = new LicenseInfo
                        {
                            IsPro = true,
                            Email = root.GetProperty("email").GetString(),
                            LicenseKey = root.GetProperty("license_key").GetString(),
                            PackageName = root.TryGetProperty("package_name", out var pkgProp) ? pkgProp.GetString() : "PRO",
                            LastVerifiedDate = DateTime.Now
                        };
                        SaveLicense(license);
                        _cachedLicense = license;
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        public async Task<bool> BackupKeyAsync(string machineHash, string driveLetter, string recoveryKey, string status, string machineName, string email)
        {
            try
            {
                var payload = new
                {
                    machine_hash = machineHash,
                    machine_name = machineName,
                    email = email,
                    drive_letter = driveLetter,
                    recovery_key = recoveryKey,
                    status = status,
                    timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                };

                var json = JsonSerializer.Serialize(payload);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                var eu = $"{API_URL}?action=backup";
                var euResponse = await _httpClient.PostAsync(eu, content);
                if (!euResponse.IsSuccessStatusCode)
                {
                    LogService.Warning($"Cloud backup HTTP error: {(int)euResponse.StatusCode} for drive {driveLetter}");
                    return false;
                }
                var resJson = await euResponse.Content.ReadAsStringAsync();
                using var doc = JsonDocument.Parse(resJson);
                if (doc.RootElement.TryGetProperty("success", out var s))
                    return s.GetBoolean();
            }
            catch (HttpRequestException ex)
            {
                LogService.Error("Cloud backup network error for drive " + driveLetter + ": " + ex.Message);
            }
            catch (JsonException ex)
            {
                LogService.Error("Cloud backup response parse error for drive " + driveLetter + ": " + ex.Message);
            }
            catch (TaskCanceledException)
            {
                LogService.Warning("Cloud backup timeout for drive " + driveLetter);
            }
            catch (Exception ex) 
            { 
                LogService.Error("Cloud backup unexpected error for drive " + driveLetter + ": " + ex.Message);
            }
            return false;
        }

        // Sends encryption status + recovery keys for ALL drives this device has.
        // One request per machine (not per drive). Includes is_encrypted=0 for unencrypted drives.
        public async Task<bool> ReportDrivesAsync(string machineHash, string machineName, string email, string appVersion, IList<DriveStatusReport> drives)
        {
            if (string.IsNullOrEmpty(machineHash) || drives == null || drives.Count == 0) return false;
            try
            {
                var payload = new
                {
                    machine_hash = machineHash,
                    machine_name = machineName ?? "",
                    email = email ?? "",
                    app_version = appVersion ?? "",
                    timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    drives = drives.Select(d => new
                    {
                        drive_letter = d.DriveLetter ?? "",
                        is_encrypted = d.IsEncrypted ? 1 : 0,
                        has_key = d.HasKey ? 1 : 0,
                        recovery_key = d.HasKey ? (d.RecoveryKey ?? "") : ""
                    }).ToArray()
                };
                var json = JsonSerializer.Serialize(payload);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                var eu = $"{API_URL}?action=report_drives";
                var euResponse = await _httpClient.PostAsync(eu, content);
                if (!euResponse.IsSuccessStatusCode)
                {
                    LogService.Warning($"report_drives HTTP error: {(int)euResponse.StatusCode}");
                    return false;
                }
                var resJson = await euResponse.Content.ReadAsStringAsync();
                using var doc = JsonDocument.Parse(resJson);
                if (doc.RootElement.TryGetProperty("success", out var s))
                    return s.GetBoolean();
            }
            catch (HttpRequestException ex)
            {
                LogService.Warning("report_drives network error: " + ex.Message);
            }
            catch (JsonException ex)
            {
                LogService.Error("report_drives response parse error: " + ex.Message);
            }
            catch (TaskCanceledException)
            {
                LogService.Warning("report_drives timeout");
            }
            catch (Exception ex)
            {
                LogService.Error("report_drives unexpected error: " + ex.Message);
            }
            return false;
        }

        public async Task<bool> DeactivateLicenseAsync(string machineHash)
        {
            try
            {
                var stored = GetStoredLicense();
                var payload = new
                {
                    machine_hash = machineHash,
                    email = stored?.Email ?? "",
                    license_key = stored?.LicenseKey ?? ""
                };
                var json = JsonSerializer.Serialize(payload);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                
                var response = await _httpClient.PostAsync($"{API_URL}?action=deactivate", content);
                var responseJson = await response.Content.ReadAsStringAsync();
                
                // Zawsze wymuszaj wylogowanie lokalne PRZED przetwarzaniem weryfikacji - użytkownik musi zostać wylogowany w każdej sytuacji
                DeactivateLicense();
                
                if (!response.IsSuccessStatusCode) return false;

                // Weryfikacja 'success' w odpowiedzi serwera jest obowiązkowa
                try
                {
                    using var doc = System.Text.Json.JsonDocument.Parse(responseJson);
                    if (doc.RootElement.TryGetProperty("success", out var successProp))
                        return successProp.ValueKind == System.Text.Json.JsonValueKind.True;
                    return false;
                }
                catch (System.Text.Json.JsonException)
                {
                    return false; // invalid body - assume failure (do not assume success as true)
                }
            }
            catch
            {
                // Nawet jeśli błąd - usuwamy lokalnie (user chce się wylogować)
                DeactivateLicense();
                return false;
            }
        }

        public void DeactivateLicense()
        {
            try 
            { 
                // Dla wariantu Service zapisujemy plik blocked.tag
                // Wykrywany przy odczycie licencji - nie pozwoli powtórnie włączyć
                if (IsServiceMode()) 
                {
                    var dir = AppConfig.BaseDirectory;
                    File.WriteAllText(Path.Combine(dir, "blocked.tag"), "LICENCJA_ZABLOKOWANA_ZDALNIE_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }

                if (File.Exists(LicenseFilePath)) File.Delete(LicenseFilePath); 
                _cachedLicense = null; 
            }
            catch { }
        }

        public void RefreshVerificationDate()
        {
            try
            {
                var license = GetStoredLicense();
                if (license != null && license.IsPro)
                {
                    license.LastVerifiedDate = DateTime.Now;
                    SaveLicense(license);
                    _cachedLicense = license;
                }
            }
            catch { }
        }

        public bool UpdateLicensePackage(string newPackageName)
        {
            try
            {
                var license = GetStoredLicense();
                if (license != null && license.IsPro && license.PackageName != newPackageName)
                {
                    license.PackageName = newPackageName;
                    SaveLicense(license);
                    _cachedLicense = license;
                    return true;
                }
            }
            catch { }
            return false;
        }

        private void SaveLicense(LicenseInfo license)
        {
            try
            {
                var dir = Path.GetDirectoryName(LicenseFilePath);
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir!);
                // Sign on write for tamper detection.
                license.Signature = ComputeLicenseSignature(license);
                var json = JsonSerializer.Serialize(license);
                File.WriteAllText(LicenseFilePath, json);
            }
            catch { }
        }

        // ---------- License file signing (anti-tampering) ----------
        // Edycja license.json (np. IsPro=true) bez ponownego podpisu → weryfikacja odrzuca plik.
        // machineHash jest uwzględniany w kluczu więc skradziony plik nie przechodzi weryfikacji na innej maszynie.
        private static string ComputeMachineHashLocal()
        {
            try
            {
                var seed = new StringBuilder();
                seed.Append(Environment.MachineName);
                seed.Append(Environment.ProcessorCount);
                using var sha = SHA256.Create();
                var h = sha.ComputeHash(Encoding.UTF8.GetBytes(seed.ToString()));
                var sb = new StringBuilder();
                foreach (var b in h) sb.Append(b.ToString("x2"));
                return sb.ToString().ToLowerInvariant();
            }
            catch { return "unknown"; }
        }

        private static byte[] DeriveLicenseHmacKey()
        {
            var machineHash = ComputeMachineHashLocal();
            using var sha = SHA256.Create();
            return sha.ComputeHash(Encoding.UTF8.GetBytes("BitCheck-License-Integrity-v1|" + machineHash));
        }

        private static string GetSignedPayload(LicenseInfo license)
        {
            // Pipe-delimited, canonical.
            return string.Join("|", new[] {
                "v1",
                license.IsPro ? "1" : "0",
                license.Email ?? "",
                license.LicenseKey ?? "",
                license.PackageName ?? "",
                license.LastVerifiedDate.ToString("o", System.Globalization.CultureInfo.InvariantCulture)
            });
        }

        private static string ComputeLicenseSignature(LicenseInfo license)
        {
            using var hmac = new HMACSHA256(DeriveLicenseHmacKey());
            var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(GetSignedPayload(license)));
            var sb = new StringBuilder(hash.Length * 2);
            foreach (var b in hash) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        private static bool VerifyLicenseSignature(LicenseInfo license)
        {
            if (license == null || string.IsNullOrEmpty(license.Signature)) return false;
            var expected = ComputeLicenseSignature(license);
            return CryptographicOperations.FixedTimeEquals(
                Encoding.ASCII.GetBytes(expected),
                Encoding.ASCII.GetBytes(license.Signature));
        }
    }
}
