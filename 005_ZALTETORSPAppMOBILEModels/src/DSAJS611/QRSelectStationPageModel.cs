/*
 * Model for the station selection screen: it passes the parent view model and ID to BusinessModel
 * and adds nothing else.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-002 出場ステーション代替（同一駅使用せず選択）画面のModelクラス
    /// </summary>
    public class QRSelectStationPageModel : BusinessModel
    {
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="aVm">親となるViewModel</param>
        /// <param name="ModelId">ModelBaseのステータス管理に使うID</param>
        public QRSelectStationPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // The screen ID is set to the same ID given to the base constructor.
            ModelBaseScreenId = ModelId;
        }
    }
}
