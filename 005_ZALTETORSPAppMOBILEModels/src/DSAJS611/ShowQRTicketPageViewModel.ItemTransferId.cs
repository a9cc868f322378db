/*
 * Declares the item transfer enum of the partial ShowQRTicketPageViewModel, with seven members and
 * no explicit values.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Mopups.Interfaces;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// ViewModelクラス
    /// </summary>
    public partial class ShowQRTicketPageViewModel : BusinessViewModel
    {
        #region Enum
        /// <summary>
        /// Members take the default int values 0 through 6 in declaration order, so _001 is 0 and
        /// _007 is 6; reordering or inserting members shifts those values.
        /// </summary>
        public enum DSAJS611_ItemTransferID
        {
            DSAJS611_ItemTransferID_001,
            DSAJS611_ItemTransferID_002,
            DSAJS611_ItemTransferID_003,
            DSAJS611_ItemTransferID_004,
            DSAJS611_ItemTransferID_005,
            DSAJS611_ItemTransferID_006,
            DSAJS611_ItemTransferID_007,
        }
        #endregion Enum
    }
}
