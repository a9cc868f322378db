/*
 * Loads this page's initial data. BusinessInitializationProcessing stores a completion action,
 * calls DoShowPopUpActivityIndicator, and then has the base class call the web API registered as
 * AI-006, with CallBackBusinessInitializationProcessing as the callback. The callback runs the
 * stored action once and then clears it, unless CheckClosingTime returns true.
 */
using System;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS114;

/// <summary>
/// 発売規定ガイドページのモデル
/// </summary>
public class EarlyReservationGuidePageModel : BusinessModel
{
    #region プロパティ

    /// <summary>
    /// Set by BusinessInitializationProcessing and read by the callback.
    /// </summary>
    private Action? _sendCompletelytActionAI006;

    #endregion

    /// <summary>
    /// 発売規定ガイドページモデルクラス
    /// </summary>
    /// <param name="aVm">対象のViewModelBase</param>
    /// <param name="ModelId">Mv000で使用</param>
    public EarlyReservationGuidePageModel(ViewModelBase aVm, string ModelId)
        : base(aVm, ModelId)
    {
    }

    /// <summary>
    /// 発売規定初期表示処理
    /// </summary>
    /// <param name="aFanction">完了時の処理</param>
    public void BusinessInitializationProcessing(Action aFanction)
    {
        _sendCompletelytActionAI006 = aFanction;
        DoShowPopUpActivityIndicator();

        // 発売開始時刻発売規定情報取得
        this.CommunicateDuringInitializationProcess(
            Constant.WebApiIdCollection["AI-006"],
            CallBackBusinessInitializationProcessing);
    }

    /// <summary>
    /// AI-006-発売規定検索用
    /// コールバック処理
    /// </summary>
    private void CallBackBusinessInitializationProcessing()
    {
        if (this.CheckClosingTime())
        {
            // Leaves the action stored and not invoked.
            return;
        }
        _sendCompletelytActionAI006?.Invoke();
        // Clearing it means a repeated callback cannot run the action twice.
        _sendCompletelytActionAI006 = null;
    }

}
