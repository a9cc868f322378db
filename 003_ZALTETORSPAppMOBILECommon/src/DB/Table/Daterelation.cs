/*
 * A row type with no logic in which every property, the date and flag values included, is a string
 * defaulting to null.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// DATERELATION テーブル
    /// </summary>
    public class Daterelation
    {
        public string Date { get; set; }
        public string Daikaimetickethatsubaikanoukaishibiflag { get; set; }
        public string Daiyakaiseibiflag { get; set; }
        public string Kansankikubun { get; set; }
        public string Syukujitsuflag { get; set; }
        public string Untinkaiteibiflag { get; set; }
        public string Updatetime { get; set; }
    }
}
