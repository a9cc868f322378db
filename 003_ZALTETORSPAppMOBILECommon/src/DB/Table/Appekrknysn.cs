/*
 * A three-property row type with no logic; Yusendo is a long and the others are strings.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// APPEKRKNYSN テーブル
    /// </summary>
    public class Appekrknysn
    {
        public string Ekryknm2moji { get; set; }
        public string Updatetime { get; set; }
        public long Yusendo { get; set; }
    }
}
