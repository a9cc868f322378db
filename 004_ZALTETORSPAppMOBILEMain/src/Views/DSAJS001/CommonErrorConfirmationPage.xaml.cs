/*
 * A common error dialog whose layout is chosen by the constructor used. Each constructor ends in
 * the last one. That constructor fills the message labels, hides empty detail and sub-message
 * labels, labels the lower button OK, and marks the dialog as an app-termination dialog. The one-
 * and two-button constructors then clear that mark and relabel the buttons, and the URL
 * constructor adds a link for the upper button. Button taps go through CloseAndNotifyAsync, which
 * removes the dialog and then either quits the app or passes the button's result code to the
 * caller's DialogResult. Failures are logged and sent to the error callback.
 */
using Mopups.Pages;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001;

/// <summary>
/// 共通エラーダイアログ（NavigationService.CommonErrorConfirmationPage が "COMERRB00/01/02" で開く）
/// COMERRB00：上下2つのボタン（上ボタンにURLがあればブラウザを開く）
/// COMERRB01：アプリ終了
/// COMERRB02：ボタン1つ
/// 押されたボタンの結果コードを ICommonErrorDialog.DialogResult に返す
/// </summary>
public partial class CommonErrorConfirmationPage : PopupPage
{
    // 結果を受け取る画面
    private readonly ICommonErrorDialog _commonErrorDialog;

    // エラー時のコールバック処理
    private readonly Action _errorHandlingCallBack;

    // 上ボタン・下ボタンの結果コード
    private readonly int _upResultCode;
    /// <summary>
    /// In the termination layout both codes stay 0, but no code is reported there because the app
    /// quits instead.
    /// </summary>
    private readonly int _underResultCode;

    // 表示パターン
    private readonly int _pattern;

    // 上ボタンで開くURL
    private readonly string _url = string.Empty;

    // アプリ終了ダイアログか
    private readonly bool _isTermination;

    /// <summary>
    /// One timer per dialog, keyed by button name in CloseAndNotifyAsync.
    /// </summary>
    private readonly PopUpTimer _popUpTimer = new();

    /// <summary>
    /// COMERRB00：ボタン2つ
    /// </summary>
    public CommonErrorConfirmationPage(Action errorHandlingCallBack, ICommonErrorDialog aICommonErrorDialog, string message, string messageditial, string aUpBottunName, string aUnderBottunName, int aUpResultCode, int aUnderResultCode, string submessage, int pattern)
        : this(errorHandlingCallBack, aICommonErrorDialog, message, messageditial, submessage, pattern)
    {
        // A readonly field may be set again here after the chained constructor has set it, which
        // is how the termination mark set there gets cleared.
        _isTermination = false;
        _upResultCode = aUpResultCode;
        _underResultCode = aUnderResultCode;
        SetButton(UpperButton, aUpBottunName);
        // An empty or null button name hides that button.
        SetButton(UnderButton, aUnderBottunName);
    }

    /// <summary>
    /// COMERRB00：ボタン2つ（上ボタンでURLを開く）
    /// </summary>
    public CommonErrorConfirmationPage(Action errorHandlingCallBack, ICommonErrorDialog aICommonErrorDialog, string message, string messageditial, string aUpBottunName, string aUnderBottunName, int aUpResultCode, int aUnderResultCode, string submessage, int pattern, string aUrl)
        : this(errorHandlingCallBack, aICommonErrorDialog, message, messageditial, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode, submessage, pattern)
    {
        // Null becomes empty, which keeps the upper button on the close-and-report path.
        _url = aUrl ?? string.Empty;
    }

    /// <summary>
    /// COMERRB02：ボタン1つ
    /// </summary>
    public CommonErrorConfirmationPage(Action errorHandlingCallBack, ICommonErrorDialog aICommonErrorDialog, string message, string messageditial, string aUpBottunName, int aUnderResultCode, string submessage, int pattern)
        : this(errorHandlingCallBack, aICommonErrorDialog, message, messageditial, submessage, pattern)
    {
        _isTermination = false;
        _underResultCode = aUnderResultCode;
        // The single button is the lower one, so its tap reports aUnderResultCode.
        SetButton(UnderButton, aUpBottunName);
    }

    /// <summary>
    /// COMERRB01：アプリ終了
    /// </summary>
    public CommonErrorConfirmationPage(Action errorHandlingCallBack, ICommonErrorDialog aICommonErrorDialog, string message, string messageditial, string submessage, int pattern)
    {
        InitializeComponent();
        _errorHandlingCallBack = errorHandlingCallBack;
        _commonErrorDialog = aICommonErrorDialog;
        _pattern = pattern;
        // Only when this constructor is called directly does the dialog keep the app-termination
        // behavior; the other constructors reset it.
        _isTermination = true;

        ErrorMessage.Text = message;
        ErrorMessageDetail.Text = messageditial;
        ErrorMessageDetail.IsVisible = !string.IsNullOrEmpty(messageditial);
        ErrorSubMessage.Text = submessage;
        ErrorSubMessage.IsVisible = !string.IsNullOrEmpty(submessage);
        SetButton(UnderButton, "OK");
        ConsoleLog.WriteLine("CommonErrorConfirmationPage [" + message + "] [" + messageditial + "]");
    }

    private static void SetButton(Button aButton, string aText)
    {
        aButton.Text = aText;
        aButton.IsVisible = !string.IsNullOrEmpty(aText);
    }

    /// <summary>戻るボタンでは閉じない</summary>
    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the back press, so the dialog closes only through its buttons.
        return true;
    }

    /// <summary>上ボタン：URLがあればブラウザで開き（ダイアログは残す）、無ければ結果を返す</summary>
    async void UpperButton_Clicked(System.Object sender, System.EventArgs e)
    {
        if (!string.IsNullOrEmpty(_url))
        {
            ConsoleLog.WriteLine("CommonErrorConfirmationPage Selected UpperButton_Clicked [" + _url + "] pattern[" + _pattern + "]");
            try
            {
                // The dialog stays open and no result is reported, so the user can still pick a
                // button after coming back from the browser.
                await Browser.OpenAsync(_url, BrowserLaunchMode.External);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine(ex.ToString());
                // A failure to open the browser is logged and handed to the error callback, and
                // the dialog stays open.
                _errorHandlingCallBack?.Invoke();
            }
            return;
        }
        await CloseAndNotifyAsync(nameof(UpperButton_Clicked), _upResultCode);
    }

    /// <summary>下ボタン：結果を返す（アプリ終了ダイアログはアプリを終了する）</summary>
    async void UnderButton_Clicked(System.Object sender, System.EventArgs e)
    {
        await CloseAndNotifyAsync(nameof(UnderButton_Clicked), _underResultCode);
    }

    /// <summary>ダイアログを閉じてから結果コードを通知する</summary>
    private async Task CloseAndNotifyAsync(string aButton, int aResultCode)
    {
        try
        {
            // 連打で二重に閉じたり結果を二度返したりしない
            if (_popUpTimer.PopUpIsExecuteCommand(aButton, 0.5) is false)
            {
                return;
            }
            ConsoleLog.WriteLine("CommonErrorConfirmationPage Selected " + aButton + " [" + aResultCode + "]");

            // The dialog is removed before the app quits or the result is reported, so
            // DialogResult runs with this dialog already gone.
            await MopupService.Instance.RemovePageAsync(this, true);

            if (_isTermination)
            {
                // The termination dialog reports no result code.
                Application.Current?.Quit();
                return;
            }
            _commonErrorDialog?.DialogResult(aResultCode);
        }
        catch (Exception ex)
        {
            ConsoleLog.WriteLine(ex.ToString());
            // Errors from removing the dialog, quitting, or the caller's DialogResult all end up
            // here.
            _errorHandlingCallBack?.Invoke();
        }
    }
}
