namespace BitCheck.Services;

/// <summary>
/// Where the app lives and which servers it talks to.
/// </summary>
public static class AppConfig
{
    /// <summary>
    /// Points every server address at another base address (scheme, host and port), for example
    /// http://127.0.0.1:5000 for a local test server. Unset, each address stays as written.
    /// </summary>
    public const string ServerUrlVariable = "BITCHECK_SERVER_URL";

    /// <summary>The exe's folder: portable.tag, service.tag, service.lic and blocked.tag live here.</summary>
    public static string BaseDirectory => AppContext.BaseDirectory;

    /// <summary>The hosts the app itself talks to.</summary>
    private static readonly string[] TrustedHosts =
        { "license.example", "updates.example", "backup-api.example", "reports.example" };

    /// <summary>
    /// The given server address, moved to the base address in BITCHECK_SERVER_URL when it is set.
    /// </summary>
    public static string ServerUrl(string url)
    {
        var overrideBase = Environment.GetEnvironmentVariable(ServerUrlVariable);
        if (string.IsNullOrWhiteSpace(overrideBase)) return url;
        var u = new Uri(url);
        return overrideBase.TrimEnd('/') + u.PathAndQuery;
    }

    /// <summary>An update download must be https and come from one of the app's own servers.</summary>
    public static bool IsTrustedUrl(string url)
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || uri.Scheme != Uri.UriSchemeHttps) return false;
        var hosts = TrustedHosts.Select(h => new Uri(ServerUrl("https://" + h + "/")).Host);
        return hosts.Contains(uri.Host, StringComparer.OrdinalIgnoreCase);
    }
}
