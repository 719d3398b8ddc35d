/*
 * Holds the bindable settings of a selection window. These cover its kind, title and tip, the
 * option list with its current pick and default, filtering, placement, focus behavior, font and
 * icon size, style, and size and position. Most properties use the same guarded setter, which
 * stores a new value and calls OnPropertyChanged only when it differs from the old one. Id and
 * NotUseFocus are plain auto-properties, so changing them raises no notification. The defaults
 * give a list-box kind and style, the default-position key, font size 14 and icon size 0.
 */
namespace EfficiencyTool.Action.Models.Windows
{
    using Common.Enums;
    using Common.Extends;
    using Common.Models.DataStructures;

    using Stylet;

    public class UserSelectionModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Raises no change notification, so it must be set before a bound view reads it; later
        /// changes are not seen through PropertyChanged.
        /// </summary>
        public string Id { get; set; }

        private LanguageKey _type = LanguageKey.ListBox;
        public LanguageKey Type
        {
            get => _type;
            set
            {
                if (_type == value) return;

                _type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value)) return;

                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private string _tip;
        public string Tip
        {
            get => _tip;
            set
            {
                if (string.Equals(_tip, value)) return;

                _tip = value;
                OnPropertyChanged(nameof(Tip));
            }
        }

        /// <summary>
        /// Holds a string value, while Option holds the selected object itself; the setters keep
        /// each in step with nothing else, so neither is derived from the other here.
        /// </summary>
        private string _optionValue;
        public string OptionValue
        {
            get => _optionValue;
            set
            {
                if (string.Equals(_optionValue, value)) return;

                _optionValue = value;
                OnPropertyChanged(nameof(OptionValue));
            }
        }

        /// <summary>
        /// Replacing the collection notifies; item changes inside the same instance report only
        /// through the collection's own events.
        /// </summary>
        private BindableCollection<CommonOptionInfo> _options = new BindableCollection<CommonOptionInfo>();
        public BindableCollection<CommonOptionInfo> Options
        {
            get => _options;
            set
            {
                if (Equals(_options, value)) return;

                _options = value;
                OnPropertyChanged(nameof(Options));
            }
        }

        private object _option;
        public object Option
        {
            get => _option;
            set
            {
                // The static Equals first checks for the same reference and for null, then calls
                // the stored object's own Equals, so assigning a different instance that compares
                // equal raises nothing.
                if (Equals(_option, value)) return;

                _option = value;
                OnPropertyChanged(nameof(Option));
            }
        }

        private string _defaultValue;
        public string DefaultValue
        {
            get => _defaultValue;
            set
            {
                if (string.Equals(_defaultValue, value)) return;

                _defaultValue = value;
                OnPropertyChanged(nameof(DefaultValue));
            }
        }

        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value, whichever LanguageKey member
        /// that is; unlike Type and WindowPosition it has no chosen default.
        /// </summary>
        private LanguageKey _enableFilter;
        public LanguageKey EnableFilter
        {
            get => _enableFilter;
            set
            {
                if (_enableFilter == value) return;

                _enableFilter = value;
                OnPropertyChanged(nameof(EnableFilter));
            }
        }

        private string _filterContent;
        public string FilterContent
        {
            get => _filterContent;
            set
            {
                // Ordinal, case-sensitive check: changing only letter case, as from "ab" to "AB",
                // still notifies.
                if (string.Equals(_filterContent, value)) return;
                _filterContent = value;
                OnPropertyChanged(nameof(FilterContent));
            }
        }

        private LanguageKey _windowPosition = LanguageKey.DefaultPosition;
        public LanguageKey WindowPosition
        {
            get => _windowPosition;
            set
            {
                if (_windowPosition == value) return;
                _windowPosition = value;
                OnPropertyChanged(nameof(WindowPosition));
            }
        }

        /// <summary>
        /// A separate flag; nothing in this class ties it to WindowPosition or to Left and Top.
        /// </summary>
        private bool _useLastPosition;
        public bool UseLastPosition
        {
            get => _useLastPosition;
            set
            {
                if (_useLastPosition == value) return;

                _useLastPosition = value;
                OnPropertyChanged(nameof(UseLastPosition));
            }
        }

        /// <summary>
        /// A plain auto-property like Id: assigning it raises no PropertyChanged.
        /// </summary>
        public bool NotUseFocus { get; set; }

        private bool _loseFocusClose;
        public bool LoseFocusClose
        {
            get => _loseFocusClose;
            set
            {
                if (_loseFocusClose == value) return;

                _loseFocusClose = value;
                OnPropertyChanged(nameof(LoseFocusClose));
            }
        }

        private int _fontSize = 14;
        public int FontSize
        {
            get => _fontSize;
            set
            {
                if (_fontSize == value) return;

                _fontSize = value;
                OnPropertyChanged(nameof(FontSize));
            }
        }

        private string _fontFamily = "Microsoft YaHei UI";
        public string FontFamily
        {
            get => _fontFamily;
            set
            {
                if (string.Equals(_fontFamily, value)) return;

                _fontFamily = value;
                OnPropertyChanged(nameof(FontFamily));
            }
        }

        /// <summary>
        /// Starts at 0, while FontSize starts at 14; any value, including negatives, is stored
        /// without a check.
        /// </summary>
        private int _icoSize = 0;
        public int IcoSize
        {
            get => _icoSize;
            set
            {
                if (_icoSize == value) return;

                _icoSize = value;
                OnPropertyChanged(nameof(IcoSize));
            }
        }

        /// <summary>
        /// Stylet is this property's own name and holds a UserSelectionStyle defaulting to ListBox;
        /// it uses the same guarded setter written on one line.
        /// </summary>
        private UserSelectionStyle _stylet = UserSelectionStyle.ListBox;
        public UserSelectionStyle Stylet { get => _stylet; set { if (_stylet == value) return; _stylet = value; OnPropertyChanged(nameof(Stylet)); } }

        private double _left;
        public double Left
        {
            get => _left;
            set
            {
                // Exact double comparison, so NaN, which never equals itself, notifies on every
                // assignment.
                if (_left == value) return;

                _left = value;
                OnPropertyChanged(nameof(Left));
            }
        }

        private double _top;
        public double Top
        {
            get => _top;
            set
            {
                if (_top == value) return;

                _top = value;
                OnPropertyChanged(nameof(Top));
            }
        }

        /// <summary>
        /// Height and Width start at 0 and have no range check: zero or negative sizes are stored
        /// and notified like any other value.
        /// </summary>
        private double _height;
        public double Height
        {
            get => _height;
            set
            {
                if (_height == value) return;

                _height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        private double _width;
        public double Width
        {
            get => _width;
            set
            {
                if (_width == value) return;

                _width = value;
                OnPropertyChanged(nameof(Width));
            }
        }
    }
}
