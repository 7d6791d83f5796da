namespace BitCheck.Services;

public interface IUpdateService
{
    Task<UpdateInfo> CheckForUpdatesAsync();
}
