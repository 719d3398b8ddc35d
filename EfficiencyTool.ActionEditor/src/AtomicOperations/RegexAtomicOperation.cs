/*
 * Describes a regular-expression step for the action editor as four bindable collections of form
 * fields: configuration, output, advanced and other options. Each field offers choices, and each
 * choice has an Id made from a LanguageKey name and a localized label that LanguageUtil looks up
 * when the instance is built. The constructor preselects the match mode. SingleSelectChangedCmd
 * then shows or hides two output fields whenever that mode changes. Every overridden property
 * follows one pattern: it returns early when the new value equals the old one, and otherwise
 * stores the value and raises a change notification under the property's name.
 */
using System;
using System.Linq;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 正则表达式
    /// </summary>
    public class RegexAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// 配置项
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional = new BindableCollection<AtomicOperationInfo> {
            new AtomicOperationInfo()
            {
                // Mode selector with three choices. The constructor and SingleSelectChangedCmd
                // find this field by its Type key and read the selected choice's Id, so the Type
                // and the three Ids below must stay in step with those comparisons.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.匹配模式, // 模式
                Title = LanguageUtil.GetValue(LanguageKey.mode),
                Tip = LanguageUtil.GetValue(LanguageKey.specify_match_mode_of_regular_expressions),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Ids are enum member names taken through ToString, so this choice's Id is
                        // the string "match". The constructor and SingleSelectChangedCmd compare
                        // against the same ToString results rather than against the localized
                        // Label, which means switching the UI language does not affect which mode
                        // is detected.
                        Id = LanguageKey.match.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.match)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.global_match.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.global_match)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.replace.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.replace)
                    }
                },
                IsCanUseVariable = false
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanMultipleInputSelect,
                Type = LanguageKey.原文,
                Title = LanguageUtil.GetValue(LanguageKey.input_text),
                Tip = LanguageUtil.GetValue(LanguageKey.enter_the_text_you_need_to_operate),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // The Id comes from NUMBER753_KeyBroad while the Label comes from a
                        // different key, ManualInput. Code that matches on the Id must therefore
                        // use NUMBER753_KeyBroad, not ManualInput.
                        Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.ManualInput)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.clipboard.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.clipboard)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.正则表达式,
                Title = LanguageUtil.GetValue(LanguageKey.please_enter_regular_expression),
                Tip = LanguageUtil.GetValue(LanguageKey.enter_regular_expressions),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // The regex pattern field offers the same three sources as the input text
                        // field, with the same Id and label pairing. However, it is a single-input
                        // select rather than a multiple-input select.
                        Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.ManualInput)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.clipboard.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.clipboard)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.replace_text,
                Title = LanguageUtil.GetValue(LanguageKey.replace_text),
                Tip = LanguageUtil.GetValue(LanguageKey.would_you_like_to_replace_this_text_for_the_matched_text),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // The replacement text field has no manual-input choice, unlike the two
                        // fields above. Its four sources are clipboard, variable and the two
                        // CaptureTextKey entries. The checkbox after this field starts with
                        // IsChecked set to true.
                        Id = LanguageKey.clipboard.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.clipboard)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.CaptureTextKey1.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.CaptureTextKey1)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.CaptureTextKey2.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.CaptureTextKey2)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.considering_multiple_lines,
                Title = LanguageUtil.GetValue(LanguageKey.considering_multiple_lines),
                Tip = LanguageUtil.GetValue(LanguageKey.am),
                IsChecked = true
            }
        };

        /// <summary>
        /// Has no initializer, so the Advanced getter returns null until a collection is assigned
        /// through its setter.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;

        /// <summary>
        /// 输出项
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output = new BindableCollection<AtomicOperationInfo> {
            new AtomicOperationInfo()
            {
                // Main result field. It is one of only two output entries that set a
                // DefaultVariableType; this one uses String.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.output_text,
                Title = LanguageUtil.GetValue(LanguageKey.output_text),
                Tip = LanguageUtil.GetValue(LanguageKey.the_result_of_the_operation_will_be_saved_to_the_selected_variable),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Every output entry offers the same two choices, mute and variable, and
                        // every one of those choices builds its Id from the enum name.
                        Id = LanguageKey.mute.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.mute)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                },
                DefaultVariableType = VariableValueType.String
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.结果1,
                Title = LanguageUtil.GetValue(LanguageKey.capture_group_1),
                Tip = LanguageUtil.GetValue(LanguageKey.capture_group_1_tip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Capture group 1 output. The entries for groups 1 to 5 differ only in
                        // their Type, Title and Tip keys.
                        Id = LanguageKey.mute.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.mute)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.结果2,
                Title = LanguageUtil.GetValue(LanguageKey.capture_group_2),
                Tip = LanguageUtil.GetValue(LanguageKey.capture_group_2_tip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Capture group 2 output, built the same way as group 1 with its own keys.
                        Id = LanguageKey.mute.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.mute)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.结果3,
                Title = LanguageUtil.GetValue(LanguageKey.capture_group_3),
                Tip = LanguageUtil.GetValue(LanguageKey.capture_group_3_tip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Capture group 3 output, built the same way as group 1 with its own keys.
                        Id = LanguageKey.mute.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.mute)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.结果4,
                Title = LanguageUtil.GetValue(LanguageKey.capture_group_4),
                Tip = LanguageUtil.GetValue(LanguageKey.capture_group_4_tip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Capture group 4 output, built the same way as group 1 with its own keys.
                        Id = LanguageKey.mute.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.mute)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.结果5,
                Title = LanguageUtil.GetValue(LanguageKey.capture_group_5),
                Tip = LanguageUtil.GetValue(LanguageKey.capture_group_5_tip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Capture group 5 output, built the same way as group 1 with its own keys.
                        Id = LanguageKey.mute.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.mute)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.是否成功,
                Title = LanguageUtil.GetValue(LanguageKey.is_matched),
                Tip = LanguageUtil.GetValue(LanguageKey.tip_is_matched),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // SingleSelectChangedCmd looks up this entry by its Type key and sets its
                        // IsShow, so the key must stay unique within Output.
                        Id = LanguageKey.mute.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.mute)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.match_count,
                Title = LanguageUtil.GetValue(LanguageKey.match_count),
                Tip = LanguageUtil.GetValue(LanguageKey.when_the_Fastmatch_mode_is_ignored),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // SingleSelectChangedCmd looks up this entry by its Type key and shows it
                        // only in global-match mode.
                        Id = LanguageKey.mute.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.mute)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                }
            },
            new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.match_position,
                Title = LanguageUtil.GetValue(LanguageKey.match_position),
                Tip = LanguageUtil.GetValue(LanguageKey.match_position_tip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // This entry's DefaultVariableType is Int, unlike the String default on
                        // the main result entry.
                        Id = LanguageKey.mute.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.mute)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.variable)
                    }
                },
                DefaultVariableType = VariableValueType.Int
            }
        };

        /// <summary>
        /// 其他选项
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other = new BindableCollection<AtomicOperationInfo> {
            new AtomicOperationInfo
            {
                // The only entry among the other options. It is a single input with no Items list.
                TemplateType = AtomicOperationType.SingleInput,
                Type = LanguageKey.return_value,
                Title = LanguageUtil.GetValue(LanguageKey.return_value)
            }
        };

        /// <summary>
        /// Backing field for Delay, which stays null until a value is assigned.
        /// </summary>
        private string delay;
        private bool isDelay;
        /// <summary>
        /// Starts as true, while the other delay flags start as false.
        /// </summary>
        private bool isShowDelay = true;
        private bool delayIsError;

        /// <summary>
        /// Field initializers run before this body, so Conventional already holds the fully built
        /// list when the loop reads it.
        /// </summary>
        public RegexAtomicOperation() {
            foreach (var atomicOperationInfo in Conventional)
            {
                // The static object.Equals compares the boxed values, so this matches on the key's
                // value, not on reference identity.
                if (Equals(LanguageKey.匹配模式, atomicOperationInfo.Type)) {
                    // Assigns Item directly and does not go through SingleSelectChangedCmd, so
                    // output visibility is not adjusted at construction. First throws if no choice
                    // has this Id; the mode list above contains it.
                    atomicOperationInfo.Item = atomicOperationInfo.Items.First(x => x.Id == LanguageKey.match.ToString());
                }
            }
        }
        
        /// <inheritdoc />
        public override ActionType ActionType
        {
            get
            {
                // Fixed action kind that identifies this operation type.
                return ActionType.正则表达式提取;
            }
        }

        /// <inheritdoc />
        public override string Name
        {
            get
            {
                // The display name is fetched from LanguageUtil on every read, so it follows the
                // current language.
                return LanguageUtil.GetValue(LanguageKey.regex);
            }
        }

        /// <inheritdoc />
        public override string Tip
        {
            get
            {
                // Like Name, the tip is looked up again on each get.
                return LanguageUtil.GetValue(LanguageKey.regex_tip);
            }
        }

        /// <inheritdoc />
        public override string TutorialUrl
        {
            get
            {
                // A constant string that does not go through LanguageUtil, so it is the same in
                // every language.
                return "https://www.toolsite.example/guide/how-to-use-windows-shortcuts.html";
            }
        }

        /// <inheritdoc />
        public override BindableCollection<AtomicOperationInfo> Conventional {
            get
            {
                return conventional;
            }
            set
            {
                // BindableCollection does not override Equals, so this is a reference check.
                // Assigning a different collection with identical contents still raises the
                // notification.
                if (Equals(conventional, value)) {
                    return;
                }

                conventional = value;
                // The string literal must match the property name exactly, or bound views will not
                // refresh.
                OnPropertyChanged("Conventional");
            }
        }

        /// <inheritdoc />
        public override BindableCollection<AtomicOperationInfo> Advanced {
            get
            {
                return advanced;
            }
            set
            {
                // Reference comparison again. Setting null while the value is already null returns
                // without notifying.
                if (Equals(advanced, value)) {
                    return;
                }

                advanced = value;
                // The property name is passed as a literal, as in the other setters.
                OnPropertyChanged("Advanced");
            }
        }

        /// <inheritdoc />
        public override BindableCollection<AtomicOperationInfo> Output {
            get
            {
                return output;
            }
            set
            {
                // Replacing Output with a collection that lacks the is-matched or match-count
                // entries makes the First calls in SingleSelectChangedCmd throw.
                if (Equals(output, value)) {
                    return;
                }

                output = value;
                // Raises the notification under the name "Output" so that views bound to this
                // property refresh.
                OnPropertyChanged("Output");
            }
        }

        /// <inheritdoc />
        public override BindableCollection<AtomicOperationInfo> Other {
            get
            {
                return other;
            }
            set
            {
                // Reference comparison, as in the other collection setters.
                if (Equals(other, value)) {
                    return;
                }

                other = value;
                OnPropertyChanged("Other");
            }
        }

        /// <inheritdoc />
        public override string Delay {
            get
            {
                return delay;
            }
            set
            {
                // The ordinal comparison treats two nulls as equal and is case-sensitive, so "5s"
                // and "5S" count as different and raise the notification.
                if (string.Equals(delay, value, StringComparison.Ordinal)) {
                    return;
                }

                delay = value;
                OnPropertyChanged("Delay");
            }
        }

        /// <inheritdoc />
        public override bool IsDelay {
            get
            {
                return isDelay;
            }
            set
            {
                // Assigning the current value again returns early, so no redundant notification is
                // raised.
                if (isDelay == value) {
                    return;
                }

                isDelay = value;
                OnPropertyChanged("IsDelay");
            }
        }

        /// <inheritdoc />
        public override bool IsShowDelay {
            get
            {
                return isShowDelay;
            }
            set
            {
                // Returns early when unchanged. The field starts as true, so the first assignment
                // of true does nothing.
                if (isShowDelay == value) {
                    return;
                }

                isShowDelay = value;
                OnPropertyChanged("IsShowDelay");
            }
        }

        /// <inheritdoc />
        public override bool DelayIsError {
            get
            {
                return delayIsError;
            }
            set
            {
                // Same early-return pattern as the other boolean setters.
                if (delayIsError == value) {
                    return;
                }

                delayIsError = value;
                OnPropertyChanged("DelayIsError");
            }
        }

        /// <inheritdoc />
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item) {
            
        }

        /// <inheritdoc />
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item) {
            
        }

        /// <inheritdoc />
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item) {
            
        }

        /// <inheritdoc />
        public override void SingleSelectChangedCmd(AtomicOperationInfo item) {
            // 搜索模式
            if (Equals(LanguageKey.匹配模式, item.Type)) {
                // The is-matched output is shown for the match and replace modes and hidden for
                // global match. For example, selecting global_match sets this entry's IsShow to
                // false. If item.Item is null, reading its Id throws.
                Output.First(x => Equals(LanguageKey.是否成功, x.Type)).IsShow = item.Item.Id == LanguageKey.match.ToString()
                    || item.Item.Id == LanguageKey.replace.ToString();

                // The match-count output is shown only in global-match mode. Selecting match or
                // replace hides it, so exactly one of these two entries is visible for any of the
                // three modes.
                Output.First(x => Equals(LanguageKey.match_count, x.Type)).IsShow = item.Item.Id == LanguageKey.global_match.ToString();
            }
        }

        /// <inheritdoc />
        public override void ButtonCmd(AtomicOperationItemInfo item) {
            
        }

        /// <inheritdoc />
        public override void UpdateUI() {
            
        }
    }
}
