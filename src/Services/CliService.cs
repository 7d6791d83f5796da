/*
 * Runs a headless, administrator-only command-line mode. Run reads --cli, --drive and --out,
 * checks them, and hands one of four operations to a background task. It then serializes the
 * shared result dictionary to the output JSON file. Each operation fills the dictionary it is
 * given, and Fail marks that dictionary with ok=false, an error code and a message. Write turns
 * the ok flag into exit code 0 or 1, or 3 if the file cannot be written. Every operation re-reads
 * the drives through BitLockerService, and backup also updates the backed-up markers in
 * SettingsService.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace BitCheck.Services;

/// <summary>
/// Tryb CLI: BitCheck uruchamiany z argumentem --cli jako administrator
/// (np. ze skryptu RMM). Nie otwiera okna. Wynik zapisywany jako JSON do pliku z --out.
///
/// Operacje (--cli &lt;op&gt; --drive X: --out ścieżka.json):
///   status                — stan wszystkich dysków.
///   key     --drive X:    — klucz odzyskiwania dysku (tylko do pliku z --out).
///   backup  --drive X:    — backup klucza odzyskiwania na serwer.
///   encrypt --drive X:    — włączenie szyfrowania dysku.
/// Zwraca exit code: 0 = ok, 1 = błąd operacji, 2 = złe użycie, 3 = nie można zapisać wyniku.
/// </summary>
public static class CliService
{
    public const string CliArg = "--cli";

    /// <summary>
    /// Index 0 is skipped here and in ArgValue, so args is treated as starting with the program
    /// path.
    /// </summary>
    public static bool IsCliLaunch(string[] args) =>
        args.Skip(1).Any(a => string.Equals(a, CliArg, StringComparison.OrdinalIgnoreCase));

    // ── Entry ────────────────────────────────────────────────────────────────
    public static int Run(string[] args, bool elevated)
    {
        // An empty op, from --cli missing or given last, is not "status", so it needs a valid
        // drive and then ends as bad_op.
        string op = ArgValue(args, CliArg)?.ToLowerInvariant() ?? "";
        // Uppercased form, e.g. "d:" becomes "D:", is what goes into "vol" and into messages;
        // drive lookups compare case-insensitively anyway.
        string? drive = ArgValue(args, "--drive")?.ToUpperInvariant();
        string? outPath = ArgValue(args, "--out");

        // These base keys appear in every written answer, including failures and the timeout
        // answer.
        var result = new Dictionary<string, object?>
        {
            ["v"] = 1, ["op"] = op, ["elevated"] = elevated,
            ["version"] = UpdateService.CURRENT_VERSION,
        };

        try
        {
            // Without a .json output path there is nowhere to report, so it exits with 2 and
            // writes no file.
            if (string.IsNullOrEmpty(outPath) || !outPath.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                return 2;

            if (!elevated)
                return Write(outPath, Fail(result, "not_admin", "BitCheck needs administrator rights."));

            // Only status runs without a drive; the pattern accepts exactly one letter plus a
            // colon, so "C" or "C:\" fail here.
            if (op != "status" && (drive == null || !DriveRx.IsMatch(drive)))
                return Write(outPath, Fail(result, "bad_drive", "Use --drive X:"));

            LogService.Info($"[CLI] {op} {drive}");
            // Kept apart for the timeout answer: the operation may still be writing to result.
            var timeoutResult = new Dictionary<string, object?>(result);
            // Task.Run unwraps the Task returned by the lambda, so task completes only when the
            // async operation itself finishes.
            var task = System.Threading.Tasks.Task.Run(() => op switch
            {
                "status" => StatusAsync(result),
                "key" => KeyAsync(result, drive!),
                "backup" => BackupAsync(result, drive!),
                "encrypt" => EncryptAsync(result, drive!),
                _ => System.Threading.Tasks.Task.FromResult(Fail(result, "bad_op", "Unknown operation.")),
            });
            // On timeout the operation keeps running and may still change result, so the answer is
            // built from the snapshot. If the operation throws, Wait raises AggregateException,
            // which is reported below as "internal".
            if (!task.Wait(TimeSpan.FromMinutes(3)))
                return Write(outPath, Fail(timeoutResult, "timeout",
                    "BitCheck did not finish in 3 minutes."));
            return Write(outPath, task.Result);
        }
        catch (Exception ex)
        {
            LogService.Error($"[CLI] {op} failed: {ex.Message}");
            // The dictionary may already hold keys set by the operation before it failed.
            return Write(outPath!, Fail(result, "internal", ex.Message));
        }
    }

    // ── status ───────────────────────────────────────────────────────────────
    private static async Task<Dictionary<string, object?>> StatusAsync(Dictionary<string, object?> r)
    {
        var bl = new BitLockerService();
        var drives = await bl.GetDrivesAsync();
        var settings = new SettingsService().GetSettings();
        // State checks run in order: unknown, encrypting, decrypting, waiting_restart, then
        // encrypted. A drive flagged both encrypted and encrypting reports "encrypting". "prot" is
        // "on" only for the exact value "On". "backed_up" looks up the untrimmed Letter, the same
        // form BackupAsync stores.
        r["volumes"] = drives.Select(d => new Dictionary<string, object?>
        {
            ["vol"] = d.Letter.TrimEnd('\\'),
            ["name"] = d.Name,
            ["size"] = d.Size,
            ["system"] = d.IsSystemDrive,
            ["removable"] = d.IsRemovable,
            ["prot"] = d.ProtectionStatus == "On" ? "on" : "off",
            ["state"] = d.StatusUnknown ? "unknown"
                      : d.IsEncrypting ? "encrypting"
                      : d.IsDecrypting ? "decrypting"
                      : d.IsInitializing ? "waiting_restart"
                      : d.IsEncrypted ? "encrypted" : "decrypted",
            ["pct"] = Math.Round(d.EncryptionPercentage, 1),
            ["method"] = d.EncryptionType,
            ["has_key"] = !string.IsNullOrEmpty(d.RecoveryKey),
            ["key_id"] = string.IsNullOrEmpty(d.RecoveryKeyId) ? null : d.RecoveryKeyId,
            ["backed_up"] = settings.BackedUpDrives.Contains(d.Letter),
        }).ToList();
        r["ok"] = true;
        return r;
    }

    /// <summary>
    /// Matches the letter with its trailing backslash removed, e.g. "C:\" becomes "C:". Returns
    /// null when no drive matches.
    /// </summary>
    private static async Task<Models.DriveInfo?> FindDrive(string drive)
    {
        var drives = await new BitLockerService().GetDrivesAsync();
        return drives.FirstOrDefault(d => string.Equals(d.Letter.TrimEnd('\\'), drive,
            StringComparison.OrdinalIgnoreCase));
    }

    // ── key ──────────────────────────────────────────────────────────────────
    private static async Task<Dictionary<string, object?>> KeyAsync(Dictionary<string, object?> r, string drive)
    {
        var d = await FindDrive(drive);
        if (d == null) return Fail(r, "no_drive", $"Drive {drive} not found.");
        if (string.IsNullOrEmpty(d.RecoveryKey))
            return Fail(r, "no_key", $"Drive {drive} has no recovery password.");
        r["vol"] = drive;
        // The recovery password goes only into the output file; the log line below records just
        // the key id.
        r["key"] = d.RecoveryKey;
        r["key_id"] = d.RecoveryKeyId;
        r["ok"] = true;
        LogService.Info($"[CLI] Recovery key of {drive} handed out (key id {d.RecoveryKeyId}).");
        return r;
    }

    // ── backup ───────────────────────────────────────────────────────────────
    private static async Task<Dictionary<string, object?>> BackupAsync(Dictionary<string, object?> r, string drive)
    {
        var d = await FindDrive(drive);
        if (d == null) return Fail(r, "no_drive", $"Drive {drive} not found.");
        if (string.IsNullOrEmpty(d.RecoveryKey))
            return Fail(r, "no_key", $"Drive {drive} has no recovery password.");

        // No stored license means a null email is sent with the backup.
        var lic = new LicenseService().GetStoredLicense();
        var hash = new UpdateService().GetMachineHash();
        var ok = await new LicenseService().BackupKeyAsync(hash, d.Letter, d.RecoveryKey,
            "cloud", Environment.MachineName, lic?.Email);
        // The local markers are updated only after the server accepted the key.
        if (!ok) return Fail(r, "backup_failed", "Server did not accept the key (see BitCheck log).");

        // Spójność ze znacznikami GUI: bez tego dysk zarchiwizowany z CLI
        // nie byłby oznaczony w UI jako mający backup.
        var ss = new SettingsService();
        var settings = ss.GetSettings();
        if (!settings.BackedUpDrives.Contains(d.Letter))
            settings.BackedUpDrives.Add(d.Letter);
        (settings.BackupDates ??= new()) [d.Letter] = DateTime.Now;
        ss.SaveSettings(settings);
        r["vol"] = drive;
        r["ok"] = true;
        return r;
    }

    // ── encrypt ──────────────────────────────────────────────────────────────
    private static async Task<Dictionary<string, object?>> EncryptAsync(Dictionary<string, object?> r, string drive)
    {
        var bl = new BitLockerService();
        var d = await FindDrive(drive);
        if (d == null) return Fail(r, "no_drive", $"Drive {drive} not found.");
        // Checked before the encrypted test, so a drive waiting for restart reports
        // waiting_restart rather than already_encrypted.
        if (d.IsInitializing)
            return Fail(r, "waiting_restart", "Encryption is already set up and starts after a restart.");
        if (d.IsEncrypted || d.IsEncrypting)
            return Fail(r, "already_encrypted", $"Drive {drive} is already encrypted.");

        var (ok, error) = await bl.EncryptDriveAsync(drive);
        if (!ok) return Fail(r, "encrypt_failed", error);
        // Re-reads the drive after enabling encryption. If it reports initializing, a restart is
        // needed. If it can no longer be found, the system-drive flag decides.
        var again = await FindDrive(drive);
        r["vol"] = drive;
        r["restart_required"] = again?.IsInitializing ?? d.IsSystemDrive;
        r["ok"] = true;
        return r;
    }

    // ── helpers ──────────────────────────────────────────────────────────────
    private static Dictionary<string, object?> Fail(Dictionary<string, object?> r,
        string code, string message)
    {
        // Mutates and returns the same dictionary, overwriting any earlier ok, err or message.
        r["ok"] = false; r["err"] = code; r["message"] = message;
        return r;
    }

    private static int Write(string path, Dictionary<string, object?> result)
    {
        try
        {
            File.WriteAllText(path, JsonSerializer.Serialize(
                result, new JsonSerializerOptions { WriteIndented = false }));
        }
        catch (Exception ex)
        {
            LogService.Error($"[CLI] Cannot write result to {path}: {ex.Message}");
            return 3;
        }
        // Exit code 0 only when "ok" holds boolean true; anything else, including a missing key,
        // gives 1.
        return result.TryGetValue("ok", out var o) && o is bool b && b
            ? 0 : 1;
    }

    private static string? ArgValue(string[] args, string name)
    {
        // The loop stops one before the end, so a name given last has no value and yields null.
        // The first match wins. Example: ["app.exe","--cli","key","--drive","d:"] returns "d:" for
        // "--drive".
        for (int i = 1; i < args.Length - 1; i++)
            if (string.Equals(args[i], name, StringComparison.OrdinalIgnoreCase))
                return args[i + 1];
        return null;
    }

    private static readonly Regex DriveRx = new(@"^[A-Za-z]:$");
}
