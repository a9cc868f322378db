/*
 * Holds the display state for a QR distribution screen: two visibility flags, a set of label
 * strings, and a list of rows of the nested entity type. Only the two flags, the list property and
 * the nested row's ListIndex call OnPropertyChanged from their setters. The string properties are
 * plain auto-properties that raise nothing when changed, so a new value reaches only code that
 * reads them again. Both this class and the nested row class derive from BaseEntity, which
 * supplies OnPropertyChanged.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS601
{
    /// <summary>
    /// Entityクラス
    /// </summary>
    public class QRDistributionPageEntity : BaseEntity
    {
        #region 変数
        /// <summary>
        /// Backing fields for the properties that raise change notifications; the string properties
        /// keep their values in compiler-generated storage instead.
        /// </summary>
        bool _isVisibleQrArea;
        bool _isVisibleFellow;
        private List<FellowQRDistributionEntity> _fellowQRDistributionEntity;
        #endregion 変数

        #region プロパティ
        /// <summary>
        /// QR表示エリア
        /// </summary>
        public bool IsVisibleQrArea
        {
            get
            {
                return _isVisibleQrArea;
            }
            // Notifies on every assignment, even one that repeats the current value, unlike the
            // list property below.
            set
            {
                _isVisibleQrArea = value;
                OnPropertyChanged(nameof(IsVisibleQrArea));
            }
        }

        /// <summary>
        /// 予約番号
        /// </summary>
        public string TextReservationNumber
        {
            // Auto-property with no OnPropertyChanged call, so a value assigned later reaches only
            // code that reads it again; the same holds for every string property in this class.
            get;
            set;
        }

        /// <summary>
        /// QR表示文言
        /// </summary>
        public string QrTicketText
        {
            get;
            set;
        }

        /// <summary>
        /// QR表示文言
        /// </summary>
        public string ShowQrTicketText
        {
            get;
            set;
        }

        /// <summary>
        /// 目的地駅案内表示文言
        /// </summary>
        public string FellowQrTicketText
        {
            get;
            set;
        }

        /// <summary>
        /// 列車表示文言
        /// </summary>
        public string FellowAnnaiText
        {
            get;
            set;
        }

        /// <summary>
        /// 説明文言
        /// </summary>
        public string DescriptionText
        {
            get;
            set;
        }
        /// <summary>
        /// 説明文言
        /// </summary>
        public string DescriptionText1
        {
            get;
            set;
        }
        /// <summary>
        /// 説明文言
        /// </summary>
        public string DescriptionText2
        {
            get;
            set;
        }

        /// <summary>
        /// 転写文言
        /// </summary>
        public string TransferText
        {
            get;
            set;
        }

        /// <summary>
        /// 印刷文言
        /// </summary>
        public string PrintText
        {
            get;
            set;
        }

        /// <summary>
        /// 一括印刷文言
        /// </summary>
        public string PrintAllText
        {
            get;
            set;
        }

        /// <summary>
        /// 同行者配布画面表示制御
        /// </summary>
        public bool IsVisibleFellow
        {
            get
            {
                return _isVisibleFellow;
            }
            // Follows the same pattern as IsVisibleQrArea: stores the value and notifies on every
            // assignment.
            set
            {
                _isVisibleFellow = value;
                OnPropertyChanged(nameof(IsVisibleFellow));
            }
        }

        /// <summary>
        /// 同行者配布画面リスト
        /// </summary>
        public List<FellowQRDistributionEntity> FellowDistributionEntity
        {
            get
            {
                return _fellowQRDistributionEntity;
            }
            set
            {
                // Reference comparison: assigning the same list instance raises nothing, and
                // adding or removing items in the current list never passes through this setter,
                // so neither is announced; assigning a different list, or null when a list was
                // set, does notify.
                if (value != _fellowQRDistributionEntity)
                {
                    _fellowQRDistributionEntity = value;
                    // Uses a string literal rather than nameof, so renaming the property means
                    // updating this text to keep the notification name matching.
                    OnPropertyChanged("FellowDistributionEntity");
                }
            }
        }
        #endregion プロパティ
        /// <summary>
        /// 画面Entityクラス
        /// </summary>
        public class FellowQRDistributionEntity : BaseEntity
        {
            /// <summary>
            /// 内部 
            /// </summary>
            int _listIndex;
            #region プロパティ

            /// <summary>
            /// 内部 
            /// </summary>
            public int ListIndex
            {
                get
                {
                    return _listIndex;
                }
                // Notifies on each assignment, whether or not the index changed.
                set
                {
                    _listIndex = value;
                    OnPropertyChanged(nameof(ListIndex));
                }
            }


            /// <summary>
            /// 切符表示
            /// </summary>
            public string FellowIcon
            {
                // The remaining row properties are plain auto-properties, so ListIndex is the only
                // row property that announces changes.
                get;
                set;
            }

            /// <summary>
            /// 順序番号
            /// </summary>
            public string FellowNum
            {
                get;
                set;
            }

            /// <summary>
            /// 内部 
            /// </summary>
            public string BtnTransferText
            {
                get;
                set;
            }

            /// <summary>
            /// 内部 
            /// </summary>
            public string BtnPrintText
            {
                get;
                set;
            }
            #endregion プロパティ
        }
    }
}
