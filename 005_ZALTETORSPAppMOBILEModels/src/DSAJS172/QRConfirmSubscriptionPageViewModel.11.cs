using ZALTETOR.SPApp.MOBILE.BusinessCommon.Caller;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Container;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Ekikan;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Extensions;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Handler;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Helper;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Message;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Security;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Stat;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Constants.MessageCodes;
using ZALTETOR.SPApp.MOBILE.Common.Ekikan;
using ZALTETOR.SPApp.MOBILE.Common.Enums;
using ZALTETOR.SPApp.MOBILE.Common.Extensions;
using ZALTETOR.SPApp.MOBILE.Common.Helpers;
using ZALTETOR.SPApp.MOBILE.Common.Messaging;
using ZALTETOR.SPApp.MOBILE.Common.Service;
using ZALTETOR.SPApp.MOBILE.Common.ShareData.Models;
using ZALTETOR.SPApp.MOBILE.Common.ShareData.State;
using ZALTETOR.SPApp.MOBILE.Common.String;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    /// <summary>
    /// QR乗車券本人情報設定(申込確認)のビューモデル
    /// </summary>
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Selects how a discount detail entry is shown: as an amount of money or as bonus points.
        /// DiscountDetailEntity carries one of these values per entry.
        /// </summary>
        public enum DetailType
        {
            /// <summary>
            /// Listed first, so it is the default value of a DetailType field that is never set.
            /// </summary>
            Amount,
            BonusPoint,
        }
    }
}
