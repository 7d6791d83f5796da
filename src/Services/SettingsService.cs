using System.Text.Json;

namespace BitCheck.Services;

/// <summary>
/// User settings in settings.json: in LocalApplicationData\BitCheck, or beside the exe in portable
/// mode (portable.tag or service.tag), the same folder rule as license.json.
/// </summary>
public class SettingsService
{
    private static string SettingsFilePath =>
        File.Exists(Path.Combine(AppConfig.BaseDirectory, "portable.tag")) || File.Exists(Path.Combine(AppConfig.BaseDirectory, "service.tag"))
            ? Path.Combine(AppConfig.BaseDirectory, "settings.json")
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BitCheck", "settings.json");

    /// <summary>A missing or unreadable file gives the defaults.</summary>
    public AppSettings GetSettings()
    {
        try
        {
            if (File.Exists(SettingsFilePath))
                return JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(SettingsFilePath)) ?? new AppSettings();
        }
        catch (Exception ex)
        {
            LogService.Warning($"Settings unreadable, using defaults: {ex.Message}");
        }
        return new AppSettings();
    }

    public void SaveSettings(AppSettings settings)
    {
        try
        {
            settings.LastModified = DateTime.Now;
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFilePath)!);
            File.WriteAllText(SettingsFilePath, JsonSerializer.Serialize(settings, new JsonSerializerOptions { WriteIndented = true }));
        }
        catch (Exception ex)
        {
            LogService.Error($"Settings not saved: {ex.Message}");
        }
    }
}

public class AppSettings
{
    public string Language { get; set; } = "PL";
    public bool EnableLogging { get; set; } = true;
    public string? BackupEmail { get; set; }
    public string? LicenseKey { get; set; }

    /// <summary>Drives whose key was saved to the online account.</summary>
    public List<string> BackedUpDrives { get; set; } = new();
    /// <summary>Drives whose key was saved by hand: file, printout, e-mail.</summary>
    public List<string> ManualBackups { get; set; } = new();
    public Dictionary<string, DateTime> BackupDates { get; set; } = new();
    /// <summary>Drive letter to the hash of the key last sent by e-mail.</summary>
    public Dictionary<string, string> EmailedKeyHashes { get; set; } = new();
    public List<string> PendingNotificationAcks { get; set; } = new();

    public bool EnableCloudBackup { get; set; }
    public bool EnableEmailBackup { get; set; }
    public bool RunAtStartup { get; set; }
    public bool AutoUpdate { get; set; }

    public bool NotifyAction { get; set; } = true;
    public bool NotifyRestart { get; set; } = true;
    public bool NotifyBackupSaved { get; set; } = true;
    public bool NotifyUpdates { get; set; } = true;

    public DateTime? LastUpdatePromptDate { get; set; }
    public string? LastRemoteMessageId { get; set; }
    public Dictionary<string, DateTime> LastActionNotify { get; set; } = new();
    public bool WelcomeShown { get; set; }

    public DateTime LastModified { get; set; }
}
