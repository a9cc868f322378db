/*
 * A row type of thirty string auto-properties with no logic, so values default to null and nothing
 * is validated here. Members that look numeric, such as Adultcnt and Childcnt, are strings too, so
 * any arithmetic or range check belongs to the code that reads them.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// LASTSEARCHCOND テーブル
    /// </summary>
    public class Lastsearchcond
    {
        public string Opmode { get; set; }
        public string Adultcnt { get; set; }
        public string Arrivaleki { get; set; }
        public string Arrivalekicd { get; set; }
        public string Changeflg { get; set; }
        public string Childcnt { get; set; }
        public string Dakbn { get; set; }
        public string Dakbnh { get; set; }
        public string Departeki { get; set; }
        public string Departekicd { get; set; }
        public string Joshaday { get; set; }
        public string Joshadayh { get; set; }
        public string Joshadaym { get; set; }
        public string Joshatime { get; set; }
        public string Joshatimeh { get; set; }
        public string Kansenflg { get; set; }
        /// <summary>
        /// The numbered 1 to 3 members give three fixed slots rather than a list; an unused slot
        /// stays null.
        /// </summary>
        public string Keiyueki1 { get; set; }
        public string Keiyueki2 { get; set; }
        public string Keiyueki3 { get; set; }
        public string Keiyuekicd1 { get; set; }
        public string Keiyuekicd2 { get; set; }
        public string Keiyuekicd3 { get; set; }
        public string Kosokukansenflg { get; set; }
        public string LocalJogaiFlg { get; set; }
        public string Muryokbn { get; set; }
        public string Ofukukbn { get; set; }
        public string Rosen { get; set; }
        public string Rosencd { get; set; }
        public string Sopkbn { get; set; }
        /// <summary>
        /// Because every member is a string, a row round-trips as text without any conversion
        /// inside this type.
        /// </summary>
        public string Zairaiflg { get; set; }
    }
}
