/*
 * Parses a JSON text input into a JToken and fills each output variable according to its type,
 * either with the whole token or with the result of applying one of several path inputs to it.
 * Every input is resolved through ExpressionUtil.GetValue. A Switch input of "True" makes any
 * failure throw; otherwise failures are swallowed and reported through a Success output.
 * GetPathValue turns a path into serialized text, falling back from a single match to all matches.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    public class GetJsonContentAction : ActionBase
    {
        public override ActionType ActionType => ActionType.GetJsonContent;

        public override void Excute()
        {
            // The Switch value must stringify to exactly "True", which is the form bool.ToString
            // gives; a missing input or any other text leaves showlog false, and the flag is also
            // passed as failedStop to each input lookup.
            var showlog = "True".Equals(InputVariables.FirstOrDefault(x => LanguageKey.Switch.Equals(x.Type))?.Value?.ToString());
            var success = true;
            try
            {
                // A missing or empty JSON input counts as a failure: the throw lands in the catch
                // below and becomes success = false.
                var expression = ExpressionUtil.GetValue(InputVariables, LanguageKey.Json, this.Id, failedStop: showlog)?.ToString();
                if (string.IsNullOrEmpty(expression))
                    throw new Exception("");

                // Malformed JSON makes Parse throw here, before any output variable has been
                // assigned.
                var jToken = JToken.Parse(expression);

                //读取jsonpath
                var jsonpath = ExpressionUtil.GetValue(InputVariables, LanguageKey.JsonPath, this.Id, failedStop: showlog)?.ToString();
                var xmlpath = ExpressionUtil.GetValue(InputVariables, LanguageKey.XmlPath, this.Id, failedStop: showlog)?.ToString();
                var cssSelector = ExpressionUtil.GetValue(InputVariables, LanguageKey.CssSelector, this.Id, failedStop: showlog)?.ToString();

                var defaultValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.DefaultValue, this.Id, failedStop: showlog)?.ToString();
                var childPath = ExpressionUtil.GetValue(InputVariables, LanguageKey.ChildPath2, this.Id, failedStop: showlog)?.ToString();

                // An output whose matching path input is empty is left as it was rather than
                // cleared, and outputs of other types are ignored.
                foreach (var outputVariable in OutputVariables)
                {
                    switch (outputVariable.Type)
                    {
                        case LanguageKey.JsonContent:
                            // Gets the parsed token object itself, not serialized text.
                            outputVariable.Value = jToken;
                            break;
                        case LanguageKey.JsonPathContent:
                            if (string.IsNullOrEmpty(jsonpath))
                                break;
                            outputVariable.Value = GetPathValue(jToken, jsonpath);
                            break;
                        case LanguageKey.XmlPathContent:
                            if (string.IsNullOrEmpty(xmlpath))
                                break;
                            outputVariable.Value = GetPathValue(jToken, xmlpath);
                            break;
                        case LanguageKey.CssSelectorContent:
                            if (string.IsNullOrEmpty(cssSelector))
                                break;
                            outputVariable.Value = GetPathValue(jToken, cssSelector);
                            break;
                        case LanguageKey.DefaultValueContent:
                            if (string.IsNullOrEmpty(defaultValue))
                                break;
                            outputVariable.Value = GetPathValue(jToken, defaultValue);
                            break;
                        case LanguageKey.ChildPathContent:
                            if (string.IsNullOrEmpty(childPath))
                                break;
                            outputVariable.Value = GetPathValue(jToken, childPath);
                            break;
                    }
                }
            }
            catch
            {
                // Any exception from parsing, input lookup or path evaluation ends up here, so
                // outputs set before the failure keep their new values.
                success = false;
            }
            // With logging on, a failure rethrows a blank exception and the Success output is
            // never written; with logging off, Success receives false.
            if (showlog && !success)
                throw new Exception("");

            var successVariable = OutputVariables.FirstOrDefault(x => LanguageKey.Success.Equals(x.Type));
            if (successVariable != null)
                successVariable.Value = success;
        }

        /// <summary>
        /// SelectToken throws when a path matches more than one token, and the catch then
        /// serializes every match instead; for example, "$.a[*]" over {"a":[1,2]} fails as a single
        /// token, so SelectTokens yields 1 and 2. A path that matches nothing makes SelectToken
        /// return null, and that null is passed to ObjectToJson.
        /// </summary>
        public string GetPathValue(JToken jToken, string path)
        {
            try
            {
                return jToken.SelectToken(path).ObjectToJson();
            }
            catch
            {
                return jToken.SelectTokens(path).ObjectToJson();
            }
        }
    }
}
