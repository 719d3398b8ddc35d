/*
 * Static front for analytics events that forwards every call to one shared GAReport instance, so
 * versions and buy status set here shape the dimensions of every later event. Both send methods do
 * nothing when GlobalVariable.MutexResult is true. Otherwise they turn a null or empty label into
 * the literal "Null" and pass the event on.
 */
using System.Management;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.Variables;

namespace EfficiencyTool.Common.GA
{
    public static class GAHelper
    {
        /// <summary>
        /// A single instance created with the class, so the OS and culture it reads in its
        /// constructor are captured once for the whole process.
        /// </summary>
        private static IGAReport GAReport { get; set; } = new GAReport();

        static GAHelper()
        {

        }

        public static void AsynSend(string category, string action, string label = "")
        {
            if (GlobalVariable.MutexResult)
            {
                return;
            }

            // An event sent with no label reaches the report as label "Null".
            if (string.IsNullOrEmpty(label))
            {
                label = "Null";
            }
            GAReport.AsynSend(category, action, label);
        }

        public static void SyncSend(string category, string action, string label = "")
        {
            if (GlobalVariable.MutexResult)
            {
                return;
            }

            if (string.IsNullOrEmpty(label))
            {
                label = "Null";
            }
            GAReport.SyncSend(category, action, label);
        }

        public static string GetDimension()
        {
            return GAReport.GetDimension();
        }

        public static void SetAppVersion(string version)
        {
            GAReport.SetAppVersion(version);
        }

        public static void SetBuyStatus(BuyStatus buyStatus)
        {
            GAReport.SetBuyStatus(buyStatus);
        }
    }
}
