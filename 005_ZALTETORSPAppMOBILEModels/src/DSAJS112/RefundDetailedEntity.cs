/*
 * Holds one line of a refund breakdown: a passenger category, its unit price and its head count.
 * It is a bindable entity, and each setter stores the value and then calls OnPropertyChanged.
 * IsVisibleTitle is a plain flag set by callers to decide whether this line carries a heading.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 払戻し明細
    /// </summary>
    public class RefundDetailedEntity : BaseEntity
    {
        private string _jininKbn;
        private int _unit;
        private int _peopleCount;
        private bool _isVisibleTitle;
        /// <summary>人員区分</summary>
        public string JininKbn { get => _jininKbn; set { _jininKbn = value; OnPropertyChanged(); } }

        /// <summary>単価</summary>
        public int Unit { get => _unit; set { _unit = value; OnPropertyChanged(); } }

        /// <summary>人数</summary>
        public int PeopleCount { get => _peopleCount; set { _peopleCount = value; OnPropertyChanged(); } }

        /// <summary>見出しの表示</summary>
        public bool IsVisibleTitle { get => _isVisibleTitle; set { _isVisibleTitle = value; OnPropertyChanged(); } }
    }
}
