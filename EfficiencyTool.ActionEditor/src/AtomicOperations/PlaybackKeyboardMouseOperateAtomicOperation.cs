/*
 * Describes the keyboard and mouse playback step for the action editor: a fixed step kind, a
 * localized name and tip, and the option groups that bound views show. The constructor fills
 * Conventional with a playback input and a repeat count, and fills Other with one input. Output
 * and Advanced are never assigned here, so they stay null. Each setter stores a value only when it
 * differs, then raises PropertyChanged under the property's own name. Unlike the URL step, this
 * one turns isShowDelay on at construction. The delay text stays null and the other delay flags
 * stay false.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class PlaybackKeyboardMouseOperateAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Backing fields for the option groups. The constructor fills only conventional and other,
        /// so Output and Advanced return null until they are assigned.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// Delay state. The constructor sets isShowDelay to true at its end, and the other fields
        /// keep their defaults.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        public override ActionType ActionType
        {
            get
            {
                // Fixed to ActionType.PlayBackKeyboardMouseOperate, so every instance reports the
                // same step kind.
                return ActionType.PlayBackKeyboardMouseOperate;
            }
        }
        public override string Name
        {
            get
            {
                // Name reuses the KeyboardMouse key and is looked up on every read.
                return LanguageUtil.GetValue(LanguageKey.KeyboardMouse);
            }
        }
        public override string Tip
        {
            get
            {
                // The tip text comes from the key named after this class, not from the key that
                // Name uses.
                return LanguageUtil.GetValue(LanguageKey.PlaybackKeyboardMouseOperateAtomicOperation);
            }
        }
        public override string TutorialUrl
        {
            get
            {
                // The same constant string that the URL step returns.
                return "https://www.toolsite.example/guide/how-to-use-windows-shortcuts.html";
            }
        }
        /// <summary>
        /// 常规
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return conventional;
            }

            set
            {
                // An assignment of the same instance, or of null over null, returns early, so
                // setting the current collection again raises nothing.
                if (Object.Equals(conventional, value))
                {
                    return;
                }

                conventional = value;
                this.OnPropertyChanged("Conventional");
            }
        }

        /// <summary>
        /// 高级
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return advanced;
            }

            set
            {
                if (Object.Equals(advanced, value))
                {
                    return;
                }

                advanced = value;
                this.OnPropertyChanged("Advanced");
            }
        }

        /// <summary>
        /// 输出
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return output;
            }

            set
            {
                // output is null from construction, so setting Output to null raises nothing,
                // while any collection is stored and notifies.
                if (Object.Equals(output, value))
                {
                    return;
                }

                output = value;
                this.OnPropertyChanged("Output");
            }
        }

        /// <summary>
        /// 其他
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return other;
            }

            set
            {
                if (Object.Equals(other, value))
                {
                    return;
                }

                other = value;
                this.OnPropertyChanged("Other");
            }
        }


        /// <summary>
        /// 延迟时间
        /// </summary>
        public override string Delay
        {
            get
            {
                return delay;
            }

            set
            {
                // The comparison is ordinal text. Null to "" counts as a change and notifies, and
                // so does "10" to "10.0". Only identical text returns early.
                if (string.Equals(delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                delay = value;
                this.OnPropertyChanged("Delay");
            }
        }

        /// <summary>
        /// 是否启用延迟
        /// </summary>
        public override bool IsDelay
        {
            get
            {
                return isDelay;
            }

            set
            {
                if (isDelay == value)
                {
                    return;
                }

                isDelay = value;
                this.OnPropertyChanged("IsDelay");
            }
        }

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
                // The constructor writes isShowDelay directly, so no IsShowDelay notification
                // fires at that point. Setting false later notifies once.
                if (isShowDelay == value)
                {
                    return;
                }

                isShowDelay = value;
                this.OnPropertyChanged("IsShowDelay");
            }
        }

        /// <summary>
        /// 延迟是否有错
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
                this.OnPropertyChanged("DelayIsError");
            }
        }


        /// <summary>
        /// This hook and the ones below have empty bodies, so input, selection and button events
        /// leave this step's groups unchanged.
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

        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
          
        }

        public override void UpdateUI()
        {

        }

        /// <summary>
        /// The fields are assigned directly rather than through the setters, so construction raises
        /// no PropertyChanged.
        /// </summary>
        public PlaybackKeyboardMouseOperateAtomicOperation() : base()
        {
            // Conventional holds two entries: the playback entry, and the Repeat entry, which
            // starts with InputValue "2" and has DefaultVariableType INT.
            this.conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // This entry uses the CanMultipleInputSelect template, unlike the single-input
                    // Repeat entry below, and offers the same two item choices.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.KeyboardMouseOperate,
                    Title = LanguageUtil.GetValue(LanguageKey.SimulatePlayback),
                    Tip = LanguageUtil.GetValue(LanguageKey.keyboardOperationTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Id is the enum member's name from ToString, for example "Variable"
                            // for LanguageKey.Variable. Both entries use the same pair of Ids.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.FileUrl),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        }
                    },
                },
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.CycleNumber,
                    Title = LanguageUtil.GetValue(LanguageKey.Repeat),
                    Tip = LanguageUtil.GetValue(LanguageKey.repeatTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                       new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.FileUrl),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        }
                    },
                    InputValue = "2",
                    DefaultVariableType = VariableValueType.INT
                },
            };

            // Other has one plain input keyed and titled by readClipboardAfterThisOperationTag,
            // the same as in the URL step.
            this.other = new BindableCollection<AtomicOperationInfo>()
            {
                 new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.readClipboardAfterThisOperationTag,
                    Title = LanguageUtil.GetValue(LanguageKey.readClipboardAfterThisOperationTag),
                },
            };

            // The only delay field set here, so IsShowDelay reports true for this step while
            // IsDelay stays false.
            this.isShowDelay = true;
        }
    }
}
