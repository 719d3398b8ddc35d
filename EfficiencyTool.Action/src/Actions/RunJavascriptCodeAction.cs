/*
 * Runs user JavaScript in a Jurassic engine and maps its result onto output variables. The script
 * text comes from the Code input. Evaluating it defines its functions; then its global exec
 * function is called, and its integer return becomes the exit code, with zero meaning success.
 * While it runs, the script can read and write this action's global variables, keyed by Id,
 * through two host functions bound to SetVar and GetVar.
 */
namespace EfficiencyTool.Action.Actions
{
#region using

    using EfficiencyTool.Action.Bases;
    using EfficiencyTool.Action.Models.Variables;
    using EfficiencyTool.Action.Utils;
    using EfficiencyTool.Common.Enums;
    using EfficiencyTool.Common.Extends;
    using EfficiencyTool.Common.Models.DataStructures;
    using Jurassic;
    using System;
    using System.Linq;

#endregion

    /// <summary>
    ///     运行Javscript代码动作
    /// </summary>
    public class RunJavascriptCodeAction : ActionBase
    {
        /// <summary>
        ///     动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.RunJavascriptCode;

        /// <summary>
        ///     执行动作
        /// </summary>
        public override void Excute()
        {
            // Compares the raw stored value with "True", the text bool.ToString gives, so a
            // missing IsThrow variable or any other text leaves isThrow false.
            var isThrow = "True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.IsThrow)?.Value?.ToString());
            var code = ExpressionUtil.GetValue(InputVariables, LanguageKey.Code, Id)?.ToString();
            if (string.IsNullOrEmpty(code))
            {
                if (isThrow)
                {
                    throw new Exception("");
                }

                //设置输出变量为未成功
                foreach (var tmp in OutputVariables)
                {
                    // With no code, only IsSucessful is set to false; ExitCode keeps whatever
                    // value it held before.
                    switch (tmp.Type)
                    {
                        case LanguageKey.IsSucessful:
                            tmp.Value = false;
                            break;
                    }
                }

                //直接返回
                return;
            }

            var script = new ScriptEngine();

            //设置全局变量
            script.SetGlobalFunction("ShortcutSetVar", new Action<string, object>(SetVar));
            script.SetGlobalFunction("ShortcutGetVar", new Func<string, object>(GetVar));
            // The host functions are registered before Evaluate so that top-level script
            // statements can already call them.
            script.Evaluate(code);

            //执行程序
            var exitCode = script.CallGlobalFunction<int>("exec");

            // Throwing here skips the output loop, so ExitCode and IsSucessful are not updated for
            // a nonzero exit when IsThrow is set.
            if (isThrow && exitCode != 0)
            {
                throw new Exception("");
            }

            //设置输出变量
            foreach (var tmp in OutputVariables)
            {
                switch (tmp.Type)
                {
                    case LanguageKey.ExitCode:
                        tmp.Value = exitCode;
                        break;

                    case LanguageKey.IsSucessful:
                        tmp.Value = 0.Equals(exitCode);
                        break;
                }
            }
        }

        /// <summary>
        ///     设置全局变量
        /// </summary>
        /// <param name="variableName">变量名字</param>
        /// <param name="value">值</param>
        private void SetVar(string variableName, object value)
        {
            // Every variable with the given name is updated; when none matches, nothing is added
            // and the call has no effect.
            foreach (var tmp in GlobalVariable.ActionGlobalVariables[Id].Variables)
            {
                if (tmp.Name == variableName)
                {
                    tmp.Value = value;
                }
            }
        }

        /// <summary>
        ///     获取全局变量
        /// </summary>
        /// <param name="variableName">变量名字</param>
        /// <returns>获取到的值</returns>
        private object GetVar(string variableName)
        {
            // An unknown name yields null to the script.
            var value = GlobalVariable.ActionGlobalVariables[Id].Variables.FirstOrDefault(x => x.Name == variableName)?.Value;
            // Jurassic takes no Int64, and numbers read back from stored JSON are Int64.
            return value is long number ? (double)number : value;
        }
    }
}
