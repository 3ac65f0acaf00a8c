using System;
using System.IO;
using System.IO.Compression;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using welsavo.Upgrader.Helpers;
using welsavo.Upgrader.Managers;
using Xunit;

namespace welsavo.Upgrader.Tests
{
    public class UpgradeTests
    {
        [AvaloniaFact]
        public void FullUpgradeReleasesPackageAboveUpgraderAndWindowShowsFinished()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string installDir = Directory.GetParent(baseDir).Parent.FullName;
            string released = Path.Combine(installDir, "upgrade-test");
            string package = Path.Combine(baseDir, "upgrade.zip");
            Directory.CreateDirectory(released);
            File.WriteAllText(Path.Combine(released, "fis.txt"), "old");
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            {
                foreach (var (name, text) in new[] { ("upgrade-test/fis.txt", "new"), ("upgrade-test/data/settings.json", "{}") })
                {
                    using var writer = new StreamWriter(zip.CreateEntry(name).Open());
                    writer.Write(text);
                }
            }
            try
            {
                TranslationHelper.CurrentLanguageCode = "en-US";
                var window = new MainWindow();
                window.Show();

                UpgradeManager.Instance.RunFullUpgrade();
                Dispatcher.UIThread.RunJobs();

                Assert.Equal("new", File.ReadAllText(Path.Combine(released, "fis.txt")));
                Assert.Equal("{}", File.ReadAllText(Path.Combine(released, "data", "settings.json")));
                Assert.Equal(100, window.FindControl<ProgressBar>("upgradeProgressBar").Value);
                Assert.Equal("Update finished", window.FindControl<TextBlock>("upgradeStatusText").Text);
            }
            finally
            {
                File.Delete(package);
                Directory.Delete(released, true);
            }
        }
    }
}
