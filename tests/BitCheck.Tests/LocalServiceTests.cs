using BitCheck.Services;

namespace BitCheck.Tests;

public class ExportServiceTests
{
    private const string Key = "111111-222222-333333-444444-555555-666666-777777-888888";

    [Theory]
    [InlineData("PL", "<html lang=\"pl\">", "Klucz odzyskiwania BitLocker", "Identyfikator klucza: -")]
    [InlineData("en", "<html lang=\"en\">", "BitLocker recovery key", "Key ID: -")]
    public void Generate_WritesHtmlAndTextInTheLanguage(string lang, string htmlTag, string header, string noIdLine)
    {
        var html = ExportService.GenerateHtml("C:\\", Key, null, "PC1", lang, false);
        Assert.Contains(htmlTag, html);
        Assert.Contains($"<h1>{header}</h1>", html);
        Assert.Contains($"<title>{header} - C:</title>", html);   // trailing backslash trimmed

        var text = ExportService.GenerateText("C:", Key, null, "PC1", lang);
        Assert.StartsWith(header, text);
        Assert.Contains(noIdLine, text);
        Assert.Contains(Key, text);
    }

    [Fact]
    public void GenerateHtml_ShortensKeyIdAndEncodesValues()
    {
        var html = ExportService.GenerateHtml("D:", "<key>", "{1a2b3c4d-0000-1111-2222-333344445555}", "<PC & \"1\">", "EN", false);
        Assert.Contains(">1A2B3C4D</td>", html);
        Assert.Contains(">1A2B3C4D-0000-1111-2222-333344445555</td>", html);
        Assert.Contains("&lt;PC &amp; &quot;1&quot;&gt;", html);
        Assert.Contains("<div class=\"key\">&lt;key&gt;</div>", html);
        Assert.DoesNotContain("<PC", html);
        Assert.Contains("Key ID: 1A2B3C4D-0000-1111-2222-333344445555",
            ExportService.GenerateText("D:", Key, "{1a2b3c4d-0000-1111-2222-333344445555}", "PC1", "EN"));
    }

    [Fact]
    public void GenerateHtml_AddsPrintScriptOnlyWhenAsked()
    {
        Assert.Contains("window.print()", ExportService.GenerateHtml("C:", Key, null, "PC1", "PL", true));
        Assert.DoesNotContain("<script", ExportService.GenerateHtml("C:", Key));
    }
}

public class LocalizationServiceTests
{
    [Theory]
    [InlineData("en", "EN", "Cancel")]
    [InlineData(null, "PL", "Anuluj")]   // anything but EN falls back to Polish
    public void SetLanguage_NormalisesAndFallsBackToPolish(string? lang, string current, string cancel)
    {
        var loc = new LocalizationService(lang!);
        Assert.Equal(current, loc.CurrentLanguage);
        Assert.Equal(cancel, loc.GetString("Cancel"));
        Assert.Equal("No.Such.Key", loc.GetString("No.Such.Key"));
    }
}

public class SettingsServiceTests
{
    [Fact]
    public void SaveSettings_SurvivesReload()
    {
        var svc = new SettingsService();
        var s = svc.GetSettings();
        s.BackupEmail = "admin@firma.test";
        s.BackedUpDrives.Add("C:");
        try
        {
            svc.SaveSettings(s);
            Assert.True(File.Exists(TestSupport.AppData("settings.json")));
            var again = new SettingsService().GetSettings();
            Assert.Equal("admin@firma.test", again.BackupEmail);
            Assert.Equal(new[] { "C:" }, again.BackedUpDrives);
        }
        finally { File.Delete(TestSupport.AppData("settings.json")); }
    }
}

public class LogServiceTests
{
    [Fact]
    public void Write_OnlyWhenEnabled()
    {
        var on = $"on-{Guid.NewGuid():N}";
        var off = $"off-{Guid.NewGuid():N}";
        try
        {
            LogService.Info(off);
            LogService.Enabled = true;
            LogService.Warning(on);
            var log = File.ReadAllText(LogService.LogFilePath);
            Assert.Contains($"[WARN] {on}", log);
            Assert.DoesNotContain(off, log);
        }
        finally { LogService.Enabled = false; }
    }
}

public class AppConfigTests
{
    [Theory]
    [InlineData("https://updates.example/files/BitCheck.exe", true)]
    [InlineData("http://updates.example/files/BitCheck.exe", false)]    // not https
    [InlineData("https://updates.example.evil.test/BitCheck.exe", false)] // not one of the app's hosts
    [InlineData("not a url", false)]
    public void IsTrustedUrl_OnlyHttpsToTheAppsOwnHosts(string url, bool trusted)
    {
        Assert.Equal(trusted, AppConfig.IsTrustedUrl(url));
    }
}
