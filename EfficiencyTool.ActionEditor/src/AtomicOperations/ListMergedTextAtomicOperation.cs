/*
 * Defines the editor form for an action that merges a list into text. Four groups of field
 * descriptors (conventional, advanced, output, other) are built as field initializers and exposed
 * through overridden properties that raise change notifications when a group is replaced. Each
 * descriptor pairs a template type with a language key as its Type, plus title and tip text looked
 * up through LanguageUtil when the object is constructed. The selection hooks, the button hook and
 * UpdateUI are empty, so the form keeps no state beyond these collections and the delay fields.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;
using System.Collections.Generic;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Gives AtomicOperationBase this action's type, localized name and tip, and the layout of its
    /// fields; it adds no runtime behaviour of its own.
    /// </summary>
    public class ListMergedTextAtomicOperation : AtomicOperationBase
    {
        #region variable

        /// <summary>
        /// Fields appear in the listed order: input type, merge type and an empty-line checkbox.
        /// The merge type field starts with a comma as its input value, and the user may pick a
        /// variable or type text.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional = new BindableCollection<AtomicOperationInfo> {
            #region InputType

            new AtomicOperationInfo {
                // Item Ids are enum names from ToString, so LanguageKey.variable gives "variable",
                // and code reading the choice must compare against those exact strings.
                // DefaultVariableType sets List as the default variable type for this input.
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.data_type,
                Title = LanguageUtil.GetValue(LanguageKey.data_type),
                Tip = LanguageUtil.GetValue(LanguageKey.input_type_tip),
                Items = new BindableCollection<AtomicOperationItemInfo>{
                    new AtomicOperationItemInfo{ Id= LanguageKey.variable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.variable)},
                    new AtomicOperationItemInfo{ Id= LanguageKey.text.ToString(),Label = LanguageUtil.GetValue(LanguageKey.text)}
                },
                DefaultVariableType = VariableValueType.List,
            },

            #endregion InputType

            #region MergeType

            new AtomicOperationInfo {
                TemplateType = AtomicOperationType.CanMultipleInputSelect,
                Type = LanguageKey.merge_type,
                Title = LanguageUtil.GetValue(LanguageKey.merge_type),
                Tip = LanguageUtil.GetValue(LanguageKey.the_resulting_content_is),
                Items = new BindableCollection<AtomicOperationItemInfo>{
                    new AtomicOperationItemInfo{ Id= LanguageKey.variable.ToString(),Label =LanguageUtil.GetValue(LanguageKey.variable)},
                    new AtomicOperationItemInfo{ Id= LanguageKey.text.ToString(),Label =LanguageUtil.GetValue(LanguageKey.text)}
                },
                InputValue = ","
            },

            #endregion MergeType

            #region Condition

            new AtomicOperationInfo {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.condition,
                Title =LanguageUtil.GetValue(LanguageKey.condition),
                Tip = LanguageUtil.GetValue(LanguageKey.whether_to_merge_empty_line_content),
            },

            #endregion Condition
        };

        /// <summary>
        /// Never assigned in this class, so Advanced returns null until a caller sets it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;

        private BindableCollection<AtomicOperationInfo> output = new BindableCollection<AtomicOperationInfo> {
            #region OutputType

            new AtomicOperationInfo {
                // Offers two storage choices, the original data list or text, with no default item
                // marked.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.storage_type,
                Title = LanguageUtil.GetValue(LanguageKey.storage_type),
                Items = new BindableCollection<AtomicOperationItemInfo>{
                    new AtomicOperationItemInfo{ Id= LanguageKey.original_data_list.ToString(),Label =LanguageUtil.GetValue(LanguageKey.original_data_list)},
                    new AtomicOperationItemInfo{ Id= LanguageKey.text.ToString(),Label =LanguageUtil.GetValue(LanguageKey.text)},
                },
            },

            #endregion OutputType
        };

        private BindableCollection<AtomicOperationInfo> other = new BindableCollection<AtomicOperationInfo> {
            #region FromValue

            new AtomicOperationInfo {
                // A single free-text input keyed by LanguageKey.from_what.
                TemplateType = AtomicOperationType.SingleInput,
                Type = LanguageKey.from_what,
                Title = LanguageUtil.GetValue(LanguageKey.from_what),
            }

            #endregion FromValue
        };

        /// <summary>
        /// Backing fields for the delay settings; isShowDelay starts true, so the delay control is
        /// shown unless something turns it off.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay = true;
        private bool delayIsError;

        #endregion variable

        #region Parameter

        public override ActionType ActionType { get { return ActionType.ListMergedText; } }
        public override string Name { get { return LanguageUtil.GetValue(LanguageKey.listmergedtext_action_name); } }
        public override string Tip { get { return LanguageUtil.GetValue(LanguageKey.listmergedtext_action_tip); } }

        public override string TutorialUrl { get { return "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html"; } }

        /// <summary>
        /// Equals returns early for the same collection, so assigning the current instance again
        /// raises no PropertyChanged; the Advanced, Output and Other setters follow the same
        /// pattern.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional { get { return conventional; } set { if (Equals(conventional, value)) { return; } conventional = value; OnPropertyChanged(nameof(Conventional)); } }

        public override BindableCollection<AtomicOperationInfo> Advanced { get { return advanced; } set { if (Equals(advanced, value)) { return; } advanced = value; OnPropertyChanged(nameof(Advanced)); } }

        public override BindableCollection<AtomicOperationInfo> Output { get { return output; } set { if (Equals(output, value)) { return; } output = value; OnPropertyChanged(nameof(Output)); } }

        public override BindableCollection<AtomicOperationInfo> Other { get { return other; } set { if (Equals(other, value)) { return; } other = value; OnPropertyChanged(nameof(Other)); } }

        /// <summary>
        /// Compares with ordinal rules, so "10" and "10 " count as different and the second
        /// assignment still notifies.
        /// </summary>
        public override string Delay { get { return delay; } set { if (string.Equals(delay, value, System.StringComparison.Ordinal)) { return; } delay = value; OnPropertyChanged(nameof(Delay)); } }

        public override bool IsDelay { get { return isDelay; } set { if (isDelay == value) { return; } isDelay = value; OnPropertyChanged(nameof(IsDelay)); } }

        public override bool IsShowDelay { get { return isShowDelay; } set { if (isShowDelay == value) { return; } isShowDelay = value; OnPropertyChanged(nameof(IsShowDelay)); } }

        public override bool DelayIsError { get { return delayIsError; } set { if (delayIsError == value) { return; } delayIsError = value; OnPropertyChanged(nameof(DelayIsError)); } }

        #endregion Parameter

        #region Action

        /// <summary>
        /// These handlers are deliberately empty, so changing a selection or pressing a button in
        /// this form triggers no follow-up work here.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item) { }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item) { }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item) { }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item) { }

        public override void ButtonCmd(AtomicOperationItemInfo item) { }
        #endregion Action

        #region Method

        /// <summary>
        /// Does nothing, so the form's fields stay as built regardless of the values the user
        /// enters.
        /// </summary>
        public override void UpdateUI() { }

        #endregion Method
    }
}
