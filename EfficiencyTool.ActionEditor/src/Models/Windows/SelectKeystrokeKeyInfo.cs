/*
 * Describes one key group in the keystroke picker: an Id, a notifying Header, a deletable flag and
 * a collection of menu entries. Each notifying setter stays silent when the value is unchanged.
 * Header compares ordinally, so a case change still notifies.
 */
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class SelectKeystrokeKeyInfo : NotifyPropertyChanged
    {
        public string Id { get; set; }

        public string Header
        {
            get => _header;
            set
            {
                if (string.Equals(_header, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _header = value;
                OnPropertyChanged();
            }
        }

        public BindableCollection<SelectKeystrokeMenuInfo> Menus
        {
            get => _menus;
            set
            {
                if (Equals(_menus, value))
                {
                    return;
                }

                _menus = value;
                OnPropertyChanged();
            }
        }

        public bool IsCanDelete
        {
            get => _isCanDelete;
            set
            {
                if (_isCanDelete == value)
                {
                    return;
                }

                _isCanDelete = value;
                OnPropertyChanged();
            }
        }

        private string _header;
        /// <summary>
        /// Unlike SelectKeystrokeMenuInfo, this field has no initializer, so Menus is null until
        /// something assigns it.
        /// </summary>
        private BindableCollection<SelectKeystrokeMenuInfo> _menus;
        private bool _isCanDelete;
    }
}
