using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZXing;
using ZXing.QrCode;

//========================================================
//業務用名前空間
//========================================================

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    public class IDiInfomationCameraPageModel : BusinessCommon.Model.BusinessModel
    {
        /// <summary>
        /// Both arguments go unchanged to the BusinessModel base, and modelId may be omitted.
        /// </summary>
        public IDiInfomationCameraPageModel(ViewModelBase aVm, string modelId = "") : base(aVm, modelId)
        {
        }
    }
}
