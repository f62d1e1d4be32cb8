using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using Microsoft.Practices.Composite.Logging;

namespace BelneLia.RensaVex.Infrastructure
{
    /// <summary>
    /// Names, folders, logger and settings that the program shares from start-up on.
    /// </summary>
    public static class SystemEnvironment
    {
        public const string ApplicationName = "RensaVex";

        /// <summary>
        /// Major.minor of the version in src/AssemblyInfo.cs, which this library carries too.
        /// </summary>
        public static readonly string MajorMinorVersionString = GetMajorMinorVersionString();

        public static readonly string ExternalVersionString = "V" + MajorMinorVersionString;

        /// <summary>
        /// Prefix of the turbo start's named objects and temp file.
        /// </summary>
        public static readonly string AppNameVersionNonDisplay = ApplicationName + MajorMinorVersionString;

        public static readonly ILoggerFacade Logger = new TextLogger(Console.Out);

        public static readonly bool LogAssemblyResolveAttempts = ReadConfigSwitch("LogAssemblyResolveAttempts");

        public static readonly bool LogAssemblyResolveFailures = ReadConfigSwitch("LogAssemblyResolveFailures");

        public static ApplicationSettingsBase ApplicationSettings { get; set; }

        public static CultureInfo SystemCulture { get; set; }

        /// <summary>
        /// The folder of the program's executable, with no trailing separator.
        /// </summary>
        public static string EntryDir
        {
            get { return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location); }
        }

        private static string GetMajorMinorVersionString()
        {
            var version = typeof(SystemEnvironment).Assembly.GetName().Version;
            return version.Major.ToString() + "." + version.Minor.ToString();
        }

        private static bool ReadConfigSwitch(string key)
        {
            return string.Equals(ConfigurationManager.AppSettings[key], "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
