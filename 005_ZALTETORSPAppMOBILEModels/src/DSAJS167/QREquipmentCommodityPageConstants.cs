/*
 * Supplies the internal constants a QR equipment-and-product selection screen compares against
 * data-store codes, dialog result numbers, operation-log indexes and icon file names. Every class
 * is internal, so only code in this assembly can use them. Many codes share a value: SEND,
 * ROUNDTRIP_MODE_1, SEAT_CHECK, FACILITY_TYPE_1, GC_SKBT_1 and others are all "1". A raw value
 * therefore says nothing about which field it came from, and each constant should be compared only
 * against its own field. EQUIPMENT_FREE and FACILITY_TYPE_9 hold the same "9".
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    // QR設備・商品選択画面（DSAJS167）が参照する定数。
    // 値はデータストア（DtaScrStt、DtaItems）のコード値と、同じ処理を持つDSAJS107の値に合わせる。

    /// <summary>
    /// 列車・設備のコード値
    /// </summary>
    internal static class TrainOperationVariable
    {
        /// <summary>往路（往復区分）</summary>
        public const string SEND = "1";
        /// <summary>復路（往復区分）</summary>
        public const string RECEIVE = "2";
        /// <summary>往復区分 1:片道</summary>
        public const string ROUNDTRIP_MODE_1 = "1";
        /// <summary>往復区分 2:往復の往路</summary>
        public const string ROUNDTRIP_MODE_2 = "2";
        /// <summary>往復区分 3:往復の復路</summary>
        public const string ROUNDTRIP_MODE_3 = "3";
        /// <summary>指定席列車の列車種別</summary>
        public const string SEAT_CHECK = "1";
        /// <summary>指定席のない列車の列車種別</summary>
        public const string SEAT_CHECK0 = "0";
        /// <summary>設備種別 1:グリーン車</summary>
        public const string FACILITY_TYPE_1 = "1";
        /// <summary>設備種別 3:普通車指定席</summary>
        public const string FACILITY_TYPE_3 = "3";
        /// <summary>設備種別 7:グランクラス</summary>
        public const string FACILITY_TYPE_7 = "7";
        /// <summary>設備種別 9:自由席</summary>
        public const string FACILITY_TYPE_9 = "9";
        /// <summary>グランクラス識別 1</summary>
        public const string GC_SKBT_1 = "1";
        /// <summary>グランクラス識別 2</summary>
        public const string GC_SKBT_2 = "2";
        /// <summary>グランクラス識別 3</summary>
        public const string GC_SKBT_3 = "3";
        /// <summary>設備詳細情報フラグ：優等列車</summary>
        public const string EQUIPMENT_DETAIL_INFO_FLAG_IS_HC_TRAIN = "1";
        /// <summary>経路変更区分（往路）：往路</summary>
        public const string RO_FK_KBN_OURO = "1";
        /// <summary>経路変更区分（往路）：変更なし</summary>
        public const string KHENKOKBN_OURO_0 = "0";
        /// <summary>経路変更区分（復路）：変更なし</summary>
        public const string FHENKO_OURO_0 = "0";
        /// <summary>操作モード 5:乗車変更</summary>
        public const string MODE_5 = "5";
        /// <summary>割引分類 1</summary>
        public const string WARIBIKI_BUNRUI_1 = "1";
        /// <summary>割引分類 2</summary>
        public const string WARIBIKI_BUNRUI_2 = "2";
        /// <summary>希望順 1（未指定も同じ）</summary>
        public const string FREE_ZEN = "1";
        /// <summary>希望順 2</summary>
        public const string FREE_SHOW = "2";
        /// <summary>希望順 3</summary>
        public const string FREE_BASHO = "3";
    }

    /// <summary>
    /// 画面の定数
    /// </summary>
    internal static class Constants
    {
        /// <summary>自由席の設備種別</summary>
        public const string EQUIPMENT_FREE = "9";
        /// <summary>
        /// Integer constants named only by number, each with a value equal to its suffix. Changing
        /// a value without renaming it, or the reverse, makes the name misleading.
        /// </summary>
        public const int NUMERIC_1 = 1;
        public const int NUMERIC_4 = 4;
        public const int NUMERIC_5 = 5;
        public const int NUMERIC_7 = 7;
        /// <summary>グリーン車</summary>
        public const string ICON_NAME_04 = "icon.png";
        /// <summary>普通車指定席</summary>
        public const string ICON_NAME_05 = "equipment_type.png";
        /// <summary>グランクラス</summary>
        public const string ICON_NAME_06 = "granclass.png";
        /// <summary>グランクラス（飲料・軽食なし）</summary>
        public const string ICON_NAME_07 = "ts_resulttrainseatspec_pgreen_icon.png";
        /// <summary>自由席</summary>
        public const string ICON_NAME_08 = "jibun.png";
        /// <summary>満席</summary>
        public const string ICON_NAME_13 = "close_white.png";
    }

    /// <summary>
    /// ダイアログの結果コード（DialogResultの分岐）
    /// </summary>
    internal static class ConstFlag
    {
        /// <summary>
        /// Result codes that callers branch on. Each name ends with its own value, and all twelve
        /// values differ, so they can serve as case labels in one switch without clashing.
        /// </summary>
        public const int ONEBTN_POPUP_OKBUTTON_1102 = 1102;
        public const int ONEBTN_POPUP_OKBUTTON_1104 = 1104;
        /// <summary>
        /// The ONEBTN and TWOBTN prefixes only label the codes. The integer alone decides which
        /// branch a result takes.
        /// </summary>
        public const int TWOBTN_POPUP_OKBUTTON_1105 = 1105;
        public const int ONEBTN_POPUP_OKBUTTON_1108 = 1108;
        public const int ONEBTN_POPUP_OKBUTTON_1110 = 1110;
        public const int ONEBTN_POPUP_OKBUTTON_1264 = 1264;
        public const int ONEBTN_POPUP_OKBUTTON_107105 = 107105;
        public const int TWOBTN_POPUP_OKBUTTON_106105 = 106105;
        public const int DIALOG_MESSAGEBOX_BUTTON_112102 = 112102;
        /// <summary>
        /// The codes from here on are six digits long, but they are plain ints compared by value
        /// like the ones above.
        /// </summary>
        public const int MOBILEPP_AVAILABLE_DIALOG_SERVICE_END_167006 = 167006;
        public const int MOBILEPP_PAYMENT_ON_ARRIVAL_AVAILABLE_167301 = 167301;
        public const int MOBILEPP_NOT_AVAILABLE_DIALOG_LAST_BROWSER_POSSIBLE_167007 = 167007;
    }

    /// <summary>
    /// 操作ログの区分（DSAJS167_OperationNameの添字）
    /// </summary>
    internal static class OpeLogKbn
    {
        /// <summary>座席指定へ進むボタン押下</summary>
        public const int SEAT_SELECTION_NEXT = 1;
        /// <summary>次へボタン押下</summary>
        public const int EDIT_SEAT_SELECTION_NEXT = 3;
    }

    /// <summary>
    /// 割引商品表示の区分（ShowDiscountProductViewのfuncType）
    /// </summary>
    internal static class eCalExeResultKbn
    {
        /// <summary>未計算：選択型</summary>
        public const int NOT_COSTED = 0;
    }
}
