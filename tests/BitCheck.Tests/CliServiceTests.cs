using System.Text.Json;
using BitCheck.Services;

namespace BitCheck.Tests;

public class CliServiceTests
{
    private static string TempJson() => Path.Combine(Path.GetTempPath(), $"bitcheck-cli-{Guid.NewGuid():N}.json");

    [Fact]
    public void Run_WithoutJsonOut_ExitsTwoAndWritesNothing()
    {
        Assert.Equal(2, CliService.Run(new[] { "BitCheck.exe", "--cli", "status" }, elevated: true));
        Assert.Equal(2, CliService.Run(new[] { "BitCheck.exe", "--cli", "status", "--out", "x.txt" }, elevated: true));
    }

    [Fact]
    public void Run_NotElevated_WritesNotAdmin()
    {
        var path = TempJson();
        try
        {
            Assert.Equal(1, CliService.Run(new[] { "BitCheck.exe", "--cli", "status", "--out", path }, elevated: false));
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            Assert.False(doc.RootElement.GetProperty("ok").GetBoolean());
            Assert.Equal("not_admin", doc.RootElement.GetProperty("err").GetString());
        }
        finally { File.Delete(path); }
    }
}
