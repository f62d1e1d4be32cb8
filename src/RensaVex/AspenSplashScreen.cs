/*
 * Wraps a COM splash window created by CLSID. ShowSplashScreen creates and shows it, SplashStatus
 * forwards status text, and DismissScreen releases the COM object and clears the field so later
 * calls do nothing. Every COM call sits in a catch-all, so a missing or failing splash component
 * does not throw to the caller. App shows the splash on a thread-pool thread and dismisses it from
 * its close callback.
 */
using System;
using RensaVex.Properties;
using BelneLia.RensaVex.Infrastructure;
using System.Runtime.InteropServices;
using System.Threading;

namespace RensaVex
{
    public class AspenSplashScreen : IDisposable
    {

        #region Private Variables
        /// <summary>
        /// Null until ShowSplashScreen succeeds and again after DismissScreen; every other member
        /// checks it before use.
        /// </summary>
        private RensaVex.AspenSplashInterop.ISplashWindow _splash;
        #endregion

        public void ShowSplashScreen(string title,
                                      string subtitle,
                                      string externalVersion,
                                      short copyrightFrom,
                                      short copyrightTo,
                                      string licenseChecks)
        {
            try
            {
                // With no type there is nothing to show; a failed creation further down lands in
                // the catch instead.
                Type splashType = Type.GetTypeFromCLSID(new Guid("5ec5eb43-13e3-11d3-840d-000000000000"));
                if (splashType == null)
                {
                    return;
                }

                // get the main splash library to display the splash
                _splash = Activator.CreateInstance(splashType) as RensaVex.AspenSplashInterop.ISplashWindow;
                if (_splash != null)
                {
                    // Status text and timeout are set before ShowSplash2, so the window appears
                    // with its initial text.
                    _splash.SetStatusText(Resources.Initializing);
                    // An infinite timeout keeps the splash up until DismissScreen releases it.
                    _splash.SetSplashTimeout(Timeout.Infinite);
                    _splash.ShowSplash2(title, subtitle, externalVersion, copyrightFrom, copyrightTo, string.Empty);
                }

                // get another splash library to do the licensing checks to support compatibility with any other AEA Platform components which have
                // their own libraries with unique GUIDS
                if (!string.IsNullOrEmpty(licenseChecks))
                {
                    var licenseSplash = Activator.CreateInstance(splashType) as RensaVex.AspenSplashInterop.ISplashWindow;
                    if (licenseSplash != null)
                    {
                        // The second instance is used only for the license expiration check; this
                        // code neither shows it nor keeps it in _splash.
                        licenseSplash.CheckLicenseExpiration(licenseChecks);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void DismissScreen()
        {
            if (_splash != null)
            {
                try
                {
                    // Releasing the runtime callable wrapper drops this process's reference to the
                    // COM object; failures are ignored and the field is cleared either way, so a
                    // second call does nothing.
                    Marshal.ReleaseComObject(_splash);
                }
                catch (Exception)
                {
                }
                _splash = null;
            }
        }
        #region ISplashWindow Members

        /// <summary>
        /// Change Messages
        /// </summary>
        /// <param name="message"></param>
        public void SplashStatus(string message)
        {
            if (_splash != null)
            {
                try
                {
                    _splash.SetStatusText(message);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does any work, and the COM release goes through DismissScreen.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                DismissScreen();
            }
        }
        #endregion
    }
}
