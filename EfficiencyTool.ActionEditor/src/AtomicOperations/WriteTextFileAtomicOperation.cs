/*
 * Describes one editor step that writes text to a file, including its action type, its localized
 * name and tip, and the option groups a view binds to. The constructor builds the option groups
 * once: six conventional entries and one output entry. The six conventional entries cover the
 * content to write, the target path, the supported file type, the encoding, a sync flag and an
 * add-newline flag. The output entry picks the variable value type. Each property setter stores
 * the new value and notifies only when it differs from the current one. The command hooks and
 * UpdateUI have empty bodies, so state here changes only through the setters or through edits to
 * the collections themselves.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Every public member except the constructor overrides AtomicOperationBase, so code that holds
    /// the base type can read this step's action type, option groups and delay settings without
    /// knowing the concrete class.
    /// </summary>
    public class WriteTextFileAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// The constructor assigns conventional, output and other straight to these fields and
        /// skips the setters, so building the object raises no change notifications.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// The delay is held as text rather than as a number, and the Delay setter compares it
        /// character by character.
        /// </summary>
        private string delay;
        /// <summary>
        /// isShowDelay is set to true by the constructor, while isDelay and m_delayIsError keep the
        /// bool default of false until a setter changes them.
        /// </summary>
        private bool isDelay;
        private bool isShowDelay;
        private bool m_delayIsError;

        /// <summary>
        /// ActionType is the one member that ties this model to WriteTextFileAction, and it stays
        /// constant for the life of the instance.
        /// </summary>
        public override ActionType ActionType => ActionType.WriteTextFileAction;

        /// <summary>
        /// Name and Tip are expression-bodied, so LanguageUtil is asked again on every read and
        /// returns text for whatever language is active at that moment.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.WriteTextFileAtomicOperationName);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.WriteTextFileAtomicOperationTip);

        /// <summary>
        /// The tutorial link is a fixed string and is not localized, unlike Name and Tip.
        /// </summary>
        public override string TutorialUrl => "https://docs.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规选项
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => this.conventional;
            set
            {
                // The static Equals call treats two nulls as equal and otherwise defers to the
                // collection's own Equals, so assigning the same instance again returns early with
                // no notification. The Advanced, Output and Other setters repeat this guard.
                if (Equals(this.conventional, value))
                {
                    return;
                }
                this.conventional = value;
                this.OnPropertyChanged(nameof(this.Conventional));
            }
        }

        /// <summary>
        /// 高级选项
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => this.advanced;
            set
            {
                if (Equals(this.advanced, value))
                {
                    return;
                }
                this.advanced = value;
                this.OnPropertyChanged(nameof(this.Advanced));
            }
        }

        /// <summary>
        /// 输出
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => this.output;
            set
            {
                if (Equals(this.output, value))
                {
                    return;
                }
                this.output = value;
                this.OnPropertyChanged(nameof(this.Output));
            }
        }

        /// <summary>
        /// 其它
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => this.other;
            set
            {
                if (Equals(this.other, value))
                {
                    return;
                }
                this.other = value;
                this.OnPropertyChanged(nameof(this.Other));
            }
        }

        /// <summary>
        /// 延时
        /// </summary>
        public override string Delay
        {
            get => this.delay;
            set
            {
                // Ordinal comparison matches exact characters with no culture or case folding. For
                // example, changing "100" to "0100" counts as a change and notifies, and so does
                // changing "abc" to "ABC".
                if (string.Equals(this.delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.delay = value;
                this.OnPropertyChanged(nameof(this.Delay));
            }
        }

        /// <summary>
        /// 是否延时
        /// </summary>
        public override bool IsDelay
        {
            get => this.isDelay;
            set
            {
                // The bool setters all return early on an equal value, so setting IsDelay to true
                // twice in a row raises only one notification.
                if (this.isDelay == value)
                {
                    return;
                }
                this.isDelay = value;
                this.OnPropertyChanged(nameof(this.IsDelay));
            }
        }

        /// <summary>
        /// 是否显示延时
        /// </summary>
        public override bool IsShowDelay
        {
            get => this.isShowDelay;
            set
            {
                if (this.isShowDelay == value)
                {
                    return;
                }
                this.isShowDelay = value;
                this.OnPropertyChanged(nameof(this.IsShowDelay));
            }
        }

        /// <summary>
        /// DelayIsError follows the same notify-on-change pattern, and nothing in this class
        /// assigns it, so its value changes only when outside code uses this setter.
        /// </summary>
        public override bool DelayIsError
        {
            get => this.m_delayIsError;
            set
            {
                if (this.m_delayIsError == value)
                {
                    return;
                }
                this.m_delayIsError = value;
                this.OnPropertyChanged(nameof(this.DelayIsError));
            }
        }

        #region Command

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

        #endregion

        public override void UpdateUI()
        {
        }

        /// <summary>
        /// The constructor looks up every title, tip and label here, once per instance. Name and
        /// Tip, by contrast, are looked up on each read.
        /// </summary>
        public WriteTextFileAtomicOperation()
        {
            // The conventional entries appear in this order: the content to write, the target
            // file, the supported file type, the encoding, the sync checkbox and the add-newline
            // checkbox. Of the two checkboxes, only add-newline starts checked.
            this.conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // The first entry uses the CanMultipleInputSelect template, and its two item
                    // choices come from LanguageKey values.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.NeedsToBeWritten,
                    Title = LanguageUtil.GetValue(LanguageKey.TextFileWithContentAtomicOperationName),
                    Tip = LanguageUtil.GetValue(LanguageKey.MultipleTextFileTargetAtomicOperationTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Ids built with ToString on an enum are the member names, which stay
                            // fixed across languages while Label carries the localized text, so
                            // renaming a LanguageKey member changes the stored id.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Text)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.File.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.File)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    // The target file: an input the step writes to.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.FilePath,
                    Title = LanguageUtil.GetValue(LanguageKey.TextFileTarget)
                },
                    new AtomicOperationInfo()
                    {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.SupportFileTypeAtomicOperationName,
                    Title = LanguageUtil.GetValue(LanguageKey.SupportFileTypeAtomicOperationName),
                    Tip = LanguageUtil.GetValue(LanguageKey.SupportFileTypeAtomicOperationTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // The supported-file-type entry offers the ids Text and File. The
                            // encoding entry after it is the only one in either group that sets
                            // IsCanUseVariable, and it sets it to false. The encoding ids are
                            // string literals rather than enum names, so renaming a LanguageKey
                            // member leaves them unchanged.
                            Id = LanguageKey.Text.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Text)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.File.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.File)
                        }
                    }
                    },
                    new AtomicOperationInfo()
                    {
                        TemplateType = AtomicOperationType.SingleSelect,
                        Type = LanguageKey.Encoding,
                        Title = LanguageUtil.GetValue(LanguageKey.TextFileEncode),
                        Tip = LanguageUtil.GetValue(LanguageKey.TextFileEncodeTip),
                        IsCanUseVariable = false,
                        Items = new BindableCollection<AtomicOperationItemInfo>()
                        {
                            new AtomicOperationItemInfo()
                            {
                                // The ids are the encoding names the engine reads (ToEncoding);
                                // UTF-16 is written with its byte order mark either way.
                                Id = "UTF8",
                                Label = LanguageUtil.GetValue(LanguageKey.TextFileEncodeUTF8WithoutBOM)
                            },
                            new AtomicOperationItemInfo()
                            {
                                Id = "UTF8BOM",
                                Label = LanguageUtil.GetValue(LanguageKey.TextFileEncodeUTF8WithBOM)
                            },
                            new AtomicOperationItemInfo()
                            {
                                Id = "UTF16",
                                Label = LanguageUtil.GetValue(LanguageKey.TextFileEncodeUnicodeWithoutBOM)
                            },
                            new AtomicOperationItemInfo()
                            {
                                Id = "Unicode",
                                Label = LanguageUtil.GetValue(LanguageKey.TextFileEncodeUnicodeWithBOM)
                            },
                            new AtomicOperationItemInfo()
                            {
                                Id = "ANSI",
                                Label = LanguageUtil.GetValue(LanguageKey.TextFileEncodeANSI)
                            },
                            new AtomicOperationItemInfo()
                            {
                                Id = "GB2312",
                                Label = LanguageUtil.GetValue(LanguageKey.TextFileEncodeGB2312)
                            },
                            new AtomicOperationItemInfo()
                            {
                                Id = "ISO-8859-1",
                                Label = LanguageUtil.GetValue(LanguageKey.TextFileEncodeIso8859_1)
                            }
                        }
                    },
                    new AtomicOperationInfo()
                    {
                        TemplateType = AtomicOperationType.CheckBox,
                        Type = LanguageKey.TextFileSync,
                        Title = LanguageUtil.GetValue(LanguageKey.TextFileSync),
                        Tip = LanguageUtil.GetValue(LanguageKey.TextFileSyncTip)
                    },
                    new AtomicOperationInfo()
                    {
                        TemplateType = AtomicOperationType.CheckBox,
                        Type = LanguageKey.TextFileAddNewLine,
                        Title = LanguageUtil.GetValue(LanguageKey.TextFileAddNewLine),
                        Tip = LanguageUtil.GetValue(LanguageKey.TextFileAddNewLineTip),
                        IsChecked = true
                    }
            };
            // Output holds a single SingleSelect entry that chooses between Auto and File by
            // enum-name id. Its DefaultVariableType is VariableValueType.Text. The Output setter
            // can replace this whole group later.
            this.output = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.VariableValueType,
                    Title = LanguageUtil.GetValue(LanguageKey.VariableValueType),
                    Tip = LanguageUtil.GetValue(LanguageKey.SingleVariableValueAtomicOperationTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // The Auto and File ids come from ToString on LanguageKey, following
                            // the same naming rule as the conventional items.
                            Id = LanguageKey.Auto.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Auto)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.File.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.File)
                        }
                    },
                    DefaultVariableType = VariableValueType.Text
                }
            };
            // Other starts as an empty collection rather than null, so a view bound to it, or a
            // loop over it, sees zero items.
            this.other = new BindableCollection<AtomicOperationInfo>();
            // Writing the field directly makes the delay option visible from the start without an
            // IsShowDelay notification. IsDelay stays false until a setter changes it.
            this.isShowDelay = true;
        }
    }
}
