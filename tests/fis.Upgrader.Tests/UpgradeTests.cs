/*
 * Runs the full upgrade against an upgrade.zip written into the test's base folder and checks what
 * lands on disk. The first test releases a package over an existing file with the main window
 * shown, then checks file contents, progress bar and status text. The second test blocks a
 * progress handler past the fallback and checks that completion comes only after the last file
 * exists. Both tests delete the package and released files in finally.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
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
            // The old content makes the later check prove that extraction overwrites.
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
                // Runs queued dispatcher work, so UI updates posted during the upgrade reach the
                // window before the asserts.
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

        [Fact]
        public void UpgradeLongerThanFallbackIsCompletedOnlyAfterAllFilesAreReleased()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string last = Path.Combine(Directory.GetParent(baseDir).Parent.FullName, "upgrade-slow.txt");
            string package = Path.Combine(baseDir, "upgrade.zip");
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            {
                // A trailing slash makes a folder entry with an empty Name, which is created but
                // not extracted; two entries make the fraction go 0.5, then 1.0.
                zip.CreateEntry("upgrade-slow-dir/");
                zip.CreateEntry("upgrade-slow.txt");
            }
            try
            {
                // A fresh manager, as the program has one per run; holding the first progress
                // report keeps the upgrade running past the 45-second fallback.
                var manager = (UpgradeManager)Activator.CreateInstance(typeof(UpgradeManager), true);
                bool? releasedAtCompletion = null;
                manager.OnUpgradeProgressChanged += (sender, progress) =>
                {
                    if (progress == 0.5)
                    {
                        Thread.Sleep(47 * 1000);
                    }
                    // Only the first completion report is recorded, so a later one cannot replace
                    // the result.
                    if (progress >= 1.0 && releasedAtCompletion == null)
                    {
                        releasedAtCompletion = File.Exists(last);
                    }
                };

                manager.RunFullUpgrade();

                Assert.True(releasedAtCompletion);
            }
            finally
            {
                File.Delete(package);
                File.Delete(last);
                // A plain Delete suffices because the folder stays empty.
                Directory.Delete(Path.Combine(Path.GetDirectoryName(last), "upgrade-slow-dir"));
            }
        }
    }
}
