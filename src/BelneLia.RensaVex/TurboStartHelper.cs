using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using BelneLia.RensaVex.Infrastructure;
using Microsoft.Win32;

namespace BelneLia.RensaVex
{
    /// <summary>
    /// Turbo start keeps a hidden, pre-started instance of the program that later launches hand
    /// their files to.
    /// </summary>
    public static class TurboStartHelper
    {
        private static readonly string SettingKey = @"HKEY_CURRENT_USER\Software\BelneLia\RensaVex\" + SystemEnvironment.MajorMinorVersionString;

        /// <summary>
        /// Held for the life of the first turbo instance, so later ones see it is up.
        /// </summary>
        private static Mutex _turboStartMutex;

        public static int GetTurboStartSetting()
        {
            var value = Registry.GetValue(SettingKey, "TurboStart", 0);
            return value is int ? (int)value : 0;
        }

        public static void SetTurboStartSetting(int value)
        {
            Registry.SetValue(SettingKey, "TurboStart", value, RegistryValueKind.DWord);
        }

        public static string GetTurboOpenTempFilePath()
        {
            return Path.Combine(Path.GetTempPath(), SystemEnvironment.AppNameVersionNonDisplay + "TurboOpen.txt");
        }

        /// <summary>
        /// Starts the hidden turbo instance: the program's own executable with /tstart.
        /// </summary>
        public static void StartNewTurboApp()
        {
            Process.Start(Assembly.GetEntryAssembly().Location, "/tstart");
        }

        /// <summary>
        /// False for the first turbo instance, which keeps the mark from then on; true for every
        /// later one while that instance is up or starting up.
        /// </summary>
        public static bool TurboStartingUp()
        {
            bool createdNew;
            var mutex = new Mutex(true, SystemEnvironment.AppNameVersionNonDisplay + "TurboStartMutex", out createdNew);
            if (createdNew)
            {
                _turboStartMutex = mutex;
                return false;
            }
            mutex.Close();
            return true;
        }

        /// <summary>
        /// Asks a running turbo instance to shut down; does nothing when none runs.
        /// </summary>
        public static void CloseTurboApp()
        {
            EventWaitHandle closeEvent;
            if (EventWaitHandle.TryOpenExisting(SystemEnvironment.AppNameVersionNonDisplay + "TurboCloseEvent", out closeEvent))
            {
                closeEvent.Set();
                closeEvent.Close();
            }
        }
    }
}
