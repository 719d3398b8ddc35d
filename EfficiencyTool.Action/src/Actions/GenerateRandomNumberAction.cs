/*
 * Picks one random integer between the MinValue and MaxValue inputs and writes it to the
 * GenerateRandomNumber output.
 */
using System;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 生成随机数
    /// </summary>
    public class GenerateRandomNumberAction : ActionBase
    {
        /// <summary>
        /// 功能类型标识
        /// </summary>
        public override ActionType ActionType => ActionType.GenerateRandomNumber;

        /// <summary>
        /// 执行操作
        /// </summary>
        public override void Excute()
        {
            int minValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.MinValue, Id, VariableValueType.Numerical, false).TryInt();
            int maxValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.MaxValue, Id, VariableValueType.Numerical, false).TryInt();

            // Seeding from a fresh GUID's hash gives instances created in quick succession
            // different seeds.
            Random random = new Random(Guid.NewGuid().GetHashCode());
            // The upper bound is exclusive, so min 1 and max 10 yield 1 through 9. Equal bounds
            // return min, and a max below min makes Random.Next throw.
            int randomNumber = random.Next(minValue, maxValue);

            foreach (VariableInfo output in OutputVariables)
            {
                switch (output.Type)
                {
                    case LanguageKey.GenerateRandomNumber:
                        output.Value = randomNumber;
                        break;
                }
            }
        }
    }
}
