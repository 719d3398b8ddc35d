/*
 * Describes the open-URL step for the action editor: a fixed step kind, a localized name and tip,
 * and the option groups that bound views show. The constructor fills Conventional, Output and
 * Other with AtomicOperationInfo entries. Each entry carries a TemplateType, a LanguageKey Type, a
 * localized title and, where it applies, item choices. Every property setter stores a value only
 * when it differs, then raises PropertyChanged under the property's own name. Advanced and the
 * delay settings keep their defaults (null or false) until a caller sets them. The selection,
 * button and UpdateUI hooks do nothing in this class.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class OpenURLAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Backing fields for the four option groups. The constructor fills conventional, output
        /// and other, but never assigns advanced, so Advanced returns null until a caller sets it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// The constructor sets none of the delay fields, so delay starts null and isDelay,
        /// isShowDelay and delayIsError start false. IsShowDelay therefore reports false for this
        /// step unless it is changed.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        /// <summary>
        /// Fixed to ActionType.OpenURL, so every instance reports the same step kind whatever its
        /// settings hold.
        /// </summary>
        public override ActionType ActionType
        {
            get
            {
                return ActionType.OpenURL;
            }
        }
        public override string Name
        {
            get
            {
                // Looked up through LanguageUtil on every read rather than stored in a field, the
                // same as Tip below.
                return LanguageUtil.GetValue(LanguageKey.OpenUrl);
            }
        }
        public override string Tip
        {
            get
            {
                return LanguageUtil.GetValue(LanguageKey.OpenUrlTip);
            }
        }
        public override string TutorialUrl
        {
            get
            {
                // Returns a constant string, the same one the keyboard and mouse playback step
                // returns.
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
                // Object.Equals is true for the same instance or for two nulls, so assigning the
                // collection already held raises no PropertyChanged and bound views are not
                // refreshed for nothing.
                if (Object.Equals(conventional, value))
                {
                    return;
                }

                conventional = value;
                // The string must match the property name exactly, or bindings to Conventional
                // would not refresh. The other setters follow the same store-then-notify order.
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
                // advanced starts null, so assigning null returns here and raises nothing. The
                // first non-null collection is stored and notifies.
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
                // The comparison is ordinal and the text is not parsed. Setting "5" when delay is
                // already "5" returns early, but "5" to "05" or " 5" counts as a change and raises
                // Delay.
                if(string.Equals(delay, value, StringComparison.Ordinal))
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
                // Like the other bool guards, this raises the event only on a real flip, such as
                // false to true, and never on false to false.
                if (delayIsError == value)
                {
                    return;
                }

                delayIsError = value;
                this.OnPropertyChanged("DelayIsError");
            }
        }


        /// <summary>
        /// This override and the five below have empty bodies, so input and selection changes,
        /// button clicks and UpdateUI calls leave this step's groups unchanged.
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

        public OpenURLAtomicOperation() : base()
        {
            // Three entries, in order: the address input, the open-mode choice and the Hide
            // checkbox, which starts checked because IsChecked is true.
            this.conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.URL,
                    Title = LanguageUtil.GetValue(LanguageKey.Application),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Id holds the enum member's name through ToString, for example
                            // "Variable" for LanguageKey.Variable. Label holds the localized text.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.FileUrl),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                    InputValue = "https://",
                },
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Open,
                    Title = LanguageUtil.GetValue(LanguageKey.Open),
                    Tip = LanguageUtil.GetValue(LanguageKey.UrlOpenTypeOperationTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // The open-mode entry lists Browser and UrlOpenAppRun as its choices
                            // and sets IsCanUseVariable to false.
                            Id = LanguageKey.Browser.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Browser),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.UrlOpenAppRun.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.UrlOpenAppRun),
                        },
                    },
                    IsCanUseVariable = false,
                },
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Hide,
                    Title = LanguageUtil.GetValue(LanguageKey.Hide),
                    Tip = LanguageUtil.GetValue(LanguageKey.WhetherToHideWindow),
                    IsChecked = true
                },
            };

            // Output has one Save entry that chooses between Author and Variable, with
            // DefaultVariableType set to STRING.
            this.output = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Save,
                    Title = LanguageUtil.GetValue(LanguageKey.Save),
                    Tip = LanguageUtil.GetValue(LanguageKey.UrlSaveTypeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Author.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Author),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                    DefaultVariableType = VariableValueType.STRING
                },
            };

            // Other holds one plain input whose Type and Title both come from
            // readClipboardAfterThisOperationTag.
            this.other = new BindableCollection<AtomicOperationInfo>()
            {
                 new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.readClipboardAfterThisOperationTag,
                    Title = LanguageUtil.GetValue(LanguageKey.readClipboardAfterThisOperationTag),
                },
            };
        }
    }
}
