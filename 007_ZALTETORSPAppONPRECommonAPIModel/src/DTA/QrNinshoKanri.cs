using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>QR認証管理（共）</summary>
    [DataContract]
    public class QrNinshoKanri
    {
        /// <summary>号車情報.自由席_3桁</summary>
        [DataMember(Name = "jininNo")]
        public int JininNo{ get; set; }

        /// <summary>精算番号</summary>
        [DataMember(Name = "pnrNo")]
        public int PnrNo{ get; set; }

        /// <summary>工程種別</summary>
        [DataMember(Name = "koteiSbt")]
        public int KoteiSbt{ get; set; }

        /// <summary>申込ｽﾃｰﾀｽ</summary>
        [Required]
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn{ get; set; } = string.Empty;
    
        /// <summary>案内文1</summary>
        [DataMember(Name = "annaiBun1")]
        public string AnnaiBun1{ get; set; }

        /// <summary>案内文2</summary>
        [DataMember(Name = "annaiBun2")]
        public string AnnaiBun2{ get; set; }

        /// <summary>案内文3</summary>
        [DataMember(Name = "annaiBun3")]
        public string AnnaiBun3{ get; set; }

        /// <summary>案内文4</summary>
        [DataMember(Name = "annaiBun4")]
        public string AnnaiBun4{ get; set; }

        /// <summary>申出ﾁｹｯﾄ判定結果</summary>
        [Required]
        [DataMember(Name = "Ttyeku")]
        public string Ttyeku{ get; set; } = string.Empty;

        /// <summary>申出ｽﾃｰﾀｽ</summary>
        [Required]
        [DataMember(Name = "usedStatus")]
        public string UsedStatus{ get; set; } = string.Empty;

        /// <summary>入場ｽﾃｰﾀｽ</summary>
        [DataMember(Name = "moshideStatus")]
        public string MoshideStatus{ get; set; }

        /// <summary>開始判定結果</summary>
        [DataMember(Name = "kaishiFlg")]
        public string KaishiFlg{ get; set; }

        /// <summary>入場判定結果</summary>
        [Required]
        [DataMember(Name = "nyuStatus")]
        public string NyuStatus{ get; set; } = string.Empty;

        /// <summary>QR判定結果</summary>
        [Required]
        [DataMember(Name = "qrStatus")]
        public string QrStatus{ get; set; } = string.Empty;

        /// <summary>入場時刻</summary>
        [DataMember(Name = "nyujoTime")]
        public string NyujoTime{ get; set; }

        /// <summary>入場駅</summary>
        [DataMember(Name = "nyujoEki")]
        public string NyujoEki{ get; set; }

        /// <summary>出場時刻</summary>
        [DataMember(Name = "shutsujoTime")]
        public string ShutsujoTime{ get; set; }

        /// <summary>出場駅</summary>
        [DataMember(Name = "shutsujoEki")]
        public string ShutsujoEki{ get; set; }

        /// <summary>分岐側路線番号</summary>
        [DataMember(Name = "rosenNoB")]
        public int RosenNoB{ get; set; }

        /// <summary>下り終着側路線番号</summary>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE{ get; set; }

        /// <summary>料金券種別</summary>
        [DataMember(Name = "ryokinkenSbt")]
        public string RyokinkenSbt{ get; set; }

        /// <summary>施設種別</summary>
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt{ get; set; }

        /// <summary>往復乗車券識別</summary>
        [DataMember(Name = "oufukuJoshakenShikibetsu")]
        public string OufukuJoshakenShikibetsu{ get; set; }

        /// <summary>慶弔情報</summary>
        [DataMember(Name = "keiyuJoho")]
        public string KeiyuJoho{ get; set; }
    }
}
