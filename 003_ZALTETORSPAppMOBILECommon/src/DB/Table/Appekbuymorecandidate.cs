/*
 * A row type made only of public get/set string auto-properties with no logic, so every value
 * defaults to null until it is filled.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// APPEKBUYMORECANDIDATE テーブル
    /// </summary>
    public class Appekbuymorecandidate
    {
        public string Eknkorgfrom { get; set; }
        public string Ekcdbuymorefrom { get; set; }
        /// <summary>
        /// The numbered 1 to 3 properties form three fixed slots rather than a list; a slot that is
        /// never set stays null.
        /// </summary>
        public string Ekcdtocandidate1 { get; set; }
        public string Ekcdtocandidate2 { get; set; }
        public string Ekcdtocandidate3 { get; set; }
        public string Eknktocandidate1 { get; set; }
        public string Eknktocandidate2 { get; set; }
        public string Eknktocandidate3 { get; set; }
        public string Updatetime { get; set; }
    }
}
