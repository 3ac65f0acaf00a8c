// Stand-in for the main application's FisTools library: ends and starts processes.
using System;
using System.Diagnostics;
using System.IO;

namespace FisTools
{
    public class LoaderCenter
    {
        /// <summary>
        /// Ends every running process of that name. The bool is taken to mean "with the processes
        /// it started"; the calling process is ended alone, so that what it just started lives on.
        /// </summary>
        public void KillProcessWithGivenName(string name, bool entireProcessTree)
        {
            Process self = null;
            foreach (var process in Process.GetProcessesByName(name))
            {
                if (process.Id == Environment.ProcessId)
                {
                    self = process;
                    continue;
                }
                using (process)
                {
                    process.Kill(entireProcessTree);
                    process.WaitForExit();
                }
            }
            self?.Kill();
        }

        /// <summary>
        /// Starts the file as a process, with its folder as the working folder.
        /// </summary>
        public void StartProcessDirectly(string file)
        {
            Process.Start(new ProcessStartInfo(file)
            {
                WorkingDirectory = Path.GetDirectoryName(file),
                UseShellExecute = false
            })?.Dispose();
        }
    }
}
