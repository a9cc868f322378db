/*
 * Drives the reservation-complete screen "DSAJS113". When it opens, it clears the stored interface
 * data, asks the model for the business date, and then chooses one of two paths by the stored
 * TransitionParent. A parent of DSAJS301 or DSAJS302 builds and shows the completion screen data.
 * A parent of DSAJS112 or DSAJS172 checks the BusinessKbn, ReservationKbn and OperationMode
 * combination, then either shows an alert and returns home or starts APIProcessFor31. Asynchronous
 * steps are chained through string event keys: each Self* method raises a key, and the constructor
 * maps that key to its handler. Button handlers and BusinessErrorHandlingProcess read and write
 * the shared localDataStore records, chiefly DtaScrStt and DtcIfdata.
 */
using CommunityToolkit.Maui.Core;
using System;
using System.ComponentModel.Design;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GoogleAnalytics;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Event;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    public partial class ReservationCompletePageViewModel : BusinessViewModel
    {
        /// <summary>
        /// イベント定義：ビジネス日取得_初回
        /// </summary>
        const string EVENT_PARAM_FIRST_CALL_BUSINESS_DATE = "EventCallBusinessDateProcessing";

        /// <summary>
        /// イベント定義：ビジネス日取得_コールバック
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "CallBackBusinessDateProcessing";
        /// <summary>
        /// イベント定義：31予約_予約済み列車情報取得_初回
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_31_FIRST = "CallBackTheFirstTimeFor31Processing";
        /// <summary>
        /// イベント定義：31予約_予約済み列車情報取得時間帯_2回目
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_31_SECOND = "CallBackTheSecondTimeFor31Processing";
        /// <summary>
        /// イベント定義：31予約_予約済み列車情報取得_3回目
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_31_THIRD = "CallBackTheLastTimeFor31Processing";
        /// <summary>
        /// 31早期予約_片道
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_31_SOKIYOYAKU_ONE_WAY = "AfterCallApiProcessSokiYoyakuOneWay";
        /// <summary>
        /// 31早期予約_乗車日変更
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_31_SOKIYOYAKU_CHG_RIDE_OF_DATE = "AfterCallApiProcessSokiYoyakuChgRideOfDate";
        /// <summary>
        /// 31早期予約_予約変更(座席)
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_31_SOKIYOYAKU_CHG_RIDE_OF_SEAT = "AfterCallApiProcessSokiYoyakuChgRideOfSeat";

        /// <summary>
        /// イベント定義：お気に入り情報更新_コールバック
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_PUT_UPDATE_FAVORITE = "CallBackPutUpdateFavoriteProcessing";

        /// <summary>
        /// イベント定義：IDIピッグ管理_コールバック_正常
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_IDI_PEGGING = "CallBackIDiPeggingProcessing";

        /// <summary>
        /// イベント定義：IDIピッグ管理_コールバック_エラー
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_IDI_PEGGING_ERROR = "CallBackIDiPeggingErrorProcessing";

        /// <summary>
        /// イベント定義：IDIピッグ管理_コールバック_エラー_特殊
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_IDI_PEGGING_SPECIAL_ERROR = "CallBackIDiPeggingSpecialErrorProcessing";

        /// <summary>
        /// イベント定義：お気に入り情報登録_コールバック
        /// </summary>
        const string EVENT_PARAM_CALL_BACK_POST_UPDATE_FAVORITE = "CallBackPostUpdateFavoriteProcessing";

        /// <summary>
        /// 画面操作：「カレンダーに予約情報を追加する」ボタン押下
        /// </summary>
        public const string EVENT_PARAMETER_BTN_CALENDAR = "BtnCalendar";

        /// <summary>
        /// 画面操作：「お気に入り登録」ボタン押下
        /// </summary>
        public const string EVENT_PARAMETER_BTN_FAVORITE = "BtnFavorite";

        /// <summary>
        /// 画面操作：「電子きっぷのご購入はこちら」ボタン押下
        /// </summary>
        public const string EVENT_PARAMETER_BTN_GO_TO_ICCARD = "BtnGoToICCard";

        /// <summary>
        /// 画面操作：「申込内容の確認はこちら」ボタン押下
        /// </summary>
        public const string EVENT_PARAMETER_BTN_CONFIRM = "BtnConfirm";

        /// <summary>
        /// 画面操作：「ホームに戻る」ボタン押下
        /// </summary>
        public const string EVENT_PARAMETER_BTN_BACK_TO_HOME = "BtnBackToHome";

        /// <summary>
        /// 画面操作：「次画面遷移案內ページ」リンク押下
        /// </summary>
        public const string EVENT_PARAMETER_LINK_GO_TO_NEXT_PROCESS = "NextProcessPageLink";

        /// <summary>
        /// リソースキー：「シェア」ボタン
        /// </summary>
        public const string KEY_RESOURCE_BTN_SHARE = "ImageButtonShare";

        /// <summary>
        /// リソースキー：「メールでシェア」ボタン
        /// </summary>
        public const string KEY_RESOURCE_BTN_SHARE_MAIL = "ButtonShareMail";

        /// <summary>
        /// リソースキー：ダイヤ乱れフラグ（フラグOFF）
        /// </summary>
        public const string KEY_RESOURCE_DEL_FLG = "0";

        /// <summary>
        /// ダイアログ：閉じる
        /// </summary>
        public const string TEXT_CLOSE_DIALOG = "閉じる";

        /// <summary>
        /// お気に入り登録するボタン押下
        /// </summary>
        public const string OPE_LOG_BTN_REGISTER_FAVORITE = "お気に入り登録するボタン押下";

        /// <summary>
        /// お気に入り登録する
        /// </summary>
        public const string OPE_LOG_BTN_REGISTER_FAVORITE_NAME = "お気に入り登録する";

        /// <summary>
        /// 種別名：新幹線
        /// </summary>
        public const string SHINKANSEN = "1";

        /// <summary>
        /// 種別名：特急
        /// </summary>
        public const string LIMITED_EXPRESS = "2";

        /// <summary>
        /// 種別名：普通車
        /// </summary>
        public const string LOCAL_TRAIN = "3";
        /// <summary>
        /// 座席表示場所：A
        /// </summary>
        public const string ZASEKI_A = "A";
        /// <summary>
        /// 座席表示場所：B
        /// </summary>
        public const string ZASEKI_B = "B";
        /// <summary>
        /// 座席表示場所：C
        /// </summary>
        public const string ZASEKI_C = "C";
        /// <summary>
        /// 座席表示場所：D
        /// </summary>
        public const string ZASEKI_D = "D";
        /// <summary>
        /// 座席表示場所：E
        /// </summary>
        public const string ZASEKI_E = "E";
        /// <summary>
        /// 座席表示場所：F
        /// </summary>
        public const string ZASEKI_F = "F";

        /// <summary>
        /// 記号：→
        /// </summary>
        public const string SYMBOL_LEFT_ARROW = "→";
        /// <summary>
        /// きっぷ情報表示フォーマット：年
        /// </summary>
        public const string TICKET_YEAR_TEXT = "年";
        /// <summary>
        /// きっぷ情報表示フォーマット：月
        /// </summary>
        public const string TICKET_MONTH_TEXT = "月";
        /// <summary>
        /// きっぷ情報表示フォーマット：日
        /// </summary>
        public const string TICKET_DAY_TEXT = "日";
        /// <summary>
        /// きっぷ情報表示フォーマット：出発
        /// </summary>
        public const string TICKET_DERAPT_TEXT = "出発";
        /// <summary>
        /// きっぷ情報表示フォーマット：到着
        /// </summary>
        public const string TICKET_ARRIVAL_TEXT = "到着";
        /// <summary>
        /// 記号：～
        /// </summary>
        public const string SYMBOL_FROM = "～";

        /// <summary>
        /// 座席増表示
        /// </summary>
        public const string SEAT_ZOHYOJI_TEXT = "増";
        /// <summary>
        /// 座席号車表示
        /// </summary>
        public const string SEAT_GOSHA = "号車";
        /// <summary>
        /// 座席番表示
        /// </summary>
        public const string SEAT_BAN = "番";
        /// <summary>
        /// 座席表示
        /// </summary>
        public const string SEAT_SEKI = "席";
        /// <summary>
        /// 希望座席条件
        /// </summary>
        public const string SEAT_ASSINGN_CONDITION_KIBOZASEKIJOKEN = "希望座席条件";
        /// <summary>
        /// おまかせで座席を指定
        /// </summary>
        public const string SEAT_1 = "おまかせで座席を指定";
        /// <summary>
        /// 隣接した座席
        /// </summary>
        public const string SEAT_2 = "隣接した座席";
        /// <summary>
        /// 窓側に限定
        /// </summary>
        public const string SEAT_3 = "窓側に限定";
        /// <summary>
        /// 通路側に限定
        /// </summary>
        public const string SEAT_4 = "通路側に限定";
        /// <summary>
        /// 座席が離れてもよい
        /// </summary>
        public const string SEAT_5 = "座席が離れてもよい";
        /// <summary>
        /// 2列席限定
        /// </summary>
        public const string SEAT_6 = "2列席限定";
        /// <summary>
        ///A席
        /// </summary>
        public const string SEAT_7 = "A席";
        /// <summary>
        ///B席
        /// </summary>
        public const string SEAT_8 = "B席";
        /// <summary>
        ///C席
        /// </summary>
        public const string SEAT_9 = "C席";
        /// <summary>
        ///D席
        /// </summary>
        public const string SEAT_10 = "D席";
        /// <summary>
        ///E席
        /// </summary>
        public const string SEAT_11 = "E席";
        /// <summary>
        ///F席
        /// </summary>
        public const string SEAT_12 = "F席";
        /// <summary>
        ///(車両の両端)
        /// </summary>
        public const string CAR_1 = "(車両の両端)";
        /// <summary>
        ///(車両の両端以外)
        /// </summary>
        public const string CAR_2 = "(車両の両端以外)";

        /// <summary>
        /// ガイダンス：お気に入り登録をすると 次回以降の申込がスムーズになります
        /// </summary>
        public const string GUIDANCE_REGISTER_FAVORITE_1 = "お気に入り登録しておくと次回以降\nの申込がスムーズになります";

        /// <summary>
        /// ガイダンス：お気に入り情報は、お気に入りで確認・変更できます
        /// </summary>
        public const string GUIDANCE_REGISTER_FAVORITE_2 = "お気に入り情報の確認、編集は\nお気に入りページから行えます";

        /// <summary>
        /// きっぷ券面 新幹線eチケットの場合　チケット方法IDの値：2
        /// </summary>
        public const string TICKET_METHOD_2 = "2";

        /// <summary>
        /// 表示文言：新幹線eチケット
        /// </summary>
        public const string TEXT_TICKET_METHOD_2 = "新幹線eチケット";
        /// <summary>
        /// きっぷ券面 チケットレスの場合 チケット方法IDの値：3
        /// </summary>
        public const string TICKET_METHOD_3 = "3";
        /// <summary>
        /// 表示文言：チケットレス
        /// </summary>
        public const string TEXT_TICKET_METHOD_3 = "チケットレス";





        /// <summary>
        /// 控除 「1」='1'
        /// </summary>
        public const string DEDUCTION = "1";
        /// <summary>
        /// 時刻フォーマット
        /// </summary>
        public const string TIME_FORMAT_HHMM = "HHmm";
        /// <summary>
        /// 発着時刻フォーマット：xx:xx出発
        /// </summary>
        public const string DEPART_TIME_FORMAT = "HH:mm出発";
        /// <summary>
        /// 発着時刻フォーマット：xx:xx到着
        /// </summary>
        public const string ARRIVAL_TIME_FORMAT = "HH:mm到着";
        /// <summary>
        /// 座席フォーマット
        /// </summary>
        public const string SEAT_FORMAT1 = "{0}号車{1}番{2}席";
        /// <summary>
        /// 座席フォーマット(増)
        /// </summary>
        public const string SEAT_FORMAT2 = "増{0}号車{1}番{2}席";
        /// <summary>
        /// 予約番号フォーマット
        /// </summary>
        public const string RESERVATION_NUMBER_FORMAT1 = "予約番号：E{0}";
        /// <summary>
        /// 予約番号フォーマット(受付番号表示)
        /// </summary>
        public const string RESERVATION_NUMBER_FORMAT2 = "受付番号：{0}";
        /// <summary>
        /// API種類：WEB-002
        /// </summary>
        public const string API_TYPE_1 = "1";
        /// <summary>
        /// API種類：AI-405
        /// </summary>
        public const string API_TYPE_2 = "2";
        /// <summary>
        /// API種類：AI-406
        /// </summary>
        public const string API_TYPE_3 = "3";
        /// <summary>
        /// API種類：AI-406②
        /// </summary>
        public const string API_TYPE_4 = "4";
        /// <summary>
        /// API種類：AI-410
        /// </summary>
        public const string API_TYPE_5 = "5";
        /// <summary>
        /// API種類：AI-422
        /// </summary>
        public const string API_TYPE_6 = "6";
        /// <summary>
        /// API種類：AI-424
        /// </summary>
        public const string API_TYPE_7 = "7";
        /// <summary>
        /// API種類：AI-424①
        /// </summary>
        public const string API_TYPE_8 = "8";
        /// <summary>
        /// API種類：AI-423
        /// </summary>
        public const string API_TYPE_9 = "9";
        /// <summary>
        /// API種類：AI-423①
        /// </summary>
        public const string API_TYPE_10 = "10";
        /// <summary>
        /// API種類：AI-427
        /// </summary>
        public const string API_TYPE_11 = "11";
        /// <summary>
        /// API種類：AI-427①
        /// </summary>
        public const string API_TYPE_12 = "12";
        /// <summary>
        /// API種類：AI-000
        /// </summary>
        public const string API_TYPE_13 = "13";
        /// <summary>
        /// API種類：AI-006
        /// </summary>
        public const string API_TYPE_14 = "14";
        /// <summary>
        /// API種類：AI-006②
        /// </summary>
        public const string API_TYPE_15 = "15";
        /// <summary>
        /// API種類：AI-803
        /// </summary>
        public const string API_TYPE_16 = "16";
        /// <summary>
        /// API種類：AI-509
        /// </summary>
        public const string API_TYPE_17 = "17";
        /// <summary>
        /// API種類：AI-402
        /// </summary>
        public const string API_TYPE_18 = "18";
        /// <summary>
        /// API種類：AI-802
        /// </summary>
        public const string API_TYPE_19 = "19";
        /// <summary>
        /// API種類：AI-802①
        /// </summary>
        public const string API_TYPE_20 = "20";
        /// <summary>
        /// 改札券区分 = "1"
        /// </summary>
        public const string ICKBN_1 = "1";
        /// <summary>
        /// 改札券区分 = "2"
        /// </summary>
        public const string ICKBN_2 = "2";
        /// <summary>
        /// 改札券区分 = "3"
        /// </summary>
        public const string ICKBN_3 = "3";
        /// <summary>
        /// 改札券区分 = "4"
        /// </summary>
        public const string ICKBN_4 = "4";
        /// <summary>
        /// 予約方式区分 = "0"
        /// </summary>
        public const string RESERVATION_KBN_0 = "0";

        /// <summary>
        /// 予約分類区分 = "1"
        /// </summary>
        public const string RESERVATION_KBN_1 = "1";
        /// <summary>
        /// 予約分類区分 = "2"
        /// </summary>
        public const string RESERVATION_KBN_2 = "2";
        /// <summary>
        /// 注意警備等受付中止決定 == "01"
        /// </summary>
        public const string DTATAMILT_UKEJT_JIZEN = "01";
        /// <summary>
        /// 注意警備等受付中止決定 == "02"
        /// </summary>
        public const string DTATAMILT_UKEJT_YAKAN = "02";
        /// <summary>
        /// 注意警備等受付中止決定 == "03"
        /// </summary>
        public const string DTATAMILT_UKEJT_NOT_CHANGE = "03";
        /// <summary>
        /// 情報更新種別 == "1"
        /// </summary>
        public const string JOSHAHENKO_KBN_1 = "1";
        /// <summary>
        /// 情報更新種別 == "2"
        /// </summary>
        public const string JOSHAHENKO_KBN_2 = "2";
        /// <summary>
        /// 情報更新種別 == "1"
        /// </summary>
        public const string BUSINESS_KBN_1 = "1";
        /// <summary>
        /// 情報更新種別 == "2"
        /// </summary>
        public const string BUSINESS_KBN_2 = "2";
        /// <summary>
        /// 情報更新種別 == "3"
        /// </summary>
        public const string BUSINESS_KBN_3 = "3";
        /// <summary>
        /// 情報更新種別 == "4"
        /// </summary>
        public const string BUSINESS_KBN_4 = "4";
        /// <summary>
        /// 情報更新種別 == "5"
        /// </summary>
        public const string BUSINESS_KBN_5 = "5";
        /// <summary>
        /// オフピーク区分 = "1"
        /// </summary>
        public const string OFUKU_KBN_1 = "1";

        /// <summary>
        /// オフピーク区分 = "2"
        /// </summary>
        public const string OFUKU_KBN_2 = "2";
        /// <summary>
        /// 往復区分 = "1"
        /// </summary>
        public const string ROUND_TRIP_KBN_1 = "1";
        /// <summary>
        /// 往復区分 = "2"
        /// </summary>
        public const string ROUND_TRIP_KBN_2 = "2";
        /// <summary>
        /// 往復区分 = "3"
        /// </summary>
        public const string ROUND_TRIP_KBN_3 = "3";
        /// <summary>
        /// 割引分類 = "1"
        /// </summary>
        public const string WARIBIKI_BUNRUI_1 = "1";
        /// <summary>
        /// 処理モード区分 == "0"
        /// </summary>
        public const string OPERATION_MODE_0 = "0";
        /// <summary>
        /// 処理モード区分 == "1"
        /// </summary>
        public const string OPERATION_MODE_1 = "1";
        /// <summary>
        /// 処理モード区分 == "2"
        /// </summary>
        public const string OPERATION_MODE_2 = "2";
        /// <summary>
        /// 処理モード区分 == "3"
        /// </summary>
        public const string OPERATION_MODE_3 = "3";
        /// <summary>
        /// 処理モード区分 == "4"
        /// </summary>
        public const string OPERATION_MODE_4 = "4";
        /// <summary>
        /// 処理モード区分 == "5"
        /// </summary>
        public const string OPERATION_MODE_5 = "5";
        /// <summary>
        /// 処理モード区分 == "6"
        /// </summary>
        public const string OPERATION_MODE_6 = "6";
        /// <summary>
        /// 処理モード区分 == "7"
        /// </summary>
        public const string OPERATION_MODE_7 = "7";
        /// <summary>
        /// 処理モード区分 == "8"
        /// </summary>
        public const string OPERATION_MODE_8 = "8";
        /// <summary>
        /// 乗車券種別区分 = "1"
        /// </summary>
        public const string SETSUBI_SBT_1 = "1";

        /// <summary>
        /// 乗車券種別区分 = "3"
        /// </summary>
        public const string SETSUBI_SBT_3 = "3";
        /// <summary>
        /// 乗車券種別区分 = "7"
        /// </summary>
        public const string SETSUBI_SBT_7 = "7";

        /// <summary>
        /// 乗車券種別区分 = "9"
        /// </summary>
        public const string SETSUBI_SBT_9 = "9";
        /// <summary>
        /// GC券種  = 1
        /// </summary>
        public const string GC_TYPE_1 = "1";

        /// <summary>
        /// GC券種  = 2
        /// </summary>
        public const string GC_TYPE_2 = "2";
        /// <summary>
        /// GC券種  = 3
        /// </summary>
        public const string GC_TYPE_3 = "3";
        /// <summary>
        /// 希望座席要求01
        /// </summary>
        public const string SIZE_REQUEST_1 = "01";
        /// <summary>
        /// 希望座席要求02
        /// </summary>
        public const string SIZE_REQUEST_2 = "02";
        /// <summary>
        /// 分散フラグ
        /// </summary>
        public const string DISPERSE_1 = "1";
        /// <summary>
        /// 座席条件1
        /// </summary>
        public const string SEAT_CONDITION_1_1 = "1";
        /// <summary>
        /// 座席条件2
        /// </summary>
        public const string SEAT_CONDITION_1_2 = "2";
        /// <summary>
        /// 座席条件3
        /// </summary>
        public const string SEAT_CONDITION_1_3 = "3";
        /// <summary>
        /// 座席条件4
        /// </summary>
        public const string SEAT_CONDITION_1_4 = "4";
        /// <summary>
        /// 窓側
        /// </summary>
        public const string MADOTSU_0 = "0";
        /// <summary>
        /// 窓側
        /// </summary>
        public const string MADOTSU_1 = "1";
        /// <summary>
        /// 通路側
        /// </summary>
        public const string MADOTSU_2 = "2";
        /// <summary>
        /// A列
        /// </summary>
        public const string DANRETSU_3 = "03";

        /// <summary>
        /// B列
        /// </summary>
        public const string DANRETSU_4 = "04";

        /// <summary>
        /// C列
        /// </summary>
        public const string DANRETSU_5 = "05";

        /// <summary>
        /// D列
        /// </summary>
        public const string DANRETSU_6 = "06";

        /// <summary>
        /// E列
        /// </summary>
        public const string DANRETSU_7 = "07";

        /// <summary>
        /// F列
        /// </summary>
        public const string DANRETSU_8 = "08";

        /// <summary>
        /// 車端 = "0"
        /// </summary>
        public const string SHATANSHAO_0 = "0";

        /// <summary>
        /// 車端 = "1"
        /// </summary>
        public const string SHATANSHAO_1 = "1";

        /// <summary>
        /// 車端 = "2"
        /// </summary>
        public const string SHATANSHAO_2 = "2";

        /// <summary>
        /// 増表示 = "1"
        /// </summary>
        public const string ZOHYJI_1 = "1";
        /// <summary>
        /// 人員区分 = "1"
        /// </summary>
        public const string JININKBN_1 = "1";
        /// <summary>
        /// 人員区分 = "2"
        /// </summary>
        public const string JININKBN_2 = "2";

        /// <summary>
        /// IDI区分
        /// </summary>
        public const int IDIKBN_0 = 0;

        /// <summary>
        /// IDI区分  1
        /// </summary>
        public const int IDIKBN_1 = 1;

        /// <summary>
        /// 列車種別コード = "1"
        /// </summary>
        public const string TRAINSBT_1 = "1";

        /// <summary>
        /// 列車種別コード = "2"
        /// </summary>
        public const string TRAINSBT_2 = "2";

        /// <summary>
        /// 列車種別コード = "3"
        /// </summary>
        public const string TRAINSBT_3 = "3";

        /// <summary>
        /// 列車種別コード = "4"
        /// </summary>
        public const string TRAINSBT_4 = "4";

        /// <summary>
        /// 発駅位置区分 = "00"
        /// </summary>
        public const string START_KBN_0 = "00";

        /// <summary>
        /// 発駅位置区分 = "01"
        /// </summary>
        public const string START_KBN_1 = "01";

        /// <summary>
        /// 発駅位置区分 = "02"
        /// </summary>
        public const string START_KBN_2 = "02";

        /// <summary>
        /// 予約状態1
        /// </summary>
        public const string RESERVATION_KEY_1 = "1";
        /// <summary>
        /// 予約状態2
        /// </summary>
        public const string RESERVATION_KEY_2 = "2";
        /// <summary>
        /// 予約状態3
        /// </summary>
        public const string RESERVATION_KEY_3 = "3";
        /// <summary>
        /// 予約状態4
        /// </summary>
        public const string RESERVATION_KEY_4 = "4";

        /// <summary>
        /// 予約状態5
        /// </summary>
        public const string RESERVATION_KEY_5 = "5";

        /// <summary>
        /// IDI利用区分 = "0"
        /// </summary>
        public const string IDI_LINK_KBN_0 = "0";

        /// <summary>
        /// IDI利用区分 = "1"
        /// </summary>
        public const string IDI_LINK_KBN_1 = "1";
        /// <summary>
        /// 乗車変更区分 = "0"
        /// </summary>
        public const string SEAT_CHANGE_KBN_0 = "0";
        /// <summary>
        /// 乗車変更区分 = "1"
        /// </summary>
        public const string SEAT_CHANGE_KBN_1 = "1";
        /// <summary>
        /// 乗車変更区分 = "2"
        /// </summary>
        public const string SEAT_CHANGE_KBN_2 = "2";

        /// <summary>
        /// お気に入りフラグ = "0"
        /// </summary>
        public const string FAVORITE_FLAG_0 = "0";

        /// <summary>
        /// お気に入りフラグ = "1"
        /// </summary>
        public const string FAVORITE_FLAG_1 = "1";

        /// <summary>
        /// ICカード連携状態 = "1"
        /// </summary>
        public const string LINKING_STATUS_1 = "1";
        /// <summary>
        /// ICカード連携状態 = "2"
        /// </summary>
        public const string LINKING_STATUS_2 = "2";
        /// <summary>
        /// ICカード連携状態 = "3"
        /// </summary>
        public const string LINKING_STATUS_3 = "3";
        /// <summary>
        /// ICカード連携状態 = "4"
        /// </summary>
        public const string LINKING_STATUS_4 = "4";
        /// <summary>
        /// ICカード連携状態 = "5"
        /// </summary>
        public const string LINKING_STATUS_5 = "5";

        /// <summary>
        /// 応答コード == 0706
        /// </summary>
        public const string ANS_CODE_0706 = "0706";

        /// <summary>
        /// 応答コード == 0707
        /// </summary>
        public const string ANS_CODE_0707 = "0707";

        /// <summary>
        /// 応答コード == 0713
        /// </summary>
        public const string ANS_CODE_0713 = "0713";

        /// <summary>
        /// 応答コード == 0714
        /// </summary>
        public const string ANS_CODE_0714 = "0714";

        /// <summary>
        /// 応答コード == 0715
        /// </summary>
        public const string ANS_CODE_0715 = "0715";

        /// <summary>
        /// 応答コード == 0716
        /// </summary>
        public const string ANS_CODE_0716 = "0716";


        /// <summary>
        /// 乗車券区間駅 = "1"
        /// </summary>
        public const string KIPPU_KBN_1 = "1";
        /// <summary>
        /// 乗車券区間駅 = "2"
        /// </summary>
        public const string KIPPU_KBN_2 = "2";
        /// <summary>
        /// 乗車券区間駅 = "3"
        /// </summary>
        public const string KIPPU_KBN_3 = "3";
        /// <summary>
        /// 座席変更 = "0"
        /// </summary>
        public const string SEAT_CHANGE_CANEL = "0";
        /// <summary>
        /// 座席変更 = "1"
        /// </summary>
        public const string SEAT_CHANGED = "1";
        /// <summary>
        /// 座席変更 = "2"
        /// </summary>
        public const string NO_SEAT_CHANGED = "2";
        /// <summary>
        /// 列車集合番号 = "1"
        /// </summary>
        public const string TRAIN_GROUP_NO_1 = "1";
        /// <summary>
        /// 列車集合番号 = "2"
        /// </summary>
        public const string TRAIN_GROUP_NO_2 = "2";
        /// <summary>
        /// 列車集合番号 = "3"
        /// </summary>
        public const string TRAIN_GROUP_NO_3 = "3";
        /// <summary>
        /// 列車集合番号 = "4"
        /// </summary>
        public const string TRAIN_GROUP_NO_4 = "4";
        /// <summary>
        /// 列車集合番号 = "5"
        /// </summary>
        public const string TRAIN_GROUP_NO_5 = "5";
        /// <summary>
        /// 列車集合番号 = "6"
        /// </summary>
        public const string TRAIN_GROUP_NO_6 = "6";
        /// <summary>
        /// 列車集合番号 = "7"
        /// </summary>
        public const string TRAIN_GROUP_NO_7 = "7";
        /// <summary>
        /// 次画面遷移のガイダンスメッセージ番号 = "1"
        /// </summary>
        public const string NEXT_PROCESS_PAGE_MESSAGE_PATTERN_1 = "1";

        /// <summary>
        /// 次画面遷移のガイダンスメッセージ番号 = "2"
        /// </summary>
        public const string NEXT_PROCESS_PAGE_MESSAGE_PATTERN_2 = "2";

        /// <summary>
        /// IDI_応答コード = 060B
        /// </summary>
        public const string ANS_CODE_060B = "060B";

        /// <summary>
        /// IDI_応答コード = 060C
        /// </summary>
        public const string ANS_CODE_060C = "060C";

        /// <summary>
        /// IDI_条件ID = A
        /// </summary>
        public const string DTCIFDATA_MOID_A = "A";

        /// <summary>
        /// 期日変更 応答コード = 106C
        /// </summary>
        public const string ANS_CODE_106C = "106C";

        /// <summary>
        /// 条件ID_カタカナ_セ = "ｾ"
        /// </summary>
        public const string CUPID_HALF_KANA_SE = "ｾ";
        /// <summary>
        /// 条件ID = "M"
        /// </summary>
        public const string CUPID_M = "M";
        /// <summary>
        /// 条件ID_K = "K"
        /// </summary>
        public const string MOID_K = "K";
        /// <summary>
        /// 条件ID_D = "D"
        /// </summary>
        public const string MOID_D = "D";
        /// <summary>
        /// Btnタイトル 検索条件入力画面に戻る
        /// </summary>
        public const string ERR_BNT_TITLE_DSAJS102 = "検索条件入力画面に戻る";

        /// <summary>
        /// ボタンの値(戻り先問い合わせ結果)
        /// </summary>
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS102 = 102;
        /// <summary>
        /// ボタンの値(戻り先最終内容確認)
        /// </summary>
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS112 = 112;

        /// <summary>
        /// ボタンの値(戻り先処方一覧)
        /// </summary>
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS172 = 172;
        /// <summary>
        /// 画面用データ
        /// </summary>
        public ReservationCompletePageEntity EntScreenData { get => _entScreenData; set { _entScreenData = value; OnPropertyChanged(); } }
        // 画面は表示後に作り直した画面用データを表示するため、差し替えを通知する
        private ReservationCompletePageEntity _entScreenData;

        /// <summary>
        /// モデルクラス
        /// </summary>
        private ReservationCompletePageModel ModelInstance = null;

        /// <summary>
        /// IGoogleAnalyticsService
        /// </summary>
        private IGoogleAnalyticsService _iGoogleAnalyticsService;

        /// <summary>
        /// WEB-API呼び出し完了後の共通処理
        /// </summary>
        /// <param name="aWebApiErrorCode">WEB-API呼び出し完了後のエラーコード</param>
        /// <param name="aApiKey">呼出したWEB-API識別KEY</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // DTA・DTCデータストア取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // The DtcIfdata record is read once here, and its Ans, Cupid, Moid and AnsCode fields
            // steer the -1 case below. The first phase of this method only picks a button label
            // and a return value. The second phase, the switch on the error code, chooses which
            // dialog to show.
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            // These defaults apply wherever no branch below replaces them. For example, an
            // unlisted API key that fails with -91 shows the high-load dialog with an empty
            // first-button label and a value of 1.
            string errorButton = string.Empty;
            int customButtonValue = 1;

            // These eight API keys share one label mapping. AI-802 and AI-006 each get their own
            // mapping, and every other key ends with an empty label.
            if (aApiKey == "WEB-002" ||
                aApiKey == "AI-405" ||
                aApiKey == "AI-406" ||
                aApiKey == "AI-410" ||
                aApiKey == "AI-422" ||
                aApiKey == "AI-424" ||
                aApiKey == "AI-427" ||
                aApiKey == "AI-423"
                )
            {
                // For these keys, -101 leaves the label empty, so the switch below takes the path
                // that clears the backup and shows comment 010076.
                if (aWebApiErrorCode == -101)
                {
                    // ┗判断A═入力検証エラー（受付シーケンスエラー）
                    //	エラー表示：表示なし
                    errorButton = string.Empty;

                }
                else if (aWebApiErrorCode == -91 ||
                        aWebApiErrorCode == -92 ||
                        (aWebApiErrorCode == -1 && dtcIfdata.Ans == "3"))
                {
                    // ┗判断B═高負荷エラー、IDIアウトパターン３
                    //		エラー表示：最終内容確認画面に戻る
                    //		ポップアップの戻り先画面コード："0"
                    errorButton = "最終内容確認画面に戻る";
                    // A value of 0 goes with the "最終内容確認画面に戻る" label. The same pair is used by the
                    // -1/Ans "3" case, which reuses these variables without recomputing them.
                    customButtonValue = 0;
                }
                else
                {
                    // 判断C═上記以外
                    //	エラー表示：表示なし
                    errorButton = string.Empty;
                }

            }
            else if (aApiKey == "AI-802")
            {
                // Only -101 is mapped for AI-802. Any other AI-802 error code keeps the empty
                // label and the value 1.
                if (aWebApiErrorCode == -101)
                {
                    // ┗┗判断E═入力検査のエラー
                    //	処理：閉じる
                    errorButton = TEXT_CLOSE_DIALOG;
                    // With a non-empty label, a -101 for AI-802 goes to the timeout dialog as
                    // ("閉じる", "ホーム画面に戻る", 4, 1) and does not clear the backup.
                    customButtonValue = 4;
                }

            }
            else if (aApiKey == "AI-006")
            {
                // For AI-006, the label depends on the screen that led here. For example, a
                // TransitionParent of DSAJS302 gives "再試行" with 6, DSAJS112 gives "最終内容確認画面に戻る"
                // with 0, and any other parent gives an empty label.
                if (aWebApiErrorCode == -101)
                {
                    // ┗┗判断C═入力検証エラー（受付シーケンスエラー）
                    //		判断A═状態BACKUPデータ.遷移元画面IDがDSAJS301、DSAJS302の場合
                    //			エラー表示：再試行
                    //		判断A═状態BACKUPデータ.遷移元画面IDがDSAJS112の場合
                    //			エラー表示：最終内容確認画面に戻る
                    //		↑も満たさない場合、
                    //			エラー表示：表示なし

                    if (dtaScrStt.TransitionParent == "DSAJS301" ||
                        dtaScrStt.TransitionParent == "DSAJS302")
                    {
                        errorButton = "再試行";
                        customButtonValue = 6;
                    }
                    else if (dtaScrStt.TransitionParent == "DSAJS112")
                    {
                        errorButton = "最終内容確認画面に戻る";
                        customButtonValue = 0;
                    }
                    else
                    {
                        errorButton = string.Empty;
                    }
                }

            }
            else
            {
                // Every key not listed above goes through the switch with the default empty label
                // and value 1.
                errorButton = string.Empty;
            }

            // The code selects the dialog. Cases that return early skip the base handler, while -1
            // can fall through to base.BusinessErrorHandlingProcess when none of its Ans checks
            // match.
            switch (aWebApiErrorCode)
            {
                case -101:
                    // An empty label means no retry or back target was chosen. The backup data is
                    // cleared, and the only way out is the home button on the comment 010076
                    // dialog.
                    if (string.IsNullOrEmpty(errorButton))
                    {
                        // local data storeをリセット
                        localDataStore.BackUpDataClear();
                        // 問い合わせ結果：ホーム画面に戻るボタンでホーム画面へ
                        var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010076");
                        //ダイアログ表示 処理中断 
                        _ = Task.Run(() =>
                        {
                            // The dialog task is started on the thread pool and not awaited, so
                            // this method returns before the user answers the dialog.
                            return AfteConfirmationReturnToHOMEDialogDisplay(comment, string.Empty, "ホーム画面に戻る", 1);
                        });

                    }
                    else
                    {
                        // Example: for AI-006 with a DSAJS301 parent, this call receives ("再試行",
                        // "ホーム画面に戻る", 6, 1).
                        BusinessErrornDialog_TimeOut(errorButton, "ホーム画面に戻る", customButtonValue, 1);
                    }
                    break;
                case -1:
                    // When Ans is "2", TransitionParent is set to DSAJS113 and stored before any
                    // dialog opens, so the next screen can see where it was reached from.
                    if (dtcIfdata.Ans == "2")
                    {
                        // IDIワーニングエラーの場合
                        // 画面遷移でParamの管理をするため、引数を持たせてBackupを作成する
                        dtaScrStt.TransitionParent = "DSAJS113";
                        localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
                        // ReservationKbn "0" together with SeetChangeKbn "1" skips building a
                        // message and shows the ticket-service error dialog, with "最終内容確認画面に戻る"
                        // mapped to 0.
                        if (dtaScrStt.ReservationKbn == RESERVATION_KBN_0 && dtaScrStt.SeetChangeKbn == SEAT_CHANGE_KBN_1)
                        {
                            _ = Task.Run(() =>
                            {
                                BusinessErrornDialog_JRTicketServiceError("最終内容確認画面に戻る", "ホーム画面に戻る", 0, 1);
                            });
                            return;
                        }
                        else
                        {
                            // The message is resolved in steps: error code, then generated message
                            // key, then comment code, then comment text. The store is read again
                            // here instead of using the local dtcIfdata, and both come from the
                            // same GetDataStore call.
                            var errorcode = MessageIdGeneratorCode(localDataStore.GetDataStore<DtcIfdata>());
                            var msgId = MessageIdGenerator.GenerateKey(errorcode);
                            var msgCode = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(msgId);
                            var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(msgCode);
                            // A non-empty comment returned by GetCommentContainScreenId for the
                            // same error code replaces the text looked up above. An empty or null
                            // result keeps the lookup text.
                            var containScreenIdComment = GetCommentContainScreenId(errorcode);
                            if (!string.IsNullOrEmpty(containScreenIdComment))
                            {  
                                comment = containScreenIdComment;
                            }

                            _ = Task.Run(() =>
                            {
                                return AfteConfirmationReturnToHOMEDialogDisplay(comment, errorcode, "ホーム画面に戻る", 1);
                            });
                            return;
                        }
                    }
                    else if (dtcIfdata.Ans == "4")
                    {
                        //条件ID = M && 判断条件 == D
                        if (dtcIfdata.Cupid == CUPID_M && dtcIfdata.Moid == MOID_D)
                        {
                            // This case applies only when Cupid is "M" and Moid is "D", and only
                            // for answer codes 0706, 0707 and 0713 through 0716. Other answer
                            // codes under M/D fall through to the base handler.
                            if ((dtcIfdata.AnsCode == ANS_CODE_0706)
                                || (dtcIfdata.AnsCode == ANS_CODE_0707)
                                || (dtcIfdata.AnsCode == ANS_CODE_0713)
                                || (dtcIfdata.AnsCode == ANS_CODE_0714)
                                || (dtcIfdata.AnsCode == ANS_CODE_0715)
                                || (dtcIfdata.AnsCode == ANS_CODE_0716))
                            {
                                dtaScrStt.TransitionParent = "DSAJS113";
                                localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
                                // If the stored route infos contain a QR ticket, the return value
                                // is 172 (CUSTOM_RETURN_BTN_VALUE_DSAJS172); otherwise it is 112.
                                // The lambda below captures customButtonValue, and the method
                                // returns right after, so the captured value stays fixed.
                                customButtonValue = SubFunction.IsExistQRTicket(localDataStore.GetDataStore<DtaRSRute>().RouteInfos) ?
                                    CUSTOM_RETURN_BTN_VALUE_DSAJS172 : CUSTOM_RETURN_BTN_VALUE_DSAJS112;

                                _ = Task.Run(() =>
                                {
                                    //処理呼出：入力検査エラー
                                    //最終内容確認画面に戻る
                                    BusinessErrornDialog_JRTicketServiceError("最終内容確認画面に戻る", "ホーム画面に戻る", customButtonValue, 1);
                                });
                                return;
                            }
                        }
                        else if (dtcIfdata.Cupid == CUPID_HALF_KANA_SE && dtcIfdata.Moid == DTCIFDATA_MOID_A)//CUPID_HALF_KANA_SE = ｾ DTCIFDATA_MOID_A = A
                        {
                            // Half-width "ｾ" with Moid "A" and answer code 060B or 060C sends the
                            // user back to the search-condition screen, with label
                            // ERR_BNT_TITLE_DSAJS102 and value 102.
                            if (dtcIfdata.AnsCode == ANS_CODE_060B || dtcIfdata.AnsCode == ANS_CODE_060C)
                            {
                                errorButton = ERR_BNT_TITLE_DSAJS102;
                                customButtonValue = CUSTOM_RETURN_BTN_VALUE_DSAJS102;
                                // As in the other -1 paths, the DSAJS113 parent is stored before
                                // the dialog is raised.
                                dtaScrStt.TransitionParent = "DSAJS113";
                                localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);

                                _ = Task.Run(() =>
                                {
                                    //処理呼出：入力検査エラー
                                    //入力検索条件に戻る
                                    BusinessErrornDialog_JRTicketServiceError(errorButton, "ホーム画面に戻る", customButtonValue, 1);
                                });
                                return;
                            }
                        }
                    }
                    else if (dtcIfdata.Ans == "3")
                    {
                        //処理呼出：入力検査エラー
                        BusinessErrornDialog_JRTicketServiceError(errorButton, "ホーム画面に戻る", customButtonValue, 1);
                        // Ans "3" shows its dialog directly on the calling thread, unlike the
                        // other -1 paths, using the label and value chosen in the first phase.
                        // Example: AI-405 with -1 and Ans "3" gives ("最終内容確認画面に戻る", "ホーム画面に戻る", 0,
                        // 1).
                        return;
                    }

                    // This is reached for -1 when Ans is none of 2, 3 or 4, or when an Ans "4"
                    // combination matched no answer-code list above.
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
                case -91:
                    // For -91 from one of the eight listed keys, this receives "最終内容確認画面に戻る" with
                    // 0. For any other key, it receives an empty label with 1.
                    BusinessErrornDialog_HighLoad(errorButton, "ホーム画面に戻る", customButtonValue, 1);
                    break;
                case -92:
                    //処理呼出：業務エラー
                    BusinessErrornDialog_HighLoadError(errorButton, "ホーム画面に戻る", customButtonValue, 1);
                    break;
                case -700:
                    if (aApiKey == "WEB-002")
                    {
                        // Only WEB-002 produces a dialog for -700. A -700 from any other key
                        // leaves the switch with no handling at all.
                        BusinessErrornDialogCalrabexValidationError(string.Empty, "最終内容確認画面に戻る", 0, CUSTOM_RETURN_BTN_VALUE_DSAJS112);
                    }
                    break;
                default:
                    // All unlisted error codes go to the base class handler, along with the
                    // original code and key.
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }

        /// <summary>
        /// 業務結果に例外用に
        /// </summary>
        private string API_TYPE { get; set; }

        #region コンストラクタ・初期化

        /// <summary>
        /// 連携アプリで共有するボタン押下（共有テンプレートのボタンが使う）
        /// </summary>
        public System.Windows.Input.ICommand ShareCommand { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">画面遷移サービス</param>
        public ReservationCompletePageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // The screen id must be set first, because InitializeAsync passes ViewModelScreenId
            // into the model constructor.
            ViewModelScreenId = "DSAJS113";

            // ボタン押下
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CALENDAR, OnCalendarClicked);
            // The calendar handler is registered directly, while the favorite, IC card, confirm,
            // home and next-process handlers are wrapped by ExecButtonFunction before
            // registration.
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_FAVORITE, ExecButtonFunction(OnFavoriteClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_GO_TO_ICCARD, ExecButtonFunction(OnGoToICCardClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CONFIRM, ExecButtonFunction(OnConfirmClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_BACK_TO_HOME, ExecButtonFunction(OnBackToHomeClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_LINK_GO_TO_NEXT_PROCESS, ExecButtonFunction(OnNextProcessPageLinkClicked));
            // Sharing uses its own ICommand that takes the tapped ApInformation item, rather than
            // the keyed table. Double taps are handled inside OnShareClicked with a 0.5 second
            // check.
            ShareCommand = new Command<ApInformation>(async (arg) => await OnShareClicked(arg));

            // 画面処理・コールバック
            AddCommandFunctionTable(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE, EventCallBusinessDateProcessing);
            // Each Self* method below raises one of these keys through ViewModelSelfEvent. The
            // pairing works only through the shared constant, so a new callback needs a constant,
            // a registration here, and a Self* raiser.
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, CallBackBusinessDateProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_31_FIRST, CallBackTheFirstTimeFor31Processing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_31_SECOND, CallBackTheSecondTimeFor31Processing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_31_THIRD, CallBackTheLastTimeFor31Processing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_31_SOKIYOYAKU_ONE_WAY, AfterCallApiProcessSokiYoyakuOneWay);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_31_SOKIYOYAKU_CHG_RIDE_OF_DATE, AfterCallApiProcessSokiYoyakuChgRideOfDate);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_31_SOKIYOYAKU_CHG_RIDE_OF_SEAT, AfterCallApiProcessSokiYoyakuChgRideOfSeat);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_PUT_UPDATE_FAVORITE, CallBackPutUpdateFavoriteProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_IDI_PEGGING, CallBackIDiPeggingProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_IDI_PEGGING_ERROR, CallBackIDiPeggingErrorProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_IDI_PEGGING_SPECIAL_ERROR, CallBackIDiPeggingSpecialErrorProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_POST_UPDATE_FAVORITE, CallBackPostUpdateFavoriteProcessing);
        }

        /// <summary>
        /// 非同期初期化処理
        /// </summary>
        /// <param name="navigationData">遷移パラメータ</param>
        public override Task InitializeAsync(object navigationData)
        {
            // ModelInstance is created here, and EventCallBusinessDateProcessing dereferences it,
            // so this initialization must complete before the business-date event is handled.
            ModelInstance = new ReservationCompletePageModel(this, ViewModelScreenId);

            // GoogleAnalyticsサービス取得
            _iGoogleAnalyticsService = (IGoogleAnalyticsService)this.navigationService.GetService<IGoogleAnalyticsService>();

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 起動処理開始時の処理
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // 画面遷移時処理：初回時
            SelfCallBusinessDateProcessing();

            // The first self-event is raised before the base start-up task is returned, so the
            // business-date chain is queued as soon as start-up processing begins.
            return base.InitialProcessingStartAsync();
        }

        #endregion

        #region イベント登録メソッド群

        /// <summary>
        /// セルフイベント登録：ビジネス日取得（初回処理）
        /// </summary>
        private void SelfCallBusinessDateProcessing()
        {
            // This starts the chain: EventCallBusinessDateProcessing runs, then the model calls
            // SelfCallBackBusinessDateProcessing, which triggers CallBackBusinessDateProcessing.
            ViewModelSelfEvent(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE);
        }

        /// <summary>
        /// セルフイベント登録：ビジネス日取得_コールバック
        /// </summary>
        private void SelfCallBackBusinessDateProcessing()
        {
            // This is the completion callback that EventCallBusinessDateProcessing hands to the
            // model as the business-date callback.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
        }

        /// <summary>
        ///  セルフイベント登録：31予約_予約済み列車情報取得_初回	
        /// </summary>
        private void SelfCallBackTheFirstTimeFor31Processing()
        {
            // This raises the first 31-reservation callback key, whose handler is registered in
            // the constructor.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_31_FIRST);
        }

        /// <summary>
        /// セルフイベント登録：31予約_予約済み列車情報取得時間帯_2回目
        /// </summary>
        private void SelfCallBackTheSecondTimeFor31Processing()
        {
            // This raises the second 31-reservation callback key.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_31_SECOND);
        }

        /// <summary>
        /// セルフイベント登録：31予約_予約済み列車情報取得時間帯_3回目
        /// </summary>
        private void SelfCallBackTheThirdTimeFor31Processing()
        {
            // This raises the key that the constructor binds to
            // CallBackTheLastTimeFor31Processing.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_31_THIRD);
        }

        /// <summary>
        /// セルフイベント登録：31早期予約_片道
        /// </summary>
        private void SelfCallBackOfSokiYoyakuOneWayFor31Processing()
        {
            // This raises the one-way early-reservation callback key, which is bound to
            // AfterCallApiProcessSokiYoyakuOneWay.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_31_SOKIYOYAKU_ONE_WAY);
        }
        /// <summary>
        /// セルフイベント登録：31早期予約_乗車日変更
        /// </summary>
        private void SelfCallBackOfSokiYoyakuChgRideOfDateFor31Processing()
        {
            // This raises the ride-date change callback key for early reservations.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_31_SOKIYOYAKU_CHG_RIDE_OF_DATE);
        }
        /// <summary>
        /// セルフイベント登録：31早期予約_予約変更(座席)
        /// </summary>
        private void SelfCallBackOfSokiYoyakuChgRideOfSeatFor31Processing()
        {
            // This raises the seat change callback key for early reservations.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_31_SOKIYOYAKU_CHG_RIDE_OF_SEAT);
        }

        /// <summary>
        /// セルフイベント登録：お気に入り情報更新_コールバック
        /// </summary>
        private void SelfCallBackPutUpdateFavoriteProcessing()
        {
            // This raises the favorite-update (PUT) callback key.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_PUT_UPDATE_FAVORITE);
        }

        /// <summary>
        /// 後処理：IDIピッグ監視 
        /// </summary>
        private void SelfCallBackIDiPeggingProcessing()
        {
            // This raises the callback key for a normal IDI pegging result.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_IDI_PEGGING);
        }

        /// <summary>
        /// イベント定義：IDIピッグ管理_コールバック_エラー
        /// </summary>
        private void SelfCallBackIDiPeggingErrorProcessing()
        {
            // This raises the callback key for an IDI pegging error result.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_IDI_PEGGING_ERROR);
        }

        /// <summary>
        /// 後処理：IDIピッグ監視 
        /// </summary>
        private void SelfCallBackIDiPeggingSpecialErrorProcessing()
        {
            // This raises the callback key for the special IDI pegging error.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_IDI_PEGGING_SPECIAL_ERROR);
        }

        /// <summary>
        /// セルフイベント登録：お気に入り情報登録_コールバック
        /// </summary>
        private void SelfCallBackPostUpdateFavoriteProcessing()
        {
            // OnFavoriteClicked passes this method as the completion callback of the AI-802 call,
            // and it leads to CallBackPostUpdateFavoriteProcessing.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_POST_UPDATE_FAVORITE);
        }
        #endregion

        #region イベント処理メソッド群

        /// <summary>
        /// 内部処理：ビジネス日取得_初回
        /// </summary>
        /// <returns></returns>
        private async Task EventCallBusinessDateProcessing()
        {
            //Ansとともにデータ削除
            DtcIfdata dataTemp = localDataStore.GetDataStore<DtcIfdata>();
            // A fresh DtcIfdata replaces the stored one, and only OperationLog is carried over.
            // This keeps Ans, Cupid, Moid and AnsCode from an earlier call from steering
            // BusinessErrorHandlingProcess for the upcoming call.
            DtcIfdata dtcIfdata = new DtcIfdata();
            dtcIfdata.OperationLog = dataTemp.OperationLog;
            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
            //ビジネス日取得
            ModelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);

            // The one-millisecond delay gives this async handler its only await. The real work
            // continues in the callback.
            await Task.Delay(1);
        }

        /// <summary>
        /// 内部処理：ビジネス日取得_コールバック
        /// </summary>
        /// <returns></returns>
        private async Task CallBackBusinessDateProcessing()
        {

            //DTA画面状態
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // 完了系
            if (dtaScrStt.TransitionParent == "DSAJS301" || dtaScrStt.TransitionParent == "DSAJS302")
            {
                //020：画面制御_取得・編集
                ReservationCompletePageEntity screenData = new ReservationCompletePageEntity
                {
                };

                //予約-複数予約:予約方式区分
                //画面の活性化状態をチェックする
                CheckDisplayView(screenData);

                //画面項目データを更新する
                UpdateData(screenData);
                //021_IDI文言の切り分け処理

                //IDI利用区分 == "0" 
                if (dtaScrStt.IdiLinkKbn == IDI_LINK_KBN_0)
                {
                    //座席
                    screenData.IsVisiableLinkICCardToSeat = true;
                    //きっぷ情報
                    screenData.IsVisiableBtnLinkICCard = true;

                }
                //IDI利用区分 == "1" 
                else if (dtaScrStt.IdiLinkKbn == IDI_LINK_KBN_1)
                {
                    //座席
                    screenData.IsVisiableLinkICCardToSeat = false;
                    //きっぷ情報
                    screenData.IsVisiableBtnLinkICCard = false;
                }

                //画面用データを設定する
                EntScreenData = screenData;
                // These named constants stand for the two boolean arguments of
                // InitializeCommunicationCompleted. That call is made only on this DSAJS301/302
                // branch, after EntScreenData has been assigned.
                const bool useIsDisable = false;
                //OKボタンのテキストを通信完了とする
                const bool useIsCommComplete = false;
                //サービス呼出し完了後の後続処理
                InitializeCommunicationCompleted(useIsDisable, useIsCommComplete);

                //デバック情報
                PerformanceMeasurementDebugWriteLine();
            }
            // 判定Ⅱ═座席変更  or   座席変更取消
            else if (dtaScrStt.TransitionParent == "DSAJS112" || dtaScrStt.TransitionParent == "DSAJS172")
            {
                //条件系
                bool isCompCondition = false;
                // isCompCondition becomes true for combinations that stop here and go home.
                // Example: BusinessKbn "1", ReservationKbn "0" and OperationMode "5" is not in
                // 1–4, so the flow stops. BusinessKbn "1", ReservationKbn "3" and OperationMode
                // "1" continues to APIProcessFor31.
                switch (dtaScrStt.BusinessKbn)
                {
                    //⿧判定①═進行中の申込が「運賃・特急券を支払う」
                    case BUSINESS_KBN_1:
                        //⿧判定②═予約方式区分・処理モード
                        if (dtaScrStt.ReservationKbn == "3")
                        {
                            // With ReservationKbn "3", only OperationMode "1" continues. This is
                            // the same combination that IsSokiYoyuakuNormal tests for.
                            if (dtaScrStt.OperationMode != OPERATION_MODE_1)
                            {
                                isCompCondition = true;
                            }
                        }
                        else if (dtaScrStt.OperationMode != OPERATION_MODE_1
                                && dtaScrStt.OperationMode != OPERATION_MODE_2
                                && dtaScrStt.OperationMode != OPERATION_MODE_3
                                && dtaScrStt.OperationMode != OPERATION_MODE_4)
                        {
                            // For other reservation kinds under BusinessKbn "1", OperationMode
                            // values "1" through "4" continue, and every other mode stops.
                            isCompCondition = true;
                        }

                        break;
                    //⿧判定①═進行中の申込が「ビジネス特急券を予約する」
                    case BUSINESS_KBN_3:
                        //⿧判定② ═予約方式区分
                        if (dtaScrStt.ReservationKbn == RESERVATION_KBN_0)
                        {
                            // BusinessKbn "3" stops only when ReservationKbn is "0". Any other
                            // ReservationKbn continues.
                            isCompCondition = true;
                        }
                        break;
                    //⿧判定①═進行中の申込が「自由席回数券を予約する」 
                    //⿧判定①═進行中の申込が「特急券を購入する（一括発券）」
                    case BUSINESS_KBN_2:

                        //⿧判定②═処理モード
                        if (dtaScrStt.OperationMode != OPERATION_MODE_5 && dtaScrStt.OperationMode != OPERATION_MODE_8)
                        {
                            // BusinessKbn "2" continues only for OperationMode "5" or "8". For
                            // example, OperationMode "0" stops.
                            isCompCondition = true;
                        }
                        break;
                    //⿧判定①═進行中の申込が「特急券の紙の切符への引換を予約する」
                    case BUSINESS_KBN_4:
                        if (dtaScrStt.ReservationKbn == RESERVATION_KBN_0)
                        {
                            // BusinessKbn "4" follows the same rule as "3": it stops only when
                            // ReservationKbn is "0".
                            isCompCondition = true;
                        }
                        break;
                    //⿧判定①═進行中の申込が「おトクに使える回数券を購入する」
                    case BUSINESS_KBN_5:
                        //⿧判定② ═予約方式区分
                        if (dtaScrStt.ReservationKbn != RESERVATION_KBN_0
                            && dtaScrStt.ReservationKbn != "3"
                            )
                        {
                            // BusinessKbn "5" continues only for ReservationKbn "0" or "3". For
                            // example, "1" stops.
                            isCompCondition = true;
                        }
                        break;
                    default:
                        // A BusinessKbn outside 1–5 leaves isCompCondition false, so it continues
                        // to the API call.
                        break;
                }


                // TransitionParent values other than DSAJS301, 301's sibling 302, DSAJS112 and
                // DSAJS172 reach neither branch, so the callback does nothing.
                if (isCompCondition)
                {
                    //処理中止、問合せを抜ける
                    ModelInstance.ClosePopUpActivityIndicator();

                    // The loading indicator is closed and the DSAJS113 parent is stored before the
                    // alert, and the alert's OK button runs GoTo005.
                    SetDtaScrStt11(1);

                    // Comment 018069 is the message shown for every stopped combination.
                    var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018069");
                    //コールバック_ShowDisplayAlertAndGoTo005
                    await ShowDisplayAlertAndGoTo005(comment);
                }
                else
                {
                    //000：API呼び出し「WEB-API-31_座席指定_おまかせ指定①」
                    APIProcessFor31();
                }
            }
        }

        #endregion

        #region ボタン押下処理

        /// <summary>
        /// カレンダーに登録するボタン押下時処理
        /// </summary>
        private async Task OnCalendarClicked()
        {
            // SetDtuComown runs before the DtuComown record is read, and OnShareClicked uses the
            // same order.
            SetDtuComown();
            DtuComown dtuComown = localDataStore.GetDataStore<DtuComown>();

            // If there are no reservations or sections, both times stay at default(DateTime) and
            // the title and location stay empty.
            DateTime beginTime = default;
            DateTime endTime = default;
            string title = string.Empty;
            string location = string.Empty;
            // The event note text comes from the date-relation table together with the reservation
            // data.
            string note = Functions.EditCmReservationInfo(localDataBase.GetDataTable<Daterelation>(), dtuComown);

            // The event spans from the first section of the first reservation to the last section
            // of the last one. For an outbound and return pair, it begins at the outbound
            // departure and ends at the return arrival.
            var firstSection = dtuComown.Reservations?.FirstOrDefault()?.Sections?.FirstOrDefault();
            var lastSection = dtuComown.Reservations?.LastOrDefault()?.Sections?.LastOrDefault();
            if (firstSection != null)
            {
                // タイトル：「{列車名}/{出発駅名称}駅→{到着駅名称}駅」
                beginTime = Functions.StringToDateTime(firstSection.DateTimeOfUse);
                // Example: TrainMei "X", DepartEki "A" and ArrivalEki "B" give the title
                // "X/A駅→B駅", and the location is "A".
                title = $"{firstSection.TrainMei}/{firstSection.DepartEki}駅→{firstSection.ArrivalEki}駅";
                location = firstSection.DepartEki;
            }
            if (lastSection != null)
            {
                // The end time uses DateTimeOfArrival of the last section, while the start time
                // uses DateTimeOfUse of the first section.
                endTime = Functions.StringToDateTime(lastSection.DateTimeOfArrival);
            }

            Action<EventLinkageFunction.CalendarLinkErrorType> callBack = (errType) =>
            {
                // The error type is mapped through
                // Constant.CALENDAR_LINK_ERROR_TYPE_COMMENT_ID_LIST to a comment id. A type
                // missing from that list would throw inside the callback.
                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(Constant.CALENDAR_LINK_ERROR_TYPE_COMMENT_ID_LIST[errType]);
                PopUpAlertDlog dialog = new PopUpAlertDlog(null, errMsg, TEXT_CLOSE_DIALOG, null, ShowSystemAlertDialog);
                // The popup push is marshalled to the main thread, so it works no matter which
                // thread EventLinkageFunction uses to invoke the callback.
                MainThread.BeginInvokeOnMainThread(async () => await MopupService.Instance.PushAsync(dialog));
            };

            EventLinkageFunction.EventLink(beginTime, endTime, title, note, location, callBack);

            await Task.Delay(1);
        }

        /// <summary>
        /// 連携アプリで共有するボタン押下時処理
        /// </summary>
        private async Task OnShareClicked(ApInformation arg)
        {
            //0.5秒以内の連続押下を防止する
            if (!IsExecuteCommand(nameof(OnShareClicked), 0.5))
            {
                return;
            }
            SetDtuComown();
            // 連携先のアプリが見つからない場合はエラーを表示する
            if (Functions.RouteSharedApplicationInformation(localDataBase.GetDataTable<Daterelation>(), localDataStore.GetDataStore<DtuComown>(), arg.CoopPgKey) == 0)
            {
                var errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018089");
                PopUpAlertDlog dialog = new PopUpAlertDlog(null, errMsg, TEXT_CLOSE_DIALOG, null, ShowSystemAlertDialog);
                await MopupService.Instance.PushAsync(dialog);
            }
        }

        /// <summary>
        /// お気に入りに登録するボタン押下時処理（AI-802 お気に入り情報登録）
        /// </summary>
        private async Task OnFavoriteClicked()
        {
            // お気に入り情報（DTU-SDFVRT）を作成する
            SetDtuSdfvrt111();
            // The interface data is cleared except for the operation log, so
            // BusinessErrorHandlingProcess does not read stale answer fields if AI-802 fails. A
            // -101 there gives the "閉じる" button with value 4.
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // The list holds the single AI-802 id set, and the callback runs after a successful
            // communication.
            ScreenUpDateStartCommunication(ModelInstance, new List<List<string>> { Constant.WebApiIdCollection["AI-802"] }, SelfCallBackPostUpdateFavoriteProcessing);
            await Task.Delay(1);
        }

        /// <summary>
        /// お気に入り情報登録_コールバック
        /// </summary>
        private async Task CallBackPostUpdateFavoriteProcessing()
        {
            // 登録済みの表示に切り替える
            EntScreenData.IsVisiableBtnFavorites = false;
            // The two flags switch the favorite button to its "registered" state. This assumes
            // EntScreenData was already built by the completion branch.
            EntScreenData.IsVisiableFavorited = true;
            // The change notice is raised explicitly because changing properties of the existing
            // entity does not go through the EntScreenData setter.
            OnPropertyChanged(nameof(EntScreenData));
            ModelInstance.ClosePopUpActivityIndicator();
            // The indicator is closed first, and then the screen-update communication is marked
            // complete.
            ScreenUpDateCommunicationCompleted();
            await Task.Delay(1);
        }

        /// <summary>
        /// ICカードを紐づけるボタン押下時処理
        /// </summary>
        private async Task OnGoToICCardClicked()
        {
            // Unlike the other buttons, this one calls the parameterless SetDtaScrStt before
            // opening the IC-card input screen. The completion branch in
            // CallBackBusinessDateProcessing handles a later TransitionParent of DSAJS301 or
            // DSAJS302.
            SetDtaScrStt();
            await navigationService.NavigateModalViewAsync<DSAJS301.IDiInformationInputPageViewModel>();
        }

        /// <summary>
        /// 申込一覧へボタン押下時処理
        /// </summary>
        private async Task OnConfirmClicked()
        {
            // The DSAJS113 parent is stored before application data is cleared and before moving
            // to tab 3.
            SetDtaScrStt11(1);
            localDataStore.ClearApplicationData();
            // 申込一覧タブに移動
            navigationService.TabPageMove(3);
            await navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// ホームに戻るボタン押下時処理
        /// </summary>
        private async Task OnBackToHomeClicked()
        {
            // The DSAJS113 parent is stored, then GoTo005 clears application data and returns to
            // tab 0.
            SetDtaScrStt11(1);
            await GoTo005();
        }

        /// <summary>
        /// 続けて申し込むリンク押下時処理（検索条件入力画面に戻る）
        /// </summary>
        private async Task OnNextProcessPageLinkClicked()
        {
            SetDtaScrStt11(1);
            // 新規申込タブに移動
            navigationService.TabPageMove(2);
            await navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// 画面状態（DTA-SCRSTT）の遷移元を設定する
        /// </summary>
        /// <param name="aPattern">1：画面を離れる、2：ICカード紐づけ処理</param>
        private void SetDtaScrStt11(int aPattern)
        {
            // This is a read, modify and write sequence. Only TransitionParent changes, and
            // SetDataStore writes the record back so later GetDataStore calls see DSAJS113.
            // aPattern does not affect the result.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // 遷移元画面IDを設定する（どちらの契機でも同じ）
            dtaScrStt.TransitionParent = "DSAJS113";
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// 005 ホーム画面に遷移する
        /// </summary>
        private async Task GoTo005()
        {
            // Application data is cleared before navigation, so the home screen starts without
            // this application's data.
            localDataStore.ClearApplicationData();
            // タブをホームに移動
            navigationService.TabPageMove(0);
            await navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// メッセージを表示してホーム画面に戻る
        /// </summary>
        /// <param name="msg">画面に表示したいメッセージ</param>
        private async Task ShowDisplayAlertAndGoTo005(string msg)
        {
            // Navigation to home is deferred to the OK callback and happens only after the user
            // closes the alert.
            PopUpAlertDlog dialog = new PopUpAlertDlog(null, msg, "OK", async () => await GoTo005(), ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(dialog);
        }

        #endregion

        #region 予約種別の判定

        /// <summary>
        /// 早期予約（通常申込）か
        /// </summary>
        private bool IsSokiYoyuakuNormal()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // This holds only for BusinessKbn "1", ReservationKbn "3" and OperationMode "1", which
            // is the combination that lets the BusinessKbn "1" case continue to APIProcessFor31.
            return dtaScrStt.BusinessKbn == BUSINESS_KBN_1 && dtaScrStt.ReservationKbn == "3" && dtaScrStt.OperationMode == OPERATION_MODE_1;
        }

        /// <summary>
        /// 早期予約の乗車日変更（座席割引公開前）か
        /// </summary>
        private bool IsSokiYoyuakuChgRideBfrSeatDiscountOfDate()
        {
            // This is true for a ride-date change ("1") while the seat discount is not published.
            // A null ZawarikokaiFlg counts as not published.
            return IsSokiYoyakuChgRide("1") && !IsZawarikokai();
        }

        /// <summary>
        /// 早期予約の乗車日変更（座席割引公開後）か
        /// </summary>
        private bool IsSokiYoyuakuChgRideAftSeatDiscountOfDate()
        {
            // This is the same ride-date change ("1") test, but it requires the published flag to
            // be true.
            return IsSokiYoyakuChgRide("1") && IsZawarikokai();
        }

        /// <summary>
        /// 早期予約の座席変更（座席割引公開後）か
        /// </summary>
        private bool IsSokiYoyuakuChgRideAftSeatDiscountOfSeat()
        {
            // This is a seat change ("2") that requires the published flag. The code has no
            // before-publication seat-change counterpart.
            return IsSokiYoyakuChgRide("2") && IsZawarikokai();
        }

        /// <summary>
        /// 払戻しか（早期予約以外）
        /// </summary>
        private bool IsRefund()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // IsRefund and IsRefundSokiYoyaku split BusinessKbn "5" by ReservationKbn: "3" is the
            // early-reservation refund, and any other value is IsRefund.
            return dtaScrStt.BusinessKbn == BUSINESS_KBN_5 && dtaScrStt.ReservationKbn != "3";
        }

        /// <summary>
        /// 早期予約の払戻しか
        /// </summary>
        private bool IsRefundSokiYoyaku()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            return dtaScrStt.BusinessKbn == BUSINESS_KBN_5 && dtaScrStt.ReservationKbn == "3";
        }

        /// <summary>
        /// 早期予約変更結果に座席情報が無いか
        /// </summary>
        private bool IsSeatInfoArrayNullJudge()
        {
            // Null-conditional access turns a missing KoteiTaniInfo, SectionInfo or array into
            // null.
            var strainInfos = localDataStore.GetDataStore<DtaSokiRsChgRst>().KoteiTaniInfo?.SectionInfo?.StrainInfoArray;
            // This is true when the array is null, when it is empty (All on an empty sequence is
            // true), or when every element has a null ZasekiInfoArray. One element with seat data
            // makes it false.
            return strainInfos == null || strainInfos.All(x => x.ZasekiInfoArray == null);
        }

        /// <summary>
        /// 早期予約の乗車変更（1：乗車日変更、2：座席変更）か
        /// </summary>
        private bool IsSokiYoyakuChgRide(string aJoshahenkoKbn)
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // This requires ReservationKbn "3" and OperationMode "5", plus a JoshahenkoKbn equal
            // to the argument. "1" is a ride-date change, and "2" is a seat change.
            return dtaScrStt.ReservationKbn == "3" && dtaScrStt.OperationMode == OPERATION_MODE_5 && dtaScrStt.JoshahenkoKbn == aJoshahenkoKbn;
        }

        /// <summary>
        /// 座席割引が公開済みか（予約詳細の座割公開フラグ）
        /// </summary>
        private bool IsZawarikokai()
        {
            // GetValueOrDefault maps a null flag to false, so an unset flag counts as not
            // published.
            return localDataStore.GetDataStore<DtaNadtil>().ZawarikokaiFlg.GetValueOrDefault();
        }

        /// <summary>
        /// Google Analyticsへ予約完了のイベントを送信する
        /// </summary>
        private void SendGoogleAnalyticsEvent()
        {
            // The task is discarded, so an analytics failure does not hold up the caller. If the
            // service was not obtained, the null-conditional call skips sending.
            _ = _iGoogleAnalyticsService?.ReserveEventAsync();
        }

        #endregion
    }
}
