/*
 * Holds one fee detail: its type, a discount name and a list of per-passenger-class rows, each
 * setter raising a change notification. The row list starts null and is replaced whole through its
 * setter.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 料金明細
    /// </summary>
    public class DetailEntity : BaseEntity
    {
        private DetailType _detailType;
        private string _discountName;
        private ObservableCollection<IndividualDetailEntity> _individualDetailList;
        /// <summary>明細種別</summary>
        public DetailType DetailType { get => _detailType; set { _detailType = value; OnPropertyChanged(); } }

        /// <summary>割引名称</summary>
        public string DiscountName { get => _discountName; set { _discountName = value; OnPropertyChanged(); } }

        /// <summary>人員ごとの明細</summary>
        public ObservableCollection<IndividualDetailEntity> IndividualDetailList { get => _individualDetailList; set { _individualDetailList = value; OnPropertyChanged(); } }
    }
}
