/*
 * Handles API errors and the back and previous-train actions of the seat map screen, and defines
 * the code values that the class compares against. BusinessErrorHandlingProcess picks popup button
 * text and a close code from DtaScrStt.TransitionParent and the API key, lets the update-button
 * flag override them, then handles AI-006, AI-302 and AI-305 from the error code and DtcIfdata
 * fields. Everything else goes to the base handler. BackProccess resets localDataStore entries and
 * either moves to another screen or reinitialises this one. State is shared through
 * localDataStore, _pushUpdataButtonFlg and two static backups.
 */
using CommunityToolkit.Maui.Core;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM;
using Microsoft.EntityFrameworkCore;
using Mop = Mopups;
using System;
using System.Collections.Generic;
using static ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaRPRute;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using static ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaRCSeat;
using System.Runtime.CompilerServices;
#region ツール未考慮点
#endregion
using ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum;
using static ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum.ApiEnum;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 席位置選択画面のデータバインド用クラスです。
    /// </summary>
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        #region 定義
        /// <summary>
        /// Close code given to the error dialogs when AI-302 fails and the popup offers retry. It
        /// is kept distinct from the screen codes 104, 105 and 107 and from the small codes 1, 4
        /// and 6 that the handler also passes.
        /// </summary>
        private const int PosID_DSAJS108_Retry_Send_AI_KEY_302 = 108302;

        /// <summary>
        /// 列車位置情報「最初の列車」
        /// </summary>
        public const string TRAIN_FIRST = "FIRSTTRAIN";
        /// <summary>
        /// 列車位置情報「最後の列車」
        /// </summary>
        public const string TRAIN_LAST = "LASTTRAIN";
        /// <summary>
        /// 列車位置情報「最初の列車でも最後の列車でもない」
        /// </summary>
        public const string TRAIN_NEITHER_FIRST_NOR_LAST = "CENTERTRAIN";
        /// <summary>
        /// 列車位置情報「一つの列車しかない」
        /// </summary>
        public const string TRAIN_ONLY_ONE = "ONLYONETRAIN";

        /// <summary>
        /// 座席配列 A
        /// </summary>
        public const string SEKI_A = "A";
        /// <summary>
        /// 座席配列 B
        /// </summary>
        public const string SEKI_B = "B";
        /// <summary>
        /// 座席配列 C
        /// </summary>
        public const string SEKI_C = "C";
        /// <summary>
        /// 座席配列 D
        /// </summary>
        public const string SEKI_D = "D";
        /// <summary>
        /// 座席配列 E
        /// </summary>
        public const string SEKI_E = "E";
        /// <summary>
        /// 座席配列 F
        /// </summary>
        public const string SEKI_F = "F";

        /// <summary>
        ///  指定済み
        /// </summary>
        public const string SEAT_STATUS_RESERVED = "1";
        /// <summary>
        /// 未指定未指定
        /// </summary>
        public const string SEAT_STATUS_UNRESERVED = "2";
        /// <summary>
        /// 座席無し
        /// </summary>
        public const string SEAT_STATUS_NO_SEAT = "3";

        /// <summary>
        /// 押下ボタン「戻る」
        /// </summary>
        public const string CLICKED_BUTTON_RETURN = "戻る";
        /// <summary>
        /// 押下ボタン「前の列車へ」
        /// </summary>
        public const string CLICKED_BUTTON_PRIVOUS = "前の列車へ";
        /// <summary>
        /// 押下ボタン「更新」
        /// </summary>
        public const string CLICKED_BUTTON_UPDATE = "更新";
        /// <summary>
        /// 押下ボタン「号車変更」
        /// </summary>
        public const string CLICKED_BUTTON_CHANGE_TRAIN = "号車変更";
        /// <summary>
        /// 押下ボタン「次の列車の座席指定へ/決定」
        /// </summary>
        public const string CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE = "次の列車の座席指定へ/決定";


        /// <summary>
        /// ラベル文言「増」
        /// </summary>
        public const string LABEL_TEXT_ZOU = "増";
        /// <summary>
        /// ラベル文言「号車」
        /// </summary>
        public const string LABEL_TEXT_GOUSYA = "号車";
        /// <summary>
        /// ラベル文言「方面↑」
        /// </summary>
        public const string LABEL_TEXT_HOUMEN_YAJIRUSHI = "方面↑";
        /// <summary>
        /// ラベル文言「方面」
        /// </summary>
        public const string LABEL_TEXT_HOUMEN = "方面";

        /// <summary>
        /// 戻るボタン 戻る
        /// </summary>
        public const string EVENT_PARAM_BTN_BACK = "btnBack";
        /// <summary>
        /// 前の列車へボタン
        /// </summary>
        public const string EVENT_PARAM_BTN_PREVIOUSTRAIN = "btnPreviousTrain";
        /// <summary>
        /// 座席を自動で選ぶボタン
        /// </summary>
        public const string EVENT_PARAM_BTN_AUTOSELECT = "btnAutoSelect";
        /// <summary>
        /// この座席を指定しないボタン
        /// </summary>
        public const string EVENT_PARAM_BTN_UNCHANGESEAT = "btnUnchangeSeat";
        /// <summary>
        /// 号車変更ボタン
        /// </summary>
        public const string EVENT_PARAM_BTN_CARCHANGE = "btnCarChange";
        /// <summary>
        /// 更新ボタン
        /// </summary>
        public const string EVENT_PARAM_BTN_UPDATE = "btnUpdate";
        /// <summary>
        /// 図マークの意味を見るボタン
        /// </summary>
        public const string EVENT_PARAM_BTN_ICONMEANING = "btnIconMeaning";
        /// <summary>
        /// 次の列車の座席指定へ/決定ボタン
        /// </summary>
        public const string EVENT_PARAM_BTN_NEXTORDECISION = "btnNextOrDecision";

        /// <summary>
        /// 業務初期化処理を実行する
        /// </summary>
        public const string EVENT_PARAM_CALL_BUSINESS_INITIALIZATION = "CallBusinessInitializationProcessing";
        /// <summary>
        /// 業務初期化処理を実行する
        /// </summary>
        public const string EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS107 = "CallGetSeatmapInfoFor107";
        /// <summary>
        /// 業務初期化処理を実行する
        /// </summary>
        public const string EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS109 = "CallGetSeatmapInfoFor109";
        /// <summary>
        /// 業務初期化処理を実行する
        /// </summary>
        public const string EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS112 = "CallGetSeatmapInfoFor112";
        /// <summary>
        /// 業務初期化処理を実行する
        /// </summary>
        public const string EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS203 = "CallGetSeatmapInfoFor203";
        /// <summary>
        /// 更新ボタンから業務初期化処理を実行する
        /// </summary>
        public const string EVENT_PARAM_CALL_SEATMAPINFO_FOR_BTNUPDATE = "CallGetSeatmapInfoForBtnUpdate";
        /// <summary>
        /// 早特更新ボタンから業務初期化処理を実行する
        /// </summary>
        public const string EVENT_PARAM_CALL_SEATMAPINFO_FOR_EARLYUPDATE_BTN = "CallGetSeatmapInfoForEarlyUpdateBtn";
        /// <summary>
        /// DSAJS264から業務初期化処理を実行する
        /// </summary>
        public const string EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS264 = "CallGetSeatmapInfoFor264";
        /// <summary>
        /// "早特更新ボタン押下後315"
        /// </summary>
        public const string EVENT_PARAM_CALL_SEATMAPINFO_FOR_EARLYDISPLAY = "CallBackSeatMapInfoProcessing";
 
        /// <summary>
        /// 「戻るボタン押下後 座席配列区分取得処理 を実行する」
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_SEAT_FORMAT = "CallBackZasekiKeishikiProcessing";
        /// <summary>     
        /// ASPErrorException(割り込みエラー)[プッシュ通知]発生時の保留データ取得要求API(AI-006)のエラーコード「1001」
        /// </summary>
        public const string ANS_CODE_0001 = "1001";
        /// <summary>
        /// Compared as-is with DtcIfdata.Cupid in the error handler; together with MOID_R it
        /// identifies the intervention answers with codes 1001 and 1007.
        /// </summary>
        public const string CUPID_HALF_KANA_SE = "ｾ";
        /// <summary>
        /// Paired with MOID_A and ANS_CODE_0803 to recognise the purchase-in-progress answer, which
        /// is absorbed only during a seat change.
        /// </summary>
        public const string CUPID_M = "M";
        public const string MOID_R = "R";
        public const string MOID_A = "A";

        /// <summary> 
        /// 座席指定保留中の情報が存在エラーコード
        /// </summary>
        public const string ANS_CODE_1007 = "1007";
        /// <summary>     
        /// 購入途中券存在エラーコード「0803」
        /// </summary>
        public const string ANS_CODE_0803 = "0803";
        /// Comm.ErrorList.SPAppErrorList.JS108_001_03
        /// <summary>
        /// 「設備・商品選択画面に戻る」
        /// </summary>
        public const string POPUP_BUTTON_STR_BACK_DSAJS107 = "設備・商品選択画面に戻る";
        /// <summary>
        /// 「検索結果画面に戻る」
        /// </summary>
        public const string POPUP_BUTTON_STR_BACK_DSAJS105 = "検索結果画面に戻る";

        /// Comm.ErrorList.SPAppErrorList.JS108_001_04
        /// <summary>
        /// 「ホーム画面に戻る」
        /// </summary>
        public const string POPUP_BUTTON_STR_BACK_MAIN = "ホーム画面に戻る";

        ///"閉じる"
        public const string MSG_CLOSE = "閉じる";
        /// <summary>
        /// Close code given to the 1001 intervention dialog when the operation is in favorite mode
        /// or came from a quick transition, so closing leads to DSAJS107.
        /// </summary>
        public const int CODE_BACK_TO_BACK_DSAJS107 = 107;

        /// <summary>
        /// Default close code of the 1001 intervention dialog, paired with the search-results
        /// button text.
        /// </summary>
        public const int CODE_BACK_TO_BACK_DSAJS105 = 105;

        /// <summary>
        /// Close code used when the parent screen is DSAJS107 in favorite mode, paired with the
        /// date-selection button text.
        /// </summary>
        public const int CODE_BACK_TO_BACK_DSAJS104 = 104;

        /// <summary>
        /// Passed as the home-button code to every timeout, high-load and service-error dialog. It
        /// is also the close code of the 1001 dialog for an increase change made after use has
        /// started.
        /// </summary>
        public const int DEF_HOME_PAGE = 1;
        public const int DEF_OK_PAGE = 2;

        #region 操作ログ記録用
        /// <summary>
        /// 更新ボタン押下
        /// </summary>
        public const string OPE_LOG_BUTTON_UPDATE = "更新ボタン押下";
        /// <summary>
        /// 号車変更ボタン押下
        /// </summary>
        public const string OPE_LOG_BUTTON_CHANGE_TRAIN = "号車変更ボタン押下";
        /// <summary>
        /// 決定ボタン押下
        /// </summary>
        public const string OPE_LOG_BUTTON_DECIDE = "決定ボタン押下";

        /// <summary>
        /// 操作ログ記録用
        /// 更新
        /// </summary>
        public const string LOG_PARA01_UPDATE = "更新";
        /// <summary>
        /// 操作ログ記録用
        /// 号車変更
        /// </summary>
        public const string LOG_PARA01_CHANGE_TRAIN = "号車変更";
        /// <summary>
        /// 操作ログ記録用
        /// 次の列車の座席指定へ
        /// </summary>
        public const string LOG_PARA01_NEXT_TRAIN = "次の列車の座席指定へ";
        /// <summary>
        /// 操作ログ記録用
        /// 決定
        /// </summary>
        public const string LOG_PARA01_DECIDE = "決定";
        #endregion


        /// <summary>
        /// 指定料金非区分：全席空席
        /// </summary>
        public const string SESHUBETU_ALL_FREE_SEAT = "0";
        /// <summary>
        /// 指定料金非区分：混在
        /// </summary>
        public const string SESHUBETU_MIX_SEAT = "1";
        /// <summary>
        /// 指定料金非区分：全席指定
        /// </summary>
        public const string SESHUBETU_NO_FREE_SEAT = "2";
        /// <summary>
        /// 指定料金非区分：空席(全車)
        /// </summary>
        public const string ITEMS_SESHUBETU_FREE = "9";
        /// <summary>
        /// 指定券種分割番号：社用室
        /// </summary>
        public const string ITEMS_SBHUTAI_OFFICESEAT = "02";

        /// <summary>
        /// 操作モード：通常申込み
        /// </summary>
        public const string OPERATION_MODE_NOMAL_APPLICATION = "1";
        /// <summary>
        /// 操作モード：お気に入り
        /// </summary>
        public const string OPERATION_MODE_FAVORITE = "3";
        /// <summary>
        /// 操作モード：ポイント利用
        /// </summary>
        public const string OPERATION_MODE_USE_POINT = "4";
        /// <summary>
        /// 操作モード：乗り換え
        /// </summary>
        public const string OPERATINO_MODE_RIDE_CHANGE = "5";
        /// <summary>
        /// 操作モード：乗り換え・復路のみ
        /// </summary>
        public const string OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY = "8";
        /// <summary>
        /// 片道区分：片道
        /// </summary>
        public const string ONE_WAY = "1";
        /// <summary>
        /// 片道区分：往路
        /// </summary>
        public const string ROUND_TRIP_OUT_BOUND = "2";
        /// <summary>
        /// 片道区分：復路
        /// </summary>
        public const string ROUND_TRIP_RETURN = "3";

        /// <summary>
        /// 変更区分：日付変更
        /// </summary>
        public const string CHANGE_DATE = "1";
        /// <summary>
        /// 変更区分：座席変更
        /// </summary>
        public const string CHANGE_SEAT = "2";
        /// <summary>
        /// 座席変更有無：座席キャンセル
        /// </summary>
        public const string SEAT_CHANGE_CANEL = "0";
        /// <summary>
        /// 座席変更有無：座席変更
        /// </summary>
        public const string SEAT_CHANGED = "1";
        /// <summary>
        /// 座席変更有無：座席変更無し
        /// </summary>
        public const string NO_SEAT_CHANGED = "2";
        /// <summary>
        /// 経路変更有無：経路変更無し
        /// </summary>
        public const string ROUTE_NO_CHANGED = "0";
        /// <summary>
        /// 経路変更有無：経路変更あり
        /// </summary>
        public const string ROUTE_CHANGED = "1";

        /// <summary>
        /// 往復区分：往路利用
        /// </summary>
        public const string TRLIST_ROUND_TRIP_OUT_BOUND = "1";
        /// <summary>
        /// 往復区分：復路利用
        /// </summary>
        public const string TRLIST_ROUND_TRIP_RETURN = "2";

        /// <summary>
        /// 座席図表示フラグ 表示可能
        /// </summary>
        public const string ITEMS_SEATMAP_CAN_NOT_DISPLAY = "0";
        /// <summary>
        /// 座席図表示フラグ 表示不可
        /// </summary>
        public const string ITEMS_SEATMAP_CAN_BE_DISPLAY = "1";

        /// <summary>
        /// 旅行割区分：割引なし（区間是正・早特是正に使用する）
        /// </summary>
        public const string RYOKIWARIKBN_1 = "1";
        /// <summary>
        /// 旅行割区分：指定割
        /// </summary>
        public const string RYOKIWARIKBN_2 = "2";
        /// <summary>
        /// 旅行割区分：早特
        /// </summary>
        public const string RYOKIWARIKBN_3 = "3";
        /// <summary>
        /// 旅行割区分：区間（III）
        /// </summary>
        public const string RYOKIWARIKBN_4 = "4";
        /// <summary>
        /// 旅行割区分：区間（IV）
        /// </summary>
        public const string RYOKIWARIKBN_5 = "5";
        /// <summary>
        /// 旅行割区分：往復
        /// </summary>
        public const string RYOKIWARIKBN_6 = "6";
        /// <summary>
        /// 旅行割区分：区間（II）＋往復
        /// </summary>
        public const string RYOKIWARIKBN_7 = "7";
        /// <summary>
        /// 旅行割区分：区間（C5-II）
        /// </summary>
        public const string RYOKIWARIKBN_8 = "8";
        /// <summary>
        /// 旅行割区分：区間（C5-II）＋往復
        /// </summary>
        public const string RYOKIWARIKBN_9 = "9";

        /// <summary>
        /// 大人及び子供商品区分：小人
        /// </summary>
        public const string OTOKYUSYOKBN_MIDDLE = "1";
        /// <summary>
        /// 大人及び子供商品区分：準大人
        /// </summary>
        public const string OTOKYUSYOKBN_ZIPANGU = "2";

        /// <summary>
        /// 往復判定依頼_表示フラグ：往路利用
        /// </summary>
        public const string NADTIL_ROUND_TRIP_OUT_BOUND = "1";
        /// <summary>
        /// 往復判定依頼_表示フラグ：復路利用
        /// </summary>
        public const string NADTIL_ROUND_TRIP_RETURN = "2";

        /// <summary>
        /// 方向変更指示：上り
        /// </summary>
        public const string NADTIL_UP = "1";
        /// <summary>
        /// 方向変更指示：下り
        /// </summary>
        public const string NADTIL_DOWN = "2";

        /// <summary>
        /// 特段メッセージ表示用文言取得可否：取得不要
        /// </summary>
        public const string TOKUDANE_0 = "0";
        /// <summary>
        /// 特段メッセージ表示用文言取得可否：「区間ではありません」のみ取得可能
        /// </summary>
        public const string TOKUDANE_1 = "1";
        /// <summary>
        /// 特段メッセージ表示用文言取得可否：「区間増結です」のみ取得可能
        /// </summary>
        public const string TOKUDANE_2 = "2";
        /// <summary>
        /// 特段メッセージ表示用文言取得可否：「区間ではありません」と「区間増結です」取得可能
        /// </summary>
        public const string TOKUDANE_3 = "3";
        /// <summary>
        /// 特段メッセージ表示用文言取得可否：「区間ではありません」と「区間増結です」取得可能
        /// </summary>
        public const string TOKUDANE_4 = "4";
        ///<summary>
        /// 慣行列車名.紙きっぷ
        ///</summary>
        public const string PAPER_TICKET = "1";
        ///<summary>
        /// 慣行列車名.新幹線eチケット
        ///</summary>
        public const string BULLET_TRAIN_E_TICKET = "2";
        ///<summary>
        /// 慣行列車名.在来線特急券レス
        ///</summary>
        public const string CONVENTIONAL_EXPRESS_TICKETLESS = "3";
        /// <summary>
        ///  慣行列車名.QR券
        /// </summary>
        public const string QR_TICKET = "4";
        #region RSRUTE
        /// <summary>
        /// 往復判定_往路
        ///</summary>
        public const string RSRUTE_OUTBOUND = "1";
        ///<summary>
        /// 往復判定_復路
        ///</summary>
        public const string RSRUTE_RUTURN = "2";

        /// <summary>
        /// 分割区分_指定席
        /// </summary>
        public const string RSRUTE_FREE = "1";

        /// <summary>
        /// 慣行列車名_QR券
        /// </summary>
        public const string RSRUTE_QR_TICKET = "1";

        /// <summary>
        /// 再試行区分_往路
        /// </summary>
        public const string RSRUTE_KAITASHI_OUTBOUND = "1";

        /// <summary>
        /// 再試行区分_復路
        /// </summary>
        public const string RSRUTE_KAITASHI_RETURN = "2";

        /// <summary>
        /// 開始経路区分_片道
        /// </summary>
        public const string KAISHI_ONEWAY = "1";

        /// <summary>
        /// 開始経路区分_往路
        /// </summary>
        public const string KAISHI_OUTBOUND = "2";

        /// <summary>
        /// 開始経路区分_復路
        /// </summary>
        public const string KAISHI_RETURN = "3";
        #endregion
        #region 
        /// <summary>
        /// 区間是正有無_区間是正無し
        /// </summary>
        public const string PHRSLT_NO_SECTION_CHANGE = "1";
        /// <summary>
        /// 区間是正有無_空席区間あり短縮
        /// </summary>
        public const string PHRSLT_SECTION_SHORTENING = "2";

        /// <summary>
        /// 分割区間内・座席区分.同一区間内で座席を変更した場合
        /// </summary>
        public const bool PHRSLT_CHANGE_IN_SAME_SECTION = true;
        /// <summary>
        /// 分割区間内・座席区分.座席未指定または同一区間内でない場合
        /// </summary>
        public const bool PHRSLT_NOT_CHANGE_OR_SAME_SECTION = false;
        #endregion
        #region RSRSLT
        /// <summary>
        /// 往復判定_往路
        /// </summary>
        public const string RSRSLT_OUTBOUND = "1";
        /// <summary>
        /// 往復判定_復路
        /// </summary>
        public const string RSRSLT_RUTURN = "2";
        #endregion
        #region RCSeat往復判定
        ///<summary>
        /// 往復判定_往復
        ///</summary>
        public const string RCSEAT_ONE_WAY = "1";
        ///<summary>
        /// 往復判定_片道
        ///</summary>
        public const string RCSEAT_RETURN = "2";
        #endregion

        #region 座席配列


        /// <summary>
        /// 座席配列 
        /// 1列座席
        /// </summary>
        public const string SEAT_TYPE_ONE_SEAT = "01";

        /// <summary>
        /// 座席配列 
        /// 2列座席  
        /// </summary>
        public const string SEAT_TYPE_TWO_SEATS = "02";

        /// <summary>
        /// 座席配列 
        /// 3列座席 
        /// </summary>
        public const string SEAT_TYPE_THREE_SEATS = "03";

        /// <summary>
        /// 座席配列 
        /// 4列座席 
        /// </summary>
        public const string SEAT_TYPE_FOUR_SEATS = "04";

        /// <summary>
        /// 座席配列 
        /// 5列座席 
        /// </summary>
        public const string SEAT_TYPE_FIVE_SEATS = "05";

        /// <summary>
        /// 座席配列 
        /// 6列座席 
        /// </summary>
        public const string SEAT_TYPE_SIX_SEATS = "06";

        /// <summary>
        /// 座席配列 
        /// 特別車4列座席 
        /// </summary>
        public const string SEAT_TYPE_SPECIAL_FOUR_SEATS = "11";

        /// <summary>
        /// 座席配列 
        /// 特別車3列座席 
        /// </summary>
        public const string SEAT_TYPE_SPECIAL_THREE_SEATS = "13";

        #endregion

        #region  座席配列区分

        /// <summary>
        /// 座席配列区分 ：指定なし
        /// </summary>
        public const string ZASEKIHAIRETU_NONE = "00";

        /// <summary>
        /// 座席配列区分 ：A席B席を指定
        /// </summary>
        public const string ZASEKIHAIRETU_AB = "01";

        /// <summary>
        /// 座席配列区分 ：A席B席C席を指定
        /// </summary>
        public const string ZASEKIHAIRETU_ABC = "02";

        /// <summary>
        /// 座席配列区分 ：A席C席を指定
        /// </summary>
        public const string ZASEKIHAIRETU_AC = "03";

        /// <summary>
        /// 座席配列区分 ：B席C席を指定
        /// </summary>
        public const string ZASEKIHAIRETU_BC = "04";

        /// <summary>
        /// 座席配列区分 ：B席D席を指定
        /// </summary>
        public const string ZASEKIHAIRETU_BD = "05";

        /// <summary>
        /// 座席配列区分 ：C席D席を指定
        /// </summary>
        public const string ZASEKIHAIRETU_CD = "06";

        #endregion

        #region 0：反転なし、1：反転あり
        /// <summary>
        /// 0：反転なし
        /// </summary>
        public const string PARTIAL_SECTION_REVERSE_FLAG_FLASE = "0";

        /// <summary>
        /// 1：反転あり
        /// </summary>
        public const string PARTIAL_SECTION_REVERSE_FLAG_TRUE = "1";
        #endregion

        #region  車内窓側掲示ステッカー
        /// <summary>
        /// 進行方向左向き
        /// </summary>
        public const string JRT_SINKOHOKO_SHINKOHOKOLEFT = "10";

        /// <summary>
        /// 進行方向右向き
        /// </summary>
        public const string JRT_SINKOHOKO_SHINKOHOKORIGHT = "01";

        /// <summary>
        ///  該当の
        /// </summary>
        public const string JRT_ZOHYOUJI_ZOHYOJIZOKETSUGOSHADENAI = "0";
        public const string JRT_ZOHYOUJI_ZOHYOJIZOKETSUGOSHADEARU = "1";
        #endregion

        #region 座席設備
        /// <summary>
        /// 00：設備なし
        /// </summary>
        public const string FACILITIES_00 = "00";

        /// <summary>
        /// 01：グリーン車
        /// </summary>
        public const string FACILITIES_01 = "01";

        /// <summary>
        /// 02：バリアフリー対応座席
        /// </summary>
        public const string FACILITIES_02 = "02";

        /// <summary>
        /// 03：セミコンパートメント
        /// </summary>
        public const string FACILITIES_03 = "03";

        /// <summary>
        /// 04：コンパートメント
        /// </summary>
        public const string FACILITIES_04 = "04";

        /// <summary>
        /// 05：特大荷物スペース付き座席
        /// </summary>
        public const string FACILITIES_05 = "05";

        /// <summary>
        /// 06：びゅうコンパートメント
        /// </summary>
        public const string FACILITIES_06 = "06";

        /// <summary>
        /// ALL：建物全体
        /// </summary>
        public const string FACILITIES_10 = "10";

        /// <summary>
        /// 00：設備なし時の設備画像
        /// </summary>
        public const string FACILITIES_IMAGE_00 = "";

        /// <summary>
        /// 01：グリーン車時の設備画像
        /// </summary>
        public const string FACILITIES_IMAGE_01 = "facImg01.png";

        /// <summary>
        /// 02：バリアフリー対応座席時の設備画像
        /// </summary>
        public const string FACILITIES_IMAGE_02 = "facImg02.png";

        /// <summary>
        /// 03：セミコンパートメント時の設備画像
        /// </summary>
        public const string FACILITIES_IMAGE_03 = "facImg03.png";

        /// <summary>
        /// 04：コンパートメント時の設備画像
        /// </summary>
        public const string FACILITIES_IMAGE_04 = "facImg04.png";

        /// <summary>
        /// 05：特大荷物スペース付き座席時の設備画像
        /// </summary>
        public const string FACILITIES_IMAGE_05 = "facImg05.png";

        /// <summary>
        /// 06：びゅうコンパートメント時の設備画像
        /// </summary>
        public const string FACILITIES_IMAGE_06 = "facImg06.png";

        /// <summary>
        /// ALL：建物全体時の設備画像
        /// </summary>
        public const string FACILITIES_IMAGE_10 = "facImg10.png";

        #endregion

        #region 反転情報

        /// <summary>
        /// 0：反転なし
        /// </summary>
        public const string NO_REVERSAL = "0";

        /// <summary>
        /// 1：反転あり
        /// </summary>
        public const string REVERSAL = "1";

        /// <summary>
        /// 0：A～D
        /// </summary>
        public const string AD_SEAT = "0";

        /// <summary>
        /// 1：A～B
        /// </summary>
        public const string AB_SEAT = "1";

        /// <summary>
        /// 指定不可ブロック方向表示の反転なし
        /// </summary>
        public const string BLOCK_GYAKU_0 = "0";
        /// <summary>
        /// 指定不可ブロック方向表示の反転あり
        /// </summary>
        public const string BLOCK_GYAKU_1 = "1";

        /// <summary>
        /// 情報更新区分 : 乗継駅到着時
        /// </summary>
        public const string JOSHA_HENKO_KBN_1 = "1";

        /// <summary>
        /// 情報更新区分 : 列車運行状況情報受信時への表示変更
        /// </summary>
        public const string JOSHA_HENKO_KBN_2 = "2";
        #endregion

        #region 解体詰混在列号車時のみ設定
        /// <summary>
        /// 解体詰以外の号車
        /// </summary>
        public const string KAITASHI_OFUKUKBN_1 = "1";
        #endregion
        private SeatMapPageModel ModelInstance;
        /// <summary>
        /// When true, the error handler replaces the parent-based button with "close" and code 4.
        /// The timeout, high-load and abnormal-answer paths reset it before showing their dialog,
        /// so the next error falls back to the parent-based button.
        /// </summary>
        public bool _pushUpdataButtonFlg = false;
        /// <summary>
        /// Static, so one backup is shared by every instance of the view model.
        /// BeforeBackTo112Or172 writes it back to the store and then sets it to null, so a second
        /// restore with no new backup stores null.
        /// </summary>
        static DtaRPRute _bkDtaRPRute;
        /// <summary>
        /// Restored together with _bkDtaRPRute and cleared in the same step. The two backups are
        /// always reset as a pair.
        /// </summary>
        static DtaRCSeat? _bkDtaRCSeat;
        private bool _isScrollToStart;
        #endregion
        /// <summary>
        /// 業務エラー特別対応。
        /// このイベントの呼び出し元は共通ライブラリとなり、共通ライブラリに業務の概念を挿入できないため、本メソッドから呼び出す。
        /// </summary>
        protected override async void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {

            // 業務側で指定した、共通スキーマに依存しない付加情報を取り出す
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 戻るボタンのテキスト(ポップアップ押下時)
            string strBackBtn_Text = string.Empty;
            // 戻るボタンの処理コード
            int ErrOnCloseCode = 0;

            // Chooses the popup back text and close code from the screen that led here. A parent
            // not listed below keeps empty text and code 0. For example, parent DSAJS107 in
            // favorite mode ("3") gives the date-selection text with code 104. In any other mode,
            // DSAJS107 gives the DSAJS107 text with code 0.
            if ("DSAJS107" == dtaScrStt.TransitionParent)
            {
                if (OPERATION_MODE_FAVORITE == dtaScrStt.OperationMode)
                {

                    // Favorite mode returns past DSAJS107 to the date-selection screen, so the
                    // code is 104 rather than 107.
                    strBackBtn_Text = "乗車日選択画面に戻る";
                    ErrOnCloseCode = CODE_BACK_TO_BACK_DSAJS104;

                }
                else
                {
                    // Only the text is set here; the close code stays 0.
                    strBackBtn_Text = POPUP_BUTTON_STR_BACK_DSAJS107;
                }
            }
            else if ("DSAJS167" == dtaScrStt.TransitionParent)
            {
                // DSAJS167 shares the DSAJS107 back text.
                strBackBtn_Text = POPUP_BUTTON_STR_BACK_DSAJS107;
            }
            else if ("DSAJS203" == dtaScrStt.TransitionParent)
            {
                // Only the text changes for DSAJS203; the close code stays 0.
                strBackBtn_Text = "変更内容選択画面に戻る";
            }
            else if ("DSAJS112" == dtaScrStt.TransitionParent)
            {
                // 再試行ボタンのテキスト
                strBackBtn_Text = "再試行";
                // For DSAJS112, an AI-006 failure closes with code 6 and an AI-302 failure closes
                // with the retry position ID. Any other key keeps code 0 but still shows "retry".
                if (aApiKey == "AI-006")
                {
                    ErrOnCloseCode = 6;
                }
                else if (aApiKey == "AI-302")
                {
                    ErrOnCloseCode = PosID_DSAJS108_Retry_Send_AI_KEY_302;
                }
            }
            else if ("DSAJS172" == dtaScrStt.TransitionParent)
            {
                // 再試行ボタンのテキスト
                strBackBtn_Text = "再試行";
                // Same key-to-code mapping as the DSAJS112 branch, applied when the parent is
                // DSAJS172.
                if (aApiKey == "AI-006")
                {
                    ErrOnCloseCode = 6;
                }
                else if (aApiKey == "AI-302")
                {
                    ErrOnCloseCode = PosID_DSAJS108_Retry_Send_AI_KEY_302;
                }

            }
            else if ("DSAJS109" == dtaScrStt.TransitionParent)
            {
                strBackBtn_Text = "号車選択画面に戻る";
            }
            else if ("DSAJS108" == dtaScrStt.TransitionParent)
            {
                // When this screen is its own parent, only an AI-302 failure sets a button. Any
                // other key leaves the text empty and the code 0.
                if (aApiKey == "AI-302")
                {
                    // 再試行ボタンのテキスト
                    strBackBtn_Text = "再試行";
                    // 戻る先
                    ErrOnCloseCode = PosID_DSAJS108_Retry_Send_AI_KEY_302;
                }
            }
            else if ("DSAJS264" == dtaScrStt.TransitionParent)
            {
                // Only the text is set for DSAJS264; the close code stays 0.
                strBackBtn_Text = "列車変更画面に戻る";
            }

            // Checked after the parent choice, so a pending update press always wins. The popup
            // shows "close" with code 4 whatever the parent was.
            if (_pushUpdataButtonFlg == true)
            {
                // 「閉じる」ボタンのテキスト
                strBackBtn_Text = MSG_CLOSE;
                // 「閉じる」ボタンの遷移先
                ErrOnCloseCode = 4;
            }
            // Only these three API keys get screen-specific handling. Every other key goes to the
            // base handler at the default case.
            switch (aApiKey)
            {
                case "AI-006":
                case "AI-302":
                case "AI-305":

                    // Timeout, congestion and retry-limit errors each get their own dialog.
                    // ErrorResponse is examined further, and any other code goes to the base
                    // handler.
                    switch (aWebApiErrorCode)
                    {
                        case (int)ApiErrorCode.Timeout: // API処理遅延・タイムアウト
                            // フラグ退避
                            if (_pushUpdataButtonFlg == true)
                            {
                                _pushUpdataButtonFlg = false;
                            }
                            // Each dialog gets the back text and code chosen above, plus the "back
                            // to home" button with DEF_HOME_PAGE as its second choice.
                            this.BusinessErrornDialog_TimeOut(strBackBtn_Text, POPUP_BUTTON_STR_BACK_MAIN, ErrOnCloseCode, DEF_HOME_PAGE);
                            break;
                        // Same pattern as the timeout case: reset the update flag, then show the
                        // congestion dialog.
                        case (int)ApiErrorCode.UtsException:  //API処理輻輳
                            // フラグ退避
                            if (_pushUpdataButtonFlg == true)
                            {
                                _pushUpdataButtonFlg = false;
                            }
                            this.BusinessErrornDialog_HighLoad(strBackBtn_Text, POPUP_BUTTON_STR_BACK_MAIN, ErrOnCloseCode, DEF_HOME_PAGE);
                            break;
                        // Retry-limit case of congestion: reset the update flag, then show the
                        // high-load error dialog.
                        case (int)ApiErrorCode.AppCmnException:  //輻輳状態リトライ。回数上限の場合
                            // フラグ退避
                            if (_pushUpdataButtonFlg == true)
                            {
                                _pushUpdataButtonFlg = false;
                            }
                            this.BusinessErrornDialog_HighLoadError(strBackBtn_Text, POPUP_BUTTON_STR_BACK_MAIN, ErrOnCloseCode, DEF_HOME_PAGE);
                            break;
                        // The answer stored by the API layer is checked in this order. First, an
                        // AI-305 intervention answer returns at once. Next come intervention
                        // answer 1001, intervention answer 1007 and an abnormal answer. Last is
                        // purchase-in-progress 0803, and anything else goes to the base handler.
                        // Only the first match runs. Answer 1007 shows no dialog: during an
                        // early-reservation change it restores the backup, then
                        // SetDataStoreDSAJS108 runs.
                        case (int)ApiErrorCode.ErrorResponse:  //正常応答受信だが処理異常。
                                                               //返却値を取得
                            DtcIfdata dtc = localDataStore.GetDataStore<DtcIfdata>();
                            //処理異常の「介在」エラー。
                            if (aApiKey == "AI-305" && dtc.Ans == ((int)Response.Medium).ToString())
                            {
                                //早特の場合
                                if (this.IsEarlyReservationChange() == true)
                                {
                                    // 早特更新用に保存しているデータストアを復元
                                    PostProcessingAI305AndAI302();

                                    // 座席配列区分取得処理を実行する
                                    await CallBackZasekiKeishikiProcessing();
                                }

                                // Returning here skips the checks below for every AI-305
                                // intervention answer. Outside an early-reservation change this
                                // means no dialog and no recovery at all.
                                return;
                            }

                            //処理異常の「介在」エラーのAI-006、1001、Response;RE(介在回答)の場合
                            if (dtc.Ans == ((int)Response.Medium).ToString() &&
                                dtc.Cupid == CUPID_HALF_KANA_SE &&
                                dtc.Moid == MOID_R &&
                                dtc.AnsCode == ANS_CODE_0001 //ASPErrorException(割り込みエラー)[プッシュ通知]発生時の保留データ取得要求API(AI-006)のエラーコード「1001」
                                )
                            {
                                // Records this screen as the parent in the same DtaScrStt instance
                                // that is written back to the store before the dialog opens.
                                dtaScrStt.TransitionParent = "DSAJS108";

                                // On the return leg of a round trip, DtaSokiVacCond is replaced by
                                // DeepCopy of the saved ObSokiVacCond. The value read just before
                                // is discarded.
                                if (dtaScrStt.ReservationKbn == ROUND_TRIP_RETURN)
                                {
                                    DtaSokiVacCond dtaSokiVacCondTmp;
                                    dtaSokiVacCondTmp = localDataStore.GetDataStore<DtaSokiVacCond>();
                                    dtaSokiVacCondTmp = localDataStore.GetDataStore<DtaObSokiVacCond>().ObSokiVacCond.DeepCopy<DtaSokiVacCond>();
                                    localDataStore.SetDataStore<DtaSokiVacCond>(dtaSokiVacCondTmp);
                                }
                                // Unless the mode is favorite or the operation code is 6701,
                                // DtaPHCond is reset from the saved outbound condition (one-way
                                // "1" or outbound "2") or the return condition ("3"). For any
                                // other RoundTripKbn, the value just read is stored back
                                // unchanged.
                                if (OPERATION_MODE_FAVORITE != dtaScrStt.OperationMode && "6701" != dtc.OpCode)
                                {
                                    DtaPHCond dtaPHCondTmp;
                                    dtaPHCondTmp = localDataStore.GetDataStore<DtaPHCond>();
                                    if (dtaScrStt.RoundTripKbn == ONE_WAY ||
                                        dtaScrStt.RoundTripKbn == ROUND_TRIP_OUT_BOUND)//往復判定
                                    {
                                        dtaPHCondTmp = localDataStore.GetDataStore<DtaOBCond>().Obcond.DeepCopy<DtaPHCond>();
                                    }
                                    else if (dtaScrStt.RoundTripKbn == ROUND_TRIP_RETURN)
                                    {
                                        dtaPHCondTmp = localDataStore.GetDataStore<DtaRTCond>().Rtcond.DeepCopy<DtaPHCond>();
                                    }

                                    localDataStore.SetDataStore<DtaPHCond>(dtaPHCondTmp);
                                }

                                // The message ID is derived from the current DtcIfdata and mapped
                                // through CommentSetting to a comment code and its text. A
                                // non-empty screen-specific comment for that ID replaces the text.
                                String? messageId = MessageIdGeneratorCode(localDataStore.GetDataStore<DtcIfdata>());
                                var commentcode = MessageIdGenerator.GenerateKey(messageId);
                                var commstore = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(commentcode);
                                string comment_JS108 = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commstore);

                                var commentContainScreenId = GetCommentContainScreenId(messageId);
                                if (!string.IsNullOrEmpty(commentContainScreenId))
                                {
                                    comment_JS108 = commentContainScreenId;
                                }

                                // 戻るボタンのテキスト
                                string strBackBtn_Text_Home = POPUP_BUTTON_STR_BACK_DSAJS105;
                                // Default for this dialog: back to search results with code 105,
                                // unless one of the cases below applies.
                                int ErrOnCloseCode_Ex = CODE_BACK_TO_BACK_DSAJS105;

                                //お気に入り、またはクイック遷移からの場合は、設備・商品選択画面に戻るボタンにする。
                                if (dtaScrStt.OperationMode == OPERATION_MODE_FAVORITE || !string.IsNullOrEmpty(dtaScrStt.QuickSeniId))
                                {
                                    // Forcing favorite mode here also changes later behaviour. The
                                    // saved DtaScrStt makes BackProccess take its favorite branch
                                    // afterwards.
                                    dtaScrStt.OperationMode = OPERATION_MODE_FAVORITE;
                                    strBackBtn_Text_Home = POPUP_BUTTON_STR_BACK_DSAJS107;
                                    ErrOnCloseCode_Ex = CODE_BACK_TO_BACK_DSAJS107;
                                }
                                else
                                {
                                    //「ホーム画面に戻る」ボタンを表示するケースの条件
                                    // ・增結変更、かつ利用開始後変更
                                    if (
                                          localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2 &&
                                          localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1"
                                    )
                                    {
                                        // Applies only when JoshahenkoKbn is "2" and
                                        // ChangeAfterStartUseFlg is "1". These flags are read from
                                        // the store, not from the local dtaScrStt, which is saved
                                        // only after this check.
                                        strBackBtn_Text_Home = POPUP_BUTTON_STR_BACK_MAIN;
                                        ErrOnCloseCode_Ex = DEF_HOME_PAGE;
                                    }
                                }

                                // 遷移先を退避
                                localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
                                // エラーポップ
                                await this.AfteConfirmationReturnToHOMEDialogDisplay(comment_JS108, messageId, strBackBtn_Text_Home, ErrOnCloseCode_Ex);
                            }


                            //処理異常の「介在」エラーのAI-006、1007、Response;RE(介在回答)の場合
                            else if (dtc.Ans == ((int)Response.Medium).ToString() &&
                                dtc.Cupid == CUPID_HALF_KANA_SE &&
                                dtc.Moid == MOID_R &&
                                dtc.AnsCode == ANS_CODE_1007
                                )
                            {
                                //早特の場合
                                if (this.IsEarlyReservationChange() == true)
                                {
                                    // データバックアップの取得
                                    PostProcessingAI305AndAI302();
                                }

                                // データストア設定
                                this.SetDataStoreDSAJS108();
                            }
                            else if (dtc.Ans == ((int)Response.Abnormal).ToString())//異常
                            {
                                // Abnormal answer: reset the update flag, then show the
                                // ticket-service error dialog with the parent-based button and the
                                // home button.
                                if (_pushUpdataButtonFlg == true)
                                {
                                    _pushUpdataButtonFlg = false;
                                }

                                // 代替処理結果なし戻る失敗時
                                BusinessErrornDialog_JRTicketServiceError(strBackBtn_Text, POPUP_BUTTON_STR_BACK_MAIN, ErrOnCloseCode, DEF_HOME_PAGE);
                            }
                            else if (
                                dtc.Ans == ((int)Response.Medium).ToString() &&
                                dtc.Cupid == CUPID_M &&
                                dtc.Moid == MOID_A &&
                                dtc.AnsCode == ANS_CODE_0803
                                )
                            {
                                // During a seat change, the purchase-in-progress answer is
                                // absorbed by overwriting the seat assignment through
                                // SetDataStoreDSAJS108, with no popup. Otherwise the base handler
                                // reports it.
                                if (this.IsChangeSeat() == true)
                                {
                                    // 座席指定を、空席で上書き
                                    this.SetDataStoreDSAJS108();
                                }
                                else
                                {
                                    // Not a seat change, so the base handler reports the
                                    // purchase-in-progress answer.
                                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                }
                            }
                            else //上記以外の処理異常の場合、予期しないエラー
                            {
                                // Any ErrorResponse answer not matched above is handled by the
                                // base class.
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            }
                            break;
                        default:
                            // Error codes other than timeout, congestion, retry limit and
                            // ErrorResponse are left to the base handler.
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }

                    break;

                default:
                    // API keys other than AI-006, AI-302 and AI-305 get no screen-specific
                    // handling.
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }

        }

        /// <summary>
        /// 戻る処理
        /// </summary>
        public void BackProccess()
        { 
            // ①早特購入で利用開始後変更可能経路のため、「区間是正あり、差分なし」の場合 or 「空席区間短縮」の場合
            //   設備・商品選択画面(DSAJS107)の操作モード「0:通常購入」で遷移する   
            if (this.IsEarlyReservationChange() == true)
            {
                // Early-reservation change always leaves for DSAJS107. The transition data is set
                // first, then the early-reservation, IQStmp and STMap stores are reset, then the
                // screen moves.
                this.SetScrSttTransionDtaTo107();
                this.BeforeBackTo107();
                this.MoveTo107();
            }
            else
            {
                // Replaced with a new instance before any branch runs, so the next screen or
                // reinitialisation does not see the last API answer.
                localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
                // Only TRAIN_FIRST or TRAIN_ONLY_ONE means leaving this screen. For a later train,
                // "back" reloads this screen with the previous train by recording the press and
                // calling SeatMapReInitialization.
                string sectionInfo = this.JudgeSectionInfoPosition();

                // Ride-change modes "5" and "8" branch on JoshahenkoKbn. A value other than "1" or
                // "2" performs no action, so the press does nothing.
                if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
                {
                    //增结变更按下戻る的情况
                    if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2)
                    {
                        //增結変更かつ利用開始後変更の場合、変更内容選択画面へ戻る
                        //※区間是正有無は「2」（空席区間短縮）の場合は利用開始後変更不可。
                        if (localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1")
                        {
                            // After-start increase change goes to DSAJS264 and returns at once,
                            // before the position checks and the JoshahenkoKbn "1" check below.
                            this.SetTransionParent();
                            BeforeBackTo203Or264();
                            this.MoveTo264();
                            return;
                        }
                        //座席周りの情報はクリア
                        if (sectionInfo == TRAIN_FIRST || sectionInfo == TRAIN_ONLY_ONE)
                        {
                            //最初の列車で戻る時はすべての座席周りの情報はクリア
                            localDataStore.SetDataStore<DtaRCSeat>(new DtaRCSeat());
                            // First or only train: both seat-related stores are emptied before
                            // moving to DSAJS203, so that screen starts without a seat choice.
                            localDataStore.SetDataStore<DtaRPRute>(new DtaRPRute());
                            this.SetTransionParent();
                            BeforeBackTo203Or264();
                            //変更内容選択画面へ
                            this.MoveTo203();
                        }
                        else
                        {
                            //増結変更の回数を初期化

                            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                            // With operation code 6701, DtaRPRute is rebuilt from the train list
                            // and a single section made by SetRPRuteSection(null). Otherwise the
                            // seat data is reset through SetDtaRCSeat.
                            if (dtaNadtil is not null && dtaNadtil.OpCode == "6701")
                            {
                                List<RPRuteSection> sectionList = new List<RPRuteSection>();
                                sectionList.Add(this.SetRPRuteSection(null));

                                this.SetRPRute(GetDtaTRList(), sectionList);
                            }
                            else
                            {
                                this.SetDtaRCSeat();
                            }
                            // The back press is recorded in DtaScrStt before reinitialising, so
                            // the reloaded screen can tell it was entered by "back".
                            this.SetScrSttBeforeTransitionTo108(CLICKED_BUTTON_RETURN);

                            //画面再起動＆再初期化
                            this.SeatMapReInitialization();
                        }
                    }
                    //ケース3：增結変更しない場合
                    if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_1)
                    {
                        // No increase change and first or only train: the route, plan and map
                        // stores are cleared, then QR tickets go to DSAJS167 and all others to
                        // DSAJS107.
                        if (sectionInfo == TRAIN_FIRST || sectionInfo == TRAIN_ONLY_ONE)
                        {
                            // The stores are reset before TicketType is read again below; the
                            // route stores cleared here do not include DtaScrStt.
                            this.BeforeBackTo107Or167();
                            //発券方法をみて、QR、QR以外、「戻る」後の遷移を分岐
                            if (localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
                            {
                                // TicketType equal to RSRUTE_QR_TICKET ("1") selects the QR
                                // confirmation screen.
                                this.MoveTo167();
                            }
                            else
                            {
                                this.MoveTo107();
                            }

                            // Returning avoids falling into the reinitialisation steps meant for
                            // later trains.
                            return;
                        }

                        //座席周りの情報はクリア
                        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

                        // Same 6701 split as the increase-change branch: rebuild DtaRPRute from
                        // one section, or reset the seat data.
                        if (dtaNadtil is not null && dtaNadtil.OpCode == "6701")
                        {
                            List<RPRuteSection> sectionList = new List<RPRuteSection>();
                            sectionList.Add(this.SetRPRuteSection(null));

                            this.SetRPRute(GetDtaTRList(), sectionList);
                        }
                        else
                        {
                            this.SetDtaRCSeat();
                        }

                        // Recording the press and reinitialising reloads this screen for the
                        // previous train instead of leaving it.
                        this.SetScrSttBeforeTransitionTo108(CLICKED_BUTTON_RETURN);

                        //画面再起動＆再初期化
                        this.SeatMapReInitialization();
                        // Ends the ride-change path; nothing else in the method runs afterwards.
                        return;
                    }
                }
                else if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATION_MODE_FAVORITE)
                {
                    //座席周りの情報はクリア
                    if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == NO_SEAT_CHANGED)
                    {
                        // Favorite mode with no seat change: both route stores are emptied before
                        // returning to DSAJS104.
                        localDataStore.SetDataStore<DtaRSRute>(new DtaRSRute());
                        localDataStore.SetDataStore<DtaRPRute>(new DtaRPRute());
                        this.SetTransionParent();
                        // Clears IQStmp and STMap, the same pair cleared before DSAJS203 and
                        // DSAJS264.
                        BeforeBackTo104();
                        //お気に入り検索画面へ
                        this.MoveTo104();
                    }
                    // This is a separate check, not an else, and it reads the stored value again.
                    // SeetChangeKbn "0" (seat cancel) matches neither check, so nothing happens.
                    if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == SEAT_CHANGED)
                    {
                        // Restores the seat and route backups before returning to the favorite
                        // confirmation screen.
                        this.BeforeBackTo112Or172();
                        //お気に入り確認画面へ戻る
                        this.MoveTo112();
                    }
                }
                else
                {
                    // Normal purchase with no seat change: first or only train leaves for DSAJS107
                    // or DSAJS167 by ticket type. A later train reloads this screen.
                    if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == NO_SEAT_CHANGED)
                    {
                        // Same first-or-only test as the ride-change branch; here it decides
                        // between leaving the screen and stepping back one train.
                        if (sectionInfo == TRAIN_FIRST || sectionInfo == TRAIN_ONLY_ONE)
                        {
                            this.BeforeBackTo107Or167();
                            //発券方法をみて、QR、QR以外、戻る後の遷移を分岐
                            if (localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
                            {
                                // QR ticket type goes to DSAJS167.
                                this.MoveTo167();
                            }
                            else
                            {
                                // Non-QR ticket types go to DSAJS107.
                                this.MoveTo107();
                            }

                            // Stops here so the later-train reload below does not also run.
                            return;
                        }
                        //座席周りの情報はクリア
                        bool ticketTypeIsQR = localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET;
                        // Later train: the route data is updated with the QR flag computed just
                        // above, before the press is recorded and the screen reloads.
                        this.UpdateDtaRSRute(ticketTypeIsQR);
                        this.SetScrSttBeforeTransitionTo108(CLICKED_BUTTON_RETURN);

                        //画面再起動＆再初期化
                        this.SeatMapReInitialization();
                        return;
                    }
                    // A seat change restores the backups, then goes to DSAJS172 for QR tickets or
                    // DSAJS112 otherwise. As in favorite mode, any other SeetChangeKbn value
                    // leaves the press without effect.
                    if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == SEAT_CHANGED)
                    {
                        this.BeforeBackTo112Or172();
                        //発券方法をみて、座席の確認に戻るする。
                        if (localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
                        {
                            this.MoveTo172();
                        }
                        else
                        {
                            this.MoveTo112();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dtaを再セット
        /// </summary>
        public void BeforeBackTo112Or172()
        {
            // Writes back the static backups as they are and then clears them, so each backup
            // serves one restore.
            localDataStore.SetDataStore<DtaRCSeat>(_bkDtaRCSeat);
            localDataStore.SetDataStore<DtaRPRute>(_bkDtaRPRute);
            _bkDtaRCSeat = null;
            _bkDtaRPRute = null;
            // Records the back press for the transition to DSAJS112 or DSAJS172.
            this.SetScrSttBeforeTransitionTo112(CLICKED_BUTTON_RETURN);
        }


        /// <summary>
        /// ⑥前画面がDSAJS107/DSAJS167の場合
        /// </summary>
        public void BeforeBackTo107Or167()
        {
            // Four stores are reset to new instances before the transition state is recorded for
            // DSAJS107 or DSAJS167.
            localDataStore.SetDataStore<DtaRSRute>(new DtaRSRute());
            localDataStore.SetDataStore<DtaRPRute>(new DtaRPRute());
            localDataStore.SetDataStore<DtaIQStmp>(new DtaIQStmp());
            localDataStore.SetDataStore<DtaSTMap>(new DtaSTMap());
            this.SetScrSttBeforeTransitionTo107();
        }

        /// <summary>
        /// 戻る>203/戻る>264
        /// </summary>
        private void BeforeBackTo203Or264()
        {
            // Only the IQStmp and STMap stores are reset. The seat and route stores are handled by
            // the caller, which empties them only for the first train.
            localDataStore.SetDataStore<DtaIQStmp>(new DtaIQStmp());
            localDataStore.SetDataStore<DtaSTMap>(new DtaSTMap());
        }

        /// <summary>
        /// 戻る>104
        /// </summary>
        private void BeforeBackTo104()
        {
            // Same reset as before DSAJS203 or DSAJS264; the route stores are emptied by the
            // caller beforehand.
            localDataStore.SetDataStore<DtaIQStmp>(new DtaIQStmp());
            localDataStore.SetDataStore<DtaSTMap>(new DtaSTMap());
        }

        /// <summary>
        /// 早得変更時の画面遷移前データの初期化
        /// </summary>
        private void InitDataStoreForEarlyReservation()
        {
            // Resets the two early-reservation stores along with IQStmp and STMap, so DSAJS107
            // starts without the changed reservation.
            localDataStore.SetDataStore<DtaSokiRsInfo>(new DtaSokiRsInfo());
            localDataStore.SetDataStore<DtaSokiRsChgInfo>(new DtaSokiRsChgInfo());
            localDataStore.SetDataStore<DtaIQStmp>(new DtaIQStmp());
            localDataStore.SetDataStore<DtaSTMap>(new DtaSTMap());
        }
        /// <summary>
        /// 戻る >107i
        /// </summary>
        private void BeforeBackTo107()
        {
            // Leaving for DSAJS107 during an early-reservation change needs only the reset done by
            // InitDataStoreForEarlyReservation.
            InitDataStoreForEarlyReservation();
        }
        /// <summary>
        /// 前の列車へ
        /// </summary>
        public void PreviousTrain()
        {
            // Unlike BackProccess, no mode or train-position check is made. The answer is cleared,
            // the press is recorded and this screen is reloaded unconditionally.
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            this.SetScrSttBeforeTransitionTo108(CLICKED_BUTTON_PRIVOUS);

            //画面再起動＆再初期化
            this.SeatMapReInitialization();
        }
    }


}
