using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using EfficiencyTool.Action.Converters;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.ActionEditor.ViewModels.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Tests.Action;
using EfficiencyTool.Tests.App;
using GongSolutions.Wpf.DragDrop;
using Stylet;
using Xunit;

namespace EfficiencyTool.Tests.ActionEditor
{
    /// <summary>
    /// Builds actions in the step editor, as its windows drive it, and runs the stored rows.
    /// </summary>
    public class CombinationActionEditorTests
    {
        private static readonly RecordingWindowManager Windows = new RecordingWindowManager();

        static CombinationActionEditorTests()
        {
            _ = TestEnvironment.Root;
            new ActionInfoSqliteHelper().CreateTable();
            ViewModelBase.EventAggregator = new EventAggregator();
        }

        [Fact]
        public void CreatedActionRunsAndEditingItChangesTheRun()
        {
            var id = Guid.NewGuid().ToString();
            var editor = NewEditor(id);

            var compute = editor.CreateAtomicOperationViewModel(ActionType.Compute);
            Type(compute, LanguageKey.expression, "2+3");
            Pick(compute, LanguageKey.result, "sum");
            compute.AtomicOperation.IsDelay = true;
            compute.AtomicOperation.Delay = "200";
            compute.SaveCmd();

            var ifElse = editor.CreateAtomicOperationViewModel(ActionType.IfElse);
            Type(ifElse, LanguageKey.conditionOk, "$={sum}>4");
            ifElse.SaveCmd();
            var branch = editor.CombinationActionEditor.Actions[1];
            AddRandom(editor, branch, LanguageKey.conditionOk, 7);
            AddRandom(editor, branch, LanguageKey.NUMBER022_RuntimeInput, 1);
            editor.SaveCmd();

            var watch = Stopwatch.StartNew();
            var main = Run(id);
            Assert.True(watch.ElapsedMilliseconds >= 200);
            Assert.Equal(5L, Convert.ToInt64(main.Variable("sum")));
            Assert.Equal(7L, Convert.ToInt64(main.Variable("n")));

            // Opened again: the step shows what was saved, and a changed field reaches the run.
            editor = new CombinationActionEditorViewModel(id);
            Assert.Equal(2, editor.CombinationActionEditor.Actions[1].Actions.Count);
            compute = editor.EditAtomicOperationViewModel(editor.CombinationActionEditor.Actions[0]);
            Assert.Equal("2+3", Field(compute, LanguageKey.expression).InputValue);
            Assert.True(compute.AtomicOperation.IsDelay);
            Assert.Equal("200", compute.AtomicOperation.Delay);
            Field(compute, LanguageKey.expression).InputValue = "1+1";
            compute.SaveCmd();
            editor.SaveCmd();

            main = Run(id);
            Assert.Equal(2L, Convert.ToInt64(main.Variable("sum")));
            Assert.Equal(1L, Convert.ToInt64(main.Variable("n")));
        }

        [Fact]
        public void SelectsAndVariablesReachTheEngine()
        {
            var id = Guid.NewGuid().ToString();
            var editor = NewEditor(id, "3");
            var compare = editor.CreateAtomicOperationViewModel(ActionType.CompareNumber);
            Pick(compare, LanguageKey.type, LanguageKey.equal_to.ToString());
            Pick(compare, LanguageKey.variable, "sum");
            Field(compare, LanguageKey.val).InputValue = "3";
            Pick(compare, LanguageKey.comparison_result, "same");
            compare.SaveCmd();
            editor.SaveCmd();

            Assert.Equal(true, Run(id).Variable("same"));
        }

        [Fact]
        public void CheckBoxesAndContainersReachTheEngine()
        {
            var id = Guid.NewGuid().ToString();
            var editor = NewEditor(id, "0");
            AddVariable(editor, "i", VariableValueType.Number);
            AddVariable(editor, "path", VariableValueType.Text);

            var repeat = editor.CreateAtomicOperationViewModel(ActionType.重复执行流程);
            Type(repeat, LanguageKey.循环次数, "3");
            Pick(repeat, LanguageKey.循环次数, "i", output: true);
            repeat.SaveCmd();
            Compute(editor, "$={sum}+$={i}", editor.CombinationActionEditor.Actions[0]);

            var group = editor.CreateAtomicOperationViewModel(ActionType.StepGroup);
            Field(group, LanguageKey.IsInvisible).IsChecked = true;
            Pick(group, LanguageKey.IsSuccess, "same");
            group.SaveCmd();
            AddRandom(editor, editor.CombinationActionEditor.Actions[1], LanguageKey.NUMBER022_RuntimeInput, 9, -8);

            var temporary = editor.CreateAtomicOperationViewModel(ActionType.GenerateTemporaryFilePath);
            Type(temporary, LanguageKey.FileExtension, ".md");
            Pick(temporary, LanguageKey.GenerateTemporaryFilePath, "path");
            temporary.SaveCmd();
            editor.SaveCmd();

            var main = Run(id);
            Assert.Equal(3L, Convert.ToInt64(main.Variable("sum")));
            Assert.Equal(false, main.Variable("same"));
            Assert.EndsWith(".md", (string)main.Variable("path"));
        }

        /// <summary>
        /// Text steps: typed text, a processing option, outputs; switches the editor lacks (escape, throw on no match).
        /// </summary>
        [Fact]
        public void TypedTextAndOutputsOfTextStepsReachTheEngine()
        {
            var id = Guid.NewGuid().ToString();
            var editor = NewEditor(id);
            AddVariable(editor, "first", VariableValueType.Text);
            AddVariable(editor, "parts", VariableValueType.List);
            AddVariable(editor, "upper", VariableValueType.Text);

            var regex = editor.CreateAtomicOperationViewModel(ActionType.正则表达式提取);
            Type(regex, LanguageKey.原文, "a1 b22 c333");
            Type(regex, LanguageKey.正则表达式, "[0-9]+");
            Pick(regex, LanguageKey.结果1, "first", output: true);
            Pick(regex, LanguageKey.是否成功, "same", output: true);
            regex.SaveCmd();

            var split = editor.CreateAtomicOperationViewModel(ActionType.SplitTextIntoList);
            Type(split, LanguageKey.Text, "x;;y;z");
            Type(split, LanguageKey.Separator, ";");
            Field(split, LanguageKey.SkipEmpty).IsChecked = true;
            Pick(split, LanguageKey.Rtn, "parts", output: true);
            split.SaveCmd();

            var text = editor.CreateAtomicOperationViewModel(ActionType.TextProcessing);
            Type(text, LanguageKey.InputText, "abc");
            Pick(text, LanguageKey.ProcessingType, LanguageKey.CutString.ToString());
            Assert.True(new[] { LanguageKey.StartIndex, LanguageKey.EndIndex, LanguageKey.Length }.All(x => Field(text, x).IsShow));
            Pick(text, LanguageKey.ProcessingType, LanguageKey.ToUpper.ToString());
            Pick(text, LanguageKey.Result, "upper", output: true);
            text.SaveCmd();
            editor.SaveCmd();

            var main = Run(id);
            Assert.Equal("1", main.Variable("first"));
            Assert.Equal(true, main.Variable("same"));
            Assert.Equal(new[] { "x", "y", "z" }, (IEnumerable<string>)main.Variable("parts"));
            Assert.Equal("ABC", main.Variable("upper"));
        }

        /// <summary>
        /// A file step: a field moved from the Other section into the inputs, an encoding option.
        /// </summary>
        [Fact]
        public void FileStepWritesWhereTheEditorSays()
        {
            var id = Guid.NewGuid().ToString();
            var path = System.IO.Path.Combine(TestEnvironment.NewFolder(), "out.txt");
            var editor = NewEditor(id);
            var write = editor.CreateAtomicOperationViewModel(ActionType.WriteTextFileAction);
            Type(write, LanguageKey.NeedsToBeWritten, "hello");
            Field(write, LanguageKey.FilePath).InputValue = path;
            Pick(write, LanguageKey.Encoding, "Unicode");
            write.SaveCmd();
            editor.SaveCmd();

            Run(id);
            Assert.Equal(new byte[] { 0xFF, 0xFE, (byte)'h', 0 }, System.IO.File.ReadAllBytes(path).Take(4));
        }

        /// <summary>
        /// Outputs written into a chosen pool variable: an assigned expression, a text comparison
        /// (two texts, a condition, ignore case), the clipboard wait (timeout, changed or not) and
        /// a value read from a pool dictionary.
        /// </summary>
        [Fact]
        public void OutputsAreWrittenIntoChosenPoolVariables()
        {
            var id = Guid.NewGuid().ToString();
            var editor = NewEditor(id, "4");
            AddVariable(editor, "changed", VariableValueType.Boolean, "true");
            AddVariable(editor, "d", VariableValueType.Dictionary, "{\"a\":5}");
            AddVariable(editor, "got", VariableValueType.Number);

            var assign = editor.CreateAtomicOperationViewModel(ActionType.Assignment);
            Type(assign, LanguageKey.ConditionalPass, "$={sum}*2");
            Pick(assign, LanguageKey.ConditionalSuccess, "n", output: true);
            assign.SaveCmd();

            var compare = editor.CreateAtomicOperationViewModel(ActionType.CompareText);
            Type(compare, LanguageKey.fisrt_text, "Hello World");
            Type(compare, LanguageKey.second_text, "WORLD");
            Pick(compare, LanguageKey.type, LanguageKey.include_suffix.ToString());
            Pick(compare, LanguageKey.igonre_case, LanguageKey.True.ToString());
            Pick(compare, LanguageKey.StoreResultsInVariable, "same", output: true);
            compare.SaveCmd();

            var wait = editor.CreateAtomicOperationViewModel(ActionType.WaitClipboardContentChanged);
            Type(wait, LanguageKey.MaxWaitingTime, "0.3");
            Pick(wait, LanguageKey.IsSuccess, "changed", output: true);
            wait.SaveCmd();

            var dictionary = editor.CreateAtomicOperationViewModel(ActionType.DictionaryOperationAction);
            Pick(dictionary, LanguageKey.Operater, LanguageKey.TryGetValue.ToString());
            Type(dictionary, LanguageKey.Key, "a");
            Pick(dictionary, LanguageKey.Dictionary, "d");
            Pick(dictionary, LanguageKey.OutputValue, "got", output: true);
            dictionary.SaveCmd();
            editor.SaveCmd();

            // Only an entry older than the wait is on the clipboard list: the wait times out.
            EfficiencyTool.Common.Models.Variables.GlobalVariable.ClipboardInfos.Add(new EfficiencyTool.Common.Models.DataStructures.ClipboardInfo { Timestamp = 0 });
            var main = Run(id);
            Assert.Equal(8L, Convert.ToInt64(main.Variable("n")));
            Assert.Equal(true, main.Variable("same"));
            Assert.Equal(false, main.Variable("changed"));
            Assert.Equal(5L, Convert.ToInt64(main.Variable("got")));
        }

        /// <summary>
        /// C# code, method name and parameters typed in the step dialog (its first code source);
        /// the method's result into a chosen pool variable.
        /// </summary>
        [Fact]
        public void TypedCSharpCodeRunsIntoTheChosenVariable()
        {
            var id = Guid.NewGuid().ToString();
            var editor = NewEditor(id);
            AddVariable(editor, "product", VariableValueType.Text);
            var code = Add(editor, ActionType.RunCSharpCode);
            Type(code, LanguageKey.CodeCode, "int Product(int a, int b) { return a * b; }");
            Type(code, LanguageKey.MethodName, "Product");
            Type(code, LanguageKey.Parameter, "3,2");
            Pick(code, LanguageKey.OutPut, "product", output: true);
            code.SaveCmd();
            editor.SaveCmd();

            Assert.Equal(6, Run(id).Variable("product"));
        }

        /// <summary>
        /// Rows dragged within a level and into a Repeat; the Repeat dragged onto a step inside it stays.
        /// </summary>
        [Fact]
        public void DroppedStepsRunInTheirNewPlace()
        {
            var id = Guid.NewGuid().ToString();
            var editor = NewEditor(id, "1");
            Compute(editor, "$={sum}+1");
            Compute(editor, "$={sum}*10");
            var repeat = Add(editor, ActionType.重复执行流程);
            Type(repeat, LanguageKey.循环次数, "2");
            repeat.SaveCmd();
            var rows = editor.CombinationActionEditor.Actions.ToList();

            Assert.True(Drag(rows[1], rows[0]));
            Assert.True(Drag(rows[0], rows[2]));
            Assert.False(Drag(rows[2], rows[0]));
            editor.SaveCmd();

            Assert.Equal(12L, Convert.ToInt64(Run(id).Variable("sum")));
        }

        /// <summary>
        /// The Add menus of an If (its condition's branch) and a Subroutine, steps the editor loads
        /// from a stored action but does not make.
        /// </summary>
        [Fact]
        public void StepsAddedIntoAnIfAndASubroutineRunThere()
        {
            var id = Guid.NewGuid().ToString();
            var steps = new List<ActionList> { ActionRunner.Step(ActionType.If, ActionRunner.In(LanguageKey.conditionOk, "True")), ActionRunner.Step(ActionType.Subroutine) };
            new ActionInfoSqliteHelper().Insert(new ActionInfo { Id = id, Json = JsonUtil.ObjectToJson(steps) });
            var editor = NewEditor(id, "1");
            Compute(editor, "$={sum}+1", editor.CombinationActionEditor.Actions[0], LanguageKey.conditionOk);
            Compute(editor, "$={sum}*10", editor.CombinationActionEditor.Actions[1]);
            editor.SaveCmd();

            Assert.Equal(20L, Convert.ToInt64(Run(id).Variable("sum")));
        }

        /// <summary>
        /// The pool in the editor window: numbers typed as defaults are numbers, an edit changes a
        /// variable's type and default, a deleted variable is not saved.
        /// </summary>
        [Fact]
        public void PoolVariablesAreAddedEditedAndDeletedInTheWindow()
        {
            var id = Guid.NewGuid().ToString();
            var editor = NewEditor(id);
            AddVariable(editor, "qty", VariableValueType.Number, "4");
            AddVariable(editor, "price", VariableValueType.Text, "3");
            AddVariable(editor, "unused", VariableValueType.Text);
            var pool = editor.CombinationActionEditor.Variables;
            Answer(dialog =>
            {
                dialog.AddVariable.ValueType = VariableValueType.Number;
                dialog.AddVariable.DefaultValue = "2.5";
            });
            // Typed on a machine whose decimal mark is a comma.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            editor.EditVariableCmd(pool.First(x => x.Name == "price"));
            Thread.CurrentThread.CurrentCulture = culture;
            editor.DeleteVariableCmd(pool.First(x => x.Name == "unused"));
            var assign = Add(editor, ActionType.Assignment);
            Type(assign, LanguageKey.ConditionalPass, "$={qty}*$={price}");
            Pick(assign, LanguageKey.ConditionalSuccess, "n", output: true);
            assign.SaveCmd();
            editor.SaveCmd();

            Assert.Equal(10L, Convert.ToInt64(Run(id).Variable("n")));
            Assert.DoesNotContain("unused", new ActionInfoSqliteHelper().GetActionById(id).Variables);
        }

        [Fact]
        public void RepeatStopsWhenItsStopConditionHolds()
        {
            var id = Guid.NewGuid().ToString();
            var editor = NewEditor(id, "0");
            var repeat = Add(editor, ActionType.重复执行流程);
            Type(repeat, LanguageKey.循环次数, "10");
            Type(repeat, LanguageKey.停止条件, "$={sum}>=3");
            repeat.SaveCmd();
            Compute(editor, "$={sum}+1", editor.CombinationActionEditor.Actions[0]);
            editor.SaveCmd();

            Assert.Equal(3L, Convert.ToInt64(Run(id).Variable("sum")));
        }

        [Fact]
        public void RequiredFieldLeftEmptyIsNotSaved()
        {
            var editor = NewEditor(Guid.NewGuid().ToString());
            var compute = editor.CreateAtomicOperationViewModel(ActionType.Compute);
            Type(compute, LanguageKey.expression, " ");
            compute.SaveCmd();

            Assert.Null(compute.Data);
            Assert.Empty(editor.CombinationActionEditor.Actions);
        }

        [Fact]
        public void ATickedDelayThatIsNoWholeNumberOfMillisecondsKeepsTheDialogOpen()
        {
            var editor = NewEditor(Guid.NewGuid().ToString());
            var compute = editor.CreateAtomicOperationViewModel(ActionType.Compute);
            Type(compute, LanguageKey.expression, "1+1");
            compute.AtomicOperation.IsDelay = true;
            foreach (var delay in new[] { "two seconds", "-5" })
            {
                compute.AtomicOperation.Delay = delay;
                compute.SaveCmd();
                Assert.Empty(editor.CombinationActionEditor.Actions);
            }

            compute.AtomicOperation.Delay = "0";
            compute.SaveCmd();
            Assert.Single(editor.CombinationActionEditor.Actions);
        }

        [Fact]
        public void EveryEditorStepIsListed()
        {
            Type[] types;
            try
            {
                types = typeof(AtomicOperationBase).Assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                types = e.Types.Where(x => x != null).ToArray();
            }
            var steps = types.Count(x => x.IsSubclassOf(typeof(AtomicOperationBase)) && !x.IsAbstract);

            Assert.Equal(steps, new CombinationActionEditorModel().AllAtomicOperations.Count);
        }

        private static CombinationActionEditorViewModel NewEditor(string id, string sum = null)
        {
            ViewModelBase.WindowManger = Windows;
            var editor = new CombinationActionEditorViewModel(id);
            AddVariable(editor, "sum", VariableValueType.Number, sum);
            AddVariable(editor, "n", VariableValueType.Number);
            AddVariable(editor, "same", VariableValueType.Boolean);
            return editor;
        }

        /// <summary>
        /// The window's add-variable button, the user filling in the dialog.
        /// </summary>
        private static void AddVariable(CombinationActionEditorViewModel editor, string name, VariableValueType type, string value = null)
        {
            Answer(dialog =>
            {
                dialog.Name = name;
                dialog.AddVariable.ValueType = type;
                dialog.AddVariable.DefaultValue = value;
            });
            editor.AddVariableCmd();
        }

        /// <summary>
        /// The user's answer to the add-variable dialog, then OK: the dialog gives true when it closed.
        /// </summary>
        private static void Answer(System.Action<AddVariableViewModel> user)
        {
            Windows.Dialog = vm =>
            {
                var dialog = (AddVariableViewModel)vm;
                user(dialog);
                dialog.SaveCmd();
                return dialog.ScreenState == ScreenState.Closed;
            };
        }

        /// <summary>
        /// The step dialog a step type picked from the window's list, or from a row's Add menu, shows.
        /// </summary>
        private static AtomicOperationViewModel Add(CombinationActionEditorViewModel editor, ActionType type, CombinationActionAtomicOperationInfo parent = null, LanguageKey branch = LanguageKey.NUMBER022_RuntimeInput)
        {
            editor.AddCmd(type, parent, branch);
            return (AtomicOperationViewModel)Windows.Shown.Last();
        }

        private static void Compute(CombinationActionEditorViewModel editor, string expression, CombinationActionAtomicOperationInfo parent = null, LanguageKey branch = LanguageKey.NUMBER022_RuntimeInput)
        {
            var compute = Add(editor, ActionType.Compute, parent, branch);
            Type(compute, LanguageKey.expression, expression);
            Pick(compute, LanguageKey.result, "sum");
            compute.SaveCmd();
        }

        /// <summary>
        /// A row dragged onto another, as the view hands it on: dropped when DragOver allows a move.
        /// </summary>
        private static bool Drag(CombinationActionAtomicOperationInfo row, CombinationActionAtomicOperationInfo target)
        {
            var info = new DropInfo(row, target);
            target.DragOver(info);
            if (info.Effects != null)
            {
                target.Drop(info);
            }
            return info.Effects != null;
        }

        private static void AddRandom(CombinationActionEditorViewModel editor, CombinationActionAtomicOperationInfo parent, LanguageKey branch, int value, int range = 1)
        {
            var random = Add(editor, ActionType.GenerateRandomNumber, parent, branch);
            Type(random, LanguageKey.MinValue, value.ToString());
            Type(random, LanguageKey.MaxValue, (value + range).ToString());
            Pick(random, LanguageKey.GenerateRandomNumber, "n");
            random.SaveCmd();
        }

        private static EfficiencyTool.Action.Actions.MainProgramAction Run(string id)
        {
            var main = ActionInfoToIAction.GetMainProgramAction(id, null);
            main.Excute();
            return main;
        }

        private static AtomicOperationInfo Field(AtomicOperationViewModel viewModel, LanguageKey type, bool output = false)
        {
            var operation = viewModel.AtomicOperation;
            var sections = output ? new[] { operation.Output, operation.Other } : new[] { operation.Conventional, operation.Advanced, operation.Output, operation.Other };
            return sections.Where(x => x != null).SelectMany(x => x).First(x => x.Type == type);
        }

        /// <summary>
        /// Text typed into a field: the keyboard-input option of a list, or a plain text box.
        /// </summary>
        private static void Type(AtomicOperationViewModel viewModel, LanguageKey type, string text)
        {
            var field = Field(viewModel, type);
            var keyboard = field.Items?.FirstOrDefault(x => x.Id == LanguageKey.NUMBER753_KeyBroad.ToString());
            if (keyboard != null)
            {
                field.Item = keyboard;
                viewModel.SingleInputSelectChangedCmd(field);
            }
            field.InputValue = text;
        }

        /// <summary>
        /// An option picked from a field's list: a fixed one by id or a pool variable by name.
        /// </summary>
        private static void Pick(AtomicOperationViewModel viewModel, LanguageKey type, string option, bool output = false)
        {
            var field = Field(viewModel, type, output);
            field.Item = field.Items.First(x => x.Name == option || (x.Name == null && x.Id == option));
            if (field.TemplateType == AtomicOperationType.SingleSelect)
            {
                viewModel.SingleSelectChangedCmd(field);
            }
            else
            {
                viewModel.SingleInputSelectChangedCmd(field);
            }
        }
    }
}
