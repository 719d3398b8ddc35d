using System;
using System.Collections.Generic;
using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Tests.App;
using Xunit;
using static EfficiencyTool.Tests.Action.ActionRunner;

namespace EfficiencyTool.Tests.Action
{
    /// <summary>
    /// Text, number and flow steps, each run from a stored action.
    /// </summary>
    public class TextAndLogicStepTests
    {
        [Fact]
        public void RegexListsTheMatches()
        {
            var main = Run(Step(ActionType.正则表达式提取,
                In(LanguageKey.匹配模式, ""),
                In(LanguageKey.原文, "a1 b22 c333"),
                In(LanguageKey.正则表达式, @"\d+"),
                In(LanguageKey.处理异常, false),
                Out(LanguageKey.结果列表), Out(LanguageKey.结果2), Out(LanguageKey.是否成功)));

            Assert.Equal(new List<string> { "1", "22", "333" }, main.Output(LanguageKey.结果列表));
            Assert.Equal("22", main.Output(LanguageKey.结果2));
            Assert.Equal(true, main.Output(LanguageKey.是否成功));
        }

        [Fact]
        public void CombineIntoTextFormatsTheLaunchCommand()
        {
            var main = Run(new[]
            {
                Step(ActionType.CombineIntoText,
                    In(LanguageKey.format, "{0}-{1}"),
                    In(LanguageKey.argument0, null, name: "actionMenu"),
                    In(LanguageKey.argument1, "x"),
                    Out(LanguageKey.result))
            }, null, "open");

            Assert.Equal("open-x", main.Output(LanguageKey.result));
        }

        [Fact]
        public void WordCountCountsLinesAndCharacters()
        {
            var main = Run(Step(ActionType.WordCounterAction,
                In(LanguageKey.String, "ab c\r\nd"),
                Out(LanguageKey.LineNumber), Out(LanguageKey.NumberOfChar), Out(LanguageKey.ExceptBlankNo)));

            Assert.Equal(2, main.Output(LanguageKey.LineNumber));
            Assert.Equal(7, main.Output(LanguageKey.NumberOfChar));
            Assert.Equal(6, main.Output(LanguageKey.ExceptBlankNo));
            Assert.Equal(2, Run(Step(ActionType.WordCounterAction, In(LanguageKey.String, "ab\nc"), Out(LanguageKey.LineNumber))).Output(LanguageKey.LineNumber));
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void CompareTextIgnoresCaseOnlyWhenAsked(bool ignoreCase, bool expected)
        {
            var main = Run(Step(ActionType.CompareText,
                In(LanguageKey.type, LanguageKey.equal_to.ToString()),
                In(LanguageKey.fisrt_text, "Abc"),
                In(LanguageKey.second_text, "aBC"),
                In(LanguageKey.igonre_case, ignoreCase),
                Out(LanguageKey.comparison_result)));

            Assert.Equal(expected, main.Output(LanguageKey.comparison_result));
        }

        [Fact]
        public void TextProcessingReversesAndEncodes()
        {
            var main = Run(
                Step(ActionType.TextProcessing,
                    In(LanguageKey.InputText, "abc"),
                    In(LanguageKey.ProcessingType, LanguageKey.FlipText.ToString()),
                    Out(LanguageKey.Result, "flipped")),
                Step(ActionType.TextProcessing,
                    In(LanguageKey.InputText, null, name: "flipped"),
                    In(LanguageKey.ProcessingType, LanguageKey.Base64Encode.ToString()),
                    In(LanguageKey.Encoding, "UTF-8"),
                    Out(LanguageKey.Result, "encoded")));

            Assert.Equal("cba", main.Variable("flipped"));
            Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("cba")), main.Variable("encoded"));
        }

        [Theory]
        [InlineData(nameof(LanguageKey.RemoveDuplicateRows), "a\r\nb\r\na\r\n\r\nb")]
        [InlineData(nameof(LanguageKey.RemoveEmptyRows), "a\r\n\r\nb\r\n ")]
        public void TextProcessingRemovesRows(string processing, string text)
        {
            var main = Run(Step(ActionType.TextProcessing,
                In(LanguageKey.InputText, text),
                In(LanguageKey.ProcessingType, processing),
                Out(LanguageKey.Result)));

            Assert.Equal("a\r\nb", main.Output(LanguageKey.Result));
        }

        [Fact]
        public void ComputeEvaluatesWithVariables()
        {
            var main = Run(new[]
            {
                Step(ActionType.Compute,
                    In(LanguageKey.expression, "$={n} * 2 + 1"),
                    Out(LanguageKey.result, valueType: VariableValueType.Integer),
                    Out(LanguageKey.is_successful))
            }, new[] { Var("n", 20, VariableValueType.Integer) });

            Assert.Equal(41L, Convert.ToInt64(main.Output(LanguageKey.result)));
            Assert.Equal(true, main.Output(LanguageKey.is_successful));
        }

        [Fact]
        public void CompareNumberComparesValues()
        {
            var main = Run(Step(ActionType.CompareNumber,
                In(LanguageKey.type, LanguageKey.not_less_than.ToString()),
                In(LanguageKey.variable, "5"),
                In(LanguageKey.val, "5"),
                Out(LanguageKey.comparison_result)));

            Assert.Equal(true, main.Output(LanguageKey.comparison_result));
        }

        [Fact]
        public void GenerateRandomNumberStaysInRange()
        {
            var main = Run(Step(ActionType.GenerateRandomNumber,
                In(LanguageKey.MinValue, "3"),
                In(LanguageKey.MaxValue, "4"),
                Out(LanguageKey.GenerateRandomNumber)));

            Assert.Equal(3, main.Output(LanguageKey.GenerateRandomNumber));
        }

        [Fact]
        public void AssignmentEvaluatesIntoAVariable()
        {
            var main = Run(new[]
            {
                Step(ActionType.Assignment,
                    In(LanguageKey.ConditionalPass, "$={a}+1"),
                    Out(LanguageKey.ConditionalSuccess, "b", VariableValueType.Integer),
                    Out(LanguageKey.JudgmentResults))
            }, new[] { Var("a", 4, VariableValueType.Integer), Var("b", 0, VariableValueType.Integer) });

            Assert.Equal(5L, Convert.ToInt64(main.Variable("b")));
            Assert.Equal(true, main.Output(LanguageKey.JudgmentResults));
        }

        private static ActionList Mark(string text) => Step(ActionType.CombineIntoText,
            In(LanguageKey.format, text), Out(LanguageKey.result, "mark"));

        [Theory]
        [InlineData(5, "big")]
        [InlineData(1, "")]
        public void IfRunsItsStepsOnlyWhenTrue(int n, string expected)
        {
            var main = Run(new[]
            {
                Group(ActionType.If, new[] { Mark("big").Branch(LanguageKey.conditionOk) },
                    In(LanguageKey.conditionOk, "$={n}>3"))
            }, new[] { Var("n", n, VariableValueType.Integer), Var("mark", "") });

            Assert.Equal(expected, main.Variable("mark"));
        }

        [Theory]
        [InlineData(5, "then")]
        [InlineData(1, "else")]
        public void IfElseChoosesTheBranch(int n, string expected)
        {
            var main = Run(new[]
            {
                Group(ActionType.IfElse, new[] { Mark("then").Branch(LanguageKey.conditionOk), Mark("else") },
                    In(LanguageKey.conditionOk, "$={n}>3"))
            }, new[] { Var("n", n, VariableValueType.Integer), Var("mark", "") });

            Assert.Equal(expected, main.Variable("mark"));
        }

        private static ActionList AddToSum() => Step(ActionType.Compute,
            In(LanguageKey.expression, "$={sum}+$={i}"), Out(LanguageKey.result, "sum", VariableValueType.Integer));

        private static MainProgramActionResult RunLoop(int times, ActionType stop, int at)
        {
            var main = Run(new[]
            {
                Group(ActionType.重复执行流程, new[]
                    {
                        Group(ActionType.If, new[] { Step(stop).Branch(LanguageKey.conditionOk) },
                            In(LanguageKey.conditionOk, "$={i}==" + at)),
                        AddToSum()
                    },
                    In(LanguageKey.循环次数, times.ToString()),
                    Out(LanguageKey.循环次数, "i", VariableValueType.Integer)),
                Mark("after")
            }, new[] { Var("sum", 0, VariableValueType.Integer), Var("i", 0, VariableValueType.Integer), Var("mark", "") });
            return new MainProgramActionResult(Convert.ToInt64(main.Variable("sum")), (string)main.Variable("mark"));
        }

        private class MainProgramActionResult
        {
            public MainProgramActionResult(long sum, string mark)
            {
                Sum = sum;
                Mark = mark;
            }

            public long Sum { get; }

            public string Mark { get; }
        }

        [Fact]
        public void RepeatRunsItsStepsTheGivenTimes()
        {
            var result = RunLoop(4, ActionType.Break, 99);

            Assert.Equal(0 + 1 + 2 + 3, result.Sum);
            Assert.Equal("after", result.Mark);
        }

        [Fact]
        public void BreakLeavesTheLoopOnly()
        {
            var result = RunLoop(5, ActionType.Break, 2);

            Assert.Equal(0 + 1, result.Sum);
            Assert.Equal("after", result.Mark);
        }

        [Fact]
        public void ContinueSkipsTheRestOfThePass()
        {
            var result = RunLoop(4, ActionType.Continue, 1);

            Assert.Equal(0 + 2 + 3, result.Sum);
            Assert.Equal("after", result.Mark);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StepGroupReportsAnErrorOfItsStepsWhenHidden(bool isAsync)
        {
            var main = Run(Group(ActionType.StepGroup, new[]
                {
                    Step(ActionType.正则表达式提取,
                        In(LanguageKey.匹配模式, ""),
                        In(LanguageKey.原文, "abc"),
                        In(LanguageKey.正则表达式, @"\d"),
                        In(LanguageKey.处理异常, true)),
                    Mark("not reached")
                },
                In(LanguageKey.IsInvisible, true),
                In(LanguageKey.IsAsync, isAsync),
                Out(LanguageKey.IsSuccess), Out(LanguageKey.ErrorMessage)));

            Assert.Equal(false, main.Output(LanguageKey.IsSuccess));
            Assert.False(string.IsNullOrEmpty((string)main.Output(LanguageKey.ErrorMessage)));
            Assert.Null(main.Output(LanguageKey.result));
        }

        [Fact]
        public void UserInputReportsACancelOfTheDialogAndPlacesItTopCentre()
        {
            var windows = new RecordingWindowManager();
            ViewModelBase.WindowManger = windows;
            UserInputModel shown = null;
            windows.Dialog = vm =>
            {
                var dialog = (UserInputViewModel)vm;
                shown = dialog.UserInput;
                dialog.CancelCmd();
                return false;
            };
            var cancelled = Run(Step(ActionType.UserInputAction,
                In(LanguageKey.IntputType, LanguageKey.Text.ToString()),
                In(LanguageKey.DefaultValue, "preset"),
                In(LanguageKey.WindowPosition, LanguageKey.TextBoxCenterTop.ToString()),
                Out(LanguageKey.IsCancel)));

            Assert.Equal(true, cancelled.Output(LanguageKey.IsCancel));
            Assert.Equal(0d, shown.Top);
            Assert.True(shown.Left > 0);

            windows.Dialog = vm =>
            {
                var dialog = (UserInputViewModel)vm;
                dialog.ConfirmCmd();
                return true;
            };
            var confirmed = Run(Step(ActionType.UserInputAction,
                In(LanguageKey.IntputType, LanguageKey.Text.ToString()),
                Out(LanguageKey.IsCancel)));
            Assert.Equal(false, confirmed.Output(LanguageKey.IsCancel));
        }

        [Fact]
        public void SubroutineRunsItsSteps()
        {
            var main = Run(new[] { Group(ActionType.Subroutine, new[] { Mark("sub") }) },
                new[] { Var("mark", "") });

            Assert.Equal("sub", main.Variable("mark"));
        }

        [Fact]
        public void AStepWithoutTypeOrWithoutEngineClassIsRefused()
        {
            Assert.ThrowsAny<Exception>(() => Run(new ActionList { ActionType = null }));
            Assert.ThrowsAny<Exception>(() => Run(Step(ActionType.ShowMessage)));
        }

        [Fact]
        public void EmptyInputsAreReported()
        {
            var main = Run(
                Step(ActionType.RunJavascriptCode, In(LanguageKey.Code, ""), Out(LanguageKey.IsSucessful)),
                Step(ActionType.TextProcessing,
                    In(LanguageKey.InputText, ""),
                    In(LanguageKey.ProcessingType, LanguageKey.ToUpper.ToString()),
                    Out(LanguageKey.Result, "upper")));

            Assert.Equal(false, main.Output(LanguageKey.IsSucessful));
            Assert.Null(main.Variable("upper"));
            Assert.ThrowsAny<Exception>(() => Run(Step(ActionType.GenerateQRCode, In(LanguageKey.QRCodeContent, ""))));
        }

        [Fact]
        public void SplitTextIntoListSplitsAtTheSeparator()
        {
            var main = Run(Step(ActionType.SplitTextIntoList,
                In(LanguageKey.Text, "a，b,,c"),
                In(LanguageKey.Separator, ","),
                In(LanguageKey.Escape, false),
                In(LanguageKey.SkipEmpty, true),
                Out(LanguageKey.Rtn)));

            Assert.Equal(new List<string> { "a", "b", "c" }, main.Output(LanguageKey.Rtn));
        }

        [Fact]
        public void ReplaceTextReplacesEveryOccurrence()
        {
            var main = Run(Step(ActionType.替换文本,
                In(LanguageKey.替换方式, LanguageKey.文本模式.ToString()),
                In(LanguageKey.原文, "a-b-c"),
                In(LanguageKey.旧值, "-"),
                In(LanguageKey.新值, "+"),
                Out(LanguageKey.替换结果)));

            Assert.Equal("a+b+c", main.Output(LanguageKey.替换结果));

            var escaped = Run(Step(ActionType.替换文本,
                In(LanguageKey.替换方式, LanguageKey.文本模式.ToString()),
                In(LanguageKey.原文, "a-b"),
                In(LanguageKey.旧值, "-"),
                In(LanguageKey.新值, "\\n"),
                In(LanguageKey.新值是否转义, LanguageKey.True.ToString()),
                Out(LanguageKey.替换结果)));
            Assert.Equal("a\nb", escaped.Output(LanguageKey.替换结果));
        }

        [Fact]
        public void ReturnStopsTheRun()
        {
            var steps = new[] { Step(ActionType.返回, In(LanguageKey.返回说明, "")), Mark("after") };

            Assert.ThrowsAny<Exception>(() => Run(steps, new[] { Var("mark", "") }));
        }

        [Fact]
        public void ARunStartedAfterF8Runs()
        {
            EfficiencyTool.Action.Models.Variables.GlobalVariable.IsClickF8 = true;

            var main = Run(new[] { Mark("ran") }, new[] { Var("mark", "") });

            Assert.Equal("ran", main.Variable("mark"));
        }
    }
}
