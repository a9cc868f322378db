/*
 * Holds one flat set of flags, codes, dates, IDs and selections as data-contract members, together
 * with six numbered slots (1 to 6), each with an ID, a name, a child flag and message text. Each
 * property is matched on the wire by its exact, case-sensitive DataMember name, and a few of those
 * names start in lower case. Optional values start as null, and nullable ints keep "absent" apart
 * from 0. [Required] string members start as string.Empty or as a fixed code such as "0", "2" or
 * "00". Under DataAnnotations validation, which rejects empty strings by default, the empty ones
 * must be filled before a new instance validates. A serializer that builds objects without running
 * the constructor, as DataContractSerializer does, skips these initial values.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// DTA-SCRSTT
    /// </summary>
    [DataContract]
    [Description("DTA-SCRSTT")]
    public class DtaScrStt
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember(Name = "ID")]
        public int? ID { get; set; } = null;

        /// <summary>操作モード</summary>
        [DataMember(Name = "OperationMode")]
        public string OperationMode { get; set; } = null;

        /// <summary>予約区分</summary>
        [DataMember(Name = "ReservationKbn")]
        public string ReservationKbn { get; set; } = null;

        /// <summary>
        /// This member has no summary of its own. As an int? it starts as null, so a missing value
        /// stays apart from an explicit 0, and readers must test HasValue before using it.
        /// </summary>
        [DataMember(Name = "RyPointSumOuro")]
        public int? RyPointSumOuro { get; set; } = null;

        /// <summary>
        /// 往路交換区分
        /// </summary>
        [Required]
        [DataMember(Name = "KhenkoKbnOuro")]
        public string KhenkoKbnOuro { get; set; } = string.Empty;

        /// <summary>
        /// 復路交換区分
        /// </summary>
        [Required]
        [DataMember(Name = "KhenkoKbnFkro")]
        public string KhenkoKbnFkro { get; set; } = string.Empty;

        /// <summary>
        /// 座席変更区分
        /// </summary>
        [Required]
        [DataMember(Name = "SeetChangeKbn")]
        public string SeetChangeKbn { get; set; } = "2";

        /// <summary>往復区分</summary>
        [DataMember(Name = "RoundTripKbn")]
        public string RoundTripKbn { get; set; } = null;

        /// <summary>決済番号(購入番号)</summary>
        [DataMember(Name = "CreditCardNo")]
        public string CreditCardNo { get; set; } = null;

        /// <summary>
        /// 前回最終選択車番
        /// </summary>
        [Required]
        [DataMember(Name = "LastSelectionCarNo")]
        public string LastSelectionCarNo { get; set; } = string.Empty;

        /// <summary>注文希望</summary>
        [DataMember(Name = "OrderHope")]
        public string OrderHope { get; set; } = null;

        /// <summary>希望処理</summary>
        [DataMember(Name = "DesiredProcessing")]
        public string DesiredProcessing { get; set; } = null;

        /// <summary>走行区間数</summary>
        [DataMember(Name = "RosenNo")]
        public int? RosenNo { get; set; } = null;

        /// <summary>乗定日</summary>
        [DataMember(Name = "CalenderSelect")]
        public string CalenderSelect { get; set; } = null;

        /// <summary>選択乗定日</summary>
        [DataMember(Name = "SelectRideDate")]
        public string SelectRideDate { get; set; } = null;

        /// <summary>本人認証結果</summary>
        [DataMember(Name = "IDiRecognitionResult")]
        public string IDiRecognitionResult { get; set; } = null;

        /// <summary>
        /// 本人認証の自動リンク
        /// </summary>
        [Required]
        [DataMember(Name = "IDiAutomaticLink")]
        public string IDiAutomaticLink { get; set; } = "0";

        /// <summary>
        /// Suica ID(1件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNo1")]
        public string SuikaIDNo1 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID名称(1件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNoName1")]
        public string SuikaIDNoName1 { get; set; } = string.Empty;

        /// <summary>
        /// 子供区分(1件目)
        /// </summary>
        [DataMember(Name = "ChildFlag1")]
        public string ChildFlag1 { get; set; } = null;

        /// <summary>
        /// Suica情報(1件目)テキスト(設定しているメッセージ文字列数)
        /// </summary>
        [Required]
        [DataMember(Name = "IdiMsgTxt1")]
        public string IdiMsgTxt1 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID(2件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNo2")]
        public string SuikaIDNo2 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID名称(2件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNoName2")]
        public string SuikaIDNoName2 { get; set; } = string.Empty;

        /// <summary>
        /// 子供区分(2件目)
        /// </summary>
        [DataMember(Name = "ChildFlag2")]
        public string ChildFlag2 { get; set; } = null;

        /// <summary>
        /// Suica情報(2件目)テキスト(設定しているメッセージ文字列数)
        /// </summary>
        [Required]
        [DataMember(Name = "IdiMsgTxt2")]
        public string IdiMsgTxt2 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID(3件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNo3")]
        public string SuikaIDNo3 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID名称(3件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNoName3")]
        public string SuikaIDNoName3 { get; set; } = string.Empty;

        /// <summary>
        /// 子供区分(3件目)
        /// </summary>
        [DataMember(Name = "ChildFlag3")]
        public string ChildFlag3 { get; set; } = null;

        /// <summary>
        /// Suica情報(3件目)テキスト(設定しているメッセージ文字列数)
        /// </summary>
        [Required]
        [DataMember(Name = "IdiMsgTxt3")]
        public string IdiMsgTxt3 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID(4件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNo4")]
        public string SuikaIDNo4 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID名称(4件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNoName4")]
        public string SuikaIDNoName4 { get; set; } = string.Empty;

        /// <summary>
        /// 子供区分(4件目)
        /// </summary>
        [DataMember(Name = "ChildFlag4")]
        public string ChildFlag4 { get; set; } = null;

        /// <summary>
        /// Suica情報(4件目)テキスト(設定しているメッセージ文字列数)
        /// </summary>
        [Required]
        [DataMember(Name = "IdiMsgTxt4")]
        public string IdiMsgTxt4 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID(5件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNo5")]
        public string SuikaIDNo5 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID名称(5件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNoName5")]
        public string SuikaIDNoName5 { get; set; } = string.Empty;

        /// <summary>
        /// 子供区分(5件目)
        /// </summary>
        [DataMember(Name = "ChildFlag5")]
        public string ChildFlag5 { get; set; } = null;

        /// <summary>
        /// Suica情報(5件目)テキスト(設定しているメッセージ文字列数)
        /// </summary>
        [Required]
        [DataMember(Name = "IdiMsgTxt5")]
        public string IdiMsgTxt5 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID(6件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNo6")]
        public string SuikaIDNo6 { get; set; } = string.Empty;

        /// <summary>
        /// Suica ID名称(6件目)
        /// </summary>
        [Required]
        [DataMember(Name = "SuikaIDNoName6")]
        public string SuikaIDNoName6 { get; set; } = string.Empty;

        /// <summary>
        /// 子供区分(6件目)
        /// </summary>
        [DataMember(Name = "ChildFlag6")]
        public string ChildFlag6 { get; set; } = null;

        /// <summary>
        /// Suica情報(6件目)テキスト(設定しているメッセージ文字列数)
        /// </summary>
        [Required]
        [DataMember(Name = "IdiMsgTxt6")]
        public string IdiMsgTxt6 { get; set; } = string.Empty;

        /// <summary>
        /// 駅コード
        /// </summary>
        [DataMember(Name = "StationCode")]
        public string StationCode { get; set; } = null;

        /// <summary>駅名称</summary>
        [DataMember(Name = "StationName")]
        public string StationName { get; set; } = null;

        /// <summary>
        /// お気に入り_No
        /// </summary>
        [DataMember(Name = "FavoritNo")]
        public int? FavoritNo { get; set; } = null;

        /// <summary>お気に入り_登録有無</summary>
        [DataMember(Name = "FavFlg")]
        public string FavFlg { get; set; } = "0";

        /// <summary>移動親画面</summary>
        [DataMember(Name = "TransitionParent")]
        public string TransitionParent { get; set; } = null;

        /// <summary>
        /// 始点発着区分
        /// </summary>
        [Required]
        [DataMember(Name = "StartKbn")]
        public string StartKbn { get; set; } = "00";

        /// <summary>
        /// プッシュＴＲＳ_ＩＤ
        /// </summary>
        [Required]
        [DataMember(Name = "PushtrsId")]
        public string PushtrsId { get; set; } = string.Empty;

        /// <summary>画面ID</summary>
        [Required]
        [DataMember(Name = "ScreenId")]
        public string ScreenId { get; set; } = string.Empty;

        /// <summary>
        /// パラメータ
        /// </summary>
        [Required]
        [DataMember(Name = "Parameter")]
        public string Parameter { get; set; } = string.Empty;

        /// <summary>始点日</summary>
        [DataMember(Name = "StartUriDay")]
        public string StartUriDay { get; set; } = null;

        /// <summary>
        /// 経路探索_乗車券一覧区分
        /// </summary>
        [Required]
        [DataMember(Name = "TicketListKbn")]
        public string TicketListKbn { get; set; } = string.Empty;

        /// <summary>
        /// 乗継変更区分
        /// </summary>
        [Required]
        [DataMember(Name = "JoshahenkoKbn")]
        public string JoshahenkoKbn { get; set; } = string.Empty;

        /// <summary>事前やれ案内表示要否フラグ</summary>
        [DataMember(Name = "JizenYakanDspFlg")]
        public string JizenYakanDspFlg { get; set; } = null;

        /// <summary>
        /// 予約受取区分
        /// </summary>
        [Required]
        [DataMember(Name = "YoyakuJtKbn")]
        public string YoyakuJtKbn { get; set; } = string.Empty;

        /// <summary>
        /// 優引フラグ
        /// </summary>
        [Required]
        [DataMember(Name = "PriyoFlg")]
        public string PriyoFlg { get; set; } = string.Empty;

        /// <summary>
        /// エラーコード連番
        /// </summary>
        [DataMember(Name = "ErrCodeRenban")]
        public string ErrCodeRenban { get; set; } = null;

        /// <summary>
        /// 乗車券一覧リクエスト受付番号
        /// </summary>
        [Required]
        [DataMember(Name = "TicketListReqUkeNo")]
        public string TicketListReqUkeNo { get; set; } = string.Empty;

        /// <summary>
        /// 詳細専用選抜ID
        /// </summary>
        [DataMember(Name = "SyosaiSeniId")]
        public string SyosaiSeniId { get; set; } = null;

        /// <summary>
        /// クイック専用選抜ID
        /// </summary>
        [DataMember(Name = "QuickSeniId")]
        public string QuickSeniId { get; set; } = null;

        /// <summary>
        /// This member has no summary, no [Required] attribute and no starting code, unlike
        /// KessaiKbn below, so it stays null until it is set and can be absent without failing
        /// validation.
        /// </summary>
        [DataMember(Name = "DesiredProcessCancelFlg")]
        public string DesiredProcessCancelFlg { get; set; } = null;

        /// <summary>
        /// 決済区分
        /// </summary>
        [Required]
        [DataMember(Name = "KessaiKbn")]
        public string KessaiKbn { get; set; } = "0";

        /// <summary>通知ON/OFF</summary>
        [DataMember(Name = "NotificationOnOff")]
        public string NotificationOnOff { get; set; } = null;

        /// <summary>
        /// ID連携区分
        /// </summary>
        [Required]
        [DataMember(Name = "IdiLinkKbn")]
        public string IdiLinkKbn { get; set; } = "0";

        /// <summary>
        /// 領収書番号前段後段
        /// </summary>
        [Required]
        [DataMember(Name = "receiptOldNumber")]
        public string ReceiptOldNumber { get; set; } = string.Empty;

        /// <summary>
        /// 予約番号前段後段
        /// </summary>
        [Required]
        [DataMember(Name = "yoyakuKeyInfo")]
        public string YoyakuKeyInfo { get; set; } = string.Empty;

        /// <summary>
        /// 変更区分
        /// </summary>
        [Required]
        [DataMember(Name = "yoyakuKeyInfoKbn")]
        public string YoyakuKeyInfoKbn { get; set; } = string.Empty;

        /// <summary>
        /// 利用日
        /// </summary>
        [Required]
        [DataMember(Name = "dateOfUse")]
        public string DateOfUse { get; set; } = string.Empty;

        /// <summary>
        /// 前回最終選択座席
        /// </summary>
        [Required]
        [DataMember(Name = "LastSelectionZo")]
        public string LastSelectionZo { get; set; } = string.Empty;

        /// <summary>
        /// 乗車変更可能期限切れ区分
        /// MOD-240-53
        /// </summary>
        [DataMember(Name = "BusinessKbn")]
        public string BusinessKbn { get; set; } = null;

        /// <summary>
        /// 往路乗車変更可能期限
        /// MOD-240-53
        /// </summary>
        [DataMember(Name = "StationReturnCategory")]
        public string StationReturnCategory { get; set; } = null;

        /// <summary>特定仕向遅延払戻区分選択情報</summary>
        [DataMember(Name = "SelectOtokyuSyoKbn")]
        public string SelectOtokyuSyoKbn { get; set; } = null;

        /// <summary>特定仕向遅延払戻区分配列</summary>
        [DataMember(Name = "OtokyuSyoKbnSelectInfos")]
        public OtokyuSyoKbnSelectInfo[] OtokyuSyoKbnSelectInfos { get; set; } = null;

        /// <summary>
        /// 切符レス予約下さい一覧検索基準日
        /// </summary>
        [DataMember(Name = "TicketLessSearchRideDate")]
        public string TicketLessSearchRideDate { get; set; } = string.Empty;

        /// <summary>追加券フラグ</summary>
        [DataMember(Name = "AdditionalTicketsFlg")]
        public string AdditionalTicketsFlg { get; set; } = null;

        /// <summary>
        /// 切符区分
        /// </summary>
        [DataMember(Name = "TicketType")]
        public string TicketType { get; set; } = "0";

        /// <summary>
        /// 選択割引区分
        /// </summary>
        [DataMember(Name = "SelectTicketDiscountKbn")]
        public string SelectTicketDiscountKbn { get; set; } = null;

        /// <summary>
        /// 途中下車フラグ
        /// </summary>
        [DataMember(Name = "ChangeAfterStartUseFlg")]
        public string ChangeAfterStartUseFlg { get; set; } = null;

        /// <summary>
        /// 一時予約台帳テーブル登録日時
        /// </summary>
        [Required]
        [DataMember(Name = "TemporaryReservationTableTime")]
        public string TemporaryReservationTableTime { get; set; } = string.Empty;

        /// <summary>引継ぎ保険申込有無</summary>
        [DataMember(Name = "HikitsugiHgkSiteiUmu")]
        public string HikitsugiHgkSiteiUmu { get; set; } = null;
    }
}
