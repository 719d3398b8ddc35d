/*
 * Holds the editor settings for an action that creates a temporary file path: a file suffix to
 * use, where the resulting path goes, and an option to clean a variable. The constructor fills the
 * Conventional, Output and Other collections with AtomicOperationInfo entries that a view binds
 * to. Each property setter skips the notification when the value is unchanged. Advanced and Delay
 * start null, and IsShowDelay starts true. The command overrides and UpdateUI are empty, so a
 * selection change recomputes nothing in this class.
 */
using System;
using Stylet;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 生成临时文件路径原子操作
    /// </summary>
    public class GenerateTemporaryFilePathAtomicOperation: AtomicOperationBase
    {
        /// <summary>
        /// ActionType links this setup to the GenerateTemporaryFilePath action; Name, Tip and the
        /// tutorial link are expression-bodied and are re-evaluated on each read.
        /// </summary>
        public override ActionType ActionType => ActionType.GenerateTemporaryFilePath;
        /// <summary>
        /// The localized name comes from a fresh LanguageUtil call each time it is read.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.GenerateTemporaryFilePath);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.GenerateTemporaryFilePathTip);
        public override string TutorialUrl => "https://www.guides.example/guide/how-to-use-windows-shortcuts.html";


        private BindableCollection<AtomicOperationInfo> _conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // Returns early when static Equals reports a match, including when both sides are
                // null, so reassigning the same collection raises no PropertyChanged.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// Advanced is never assigned by the constructor and reads null until set from outside.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                if (Equals(_advanced, value))
                {
                    return;
                }
                _advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        private BindableCollection<AtomicOperationInfo> _output;
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }
                _output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        private BindableCollection<AtomicOperationInfo> _other;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                if (Equals(_other, value))
                {
                    return;
                }
                _other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// Delay stays as unparsed text and starts null; whether it is valid is shown only by
        /// DelayIsError, which this class never sets.
        /// </summary>
        private string _delay;
        public override string Delay
        {
            get => _delay;
            set
            {
                // Comparison is ordinal and case-sensitive, so any change in characters, even
                // added spaces, counts as a new value.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        private bool _isDelay;
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                // Bools compare by value here, so a repeated assignment of the same flag does not
                // notify.
                if (Equals(_isDelay, value))
                {
                    return;
                }

                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        private bool _isShowDelay;
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                if (Equals(_isShowDelay, value))
                {
                    return;
                }

                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }



        private bool _delayIsError;
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                if (Equals(_delayIsError, value))
                {
                    return;
                }

                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// The fields are written directly, so construction raises no change events.
        /// </summary>
        public GenerateTemporaryFilePathAtomicOperation()
        {
            _conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // ValueTypes lists seven variable value types, from Model to BooleanArray,
                    // that the suffix entry accepts. It sets no DefaultVariableType, and the typed
                    // default ".txt" includes the leading dot.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.FileExtension,
                    ValueTypes = new System.Collections.Generic.List<VariableValueType>
                    {
                        VariableValueType.Model,
                        VariableValueType.String,
                        VariableValueType.Boolean,
                        VariableValueType.Number,
                        VariableValueType.StringArray,
                        VariableValueType.NumberArray,
                        VariableValueType.BooleanArray,
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.Suffix),
                    Tip = LanguageUtil.GetValue(LanguageKey.SuffixTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.OptionalVariable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.OptionalVariable)},
                        new AtomicOperationItemInfo{Id=LanguageKey.NUMBER753_KeyBroad.ToString(),Label = LanguageUtil.GetValue(LanguageKey.InputValue)},
                    },
                    InputValue = ".txt",
                }
            };

            _output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Unlike the random number output, this entry sets neither DefaultVariableType
                    // nor ValueTypes, so it keeps whatever defaults AtomicOperationInfo has.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.GenerateTemporaryFilePath,
                    Title = LanguageUtil.GetValue(LanguageKey.Output),
                    Tip = LanguageUtil.GetValue(LanguageKey.GenerateTemporaryAudioPathOutputTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.Variable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.Variable)},
                        new AtomicOperationItemInfo{Id=LanguageKey.InputValue.ToString(),Label = LanguageUtil.GetValue(LanguageKey.InputValue)}
                    }
                }
            };

            _other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The clean option is a single text input, titled through LanguageUtil from
                    // the same CleanVariable key used as its Type.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.CleanVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.CleanVariable)
                }
            };

            // IsShowDelay is the only flag given a start value; IsDelay and DelayIsError stay
            // false.
            _isShowDelay = true;
        }

        #region 方法

        /// <summary>
        /// None of the selection handlers acts, so changing the suffix source between variable and
        /// typed input does not change the output entry.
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
        /// UpdateUI is empty, so the view state comes only from the collections and flags set in
        /// the constructor or by later assignment.
        /// </summary>
        public override void UpdateUI()
        {
        }
        #endregion
    }
}
