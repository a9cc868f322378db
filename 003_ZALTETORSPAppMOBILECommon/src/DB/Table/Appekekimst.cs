/*
 * A property bag with no logic: all members are public get/set auto-properties, almost all
 * strings, so validation or conversion must happen where rows are filled or read.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// APPEKEKIMST テーブル
    /// </summary>
    public class Appekekimst
    {
        public string Rtcd { get; set; }
        public string Ekcd { get; set; }
        public string Riyoukanoukubun { get; set; }
        public string Ekflen { get; set; }
        public string Ekflho { get; set; }
        public string Ekflks { get; set; }
        public string Ekflnn { get; set; }
        public string Ekflsk { get; set; }
        public string Ekflss { get; set; }
        public string Ekfltk { get; set; }
        public string Ekhryknm { get; set; }
        /// <summary>
        /// The only int member; when a row is built without it, it reads 0 rather than null.
        /// </summary>
        public int Ekhyojijun { get; set; }
        public string Eknk { get; set; }
        public string Eknkae { get; set; }
        public string Eknkeg { get; set; }
        public string Eknkhg { get; set; }
        public string Eknkzk { get; set; }
        public string Ekryknm { get; set; }
        /// <summary>
        /// Kept as a string, so no date format is enforced by this type.
        /// </summary>
        public string Updatetime { get; set; }
    }
}
