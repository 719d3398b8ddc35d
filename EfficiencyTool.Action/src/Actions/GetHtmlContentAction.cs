using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using HtmlAgilityPack;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 获取HTML内容功能
    /// </summary>
    public class GetHtmlContentAction : ActionBase
    {
        /// <summary>
        /// 功能类型标识
        /// </summary>
        public override ActionType ActionType => ActionType.GetHtmlContent;

        /// <summary>
        /// 执行操作
        /// </summary>
        public override void Excute()
        {
            string getValueType = ExpressionUtil.GetValue(InputVariables, LanguageKey.URLOrHtmlContent, Id, VariableValueType.Text, false)?.ToString();
            if (string.IsNullOrEmpty(getValueType))
            {
                // A missing source, value path, or required attribute name returns before any
                // output is set.
                return;
            }

            string valuePath = ExpressionUtil.GetValue(InputVariables, LanguageKey.ValuePath, Id, VariableValueType.Text, false)?.ToString();
            if (string.IsNullOrEmpty(valuePath))
            {
                return;
            }

            string encoding = ExpressionUtil.GetValue(InputVariables, LanguageKey.URLEncoding, Id, VariableValueType.Text, false)?.ToString();
            if (string.IsNullOrEmpty(encoding))
            {
                // An empty encoding falls back to the DefaultCode key, which below selects
                // Encoding.Default.
                encoding = LanguageKey.DefaultCode.ToString();
            }

            // Both selector inputs must exist and hold the name of a LanguageKey member; otherwise
            // the Value access or Enum.Parse throws.
            LanguageKey codeValueType = (LanguageKey)Enum.Parse(typeof(LanguageKey), (InputVariables.FirstOrDefault(x => LanguageKey.CodeValueType.Equals(x.Type))).Value.ToString());
            LanguageKey fetchValueType = (LanguageKey)Enum.Parse(typeof(LanguageKey), (InputVariables.FirstOrDefault(x => LanguageKey.FetchValueType.Equals(x.Type))).Value.ToString());

            string attributeName = ExpressionUtil.GetValue(InputVariables, LanguageKey.AttributeName, Id, VariableValueType.Text, false)?.ToString();

            if (LanguageKey.FetchAttributeValue.Equals(fetchValueType) && string.IsNullOrEmpty(attributeName))
            {
                return;
            }

            HtmlDocument htmlDocument;
            // The file check comes first, so a string that names an existing file is always loaded
            // from disk.
            if (File.Exists(getValueType))
            {
                htmlDocument = new HtmlDocument();
                htmlDocument.Load(getValueType);
            }
            else
            {
                if (getValueType.StartsWith("http://", StringComparison.Ordinal) || getValueType.StartsWith("https://", StringComparison.Ordinal))
                {
                    HtmlWeb htmlWeb = new HtmlWeb
                    {
                        OverrideEncoding = LanguageKey.DefaultCode.ToString() == encoding ? Encoding.Default : Encoding.GetEncoding(encoding)
                    };
                    htmlDocument = htmlWeb.Load(getValueType);
                }
                else
                {
                    htmlDocument = new HtmlDocument();
                    htmlDocument.LoadHtml(getValueType);
                }
            }


            List<string> values = new List<string>();

            // SelectNodes yields null rather than an empty collection when nothing matches, hence
            // the fallback to an empty sequence.
            var htmlNodes = htmlDocument.DocumentNode.SelectNodes(valuePath);
            foreach (HtmlNode htmlNode in htmlNodes ?? Enumerable.Empty<HtmlNode>())
            {
                switch (fetchValueType)
                {
                    case LanguageKey.HTMLContent:
                        values.Add(htmlNode.InnerHtml);
                        break;
                    case LanguageKey.TextContent:
                        values.Add(htmlNode.InnerText);
                        break;
                    case LanguageKey.TagContent:
                        values.Add(htmlNode.OuterHtml);
                        break;
                    case LanguageKey.FetchAttributeValue:
                        // A matched node that lacks the attribute is skipped.
                        if (htmlNode.Attributes[attributeName] != null)
                            values.Add(htmlNode.Attributes[attributeName].Value);
                        break;
                }
            }

            foreach (VariableInfo output in OutputVariables)
            {
                switch (output.Type)
                {
                    case LanguageKey.Result:
                        output.Value = values.Count > 0;
                        break;
                    case LanguageKey.Text:

                        // For Single, the first value is written, or null when nothing matched;
                        // any other setting writes the full list.
                        if (LanguageKey.Single.Equals(codeValueType))
                        {
                            output.Value = values.FirstOrDefault();
                        }
                        else
                        {
                            output.Value = values;
                        }
                        break;
                    case LanguageKey.HtmlDocument:
                        // The root node is published even when no values were found, so later
                        // steps can query the same parsed page.
                        output.Value = htmlDocument.DocumentNode;
                        break;
                }
            }
        }
    }
}
