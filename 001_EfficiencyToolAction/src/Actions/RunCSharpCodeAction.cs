using System;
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
        /// Compiles and runs a fixed snippet through the CS-Script evaluator; the result is
        /// discarded and no input or output variable is read or written.
        /// </summary>
        public override void Excute()
        {
            dynamic script = CSScript.Evaluator.LoadMethod(
                                                      @"int Product(int a, int b)
                                            {
                                                return a * b;
                                            }");


            // The call binds at run time through dynamic, so a mismatched method name or arguments
            // fails only here.
            int result = script.Product(3, 2);
        }
    }
}
