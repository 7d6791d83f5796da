namespace BitCheck.Services;

/// <summary>
/// Where the app lives and which servers it talks to.
/// </summary>
public static class AppConfig
{
    /// <summary>
    /// Points every server address at another base address (scheme, host and port), for example
    /// http://127.0.0.1:5000 for a local test server. Unset, each address stays as written.
    /// Debug builds only: a Release build ignores it, so no server of one's own can hand out a licence.
    /// </summary>
    public const string ServerUrlVariable = "BITCHECK_SERVER_URL";

    /// <summary>
    /// The exe's folder: portable.tag, service.tag, service.lic and blocked.tag live here. The single-file
    /// Windows build runs from an extraction folder (AppContext.BaseDirectory), so the exe's own path
    /// decides; started as "dotnet BitCheck.dll" the process is the dotnet host, and the dll's folder counts.
    /// </summary>
    public static string BaseDirectory =>
        Environment.ProcessPath is { } exe && Path.GetFileNameWithoutExtension(exe) != "dotnet"
            ? Path.GetDirectoryName(exe)! : AppContext.BaseDirectory;

    /// <summary>The hosts the app itself talks to.</summary>
    private static readonly string[] TrustedHosts =
        { "license.example", "updates.example", "backup-api.example", "reports.example" };

    /// <summary>
    /// The given server address, moved to the base address in BITCHECK_SERVER_URL when it is set (Debug builds).
    /// </summary>
    public static string ServerUrl(string url)
    {
#if DEBUG
        var overrideBase = Environment.GetEnvironmentVariable(ServerUrlVariable);
        if (!string.IsNullOrWhiteSpace(overrideBase)) return overrideBase.TrimEnd('/') + new Uri(url).PathAndQuery;
#endif
        return url;
    }

    /// <summary>An update download must be https and come from one of the app's own servers.</summary>
    public static bool IsTrustedUrl(string url)
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || uri.Scheme != Uri.UriSchemeHttps) return false;
        var hosts = TrustedHosts.Select(h => new Uri(ServerUrl("https://" + h + "/")).Host);
        return hosts.Contains(uri.Host, StringComparer.OrdinalIgnoreCase);
    }
}
