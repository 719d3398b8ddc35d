using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// The Continue Atomic Operation.
    /// </summary>
    /// <seealso cref="EfficiencyTool.ActionEditor.Bases.AtomicOperationBase" />
    public class ContinueAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Only Other is assigned in the constructor. Conventional, Advanced and Output stay null
        /// unless set later, because this step has no options and no outputs.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContinueAtomicOperation"/> class.
        /// </summary>
        public ContinueAtomicOperation()
        {
            // The remark field is the only thing a user can edit on this step, apart from the
            // delay settings.
            other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Remark,
                    Title = LanguageUtil.GetValue(LanguageKey.Remark)
                }
            };

            // The delay section is shown even though the step takes no inputs. Delay starts off,
            // and its text starts as null.
            isShowDelay = true;
        }

        /// <summary>
        /// Gets the action type
        /// </summary>
        public override ActionType ActionType => ActionType.Continue;

        /// <summary>
        /// Gets the name
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.Continue);

        /// <summary>
        /// Gets the tip
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.ContinueTip);

        /// <summary>
        /// Gets the tutorial URL
        /// </summary>
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Gets or sets the conventional
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => conventional;
            set
            {
                // BindableCollection keeps reference equality, so only a different instance, or
                // null versus non-null, raises the notification.
                if (Equals(conventional, value))
                    return;

                conventional = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the advanced
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => advanced;
            set
            {
                // This check compares references. The field starts null, so setting null again
                // raises nothing.
                if (Equals(advanced, value))
                    return;

                advanced = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the output
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => output;
            set
            {
                // This check compares references. The field starts null here, so the first
                // non-null assignment always raises the notification.
                if (Equals(output, value))
                    return;

                output = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the other
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => other;
            set
            {
                // Replacing the remark collection with a different instance raises the change.
                // Editing the existing one in place goes through BindableCollection's own
                // notifications instead.
                if (Equals(other, value))
                    return;

                other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the delay
        /// </summary>
        public override string Delay
        {
            get => delay;
            set
            {
                // string.Equals is ordinal and null-safe, so the first assignment of a non-null
                // text always notifies.
                if (string.Equals(delay, value))
                    return;

                delay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is delay
        /// </summary>
        public override bool IsDelay
        {
            get => isDelay;
            set
            {
                // The notification fires only when the value really flips.
                if (isDelay == value)
                    return;

                isDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is show delay
        /// </summary>
        public override bool IsShowDelay
        {
            get => isShowDelay;
            set
            {
                // The notification fires only on a real change. The field starts true.
                if (isShowDelay == value)
                    return;

                isShowDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [delay is error]
        /// </summary>
        public override bool DelayIsError
        {
            get => delayIsError;
            set
            {
                // The notification fires only when the value differs from the stored one.
                if (delayIsError == value)
                    return;

                delayIsError = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Commands the multiple input select changed command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Commands the single input select changed command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Commands the single select changed command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Commands the multiple select changed command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Commands the button command.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }

        /// <summary>
        /// Updates the UI
        /// </summary>
        public override void UpdateUI()
        {

        }
    }
}
