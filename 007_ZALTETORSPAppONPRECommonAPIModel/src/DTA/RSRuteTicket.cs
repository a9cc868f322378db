using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// ルート検索結果切符情報
    /// </summary>
    [DataContract]
    public class RSRuteTicket
    {
        /// <summary>
        /// 適用開始経由路線Ｎｏ
        /// </summary>
        [DataMember(Name = "rosenNoB")]
        public int RosenNoB { get; set; }

        /// <summary>
        /// 適用終了経由路線Ｎｏ
        /// </summary>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        /// <summary>
        /// 運賃割引（線別）
        /// </summary>
        [DataMember(Name = "unWB")]
        public string UnWB { get; set; }

        /// <summary>
        /// 運賃規格コード
        /// </summary>
        [DataMember(Name = "uKikakuCd")]
        public string UKikakuCd { get; set; }

        /// <summary>
        /// 適用有効期間
        /// </summary>
        [DataMember(Name = "yuKikan")]
        public int YuKikan { get; set; }

        /// <summary>
        /// RefUnitUnchin
        /// </summary>
        [DataMember(Name = "refUnitUnchin")]
        public RefUnitUnchin RefUnitUnchin { get; set; }

        /// <summary>
        /// 往復割引、片道割引適用時の設定値
        /// </summary>
        [DataMember(Name = "otokyuSyoKbn")]
        public string OtokyuSyoKbn { get; set; }

        /// <summary>
        /// 乗車券発券区分
        /// </summary>
        [DataMember(Name = "joshaHakkenKbn")]
        public string JoshaHakkenKbn { get; set; }

        /// <summary>
        /// 条件ＷＡ名
        /// </summary>
        [DataMember(Name = "kiwariWamei")]
        public string KiwariWamei { get; set; }

        /// <summary>
        /// 入鋏駅コード
        /// </summary>
        [Required]
        [DataMember(Name = "jEkiCd")]
        public string JEkiCd { get; set; }        = string.Empty;

        /// <summary>
        /// 出改札駅コード
        /// </summary>
        [Required]
        [DataMember(Name = "kEkiCd")]
        public string KEkiCd { get; set; }        = string.Empty;

        /// <summary>
        /// 出発駅照査コード
        /// </summary>
        [Required]
        [DataMember(Name = "departGuideCd")]
        public string DepartGuideCd { get; set; }        = string.Empty;

        /// <summary>
        /// 出発駅案内表示位置
        /// </summary>
        [Required]
        [DataMember(Name = "departGuideDsp")]
        public string DepartGuideDsp { get; set; }        = string.Empty;

        /// <summary>
        /// 着駅照査コード
        /// </summary>
        [Required]
        [DataMember(Name = "arriveGuideCd")]
        public string ArriveGuideCd { get; set; }        = string.Empty;

        /// <summary>
        /// 着駅案内表示位置
        /// </summary>
        [Required]
        [DataMember(Name = "arriveGuideDsp")]
        public string ArriveGuideDsp { get; set; }        = string.Empty;

        /// <summary>
        /// 乗車券種別
        /// </summary>
        [Required]
        [DataMember(Name = "joshaSbt")]
        public string JoshaSbt { get; set; }        = string.Empty;
    }
}
