/*
 * Describes a screenshot step for the action editor as bindable option groups (conventional,
 * advanced, output, other) that the editor shows according to each entry's TemplateType. The
 * constructor fills these groups. Each property setter ignores a value equal to the current one
 * and raises a change notification otherwise. When the capture-kind dropdown changes,
 * SingleSelectChangedCmd walks the Conventional group and shows or hides the window-name and
 * process-name fields to match the chosen id. The other command hooks and UpdateUI are empty
 * overrides, so those events cause no change here.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Overrides the base's identity properties, the four option groups, the delay state and the
    /// command hooks; ActionType.Screenshot is the value that marks this step as a screenshot.
    /// </summary>
    public class ScreenshotAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public override ActionType ActionType => ActionType.Screenshot;
        /// <summary>
        /// 操作的名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.OperationName_Screenshot);
        /// <summary>
        /// 操作小技巧
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.OperationTip_HotKey);
        /// <summary>
        /// 教程地址
        /// </summary>
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规操作
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// SingleSelectChangedCmd reads the fields to toggle through this property, so assigning a
        /// new collection changes which entries that handler updates.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => this.conventional;
            set
            {
                // Static object.Equals returns true when the same instance is assigned again, or
                // when null replaces null, so neither case raises a notification.
                if (Equals(this.conventional, value))
                {
                    return;
                }

                this.conventional = value;
                // The notification is raised after the field is updated, so a listener that reads
                // Conventional in response sees the new collection.
                this.OnPropertyChanged(nameof(this.Conventional));
            }
        }

        /// <summary>
        /// 高级操作
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        /// <summary>
        /// The advanced entries have their own Type keys, so SingleSelectChangedCmd's
        /// ScreenshotModel check skips them and picking True or False here changes no visibility.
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
        /// 输出操作
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;

        /// <summary>
        /// The output group holds the single text input that names the variable for the captured
        /// image.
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
        /// 其他操作
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// The constructor sets this to an empty collection, not null, so code that walks Other
        /// finds no entries.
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
        /// 操作后延时
        /// </summary>
        private string delay;
        /// <summary>
        /// The delay is kept as text and starts null because the constructor never sets it;
        /// string.Equals treats two nulls as equal, so assigning null first raises nothing.
        /// </summary>
        public override string Delay
        {
            get => this.delay;
            set
            {
                if (string.Equals(this.delay, value))
                {
                    return;
                }

                this.delay = value;
                this.OnPropertyChanged(nameof(this.Delay));
            }
        }

        /// <summary>
        /// 操作后延时显示
        /// </summary>
        private bool isDelay;
        /// <summary>
        /// This class never sets IsDelay, IsShowDelay or DelayIsError itself, so all three start
        /// false and change only when outside code assigns them.
        /// </summary>
        public override bool IsDelay
        {
            get => this.isDelay;
            set
            {
                if (this.isDelay == value)
                {
                    return;
                }

                this.isDelay = value;
                this.OnPropertyChanged(nameof(this.IsDelay));
            }
        }

        /// <summary>
        /// 操作后延时模板隐藏
        /// </summary>
        private bool isShowDelay;
        /// <summary>
        /// Same guard as the other flags: a notification is raised only when the value actually
        /// flips.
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
        /// 操作后延时是否报错
        /// </summary>
        private bool delayIsError;
        /// <summary>
        /// Like IsDelay, this is only stored and announced here; nothing in this class reads it.
        /// </summary>
        public override bool DelayIsError
        {
            get => this.delayIsError;
            set
            {
                if (this.delayIsError == value)
                {
                    return;
                }

                this.delayIsError = value;
                this.OnPropertyChanged(nameof(this.DelayIsError));
            }
        }
        /// <summary>
        /// 多选的的SelectChanged
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {}

        /// <summary>
        /// 带输入框下拉框的Changed
        /// </summary>
        /// <param name="item"></param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 下拉选择SelectChanged
        /// </summary>
        /// <param name="item"></param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Only the capture-kind dropdown triggers visibility changes; any other single-select
            // entry passed in leaves every field as it is.
            if (LanguageKey.ScreenshotModel == item.Type)
            {
                // Fields are matched by Type, not by position, so reordering Conventional in the
                // constructor does not break this loop; ScreenIndex, the checkboxes and the
                // dropdown itself keep their current visibility.
                foreach (var op in Conventional)
                {
                    switch (op.Type)
                    {
                        case LanguageKey.WindowName:
                            // The window-name field is shared by two capture kinds: it shows when
                            // the chosen id is Name or LocalImage and hides for every other
                            // choice, including AllScreens, MouseScreen, Window and Process.
                            op.IsShow = LanguageKey.Name.ToString()==item.Item.Id || LanguageKey.LocalImage.ToString()==item.Item.Id;
                            break;
                        case LanguageKey.ProcessName:
                            // For example, choosing the Process id shows the process-name field,
                            // and choosing Name then hides it again while the window-name field
                            // appears.
                            op.IsShow = LanguageKey.Process.ToString()==item.Item.Id;
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// 多选的SelectionChanged
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 操作按钮的命令
        /// </summary>
        /// <param name="item"></param>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {}

        /// <summary>
        /// 更新界面
        /// </summary>
        public override void UpdateUI()
        {}

        /// <summary>
        /// Builds all four groups in one pass, giving each entry its template, Type key, localized
        /// title and tip, plus any items, starting input and default variable type.
        /// </summary>
        public ScreenshotAtomicOperation()
        {
            // The backing fields are assigned directly, so no change notification is raised during
            // construction.
            this.conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Each item Id is the plain member-name string that SingleSelectChangedCmd
                    // compares against; the first comes from nameof on ScreenshotType and the rest
                    // from LanguageKey.ToString(), and AllScreens matches neither comparison, so
                    // both name fields hide for it.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type=LanguageKey.ScreenshotModel,
                    Title = LanguageUtil.GetValue(LanguageKey.ScreenshotOperationType),
                    Tip = LanguageUtil.GetValue(LanguageKey.ScreenshotOperationTypeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=nameof(ScreenshotType.AllScreens),Label=LanguageUtil.GetValue(LanguageKey.Screen)},
                        new AtomicOperationItemInfo{Id=LanguageKey.MouseScreen.ToString(),Label=LanguageUtil.GetValue(LanguageKey.MouseScreen)},
                        new AtomicOperationItemInfo{Id=LanguageKey.Window.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Window)},
                        new AtomicOperationItemInfo{Id=LanguageKey.Process.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Process)},
                        new AtomicOperationItemInfo{Id=LanguageKey.Name.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Name)},
                        new AtomicOperationItemInfo{Id=LanguageKey.LocalImage.ToString(),Label=LanguageUtil.GetValue(LanguageKey.LocalImage)},
                    },
                    IsCanUseVariable=false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.WindowName,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowName),
                    Tip = LanguageUtil.GetValue(LanguageKey.Tip_WindowName),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.IndexFromLeft.ToString(),Label=LanguageUtil.GetValue(LanguageKey.IndexFromLeft)},
                        new AtomicOperationItemInfo{Id=LanguageKey.IndexFromRight.ToString(),Label=LanguageUtil.GetValue(LanguageKey.IndexFromRight)}
                    },
                    InputValue="0",
					DefaultVariableType=VariableValueType.Number,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.ProcessName,
                    Title = LanguageUtil.GetValue(LanguageKey.ProcessName),
                    Tip = LanguageUtil.GetValue(LanguageKey.Tip_ProcessName),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.IndexFromLeft.ToString(),Label=LanguageUtil.GetValue(LanguageKey.IndexFromLeft)},
                        new AtomicOperationItemInfo{Id=LanguageKey.IndexFromRight.ToString(),Label=LanguageUtil.GetValue(LanguageKey.IndexFromRight)}
                    },
                    InputValue="0",
					DefaultVariableType=VariableValueType.Number,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.ScreenIndex,
                    Title = LanguageUtil.GetValue(LanguageKey.ScreenIndex),
                    Tip = LanguageUtil.GetValue(LanguageKey.Tip_ScreenIndex),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.IndexFromLeft.ToString(),Label=LanguageUtil.GetValue(LanguageKey.IndexFromLeft)},
                        new AtomicOperationItemInfo{Id=LanguageKey.IndexFromRight.ToString(),Label=LanguageUtil.GetValue(LanguageKey.IndexFromRight)}
                    },
                    InputValue="0",
					DefaultVariableType=VariableValueType.Number,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.ScreenshotAndCutEqScale,
                    Title = LanguageUtil.GetValue(LanguageKey.ScreenshotAndCutEqScale),
                    Tip = LanguageUtil.GetValue(LanguageKey.Tip_ScreenshotAndCutEqScale),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type=LanguageKey.CopyToClipboard,
                    Title = LanguageUtil.GetValue(LanguageKey.ClipToClipboard),
                    Tip = LanguageUtil.GetValue(LanguageKey.Tip_ClipToClipboard),
                    IsChecked=true,
                },
            };

            // Each of the three advanced entries is a True/False dropdown whose item Ids are
            // LanguageKey.True and LanguageKey.False as strings; HideMouseWhenScreenshot declares
            // a String default variable type while the other two declare Bool.
            this.advanced = new BindableCollection<AtomicOperationInfo>
            {
                  new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type=LanguageKey.NotPlaceMouseInCenterWhenWindow,
                    Title = LanguageUtil.GetValue(LanguageKey.NotPlaceMouseInCenterWhenWindow),
                    Tip = LanguageUtil.GetValue(LanguageKey.Tip_NotPlaceMouseInCenterWhenWindow),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.True.ToString(),Label=LanguageUtil.GetValue(LanguageKey.True)},
                        new AtomicOperationItemInfo{Id=LanguageKey.False.ToString(),Label=LanguageUtil.GetValue(LanguageKey.False)},
                    },
                    DefaultVariableType=VariableValueType.Bool,
                },

                   new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type=LanguageKey.ReScreenshot,
                    Title = LanguageUtil.GetValue(LanguageKey.ReScreenshot),
                    Tip = LanguageUtil.GetValue(LanguageKey.Tip_ReScreenshot),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.True.ToString(),Label=LanguageUtil.GetValue(LanguageKey.True)},
                        new AtomicOperationItemInfo{Id=LanguageKey.False.ToString(),Label=LanguageUtil.GetValue(LanguageKey.False)},
                    },
                    DefaultVariableType=VariableValueType.Bool,
                },

                   new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type=LanguageKey.HideMouseWhenScreenshot,
                    Title = LanguageUtil.GetValue(LanguageKey.HideMouseWhenScreenshot),
                    Tip = LanguageUtil.GetValue(LanguageKey.Tip_HideMouseWhenScreenshot),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.True.ToString(),Label=LanguageUtil.GetValue(LanguageKey.True)},
                        new AtomicOperationItemInfo{Id=LanguageKey.False.ToString(),Label=LanguageUtil.GetValue(LanguageKey.False)},
                    },
                    DefaultVariableType=VariableValueType.String,
                },
            };

            // The output group has one entry and is never changed by this class after
            // construction.
            this.output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // This input has no Items or InputValue, so it starts empty until a variable
                    // name is typed in.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type=LanguageKey.OutputImageVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputImageVariable),
                },
               
            };

            // Left as an empty collection so that bindings and loops over Other have a non-null
            // instance to work with.
            this.other = new BindableCollection<AtomicOperationInfo>
            {
                
            };
        }
    }
}
