using System.Text.Json;
using BitCheck.Services;

namespace BitCheck.Tests;

public class LicenseServiceTests : IDisposable
{
    private static readonly string LicenseFile = TestSupport.AppData("license.json");

    public LicenseServiceTests() => File.Delete(LicenseFile);
    public void Dispose() => File.Delete(LicenseFile);

    [Fact]
    public void GetStoredLicense_NoFile_IsFree()
    {
        Assert.False(new LicenseService().GetStoredLicense().IsPro);
    }

    [Fact]
    public void GetStoredLicense_ProFileWithForgedSignature_IsFree()
    {
        File.WriteAllText(LicenseFile, JsonSerializer.Serialize(new LicenseInfo
        {
            IsPro = true, Email = "a@firma.test", LicenseKey = "K-1", PackageName = "PRO",
            LastVerifiedDate = new DateTime(2025, 1, 2, 3, 4, 5), Signature = "0123456789abcdef",
        }));
        Assert.False(new LicenseService().GetStoredLicense().IsPro);
    }

    [Fact]
    public void GetStoredLicense_ServiceModeBlocked_IsFree()
    {
        string[] files = { "service.tag", "service.lic", "blocked.tag" };
        try
        {
            // blocked.tag (the remote kill switch) wins over a legacy service.lic.
            File.WriteAllText(TestSupport.BesideExe("service.tag"), "");
            File.WriteAllText(TestSupport.BesideExe("service.lic"), "{\"Email\":\"a@firma.test\"}");
            File.WriteAllText(TestSupport.BesideExe("blocked.tag"), "");
            Assert.False(new LicenseService().GetStoredLicense().IsPro);
        }
        finally { foreach (var f in files) File.Delete(TestSupport.BesideExe(f)); }
    }

    [Fact]
    public async Task ActivateLicense_Refused_ReturnsErrorAndStaysFree()
    {
        using var server = new FakeServer(200, "{\"success\":false,\"error\":\"Invalid license key\"}");
        var svc = new LicenseService();
        var (ok, error) = await svc.ActivateLicenseAsync("a@firma.test", "BAD-KEY", "hash1");
        Assert.False(ok);
        Assert.Equal("Invalid license key", error);
        Assert.Equal("/bitcheck/api.php?action=activate", server.Requests.Single().Url);
        Assert.Equal("BAD-KEY", server.Sent(0).GetProperty("license_key").GetString());
        Assert.False(svc.GetStoredLicense().IsPro);
        Assert.False(File.Exists(LicenseFile));
    }

    [Theory]
    [InlineData(200, "{\"success\":true}", true)]
    [InlineData(500, "{\"success\":true}", false)]   // HTTP error
    [InlineData(200, "<html>oops</html>", false)]    // not JSON
    public async Task BackupKeyAndReportDrives_SendPayloadAndReadAnswer(int status, string answer, bool expected)
    {
        using var server = new FakeServer(status, answer);
        var svc = new LicenseService();
        Assert.Equal(expected, await svc.BackupKeyAsync("hash1", "C:", "111111-222222", "cloud", "PC1", "a@firma.test"));
        Assert.Equal(expected, await svc.ReportDrivesAsync("hash1", "PC1", null!, "6.3.1.0", new List<DriveStatusReport>
        {
            new() { DriveLetter = "C:", IsEncrypted = true, HasKey = true, RecoveryKey = "111111-222222" },
            new() { DriveLetter = "D:", IsEncrypted = false, HasKey = false, RecoveryKey = "999999" },
        }));

        Assert.Equal("/bitcheck/api.php?action=backup", server.Requests[0].Url);
        var backup = server.Sent(0);
        Assert.Equal("hash1", backup.GetProperty("machine_hash").GetString());
        Assert.Equal("C:", backup.GetProperty("drive_letter").GetString());
        Assert.Equal("111111-222222", backup.GetProperty("recovery_key").GetString());
        Assert.Equal("cloud", backup.GetProperty("status").GetString());
        Assert.Equal("a@firma.test", backup.GetProperty("email").GetString());

        Assert.Equal("/bitcheck/api.php?action=report_drives", server.Requests[1].Url);
        var report = server.Sent(1);
        Assert.Equal("", report.GetProperty("email").GetString());
        var drives = report.GetProperty("drives");
        Assert.Equal(1, drives[0].GetProperty("is_encrypted").GetInt32());
        Assert.Equal("111111-222222", drives[0].GetProperty("recovery_key").GetString());
        Assert.Equal(0, drives[1].GetProperty("has_key").GetInt32());
        Assert.Equal("", drives[1].GetProperty("recovery_key").GetString());   // no key without HasKey
    }

    [Fact]
    public async Task ReportDrives_NoDrives_SendsNothing()
    {
        using var server = new FakeServer(200, "{\"success\":true}");
        Assert.False(await new LicenseService().ReportDrivesAsync("hash1", "PC1", "", "6.3.1.0", new List<DriveStatusReport>()));
        Assert.Empty(server.Requests);
    }

    [Theory]
    [InlineData("{\"checkout_url\":\"https://pay.test/s/1\"}", true, "https://pay.test/s/1", null)]
    [InlineData("{\"success\":false,\"error\":\"Unknown product\"}", false, null, "Unknown product")]
    public async Task GetCheckoutUrl_ReadsUrlOrError(string answer, bool ok, string? url, string? diag)
    {
        using var server = new FakeServer(200, answer);
        var result = await new LicenseService().GetCheckoutUrlAsync("hash1", "a@firma.test", "bogus");
        Assert.Equal((ok, url, diag), result);
        Assert.Equal("/payments/index.php?action=checkout", server.Requests.Single().Url);
        Assert.Equal("bitcheck_pro", server.Sent(0).GetProperty("product").GetString());   // unknown product falls back
    }
}
