using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Action.ViewModels.Windows
{
    /// <summary>
    /// A window showing a text.
    /// </summary>
    public class TextViewModel : ViewModelBase
    {
        public TextViewModel(string text, string title, bool topmost)
        {
            DisplayName = title;
            TextInfo = new TextModel { Text = text, Topmost = topmost };
        }

        public TextModel TextInfo { get; }
    }
}
