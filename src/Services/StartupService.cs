using System.Diagnostics;

namespace BitCheck.Services;

/// <summary>
/// "Starts with Windows" (RunAtStartup): a scheduled task that starts BitCheck at logon, elevated,
/// because BitLocker state is read only with administrator rights.
/// </summary>
public static class StartupService
{
    /// <summary>The start argument of the logon task: the app starts hidden in the tray.</summary>
    public const string StartArgument = "--autostart";
    private const string TaskName = "BitCheck";
    private static bool? _applied;

    /// <summary>Registers or removes the logon task when the setting differs from what this process last applied.</summary>
    public static void Apply(bool runAtStartup)
    {
        if (_applied == runAtStartup) return;
        var exe = Environment.ProcessPath;
        if (string.IsNullOrEmpty(exe)) return;
        var args = runAtStartup
            ? $"/Create /F /TN \"{TaskName}\" /SC ONLOGON /RL HIGHEST /IT /RU \"{Environment.UserDomainName}\\{Environment.UserName}\" /TR \"\\\"{exe}\\\" {StartArgument}\""
            : $"/Delete /F /TN \"{TaskName}\"";
        try
        {
            using var p = Process.Start(new ProcessStartInfo("schtasks.exe", args)
            {
                UseShellExecute = false, CreateNoWindow = true, RedirectStandardError = true
            })!;
            var err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            // Deleting a task that does not exist fails too; either way the task is as the setting wants.
            if (p.ExitCode == 0 || !runAtStartup)
            {
                _applied = runAtStartup;
                LogService.Info($"Logon task {(runAtStartup ? "registered" : "removed")}.");
            }
            else LogService.Warning($"Logon task not registered (exit {p.ExitCode}): {err.Trim()}");
        }
        catch (Exception ex)
        {
            LogService.Warning($"Logon task change failed: {ex.Message}");
        }
    }
}
