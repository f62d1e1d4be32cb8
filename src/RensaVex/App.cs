/*
 * Starts the WPF application. Before any window exists, the constructor sets the UI language from
 * the registry, hooks a custom assembly resolver, and reads the command line. The command line
 * decides whether a splash is shown and whether file arguments go to an already running
 * turbo-start instance. The splash is created on a thread-pool thread and shared with the close
 * callback through _splash, _splashClosed and _splashLock, so either side may run first. OnStartup
 * merges a theme, passes the splash callbacks to ApplicationHelper.Run, and shuts down at once for
 * register or unregister runs. The resolver tries a fixed chain of folders and returns null when
 * all of them miss.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using BelneLia.RensaVex;
using System.Threading;
using BelneLia.RensaVex.Infrastructure;
using System.Reflection;
using System.Security;
using Microsoft.Practices.Composite.Logging;
using System.Linq;
using BelneLia.AspenUFS;
using System.Collections.Generic;
using System.Globalization;
using RensaVex.Properties;

namespace RensaVex
{
    public partial class App : Application
    {
        //splash screen is being used to show some simple progress for UI loading and DLL loading
        private static AspenSplashScreen _splash = null;

        // The close callback can run before the splash thread has shown the splash; the flag
        // tells that thread to dismiss it at once.
        private static readonly object _splashLock = new object();
        /// <summary>
        /// Set only under _splashLock and never reset, so once the close callback has run, any
        /// splash shown later is dismissed as soon as it appears.
        /// </summary>
        private static bool _splashClosed = false;

        /// <summary>
        /// Three-letter Windows language codes accepted from the current UI culture; each has a
        /// matching case in ApplyAspenLanguageSelection, and any other code falls back to ENG.
        /// </summary>
        private static readonly List<string> SupportedLanguages = new List<string> { "ENG", "FRA", "ITA", "DEU", "SPA", "JPN", "CHS", "KOR", "RUS", "PTB", "QPS" };

        /// <summary>
        /// Read once during class initialization, before the resolver can run; it is null when the
        /// setup key or value is missing, and then the resolver skips the plugin lookup.
        /// </summary>
        private static readonly string _sharedDirectory = GetSharedDirectory();

        /// <summary>
        /// Matched by substring against a requested assembly's full name; a match is loaded from
        /// the shared plugin folder instead of the application folder.
        /// </summary>
        private static string[] plugins = new string[] { "AOLServiceDLL", "AOLUtils", "AspenOnLine.ProjectData", "AspenOnLine.WindowsClientAppContent", "BelneLia.AspenOnLine.Infrastructure", "BelneLia.AspenOnLine.RemotingHelper", "BelneLia.AspenOnLine.UI.Infrastructure" };

        public App()
        {
            // Runs first so the thread cultures are set before any localized resource is loaded,
            // including the splash's initial status text.
            ApplyAspenLanguageSelection();
            // Hooked before the rest of startup so that assemblies outside the executable's
            // probing path can be found for the whole run.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(currentDomain_AssemblyResolve);

            string turboOpenFile = "";
            string TurboStartParams = "";

            // The splash defaults to visible; a turbo-start setting above zero, or any of the
            // switches below, turns it off.
            ApplicationHelper._isSplashVisible = true;
            if (TurboStartHelper.GetTurboStartSetting() > 0)
            {
                ApplicationHelper._isSplashVisible = false;
                ApplicationHelper._amITurboStart = true;
                // Temp file that collects file arguments for a running turbo instance.
                turboOpenFile = TurboStartHelper.GetTurboOpenTempFilePath();
            }

            var args = Environment.GetCommandLineArgs();
            int i = 0;
            // Switches are compared case-insensitively, and the turbo flag is re-read on every
            // pass, so argument order matters: a path before /regserver is still collected, but
            // one after it is not.
            foreach (var arg in args)
            {
                // Registration and automation launches run without a splash and leave turbo mode.
                if (string.Compare(arg, "/regserver", true, CultureInfo.InvariantCulture) == 0 ||
                    string.Compare(arg, "/regserverquietly", true, CultureInfo.InvariantCulture) == 0 ||
                    string.Compare(arg, "/automationsingleuse", true, CultureInfo.InvariantCulture) == 0 ||
                    string.Compare(arg, "/automation", true, CultureInfo.InvariantCulture) == 0 ||
                    string.Compare(arg, "-embedding", true, CultureInfo.InvariantCulture) == 0)
                {
                    ApplicationHelper._isSplashVisible = false;
                    ApplicationHelper._amITurboStart = false;
                }
                else if (string.Compare(arg, "/sx", true, CultureInfo.InvariantCulture) == 0 ||
                         string.Compare(arg, "/nosplash", true, CultureInfo.InvariantCulture) == 0)
                {
                    ApplicationHelper._isSplashVisible = false;
                }
                else if (string.Compare(arg, "/unregserver", true, CultureInfo.InvariantCulture) == 0 ||
                    string.Compare(arg, "/unregserverquietly", true, CultureInfo.InvariantCulture) == 0)
                {
                    ApplicationHelper._isSplashVisible = false;
                    ApplicationHelper._amITurboStart = false;
                    // Unregistering also closes any turbo instance and writes zero to the setting
                    // that the turbo check above reads.
                    TurboStartHelper.CloseTurboApp();
                    TurboStartHelper.SetTurboStartSetting(0);
                }
                else if (string.Compare(arg, "/tstart", true, CultureInfo.InvariantCulture) == 0)
                {
                    ApplicationHelper._isSplashVisible = false;
                    if (ApplicationHelper._amITurboStart)
                    {
                        // Force is recorded only when turbo mode is already on; it keeps the code
                        // below from starting a new turbo app when no event answers.
                        ApplicationHelper._forceTurboStart = true;
                    }
                }
                else if ((i > 0) && ApplicationHelper._amITurboStart && !(arg.StartsWith("/")))
                {
                    // Outer whitespace and double quotes are stripped only for the check; an
                    // argument that is empty after trimming or holds an invalid path character is
                    // dropped.
                    string trimmedArg = arg.Trim().Trim('\"');
                    char[] invalidPathChars = Path.GetInvalidPathChars();
                    int ind = trimmedArg.IndexOfAny(invalidPathChars);
                    if (!String.IsNullOrEmpty(trimmedArg) & ind < 0)
                    {
                        // Accepted arguments are joined with spaces, each wrapped in quotes as
                        // given; for example app.exe a.hsc and b c.hsc build "a.hsc" "b c.hsc".
                        if (TurboStartParams.Length > 0)
                        {
                            TurboStartParams += " ";
                        }
                        TurboStartParams += "\"" + arg + "\"";
                    }
                }
                i++;
            }

            if (ApplicationHelper._amITurboStart)
            {
                if (TurboStartParams.Length > 0)
                {
                    // One line is appended per launch, so arguments from several launches build up
                    // in the temp file.
                    File.AppendAllLines(turboOpenFile, new string[] { TurboStartParams });
                }
                EventWaitHandle openEvent = null;
                // An existing event means another process created it; setting it is the signal to
                // that process, which is why the temp file is written first.
                if (EventWaitHandle.TryOpenExisting(SystemEnvironment.AppNameVersionNonDisplay + "TurboStartEvent", out openEvent))
                {
                    openEvent.Set();
                    openEvent.Close();
                }
                else if (!ApplicationHelper._forceTurboStart)
                {
                    ApplicationHelper._amITurboStart = false;
                    TurboStartHelper.StartNewTurboApp();
                }
                if (ApplicationHelper._amITurboStart)
                {
                    // Still in turbo mode here means the event was signalled or /tstart forced it;
                    // when TurboStartingUp reports true, this process shuts down instead of
                    // continuing.
                    if (TurboStartHelper.TurboStartingUp())
                    {
                        Shutdown();
                    }
                }
            }

            if (ApplicationHelper._isSplashVisible)
            {
                // Create a Thread to run the splash screen in background.
                ThreadPool.QueueUserWorkItem(delegate
                {
                    // The catch-all keeps a splash failure on the pool thread from ending the
                    // process; the application then simply starts without a splash.
                    try
                    {
                        var splash = new AspenSplashScreen();

                        //license check point
                        string LicenseChecks = @"AEA_HYSYS_Process";

                        // UP And Visible
                        splash.ShowSplashScreen(SystemEnvironment.ApplicationName,
                                                  SystemEnvironment.ApplicationName, SystemEnvironment.ExternalVersionString, 2013, 2020, LicenseChecks);
                        // The lock orders this step against OnCloseSplash. If close already ran,
                        // the new splash is dismissed at once; otherwise it is published for
                        // SplashStatus and a later close.
                        lock (_splashLock)
                        {
                            if (_splashClosed)
                            {
                                splash.DismissScreen();
                            }
                            else
                            {
                                _splash = splash;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
            }
        }
        protected override void OnStartup(StartupEventArgs e)
        {
            //this is used to make the new UI button have a mouse over animation.
            ResourceDictionary skin = LoadComponent(new Uri("/PresentationFramework.Aero, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35;component/themes/aero.normalcolor.xaml", UriKind.Relative)) as ResourceDictionary;
            // Merged into the application resources so the Aero theme styles reach every window.
            this.Resources.MergedDictionaries.Add(skin);

            // for property save
            SystemEnvironment.ApplicationSettings = Settings.Default;

            // ApplicationHelper.Run receives the two splash callbacks; OnCloseSplash is the only
            // path that takes the splash down.
            ApplicationHelper.Run(this, new ApplicationHelper.DoCloseSplash(OnCloseSplash), new ApplicationHelper.SplashStatus(SplashStatus));

            // For register or unregister runs the application shuts down without calling
            // base.OnStartup, so the Startup event is not raised.
            if (ApplicationHelper._IsRegUnregSrv)
            {
                Shutdown();
            }
            else
            {
                base.OnStartup(e);
            }
        }
        protected override void OnExit(ExitEventArgs e)
        {
            // Exceptions from the helper's exit work are swallowed so that base.OnExit still runs.
            try
            {
                ApplicationHelper.OnExit(e);
            }
            catch
            {
            }

            base.OnExit(e);
        }

        /// <summary>
        /// Delegate helper method for calling from another thread to close the splash
        /// </summary>
        private void OnCloseSplash()
        {
            // The flag is set and the splash dismissed under one lock, so a splash the pool thread
            // publishes later is seen as already closed; repeated calls are harmless because
            // _splash is nulled.
            lock (_splashLock)
            {
                _splashClosed = true;
                if (_splash != null)
                {
                    _splash.DismissScreen();
                    _splash = null;
                }
            }
        }

        /// <summary>
        /// Delegate helper method for calling from another thread to update the splash status
        /// </summary>
        /// <param name="message"></param>
        private void SplashStatus(string message)
        {
            // Does nothing before the pool thread publishes the splash or after it is closed, so
            // early or late messages are dropped.
            if (_splash != null)
            {
                _splash.SplashStatus(message);
            }
        }

        private static string GetSharedDirectory()
        {
            try
            {
                RegistryKey rkSetup = Registry.LocalMachine.OpenSubKey(@"Software\BelneLia\Setup");
                String valueName;
                // IntPtr.Size is 8 in a 64-bit process, which selects the 64-bit value name; a
                // 32-bit process reads the other name.
                if (IntPtr.Size == 8)
                {
                    valueName = "ASPENCOMMON64";
                }
                else
                {
                    valueName = "ASPENCOMMONDir";
                }
                if (rkSetup != null)
                {
                    using (rkSetup)
                    {
                        // Returns null when the value is absent or is not a string.
                        return rkSetup.GetValue(valueName) as String;
                    }
                }
                return null;
            }
            catch (Exception)
            {
                // Any registry failure is logged and then treated the same as a missing key.
                SystemEnvironment.Logger.Log(@"Cannot get registry value from Software\BelneLia\Setup\ASPENCOMMONDir", Category.Info, Priority.High);
                return null;
            }
        }

        /// <summary>
        /// Tries, in order: the shared plugin folder for names in plugins, EntryDir, a subfolder of
        /// EntryDir, and then a folder read from another application's registry key. The first load
        /// that succeeds wins, and returning null tells the runtime the assembly was not found.
        /// </summary>
        static Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {

            if (!string.IsNullOrEmpty(args.Name))
            {
                try
                {

                    // For example, a request for AOLUtils, Version=... loads
                    // <shared>\Plugins\<major.minor>\AOL\AOLUtils.dll; the first list entry found
                    // anywhere in the name is used.
                    string plugin = plugins.FirstOrDefault(p => args.Name.Contains(p));
                    if (!string.IsNullOrEmpty(plugin) && !(string.IsNullOrEmpty(_sharedDirectory)))
                    {
                        //Look for plugins in shared folder.
                        return Assembly.LoadFrom(_sharedDirectory + @"\Plugins\" + SystemEnvironment.MajorMinorVersionString + @"\AOL\" + plugin + ".dll");
                    }
                }
                catch (Exception)
                {
                    // A failed plugin load is logged, and resolution falls through to the other
                    // locations.
                    SystemEnvironment.Logger.Log("Assembly Failed To Load: " + args.Name, Category.Info, Priority.High);
                }
            }

            //try to load it from working folder
            if (SystemEnvironment.LogAssemblyResolveAttempts)
            {
                var reqAssembly = args.RequestingAssembly;
                var requestBy = reqAssembly != null ? " requested from: " + reqAssembly.FullName : string.Empty;

                SystemEnvironment.Logger.Log("Attempting To Load: " + args.Name + requestBy, Category.Info, Priority.High);
            }
            string candidate = args.Name;
            if (args.Name.IndexOf(",") != -1)
            {
                candidate = args.Name.Substring(0, args.Name.IndexOf(","));
            }

            if (!string.IsNullOrEmpty(candidate))
            {
                string candidateFileName = SystemEnvironment.EntryDir + "\\" + candidate + ".dll";
                if (File.Exists(candidateFileName))
                {
                    try
                    {
                        return Assembly.LoadFrom(candidateFileName);
                    }
                    catch (FileNotFoundException)
                    {
                        SystemEnvironment.Logger.Log("Assembly Failed To Load: " + candidateFileName, Category.Info, Priority.High);
                    }
                }
            }

            // aspen assay plugin folder is different
            if (!string.IsNullOrEmpty(candidate))
            {
                string candidateFileName = SystemEnvironment.EntryDir + "\\AspenAssayManagement\\" + candidate + ".dll";
                if (File.Exists(candidateFileName))
                {
                    try
                    {
                        return Assembly.LoadFrom(candidateFileName);
                    }
                    catch (FileNotFoundException)
                    {
                        SystemEnvironment.Logger.Log("Assembly Failed To Load: " + candidateFileName, Category.Info, Priority.High);
                    }
                }
            }


            if (!string.IsNullOrEmpty(args.Name))
            {
                var version = typeof(App).Assembly.GetName().Version;
                string versionString = version.Major.ToString() + "." + version.Minor.ToString();

                //logic here is to allow open project file from other application, e.g. aspen hydraulic
                using (RegistryKey ahRegKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\BelneLia\Aspen Hydraulics\" + versionString))
                {
                    if (ahRegKey != null)
                    {
                        // The key's default value holds a directory, where the requested simple
                        // name plus .dll is looked for.
                        string aspenHydrDir = (string)ahRegKey.GetValue("");
                        if (!string.IsNullOrEmpty(aspenHydrDir))
                        {
                            AssemblyName an = new AssemblyName(args.Name);

                            string assemblyName = Path.Combine(aspenHydrDir, an.Name) + ".dll";
                            if (File.Exists(assemblyName))
                            {
                                AspenUFSWrapper ufsWrapper = new AspenUFSWrapper();
                                // A file that exists but fails the signature check ends resolution
                                // with a SecurityException instead of returning null; a signed
                                // file that fails to load is only logged.
                                if (ufsWrapper.VerifyFileIsAspenSigned(assemblyName))
                                {
                                    try
                                    {
                                        return Assembly.LoadFrom(assemblyName);
                                    }
                                    catch (Exception)
                                    {

                                        SystemEnvironment.Logger.Log("Aspen Hydraulics Assembly Failed To Load: " + args.Name, Category.Info, Priority.High);
                                    }
                                }
                                else
                                {
                                    throw new SecurityException();
                                }
                            }
                        }
                    }
                }
            }

            // Reached when every location misses; returning null lets the runtime raise its normal
            // load failure.
            if (SystemEnvironment.LogAssemblyResolveFailures)
            {
                SystemEnvironment.Logger.Log("Assembly Not Found: " + args.Name, Category.Info, Priority.High);
            }

            return null;
        }

        /// <summary>
        /// Reads the language code from the default value under the user's language key, maps it to
        /// a culture name, and applies that culture to this thread and as the default UI culture
        /// for new threads.
        /// </summary>
        private static void ApplyAspenLanguageSelection()
        {
            var langKey = @"HKEY_CURRENT_USER\Software\BelneLia\Engineering\Language";
            var currentLang = Registry.GetValue(langKey, null, string.Empty) as string;
            // When the value is missing or empty, it is seeded from the Windows UI language and
            // written back so later runs read it. For example, a French UI gives FRA, while an
            // unsupported one such as NLD gives ENG.
            if (string.IsNullOrEmpty(currentLang))
            {
                //build default culture setting
                var selectedThreeLetterWindowsLanguageName = Thread.CurrentThread.CurrentUICulture.ThreeLetterWindowsLanguageName;
                if (!SupportedLanguages.Contains(selectedThreeLetterWindowsLanguageName))
                {
                    selectedThreeLetterWindowsLanguageName = "ENG";
                }

                Registry.SetValue(langKey, null, selectedThreeLetterWindowsLanguageName);

                currentLang = selectedThreeLetterWindowsLanguageName;
            }
                

            var cultureName = string.Empty;
            // Compared in uppercase so stored codes are accepted in any case; an unknown code such
            // as XYZ maps to en-US.
            switch (currentLang.ToUpperInvariant())
            {
                case "ENG":
                    cultureName = "en-US";
                    break;
                case "FRA":
                    cultureName = "fr-FR";
                    break;
                case "ITA":
                    cultureName = "it-IT";
                    break;
                case "DEU":
                    cultureName = "de-DE";
                    break;
                case "SPA":
                    cultureName = "es-ES";
                    break;
                case "JPN":
                    cultureName = "ja-JP";
                    break;
                case "CHS":
                    cultureName = "zh-HANS";
                    break;
                case "KOR":
                    cultureName = "ko-KR";
                    break;
                case "RUS":
                    cultureName = "ru-RU";
                    break;
                case "PTB":
                    cultureName = "pt-BR";
                    break;
                case "QPS":
                    cultureName = "qps-ploc";
                    break;
                default:
                    cultureName = "en-US";
                    break;
            }

            // Captured before the thread culture is overridden below, so the system culture stays
            // available.
            SystemEnvironment.SystemCulture = CultureInfo.CurrentCulture;

            if (!string.IsNullOrEmpty(cultureName))
            {
                CultureInfo c = null;
                try
                {
                    // CreateSpecificCulture turns a neutral name into a specific culture, and the
                    // second argument keeps the user's regional overrides. If the name is unknown,
                    // c stays null and en-US is used for all three settings.
                    c = new CultureInfo(CultureInfo.CreateSpecificCulture(cultureName).Name, true);
                }
                catch (CultureNotFoundException)
                {
                }
                // The UI culture drives resource lookup, the default UI culture covers threads
                // that have not set their own (such as the splash pool thread), and CurrentCulture
                // drives formatting, but only for this thread.
                Thread.CurrentThread.CurrentUICulture = c == null ? new CultureInfo("en-US") : c;
                CultureInfo.DefaultThreadCurrentUICulture = c == null ? new CultureInfo("en-US") : c;
                Thread.CurrentThread.CurrentCulture = c == null ? new CultureInfo("en-US") : c;
            }
        }
    }
}
