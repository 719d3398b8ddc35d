/*
 * Builds the editor model for an action that shows a message box, with localized text fetched
 * through LanguageUtil. The constructor fills the Conventional, Output and Other groups with
 * AtomicOperationInfo entries. In each entry, TemplateType picks the kind of input control, Type
 * holds a LanguageKey, Title and Tip hold localized text, and Items lists the options. Advanced is
 * never assigned here. Every setter raises OnPropertyChanged only when the new value differs from
 * the stored one, so bound views refresh only on a real change.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;
using System.Linq;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 显示弹窗
    /// </summary>
    public class ShowMessageBoxAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// ActionType tags this operation as the message-box action. Name and Tip are
        /// expression-bodied, so LanguageUtil is asked again on every read and the text follows
        /// whatever language it resolves at that moment.
        /// </summary>
        public override ActionType ActionType => ActionType.ShowMessageBox;
        public override string Name => LanguageUtil.GetValue(LanguageKey.ShowMessageBox);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.PositionOfMouseTip1);
       
        /// <summary>
        /// 教程链接,如果没有就返回string.Empty
        /// </summary>
        public override string TutorialUrl => "https://help.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Backing field for the general-settings group. The constructor assigns it a four-entry
        /// collection, so it is non-null after construction unless the setter is later given null.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;
        /// <summary>
        /// 获取或设置 - 常规
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // Assigning the same instance again returns early, so no PropertyChanged is
                // raised. object.Equals treats two nulls as equal, so assigning null while the
                // field is already null is also skipped.
                if (object.Equals(_conventional, value))
                    return;
                _conventional = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Advanced is not assigned by the constructor, so it stays null unless code elsewhere sets
        /// it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;
        /// <summary>
        /// 获取或设置 - 高级
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                if (object.Equals(_advanced, value))
                    return;
                _advanced = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Output receives two entries from the constructor, both of them single-choice selections.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;
        /// <summary>
        /// 获取或设置 - 输出
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                if (object.Equals(_output, value))
                    return;
                _output = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Other receives a single ExecutionTime text entry from the constructor.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;
        /// <summary>
        /// 获取或设置 - 其它
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                if (object.Equals(_other, value))
                    return;
                _other = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The delay is held as a string exactly as entered. Nothing in this class parses it, and
        /// DelayIsError is a separate flag that this class never sets.
        /// </summary>
        private string _delay;
        /// <summary>
        /// 获取或设置 - 执行延时
        /// </summary>
        public override string Delay
        {
            get => _delay;
            set
            {
                // string.Equals compares ordinally and accepts nulls. Going from null to an empty
                // string therefore counts as a change and notifies, while null to null does not.
                if (string.Equals(_delay, value))
                    return;
                _delay = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// IsDelay starts false and nothing in this class changes it.
        /// </summary>
        private bool _isDelay = false;
        /// <summary>
        /// 获取或设置 - 执行后是否延时
        /// </summary>
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                // Because bools are compared by value, assigning the same flag again raises no
                // notification.
                if (_isDelay == value)
                    return;
                _isDelay = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The initializer sets false, but the constructor switches it to true as its last step.
        /// </summary>
        private bool _isShowDelay = false;
        /// <summary>
        /// 获取或设置 - 是否显示执行延时
        /// </summary>
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                if (_isShowDelay == value)
                    return;
                _isShowDelay = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// DelayIsError starts false and stays false here. Any other code that sets it triggers the
        /// usual change notification.
        /// </summary>
        private bool _delayIsError = false;
        /// <summary>
        /// 获取或设置 - 执行延时是否错误
        /// </summary>
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                if (_delayIsError == value)
                    return;
                _delayIsError = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Field initializers run before this body, so the bool fields are already false. Each
        /// group is then assigned through its property setter, which raises one PropertyChanged per
        /// group.
        /// </summary>
        public ShowMessageBoxAtomicOperation()
        {
            this.Conventional = new BindableCollection<AtomicOperationInfo>() {
                new AtomicOperationInfo(){
                    // Multi-input-select entry for the message text. Its InputValue "Hello." is
                    // the default text, and it offers Single and Multiple as options.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type=LanguageKey.Click,
                    Title = LanguageUtil.GetValue(LanguageKey.Click),
                    Tip= LanguageUtil.GetValue(LanguageKey.TheLeftKeyClickThisButtonHasAValueJustRemindMeATip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo(   ){
                            // Ids come from the enum names through ToString, so a stored id is
                            // "Single" in any display language. Only Label is localized, which
                            // means code matching on Id must use the enum name, not the shown
                            // text.
                            Id=LanguageKey.Single.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Single)
                        },
                         new AtomicOperationItemInfo()
                         {
                             Id=LanguageKey.Multiple.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.Multiple)
                         }
                    },
                    InputValue="Hello.",    
                },
                new AtomicOperationInfo(){
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Button,
                    Title = LanguageUtil.GetValue(LanguageKey.Button),
                    Tip = LanguageUtil.GetValue(LanguageKey.ButtonTip1),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo(   ){
                            Id=LanguageKey.Single.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Single)
                        },
                         new AtomicOperationItemInfo()
                         {
                             Id=LanguageKey.Multiple.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.Multiple)
                         }
                    },
                    InputValue=LanguageUtil.GetValue(LanguageKey.TagClose),    
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.Position,
                    Title=LanguageUtil.GetValue(LanguageKey.Position),

                    Items=new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo(){
                            // The Position entry offers three choices: Top, TopRight and TopLeft.
                            // Both this entry and the width entry set IsCanUseVariable to false,
                            // while the other entries keep whatever default AtomicOperationInfo
                            // gives.
                            Id=LanguageKey.Top.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Top),
                        },
                        new AtomicOperationItemInfo(){
                            Id=LanguageKey.TopRight.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.TopRight),
                        },
                        new AtomicOperationItemInfo(){
                              Id=LanguageKey.TopLeft.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.TopLeft),
                        },
                    },
                    IsCanUseVariable=false,
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.TipBoxWidth ,
                    Title=LanguageUtil.GetValue(LanguageKey.TipBoxWidth ),
                    Items=new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo(){
                            // Width choices use the ids TooSmall, Small and Middle, again taken
                            // from the enum names rather than the localized labels.
                            Id=LanguageKey.TooSmall.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.TooSmall),
                        },
                        new AtomicOperationItemInfo(){
                            Id=LanguageKey.Small.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Small),
                        },
                        new AtomicOperationItemInfo(){
                              Id=LanguageKey.Middle.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Middle),
                        },
                    },
                    IsCanUseVariable=false,
                },
            };
            // Only the second Output entry sets DefaultVariableType, to Text. The first keeps the
            // default of AtomicOperationInfo.
            this.Output = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.ManualClose  ,
                    Title=LanguageUtil.GetValue(LanguageKey.ManualClose  ),
                    Tip=LanguageUtil.GetValue(LanguageKey.KeywordFrom0To5Is1),
                    Items=new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo(){
                            // Both Output entries reuse the ids Sure and Multiple. An id is
                            // therefore unique only within one entry's Items, so a lookup needs
                            // the entry's Type as well as the item Id.
                            Id=LanguageKey.Sure.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Sure),
                        },
                        new AtomicOperationItemInfo(){
                            Id=LanguageKey.Multiple.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Multiple),
                        },
                    },
                },
                new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.SingleSelect,
                Type=LanguageKey.ClickResult,
                Title=LanguageUtil.GetValue(LanguageKey.ClickResult),
                Tip=LanguageUtil.GetValue(LanguageKey.ManualCloseTip),

                Items=new BindableCollection<AtomicOperationItemInfo>(){
                    new AtomicOperationItemInfo(){
                        Id=LanguageKey.Sure.ToString(),
                         Label=LanguageUtil.GetValue(LanguageKey.Sure),
                    },
                    new AtomicOperationItemInfo(){
                        Id=LanguageKey.Multiple.ToString(),
                         Label=LanguageUtil.GetValue(LanguageKey.Multiple),
                    },
                },
                DefaultVariableType=VariableValueType.Text,
            },
             };
            this.Other = new BindableCollection<AtomicOperationInfo>()
            {
              new AtomicOperationInfo()
                {
                    // Single text input for ExecutionTime. It has no Items and no InputValue, so
                    // it starts empty.
                    TemplateType=AtomicOperationType.SingleInput,
                    Type=LanguageKey.ExecutionTime,
                    Title=LanguageUtil.GetValue(LanguageKey.ExecutionTime),
                },
            };
            // Set last through the setter, so the change from the initializer's false to true
            // raises a notification.
            this.IsShowDelay = true;
        }

        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
         
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
         
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
         
        }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
         
        }

        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
         
        }

        public override void UpdateUI()
        {
           
        }
    }
}
