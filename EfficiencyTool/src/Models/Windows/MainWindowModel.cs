/*
 * Holds the shared state of the main panel: window position and fixed size, tip strings, loading
 * and menu flags, the default and per-application action lists with paging, two
 * KeyChordEventSource instances and two IntPtr values. There are two kinds of property. Notifying
 * ones compare the new value with the stored one and call OnPropertyChanged only on a change;
 * plain ones store silently, so a bound view sees updates only for the first kind.
 * DefaultActionInfos, CurrentApplicationActionInfos, AllActions, CreateBasicActions and
 * ActionTypes are created with the instance, so they start empty rather than null. Width, Height
 * and BorderThickness are computed on every read and cannot be set.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.ViewModels.Windows;
using Stylet;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.Models.Windows
{
    public class MainWindowModel : NotifyPropertyChanged
    {
        private bool _IsShow;
        public bool IsShow
        {
            get { return _IsShow; }
            set
            {
                // The early return keeps repeated assignments of the same visibility from raising
                // a second notification; the else only wraps the store-and-notify step.
                if (_IsShow == value) return;
                else
                {
                    _IsShow = value;
                    this.OnPropertyChanged(nameof(IsShow));
                }
            }
        }

        private double _WindowLeft;

        public double WindowLeft
        {
            get { return _WindowLeft; }
            set
            {
                // Doubles compare with ==, so a move of any size, even 0.5, notifies; NaN never
                // equals itself, so assigning NaN notifies every time.
                if (_WindowLeft == value) return;
                _WindowLeft = value;
                OnPropertyChanged(nameof(WindowLeft));
            }
        }
        private double _WindowTop;

        public double WindowTop
        {
            get { return _WindowTop; }
            set
            {
                if (_WindowTop == value) return;
                _WindowTop = value;
                OnPropertyChanged(nameof(WindowTop));
            }
        }
        private bool _Topmost;

        public bool Topmost
        {
            get { return _Topmost; }
            // Topmost stores without notification, so setting it alone does not tell a bound view.
            set { _Topmost = value; }
        }

        /// <summary>
        /// These are fixed values: nothing can change the size through these properties, and they
        /// raise no notifications.
        /// </summary>
        public double Width { get { return 386; } }
        public double Height { get { return 636; } }

        public Thickness BorderThickness
        {
            get
            {
                // Thickness takes left, top, right, bottom: 18 on each side and 15 at the top and
                // 21 at the bottom, so the border totals 36 horizontally and 36 vertically.
                return new Thickness(18, 15, 18, 21);
            }
        }
        private bool _IsDrag;

        public bool IsDrag
        {
            get { return _IsDrag; }
            // IsDrag is a silent flag, with no equality check and no notification.
            set { _IsDrag = value; }
        }

        private bool _HookSwitch;

        public bool HookSwitch
        {
            get { return _HookSwitch; }
            set
            {
                if (_HookSwitch == value) return;
                _HookSwitch = value;
                this.OnPropertyChanged(nameof(HookSwitch));
            }
        }

        private string _ActionInfo;

        public string ActionInfo
        {
            get { return _ActionInfo; }
            set
            {
                if (string.Equals(_ActionInfo, value)) return;
                _ActionInfo = value;
                OnPropertyChanged(nameof(ActionInfo));
            }
        }


        /// <summary>
        /// Initialized inline so the collection exists before any setter runs. Assigning a
        /// different collection instance notifies, while changing items in the current one raises
        /// no change for this property.
        /// </summary>
        private BindableCollection<MainTabActionInfo> _DefaultActionInfos = new BindableCollection<MainTabActionInfo>();

        public BindableCollection<MainTabActionInfo> DefaultActionInfos
        {
            get { return _DefaultActionInfos; }
            set
            {
                if (Equals(_DefaultActionInfos, value)) return;
                _DefaultActionInfos = value;
                OnPropertyChanged(nameof(DefaultActionInfos));
            }
        }


        /// <summary>
        /// Starts with a fixed non-null name, so the ordinal string compare in the setter sees a
        /// change unless exactly that text is assigned.
        /// </summary>
        private string _CurrentApplicationName = "默认";

        public string CurrentApplicationName
        {
            get { return _CurrentApplicationName; }
            set
            {
                if (string.Equals(_CurrentApplicationName, value)) return;
                _CurrentApplicationName = value;
                OnPropertyChanged(nameof(CurrentApplicationName));
            }
        }


        private BindableCollection<MainTabActionInfo> _CurrentApplicationActionInfos = new BindableCollection<MainTabActionInfo>();

        public BindableCollection<MainTabActionInfo> CurrentApplicationActionInfos
        {
            get { return _CurrentApplicationActionInfos; }
            set
            {
                if (Equals(_CurrentApplicationActionInfos, value)) return;
                _CurrentApplicationActionInfos = value;
                OnPropertyChanged(nameof(CurrentApplicationActionInfos));
            }
        }


        /// <summary>
        /// PageSize defaults to 12 and is set silently; nothing here stops zero or negative values.
        /// </summary>
        private int _PageSize = 12;

        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }


        /// <summary>
        /// Keyed by string, with a List of entries as each value. The dictionary synchronizes its
        /// own key operations, but each List value has no locking of its own. The setter replaces
        /// the whole dictionary with no notification.
        /// </summary>
        private ConcurrentDictionary<string, List<MainTabActionInfo>> _AllActions = new ConcurrentDictionary<string, List<MainTabActionInfo>>();

        public ConcurrentDictionary<string, List<MainTabActionInfo>> AllActions
        {
            get { return _AllActions; }
            set { _AllActions = value; }
        }


        /// <summary>
        /// The key-chord sources are only held here; nothing in this class starts, stops or
        /// disposes them.
        /// </summary>
        private KeyChordEventSource _ListenerControl;

        public KeyChordEventSource ListenerControl
        {
            get { return _ListenerControl; }
            set { _ListenerControl = value; }
        }

        private KeyChordEventSource _ListenerEscape;

        public KeyChordEventSource ListenerEscape
        {
            get { return _ListenerEscape; }
            set { _ListenerEscape = value; }
        }

        /// <summary>
        /// SubPage starts at 1, not 0, and notifies on change; no range check against PageSize or
        /// the list length happens here.
        /// </summary>
        private int _SubPage = 1;

        public int SubPage
        {
            get { return _SubPage; }
            set
            {
                if (_SubPage == value) return;
                _SubPage = value;
                OnPropertyChanged(nameof(SubPage));
            }
        }

        private IntPtr _MainHandle;

        public IntPtr MainHandle
        {
            get { return _MainHandle; }
            set
            {
                // EqualityComparer<IntPtr>.Default compares the pointer values, so re-assigning
                // the same handle stays silent.
                if (EqualityComparer<IntPtr>.Default.Equals(_MainHandle, value)) return;
                _MainHandle = value;
                OnPropertyChanged(nameof(MainHandle));
            }
        }

        private bool _IsCloseCreate;

        /// <summary>
        /// Like IsDrag, IsCloseCreate is set silently with no equality check.
        /// </summary>
        public bool IsCloseCreate
        {
            get { return _IsCloseCreate; }
            set { _IsCloseCreate = value; }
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


        private bool _IsOutClickEvent;

        /// <summary>
        /// True while a slot click is being handled; a click outside the panel is ignored then.
        /// </summary>
        public bool IsOutClickEvent
        {
            get { return _IsOutClickEvent; }
            set
            {
                if (_IsOutClickEvent == value) return;
                _IsOutClickEvent = value;
                OnPropertyChanged(nameof(IsOutClickEvent));
            }
        }

        private bool _IsShowLoading;

        /// <summary>
        /// True while the panel shows that an action is being started.
        /// </summary>
        public bool IsShowLoading
        {
            get { return _IsShowLoading; }
            set
            {
                if (_IsShowLoading == value) return;
                _IsShowLoading = value;
                OnPropertyChanged(nameof(IsShowLoading));
            }
        }

        private bool _IsLocation;

        public bool IsLocation
        {
            get { return _IsLocation; }
            set
            {
                if (_IsLocation == value) return;
                _IsLocation = value;
                OnPropertyChanged(nameof(IsLocation));
            }
        }

        private bool _IsUp;

        public bool IsUp
        {
            get { return _IsUp; }
            set
            {
                if (_IsUp == value) return;
                _IsUp = value;
                OnPropertyChanged(nameof(IsUp));
            }
        }

        /// <summary>
        /// IsShowBuy is the only flag in this class that starts as true; every other bool starts
        /// false.
        /// </summary>
        private bool _IsShowBuy = true;

        public bool IsShowBuy
        {
            get { return _IsShowBuy; }
            set
            {
                if (_IsShowBuy == value) return;
                _IsShowBuy = value;
                OnPropertyChanged(nameof(IsShowBuy));
            }
        }

        private string _UserTip;

        public string UserTip
        {
            get { return _UserTip; }
            set
            {
                if (string.Equals(_UserTip, value)) return;
                _UserTip = value;
                OnPropertyChanged(nameof(UserTip));
            }
        }
        /// <summary>
        /// Explicitly null until assigned, and set silently, so readers must handle the null case.
        /// </summary>
        private string _ActionFirstName = null;

        public string ActionFirstName
        {
            get { return _ActionFirstName; }
            set { _ActionFirstName = value; }
        }

        /// <summary>
        /// Holds view models directly in a plain List, which raises no collection-change events
        /// when items are added or removed.
        /// </summary>
        private List<CreateBasicActionViewModel> _CreateBasicActions = new List<CreateBasicActionViewModel>();

        public List<CreateBasicActionViewModel> CreateBasicActions
        {
            get { return _CreateBasicActions; }
            set { _CreateBasicActions = value; }
        }



        private string _ViewPrice;

        public string ViewPrice
        {
            get { return _ViewPrice; }
            set
            {
                if (string.Equals(_ViewPrice, value)) return;
                _ViewPrice = value;
                OnPropertyChanged(nameof(ViewPrice));
            }
        }


        private string _ActionLibraryTip;

        public string ActionLibraryTip
        {
            get { return _ActionLibraryTip; }
            set
            {
                if (string.Equals(_ActionLibraryTip, value)) return;
                _ActionLibraryTip = value;
                OnPropertyChanged(nameof(ActionLibraryTip));
            }
        }

        private string _TopmostTip;

        public string TopmostTip
        {
            get { return _TopmostTip; }
            set
            {
                if (string.Equals(_TopmostTip, value)) return;
                _TopmostTip = value;
                OnPropertyChanged(nameof(TopmostTip));
            }
        }

        private string _CloseMainTip;

        public string CloseMainTip
        {
            get { return _CloseMainTip; }
            set
            {
                if (string.Equals(_CloseMainTip, value)) return;
                _CloseMainTip = value;
                OnPropertyChanged(nameof(CloseMainTip));
            }
        }

        private bool _IsAgainOpen;

        public bool IsAgainOpen
        {
            get { return _IsAgainOpen; }
            set
            {
                if (_IsAgainOpen == value) return;
                _IsAgainOpen = value;
                OnPropertyChanged(nameof(IsAgainOpen));
            }
        }
        private bool _IsMouseOver;

        public bool IsMouseOver
        {
            get { return _IsMouseOver; }
            set
            {
                if (_IsMouseOver == value) return;
                _IsMouseOver = value;
                OnPropertyChanged(nameof(IsMouseOver));
            }
        }


        private List<ActionType> _ActionTypes = new List<ActionType>();

        public List<ActionType> ActionTypes
        {
            get { return _ActionTypes; }
            set
            {
                // object.Equals compares the list references here, so only assigning a different
                // List instance notifies.
                if (object.Equals(_ActionTypes, value)) return;
                _ActionTypes = value;
                OnPropertyChanged(nameof(ActionTypes));
            }
        }

        private IntPtr _ClipboardChanged;

        public IntPtr ClipboardChanged
        {
            get { return _ClipboardChanged; }
            // Stored as a raw IntPtr with no notification; this class does nothing with the value
            // itself.
            set { _ClipboardChanged = value; }
        }



        private bool _IsActionLibLoading;

        public bool IsActionLibLoading
        {
            get { return _IsActionLibLoading; }
            // Read and written without notification, so a view bound to it is not told of changes.
            set { _IsActionLibLoading = value; }
        }


    }

}
