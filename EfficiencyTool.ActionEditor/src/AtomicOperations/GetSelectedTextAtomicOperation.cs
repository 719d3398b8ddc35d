/*
 * Supplies the editor configuration for a get-selected-text action as four groups of setting
 * descriptors (Conventional, Advanced, Output, Other) plus delay state that a view binds to. The
 * groups are built in field initializers, and their titles, tips and labels are looked up through
 * LanguageUtil when an instance is constructed. Every property setter returns early when the value
 * is unchanged and otherwise raises a change notification for that property name. Of the
 * callbacks, only SingleSelectChangedCmd does anything: when the first conventional choice
 * changes, it sets IsShow on output entries of one particular type based on which item was picked.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System.Collections.Generic;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// The collections are instance field initializers, so each instance builds its own
    /// descriptors, and changing one editor's entries does not affect another's.
    /// </summary>
    public class GetSelectedTextAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Name and Tip resolve the same localized title key, so the caption and the tooltip show
        /// identical text.
        /// </summary>
        public override ActionType ActionType => ActionType.GetSelectedText;
        public override string Name => LanguageUtil.GetValue(LanguageKey.GetSelectedText_EditorTitle);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.GetSelectedText_EditorTitle);
        /// <summary>
        /// Unlike Name and Tip, this address is a fixed string and is not looked up through
        /// LanguageUtil.
        /// </summary>
        public override string TutorialUrl => "https://www.vendor.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Conventional defaults in display order: a Source/Target choice, a copy wait starting at
        /// "200", an extra delay starting at "0", a focus-first checkbox, and a clear-content
        /// checkbox that starts checked.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional = new BindableCollection<AtomicOperationInfo>()
        {
            new AtomicOperationInfo()
            {
                // This entry sets IsCanUseVariable to false, while the two numeric entries below
                // instead list INTEGER and INT64 as accepted ValueTypes and set
                // DefaultVariableType to INT64.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.GetSelectedText_WindowsSptloading,
                Title = LanguageUtil.GetValue(LanguageKey.GetSelectedText_WindowsSptloading),
                Tip = LanguageUtil.GetValue(LanguageKey.GetSelectedText_WindowsSpt),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // Item Ids are enum member names produced by ToString, and
                        // SingleSelectChangedCmd builds the same string for its comparison, so
                        // both sides stay in step if the enum member is renamed.
                        Id = LanguageKey.GetSelectedText_WindowsSptSource.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.GetSelectedText_WindowsSptSource),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.GetSelectedText_WindowsSptTarget.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.GetSelectedText_WindowsSptTarget),
                    },
                },
                IsCanUseVariable = false,
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.GetSelectedText_WindowsCopyDlytime,
                ValueTypes=new List<VariableValueType>()
                {
                    VariableValueType.INTEGER,
                    VariableValueType.INT64
                },
                Title = LanguageUtil.GetValue(LanguageKey.GetSelectedText_WindowsCopyDlytime),
                Tip = LanguageUtil.GetValue(LanguageKey.Model_PleaseEnterIntegerOrVariable),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // Both delay entries reuse these millisecond and second Id strings, so any
                        // code that must tell the two entries apart has to go by the entry's Type,
                        // not by the item Id.
                        Id = LanguageKey.Model_Others_DelayInputMillisecond.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Model_Others_DelayInputMillisecond),
                    },
                     new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Model_Others_DelayInputSecond.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Model_Others_DelayInputSecond),
                    },
                },
                InputValue="200",
                DefaultVariableType= VariableValueType.INT64,
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.Model_Others_Delay,
                ValueTypes=new List<VariableValueType>()
                {
                    VariableValueType.INTEGER,
                    VariableValueType.INT64
                },
                Title = LanguageUtil.GetValue(LanguageKey.Model_Others_Delay),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // Same unit items as the copy-wait entry; this entry has no Tip, and its
                        // InputValue starts at "0" rather than "200".
                        Id = LanguageKey.Model_Others_DelayInputMillisecond.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Model_Others_DelayInputMillisecond),
                    },
                     new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Model_Others_DelayInputSecond.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Model_Others_DelayInputSecond),
                    },
                },
                InputValue="0",
                DefaultVariableType= VariableValueType.INT64,
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.GetSelectedText_FocusFirst,
                Title = LanguageUtil.GetValue(LanguageKey.GetSelectedText_FocusFirst),
                Tip = LanguageUtil.GetValue(LanguageKey.GetSelectedText_AutoFocus),
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.ActionParams_ClearContent,
                Title = LanguageUtil.GetValue(LanguageKey.ActionParams_ClearContent),
                Tip= LanguageUtil.GetValue(LanguageKey.ActionParams_UnCheckInheritPreviousContent),
                IsChecked=true,
            },
        };
        /// <summary>
        /// Unlike the other three groups this field has no initializer, so Advanced returns null
        /// until a value is assigned through its setter.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        /// <summary>
        /// All four output entries offer the same two item Ids, the IntelligentOpen and Off keys;
        /// only the first entry sets a DefaultVariableType, STRING.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output = new BindableCollection<AtomicOperationInfo>()
        {
            new AtomicOperationInfo()
            {
                // Each entry's Type key is what a handler must match on, because the item Ids
                // repeat across all four entries.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.Model_Others_Intelligent,
                Title = LanguageUtil.GetValue(LanguageKey.Model_Others_Intelligent),
                Tip = LanguageUtil.GetValue(LanguageKey.Model_Others_Intelligent_ToolTip),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Model_Others_IntelligentOpen.ToString (),
                        Label = LanguageUtil.GetValue(LanguageKey.Model_Others_IntelligentOpen),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Off.ToString (),
                        Label = LanguageUtil.GetValue(LanguageKey.Off),
                    },
                },

                DefaultVariableType= VariableValueType.STRING,
            },
              new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.ChooseApplication_Match_CaseSensitivity,
                Title = LanguageUtil.GetValue(LanguageKey.ChooseApplication_Match_CaseSensitivity),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Model_Others_IntelligentOpen.ToString (),
                        Label = LanguageUtil.GetValue(LanguageKey.Model_Others_IntelligentOpen),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Off.ToString (),
                        Label = LanguageUtil.GetValue(LanguageKey.Off),
                    },
                },
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.ActionParams_PartiallyMatch,
                Title = LanguageUtil.GetValue(LanguageKey.ActionParams_PartiallyMatch),
                Tip= LanguageUtil.GetValue(LanguageKey.Model_Others_BothParamsAndTitlesMustMatch),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Model_Others_IntelligentOpen.ToString (),
                        Label = LanguageUtil.GetValue(LanguageKey.Model_Others_IntelligentOpen),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Off.ToString (),
                        Label = LanguageUtil.GetValue(LanguageKey.Off),
                    },
                },
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.ChooseApplication_MatchManner,
                Title = LanguageUtil.GetValue(LanguageKey.ChooseApplication_MatchManner),
                Tip = LanguageUtil.GetValue(LanguageKey.ChooseApplication_MatchManner_ToolTip),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Model_Others_IntelligentOpen.ToString (),
                        Label = LanguageUtil.GetValue(LanguageKey.Model_Others_IntelligentOpen),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.Off.ToString (),
                        Label = LanguageUtil.GetValue(LanguageKey.Off),
                    },
                },
            },
        };
        /// <summary>
        /// Holds one free-text entry for the message used when execution fails; it has no Items and
        /// no ValueTypes.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other = new BindableCollection<AtomicOperationInfo>()
        {
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleInput,
                Type = LanguageKey.Model_Others_ExecutionFailedErrorMsg,
                Title = LanguageUtil.GetValue(LanguageKey.Model_Others_ExecutionFailedErrorMsg),
            },
        };
        /// <summary>
        /// Backing fields for the delay properties; in this class they start as null and false and
        /// are changed only through their setters.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;
        /// <summary>
        /// The collection setters use Equals, which for these collections compares the references,
        /// so assigning the same instance again raises no notification, while assigning a different
        /// collection with identical contents does.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional { get => conventional; set { if (Equals(conventional, value)) return; conventional = value; OnPropertyChanged(nameof(Conventional)); } }
        public override BindableCollection<AtomicOperationInfo> Advanced { get => advanced; set { if (Equals(advanced, value)) return; advanced = value; OnPropertyChanged(nameof(Advanced)); } }
        public override BindableCollection<AtomicOperationInfo> Output { get => output; set { if (Equals(output, value)) return; output = value; OnPropertyChanged(nameof(Output)); } }
        public override BindableCollection<AtomicOperationInfo> Other { get => other; set { if (Equals(other, value)) return; other = value; OnPropertyChanged(nameof(Other)); } }
        /// <summary>
        /// string.Equals compares ordinally and treats two nulls as equal, so setting null while
        /// Delay is still null raises no notification.
        /// </summary>
        public override string Delay { get => delay; set { if (string.Equals(delay, value)) return; delay = value; OnPropertyChanged(nameof(Delay)); } }
        /// <summary>
        /// The three flag setters follow the same pattern: they notify only when the stored bool
        /// actually flips.
        /// </summary>
        public override bool IsDelay { get => isDelay; set { if (isDelay == value) return; isDelay = value; OnPropertyChanged(nameof(IsDelay)); } }
        public override bool IsShowDelay { get => isShowDelay; set { if (isShowDelay == value) return; isShowDelay = value; OnPropertyChanged(nameof(IsShowDelay)); } }
        public override bool DelayIsError { get => delayIsError; set { if (delayIsError == value) return; delayIsError = value; OnPropertyChanged(nameof(DelayIsError)); } }

        /// <summary>
        /// Takes no action for this operation; multiple-input selection changes leave every group
        /// untouched.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        /// <summary>
        /// Likewise does nothing, so changing a unit on either delay entry does not alter other
        /// entries.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        /// <summary>
        /// The check keys on item.Type, so choices in any other SingleSelect entry, including the
        /// four output entries that share item Ids, fall through without effect.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            if (LanguageKey.GetSelectedText_WindowsSptloading == item.Type)
            {
                // The loop variable shadows the output field but iterates the Output property, so
                // it walks whatever collection was last assigned, not necessarily the initial one.
                foreach (var output in Output)
                {
                    // Only entries whose Type is Model_Others_CheckUseOutput are touched; every
                    // other output entry keeps its IsShow value.
                    if (LanguageKey.Model_Others_CheckUseOutput  == output.Type)
                    {
                        // Example: picking the Target item gives an Id equal to
                        // GetSelectedText_WindowsSptTarget.ToString(), so IsShow becomes true;
                        // picking Source makes the comparison false and hides the entry again.
                        output.IsShow = item.Item.Id == LanguageKey.GetSelectedText_WindowsSptTarget.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Takes no action; multiple-select changes do not affect any group here.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        /// <summary>
        /// No descriptor in this class declares a button, and this handler leaves state unchanged.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }
        /// <summary>
        /// Leaves the groups and delay flags as they are; visibility changes happen only through
        /// SingleSelectChangedCmd.
        /// </summary>
        public override void UpdateUI()
        {
        }
    }
}
