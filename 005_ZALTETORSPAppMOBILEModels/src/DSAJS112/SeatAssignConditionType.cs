namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 座席指定条件チェック種別
    /// </summary>
    public enum SeatAssignConditionType
    {
        /// <summary>
        /// 座席自動指定
        /// </summary>
        SeatAutoSelect = 0,

        /// <summary>
        /// 隣席指定可否
        /// </summary>
        AdjacentSeat = 1,

        /// <summary>
        /// 窓側に限る
        /// </summary>
        LimitedToWindowSide = 2,

        /// <summary>
        /// 通路側に限る
        /// </summary>
        LimitedToAisleSide = 3,

        /// <summary>
        /// 立席可
        /// </summary>
        LeaveSeat = 4,

        /// <summary>
        /// A2移動可否
        /// </summary>
        LimitedToTwoRowSeat = 5,

        /// <summary>
        /// A席
        /// </summary>
        ASeat = 6,

        /// <summary>
        /// B席
        /// </summary>
        BSeat = 7,

        /// <summary>
        /// C席
        /// </summary>
        CSeat = 8,

        /// <summary>
        /// D席
        /// </summary>
        DSeat = 9,

        /// <summary>
        /// E席
        /// </summary>
        ESeat = 10,

        /// <summary>
        /// F席
        /// </summary>
        FSeat = 11
    }
}
