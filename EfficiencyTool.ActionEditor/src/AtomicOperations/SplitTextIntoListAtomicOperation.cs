/*
 * Describes the editor form for an action that splits text into a list. The constructor fills the
 * Conventional, Output and Other groups with field descriptors: the text to split, a separator,
 * two checkboxes, the variable that receives the list, and a cycle count. Advanced is never
 * assigned here, so it stays null unless something else sets it. Each group and delay property
 * raises a change notification only when its value actually changes. The change and button
 * handlers and UpdateUI are empty, so no field reacts to another and the form keeps its initial
 * layout.
 */
using System;
using Stylet;
using System.Collections.Generic;
using System.Windows;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class SplitTextIntoListAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Backing field for the main field group; the constructor replaces it once through the
        /// property setter so that bindings are notified.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;

        /// <summary>
        /// No code in this class assigns this field, so Advanced returns null until it is set from
        /// outside.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;

        private BindableCollection<AtomicOperationInfo> output;

        private BindableCollection<AtomicOperationInfo> other;

        public override ActionType ActionType => ActionType.SplitTextIntoList;

        /// <summary>
        /// The name is looked up again on every read rather than cached, so it follows whatever
        /// LanguageUtil returns at the time of the call.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.SplitTextIntoList);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.SplitTextIntoListTip);

        public override string TutorialUrl => "https://www.docs.example/guide/how-to-use-windows-shortcuts.html";
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => conventional;
            set
            {
                // The static Equals call handles null on either side, so setting null twice, or
                // assigning the same collection again, returns early without raising
                // PropertyChanged.
                if (Equals(conventional, value)) return;
                conventional = value;
                OnPropertyChanged();
            }
        }
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => advanced;
            set
            {
                if (Equals(advanced, value)) return;
                advanced = value;
                OnPropertyChanged();
            }
        }
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => output;
            set
            {
                if (Equals(output, value)) return;
                output = value;
                OnPropertyChanged();
            }
        }
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => other;
            set
            {
                if (Equals(other, value)) return;
                other = value;
                OnPropertyChanged();
            }
        }

        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        public override string Delay
        {
            get => delay;
            set
            {
                // Ordinal comparison makes the match exact and case-sensitive, so "5" and " 5"
                // count as different values and raise a notification, while null assigned over
                // null does not.
                if (string.Equals(delay, value, StringComparison.Ordinal)) return;
                delay = value;
                OnPropertyChanged();
            }
        }

        public override bool IsDelay
        {
            get => isDelay;
            set
            {
                // The same early-return pattern is used for each boolean flag below, so bindings
                // only hear about real changes.
                if (isDelay == value) return;
                isDelay = value;
                OnPropertyChanged();
            }
        }

        public override bool IsShowDelay
        {
            get => isShowDelay;
            set
            {
                if (isShowDelay == value) return;
                isShowDelay = value;
                OnPropertyChanged();
            }
        }
        public override bool DelayIsError
        {
            get => delayIsError;
            set
            {
                if (delayIsError == value) return;
                delayIsError = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each group is assigned through its property setter, so listeners that are already
        /// attached receive PropertyChanged for every group.
        /// </summary>
        public SplitTextIntoListAtomicOperation()
        {
            // Holds four entries in display order: the text source, the separator source, a
            // remove-empty checkbox with no IsChecked set, and a trim checkbox checked by default.
            // The two source entries accept the same seven value types and offer the same two
            // choices.
            Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The Type key, here Text, tells this entry apart from the separator entry,
                    // which uses the same template and value types.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.Text,
                    ValueTypes = new List<VariableValueType>
                    {
                        VariableValueType.String,
                        VariableValueType.Int32,
                        VariableValueType.Float,
                        VariableValueType.Double,
                        VariableValueType.Decimal,
                        VariableValueType.Char,
                        VariableValueType.UniversalInput
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.SplitTextIntoList),
                    Tip = LanguageUtil.GetValue(LanguageKey.SplitTextIntoListTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Id is the enum member's name, while the Label is localized, so
                            // an Id stays the same across languages even though the visible label
                            // changes.
                            Id =LanguageKey.Variable.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id =LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Text)
                        },
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.Separator,
                    ValueTypes = new List<VariableValueType>
                    {
                        VariableValueType.String,
                        VariableValueType.Int32,
                        VariableValueType.Float,
                        VariableValueType.Double,
                        VariableValueType.Decimal,
                        VariableValueType.Char,
                        VariableValueType.UniversalInput
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.Delimiter),
                    Tip = LanguageUtil.GetValue(LanguageKey.DelimiterTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The separator entry has the same two items as the text entry and
                            // also sets InputValue to ",", so a new action splits on commas until
                            // the user enters a different separator.
                            Id =LanguageKey.Variable.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id =LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Text)
                        },
                    },
                    InputValue = ","
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.SkipEmpty,
                    Title = LanguageUtil.GetValue(LanguageKey.RemoveEmpty),
                    Tip = LanguageUtil.GetValue(LanguageKey.RemoveEmptyTip)
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Trim,
                    Title = LanguageUtil.GetValue(LanguageKey.Trim),
                    Tip = LanguageUtil.GetValue(LanguageKey.TrimTip),
                    IsChecked = true
                },
            };

            // A single selection decides where the result goes: either a newly created variable or
            // an existing one, with the new variable typed as a List through DefaultVariableType.
            Output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Rtn,
                    Title = LanguageUtil.GetValue(LanguageKey.AssignedTo),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The items are listed in display order, with CreateNewVariable first
                            // and Variable second.
                            Id =LanguageKey.CreateNewVariable.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.CreateNewVariable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id =LanguageKey.Variable.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                    },
                    DefaultVariableType = VariableValueType.List
                }
            };

            // A single free-text field keyed NumberOfCycles; nothing in this class reads or checks
            // its value.
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.NumberOfCycles,
                    Title = LanguageUtil.GetValue(LanguageKey.NumberOfCycles)
                }
            };
            // Only the delay section's visibility is turned on here; Delay stays null and IsDelay
            // stays false until the user changes them.
            IsShowDelay = true;
        }

        /// <summary>
        /// Left empty, so switching the text or separator between a variable and typed text changes
        /// no other field.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// No entry in this class uses a multiple-select template, and this handler does nothing.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        /// <summary>
        /// No entry uses a single-input-select template here, and this handler does nothing.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        /// <summary>
        /// Changing the output target between a new variable and an existing one has no further
        /// effect, because this handler is empty.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        /// <summary>
        /// None of the templates built in the constructor is a button, and this handler is empty.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }
        /// <summary>
        /// Empty, so any refresh of the form comes only from the PropertyChanged notifications
        /// raised by the setters above.
        /// </summary>
        public override void UpdateUI()
        {

        }
    }
}
