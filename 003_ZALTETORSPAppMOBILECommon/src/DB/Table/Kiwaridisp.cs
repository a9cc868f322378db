/*
 * A row type of public get/set auto-properties with no logic, all strings except one nullable
 * long.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// KIWARIDISP テーブル
    /// </summary>
    public class Kiwaridisp
    {
        public string Kikakucd { get; set; }
        public string Kiwarikbn { get; set; }
        public string Kiwaridispname { get; set; }
        public string Kiwaridispshortname { get; set; }
        public string Updatetime { get; set; }
        /// <summary>
        /// Nullable, so a missing value reads as null rather than 0.
        /// </summary>
        public long? Waribikiritsugaku { get; set; }
    }
}
