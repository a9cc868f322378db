using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-NLGRSLT]NL・お知らせ情報取得結果  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-NLGRSLT")]
    public class DtuNlgRslt
    {
        /// <summary>
        /// 列車走行位置ほっと情報
        /// </summary>
        [DataMember(Name = "newsInforDatas")]
        public NoticeData[] NewsInforDatas { get; set; }

        /// <summary>
        /// ネット予約情報
        /// </summary>
        [DataMember(Name = "reservationRetDatas")]
        public NoticeData[] ReservationRetDatas { get; set; }
    }
}
