/*
 * Holds one row of a fee detail for one passenger class, with unit price, quantity, amount, unit
 * text, count, acquired points and a point error flag. Each setter raises a change notification.
 * Total is stored rather than computed, so a row with a unit price of 1,000 and a quantity of 2
 * shows 2,000 only if the caller sets it.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 人員ごとの料金明細
    /// </summary>
    public class IndividualDetailEntity : BaseEntity
    {
        private string _jininKbn;
        private int _unitPrice;
        private int _quarntity;
        private int _total;
        private string _unit;
        private int _count;
        /// <summary>
        /// Nullable, so a row can carry no points at all, which differs from zero points.
        /// </summary>
        private int? _acquisitionPoint;
        /// <summary>
        /// Starts false and is set independently of AcquisitionPoint.
        /// </summary>
        private bool _pointErrorFlg;
        /// <summary>人員区分</summary>
        public string JininKbn { get => _jininKbn; set { _jininKbn = value; OnPropertyChanged(); } }

        /// <summary>単価</summary>
        public int UnitPrice { get => _unitPrice; set { _unitPrice = value; OnPropertyChanged(); } }

        /// <summary>人数</summary>
        public int Quarntity { get => _quarntity; set { _quarntity = value; OnPropertyChanged(); } }

        /// <summary>金額</summary>
        public int Total { get => _total; set { _total = value; OnPropertyChanged(); } }

        /// <summary>単位</summary>
        public string Unit { get => _unit; set { _unit = value; OnPropertyChanged(); } }

        /// <summary>件数</summary>
        public int Count { get => _count; set { _count = value; OnPropertyChanged(); } }

        /// <summary>獲得ポイント</summary>
        public int? AcquisitionPoint { get => _acquisitionPoint; set { _acquisitionPoint = value; OnPropertyChanged(); } }

        /// <summary>ポイントエラー</summary>
        public bool PointErrorFlg { get => _pointErrorFlg; set { _pointErrorFlg = value; OnPropertyChanged(); } }
    }
}
