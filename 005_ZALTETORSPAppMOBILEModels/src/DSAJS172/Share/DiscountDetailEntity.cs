using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share
{
    /// <summary>
    /// 割引券情報のモデル
    /// </summary>
    public class DiscountDetailEntity
    {
        /// <summary>
        /// 表示タイプ
        /// </summary>
        public QRConfirmSubscriptionPageViewModel.DetailType DetailType { get; set; }

        /// <summary>
        /// ヘッダ
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string DiscountName { get; set; }

        /// <summary>
        /// 個々の値段
        /// </summary>
        public ObservableCollection<IndividualDetailEntity> IndividualDetailList { get; set; }
    }
}
