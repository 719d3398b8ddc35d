using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CSScriptLibrary;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Action.Actions
{

    public class RunCSharpCodeAction : ActionBase
    {
        public override ActionType ActionType
        {
            get { return ActionType.RunCSharpCode; }
        }

        /// <summary>
        /// Compiles the saved code through the CS-Script evaluator, calls the method it names with
        /// the saved parameters and writes the result to the output; a compile or run error throws
        /// and fails the step.
        /// </summary>
        public override void Excute()
        {
            var code = ExpressionUtil.GetValue(InputVariables, LanguageKey.CodeCode, Id)?.ToString();
            var methodName = ExpressionUtil.GetValue(InputVariables, LanguageKey.MethodName, Id)?.ToString();
            var parameter = ExpressionUtil.GetValue(InputVariables, LanguageKey.Parameter, Id);
            object script = CSScript.Evaluator.LoadMethod(code);
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            // A list gives one argument per item, text one per comma-separated part; each is
            // converted to the type the method takes.
            var values = parameter is IEnumerable list && !(parameter is string) ? list.Cast<object>().ToArray() : (parameter?.ToString() ?? "").Split(',');
            var args = method.GetParameters().Select((x, i) => x.ParameterType.IsInstanceOfType(values[i]) ? values[i] : Convert.ChangeType(values[i], x.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            var result = method.Invoke(script, args);
            OutputVariables.ForEach(x => { if (object.Equals(LanguageKey.OutPut, x.Type)) { x.Value = result; } });
        }
    }
}
