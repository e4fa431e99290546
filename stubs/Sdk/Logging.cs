// Stand-in for the platform SDK's logger (Torritix.GalveVex.Sdk.Logger and
// Torritix.GalveVex.Sdk.Common.Utilities.Logging), written from the library's calls: it writes one
// line a message to standard error.
namespace Torritix.GalveVex.Sdk.Logger
{
    public enum LogLevel
    {
        Info,
        Error,
    }
}

namespace Torritix.GalveVex.Sdk.Common.Utilities.Logging
{
    using Torritix.GalveVex.Sdk.Logger;

    public interface IDtpLog
    {
        void Info(string message);

        void Error(string message);

        void Error(Exception exception, string message);
    }

    public sealed class DtpLog : IDtpLog
    {
        private readonly string _logId;

        private DtpLog(string logId)
        {
            _logId = logId;
        }

        public static IDtpLog Create(string logId) => new DtpLog(logId);

        public void Info(string message) => Write(LogLevel.Info, message);

        public void Error(string message) => Write(LogLevel.Error, message);

        public void Error(Exception exception, string message) => Write(LogLevel.Error, $"{message} {exception}");

        private void Write(LogLevel level, string message) =>
            Console.Error.WriteLine($"{DateTimeOffset.Now:O} [{level}] {_logId}: {message}");
    }
}
