namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share
{
    /// <summary>
    /// 座席番号情報を表すエンティティ
    /// </summary>
    public class SeatNumberEntity
    {
        /// <summary>
        /// 人員区分文言
        /// 例) 大人(45歳以上71歳未満)5
        /// </summary>
        public string JininKbnText { get; set; }

        /// <summary>
        /// 号車のエンドアイコン
        /// GRのグリーン車などであれば、指定席、号車指定として
        /// 以降の情報を表示する
        /// </summary>
        public string FacilityIcon { get; set; }

        /// <summary>
        /// グリーン車や座席指定不可などのタイトル
        /// </summary>
        public string FacilityTitle { get; set; }

        /// <summary>
        /// グリーン車や座席指定不可などのコメント
        /// </summary>
        public string FacilityComment { get; set; }

        /// <summary>
        /// 座席番号を表示するかどうかのフラグ
        /// 座席番号と列かどうかのフラグである
        /// 例) 10Aの10の座席番号や、Aの列である
        /// </summary>
        public bool IsVisibleSeatNo { get; set; } = false;

        /// <summary>
        /// 座席番号を表示するかどうかのフラグ(+の有無用)
        /// </summary>
        public bool IncreasedIsVisiable { get; set; }

        /// <summary>
        /// 号車番号
        /// </summary>
        public int GoshaNo { get; set; } = 0;

        /// <summary>
        /// 座席番号のBlock番号
        /// </summary>
        public int BlockNo { get; set; } = 0;

        /// <summary>
        /// (空き)座席番号(Retsu)の略語（10Aの場合は"A"を指す):AL、AR
        /// </summary>
        public string Retsu { get; set; }

        /// <summary>
        /// クラスの最後のレコードでない場合は、表示する
        /// </summary>
        public bool IsVisibleBorder { get; set; } = true;
    }
}
