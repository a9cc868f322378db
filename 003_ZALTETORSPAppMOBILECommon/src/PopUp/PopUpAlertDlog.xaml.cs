/*
 * Shows a Mopups popup alert whose layout depends on which constructor overload is used. Each
 * overload sets the title and message, chooses which of the four buttons (OkButton, CancelButton,
 * UpButton, OneButton) are visible, fills captions, and stores up to three button callbacks plus
 * an error-handling callback in fields. The click handlers first ask one shared PopUpTimer whether
 * to proceed, then remove every PopUpAlertDlog on the Mopups popup stack, and only afterwards
 * invoke the stored callback. An exception raised while removing pages or inside that callback is
 * logged and passed to the error-handling callback. Background taps and the back button do not
 * close the dialog.
 */
using System.Linq;
using System.Threading.Tasks;
using Mopups.Pages;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using System;


namespace ZALTETOR.SPApp.MOBILE.Common.PopUp
{
    public partial class PopUpAlertDlog : PopupPage
    {

        /// <summary>
        /// Callback for the primary action. PopupEndAsync invokes it, so it runs from Ok_Clicked,
        /// and also from One_Clicked whenever no lower-button callback is set. In the two-button
        /// branch of the error-dialog overload it holds the second button's callback.
        /// </summary>
        private Action _callBackFunction;
        /// <summary>
        /// Invoked by Cancel_Clicked after the popups are removed. The error-dialog overload stores
        /// its first button's callback here in its two-button branch, and the one-button overloads
        /// set it to null, so a cancel click there only closes the dialog.
        /// </summary>
        private Action _callBackCancelFunction;
        /// <summary>
        /// Only the three-button overload assigns this field. Everywhere else it stays null, which
        /// sends One_Clicked down the PopupEndAsync path to _callBackFunction.
        /// </summary>
        private Action _callBackUnderFunction;
        /// <summary>
        /// Runs only when removing popups or running a button callback throws. It is not called
        /// when the timer drops a click.
        /// </summary>
        private Action _errorHandlingCallBack;
        private bool IsBtnClick { get; set; } = true;

        /// <summary>
        /// One timer per dialog instance, consulted by all three click handlers before they remove
        /// any page or run any callback.
        /// </summary>
        PopUpTimer _popUpTimer = new PopUpTimer();

        /// <summary>
        /// タイトル、メッセージ表示用
        /// </summary>
        /// <param name="aTitle"></param>
        /// <param name="aMsg"></param>
        public PopUpAlertDlog(string aTitle, string aMsg)
		{
			// In this overload none of the four buttons is shown, no callback is stored, and back
			// and background taps are blocked, so these controls give the user no way to dismiss
			// the dialog.
			InitializeComponent();
            // Set in every overload. A tap outside the dialog does not close it, so dismissal goes
            // through the button handlers and their callbacks.
            CloseWhenBackgroundIsClicked = false;

            PopupTitle.Text = aTitle;    // タイトル
            PopupMsg.Text = aMsg;   // メッセージ

            PopupErrorCode.IsVisible = false;   // エラーコード
            OkButton.IsVisible = false;　// OK
            CancelButton.IsVisible = false; // キャンセル
            UpButton.IsVisible = false; //上
            OneButton.IsVisible = false; //1ボタン

            _callBackFunction = null;
            _callBackCancelFunction = null;
            _errorHandlingCallBack = null;
        }

        /// <summary>
        /// コンストラクタ（ボタンキャプチャあり、コールバックあり、１ボタン用）
        /// </summary>
        /// <param name="aTitle"></param>
        /// <param name="aMsg"></param>
        /// <param name="aButtonCapture"></param>
        /// <param name="aCallback"></param>
        /// <param name="aErrorHandlingCallback"></param>
        public PopUpAlertDlog(string aTitle, string aMsg, string aButtonCapture, Action aCallback, Action aErrorHandlingCallback)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;

            PopupTitle.Text = aTitle;                                           // タイトル
            PopupMsg.Text = aMsg;                                               // メッセージ

            PopupErrorCode.IsVisible = false;                                   // エラーコード
            OkButton.IsVisible = false;                                         // OK
            CancelButton.IsVisible = false;                                     // キャンセル
            UpButton.IsVisible = false;                                         // 上
            OneButton.IsVisible = true;                                         // 1ボタン
            // A null or empty caption falls back to a default. For example, aButtonCapture of null
            // or "" shows "OK", while "Retry" is shown as given.
            OneButton.Text = ((string.IsNullOrEmpty(aButtonCapture))) ? "OK" : aButtonCapture;      // 1ボタンの表示名

            // Only OneButton is visible here, and One_Clicked with no lower-button callback ends
            // in PopupEndAsync, so this is the callback the single button runs.
            _callBackFunction = aCallback;                                      // OkボタンのHandlerに登録するコールバック関数ポインタ

            _callBackCancelFunction = null;
            _errorHandlingCallBack = aErrorHandlingCallback;

            ConsoleLog.WriteLineOsv("7-1", "PopUpAlertDlog １ボタン用コンストラクタ", 89);
        }


        /// <summary>
        /// コンストラクタ（ボタンキャプチャあり、コールバックあり、１ボタン用・左詰め）
        /// </summary>
        /// <param name="aTitle"></param>
        /// <param name="aMsg"></param>
        /// <param name="aButtonCapture"></param>
        /// <param name="aCallback"></param>
        /// <param name="aErrorHandlingCallback"></param>
        public PopUpAlertDlog(Action aCallback, Action aErrorHandlingCallback, string aTitle, string aMsg, string aButtonCapture)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;

            PopupTitle.Text = aTitle;
            PopupMsg.Text = aMsg;
            PopupErrorCode.IsVisible = false;
            // Setting both the layout option and the text alignment to Start moves the label to
            // the left edge and left-aligns wrapped lines inside it. Apart from parameter order,
            // which gives this overload a signature distinct from the one above, this is its only
            // difference.
            PopupMsg.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Start;   // メッセージ内容左寄せ
            PopupMsg.HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Start;      // メッセージ内容左寄せ
            OkButton.IsVisible = false;
            CancelButton.IsVisible = false;
            UpButton.IsVisible = false;
            OneButton.IsVisible = true;
            OneButton.Text = ((string.IsNullOrEmpty(aButtonCapture))) ? "OK" : aButtonCapture;

            _callBackFunction = aCallback;
            _callBackCancelFunction = null;
            _errorHandlingCallBack = aErrorHandlingCallback;
            ConsoleLog.WriteLineOsv("7-2", "PopUpAlertDlog １ボタン用コンストラクタ(左詰め)", 128);
        }

        /// <summary>
        /// コンストラクタ（２ボタン用）
        /// </summary>
        /// <param name="aTitle"></param>
        /// <param name="aMsg"></param>
        /// <param name="aOkButtonCapture"></param>
        /// <param name="aCancelButtonCapture"></param>
        /// <param name="aOkCallback"></param>
        /// <param name="aCancelCallback"></param>
        public PopUpAlertDlog(string aTitle, string aMsg, string aOkButtonCapture, string aCancelButtonCapture, Action aOkCallback, Action aCancelCallback = null, Action aErrorHandlingCallback = null)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;

            PopupTitle.Text = aTitle;          // タイトル
            PopupMsg.Text = aMsg;              // メッセージ

            PopupErrorCode.IsVisible = false;  // エラーコード
            OkButton.IsVisible = true;
            CancelButton.IsVisible = true;
            // Two-button defaults are "yes" and "no" rather than "OK" when a caption is null or
            // empty.
            OkButton.Text = ((string.IsNullOrEmpty(aOkButtonCapture))) ? "yes" : aOkButtonCapture;
            CancelButton.Text = ((string.IsNullOrEmpty(aCancelButtonCapture))) ? "no" : aCancelButtonCapture;
            UpButton.IsVisible = false;
            OneButton.IsVisible = false;
            _callBackFunction = aOkCallback;
            // aCancelCallback may be omitted. When it is null, a cancel click still closes all
            // alert popups but runs nothing afterwards.
            _callBackCancelFunction = aCancelCallback;
            _errorHandlingCallBack = aErrorHandlingCallback;
            ConsoleLog.WriteLineOsv("7-3", "PopUpAlertDlog ２ボタン用コンストラクタ", 167);
        }

        /// <summary>
        /// コンストラクタ（２ボタン用・左詰め）
        /// </summary>
        /// <param name="aTitle"></param>
        /// <param name="aMsg"></param>
        /// <param name="aOkButtonCapture"></param>
        /// <param name="aCancelButtonCapture"></param>
        /// <param name="aOkCallback"></param>
        /// <param name="aCancelCallback"></param>
        public PopUpAlertDlog(Action aOkCallback, string aTitle, string aMsg, string aOkButtonCapture, string aCancelButtonCapture, Action aCancelCallback = null, Action aErrorHandlingCallback = null)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;

            PopupTitle.Text = aTitle;          // タイトル
            PopupMsg.Text = aMsg;              // メッセージ
            
            PopupErrorCode.IsVisible = false;  // エラーコード
            // Same as the plain two-button overload except that the message is left-aligned. The
            // leading Action parameter is what separates the two signatures.
            PopupMsg.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Start;   // メッセージ内容左寄せ
            PopupMsg.HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Start;      // メッセージ内容左寄せ

            OkButton.IsVisible = true;
            CancelButton.IsVisible = true;
            OkButton.Text = ((string.IsNullOrEmpty(aOkButtonCapture))) ? "yes" : aOkButtonCapture;
            CancelButton.Text = ((string.IsNullOrEmpty(aCancelButtonCapture))) ? "no" : aCancelButtonCapture;
            UpButton.IsVisible = false;
            OneButton.IsVisible = false;
            _callBackFunction = aOkCallback;
            _callBackCancelFunction = aCancelCallback;
            _errorHandlingCallBack = aErrorHandlingCallback;
            ConsoleLog.WriteLineOsv("7-4", "PopUpAlertDlog ２ボタン用コンストラクタ(文言左寄せ)", 210);
        }

        /// <summary>
        /// コンストラクタ（２ボタン用、ボタンの下にテキストあり）
        /// </summary>
        /// <param name="aTitle"></param>
        /// <param name="aMsg"></param>
        /// <param name="aUnderMsg"></param>
        /// <param name="aOkButtonCapture"></param>
        /// <param name="aCancelButtonCapture"></param>
        /// <param name="aOkCallback"></param>
        /// <param name="aCancelCallback"></param>
        public PopUpAlertDlog(string aTitle, string aMsg, string aUnderMsg, string aOkButtonCapture, string aCancelButtonCapture, Action aOkCallback, Action aCancelCallback = null, Action aErrorHandlingCallback = null)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;

            PopupTitle.Text = aTitle;          // タイトル
            PopupMsg.Text = aMsg;              // メッセージ
            // Only this overload makes PopupUnder visible. The others do not touch it.
            PopupUnder.Text = aUnderMsg;           // メッセージ
            PopupUnder.IsVisible = true;

            PopupErrorCode.IsVisible = false;  // エラーコード

            OkButton.IsVisible = true;
            CancelButton.IsVisible = true;
            OkButton.Text = ((string.IsNullOrEmpty(aOkButtonCapture))) ? "yes" : aOkButtonCapture;
            CancelButton.Text = ((string.IsNullOrEmpty(aCancelButtonCapture))) ? "no" : aCancelButtonCapture;
            UpButton.IsVisible = false;
            OneButton.IsVisible = false;
            _callBackFunction = aOkCallback;
            _callBackCancelFunction = aCancelCallback;
            _errorHandlingCallBack = aErrorHandlingCallback;
            ConsoleLog.WriteLineOsv("7-5", "PopUpAlertDlog ２ボタン用コンストラクタ（ボタンの下にテキストvar）", 252);
        }


        /// <summary>
        /// コンストラクタ（ダイアログ上段横2つ、下１つ用）
        /// </summary>
        /// <param name="aTitle"></param>
        /// <param name="aMsg"></param>
        /// <param name="aLeftButtonCapture"></param>
        /// <param name="aRightButtonCapture"></param>
        /// <param name="aUnderButtonCapture"></param>
        /// <param name="aLeftCallBack"></param>
        /// <param name="aRightCallBack"></param>
        /// <param name="aUndarCallBack"></param>
        public PopUpAlertDlog(string aTitle, string aMsg, string aLeftButtonCapture,string aRightButtonCapture, string aUnderButtonCapture, Action aLeftCallBack, Action aRightCallBack, Action aUndarCallBack, Action aErrorHandlingCallback = null)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;

            PopupTitle.Text = aTitle;          // タイトル
            PopupMsg.Text = aMsg;              // メッセージ
            
            PopupErrorCode.IsVisible = false;  // エラーコード
            // The left and right captions go on OkButton and CancelButton, with callbacks in
            // _callBackFunction (run by Ok_Clicked) and _callBackCancelFunction (run by
            // Cancel_Clicked). The lower caption goes on OneButton, with its callback in
            // _callBackUnderFunction (run by One_Clicked).
            OkButton.IsVisible = true;
            CancelButton.IsVisible = true;
            UpButton.IsVisible = false;
            OneButton.IsVisible = true;
            // Unlike the other overloads, there is no default caption here. A null or empty
            // caption leaves the button's existing text unchanged.
            if (!string.IsNullOrEmpty(aLeftButtonCapture)) OkButton.Text = aLeftButtonCapture;
            if (!string.IsNullOrEmpty(aRightButtonCapture)) CancelButton.Text = aRightButtonCapture;
            if (!string.IsNullOrEmpty(aUnderButtonCapture)) OneButton.Text = aUnderButtonCapture;

            _callBackFunction = aLeftCallBack;
            _callBackCancelFunction = aRightCallBack;
            // If aUndarCallBack is null, One_Clicked takes the PopupEndAsync path, so the lower
            // button runs the left button's callback instead.
            _callBackUnderFunction = aUndarCallBack;
            _errorHandlingCallBack = aErrorHandlingCallback;
            ConsoleLog.WriteLineOsv("7-6", "PopUpAlertDlog ３ボタン用コンストラクタ（並列2つボタン、下に1ボタン）", 308);
        }


        /// <summary>
        /// エラー表示用ポップアップ
        /// </summary>
        /// <param name="aMsg">メッセージ</param>
        /// <param name="aECode">エラーコード</param>
        /// <param name="aBt1Capture">ボタン1</param>
        /// <param name="aBt1Callback">ボタン1押下時のコールバック</param>
        /// <param name="aBt2Capture">ボタン2</param>
        /// <param name="aBt2lCallback">ボタン2押下時のコールバック</param>
        /// <param name="aErrorHandlingCallback">エラーハンドル用のコールバック</param>
        public PopUpAlertDlog(string aMsg, string aECode, string aBt1Capture, Action aBt1Callback, string aBt2Capture = null, Action aBt2lCallback = null, Action aErrorHandlingCallback = null)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;

            // The error dialog hides the title and shows the code in PopupErrorCode, whose
            // visibility is not changed here.
            PopupTitle.IsVisible = false;       // タイトル

            PopupMsg.Text = aMsg;       // メッセージ

            PopupErrorCode.Text = aECode;    // エラーコード

            // The layout is chosen by the second caption. With aBt2Capture null or "", only
            // OneButton is shown. Otherwise UpButton and OneButton are shown, and the
            // OkButton/CancelButton pair stays hidden.
            if (string.IsNullOrEmpty(aBt2Capture))
            {
                OkButton.IsVisible = false;
                CancelButton.IsVisible = false;
                UpButton.IsVisible = false;
                OneButton.IsVisible = true;
                OneButton.Text = ((string.IsNullOrEmpty(aBt1Capture))) ? "OK" : aBt1Capture;
                // In the one-button case, the first button's callback is the primary one, reached
                // through One_Clicked and PopupEndAsync.
                _callBackFunction = aBt1Callback;
                _callBackCancelFunction = null;
                ConsoleLog.WriteLineOsv("7-7", "PopUpAlertDlog エラーダイアログ １ボタン", 346);
            }
            else
            {
                OkButton.IsVisible = false;
                CancelButton.IsVisible = false;
                UpButton.IsVisible = true;
                OneButton.IsVisible = true;
                UpButton.Text = ((string.IsNullOrEmpty(aBt1Capture))) ? "yes" : aBt1Capture;
                OneButton.Text = ((string.IsNullOrEmpty(aBt2Capture))) ? "no" : aBt2Capture;
                // In the two-button case the slots are crossed. The first button's callback goes
                // into the cancel field, which Cancel_Clicked runs. The second button's callback
                // goes into the primary field, which One_Clicked reaches through PopupEndAsync
                // because _callBackUnderFunction is null. If aBt2lCallback is omitted, that button
                // only closes the dialog.
                _callBackCancelFunction = aBt1Callback;
                _callBackFunction = aBt2lCallback;
                ConsoleLog.WriteLineOsv("7-8", "PopUpAlertDlog エラーダイアログ 並列から楯列に変更", 365);
            }

            // Set after the branch, so both layouts share the same error handling.
            _errorHandlingCallBack = aErrorHandlingCallback;
        }

        public void  SetMsgFontSize(double fontSize)
        {
            // Only the message label's font size changes. Title and button sizes keep their
            // values.
            PopupMsg.FontSize = fontSize;
        }


        /// <summary>
        /// 戻るキーの禁止
        /// </summary>
        protected override bool OnBackButtonPressed() { return true; }




        /// <summary>
        /// OKボタン
        /// </summary>
        private async void Ok_Clicked(object sender, EventArgs e)
        {
            ConsoleLog.WriteLine("*** Performance Log PopUpAlertDialog : Ok_Clicked ***");
            // A false result from PopUpIsExecuteCommand drops the click: the dialog stays open and
            // no callback runs. The handler name and 0.5 are passed through to the timer as given.
            if (!_popUpTimer.PopUpIsExecuteCommand("Ok_Clicked", 0.5))
            {
                return;
            }
            // Closing, the primary callback and the exception handling all happen inside
            // PopupEndAsync, so this handler needs no try block of its own.
            await PopupEndAsync();
        }


        /// <summary>
        /// キャンセルボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            ConsoleLog.WriteLine("*** Performance Log PopUpAlertDialog : Cancel_Clicked ***");
            if (!_popUpTimer.PopUpIsExecuteCommand("Cancel_Clicked", 0.5))
            {
                return;
            }

            try
            {
                // ToList copies the matches first, so removing pages does not change the sequence
                // being enumerated. Every PopUpAlertDlog on the stack is removed, not only this
                // one, and each removal is awaited before the next.
                var popups = MopupService.Instance.PopupStack.Where(p => p is PopUpAlertDlog).ToList();
                if (popups != null && popups.Count() > 0)
                {
                    foreach (var popup in popups)
                    {
                        await MopupService.Instance.RemovePageAsync(popup);
                    }
                }
                // The callback runs after removal, so an alert that the callback itself pushes is
                // not removed by the loop above. An exception thrown by the callback is caught
                // below, the same as a removal failure.
                _callBackCancelFunction?.Invoke();
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine(ex.ToString());
                // If a removal throws, the remaining alerts stay on the stack and the cancel
                // callback is skipped. Only the log entry and the error-handling callback follow.
                _errorHandlingCallBack?.Invoke();
            }
        }


        /// <summary>
        /// 下段ボタン（１ボタン）が押された時に呼び出される非同期メソッド
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">イベント引数</param>
        private async void One_Clicked(object sender, EventArgs e)
        {
            ConsoleLog.WriteLine("*** Performance Log PopUpAlertDialog : One_Clicked ***");
            if (!_popUpTimer.PopUpIsExecuteCommand("One_Clicked", 0.5))
            {
                return;
            }

            // With no lower-button callback, this handler behaves like Ok_Clicked, ending in
            // PopupEndAsync and _callBackFunction. That is how the one-button overloads and the
            // error dialog reach their OneButton callback.
            if(_callBackUnderFunction == null)
            {
                await PopupEndAsync();
            }
            else
            {
                try
                {
                    // Same removal as Cancel_Clicked, including removing every stacked alert, but
                    // it ends with the lower-button callback.
                    var popups = MopupService.Instance.PopupStack.Where(p => p is PopUpAlertDlog).ToList();
                    if (popups != null && popups.Count() > 0)
                    {
                        foreach (var popup in popups)
                        {
                            await MopupService.Instance.RemovePageAsync(popup);
                        }
                    }
                    _callBackUnderFunction?.Invoke();
                }
                catch (Exception ex)
                {
                    ConsoleLog.WriteLine(ex.ToString());
                    _errorHandlingCallBack?.Invoke();
                }
            }
        }


        /// <summary>
        /// Shared closing path for Ok_Clicked and, when no lower-button callback is set, for
        /// One_Clicked. It removes alerts one at a time and only then runs the primary callback.
        /// </summary>
        private async Task PopupEndAsync()
        {
            try
            {
                var popups = MopupService.Instance.PopupStack.Where(p => p is PopUpAlertDlog).ToList();
                if (popups != null && popups.Count() > 0)
                {
                    foreach (var popup in popups)
                    {
                        await MopupService.Instance.RemovePageAsync(popup);
                    }
                }
                // A null _callBackFunction is allowed, for example an overload called with a null
                // callback. The dialog then just closes.
                _callBackFunction?.Invoke();
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine(ex.ToString());
                // Removal failures and callback exceptions land here alike. After logging, the
                // error-handling callback runs if one was supplied; otherwise the exception is
                // only logged.
                _errorHandlingCallBack?.Invoke();
            }
        }

    }
}
