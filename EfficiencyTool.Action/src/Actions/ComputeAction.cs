/*
 * Evaluates an expression input in one of two ways: through ExpressionUtil's script path, or by
 * preparing it with ExpressionUtil.GetExpression and evaluating it with NCalc. The result is
 * converted to each result output's value type. Success is reported in is_successful outputs. A
 * failure rethrows when the assignment flag is set and otherwise sets success to false.
 */
using System;
using System.Linq;

using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;

using NCalc;

namespace EfficiencyTool.Action.Actions
{
    // ReSharper disable once UnusedMember.Global
    public class ComputeAction : ActionBase
    {
        #region 属性

        public override ActionType ActionType => ActionType.Compute;

        #endregion 属性

        public override void Excute()
        {
            #region 主程序

            var haveAssignment = "True" == InputVariables.FirstOrDefault(x => x.Type == LanguageKey.bool_assignment)?.Value?.ToString();
            var result = true;

            try
            {
                var expressionStrOrg = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.expression)?.Value?.ToString()?.Trim();
                // A missing, empty or whitespace-only expression throws, so it takes the same
                // failure path as an evaluation error.
                if (string.IsNullOrEmpty(expressionStrOrg)) throw new Exception("");
                object resultObj;
                //脚本模式
                if ("True" == InputVariables.FirstOrDefault(x => x.Type == LanguageKey.use_script)?.Value?.ToString())
                {
                    // Text without "$=" that does not already start with "$$" gets "$$" prefixed,
                    // so "a+1" becomes "$$a+1". The && short-circuits, which means Substring only
                    // runs on text of at least two characters. A single character is passed
                    // through unprefixed.
                    if (!expressionStrOrg.Contains("$=") && expressionStrOrg.Length > 1 && expressionStrOrg.Substring(0, 2) != "$$")
                    {
                        expressionStrOrg = "$$" + expressionStrOrg;
                    }

                    resultObj = ExpressionUtil.GetValue(Id, expressionStrOrg, default, false);
                }
                else
                {
                    expressionStrOrg = ExpressionUtil.GetExpression(Id, expressionStrOrg, haveAssignment);
                    var exp = new Expression(expressionStrOrg);
                    // NCalc parse and evaluation errors throw here and land in the catch.
                    resultObj = exp.Evaluate();
                }

                // If conversion throws for one output, outputs converted before it keep their new
                // values.
                foreach (var outputItem in OutputVariables.Where(outputItem => LanguageKey.result == outputItem.Type))
                    outputItem.Value = ExpressionUtil.TypeConvert(resultObj, outputItem.ValueType, haveAssignment);
            }
            catch (Exception)
            {
                if (haveAssignment) throw;
                result = false;
            }

            #endregion 主程序

            #region 设置返回值

            // is_successful outputs are set on every path that does not rethrow. After a failure,
            // result outputs keep their earlier values.
            foreach (var outputItem in OutputVariables)
            {
                switch (outputItem.Type)
                {
                    case LanguageKey.is_successful:
                        outputItem.Value = result;
                        break;
                }
            }

            #endregion 设置返回值
        }
    }
}
