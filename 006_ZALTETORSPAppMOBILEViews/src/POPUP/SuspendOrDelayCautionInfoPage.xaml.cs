/*
 * Shows a caution message in a popup and, when the lower button is tapped, closes it and reports a
 * stored result code to the dialog interface. The constructor sets the message, error callback,
 * dialog and code. The back button is disabled, so the page closes only through the lower button.
 * Exceptions in that handler are logged and passed to the error callback.
 */
using Mopups.Pages;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Views.POPUP;

/// <summary>経路申込不可時の注意ページ</summary>
public partial class SuspendOrDelayCautionInfoPage : PopupPage
{
    private ISuspendOrDelayCautionInfoDialog _isuspendOrDelayCautionInfoDialog;

    //ご確認後処理
    private int iUnderResultCode;

    //エラー時のコールバック処理
    private Action? _errorHandlingCallBack;

    private string iUrlstaring { get; set; } = string.Empty;

    readonly private PopUpTimer _popUpTimer = new();

    /// <summary>
    /// underResultCode defaults to 1 and is handed back unchanged to the dialog when the lower
    /// button is confirmed.
    /// </summary>
    public SuspendOrDelayCautionInfoPage(Action errorHandlingCallBack, ISuspendOrDelayCautionInfoDialog suspendOrDelayCautionInfoDialog, string message, int underResultCode = 1)
	{
		InitializeComponent();
        _errorHandlingCallBack = errorHandlingCallBack;
        _isuspendOrDelayCautionInfoDialog = suspendOrDelayCautionInfoDialog;
        iUnderResultCode = underResultCode;
        //メッセージ
        SuspendOrDelayCautionInfoMassage.Text = message;
        SuspendOrDelayCautionInfo.IsVisible = true;
        ConsoleLog.WriteLine("SuspendOrDelayCautionInfoPage");
    }

    /// <summary>戻るボタンで閉じないように上書き</summary>
    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the back press as handled, so the popup stays open.
        return true;
    }

    /// <summary>ログ出力のみのボタン</summary>
    void UpperButton_Clicked(System.Object sender, System.EventArgs e)
    {
        ConsoleLog.WriteLine("CommonErrorConfirmationPage Selected UpperButton_Clicked.");
    }

    /// <summary>確認ボタン</summary>
    async void UnderButton_Clicked(System.Object sender, System.EventArgs e)
    {
        try
        {
            // Returns without acting when PopUpIsExecuteCommand returns false for this handler
            // with 0.5 as its argument.
            if (_popUpTimer.PopUpIsExecuteCommand(nameof(UnderButton_Clicked), 0.5) is false)
            {
                return;
            }
            ConsoleLog.WriteLine("CommonErrorConfirmationPage Selected UnderButton_Clicked [" + SuspendOrDelayCautionInfoUnderButton.Text + "]");

            //ダイアログページを閉じる
            var aSuspendOrDelayCautionInfo = Mopups.Services.MopupService.Instance.PopupStack
                .Where(p => p is SuspendOrDelayCautionInfoPage)
                .ToList();

            if (aSuspendOrDelayCautionInfo != null && aSuspendOrDelayCautionInfo.Count() > 0)
            {
                // The loop walks a list copied by ToList, so removing pages does not change the
                // collection being enumerated.
                foreach (var vRemove in aSuspendOrDelayCautionInfo)
                {
                    await Mopups.Services.MopupService.Instance.RemovePageAsync(vRemove, true);
                }
            }

            // The result is reported only after every page of this type has been removed from the
            // stack.
            await _isuspendOrDelayCautionInfoDialog.SuspendOrDelayCautionDialogResult(iUnderResultCode);
        }
        catch (Exception ex)
        {
            ConsoleLog.WriteLine(ex.ToString());
            _errorHandlingCallBack?.Invoke();
        }
    }
}
