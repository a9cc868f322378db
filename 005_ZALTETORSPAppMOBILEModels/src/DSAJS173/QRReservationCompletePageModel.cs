/*
 * Sends web API calls for the QR reservation completion screen, each one named by a key looked up
 * in Constant.WebApiIdCollection and passed with a callback to a base-class communication method.
 * BusinessInitializationProcessing saves the caller's action, shows an activity indicator and
 * calls AI-006. Its callback runs the closing-time and emergency-down checks first, and only then
 * runs the saved action. The other public methods each forward one API ID and the caller's action
 * to the base class.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173
{
    public class QRReservationCompletePageModel : BusinessModel
    {
        /// <summary>
        /// Set by BusinessInitializationProcessing and read by the AI-006 callback, which clears it
        /// after invoking it.
        /// </summary>
        private Action? _sendCompletelytActionAI006;

        public QRReservationCompletePageModel(ViewModelBase vm, string modelId = "") : base(vm, modelId)
        {
            // The model ID also serves as the screen ID, so the default empty string leaves the
            // screen ID empty.
            this.ModelBaseScreenId = modelId;
        }

        /// <summary>
        /// Business-specific initialization processing
        /// </summary>
        public void BusinessInitializationProcessing(Action function)
        {
            // This must be stored before the call starts, because the AI-006 callback reads this
            // field.
            _sendCompletelytActionAI006 = function;
            this.DoShowPopUpActivityIndicator();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackBusinessInitializationFirstProcessing);
        }

        public void ThePaymentProcessing(Action function)
        {
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["WEB-002_Q"], function);
        }
        
        public void ThePaymentChangeProcessing(Action function)
        {
            // Uses the same WEB-002_Q ID as ThePaymentProcessing, but through the forced
            // token-refresh base method.
            base.InitializationProcessForcedAccessTokenRefresh(Constant.WebApiIdCollection["WEB-002_Q"], function);
        }

        public void ReservationChangeProcessing(Action function)
        {
            base.InitializationProcessForcedAccessTokenRefresh(Constant.WebApiIdCollection["AI-422"], function);
        }
        
        public void PurchaseProcedureOrAdvanceReservationProcessing(Action function)
        {
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-406"], function);
        }
        
        public void RefundProcessing(Action function)
        {
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-423"], function);
        }
        
        public void TheReservationCancellationProcessing(Action function)
        {
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-424"], function);
        }
        
        public void ThePaymentMethodChangeProcessing(Action function)
        {
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-427"], function);
        }
        
        /// <summary>
        /// Basic Settings PUT API Call
        /// </summary>
        public void CallApiBasicSettingPut(Action aFunction)
        {
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-116_P"], aFunction);
        }
        /// <summary>
        /// Basic Settings POST API call
        /// </summary>
        public void CallApiBasicSettingPost(Action aFunction)
        {
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-116"], aFunction);
        }

        public void CallBackBusinessInitializationFirstProcessing()
        {
            // Closing Time Check
            if (CheckClosingTime())
            {
                // An early return leaves the saved action stored and not run.
                return;
            }

            // Emergency Website Down Check
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }

            // The null-conditional call does nothing if no action is stored, for example on a
            // second callback after the field has been cleared.
            _sendCompletelytActionAI006?.Invoke();
            _sendCompletelytActionAI006 = null;
        }
    }
}
