// Stand-in for the Windows API Code Pack (shell part): the error a shell call raises.
using System;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellException : Exception
    {
        public ShellException(string message) : base(message)
        {
        }

        public ShellException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
