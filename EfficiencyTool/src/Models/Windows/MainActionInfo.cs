/*
 * Describes one action entry: its process name and display text, logo text, colors and icon
 * fields, paging position, status and a collection of context-menu items. Most setters compare
 * against the stored value and call OnPropertyChanged only on a real change, so re-assigning the
 * same value stays silent. Id, Category and AttachMenu are plain fields behind properties and
 * raise nothing when set. The constructor gives each instance a fresh identifier, transparent logo
 * colors and an empty menu collection, so callers can add menu items straight away without a null
 * check.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using Stylet;
using System;

namespace EfficiencyTool.Models.Windows
{
    public class MainActionInfo : NotifyPropertyChanged
    {
        /// <summary>
        /// Every constructed entry starts with a distinct Id, even when all its other fields match
        /// another entry.
        /// </summary>
        public MainActionInfo()
        {
            // Guid.ToString() uses the default hyphenated format: 32 hex digits in five groups, 36
            // characters in all.
            Id = Guid.NewGuid().ToString();
            // Both logo colors start as the string "Transparent" rather than null, so the
            // string-comparing setters below treat a later assignment of "Transparent" as no
            // change.
            LogoColor = "Transparent";
            LogoFontColor = "Transparent";
            // Created here so ContextMenus is never null after construction, unless a caller later
            // assigns null through the setter.
            ContextMenus = new BindableCollection<MainActionContextMenuInfo>();
        }


        private string _Id;

        public string Id
        {
            get { return _Id; }
            // Setting Id raises no notification; the new value is stored even if it matches the
            // old one, and observers are not told.
            set { _Id = value; }
        }



        private string _ProcessName;

        public string ProcessName
        {
            get { return _ProcessName; }
            set
            {
                // string.Equals is ordinal and null-tolerant: "abc" over "abc", or null over null,
                // returns early, while "abc" over "ABC" notifies.
                if (string.Equals(_ProcessName, value)) return;
                _ProcessName = value;
                OnPropertyChanged(nameof(ProcessName));
            }
        }

        private string _Title;

        public string Title
        {
            get { return _Title; }
            set
            {
                if (string.Equals(_Title, value)) return;
                _Title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private string _Icon;

        public string Icon
        {
            get { return _Icon; }
            set
            {
                if (string.Equals(_Icon, value)) return;
                _Icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        private string _Tip;

        public string Tip
        {
            get { return _Tip; }
            set
            {
                if (string.Equals(_Tip, value)) return;
                _Tip = value;
                OnPropertyChanged(nameof(Tip));
            }
        }

        private ActionCategory _Category;

        public ActionCategory Category
        {
            get { return _Category; }
            // Like Id, Category is stored without comparison or notification.
            set { _Category = value; }
        }


        private ActionStatus _Status;

        public ActionStatus Status
        {
            get { return _Status; }
            set
            {
                // ActionStatus is compared with ==, so only a different enum value notifies.
                if (_Status == value) return;
                _Status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        private bool _ShowCopy;

        public bool ShowCopy
        {
            get { return _ShowCopy; }
            set
            {
                if (_ShowCopy == value) return;
                _ShowCopy = value;
                OnPropertyChanged(nameof(ShowCopy));
            }
        }
        private bool _ShowPaste;

        public bool ShowPaste
        {
            get { return _ShowPaste; }
            set
            {
                if (_ShowPaste == value) return;
                _ShowPaste = value;
                OnPropertyChanged(nameof(ShowPaste));
            }
        }
        private bool _ShowAdd;

        public bool ShowAdd
        {
            get { return _ShowAdd; }
            set
            {
                if (_ShowAdd == value) return;
                _ShowAdd = value;
                OnPropertyChanged(nameof(ShowAdd));
            }
        }
        private bool _IsOpenMenu;

        public bool IsOpenMenu
        {
            get { return _IsOpenMenu; }
            set
            {
                if (_IsOpenMenu == value) return;
                _IsOpenMenu = value;
                OnPropertyChanged(nameof(IsOpenMenu));
            }
        }

        /// <summary>
        /// Page and Index are plain ints with no range check here; negative or out-of-range values
        /// are stored as given.
        /// </summary>
        private int _Page;

        public int Page
        {
            get { return _Page; }
            set
            {
                if (_Page == value) return;
                _Page = value;
                OnPropertyChanged(nameof(Page));
            }
        }

        private int _Index;

        public int Index
        {
            get { return _Index; }
            set
            {
                if (_Index == value) return;
                _Index = value;
                OnPropertyChanged(nameof(Index));
            }
        }

        private bool _IsAdmin;

        public bool IsAdmin
        {
            get { return _IsAdmin; }
            set
            {
                if (_IsAdmin == value) return;
                _IsAdmin = value;
                OnPropertyChanged(nameof(IsAdmin));
            }
        }

        private bool _ShowBadge;
        //数量小红点显示
        public bool ShowBadge
        {
            get { return _ShowBadge; }
            set
            {
                if (_ShowBadge == value) return;
                _ShowBadge = value;
                OnPropertyChanged(nameof(ShowBadge));
            }
        }


        private string _LogoText;

        public string LogoText
        {
            get { return _LogoText; }
            set
            {
                if (string.Equals(_LogoText, value)) return;
                _LogoText = value;
                OnPropertyChanged(nameof(LogoText));
            }
        }
        private string _LogoColor;

        public string LogoColor
        {
            get { return _LogoColor; }
            set
            {
                if (string.Equals(_LogoColor, value)) return;
                _LogoColor = value;
                OnPropertyChanged(nameof(LogoColor));
            }
        }

        private string _LogoFontColor;

        public string LogoFontColor
        {
            get { return _LogoFontColor; }
            set
            {
                if (string.Equals(_LogoFontColor, value)) return;
                _LogoFontColor = value;
                OnPropertyChanged(nameof(LogoFontColor));
            }
        }

        private bool _IsShowLogoIcon;

        public bool IsShowLogoIcon
        {
            get { return _IsShowLogoIcon; }
            set
            {
                if (_IsShowLogoIcon == value) return;
                _IsShowLogoIcon = value;
                OnPropertyChanged(nameof(IsShowLogoIcon));
            }
        }
        private string _LogoIcon;

        public string LogoIcon
        {
            get { return _LogoIcon; }
            set
            {
                if (string.Equals(_LogoIcon, value)) return;
                _LogoIcon = value;
                OnPropertyChanged(nameof(LogoIcon));
            }
        }




        private string _AttachMenu;

        public string AttachMenu
        {
            get { return _AttachMenu; }
            // AttachMenu is stored silently, with no equality check or notification.
            set { _AttachMenu = value; }
        }




        private BindableCollection<MainActionContextMenuInfo> _ContextMenus;

        public BindableCollection<MainActionContextMenuInfo> ContextMenus
        {
            get { return _ContextMenus; }
            set
            {
                // object.Equals compares the collection references here, since BindableCollection
                // keeps reference equality. Swapping in a new collection with the same items still
                // notifies, while adding or removing items in the current one raises no change for
                // ContextMenus itself.
                if (Equals(_ContextMenus, value)) return;
                _ContextMenus = value;
                OnPropertyChanged(nameof(ContextMenus));
            }
        }





    }
}
