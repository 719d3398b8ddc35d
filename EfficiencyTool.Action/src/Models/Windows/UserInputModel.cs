/*
 * Holds the bindable state of a user-input window. That state covers the entered content with its
 * error flag and message, the expected content type, hints, a validation expression, font, startup
 * placement, focus and stop options, and two output fields. Every property follows one pattern:
 * the setter returns early when the new value equals the stored one, and otherwise stores it and
 * calls OnPropertyChanged with the property's name, so bindings refresh only on real changes. No
 * setter here checks or updates any other property.
 */
namespace EfficiencyTool.Action.Models.Windows
{
    using System.Windows;

    using Common.Enums;
    using Common.Extends;
    using Common.Utils;

    using Stylet;

    public class UserInputModel : NotifyPropertyChanged
    {
        private string _content;

        public string Content
        {
            get => _content;
            set
            {
                // string.Equals is ordinal and case-sensitive and treats two nulls as equal, so
                // setting null over null raises nothing, while changing only letter case does
                // raise a notification.
                if (string.Equals(_content, value)) return;

                _content = value;
                OnPropertyChanged(nameof(Content));
            }
        }

        /// <summary>
        /// Nothing in this class sets this flag from Content, ValidationExpression or ContentType;
        /// it changes only when it is assigned.
        /// </summary>
        private bool _contentIsError;
        public bool ContentIsError
        {
            get => _contentIsError;
            set
            {
                if (_contentIsError == value) return;

                _contentIsError = value;
                OnPropertyChanged(nameof(ContentIsError));
            }
        }

        /// <summary>
        /// Read from the language table once per instance, at construction; a later language switch
        /// does not change an existing instance unless ErrorStr is assigned again.
        /// </summary>
        private string _errorStr = LanguageUtil.GetValue(LanguageKey.EnterError);
        public string ErrorStr
        {
            get => _errorStr;
            set
            {
                if (string.Equals(_errorStr, value)) return;

                _errorStr = value;
                OnPropertyChanged(nameof(ErrorStr));
            }
        }

        /// <summary>
        /// Defaults to the Text key; the content kind is expressed with the same LanguageKey enum
        /// used for localized strings.
        /// </summary>
        private LanguageKey _contentType = LanguageKey.Text;
        public LanguageKey ContentType
        {
            get => _contentType;
            set
            {
                if (_contentType == value) return;

                _contentType = value;
                OnPropertyChanged(nameof(ContentType));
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

        private BindableCollection<string> _textSelectionTools = new BindableCollection<string>();
        public BindableCollection<string> TextSelectionTools
        {
            get => _textSelectionTools;
            set
            {
                // Only replacing the collection object raises this notification; adding or
                // removing items changes the same instance, which reports through its own
                // collection-change events instead.
                if (Equals(_textSelectionTools, value)) return;

                _textSelectionTools = value;
                OnPropertyChanged(nameof(TextSelectionTools));
            }
        }

        private string _validationExpression;
        public string ValidationExpression
        {
            get => _validationExpression;
            set
            {
                if (string.Equals(_validationExpression, value)) return;

                _validationExpression = value;
                OnPropertyChanged(nameof(ValidationExpression));
            }
        }

        private string _helpLink;
        public string HelpLink
        {
            get => _helpLink;
            set
            {
                if (string.Equals(_helpLink, value)) return;

                _helpLink = value;
                OnPropertyChanged(nameof(HelpLink));
            }
        }

        private bool _isHasContent;
        public bool IsHasContent
        {
            get => _isHasContent;
            set
            {
                if (_isHasContent == value) return;

                _isHasContent = value;
                OnPropertyChanged(nameof(IsHasContent));
            }
        }

        private string _fontFamily;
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
        /// Defaults to CenterScreen; in WPF a window's Left and Top are honored at startup only
        /// when this is Manual.
        /// </summary>
        private WindowStartupLocation _windowStartupLocation = WindowStartupLocation.CenterScreen;
        public WindowStartupLocation WindowStartupLocation
        {
            get => _windowStartupLocation;
            set
            {
                if (_windowStartupLocation == value) return;

                _windowStartupLocation = value;
                OnPropertyChanged(nameof(WindowStartupLocation));
            }
        }
        private double _left;
        public double Left
        {
            get => _left;
            set
            {
                // Exact double comparison: any difference, however small, notifies, and NaN never
                // equals itself, so assigning NaN notifies on every assignment.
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
        /// Held as free text; no value set is checked here.
        /// </summary>
        private string _inputMethodStatus;
        public string InputMethodStatus
        {
            get => _inputMethodStatus;
            set
            {
                if (string.Equals(_inputMethodStatus, value)) return;
                _inputMethodStatus = value;
                OnPropertyChanged(nameof(InputMethodStatus));
            }
        }

        private bool _resumeActiveWindow;
        public bool ResumeActiveWindow
        {
            get => _resumeActiveWindow;
            set
            {
                if (_resumeActiveWindow == value) return;

                _resumeActiveWindow = value;
                OnPropertyChanged(nameof(ResumeActiveWindow));
            }
        }

        private bool _loseFocusAfterCloseWindow;
        public bool LoseFocusAfterCloseWindow
        {
            get => _loseFocusAfterCloseWindow;
            set
            {
                if (_loseFocusAfterCloseWindow == value) return;

                _loseFocusAfterCloseWindow = value;
                OnPropertyChanged(nameof(LoseFocusAfterCloseWindow));
            }
        }

        private bool _fileAfterStop;
        public bool FileAfterStop
        {
            get => _fileAfterStop;
            set
            {
                if (_fileAfterStop == value) return;

                _fileAfterStop = value;
                OnPropertyChanged(nameof(FileAfterStop));
            }
        }

        private string _outText;
        public string OutText
        {
            get => _outText;
            set
            {
                if (string.Equals(_outText, value)) return;

                _outText = value;
                OnPropertyChanged(nameof(OutText));
            }
        }

        /// <summary>
        /// Kept as a string like OutText, so no parsing or range check happens here; "12.5" and
        /// "abc" are stored alike.
        /// </summary>
        private string _outNumber;
        public string OutNumber
        {
            get => _outNumber;
            set
            {
                if (string.Equals(_outNumber, value)) return;

                _outNumber = value;
                OnPropertyChanged(nameof(OutNumber));
            }
        }
    }
}
