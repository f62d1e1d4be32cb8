using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using BelneLia.RensaVex.Infrastructure;

[assembly: InternalsVisibleTo("RensaVex.Tests")]

namespace BelneLia.RensaVex
{
    /// <summary>
    /// Start-up after App: the main window, the turbo instance that later launches hand their
    /// files to, registration runs and exit.
    /// </summary>
    public static class ApplicationHelper
    {
        public delegate void DoCloseSplash();

        public delegate void SplashStatus(string message);

        public static bool _isSplashVisible;
        public static bool _amITurboStart;
        public static bool _forceTurboStart;
        public static bool _IsRegUnregSrv;

        private static readonly string[] RegistrationSwitches = { "/regserver", "/regserverquietly", "/unregserver", "/unregserverquietly" };

        // Kept for the life of the turbo instance, which waits on them.
        private static EventWaitHandle _turboStartEvent;
        private static EventWaitHandle _turboCloseEvent;

        public static void Run(Application app, DoCloseSplash closeSplash, SplashStatus splashStatus)
        {
            var args = Environment.GetCommandLineArgs();
            // The project holds no COM class, so a registration run has nothing more to do.
            if (args.Any(arg => RegistrationSwitches.Contains(arg, StringComparer.OrdinalIgnoreCase)))
            {
                _IsRegUnregSrv = true;
                closeSplash();
                return;
            }

            splashStatus("Loading " + SystemEnvironment.ApplicationName + "...");
            var window = new Window { Title = SystemEnvironment.ApplicationName };
            app.MainWindow = window;

            if (_amITurboStart)
            {
                // Files queued before the start event existed were opened by the launches that
                // queued them, which went on to start normally.
                File.Delete(TurboStartHelper.GetTurboOpenTempFilePath());
                _turboStartEvent = new EventWaitHandle(false, EventResetMode.AutoReset, SystemEnvironment.AppNameVersionNonDisplay + "TurboStartEvent");
                _turboCloseEvent = new EventWaitHandle(false, EventResetMode.AutoReset, SystemEnvironment.AppNameVersionNonDisplay + "TurboCloseEvent");
                ThreadPool.RegisterWaitForSingleObject(_turboStartEvent, delegate
                {
                    app.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        foreach (var fileName in TakeTurboOpenFiles())
                        {
                            OpenFile(window, fileName);
                        }
                        window.Show();
                        window.Activate();
                    }));
                }, null, Timeout.Infinite, false);
                ThreadPool.RegisterWaitForSingleObject(_turboCloseEvent, delegate
                {
                    app.Dispatcher.BeginInvoke(new Action(() => app.Shutdown()));
                }, null, Timeout.Infinite, true);
            }
            else
            {
                window.Show();
                foreach (var fileName in args.Skip(1).Where(arg => !arg.StartsWith("/")))
                {
                    OpenFile(window, fileName);
                }
            }

            closeSplash();
        }

        public static void OnExit(ExitEventArgs e)
        {
            SystemEnvironment.ApplicationSettings.Save();
        }

        /// <summary>
        /// Reads and deletes the turbo temp file. Each line is one launch, its arguments quoted
        /// and space separated: "a b.hsc" "c.hsc".
        /// </summary>
        internal static List<string> TakeTurboOpenFiles()
        {
            var fileNames = new List<string>();
            string path = TurboStartHelper.GetTurboOpenTempFilePath();
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    foreach (Match quoted in Regex.Matches(line, "\"([^\"]*)\""))
                    {
                        fileNames.Add(quoted.Groups[1].Value);
                    }
                }
                File.Delete(path);
            }
            return fileNames;
        }

        /// <summary>
        /// The program's document views are not part of this project: opening a file puts it at
        /// the top of the recent files and its name in the window title.
        /// </summary>
        private static void OpenFile(Window window, string fileName)
        {
            var settings = SystemEnvironment.ApplicationSettings;
            var recentFiles = settings["MostRecentlyUsedFiles"] as StringCollection ?? new StringCollection();
            recentFiles.Remove(fileName);
            recentFiles.Insert(0, fileName);
            settings["MostRecentlyUsedFiles"] = recentFiles;
            window.Title = SystemEnvironment.ApplicationName + " - " + Path.GetFileName(fileName);
        }
    }
}
