// Stand-in for the main application's FisTools library: releases the upgrade package.
using System;
using System.IO;
using System.IO.Compression;

namespace FisTools
{
    public class UpgradeCenter
    {
        /// <summary>
        /// Extracts upgrade.zip from the upgrader's folder into the folder above it, overwriting
        /// files, and reports the fraction of entries done after each entry.
        /// </summary>
        public void ExecuteFullUpgrade(Action<string> log, Action<double> progress)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string package = Path.Combine(baseDir, "upgrade.zip");
            if (!File.Exists(package))
            {
                log(package + " not found, nothing to release");
                return;
            }
            string target = Directory.GetParent(baseDir).Parent.FullName;
            using (var zip = ZipFile.OpenRead(package))
            {
                int done = 0;
                foreach (var entry in zip.Entries)
                {
                    string path = Path.Combine(target, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    if (entry.Name.Length > 0)
                    {
                        entry.ExtractToFile(path, true);
                    }
                    log("Released " + path);
                    progress((double)++done / zip.Entries.Count);
                }
            }
        }
    }
}
