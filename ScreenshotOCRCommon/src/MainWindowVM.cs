/*
 * Holds the main window's shared state, exposed through change notifications: recognized text, OCR
 * state, pin, log-on and buy flags, and the UI language. It also provides commands for screenshot,
 * pin, buy, log-on and frame loading. HomePageVM reads CurrentLanguage, OCRResText and OCRState
 * from the single instance when it starts. The pin flag is read from the JSON settings when the
 * object is built and saved back on each toggle.
 */
using ScreenshotOCRCommon.Enum;
using ScreenshotOCRCommon.Heplers;
using ScreenshotOCRCommon.Properties;
using ScreenshotOCRCommon.Resources.language;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using TS.MvvmLight.Command;

namespace ScreenshotOCRCommon.ViewModels
{
    public class MainWindowVM : VMBase
    {
        protected bool _isHaveTitlebar;

        protected string _oCRResText;

        private static object _lockObj = new object();

        private static MainWindowVM _instance;

        private OCRState _ocrState = OCRState.Start;

        //根据配置文件设置固定图钉的初始值
        protected bool _isFix = Convert.ToBoolean(JsonHepler.GetJsonValue().FirstOrDefault(q => q.Key == "IsFix").Value);

        //是否需要登录
        private bool _isLogOn = true;
        //是否需要购买
        private bool _isBuy = true;
        private string _currentLanguage;
        public bool IsHaveTitlebar
        {
            get { return _isHaveTitlebar; }
            set
            {
                if (this._isHaveTitlebar != value)
                {
                    _isHaveTitlebar = value;
                    this.RaisePropertyChanged("IsHaveTitlebar");
                }
            }
        }

        public string OCRResText
        {
            get
            {
                return this._oCRResText;
            }
            set
            {
                if (this._oCRResText != value)
                {
                    this._oCRResText = value;
                    this.RaisePropertyChanged("OCRResText");
                }
            }
        }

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

        /// <summary>
        /// Starts from the IsFix setting read when the instance is built; ClickFixbtn saves it back
        /// as "True" or "False", which Convert.ToBoolean reads on the next start.
        /// </summary>
        public bool IsFix
        {
            get
            {
                return this._isFix;
            }
            set
            {
                if (this._isFix != value)
                {
                    this._isFix = value;
                    this.RaisePropertyChanged("IsFix");
                }
            }
        }
        public bool IsLogOn
        {
            get
            {
                return _isLogOn;
            }
            set
            {
                if (_isLogOn != value)
                {
                    _isLogOn = value;
                    this.RaisePropertyChanged("IsLogOn");
                }
            }
        }
        /// <summary>
        ///是否定阅活动升级
        /// </summary>
        public bool IsBuy
        {
            get
            {
                return _isBuy;
            }
            set
            {
                if (_isBuy != value)
                {
                    _isBuy = value;
                    this.RaisePropertyChanged("IsBuy");
                }
            }
        }

        /// <summary>
        /// Same double-checked locking as HomePageVM.Instance; the first read also runs the field
        /// initializer that reads the IsFix setting.
        /// </summary>
        public static MainWindowVM Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new MainWindowVM();
                        }
                    }
                }

                return _instance;
            }
        }
        
        /// <summary>
        /// HomePageVM loads its language lists from this once at start-up, so it should be set
        /// before HomePageVM.Instance is first read.
        /// </summary>
        public string CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                if (_currentLanguage != value)
                {
                    _currentLanguage = value;
                    this.RaisePropertyChanged("CurrentLanguage");
                }
            }
        }
        /// <summary>
        /// Each read builds a new command object.
        /// </summary>
        public DelegateCommand<object> ExecuteFrameLoaded
        {
            get { return new DelegateCommand<object>(OnFrameLoaded); }
        }

        public DelegateCommand<object> ClickFixbtnCommand
        {
            get { return new DelegateCommand<object>(ClickFixbtn); }
        }
        //购买按钮点击后逻辑
        public DelegateCommand<object> ClickBuybtnCommand
        {
            get { return new DelegateCommand<object>(ClickBuybtn); }
        }
        //登录按钮点击逻辑
        public DelegateCommand<object> ClickLoginbtnCommand
        {
            get { return new DelegateCommand<object>(ClickLoginbtn); }
        }

        private void ClickLoginbtn(object obj)
        {
            CommonAction.ClickLogonbtn();
        }

        private void ClickBuybtn(object obj)
        {
            CommonAction.ClickRegisterbtn();
        }
        public DelegateCommand<object> ScreenShotCommand
        {
            get { return new DelegateCommand<object>(ScreenShot); }
        }

        private void ClickFixbtn(object para)
        {
            // Toggled first, so the OnGACollect event and the saved value reflect the new state:
            // pinning sends Lock and saves "True".
            IsFix = !IsFix;
            if (IsFix)
            {

                CommonAction.OnGACollect("Main", "Lock", "");
            }
            else
            {
                CommonAction.OnGACollect("Main", "Unlock", "");
            }
            //保存固定设置
            JsonHepler.ChangeJson("IsFix", IsFix.ToString());
        }

        private void ScreenShot(object para)
        {
            //截图的时候按下截图按钮不应该关闭窗体
            string ocrFlag = JsonHepler.GetJsonValue().FirstOrDefault(q => q.Key == "OCRSelectlanguage").Value.ToString();
            // The saved OCR flag is used raw, as both the recognition language and a culture name,
            // so it must be a name CultureInfo accepts; the main window and true are passed
            // through to MainDoRecognition.
            CultureInfo info = new CultureInfo(ocrFlag);
            FunctionHepler.MainDoRecognition(ocrFlag, FunctionHepler.ScreenShotimgPath, info,"截图", Application.Current.MainWindow,true);
        }

        /// <summary>
        /// 窗口加载完毕
        /// </summary>
        /// <param name="obj"></param>
        private void OnFrameLoaded(object obj)
        {
            OCRLogHelper.WriteLog("MainWindowVM OnFrameLoaded.");
            try
            {
                OCRLogHelper.WriteLog("Navigate To HomePage.");
                // as yields null when obj is not a Frame. The frame is assigned before NavigateTo
                // so that the home page opens in it, and any exception is logged, not rethrown.
                Navigate.Frame = obj as System.Windows.Controls.Frame;
                Navigate.NavigateTo(PageToken.HomePage);
            }
            catch (Exception ex)
            {
                OCRLogHelper.WriteLog(" OnFrameLoaded ===========> " + ex.Message + ex);
            }
        }

        /// <summary>
        /// 启动后关闭登录窗体
        /// </summary>
        public void SetloginShow()
        {
            // Setting IsLogOn false raises its change notification, so bound views update.
            this.IsLogOn = false;
        }
        /// <summary>
        /// A plain public field with no change notification, so bindings do not see later changes
        /// to it.
        /// </summary>
        public bool IsClose = true;

    }
}
