/*
 * Describes the show-message action for the action editor: it reports a fixed action type, a
 * localized name and tip, and the groups of field descriptors that make up the action's form. The
 * constructor fills the conventional group with four descriptors and the other group with one.
 * Every settable property writes its backing field and raises a change notification only when the
 * incoming value differs, so repeated assignments of the same value stay silent. Localized text
 * comes from LanguageUtil, while identifiers come from LanguageKey enum names, so stored ids do
 * not depend on the active language.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System.Collections.Generic;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Each override here supplies data specific to showing a message, while the shared property
    /// and command contract comes from AtomicOperationBase.
    /// </summary>
    public class ShowMessageAtomicOperation : AtomicOperationBase
    {
        #region 字段

        /// <summary>
        /// Backing field for Conventional; the constructor fills it directly, so creating the
        /// object raises no change notification for it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// Delay is kept as raw text rather than a number, so a value such as "abc" can be held
        /// here as entered.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        #endregion 字段

        #region 属性

        public override ActionType ActionType => ActionType.ShowMessage;

        /// <summary>
        /// Expression-bodied, so LanguageUtil is queried on every read and the text follows
        /// whatever language is active at that moment.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.ShowMessage);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.ShowMessageDescribedForTheUserTip);

        public override string TutorialUrl => "https://docs.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规命令
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => conventional;
            set
            {
                // The static object.Equals returns true when both sides are null and false when
                // only one is. For collections that keep the default equality it compares
                // references, so assigning a different collection with the same items still
                // notifies.
                if (Equals(conventional, value))
                {
                    return;
                }
                conventional = value;
                // The notification is raised only after the field changes, so any handler that
                // reads the property gets the new collection.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 高级命令
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => advanced;
            set
            {
                if (Equals(advanced, value))
                {
                    return;
                }
                advanced = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 输出命令
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => output;
            set
            {
                if (Equals(output, value))
                {
                    return;
                }
                output = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 其他命令
        /// </summary>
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
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 延迟
        /// </summary>
        public override string Delay
        {
            get => delay;
            set
            {
                // Ordinal comparison treats "5" and "05", or "5" and "5 ", as different and
                // notifies for them, while two nulls count as equal and are ignored.
                if (string.Equals(delay, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                delay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否延迟
        /// </summary>
        public override bool IsDelay
        {
            get => isDelay;
            set
            {
                // The equality guard stops a bound control that writes back the same value from
                // raising a second notification.
                if (isDelay == value)
                {
                    return;
                }
                isDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示延迟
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
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 延迟是否有错
        /// </summary>
        public override bool DelayIsError
        {
            get => delayIsError;
            set
            {
                // Like the other flags, this one changes only through assignment; nothing in this
                // class derives it from Delay.
                if (delayIsError == value)
                {
                    return;
                }
                delayIsError = value;
                OnPropertyChanged();
            }
        }

        #endregion 属性

        #region Command

        /// <summary>
        /// 多选输入命令
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单选输入命令
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单选命令
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 多选命令
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 按钮命令
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        #endregion Command

        public override void UpdateUI()
        {
        }

        /// <summary>
        /// All setup happens by writing fields, not properties, so building the object raises no
        /// property-change events.
        /// </summary>
        public ShowMessageAtomicOperation()
        {
            // Four descriptors: an application input with multiple selection, an
            // information-content input with single selection, a show-position choice, and an
            // output input with multiple selection.
            conventional = new BindableCollection<AtomicOperationInfo> {
                new AtomicOperationInfo
                {
                    // Allows multiple selections combined with input, and accepts eight variable
                    // value types including Customposition.
                    TemplateType=AtomicOperationType.CanMultipleInputSelect,
                    Type=LanguageKey.Application,
                    ValueTypes=new List<VariableValueType>{ 
                        VariableValueType.Sinograms,
                        VariableValueType.CustomVariable,
                        VariableValueType.Number,
                        VariableValueType.Coordinates,
                        VariableValueType.CoordinateGather,
                        VariableValueType.Region,
                        VariableValueType.RegionGather,
                        VariableValueType.Customposition,
                    },
                       Title=LanguageUtil.GetValue(LanguageKey.Application),
                    Tip=LanguageUtil.GetValue(LanguageKey.ShowMessageSelectApplicationTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>{
                        new AtomicOperationItemInfo
                        {
                            // Id is the enum member name (LanguageKey.Copy gives "Copy") while
                            // Label is translated text, so matching on Id keeps working when the
                            // language changes.
                            Id=LanguageKey.Copy.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Copy),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Paste.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Paste),
                        },
                    },
                },
                 new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.InformationContent,
                    ValueTypes=new List<VariableValueType>{
                        VariableValueType.Number,
                        VariableValueType.Coordinates,
                    },
                       Title=LanguageUtil.GetValue(LanguageKey.InformationContent),
                    Tip=LanguageUtil.GetValue(LanguageKey.ShowMessageInputContentTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>{
                        new AtomicOperationItemInfo
                        {
                            // This descriptor is the only one given a starting InputValue of "0"
                            // and a DefaultVariableType. That default, Coordinates, is one of the
                            // two value types it lists (Number and Coordinates), so the default
                            // falls within the allowed set.
                            Id=LanguageKey.Copy.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Copy),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Paste.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Paste),
                        },
                    },
                    InputValue="0",
                    DefaultVariableType=VariableValueType.Coordinates,
                },
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.ShowPosition,
                     Title=LanguageUtil.GetValue(LanguageKey.ShowPosition),
                     Items=new BindableCollection<AtomicOperationItemInfo>
                     {
                         new AtomicOperationItemInfo
                         {
                             // The four position options are Mouse, CenterOfScreen, CenterOfWindow
                             // and CenterOfProcess. IsCanUseVariable is false here, and this
                             // descriptor sets no ValueTypes, unlike the three input descriptors
                             // around it.
                             Id=LanguageKey.Mouse.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.Mouse)
                         },
                         new AtomicOperationItemInfo
                         {
                             Id=LanguageKey.CenterOfScreen.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.CenterOfScreen)
                         },
                          new AtomicOperationItemInfo
                         {
                             Id=LanguageKey.CenterOfWindow.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.CenterOfWindow)
                         },
                          new AtomicOperationItemInfo
                         {
                             Id=LanguageKey.CenterOfProcess.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.CenterOfProcess)
                         }
                     },
                     IsCanUseVariable=false
                },
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.CanMultipleInputSelect,
                    Type=LanguageKey.Output,
                    ValueTypes=new List<VariableValueType>{
                        VariableValueType.Sinograms,
                        VariableValueType.CustomVariable,
                        VariableValueType.Number,
                        VariableValueType.Coordinates,
                        VariableValueType.CoordinateGather,
                        VariableValueType.Region,
                        VariableValueType.RegionGather,
                    },
                    Title=LanguageUtil.GetValue(LanguageKey.Output),
                    Tip=LanguageUtil.GetValue(LanguageKey.ShowMessageOutputTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>{
                        new AtomicOperationItemInfo
                        {
                            // Same template and Copy/Paste items as the application descriptor,
                            // but its ValueTypes stop at RegionGather, so Customposition is not
                            // accepted for output: seven types instead of eight.
                            Id=LanguageKey.Copy.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Copy),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Paste.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Paste),
                        },
                    }
                },
            };
            // The other group holds one descriptor. Only its template, type and title are set,
            // with no ValueTypes, Items, Tip or InputValue.
            other = new BindableCollection<AtomicOperationInfo>{
                new AtomicOperationInfo
                {
                    // SingleInput takes one value and has no selectable items, which fits a
                    // descriptor for a position variable.
                    TemplateType=AtomicOperationType.SingleInput,
                    Type=LanguageKey.PositionVariable,
                    Title=LanguageUtil.GetValue(LanguageKey.PositionVariable)
                }
            };
        }
    }
}
