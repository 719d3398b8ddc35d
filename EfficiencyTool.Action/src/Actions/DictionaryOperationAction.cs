/*
 * Runs one dictionary operation chosen by the Operater input and writes its outcome to the
 * IsSuccess and OutputValue output variables. Only the inputs that the chosen operation needs are
 * evaluated; a parse operation reads a string instead of a dictionary. A thrown exception is
 * rethrown when AutoTranslation is true; otherwise it is caught and reported as IsSuccess false,
 * with OutputValue left null.
 */
namespace EfficiencyTool.Action.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Bases;
    using Common.Enums;
    using Common.Extends;
    using Common.Models.DataStructures;
    using Utils;

    public class DictionaryOperationAction : ActionBase
    {
        public override ActionType ActionType => ActionType.DictionaryOperationAction;

        public override void Excute()
        {
            var autoTranslation = ("True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.AutoTranslation)?.Value?.ToString()));
            _ = ("True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.ContinueOnError)?.Value?.ToString()));
            var overwrite = ("True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Overwrite)?.Value?.ToString()));
            // First throws when no Operater input exists, so this input is required, unlike the
            // flag inputs above.
            var operater = InputVariables.First(x => x.Type == LanguageKey.Operater).Value.ToEnum<LanguageKey>();
            Dictionary<string, object> dictionary = null;
            string key = null;
            string dictionaryString = null;
            object value = null;
            object result = null;
            bool isSuccess = true;
            // Parsing builds a new dictionary from text, so no input dictionary is evaluated for
            // it and dictionary stays null here.
            if (operater != LanguageKey.ParseStringToDictionary)
            {
                dictionary = ExpressionUtil.GetValue(InputVariables, LanguageKey.Dictionary, Id, VariableValueType.Object, autoTranslation).TryDictionary<string, object>();
            }
            if (operater == LanguageKey.TryGetValue ||
                operater == LanguageKey.SetValue ||
                operater == LanguageKey.SetObjectValue ||
                operater == LanguageKey.RemoveKey)
            {
                key = ExpressionUtil.GetValue(InputVariables, LanguageKey.Key, Id, VariableValueType.String, autoTranslation)?.ToString();
            }
            if (operater == LanguageKey.SetValue)
            {
                value = ExpressionUtil.GetValue(InputVariables, LanguageKey.Value, Id, VariableValueType.String, autoTranslation)?.ToString();
            }
            // Unlike SetValue, no value type is requested and the result is not turned into a
            // string, so an object value is stored as evaluated.
            if (operater == LanguageKey.SetObjectValue)
            {
                value = ExpressionUtil.GetValue(InputVariables, LanguageKey.Value, Id, null, autoTranslation);
            }
            if (operater == LanguageKey.ParseStringToDictionary)
            {
                dictionaryString = ExpressionUtil.GetValue(InputVariables, LanguageKey.DictionaryString, Id, VariableValueType.String, autoTranslation)?.ToString();
            }
            try
            {
                // Any unmatched operator leaves result null and isSuccess true.
                switch (operater)
                {
                    case LanguageKey.TryGetValue:
                        // The indexer throws KeyNotFoundException for a missing key, so a lookup
                        // miss becomes IsSuccess false rather than a null result, unless
                        // AutoTranslation rethrows it.
                        result = dictionary[key];
                        break;
                    case LanguageKey.SetValue:
                    case LanguageKey.SetObjectValue:
                        dictionary.SetValue(key, value, overwrite);
                        result = dictionary;
                        break;
                    case LanguageKey.RemoveKey:
                        // The output is the bool from Remove, false when the key was absent, not
                        // the dictionary.
                        result = dictionary.Remove(key);
                        break;
                    case LanguageKey.ClearDictionary:
                        dictionary.Clear();
                        result = dictionary;
                        break;
                    case LanguageKey.DictionaryKeys:
                        result = dictionary.Keys.ToList();
                        break;
                    case LanguageKey.DictionaryValues:
                        result = dictionary.Values.ToList();
                        break;
                    // Builds a query-like string, for example {a:1, b:2} gives "a=1&b=2"; keys or
                    // values that contain '&' or '=' are written unescaped.
                    case LanguageKey.DictionaryToString:
                        var array = new List<string>();
                        foreach (var item in dictionary)
                        {
                            array.Add($"{item.Key}={item.Value}");
                        }

                        result = string.Join("&", array);
                        break;
                    case LanguageKey.Flip:
                        result = (Dictionary<string, object>)dictionary.FlipKeyValue();
                        break;
                    case LanguageKey.ParseStringToDictionary:
                        // dictionary is always null here because it was not read for this
                        // operator, so a new one is created.
                        dictionary ??= new Dictionary<string, object>();
                        foreach (var item in dictionaryString.Split('&'))
                        {
                            // An entry without '=' makes lines[1] throw, and text after a second
                            // '=' is dropped: "a=b=c" stores a as "b".
                            var lines = item.Split('=');
                            // Add throws on a repeated key, so "a=1&a=2" fails the whole parse.
                            dictionary.Add(lines[0], lines[1]);
                        }
                        result = dictionary;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                if (autoTranslation)
                {
                    throw;
                }
                isSuccess = false;
            }
            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.IsSuccess:
                        item.Value = isSuccess;
                        break;
                    case LanguageKey.OutputValue:
                        item.Value = result;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
