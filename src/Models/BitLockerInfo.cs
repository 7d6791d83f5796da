namespace BitCheck.Models;

/// <summary>BitLocker state of one volume as read by BitLockerService.</summary>
public class BitLockerInfo
{
    public string DriveLetter { get; set; } = "";
    /// <summary>Stays "Off" until a status is read.</summary>
    public string ProtectionStatus { get; set; } = "Off";
    public bool IsEncrypted { get; set; }
    public bool IsEncrypting { get; set; }
    public bool IsDecrypting { get; set; }
    public double EncryptionPercentage { get; set; }
    public string? EncryptionMethod { get; set; }
    public string RecoveryKey { get; set; } = "";
    public string? RecoveryKeyId { get; set; }
    public bool HasKeyAccess { get; set; }
    public bool IsInitializing { get; set; }
    public bool StatusUnknown { get; set; }
}
