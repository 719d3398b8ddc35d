/*
 * Drives the home page: it holds the OCR and translation language lists, the chosen languages, and
 * the recognized and translated text with their states, all exposed through change notifications.
 * Choosing an OCR language saves it. If that language's model folder exists, recognition runs at
 * once. If not, a zip of the model is downloaded, unpacked with a bundled 7z.exe, and recognition
 * then runs. Choosing a translation language or pressing translate pings a fixed host and starts
 * translation on a worker task. Results and states come back through static FunctionHepler events
 * that the constructor subscribes to, and much of the work runs on thread-pool tasks, off the UI
 * thread.
 */
using ScreenshotOCRCommon.Enum;
using ScreenshotOCRCommon.Heplers;
using ScreenshotOCRCommon.Manager;
using ScreenshotOCRCommon.Properties;
using ScreenshotOCRCommon.Resources.language;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using TS.Downloader;
using TS.MvvmLight.Command;
using Application = System.Windows.Application;


namespace ScreenshotOCRCommon.ViewModels
{
    public class HomePageVM : VMBase
    {
        private static object _lockObj = new object();

        private static HomePageVM _instance;
        /// <summary>
        /// Double-checked locking: the unlocked null test avoids taking the lock once the instance
        /// exists, and the second test inside the lock stops two threads that both saw null from
        /// each building one. The first read runs the constructor, which only starts its set-up on
        /// a background task, so the returned instance may not be populated yet.
        /// </summary>
        public static HomePageVM Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new HomePageVM();
                        }
                    }
                }

                return _instance;
            }
        }

        private bool _isOnce = true;

        private TranslateState _translateState = TranslateState.None;

        private OCRState _ocrState = OCRState.Start;

        private string _OCRFilePath;

        private string tarInfo;

        protected bool _isDownloadSuccess;
        /// <summary>
        /// Unlike the other setters, this one raises the notification on every assignment, even
        /// when the value is unchanged; the download-completed handler sets it true or false.
        /// </summary>
        public bool IsDownloadSuccess
        {
            get { return _isDownloadSuccess; }
            set
            {
                _isDownloadSuccess = value;
                this.RaisePropertyChanged("IsDownloadSuccess");
            }
        }


        #region 下拉列表数据源属性
        //ocr的所有下拉列表值
        private Dictionary<string, string> _comboBoxOCRList;
        /// <summary>
        /// Maps an OCR language flag to its display value. LoadOCRList replaces it whole, and the
        /// setter compares references, so edits made inside the same dictionary raise no
        /// notification.
        /// </summary>
        public Dictionary<string, string> ComboBoxOCRList
        {
            get
            {
                return _comboBoxOCRList;
            }
            set
            {
                if (_comboBoxOCRList != value)
                {
                    _comboBoxOCRList = value;
                    this.RaisePropertyChanged("ComboBoxOCRList");
                }
            }
        }
        //翻译页面的所有下拉列表值
        private Dictionary<string, string> _comboBoxTranslateList;
        /// <summary>
        /// Maps a translate flag to its display value, filled by AssemblyUnitList;
        /// TranslatItemClickChanged and UpdateConfiguration look up flags in it, so it must be
        /// loaded before they run.
        /// </summary>
        public Dictionary<string, string> ComboBoxTranslateList
        {
            get
            {
                return _comboBoxTranslateList;
            }
            set
            {
                if (_comboBoxTranslateList != value)
                {
                    _comboBoxTranslateList = value;
                    this.RaisePropertyChanged("ComboBoxTranslateList");
                }
            }
        }
        private int _selectedTranslateIndex;
        public int SelectedTranslateIndex
        {
            get
            {
                return _selectedTranslateIndex;
            }
            set
            {
                if (_selectedTranslateIndex != value)
                {
                    _selectedTranslateIndex = value;
                    this.RaisePropertyChanged("SelectedTranslateIndex");
                }
            }
        }
        /// <summary>
        /// Key of the chosen OCR language. It also names the model folder RecModel\&lt;flag&gt; and
        /// the archive &lt;flag&gt;.zip, and the download-completed handler reads it when the event
        /// fires, not when the download began.
        /// </summary>
        private string _selectedOCRFlag;
        //选择后的ocr的flag
        public string SelectedOCRFlag
        {
            get
            {
                return _selectedOCRFlag;
            }
            set
            {
                if (_selectedOCRFlag != value)
                {
                    _selectedOCRFlag = value;
                    this.RaisePropertyChanged("SelectedOCRFlag");
                }
            }
        }
        private string _selectedOCRValue;
        /// <summary>
        /// Display value looked up from ComboBoxOCRList for the chosen flag; it is null when the
        /// flag is not in the list, and that null is written to the settings as well.
        /// </summary>
        public string SelectedOCRValue
        {
            get
            {
                return _selectedOCRValue;
            }
            set
            {
                if (_selectedOCRValue != value)
                {
                    _selectedOCRValue = value;
                    this.RaisePropertyChanged("SelectedOCRValue");
                }
            }
        }

        //选择后的翻译值
        private string _selectedTrValue;
        public string SelectedTrValue
        {
            get
            {
                return _selectedTrValue;
            }
            set
            {
                if (_selectedTrValue != value)
                {
                    _selectedTrValue = value;
                    this.RaisePropertyChanged("SelectedTrValue");
                }
            }
        }
        /// <summary>
        /// Target language passed to MainDoTranslate by ClicktranslateBtn; it is restored from the
        /// saved settings at start-up and replaced on each translate selection.
        /// </summary>
        private string _selectedTrFlag;
        //选择后的翻译值的flag
        public string SelectedTrFlag
        {
            get
            {
                return _selectedTrFlag;
            }
            set
            {
                if (_selectedTrFlag != value)
                {
                    _selectedTrFlag = value;
                    this.RaisePropertyChanged("SelectedTrFlag");
                }
            }
        }
        private Dictionary<string, string> _trSelectedItem = new Dictionary<string, string>();
        public Dictionary<string, string> TrSelectedItem
        {
            get
            {
                return this._trSelectedItem;
            }
            set
            {
                if (this._trSelectedItem != value)
                {
                    this._trSelectedItem = value;
                    this.RaisePropertyChanged("TrSelectedItem");
                }
            }
        }
        private bool _isShowTranslate;
        /// <summary>
        /// Showing the translation part squares the setting bar's corners and gives it a 1-unit
        /// bottom border. Hiding it restores rounded bottom corners of 4 and no border, matching
        /// the field initial values. Both layout properties change before IsShowTranslate itself is
        /// raised.
        /// </summary>
        public bool IsShowTranslate
        {
            get
            {
                return this._isShowTranslate;
            }
            set
            {
                if (this._isShowTranslate != value)
                {
                    this._isShowTranslate = value;

                    this.SettingBarCornerRadius = this._isShowTranslate ? new System.Windows.CornerRadius(0D) : new System.Windows.CornerRadius(0D, 0D, 4D, 4D);

                    this.SettingBarBorderThickness = this._isShowTranslate ? new Thickness(0D, 0D, 0D, 1D) : new Thickness(0D);

                    this.RaisePropertyChanged("IsShowTranslate");
                }
            }
        }

        public TranslateState TranslateState
        {
            get
            {
                return this._translateState;
            }
            set
            {
                if (this._translateState != value)
                {
                    this._translateState = value;
                    this.RaisePropertyChanged("TranslateState");
                }
            }
        }

        /// <summary>
        /// Set locally to Start, NoConnection or Fail, and otherwise by the ChangeOCRState handler
        /// when FunctionHepler reports a new state.
        /// </summary>
        public OCRState OCRState
        {
            get
            {
                return this._ocrState;
            }
            set
            {
                if (this._ocrState != value)
                {
                    this._ocrState = value;
                    this.RaisePropertyChanged("OCRState");
                }
            }
        }

        private string _translateResText;
        public string TranslateResText
        {
            get
            {
                return _translateResText;
            }
            set
            {
                if (_translateResText != value)
                {
                    _translateResText = value;
                    this.RaisePropertyChanged("TranslateResText");
                }
            }
        }

        private string _oCRResText;
        /// <summary>
        /// The text that both translate paths send to MainDoTranslate; it starts as a copy of
        /// MainWindowVM's text and afterwards changes only through the OCRSuccess handler.
        /// </summary>
        public string OCRResText
        {
            get
            {
                return _oCRResText;
            }
            set
            {
                if (_oCRResText != value)
                {
                    _oCRResText = value;
                    this.RaisePropertyChanged("OCRResText");
                }
            }
        }

        private CallMethod _callMethod;
        public CallMethod NowCallMethod
        {
            get
            {
                return _callMethod;
            }
            set
            {
                if (_callMethod != value)
                {
                    _callMethod = value;
                    this.RaisePropertyChanged("NowCallMethod");
                }
            }
        }
        #endregion

        #region 初始化时装配：
        /// <summary>
        /// 组装下拉列表
        /// </summary>
        private void AssemblyUnitList()
        {
            // Both lists depend on MainWindowVM.Instance.CurrentLanguage at the moment the
            // constructor's task runs; a later language change does not reload them here.
            Dictionary<string, string> resoureInfo = GetResourceFileHelper.GetTranslateLanInfo(MainWindowVM.Instance.CurrentLanguage);
            this.ComboBoxTranslateList = resoureInfo;


        }
        private void LoadOCRList()
        {
            Dictionary<string, string> resoureInfo = GetResourceFileHelper.GetOCRLanInfo(MainWindowVM.Instance.CurrentLanguage);
            this.ComboBoxOCRList = resoureInfo;
        }

        #endregion

        private bool _isTranslate;
        /// <summary>
        /// Read from the IsTranslate setting in the constructor; when true, choosing an OCR
        /// language whose model is already installed also reruns translation.
        /// </summary>
        public bool IsTranslate
        {
            get { return _isTranslate; }
            set
            {
                if (_isTranslate != value)
                {
                    _isTranslate = value;
                    this.RaisePropertyChanged("IsTranslate");
                }
            }
        }
        /// <summary>
        /// These initial values match the hidden-translation layout that the IsShowTranslate setter
        /// produces for false.
        /// </summary>
        private CornerRadius _settingBarCornerRadius = new System.Windows.CornerRadius(0D, 0D, 4D, 4D);
        public System.Windows.CornerRadius SettingBarCornerRadius
        {
            get
            {
                return this._settingBarCornerRadius;
            }
            set
            {
                if (this._settingBarCornerRadius != value)
                {
                    this._settingBarCornerRadius = value;
                    this.RaisePropertyChanged("SettingBarCornerRadius");
                }
            }
        }

        private Thickness _settingBarBorderThickness = new Thickness(0D, 0D, 0D, 0D);
        public System.Windows.Thickness SettingBarBorderThickness
        {
            get
            {
                return this._settingBarBorderThickness;
            }
            set
            {
                if (this._settingBarBorderThickness != value)
                {
                    this._settingBarBorderThickness = value;
                    this.RaisePropertyChanged("SettingBarBorderThickness");
                }
            }
        }

        /// <summary>
        /// The manager whose events are wired to this object; UpdateDownloadObj replaces it for
        /// each new download.
        /// </summary>
        private DownloadManager _downloadMgr = null;
        private void OnDownloadCancelledEventHandle(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// 下载语言包后的操作
        /// </summary>
        private void OnDownloadCompletedEventHandle(object sender, DownloadCompletedEventArgs args)
        {
            try
            {
                // Only on success is the archive unpacked and recognition restarted; on failure
                // IsDownloadSuccess is cleared, nothing is unpacked, and the page shows the
                // failure state with its retry.
                if (args.IsSuccess)
                {
                    IsDownloadSuccess = true;
                    try
                    {
                        //ocr下载语言包并解压缩
                        InitHelper.WriteLog("Resources downloaded successfully");
                        //解压缩下载好的语言文件到指定目录
                        string ocrPath = FunctionHepler.CurrentOCRFilePath;
                        // Example: with SelectedOCRFlag "en" and an OCR path D:\ocr, the archive
                        // is D:\ocr\RecModel\en.zip and it is unpacked into D:\ocr\RecModel. A
                        // later selection finds the model only if unpacking created RecModel\en.
                        string filePath = "RecModel";
                        string fileName = this.SelectedOCRFlag + ".zip";
                        string zipFile = Path.Combine(ocrPath, filePath, fileName);
                        // DecompressFile waits for 7z and logs failures rather than throwing, so
                        // the recognition call that follows runs either way, on the screenshot
                        // image path.
                        DecompressFile(zipFile, Path.Combine(ocrPath, filePath));

                        //解压缩完成后热启东ocr识图
                        FunctionHepler.MainDoRecognition(SelectedOCRFlag, FunctionHepler.ScreenShotimgPath);
                    }
                    catch (Exception ex)
                    {
                        OCRLogHelper.WriteErrorLog("OnDownloadCompletedEventHandle" + ex.Message + ex);
                    }
                }
                else
                {
                    // On failure no unpacking happens, and the Fail state is shown.
                    IsDownloadSuccess = false;
                    OCRState = OCRState.Fail;
                }
                return;
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        /// <summary>
        /// Unpacks zipFilepath into FileDir with the 7z.exe found in the 7z folder under the
        /// application base directory. It deletes the archive only when 7-Zip's output contains
        /// "Everything is Ok", compared upper-cased. Every failure is written to the log and none
        /// is thrown, so callers cannot tell success from failure.
        /// </summary>
        public void DecompressFile(string zipFilepath, string FileDir)
        {
            try
            {
                // A double quote in either path is refused because each path is wrapped in double
                // quotes in the argument string, and an embedded quote would end that quoting
                // early; null paths are treated as empty here.
                if ((zipFilepath ?? string.Empty).IndexOf('"') > -1 || (FileDir ?? string.Empty).IndexOf('"') > -1)
                {
                    InitHelper.WriteLog("Decompression Fail");
                    return;
                }

                string currentdir = (AppDomain.CurrentDomain.BaseDirectory);
                string strExePath = Path.Combine(currentdir, "7z", "7z.exe");
                // Example: for D:\ocr\RecModel\en.zip and D:\ocr\RecModel, the arguments are x
                // "D:\ocr\RecModel\en.zip" -o"D:\ocr\RecModel" -y. Here x extracts with full
                // paths, -o takes the output folder with no space after it, and -y answers yes to
                // prompts such as overwrite.
                string strCmd = "x \"" + zipFilepath + "\" -o\"" + FileDir + "\" -y";

                Process ExtractFile = new Process();
                ExtractFile.StartInfo.FileName = strExePath;
                ExtractFile.StartInfo.Arguments = strCmd;
                // Redirecting the process streams requires UseShellExecute to be false.
                ExtractFile.StartInfo.UseShellExecute = false;
                ExtractFile.StartInfo.RedirectStandardInput = true;   //重定向标准输入
                ExtractFile.StartInfo.RedirectStandardOutput = true;  //重定向标准输出
                ExtractFile.StartInfo.RedirectStandardError = true;
                ExtractFile.StartInfo.CreateNoWindow = true;           //设置不显示窗口

                ExtractFile.Start();
                // ReadToEnd blocks until 7z closes its standard output, so this thread waits for
                // extraction to finish before checking the text.
                if (ExtractFile.StandardOutput.ReadToEnd().ToUpper().IndexOf("EVERYTHING IS OK") > -1)
                {
                    // Only on success is the zip deleted; after a failed extraction it stays in
                    // place.
                    InitHelper.WriteLog("Decompression succeeded");
                    //解压成功则删掉zip语言文件
                    File.Delete(zipFilepath);
                }
                else
                {
                    InitHelper.WriteLog("Decompression Fail");
                    // Logs the executable path and full argument string so a failed run can be
                    // repeated by hand.
                    InitHelper.WriteLog("Decompression Fail=======> " + strExePath + "==========" + strCmd);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                InitHelper.WriteLog("Decompression Fail=======> " + ex.Message + ex);
               


            }

        }

        private void Extractor(string zipFilepath, string FileDir)
        {
        }
        private void OnDownloadProgressChangedEventHandle(object sender, DownloadProgressChangedEventArgs args)
        {
        }

        private void OnDownloadStartedEventHandle(object sender, EventArgs args)
        {
        }
        #region command:
        /// <summary>
        /// Each command getter builds a new DelegateCommand on every read, so the view gets
        /// whatever instance it read when binding.
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ClickTranslateBtn
        {
            get { return new TS.MvvmLight.Command.DelegateCommand<object>(ClicktranslateBtn); }
        }
        public TS.MvvmLight.Command.DelegateCommand<object> TranslatSelectItemChangedCommand
        {
            get { return new TS.MvvmLight.Command.DelegateCommand<object>(TranslatItemChanged); }
        }
        public TS.MvvmLight.Command.DelegateCommand<object> TranslatSelectItemClickCommand
        {
            get { return new TS.MvvmLight.Command.DelegateCommand<object>(TranslatItemClickChanged); }
        }

        public TS.MvvmLight.Command.DelegateCommand<object> OCRSelectItemClickCommand
        {
            get { return new TS.MvvmLight.Command.DelegateCommand<object>(OCRSelectItemClickChanged); }
        }
        /// <summary>
        /// 选中语言后翻译执行逻辑
        /// </summary>
        /// <param name="obj"></param>
        private void TranslatItemClickChanged(object obj)
        {
            // obj is the chosen translate flag, a key of ComboBoxTranslateList. The flag and its
            // display value (null when absent) are stored and saved before the network check, so
            // the choice is kept even when offline.
            try
            {
                OCRLogHelper.WriteLog("TranslatItemClickChanged=======>Start");
                //翻译的处理逻辑
                //添加配置文件的选项
                string flagvalue = null;
                ComboBoxTranslateList.TryGetValue(obj.ToString(), out flagvalue);
                SelectedTrValue = flagvalue;
                this.SelectedTrFlag = obj.ToString();
                CommonAction.OnGACollect("Translate", "ChangeLanguage", this.SelectedTrFlag);
                JsonHepler.ChangeJson("TranslateSelectlanguage", obj.ToString());
                JsonHepler.ChangeJson("TrSelectlanguageValue", flagvalue);
                // When the fixed host does not answer, the state becomes NoConnection and no
                // translation starts.
                if (!TS.Common.Helper.WebSiteHelper.NetworkPing("www.iciba.com"))
                {
                    CommonAction.OnGACollect("Translate", "NetWorkError", "");
                    TranslateState = TranslateState.NoConnection;
                    return;
                }

                //翻译
                Task.Factory.StartNew(() =>
                {
                    // Translation runs on a thread-pool task with OCRResText as it is when the
                    // task runs. This method sets no result; TranslateResText changes only through
                    // the TranslateSuccess handler.
                    CommonAction.OnGACollect("Main", "Translate", "");
                    FunctionHepler.MainDoTranslate(obj.ToString(), this.OCRResText);
                });
                // Written right after the task is scheduled, before translation finishes.
                OCRLogHelper.WriteLog("TranslatItemClickChanged=======>End" + OCRResText);

            }
            catch (Exception ex)
            {
                OCRLogHelper.WriteErrorLog("TranslatItemClickChanged=======>" + ex);


            }
        }

        /// <summary>
        /// 选中要辨别的语种
        /// 语种选择发生变化后：下载语言包，解压缩到指定文件夹后热启当前ocr接口逻辑
        /// </summary>
        /// <param name="obj"></param>
        private void OCRSelectItemClickChanged(object obj)
        {
            // The whole selection runs on a thread-pool task, so the End log below is written
            // before this work completes, and every property change here happens off the UI
            // thread.
            Task.Factory.StartNew(() =>
            {

                string flagvalue = null;
                this.ComboBoxOCRList.TryGetValue(obj.ToString(), out flagvalue);
                this.SelectedOCRValue = flagvalue;
                this.SelectedOCRFlag = obj.ToString();
                OCRLogHelper.WriteLog("OCRSelectItemClickChanged=======>start" + SelectedOCRValue);
                JsonHepler.ChangeJson("OCRSelectlanguage", this.SelectedOCRFlag);
                JsonHepler.ChangeJson("OCRSelectlanguageValue", SelectedOCRValue);
                CommonAction.OnGACollect("Main", "ChangeLanguage", this.SelectedOCRFlag);
                // The flag is saved and sent to OnGACollect before "en1" is folded to "en". The
                // settings therefore keep "en1", while the folder check, download name and
                // recognition use "en". Example: picking en1 looks for RecModel\en and downloads
                // ModelDownloadUrl + "en.zip".
                if (SelectedOCRFlag == "en1")
                {
                    SelectedOCRFlag = "en";
                }
                //判断目标文件夹下是否有选择语言的语言包，如果没有则下载并解压缩，有则直接进行文本解析操作
                //获取当前ocr的路径
                string ocrPath = FunctionHepler.CurrentOCRFilePath;
                //解析受否存在
                string filePath = "RecModel";
                string fileName = this.SelectedOCRFlag;
                // The model counts as installed when the folder RecModel\<flag> exists under the
                // OCR path; its contents are not checked.
                if (!Directory.Exists(Path.Combine(ocrPath, filePath, fileName)))
                {
                    OCRState = OCRState.Start;
                    string modelUrl = Settings.Default.ModelDownloadUrl;
                    // Only the host part of the configured download URL is pinged; if it is
                    // unreachable, the state becomes NoConnection and nothing is downloaded.
                    if (!TS.Common.Helper.WebSiteHelper.NetworkPing(new Uri(modelUrl).Host))
                    {
                        CommonAction.OnGACollect("ScreenShotOCR", "NetWorkError", "");
                        OCRState = OCRState.NoConnection;
                        return;
                    }
                    // The URL is plain concatenation, so ModelDownloadUrl must end with a
                    // separator: a base ending in "/models/" with flag "en" gives
                    // "/models/en.zip".
                    string downloadTarUrl = modelUrl + this.SelectedOCRFlag + ".zip";
                    // StartDownload reads these shared parameters back, so they must be set before
                    // it is called.
                    DownloadParamesMgr.Instance.LocalSavePath = Path.Combine(ocrPath, filePath);
                    DownloadParamesMgr.Instance.DownloadUrl = downloadTarUrl;
                    StartDownload();
                }
                else
                {
                    //存在语言包
                    FunctionHepler.MainDoRecognition(SelectedOCRFlag, FunctionHepler.OCRImagPath);
                    // In the installed case, recognition has just been started on OCRImagPath. If
                    // IsTranslate is set, the translate click is then replayed with the current
                    // OCRResText.
                    if (IsTranslate)
                    {
                        ClicktranslateBtn(null);
                    }
                }

            });
            OCRLogHelper.WriteLog("OCRSelectItemClickChanged=======>End");
        }
        #endregion
        public TS.MvvmLight.Command.DelegateCommand<object> OCRItemChangedCommand
        {
            get { return new TS.MvvmLight.Command.DelegateCommand<object>(OCRItemChanged); }
        }
        public TS.MvvmLight.Command.DelegateCommand<object> OCRTryAgainCommand
        {
            get { return new TS.MvvmLight.Command.DelegateCommand<object>(OCRTryAgain); }
        }

        /// <summary>
        /// Reruns recognition on the screenshot with the current flag; it neither checks for nor
        /// downloads the model.
        /// </summary>
        private void OCRTryAgain(object para)
        {
            FunctionHepler.MainDoRecognition(this.SelectedOCRFlag, FunctionHepler.ScreenShotimgPath);
        }

        private void TranslatItemChanged(object para)
        {

        }

        private void OCRItemChanged(object para)
        {
            Convert.ToInt32(para);

        }

        /// <summary>
        /// Each call builds a new DownloadManager and moves this object's event subscriptions to it
        /// before starting, so OnDownloadCompletedEventHandle handles its result. The save path and
        /// URL come from DownloadParamesMgr.Instance.
        /// </summary>
        private void StartDownload()
        {
            //3.1下载ocr语言包
            string localSavePath = DownloadParamesMgr.Instance.LocalSavePath;
            string url = DownloadParamesMgr.Instance.DownloadUrl;
            DownloadManager downloadMgr = new DownloadManager();
            UpdateDownloadObj(downloadMgr);
            downloadMgr.StartDownload(localSavePath, url);

        }



        /// <summary>
        /// Shows the translation part first so that a NoConnection state is visible too. It then
        /// pings the fixed host and translates OCRResText into SelectedTrFlag on a worker task.
        /// para is ignored, and internal callers pass null.
        /// </summary>
        private void ClicktranslateBtn(object para)
        {
            try
            {
                OCRLogHelper.WriteLog("ClicktranslateBtn=======>Start");
                IsShowTranslate = true;
                if (!TS.Common.Helper.WebSiteHelper.NetworkPing("www.iciba.com"))
                {
                    TranslateState = TranslateState.NoConnection;
                    return;
                }

                //翻译
                Task.Factory.StartNew(() =>
                {
                    CommonAction.OnGACollect("Main", "Translate", "");
                    FunctionHepler.MainDoTranslate(this.SelectedTrFlag, this.OCRResText);
                });
                OCRLogHelper.WriteLog("ClicktranslateBtn=======>End" + this.SelectedTrFlag);
            }
            catch (Exception ex)
            {
                OCRLogHelper.WriteErrorLog("ClicktranslateBtn=======>" + ex);
            }

        }

        /// <summary>
        /// 初始化时配置文件更新界面属性
        /// </summary>
        private void UpdateConfiguration()
        {
            //获取当前ocr的选择标志
            //翻译配置设置
            try
            {
                //设置翻译的属性
                this.SelectedTrFlag = JsonHepler.GetJsonValue().FirstOrDefault(q => q.Key == "TranslateSelectlanguage").Value.ToString();
                // Translate settings are restored before OCR ones, and any exception, such as one
                // from a missing key, skips everything after it. The catch logs both flags as they
                // stand. The looked-up display value is written back to the settings and is null
                // when the saved flag is not in the list.
                string flagvalue = null;
                ComboBoxTranslateList.TryGetValue(SelectedTrFlag, out flagvalue);
                this.SelectedTrValue = flagvalue;
                JsonHepler.ChangeJson("TrSelectlanguageValue", SelectedTrValue);

                //设置ocr的属性值
                this.SelectedOCRFlag = JsonHepler.GetJsonValue().FirstOrDefault(q => q.Key == "OCRSelectlanguage").Value.ToString();
                // Same steps for the OCR language; this relies on ComboBoxOCRList already being
                // filled, which the constructor does first.
                string flagvalues = null;
                this.ComboBoxOCRList.TryGetValue(SelectedOCRFlag, out flagvalues);
                this.SelectedOCRValue = flagvalues;
                JsonHepler.ChangeJson("OCRSelectlanguageValue", SelectedOCRValue);
            }
            catch (Exception ex)
            {
                OCRLogHelper.WriteErrorLog("SCommomData======>:" + ex.ToString() + "========" + SelectedTrFlag + "==" + SelectedOCRFlag);
            }


        }

        /// <summary>
        /// Detaches this object's handlers from the previous manager before attaching them to the
        /// new one. A superseded download therefore no longer reaches the handlers, and passing the
        /// same manager twice still leaves one subscription each. downloadMgr must not be null.
        /// </summary>
        public void UpdateDownloadObj(DownloadManager downloadMgr)
        {
            if (_downloadMgr != null)
            {
                _downloadMgr.DownloadStaredEvent -= this.OnDownloadStartedEventHandle;
                _downloadMgr.DownloadProgressEvent -= this.OnDownloadProgressChangedEventHandle;
                _downloadMgr.DownloadCompletedEvent -= this.OnDownloadCompletedEventHandle;
                _downloadMgr.DownloadCancelledEvent -= this.OnDownloadCancelledEventHandle;
            }

            _downloadMgr = downloadMgr;

            _downloadMgr.DownloadStaredEvent += this.OnDownloadStartedEventHandle;
            _downloadMgr.DownloadProgressEvent += this.OnDownloadProgressChangedEventHandle;
            _downloadMgr.DownloadCompletedEvent += this.OnDownloadCompletedEventHandle;
            _downloadMgr.DownloadCancelledEvent += this.OnDownloadCancelledEventHandle;
        }
        /// <summary>
        /// All set-up runs on a thread-pool task, so callers get the instance before lists, saved
        /// selections and subscriptions exist. Lists load before UpdateConfiguration because it
        /// looks up saved flags in them. Text and state are then copied from MainWindowVM,
        /// FunctionHepler's events are subscribed, and IsTranslate is read last.
        /// </summary>
        public HomePageVM()
        {
            Task.Factory.StartNew(() =>
            {
                //下拉列表数据
                LoadOCRList();
                AssemblyUnitList();

                //初始化配置文件
                UpdateConfiguration();
                this.OCRResText = MainWindowVM.Instance.OCRResText;
                this.OCRState = MainWindowVM.Instance.OCRState;

                //发出截图后的信号：2:获取是否有变化 3：设置变化值
                FunctionHepler.ChangeTranslatestate += new FunctionHepler.ChangeTranslateState(ChangeTranslateState);
                // These are static events, so the subscriptions keep this object reachable, and
                // each constructed HomePageVM adds its own handlers.
                FunctionHepler.Translatesuccess += new FunctionHepler.TranslateSuccess(TranslateSuccess);
                FunctionHepler.ChangeOCRstate += new FunctionHepler.ChangeOCRState(ChangeOCRState);
                FunctionHepler.OCRsuccess += new FunctionHepler.OCRSuccess(OCRSuccess);
                // Convert.ToBoolean accepts "True" or "False" in any case; other stored text
                // throws inside the task and skips the translation start below.
                bool isTranslate = Convert.ToBoolean(JsonHepler.GetJsonValue().FirstOrDefault(q => q.Key == "IsTranslate").Value.ToString());
                IsTranslate = isTranslate;
                if (isTranslate)
                {
                    ClicktranslateBtn(null);
                }

            });
        }

        private void TranslateSuccess(string TranslatestateResText)
        {
            // This handler is the only place TranslateResText is set.
            this.TranslateResText = TranslatestateResText;
        }
        private void ChangeTranslateState(TranslateState translateState)
        {
            TranslateState = translateState;
        }



        private void OCRSuccess(string OCRstateResText)
        {
            this.OCRResText = OCRstateResText;
        }
        /// <summary>
        /// The parameter shares its name with the property, so the this. prefix is what makes the
        /// assignment reach the property and raise its notification.
        /// </summary>
        private void ChangeOCRState(OCRState OCRState)
        {
            this.OCRState = OCRState;
        }
    }
}
