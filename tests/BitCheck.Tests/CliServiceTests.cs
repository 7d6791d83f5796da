using System.Diagnostics;
using System.Text.Json;
using BitCheck.Services;

namespace BitCheck.Tests;

public class CliServiceTests
{
    private static string TempJson() => Path.Combine(Path.GetTempPath(), $"bitcheck-cli-{Guid.NewGuid():N}.json");

    [Fact]
    public void Run_WithoutJsonOut_ExitsTwoAndWritesNothing()
    {
        var txt = Path.ChangeExtension(TempJson(), ".txt");
        Assert.Equal(2, CliService.Run(new[] { "BitCheck.exe", "--cli", "status" }, elevated: true));
        Assert.Equal(2, CliService.Run(new[] { "BitCheck.exe", "--cli", "status", "--out", txt }, elevated: true));
        Assert.False(File.Exists(txt));
    }

    [Theory]
    [InlineData(false, "status", null, "not_admin")]   // the admin check comes first
    [InlineData(true, "key", "C:\\", "bad_drive")]     // only "X:" is a drive
    [InlineData(true, "wipe", "C:", "bad_op")]
    public void Run_RejectedCall_WritesErrorCodeAndExitsOne(bool elevated, string op, string? drive, string err)
    {
        var path = TempJson();
        var args = new List<string> { "BitCheck.exe", "--cli", op, "--out", path };
        if (drive != null) args.AddRange(new[] { "--drive", drive });
        try
        {
            Assert.Equal(1, CliService.Run(args.ToArray(), elevated));
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            Assert.False(doc.RootElement.GetProperty("ok").GetBoolean());
            Assert.Equal(err, doc.RootElement.GetProperty("err").GetString());
        }
        finally { File.Delete(path); }
    }

    [Fact]
    public void Run_ResultCannotBeWritten_ExitsThree()
    {
        var path = Path.Combine(Path.GetTempPath(), $"bitcheck-missing-{Guid.NewGuid():N}", "out.json");
        Assert.Equal(3, CliService.Run(new[] { "BitCheck.exe", "--cli", "status", "--out", path }, elevated: false));
    }

    /// <summary>The app's own start (Main): --cli runs the CLI without a window; here it is not elevated.</summary>
    [Fact]
    public void AppStart_CliRoute_WritesNotAdmin()
    {
        var dll = Directory.GetFiles(Path.Combine(TestSupport.RepoRoot, "src", "bin"), "BitCheck.dll", SearchOption.AllDirectories)
            .OrderByDescending(File.GetLastWriteTimeUtc).First();
        var path = TempJson();
        var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var a in new[] { dll, "--cli", "status", "--out", path }) psi.ArgumentList.Add(a);
        try
        {
            using var p = Process.Start(psi)!;
            p.WaitForExit(60_000);
            Assert.Equal(1, p.ExitCode);
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            Assert.Equal("not_admin", doc.RootElement.GetProperty("err").GetString());
        }
        finally { File.Delete(path); }
    }
}
