/*
 * Sends one HTTP request built from the step's input variables and records the outcome in its
 * output variables. A missing URL ends the step at once and leaves every output untouched. The
 * method, headers, cookies, user agent and timeout are added only when their inputs are non-empty.
 * A completed response sets operateSucceed to true and stores either the body text or the raw
 * bytes, chosen by the http_body input. Any other status sets it to false and can throw when the
 * exception_throw input is true.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using RestSharp;
using System;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// Http请求
    /// </summary>
    public class HttpRequestAction : ActionBase
    {
        /// <summary>
        /// 执行类型
        /// </summary>
        public override ActionType ActionType { get { return ActionType.HttpRequest; } }
        public override void Excute()
        {
            //URL地址
            var url = ExpressionUtil.GetValue(InputVariables, LanguageKey.url, Id)?.ToString();
            // Returning here skips all output writes, so operateSucceed keeps whatever value it
            // held before this step ran.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            // Despite its name, proxy holds the HTTP method: the webServer input's value is
            // converted to RestSharp's Method enum.
            var proxy = InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.webServer)).Value.ToEnum<Method>();
            //请求头
            var headers = ExpressionUtil.GetValue(InputVariables, LanguageKey.http_header, Id)?.ToString();
            //Cookie
            var cookie = ExpressionUtil.GetValue(InputVariables, LanguageKey.cookie, Id)?.ToString();
            //输出类型
            var outputType = ExpressionUtil.GetValue(InputVariables, LanguageKey.http_body, Id)?.ToString();
            //User-Agent
            var userAgent = ExpressionUtil.GetValue(InputVariables, LanguageKey.user_agent, Id)?.ToString();
            //超时
            var timeout = ExpressionUtil.GetValue(InputVariables, LanguageKey.timeOut, Id)?.ToString();
            // 异常抛出
            var isThrow = (bool)InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.exception_throw)).Value;
            // The client's base is the full URL and the request resource is empty, so the request
            // goes to exactly that URL; a relative or malformed string makes the Uri constructor
            // throw.
            var client = new RestClient(new Uri(url));
            var request = new RestRequest("", proxy);
            //请求头
            if (!string.IsNullOrEmpty(headers))
            {
                // Headers are one per line; "\r\n", "\r" and "\n" endings all split, and blank
                // lines are skipped.
                foreach (var header in headers.ToRows().Where(x => !string.IsNullOrWhiteSpace(x)).ToList())
                {
                    // The header is split only at the first colon, so "X-Time: 10:30" yields the
                    // name "X-Time" and the value " 10:30"; a line with no colon gives one part,
                    // which becomes both the name and the value.
                    var headerSplit = header.Split(new[] { ':' }, 2);
                    request.AddHeader(headerSplit.First(), headerSplit.Last());
                }
            }
            //Cookie
            if (!string.IsNullOrEmpty(cookie))
            {
                // Each part is trimmed after splitting, so "a=1; b=2" becomes the cookies a=1 and
                // b=2.
                foreach (var cook in cookie.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)).ToList())
                {
                    // A part with no "=" gives a single element, so "flag" becomes a cookie named
                    // flag whose value is also flag.
                    var cookSplit = cook.Split(new[] { '=' }, 2);
                    request.AddCookie(cookSplit.First().Trim(), cookSplit.Last().Trim());
                }
            }
            //User-Agent
            if (!string.IsNullOrEmpty(userAgent))
            {
                // RestSharp replaces a User-Agent header with the client's agent, so the agent is
                // set there.
                client.UserAgent = userAgent;
            }
            //超时
            if (!string.IsNullOrEmpty(timeout))
            {
                // The timeout input is in seconds and RestSharp expects milliseconds, so "5"
                // becomes 5000; text that is not a number makes int.Parse throw.
                request.Timeout = int.Parse(timeout) * 1000;
            }
            var response = client.Execute(request);
            // ResponseStatus reports whether the exchange itself finished, so a reply with an HTTP
            // error code such as 404 still takes this branch.
            if (object.Equals(ResponseStatus.Completed, response.ResponseStatus))
            {
                OutputVariables.ForEach(x => { if (object.Equals(LanguageKey.operateSucceed, x.Type)) { x.Value = true; } });
                // The body choice is matched against enum names as text; any other value stores no
                // body, though operateSucceed is still set to true.
                if (outputType == LanguageKey.content.ToString())
                {
                    OutputVariables.ForEach(x => { if (object.Equals(LanguageKey.data, x.Type)) { x.Value = response.Content; } });
                }
                else if (outputType == LanguageKey.bytes.ToString())
                {
                    OutputVariables.ForEach(x => { if (object.Equals(LanguageKey.bytesArray, x.Type)) { x.Value = response.RawBytes; } });
                }
            }
            else
            {
                // Timeouts, connection failures and aborted requests land here.
                OutputVariables.ForEach(x => { if (object.Equals(LanguageKey.operateSucceed, x.Type)) { x.Value = false; } });
                if (isThrow)
                {
                    // Throwing stops the step after operateSucceed has already been set to false.
                    throw new Exception("");
                }
            }
        }
    }
}
