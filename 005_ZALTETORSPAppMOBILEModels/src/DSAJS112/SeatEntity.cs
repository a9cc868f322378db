/*
 * Describes one reserved seat for display in a section's seat list. It records where the seat is
 * (car, block, row), which facility icon and extension label go with it, and which seat-assignment
 * condition applies. The three IsVisible flags are independent inputs: setting
 * SeatAssignConditionType does not itself toggle IsVisibleSeatAssignCondition, so callers set
 * both. Every setter stores the value and then calls OnPropertyChanged.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 座席
    /// </summary>
    public class SeatEntity : BaseEntity
    {
        /// <summary>
        /// Enum-typed fields start at their zero value. An unset FacilityIconType or
        /// SeatAssignConditionType is whichever member has value 0, or an unnamed 0 if no member
        /// does.
        /// </summary>
        private FacilityIconType _facilityIconType;
        private string _zoHyoji;
        private int _goshaNo;
        private int _blockNo;
        private string _retsu;
        private bool _isVisibleSeatNo;
        private bool _isVisibleSeatAssignCondition;
        private SeatAssignConditionType _seatAssignConditionType;
        /// <summary>
        /// Free text shown alongside the seat; it stays null until a caller fills it.
        /// </summary>
        private string _endOrCenterText;
        private bool _isVisibleBorder;
        /// <summary>設備アイコン</summary>
        public FacilityIconType FacilityIconType { get => _facilityIconType; set { _facilityIconType = value; OnPropertyChanged(); } }

        /// <summary>増結表示</summary>
        public string ZoHyoji { get => _zoHyoji; set { _zoHyoji = value; OnPropertyChanged(); } }

        /// <summary>号車</summary>
        public int GoshaNo { get => _goshaNo; set { _goshaNo = value; OnPropertyChanged(); } }

        /// <summary>番</summary>
        public int BlockNo { get => _blockNo; set { _blockNo = value; OnPropertyChanged(); } }

        /// <summary>席（列）</summary>
        public string Retsu { get => _retsu; set { _retsu = value; OnPropertyChanged(); } }

        /// <summary>座席番号の表示</summary>
        public bool IsVisibleSeatNo { get => _isVisibleSeatNo; set { _isVisibleSeatNo = value; OnPropertyChanged(); } }

        /// <summary>座席指定条件の表示</summary>
        public bool IsVisibleSeatAssignCondition { get => _isVisibleSeatAssignCondition; set { _isVisibleSeatAssignCondition = value; OnPropertyChanged(); } }

        /// <summary>座席指定条件</summary>
        public SeatAssignConditionType SeatAssignConditionType { get => _seatAssignConditionType; set { _seatAssignConditionType = value; OnPropertyChanged(); } }

        /// <summary>窓側・通路側など</summary>
        public string EndOrCenterText { get => _endOrCenterText; set { _endOrCenterText = value; OnPropertyChanged(); } }

        /// <summary>区切り線の表示</summary>
        public bool IsVisibleBorder { get => _isVisibleBorder; set { _isVisibleBorder = value; OnPropertyChanged(); } }
    }
}
