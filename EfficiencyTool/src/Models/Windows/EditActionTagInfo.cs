/*
 * Describes one tag and whether it is selected, the item type of EditActionModel.Tags. Each setter
 * notifies only on a real change, and Tag compares ordinally.
 */
using System;
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Models.Windows
{
    public class EditActionTagInfo : NotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for IsSelected.
        /// </summary>
        private bool _inSelected;
        private string _tag;

        public bool IsSelected
        {
            get { return _inSelected; }
            set
            {
                if (_inSelected == value)
                    return;

                _inSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public string Tag
        {
            get { return _tag; }
            set
            {
                if (string.Equals(_tag, value, StringComparison.Ordinal))
                    return;
                _tag = value;
                OnPropertyChanged(nameof(Tag));
            }
        }

    }
}
