using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ルート検索結果経由路切符情報
    /// </summary>
    [DataContract]
    public class RSRuteExTicket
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
        /// 営業キロ程
        /// </summary>
        [DataMember(Name = "ekTei")]
        public int EkTei { get; set; }

        /// <summary>
        /// のりかえ割引
        /// </summary>
        [DataMember(Name = "noriwari")]
        public string noriwari { get; set; }

        /// <summary>
        /// 料金割引（線別）
        /// </summary>
        [DataMember(Name = "ryoWB")]
        public string RyoWB { get; set; }

        /// <summary>
        /// 料金規格コード
        /// </summary>
        [DataMember(Name = "ryoKikakuCd")]
        public string RyoKikakuCd { get; set; }
        /// <summary>
        /// 料金割引の対象区間となる１区間以下の区間単位が列車内在来線３区間以上の場合に「Ｙ」。それ以外は「Ｎ」
        /// </summary>
        [DataMember(Name = "joryoIttai")]
        public string JoryoIttai { get; set; }

        /// <summary>
        /// 往復割引、片道割引適用時の設定値
        /// </summary>
        [DataMember(Name = "otokyuSyoKbn")]
        public string OtokyuSyoKbn { get; set; }

        /// <summary>
        /// 料金割引区分
        /// </summary>
        [DataMember(Name = "ryoKiwariKbn")]
        public string RyoKiwariKbn { get; set; }

        /// <summary>
        /// 料金割引対象区間の大人換算距離(連結船は別途換算し減算)
        /// </summary>
        [DataMember(Name = "joryoittaiAdult")]
        public int? JoryoittaiAdult { get; set; }

        /// <summary>
        /// 料金割引対象区間の小児換算距離(連結船は別途換算し減算)
        /// </summary>
        [DataMember(Name = "joryoittaiChild")]
        public int? JoryoittaiChild { get; set; }

        /// <summary>
        /// GetP出力運賃（幹線大）
        /// </summary>
        [DataMember(Name = "getPAdult")]
        public int GetPAdult { get; set; }

        /// <summary>
        /// GetP出力運賃（幹線小）
        /// </summary>
        [DataMember(Name = "getPChild")]
        public int GetPChild { get; set; }

        /// <summary>
        /// GetP出力エラーコード
        /// </summary>
        [DataMember(Name = "getPerror")]
        public string GetPerror { get; set; }

        /// <summary>
        /// 条件表示ＩＤ
        /// </summary>
        [DataMember(Name = "kiwarihyoji")]
        public string Kiwarihyoji { get; set; }

        /// <summary>
        /// 条件ＷＡ名
        /// </summary>
        [DataMember(Name = "kiwariWamei")]
        public string KiwariWamei { get; set; }

        /// <summary>
        /// RefUnitRyokin
        /// </summary>
        [DataMember(Name = "refUnitRyokin")]
        public RefUnitRyokin RefUnitRyokin { get; set; }

        /// <summary>
        /// 適用大人即売料金
        /// </summary>
        [DataMember(Name = "adultSokuRyo")]
        public int? AdultSokuRyo { get; set; }

        /// <summary>
        /// 適用小児即売料金
        /// </summary>
        [DataMember(Name = "childSokuRyo")]
        public int? ChildSokuRyo { get; set; }

        /// <summary>
        /// 発券区分	
        /// </summary>
        [Required]
        [DataMember(Name = "hakkenKbn")]
        public string HakkenKbn { get; set; }        = string.Empty;

        /// <summary>
        /// のりかえ適用条件
        /// </summary>
        [Required]
        [DataMember(Name = "noriwariTekiyou")]
        public string NoriwariTekiyou { get; set; }        = string.Empty;

        /// <summary>
        /// のりつぎ有無
        /// </summary>
        [Required]
        [DataMember(Name = "noritugi")]
        public string Noritugi { get; set; }        = string.Empty;

    }
}
