namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 出発/到着区分
    /// </summary>
    public enum DepartureArrivalTime
    {
        /// <summary>
        /// 0 is departure and 1 is arrival.
        /// </summary>
        DepartureTime = 0, // 出発時
        ArrivalTime = 1, //到着時
        // 呼び出し側の別名（同じコード）
        Departure = 0,
        Arrival = 1,
    }
}
