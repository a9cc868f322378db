/*
 * A row type of four string auto-properties with no logic; Searchtime is text, so sorting on it is
 * textual.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// STATIONSEARCHHIST テーブル
    /// </summary>
    public class Stationsearchhist
    {
        public string Searchsbt { get; set; }
        public string Ekcd { get; set; }
        public string Eknm { get; set; }
        public string Searchtime { get; set; }
    }
}
