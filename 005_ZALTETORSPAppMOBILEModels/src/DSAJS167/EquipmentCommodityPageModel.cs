using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using System.Runtime.InteropServices.JavaScript;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;

/// <summary>
/// 設備品one-way ticket、return ticketページModeル
/// </summary>
public class EquipmentCommodityPageModel : BusinessModel
{
    #region Local variable
    /// <summary>
    /// Processing after obtaining the latest DTC
    /// </summary>
    private Action? _sendCompletelytActionAI006;

    /// <summary>
    /// Processing after calculation is completed(One way)
    /// </summary>
    private Action? _sendCompletelytActionAI301;

    /// <summary>
    /// Processing after calculation is completed(Two way)
    /// </summary>
    private Action? _sendCompletelytActionAI301_2;

    /// <summary>
    /// Processing after calculation is completed(Outward ticket)
    /// </summary>
    private Action? _sendCompletelytActionAI301_3;
    /// <summary>
    /// Processing after calculation is completed(Return ticket )
    /// </summary>
    private Action? _sendCompletelytActionAI301_4;

    /// <summary>
    /// 座席検索一覧ビューModel
    /// </summary>
    private QREquipmentCommodityPageViewModel? _vmInstance;
    #endregion Local variable
    /// <summary>
    /// Constructor
    /// </summary>
    public EquipmentCommodityPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
    {
        // The as-cast leaves _vmInstance null when another view model type is passed, so any use
        // of it must check for null.
        _vmInstance = aVm as QREquipmentCommodityPageViewModel;
        ModelBaseScreenId = ModelId;
    }

    #region Business Logic
    /// <summary>
    /// Business Initialization Processing
    /// </summary>
    public void BusinessInitializationProcessing(Action aFunction)
    {
        // Only one pending AI-006 callback is kept; a second call before the reply replaces the
        // first.
        _sendCompletelytActionAI006 = aFunction;
        DoShowPopUpActivityIndicator();
        // The stored DTC data is replaced by a new object that keeps only the operation log, so
        // any other fields are cleared before the request.
        var lDtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
        var sendDtcIfData = new DtcIfdata
        {
            OperationLog = lDtcIfdata.OperationLog
        };
        localDataStore.SetDataStore(sendDtcIfData);
        // DTC情報取得処理
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackBusinessInitializationProcessing);
    }

    /// <summary>
    /// Call WebApi
    /// </summary>
    public void CallWebApi(Action aFunction)
    {
        // Each AI-301 entry point has its own callback slot, so one-way, return, outward and
        // background calculations do not overwrite each other. A repeat call on the same slot does
        // replace it.
        _sendCompletelytActionAI301 = aFunction;
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-301"], CallBackShowCalculate);
    }

    /// <summary>
    /// Background Processing
    /// </summary>
    public void CallWebApi301Calculate(Action aFunction)
    {
        _sendCompletelytActionAI301_2 = aFunction;

        // background Processing Calculate
        var lOperationLog = localDataStore.GetDataStore<DtcIfdata>().OperationLog;
        // Save the DTC data in the local data store
        var sendDtcIfData = new DtcIfdata
        {
            OperationLog = lOperationLog
        };
        localDataStore.SetDataStore(sendDtcIfData);

        // Invoke another class-level or central communication method
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-301"], CallBackShowCalculate2);
    }

    /// <summary>
    /// Call WebApi One-way
    /// </summary>
    public void CallWebApiOneward(Action aFunction)
    {
        _sendCompletelytActionAI301_3 = aFunction;
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-301"], CallBackShowCalculateOneward);
    }

    /// <summary>
    /// Call WebApi Return Ticket
    /// </summary>
    public void CallWebApiReturn(Action aFunction)
    {
        _sendCompletelytActionAI301_4 = aFunction;
        CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-301"], CallBackShowCalculateReturn);
    }

    /// <summary>
    /// Business Initialization Processing 後のコールバック
    /// </summary>
    private void CallBackBusinessInitializationProcessing()
    {
        //運用時間外チェック
        if (CheckClosingTime()) return;
        //緊急Web休止チェック
        if (CheckEmergencyWebsiteDown()) return;
        //データ化リ一貫性チェック
        if (CheckDtaScrsttConsistency()) return;
        // Cleared after invoking so a late or duplicate reply cannot run the same action twice.
        _sendCompletelytActionAI006?.Invoke();
        _sendCompletelytActionAI006 = null;
    }

    /// <summary>
    /// 計算の結果
    /// </summary>
    private void CallBackShowCalculate()
    {
        // 計算の結果格納
        _sendCompletelytActionAI301?.Invoke();
        // Reset so a second response cannot re-run a completed action.
        _sendCompletelytActionAI301 = null;
    }

    /// <summary>
    /// 計算の結果 background
    /// </summary>
    private void CallBackShowCalculate2()
    {
        // 計算の結果格納
        _sendCompletelytActionAI301_2?.Invoke();
        _sendCompletelytActionAI301_2 = null;
    }

    /// <summary>
    /// 計算の結果 outward ticket
    /// </summary>
    private void CallBackShowCalculateOneward()
    {
        // Unlike the other callbacks, this one has no storage step comment; it only forwards to
        // the caller's action.
        _sendCompletelytActionAI301_3?.Invoke();
        _sendCompletelytActionAI301_3 = null;
    }


    /// <summary>
    /// 計算の結果 return ticket
    /// </summary>
    private void CallBackShowCalculateReturn()
    {
        // 計算の結果格納
        _sendCompletelytActionAI301_4?.Invoke();
        _sendCompletelytActionAI301_4 = null;
    }
    #endregion Business Logic

}
