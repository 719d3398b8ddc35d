/*
 * Exposes a LanguageKey and its localized Label, which LanguageUtil looks up again on every read
 * of Label.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class CreateOrEditFormFieldInputModelInfo : NotifyPropertyChanged
    {
        public string Label => LanguageUtil.GetValue(Type);

        public LanguageKey Type
        {
            get => _type;
            set
            {
                if (_type == value)
                {
                    return;
                }

                _type = value;
                // Label has no setter, so changing Type must announce Label itself or bound labels
                // keep the old text.
                OnPropertyChanged(nameof(Label));
                OnPropertyChanged();
            }
        }

        private LanguageKey _type;
    }
}
