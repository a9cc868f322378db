using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-USER]ユーザー情報取得  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-USER")]
    public class DtuUser
    {
        /// <summary>
        /// JRTicketGuide_要求
        /// </summary>
        [DataMember(Name = "jrTicketGuide")]
        [StringLength(14)]
        public string JRTicketGuide { get; set; }

        /// <summary>
        /// 姓
        /// </summary>
        [DataMember(Name = "familyName")]
        [StringLength(20)]
        public string FamilyName { get; set; }

        /// <summary>
        /// 名	
        /// </summary>
        [DataMember(Name = "firstName")]
        [StringLength(20)]
        public string FirstName { get; set; }

        /// <summary>
        /// 生年月日
        /// </summary>
        [DataMember(Name = "birth")]
        [StringLength(8)]
        public string Birth { get; set; }

        /// <summary>
        /// メールアドレス1
        /// </summary>
        [DataMember(Name = "mailAddress1")]
        [StringLength(256)]
        public string MailAddress1 { get; set; }

        /// <summary>
        /// メールアドレス2
        /// </summary>
        [DataMember(Name = "mailAddress2")]
        [StringLength(256)]
        public string MailAddress2 { get; set; }

        /// <summary>
        /// メールアドレス3
        /// </summary>
        [DataMember(Name = "mailAddress3")]
        [StringLength(256)]
        public string MailAddress3 { get; set; }

        /// <summary>
        /// メールアドレス4
        /// </summary>
        [DataMember(Name = "mailAddress4")]
        [StringLength(256)]
        public string MailAddress4 { get; set; }

        /// <summary>
        /// メール通知（スマートEX会員など）
        /// </summary>
        [DataMember(Name = "mailJushinKahi1")]
        public int? MailJushinKahi1 { get; set; }

        /// <summary>
        /// メール通知（関連企業会員）
        /// </summary>
        [DataMember(Name = "mailJushinKahi2")]
        public int? MailJushinKahi2 { get; set; }

        /// <summary>
        /// メール通知（JACTIVE会員など）
        /// </summary>
        [DataMember(Name = "mailJushinKahi3")]
        public int? MailJushinKahi3 { get; set; }

        /// <summary>
        /// メール通知（グループ会員など）
        /// </summary>
        [DataMember(Name = "mailJushinKahi4")]
        public int? MailJushinKahi4 { get; set; }

        /// <summary>
        /// ポイント番号
        /// </summary>
        [DataMember(Name = "pointNo")]
        [StringLength(10)]
        public string PointNo { get; set; }

        /// <summary>
        /// JRE ID番号 ユーザー番号
        /// </summary>
        [DataMember(Name = "jreidUserNumber")]
        [StringLength(16)]
        public string JreidUserNumber { get; set; }

        /// <summary>
        /// Suicaカード情報
        /// </summary>
        [DataMember(Name = "suicaCards")]
        public SuicaCard[] SuicaCards { get; set; }

        /// <summary>
        /// お知らせの配信を希望しない
        /// </summary>
        [DataMember(Name = "exclusionNotification")]
        [DefaultValue(false)]
        public bool ExclusionNotification { get; set; }

        /// <summary>
        /// 受信結果の配信を希望しない
        /// </summary>
        [DataMember(Name = "exclusionReceptionResults")]
        [DefaultValue(false)]
        public bool ExclusionReceptionResults { get; set; }

        /// <summary>
        /// 社員番号
        /// </summary>
        [DataMember(Name = "shainNo")]
        [StringLength(30)]
        public string ShainNo { get; set; }

        /// <summary>
        /// ユーザー番号
        /// </summary>
        [DataMember(Name = "userNumber")]
        public string UserNumber { get; set; }
    }
}
