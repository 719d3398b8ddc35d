/*
 * Describes one entry in the keystroke picker menu, whose Menus holds entries of the same type, so
 * entries can nest into a tree. Menus starts as an empty collection.
 */
using EfficiencyTool.Common.Extends;
using Stylet;
using WindowsInput.Events;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class SelectKeystrokeMenuInfo : NotifyPropertyChanged
    {
        public SelectKeystrokeMenuInfo()
        {
        }

        /// <summary>
        /// Header is the KeyCode's text from the ToStr extension. None of the constructors sets Id,
        /// so it stays null until assigned.
        /// </summary>
        public SelectKeystrokeMenuInfo(KeyCode key)
        {
            Header = key.ToStr();
        }

        public SelectKeystrokeMenuInfo(ButtonCode code)
        {
            // Mouse buttons get entries just as keys do, labelled through the ButtonCode overload
            // of ToStr.
            Header = code.ToStr();
        }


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

        private string _header;

        private BindableCollection<SelectKeystrokeMenuInfo> _menus = new BindableCollection<SelectKeystrokeMenuInfo>();
    }
}
