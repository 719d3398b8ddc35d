namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// How ProcessUtil starts a program.
    /// </summary>
    public class ProcessParameter
    {
        public string FileName { get; set; }

        public string Arguments { get; set; }

        public string WorkingDirectory { get; set; }

        public bool IsRunAsAdmin { get; set; }

        /// <summary>
        /// Wait until the program ends.
        /// </summary>
        public bool IsWaitProcessEnd { get; set; }

        /// <summary>
        /// Capture what the program writes; the run then waits for its end.
        /// </summary>
        public bool IsGetOut { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
