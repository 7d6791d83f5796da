/*
 * Holds one drive's display and BitLocker-style encryption state for the UI. Text fields start
 * with placeholder or default strings instead of null, so a view can bind them before any value is
 * filled in.
 */
namespace BitCheck.Models;

public class DriveInfo
{
    public string Letter { get; set; } = "";
    public string Name { get; set; } = "";
    public string Type { get; set; } = "Dysk lokalny";
    public string FileSystem { get; set; } = "NTFS";
    public string Size { get; set; } = "---";

    /// <summary>
    /// Status values are kept as free text, not enums, so any string a caller assigns is stored as
    /// is.
    /// </summary>
    public string ProtectionStatus { get; set; } = "Off";
    public string ConversionStatus { get; set; } = "Niezaszyfrowany";
    public string TpmVersion { get; set; } = "---";
    public string EncryptionType { get; set; } = "---";

    /// <summary>
    /// These flags are independent setters; nothing here keeps them consistent with each other or
    /// with the status strings above.
    /// </summary>
    public bool IsEncrypted { get; set; }
    public bool IsEncrypting { get; set; }
    public bool IsDecrypting { get; set; }
    public double EncryptionPercentage { get; set; }
    public bool IsInitializing { get; set; }
    public bool StatusUnknown { get; set; }
    public bool IsSystemDrive { get; set; }
    public bool IsRemovable { get; set; }
    public bool HasBackup { get; set; }
    public string RecoveryKey { get; set; } = "";
    public string RecoveryKeyId { get; set; } = "";
    public string LastBackupDate { get; set; } = "---";
}
