/*
 * Declares the editor-side description of the IdentifyQRCode step: a fixed action type, a
 * localized name and tip, and groups of setting descriptors the editor binds to. The constructor
 * fills the Conventional, Output and Other groups by writing their private backing properties, so
 * no change notification fires while the object is being built. After construction, each public
 * setter compares the incoming value with the stored one and raises PropertyChanged only on a real
 * change. No image is read or decoded here; the class only declares which inputs the step takes
 * and how they are labelled.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 识别图片二维码
    /// </summary>
    public class IdentifyQRCodeAtomicOperation : AtomicOperationBase
    {
        public override ActionType ActionType { get { return ActionType.IdentifyQRCode; } }

        /// <summary>
        /// Name and Tip call LanguageUtil on every read, so they follow the active language,
        /// whereas the titles, tips and labels built in the constructor are looked up once and kept
        /// as plain strings.
        /// </summary>
        public override string Name { get { return LanguageUtil.GetValue(LanguageKey.IdentifyQRCode); } }
        public override string Tip { get { return LanguageUtil.GetValue(LanguageKey.IdentifyQRCodeTip); } }
        /// <summary>
        /// A constant string that, unlike Name and Tip, is not passed through LanguageUtil.
        /// </summary>
        public override string TutorialUrl { get { return "https://www.guides-site.example/guide/how-to-use-windows-shortcuts.html"; } }


        /// <summary>
        /// The private auto-property is the backing store; the constructor writes it directly so
        /// that building the default groups raises no PropertyChanged.
        /// </summary>
        private Stylet.BindableCollection<AtomicOperationInfo> _Conventional { get; set; }
        public override Stylet.BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _Conventional; }
            set
            {
                // object.Equals is true when both sides are the same instance or both are null, so
                // reassigning the current collection, or null over null, returns here without
                // notifying.
                if (object.Equals(_Conventional, value))
                {
                    return;
                }
                _Conventional = value;
                // nameof keeps the notified name equal to the public property name, which is the
                // name bindings listen for.
                this.OnPropertyChanged(nameof(Conventional));
            }
        }
        private Stylet.BindableCollection<AtomicOperationInfo> _Advanced { get; set; }
        public override Stylet.BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return _Advanced; }
            set
            {
                if (object.Equals(_Advanced, value))
                {
                    return;
                }
                _Advanced = value;
                this.OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// Backing store for the language and orientation selectors that the constructor builds.
        /// </summary>
        private Stylet.BindableCollection<AtomicOperationInfo> _Output { get; set; }
        public override Stylet.BindableCollection<AtomicOperationInfo> Output
        {
            get { return _Output; }
            set
            {
                if (object.Equals(_Output, value))
                {
                    return;
                }
                _Output = value;
                this.OnPropertyChanged(nameof(Output));
            }
        }
        /// <summary>
        /// Backing store for the free-text condition field that the constructor builds.
        /// </summary>
        private Stylet.BindableCollection<AtomicOperationInfo> _Other { get; set; }
        public override Stylet.BindableCollection<AtomicOperationInfo> Other
        {
            get { return _Other; }
            set
            {
                if (object.Equals(_Other, value))
                {
                    return;
                }
                _Other = value;
                this.OnPropertyChanged(nameof(Other));
            }
        }

        private string _Delay { get; set; }
        public override string Delay
        {
            get { return this._Delay; }
            set
            {
                // Ordinal comparison treats the delay as raw text, so "10" replacing "010", or
                // "1.0" replacing "1.00", counts as a change and notifies, while null assigned
                // over null does not.
                if (string.Equals(this._Delay, value,StringComparison.Ordinal))
                {
                    return;
                }
                this._Delay = value;
                this.OnPropertyChanged(nameof(Delay));
            }
        }

        private bool _IsDelay { get; set; }
        public override bool IsDelay
        {
            get { return this._IsDelay; }
            set
            {
                // Only a real flip notifies: setting true twice in a row raises one event, not
                // two.
                if (this._IsDelay == value)
                {
                    return;
                }
                this._IsDelay = value;
                this.OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>
        /// The field is named _ShowDelay, but the setter notifies with nameof(IsShowDelay), the
        /// public name that bindings observe.
        /// </summary>
        private bool _ShowDelay { get; set; }
        public override bool IsShowDelay
        {
            get { return this._ShowDelay; }
            set
            {
                if (this._ShowDelay == value)
                {
                    return;
                }
                this._ShowDelay = value;
                this.OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        private bool _DelayIsError { get; set; }
        public override bool DelayIsError
        {
            get { return this._DelayIsError; }
            set
            {
                if (this._DelayIsError == value)
                {
                    return;
                }
                this._DelayIsError = value;
                this.OnPropertyChanged(nameof(DelayIsError));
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


        public IdentifyQRCodeAtomicOperation()
        {
            // Conventional gets two descriptors in this order: the image path, which can be
            // entered or chosen from the two Items and defaults to the Path variable type, and a
            // transition animation checkbox that starts checked and takes its tip from the
            // EnableTransitionAnimation key.
            this._Conventional = new Stylet.BindableCollection<AtomicOperationInfo>()
            {
                 new AtomicOperationInfo()
                 {
                     // Type stores the key itself, while Title and Tip hold the text localized for
                     // that key, so Type stays the same whichever language is active when the step
                     // is created.
                     TemplateType= AtomicOperationType.CanSingleInputSelect,
                     Type=LanguageKey.ImagePath,
                     Title=LanguageUtil.GetValue(LanguageKey.ImagePath),
                     Tip=LanguageUtil.GetValue(LanguageKey.ImagePathTip),
                     Items= new Stylet.BindableCollection<AtomicOperationItemInfo>()
                     {
                        new AtomicOperationItemInfo()
                        {
                             // Id is built from the key, not from the localized Label, so it does
                             // not change with the language; for example, the SelectFloder item
                             // keeps the same Id in every language while its Label varies.
                             Id=LanguageKey.SelectFloder.ToString(),
                             Label=LanguageUtil.GetValue( LanguageKey.SelectFloder)
                        },
                        new AtomicOperationItemInfo()
                        {
                             Id=LanguageKey.Variable.ToString(),
                             Label=LanguageUtil.GetValue( LanguageKey.Variable)
                        },
                     },
                     DefaultVariableType=VariableValueType.Path
                 },
                  new AtomicOperationInfo()
                  {
                      TemplateType= AtomicOperationType.CheckBox,
                     Type=LanguageKey.TransitionAnimation,
                     Title=LanguageUtil.GetValue( LanguageKey.TransitionAnimation),
                     Tip=LanguageUtil.GetValue( LanguageKey.EnableTransitionAnimation),
                     IsChecked=true

                  }


            };

            // Output holds two single-choice settings, language and orientation, and each offers
            // the same two Items, SystemAutomatic and Variable.
            this._Output = new Stylet.BindableCollection<AtomicOperationInfo>()
            {
                 new AtomicOperationInfo()
                 {
                     // The language selector sets String as its default variable type, which
                     // applies when the Variable choice is used.
                     TemplateType= AtomicOperationType.SingleSelect,
                     Type=LanguageKey.Language,
                     Title=LanguageUtil.GetValue(LanguageKey.Language),
                     Tip=LanguageUtil.GetValue(LanguageKey.LanguageTip),
                     Items=new Stylet.BindableCollection<AtomicOperationItemInfo>()
                     {
                         new AtomicOperationItemInfo()
                         {
                             Id=LanguageKey.SystemAutomatic.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.SystemAutomatic)
                         },
                          new AtomicOperationItemInfo()
                         {
                             Id=LanguageKey.Variable.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.Variable)
                         },
                     },
                     DefaultVariableType=VariableValueType.String
                 },
                  new AtomicOperationInfo()
                 {
                     TemplateType= AtomicOperationType.SingleSelect,
                     Type=LanguageKey.Orientation,
                     Title=LanguageUtil.GetValue(LanguageKey.Orientation),
                     Tip=LanguageUtil.GetValue(LanguageKey.OrientationTip),
                     Items=new Stylet.BindableCollection<AtomicOperationItemInfo>()
                     {
                         new AtomicOperationItemInfo()
                         {
                             // Unlike the language selector, the orientation entry sets no
                             // DefaultVariableType, so it keeps whatever default
                             // AtomicOperationInfo gives that property.
                             Id=LanguageKey.SystemAutomatic.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.SystemAutomatic)
                         },

                          new AtomicOperationItemInfo()
                         {
                             Id=LanguageKey.Variable.ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.Variable)
                         },

                     },
                 },

            };

            this._Other = new Stylet.BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                     // The condition is a SingleInput with a title only: it has no Tip and no
                     // Items, so there is nothing to choose from.
                     TemplateType = AtomicOperationType.SingleInput,
                     Type=LanguageKey.Condition,
                     Title=LanguageUtil.GetValue(LanguageKey.Condition),
                 },
            };
        }
    }
}
