/*
 * Checks that TakeTurboOpenFiles turns the turbo temp file's lines into file names and deletes the
 * file afterwards.
 */
using System.IO;
using BelneLia.RensaVex;
using Xunit;

namespace RensaVex.Tests
{
    public class ApplicationHelperTests
    {
        [Fact]
        public void TurboOpenFileLinesInAppsFormComeBackAsFileNamesAndTheFileIsGone()
        {
            string path = TurboStartHelper.GetTurboOpenTempFilePath();
            // One launch a line, each argument quoted, as App.cs writes them.
            File.AppendAllLines(path, new[] { "\"a b.hsc\" \"c.hsc\"" });
            File.AppendAllLines(path, new[] { "\"d.hsc\"" });

            // The quotes keep "a b.hsc" whole, and lines are read in order, so names come back in
            // launch order.
            Assert.Equal(new[] { "a b.hsc", "c.hsc", "d.hsc" }, ApplicationHelper.TakeTurboOpenFiles());
            Assert.False(File.Exists(path));
        }
    }
}
