using Windows.ApplicationModel;
using Windows.System;

namespace BitCheck.Helpers;

/// <summary>
/// Updates of the Store build: the Store installs them, so this opens BitCheck's Store page.
/// Throws where that can't be done (e.g. an unpackaged build), so the caller can say so.
/// </summary>
internal static class StoreUpdateService
{
    public static async Task CheckForUpdatesAsync()
    {
        var page = new Uri("ms-windows-store://pdp/?PFN=" + Package.Current.Id.FamilyName);
        if (!await Launcher.LaunchUriAsync(page))
            throw new InvalidOperationException("The Microsoft Store could not be opened.");
    }
}
