/*
 * Defines the editor model for a key-operation action. The constructor fills the Conventional,
 * Output and Other collections with the rows a view binds to, and each property setter raises a
 * change notification only when the stored value actually changes. When the user picks an entry in
 * the Operation single-select row, SingleSelectChangedCmd shows the right-click-menu checkbox in
 * Conventional and both cursor rows in Output for the Free entry, and hides them for any other
 * entry. The remaining command handlers and UpdateUI have empty bodies, so selections in other
 * rows trigger no updates in this class. The delay section starts out shown, with delay disabled
 * and no delay value.
 */
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Reports ActionType.KeyOperation and a localized name and tip to the base type, and holds its
    /// editable rows in the four collection fields declared below.
    /// </summary>
    public class KeyOperationAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// 常规
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        /// <summary>
        /// 进阶
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        /// <summary>
        /// 输出
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;

        /// <summary>
        /// 其他
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;

        /// <summary>
        /// 延时值
        /// </summary>
        private string _delay;

        /// <summary>
        /// 是否延时
        /// </summary>
        private bool _isDelay;

        /// <summary>
        /// 展示延时
        /// </summary>
        private bool _isShowDelay;

        /// <summary>
        /// 延时值是否无效
        /// </summary>
        private bool _delayIsError;

        /// <inheritdoc />
        public override ActionType ActionType => ActionType.KeyOperation;

        /// <inheritdoc />
        public override string Name => LanguageUtil.GetValue(LanguageKey.KeyOperation);

        /// <inheritdoc />
        public override string Tip => LanguageUtil.GetValue(LanguageKey.KeyOperationTip);

        /// <inheritdoc />
        public override string TutorialUrl => "https://www.toolmaker.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // Equals compares the old and new collection objects, so assigning the same
                // instance again raises nothing. Adding or removing rows inside the collection
                // never passes through this setter and is reported by the collection's own change
                // events.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 进阶
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                // Same instance check as Conventional. Nothing in this class assigns the Advanced
                // collection, so it keeps whatever a caller sets.
                if (Equals(_advanced, value))
                {
                    return;
                }
                _advanced = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 输出
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                // Same instance check as Conventional, so reassigning the cursor rows built in the
                // constructor raises no notification.
                if (Equals(_output, value))
                {
                    return;
                }
                _output = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 其他
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                // Same instance check as Conventional, applied to the notes row collection.
                if (Equals(_other, value))
                {
                    return;
                }
                _other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 延时值
        /// </summary>
        public override string Delay
        {
            get => _delay;
            set
            {
                // The comparison is ordinal and exact, so "5" to "05" or "a" to "A" counts as a
                // change and notifies. Two nulls count as equal and raise nothing.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                _delay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否延时
        /// </summary>
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                // Skipping equal values keeps two-way bindings from re-raising PropertyChanged for
                // a value they have just written.
                if (_isDelay == value)
                {
                    return;
                }
                _isDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 展示延时
        /// </summary>
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                // The constructor sets this to true, so the delay section is visible unless
                // something sets it to false later.
                if (_isShowDelay == value)
                {
                    return;
                }
                _isShowDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 延时值是否无效
        /// </summary>
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                // Nothing in this class sets this flag; it only stores and notifies whatever value
                // a caller assigns.
                if (_delayIsError == value)
                {
                    return;
                }
                _delayIsError = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <inheritdoc />
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <inheritdoc />
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Only the Operation row drives visibility. Picks in the MouseCursor or
            // FixedDistanceCursor single-select rows also arrive here, but they fail this check
            // and change nothing.
            if (LanguageKey.Operation.Equals(item.Type))
            {
                //更新右键选项
                foreach (var operation in Conventional)
                {
                    // The search is by Type rather than position, so reordering Conventional in
                    // the constructor does not break the lookup.
                    if (LanguageKey.RightClickIsMenu == operation.Type)
                    {
                        // Item Ids were built with LanguageKey.X.ToString() in the constructor, so
                        // the string comparison matches them. For example, picking InputPress
                        // yields false and hides the checkbox, and switching back to Free shows it
                        // again.
                        operation.IsShow = item.Item.Id == LanguageKey.Free.ToString();
                    }
                }
                //更新光标
                foreach (var operation in Output)
                {
                    // Both cursor rows follow the same rule as the right-click checkbox. Any
                    // Output row with another Type is left untouched.
                    switch (operation.Type)
                    {
                        case LanguageKey.MouseCursor:
                            operation.IsShow = item.Item.Id == LanguageKey.Free.ToString();
                            break;
                        case LanguageKey.FixedDistanceCursor:
                            operation.IsShow = item.Item.Id == LanguageKey.Free.ToString();
                            break;
                    }
                }
            }
        }

        /// <inheritdoc />
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <inheritdoc />
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <inheritdoc />
        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Builds the fixed row layout the editor shows for this action. The Type on each row is
        /// the key that SingleSelectChangedCmd later uses to locate rows. Every Title, Tip and
        /// Label is resolved through LanguageUtil once, at construction time.
        /// </summary>
        public KeyOperationAtomicOperation()
        {
            // Conventional rows appear in this order: the Operation mode selector, the key input,
            // and the right-click-menu checkbox whose visibility the Operation choice controls.
            _conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The three Operation entries, Free, InputPress and InputLongPress, carry
                    // enum-name Ids that the selection handler compares against. IsCanUseVariable
                    // is false, so this choice is fixed rather than bound to a variable.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Operation,
                    Title = LanguageUtil.GetValue(LanguageKey.Operation),
                    Tip = LanguageUtil.GetValue(LanguageKey.KeyOperationType),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id = LanguageKey.Free.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Free)},
                        new AtomicOperationItemInfo{Id = LanguageKey.InputPress.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InputPress)},
                        new AtomicOperationItemInfo{Id = LanguageKey.InputLongPress.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InputLongPress)}
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.InputKey,
                    Title = LanguageUtil.GetValue(LanguageKey.InputKey),
                    Tip = LanguageUtil.GetValue(LanguageKey.KeyboardKeys),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id = LanguageKey.KeyInput.ToString(),Label = LanguageUtil.GetValue(LanguageKey.KeyInput)},
                        new AtomicOperationItemInfo{Id = LanguageKey.Variable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.Variable)}
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.RightClickIsMenu,
                    Title =  LanguageUtil.GetValue(LanguageKey.RightClickIsMenu),
                }
            };

            // Both cursor rows offer NoChanges or Variable. DefaultVariableType Coord marks a
            // coordinate as the expected type when Variable is chosen. These rows are hidden or
            // shown together by the Operation selection.
            _output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MouseCursor,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseCursor), 
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseCursorTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id = LanguageKey.NoChanges.ToString(), Label = LanguageUtil.GetValue(LanguageKey.NoChanges)},
                        new AtomicOperationItemInfo{Id = LanguageKey.Variable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.Variable)}
                    },
                    DefaultVariableType = VariableValueType.Coord
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.FixedDistanceCursor,
                    Title = LanguageUtil.GetValue(LanguageKey.FixedDistanceCursor),
                    Tip = LanguageUtil.GetValue(LanguageKey.FixedDistanceCursorTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id = LanguageKey.NoChanges.ToString(),Label = LanguageUtil.GetValue(LanguageKey.NoChanges)},
                        new AtomicOperationItemInfo{Id = LanguageKey.Variable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.Variable)}
                    },
                    DefaultVariableType = VariableValueType.Coord
                }
            };

            // A single free-text input for notes, with no tip and no selectable items.
            _other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Notes,
                    Title = LanguageUtil.GetValue(LanguageKey.Notes)
                }
            };

            // Only the display flag is set. IsDelay and DelayIsError keep their default false and
            // Delay stays null until the user or a caller assigns them.
            _isShowDelay = true;
        }
    }
}
