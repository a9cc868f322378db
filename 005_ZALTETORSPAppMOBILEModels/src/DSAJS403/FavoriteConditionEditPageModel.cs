/*
 * Sends the favorite-condition edit screen's Web API requests. Each request method shows the popup
 * activity indicator, builds a one-entry request list from the Web API ID table and passes it to
 * the base class's initialization-time communication along with a callback. Only the
 * initialization request stores the caller's action in a field and sends completion through a
 * private callback that checks closing time first. The other requests hand the caller's action
 * straight to the base call. Callers can dismiss the indicator through
 * ClosePopUpActivityIndicator.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

#nullable disable

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS403;

/// <summary>
/// お気に入り条件編集ページモデルクラス
/// </summary>
public class FavoriteConditionEditPageModel : BusinessModel
{
    /// <summary>
    /// ビジネス初期化処理完了時のアクション
    /// </summary>
    private Action _sendCompletelytActionAI006;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="aVm">VM</param>
    /// <param name="ModelId">ビジネスモデルのID</param>
    public FavoriteConditionEditPageModel(ViewModelBase aVm, string ModelId = "")
        : base(aVm, ModelId)
    {
        base.ModelBaseScreenId = ModelId;
    }

    /// <summary>
    /// ビジネス初期化
    /// </summary>
    /// <param name="aFunction"></param>
    public void BusinessInitializationProcessing(Action aFunction)
    {
        // ビジネス初期化処理完了時のアクション
        _sendCompletelytActionAI006 = aFunction;
        // アクティビティインジケーター表示
        base.DoShowPopUpActivityIndicator();
        // ビジネス初期化処理を通信する
        List<List<string>> info = new List<List<string>>();
        info.Add(Constant.WebApiIdCollection["AI-006"]);
        // The private handler, not aFunction, is the callback, so the closing-time check runs
        // before the caller's action.
        base.CommunicateDuringInitializationProcess(info, CallBackBusinessInitializationProcessing);
    }

    public void MemberManagementInformationProcessing(Action aFunction)
    {
        // アクティビティインジケーター表示
        base.DoShowPopUpActivityIndicator();
        // ビジネス初期化処理を通信する
        List<List<string>> info = new List<List<string>>();
        info.Add(Constant.WebApiIdCollection["AI-114"]);
        // The caller's action is the callback itself, so no field is set and no closing-time check
        // runs here.
        base.CommunicateDuringInitializationProcess(info, aFunction);
    }

    public void CheckNumberOfMemberProcessing(Action aFunction)
    {
        // アクティビティインジケーター表示
        base.DoShowPopUpActivityIndicator();
        // ビジネス初期化処理を通信する
        List<List<string>> info = new List<List<string>>();
        info.Add(Constant.WebApiIdCollection["AI-306"]);
        base.CommunicateDuringInitializationProcess(info, aFunction);
    }

    /// <summary>
    /// 検索条件を登録する
    /// </summary>
    /// <param name="aFunction"></param>
    public void PutFavoriteProcessing(Action aFunction)
    {
        // アクティビティインジケーター表示
        base.DoShowPopUpActivityIndicator();
        // 検索条件登録処理を通信する
        List<List<string>> info = new List<List<string>>();
        info.Add(Constant.WebApiIdCollection["AI-802_P"]);
        base.CommunicateDuringInitializationProcess(info, aFunction);
    }

    /// <summary>
    /// ビジネス初期化処理コールバック
    /// </summary>
    private void CallBackBusinessInitializationProcessing()
    {
        // WebAPI通信後の閉塞チェック
        if (base.CheckClosingTime())
        {
            // When the closing check is true, the stored action is neither run nor cleared.
            return;
        }

        // ビジネス初期化処理完了時のアクション
        _sendCompletelytActionAI006?.Invoke();
        // Cleared after the call, so a repeated callback cannot run the same action again.
        _sendCompletelytActionAI006 = null;
    }

    /// <summary>
    /// ポップアップアクティビティインジケータを閉じる
    /// </summary>
    public void ClosePopUpActivityIndicator()
    {
        base.DoClosePopUpActivityIndicator();
    }
}
