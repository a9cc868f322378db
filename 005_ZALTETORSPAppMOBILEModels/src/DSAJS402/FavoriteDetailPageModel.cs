namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS402
{
    using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
    using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
    using ZALTETOR.SPApp.MOBILE.Common.Base;
    using System;
    using ZALTETOR.SPApp.ONPRE.Common.API.Model;

    /// <summary>
    /// Biz.002 Establishing a specific route
    /// </summary>
    public class FavoriteDetailPageModel : BusinessModel
    {
        //==========================================================================
        //Execution of separate processing for each button
        //==========================================================================
        #region Execution of separate processing for each button
        /// <summary>
        /// Action at the end of communication(Initialization processing)
        /// </summary>
        private Action _sendCompletelytActionAI006;


        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aVm">BaseViewModel</param>
        /// <param name="ModelId">ModelId</param>
        public FavoriteDetailPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // Keeps the screen id on the base model. With the default argument this is an empty
            // string, not null.
            this.ModelBaseScreenId = ModelId;
        }
        #endregion

        #region　Initialization processing
        /// <summary>
        /// Initialization processing
        /// </summary>
        /// <param name="aFunction">Function to be executed after communication</param>
        public void BusinessInitializationProcessing(System.Action aFunction)
        {
            //Store action at end of communication
            _sendCompletelytActionAI006 = aFunction;

            // The indicator opens here but is not closed in this class's callback. Callers must
            // close it through ClosePopUpActivityIndicator, or it stays up.
            base.DoShowPopUpActivityIndicator();

            // Each inner list is one entry from WebApiIdCollection, and the base call takes a
            // batch of them. Only one API is sent here.
            var wkCommunicationInformationNo = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();

            // Indexing the dictionary throws KeyNotFoundException if "AI-006" is not registered,
            // and the indicator is then already showing.
            wkCommunicationInformationNo.Add(Constant.WebApiIdCollection["AI-006"]);

            // The base class runs the private callback below when communication ends, not the
            // caller's action directly. This lets the closing-time check run first.
            base.CommunicateDuringInitializationProcess(wkCommunicationInformationNo, this.CallBackBusinessInitializationProcessing);
        }

        /// <summary>
        /// Delete favorite processing
        /// </summary>
        /// <param name="aFunction">Function to be executed after communication</param>
        public void DeleteFavoriteProcessing(System.Action aFunction)
        {
            // Unlike initialization, no action is stored and no closing-time check runs. aFunction
            // is handed to the base call as it is.
            base.DoShowPopUpActivityIndicator();

            var wkCommunicationInformationNo = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();

            // Same lookup rule: a missing "AI-802_D" key throws after the indicator is shown.
            wkCommunicationInformationNo.Add(Constant.WebApiIdCollection["AI-802_D"]);

            base.CommunicateDuringInitializationProcess(wkCommunicationInformationNo, aFunction);
        }

        /// <summary>
        /// Initialization processing(CallBack)
        /// </summary>
        private void CallBackBusinessInitializationProcessing()
        {
            // When CheckClosingTime is true, the stored action is neither run nor cleared. A later
            // callback could still invoke it.
            if (this.CheckClosingTime())
            {
                return;
            }
            // Action at communication completion
            this._sendCompletelytActionAI006?.Invoke();
            // Cleared after the call so a repeated callback does nothing. The next initialization
            // stores a fresh action.
            _sendCompletelytActionAI006 = null;
        }

        /// <summary>
        /// Loading Close PopUp
        /// </summary>
        /// <returns></returns>
        public void ClosePopUpActivityIndicator()
        {
            // Public wrapper so the screen can close the indicator opened by either request.
            base.DoClosePopUpActivityIndicator();
        }
    }
    #endregion
}
