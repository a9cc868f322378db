/*
 * Model for the entry/exit completion screen: it passes the parent view model and ID to
 * BusinessModel and adds no behavior of its own.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-003 入場または出場処理完了画面のModelクラス
    /// </summary>
    public class QRProcessCompletePageModel : BusinessModel
    {
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="aVm">親となるViewModel</param>
        /// <param name="ModelId">ModelBaseのステータス管理に使うID</param>
        public QRProcessCompletePageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // The ID given to the base constructor is also kept as the screen ID, so both hold the
            // same value, including the default when the caller omits it.
            ModelBaseScreenId = ModelId;
        }
    }
}
