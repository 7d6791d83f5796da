using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using BitCheck.Services;

namespace BitCheck.Tests;

/// <summary>Runs the change calls through stubs/manage-bde.exe (put on PATH by TestSupport).</summary>
public class BitLockerServiceTests : IDisposable
{
    private readonly string _state = Directory.CreateTempSubdirectory("bitcheck-bde-").FullName;
    private readonly BitLockerService _svc = new();

    public BitLockerServiceTests() => Environment.SetEnvironmentVariable("MANAGE_BDE_STATE_DIR", _state);

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("MANAGE_BDE_STATE_DIR", null);
        Directory.Delete(_state, true);
    }

    private void SetState(string drive, string state) => File.WriteAllText(Path.Combine(_state, drive), state);
    private string State(string drive) => File.ReadAllText(Path.Combine(_state, drive)).Trim();

    [Fact]
    public async Task Changes_InvalidDriveLetter_AreRefused()
    {
        Assert.Equal((false, "Invalid drive letter."), await _svc.EncryptDriveAsync("C"));
        Assert.Equal((false, "Invalid drive letter."), await _svc.DecryptDriveAsync("C:; rm"));
        Assert.Equal((false, null, "Invalid drive letter."), await _svc.GenerateRecoveryKeyAsync("CC:"));
    }

    [Theory]
    [InlineData("decrypted", true, "encrypting")]
    [InlineData("encrypted", false, "encrypted")]
    public async Task EncryptDrive_StartsOrReportsError(string before, bool ok, string after)
    {
        SetState("E", before);
        var (success, error) = await _svc.EncryptDriveAsync("E:");
        Assert.Equal(ok, success);
        if (!ok) Assert.StartsWith("ERROR:", error);
        Assert.Equal(after, State("E"));
    }

    [Fact]
    public async Task EncryptDrive_PolishError_IsReadInConsoleCodePage()
    {
        // A Polish manage-bde writes its error in code page 852.
        var bin = Directory.CreateTempSubdirectory("bitcheck-bde-pl-").FullName;
        var message = "BŁĄD: Wolumin E: jest już zaszyfrowany.";
        File.WriteAllBytes(Path.Combine(bin, "error.txt"), CodePagesEncodingProvider.Instance.GetEncoding(852)!.GetBytes(message + "\n"));
        var exe = Path.Combine(bin, "manage-bde.exe");
        File.WriteAllText(exe, $"#!/bin/sh\ncat '{bin}/error.txt' >&2\nexit 1\n");
        File.SetUnixFileMode(exe, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var (path, culture) = (Environment.GetEnvironmentVariable("PATH"), CultureInfo.CurrentCulture);
        Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
        CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
        try
        {
            Assert.Equal((false, message), await _svc.EncryptDriveAsync("E:"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            Environment.SetEnvironmentVariable("PATH", path);
            Directory.Delete(bin, true);
        }
    }

    [Theory]
    [InlineData("encrypted", true, "decrypting")]
    [InlineData("decrypted", false, "decrypted")]
    public async Task DecryptDrive_StartsOrFails(string before, bool ok, string after)
    {
        SetState("E", before);
        Assert.Equal(ok, (await _svc.DecryptDriveAsync("E:\\")).Success);
        Assert.Equal(after, State("E"));
    }

    [Fact]
    public async Task GenerateRecoveryKey_ReturnsNewPasswordOrFails()
    {
        SetState("E", "encrypted");
        var (ok, key, _) = await _svc.GenerateRecoveryKeyAsync("E:");
        Assert.True(ok);
        Assert.Matches(new Regex(@"^\d{6}(-\d{6}){7}$"), key);

        var (okUnknown, keyUnknown, _) = await _svc.GenerateRecoveryKeyAsync("F:");   // no state file: unknown drive
        Assert.False(okUnknown);
        Assert.Null(keyUnknown);
    }

    [Fact]
    public async Task GetDrives_NotElevated_Throws()
    {
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => _svc.GetDrivesAsync());
    }
}
