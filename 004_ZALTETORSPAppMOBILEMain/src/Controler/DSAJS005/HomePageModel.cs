/*
 * Wraps three home-screen requests (AI-426, AI-801, AI-510), each cleared through
 * ClearDtcIfDataByLeavingOperationLog and then sent with the caller's callback. It also overrides
 * error handling: an AI-603 error goes to a callback registered through SetWebApiErrorCallBackFunc
 * instead of the base handler, so the screen can carry on without the emergency notice. This class
 * never sends AI-603 itself; the callback only matters when another part of the screen makes that
 * request through this model.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

/// <summary>
/// ホーム画面のModel
/// </summary>
public class HomePageModel : BusinessModel
{
    /// <summary>
    /// 緊急御案内情報取得（AI-603）の通信エラー時に結果コードを渡して呼ぶ処理
    /// </summary>
    private WebApiAction _webApiErrorCallBack;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="aVm">ViewModel</param>
    /// <param name="ModelId">画面ID</param>
    public HomePageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
    {
        // Stores the screen ID on the base as well; when no ID is given, the empty default is
        // stored.
        this.ModelBaseScreenId = ModelId;
    }

    /// <summary>
    /// 申込情報（予約一覧）取得API（AI-426）
    /// </summary>
    /// <param name="aFunction">通信後の処理</param>
    public void NotificationInformationAcquisitionProcessing(Action aFunction)
    {
        localDataStore.ClearDtcIfDataByLeavingOperationLog();
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-426"], aFunction);
    }

    /// <summary>
    /// お気に入り列車情報取得API（AI-801）
    /// </summary>
    /// <param name="aFunction">通信後の処理</param>
    public void FavoriteSynchronizationProcessing(Action aFunction)
    {
        localDataStore.ClearDtcIfDataByLeavingOperationLog();
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-801"], aFunction);
    }

    /// <summary>
    /// 保有ポイント数照会API（AI-510）
    /// </summary>
    /// <param name="aFunction">通信後の処理</param>
    public void PointBalanceAcquisitionProcess(Action aFunction)
    {
        localDataStore.ClearDtcIfDataByLeavingOperationLog();
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-510"], aFunction);
    }

    /// <summary>
    /// 通信エラー時に結果コードを受け取る処理を設定する
    /// </summary>
    /// <param name="aFunction">エラー時の処理</param>
    public void SetWebApiErrorCallBackFunc(WebApiAction aFunction)
    {
        // Replaces any earlier callback; the callback is used for at most one AI-603 error and is
        // then dropped.
        _webApiErrorCallBack = aFunction;
    }

    /// <summary>
    /// エラーダイアログを閉じた後の処理（インディケーターを閉じる）
    /// </summary>
    public void ErrorCloseDialg()
    {
        DoClosePopUpActivityIndicator();
    }

    /// <summary>
    /// 通信エラー処理：AI-603 のエラーは結果コードを受け取る処理に渡す（緊急お知らせが取れなくても処理を続ける）
    /// </summary>
    protected override void BusinessErrorHandling(int aErrorCode, string aApiCode, string aHttpStatosCd)
    {
        // The callback is copied to a local and the field is cleared before the call, so it fires
        // at most once. A later AI-603 error, or one raised while the callback runs, falls through
        // to the base handling. Errors from any other API, or an AI-603 error with no callback
        // set, always go to the base handling.
        var callBack = _webApiErrorCallBack;
        if (aApiCode == "AI-603" && callBack != null)
        {
            _webApiErrorCallBack = null;
            callBack(aErrorCode);
            return;
        }
        base.BusinessErrorHandling(aErrorCode, aApiCode, aHttpStatosCd);
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public override void Dispose()
    {
        // Drops the callback before the base cleanup, so a late error cannot reach a screen that
        // has been disposed.
        _webApiErrorCallBack = null;
        base.Dispose();
    }
}
