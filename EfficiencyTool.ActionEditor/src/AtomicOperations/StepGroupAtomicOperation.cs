using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Editor model for a step group. Its four collections describe the fields the panel shows, and
    /// the constructor fills them.
    /// </summary>
    public class StepGroupAtomicOperation : AtomicOperationBase
    {
        private Stylet.BindableCollection<AtomicOperationInfo> _Conventional;
        private Stylet.BindableCollection<AtomicOperationInfo> _Advanced;
        private Stylet.BindableCollection<AtomicOperationInfo> _Output;
        private Stylet.BindableCollection<AtomicOperationInfo> _Other;
        private string _Delay;
        private bool _IsDelay;
        private bool _IsShowDelay;
        private bool _DelayIsError;

        public override ActionType ActionType
        {
            get
            {
                return ActionType.StepGroup;
            }
        }

        public override string Name
        {
            // The name is read from the language table on each access, so it follows the current
            // UI language.
            get { return LanguageUtil.GetValue(LanguageKey.StepGroup); }
        }

        public override string Tip
        {
            get { return LanguageUtil.GetValue(LanguageKey.StepGroupTips); }
        }

        public override string TutorialUrl => $"https://docs.example/guide/how-to-use-windows-shortcuts.html";

        public override Stylet.BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return _Conventional;
            }

            set
            {
                // object.Equals falls back to reference equality unless AtomicOperationInfo
                // collections override it. A new collection with the same contents still counts as
                // a change and notifies.
                if (object.Equals(_Conventional, value))
                {
                    return;
                }

                _Conventional = value;
                // The string must match the property name exactly, or bindings to Conventional
                // will not refresh.
                OnPropertyChanged("Conventional");
            }
        }

        public override Stylet.BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return _Advanced;
            }

            set
            {
                if (object.Equals(_Advanced, value))
                {
                    return;
                }

                _Advanced = value;
                OnPropertyChanged("Advanced");
            }
        }

        public override Stylet.BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return _Output;
            }

            set
            {
                if (object.Equals(_Output, value))
                {
                    return;
                }

                _Output = value;
                OnPropertyChanged("Output");
            }
        }

        public override Stylet.BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return _Other;
            }

            set
            {
                if (object.Equals(_Other, value))
                {
                    return;
                }

                _Other = value;
                OnPropertyChanged("Other");
            }
        }

        public override string Delay
        {
            get
            {
                return _Delay;
            }

            set
            {
                // The ordinal comparison treats "1S" and "1s" as different, so a change in case
                // alone still raises PropertyChanged.
                if (string.Equals(_Delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                _Delay = value;
                OnPropertyChanged("Delay");
            }
        }

        public override bool IsDelay
        {
            get
            {
                return _IsDelay;
            }

            set
            {
                // Skipping equal values keeps the UI from receiving redundant notifications when a
                // binding writes back the same value.
                if (_IsDelay == value)
                {
                    return;
                }

                _IsDelay = value;
                OnPropertyChanged("IsDelay");
            }
        }

        public override bool IsShowDelay
        {
            get
            {
                return _IsShowDelay;
            }

            set
            {
                if (_IsShowDelay == value)
                {
                    return;
                }

                _IsShowDelay = value;
                OnPropertyChanged("IsShowDelay");
            }
        }

        public override bool DelayIsError
        {
            get
            {
                return _DelayIsError;
            }

            set
            {
                if (_DelayIsError == value)
                {
                    return;
                }

                _DelayIsError = value;
                OnPropertyChanged("DelayIsError");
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

        public StepGroupAtomicOperation()
        {
            // Assigning through the properties, not the fields, raises PropertyChanged for each
            // collection while the object is still being constructed.
            Conventional = new Stylet.BindableCollection<AtomicOperationInfo> {
                new AtomicOperationInfo{ TemplateType = AtomicOperationType.CheckBox, Type = LanguageKey.Enabled,Title = LanguageUtil.GetValue(LanguageKey.Enabled),Tip = LanguageUtil.GetValue(LanguageKey.ActionDisabledTip) },
                new AtomicOperationInfo{ TemplateType = AtomicOperationType.CheckBox, Type = LanguageKey.IsInvisible,Title = LanguageUtil.GetValue(LanguageKey.HiddenStepInRun),Tip = LanguageUtil.GetValue(LanguageKey.HiddenStepInRunTip) },
            };

            Advanced = new Stylet.BindableCollection<AtomicOperationInfo> {
                new AtomicOperationInfo{ TemplateType = AtomicOperationType.SingleSelect, Type = LanguageKey.Mode, Title = LanguageUtil.GetValue(LanguageKey.Mode), Tip = LanguageUtil.GetValue(LanguageKey.StepGroupModelTip), Items = new Stylet.BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo{ Id = ((int)LanguageKey.Serial).ToString(),Label = LanguageUtil.GetValue(LanguageKey.Serial) },
                    new AtomicOperationItemInfo{ Id = ((int)LanguageKey.Parallel).ToString(),Label = LanguageUtil.GetValue(LanguageKey.Parallel) },
                },DefaultVariableType = VariableValueType.Select },
            };


            Output = new Stylet.BindableCollection<AtomicOperationInfo> {
                new AtomicOperationInfo{ TemplateType = AtomicOperationType.SingleSelect, Type = LanguageKey.IsSuccess, Title = LanguageUtil.GetValue(LanguageKey.TheOutputOfThisStep), Items = new Stylet.BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo{ Id = LanguageKey.Variable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.Variable) },
                }
                },
            };


            Other = new Stylet.BindableCollection<AtomicOperationInfo> {
                new AtomicOperationInfo{ TemplateType = AtomicOperationType.SingleInput, Type = LanguageKey.Remark, Title = LanguageUtil.GetValue(LanguageKey.Remark) },
            };

            // The field already defaults to false, so the setter's guard returns early and no
            // change event is raised.
            IsShowDelay = false;
        }
    }
}
