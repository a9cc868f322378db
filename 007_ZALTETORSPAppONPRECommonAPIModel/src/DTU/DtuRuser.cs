using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-RUSER]ユーザー情報登録  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-RUSER")]
    public class DtuRuser
    {
        /// <summary>
        /// 利用許諾判定(IC)
        /// </summary>
        [DataMember(Name = "icYohi")]
        [RegularExpression("[01]")]
        public string IcYohi { get; set; }

        /// <summary>
        /// 利用許諾判定(クレカ)
        /// </summary>
        [DataMember(Name = "csYohi")]
        [RegularExpression("[01]")]
        public string CsYohi { get; set; }

        /// <summary>
        /// 利用許諾判定(ワリトク)
        /// </summary>
        [DataMember(Name = "wariYohi")]
        [RegularExpression("[01]")]
        public string WariYohi { get; set; }

        /// <summary>
        /// 利用許諾判定(メール)
        /// </summary>
        [DataMember(Name = "mailYohi")]
        [RegularExpression("[01]")]
        public string MailYohi { get; set; }

        /// <summary>
        /// 利用許諾判定(基本)
        /// </summary>
        [DataMember(Name = "kihonYohi")]
        [RegularExpression("[01]")]
        public string KihonYohi { get; set; }

        /// <summary>
        /// 利用許諾判定(おトクにPOINT貯まる)
        /// </summary>
        [DataMember(Name = "pointzandakaYohi")]
        [RegularExpression("[01]")]
        public string PointzandakaYohi { get; set; }
    }
}
