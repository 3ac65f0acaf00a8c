using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using welsavo.Upgrader.Helpers;
using welsavo.Upgrader.Managers;

namespace welsavo.Upgrader;

class Program
{
    // Initialization code. Don't use any Avalonia, third-party APIs or any
    // SynchronizationContext-reliant code before AppMain is called: things aren't initialized
    // yet and stuff might break.
    [STAThread]
    public static void Main(string[] args)
    {
        //判断是否语言包是否已经设置为中文
        var path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppStorage"), "configed_language_local.conf");

        // Without a saved setting, the OS UI culture name is used, such as "en-US". Codes with no
        // matching language file show raw keys.
        if (!File.Exists(path))
        {
            TranslationHelper.CurrentLanguageCode = System.Globalization.CultureInfo.CurrentUICulture.Name;
        }
        else
        {
            // Trim drops a trailing newline so the code can match the dictionary key exactly.
            TranslationHelper.CurrentLanguageCode = File.ReadAllText(path, Encoding.UTF8).Trim();
        }
        // The upgrade starts before the window exists. Progress raised before MainWindow
        // subscribes reaches no handler.
        Task.Run(() =>
        {
            UpgradeManager.Instance.RunFullUpgrade();
        });

        // This blocks until the desktop lifetime ends.
        BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
    }

    // Avalonia configuration, don't remove; also used by visual designer.
    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .LogToTrace();
}
