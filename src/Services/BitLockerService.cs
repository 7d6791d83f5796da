/*
 * Reads the BitLocker state of local volumes and runs the manage-bde commands that change it.
 * GetDrivesAsync requires elevation and queries Win32_EncryptableVolume through WMI. It builds one
 * DriveInfo per lettered volume from GetBitLockerStatusWmi plus label, size, drive flags and the
 * cached TPM version. If the WMI namespace is missing, the scan throws, or it returns no volumes,
 * GetDrivesLegacy scans fixed and removable drives instead. Each per-volume read falls through a
 * chain, WMI methods then PowerShell Get-BitLockerVolume then manage-bde text parsing, whenever a
 * step cannot deliver a state. The encrypt, decrypt, key and feature operations run on the thread
 * pool and report success from the exit code or a known output sentence.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using BitCheck.Models;
using DriveInfo = BitCheck.Models.DriveInfo;

namespace BitCheck.Services
{
    /// <summary>
    /// Holds one optional WMI watcher per instance; the warn-once set and the TPM cache are static,
    /// so every instance shares them.
    /// </summary>
    public class BitLockerService
    {
        /// <summary>
        /// Non-null only between a successful StartEventMonitoring and the next
        /// StopEventMonitoring.
        /// </summary>
        private ManagementEventWatcher? _watcher;

        // Keys of warnings already logged - each one is logged once, not on every poll
        private static readonly ConcurrentDictionary<string, byte> _warnedOnce = new();

        /// <summary>
        /// TryAdd succeeds only for the first insertion of a key, so each key is logged once per
        /// process. Keys embed the drive letter, so the same problem on two drives is logged twice.
        /// The dictionary is concurrent because scans run inside Task.Run.
        /// </summary>
        private static void WarnOnce(string key, string message)
        {
            if (_warnedOnce.TryAdd(key, 0))
                LogService.Warning(message);
        }

        /// <summary>
        /// Raised from the watcher's EventArrived handler, which WMI invokes on its own thread, so
        /// UI subscribers have to marshal to their dispatcher. It carries no drive details, so a
        /// subscriber has to rescan.
        /// </summary>
        public event Action? OnBitLockerStateChanged;

        /// <summary>
        /// Runs the same query the drive scan uses and throws the result away. Any exception, such
        /// as a missing namespace or access denied, counts as unavailable.
        /// </summary>
        public bool IsBitLockerWmiAvailable()
        {
            try
            {
                using var searcher = new ManagementObjectSearcher(@"Root\CIMV2\Security\MicrosoftVolumeEncryption", "SELECT * FROM Win32_EncryptableVolume");
                searcher.Get().Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetVolumeInformation(
            string lpRootPathName,
            StringBuilder lpVolumeNameBuffer,
            int nVolumeNameSize,
            out uint lpVolumeSerialNumber,
            out uint lpMaximumComponentLength,
            out uint lpFileSystemFlags,
            StringBuilder lpFileSystemNameBuffer,
            int nFileSystemNameSize);

        /// <summary>
        /// Same role test as IsElevated, but an exception from WindowsIdentity propagates here
        /// instead of turning into false.
        /// </summary>
        public bool CheckAdminRights()
        {
            using var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Any failure is logged and swallowed, so a caller cannot tell from the return whether
        /// monitoring is running. Check _watcher only through this class.
        /// </summary>
        public void StartEventMonitoring()
        {
            try
            {
                if (!IsBitLockerWmiAvailable())
                {
                    LogService.Warning("BitLocker WMI Namespace not found. Event monitoring disabled.");
                    return;
                }

                // Stops the previous watcher first, so repeated starts never leave two
                // subscriptions raising the event twice.
                if (_watcher != null) StopEventMonitoring();

                // WITHIN 2 makes WMI poll every 2 seconds. A modification of any encryptable
                // volume fires, with no filter per drive.
                string query = @"SELECT * FROM __InstanceModificationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_EncryptableVolume'";
                _watcher = new ManagementEventWatcher(@"Root\CIMV2\Security\MicrosoftVolumeEncryption", query);
                _watcher.EventArrived += (s, e) =>
                {
                    LogService.Info("[WMI Event] BitLocker state change detected via WMI Event.");
                    OnBitLockerStateChanged?.Invoke();
                };
                _watcher.Start();
                LogService.Info("WMI Event Monitoring started successfully.");
            }
            catch (Exception ex)
            {
                LogService.Error($"Failed to start WMI Event Monitoring: {ex.Message}");
            }
        }

        /// <summary>
        /// Null-conditional calls let this run when nothing was started. Clearing the field lets
        /// StartEventMonitoring create a fresh watcher later.
        /// </summary>
        public void StopEventMonitoring()
        {
            try
            {
                _watcher?.Stop();
                _watcher?.Dispose();
                _watcher = null;
                LogService.Info("WMI Event Monitoring stopped.");
            }
            catch (Exception ex)
            {
                LogService.Trace($"Native volume check failed: {ex.Message}");
            }
        }

        /// <summary>
        /// The whole scan runs on a thread-pool thread because WMI calls and child processes block.
        /// The UnauthorizedAccessException surfaces from the awaited task.
        /// </summary>
        public async Task<List<DriveInfo>> GetDrivesAsync()
        {
            return await Task.Run(() =>
            {
                // Read-path guard: without elevation the BitLocker state cannot be read.
                // The caller's UI must show an error state instead of spinning indefinitely.
                if (!IsElevated())
                    throw new UnauthorizedAccessException("BitCheck is not running as administrator - BitLocker state cannot be read.");

                // Without the BitLocker WMI namespace the scan goes straight to the System.IO
                // drive list and the PowerShell or manage-bde readers.
                if (!IsBitLockerWmiAvailable())
                    return GetDrivesLegacy();

                var list = new List<DriveInfo>();
                try
                {
                    LogService.Info("Scanning drives via WMI API...");
                    using var searcher = new ManagementObjectSearcher(@"Root\CIMV2\Security\MicrosoftVolumeEncryption", "SELECT * FROM Win32_EncryptableVolume");

                    // Each result is a volume object. Volumes with no DriveLetter are skipped, so
                    // unlettered partitions never appear in the list.
                    foreach (ManagementObject vol in searcher.Get().Cast<ManagementObject>())
                    {
                        string driveLetter = vol["DriveLetter"]?.ToString() ?? "";
                        if (string.IsNullOrEmpty(driveLetter)) continue;

                        // Returns a fully filled BitLockerInfo even when WMI fails partway,
                        // because it then delegates to GetBitLockerStatus itself.
                        var status = GetBitLockerStatusWmi(vol);

                        // EncryptionType falls back to a fixed label when no method was read,
                        // chosen by IsEncrypted. HasBackup mirrors HasKeyAccess, meaning a
                        // recovery password was actually read.
                        list.Add(new DriveInfo
                        {
                            Letter = driveLetter,
                            Name = GetVolumeLabel(driveLetter),
                            Size = GetVolumeSize(driveLetter),
                            IsEncrypted = status.IsEncrypted,
                            ProtectionStatus = status.ProtectionStatus,
                            RecoveryKey = status.RecoveryKey,
                            RecoveryKeyId = status.RecoveryKeyId ?? "",
                            IsSystemDrive = IsSystemDriveLetter(driveLetter),
                            IsRemovable = IsRemovableDrive(driveLetter),
                            IsEncrypting = status.IsEncrypting,
                            IsDecrypting = status.IsDecrypting,
                            EncryptionPercentage = status.EncryptionPercentage,
                            EncryptionType = status.EncryptionMethod ?? (status.IsEncrypted ? "SZYFROWANIE" : "BRAK"),
                            TpmVersion = GetTpmVersion(),
                            IsInitializing = status.IsInitializing,
                            ConversionStatus = GetConversionStatusString(status),
                            HasBackup = status.HasKeyAccess
                        });
                    }
                }
                catch (Exception ex)
                {
                    // An exception anywhere in the loop discards the volumes collected so far and
                    // rebuilds the whole list through the legacy path.
                    LogService.Error($"WMI Drive Scan Critical Failure: {ex.Message}");
                    return GetDrivesLegacy();
                }

                // WMI replied but reported zero volumes - unusable without elevation, other address space, or crippled WMI
                if (list.Count == 0)
                {
                    // Warned once per process, although the empty result and the fallback repeat
                    // on every poll.
                    WarnOnce("wmi-empty", $"[WMI] Win32_EncryptableVolume returned no volumes (elevated: {IsElevated()}) - falling back to manage-bde scan.");
                    return GetDrivesLegacy();
                }

                return list;
            });
        }

        /// <summary>
        /// True while the developer "Fikcyjne dyski" toggle is overriding the drive list.
        /// </summary>
        public static bool FakeDrivesActive { get; private set; }

        /// <summary>
        /// Any exception becomes false, so the guard in GetDrivesAsync then throws as if not
        /// elevated.
        /// </summary>
        private static bool IsElevated()
        {
            try
            {
                using var identity = WindowsIdentity.GetCurrent();
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch { return false; }
        }

        /// <summary>
        /// Null means not yet queried. The "---" placeholder is cached as well, so a failed query
        /// is not retried during the process lifetime. There is no lock, so two first calls at once
        /// may both query and write the same value.
        /// </summary>
        private static string? _tpmVersion;

        /// <summary>
        /// TPM 1.2/2.0 via Win32_Tpm. Cached - the hardware does not change
        /// between drives or between poll cycles, and the WMI call is not free.
        /// </summary>
        public static string GetTpmVersion()
        {
            if (_tpmVersion != null)
                return _tpmVersion;

            string version = "---";
            try
            {
                using var searcher = new ManagementObjectSearcher(@"Root\CIMV2\Security\MicrosoftTpm", "SELECT SpecVersion, IsEnabled_InitialValue FROM Win32_Tpm");
                // Only the first Win32_Tpm instance is considered; both paths out of the loop
                // break after it.
                foreach (ManagementObject tpm in searcher.Get().Cast<ManagementObject>())
                {
                    // SpecVersion reports "2.0, 0, 1.59" - only the leading "major.minor" segment is the chip version.
                    string raw = (tpm["SpecVersion"]?.ToString() ?? "").Split(',')[0].Trim();
                    // An empty first segment leaves the "---" placeholder in place.
                    if (string.IsNullOrEmpty(raw))
                        break;
                    version = raw;
                    break;
                }
            }
            catch (Exception ex)
            {
                LogService.Trace($"[TPM] Win32_Tpm query failed: {ex.Message}");
            }
            _tpmVersion = version;
            return version;
        }

        /// <summary>
        /// Order matters. IsEncrypted is also true while encrypting, so the in-progress checks must
        /// come first. Example: encrypting at 45 gives "Szyfrowanie (45%)". The PowerShell reader
        /// can supply a fractional value such as 45.3, which prints as is.
        /// </summary>
        private string GetConversionStatusString(BitLockerInfo info)
        {
            if (info.IsEncrypting) return $"Szyfrowanie ({info.EncryptionPercentage}%)";
            if (info.IsDecrypting) return $"Deszyfrowanie ({info.EncryptionPercentage}%)";
            if (info.IsInitializing) return "Oczekiwanie na aktywację";
            if (info.IsEncrypted) return "Zaszyfrowany";
            return "Niezaszyfrowany";
        }

        /// <summary>
        /// Drives that are not ready, and network, optical or RAM drives, are left out. Each
        /// remaining drive is read through PowerShell and then manage-bde.
        /// </summary>
        private List<DriveInfo> GetDrivesLegacy()
        {
            LogService.Warning("WMI unavailable or failed, falling back to legacy thin scan.");
            var list = new List<DriveInfo>();
            foreach (var d in System.IO.DriveInfo.GetDrives())
            {
                if (d.IsReady && (d.DriveType == System.IO.DriveType.Fixed || d.DriveType == System.IO.DriveType.Removable))
                {
                    // DriveInfo.Name is the root such as "C:\", so the first two characters give
                    // "C:", the form the readers and manage-bde arguments use.
                    string letter = d.Name.Substring(0, 2);
                    var status = GetBitLockerStatus(letter);

                    // Unlike the WMI path, this copies StatusUnknown, so a drive whose state could
                    // not be read is marked rather than shown as unencrypted.
                    list.Add(new DriveInfo
                    {
                        Letter = letter,
                        Name = d.VolumeLabel,
                        Size = FormatSize(d.TotalSize),
                        IsEncrypted = status.IsEncrypted,
                        ProtectionStatus = status.ProtectionStatus,
                        RecoveryKey = status.RecoveryKey,
                        RecoveryKeyId = status.RecoveryKeyId ?? "",
                        IsSystemDrive = IsSystemDriveLetter(letter),
                        IsRemovable = d.DriveType == System.IO.DriveType.Removable,
                        IsEncrypting = status.IsEncrypting,
                        IsDecrypting = status.IsDecrypting,
                        EncryptionPercentage = status.EncryptionPercentage,
                        EncryptionType = status.EncryptionMethod ?? (status.IsEncrypted ? "SZYFROWANIE" : "BRAK"),
                        ConversionStatus = GetConversionStatusString(status),
                        TpmVersion = GetTpmVersion(),
                        StatusUnknown = status.StatusUnknown,
                        HasBackup = status.HasKeyAccess
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// Compares the root of the system directory, for example "C:\", with the letter minus any
        /// trailing backslash. "C:" and "c:\" match it; "D:" does not. If GetPathRoot returns null,
        /// "C:\" is assumed.
        /// </summary>
        private static bool IsSystemDriveLetter(string driveLetter)
        {
            try
            {
                string root = Path.GetPathRoot(Environment.SystemDirectory) ?? @"C:\";
                return root.StartsWith(driveLetter.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase);
            }
            catch { return false; }
        }

        /// <summary>
        /// Any exception from constructing or querying System.IO.DriveInfo yields false.
        /// </summary>
        private static bool IsRemovableDrive(string driveLetter)
        {
            try
            {
                return new System.IO.DriveInfo(driveLetter).DriveType == System.IO.DriveType.Removable;
            }
            catch { return false; }
        }

        /// <summary>
        /// Accepts exactly a letter and colon, with an optional single backslash, such as "E:" or
        /// "e:\". This is checked before the value is interpolated into manage-bde arguments.
        /// </summary>
        private static bool IsValidDriveLetter(string driveLetter)
        {
            return !string.IsNullOrEmpty(driveLetter) && Regex.IsMatch(driveLetter, @"^[A-Za-z]:\\?$");
        }

        /// <summary>
        /// An unlabeled drive returns an empty string. The fixed local-disk label is used only when
        /// DriveInfo throws.
        /// </summary>
        private string GetVolumeLabel(string driveLetter)
        {
            try
            {
                var d = new System.IO.DriveInfo(driveLetter);
                return d.VolumeLabel;
            }
            catch { return "Dysk lokalny"; }
        }

        /// <summary>
        /// "---" is the same placeholder used for an unknown TPM version.
        /// </summary>
        private string GetVolumeSize(string driveLetter)
        {
            try
            {
                var d = new System.IO.DriveInfo(driveLetter);
                return FormatSize(d.TotalSize);
            }
            catch { return "---"; }
        }

        /// <summary>
        /// Divides by 1024 while the value is at least 1024, stopping at TB. Example: 500107862016
        /// bytes is divided three times to 465.7576, giving "465.76 GB"; 1023 bytes stays "1023 B".
        /// The format uses the current culture, so a comma decimal separator is possible.
        /// </summary>
        private string FormatSize(long bytes)
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB" };
            double len = bytes;
            int order = 0;
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len = len / 1024;
            }
            return $"{len:0.##} {sizes[order]}";
        }

        /// <summary>
        /// Protection status and conversion status are mandatory; losing either sends the whole
        /// drive to GetBitLockerStatus. The encryption method and recovery password are optional
        /// and only logged at Trace level when they fail. The waiting-for-activation rule runs last
        /// because it needs both the conversion status and the key result.
        /// </summary>
        private BitLockerInfo GetBitLockerStatusWmi(ManagementObject vol)
        {
            string driveLetter = "??";
            try
            {
                // The letter is read in its own try so the log keys and the fallback always have a
                // value. "??" fails the PowerShell reader's letter check, so that path goes
                // straight to manage-bde.
                if (vol != null && vol["DriveLetter"] != null && vol["DriveLetter"] != DBNull.Value)
                {
                    driveLetter = vol["DriveLetter"].ToString() ?? "??";
                }
            }
            catch { }

            var info = new BitLockerInfo { DriveLetter = driveLetter };
            if (vol == null) return info;

            try
            {
                bool protectionStatusRead = false;
                try
                {
                    var psResult = vol.InvokeMethod("GetProtectionStatus", null, null);
                    if (psResult != null && psResult["ProtectionStatus"] != null)
                    {
                        // Only 1 counts as protection on. It also sets IsEncrypted as a first
                        // guess, which the conversion step below can raise but never lower.
                        uint protectionStatus = Convert.ToUInt32(psResult["ProtectionStatus"]);
                        info.ProtectionStatus = protectionStatus == 1 ? "On" : "Off";
                        info.IsEncrypted = (protectionStatus == 1);
                        protectionStatusRead = true;
                    }
                }
                catch (Exception ex)
                {
                    WarnOnce("prot:" + driveLetter, $"[WMI] GetProtectionStatus FAILED for {driveLetter}: {ex.Message}");
                }

                // No protection status -> WMI interface broken, fall back to manage-bde
                if (!protectionStatusRead)
                {
                    WarnOnce("fallback:" + driveLetter, $"[WMI] Protection status unknown for {driveLetter}, falling back to legacy manage-bde.");
                    return GetBitLockerStatus(driveLetter);
                }

                bool conversionStatusRead = false;
                uint conversionStatusValue = 0;
                try
                {
                    // PrecisionFactor 0 asks for a whole-number percentage. If the parameter
                    // object is null the method is invoked with no input, and the provider
                    // defaults apply.
                    var parameters = vol.GetMethodParameters("GetConversionStatus");
                    if (parameters != null)
                    {
                        parameters["PrecisionFactor"] = 0;
                    }
                    var convResult = vol.InvokeMethod("GetConversionStatus", parameters, null);
                    if (convResult != null)
                    {
                        // Any returned object counts as a successful read. Missing
                        // ConversionStatus or EncryptionPercentage fields stay 0.
                        conversionStatusRead = true;
                        uint conversionStatus = 0;
                        if (convResult["ConversionStatus"] != null)
                            conversionStatus = Convert.ToUInt32(convResult["ConversionStatus"]);

                        uint percentage = 0;
                        if (convResult["EncryptionPercentage"] != null)
                            percentage = Convert.ToUInt32(convResult["EncryptionPercentage"]);

                        conversionStatusValue = conversionStatus;

                        info.EncryptionPercentage = percentage;
                        info.IsEncrypting = (conversionStatus == 2); // Encryption in Progress
                        info.IsDecrypting = (conversionStatus == 3); // Decryption in Progress
                        
                        // Trust the 'Encryption in progress' status or % > 0
                        if (conversionStatus == 1 || conversionStatus == 2 || conversionStatus == 4)
                        {
                            info.IsEncrypted = true;
                        }

                        // A partial percentage marks the volume encrypted whatever the status
                        // code. Example: status 0 with 37 percent still yields IsEncrypted true.
                        if (percentage > 0 && percentage < 100)
                        {
                            info.IsEncrypted = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    WarnOnce("conv:" + driveLetter, $"[WMI] GetConversionStatus FAILED for {driveLetter}: {ex.Message}");
                }

                // No conversion status -> WMI interface broken, fall back to manage-bde
                if (!conversionStatusRead)
                {
                    WarnOnce("convfallback:" + driveLetter, $"[WMI] Conversion status unknown for {driveLetter}, falling back to legacy manage-bde.");
                    return GetBitLockerStatus(driveLetter);
                }

                // On failure EncryptionMethod stays null, and DriveInfo then shows the fixed
                // fallback label.
                try
                {
                    var methodResult = vol.InvokeMethod("GetEncryptionMethod", null, null);
                    if (methodResult != null && methodResult["EncryptionMethod"] != null)
                    {
                        uint methodCode = Convert.ToUInt32(methodResult["EncryptionMethod"]);
                        info.EncryptionMethod = TranslateEncryptionMethod(methodCode);
                    }
                }
                catch (Exception ex)
                {
                    LogService.Trace($"WMI GetEncryptionMethod error for {driveLetter}: {ex.Message}");
                }

                try
                {
                    // Only the first protector with a non-blank numerical password is kept, via
                    // the break. A failure on one protector is logged and the next ID is tried.
                    var methodParams = vol.GetMethodParameters("GetKeyProtectors");
                    if (methodParams != null)
                    {
                        methodParams["KeyProtectorType"] = 3; // 3 = Numerical recovery password
                        var keyProtectorsResult = vol.InvokeMethod("GetKeyProtectors", methodParams, null);

                        if (keyProtectorsResult != null)
                        {
                            string[]? protectorIds = keyProtectorsResult["VolumeKeyProtectorID"] as string[];
                            if (protectorIds != null && protectorIds.Length > 0)
                            {
                                foreach (string protectorId in protectorIds)
                                {
                                    try
                                    {
                                        var detailParams = vol.GetMethodParameters("GetKeyProtectorNumericalPassword");
                                        if (detailParams != null)
                                        {
                                            detailParams["VolumeKeyProtectorID"] = protectorId;
                                            var detailResult = vol.InvokeMethod("GetKeyProtectorNumericalPassword", detailParams, null);
                                            if (detailResult != null && detailResult["NumericalPassword"] != null && detailResult["NumericalPassword"] != DBNull.Value)
                                            {
                                                string pass = detailResult["NumericalPassword"].ToString() ?? "";
                                                if (!string.IsNullOrWhiteSpace(pass))
                                                {
                                                    info.RecoveryKey = pass;
                                                    info.RecoveryKeyId = protectorId;
                                                    info.HasKeyAccess = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogService.Trace($"[WMI] Error reading protector {protectorId} for {driveLetter}: {ex.Message}");
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogService.Trace($"WMI GetKeyProtectors error for {driveLetter}: {ex.Message}");
                }

                // Waiting state detection (suspended but initialized)
                if (conversionStatusValue == 0 && info.ProtectionStatus == "Off" && info.HasKeyAccess)
                {
                    info.IsEncrypted = true;
                    info.IsInitializing = true; // We use this to show "Oczekiwanie na aktywację"
                }

                // Logged at Info on every poll for every drive, unlike the warn-once messages.
                LogService.Info($"[WMI Trace] Drive {driveLetter}: Prot={info.ProtectionStatus}, Conv={conversionStatusValue}, Waiting={info.IsInitializing}, Sync={info.EncryptionPercentage}%, KeyFound={info.HasKeyAccess}");
            }
            catch (Exception ex)
            {
                // An unexpected failure after the letter was read discards the partial WMI result
                // and rereads the drive through PowerShell or manage-bde.
                LogService.Error($"WMI Error for {driveLetter}: {ex}");
                return GetBitLockerStatus(driveLetter);
            }

            return info;
        }

        /// <summary>
        /// Codes without a mapping stay visible as "Unknown (n)" instead of failing.
        /// </summary>
        private string TranslateEncryptionMethod(uint method)
        {
            return method switch
            {
                0 => "None",
                1 => "AES 128 With Diffuser",
                2 => "AES 256 With Diffuser",
                3 => "AES 128",
                4 => "AES 256",
                5 => "Hardware Encryption",
                6 => "XTS-AES 128",
                7 => "XTS-AES 256",
                _ => $"Unknown ({method})"
            };
        }


        private BitLockerInfo GetBitLockerStatus(string driveLetter)
        {
            // Primary reader: Get-BitLockerVolume. Parses culture-invariant numbers, so a localized
            // Windows does not fool the manage-bde text scraping below.
            var ps = GetBitLockerStatusPowerShell(driveLetter);
            if (ps != null)
                return ps;

            // No PowerShell/BitLocker module on the box -> old manage-bde text scraping
            var bde = GetBitLockerStatusManageBde(driveLetter);
            // StatusUnknown is set only by the manage-bde reader. This error is not warn-once, so
            // it repeats on every poll for that drive.
            if (bde.StatusUnknown)
            {
                LogService.Error($"[BitLocker] State of {driveLetter} could not be read by WMI, PowerShell or manage-bde.");
            }
            return bde;
        }

        /// <summary>
        /// State via Get-BitLockerVolume. Every failure returns null so the caller falls back to manage-bde.
        /// </summary>
        private BitLockerInfo? GetBitLockerStatusPowerShell(string driveLetter)
        {
            try
            {
                // MountPoint is interpolated into the command - refuse anything but a bare letter+colon
                string letter = driveLetter.TrimEnd('\\');
                // "C:\" is trimmed to "C:" and passes. Anything else, including "??", returns null
                // and falls through to manage-bde.
                if (!Regex.IsMatch(letter, @"^[A-Za-z]:$")) return null;

                // Command goes base64 (UTF-16LE) through -EncodedCommand - sidesteps cmd/PowerShell
                // quoting and the backtick/dollar escaping hell of the regular command line
                string script =
                    "$ErrorActionPreference='Stop';" +
                    "$v = Get-BitLockerVolume -MountPoint '" + letter + "';" +
                    "$k = @($v.KeyProtector | Where-Object { $_.KeyProtectorType -eq 'RecoveryPassword' } | ForEach-Object { @{ Id = \"$($_.KeyProtectorId)\"; Pwd = \"$($_.RecoveryPassword)\" } });" +
                    "@{ Vs = [int]$v.VolumeStatus; Ps = [int]$v.ProtectionStatus; Pct = [double]$v.EncryptionPercentage; M = \"$($v.EncryptionMethod)\"; K = $k } | ConvertTo-Json -Depth 4 -Compress";
                // The script returns one compressed JSON object with keys Vs, Ps, Pct, M and K,
                // casting the status enums to int so the parser reads numbers. Encoding.Unicode
                // gives the UTF-16LE bytes that -EncodedCommand expects before base64.
                string encoded = Convert.ToBase64String(Encoding.Unicode.GetBytes(script));

                // Replaces the OEM code page that CreateProcess set for standard output.
                using var process = CreateProcess("powershell.exe", "-NoProfile -NonInteractive -ExecutionPolicy Bypass -EncodedCommand " + encoded);
                process.StartInfo.StandardOutputEncoding = Encoding.UTF8;
                process.Start();
                // Drain stderr concurrently so a full stderr pipe cannot block the process
                var stderrTask = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                // After 30 seconds the process is killed and null sends the drive on to
                // manage-bde.
                if (!process.WaitForExit(30000))
                {
                    try { process.Kill(); } catch { }
                    return null;
                }
                // stderr is used only to quote its first line in the warning below.
                string stderr = stderrTask.Result;

                // A non-zero exit or blank output returns null. The warning is keyed per letter,
                // so it is logged once per drive.
                if (process.ExitCode != 0 || string.IsNullOrWhiteSpace(output))
                {
                    WarnOnce("ps-fail:" + letter, $"[PowerShell] Get-BitLockerVolume {letter} failed (exit {process.ExitCode}): {stderr.Split('\n').FirstOrDefault()?.Trim()}");
                    return null;
                }

                using var doc = JsonDocument.Parse(output.Trim());
                var root = doc.RootElement;

                // GetProperty throws when a key is missing, and the outer catch turns that into
                // null.
                int volumeStatus = root.GetProperty("Vs").GetInt32();
                // Ps is the protection status built by the script (1 means on); the percentage
                // itself comes from Pct on the next line.
                int protectionStatus = root.GetProperty("Ps").GetInt32();
                double percent = root.GetProperty("Pct").GetDouble();

                // Status 2 or 4 is treated as encrypting and 3 or 5 as decrypting. The percentage
                // is a double here, unlike the whole number from WMI.
                var info = new BitLockerInfo
                {
                    DriveLetter = letter,
                    ProtectionStatus = protectionStatus == 1 ? "On" : "Off",
                    EncryptionPercentage = percent,
                    IsEncrypting = volumeStatus == 2 || volumeStatus == 4,
                    IsDecrypting = volumeStatus == 3 || volumeStatus == 5,
                    EncryptionMethod = root.TryGetProperty("M", out var m) ? m.GetString() : null
                };
                // Any of the listed conditions marks the volume encrypted. Example: Vs 0, Ps 0 and
                // Pct 0 gives false; Vs 0 with Pct 45 gives true.
                info.IsEncrypted = volumeStatus == 1 || volumeStatus == 2 || volumeStatus == 4
                    || (percent > 0 && percent < 100) || protectionStatus == 1;

                // Recovery passwords only (FDV may also hold key/password/TPM protectors)
                if (root.TryGetProperty("K", out var keys))
                {
                    // K may arrive as an array or a single object, so a lone object is wrapped
                    // into a one-item list before the same loop runs.
                    var keyEntries = keys.ValueKind == JsonValueKind.Array ? keys.EnumerateArray().ToList() : new List<JsonElement> { keys };
                    foreach (var entry in keyEntries)
                    {
                        string? pwd = entry.TryGetProperty("Pwd", out var pwdEl) ? pwdEl.GetString() : null;
                        // Only text of eight six-digit groups joined by hyphens is accepted.
                        // Protectors with a blank or differently shaped password are skipped, and
                        // the first match wins.
                        if (!string.IsNullOrWhiteSpace(pwd) && Regex.IsMatch(pwd, @"^\d{6}(-\d{6}){7}$"))
                        {
                            info.RecoveryKey = pwd;
                            info.RecoveryKeyId = entry.TryGetProperty("Id", out var idEl) ? idEl.GetString() : null;
                            info.HasKeyAccess = true;
                            break;
                        }
                    }
                }

                // Suspended but initialized - same Waiting-for-Activation detection as the WMI branch
                if (volumeStatus == 0 && protectionStatus == 0 && info.HasKeyAccess)
                {
                    info.IsEncrypted = true;
                    info.IsInitializing = true;
                }

                LogService.Info($"[PowerShell] {letter}: VolumeStatus={volumeStatus}, Prot={protectionStatus}, {percent}%, KeyFound={info.HasKeyAccess}");
                return info;
            }
            catch (Exception ex)
            {
                // Covers process start failures and JSON parse errors; null hands the drive to
                // manage-bde.
                WarnOnce("ps-ex:" + driveLetter, $"[PowerShell] Get-BitLockerVolume {driveLetter} error: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Runs "manage-bde -status", sets StatusUnknown when no known status line is found, and
        /// otherwise derives the state from English or Polish marker text. A second "-protectors
        /// -get" run then looks for a recovery password.
        /// </summary>
        private BitLockerInfo GetBitLockerStatusManageBde(string driveLetter)
        {
            var info = new BitLockerInfo { DriveLetter = driveLetter };
            try
            {
                using var process = CreateProcess("manage-bde.exe", $"-status {driveLetter}");
                process.Start();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                // No status line parsed -> empty output, engine missing, or foreign locale translation.
                // "Unknown" is the honest answer - defaulting to Unencrypted made encrypted drives
                // flip the moment a single read failed!
                string[] statusLines = {
                    "Protection On", "Protection Off", "Ochrona w\u0142\u0105czona", "Ochrona wy\u0142\u0105czona",
                    "Fully Encrypted", "Fully Decrypted", "W pe\u0142ni zaszyfrowany", "W pe\u0142ni odszyfrowany",
                    "Encryption in Progress", "Decryption in Progress", "Szyfrowanie w toku", "Odszyfrowywanie w toku"
                };
                if (process.ExitCode != 0 || !statusLines.Any(l => output.Contains(l, StringComparison.OrdinalIgnoreCase)))
                {
                    info.StatusUnknown = true;
                    // Skips the first two non-empty lines, which are the banner, and quotes the
                    // next three in the warning.
                    string preview = string.Join(" | ", output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Skip(2).Take(3));
                    WarnOnce("bde-unknown:" + driveLetter, $"[manage-bde] Cannot read state of {driveLetter} (exit {process.ExitCode}): {preview}");

                    // Still try to show the key - an unreadable state is not a reason to hide a usable recovery password
                    try
                    {
                        using var pProcess = CreateProcess("manage-bde.exe", $"-protectors -get {driveLetter}");
                        pProcess.Start();
                        string pOutput = pProcess.StandardOutput.ReadToEnd();
                        pProcess.WaitForExit();
                        var keyMatch = Regex.Match(pOutput, @"(\d{6}-\d{6}-\d{6}-\d{6}-\d{6}-\d{6}-\d{6}-\d{6})");
                        if (keyMatch.Success)
                        {
                            info.RecoveryKey = keyMatch.Value;
                            info.HasKeyAccess = true;
                        }
                    }
                    catch { }

                    return info;
                }

                // Percentage
                var pctMatch = Regex.Match(output, @"(?:Percentage Encrypted:|Procent zaszyfrowania:)\s*(\d+(?:[.,]\d+)?)\s*%");
                if (pctMatch.Success)
                {
                    if (double.TryParse((pctMatch.Groups[1].Success ? pctMatch.Groups[1].Value : pctMatch.Groups[2].Value).Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out double pct))
                    {
                        info.EncryptionPercentage = pct;
                    }
                }

                // States
                bool encryptionInProgress = output.Contains("Encryption in Progress") || output.Contains("Szyfrowanie w toku");
                bool decryptionInProgress = output.Contains("Decryption in Progress") || output.Contains("Odszyfrowywanie w toku");
                info.IsEncrypting = encryptionInProgress;
                info.IsDecrypting = decryptionInProgress;

                // These markers only decide whether a Protection Off volume still counts as
                // encrypted, or is waiting for activation.
                bool hasNumericalPassword = output.Contains("Numerical Password") || output.Contains("Hasło numeryczne");
                bool isWaitingForActivation = output.Contains("Waiting for Activation") || output.Contains("Oczekiwanie na aktywację");

                // Protection Off is tested first, so a suspended volume that also reports progress
                // or a percentage lands here and keeps ProtectionStatus "Off". Example: Protection
                // Off plus a Numerical Password line gives IsEncrypted true and Off.
                if (output.Contains("Protection Off") || output.Contains("Ochrona wyłączona"))
                {
                    if (decryptionInProgress || hasNumericalPassword || isWaitingForActivation)
                    {
                        // Still reported as encrypted if decrypting or has a Key Protector (suspended)
                        info.IsEncrypted = true;
                        if (isWaitingForActivation)
                        {
                            info.IsInitializing = true;
                        }
                    }
                    else
                    {
                        info.IsEncrypted = false;
                    }
                    info.ProtectionStatus = "Off";
                }
                else if ((output.Contains("Protection On") || output.Contains("Ochrona włączona") ||
                          output.Contains("Fully Encrypted") || output.Contains("W pełni zaszyfrowany")) ||
                         encryptionInProgress || info.EncryptionPercentage > 0 || output.Contains("Encryption in Progress"))
                {
                    info.IsEncrypted = true;
                    info.ProtectionStatus = "On";

                    if (isWaitingForActivation)
                    {
                        info.IsInitializing = true;
                    }
                }
                else
                {
                    info.IsEncrypted = false;
                    info.ProtectionStatus = "Off";
                }

                // Captures the rest of the line; Trim removes the trailing carriage return left by
                // Windows line endings.
                var methodMatch = Regex.Match(output, @"(?:Encryption Method:|Metoda szyfrowania:)\s*(.*)");
                if (methodMatch.Success)
                {
                    info.EncryptionMethod = (methodMatch.Groups[1].Success ? methodMatch.Groups[1].Value : methodMatch.Groups[2].Value).Trim();
                }

                // Read the recovery key only when the volume shows any sign of encryption
                if (info.IsEncrypted || encryptionInProgress || info.EncryptionPercentage > 0 || decryptionInProgress || hasNumericalPassword || isWaitingForActivation)
                {
                    using var pProcess = CreateProcess("manage-bde.exe", $"-protectors -get {driveLetter}");
                    pProcess.Start();
                    string pOutput = pProcess.StandardOutput.ReadToEnd();
                    pProcess.WaitForExit();

                    // Takes the first password in the output. This path never captures a protector
                    // ID, so RecoveryKeyId stays null.
                    var keyMatch = Regex.Match(pOutput, @"(\d{6}-\d{6}-\d{6}-\d{6}-\d{6}-\d{6}-\d{6}-\d{6})");
                    if (keyMatch.Success)
                    {
                        info.RecoveryKey = keyMatch.Value;
                        info.HasKeyAccess = true;
                    }
                    else
                    {
                        info.HasKeyAccess = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception yields an unknown, unencrypted result rather than a null, so
                // callers always get an object.
                WarnOnce("bde-error:" + driveLetter, $"[manage-bde] Error reading {driveLetter}: {ex.Message}");
                info.IsEncrypted = false;
                info.StatusUnknown = true;
            }

            return info;
        }

        /// <summary>
        /// Success needs both a positive signal, an exit code of 0 or the numerical-password
        /// marker, and a key of eight six-digit groups in the output. Example: exit 0 with no key
        /// in the text returns failure carrying the full output as the error.
        /// </summary>
        public async Task<(bool Success, string? Key, string? Error)> GenerateRecoveryKeyAsync(string driveLetter)
        {
            return await Task.Run<(bool Success, string? Key, string? Error)>(() =>
            {
                try
                {
                    if (!IsValidDriveLetter(driveLetter))
                        return (false, null, "Invalid drive letter.");

                    var process = CreateProcess("manage-bde.exe", $"-protectors -add {driveLetter} -RecoveryPassword");
                    process.Start();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    bool genSucceeded = process.ExitCode == 0 || output.Contains("Numerical Password") || output.Contains("Hasło numeryczne");
                    if (genSucceeded)
                    {
                        var keyMatch = Regex.Match(output, @"(\d{6}-\d{6}-\d{6}-\d{6}-\d{6}-\d{6}-\d{6}-\d{6})");
                        if (keyMatch.Success)
                        {
                            return (true, keyMatch.Value, null);
                        }
                    }
                    return (false, null, output);
                }
                catch (Exception ex)
                {
                    return (false, null, ex.Message);
                }
            });
        }

        /// <summary>
        /// manage-bde -off only starts decryption, so success means decryption began. Either exit 0
        /// or one of the two known sentences counts.
        /// </summary>
        public async Task<(bool Success, string? Error)> DecryptDriveAsync(string driveLetter)
        {
            return await Task.Run(() =>
            {
                try
                {
                    if (!IsValidDriveLetter(driveLetter))
                        return (false, "Invalid drive letter.");

                    var process = CreateProcess("manage-bde.exe", $"-off {driveLetter}");
                    process.Start();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    bool decSucceeded = process.ExitCode == 0 || output.Contains("Decryption is now in progress") || output.Contains("Odszyfrowywanie jest teraz w toku");
                    if (decSucceeded)
                    {
                        return (true, null);
                    }
                    return (false, output);
                }
                catch (Exception ex)
                {
                    return (false, ex.Message);
                }
            });
        }

        /// <summary>
        /// -rp asks manage-bde to add a numerical recovery password while turning encryption on.
        /// Success means encryption has started, not finished.
        /// </summary>
        public async Task<(bool Success, string? Error)> EncryptDriveAsync(string driveLetter)
        {
            return await Task.Run(() =>
            {
                try
                {
                    if (!IsValidDriveLetter(driveLetter))
                        return (false, "Invalid drive letter.");

                    var process = CreateProcess("manage-bde.exe", $"-on {driveLetter} -rp");
                    process.Start();

                    // Read stderr and stdout concurrently - ERROR lines go to stderr, and draining
                    // sequentially deadlocks on a full stderr pipe while we still block on stdout EOF.
                    var stderrTask = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd();
                    // stderr must be collected before WaitForExit, and only after stdout reached
                    // EOF, matching the concurrent-read order above.
                    string errText = stderrTask.Result;
                    process.WaitForExit();

                    // Exit code 0 or the success sentence means encryption has started
                    LogService.Info($"[Encrypt] manage-bde -on {driveLetter} -rp exit={process.ExitCode}");
                    if (process.ExitCode == 0 || output.Contains("Encryption is now in progress") || output.Contains("Szyfrowanie jest teraz w toku"))
                    {
                        return (true, null);
                    }

                    // Pull just the relevant ERROR block - whole output would flood the log and the dialog
                    string detail = ExtractManageBdeError(output + "\n" + errText);
                    LogService.Error($"[Encrypt] FAILED for {driveLetter} (exit {process.ExitCode}): {(output + " " + errText).Trim()}");
                    return (false, detail);
                }
                catch (Exception ex)
                {
                    LogService.Error($"[Encrypt] Exception for {driveLetter}: {ex.Message}");
                    return (false, ex.Message);
                }
            });
        }

        /// <summary>
        /// manage-bde prints its banner on every run - only the genuine relayed message is user relevant.
        /// </summary>
        private static string ExtractManageBdeError(string output)
        {
            var lines = output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            int idx = lines.FindIndex(l => l.StartsWith("ERROR", StringComparison.OrdinalIgnoreCase) || l.StartsWith("B\u0141\u0104D", StringComparison.OrdinalIgnoreCase) || l.StartsWith("BLAD", StringComparison.OrdinalIgnoreCase));

            IEnumerable<string> source = idx >= 0
                ? lines.Skip(idx)
                : lines.Where(l => !l.StartsWith("BitLocker Drive Encryption") &&
                                   !l.StartsWith("Szyfrowanie dysk\u00f3w funkcj\u0105 BitLocker") &&
                                   !l.StartsWith("Copyright") && !l.StartsWith("Prawa autorskie"));

            string joined = string.Join(" ", source).Trim();
            return string.IsNullOrEmpty(joined) ? output.Trim() : joined;
        }

        /// <summary>
        /// Builds a hidden process for a system tool. Sysnative is preferred over System32
        /// so a 32-bit build is not redirected away from the 64-bit binary.
        /// </summary>
        private Process CreateProcess(string fileName, string arguments)
        {
            string winDir = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            string sysnativeDir = Path.Combine(winDir, "Sysnative");
            // Path.Combine with a single argument returns it unchanged, so this is just the System
            // folder.
            string sysDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System));

            string fullPath = fileName; // Default
            string sysnativePath = Path.Combine(sysnativeDir, fileName);
            string system32Path = Path.Combine(sysDir, fileName);

            // Sysnative exists only for 32-bit processes on 64-bit Windows. Otherwise System32 is
            // tried, and if neither file exists the bare name is passed to Process.Start to
            // resolve.
            if (File.Exists(sysnativePath))
                fullPath = sysnativePath;
            else if (File.Exists(system32Path))
                fullPath = system32Path;

            // Console tools write in the OEM (console) code page, e.g. 852 on a Polish system.
            var consoleEncoding = CodePagesEncodingProvider.Instance.GetEncoding(CultureInfo.CurrentCulture.TextInfo.OEMCodePage) ?? Encoding.Default;
            // The returned process is not started. The caller starts it, reads the redirected
            // streams and disposes it. Both streams are redirected with the same code page, and
            // the working directory is the System folder.
            return new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = fullPath,
                    Arguments = arguments,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                    StandardOutputEncoding = consoleEncoding,
                    StandardErrorEncoding = consoleEncoding,
                    WorkingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.System)
                }
            };
        }

        /// <summary>
        /// The command is passed as plain PowerShell arguments. Success is judged only by exit code
        /// 0, and on failure the standard output is returned as the error text.
        /// </summary>
        public async Task<(bool Success, string? Error)> InstallBitLockerFeatureAsync()
        {
            return await Task.Run(() =>
            {
                try
                {
                    LogService.Info("Próba instalacji funkcji BitLocker (Server)...");
                    var process = CreateProcess("powershell.exe", "Install-WindowsFeature BitLocker -IncludeManagementTools");
                    process.Start();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    
                    if (process.ExitCode == 0)
                    {
                        // After a successful install the log notes that a restart is required.
                        LogService.Info("Instalacja funkcji BitLocker zakończona pomyślnie. Wymagany restart.");
                        return (true, null);
                    }
                    return (false, output);
                }
                catch (Exception ex)
                {
                    return (false, ex.Message);
                }
            });
        }
    }
}
