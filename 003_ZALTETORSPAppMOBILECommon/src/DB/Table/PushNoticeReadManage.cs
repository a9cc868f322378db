/*
 * A row type of public get/set auto-properties with no logic, all strings except the int Recno.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DB.Table
{
    /// <summary>
    /// PushNoticeReadManage テーブル
    /// </summary>
    public class PushNoticeReadManage
    {
        public string NotificationInfoId { get; set; }
        /// <summary>
        /// An int, so it reads 0 when a row is built without it.
        /// </summary>
        public int Recno { get; set; }
        public string EndDate { get; set; }
        public string LastUpdateTime { get; set; }
        public string Message { get; set; }
        public string NotificationInfoType { get; set; }
        public string Parameter { get; set; }
        /// <summary>
        /// Stored as a string, so the meaning of its values is up to the code that writes and reads
        /// it.
        /// </summary>
        public string ReadFlg { get; set; }
    }
}
