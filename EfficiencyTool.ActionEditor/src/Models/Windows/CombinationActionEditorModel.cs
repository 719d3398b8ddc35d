/*
 * Holds the change-notifying state behind an editor that composes a sequence of steps from a
 * palette of step types. The window model keeps the palette (a full list plus filtered views
 * grouped by category), the top-level step list with row numbers, variables, popup search state
 * and window state, while each step item can nest further steps through its own Actions
 * collection. Every notifying setter returns early on an equal value, so change events fire only
 * on real changes. Step items act as drag-and-drop targets but handle nothing themselves: they
 * publish each drag event on a shared event aggregator under their EventAggregatorToken for a
 * subscriber to process.
 */
using EfficiencyTool.ActionEditor.Factorys;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Enums;
using EfficiencyTool.Control.Utils;
using GongSolutions.Wpf.DragDrop;
using Newtonsoft.Json.Linq;
using Stylet;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    /// <summary>
    /// 组合动作编辑器Model
    /// </summary>
    public class CombinationActionEditorModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Lists one entry for every step type the editor can build.
        /// </summary>
        public CombinationActionEditorModel()
        {
            // Each entry is a new item whose Id is a fresh GUID, so palette entries never share an
            // Id with each other or with steps created elsewhere. The palette is built once, in
            // the factory's ActionTypes order.
            AllAtomicOperations = AtomicOperationFactory.ActionTypes.Select(x => new CombinationActionAtomicOperationInfo { ActionType = x }).ToList();
        }

        private string icon;
        /// <summary>
        /// 图标
        /// </summary>
        public string Icon
        {
            get { return icon; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "a" to "A" raises a change
                // event. Setting null over null raises nothing.
                if (string.Equals(icon, value, StringComparison.Ordinal))
                    return;
                icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        private string name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private string tip;
        /// <summary>
        /// 提示
        /// </summary>
        public string Tip
        {
            get { return tip; }
            set
            {
                if (string.Equals(tip, value, StringComparison.Ordinal))
                    return;
                tip = value;
                OnPropertyChanged(nameof(Tip));
            }
        }

        /// <summary>
        /// Because an equal value is ignored, setting true twice raises one event. A view reacting
        /// to the change must see the flag go back to false before true can trigger it again.
        /// </summary>
        private bool isFocusName;
        /// <summary>
        /// 名称输入框全选标识
        /// </summary>
        public bool IsFocusName
        {
            get { return isFocusName; }
            set
            {
                if (isFocusName == value)
                    return;
                isFocusName = value;
                OnPropertyChanged(nameof(IsFocusName));
            }
        }

        /// <summary>
        /// Same toggle rule as IsFocusName: setting the current value again raises no event.
        /// </summary>
        private bool isFocusTip;
        /// <summary>
        /// 提示输入框全选标识
        /// </summary>
        public bool IsFocusTip
        {
            get { return isFocusTip; }
            set
            {
                if (isFocusTip == value)
                    return;
                isFocusTip = value;
                OnPropertyChanged(nameof(IsFocusTip));
            }
        }

        /// <summary>
        /// A change event fires only when the value actually flips.
        /// </summary>
        private bool isFocus;
        /// <summary>
        /// 鼠标获得焦点
        /// </summary>
        public bool IsFocus
        {
            get { return isFocus; }
            set
            {
                if (isFocus == value)
                    return;
                isFocus = value;
                OnPropertyChanged(nameof(IsFocus));
            }
        }

        /// <summary>
        /// Enum comparison with ==, so only a different key raises a change.
        /// </summary>
        private LanguageKey leftContent;
        /// <summary>
        /// 左侧页面内容
        /// </summary>
        public LanguageKey LeftContent
        {
            get { return leftContent; }
            set
            {
                if (leftContent == value)
                    return;
                leftContent = value;
                OnPropertyChanged(nameof(LeftContent));
            }
        }

        /// <summary>
        /// Compared ordinally, so a change of letter case counts as a new search value and is
        /// announced.
        /// </summary>
        private string search;
        /// <summary>
        /// 搜索
        /// </summary>
        public string Search
        {
            get { return search; }
            set
            {
                if (string.Equals(search, value, StringComparison.Ordinal))
                    return;
                search = value;
                OnPropertyChanged(nameof(Search));
            }
        }

        /// <summary>
        /// Holds the palette split into category groups, each holding its own filtered step list.
        /// </summary>
        private BindableCollection<CombinationActionCategoryInfo> categorys;
        /// <summary>
        /// 分类集合
        /// </summary>
        public BindableCollection<CombinationActionCategoryInfo> Categorys
        {
            get { return categorys; }
            set
            {
                // The static Equals on two collections falls back to reference identity, so
                // setting the same instance raises nothing. Items added to or removed from the
                // collection are reported by the collection's own events, not by this property.
                if (Equals(categorys, value))
                    return;
                categorys = value;
                OnPropertyChanged(nameof(Categorys));
            }
        }

        /// <summary>
        /// 原子动作集合
        /// </summary>
        public List<CombinationActionAtomicOperationInfo> AllAtomicOperations { get; set; }

        /// <summary>
        /// The filtered view of the palette. AllAtomicOperations is a plain list that raises no
        /// events, so bindings see a new filter result only when this collection is changed or
        /// replaced.
        /// </summary>
        private BindableCollection<CombinationActionAtomicOperationInfo> atomicOperations;
        /// <summary>
        /// 原子操作集合
        /// </summary>
        public BindableCollection<CombinationActionAtomicOperationInfo> AtomicOperations
        {
            get { return atomicOperations; }
            set
            {
                if (Equals(atomicOperations, value))
                    return;
                atomicOperations = value;
                OnPropertyChanged(nameof(AtomicOperations));
            }
        }

        /// <summary>
        /// Top-level steps of the sequence being edited. Nesting is held inside each step's own
        /// Actions, not here.
        /// </summary>
        private BindableCollection<CombinationActionAtomicOperationInfo> actions;
        /// <summary>
        /// 动作集合
        /// </summary>
        public BindableCollection<CombinationActionAtomicOperationInfo> Actions
        {
            get { return actions; }
            set
            {
                if (Equals(actions, value))
                    return;
                actions = value;
                OnPropertyChanged(nameof(Actions));
            }
        }

        /// <summary>
        /// Row entries shown beside the steps. Each carries a number and a visibility flag.
        /// </summary>
        private BindableCollection<RowInfo> rows;
        /// <summary>
        /// Raw集合
        /// </summary>
        public BindableCollection<RowInfo> Rows
        {
            get { return rows; }
            set
            {
                if (Equals(rows, value))
                    return;
                rows = value;
                OnPropertyChanged(nameof(Rows));
            }
        }

        /// <summary>
        /// Bindable variables. The VariableList property below is a plain list that raises no
        /// change events.
        /// </summary>
        private BindableCollection<VariablePoolInfo> variables;
        /// <summary>
        /// 变量集合
        /// </summary>
        public BindableCollection<VariablePoolInfo> Variables
        {
            get { return variables; }
            set
            {
                if (Equals(variables, value))
                    return;
                variables = value;
                OnPropertyChanged(nameof(Variables));
            }
        }
        /// <summary>
        /// 变量集合
        /// </summary>
        public List<VariablePoolInfo> VariableList { get; set; }

        /// <summary>
        /// 鼠标悬浮在该项上方，用于插入边框的显示
        /// </summary>
        public Position? IsDragMouseOver { get; set; }

        /// <summary>
        /// Drives the empty-result message for the palette search. The model only stores the flag
        /// and never sets it itself.
        /// </summary>
        private bool isShowSearchResultNull;
        /// <summary>
        /// 显示搜索原子动作结果为空
        /// </summary>
        public bool IsShowSearchResultNull
        {
            get { return isShowSearchResultNull; }
            set
            {
                if (isShowSearchResultNull == value)
                    return;
                isShowSearchResultNull = value;
                OnPropertyChanged(nameof(IsShowSearchResultNull));
            }
        }
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 动作回退
        /// </summary>
        public ConcurrentStack<ActionBackInfo> ActionBacks { get; set; }

        /// <summary>
        /// 双击时间戳
        /// </summary>
        public long DoubleClickTimestamp { get; set; }

        /// <summary>
        /// Uses the WPF WindowState enum. An equal state raises nothing.
        /// </summary>
        private WindowState windowState;
        /// <summary>
        /// 窗口状态
        /// </summary>
        public WindowState WindowState
        {
            get { return windowState; }
            set
            {
                if (windowState == value)
                    return;
                windowState = value;
                OnPropertyChanged(nameof(WindowState));
            }
        }

        /// <summary>
        /// 编辑前原子动作的值
        /// </summary>
        public string OldValue { get; set; }
        /// <summary>
        /// 事件总线令牌
        /// </summary>
        public string EventAggregatorToken { get; set; }

        /// <summary>
        /// Open flag for the window-level popup. Its search text and results are the two properties
        /// that follow.
        /// </summary>
        private bool isOpenPopup;
        /// <summary>
        /// 是否打开弹窗
        /// </summary>
        public bool IsOpenPopup
        {
            get { return isOpenPopup; }
            set
            {
                if (isOpenPopup == value)
                    return;
                isOpenPopup = value;
                OnPropertyChanged(nameof(IsOpenPopup));
            }
        }

        /// <summary>
        /// Ordinal comparison, as with Search. This text is separate from the palette Search.
        /// </summary>
        private string openPopupSearch;
        /// <summary>
        /// 弹窗搜索
        /// </summary>
        public string OpenPopupSearch
        {
            get { return openPopupSearch; }
            set
            {
                if (string.Equals(openPopupSearch, value, StringComparison.Ordinal))
                    return;
                openPopupSearch = value;
                OnPropertyChanged(nameof(OpenPopupSearch));
            }
        }

        /// <summary>
        /// Filtered results shown in the window-level popup, kept apart from the palette's
        /// AtomicOperations.
        /// </summary>
        private BindableCollection<CombinationActionAtomicOperationInfo> openPopupAtomicOperations;
        /// <summary>
        /// 弹窗原子操作集合
        /// </summary>
        public BindableCollection<CombinationActionAtomicOperationInfo> OpenPopupAtomicOperations
        {
            get { return openPopupAtomicOperations; }
            set
            {
                if (Equals(openPopupAtomicOperations, value))
                    return;
                openPopupAtomicOperations = value;
                OnPropertyChanged(nameof(OpenPopupAtomicOperations));
            }
        }

        /// <summary>
        /// A change event fires only when the visibility flag actually changes.
        /// </summary>
        private bool isShowAtomicOperationView;
        /// <summary>
        /// 显示原子动作视图面板
        /// </summary>
        public bool IsShowAtomicOperationView
        {
            get { return isShowAtomicOperationView; }
            set
            {
                if (isShowAtomicOperationView == value)
                    return;
                isShowAtomicOperationView = value;
                OnPropertyChanged(nameof(IsShowAtomicOperationView));
            }
        }
    }

    /// <summary>
    /// 组合动作编辑器分类信息
    /// </summary>
    public class CombinationActionCategoryInfo : NotifyPropertyChanged
    {
        /// <summary>
        /// Enum key of the group. An equal key raises no change.
        /// </summary>
        private LanguageKey category;
        /// <summary>
        /// 分类
        /// </summary>
        public LanguageKey Category
        {
            get { return category; }
            set
            {
                if (category == value)
                    return;
                category = value;
                OnPropertyChanged(nameof(Category));
            }
        }

        /// <summary>
        /// Starts as true, so category groups are expanded until collapsed.
        /// </summary>
        private bool isOpen = true;
        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (isOpen == value)
                    return;
                isOpen = value;
                OnPropertyChanged(nameof(IsOpen));
            }
        }

        /// <summary>
        /// Created with an empty collection, so a new group can be filled at once. Replacing it
        /// with the same instance raises nothing.
        /// </summary>
        private BindableCollection<CombinationActionAtomicOperationInfo> atomicOperations = new BindableCollection<CombinationActionAtomicOperationInfo>();
        /// <summary>
        /// 原子动作集合
        /// </summary>
        public BindableCollection<CombinationActionAtomicOperationInfo> AtomicOperations
        {
            get { return atomicOperations; }
            set
            {
                if (Equals(atomicOperations, value))
                    return;
                atomicOperations = value;
                OnPropertyChanged(nameof(AtomicOperations));
            }
        }
    }
    
    /// <summary>
    /// 组合动作编辑器原子动作信息
    /// </summary>
    public class CombinationActionAtomicOperationInfo : NotifyPropertyChanged,IDropTarget
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// 父级Id集合
        /// </summary>
        public List<string> ParentIds { get; set; } = new List<string>();

        /// <summary>
        /// Enum comparison, so only a different step type raises a change.
        /// </summary>
        private ActionType actionType;
        /// <summary>
        /// 动作类型
        /// </summary>
        public ActionType ActionType
        {
            get { return actionType; }
            set
            {
                if (actionType == value)
                    return;
                actionType = value;
                OnPropertyChanged(nameof(ActionType));
            }
        }

        /// <summary>
        /// Starts as an empty list. Equals compares list references, so adding to or removing from
        /// this list raises no event; only assigning a different list does.
        /// </summary>
        private List<LanguageKey> category = new List<LanguageKey>();
        /// <summary>
        /// 分类
        /// </summary>
        public List<LanguageKey> Category
        {
            get { return category; }
            set
            {
                if (Equals(category, value))
                    return;
                category = value;
                OnPropertyChanged(nameof(Category));
            }
        }

        /// <summary>
        /// Enum key for the title. TitleAbbreviation below is derived from it.
        /// </summary>
        private LanguageKey title;
        /// <summary>
        /// 标题
        /// </summary>
        public LanguageKey Title
        {
            get { return title; }
            set
            {
                if (title == value)
                    return;
                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// 标题缩写
        /// </summary>
        public string TitleAbbreviation
        {
            // Computed from Title on every read. No change event is raised for this property by
            // this class.
            get { return CommonUtil.GetAbbreviation(Title); }
        }

        /// <summary>
        /// Defaults to AtomicOperationTipEmpty rather than the enum's zero value.
        /// </summary>
        private LanguageKey tip = LanguageKey.AtomicOperationTipEmpty;
        /// <summary>
        /// 小标题
        /// </summary>
        public LanguageKey Tip
        {
            get { return tip; }
            set
            {
                if (tip == value)
                    return;
                tip = value;
                OnPropertyChanged(nameof(Tip));
            }
        }

        /// <summary>
        /// 小标题缩写
        /// </summary>
        public string TipAbbreviation
        {
            // Computed from Tip on every read, like TitleAbbreviation. No change event is raised
            // for it here.
            get { return CommonUtil.GetAbbreviation(Tip); }
        }

        /// <summary>
        /// A change event fires only when the flag flips.
        /// </summary>
        private bool isStep;
        /// <summary>
        /// 是否为步骤
        /// </summary>
        public bool IsStep
        {
            get { return isStep; }
            set
            {
                if (isStep == value)
                    return;
                isStep = value;
                OnPropertyChanged(nameof(IsStep));
            }
        }

        /// <summary>
        /// 数据
        /// </summary>
        public ActionList Data { get; set; }

        /// <summary>
        /// Nested steps. Starts empty and non-null, so Count is readable on a new item.
        /// </summary>
        private BindableCollection<CombinationActionAtomicOperationInfo> actions = new BindableCollection<CombinationActionAtomicOperationInfo>();
        /// <summary>
        /// 动作集合
        /// </summary>
        public BindableCollection<CombinationActionAtomicOperationInfo> Actions
        {
            get { return actions; }
            set
            {
                if (Equals(actions, value))
                    return;
                actions = value;
                // Replacing the whole collection announces Count before Actions. Adding to or
                // removing from the existing collection raises no Count change from this class.
                OnPropertyChanged(nameof(Count));
                OnPropertyChanged(nameof(Actions));
            }
        }

        /// <summary>
        /// 是否为容器: a step that runs steps of its own (If, IfElse, Repeat, StepGroup, Subroutine).
        /// </summary>
        public bool IsContainer => new[] { ActionType.If, ActionType.IfElse, ActionType.重复执行流程, ActionType.StepGroup, ActionType.Subroutine }.Contains(ActionType);

        /// <summary>
        /// 子项数量
        /// </summary>
        public int Count
        {
            // Reads the live collection on each access. Actions must not be null when this is
            // read.
            get { return Actions.Count; }
        }

        /// <summary>
        /// Starts as false, so nested steps are collapsed until opened.
        /// </summary>
        private bool isOpen = false;
        /// <summary>
        /// 展开子项
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (isOpen == value)
                    return;
                isOpen = value;
                OnPropertyChanged(nameof(IsOpen));
            }
        }

        /// <summary>
        /// Ordinal comparison, so a case-only edit is announced.
        /// </summary>
        private string remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return remark; }
            set
            {
                if (string.Equals(remark, value, StringComparison.Ordinal))
                    return;
                remark = value;
                OnPropertyChanged(nameof(Remark));
            }
        }

        /// <summary>
        /// Equals boxes both nullable values: null against null, or the same Position twice, counts
        /// as unchanged and raises nothing.
        /// </summary>
        private Position? isMouseOver;
        /// <summary>
        /// 鼠标悬浮在该项上方，用于插入边框的显示
        /// </summary>
        public Position? IsMouseOver
        {
            get { return isMouseOver; }
            set
            {
                if (Equals(isMouseOver, value))
                    return;
                isMouseOver = value;
                OnPropertyChanged(nameof(IsMouseOver));
            }
        }

        /// <summary>
        /// Same comparison as IsMouseOver. This flag is kept separately for drag hovering.
        /// </summary>
        private Position? isDragMouseOver;
        /// <summary>
        /// 鼠标悬浮在该项上方，用于插入边框的显示
        /// </summary>
        public Position? IsDragMouseOver
        {
            get { return isDragMouseOver; }
            set
            {
                if (Equals(isDragMouseOver, value))
                    return;
                isDragMouseOver = value;
                OnPropertyChanged(nameof(IsDragMouseOver));
            }
        }

        /// <summary>
        /// Starts as an empty string, not null, so string operations on it need no null check.
        /// </summary>
        private string search = "";
        /// <summary>
        /// 搜索
        /// </summary>
        public string Search
        {
            get { return search; }
            set
            {
                if (string.Equals(search, value, StringComparison.Ordinal))
                    return;
                search = value;
                OnPropertyChanged(nameof(Search));
            }
        }

        /// <summary>
        /// A change event fires only when the popup state flips.
        /// </summary>
        private bool isOpenPopup;
        /// <summary>
        /// 打开Popup
        /// </summary>
        public bool IsOpenPopup
        {
            get { return isOpenPopup; }
            set
            {
                if (isOpenPopup == value)
                    return;
                isOpenPopup = value;
                OnPropertyChanged(nameof(IsOpenPopup));
            }
        }

        /// <summary>
        /// Created empty and non-null. Its entries are the step types offered in this item's popup.
        /// </summary>
        private BindableCollection<CombinationActionAtomicOperationInfo> atomicOperations = new BindableCollection<CombinationActionAtomicOperationInfo>();
        /// <summary>
        /// 原子操作
        /// </summary>
        public BindableCollection<CombinationActionAtomicOperationInfo> AtomicOperations
        {
            get { return atomicOperations; }
            set
            {
                if (Equals(atomicOperations, value))
                    return;
                atomicOperations = value;
                OnPropertyChanged(nameof(AtomicOperations));
            }
        }

        /// <summary>
        /// Compared with the static Equals, so setting the same item again raises no change.
        /// </summary>
        private CombinationActionAtomicOperationInfo atomicOperation;
        /// <summary>
        /// 原子操作
        /// </summary>
        public CombinationActionAtomicOperationInfo AtomicOperation
        {
            get { return atomicOperation; }
            set
            {
                if (Equals(atomicOperation, value))
                    return;
                atomicOperation = value;
                OnPropertyChanged(nameof(AtomicOperation));
            }
        }
        /// <summary>
        /// 事件总线令牌
        /// </summary>
        public string EventAggregatorToken { get; set; }
        /// <summary>
        /// 弹窗出现的位置
        /// </summary>
        public Position PopupPosition
        {
            // Compared with ==. The backing field is declared further down, next to
            // isSearchResult.
            get { return popupPosition; }
            set
            {
                if (popupPosition == value)
                    return;
                popupPosition = value;
                OnPropertyChanged(nameof(PopupPosition));
            }
        }

        /// <summary>
        /// An equal index raises no change, so scrolling again to the same index needs a different
        /// value in between.
        /// </summary>
        private int scrollViewerIndex;
        /// <summary>
        /// ScrollViewer动作滚动索引
        /// </summary>
        public int ScrollViewerIndex
        {
            get { return scrollViewerIndex; }
            set
            {
                if (scrollViewerIndex == value)
                    return;
                scrollViewerIndex = value;
                OnPropertyChanged(nameof(ScrollViewerIndex));
            }
        }

        /// <summary>
        /// Backing field for IsSearchResult, the flag marking this item as a search hit.
        /// </summary>
        private bool isSearchResult;
        /// <summary>
        /// Backing field for PopupPosition. It starts at the default value of Position.
        /// </summary>
        private Position popupPosition;

        /// <summary>
        /// 是否为搜索结果
        /// </summary>
        public bool IsSearchResult
        {
            // A change event fires only when the flag flips.
            get { return isSearchResult; }
            set
            {
                if (isSearchResult == value)
                    return;
                isSearchResult = value;
                OnPropertyChanged(nameof(IsSearchResult));
            }
        }

        /// <summary>
        /// 双击时间戳
        /// </summary>
        public long DoubleClickTimestamp { get; set; }

        /// <summary>
        /// 鼠标拖动经过
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            // The drag event is wrapped in a one-entry dictionary keyed "DragOver". Nothing is set
            // on dropInfo here, so drag effects and insert markers are left to whoever handles the
            // message. The shared aggregator is static, and the token selects which subscribers
            // receive it.
            Dictionary<string, object> arg = new Dictionary<string, object>()
                { { "DragOver", dropInfo } };
            ViewModelBase.EventAggregator.Publish(arg, EventAggregatorToken);
        }
        /// <summary>
        /// 鼠标释放按键
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            // Same publishing path as DragOver, under the "Drop" key. A subscriber can tell the
            // two events apart by that key alone.
            Dictionary<string, object> arg = new Dictionary<string, object>() { { "Drop", dropInfo } };
            ViewModelBase.EventAggregator.Publish(arg, EventAggregatorToken);
        }
    }
    
    /// <summary>
    /// Row信息
    /// </summary>
    public class RowInfo : NotifyPropertyChanged
    {
        /// <summary>
        /// Row number shown for a row. An equal number raises no change.
        /// </summary>
        private int rawNumber;
        /// <summary>
        /// 行号
        /// </summary>
        public int RawNumber
        {
            get { return rawNumber; }
            set
            {
                if (rawNumber == value)
                    return;
                rawNumber = value;
                OnPropertyChanged(nameof(RawNumber));
            }
        }

        /// <summary>
        /// A change event fires only when the row's visibility actually flips.
        /// </summary>
        private bool isShow;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow
        {
            get { return isShow; }
            set
            {
                if (isShow == value)
                    return;
                isShow = value;
                OnPropertyChanged(nameof(IsShow));
            }
        }
    }
}
