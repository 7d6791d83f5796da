using BitCheck.Services;

namespace BitCheck.Tests;

public class UpdateServiceTests
{
    [Theory]
    [InlineData("99.0", true)]
    [InlineData("6.3.1", false)]   // missing parts count as 0
    public async Task CheckForUpdates_ComparesLatestVersion(string latest, bool available)
    {
        using var server = new FakeServer(200,
            "{\"version\":{\"latest_version\":\"" + latest + "\",\"download_url\":\"https://updates.test/b.exe\",\"changelog\":\"Fixes\"}}");
        var info = await new UpdateService().CheckForUpdatesAsync();
        Assert.True(info.IsPingSuccess);
        Assert.Equal(available, info.UpdateAvailable);
        Assert.Equal(latest, info.LatestVersion);
        Assert.Equal("https://updates.test/b.exe", info.DownloadUrl);
        Assert.Equal("/bitcheck/api.php?action=ping", server.Requests.Single().Url);
        Assert.Equal(UpdateService.CURRENT_VERSION, server.Sent(0).GetProperty("version").GetString());
    }

    [Fact]
    public async Task CheckForUpdates_ReadsBlockAndNotification()
    {
        using var server = new FakeServer(200, "{\"blocked\":true,\"reason\":\"Licence misuse\"," +
            "\"notification\":{\"id\":\"n7\",\"title\":\"Hello\",\"body\":\"Read me\",\"url\":\"https://news.test/7\"}}");
        var info = await new UpdateService().CheckForUpdatesAsync();
        Assert.True(info.IsBlocked);
        Assert.Equal("Licence misuse", info.BlockedReason);
        Assert.Equal(("n7", "Hello", "Read me", "https://news.test/7"),
            (info.RemoteMessageId, info.RemoteMessageTitle, info.RemoteMessageBody, info.RemoteMessageUrl));
        Assert.False(info.UpdateAvailable);
    }

    [Theory]
    [InlineData("not json", false)]
    [InlineData("{\"blocked\":\"yes\",\"version\":{\"latest_version\":\"99.0\"}}", true)]   // wrong type after parsing
    public async Task CheckForUpdates_BrokenBody_OffersNoUpdate(string answer, bool pingSuccess)
    {
        using var server = new FakeServer(200, answer);
        var info = await new UpdateService().CheckForUpdatesAsync();
        Assert.Equal(pingSuccess, info.IsPingSuccess);
        Assert.False(info.UpdateAvailable);
        Assert.Equal(UpdateService.CURRENT_VERSION, info.LatestVersion);
    }

    [Fact]
    public async Task AcknowledgeNotification_SendsIdAndReadsStatus()
    {
        using var server = new FakeServer(200, "{}");
        var svc = new UpdateService();
        Assert.True(await svc.AcknowledgeNotificationAsync(" "));   // empty id: nothing to send
        Assert.Empty(server.Requests);

        Assert.True(await svc.AcknowledgeNotificationAsync("n7"));
        Assert.Equal("/bitcheck/api.php?action=notification_seen", server.Requests.Single().Url);
        Assert.Equal("n7", server.Sent(0).GetProperty("notif_id").GetString());

        server.Status = 500;
        Assert.False(await svc.AcknowledgeNotificationAsync("n7"));
    }
}

public class EmailBackupServiceTests
{
    [Theory]
    [InlineData("{\"success\":true}", true, null)]
    [InlineData("{\"success\":false,\"error\":\"Mailbox unavailable\"}", false, "Mailbox unavailable")]
    public async Task SendBackupEmail_ReadsAnswer(string answer, bool ok, string? error)
    {
        using var server = new FakeServer(200, answer);
        var result = await new EmailBackupService().SendBackupEmailAsync("a@firma.test", "PC1", "C:", "111111-222222", "hash1", null);
        Assert.Equal((ok, error), result);
        Assert.Equal("/bitcheck/api.php?action=email_backup", server.Requests.Single().Url);
        var sent = server.Sent(0);
        Assert.Equal("111111-222222", sent.GetProperty("recovery_key").GetString());
        Assert.Equal("PL", sent.GetProperty("lang").GetString());
    }
}
