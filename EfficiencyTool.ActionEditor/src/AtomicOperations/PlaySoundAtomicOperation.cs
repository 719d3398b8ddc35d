/*
 * Defines the editor model for a play-sound action. It reports a fixed action type and a localized
 * name and tip, and its constructor builds the field descriptors the editor shows in the
 * conventional, output and other groups. The conventional group holds a sound-type dropdown, a
 * system-sound dropdown, a sound-file input that takes a file or a variable, and two check boxes.
 * Property setters raise PropertyChanged only when the value actually changes. When the sound-type
 * dropdown changes, SingleSelectChangedCmd shows the system-sound dropdown for the
 * follow-action-mode type and the sound-file input for the local type.
 */
using System;
using Stylet;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.ActionEditor.ViewModels.Windows;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 播放声音的原子操作
    /// </summary>
    public class PlaySoundAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// These four collections back the groups the editor lays out. The constructor never
        /// assigns advanced, so Advanced returns null until a caller sets it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// The delay is stored as a string, not a number. DelayIsError is a separate flag that this
        /// class only stores and reports.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        #region ActionType
        /// <summary>
        /// 获取动作类型
        /// </summary>
        public override ActionType ActionType
        {
            // Fixed for this class; it identifies the operation as playing a sound whatever its
            // fields hold.
            get { return ActionType.PlaySound; }
        }
        #endregion

        #region 属性
        #region Name

        /// <summary>
        /// 获取原子操作的名称
        /// </summary>
        public override string Name
        {
            // The text is looked up through LanguageUtil on every read instead of being cached at
            // construction; Tip works the same way.
            get { return LanguageUtil.GetValue(LanguageKey.PlaySound); }
        }

        #endregion

        #region Tip

        /// <summary>
        /// 获取原子操作的提示
        /// </summary>
        public override string Tip
        {
            get { return LanguageUtil.GetValue(LanguageKey.PlaySoundTip); }
        }

        #endregion

        #region TutorialUrl

        /// <summary>
        /// 教程文档URL
        /// </summary>
        public override string TutorialUrl
        {
            // Unlike Name and Tip, this is a fixed string and is not localized.
            get { return "https://www.tutorial.example/guide/how-to-use-windows-shortcuts.html"; }
        }

        #endregion


        #region Conventional

        /// <summary>
        /// 常规配置
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return conventional; }
            set
            {
                // The static Equals compares the collection objects themselves. Assigning the same
                // instance, or null over null, is skipped without notification. Edits inside a
                // collection are reported by the collection, not by this setter.
                if (Equals(conventional, value))
                {
                    return;
                }
                conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }
        #endregion


        #region Advanced

        /// <summary>
        /// 高级配置
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return advanced; }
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
        #endregion


        #region Output

        /// <summary>
        /// 输出
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return output; }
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
        #endregion


        #region Other

        /// <summary>
        /// 其他
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return other; }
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
        #endregion


        #region Delay

        /// <summary>
        /// 动作延迟时间
        /// </summary>
        public override string Delay
        {
            get { return delay; }
            set
            {
                // The ordinal comparison matches text exactly, character by character, so "5" and
                // " 5" count as different and raise a notification. Two nulls count as equal.
                if (string.Equals(delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }
        #endregion


        #region IsDelay

        /// <summary>
        /// 是否延迟
        /// </summary>
        public override bool IsDelay
        {
            get { return isDelay; }
            set
            {
                // Same guard as the other setters: a value equal to the current one raises no
                // PropertyChanged.
                if (isDelay == value)
                {
                    return;
                }
                isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }
        #endregion


        #region IsShowDelay

        /// <summary>
        /// 是否显示延迟时间
        /// </summary>
        public override bool IsShowDelay
        {
            get { return isShowDelay; }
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
        #endregion


        #region DelayIsError

        /// <summary>
        /// 延迟时间是否报错了
        /// </summary>
        public override bool DelayIsError
        {
            get { return delayIsError; }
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

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public PlaySoundAtomicOperation()
        {
            // The order of the entries sets their display order. Their Type keys are what
            // SingleSelectChangedCmd matches. In the sound-file entry, the "select file" option
            // takes its Id from NUMBER753_KeyBroad rather than from SelectFile, so code that looks
            // for that option must match that key's name.
            conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The Ids of the options come from CreateItem, so they are the enum names
                    // FollowActionMode and Local. SingleSelectChangedCmd compares against those
                    // strings.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.PlaySoundType,
                    Title = LanguageUtil.GetValue(LanguageKey.PlaySoundType),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        CreateItem(LanguageKey.FollowActionMode),
                        CreateItem(LanguageKey.Local)
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Method,
                    Title = LanguageUtil.GetValue(LanguageKey.Method),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        CreateItem(LanguageKey.SoundBeep),
                        CreateItem(LanguageKey.SoundAsterisk),
                        CreateItem(LanguageKey.SoundExclamation),
                        CreateItem(LanguageKey.SoundHand),
                        CreateItem(LanguageKey.SoundQuestion)
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ValueHName,
                    Title = LanguageUtil.GetValue(LanguageKey.SoundFile),
                    Tip = LanguageUtil.GetValue(LanguageKey.SoundFileTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo { Id = LanguageKey.NUMBER753_KeyBroad.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SelectFile) },
                        CreateItem(LanguageKey.SelectVariable)
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.WaitPlayFinish,
                    Title = LanguageUtil.GetValue(LanguageKey.WaitPlayFinish)
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.IgnoreError,
                    Title = LanguageUtil.GetValue(LanguageKey.IgnoreError),
                    Tip = LanguageUtil.GetValue(LanguageKey.IgnoreErrorTip),
                    IsChecked = true
                }
            };

            // A single output entry lets the user create a new variable or pick an existing one to
            // receive the play result; DefaultVariableType is set to Text.
            output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.BooleanType,
                    Title = LanguageUtil.GetValue(LanguageKey.PlaySoundResult),
                    Tip = LanguageUtil.GetValue(LanguageKey.PlaySoundResultTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        CreateItem(LanguageKey.CreateVariable),
                        CreateItem(LanguageKey.SelectVariable)
                    },
                    DefaultVariableType = VariableValueType.Text
                }
            };

            other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A free-text remark with no options and no variable support.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Remark,
                    Title = LanguageUtil.GetValue(LanguageKey.Remark)
                }
            };

            // The field is written directly, so no notification fires during construction. The
            // delay input is marked visible, while IsDelay keeps its default of false.
            isShowDelay = true;
        }

        /// <summary>
        /// 创建选项
        /// </summary>
        private static AtomicOperationItemInfo CreateItem(LanguageKey key)
        {
            // Id holds the enum name, which does not depend on the language, while Label holds the
            // localized text. Selection checks compare Id so that they work in every language.
            return new AtomicOperationItemInfo
            {
                Id = key.ToString(),
                Label = LanguageUtil.GetValue(key)
            };
        }
        #endregion

        #region 命令事件
        /// <summary>
        /// 多行输入框选中改变时执行
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// 单行输入框选中改变时执行
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// 下拉框选中改变时执行
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Only the sound-type dropdown is handled. Changes in the Method dropdown or the
            // output dropdown reach this method but change nothing.
            if (LanguageKey.PlaySoundType.Equals(item.Type))
            {
                foreach (var model in Conventional)
                {
                    // Entries other than the sound-file input and the Method dropdown keep their
                    // current IsShow value.
                    switch (model.Type)
                    {
                        case LanguageKey.ValueHName:
                            // Both branches run on every sound-type change. Choosing Local sets
                            // the sound-file input to visible and Method to hidden. Choosing
                            // FollowActionMode does the reverse. Any other Id hides both.
                            model.IsShow = item.Item.Id == LanguageKey.Local.ToString();
                            break;
                        case LanguageKey.Method:
                            model.IsShow = item.Item.Id == LanguageKey.FollowActionMode.ToString();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 多行下拉框选中改变时执行
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// 按钮类命令的执行
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }

        #endregion

        #region UI相关
        /// <summary>
        /// 更新UI
        /// </summary>
        public override void UpdateUI()
        {

        }
        #endregion
    }
}
