namespace BitCheck.Services;

public interface ILicenseService
{
    LicenseInfo GetStoredLicense();
}
