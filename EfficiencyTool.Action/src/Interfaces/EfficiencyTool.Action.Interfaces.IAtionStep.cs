using EfficiencyTool.Common.Extends;
using System;
using System.Collections.Generic;

namespace EfficiencyTool.Action.Interfaces
{
    /// <summary>
    /// 步骤行为
    /// </summary>
    public interface IAtionStep
    {
        /// <summary>
        /// 步骤
        /// </summary>
        List<IAction> AtionSteps {  set; get; }
    }
}
