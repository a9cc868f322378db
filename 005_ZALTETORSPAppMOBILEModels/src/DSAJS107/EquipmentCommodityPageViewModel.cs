/*
 * Holds the named values and the instance state for a screen view model that is split across
 * partial class files. This part contains no methods. It fixes the string keys for callback
 * events, operation-log texts, single-character and two-digit code values, button labels, error
 * keys and integer position identifiers. It also adds five private fields that start empty, zero
 * or null. Because the code values are strings, every comparison against them is an exact,
 * ordinal-sensitive text match.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS110;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System.Collections.Generic;
using Mopups.Services;

using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS106;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS114;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

/// <summary>
/// 料金確認(購入)画面ViewModel
/// </summary>
public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    /// These event parameter names are plain string keys, and callers must pass exactly the same
    /// spelling for a handler to match.
    /// </summary>
    private const string EVENT_PARAM_CALL_BUSINESS_INITIALIZATION = "CallBusinessInitializationProcessing";
    private const string EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO = "CallBackShowCalculate";
    private const string EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO_2 = "CallBackShowCalculate2";
    private const string EVENT_PARAM_CALL_URL_ENCRYPTION = "CallBackMobileppNoAvailableProcessing";
    private const string EVENT_PARAM_CALL_GET_BALANCE = "CallBackGetBalance";

    /// <summary>
    /// 割引サービス区分 「割引:0」
    /// </summary>
    private const int FUNCTION_TYPE_WARIBIKI = 0;
    /// <summary>
    /// 割引サービス区分 「算出:1」
    /// </summary>
    private const int FUNCTION_TYPE_CALCULATE = 1;
    /// <summary>
    /// Stays null until some other code assigns an instance of the nested type.
    /// </summary>
    private EquipmentCommodityPageViewModel.InnerDataType InnerData;

    /// <summary>
    /// Starts at zero on every new instance, and the name is kept as spelled.
    /// </summary>
    int _totalUesdPoints = 0;

    private EquipmentCommodityPageEntity _entity;

    private DtaItems _dtaItems;

    /// <summary>
    /// The explicit null means this list must be created before any item is added.
    /// </summary>
    private List<string> _shubetuCollection = null;

    /// <summary>
    /// 料金確認(購入)画面Entity(ソキ専用)
    /// </summary>

    private const string EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO_SOKI = "CallBackShowCalculateSoki";
    /// <summary>
    /// This shares the value 0 with FUNCTION_TYPE_WARIBIKI, so an integer test cannot tell the two
    /// apart.
    /// </summary>
    private const int FUNC_TYPE_NONE = 0;
    /// <summary>
    /// The three button event codes 0, 1 and 2 are distinct, so one integer identifies the pressed
    /// button.
    /// </summary>
    public const int BTN_EVENT_CALCULATE = 0;
    public const int BTN_EVENT_SEAT_SELECTION = 1;
    public const int BTN_EVENT_RETURN_TRAIN_SELECTION = 2;

    /// <summary>
    /// Each button label here is paired with a log text that adds "ボタン押下". For example, "料金を計算する"
    /// pairs with "料金を計算するボタン押下".
    /// </summary>
    public const string OPE_LOG_CALCULATE_STRINGN = "料金を計算する";
    public const string OPE_LOG_NEXT_SEAT_SELECTION_STRING = "座席指定へ進む";
    public const string OPE_LOG_RETURN_TRAIN_SELECTION_STRING = "帰りの列車選択へ進む";
    public const string OPE_LOG_NEXT_SELECTION_STRING = "次へ進む";
    public const string OPE_LOG_CALCULATE_BUTTON = "料金を計算するボタン押下";
    public const string OPE_LOG_NEXT_SEAT_SELECTION_BUTTON = "座席指定へ進むボタン押下";
    public const string OPE_LOG_RETURN_TRAIN_SELECTION_BUTTON = "帰りの列車選択へ進むボタン押下";
    public const string OPE_LOG_NEXT_SELECTION_BUTTON = "次へ進むボタン押下";

    public const string HAZA_KUBUN = "3"; //波座席区分
    public const string ROZA_KUBUN = "1"; //炉座席区分
    public const string AZA_KUBUN = "7"; //座席区分

    public const string FREE_KUBUN = "9";
    /// <summary>
    /// These are two-digit strings, so "1" (NonSmoke) does not equal "01" (SilenceCar) even though
    /// both read as one numerically.
    /// </summary>
    public const string SilenceCar = "01";
    public const string TrainDesk = "02";
    public const string NonSmoke = "1";
    public const string Smoke = "2";
    /// <summary>
    /// Screen kinds run from "0" to "8" as strings, so they cannot be compared as numbers without
    /// parsing.
    /// </summary>
    public const string DTA_SCRSTT_Top = "0"; //DtaScrStt.ScreenKbn == 0の場合はTop（それ以外は、通常申込）
    public const string DTA_SCRSTT_NomalApplication = "1"; //1:通常申込
    public const string DTA_SCRSTT_TicketlessAdvanceReservation = "2"; //2:チケットレス事前予約
    public const string DTA_SCRSTT_Favorite = "3"; //3:お気に入り
    public const string DTA_SCRSTT_UsePoint = "4"; //4:ポイント利用
    public const string DTA_SCRSTT_RideChange = "5"; //5:のりかえ案内
    public const string DTA_SCRSTT_FavoritRegister = "6"; //名前を付けてお気に入りに登録
    public const string DTA_SCRSTT_BasicConditionSetting = "7"; //基本条件設定画面
    public const string DTA_SCRSTT_RideChangeReturnTripOnly = "8"; //復路のみ条件入力


    /// <summary>
    /// Codes "0" to "3" overlap other sets: "1" is also ROZA_KUBUN, NonSmoke and OneWay. A value
    /// therefore has meaning only against the field it came from.
    /// </summary>
    public const string Non = "0"; //なし
    public const string ShinkansenUpgrade = "1"; //新幹線アップグレード
    public const string ShinkansenFreeUse = "2"; //新幹線グリーン無料使用
    public const string LocalLineFreeUse = "3"; //在来線グリーン無料使用

    /// <summary>
    /// 希望申込一覧 第n希望の申込をやめるのテキスト
    /// </summary>
    public const string ORDER_HOPE_BTN_TEXT = "第{0}希望の申込をやめる";

    /// <summary>
    /// 希望申込一覧 変更をやめるのテキスト
    /// </summary>
    public const string ORDER_NO_CHANGE_TEXT = "変更をやめる";

    /// <summary>
    /// The {0} placeholder is filled by string.Format. For example,
    /// string.Format(ORDER_HOPE_LABEL_TEXT, 2) gives "第2希望".
    /// </summary>
    public const string ORDER_HOPE_LABEL_TEXT = "第{0}希望";

    /// <summary>
    /// Here "0" means canceled and "1" means not canceled, so a zero value is not a "no" flag.
    /// </summary>
    public const string DTASCRSTT_DESIREDPROCESSCANCELFLG_CANCELED = "0"; //中止済

    public const string DTASCRSTT_DESIREDPROCESSCANCELFLG_NOCANCEL = "1"; //未キャンセル


    /// <summary>
    /// 希望処理区分：座席指定
    /// </summary>
    public const string KIBOUSYORIKBN_ZASEKISITEI = "0";

    /// <summary>
    /// 希望処理区分：申込
    /// </summary>
    public const string KIBOUSYORIKBN_MOUSIKOMI = "1";


    /// <summary>
    /// 希望処理区分：変更
    /// </summary>
    public const string KIBOUSYORIKBN_HENKOU = "2";

    public const string OneWay = "1"; //片道
    public const string RoundTripOutbound = "2"; //往復（往路）
    public const string RoundTripReturn = "3"; //往復（復路）

    /// <summary>
    /// The same outbound meaning uses "1" here but "2" in RoundTripOutbound. Values from one set
    /// cannot be checked against the other.
    /// </summary>
    public const string NADTIL_ROUND_TRIP_OUT_BOUND = "1"; //往復（往路）
    public const string NADTIL_ROUND_TRIP_RETURN = "2"; //往復（復路）

    /// <summary>
    /// Kept as a string so that the leading zero of "020" is not lost.
    /// </summary>
    public const string PRICE_DISCOUNT_TYPE = "020";

    public const string BACK_TO_DSAJS102 = "検索条件入力画面に戻る";
    public const string BACK_TO_DSAJS104 = "乗車日選択画面に戻る";
    public const string BACK_TO_DSAJS105 = "検索結果画面に戻る";

    public const string CONFIRMED_BUTTON = "確認した";
    /// <summary>
    /// The embedded \n splits the label onto two lines.
    /// </summary>
    public const string START_BROWSER = "えきねっとサイト\n（ブラウザ）を起動する";

    //ポイントサービス用押下ボタン情報
    private const int FUNCTION_TYPE_FACILITY = 1;
    /// <summary>
    /// FUNCTION_TYPE_FACILITY shares the value 1 with FUNCTION_TYPE_CALCULATE, so the two constants
    /// are interchangeable in integer comparisons.
    /// </summary>
    private const int FUNCTION_TYPE_DISCOUNT = 2;

   public const string ERROR_ALL_PRODUCTS_DISABLE = "ERR_AllProductsDisable";
   public const string ERROR_ALL_PRODUCTS_DISABLE_INIT = "ERR_AllProductsDisableInit";
   public const string ERROR_MOBILE_APP_NO_AVAILABLE = "ERR_MobileAppNoAvailable";
   public const string ERROR_MOBILE_APP_NO_AVAILABLE_BROWSER = "ERR_MobileAppNoAvailableBrowser";
   public const string ERROR_NIGHT_RECEPTION = "ERR_NightReception";
   public const string ERROR_NIGHT_RECEPTION2 = "ERR_NightReception2";

    /// <summary>
    /// All ten position identifiers here have distinct values, so any one of them names a single
    /// transition.
    /// </summary>
    private const int PosID_DSAJS107_TO_DSAJS102 = 1102;
    private const int PosID_DSAJS107_TO_DSAJS104 = 1104;
    private const int PosID_DSAJS107_TO_DSAJS105 = 1105;
    private const int PosID_DSAJS107_TO_DSAJS105_ERROR = 107105;
    private const int PosID_DSAJS107_TO_DSAJS105_ERROR_SOKI = 10710501;
    private const int PosID_DSAJS106_VIA_107_TO_DSAJS105 = 106105;
    private const int PosID_DSAJS107_TO_DSAJS108 = 1108;
    private const int PosID_DSAJS107_TO_DSAJS110 = 1110;
    private const int PosID_ERROR112_TO_DSAJS102 = 112102;
    private const int PosID_DSAJS107_TO_BROWSER = 999;

    public const string ANS_CODE_0401 = "0401";

    /// <summary>
    /// This is a half-width katakana character, so a full-width character will not compare equal to
    /// it.
    /// </summary>
    public const string CUPID_HALF_KANA_SE = "ｾ";

    public const string MOID_R = "R";

    /// <summary>
    /// A const string can be null, and equality against it holds only for a null reference.
    /// </summary>
    private const string OTOKYUSYO_FLG_0_DUMMY_GUARD = null;
}
