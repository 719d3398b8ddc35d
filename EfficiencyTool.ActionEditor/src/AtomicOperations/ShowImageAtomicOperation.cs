/*
 * Describes the ShowImage action for the action editor as data rather than behaviour: the
 * constructor builds lists of AtomicOperationInfo entries that describe the fields the editor
 * shows, grouped into Conventional, Advanced, Output and Other. Every property setter raises a
 * change notification only when the value actually changes. The one piece of live logic is
 * SingleSelectChangedCmd: when the display-type select changes, it shows or hides the
 * button-callback entry in Conventional. It finds that entry by its Type key and compares string
 * Ids built from LanguageKey names.
 */
using Stylet;
using System.Windows.Controls;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class ShowImageAtomicOperation : AtomicOperationBase
    {
        #region 成员属性 

        /// <summary>
        /// Holds three entries built in the constructor: image path, display type and button
        /// callback. SingleSelectChangedCmd scans it to toggle the callback entry.
        /// </summary>
        BindableCollection<AtomicOperationInfo> conventional;

        BindableCollection<AtomicOperationInfo> advanced;

        BindableCollection<AtomicOperationInfo> output;

        BindableCollection<AtomicOperationInfo> other;

        /// <summary>
        /// Kept as text, so any numeric parsing of the delay happens outside this class.
        /// </summary>
        string delay;

        bool isDelay;

        bool isShowDelay;

        bool delayIsError;

        #endregion

        #region 实例属性
        public override ActionType ActionType
        {
            get { return ActionType.ShowImage; }
        }

        public override string Name
        {
            // The localized string is looked up on every read rather than cached in a field.
            get { return LanguageUtil.GetValue(LanguageKey.ActionEditor_AtomicOperationName_ShowImage); }
        }

        public override string Tip
        {
            get { return LanguageUtil.GetValue(LanguageKey.ActionEditor_AtomicOperationTip_ShowImage); }
        }

        public override string TutorialUrl
        {
            get { return "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html"; }
        }

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => conventional;
            set
            {
                // With these arguments Equals compares collection references, so assigning a
                // different collection with identical contents still raises the notification.
                if (Equals(conventional, value)) return;
                conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => advanced;
            set
            {
                if (Equals(advanced, value)) return;
                advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => output;
            set
            {
                if (Equals(output, value)) return;
                output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => other;
            set
            {
                if (Equals(other, value)) return;
                other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        public override string Delay
        {
            get => delay;
            set
            {
                // string.Equals is an ordinal comparison and treats two nulls as equal, so setting
                // null over null raises no notification.
                if (string.Equals(delay, value)) return;
                delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        public override bool IsDelay
        {
            get => isDelay;
            set
            {
                if (isDelay == value) return;
                isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        public override bool IsShowDelay
        {
            get => isShowDelay;
            set
            {
                if (isShowDelay == value) return;
                isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        public override bool DelayIsError
        {
            get => delayIsError;
            set
            {
                if (delayIsError == value) return;
                delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }
        #endregion

        #region 点击加号 
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        #endregion

        #region 输入框下拉框选择 
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        #endregion

        #region Type类型 
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // The handler reacts only to the display-type select. A change from any other
            // single-select entry leaves Conventional untouched.
            if (Equals(LanguageKey.ActionEditor_ShowImageDisplayType, item.Type))
            {
                foreach (var info in Conventional)
                {
                    // Matches on the Type key rather than a list position, so reordering the
                    // constructor's entries does not break the lookup.
                    if (LanguageKey.ActionEditor_ShowImageButtonCallback == info.Type)
                    {
                        // Visibility follows the chosen item's Id. Choosing the item whose Id is
                        // "ActionEditor_ShowImageDisplayIntercept" sets IsShow to true. Choosing
                        // the "ActionEditor_ShowImageDisplayCut" item sets it to false. Both
                        // strings come from the same ToString calls used in the constructor.
                        info.IsShow = item.Item.Id ==
                                      LanguageKey.ActionEditor_ShowImageDisplayIntercept.ToString();
                    }
                }
            }
        }
        #endregion

        #region  Ctrl等下拉框选择 
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        #endregion

        #region 各种按钮触发的事件
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {


        }
        #endregion

        #region 变量插入更新UI 
        public override void UpdateUI()
        {

        }
        #endregion

        public ShowImageAtomicOperation()
        {
            // The entry order here is the order the entries appear in the Conventional list: path,
            // then display type, then callback.
            conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // This path entry offers two fixed choices and stores a string-typed variable
                    // by default.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Common_ImageHandlingPath,
                    Title = LanguageUtil.GetValue(LanguageKey.Common_ImageHandlingPath),
                    Tip = LanguageUtil.GetValue(LanguageKey.ActionEditor_ImageHandlingPathTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Ids are enum member names. For example,
                            // LanguageKey.ActionEditor_DraggingFile.ToString() gives
                            // "ActionEditor_DraggingFile". Only the Label is localized, so the Ids
                            // stay stable across languages.
                            Id = LanguageKey.ActionEditor_DraggingFile.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActionEditor_DraggingFile)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Common_Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Common_Custom)
                        },
                    },
                    DefaultVariableType = VariableValueType.String,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ActionEditor_ShowImageDisplayType,
                    Title = LanguageUtil.GetValue(LanguageKey.ActionEditor_ShowImageDisplayType),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // This is the first of two display choices. Because the handler tests
                            // only for the Intercept Id, selecting this item hides the
                            // button-callback entry.
                            Id= LanguageKey.ActionEditor_ShowImageDisplayCut.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActionEditor_ShowImageDisplayCut)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id= LanguageKey.ActionEditor_ShowImageDisplayIntercept.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActionEditor_ShowImageDisplayIntercept)
                        },
                    },
                    IsCanUseVariable = false,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ActionEditor_ShowImageButtonCallback,
                    Title = LanguageUtil.GetValue(LanguageKey.ActionEditor_ShowImageButtonCallback),
                    Tip = LanguageUtil.GetValue(LanguageKey.ActionEditor_ShowImageButtonCallbackTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The callback entry offers the same two choices as the path entry,
                            // built as separate item objects.
                            Id = LanguageKey.ActionEditor_DraggingFile.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActionEditor_DraggingFile)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Common_Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Common_Custom)
                        },
                    },
                },
            };
            // These two lists are created empty rather than left null, so bindings and loops over
            // them see no entries instead of failing.
            advanced = new BindableCollection<AtomicOperationInfo>();
            output = new BindableCollection<AtomicOperationInfo>();
            // The Other group holds a single error-handling field.
            other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // This is a plain single input with no item list, unlike the select entries
                    // above.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Common_ErrorHandling,
                    Title = LanguageUtil.GetValue(LanguageKey.Common_ErrorHandling),
                },
            };
        }
    }
}
