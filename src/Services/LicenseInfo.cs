/*
 * Holds PRO license data as plain settable properties: the PRO flag, email, key, package name,
 * last verification date and signature.
 */
namespace BitCheck.Services;

/// <summary>Dane licencji PRO</summary>
public class LicenseInfo
{
    public bool IsPro { get; set; }
    public string? Email { get; set; }
    public string? LicenseKey { get; set; }
    public string? PackageName { get; set; }
    public DateTime LastVerifiedDate { get; set; }
    public string? Signature { get; set; }
}
