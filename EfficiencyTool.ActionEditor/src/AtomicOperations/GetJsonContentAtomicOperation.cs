/*
 * Describes an action-editor step for reading JSON content. It supplies a fixed action type and a
 * localized name and tip, and it builds the editor's option lists once in the constructor.
 * Conventional holds the input rows: program, parameters, headers, JSON key, default value and a
 * delay checkbox. Output holds the rows that pick where each part of a response is received, and
 * Other holds one free-text row. Every property setter compares the incoming value with its
 * backing field and raises a change notification through the base class only when the two differ.
 */
using Stylet;
using System;
using System.Linq;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 获取json文件内容
    /// </summary>
    public class GetJsonContentAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Constant for every instance; it does not depend on any state set on the object later.
        /// </summary>
        public override ActionType ActionType => ActionType.GetJsonContentAtomicOperation;
        
        /// <summary>
        /// Looked up through LanguageUtil on every read, so the returned text follows whatever the
        /// utility currently yields rather than being fixed when the object is built.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.GetJsonContentAtomicOperation);
        
        /// <summary>
        /// Same per-read lookup as Name, using the companion tip key.
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.GetJsonContentAtomicOperationTip);
        
        /// <summary>
        /// Unlike Name and Tip, this is a constant string that is not passed through LanguageUtil,
        /// so it is identical in every language.
        /// </summary>
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Backing field for Conventional, filled by the constructor; after that it is replaced
        /// only through the setter below.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => conventional;
            set
            {
                // The static object.Equals tolerates null on either side and, for a collection
                // type that does not override Equals, compares references. Assigning the same
                // instance is then a no-op, while a new instance with identical items still raises
                // a notification. Adding or removing items inside the collection never passes
                // through this setter; those changes reach the view through the collection's own
                // change events.
                if (Equals(conventional, value))
                {
                    return;
                }

                conventional = value;
                // Raised after the field is updated, so a listener that reads Conventional in its
                // handler sees the new collection.
                base.OnPropertyChanged("Conventional");
            }
        }

        /// <summary>
        /// Backing field for Advanced; the constructor does not assign it, so it stays at its
        /// default until the setter is used.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => advanced;
            set
            {
                // Same reference-or-null check as Conventional: only a different instance triggers
                // the notification.
                if (Equals(advanced, value))
                {
                    return;
                }

                advanced = value;
                base.OnPropertyChanged("Advanced");
            }
        }

        /// <summary>
        /// Backing field for Output, which the constructor fills with one row per part of the
        /// response.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;
        
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => output;
            set
            {
                // Same check as the other collection setters, so re-assigning the current list
                // raises nothing.
                if (Equals(output, value))
                {
                    return;
                }

                output = value;
                base.OnPropertyChanged("Output");
            }
        }

        /// <summary>
        /// Backing field for Other, which the constructor fills with a single free-text row.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => other;
            set
            {
                if (Equals(other, value))
                {
                    return;
                }

                other = value;
                base.OnPropertyChanged("Other");
            }
        }

        /// <summary>
        /// The delay is kept as text rather than a number, so whatever was entered is stored
        /// unparsed; DelayIsError is a separate flag.
        /// </summary>
        private string delay;

        public override string Delay
        {
            get => delay;
            set
            {
                // Ordinal comparison matches exact characters. "5" and "05" count as different and
                // notify, while two nulls count as equal and do not.
                if (string.Equals(delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                delay = value;
                base.OnPropertyChanged("Delay");
            }
        }

        private bool isDelay;

        public override bool IsDelay
        {
            get => isDelay;
            set
            {
                // Skipping an unchanged value keeps a redundant PropertyChanged event from
                // reaching bound views.
                if (isDelay == value)
                {
                    return;
                }

                isDelay = value;
                base.OnPropertyChanged("IsDelay");
            }
        }

        private bool isShowDelay;

        /// <summary>
        /// Starts true because the constructor writes the field directly; IsDelay and DelayIsError
        /// start at the bool default, false.
        /// </summary>
        public override bool IsShowDelay
        {
            get => isShowDelay;
            set
            {
                if (isShowDelay == value)
                {
                    return;
                }

                isShowDelay = value;
                base.OnPropertyChanged("IsShowDelay");
            }
        }

        private bool delayIsError;

        /// <summary>
        /// Same change-only notification as the other flags; it is stored independently of Delay,
        /// so setting Delay does not update it.
        /// </summary>
        public override bool DelayIsError
        {
            get => delayIsError;
            set
            {
                if (delayIsError == value)
                {
                    return;
                }

                delayIsError = value;
                base.OnPropertyChanged("DelayIsError");
            }
        }
        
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
        
        public GetJsonContentAtomicOperation()
        {
            // Fields are assigned directly rather than through the properties, so no change
            // notifications fire while the object is still being built. Titles, tips and labels
            // are resolved through LanguageUtil once here. Unlike Name and Tip, they keep the text
            // that was current at construction.
            conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The program row is the only one using the multiple-input template; each
                    // later input row uses the single-input template. Every input row offers the
                    // same two items, Select then Variable, and the last entry in this list is a
                    // delay checkbox with a help tip and no items.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.Program,
                    Title = LanguageUtil.GetValue(LanguageKey.Program),
                    Tip = LanguageUtil.GetValue(LanguageKey.Exe),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Id is the enum member name produced by ToString; for example,
                            // LanguageKey.Select gives "Select". Id therefore stays the same in
                            // every language, while Label carries the translated text.
                            Id = LanguageKey.Select.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Select)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.InputParameters,
                    Title = LanguageUtil.GetValue(LanguageKey.InputParameters),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The input-parameters row reuses the Select and Variable pair with
                            // the same language-independent ids; it sets no Tip, unlike the
                            // program row.
                            Id = LanguageKey.Select.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Select)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.PostParameters,
                    Title = LanguageUtil.GetValue(LanguageKey.PostParameters),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Post parameters follow the same single-input template and option
                            // pair as the input-parameters row above.
                            Id = LanguageKey.Select.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Select)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.InputHeaderParameters,
                    Title = LanguageUtil.GetValue(LanguageKey.InputHeaderParameters),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Header parameters get their own row with the same two options, so
                            // each of the three parameter kinds is chosen separately.
                            Id = LanguageKey.Select.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Select)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.JsonKey,
                    Title = LanguageUtil.GetValue(LanguageKey.JsonKey),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The JSON key row takes the same Select or Variable choice as the
                            // parameter rows rather than a plain text field.
                            Id = LanguageKey.Select.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Select)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.DefaultValue,
                    Title = LanguageUtil.GetValue(LanguageKey.DefaultValue),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The default-value row is the last selectable input; the checkbox
                            // that follows uses Type and Title from the Delay key and is paired
                            // with the Delay and IsDelay properties only by name.
                            Id = LanguageKey.Select.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Select)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Delay,
                    Title = LanguageUtil.GetValue(LanguageKey.Delay),
                    Tip = LanguageUtil.GetValue(LanguageKey.Help2)
                }
            };
            // There are seven output rows: result reception, status code, reason phrase, header,
            // content, cookie and response. All use the SingleSelect template. Each offers Append
            // and Variable in place of the input rows' Select and Variable pair.
            this.output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Only this first output row sets DefaultVariableType, to String; the other
                    // six leave it at the property's default. Its tip comes from the None key,
                    // while most later rows use ChooseFromMenu.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ResultReception,
                    Title = LanguageUtil.GetValue(LanguageKey.ResultReception),
                    Tip = LanguageUtil.GetValue(LanguageKey.None),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The ids here are the enum member names "Append" and "Variable",
                            // independent of the current language, in the same order in every
                            // output row.
                            Id = LanguageKey.Append.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Append)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.StatusCode,
                    Title = LanguageUtil.GetValue(LanguageKey.StatusCode),
                    Tip = LanguageUtil.GetValue(LanguageKey.ChooseFromMenu),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The status code row uses the shared ChooseFromMenu tip and sets no
                            // default variable type.
                            Id = LanguageKey.Append.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Append)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ReasonPhrase,
                    Title = LanguageUtil.GetValue(LanguageKey.ReasonPhrase),
                    Tip = LanguageUtil.GetValue(LanguageKey.ChooseFromMenu),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The reason phrase row is built exactly like the status code row
                            // apart from its Type and Title key.
                            Id = LanguageKey.Append.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Append)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Header,
                    Title = LanguageUtil.GetValue(LanguageKey.Header),
                    Tip = LanguageUtil.GetValue(LanguageKey.ChooseFromMenu),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The header row mirrors the rows above; it is separate from the
                            // header-parameters input row, which uses a different key and
                            // template.
                            Id = LanguageKey.Append.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Append)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Content,
                    Title = LanguageUtil.GetValue(LanguageKey.Content),
                    Tip = LanguageUtil.GetValue(LanguageKey.ChooseFromMenu),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The content row follows the same SingleSelect pattern with the
                            // ChooseFromMenu tip.
                            Id = LanguageKey.Append.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Append)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Cookie,
                    Title = LanguageUtil.GetValue(LanguageKey.Cookie),
                    Tip = LanguageUtil.GetValue(LanguageKey.ChooseFromMenu),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The cookie row has the same two options and tip as the content row.
                            Id = LanguageKey.Append.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Append)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Response,
                    Title = LanguageUtil.GetValue(LanguageKey.Response),
                    Tip = LanguageUtil.GetValue(LanguageKey.ResponseTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The response row is the only output row with its own tip key,
                            // ResponseTip; otherwise it matches the others.
                            Id = LanguageKey.Append.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Append)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                }
            };
            // Other holds one SingleInput row titled from the Actions key; unlike every row above,
            // it has no Items list.
            this.other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A single-input template here carries neither Tip nor Items, so only its Type
                    // and Title are set.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Actions,
                    Title = LanguageUtil.GetValue(LanguageKey.Actions)
                }
            };
            // Set on the field so the delay controls start visible without raising IsShowDelay
            // during construction; Delay itself is left null and the other two flags stay false.
            this.isShowDelay = true;
        }
    }
}
