using Common.Messages.Mobile;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Consts;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Models;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Properties;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Utils;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Component;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS108;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

public partial class SeatMapPage : ContentPageBase
{
    private sealed partial class HelperState
    {
        /// <summary>
        /// Sets no state, so every field of a new HelperState keeps its default value until
        /// assigned elsewhere.
        /// </summary>
        public HelperState()
        {
        }
    }
}
