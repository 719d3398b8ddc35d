/*
 * Describes the compute action for the action editor as groups of AtomicOperationInfo entries,
 * where each entry's TemplateType selects the control the editor shows and its Items list the
 * choices. The constructor fills three groups: conventional holds the expression input and two
 * check boxes, output holds the result and error-info targets, and other holds a remark. Advanced
 * is left null until its setter is called. Each property setter stores the new value and raises
 * OnPropertyChanged only when the value differs. The selection-change handlers and UpdateUI have
 * empty bodies, so picking an item leaves the groups as the constructor built them.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// The Compute Atomic Operation.
    /// </summary>
    /// <seealso cref="EfficiencyTool.ActionEditor.Bases.AtomicOperationBase" />
    public class ComputeAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Group fields backing the overridden properties; advanced is never assigned in the
        /// constructor, so Advanced returns null until something sets it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// Delay state fields; delay starts null and isDelay and delayIsError start false, while
        /// isShowDelay is set to true in the constructor.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComputeAtomicOperation"/> class.
        /// </summary>
        public ComputeAtomicOperation()
        {
            // Conventional group has three entries in display order: the expression, KeepDecimal
            // (unchecked by default) and IgnoreError (checked by default).
            conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // CanSingleInputSelect pairs the input box, which is seeded with "1+1", with a
                    // choice between the two items below.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.expression,
                    Title = LanguageUtil.GetValue(LanguageKey.Expression),
                    Tip = LanguageUtil.GetValue(LanguageKey.ExpressionTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Id is the enum member's name as text, while the label comes from the
                            // ManualInput key, so code that matches on Id must compare against
                            // this name and not against the label.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ManualInput)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.SelectVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SelectVariable)
                        }
                    },
                    InputValue = "1+1",
                    // The engine cannot run without an expression.
                    CanNull = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.KeepDecimal,
                    Title = LanguageUtil.GetValue(LanguageKey.KeepDecimal),
                    Tip = LanguageUtil.GetValue(LanguageKey.KeepDecimalTip)
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.IgnoreError,
                    Title = LanguageUtil.GetValue(LanguageKey.IgnoreError),
                    Tip = LanguageUtil.GetValue(LanguageKey.IgnoreErrorTip),
                    IsChecked = true
                }
            };

            // Output group names where results go, each entry offering a new variable or an
            // existing one.
            output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Only the result entry sets DefaultVariableType to Number; the error-info
                    // entry below leaves it at its default.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.result,
                    Title = LanguageUtil.GetValue(LanguageKey.ComputeResult),
                    Tip = LanguageUtil.GetValue(LanguageKey.ComputeResultTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Items are new instances per entry, so the result and error-info
                            // lists share no item objects even though their Ids and labels match.
                            Id = LanguageKey.NewVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NewVariable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.SelectVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SelectVariable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Number
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ErrorInfo,
                    Title = LanguageUtil.GetValue(LanguageKey.ErrorInfo),
                    Tip = LanguageUtil.GetValue(LanguageKey.ErrorInfoTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Same Ids as the result entry's items, so handlers can tell the two
                            // entries apart only by the parent entry's Type.
                            Id = LanguageKey.NewVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NewVariable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.SelectVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SelectVariable)
                        }
                    }
                }
            };

            // Remark entry is a plain SingleInput with no Tip and no Items.
            other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Remark,
                    Title = LanguageUtil.GetValue(LanguageKey.Remark)
                }
            };

            // Assigned to the field, not the property, so no change notification fires while the
            // object is still being built.
            isShowDelay = true;
        }

        /// <summary>
        /// Gets the action type
        /// </summary>
        public override ActionType ActionType => ActionType.Compute;

        /// <summary>
        /// Gets the name
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.Compute);

        /// <summary>
        /// Gets the tip
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.ComputeTip);

        /// <summary>
        /// Gets the tutorial URL
        /// </summary>
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Gets or sets the conventional
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            // Returns the live collection; edits to its contents are not routed through this
            // setter.
            get => conventional;
            set
            {
                // Static Equals compares the collection references here, so reassigning the same
                // instance, even after its contents changed, raises nothing; null to null also
                // returns early.
                if (Equals(conventional, value))
                    return;

                conventional = value;
                // Raised after the field is stored, so a listener that reads Conventional gets the
                // new collection.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the advanced
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            // Null until assigned, because the constructor never creates an advanced group.
            get => advanced;
            set
            {
                // Same reference check as Conventional; assigning null while it is still null
                // raises nothing.
                if (Equals(advanced, value))
                    return;

                advanced = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the output
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            // Returns the collection holding the result and error-info entries built in the
            // constructor.
            get => output;
            set
            {
                // Replacing the whole collection is the only change this setter reports; adding or
                // removing entries in place bypasses it.
                if (Equals(output, value))
                    return;

                output = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the other
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            // Returns the collection holding the remark entry.
            get => other;
            set
            {
                // Early return keeps repeated assignment of the same instance from re-notifying.
                if (Equals(other, value))
                    return;

                other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the delay
        /// </summary>
        public override string Delay
        {
            // Raw text as entered; this class does not parse or validate it.
            get => delay;
            set
            {
                // string.Equals is an ordinal, case-sensitive comparison, so going from null to ""
                // counts as a change and notifies, while assigning "5" over "5" does not.
                if (string.Equals(delay, value))
                    return;

                delay = value;
                // Only the text changes here; DelayIsError is not recomputed by this setter.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is delay
        /// </summary>
        public override bool IsDelay
        {
            // False until something sets it, because the constructor leaves the field at its
            // default.
            get => isDelay;
            set
            {
                // Equal booleans return early, so toggling to the current value raises no event.
                if (isDelay == value)
                    return;

                isDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is show delay
        /// </summary>
        public override bool IsShowDelay
        {
            // True from construction, set directly on the field in the constructor.
            get => isShowDelay;
            set
            {
                // Setting true on a fresh instance returns here without notifying, since the field
                // already holds true.
                if (isShowDelay == value)
                    return;

                isShowDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [delay is error]
        /// </summary>
        public override bool DelayIsError
        {
            // Independent flag; nothing in this class sets it from the Delay text.
            get => delayIsError;
            set
            {
                // Unchanged values return early, so bindings see an event only on a real flip.
                if (delayIsError == value)
                    return;

                delayIsError = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Commands the multiple input select changed command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Commands the single input select changed command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Commands the single select changed command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Commands the multiple select changed command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Commands the button command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }

        /// <summary>
        /// Updates the UI
        /// </summary>
        public override void UpdateUI()
        {

        }
    }
}
