namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// LineStationOrderAppLineCode ZALTETOR.SPApp.ONPRE.Server.Web.Model.Mst.LineStationAppFastestModelと同じ列車種別追加する。
    /// </summary>
    public enum LineCode_LineStationOrderAppTable
    {
        /// <summary>
        /// 北海道・東北新幹線
        /// </summary>
        HokkaidoTohokuShinkansen = 1,

        /// <summary>
        /// 秋田新幹線
        /// </summary>
        AkitaShinkansen = 2,

        /// <summary>
        /// 山形新幹線
        /// </summary>
        YamagataShinkansen = 3,

        /// <summary>
        /// 上越新幹線
        /// </summary>
        JoetsuShinkansen = 4,

        /// <summary>
        /// 北陸新幹線
        /// </summary>
        HokurikuShinkansen = 5
    }
}
