using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ・設備情報_拡張テーブル」に関する設備の情報
    /// </summary>
    [DataContract()]
    public class ItemsExFacility
    {
        /// <summary>
        /// ・使用券種類１
        /// 料金計算画面で、同一発表用料金テーブルの設備情報に複数の乗車券が登録されている場合の変更コードと開始駅分類を使用し変更された乗車券
        /// </summary>
        [Required]
        [DataMember(Name = "seSyubetu1")]
        public string SeSyubetu1 { get; set; } = string.Empty;

        /// <summary>
        /// ・使用券種類２
        /// 料金計算画面で、同一発表用料金テーブルの設備情報に複数の乗車券が登録されている場合の変更コードと開始駅分類を使用し変更された乗車券
        /// </summary>
        [DataMember(Name = "seSyubetu2")]
        public string SeSyubetu2 { get; set; }

        /// <summary>
        /// ・使用券種類３
        /// 料金計算画面で、同一発表用料金テーブルの設備情報に複数の乗車券が登録されている場合の変更コードと開始駅分類を使用し変更された乗車券
        /// </summary>
        [DataMember(Name = "seSyubetu3")]
        public string SeSyubetu3 { get; set; }

        /// <summary>
        /// ・乗料往復片区分
        /// 「ニアーネスト」乗車券に使用される往復片区分
        /// 0：往復  1：片道
        /// 0→1：往復変更
        /// 1→0：片道変更
        /// </summary>
        [DataMember(Name = "ryoWbSbt")]
        public string RyoWbSbt { get; set; }

        /// <summary>
        /// ・乗料規割区分
        /// 「ニアーネスト」乗車券に使用される規割区分
        /// _：届出(２枚類繰返し入力)時
        /// 0：JR独自割引変更時
        /// </summary>
        [DataMember(Name = "ryoKiwariKbn")]
        public string RyoKiwariKbn { get; set; }

        /// <summary>
        /// ・乗料企画コード
        /// 「ニアーネスト」乗車券に使用される企画コード
        /// 0822：グレードＵＰやりなおし
        /// 60***：グレードＵＰ券売えきねっと
        /// 70***：グレードＵＰ決済えきねっと
        /// </summary>
        [DataMember(Name = "ryoKikakuCd")]
        public string RyoKikakuCd { get; set; }

        /// <summary>
        /// ・枠の種類
        /// 02（枠番設置区分１区分）：アスタリスク
        /// 03（枠番設置区分２区分）：ブランク
        /// </summary>
        [DataMember(Name = "wkShu")]
        public string WkShu { get; set; }

        /// <summary>
        /// ・枠の番被
        /// 枠の種類に対応する番号
        /// 枠の種類が”02：アスタリスク”選択時枠の番号（１から設定された番号）
        /// 枠の種類が”03：ブランク”選択時枠の番号（はじめに４桁トつぎに２桁）
        /// </summary>
        [DataMember(Name = "wakuNo")]
        public int? WakuNo { get; set; }

        /// <summary>
        /// ・表示順
        /// 割引料金テーブルの表示順
        /// </summary>
        [DataMember(Name = "hyoujijun")]
        public int Hyoujijun { get; set; }

        /// <summary>
        /// ・規則割表示
        /// 加算・割引対象料金の表示区分
        /// 4：通常／５：割引／６：繰上／７：割引繰上
        /// </summary>
        [DataMember(Name = "kiwarihyoji")]
        public string Kiwarihyoji { get; set; }

        /// <summary>
        /// ・規則割表示文
        /// 統合規則割の名称
        /// </summary>
        [DataMember(Name = "kiwariWamei")]
        public string KiwariWamei { get; set; }

        /// <summary>
        /// ・乗継証区分
        /// 普通乗車券の乗継証区分
        /// _:なし
        /// ０：日付なし
        /// ２：日付あり（中１枚）
        /// ４：日付あり（３枚切）
        /// ６：日付あり（６枚切）
        /// ８：日付あり（３枚切、中１枚）
        /// ９：日付あり（３枚他票）
        /// ％：未使用分２枚１枚切
        /// ②：未使用分２枚２枚切
        /// ③：未使用分２枚４枚切
        /// ＠：未使用分２枚６枚切
        /// </summary>
        [DataMember(Name = "otokyuSyoKbn")]
        public string OtokyuSyoKbn { get; set; }

        /// <summary>
        /// ・乗料運賃１単位
        /// 一枚分運賃
        /// </summary>
        [DataMember(Name = "joryoittaiAdult")]
        public int? JoryoittaiAdult { get; set; }

        /// <summary>
        /// ・乗料運賃１単位
        /// 一枚分運賃
        /// </summary>
        [DataMember(Name = "joryoittaiChild")]
        public int? JoryoittaiChild { get; set; }

        /// <summary>
        /// ・大人乗料運賃
        /// 大人昼登運賃
        /// </summary>
        [DataMember(Name = "adultRyo")]
        public int AdultRyo { get; set; }

        /// <summary>
        /// ・小人乗料運賃
        /// 小入運賃額
        /// </summary>
        [DataMember(Name = "childRyo")]
        public int ChildRyo { get; set; }

        /// <summary>
        /// ・大人速車割引乗料運賃
        /// ブランク枠コ速料割引後大人運賃
        /// </summary>
        [DataMember(Name = "adultSokuRyo")]
        public int? AdultSokuRyo { get; set; }

        /// <summary>
        /// ・小人速車割引乗料運賃
        /// ブランク枠コ速料割引後小人運賃
        /// </summary>
        [DataMember(Name = "childSokuRyo")]
        public int? ChildSokuRyo { get; set; }

        /// <summary>
        /// ・使用：大人ポイント数
        /// 料金計算のクラブオフポイントの使用ポイント数
        /// </summary>
        [DataMember(Name = "usePAdult")]
        public int UsePAdult { get; set; }

        /// <summary>
        /// ・使用：小人ポイント数
        /// 料金計算のクラブオフポイントの使用ポイント数
        /// </summary>
        [DataMember(Name = "usePChild")]
        public int UsePChild { get; set; }

        /// <summary>
        /// ・獲得：大人ポイント数
        /// 料金計算のクラブオフポイントの獲得ポイント数
        /// </summary>
        [DataMember(Name = "getPAdult")]
        public int GetPAdult { get; set; }

        /// <summary>
        /// ・獲得：小人ポイント数
        /// 料金計算のクラブオフポイントの獲得ポイント数
        /// </summary>
        [DataMember(Name = "getPChild")]
        public int GetPChild { get; set; }

        /// <summary>
        /// ・獲得ポイント数異常表示
        /// 料金により獲得ポイント数が算出できない場合である旨の表示用文字列
        /// </summary>
        [DataMember(Name = "getPError")]
        public string GetPError { get; set; }

        /// <summary>
        /// ・精算フラグ
        /// 設備情報_拡張テーブル明細（料金）の精算額（大人・小人）が０以外か
        /// </summary>
        [DataMember(Name = "sksEtlFlg")]
        public bool SksEtlFlg { get; set; }

        /// <summary>
        /// ・QRオプション区分
        /// 「ニアーネスト」乗車券に使用されるQRオプション区分
        /// </summary>
        [DataMember(Name = "facilityQrFlg")]
        public bool? FacilityQrFlg { get; set; }

        /// <summary>
        /// ・出発駅旅行案内用仕向地名称
        /// 出発駅の旅行案内用仕向地名称
        /// </summary>
        [DataMember(Name = "departGuideDsp")]
        public string DepartGuideDsp { get; set; }

        /// <summary>
        /// ・到着駅旅行案内用仕向地名称
        /// 到着駅の旅行案内用仕向地名称
        /// </summary>
        [DataMember(Name = "arriveGuideDsp")]
        public string ArriveGuideDsp { get; set; }

        /// <summary>
        /// ・有効期間
        /// 乗車券が有効である期間
        /// （連続する区間を各駅停車で乗車する場合に、乗車駅から降車駅までの間の駅の数から１を加えたキロ数を１日の有効キロ数として計算した日数を２で除し、これに２を加えた日数）
        /// </summary>
        [DataMember(Name = "yuKikan")]
        public int? YuKikan { get; set; }

        /// <summary>
        /// ・乗車設備種別
        /// 乗車設備種別（規則割表示の編集用なので設備情報_拡張テーブル明細（乗車券）の乗車設備種別からは設定できない）
        /// 1：定期、2：普通、3：回数券、4：急用、6：学割２枚設備 9：繰越期間変更
        /// </summary>
        [DataMember(Name = "joshaSbt")]
        public string JoshaSbt { get; set; }

        /// <summary>
        /// Required and initialised to an empty string; under default Required rules an unset value
        /// still fails validation because empty strings are rejected.
        /// </summary>
        [Required]
        [DataMember(Name = "joryoIttai")]
        public string JoryoIttai { get; set; } = string.Empty;

        /// <summary>
        /// Same rule as joryoIttai: must be given a non-empty value to pass validation.
        /// </summary>
        [Required]
        [DataMember(Name = "noriwari")]
        public string Noriwari { get; set; } = string.Empty;

        /// <summary>
        /// 画面内で使う検索済フラグ（電文には含めない）
        /// </summary>
        [IgnoreDataMember]
        public bool FoundFlag { get; set; }
    }
}
