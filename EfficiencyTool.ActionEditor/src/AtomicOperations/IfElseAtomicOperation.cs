/*
 * Declares the editor settings for the IfElse step: a fixed action type, a localized name and tip,
 * and the setting groups the editor binds to. The constructor writes the private backing
 * properties for Conventional and Other directly, so no notification fires during construction.
 * Afterwards, each public setter raises PropertyChanged only when the incoming value differs from
 * the stored one. Conventional holds both the tested value and the condition text in one group,
 * and Other is set to an empty collection.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using System;
using ActionType = EfficiencyTool.Common.Enums.ActionType;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 多分枝结构
    /// </summary>
    public class IfElseAtomicOperation : AtomicOperationBase
    {

        /// <summary>
        /// Identifies this step as the multi-branch structure.
        /// </summary>
        public override ActionType ActionType { get { return ActionType.IfElse; } }

        /// <summary>
        /// Both strings go through LanguageUtil on each read, so they reflect the language active
        /// at the moment a view asks for them.
        /// </summary>
        public override string Name { get { return LanguageUtil.GetValue(LanguageKey.MultiBranchStructure); } }
        public override string Tip { get { return LanguageUtil.GetValue(LanguageKey.MultiBranchStructureTip); } }
        /// <summary>
        /// A fixed string, returned as is and not localized.
        /// </summary>
        public override string TutorialUrl { get { return "https://www.guides-site.example/guide/how-to-use-windows-shortcuts.html"; } }




        private Stylet.BindableCollection<AtomicOperationInfo> _Conventional { get; set; }
        //常规设置
        public override Stylet.BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _Conventional; }
            set
            {
                // The same instance, or null replacing null, counts as unchanged, so the setter
                // returns without raising an event.
                if (object.Equals(_Conventional, value))
                {
                    return;
                }
                _Conventional = value;
                // nameof keeps the notified name tied to the public property, so renaming the
                // property cannot leave bindings listening for a stale name.
                this.OnPropertyChanged(nameof(Conventional));
            }
        }


        private Stylet.BindableCollection<AtomicOperationInfo> _Advanced { get; set; }
        //高级设置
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


        private Stylet.BindableCollection<AtomicOperationInfo> _Other { get; set; }
        //其它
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
                // The comparison is ordinal text equality: "5" replacing "05" notifies even though
                // both could mean the same delay, while assigning an identical string does not.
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
                // Repeating the current value is a no-op, so bindings are refreshed only when the
                // flag actually flips.
                if (this._IsDelay == value)
                {
                    return;
                }
                this._IsDelay = value;
                this.OnPropertyChanged(nameof(IsDelay));
            }
        }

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
                // The backing field is _ShowDelay, but the event names IsShowDelay, the property
                // that views bind to.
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


        public IfElseAtomicOperation()
        {
            // Conventional lists two descriptors in this order: the value to test, then the
            // condition text. The first is typed as CanSingleInputSelect with four Items; the
            // second is a plain SingleInput.
            this._Conventional = new Stylet.BindableCollection<AtomicOperationInfo>()
            {
                 new AtomicOperationInfo()
                 {
                     // This descriptor stores TurnThe as its Type but takes its tip from the
                     // PathTipDesc key. Its default variable type is String, unlike the QR step's
                     // image path, which defaults to Path.
                     TemplateType= AtomicOperationType.CanSingleInputSelect,
                     Type=LanguageKey.TurnThe,
                     Title=LanguageUtil.GetValue(LanguageKey.TurnThe),
                     Tip=LanguageUtil.GetValue(LanguageKey.PathTipDesc),
                     DefaultVariableType=VariableValueType.String,
                          Items= new Stylet.BindableCollection<AtomicOperationItemInfo>()
                     {
                        new AtomicOperationItemInfo()
                        {
                             // The four Ids come from the keys, not from the localized labels, so
                             // an item such as Integer keeps the same Id in every language. The
                             // condition descriptor that follows stores conditionOk as its Type,
                             // while its Title comes from the Condition key, unlike the QR step,
                             // where both use Condition.
                             Id=LanguageKey.SelectFloder.ToString(),
                             Label=LanguageUtil.GetValue( LanguageKey.SelectFloder)
                        },
                        new AtomicOperationItemInfo()
                        {
                             Id=LanguageKey.Variable.ToString(),
                             Label=LanguageUtil.GetValue( LanguageKey.Variable)
                        },

                        new AtomicOperationItemInfo()
                        {
                             Id=LanguageKey.Integer.ToString(),
                             Label=LanguageUtil.GetValue( LanguageKey.Integer)
                        },
                        new AtomicOperationItemInfo()
                        {
                             Id=LanguageKey.TraversalVariable.ToString(),
                             Label=LanguageUtil.GetValue( LanguageKey.TraversalVariable)
                        }
                     },
                 },
                // As in the QR step, the condition is one free text input with no choices and no
                // tip. It is saved with the inputs, under the key the engine evaluates.
                new AtomicOperationInfo()
                {
                     TemplateType = AtomicOperationType.SingleInput,
                     Type=LanguageKey.conditionOk,
                     Title=LanguageUtil.GetValue(LanguageKey.Condition),
                 },
            };
            // Other is assigned an empty collection, not null, so code that enumerates it finds no
            // entries rather than a null reference.
            this._Other = new Stylet.BindableCollection<AtomicOperationInfo>();

        }
    }
}
