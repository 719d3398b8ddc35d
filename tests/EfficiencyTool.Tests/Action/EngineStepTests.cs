using System;
using System.Drawing;
using System.IO;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Utils;
using Xunit;
using static EfficiencyTool.Tests.Action.ActionRunner;

namespace EfficiencyTool.Tests.Action
{
    /// <summary>
    /// Steps that hand on to an engine: OCR download, images, C#.
    /// </summary>
    public class EngineStepTests
    {
        [Fact]
        public void ATaskWithOcrFirstDownloadsTheEngine()
        {
            var folder = TestEnvironment.NewFolder();
            var config = new ConfigSqliteHelper();
            config.CreateTable();
            // The OCR download URL is read from config and points at a one-shot local server. The
            // step itself has no inputs; the "path" variable gives the target folder.
            config.InsertOrReplace(new Config
            {
                Key = ConfigKey.OCRDownloadUrl.ToString(),
                Value = TestEnvironment.ServeOnce(new byte[] { 7, 7, 7 })
            });

            Run(new[] { Step(ActionType.OCR) }, new[] { Var("path", folder) });

            // Only the download is checked: the served bytes must land in the folder under the
            // name "file".
            Assert.Equal(new byte[] { 7, 7, 7 }, File.ReadAllBytes(Path.Combine(folder, "file")));
        }

        [Fact]
        public void ImageProcessingRunsTheFormula()
        {
            var main = Run(
                Step(ActionType.GenerateQRCode,
                    In(LanguageKey.QRCodeContent, "resize me"),
                    Out(LanguageKey.GenerateQRCodeGraph, "image", VariableValueType.ImageByte)),
                Step(ActionType.ImageProcessingAction,
                    In(LanguageKey.ImageProcessDataMode, LanguageKey.NewImage.ToString()),
                    In(LanguageKey.Image, null, VariableValueType.Bytes, "image"),
                    In(LanguageKey.Formula, "Resize:40,20\r\nFilter:5"),
                    Out(LanguageKey.Output), Out(LanguageKey.Status)));

            Assert.Equal(true, main.Output(LanguageKey.Status));
            using (var result = ((byte[])main.Output(LanguageKey.Output)).ByteToBitmap())
            {
                Assert.Equal(new Size(40, 20), result.Size);
                // Invert turns the QR code's white border black.
                Assert.True(result.GetPixel(1, 1).GetBrightness() < 0.2);
            }
        }

        [Fact]
        public void RunCSharpCodeReturnsTheMethodsResultAndFailsOnBrokenCode()
        {
            // Both runs use the same method name and parameters; "3,2" gives 3 × 2 = 6.
            ActionList CSharp(string code) => Step(ActionType.RunCSharpCode,
                In(LanguageKey.CodeCode, code),
                In(LanguageKey.MethodName, "Product"),
                In(LanguageKey.Parameter, "3,2"),
                Out(LanguageKey.OutPut, "product"));

            Assert.Equal(6, Run(CSharp("int Product(int a, int b) { return a * b; }")).Variable("product"));
            // A compile failure comes out of Run as an exception whose message carries the
            // compiler's "error CS" text, and not as a status output.
            Assert.Contains("error CS", Assert.ThrowsAny<Exception>(() => Run(CSharp("int Product(int a, int b) { return a * ; }"))).Message);
        }
    }
}
