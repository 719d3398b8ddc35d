using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Action.ViewModels.Windows
{
    /// <summary>
    /// The choice dialog: its options come from UserSelection.Option (a list of texts, or a text
    /// of lines); picking one stores its value and closes with true.
    /// </summary>
    public class UserSelectionViewModel : ViewModelBase
    {
        private UserSelectionModel _userSelection;

        public UserSelectionViewModel(UserSelectionModel userSelection)
        {
            UserSelection = userSelection;
            DisplayName = userSelection.Title;
            var options = userSelection.Option is List<string> list
                ? list.Select(x => new CommonOptionInfo { Title = x, Value = x }).ToList()
                : userSelection.Option?.ToString().ConvertToOptions() ?? new List<CommonOptionInfo>();
            options.ForEach(x => x.FontSize = userSelection.FontSize);
            userSelection.Options.AddRange(options);
            userSelection.OptionValue = userSelection.DefaultValue;
        }

        public UserSelectionModel UserSelection { get => _userSelection; set => SetAndNotify(ref _userSelection, value); }

        public void SelectedCmd(CommonOptionInfo item)
        {
            UserSelection.OptionValue = item.Value;
            RequestClose(true);
        }

        public void CancelCmd()
        {
            RequestClose(false);
        }
    }
}
