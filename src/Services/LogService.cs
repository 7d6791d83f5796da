using System.Diagnostics;

namespace BitCheck.Services;

/// <summary>
/// The app log: one line per entry in LocalApplicationData\BitCheck\app_log.txt, written only while
/// Enabled (Settings: "Keep an app log"). The bug report attaches its last lines.
/// </summary>
public static class LogService
{
    private static readonly object _lock = new();

    public static bool Enabled { get; set; }

    public static string LogFilePath => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BitCheck", "app_log.txt");

    /// <summary>
    /// Remote log support: names this machine and its licence in the log, so a log sent with a bug
    /// report can be matched to it. Nothing is sent from here.
    /// </summary>
    public static void Initialize(string machineHash, bool isPaid, string machineName)
    {
        var hash = machineHash ?? "";
        Info($"Log context: machine {machineName}, hash {hash[..Math.Min(8, hash.Length)]}, licence {(isPaid ? "paid" : "free")}");
    }

    public static void Trace(string message) => Write("TRACE", message);
    public static void Info(string message) => Write("INFO", message);
    public static void Warning(string message) => Write("WARN", message);
    public static void Error(string message) => Write("ERROR", message);

    public static void OpenLogFile()
    {
        try { Process.Start(new ProcessStartInfo(LogFilePath) { UseShellExecute = true }); }
        catch (Exception ex) { Error($"Cannot open the log file: {ex.Message}"); }
    }

    private static void Write(string level, string message)
    {
        if (!Enabled) return;
        try
        {
            lock (_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath)!);
                File.AppendAllText(LogFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{level}] {message}{Environment.NewLine}");
            }
        }
        catch { /* logging never breaks the app */ }
    }
}
