// Stand-in for the action library server's client (the *.Server namespaces the callers use): the requests and answers the
// callers use, filled from the local store in ActionLibraryService.
using System.Collections.Generic;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;

namespace Quicker.Server.Requests.ActionLibrarys
{
    public class AddActionReq
    {
        public string Title { get; set; }

        public string Icon { get; set; }

        public string Tip { get; set; }

        public string Sharer { get; set; }

        public List<string> Tags { get; set; }

        public string ManualLink { get; set; }

        public int Downloads { get; set; }

        public string Version { get; set; }

        public string Hotkey { get; set; }

        public ActionCategory Category { get; set; }

        public List<ActionList> Actions { get; set; }

        public List<VariableInfoBase> Variables { get; set; }
    }

    public class UpdateActionReq : AddActionReq
    {
    }
}

namespace Quicker.Server.Responses.ActionLibrarys
{
    public class Resp
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// One stored library action with its steps.
    /// </summary>
    public class ActionDetail : Requests.ActionLibrarys.AddActionReq
    {
        public string Id { get; set; }

        public string Language { get; set; } = string.Empty;

        public bool Enable { get; set; } = true;

        public bool Pin { get; set; }

        public bool IsActionOpen { get; set; } = true;
    }

    public class GetActionResp : Resp
    {
        public ActionDetail Data { get; set; }
    }

    public class ActionListData
    {
        public List<ActionDetail> Actions { get; set; } = new List<ActionDetail>();
    }

    public class GetActionsResp : Resp
    {
        public ActionListData Data { get; set; }
    }

    public class AddActionResp : Resp
    {
        public ActionDetail Data { get; set; }
    }

    public class UploadImageData
    {
        public string Url { get; set; }
    }

    public class UploadImageResp : Resp
    {
        public UploadImageData Data { get; set; }
    }
}
