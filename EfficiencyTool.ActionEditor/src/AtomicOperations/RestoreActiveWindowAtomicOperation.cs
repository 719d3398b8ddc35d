/*
 * Describes a restore-active-window step for the action editor. It has a fixed ActionType, a
 * localized name and tip, and the same bindable groups and delay fields as
 * ReplaceTextAtomicOperation. Each setter writes its backing field and calls OnPropertyChanged
 * only when the value has changed. After construction only Other holds an entry, so Conventional,
 * Advanced and Output read null unless assigned from outside. The command overrides and UpdateUI
 * change nothing.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 恢复激活窗口原子操作
    /// </summary>
    public class RestoreActiveWindowAtomicOperation : AtomicOperationBase
    {
        #region Properties
        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.还原活跃窗口;

        /// <summary>
        /// 原子操作名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.RestoreActiveWindow);

        /// <summary>
        /// 提示
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.RestorePreviouslyHidOrMinimizedOrMaximizedWindows);

        /// <summary>
        /// 教程链接
        /// </summary>
        public override string TutorialUrl => "https://www.toolguide.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常用组
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// This group stays null after construction, so code that binds to it must cope with null.
        /// The check uses object.Equals, which compares the collection by reference, so only
        /// assigning the same instance, or null over null, skips notification.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return conventional;
            }
            set
            {
                if (Equals(conventional, value))
                {
                    return;
                }
                conventional = value;
                // Assigning first means handlers reacting to the notification read the new
                // collection.
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// 高级组
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return advanced;
            }
            set
            {
                if (Equals(advanced, value))
                {
                    return;
                }
                advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// 粘贴组
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;
        /// <summary>
        /// Also null after construction, unlike in ReplaceTextAtomicOperation, whose constructor
        /// fills Output.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return output;
            }
            set
            {
                if (Equals(output, value))
                {
                    return;
                }
                output = value;
                OnPropertyChanged(nameof(Output));
            }
        }
        /// <summary>
        /// 其他组
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return other;
            }
            set
            {
                if (Equals(other, value))
                {
                    return;
                }
                other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// 延迟
        /// </summary>
        private string delay;
        public override string Delay
        {
            get
            {
                return delay;
            }
            set
            {
                // The comparison is ordinal and case-sensitive, and null and "" count as different
                // values, so switching between them notifies.
                if (string.Equals(delay, value))
                {
                    return;
                }
                delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// 是否延迟
        /// </summary>
        private bool isDelay;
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
                OnPropertyChanged(nameof(IsDelay));
            }
        }


        /// <summary>
        /// 是否显示延迟（播放动作步骤否）
        /// </summary>
        private bool isShowDelay = true;
        /// <summary>
        /// Starts true, while IsDelay and DelayIsError start false and Delay starts null.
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
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }


        /// <summary>
        /// 延迟是否验证失败
        /// </summary>
        private bool delayIsError;
        /// <summary>
        /// No code in this class sets the flag; it is only stored and notified.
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
                OnPropertyChanged(nameof(DelayIsError));
            }
        }
        #endregion

        #region Init
        /// <summary>
        /// 初始化
        /// </summary>
        public RestoreActiveWindowAtomicOperation()
        {
            // Only the Other group is filled, with a remark.
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The remark is a SingleInput entry with only Title set, so Tip and Items keep
                    // AtomicOperationInfo's defaults. The Title text is fixed when the constructor
                    // runs, unlike Name and Tip, which are looked up on every read.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Remark,
                    Title=LanguageUtil.GetValue(LanguageKey.Remark)
                }
            };
        }
        #endregion

        #region Cmd
        /// <summary>
        /// All four change handlers and ButtonCmd are empty, so no input, selection or button event
        /// changes state in this operation.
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

        /// <summary>
        /// UpdateUI is empty, so calling it leaves Other and the delay fields as they are.
        /// </summary>
        public override void UpdateUI()
        {

        }
        #endregion
    }
}
