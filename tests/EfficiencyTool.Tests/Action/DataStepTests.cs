using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Xunit;
using static EfficiencyTool.Tests.Action.ActionRunner;

namespace EfficiencyTool.Tests.Action
{
    /// <summary>
    /// Time, data, web and script steps, each run from a stored action.
    /// </summary>
    public class DataStepTests
    {
        [Fact]
        public void GetTimeParsesShiftsAndFormats()
        {
            var main = Run(Step(ActionType.GetTime,
                In(LanguageKey.InputTimeFrom, LanguageKey.OriginalString.ToString()),
                In(LanguageKey.SourceString, "2024-03-05 06:07:08"),
                In(LanguageKey.DayDiff, "1"), In(LanguageKey.HourDiff, "0"), In(LanguageKey.MinuteDiff, "0"),
                In(LanguageKey.SecondDiff, "0"), In(LanguageKey.MonthDiff, "0"),
                In(LanguageKey.OutputTimeLanguage, "yyyy-MM-dd HH:mm"),
                Out(LanguageKey.SourceString), Out(LanguageKey.ParseDay), Out(LanguageKey.IsExecuteSucceed), Out(LanguageKey.OutputTimestamp)));

            Assert.Equal("2024-03-06 06:07", main.Output(LanguageKey.SourceString));
            Assert.Equal(new DateTime(2024, 3, 6, 6, 7, 8).ToTimestamp(TimestampEnum.Milliseconds), main.Output(LanguageKey.OutputTimestamp));
            Assert.Equal(6, main.Output(LanguageKey.ParseDay));
            Assert.Equal(true, main.Output(LanguageKey.IsExecuteSucceed));
        }

        [Fact]
        public void CalculationTimeSubtractsDates()
        {
            var main = Run(Step(ActionType.CalculationTime,
                In(LanguageKey.type, LanguageKey.calculation_type_subtract.ToString()),
                In(LanguageKey.date, "2024-01-01 00:00:00"),
                In(LanguageKey.datetime, "2024-01-03 12:00:00"),
                Out(LanguageKey.total_hours), Out(LanguageKey.is_successful)));

            Assert.Equal(60d, main.Output(LanguageKey.total_hours));
            Assert.Equal(true, main.Output(LanguageKey.is_successful));

            var badFormat = Run(Step(ActionType.CalculationTime,
                In(LanguageKey.type, LanguageKey.calculation_type_subtract.ToString()),
                In(LanguageKey.date, "2024-01-01 00:00:00"),
                In(LanguageKey.datetime, "2024-01-03 12:00:00"),
                In(LanguageKey.format, "hh:mm"),
                Out(LanguageKey.formatted_string), Out(LanguageKey.is_successful)));
            Assert.Equal(false, badFormat.Output(LanguageKey.is_successful));
        }

        [Fact]
        public void CalculationTimeAddsAMonthAlone()
        {
            var main = Run(Step(ActionType.CalculationTime,
                In(LanguageKey.type, LanguageKey.calculation_type_add_time.ToString()),
                In(LanguageKey.date, "2024-01-31 08:00:00"),
                In(LanguageKey.month, "1"), In(LanguageKey.day, ""),
                Out(LanguageKey.result_date)));

            Assert.Equal(new DateTime(2024, 2, 29, 8, 0, 0), main.Output(LanguageKey.result_date));
        }

        [Fact]
        public void SleepWaitsTheDelay()
        {
            var watch = Stopwatch.StartNew();
            Run(Step(ActionType.Sleep, In(LanguageKey.Delay, "300")));

            Assert.True(watch.ElapsedMilliseconds >= 300);
        }

        [Fact]
        public void DictionaryOperationSetsAValue()
        {
            var main = Run(Step(ActionType.DictionaryOperationAction,
                In(LanguageKey.Operater, LanguageKey.SetValue.ToString()),
                In(LanguageKey.Dictionary, "{\"a\":1}"),
                In(LanguageKey.Key, "b"),
                In(LanguageKey.Value, "2"),
                Out(LanguageKey.OutputValue), Out(LanguageKey.IsSuccess)));

            var dictionary = (Dictionary<string, object>)main.Output(LanguageKey.OutputValue);
            Assert.Equal("2", dictionary["b"]);
            Assert.Equal(1L, dictionary["a"]);
            Assert.Equal(true, main.Output(LanguageKey.IsSuccess));
        }

        [Fact]
        public void GetJsonContentSelectsByPath()
        {
            var main = Run(Step(ActionType.GetJsonContent,
                In(LanguageKey.Json, "{\"items\":[{\"name\":\"x\"},{\"name\":\"y\"}]}"),
                In(LanguageKey.JsonPath, "$.items[1].name"),
                Out(LanguageKey.JsonPathContent), Out(LanguageKey.Success)));

            Assert.Equal("\"y\"", main.Output(LanguageKey.JsonPathContent));
            Assert.Equal(true, main.Output(LanguageKey.Success));
        }

        [Fact]
        public void GetHtmlContentReadsAServedPage()
        {
            var url = TestEnvironment.ServeOnce(Encoding.UTF8.GetBytes("<html><body><p class='a'>one</p><p>two</p></body></html>"), "text/html");
            var main = Run(Step(ActionType.GetHtmlContent,
                In(LanguageKey.URLOrHtmlContent, url),
                In(LanguageKey.ValuePath, "//p"),
                In(LanguageKey.CodeValueType, LanguageKey.All.ToString()),
                In(LanguageKey.FetchValueType, LanguageKey.TextContent.ToString()),
                Out(LanguageKey.Text), Out(LanguageKey.Result)));

            Assert.Equal(new List<string> { "one", "two" }, main.Output(LanguageKey.Text));
            Assert.Equal(true, main.Output(LanguageKey.Result));

            var classes = Run(Step(ActionType.GetHtmlContent,
                In(LanguageKey.URLOrHtmlContent, "<html><body><p class='a'>one</p><p>two</p></body></html>"),
                In(LanguageKey.ValuePath, "//p"),
                In(LanguageKey.CodeValueType, LanguageKey.All.ToString()),
                In(LanguageKey.FetchValueType, LanguageKey.FetchAttributeValue.ToString()),
                In(LanguageKey.AttributeName, "class"),
                Out(LanguageKey.Text)));
            Assert.Equal(new List<string> { "a" }, classes.Output(LanguageKey.Text));
        }

        [Fact]
        public void HttpRequestSendsTheUserAgentAndReturnsTheBody()
        {
            string userAgent = null, header = null;
            var url = TestEnvironment.ServeOnce(Encoding.UTF8.GetBytes("pong"), "text/plain", x => { userAgent = x.UserAgent; header = x.Headers["X-B"]; });
            var main = Run(Step(ActionType.HttpRequest,
                In(LanguageKey.url, url),
                In(LanguageKey.webServer, "GET"),
                In(LanguageKey.http_header, "X-A: 1\nX-B: 2\n"),
                In(LanguageKey.user_agent, "EfficiencyTool/1.0"),
                In(LanguageKey.http_body, LanguageKey.content.ToString()),
                In(LanguageKey.exception_throw, true),
                Out(LanguageKey.data), Out(LanguageKey.operateSucceed)));

            Assert.Equal("EfficiencyTool/1.0", userAgent);
            Assert.Equal("2", header);
            Assert.Equal("pong", main.Output(LanguageKey.data));
            Assert.Equal(true, main.Output(LanguageKey.operateSucceed));
        }

        [Fact]
        public void DownloadFileSavesTheServedFile()
        {
            var folder = TestEnvironment.NewFolder();
            string userAgent = null;
            var url = TestEnvironment.ServeOnce(new byte[] { 1, 2, 3 }, seen: x => userAgent = x.UserAgent);
            var main = Run(Step(ActionType.DownloadFile,
                In(LanguageKey.Source, url),
                In(LanguageKey.Path, folder),
                In(LanguageKey.FileName, "data.bin"),
                In(LanguageKey.UserAgent, "EfficiencyTool/1.0"),
                Out(LanguageKey.FilePath), Out(LanguageKey.IsSuccess)));

            Assert.Equal(true, main.Output(LanguageKey.IsSuccess));
            Assert.Equal("EfficiencyTool/1.0", userAgent);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes((string)main.Output(LanguageKey.FilePath)));
        }

        [Fact]
        public void SendEmailDeliversToTheServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var received = Task.Run(() => ReceiveOneMail(listener));

            var main = Run(Step(ActionType.SendEmailAction,
                In(LanguageKey.EmailServer, "127.0.0.1"),
                In(LanguageKey.EmailPort, port.ToString()),
                In(LanguageKey.EmailIsUseEncryptConnection, false),
                In(LanguageKey.EmailSendingEmail, "from@example.com"),
                In(LanguageKey.Addressee, "to@example.com"),
                In(LanguageKey.EmailTopic, "Hello"),
                In(LanguageKey.EmailBody, "Body text"),
                Out(LanguageKey.IsSuccess)));

            Assert.Equal(true, main.Output(LanguageKey.IsSuccess));
            Assert.True(received.Wait(10000));
            Assert.Contains("RCPT TO:<to@example.com>", received.Result);
            Assert.Contains("Subject: Hello", received.Result);
        }

        /// <summary>
        /// A minimal SMTP server: accepts one mail and returns the whole conversation.
        /// </summary>
        private static string ReceiveOneMail(TcpListener listener)
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
            {
                var log = new StringBuilder();
                writer.WriteLine("220 localhost ready");
                var inData = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    log.AppendLine(line);
                    if (inData)
                    {
                        if (line == ".")
                        {
                            inData = false;
                            writer.WriteLine("250 queued");
                        }
                        continue;
                    }
                    var command = line.ToUpperInvariant();
                    if (command.StartsWith("EHLO") || command.StartsWith("HELO"))
                    {
                        writer.WriteLine("250 localhost");
                    }
                    else if (command.StartsWith("DATA"))
                    {
                        inData = true;
                        writer.WriteLine("354 end with .");
                    }
                    else if (command.StartsWith("QUIT"))
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else
                    {
                        writer.WriteLine("250 ok");
                    }
                }
                listener.Stop();
                return log.ToString();
            }
        }

        [Fact]
        public void GeneratedQRCodeIsIdentified()
        {
            var main = Run(
                Step(ActionType.GenerateQRCode,
                    In(LanguageKey.QRCodeContent, "hello qr"),
                    Out(LanguageKey.GenerateQRCodeGraph, "qr", VariableValueType.ImageByte)),
                Step(ActionType.IdentifyQRCode,
                    In(LanguageKey.image, null, VariableValueType.VariableName, "qr"),
                    Out(LanguageKey.qrCodeData), Out(LanguageKey.operateSucceed)));

            Assert.Equal("hello qr", main.Output(LanguageKey.qrCodeData));
            Assert.Equal(true, main.Output(LanguageKey.operateSucceed));
        }

        [Fact]
        public void ImageAndBase64ConvertRoundTrips()
        {
            var main = Run(new[]
            {
                Step(ActionType.GenerateQRCode,
                    In(LanguageKey.QRCodeContent, "image"),
                    Out(LanguageKey.GenerateQRCodeGraph, "image", VariableValueType.ImageByte)),
                Step(ActionType.ImageAndBase64Convert,
                    In(LanguageKey.conversion, "ImageToBase64"),
                    In(LanguageKey.bytes, null, name: "image"),
                    Out(LanguageKey.content, "text")),
                Step(ActionType.ImageAndBase64Convert,
                    In(LanguageKey.conversion, "Base64ToImage"),
                    In(LanguageKey.content, null, name: "text"),
                    Out(LanguageKey.bytes, "back"))
            });

            var image = (byte[])main.Variable("image");
            Assert.Equal(Convert.ToBase64String(image), main.Variable("text"));
            Assert.Equal(image, main.Variable("back"));
        }

        [Fact]
        public void RunJavascriptCodeSetsVariables()
        {
            var main = Run(new[]
            {
                Step(ActionType.RunJavascriptCode,
                    In(LanguageKey.Code, "function exec() { ShortcutSetVar('b', ShortcutGetVar('s') + (ShortcutGetVar('n') * 2)); return 0; }"),
                    Out(LanguageKey.ExitCode), Out(LanguageKey.IsSucessful)),
                Step(ActionType.CombineIntoText,
                    In(LanguageKey.format, "{0}"), In(LanguageKey.argument0, null, name: "b"), Out(LanguageKey.result))
            }, new[] { Var("s", "n="), Var("n", 21, VariableValueType.Integer), Var("b", "") });

            Assert.Equal("n=42", main.Output(LanguageKey.result));
            Assert.Equal(true, main.Output(LanguageKey.IsSucessful));
        }
    }
}
