/*
 * Declares the subroutine action type and otherwise inherits its step execution unchanged from
 * AtionStepBase.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;
using System;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 子程序 
    /// </summary>
    public class SubroutineAction : AtionStepBase
    {
        public override ActionType ActionType => ActionType.Subroutine;
    }
}
