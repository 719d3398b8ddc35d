/*
 * Defines the editor-side model for the action type 返回. The constructor builds four field groups
 * for the editor panel. Conventional holds one multiple-input-select field for the result, with
 * set and add choices. Advanced and Output start empty, and Other holds one single-input field for
 * 备注. Each property setter stores a new value only when it differs from the current one and then
 * raises a change notification. The selection, button and UI-update overrides do nothing, so after
 * construction the shown state changes only through the property setters.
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
    /// Supplies the field groups and delay state that AtomicOperationBase exposes for the return
    /// action, with labels and tips fetched through LanguageUtil.
    /// </summary>
    public class ReturnAtomicOperation : AtomicOperationBase
    {
        public override ActionType ActionType => ActionType.返回;

        public override string Name => LanguageUtil.GetValue(LanguageKey.Return);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.Return_Tip);

        public override string TutorialUrl => "https://www.toolmaker.example/guide/how-to-use-windows-shortcuts.html";

        private BindableCollection<AtomicOperationInfo> conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return conventional;
            }

            set
            {
                // Equals leaves out the notification when the same collection instance is assigned
                // again, so bound views refresh only on a real replacement. Assigning null is
                // stored like any other value.
                if (Equals(conventional, value))
                {
                    return;
                }

                conventional = value;
                OnPropertyChanged();
            }
        }

        private BindableCollection<AtomicOperationInfo> advanced;
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return advanced;
            }

            set
            {
                // Same guard as Conventional: only a different collection stores and notifies.
                if (Equals(advanced, value))
                {
                    return;
                }

                advanced = value;
                OnPropertyChanged();
            }
        }

        private BindableCollection<AtomicOperationInfo> output;
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return output;
            }

            set
            {
                // Same guard as Conventional. The constructor leaves Output empty, so nothing
                // shows in this group unless a caller assigns items.
                if (Equals(output, value))
                {
                    return;
                }

                output = value;
                OnPropertyChanged();
            }
        }

        private BindableCollection<AtomicOperationInfo> other;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return other;
            }

            set
            {
                if (Equals(other, value))
                {
                    return;
                }

                other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the delay as raw text. No parsing or range check happens in this class.
        /// </summary>
        private string delay;

        /// <summary>
        /// 延迟
        /// </summary>
        public override string Delay
        {
            get
            {
                return delay;
            }

            set
            {
                // The ordinal comparison is case- and whitespace-sensitive, so changing "5" to "
                // 5" counts as a change and notifies. Setting null while the value is already null
                // does not.
                if (string.Equals(delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                delay = value;
                OnPropertyChanged();
            }
        }

        private bool isDelay;

        /// <summary>
        /// 是否延迟
        /// </summary>
        public override bool IsDelay
        {
            get
            {
                return isDelay;
            }

            set
            {
                // The notification is raised only when the flag actually flips, so setting true
                // twice notifies once.
                if (isDelay == value)
                {
                    return;
                }

                isDelay = value;
                OnPropertyChanged();
            }
        }

        private bool isShowDelay;

        /// <summary>
        /// 是否显示延迟
        /// </summary>
        public override bool IsShowDelay
        {
            get
            {
                return isShowDelay;
            }

            set
            {
                if (isShowDelay == value)
                {
                    return;
                }

                isShowDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only stored and notified here. Nothing in this class sets it or checks Delay to derive
        /// it.
        /// </summary>
        private bool delayIsError;
        /// <summary>
        /// 延迟是否错误
        /// </summary>
        public override bool DelayIsError
        {
            get
            {
                return delayIsError;
            }

            set
            {
                if (delayIsError == value)
                {
                    return;
                }

                delayIsError = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Intentionally empty: changing a selection in a multiple-input field triggers no extra
        /// updates beyond what the bindings do.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Pressing an item button, such as the set or add choice, runs no code in this operation.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Fills the backing fields directly instead of using the setters, so no change
        /// notifications are raised while the object is built.
        /// </summary>
        public ReturnAtomicOperation() : base()
        {
            conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // The result field accepts a variable of any of the seven listed value types,
                    // from String to Map.
                    TemplateType= AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.结果,
                    ValueTypes = new List<VariableValueType>()
                    {
                        VariableValueType.String,
                        VariableValueType.Bool,
                        VariableValueType.Int,
                        VariableValueType.Double,
                        VariableValueType.Range,
                        VariableValueType.List,
                        VariableValueType.Map
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.结果),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Id takes the enum member's name while Label takes the localized
                            // text. This keeps Id the same in every interface language, and only
                            // the visible label changes.
                            Id = LanguageKey.设置.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.设置)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.添加.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.添加)
                        }
                    }
                }
            };
            // Left as an empty collection rather than null, so bound lists can enumerate it
            // without a null check.
            advanced = new BindableCollection<AtomicOperationInfo>();

            output = new BindableCollection<AtomicOperationInfo>();

            other = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // A single free-text input for a remark. It sets no value types and no items.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.备注,
                    Title = LanguageUtil.GetValue(LanguageKey.备注)
                }
            };

            // The delay input is shown by default, while isDelay stays false and delay stays null
            // until the user sets them.
            isShowDelay = true;
        }
    }
}
