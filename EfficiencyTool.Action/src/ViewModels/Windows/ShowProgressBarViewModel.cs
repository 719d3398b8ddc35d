using EfficiencyTool.Action.Models.Windows;
using Stylet;

namespace EfficiencyTool.Action.ViewModels.Windows
{
    /// <summary>
    /// A progress window of a run; GlobalVariable.TryRemove closes the ones still open when the run
    /// ends.
    /// </summary>
    public class ShowProgressBarViewModel : Screen
    {
        private ShowProgressBarModel _showProgressBar = new ShowProgressBarModel();

        public ShowProgressBarModel ShowProgressBar { get => _showProgressBar; set => SetAndNotify(ref _showProgressBar, value); }
    }
}
