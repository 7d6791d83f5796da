using Microsoft.Windows.AppNotifications;
using Microsoft.Windows.AppNotifications.Builder;

namespace BitCheck.Helpers;

/// <summary>
/// Windows toasts through the Windows App SDK's app notifications. Each button carries an "action"
/// argument and the notification's data (such as "drive"); a click hands those arguments to the
/// callback given to Initialize.
/// </summary>
internal static class NotificationService
{
    private static bool _ready;

    public static void Initialize(Action<IDictionary<string, string>> onInvoked)
    {
        try
        {
            if (!AppNotificationManager.IsSupported()) return;
            // The handler must be attached before Register.
            AppNotificationManager.Default.NotificationInvoked += (s, e) => onInvoked(e.Arguments);
            AppNotificationManager.Default.Register();
            _ready = true;
        }
        catch (Exception ex)
        {
            Services.LogService.Warning($"App notifications unavailable: {ex.Message}");
        }
    }

    /// <summary>False when no toast could be shown, so the caller can fall back to the tray balloon.</summary>
    public static bool Show(string title, string body, string tag, IDictionary<string, string>? data,
        (string text, string arg)[] buttons)
    {
        if (!_ready) return false;
        try
        {
            var builder = new AppNotificationBuilder().AddText(title).AddText(body).SetTag(tag);
            foreach (var (key, value) in data ?? new Dictionary<string, string>())
                builder.AddArgument(key, value);
            foreach (var (text, arg) in buttons)
            {
                var button = new AppNotificationButton(text).AddArgument("action", arg);
                foreach (var (key, value) in data ?? new Dictionary<string, string>())
                    button.AddArgument(key, value);
                builder.AddButton(button);
            }
            var notification = builder.BuildNotification();
            AppNotificationManager.Default.Show(notification);
            return notification.Id != 0;
        }
        catch (Exception ex)
        {
            Services.LogService.Warning($"Toast failed: {ex.Message}");
            return false;
        }
    }
}
