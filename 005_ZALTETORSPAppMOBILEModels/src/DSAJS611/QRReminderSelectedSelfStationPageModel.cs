/*
 * Model for the non-own-line station confirmation screen: it passes the parent view model and ID
 * to BusinessModel and adds no logic.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-005 自社線選択以外場確認画面のModelクラス
    /// </summary>
    public class QRReminderSelectedSelfStationPageModel : BusinessModel
    {
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="aVm">親となるViewModel</param>
        /// <param name="ModelId">ModelBaseのステータス管理に使うID</param>
        public QRReminderSelectedSelfStationPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // The screen ID is set to the same ID the base receives, so callers that omit it get
            // the default value in both places.
            ModelBaseScreenId = ModelId;
        }
    }
}
