namespace BitCheck.Models;

public enum LicenseType { Free, Pro, Ultra }
