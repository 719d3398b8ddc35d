/*
 * Pairs an event-aggregator token with a notifying collection of form designs. The token is a
 * plain property that raises no notification. FormDesigns starts empty rather than null, and
 * assigning the same collection again is ignored.
 */
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class FormDesignModel : NotifyPropertyChanged
    {
        public string CombinationActionEditorEventAggregatorToken { get; set; }

        public BindableCollection<FormDesignInfo> FormDesigns
        {
            get => _formDesigns;
            set
            {
                if (Equals(_formDesigns, value))
                {
                    return;
                }

                _formDesigns = value;
                OnPropertyChanged();
            }
        }
        private BindableCollection<FormDesignInfo> _formDesigns = new BindableCollection<FormDesignInfo>();
    }
}
