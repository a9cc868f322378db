/*
 * A row type of public get/set auto-properties with no logic, mixing strings, float coordinates
 * and int radii.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// APPEKEKIQRINFO テーブル
    /// </summary>
    public class Appekekiqrinfo
    {
        public string Ekcd { get; set; }
        public string Ekcdtempreplace { get; set; }
        public string Ekflautocheckin { get; set; }
        public string Ekflself { get; set; }
        public string Ekfltempreplace { get; set; }
        /// <summary>
        /// float keeps roughly seven significant digits, so a value such as 35.681236 is held only
        /// to within a few millionths.
        /// </summary>
        public float Eklatitude { get; set; }
        public float Eklongitude { get; set; }
        /// <summary>
        /// The three int radii default to 0 when a row is created without them.
        /// </summary>
        public int Ekradiuscheckin { get; set; }
        public int Ekradiuscheckout { get; set; }
        public int Ekradiusgeofence { get; set; }
        public string Updatetime { get; set; }
        public string Usedate { get; set; }
    }
}
