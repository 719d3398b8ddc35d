/*
 * Captures a screen region chosen by the user and runs text recognition on it. After a runtime
 * prerequisite check, it opens a ScreenshotView on the UI thread that writes the capture to a
 * fixed png under the OCR folder, then checks that this file exists. Next it publishes an event to
 * the login view model, points the OCR helper at its resource folder, and shows a localized
 * please-wait notice. It then reads the chosen recognition language from the JSON settings store.
 * An empty first result leads to one wait-and-retry for the language model, and any failure is
 * logged and rethrown with a localized not-recognized prefix.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;
using System;
using System.Collections.Generic;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.Models.Constants;
using ScreenshotOCRCommon;
using Microsoft.Experimental.IO;
using ScreenshotOCRCommon.Controls.ScreenShot;
using System.Threading;
using EfficiencyTool.Common.Extends;
using ScreenshotOCRCommon.Heplers;
using System.Linq;
using EfficiencyTool.Control.Utils;
using Stylet;

namespace EfficiencyTool.Action.Actions
{
    public class OCRAction : ActionBase
    {
        public override ActionType ActionType => ActionType.OCR;

        public override void Excute()
        {
            // CheckVCLib is called with true, and a false result stops the action before any
            // capture window opens.
            if (!CommonUtil.CheckVCLib(true))
            {
                throw new Exception(LanguageKey.CannotUse.Translate());
            }
            var fileName = GlobalConstant.OCRFilePath + "\\1.png";
            ScreenshotView screenshotView = null;
            // Send blocks until the modal screenshot window closes, so screenshotView is assigned
            // before it is read below.
            Execute.Dispatcher.Send(() =>
            {
                screenshotView = new ScreenshotView(fileName, true);
                screenshotView.ShowDialog();
            });
            // A null Image is treated as a cancelled capture.
            if (screenshotView.Image == null)
            {
                throw new Exception(LanguageKey.Cancel.Translate());
            }

            if (!LongPathFile.Exists(fileName))
            {
                throw new Exception(LanguageKey.FileNotFound.ToString());
            }
            try
            {
                var dir = new Dictionary<string, object>();
                dir.Add("IsHaveInstructionSet", null);
                ViewModelBase.EventAggregator.Publish(dir, EventAggregatorToken.LoginViewModelToken);
                FunctionHepler.ChangeOCRResourcesBasePath(GlobalConstant.OCRFilePath);
                FunctionHepler.SetInfos(LanguageUtil.CurLanuageCultureInfo, "截图OCR");
                var lanuageCode = LanguageUtil.GetValue(LanguageKey.LanuageCode);
                // The notice text depends on the UI language code. en-US and zh-CN each get their
                // own text, and any other code falls back to the traditional Chinese text.
                if ("en-US".Equals(lanuageCode))
                {
                    EfficiencyTool.Control.Utils.CommonUtil.ShowSuccess("Text being recognized, please wait a second", null);
                }
                else if ("zh-CN".Equals(lanuageCode))
                {
                    EfficiencyTool.Control.Utils.CommonUtil.ShowSuccess("正在识别中，请稍后", null);
                }
                else
                {
                    EfficiencyTool.Control.Utils.CommonUtil.ShowSuccess("正在識別中，請稍後", null);
                }
                //识别
                var nOCR = (((Dictionary<string, object>)JsonHepler.GetJsonValue())).FirstOrDefault(q => q.Key == "OCRSelectlanguage").Value.ToString();
                // The stored choice en1 becomes en before it is passed to the recognizer and used
                // as the model folder name below.
                if ("en1".Equals(nOCR))
                {
                    nOCR = "en";
                }
                var str = FunctionHepler.MainDoRecognition(nOCR, fileName, LanguageUtil.CurLanuageCultureInfo, "OCR", null, true);
                //本地没有模型文件会识别不出来，OCR会判断模型文件是否存在并下载到本地，需要重试一次
                if (string.IsNullOrEmpty(str?.Trim()))
                {
                    var path = GlobalConstant.OCRFilePath + "\\RecModel\\" + nOCR;
                    // The model folder for the chosen language is waited for up to a minute; the
                    // retry then runs whether or not it appeared and reports its own outcome.
                    for (var seconds = 0; seconds < 60 && !LongPathDirectory.Exists(path); seconds++)
                    {
                        Thread.Sleep(1000);
                    }
                    FunctionHepler.MainDoRecognition(nOCR, fileName, LanguageUtil.CurLanuageCultureInfo, "OCR", null, true);
                }
            }
            catch (Exception exception)
            {
                LogUtil.Logger.Error(exception.Message, exception);
                throw new Exception(LanguageUtil.GetValue(LanguageKey.textWasNotRecognized) + ":" + exception.Message);
            }
        }
    }
}
