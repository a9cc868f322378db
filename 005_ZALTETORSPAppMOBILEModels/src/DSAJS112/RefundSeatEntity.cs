/*
 * Describes one seat in a refund list for binding to a view. It holds the seat's car, block and
 * row, the passenger category on it, and the IC card tied to it by nickname, number and image
 * file. Every setter stores its value and then calls OnPropertyChanged without comparing against
 * the old value, so even an unchanged assignment notifies again. The two IsVisible flags are plain
 * inputs set by callers, and nothing here derives them from the other fields.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 払戻し座席
    /// </summary>
    public class RefundSeatEntity : BaseEntity
    {
        private FacilityIconType _facilityIconType;
        private string _zoHyoji;
        /// <summary>
        /// GoshaNo and BlockNo are ints and read 0 until set, while Retsu and the other strings
        /// start as null.
        /// </summary>
        private int _goshaNo;
        private int _blockNo;
        private string _retsu;
        private string _jininKbn;
        private string _aisho;
        private string _iCCardNo;
        private string _iCCardImageFileName;
        private bool _isVisibleRefundSeatNo;
        private bool _isVisibleBorder;
        /// <summary>設備アイコン</summary>
        public FacilityIconType FacilityIconType { get => _facilityIconType; set { _facilityIconType = value; OnPropertyChanged(); } }

        /// <summary>増結表示</summary>
        public string ZoHyoji { get => _zoHyoji; set { _zoHyoji = value; OnPropertyChanged(); } }

        /// <summary>号車</summary>
        public int GoshaNo { get => _goshaNo; set { _goshaNo = value; OnPropertyChanged(); } }

        /// <summary>番</summary>
        public int BlockNo { get => _blockNo; set { _blockNo = value; OnPropertyChanged(); } }

        /// <summary>席</summary>
        public string Retsu { get => _retsu; set { _retsu = value; OnPropertyChanged(); } }

        /// <summary>人員区分</summary>
        public string JininKbn { get => _jininKbn; set { _jininKbn = value; OnPropertyChanged(); } }

        /// <summary>ICカード愛称</summary>
        public string Aisho { get => _aisho; set { _aisho = value; OnPropertyChanged(); } }

        /// <summary>ICカード番号</summary>
        public string ICCardNo { get => _iCCardNo; set { _iCCardNo = value; OnPropertyChanged(); } }

        /// <summary>ICカード画像</summary>
        public string ICCardImageFileName { get => _iCCardImageFileName; set { _iCCardImageFileName = value; OnPropertyChanged(); } }

        /// <summary>座席番号の表示</summary>
        public bool IsVisibleRefundSeatNo { get => _isVisibleRefundSeatNo; set { _isVisibleRefundSeatNo = value; OnPropertyChanged(); } }

        /// <summary>区切り線の表示</summary>
        public bool IsVisibleBorder { get => _isVisibleBorder; set { _isVisibleBorder = value; OnPropertyChanged(); } }
    }
}
