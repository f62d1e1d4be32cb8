// Stand-in for the logging types of the Composite Application Library
// (Microsoft.Practices.Composite.Logging), which no package registry serves.
// Only what RensaVex calls: the logger interface, its two enums and one logger that writes text.
using System;
using System.IO;

namespace Microsoft.Practices.Composite.Logging
{
    public enum Category
    {
        Debug,
        Exception,
        Info,
        Warn
    }

    public enum Priority
    {
        None,
        High,
        Medium,
        Low
    }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }

    /// <summary>
    /// Writes each entry as one line to a TextWriter.
    /// </summary>
    public class TextLogger : ILoggerFacade
    {
        private readonly TextWriter _writer;

        public TextLogger(TextWriter writer)
        {
            _writer = writer;
        }

        public void Log(string message, Category category, Priority priority)
        {
            _writer.WriteLine(DateTime.Now.ToString("u") + " " + category + " (" + priority + "): " + message);
        }
    }
}
