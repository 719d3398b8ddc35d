/*
 * Sets each ConditionalSuccess output from the ConditionalPass input, then records in every
 * JudgmentResults output whether that worked. A named input's value is only type-converted, while
 * an unnamed one is treated as expression text and evaluated with this run id. The
 * case-sensitivity flag goes to both paths and is true only when the CaseSensitive value's
 * ToString is exactly "True", which a boxed bool true produces.
 */
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Action.Actions
{
    public class AssignmentAction : ActionBase
    {
        public override ActionType ActionType => ActionType.Assignment;
        public override void Excute()
        {
            //条件判断字符串，是否==大小写敏感
            var compileStringComparison = "True".Equals(this.InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.CaseSensitive))?.Value?.ToString());

            // The input whose value is assigned; whether its Name is set decides how the value is
            // turned into the output value.
            var result = this.InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.ConditionalPass));

            //输入条件判断结果
            var evaluationResult = true;

            // A missing input or a null value forces false; otherwise the result stays true when
            // no ConditionalSuccess output exists to fill.
            if (result == null || result.Value == null)
            {
                evaluationResult = false;
            }
            else
            {
                // A named input already holds a resolved value (the enclosing block copies it in
                // before Excute), so it is only converted to each output's value type.
                if (!string.IsNullOrEmpty(result.Name))
                {
                    foreach (var variable in this.OutputVariables)
                    {

                        switch (variable.Type)
                        {
                            //条件成立
                            case LanguageKey.ConditionalSuccess:
                                variable.Value = ExpressionUtil.TypeConvert(result.Value, variable.ValueType,
                                    compileStringComparison);
                                // Converting a non-null value to null counts as failure; with
                                // several ConditionalSuccess outputs, the last one decides the
                                // result.
                                if (variable.Value == null && result.Value != null)
                                {
                                    evaluationResult = false;
                                }
                                else
                                {
                                    evaluationResult = true;
                                }

                                break;
                        }

                    }
                }
                else
                {
                    // An unnamed input carries expression text, evaluated by
                    // ExpressionUtil.GetValue with this run id and the output's value type.
                    foreach (var variable in this.OutputVariables)
                    {
                        switch (variable.Type)
                        {
                            //条件成立
                            case LanguageKey.ConditionalSuccess:
                                variable.Value = ExpressionUtil.GetValue(this.Id, result.Value?.ToString(),
                                    variable.ValueType, compileStringComparison);
                                if (variable.Value == null && result.Value != null)
                                {
                                    evaluationResult = false;
                                }
                                else
                                {
                                    evaluationResult = true;
                                }

                                break;
                        }
                    }
                }
            }

            // Runs after the assignment loops so every JudgmentResults output gets the final
            // outcome.
            foreach (var variable in this.OutputVariables)
            {

                switch (variable.Type)
                {
                    //判断结果
                    case LanguageKey.JudgmentResults:
                        variable.Value = evaluationResult;
                        break;

                }
            }


        }

    }
}
