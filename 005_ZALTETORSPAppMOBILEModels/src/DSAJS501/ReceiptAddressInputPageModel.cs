/*
 * Runs the start-up step of the receipt address screen: BusinessInitializationProcessing keeps the
 * caller's callback, shows the activity indicator, calls ClearDtcIfDataByLeavingOperationLog on
 * the local store and starts the AI-006 call. When that call completes, CallBackCheckClosingTime
 * runs the kept callback once, unless CheckClosingTime returns true.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS501;

/// <summary>
/// Model of DSAJS501
/// </summary>
public class ReceiptAddressInputPageModel : BusinessModel
{
    private Action _sendCompletelytActionAI006;


    public ReceiptAddressInputPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
    {
        base.ModelBaseScreenId = ModelId;
    }

    public void BusinessInitializationProcessing(Action aFunction)
    {
        _sendCompletelytActionAI006 = aFunction;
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
        _sendCompletelytActionAI006?.Invoke();
        // Cleared after use so one completion fires the callback only once; a retry sets it again
        // through BusinessInitializationProcessing.
        _sendCompletelytActionAI006 = null;
    }
   

    public void ReqDoClosePopUpActivityIndicator()
    {
        base.DoClosePopUpActivityIndicator();
    }
}
