/*
 * Nested enums of the subscription-confirmation view model. DetailType tags each discount detail
 * row. ExceptionCodeEnum gives names to the Web-API error codes that business error handling tells
 * apart.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Service;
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
        /// Stored in DiscountDetailEntity.DetailType. The members have no explicit values, so
        /// Amount is 0 and BonusPoint is 1.
        /// </summary>
        public enum DetailType
        {
            Amount,
            BonusPoint,
        }

        /// <summary>
        /// Web-APIエラーコード（BusinessViewModel.BusinessErrorHandlingProcessの区分）
        /// </summary>
        public enum ExceptionCodeEnum
        {
            /// <summary>通信タイムアウト</summary>
            ApiTimeout = -101,
            /// <summary>高負荷</summary>
            llHighLoad = -91,
            /// <summary>高負荷エラー</summary>
            llHighLoadError = -92,
            /// <summary>業務エラー（回答区分あり）</summary>
            ApiError = -1,
        }
    }
}
