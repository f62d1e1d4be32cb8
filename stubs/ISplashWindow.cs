// Stand-in for the interop interface of the maker's COM splash window, which cannot be had.
// Only the members that AspenSplashScreen calls. There is no splash server behind it: COM does not
// run here, and the licence check stays with the real splash server.
namespace RensaVex.AspenSplashInterop
{
    public interface ISplashWindow
    {
        void SetStatusText(string text);

        void SetSplashTimeout(int timeout);

        void ShowSplash2(string title, string subtitle, string externalVersion, short copyrightFrom, short copyrightTo, string extraText);

        void CheckLicenseExpiration(string licenseChecks);
    }
}
