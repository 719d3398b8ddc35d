// Stand-in for the BugSplat crash reporter: crashes are logged by the application itself and
// nothing is sent.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace BugSplat
{
    public static class CrashReporter
    {
        public static bool QuietMode { get; set; }

        public static bool ExitOnError { get; set; }

        public static List<string> AdditionalFiles { get; set; } = new List<string>();

        public static event Action<Exception> exceptionHandled;

        /// <summary>
        /// Init keeps none of its arguments, whereas BugSplat uses the database and application to
        /// address its reports.
        /// </summary>
        public static void Init(string database, string application, string version)
        {
        }

        public static void DispatcherUnhandledExceptionHandler(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            exceptionHandled?.Invoke(e.Exception);
        }

        public static void AppDomainUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            exceptionHandled?.Invoke(e.ExceptionObject as Exception);
        }

        public static void TaskSchedulerUnobservedTaskExceptionHandler(object sender, UnobservedTaskExceptionEventArgs e)
        {
            exceptionHandled?.Invoke(e.Exception);
        }
    }
}
