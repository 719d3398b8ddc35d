/*
 * Describes the "user selection" action for the action editor as data. The constructor fills four
 * bindable lists of AtomicOperationInfo entries: Conventional, Advanced, Output and Other. Each
 * entry gives the editor a template type, a localized title and tip, and a set of choices to show.
 * The overridden properties expose those lists and the delay settings through Stylet's
 * SetAndNotify, so a bound view refreshes when any of them is replaced. Selection and button
 * handlers have no body here, so the chosen values stay on the entry objects themselves.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class UserSelectionAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Backing fields for the four entry groups. They are set in the constructor, so none of
        /// them is null after construction, and Other starts as an empty list.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// The delay state is never set in the constructor. Until a caller assigns it, Delay is
        /// null and IsDelay, IsShowDelay and DelayIsError are false.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        /// <summary>
        /// This constant ties the operation to ActionType.UserSelection. Code that dispatches on
        /// ActionType will treat this class as that action.
        /// </summary>
        public override ActionType ActionType => ActionType.UserSelection;

        /// <summary>
        /// The localized name is looked up through LanguageUtil on every read rather than cached.
        /// Name and Tip therefore always return whatever the lookup gives at the time of the call.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.UserSelection);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.UserSelectionTip);

        /// <summary>
        /// Unlike Name and Tip, the tutorial address is a fixed string and does not go through
        /// LanguageUtil.
        /// </summary>
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// SetAndNotify writes the field and raises PropertyChanged only when the new value
        /// differs. Assigning a new list refreshes bindings, but adding items to the same list
        /// relies on BindableCollection's own collection notifications.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => conventional;
            set => SetAndNotify(ref conventional, value);
        }

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => advanced;
            set => SetAndNotify(ref advanced, value);
        }

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => output;
            set => SetAndNotify(ref output, value);
        }

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => other;
            set => SetAndNotify(ref other, value);
        }

        /// <summary>
        /// The delay is kept as a string, not a number. Any parsing, and setting DelayIsError on
        /// bad input, has to happen outside these accessors.
        /// </summary>
        public override string Delay
        {
            get => delay;
            set => SetAndNotify(ref delay, value);
        }

        public override bool IsDelay
        {
            get => isDelay;
            set => SetAndNotify(ref isDelay, value);
        }

        public override bool IsShowDelay
        {
            get => isShowDelay;
            set => SetAndNotify(ref isShowDelay, value);
        }

        public override bool DelayIsError
        {
            get => delayIsError;
            set => SetAndNotify(ref delayIsError, value);
        }

        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        public override void UpdateUI()
        {
        }

        /// <summary>
        /// The constructor assigns the fields directly rather than through the properties, so no
        /// PropertyChanged events fire while the object is being built.
        /// </summary>
        public UserSelectionAtomicOperation()
        {
            // These are six conventional entries. WhetherSelect offers a single Disable choice and
            // cannot take a variable. SelectAllMonitors, ColorDepth, DeviceMode and
            // TaskbarPosition offer Select and NotSelect, with DeviceMode allowing multiple
            // choices. SelectAllMonitors is also pre-filled with a localized input value.
            // CheckProcessExist is a checkbox that starts checked. Each choice's Id is the
            // LanguageKey enum name from ToString, so it does not change with language, while its
            // Label is the translated text.
            conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo { TemplateType=AtomicOperationType.SingleSelect, Type=LanguageKey.WhetherSelect,                 Title=LanguageUtil.GetValue(LanguageKey.WhetherSelect),Items=new BindableCollection<AtomicOperationItemInfo> { new AtomicOperationItemInfo { Id = LanguageKey.Disable.ToString(),Label= LanguageUtil.GetValue(LanguageKey.Disable)} },IsCanUseVariable=false,},
                new AtomicOperationInfo { TemplateType=AtomicOperationType.CanSingleInputSelect, Type=LanguageKey.SelectAllMonitors,Title=LanguageUtil.GetValue(LanguageKey.SelectAllMonitors),Items=new BindableCollection<AtomicOperationItemInfo>{new AtomicOperationItemInfo() { Id=LanguageKey.Select.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Select)},new AtomicOperationItemInfo() { Id=LanguageKey.NotSelect.ToString(),Label=LanguageUtil.GetValue(LanguageKey.NotSelect)} },InputValue=LanguageUtil.GetValue(LanguageKey.ActionVariableValueMonitorNumber) },
                new AtomicOperationInfo { TemplateType=AtomicOperationType.CanSingleInputSelect, Type=LanguageKey.ColorDepth,                Title=LanguageUtil.GetValue(LanguageKey.ColorDepth),Items=new BindableCollection<AtomicOperationItemInfo>{new AtomicOperationItemInfo() { Id=LanguageKey.Select.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Select)},new AtomicOperationItemInfo() { Id=LanguageKey.NotSelect.ToString(),Label=LanguageUtil.GetValue(LanguageKey.NotSelect)} } },
                new AtomicOperationInfo { TemplateType=AtomicOperationType.CanMultipleInputSelect, Type=LanguageKey.DeviceMode,                 Title=LanguageUtil.GetValue(LanguageKey.DeviceMode),Tip=LanguageUtil.GetValue(LanguageKey.DeviceModeTip),Items=new BindableCollection<AtomicOperationItemInfo>{new AtomicOperationItemInfo() { Id=LanguageKey.Select.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Select)},new AtomicOperationItemInfo() { Id=LanguageKey.NotSelect.ToString(),Label=LanguageUtil.GetValue(LanguageKey.NotSelect)} } },
                new AtomicOperationInfo { TemplateType=AtomicOperationType.CanSingleInputSelect, Type=LanguageKey.TaskbarPosition,             Title=LanguageUtil.GetValue(LanguageKey.TaskbarPosition), Tip=LanguageUtil.GetValue(LanguageKey.TaskbarPositionTip),Items=new BindableCollection<AtomicOperationItemInfo>{new AtomicOperationItemInfo() { Id=LanguageKey.Select.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Select)},new AtomicOperationItemInfo() { Id=LanguageKey.NotSelect.ToString(),Label=LanguageUtil.GetValue(LanguageKey.NotSelect)} } },

                new AtomicOperationInfo { TemplateType=AtomicOperationType.CheckBox, Type=LanguageKey.CheckProcessExist,            Title=LanguageUtil.GetValue(LanguageKey.CheckProcessExist),Tip=LanguageUtil.GetValue(LanguageKey.CheckProcessExistTip),IsChecked=true },
            };

            // These are five advanced single-select entries, each offering the same two choices:
            // UserSelectionActionDisableAction and Disable. Action, SwitchToTablet,
            // ClickAndActivateWindow and SetWindowPositionAction each carry their own
            // DefaultVariableType. TabAction has none, so it keeps whatever default
            // AtomicOperationInfo gives that property.
            advanced = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo { TemplateType=AtomicOperationType.SingleSelect,       Type=LanguageKey.Action,                 Title=LanguageUtil.GetValue(LanguageKey.Action), Tip=LanguageUtil.GetValue(LanguageKey.ActionTip), Items=new BindableCollection<AtomicOperationItemInfo>{new AtomicOperationItemInfo { Id=LanguageKey.UserSelectionActionDisableAction.ToString(),Label=LanguageUtil.GetValue(LanguageKey.UserSelectionActionDisableAction)}, new AtomicOperationItemInfo { Id=LanguageKey.Disable.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Disable)}, }, DefaultVariableType=VariableValueType.UserSelectionAction},
                new AtomicOperationInfo { TemplateType=AtomicOperationType.SingleSelect,       Type=LanguageKey.TabAction,              Title=LanguageUtil.GetValue(LanguageKey.TabAction), Tip=LanguageUtil.GetValue(LanguageKey.TabActionTip), Items=new BindableCollection<AtomicOperationItemInfo>{new AtomicOperationItemInfo { Id=LanguageKey.UserSelectionActionDisableAction.ToString(),Label=LanguageUtil.GetValue(LanguageKey.UserSelectionActionDisableAction)}, new AtomicOperationItemInfo { Id=LanguageKey.Disable.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Disable)}, } },
                new AtomicOperationInfo { TemplateType=AtomicOperationType.SingleSelect,       Type=LanguageKey.SwitchToTablet,         Title=LanguageUtil.GetValue(LanguageKey.SwitchToTablet), Tip=LanguageUtil.GetValue(LanguageKey.SwitchToTabletTip), Items=new BindableCollection<AtomicOperationItemInfo>{new AtomicOperationItemInfo { Id=LanguageKey.UserSelectionActionDisableAction.ToString(),Label=LanguageUtil.GetValue(LanguageKey.UserSelectionActionDisableAction)}, new AtomicOperationItemInfo { Id=LanguageKey.Disable.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Disable)}, }, DefaultVariableType=VariableValueType.UserSelectionSingleSwitchToTablet },
                new AtomicOperationInfo { TemplateType=AtomicOperationType.SingleSelect,       Type=LanguageKey.ClickAndActivateWindow, Title=LanguageUtil.GetValue(LanguageKey.ClickAndActivateWindow), Tip=LanguageUtil.GetValue(LanguageKey.ClickAndActivateWindowTip), Items=new BindableCollection<AtomicOperationItemInfo>{new AtomicOperationItemInfo { Id=LanguageKey.UserSelectionActionDisableAction.ToString(),Label=LanguageUtil.GetValue(LanguageKey.UserSelectionActionDisableAction)}, new AtomicOperationItemInfo { Id=LanguageKey.Disable.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Disable)}, }, DefaultVariableType=VariableValueType.UserSelectionSingleClickAndActivateWindow },
                new AtomicOperationInfo { TemplateType=AtomicOperationType.SingleSelect,       Type=LanguageKey.SetWindowPositionAction,Title=LanguageUtil.GetValue(LanguageKey.SetWindowPositionAction),      Tip=LanguageUtil.GetValue(LanguageKey.SetWindowPositionActionTip), Items=new BindableCollection<AtomicOperationItemInfo>{new AtomicOperationItemInfo { Id=LanguageKey.UserSelectionActionDisableAction.ToString(),Label=LanguageUtil.GetValue(LanguageKey.UserSelectionActionDisableAction)}, new AtomicOperationItemInfo { Id=LanguageKey.Disable.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Disable)}, }, DefaultVariableType=VariableValueType.UserSelectionSetWindowPosition },
            };

            // The output group has a single free-text input, WindowVariable, with no preset
            // choices or default value.
            output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo { TemplateType=AtomicOperationType.SingleInput, Type=LanguageKey.WindowVariable,  Title=LanguageUtil.GetValue(LanguageKey.WindowVariable) },
            };

            // Other is created empty rather than left null, so views bound to it can enumerate it
            // without a null check.
            other = new BindableCollection<AtomicOperationInfo>();
        }
    }
}
