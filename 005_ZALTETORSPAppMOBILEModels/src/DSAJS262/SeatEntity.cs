namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// ViewModel用のEntity（座席）
    /// </summary>
    public class SeatEntity
    {
        /// <summary>
        /// 設備アイコンのファイル名
        /// </summary>
        public string FacilityIconFileName { get; set; }

        /// <summary>
        /// 設備テキスト名
        /// </summary>
        public string FacilityTextName { get; set; }

        /// <summary>
        /// 設備サブテキスト
        /// </summary>
        public string FacilitySubText { get; set; }

        /// <summary>
        /// 区切り線表示の表示有無
        /// </summary>
        public bool IsVisibleBorder { get; set; } = true;

        /// <summary>
        /// 喫煙アイコンの表示有無
        /// </summary>
        public bool IsVisibleSmokeIcon { get; set; }

        /// <summary>
        /// 女性専用アイコンの表示有無
        /// </summary>
        public bool IsVisibleFemaleIcon { get; set; }

        /// <summary>
        /// 座席番号テキストの表示有無
        /// </summary>
        public bool IsVisibleSeatNo { get; set; }

        /// <summary>
        /// 座席表記
        /// </summary>
        public string ZoHyoji { get; set; }

        /// <summary>
        /// 号車番号
        /// </summary>
        public int GoshaNo { get; set; }

        /// <summary>
        /// 座席ブロック番号
        /// </summary>
        public int BlockNo { get; set; }

        /// <summary>
        /// 座席列記号
        /// </summary>
        public string Retsu { get; set; }

        /// <summary>
        /// 座席条件ラベルの表示有無
        /// </summary>
        public bool IsVisibleSeatAssignCondition { get; set; }

        /// <summary>
        /// 端座席中央座席の文言
        /// </summary>
        public string EndOrCenterText { get; set; }

        /// <summary>
        /// 座席条件の文言
        /// </summary>
        public string SeatAssignConditionText { get; set; }

        /// <summary>
        /// 人員区分
        /// </summary>
        public string JininKbn { get; set; }

        /// <summary>
        /// 適用駅
        /// </summary>
        public string Ttyeku { get; set; }
    }
}
