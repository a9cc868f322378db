/*
 * A row type of string-only public get/set auto-properties with no logic; its values default to
 * null.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// CHECKINOUTMANAGE テーブル
    /// </summary>
    public class Checkinoutmanage
    {
        public string Pnrref { get; set; }
        public string Ekcd { get; set; }
        public string Hckbn { get; set; }
        /// <summary>
        /// ArmDate, Date and Enddate are strings, so any ordering or comparison on them is textual
        /// unless callers parse them.
        /// </summary>
        public string ArmDate { get; set; }
        public string Date { get; set; }
        public string Enddate { get; set; }
        public string GeofenceFlg { get; set; }
        public string Identificationid { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
    }
}
