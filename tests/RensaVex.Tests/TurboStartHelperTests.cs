/*
 * Tests TurboStartHelper against real per-user registry values and named system objects, so these
 * tests share machine-wide state with any running instance of the program.
 */
using System.Threading;
using BelneLia.RensaVex;
using BelneLia.RensaVex.Infrastructure;
using Microsoft.Win32;
using Xunit;

namespace RensaVex.Tests
{
    public class TurboStartHelperTests
    {
        [Fact]
        public void SettingRoundTripsThroughTheRegistryAndAMissingValueReadsAsZero()
        {
            int before = TurboStartHelper.GetTurboStartSetting();
            // Restoring in finally puts back the first reading, writing 0 as a DWord if the value
            // was missing.
            try
            {
                TurboStartHelper.SetTurboStartSetting(2);
                Assert.Equal(2, TurboStartHelper.GetTurboStartSetting());

                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\BelneLia\RensaVex\" + SystemEnvironment.MajorMinorVersionString, true))
                {
                    // Removing the value directly checks the fallback to 0 when it is absent.
                    key.DeleteValue("TurboStart");
                }
                Assert.Equal(0, TurboStartHelper.GetTurboStartSetting());
            }
            finally
            {
                TurboStartHelper.SetTurboStartSetting(before);
            }
        }

        [Fact]
        public void OnlyTheFirstTurboInstanceIsNotStartingUp()
        {
            // The first call keeps its mutex in a static field, which keeps the name alive for the
            // second call.
            Assert.False(TurboStartHelper.TurboStartingUp());
            Assert.True(TurboStartHelper.TurboStartingUp());
        }

        [Fact]
        public void CloseTurboAppSetsTheCloseEventOnlyWhenOneExists()
        {
            string name = SystemEnvironment.AppNameVersionNonDisplay + "TurboCloseEvent";
            EventWaitHandle none;
            TurboStartHelper.CloseTurboApp();
            // With no close event under that name, CloseTurboApp must not create one.
            Assert.False(EventWaitHandle.TryOpenExisting(name, out none));

            using (var closeEvent = new EventWaitHandle(false, EventResetMode.AutoReset, name))
            {
                TurboStartHelper.CloseTurboApp();
                Assert.True(closeEvent.WaitOne(0));
            }
        }
    }
}
