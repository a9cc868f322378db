/*
 * Calls web API AI-116 through the AI-116_P or AI-116 entry of Constant.WebApiIdCollection, then
 * runs the caller's action when the response callback fires. Each call clears the DtcIfdata except
 * its operation log, stores the action, and starts communication with CallBackBasicSetting. That
 * callback invokes the action once and then forgets it.
 */
using System;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS700 
{
	public class ShowQRTicketPermissionPageModel : BusinessModel
	{
        /// <summary>
        /// Only one pending action is kept, so a second call made before the response replaces the
        /// first.
        /// </summary>
        private Action? _sendCompletelytActionAI116;

		public ShowQRTicketPermissionPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
		{
			// 各画面で画面IDを保持したいためのコードとなります
			ModelBaseScreenId = ModelId;
		}

        public void CallApiBasicSettingPut(Action aFunction)
        {
            _sendCompletelytActionAI116 = aFunction;
            ILocalDataStoreExtends.ClearDtcIfDataByLeavingOperationLog(localDataStore);
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-116_P"], CallBackBasicSetting);
        }

        public void CallApiBasicSettingPost(Action aFunction)
        {
            _sendCompletelytActionAI116 = aFunction;
            ILocalDataStoreExtends.ClearDtcIfDataByLeavingOperationLog(localDataStore);
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-116"], CallBackBasicSetting);
        }
        
        private void CallBackBasicSetting()
        {
            _sendCompletelytActionAI116?.Invoke();
            _sendCompletelytActionAI116 = null;
        }
	}
}
