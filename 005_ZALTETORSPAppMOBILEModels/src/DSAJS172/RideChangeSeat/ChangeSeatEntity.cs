namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeSeat
{
    /// <summary>
    /// 変更後と変更前の座席情報を表すモデル
    /// </summary>
    public class ChangeSeatEntity
    {
        /// <summary>
        /// 変更前、変更後の文言を表示するかどうかのフラグ
        /// </summary>
        public bool IsVisibleTitle { get; set; } = false;

        /// <summary>
        /// 変更前 - 号車のエンドアイコン
        /// GRのグリーン車などであれば、指定席、号車指定として
        /// 以降の情報を表示する
        /// </summary>
        public string BeforeFacilityIcon { get; set; }

        /// <summary>
        /// 変更前　- グリーン車や座席指定不可などのタイトル
        /// </summary>
        public string BeforeFacilityTitle { get; set; }

        /// <summary>
        /// 変更前 - グリーン車や座席指定不可などのコメント
        /// </summary>
        public string BeforeFacilityComment { get; set; }

        /// <summary>
        /// 変更前 - 座席番号を表示するかどうかのフラグ
        /// 座席番号と列かどうかのフラグである
        /// 例) 10Aの10の座席番号や、Aの列である
        /// </summary>
        public bool BeforeIsVisibleSeatNo { get; set; } = false;

        /// <summary>
        /// 変更前 - 座席番号を表示するかどうかのフラグ(+の有無用)
        /// </summary>
        public bool BeforeIncreasedIsVisiable { get; set; }

        /// <summary>
        /// 変更前 - 号車番号
        /// </summary>
        public int BeforeGoshaNo { get; set; } = 0;

        /// <summary>
        /// 変更前 - 座席番号のBlock番号
        /// </summary>
        public int BeforeBlockNo { get; set; } = 0;

        /// <summary>
        /// 変更前 - (空き)座席番号(Retsu)の略語（10Aの場合は"A"を指す):AL、AR
        /// </summary>
        public string BeforeRetsu { get; set; }

        /// <summary>
        /// 変更後 - 号車のエンドアイコン
        /// GRのグリーン車などであれば、指定席、号車指定として
        /// 以降の情報を表示する
        /// </summary>
        public string AfterFacilityIcon { get; set; }

        /// <summary>
        /// 変更後 - グリーン車や座席指定不可などのタイトル
        /// </summary>
        public string AfterFacilityTitle { get; set; }

        /// <summary>
        /// 変更後 - グリーン車や座席指定不可などのコメント
        /// </summary>
        public string AfterFacilityComment { get; set; }

        /// <summary>
        /// 変更後 - 座席番号を表示するかどうかのフラグ
        /// 座席番号と列かどうかのフラグである
        /// 例) 10Aの10の座席番号や、Aの列である
        /// </summary>
        public bool AfterIsVisibleSeatNo { get; set; } = false;

        /// <summary>
        /// 変更後 - 座席番号を表示するかどうかのフラグ(+の有無用)
        /// </summary>
        public bool AfterIncreasedIsVisiable { get; set; }

        /// <summary>
        /// 変更後 - 号車番号
        /// </summary>
        public int AfterGoshaNo { get; set; } = 0;

        /// <summary>
        /// 変更後 - 座席番号のBlock番号
        /// </summary>
        public int AfterBlockNo { get; set; } = 0;

        /// <summary>
        /// 変更後 - (空き)座席番号(Retsu)の略語（10Aの場合は"A"を指す):AL、AR
        /// </summary>
        public string AfterRetsu { get; set; }

        /// <summary>
        /// クラスの最後のレコードでない場合は、表示する
        /// </summary>
        public bool IsVisibleBorder { get; set; } = true;
    }
}
