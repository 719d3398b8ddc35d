using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using System.Linq;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 打开网址
    /// </summary>
    public class OpenURLAction : ActionBase
    {
        public override ActionType ActionType => ActionType.OpenURL;

        public override void Excute()
        {
            var isReturn = true;
            var promptError = "True".Equals(InputVariables.FirstOrDefault(x => LanguageKey.PromptError.Equals(x.Type))?.Value?.ToString());
            var url = ExpressionUtil.GetValue(InputVariables, LanguageKey.URL, Id)?.ToString();
            if (string.IsNullOrEmpty(url))
            {
                // With an empty URL, the Boolean outputs receive the initial true before the step
                // throws or shows URLIsNull, depending on PromptError.
                var outputVariableInfo = OutputVariables.Where(x => LanguageKey.BooleanType.Equals(x.Type));
                foreach (var outVarInfo in outputVariableInfo)
                {
                    switch (outVarInfo.Type)
                    {
                        case LanguageKey.BooleanType:
                            outVarInfo.Value = isReturn;
                            break;
                    }
                }
                if (promptError)
                {
                    throw new System.Exception(LanguageKey.URLIsNull.ToString());
                }
                else
                {
                    EfficiencyTool.Control.Utils.CommonUtil.ShowError(LanguageKey.URLIsNull);
                }
                return;
            }
            if (url.Length > 8)
            {
                if (!System.IO.Directory.Exists(url) && !System.IO.File.Exists(url) && url.Substring(0, 4) != "ftp:" && url.Substring(0, 7) != "http://" && url.Substring(0, 8) != "https://")
                {
                    url = "https://" + url;
                }
            }
            else
            {
                url = "https://" + url;
            }
            // A missing defaultBrowser input falls back to local_Browser. Any browser value other
            // than local_Browser or iexplore opens nothing and leaves isReturn true.
            var browserTyoe = InputVariables.FirstOrDefault(x => LanguageKey.defaultBrowser.Equals(x.Type))?.Value.ToEnum<LanguageKey>() ?? LanguageKey.local_Browser;
            try
            {
                switch (browserTyoe)
                {
                    case LanguageKey.local_Browser:
                        // With the local browser, an existing file or folder path is not opened,
                        // and the outputs report false.
                        if (System.IO.Directory.Exists(url) || System.IO.File.Exists(url))
                        {
                            isReturn = false;
                        }
                        else
                        {
                            FileUtil.OpenUrl(url);
                        }
                        break;
                    case LanguageKey.iexplore:
                        FileUtil.OpenUrl(url, "iexplore.exe");
                        break;
                }
            }
            catch
            {
                // With PromptError off, a failure to open is swallowed and shows up only as false
                // in the outputs.
                if (promptError)
                {
                    throw new System.Exception(LanguageKey.browserFailedToOpen.ToString());
                }
                isReturn = false;
            }

            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.BooleanType:
                        item.Value = isReturn;
                        break;
                }
            }
        }
    }
}
