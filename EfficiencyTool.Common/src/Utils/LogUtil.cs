using System;
using System.IO;
using System.IO.Compression;
using EfficiencyTool.Common.Models.Constants;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// Writes the log to "&lt;AppFilePath&gt;\logs\log.txt".
    /// </summary>
    public class LogUtil
    {
        private static ILog _logger;

        public static string LogPath => Path.Combine(GlobalConstant.AppFilePath, "logs");

        public static ILog Logger
        {
            get
            {
                // Logging is set up in code on first use, not from a config file.
                if (_logger == null)
                {
                    var layout = new PatternLayout("%date [%thread] %-5level %message%newline%exception");
                    layout.ActivateOptions();
                    var appender = new RollingFileAppender
                    {
                        File = Path.Combine(LogPath, "log.txt"),
                        AppendToFile = true,
                        MaxSizeRollBackups = 5,
                        MaximumFileSize = "5MB",
                        Layout = layout
                    };
                    appender.ActivateOptions();
                    BasicConfigurator.Configure(LogManager.GetRepository(typeof(LogUtil).Assembly), appender);
                    _logger = LogManager.GetLogger(typeof(LogUtil));
                }
                return _logger;
            }
        }

        /// <summary>
        /// Packs the log folder into a zip beside it and returns the zip's path.
        /// </summary>
        public static string GetZipLogName()
        {
            // The name carries the time to the second. CreateFromDirectory throws if that zip
            // already exists, as with two calls in one second.
            var zipPath = Path.Combine(GlobalConstant.AppFilePath, $"logs_{DateTime.Now:yyyyMMddHHmmss}.zip");
            // The folder is created first so zipping never fails on an absent folder. An empty
            // folder gives an empty zip.
            Directory.CreateDirectory(LogPath);
            ZipFile.CreateFromDirectory(LogPath, zipPath);
            return zipPath;
        }
    }
}
