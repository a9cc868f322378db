/*
 * Runs the two calls of the receipt issue screen in sequence. BusinessInitializationProcessing
 * makes the AI-006 call, and its callback is skipped when CheckClosingTime returns true.
 * ReceiptIssueAPIProzessing then makes the AI-425 call, whose callback runs without a closing-time
 * check. Each stored callback is cleared after one use.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS502;

/// <summary>
/// Model of DSAJS502
/// </summary>
public class ReceiptIssuePageModel:BusinessModel
{
    private Action _sendCompletedActionAI006;
    private Action _sendCompletedActionAI425;
    
    public ReceiptIssuePageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
    {
        base.ModelBaseScreenId = ModelId;
    }

    public void BusinessInitializationProcessing(Action aFunction)
    {
        _sendCompletedActionAI006 = aFunction;
        DoShowPopUpActivityIndicator();
        ILocalDataStoreExtends.ClearDtcIfDataByLeavingOperationLog(localDataStore);
        base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"],
            CallBackCheckClosingTime);
    }

    private void CallBackCheckClosingTime()
    {
        if (base.CheckClosingTime())
        {
            return;
        }
        _sendCompletedActionAI006?.Invoke();
        _sendCompletedActionAI006 = null;
    }

    public void ReceiptIssueAPIProzessing(Action aFunction)
    {
        _sendCompletedActionAI425 = aFunction;
        // A fresh DtcIfdata is stored before AI-425, so the Ans value that the view model's -1
        // error handling reads comes from this call.
        localDataStore.SetDataStore(new ONPRE.Common.API.Model.DTC.DtcIfdata());
        base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-425"],
            CallBackReceiptIssueAPI);
    }

    public void CallBackReceiptIssueAPI()
    {
            _sendCompletedActionAI425?.Invoke();
            _sendCompletedActionAI425 = null;
    }
}
