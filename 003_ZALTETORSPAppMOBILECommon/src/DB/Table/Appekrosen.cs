/*
 * A row type of public get/set auto-properties with no logic, holding strings plus one nullable
 * long.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// APPEKROSEN テーブル
    /// </summary>
    public class Appekrosen
    {
        public string Rtcd { get; set; }
        public string Riyoukanoukubun { get; set; }
        /// <summary>
        /// long? lets an absent value read as null instead of 0, so callers can tell the two apart.
        /// </summary>
        public long? Hyojijun { get; set; }
        public string Jouirsncd { get; set; }
        public string Kairsnflg { get; set; }
        public string Rtnm { get; set; }
        public string Shinflg { get; set; }
        public string Sokiyoyakuflg { get; set; }
        public string Traingroupno { get; set; }
        public string Updatetime { get; set; }
        public string Zaiflg { get; set; }
    }
}
