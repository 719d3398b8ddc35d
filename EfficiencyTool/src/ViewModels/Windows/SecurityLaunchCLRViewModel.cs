/*
 * A window view model that closes itself when the left mouse button is pressed, through the base
 * CloseCmd.
 */
using EfficiencyTool.Common.Extends;
using System.Runtime.CompilerServices;

namespace EfficiencyTool.ViewModels.Windows
{
    public class SecurityLaunchCLRViewModel : ViewModelBase
    {
        public SecurityLaunchCLRViewModel()
        {
        }

        public void MouseLeftButtonDownCmd()
        {
            this.CloseCmd();
        }
    }
}
