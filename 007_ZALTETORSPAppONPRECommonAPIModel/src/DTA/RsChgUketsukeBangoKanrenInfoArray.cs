using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 受付番号関連情報配列クラス
    /// </summary>
    [DataContract]
    public class RsChgUketsukeBangoKanrenInfoArray
    {
        /// <summary>
        /// 受付番号
        /// </summary>
        [DataMember(Name = "ukeNo")]
        public string UkeNo { set; get; }
    }
}
