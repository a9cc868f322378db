/*
 * Drives four web API calls for the purchase details screen, each through
 * CommunicateDuringInitializationProcess using an id looked up in Constant.WebApiIdCollection.
 * Each public method stores the caller's action, prepares the local data store and starts the
 * request, passing a private handler. When the response completes, that handler runs the stored
 * action once and then clears it. The AI-006 path differs: it first shows the activity indicator
 * and removes dtcifdata outside the operation-log period. Its handler also checks CheckClosingTime
 * before running the action.
 */
using System;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

public class UnusedTicketDetailsPageModel : BusinessModel
{

    /// <summary>
    /// Each API has one pending completion action. It is set when its request starts and cleared
    /// after it runs. A second request for the same API before completion replaces the earlier
    /// action.
    /// </summary>
    private Action? _sendCompletelytActionAI006;
    private Action? _sendCompletelytActionAI007;
    private Action? _sendCompletelytActionAI420;
    private Action? _sendCompletelytActionAI421;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="aVm">ViewModelBase(WebApi呼出し時のビュー更新・クローズ指示用)</param>
    /// <param name="ModelId">スクリーンID(API通信ログ出力などのため)</param>
    public UnusedTicketDetailsPageModel(ViewModelBase aVm, String ModelId = "") : base(aVm, ModelId)
    {
        ModelBaseScreenId = ModelId;
    }

    // 端末稼働業務共通開始処理

    /// <summary>
    /// 端末稼働業務共通開始処理(AI-006)を呼ぶ
    /// </summary>
    /// <param name="aFunction">コールバック先</param>
    public void BusinessInitializationProcessing(Action aFunction)
    {
        // (関数)WEBAPIのレスポンス完了後呼び出し先を保存
        _sendCompletelytActionAI006 = aFunction;

        // アクティビティインジケーター開始
        DoShowPopUpActivityIndicator();

        // 操作ログ蓄積期間外のdtcifdataを削除
        localDataStore.ClearDtcIfDataByLeavingOperationLog();

        // Webapiの呼びだし
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackBusinessInitializationProcessing);
    }

    /// <summary>
    /// コールバック先:端末稼働業務共通開始処理の完了後処理
    /// </summary>
    private void CallBackBusinessInitializationProcessing()
    {
        // 画面稼働時間制限外か画面稼働下限バージョンまたはホームポジション未登録画面表示
        if (CheckClosingTime()) { return; }

        // コールバックが設定されていた場合のみ実行
        _sendCompletelytActionAI006?.Invoke();
        // Clearing after the run means a stray later completion does nothing. When
        // CheckClosingTime returns true, the early return leaves the action stored until the next
        // call replaces it.
        _sendCompletelytActionAI006 = null;
    }

    /// <summary>
    /// Appver互換webapiのリクエストの生成
    /// </summary>
    /// <param name="aFunction">コールバック先</param>
    public void CallApiGetUrlEncryption(Action aFunction)
    {
        _sendCompletelytActionAI007 = aFunction;
        // The shared local data store is reset to an empty DtcIfdata before this request. AI-006
        // instead removes only the records outside the operation-log period.
        localDataStore.SetDataStore(new DtcIfdata());
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-007"], CallBackGetUrlEncryption);
    }

    /// <summary>
    /// AI-420 購入履歴一覧情報取得バックグラウンド処理(乗車券情報を取得)を呼ぶAPI用。
    /// </summary>
    /// <param name="aFunction">コールバック先</param>
    public void CallApiGetPurchaseHistoryListData(Action aFunction)
    {
        _sendCompletelytActionAI420 = aFunction;
        localDataStore.SetDataStore(new DtcIfdata());
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-420"], CallBackGetPurchaseHistoryList);
    }

    /// <summary>
    /// AI-421 予約払戻額取得Web-API(予約情報/支払情報/区間情報を取得)を呼ぶAPI用。
    /// </summary>
    /// <param name="aFunction">コールバック先</param>
    public void CallApiGetReservationDetail(Action aFunction) 
    {
        _sendCompletelytActionAI421 = aFunction;
        localDataStore.SetDataStore(new DtcIfdata());
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-421"], CallBackGetReservationDetails);
    }

    /// <summary>
    /// コールバック先:AI-007の完了後処理
    /// </summary>
    void CallBackGetUrlEncryption()
    {
        _sendCompletelytActionAI007?.Invoke();
        // Follows the same run-then-clear pattern as AI-006, but with no closing-time check before
        // the action runs.
        _sendCompletelytActionAI007 = null;
    }

    private void CallBackGetPurchaseHistoryList()
    {
        _sendCompletelytActionAI420?.Invoke();
        // The action is cleared only after it has run, so a completion that arrives without a new
        // request invokes nothing.
        _sendCompletelytActionAI420 = null;
    }

    private void CallBackGetReservationDetails()
    {
        _sendCompletelytActionAI421?.Invoke();
        // Like the other handlers, this runs the stored AI-421 action at most once for each
        // request.
        _sendCompletelytActionAI421 = null;
    }

    /// <summary>
    /// アクティビティインジケーター終了
    /// </summary>
    public void RequestClosePopUpActivityIndicator()
    {
        // アクティビティインジケーター終了
        DoClosePopUpActivityIndicator();
    }


}
