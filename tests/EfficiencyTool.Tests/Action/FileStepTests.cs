using System.Collections.Generic;
using System.IO;
using System.Linq;
using EfficiencyTool.Common.Enums;
using Xunit;
using static EfficiencyTool.Tests.Action.ActionRunner;

namespace EfficiencyTool.Tests.Action
{
    /// <summary>
    /// File steps, each run from a stored action.
    /// </summary>
    public class FileStepTests
    {
        [Fact]
        public void WriteTextFileThenReadFile()
        {
            // Each test works in its own new folder, so files from other tests cannot interfere.
            var path = Path.Combine(TestEnvironment.NewFolder(), "a.txt");
            var main = Run(
                Step(ActionType.WriteTextFileAction,
                    In(LanguageKey.NeedsToBeWritten, "line one"),
                    In(LanguageKey.FilePath, path),
                    In(LanguageKey.Encoding, "UTF-8"),
                    Out(LanguageKey.Result)),
                Step(ActionType.读取文件,
                    In(LanguageKey.文件路径, path),
                    In(LanguageKey.读取方式, LanguageKey.文本.ToString()),
                    In(LanguageKey.编码, "UTF-8"),
                    Out(LanguageKey.文本内容), Out(LanguageKey.是否成功)));

            Assert.Equal(true, main.Output(LanguageKey.Result));
            Assert.Equal("line one", main.Output(LanguageKey.文本内容));
            Assert.Equal(true, main.Output(LanguageKey.是否成功));
        }

        [Fact]
        public void ReadFileOfAMissingFileReportsFailure()
        {
            // A missing file must give false, not an exception. No encoding input is given here.
            var main = Run(Step(ActionType.读取文件,
                In(LanguageKey.文件路径, Path.Combine(TestEnvironment.Root, "missing.txt")),
                In(LanguageKey.读取方式, LanguageKey.文本.ToString()),
                Out(LanguageKey.是否成功)));

            Assert.Equal(false, main.Output(LanguageKey.是否成功));
        }

        [Fact]
        public void ExtractFilePathInfoSplitsThePath()
        {
            // Only the last dot splits the name: "report.final.pdf" gives "report.final" and
            // ".pdf". The file is created first so the path exists.
            var path = Path.Combine(TestEnvironment.NewFolder(), "report.final.pdf");
            File.WriteAllText(path, "");
            var main = Run(Step(ActionType.ExtractFilePathInfo,
                In(LanguageKey.ExtractFilePathInfoAction_ExtractPathTypeInputVariableName,
                    LanguageKey.ExtractFilePathInfoAction_FileInfoExtractPathTypeInputVariableName.ToString()),
                In(LanguageKey.ExtractFilePathInfoAction_FilePathInputVariableName, path),
                Out(LanguageKey.ExtractFilePathInfoAction_FilenameOutputVariableName),
                Out(LanguageKey.ExtractFilePathInfoAction_FilePathSuffixOutputVariableName),
                Out(LanguageKey.ExtractFilePathInfoAction_IsExtractSuccessVariableName)));

            Assert.Equal("report.final", main.Output(LanguageKey.ExtractFilePathInfoAction_FilenameOutputVariableName));
            Assert.Equal(".pdf", main.Output(LanguageKey.ExtractFilePathInfoAction_FilePathSuffixOutputVariableName));
            Assert.Equal(true, main.Output(LanguageKey.ExtractFilePathInfoAction_IsExtractSuccessVariableName));
        }

        [Fact]
        public void FileAndDirectoryOperationFindsFiles()
        {
            var folder = TestEnvironment.NewFolder();
            File.WriteAllText(Path.Combine(folder, "a.txt"), "");
            File.WriteAllText(Path.Combine(folder, "b.log"), "");
            // The pattern "*.txt" must leave out b.log. The results are compared by file name
            // only, so they may be full paths.
            var main = Run(Step(ActionType.FileAndDirectoryOperation,
                In(LanguageKey.FileAndDirectoryOperationAction_ObjectTypeOptionInputVariableName,
                    LanguageKey.FileAndDirectoryOperationAction_GetFile.ToString()),
                In(LanguageKey.FileAndDirectoryOperationAction_PathInputVariableName, folder),
                In(LanguageKey.FileAndDirectoryOperationAction_SearchPatternInputVariableName, "*.txt"),
                Out(LanguageKey.FileAndDirectoryOperationAction_SearchResultOutputVariableName),
                Out(LanguageKey.FileAndDirectoryOperationAction_IsExecutedSuccessfullyOutputVariableName)));

            var found = (List<string>)main.Output(LanguageKey.FileAndDirectoryOperationAction_SearchResultOutputVariableName);
            Assert.Equal(new[] { "a.txt" }, found.Select(Path.GetFileName));
            Assert.Equal(true, main.Output(LanguageKey.FileAndDirectoryOperationAction_IsExecutedSuccessfullyOutputVariableName));
        }

        [Fact]
        public void GenerateTemporaryFilePathCreatesTheFile()
        {
            var main = Run(Step(ActionType.GenerateTemporaryFilePath,
                In(LanguageKey.FileExtension, ".tmp"),
                Out(LanguageKey.GenerateTemporaryFilePath)));

            // The step must create the file as well as return a path ending in the extension.
            var path = (string)main.Output(LanguageKey.GenerateTemporaryFilePath);
            Assert.EndsWith(".tmp", path);
            Assert.True(File.Exists(path));
        }

        [Fact]
        public void SaveImageWritesTheBytes()
        {
            // The "sub" folder does not exist yet, so SaveImage must create it. The saved file
            // must hold exactly the stored bytes, without re-encoding.
            var path = Path.Combine(TestEnvironment.NewFolder(), "sub", "qr.png");
            var main = Run(
                Step(ActionType.GenerateQRCode,
                    In(LanguageKey.QRCodeContent, "saved"),
                    Out(LanguageKey.GenerateQRCodeGraph, "image", VariableValueType.ImageByte)),
                Step(ActionType.SaveImage,
                    In(LanguageKey.Path, path),
                    In(LanguageKey.ByteArray, null, name: "image"),
                    Out(LanguageKey.Path)));

            Assert.Equal((byte[])main.Variable("image"), File.ReadAllBytes(path));
        }
    }
}
