using Avalonia;
using Avalonia.Headless;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(welsavo.Upgrader.Tests.TestAppBuilder))]
// The tests set TranslationHelper.CurrentLanguageCode, which is shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace welsavo.Upgrader.Tests
{
    public class TestAppBuilder
    {
        public static AppBuilder BuildAvaloniaApp()
            => AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }
}
