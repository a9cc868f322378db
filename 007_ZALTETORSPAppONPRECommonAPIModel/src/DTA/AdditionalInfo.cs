using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// AdditionalInfo
    /// </summary>
    [DataContract]
    public class AdditionalInfo
    {
        /// <summary>
        /// カード会員番号
        /// </summary>
        [DataMember(Name = "cardAisho")]
        public string? CardAisho { get; set; }

        /// <summary>
        /// カード有効期限
        /// </summary>
        [DataMember(Name = "cardCnt")]
        public string? CardCnt { get; set; }

        /// <summary>
        /// セキュリティコード
        /// </summary>
        [DataMember(Name = "secCode")]
        public string? SecCode { get; set; }

        /// <summary>
        /// 網内券種
        /// </summary>
        [DataMember(Name = "wbSbt")]
        public string? WbSbt { get; set; }

        /// <summary>
        /// 検索区分
        /// </summary>
        [DataMember(Name = "searchKbn")]
        public string? SearchKbn { get; set; }

        /// <summary>
        /// 乗継発着駅の管線フラグ
        /// true：乗継発着駅は管線上の駅
        /// </summary>
        [DataMember(Name = "kansenFlg")]
        public bool? KansenFlg { get; set; }

        /// <summary>
        /// 高速手数料除外フラグ
        /// true：高速手数料除外する
        /// </summary>
        [DataMember(Name = "kosokJogaiFlg")]
        public bool? KosokJogaiFlg { get; set; }

        /// <summary>
        /// 在来線利用フラグ
        /// true：在来線利用を除外する
        /// </summary>
        [DataMember(Name = "zairaiFlg")]
        public bool? ZairaiFlg { get; set; }

        /// <summary>
        /// ローカル線除外フラグ
        /// true：ローカル線除外
        /// </summary>
        [DataMember(Name = "localJogaiFlg")]
        public bool? LocalJogaiFlg { get; set; }

        /// <summary>
        /// 条件付補充線利用フラグ
        /// true：補充線利用を除外する
        /// </summary>
        [DataMember(Name = "jyokenFlg")]
        public bool? JyokenFlg { get; set; }

        /// <summary>
        /// カイタシフラグ
        /// カイタシ判定する場合はtrue、判定しない場合はfalse
        /// </summary>
        [DataMember(Name = "kaitashiFlg")]
        public bool? KaitashiFlg { get; set; }

        /// <summary>
        /// 列車群№
        /// </summary>
        [DataMember(Name = "trainGroupNo")]
        public string? TrainGroupNo { get; set; }

        /// <summary>
        /// 理由コード
        /// </summary>
        [DataMember(Name = "rsnCd")]
        public string? RsnCd { get; set; }
    }
}
