/*
 * Runs the screen's start-up call through the BusinessModel base. CallGetServerBusinessDate stores
 * the caller's action, gives the local data store a new DtcIfdata and shows the progress popup. It
 * then starts common initialization with the "AI-006" API id. When that finishes, the callback
 * runs the closing-time check and invokes the stored action only if the check returns false.
 * Closing the popup is left to the caller through ReqDoClosePopUpActivityIndicator.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using static ZALTETOR.SPApp.MOBILE.Models.DSAJS103.StationNameSearchPageViewModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS103;

/// <summary>
/// 駅名検索入力画面用Modelクラス
/// </summary>
public class StationNameSearchPageModel : BusinessModel
{
	// 「AI-006」共通初期化処理完了時に送信予定のアクション
	private Action _sendCompletelytActionAI006 = null!;

    #region Methods

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="aVm" > 呼び出し元の ViewModel</param>
    /// <param name="ModelId" > ModelID</param>
    public StationNameSearchPageModel(ViewModelBase aVm, string ModelId = "")
        : base(aVm, ModelId)
    {
        // ModelId defaults to an empty string, so a caller that omits it leaves the screen id
        // empty.
        ModelBaseScreenId = ModelId;
    }

    /// <summary>
    /// 情報取得中ポップアップ削除要求
    /// </summary>
    public void ReqDoClosePopUpActivityIndicator()
    {
        // The callback below never closes the popup that CallGetServerBusinessDate opens, so the
        // caller must request this.
        DoClosePopUpActivityIndicator();
    }

    /// <summary>
    /// 「AI-006 サーバ業務日付取得」処理要求
    /// </summary>
    /// <param name="aFunction">completelyAction結果時に送信するアクション</param>
    public void CallGetServerBusinessDate(Action aFunction)
    {
        // パラメータ保持
        _sendCompletelytActionAI006 = aFunction;

        // The store receives a new empty DtcIfdata before the API call starts.
        localDataStore.SetDataStore(new DtcIfdata());

        // 情報取得中 ポップアップを表示する
        DoShowPopUpActivityIndicator();
        // 共通初期処理（API呼び出し）
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackCommonInitializationProcessing);
    }

    /// <summary>
    /// 共通初期化処理完了時の呼び出しコールバック関数
    /// </summary>
    private void CallBackCommonInitializationProcessing()
    {
        // 終電時間チェック
        if (CheckClosingTime())
        {
            // On this early return the stored action is neither invoked nor cleared; it stays held
            // until the next CallGetServerBusinessDate overwrites it.
            return;
        }

        //Completelyアクション
        _sendCompletelytActionAI006?.Invoke();
		// Clearing after the invoke keeps a later completion from running the same action again;
		// the ?. makes a null action a no-op.
		_sendCompletelytActionAI006 = null!;
	}
    #endregion
}
