using System;
using System.IO;

namespace ChargerFirmwareUpdater
{
    public class Logger
    {
        public Logger(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public void Log(string message)
        {
            // The "s" timestamp is 19 characters, so with the space each message starts at index
            // 20.
            File.AppendAllText(Path, $"{DateTime.Now:s} {message}{Environment.NewLine}");
        }
    }
}
