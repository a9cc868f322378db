/*
 * A popup page lets the user pick adult and child counts, each from zero to maxNum, plus one of
 * eight QR data options, then confirm or cancel. Confirm first rejects a combined count above the
 * maximum by showing a separate alert popup. Both buttons are throttled, then close every open
 * instance of this popup type before invoking the matching callback. A failure while closing is
 * logged and routed to the optional error callback. Both button callbacks are cleared afterwards,
 * so later clicks invoke nothing.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using Mopups.Pages;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Poc.QR;

public partial class PopUpSelectNumberPeopleAlertDlog : PopupPage
{
    private Action _leftButttonCallBack;
    private Action _rightButttonCallBack;
    private Action _errorHandlingCallBack;

    private PopUpTimer _popUpTimer = new PopUpTimer();

    private int aMaxNum;

    public PopUpSelectNumberPeopleAlertDlog(string aTitle, string aText, string aLeftButtonText, string aRightButtonText, int maxNum,Action aLeftButtonCallBack, Action aRightButtonCallBack, Action aErrorCallBack = null)
    {
        InitializeComponent();

        PopupTitle.Text = aTitle;
        PopupText.Text = aText;
        MaxNumPeople.Text = $"最大{maxNum}人";
        LeftCustomButton.Text = aLeftButtonText;
        RightCustomButton.Text = aRightButtonText;
        _leftButttonCallBack = aLeftButtonCallBack;
        _rightButttonCallBack = aRightButtonCallBack;
        _errorHandlingCallBack = aErrorCallBack;

        var aDataL = new List<string>();
        var aDataR = new List<string>();
        var qrDataL = new List<string>();

        aMaxNum = maxNum;

        // The loop bound is inclusive, so each picker gets maxNum+1 entries and an entry's index
        // equals its count; maxNum 4 gives indexes 0 through 4.
        for (var i = 0; i <= maxNum; i++)
        {
            aDataL.Add($"おとな{i}人");
            aDataR.Add($"こども{i}人");
        }

        // SourcesをリストAにバインド
        Adult.ItemsSource = aDataL;
        Child.ItemsSource = aDataR;

        // Preselects two adults and zero children.
        Adult.SelectedIndex = 2;
        Child.SelectedIndex = 0;

        // QRデータの選択肢を設定
        qrDataL.Add("通常申込(QR)");
        qrDataL.Add("事前受付(QR)");
        qrDataL.Add("乗変予約（日時）");
        qrDataL.Add("乗変予約（座席）");
        qrDataL.Add("クレジット変更(事前)");
        qrDataL.Add("決済");
        qrDataL.Add("取消");
        qrDataL.Add("払戻");

        QRData.ItemsSource = qrDataL;
        QRData.SelectedIndex = 0;
    }

    private async void Ok_Clicked(object sender, EventArgs e)
    {
        // おとなとこどもの合計が最大値を超えているかチェック
        int total = Adult.SelectedIndex + Child.SelectedIndex;

        if (total > aMaxNum)
        {
            PopUpAlertDlog aPopUpErrorDlog = new PopUpAlertDlog($"おとなとこども合計で最大{aMaxNum}人にしてください。", string.Empty,"OK", null);
            await MopupService.Instance.PushAsync(aPopUpErrorDlog);
            return;
        }

        // ボタンの連打を防止する。
        if (!_popUpTimer.PopUpIsExecuteCommand("Ok_Clicked", 0.5))
        {
            return;
        }

        // ポップアップ画面を閉じて、呼び出し元画面を表示する
        await PopupEndAsync(_leftButttonCallBack);
    }

    private async void Cancel_Clicked(object sender, EventArgs e)
    {
        // ボタンの連打を防止する。
        if (!_popUpTimer.PopUpIsExecuteCommand("Cancel_Clicked", 0.5))
        {
            return;
        }

        // ポップアップ画面を閉じて、呼び出し元画面を表示する
        await PopupEndAsync(_rightButttonCallBack);
    }

    // ポップアップを終了する
    async Task PopupEndAsync(Action aCallback = null)
    {
        try
        {
            // ポップアップが開かれているかチェック
            var aPopups = MopupService.Instance.PopupStack.Where(
            p => (p as PopUpSelectNumberPeopleAlertDlog) != null)?.ToList();

            if (aPopups is not null && aPopups.Count() > 0)
            {
                // ポップアップボタンの連打を防止
                foreach (var aPopup in aPopups)
                {
                    // ポップアップを閉じる
                    await MopupService.Instance.RemovePageAsync(aPopup);
                }
            }

            // ボタンのアクションを実行
            aCallback?.Invoke();
        }
        catch (Exception e)
        {
            ConsoleLog.WriteLine(e.ToString());
            _errorHandlingCallBack?.Invoke();
        }
        finally
        {
            // メモリリークの防止
            _rightButttonCallBack = null;
            _leftButttonCallBack = null;
        }
    }
}
