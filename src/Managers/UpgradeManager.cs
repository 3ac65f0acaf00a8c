/*
 * Runs a full upgrade and reports its progress to subscribers of OnUpgradeProgressChanged.
 * Progress from the upgrade call and from a background timer both pass through OnProgressChanged,
 * which drops any value lower than the last one reported. Reaching 1.0 starts fis.exe from two
 * levels above the base directory and then kills processes named "fis.Upgrader". A
 * ManualResetEventSlim holds the timer's final report until the upgrade call has returned.
 */
using FisTools;
using System;
using System.Threading;
using System.Threading.Tasks;
using welsavo.Upgrader.Helpers;
using System.IO;

namespace welsavo.Upgrader.Managers
{
    internal class UpgradeManager
    {
        private static UpgradeManager _instance;
        public event EventHandler<double> OnUpgradeProgressChanged;
        /// <summary>
        /// Highest progress reported so far; both the timer task and the upgrade callback read and
        /// write it.
        /// </summary>
        private double _lastProgress = 0;
        private readonly ManualResetEventSlim _upgradeEnded = new ManualResetEventSlim();

        public static UpgradeManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UpgradeManager();
                }
                return _instance;
            }
        }

        private UpgradeManager() { }

        public void RunFullUpgrade()
        {
            // Timed fallback: progress reaches 0.98 after 30 seconds and 1.0 after 45, or once the
            // upgrade has ended if that takes longer; 1.0 is not reported twice.
            Task.Run(() =>
            {
                Thread.Sleep(30 * 1000);
                OnProgressChanged(0.98);

                Thread.Sleep(15 * 1000);
                _upgradeEnded.Wait();
                if (_lastProgress < 1.0)
                {
                    OnProgressChanged(1.0);
                }
            });


            try
            {
                // Processes named "fis" are killed before the upgrade runs.
                ToolManager.Instance.LoaderCenter.KillProcessWithGivenName("fis", true);
                ToolManager.Instance.UpgradeCenter.ExecuteFullUpgrade(Logger.WriteLine, OnProgressChanged);
            }
            finally
            {
                // Set in finally so the timer task stops waiting and can report 1.0 even when the
                // upgrade throws.
                _upgradeEnded.Set();
            }
        }

        private void OnProgressChanged(double progress)
        {
            // Equal values pass; after the timer's 0.98, a later 0.5 from the upgrade is logged
            // and ignored.
            if (_lastProgress > progress)
            {
                Logger.WriteLine($"{progress} is returned ");
                return;
            }
            _lastProgress = progress;
            OnUpgradeProgressChanged?.Invoke(null, progress);
            if (progress >= 1.0)
            {
                Task.Run(() =>
                {
                    try
                    {
                        Thread.Sleep(1000);
                        string curDir = AppDomain.CurrentDomain.BaseDirectory;
                        Logger.WriteLine("Current dir is" + curDir);
                        // For a base directory of "C:\a\b\", GetParent trims the trailing
                        // separator to "C:\a\b", and Parent gives "C:\a".
                        string fisDir = Directory.GetParent(curDir).Parent.FullName;
                        Logger.WriteLine("fis dir is" + fisDir);
                        string file = Path.Combine(fisDir, "fis.exe");
                        // A missing file is only logged; the start is still attempted.
                        if (!File.Exists(file))
                        {
                            Logger.WriteLine(file + " not exist");
                        }
                        Logger.WriteLine("Full name is" + file);
                        ToolManager.Instance.LoaderCenter.StartProcessDirectly(file);
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLine($"Exception happened {e} ");
                    }
                    finally
                    {
                        // Runs even when starting the process failed.
                        ToolManager.Instance.LoaderCenter.KillProcessWithGivenName("fis.Upgrader", true);
                    }
                });
            }
            else
            {
                Logger.WriteLine($"Current progress is {progress} ");
            }
        }
    }
}
