/*
 * Constant display strings keyed by message number. As const fields, their values are compiled
 * into every assembly that uses them.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 設備名称の表示文言
    /// </summary>
    public static class AppMessage
    {
        public const string MSG0320 = "グリーン車";
        public const string MSG0321 = "グランクラス";
        public const string MSG0322 = "自由席";
        public const string MSG0323 = "グランクラス（軽食・ドリンク付）";
        public const string MSG0324 = "普通車指定席";
        public const string MSG0333 = "TRAIN DESK";
        public const string MSG0334 = "軽食・ドリンクのサービスはありません";
    }
}
