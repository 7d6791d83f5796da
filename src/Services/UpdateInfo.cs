namespace BitCheck.Services;

/// <summary>What the ping returned. The defaults mean "nothing new, server not reached".</summary>
public class UpdateInfo
{
    public bool IsPingSuccess { get; set; }
    public bool IsBlocked { get; set; }
    public string BlockedReason { get; set; } = "";
    public bool ProActive { get; set; }
    public string? PackageName { get; set; }
    public bool RefreshRequested { get; set; }

    public string? RemoteMessageId { get; set; }
    public string? RemoteMessageTitle { get; set; }
    public string? RemoteMessageBody { get; set; }
    public string? RemoteMessageUrl { get; set; }

    public string LatestVersion { get; set; } = UpdateService.CURRENT_VERSION;
    public bool UpdateAvailable { get; set; }
    public string DownloadUrl { get; set; } = "";
    public string Changelog { get; set; } = "";

    public int RunCount { get; set; }
    public int TotalMachines { get; set; }
    public int TotalRuns { get; set; }
    public int ActiveMachines30d { get; set; }
}
