using System;
using Xunit;

namespace EfficiencyTool.Tests
{
    /// <summary>
    /// A test of code whose types hold WPF types: Mono has no WPF and cannot load them, so there it
    /// is skipped; on Windows it runs.
    /// </summary>
    public sealed class WpfFactAttribute : FactAttribute
    {
        public WpfFactAttribute()
        {
            if (Type.GetType("System.Windows.Controls.UserControl, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") == null)
            {
                Skip = "WPF is not available in this runtime.";
            }
        }
    }
}
