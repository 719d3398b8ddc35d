using System.Text.RegularExpressions;
using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Action.ViewModels.Windows
{
    /// <summary>
    /// The text input dialog: OK closes it with true once the content passes the validation
    /// expression.
    /// </summary>
    public class UserInputViewModel : ViewModelBase
    {
        private UserInputModel _userInput;

        public UserInputViewModel(UserInputModel userInput)
        {
            UserInput = userInput ?? new UserInputModel();
            DisplayName = UserInput.Tip;
        }

        public UserInputModel UserInput { get => _userInput; set => SetAndNotify(ref _userInput, value); }

        public void ConfirmCmd()
        {
            var content = UserInput.Content ?? "";
            if (!string.IsNullOrEmpty(UserInput.ValidationExpression) && !Regex.IsMatch(content, UserInput.ValidationExpression))
            {
                UserInput.ContentIsError = true;
                return;
            }
            UserInput.ContentIsError = false;
            RequestClose(true);
        }

        public void CancelCmd()
        {
            RequestClose(false);
        }
    }
}
