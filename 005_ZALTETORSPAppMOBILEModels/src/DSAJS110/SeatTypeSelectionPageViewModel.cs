using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Controls;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS110
{
    /// <summary>
    /// State lives in two places: EntScreenData, whose six section areas (BoundingRosenArea1–3,
    /// ReturnRosenArea1–3) hold the user's picks, and the shared localDataStore, which the other
    /// screens read. Methods here move data between the two. RestoreSelected and CheckSelected copy
    /// stored requests into the entity, and CreateRequestData and GetSelectedSeat copy entity picks
    /// back into DtaRSRute.
    /// </summary>
    public class SeatTypeSelectionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 画面Entityデータ
        /// </summary>
        public SeatTypeSelectionPageEntity EntScreenData { set { _entScreenData = value; OnPropertyChanged(nameof(EntScreenData)); } get => _entScreenData; }

        /// <summary>
        /// 「席を離してもよい」ボタン押下コマンド
        /// </summary>
        public ICommand LeaveItButtonCommand { get; private set; }

        /// <summary>
        /// 「できるだけ指定した座席数分を空ける」ボタン押下コマンド
        /// </summary>
        public ICommand LimitedAdjacentButtonCommand { get; private set; }

        /// <summary>
        /// 「座席が離れても良い」ボタン押下コマンド
        /// </summary>
        public ICommand CanLeaveSeatButtonCommand { get; private set; }

        /// <summary>
        /// 「2列席限定」ボタン押下コマンド
        /// </summary>
        public ICommand LimitedTwoRowSeatButtonCommand { get; private set; }

        /// <summary>
        /// 「窓側に限定」ボタン押下コマンド
        /// </summary>
        public ICommand WindowSideButtonCommand { get; private set; }

        /// <summary>
        /// 「通路側に限定」ボタン押下コマンド
        /// </summary>
        public ICommand PassageSideButtonCommand { get; private set; }

        /// <summary>
        /// 「A」ボタン押下コマンド
        /// </summary>
        public ICommand AseatCommand { get; private set; }

        /// <summary>
        /// 「B」ボタン押下コマンド
        /// </summary>
        public ICommand BseatCommand { get; private set; }

        /// <summary>
        /// 「C」ボタン押下コマンド
        /// </summary>
        public ICommand CseatCommand { get; private set; }

        /// <summary>
        /// 「D」ボタン押下コマンド
        /// </summary>
        public ICommand DseatCommand { get; private set; }

        /// <summary>
        /// 「E」ボタン押下コマンド
        /// </summary>
        public ICommand EseatCommand { get; private set; }

        /// <summary>
        /// 「F」ボタン押下コマンド
        /// </summary>
        public ICommand FseatCommand { get; private set; }

        /// <summary>
        /// 「ほかの条件指定」ボタン押下コマンド
        /// </summary>
        public ICommand OtherConfigrationsButtonCommand { get; private set; }

        /// <summary>
        /// 「車両位置指定」ボタン押下コマンド
        /// </summary>
        public ICommand VehiclePositionDesignationsButtonCommand { get; private set; }

        /// <summary>
        /// Property names copied by reflection in ItemTransferSixTh from the outbound search
        /// conditions into a new DtaPHCond. A name that is missing on either type is skipped
        /// silently, so a misspelt entry copies nothing and raises no error. Each entry must match
        /// the property name exactly, including its case.
        /// </summary>
        private List<string> columnList = new List<string>() {
            "RoundTripType", "TicketOnlyFlg", "Adult", "Child", "JousyaTimeOfUse", "JEkiCd",
            "JEkiMei", "KEkiCd", "KEkiMei", "HcKbn", "SerchKbn", "ZtTrainFlg", "ZtTrainCnt", "TokaiKansenFlg",
            "KansenFlg", "KosokuJogaiFlg", "ZairaiFlg", "LocalJogaiFlg", "KiboCnt", "MuryoKbn", "HankanShitei",
            "JiYoyakuShitei", "WbSbt", "SyokaiKessaiDay"
        };

        /// <summary>配列の先頭・2番目</summary>
        public const int INT_ZERO = 0;
        /// <summary>
        /// Turns a zero-based section index into the one-based suffix of the area property names in
        /// GetSelectedSeat: index 0 plus INT_ONE reads BoundingRosenArea1 or ReturnRosenArea1.
        /// </summary>
        public const int INT_ONE = 1;

        /// <summary>希望順位（DTA-SCRSTT.OrderHope）第1～第3希望</summary>
        public const string DTA_SCRSTT_ORDERHOPE_1 = "1";
        public const string DTA_SCRSTT_ORDERHOPE_2 = "2";
        public const string DTA_SCRSTT_ORDERHOPE_3 = "3";

        /// <summary>希望処理区分（DTA-SCRSTT.DesiredProcessing）0:座席指定 1:申込 2:変更</summary>
        public const string DTA_SCRSTT_DESIREDPROCESSING_0 = "0";
        /// <summary>
        /// DesiredProcessing decides how CreateRequestData treats route infos already stored. "0"
        /// and "1" keep them all and append the current ones. "2" first removes the entries whose
        /// DesiredOrder equals the current OrderHope. ItemTransferFourTh resets the value to "0".
        /// </summary>
        public const string DTA_SCRSTT_DESIREDPROCESSING_1 = "1";
        public const string DTA_SCRSTT_DESIREDPROCESSING_2 = "2";

        /// <summary>
        /// 通信結果コード（WebCommunicationControler の結果コード）
        /// </summary>
        public enum ERROR_TYPE
        {
            /// <summary>
            /// BusinessErrorHandlingProcess compares aWebApiErrorCode against these values. For
            /// AI-305, -1 alone does not open the dedicated dialog: DtcIfdata.Ans must also equal
            /// "3", and otherwise the base handling runs.
            /// </summary>
            IDPW_NULL_BLANK = -1,   // サービス障害（DtcIfdata.Ans を参照）
            HIGH_LOAD_ERROR = -91,  // 高負荷
            INCORRECT_JSON = -92,   // 非高負荷エラー
            /// <summary>
            /// Timeouts get the same two-button dialog for AI-006 and AI-305. No other error code
            /// gets a custom dialog for AI-006.
            /// </summary>
            TIME_OUT = -101,        // 通信タイムアウト
        }

        /// <summary>
        /// 行きの列車
        /// </summary>
        public const string BOUNDING_TRAIN_STRING = "行きの列車";

        /// <summary>
        /// 帰りの列車
        /// </summary>
        public const string RETURN_TRAIN_STRING = "帰りの列車";

        /// <summary>
        /// 席を変更しない
        /// </summary>
        public const string SEAT_NOT_CHANGE_STRING = "座席を変更しない";

        /// <summary>
        /// おまかせで座席を指定
        /// </summary>
        public const string LEAVE_IT_SELECT_SEAT_STRING = "おまかせで座席を指定";

        /// <summary>
        /// 第{0}希望申し込みへ進む
        /// </summary>
        public const string NEXT_HOPE_APPLICATION = "第{0}希望申し込みへ進む";

        /// <summary>
        /// OpenアイコンFileName
        /// </summary>
        public const string OPEN_ICON_FILE_NAME = "search_options_v.png";

        /// <summary>
        /// CloseアイコンFileName
        /// </summary>
        public const string CLOSE_ICON_FILE_NAME = "search_options.png";

        /// <summary>
        /// 画面ステータスフラグ：トップ
        /// </summary>
        public const string DTA_SCRSTT_Top = "0";

        /// <summary>
        /// 画面ステータスフラグ：通常申し込み
        /// </summary>
        public const string DTA_SCRSTT_NomalApplication = "1";

        /// <summary>
        /// 画面ステータスフラグ：チケットレス事前受取り申し込み
        /// </summary>
        public const string DTA_SCRSTT_TicketlessAdvanceReservation = "2";

        /// <summary>
        /// 画面ステータスフラグ：特急メール（お気に入り申し込み）
        /// </summary>
        public const string DTA_SCRSTT_Favorite = "3";

        /// <summary>
        /// 画面ステータスフラグ：ポイント申し込み
        /// </summary>
        public const string DTA_SCRSTT_UsePoint = "4";

        /// <summary>
        /// 画面ステータスフラグ：乗り換え検索申し込み
        /// </summary>
        public const string DTA_SCRSTT_RideChange = "5";

        /// <summary>
        /// 画面ステータスフラグ：お気に入り登録申し込み
        /// </summary>
        public const string DTA_SCRSTT_FavoritRegister = "6";

        /// <summary>
        /// 画面ステータスフラグ：基本条件設定申し込み
        /// </summary>
        public const string DTA_SCRSTT_BasicConditionSetting = "7";

        /// <summary>
        /// 画面ステータスフラグ：乗り換え(帰りのみ)申し込み
        /// </summary>
        public const string DTA_SCRSTT_RideChangeReturnTripOnly = "8";

        /// <summary>
        /// 往復フラグ：往路
        /// </summary>
        public const string RoundTripOutbound = "1";

        /// <summary>
        /// 往復フラグ：復路
        /// </summary>
        public const string RoundTripReturn = "2";

        /// <summary>
        /// 往復区分：片道
        /// </summary>
        public const string ROUND_TRIP_KBN_1 = "1";

        /// <summary>
        /// 往復区分：往復
        /// </summary>
        public const string ROUND_TRIP_KBN_2 = "2";

        /// <summary>
        /// 往復区分：往路
        /// </summary>
        public const string ROUND_TRIP_KBN_3 = "3";

        /// <summary>
        /// 申し込み種別：通常申し込み
        /// </summary>
        public const string DTA_SCRSTT_NomalReservation = "0";

        /// <summary>
        /// 申し込み種別：事前受取り申し込み
        /// </summary>
        public const string DTA_SCRSTT_AdvanceReservation = "1";

        /// <summary>
        /// 申し込み種別：夜行指定申し込み
        /// </summary>
        public const string DTA_SCRSTT_NightReservation = "2";

        /// <summary>
        /// 座席変更区分：座席変更取消
        /// </summary>
        public const string DTA_SCRSTT_SeatChangeCanel = "0";

        /// <summary>
        /// 座席変更区分：座席変更あり
        /// </summary>
        public const string DTA_SCRSTT_SeatChange = "1";

        /// <summary>
        /// 座席変更区分：座席変更なし
        /// </summary>
        public const string DTA_SCRSTT_NoSeatChange = "2";

        /// <summary>
        /// 希望順番 1
        ///  </summary>
        public const string First = "1";

        /// <summary>
        /// 希望順番 2
        /// </summary>
        public const string Second = "2";

        /// <summary>
        /// 希望順番 3
        /// </summary>
        public const string Third = "3";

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

        /// <summary>
        /// 経路希望：1
        /// </summary>
        public const int KEIRO_KIBOU_1 = 1;

        /// <summary>
        /// 経路希望：2
        /// </summary>
        public const int KEIRO_KIBOU_2 = 2;

        /// <summary>
        /// 経路希望：3
        /// </summary>
        public const int KEIRO_KIBOU_3 = 3;

        /// <summary>
        /// 設備アイコンファイル
        /// </summary>
        public const string HAZA_ICON_FILE = "equipment_type.png";

        /// <summary>
        /// 設備アイコンファイル
        /// </summary>
        public const string ROZA_ICON_FILE = "icon.png";

        /// <summary>
        /// 設備アイコンファイル
        /// </summary>
        public const string GRAN_CLASS_ICON_FILE = "granclass.png";

        /// <summary>
        /// 設備アイコンファイル
        /// </summary>
        public const string UNRESERVED_SEAT_ICON_FILE = "jibun.png";

        /// <summary>
        /// 設備種別：歯座
        /// </summary>
        public const string HAZA_KUBUN = "3";

        /// <summary>
        /// 設備種別：浪座
        /// </summary>
        public const string ROZA_KUBUN = "1";

        /// <summary>
        /// 設備種別：7
        /// </summary>
        public const string AZA_KUBUN = "7";

        /// <summary>
        /// 設備種別：自由席
        /// </summary>
        public const string FREE_KUBUN = "9";

        /// <summary>
        /// GC車種別
        /// </summary>
        public const string GC_TYPE_1 = "1";

        /// <summary>
        /// GC車種別
        /// </summary>
        public const string GC_TYPE_2 = "2";

        /// <summary>
        /// GC車種別
        /// </summary>
        public const string GC_TYPE_3 = "3";

        /// <summary>
        /// 指定席
        /// </summary>
        public const string RESERVE_SEAT_STRING = "指定席";

        /// <summary>
        /// グリーン
        /// </summary>
        public const string GREEN_STRING = "グリーン";

        /// <summary>
        /// グランクラス
        /// </summary>
        public const string GRAN_CLASS = "グランクラス";

        /// <summary>
        /// 自由席
        /// </summary>
        public const string FREE_SEAT_STRING = "自由席";

        /// <summary>
        /// 付属（01：グランクラスアイコン付き）
        /// </summary>
        public const string INCIDENTAL_01 = "01";

        /// <summary>
        /// 付属（02）
        /// </summary>
        public const string INCIDENTAL_02 = "02";

        /// <summary>
        /// JRTポイント商品利用区分：不可
        /// </summary>
        public const string JRT_PRIYOFLG_NOPOINT = "0";

        /// <summary>
        /// JRTポイント商品利用区分：Eチケット/Eバリュー
        /// </summary>
        public const string JRT_PRIYOFLG_ETIKEUPPGRADE = "1";

        /// <summary>
        /// JRTポイント商品利用区分：Eチケット
        /// </summary>
        public const string JRT_PRIYOFLG_ETIKE = "2";

        /// <summary>
        /// JRTポイント商品利用区分：在来
        /// </summary>
        public const string JRT_PRIYOFLG_ZAIRAI = "3";

        /// <summary>
        /// 様式図
        /// </summary>
        public const string KEISHIKI_STANDARD_ONE_SEAT = "01";

        /// <summary>
        /// 様式図
        /// </summary>
        public const string KEISHIKI_STANDARD_TWO_SEAT = "02";

        /// <summary>
        /// 様式図
        /// </summary>
        public const string KEISHIKI_STANDARD_THREE_SEAT = "03";

        /// <summary>
        /// 様式図
        /// </summary>
        public const string KEISHIKI_STANDARD_FOUR_SEAT = "04";

        /// <summary>
        /// 様式図
        /// </summary>
        public const string KEISHIKI_STANDARD_FIVE_SEAT = "05";

        /// <summary>
        /// 様式図
        /// </summary>
        public const string KEISHIKI_STANDARD_SIX_SEAT = "06";

        /// <summary>
        /// 様式図
        /// </summary>
        public const string KEISHIKI_SPECIAL_FOUR_SEAT = "11";

        /// <summary>
        /// 様式図
        /// </summary>
        public const string KEISHIKI_SPECIAL_THREE_SEAT = "13";

        /// <summary>
        /// 配列
        /// </summary>
        public const string HAIRETSU_NON_PASSAGE = "00";

        /// <summary>
        /// 配列
        /// </summary>
        public const string HAIRETSU_A_B_PASSAGE = "01";

        /// <summary>
        /// 配列
        /// </summary>
        public const string HAIRETSU_A_B_B_C_PASSAGE = "02";

        /// <summary>
        /// 配列
        /// </summary>
        public const string HAIRETSU_A_C_PASSAGE = "03";

        /// <summary>
        /// 配列
        /// </summary>
        public const string HAIRETSU_B_C_PASSAGE = "04";

        /// <summary>
        /// 配列
        /// </summary>
        public const string HAIRETSU_B_D_PASSAGE = "05";

        /// <summary>
        /// 配列
        /// </summary>
        public const string HAIRETSU_C_D_PASSAGE = "06";

        /// <summary>
        /// 列指定：1
        /// </summary>
        public const string RETSU_SHITEI_FUKA = "1";

        /// <summary>
        /// 車両一致指定：1
        /// </summary>
        public const string SHARYO_ITI_SHITEI_FUKA = "1";

        /// <summary>
        /// 段列：3
        /// </summary>
        public const string DANRETSU_3 = "03";

        /// <summary>
        /// 段列：4
        /// </summary>
        public const string DANRETSU_4 = "04";

        /// <summary>
        /// 段列：5
        /// </summary>
        public const string DANRETSU_5 = "05";

        /// <summary>
        /// 段列：6
        /// </summary>
        public const string DANRETSU_6 = "06";

        /// <summary>
        /// 段列：7
        /// </summary>
        public const string DANRETSU_7 = "07";

        /// <summary>
        /// 段列：8
        /// </summary>
        public const string DANRETSU_8 = "08";

        /// <summary>
        /// 両端ｏｒセンター席：両端
        /// </summary>
        public const string ENDORCENTER_1 = "1";

        /// <summary>
        /// 両端ｏｒセンター席：その他
        /// </summary>
        public const string ENDORCENTER_2 = "2";

        /// <summary>
        /// 両端ｏｒセンター席：どの位置でもよい
        /// </summary>
        public const string ENDORCENTER_3 = "3";

        /// <summary>
        /// サイド希望：1
        /// </summary>
        public const string SIDE_REQUEST_1 = "1";

        /// <summary>
        ///  サイド希望：2
        /// </summary>
        public const string SIDE_REQUEST_2 = "2";

        /// <summary>
        /// 分散：1
        /// </summary>
        public const string DISPERSE_1 = "1";

        /// <summary>
        /// 乗割：1
        /// </summary>
        public const string NORIWARI_1 = "1";

        /// <summary>
        /// 乗割：0
        /// </summary>
        public const string NORIWARI_0 = "0";

        /// <summary>
        /// 上旅一致フラグ：1
        /// </summary>
        public const string JORYOITTAI_1 = "1";

        /// <summary>
        /// 乗継ぎ区分：0
        /// </summary>
        public const string NORITSUGI_0 = "0";

        /// <summary>
        /// OtokyuSyoKbn：0
        /// </summary>
        public const string OTOKYUSYOKBN_0 = "0";

        /// <summary>
        /// OtokyuSyoKbn：1
        /// </summary>
        public const string OTOKYUSYOKBN_1 = "1";

        /// <summary>
        /// OtokyuSyoKbn：2
        /// </summary>
        public const string OTOKYUSYOKBN_2 = "2";

        /// <summary>
        /// ANSコード：0531
        /// </summary>
        public const string ANS_CODE_0531 = "0531";

        /// <summary>
        /// ｾ
        /// </summary>
        public const string CUPID_HALF_KANA_SE = "ｾ";

        /// <summary>
        /// R
        /// </summary>
        public const string MOID_R = "R";

        /// <summary>
        /// Seat letters in the same order as the DANRETSU_3 to DANRETSU_8 mapping. InputCheck joins
        /// each letter with "SeatInfomation" to read a detail-entity property by reflection, so a
        /// new letter needs a matching property on SeatTypeSelectionPageDetailEntity.
        /// </summary>
        List<string> SeatHeadList = new List<string>() {
            "A", "B", "C" , "D", "E", "F"
        };

        /// <summary>
        /// 通信処理後のエラー処理（変更後）
        /// </summary>
        /// <param name="aWebApiErrorCode">エラー種別</param>
        /// <param name="aApiKey">API識別名</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // Only the API keys AI-006 and AI-305 get custom dialogs; every other key goes to the
            // base class. Every custom dialog here passes the same two labels with positions 0 and
            // 1. DialogResult uses that position: 0 rolls the data store back, and any other value
            // goes to the base handler.
            switch (aApiKey)
            {
            // AI-006 handles timeout specially and sends every other code to the base handler.
            case "AI-006":
                switch (aWebApiErrorCode)
                {
                case (int)ERROR_TYPE.TIME_OUT:
                    BusinessErrornDialog_TimeOut("設備・商品選択画面に戻る", "ホーム画面に戻る", 0, 1);
                    break;
                default:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
                }

                break;
            case "AI-305":
                switch (aWebApiErrorCode)
                {
                // High load (-91) and the non-high-load code (-92) open different dialogs,
                // although both offer the same two buttons.
                case (int)ERROR_TYPE.HIGH_LOAD_ERROR:
                    BusinessErrornDialog_HighLoad("設備・商品選択画面に戻る", "ホーム画面に戻る", 0, 1);
                    break;
                case (int)ERROR_TYPE.INCORRECT_JSON:
                    BusinessErrornDialog_HighLoadError("設備・商品選択画面に戻る", "ホーム画面に戻る", 0, 1);
                    break;
                case (int)ERROR_TYPE.IDPW_NULL_BLANK:
                    // Reads the Ans field of whatever DtcIfdata is stored at this moment.
                    // EventCallBusinessDateProcessing and ShowThisView replace that object, so the
                    // value comes from the latest exchange written there.
                    if (localDataStore.GetDataStore<DtcIfdata>().Ans == "3")
                    {
                        BusinessErrornDialog_JRTicketServiceError("設備・商品選択画面に戻る", "ホーム画面に戻る", 0, 1);
                    }
                    else
                    {
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }

                    break;
                // Any AI-305 error code not listed here uses the base handling.
                case (int)ERROR_TYPE.TIME_OUT:
                    BusinessErrornDialog_TimeOut("設備・商品選択画面に戻る", "ホーム画面に戻る", 0, 1);
                    break;
                default:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
                }

                break;
            default:
                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                break;
            }
        }

        /// <summary>
        /// エラーダイアログボタンが押されたときのイベント
        /// </summary>
        /// <param name="pos">押されたボタンの順序</param>
        public override void DialogResult(int pos)
        {
            // Logs the screen id and the pressed position before acting, so rollbacks can be
            // traced in the console.
            ConsoleLog.WriteLine("ID[" + ViewModelScreenId + "] DialogResult( " + pos + " )");
            // Position 0 is the first dialog button. It restores the local data store from the
            // last BackupDataStore snapshot, which this class takes at the start of the back,
            // proceed and confirm handlers, undoing their writes. The view model stays on this
            // screen.
            if (pos == 0)
            {
                localDataStore.RollBackDataStore();
            }
            else
            {
                // Any other position, such as the second button, is handled entirely by the base
                // class.
                base.DialogResult(pos);
            }
        }

        /// <summary>
        /// 自画面のCommand定義
        /// </summary>
        /// <param name="navigationService">NavigationServiceクラス</param>
        public SeatTypeSelectionPageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // This id is passed to the screen model and appears in the console log. Other methods
            // here write the literal "DSAJS110" into TransitionParent and the operation log, so
            // the two must stay equal.
            this.ViewModelScreenId = "DSAJS110";
            // Links the back, proceed and confirm event names to their handlers through the base
            // class table. The EVENT_PARAMETER_* strings are the keys the view must send.
            this.AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_BACK, ExecButtonFunction(BtnBack_OnClicked));
            this.AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_PROCEED, ExecButtonFunction(BtnProceedToTheNextHopeApplication_OnClicked));
            this.AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CONFIRM, ExecButtonFunction(BtnConfirmApplicationDetails_OnClicked));
            // Each seat-preference command takes the section's detail entity as its parameter. One
            // command therefore serves all six section areas, and each handler changes only the
            // entity it receives.
            LeaveItButtonCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await LeaveItButton_OnClicked(arg));
            LimitedAdjacentButtonCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await LimitedAdjacentButton_OnClicked(arg));
            CanLeaveSeatButtonCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await CanLeaveSeatButton_OnClicked(arg));
            LimitedTwoRowSeatButtonCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await LimitedTwoRowSeatButton_OnClicked(arg));
            WindowSideButtonCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await WindowSideButton_OnClicked(arg));
            PassageSideButtonCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await PassageSideButton_OnClicked(arg));
            AseatCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await AseatButton_OnClicked(arg));
            BseatCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await BseatButton_OnClicked(arg));
            CseatCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await CseatButton_OnClicked(arg));
            DseatCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await DseatButton_OnClicked(arg));
            EseatCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await EseatButton_OnClicked(arg));
            FseatCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await FseatButton_OnClicked(arg));
            // The two expand commands only flip a visibility flag on the section and leave the
            // seat selections alone.
            OtherConfigrationsButtonCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await OnOtherConfigrationsButtonClicked(arg));
            VehiclePositionDesignationsButtonCommand = new Command<SeatTypeSelectionPageDetailEntity>(async arg => await VehiclePositionDesignationsButtonClicked(arg));
            // 最初の業務特有処理は、ここに記述
            AddCommandFunctionTable(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE, EventCallBusinessDateProcessing);
            // Registers the two model callbacks. The model calls
            // SelfCallBackBusinessDateProcessing or SelfCallBackZasekiKeishikiProcessing, which
            // raise these event names, so the constant strings and the registered handlers must
            // stay paired.
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, CallBackBusinessDateProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_SEAT_FORMAT, CallBackZasekiKeishikiProcessing);
        }

        /// <summary>
        /// Starts as an empty entity so bindings have a target before loading. Loading replaces it
        /// with a whole new instance through the EntScreenData setter, which raises the change
        /// notification. Dispose clears it and sets it to null.
        /// </summary>
        SeatTypeSelectionPageEntity _entScreenData = new SeatTypeSelectionPageEntity();

        /// <summary>
        /// Created in InitializeAsync and released in Dispose. EventCallBusinessDateProcessing and
        /// ShowThisView use it without a null check, so they depend on InitializeAsync having run
        /// first.
        /// </summary>
        SeatTypeSelectionPageModel ModelInstance;

        /// <summary>
        /// 座席表の参照位置
        /// </summary>
        public int _seatMapCount;

        /// <summary>
        /// 初期化（画面Modelのインスタンス生成）
        /// </summary>
        /// <param name="navigationData"></param>
        /// <returns></returns>
        public override Task InitializeAsync(object navigationData)
        {
            // The model receives this view model and the screen id. It is built before the base
            // initialization continues so that it already exists when the self-raised loading
            // events reach it.
            ModelInstance = new SeatTypeSelectionPageModel(this, ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初回処理
        /// </summary>
        /// <returns></returns>
        public override Task InitialProcessingStartAsync()
        {
            // BusinessCommonの関数を実行
            SelfCallBusinessDateProcessing();
            // Raises the first loading event before the base initial processing, so the data-store
            // reset in EventCallBusinessDateProcessing is queued first.
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// バックキーが押された時の処理
        /// </summary>
        public override bool OnBackKeyPressed()
        {
            // Acts only while the page is visible. The back logic is posted to the UI dispatcher
            // and not awaited, so the base result is returned at once while BtnBack_OnClicked runs
            // later.
            if (PageIsVisible)
            {
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    // Goes through the same path as the on-screen back button, including the
                    // data-store backup.
                    await BtnBack_OnClicked();
                });
            }
            return base.OnBackKeyPressed();
        }

        #region ボタン押下処理

        /// <summary>
        /// 「席を離してもよい」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task LeaveItButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            // Exceptions are logged and turned into the system alert, so a failing handler does
            // not reach the Command that invoked it.
            try
            {
                // Returning when already selected means a tap never clears the chosen option.
                // Together with SelectedAllClear this keeps exactly one of the twelve options
                // selected after any option tap.
                if (arg.LeaveItButtonIsSelected)
                {
                    return;
                }
                // Clears all twelve options before selecting this one, so the selection behaves
                // like a radio group within this section only.
                SelectedAllClear(arg);
                arg.LeaveItButtonIsSelected = true;
                // The one-millisecond delay only gives the async method an await; the real work
                // above is synchronous.
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("LeaveItButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「できるだけ指定した座席数分を空ける」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task LimitedAdjacentButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // Same one-of-twelve rule as the other option handlers: a repeat tap is ignored,
                // and otherwise every option is cleared before this one is set.
                if (arg.LimitedAdjacentButtonIsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.LimitedAdjacentButtonIsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("LimitedAdjacentButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「座席が離れても良い」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task CanLeaveSeatButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // Already selected means nothing changes. Otherwise this becomes the section's
                // only selected option.
                if (arg.CanLeaveSeatButtonIsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.CanLeaveSeatButtonIsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("CanLeaveSeatButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「2列席限定」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task LimitedTwoRowSeatButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // The two-seat-row choice becomes LimitTo2RSt = true in GetSelectedSeat when the
                // request is built.
                if (arg.LimitedTwoRowSeatButtonIsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.LimitedTwoRowSeatButtonIsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("LimitedTwoRowSeatButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「窓側に限定」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task WindowSideButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // Window side is sent as SideRequest "01" by GetSelectedSeat.
                if (arg.WindowSideButtonIsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.WindowSideButtonIsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("WindowSideButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「通路側に限定」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task PassageSideButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // Aisle side is sent as SideRequest "02" by GetSelectedSeat.
                if (arg.PassageSideButtonIsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.PassageSideButtonIsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("PassageSideButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「A」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task AseatButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // The seat-letter handlers set IsSelected on the letter's SeatInfomationEntity,
                // not on a flag of the detail entity. GetSelectedSeat turns A into Danretsu "03".
                if (arg.ASeatInfomation.IsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.ASeatInfomation.IsSelected = true;
                // Unlike the B to F handlers, this one also raises a PropertyChanged named
                // ASeatInfomation on the view model itself.
                OnPropertyChanged("ASeatInfomation");
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("AseatButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「B」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task BseatButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // B becomes Danretsu "04" in GetSelectedSeat and is restored from "04" in
                // CheckSelected.
                if (arg.BSeatInfomation.IsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.BSeatInfomation.IsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("BseatButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「C」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task CseatButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // C corresponds to Danretsu "05".
                if (arg.CSeatInfomation.IsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.CSeatInfomation.IsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("CseatButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「D」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task DseatButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // D corresponds to Danretsu "06".
                if (arg.DSeatInfomation.IsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.DSeatInfomation.IsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("DseatButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「E」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task EseatButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // E corresponds to Danretsu "07".
                if (arg.ESeatInfomation.IsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.ESeatInfomation.IsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("EseatButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「F」ボタン押下時
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task FseatButton_OnClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // F corresponds to Danretsu "08".
                if (arg.FSeatInfomation.IsSelected)
                {
                    return;
                }
                SelectedAllClear(arg);
                arg.FSeatInfomation.IsSelected = true;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("FseatButton_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「ほかの条件指定」ボタン押下時（開閉の切替え）
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task OnOtherConfigrationsButtonClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // Flips only the expansion of the other-conditions panel. CheckSelected also opens
                // it when it restores one of the options shown inside it.
                arg.OtherConfigrationsButtonIsExpand = !arg.OtherConfigrationsButtonIsExpand;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("OnOtherConfigrationsButtonClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 「車両位置指定」ボタン押下時（開閉の切替え）
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private async Task VehiclePositionDesignationsButtonClicked(SeatTypeSelectionPageDetailEntity arg)
        {
            try
            {
                // Flips only the vehicle-position panel. The position checkboxes themselves are
                // bound directly and not handled by any command here.
                arg.VehiclePositionDesignationsBtnExpand = !arg.VehiclePositionDesignationsBtnExpand;
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("VehiclePositionDesignationsButtonClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 座席希望の選択をすべて解除
        /// </summary>
        /// <param name="arg">区間別画面データ</param>
        private void SelectedAllClear(SeatTypeSelectionPageDetailEntity arg)
        {
            // Resets the twelve mutually exclusive options: six buttons and six seat letters. The
            // vehicle-position checks (BothEnds, OtherBothEnds, CanAnyPosition) and the panel
            // expansion flags are not touched, so they stay independent of this group.
            arg.LeaveItButtonIsSelected = false;
            arg.LimitedAdjacentButtonIsSelected = false;
            arg.CanLeaveSeatButtonIsSelected = false;
            arg.LimitedTwoRowSeatButtonIsSelected = false;
            arg.WindowSideButtonIsSelected = false;
            arg.PassageSideButtonIsSelected = false;
            arg.ASeatInfomation.IsSelected = false;
            arg.BSeatInfomation.IsSelected = false;
            arg.CSeatInfomation.IsSelected = false;
            arg.DSeatInfomation.IsSelected = false;
            arg.ESeatInfomation.IsSelected = false;
            arg.FSeatInfomation.IsSelected = false;
        }

        /// <summary>
        /// 「戻る」ボタン押下時
        /// </summary>
        private async Task BtnBack_OnClicked()
        {
            // The snapshot is taken before any data-store writes, so choosing dialog button 0
            // after a failure restores the state from before this press.
            localDataStore.BackupDataStore();
            await BtnBackClicked();
        }

        /// <summary>
        /// 「第{0}希望申し込みへ進む」ボタン押下時
        /// </summary>
        private async Task BtnProceedToTheNextHopeApplication_OnClicked()
        {
            localDataStore.BackupDataStore();
            // A non-empty result means InputCheck failed and nothing else ran. On success the
            // method navigates and returns string.Empty, so no alert is shown.
            string errorMessage = await BtnProceedToTheNextHopeApplicationClicked(EventStringForLog.NextApplication);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                ShowDisplayAlert(errorMessage);
            }
        }

        /// <summary>
        /// 「申込内容を確認する」ボタン押下時
        /// </summary>
        private async Task BtnConfirmApplicationDetails_OnClicked()
        {
            localDataStore.BackupDataStore();
            string errorMessage = await BtnConfirmApplicationDetailsClicked(EventStringForLog.ConfirmApplicationDetail);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                ShowDisplayAlert(errorMessage);
            }
        }

        /// <summary>
        /// エラーメッセージのポップアップ表示
        /// </summary>
        /// <param name="errorStr">エラーメッセージ</param>
        public void ShowDisplayAlert(string errorStr)
        {
            // The popup push is not awaited, so this method returns before the dialog appears.
            PopUpAlertDlog dialog = new PopUpAlertDlog(null, errorStr, "OK", null, ShowSystemAlertDialog);
            MopupService.Instance.PushAsync(dialog, true);
        }

        #endregion

        #region 画面遷移

        /// <summary>
        /// 申込内容確認画面へ遷移
        /// </summary>
        public async Task MoveJSASJ112()
        {
            // These navigation helpers are named after the target screen ids. ItemTransferNineTh
            // writes the same ids into the operation log as NextScreenName.
            await navigationService.NavigateChangeModalViewAsync<ConfirmSubscriptionPageViewModel>();
        }

        /// <summary>
        /// QR申込内容確認画面へ遷移
        /// </summary>
        public async Task MoveDSAJS172()
        {
            // Reached only when IsAdvanceReservationQRTicket is true, after SetDtaScrSttFor11 has
            // set TicketType "1".
            await navigationService.NavigateChangeModalViewAsync<QRConfirmSubscriptionPageViewModel>();
        }

        /// <summary>
        /// 設備・商品選択画面へ遷移
        /// </summary>
        public async Task MoveJSASJ107()
        {
            // Back target for the non-QR path when nothing about the seat change was altered.
            await navigationService.NavigateChangeModalViewAsync<EquipmentCommodityPageViewModel>();
        }

        /// <summary>
        /// QR設備・商品選択画面へ遷移
        /// </summary>
        public async Task MoveDSAJS167()
        {
            // Back target when DtaScrStt.TicketType is "1".
            await navigationService.NavigateChangeModalViewAsync<QREquipmentCommodityPageViewModel>();
        }

        /// <summary>
        /// 経路検索結果画面へ遷移
        /// </summary>
        public async Task MoveJSASJ105()
        {
            // Target of the next-hope flow, after ItemTransferFourTh has moved OrderHope forward.
            await navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
        }

        #endregion

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Dispose()
        {
            // The model is released first. The screen entity's properties are then cleared and the
            // reference dropped, and only then does the base class dispose.
            ModelInstance?.Dispose();
            ModelInstance = null;
            ClearProperty(_entScreenData);
            _entScreenData = null;
            base.Dispose();
        }

        #region 業務特有処理（親画面呼出し）
        /// <summary>
        /// ViewModelSelfEvent実行
        /// </summary>
        void SelfCallBusinessDateProcessing()
        {
            // The three Self* methods route through ViewModelSelfEvent with the names registered
            // in the constructor. The two callback versions are handed to the model as delegates
            // and invoked by it.
            ViewModelSelfEvent(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE);
        }

        /// <summary>
        /// ViewModelSelfEvent実行
        /// </summary>
        void SelfCallBackBusinessDateProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
        }

        /// <summary>
        /// ViewModelSelfEvent実行
        /// </summary>
        void SelfCallBackZasekiKeishikiProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_SEAT_FORMAT);
        }

        /// <summary>
        /// 初回処理
        /// </summary>
        async Task EventCallBusinessDateProcessing()
        {
            //（IFCmDataをクリアしてから処理実行（ロールバック対象としない為））
            DtcIfdata tempIfcm = localDataStore.GetDataStore<DtcIfdata>();
            // Replaces the stored DtcIfdata with a fresh instance. OperationLog is the only field
            // carried over, so fields such as Ans from earlier exchanges do not reach this
            // screen's error handling.
            DtcIfdata backup = new DtcIfdata();
            backup.OperationLog = tempIfcm.OperationLog;
            localDataStore.SetDataStore(backup);

            // 直接モデルを呼ぶ
            ModelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);
            // The model call above receives SelfCallBackBusinessDateProcessing, so loading
            // continues in CallBackBusinessDateProcessing.
            await Task.Delay(1);
        }

        /// <summary>
        /// BusinessCommon実行からの戻り処理
        /// </summary>
        public async Task CallBackBusinessDateProcessing()
        {
            // Must run before anything else here, because CreateViewEntity, RestoreSelected and
            // the skip check read the four train fields it fills from the stores chosen by
            // OrderHope.
            SetTrainData();
            //遷移元が確認画面の場合
            if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS112"
                || localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS172")
            {
                // 編集画面情報を初期化 
                SeatTypeSelectionPageEntity nEntScreenData = CreateViewEntity();
                //画面の復元
                nEntScreenData = RestoreSelected(nEntScreenData);
                // The entity is built with defaults and then overlaid with choices from DtaRSRute
                // by RestoreSelected, and only the finished object is assigned, so the view sees a
                // single update.
                EntScreenData = nEntScreenData;
                // InitializeCommunicationCompleted(false, false) is called on each path that ends
                // on this screen, always after EntScreenData is set.
                this.InitializeCommunicationCompleted(false, false);
            }
            //遷移元が設備・商品選択画面の場合
            else
            {
                //設備商品選択画面からの遷移　初期表示処理
                await MoveFromEquipmentCommodityPageInitializeProcessing();
            }
        }
        #endregion

        /// <summary>
        /// 戻るボタンのクリック処理
        /// </summary>
        /// <returns></returns>
        public async Task BtnBackClicked()
        {
            // SetDtaScrStt marks this screen as TransitionParent before the move. Only SeatChange
            // ("1") and NoSeatChange ("2") lead anywhere; for any other SeetChangeKbn value, "0"
            // included, the method returns without navigating.
            var dta_scr_Stt = localDataStore.GetDataStore<DtaScrStt>();
            SetDtaScrStt();
            switch (dta_scr_Stt.SeetChangeKbn)
            {
            case DTA_SCRSTT_SeatChange:
                // When the seat change is abandoned by going back, SeetChangeKbn is reset to "0"
                // before returning to the confirmation screen.
                SetDtaScrSttFor10();
                await MoveJSASJ112();
                break;
            case DTA_SCRSTT_NoSeatChange:
                // TicketType "1" is written by SetDtaScrSttFor11 on the QR path, so going back
                // returns to the QR equipment screen in that case.
                if ("1".Equals(localDataStore.GetDataStore<DtaScrStt>().TicketType))
                {
                    await MoveDSAJS167();
                }
                else
                {
                    await MoveJSASJ107();
                }
                break;
            }

        }

        #region 確認画面への遷移挙動
        /// <summary>
        /// 「申込内容を確認する」ボタン押下時
        /// </summary>
        /// <returns></returns>
        public async Task<string> BtnConfirmApplicationDetailsClicked(EventStringForLog logType)
        {
            // Confirm flow: validate, decide whether a request needs building, log, mark this
            // screen as TransitionParent, then choose between the QR and the normal confirmation
            // screen.
            DtaScrStt dta_scr_Stt = localDataStore.GetDataStore<DtaScrStt>();
            // Returns the stored comment "018158" when any section lacks a selection. The data
            // store is not changed on this path beyond the snapshot already taken.
            if (InputCheck() == false)
            {
                return localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018158");
            }

            // qRFlag stays true only when no section shows an unselected "座席を変更しない" text on its
            // LeaveIt or LimitedAdjacent button. Because && binds tighter than ||, each button's
            // three tests form one group. Example: if a second section shows that text on LeaveIt
            // and it is unselected, the flag becomes false and the loop stops.
            bool qRFlag = true;
            foreach (SeatTypeSelectionPageDetailEntity ent in GetAllShowRosen())
            {
                if (ent.LeaveItButtonIsSelected == false && ent.LeaveItButtonIsVisible && ent.LeaveItButtonText == SEAT_NOT_CHANGE_STRING
                    || ent.LimitedAdjacentButtonIsSelected == false && ent.LimitedAdjacentButtonIsVisible && ent.LimitedAdjacentButtonText == SEAT_NOT_CHANGE_STRING)
                {
                    qRFlag = false;
                    break;
                }
            }

            // When the flag holds in seat-change mode, SeetChangeKbn is only reset to "0" and
            // CreateRequestData is skipped, so DtaRSRute keeps its existing route infos.
            if (qRFlag && dta_scr_Stt.SeetChangeKbn == DTA_SCRSTT_SeatChange)
            {
                SetDtaScrSttFor10();
            }
            else
            {
                //次IFの送信データ作成
                CreateRequestData();
            }

            //業務ログをセット
            ItemTransferNineTh(logType);

            // Runs after ItemTransferNineTh because the log reads the old TransitionParent as
            // PrevScreenName; swapping the two lines would log this screen as its own predecessor.
            SetDtaScrStt();

            //判定
            var isQRTicket = SubFunction.IsExistQRTicket(localDataStore.GetDataStore<DtaRSRute>().RouteInfos);
            // The QR check reads DtaRSRute as it stands now, including any route infos that
            // CreateRequestData has just written.
            if (IsAdvanceReservationQRTicket(isQRTicket))
            {
                // TicketType "1" set here later steers the back button of this screen to the QR
                // equipment screen.
                SetDtaScrSttFor11();
                await MoveDSAJS172();
            }
            else
            {
                await MoveJSASJ112();
            }
            return string.Empty;

        }

        /// <summary>
        /// 「第{0}希望申し込みへ進む」ボタン押下時
        /// </summary>
        /// <returns></returns>
        public async Task<string> BtnProceedToTheNextHopeApplicationClicked(EventStringForLog logType)
        {
            // Next-hope flow, in order: validate, copy outbound search conditions, build the
            // request, log, advance OrderHope, then go to route search results. ItemTransferNineTh
            // runs before ItemTransferFourTh so the log names the hope being moved to: OrderHope
            // "1" logs "第2…", any other value "第3…".
            if (InputCheck() == false)
            {
                return localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018158");
            }

            //経路サーチ起動パラメータの処理
            ItemTransferSixTh();

            //確認画面で送信する次IFの送信データ作成
            CreateRequestData();

            //業務ログをセット
            ItemTransferNineTh(logType);

            //必要情報設定処理4
            ItemTransferFourTh();

            //経路検索結果への遷移
            await MoveJSASJ105();

            // Reaching here means navigation ran; callers treat the empty string as success.
            return string.Empty;
        }

        #endregion


        /// <summary>
        /// 設備商品選択画面からの遷移　初期表示処理
        /// </summary>
        /// <returns></returns>
        private async Task MoveFromEquipmentCommodityPageInitializeProcessing()
        {
            //2023制度改正 Start
            //座席希望設定が設定されていない or 指定地座席指定はあるが希望絞り込み条件が設定されていない場合
            var DtaScr = localDataStore.GetDataStore<DtaScrStt>();
            //トレインリストの座席指定可不可
            bool outBoundIsExist = true;
            // The flags start true and stay true unless a section is found whose first facility is
            // not FREE_KUBUN. Example: outbound sections with first facilities "9" and "9" count
            // zero, so the flag stays true; one section with "1" counts one and makes it false. A
            // missing item object leaves its flag true.
            bool returnIsExist = true;
            //希望順位指定は、１：乗車日希望経路サーチ結果箇所の座席指定可不可
            if (string.IsNullOrEmpty(DtaScr.OrderHope) || DtaScr.OrderHope == DTA_SCRSTT_ORDERHOPE_1)
            {
                //往路にあるFacilitiesが、未指定号車（９：自由席）の必要がある

                DtaFOBItm outBoundConditionItm = localDataStore.GetDataStore<DtaFOBItm>();
                DtaFRTItm returnConditionItm = localDataStore.GetDataStore<DtaFRTItm>();
                if (outBoundConditionItm.Fobitm != null && outBoundConditionItm.Fobitm.Sections.Length > 0)
                {
                    // Sections with null or empty Facilities do not count, so they are treated
                    // like free-seat sections. The outbound test requires Sections.Length above
                    // zero, while the return test only requires Sections to be non-null.
                    outBoundIsExist = outBoundConditionItm.Fobitm.Sections.Where(sec =>
                    {
                        return sec.Facilities != null && sec.Facilities.Length > 0 && sec.Facilities[INT_ZERO].SeShubetu != FREE_KUBUN;
                    }).Count() == 0 ? true : false;
                }
                // An empty return Sections array gives a count of zero, which keeps returnIsExist
                // true.
                if (returnConditionItm.Frtitm != null && returnConditionItm.Frtitm.Sections != null)
                {
                    returnIsExist = returnConditionItm.Frtitm.Sections.Where(sec =>
                    {
                        return sec.Facilities != null && sec.Facilities.Length > 0 && sec.Facilities[INT_ZERO].SeShubetu != FREE_KUBUN;
                    }).Count() == 0 ? true : false;
                }
            }
            //希望順位指定は、２：指定乗車日変更時希望経路サーチ結果箇所の座席指定可不可
            else if (DtaScr.OrderHope == DTA_SCRSTT_ORDERHOPE_2)
            {
                // Hope order "2" reads the S-prefixed stores; the test is the same as for the
                // first hope.
                DtaSOBItm sOutBoundConditionItm = localDataStore.GetDataStore<DtaSOBItm>();
                DtaSRTItm sReturnConditionItm = localDataStore.GetDataStore<DtaSRTItm>();
                //往路にあるFacilitiesが、未指定号車（９：自由席）の必要がある
                if (sOutBoundConditionItm.Sobitm != null && sOutBoundConditionItm.Sobitm.Sections.Length > 0)
                {
                    outBoundIsExist = sOutBoundConditionItm.Sobitm.Sections.Where(sec =>
                    {
                        return sec.Facilities != null && sec.Facilities.Length > 0 && sec.Facilities[INT_ZERO].SeShubetu != FREE_KUBUN;
                    }).Count() == 0 ? true : false;
                }
                if (sReturnConditionItm.Srtitm != null && sReturnConditionItm.Srtitm.Sections != null)
                {
                    returnIsExist = sReturnConditionItm.Srtitm.Sections.Where(sec =>
                    {
                        return sec.Facilities != null && sec.Facilities.Length > 0 && sec.Facilities[INT_ZERO].SeShubetu != FREE_KUBUN;
                    }).Count() == 0 ? true : false;
                }

            }
            //希望順位指定は、３：指定乗車日変更時復路経路サーチ結果箇所の座席指定可不可
            else if (DtaScr.OrderHope == DTA_SCRSTT_ORDERHOPE_3)
            {
                // Hope order "3" reads the T-prefixed stores. For any OrderHope value other than
                // empty, "1", "2" or "3", no branch runs and both flags stay true.
                DtaTOBItm tOutBoundConditionItm = localDataStore.GetDataStore<DtaTOBItm>();
                DtaTRTItm tReturnConditionItm = localDataStore.GetDataStore<DtaTRTItm>();
                //往路にあるFacilitiesが、未指定号車（９：自由席）の必要がある
                if (tOutBoundConditionItm.Tobitm != null && tOutBoundConditionItm.Tobitm.Sections.Length > INT_ZERO)
                {
                    outBoundIsExist = tOutBoundConditionItm.Tobitm.Sections.Where(sec =>
                    {
                        return sec.Facilities != null && sec.Facilities.Length > 0 && sec.Facilities[INT_ZERO].SeShubetu != FREE_KUBUN;
                    }).Count() == 0 ? true : false;
                }
                if (tReturnConditionItm.Trtitm != null && tReturnConditionItm.Trtitm.Sections != null)
                {
                    returnIsExist = tReturnConditionItm.Trtitm.Sections.Where(sec =>
                    {
                        return sec.Facilities != null && sec.Facilities.Length > 0 && sec.Facilities[INT_ZERO].SeShubetu != FREE_KUBUN;
                    }).Count() == 0 ? true : false;
                }

            }

            //往路と復路の判定
            if (outBoundIsExist && returnIsExist)
            {
                //前画面へ
                await PreviosMoveProcess();
            }
            else
            {
                //表示処理
                ShowThisView();
            }
            //2023制度改正 End
        }
        /// <summary>
        /// 前画面へ処理
        /// </summary>
        /// <returns></returns>
        private async Task PreviosMoveProcess()
        {
            //次IFの送信データ作成
            CreateRequestData();
            // Same ending as the confirm flow, but without InputCheck and without writing an
            // operation log, since the user chose nothing on this screen.
            SetDtaScrStt();
            //判定
            var isQRTicket = SubFunction.IsExistQRTicket(localDataStore.GetDataStore<DtaRSRute>().RouteInfos);
            // With every section on free seating the screen is skipped entirely, and the QR check
            // picks the confirmation screen to go to.
            if (IsAdvanceReservationQRTicket(isQRTicket))
            {
                SetDtaScrSttFor11();
                await MoveDSAJS172();
            }
            else
            {
                await MoveJSASJ112();
            }
        }
        /// <summary>
        /// 表示処理
        /// </summary>
        private void ShowThisView()
        {
            //チケットレスの場合、編集できないため
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "2")
            {
                //表示処理
                EntScreenData = CreateViewEntity();
                // ReservationKbn "2" builds the entity straight from stored data with no model
                // call. Any other value first refreshes DtaIQStmp, replaces DtcIfdata with an
                // empty instance (dropping OperationLog too), and asks the model for the seat
                // format, which comes back through CallBackZasekiKeishikiProcessing.
                this.InitializeCommunicationCompleted(false, false);
            }
            else
            {
                //座席格式参照から出発したい処理へ
                SetDtaIQStmp();
                //（IFCmDataをクリアしてから処理実行（ロールバック対象としない為））
                localDataStore.SetDataStore(new DtcIfdata());
                // 直接モデルを呼ぶ
                ModelInstance.ReserveDetailProcessing(SelfCallBackZasekiKeishikiProcessing);
            }

        }

        /// <summary>
        /// BusinessCommon実行からの戻り処理
        /// </summary>
        async Task CallBackZasekiKeishikiProcessing()
        {
            //画面情報をセット
            EntScreenData = CreateViewEntity();
            // Reached after ReserveDetailProcessing finishes. The entity is built from the seat
            // maps the model has just stored in DtaSTMap.
            this.InitializeCommunicationCompleted(false, false);
            await Task.Delay(1);
        }

        /// <summary>
        /// 画面Entityデータの作成
        /// </summary>
        /// <returns>画面Entityデータ</returns>
        private SeatTypeSelectionPageEntity CreateViewEntity()
        {
            // Builds a fresh entity from DtaScrStt, the stored seat maps, the last search
            // conditions and the outbound and return items, then applies default selections unless
            // the previous screen was DSAJS112.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // A missing OrderHope shows as hope 1; other values are parsed with ToInt.
            SeatTypeSelectionPageEntity entity = new SeatTypeSelectionPageEntity();
            //希望順位
            entity.DesireOrder = string.IsNullOrEmpty(dtaScrStt.OrderHope) ? 1 : dtaScrStt.OrderHope.ToInt();
            //希望順位の表示
            if (dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode != "2")
            {
                // The hope-order label shows only when ReservationKbn is "1" and OperationMode is
                // not "2".
                entity.IsVisiableDesireOrder = true;
            }
            else
            {
                entity.IsVisiableDesireOrder = false;
            }
            //列車ラベルの表示
            if (dtaScrStt.RoundTripKbn == ROUND_TRIP_KBN_1)
            {
                // Round-trip kind "1" (one way) hides the train labels; every other kind shows
                // them.
                entity.IsVisiableTrainLable = false;
            }
            else
            {
                entity.IsVisiableTrainLable = true;
            }
            //次希望申込ボタンの表示
            if (dtaScrStt.OperationMode == "2" || dtaScrStt.OperationMode == "1" && dtaScrStt.ReservationKbn == "2")
            {
                // && binds tighter than ||, so this reads: mode "2", or mode "1" with
                // ReservationKbn "2". If no branch matches, for example with an empty OrderHope,
                // ApplyButtonIsVisible keeps whatever default the entity has.
                entity.ApplyButtonIsVisible = false;
            }
            else if (dtaScrStt.OrderHope == DTA_SCRSTT_ORDERHOPE_3 || dtaScrStt.DesiredProcessing == "1" || dtaScrStt.DesiredProcessing == "2")
            {
                // At hope 3 there is no next hope, and with DesiredProcessing "1" or "2" the
                // button is hidden as well.
                entity.ApplyButtonIsVisible = false;
            }
            else if (dtaScrStt.OrderHope == DTA_SCRSTT_ORDERHOPE_1)
            {
                entity.ApplyButtonIsVisible = true;
                // TextApplyButton holds the number of the next hope: "2" from the first hope, "3"
                // from the second.
                entity.TextApplyButton = "2";
            }
            else if (dtaScrStt.OrderHope == DTA_SCRSTT_ORDERHOPE_2)
            {
                entity.ApplyButtonIsVisible = true;
                entity.TextApplyButton = "3";
            }

            //前回検索条件
            Lastsearchcond lastSearchCond = localDataBase.GetDataTable<Lastsearchcond>().Where(item => item.Opmode == dtaScrStt.OperationMode).FirstOrDefault();
            // seatMapIndex is shared by the outbound and return loops, so seat maps are used in
            // order, one per non-free section, outbound first. Example: outbound [reserved, free]
            // and return [reserved] take maps 0 and 1, and the free section gets null.
            // ItemTransferSecondDetail and SetDtaIQStmp follow the same order.
            int seatMapIndex = 0;
            //往路
            if (trItemOutBound != null && trItemOutBound.Sections != null)
            {
                // The index pairs each section with its area property: index 0 fills
                // BoundingRosenArea1.
                foreach (var data in trItemOutBound.Sections.ToList().Select((sec, index) => new { sec, index }))
                {
                    SeatMap seatMap = null;
                    // The index advances only when a map exists at that position and the section's
                    // first facility is not free seating, so free sections never use up a map.
                    if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0
                        && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > seatMapIndex && data.sec.Facilities[0].SeShubetu != FREE_KUBUN)
                    {
                        seatMap = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[seatMapIndex];
                        seatMapIndex++;
                    }
                    // A missing last-search row is replaced by an empty Lastsearchcond, so the
                    // detail constructor always gets an object.
                    SeatTypeSelectionPageDetailEntity detail = new SeatTypeSelectionPageDetailEntity(data.sec, dtaScrStt, seatMap, lastSearchCond == null ? new Lastsearchcond() : lastSearchCond);
                    // Defaults apply unless TransitionParent is "DSAJS112"; coming from DSAJS172
                    // still applies them. Example: Adult 1 and Child 0 selects LeaveIt, while
                    // Adult 2 and Child 1 (total 3) selects LimitedAdjacent, each only if that
                    // button is visible.
                    if (dtaScrStt.TransitionParent != "DSAJS112")
                    {
                        if (detail.Adult + detail.Child == 1 && detail.LeaveItButtonIsVisible)
                        {
                            detail.LeaveItButtonIsSelected = true;
                        }
                        if (detail.Adult + detail.Child > 1 && detail.LimitedAdjacentButtonIsVisible)
                        {
                            detail.LimitedAdjacentButtonIsSelected = true;
                        }
                        // "Any position" is the default vehicle-position choice on fresh entry;
                        // GetSelectedSeat sends it as a null EndOrCenter.
                        detail.CanAnyPositionIsChecked = true;
                    }
                    // The target property is found by name through reflection, so the area
                    // property names on SeatTypeSelectionPageEntity must keep the
                    // BoundingRosenArea{n} pattern.
                    typeof(SeatTypeSelectionPageEntity).GetProperty($"BoundingRosenArea{data.index + 1}").SetValue(entity, detail);
                }
            }
            //復路
            if (trItemReturn != null && trItemReturn.Sections != null)
            {
                // Same steps as the outbound loop, continuing the same seatMapIndex where the
                // outbound loop stopped.
                foreach (var data in trItemReturn.Sections.ToList().Select((sec, index) => new { sec, index }))
                {
                    SeatMap seatMap = null;
                    if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0
                        && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > seatMapIndex && data.sec.Facilities[0].SeShubetu != FREE_KUBUN)
                    {
                        seatMap = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[seatMapIndex];
                        seatMapIndex++;
                    }
                    SeatTypeSelectionPageDetailEntity detail = new SeatTypeSelectionPageDetailEntity(data.sec, dtaScrStt, seatMap, lastSearchCond == null ? new Lastsearchcond() : lastSearchCond);
                    if (dtaScrStt.TransitionParent != "DSAJS112")
                    {
                        if (detail.Adult + detail.Child == 1 && detail.LeaveItButtonIsVisible)
                        {
                            detail.LeaveItButtonIsSelected = true;
                        }
                        if (detail.Adult + detail.Child > 1 && detail.LimitedAdjacentButtonIsVisible)
                        {
                            detail.LimitedAdjacentButtonIsSelected = true;
                        }
                        detail.CanAnyPositionIsChecked = true;
                    }
                    // Return sections fill ReturnRosenArea{n} by the same one-based naming.
                    typeof(SeatTypeSelectionPageEntity).GetProperty($"ReturnRosenArea{data.index + 1}").SetValue(entity, detail);
                    // The return label is set only when at least one return section exists; this
                    // method never sets an outbound label text.
                    entity.ReturnTrainLabelText = RETURN_TRAIN_STRING;
                }
            }
            // Callers either assign this entity directly or pass it through RestoreSelected first.
            return entity;
        }

        /// <summary>
        /// 受け取ったデータから各ボタンが押されているかを判断
        /// </summary>
        /// <param name="ent"></param>
        /// <param name="data"></param>
        /// <param name="dtaRSRute"></param>
        /// <returns></returns>
        SeatTypeSelectionPageDetailEntity CheckSelected(SeatTypeSelectionPageDetailEntity ent, RSRuteSection data, DtaRSRute dtaRSRute)
        {
            //受け取ったデータの座席希望がnullではない、かつ、画面情報がnullではない
            if (ent != null && data.HcTrain?.Train != null && data.HcTrain?.SeatRequest != null && dtaRSRute.NumOfPassengers != null)
            {
                //人数が一人で、段列指定なし、持ち回り指定なし、サイド希望なし
                if (((dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt) == 1) &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Danretsu) && string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.SideRequest) &&
                    data.HcTrain?.SeatRequest?.LimitTo2RSt == false)
                {
                    //画面情報の「席を離してもよい」を押下
                    ent.LeaveItButtonIsSelected = true;
                }
                //人数が複数で、段列指定なし、分散指定なし、持ち回り指定なし、サイド希望なし
                if (((dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt) > 1) &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Danretsu) && string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Disperse) &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.SideRequest) && data.HcTrain?.SeatRequest?.LimitTo2RSt == false)
                {
                    //画面情報の「できるだけ指定した座席分数を空ける」を押下
                    ent.LimitedAdjacentButtonIsSelected = true;
                }
                //人数が複数で、段列指定なし、分散指定あり、持ち回り指定なし、サイド希望なし
                if (((dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt) > 1) &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Danretsu) && data.HcTrain?.SeatRequest?.Disperse == DISPERSE_1 &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.SideRequest) && data.HcTrain?.SeatRequest?.LimitTo2RSt == false)
                {
                    //画面情報の「座席が離れてもいよい」を押下
                    ent.CanLeaveSeatButtonIsSelected = true;
                    // Restoring a spread-out request also opens the other-conditions panel so the
                    // restored option is visible. CheckSelected only ever sets flags to true and
                    // never clears any, so it adds to whatever the entity already holds.
                    ent.OtherConfigrationsButtonIsExpand = true;
                }
                //人数が2,4で、段列指定なし、分散指定なし、サイド指定なし、持ち回り指定あり
                if ((dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt == 2 || dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt == 4) &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Danretsu) &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Disperse) &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.SideRequest) &&
                    data.HcTrain?.SeatRequest?.LimitTo2RSt == true)
                {
                    //画面情報の「2列席限定」を押下
                    ent.LimitedTwoRowSeatButtonIsSelected = true;
                    // Matches only a total of 2 or 4 passengers with LimitTo2RSt true; other
                    // counts with that flag restore no button.
                    ent.OtherConfigrationsButtonIsExpand = true;
                }
                //人数が１人で、段列なし、分散指定なし、サイド指定側、持ち回り指定なし
                if ((dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt == 1) &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Danretsu) &&
                    string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Disperse) &&
                    (data.HcTrain?.SeatRequest?.SideRequest == SIDE_REQUEST_1 || data.HcTrain?.SeatRequest?.SideRequest == "01") &&
                    data.HcTrain?.SeatRequest?.LimitTo2RSt == false)
                {
                    //画面情報の「窓側に限定」を押下
                    ent.WindowSideButtonIsSelected = true;
                    // Both the one-digit "1" and the two-digit "01" count as window side;
                    // GetSelectedSeat itself writes "01".
                    ent.OtherConfigrationsButtonIsExpand = true;
                }
                //人数が１人で、段列なし、分散指定なし、サイド指定側、持ち回り指定なし
                if ((dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt == 1) &&
                string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Danretsu) &&
                string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Disperse) &&
                (data.HcTrain?.SeatRequest?.SideRequest == SIDE_REQUEST_2 || data.HcTrain?.SeatRequest?.SideRequest == "02") &&
                data.HcTrain?.SeatRequest?.LimitTo2RSt == false)
                {
                    //画面情報の「通路側に限定」を押下
                    ent.PassageSideButtonIsSelected = true;
                    // "2" or "02" count as aisle side, mirroring the window test; this also
                    // requires a single passenger.
                    ent.OtherConfigrationsButtonIsExpand = true;
                }
                //人数が１人以下
                if ((dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt <= 1))
                {
                    //段列が、03、04、05、06、07、08
                    if (data.HcTrain?.SeatRequest?.Danretsu == DANRETSU_3 ||
                        data.HcTrain?.SeatRequest?.Danretsu == DANRETSU_4 ||
                        data.HcTrain?.SeatRequest?.Danretsu == DANRETSU_5 ||
                        data.HcTrain?.SeatRequest?.Danretsu == DANRETSU_6 ||
                        data.HcTrain?.SeatRequest?.Danretsu == DANRETSU_7 ||
                        data.HcTrain?.SeatRequest?.Danretsu == DANRETSU_8)
                    {
                        //分散指定、サイド指定なし、持ち回り指定なし
                        if (string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.Disperse) &&
                        string.IsNullOrEmpty(data.HcTrain?.SeatRequest?.SideRequest) &&
                        data.HcTrain?.SeatRequest?.LimitTo2RSt == false)
                        {
                            //03：A
                            //04：B
                            //05：C
                            //06：D
                            //07：E
                            //08：F
                            switch (data.HcTrain?.SeatRequest?.Danretsu)
                            {
                            // Seat letters are restored only for at most one passenger, with no
                            // spread, side or two-row request. The mapping is the inverse of
                            // GetSelectedSeat: "03" gives A up to "08" for F.
                            case DANRETSU_3:
                                ent.ASeatInfomation.IsSelected = true;
                                break;
                            case DANRETSU_4:
                                ent.BSeatInfomation.IsSelected = true;
                                break;
                            case DANRETSU_5:
                                ent.CSeatInfomation.IsSelected = true;
                                break;
                            case DANRETSU_6:
                                ent.DSeatInfomation.IsSelected = true;
                                break;
                            case DANRETSU_7:
                                ent.ESeatInfomation.IsSelected = true;
                                break;
                            case DANRETSU_8:
                                ent.FSeatInfomation.IsSelected = true;
                                break;
                            }
                        }
                    }
                }
                //車両の端指定
                // 　両端or センター席指定：両端
                if (data.HcTrain?.SeatRequest?.EndOrCenter == ENDORCENTER_1)
                {
                    // EndOrCenter "1" checks both ends and opens the vehicle-position panel.
                    // GetSelectedSeat writes only "1", "2" or null, so the "3" branch below never
                    // matches a value produced by this class.
                    ent.BothEndsIsChecked = true;
                    ent.VehiclePositionDesignationsBtnExpand = true;
                }
                // 　両端or センター席指定：その他
                else if (data.HcTrain?.SeatRequest?.EndOrCenter == ENDORCENTER_2)
                {
                    ent.OtherBothEndsIsChecked = true;
                    ent.VehiclePositionDesignationsBtnExpand = true;
                }
                // 　両端or センター席指定：どの位置でも良い
                else if (data.HcTrain?.SeatRequest?.EndOrCenter == ENDORCENTER_3)
                {
                    ent.CanAnyPositionIsChecked = true;
                    ent.VehiclePositionDesignationsBtnExpand = true;
                }
            }

            // Returns the same instance it was given, or null when ent was null, so callers can
            // assign the result straight back.
            return ent;
        }


        /// <summary>
        /// 必要な列車リストを取得
        /// </summary>
        void SetTrainData()
        {
            //2023制度改正 Start
            string orderHope = localDataStore.GetDataStore<DtaScrStt>().OrderHope;
            //希望順位指定は、「１：乗車日」の場合
            if (string.IsNullOrEmpty(orderHope) || orderHope == DTA_SCRSTT_ORDERHOPE_1)
            {
                // Empty OrderHope or "1" selects the F-prefixed stores; these four fields feed
                // later steps until the next call.
                trListOutBound = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt;
                trListReturn = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt;
                trItemOutBound = localDataStore.GetDataStore<DtaFOBItm>().Fobitm;
                trItemReturn = localDataStore.GetDataStore<DtaFRTItm>().Frtitm;
            }
            //希望順位指定は、「２：指定乗車日変更時」の場合
            else if (orderHope == DTA_SCRSTT_ORDERHOPE_2)
            {
                // Hope order "2" selects the S-prefixed stores.
                trListOutBound = localDataStore.GetDataStore<DtaSOBTlt>().Sobtlt;
                trListReturn = localDataStore.GetDataStore<DtaSRTTlt>().Srttlt;
                trItemOutBound = localDataStore.GetDataStore<DtaSOBItm>().Sobitm;
                trItemReturn = localDataStore.GetDataStore<DtaSRTItm>().Srtitm;
            }
            //希望順位指定は、「３：指定乗車日変更時復路」の場合
            else if (orderHope == DTA_SCRSTT_ORDERHOPE_3)
            {
                // Hope order "3" selects the T-prefixed stores. Any other OrderHope value leaves
                // all four fields as they were, which is null on a first load.
                trListOutBound = localDataStore.GetDataStore<DtaTOBTlt>().Tobtlt;
                trListReturn = localDataStore.GetDataStore<DtaTRTTlt>().Trttlt;
                trItemOutBound = localDataStore.GetDataStore<DtaTOBItm>().Tobitm;
                trItemReturn = localDataStore.GetDataStore<DtaTRTItm>().Trtitm;
            }
            //2023制度改正 End
        }



        /// <summary>
        /// 座席条件の文字列を作成
        /// </summary>
        /// <param name="oufuku">往復区分</param>
        /// <param name="rosenNo">区間番号</param>
        /// <returns>条件の文字列を返却</returns>
        string CreateSeatConditionString(string oufuku, int rosenNo)
        {
            //ログデータが取れて居たら
            if (GetLogData(oufuku, rosenNo) is var log && log.HasValue)
            {
                // Joins the three log fields with hyphens, and null fields show as empty. Example:
                // window side selected with both ends checked gives "{train name}-窓側に限定-車両の両端".
                SeatTypeSelectionPageViewModel.RosenDataForLog rosenData = log.Value;
                return $"{rosenData.RosenName}-{rosenData.Specification}-{rosenData.endOrCenter}";
            }
            else
            {
                // An empty string marks an area slot that has no section, for example the return
                // slots on a one-way trip.
                return string.Empty;
            }
        }

        /// <summary>
        /// ログ用データの取得
        /// </summary>
        /// <param name="rosenNo">要素番号</param>
        /// <returns>ログ用データ</returns>
        private RosenDataForLog? GetLogData(string oufuku, int rosenNo)
        {
            // "1" selects the outbound areas; any other value, "2" included, selects the return
            // areas.
            string rosenNoName = oufuku == "1" ? "BoundingRosenArea" : "ReturnRosenArea";

            // rosenNo comes from KEIRO_KIBOU_1..3, so it builds names such as BoundingRosenArea2.
            // An unset area yields null, and null makes the method return no log data.
            if (typeof(SeatTypeSelectionPageEntity).GetProperty($"{rosenNoName}{rosenNo}").GetValue(EntScreenData) is SeatTypeSelectionPageDetailEntity detailEntity)
            {
                RosenDataForLog log = new RosenDataForLog()
                {
                    //路線列車名を取得
                    RosenName = detailEntity.Section.RosenTrainName
                };
                //座席希望条件のログ用文字列を取得
                if (detailEntity.LeaveItButtonIsVisible)
                {
                    // Later checks overwrite earlier ones, so the last matching one decides the
                    // text. The first three test visibility and the last three test selection.
                    // Example: LeaveIt visible and window side selected gives "窓側に限定".
                    log.Specification = detailEntity.LeaveItButtonText;
                }
                if (detailEntity.LimitedAdjacentButtonIsVisible)
                {
                    log.Specification = detailEntity.LimitedAdjacentButtonText;
                }
                if (detailEntity.CanLeaveSeatButtonIsVisible)
                {
                    log.Specification = "座席が離れてもよい";
                }
                if (detailEntity.LimitedTwoRowSeatButtonIsSelected)
                {
                    log.Specification = "2列席限定";
                }
                if (detailEntity.WindowSideButtonIsSelected)
                {
                    log.Specification = "窓側に限定";
                }
                if (detailEntity.PassageSideButtonIsSelected)
                {
                    log.Specification = "通路側に限定";
                }

                //車両の両端等のログ用文字列を取得

                if (detailEntity.CanAnyPositionIsChecked)
                {
                    // Same overwrite order for vehicle position: OtherBothEnds beats BothEnds,
                    // which beats CanAnyPosition. With none checked, endOrCenter stays null.
                    log.endOrCenter = "どの位置でもよい";
                }
                if (detailEntity.BothEndsIsChecked)
                {
                    log.endOrCenter = "車両の両端";
                }
                if (detailEntity.OtherBothEndsIsChecked)
                {
                    log.endOrCenter = "車両の両端以外";
                }

                return log;
            }
            else
            {
                // A null result makes HasValue false in CreateSeatConditionString, which then
                // returns an empty string.
                return null;
            }
        }

        /// <summary>
        /// ログ用データ
        /// </summary>
        private struct RosenDataForLog
        {
            /// <summary>
            /// Plain log fields. A null Specification or endOrCenter shows as an empty segment in
            /// the joined string.
            /// </summary>
            public string RosenName;
            public string Specification;
            public string endOrCenter;
        }

        /// <summary>
        /// 往路と復路のすべての表示する路線を取得
        /// </summary>
        /// <returns>表示する路線の配列</returns>
        List<SeatTypeSelectionPageDetailEntity> GetAllShowRosen()
        {
            // The list is interleaved by slot number: Bounding1, Return1, Bounding2, Return2,
            // Bounding3, Return3, with unset slots skipped. Example: a one-way trip with two
            // sections gives two entries.
            List<SeatTypeSelectionPageDetailEntity> list = new List<SeatTypeSelectionPageDetailEntity>();
            // The loop covers three slots per direction, so only the first three sections of each
            // leg are validated or examined.
            for (int i = 1; i <= 3; i++)
            {
                if (typeof(SeatTypeSelectionPageEntity).GetProperty($"BoundingRosenArea{i}").GetValue(EntScreenData) is SeatTypeSelectionPageDetailEntity boundingDetailEntity)
                {
                    list.Add(boundingDetailEntity);
                }
                if (typeof(SeatTypeSelectionPageEntity).GetProperty($"ReturnRosenArea{i}").GetValue(EntScreenData) is SeatTypeSelectionPageDetailEntity returnDetailEntity)
                {
                    list.Add(returnDetailEntity);
                }
            }
            return list;
        }

        /// <summary>
        /// 必須入力チェック
        /// </summary>
        /// <returns></returns>
        bool InputCheck()
        {
            // Each section whose facility is not free seating needs at least one option that is
            // both visible and selected. The method returns false at the first section without
            // one. An empty list, or one with only free-seat sections, passes.
            foreach (SeatTypeSelectionPageDetailEntity ent in GetAllShowRosen())
            {
                //設備無しの場合は通過
                if (ent.FacilityInfo.SeShubetu != FREE_KUBUN)
                {
                    // qRFlag here means only that this section has a valid choice; it is reset for
                    // every section.
                    bool qRFlag = false;
                    if (ent.LeaveItButtonIsVisible && ent.LeaveItButtonIsSelected)
                    {
                        qRFlag = true;
                    }
                    if (ent.LimitedAdjacentButtonIsVisible && ent.LimitedAdjacentButtonIsSelected)
                    {
                        qRFlag = true;
                    }
                    // Seat letters are checked only when the direct-layout area is visible, and no
                    // per-letter visibility is tested.
                    if (ent.DirectDesinationLayoutIsVisible)
                    {
                        foreach (string seatHead in SeatHeadList)
                        {
                            SeatInfomationEntity seatInfo = typeof(SeatTypeSelectionPageDetailEntity).GetProperty($"{seatHead}SeatInfomation").GetValue(ent) as SeatInfomationEntity;
                            // A letter whose SeatInfomation property yields null counts as a
                            // choice, the same as a selected letter.
                            if (seatInfo == null || (seatInfo != null && seatInfo.IsSelected))
                            {
                                qRFlag = true;
                                break;
                            }
                        }
                    }
                    if (ent.CanLeaveSeatButtonIsVisible && ent.CanLeaveSeatButtonIsSelected)
                    {
                        qRFlag = true;
                    }
                    if (ent.LimitedTwoRowSeatButtonIsVisible && ent.LimitedTwoRowSeatButtonIsSelected)
                    {
                        qRFlag = true;
                    }
                    if (ent.WindowSideButtonIsVisible && ent.WindowSideButtonIsSelected)
                    {
                        qRFlag = true;
                    }
                    if (ent.PassageSideButtonIsVisible && ent.PassageSideButtonIsSelected)
                    {
                        qRFlag = true;
                    }
                    //上記の処理を行った結果、選択が行われなかったか判定
                    if (!qRFlag)
                    {
                        // A single section without a choice fails the whole check, and the caller
                        // shows comment "018158".
                        return false;
                    }

                }
            }
            // Every shown section either had a choice or was on free seating.
            return true;
        }


        /// <summary>
        /// 事前受取り申し込みハズレ券かどうかの判定
        /// </summary>
        private bool IsAdvanceReservationQRTicket(bool isQRTicket)
        {

            // True only when all three hold: OperationMode "1", ReservationKbn "1" and the
            // caller's QR flag. Callers get that flag from SubFunction.IsExistQRTicket or from
            // IsExistQRFlg.
            if ("1".Equals(localDataStore.GetDataStore<DtaScrStt>().OperationMode) && "1".Equals(localDataStore.GetDataStore<DtaScrStt>().ReservationKbn) && isQRTicket)
            {
                return true;
            }
            return false;
        }

        private bool IsReservationQRTicket(RouteInfo[] routeInfos)
        {
            // Used by CreateRequestData to set DtaRSRute.QrTicketFlg. Outside OperationMode "1"
            // with ReservationKbn "1" the result is false and routeInfos is not read; inside that
            // case routeInfos must be non-null.
            var dtaScr = localDataStore.GetDataStore<DtaScrStt>();
            if ("1".Equals(dtaScr.OperationMode) && "1".Equals(dtaScr.ReservationKbn))
            {
                // An empty OrderHope is treated as hope 1.
                int order = string.IsNullOrEmpty(dtaScr.OrderHope) ? "1".ToInt() : dtaScr.OrderHope.ToInt();
                // Only the first route whose DesiredOrder equals the current hope is examined.
                var curRouteInfo = routeInfos.FirstOrDefault(x => x.DesiredOrder == order);
                if (curRouteInfo != null)
                {
                    // "4" is the HakkenKbn value ItemTransferSecondDetail writes when
                    // FacilityQrFlg is set on the QR advance path. Example: a route with ExTickets
                    // whose HakkenKbn values are "3" and "4" gives true.
                    if (curRouteInfo.ExTickets.Any(x => x.HakkenKbn == "4"))
                    {
                        return true;
                    }
                }
                // No route for the current hope, or no "4" ticket, gives false.
                return false;
            }
            return false;
        }

        #region SeatTypeSelectionPageViewModelForM50000初期表示処理部分

        /// <summary>
        /// 遷移元設定
        /// </summary>
        public void SetDtaScrStt()
        {
            // Marks this screen as the previous screen for whichever screen comes next;
            // ItemTransferNineTh must read TransitionParent before this runs.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrStt.TransitionParent = "DSAJS110";
            localDataStore.SetDataStore(dtaScrStt);
        }

        /// <summary>
        /// 必要情報設定処理4
        /// </summary>
        void ItemTransferFourTh()
        {
            // Prepares DtaScrStt for the next hope's route search: advances OrderHope, resets
            // DesiredProcessing, widens the trip kind and sets TransitionParent.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            //2023制度改正 Start
            //希望順位指定初期値は２、それ以外は「３」を設定する
            switch (dtaScrStt.OrderHope)
            {
            // Empty, null or "1" become "2"; "2" becomes "3"; "3" and any other value stay as they
            // are.
            case null:
            case "":
            case DTA_SCRSTT_ORDERHOPE_1:
                // Example: starting at hope 1, the route search screen will next work on hope 2
                // and read the S-prefixed stores in SetTrainData.
                dtaScrStt.OrderHope = DTA_SCRSTT_ORDERHOPE_2;
                break;
            case DTA_SCRSTT_ORDERHOPE_2:
                dtaScrStt.OrderHope = DTA_SCRSTT_ORDERHOPE_3;
                break;
            default://３：指定乗車日変更時復路経路サーチ処理
                break;
            }
            //希望処理初期化
            dtaScrStt.DesiredProcessing = DTA_SCRSTT_DESIREDPROCESSING_0;
            //2023制度改正 End
            //往復区分が「３：往路」の場合
            if (dtaScrStt.RoundTripKbn == ROUND_TRIP_KBN_3)
            {
                // Round-trip kind "3" becomes "2"; kinds "1" and "2" are left unchanged.
                dtaScrStt.RoundTripKbn = ROUND_TRIP_KBN_2;
            }
            // Set again here because this method runs after ItemTransferNineTh has already logged
            // the old value.
            dtaScrStt.TransitionParent = "DSAJS110";
            localDataStore.SetDataStore(dtaScrStt);
        }
        #endregion

        /// <summary>
        /// 申込み照会結果より画面情報を復元
        /// </summary>
        /// <param name="data">復元データ</param>
        public SeatTypeSelectionPageEntity RestoreSelected(SeatTypeSelectionPageEntity data)
        {
            // Called only when coming back from a confirmation screen. It copies the stored seat
            // requests of the current hope back onto the entity's section areas.
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            // Stays null when no route infos are stored, which leaves the entity unchanged.
            List<RouteInfo> tempRoutelist = null;

            //2023制度改正 Start
            string orderHope = localDataStore.GetDataStore<DtaScrStt>().OrderHope;
            //2023制度改正 End

            if (dtaRSRute.RouteInfos != null)
            {
                //2023制度改正 Start
                //区間別座席希望条件格納結果(RSRuteSection)の希望順序(DesiredOrder)が、乗車日希望処理結果(DtaScrStt)．希望順位指定(OrderHope)の値
                //(未指定時は「１」)と一致する場合
                tempRoutelist = dtaRSRute.RouteInfos.Where(i => i.DesiredOrder.HasValue && i.DesiredOrder.ToString()
                == (string.IsNullOrEmpty(orderHope) ? DTA_SCRSTT_ORDERHOPE_1 : orderHope)).ToList();
                //2023制度改正 End
            }
            // Only routes whose DesiredOrder, as text, equals OrderHope (or "1" when empty) were
            // kept. Example: OrderHope "2" keeps a route with DesiredOrder 2 and drops one with 1.
            if (tempRoutelist != null && tempRoutelist.Count > INT_ZERO)
            {
                RouteInfo rosen = null;
                // The first outbound route is used. Its sections pair with the screen areas by
                // position, and only where both the train items and the stored route have that
                // position.
                rosen = tempRoutelist.Where(i => i.OfukuKbn == RoundTripOutbound).FirstOrDefault();
                if (trItemOutBound?.Sections != null && rosen?.Sections != null)
                {
                    if (trItemOutBound.Sections.Length > 0 && rosen.Sections.Length > 0)
                    {
                        // CheckSelected receives the area's current entity and returns it, so the
                        // reassignment keeps the same object when the area exists.
                        data.BoundingRosenArea1 = CheckSelected(data.BoundingRosenArea1, rosen.Sections[0], dtaRSRute);
                    }
                    if (trItemOutBound.Sections.Length > 1 && rosen.Sections.Length > 1)
                    {
                        data.BoundingRosenArea2 = CheckSelected(data.BoundingRosenArea2, rosen.Sections[1], dtaRSRute);
                    }
                    if (trItemOutBound.Sections.Length > 2 && rosen.Sections.Length > 2)
                    {
                        data.BoundingRosenArea3 = CheckSelected(data.BoundingRosenArea3, rosen.Sections[2], dtaRSRute);
                    }
                }

                // The return leg follows the same pairing with the first return route.
                rosen = tempRoutelist.Where(i => i.OfukuKbn == RoundTripReturn).FirstOrDefault();
                if (trItemReturn?.Sections != null && rosen?.Sections != null)
                {
                    if (trItemReturn.Sections.Length > 0 && rosen.Sections.Length > 0)
                    {
                        data.ReturnRosenArea1 = CheckSelected(data.ReturnRosenArea1, rosen.Sections[0], dtaRSRute);
                    }
                    if (trItemReturn.Sections.Length > 1 && rosen.Sections.Length > 1)
                    {
                        data.ReturnRosenArea2 = CheckSelected(data.ReturnRosenArea2, rosen.Sections[1], dtaRSRute);
                    }
                    if (trItemReturn.Sections.Length > 2 && rosen.Sections.Length > 2)
                    {
                        data.ReturnRosenArea3 = CheckSelected(data.ReturnRosenArea3, rosen.Sections[2], dtaRSRute);
                    }
                }
            }

            // Returns the same entity that was passed in, now carrying the restored selections.
            return data;
        }

        /// <summary>
        /// 必要情報設定処理6
        /// </summary>
        void ItemTransferSixTh()
        {
            // Builds a route-search condition object from the outbound conditions for the route
            // search screen.
            DtaPHCond obCond = localDataStore.GetDataStore<DtaOBCond>().Obcond;
            // A null outbound condition yields an object with only empty via and direct arrays
            // set.
            DtaPHCond ret = new DtaPHCond();
            //指定された列の値をセットする。
            columnList.ForEach((col) =>
            {
                // Copies only the properties listed in columnList that exist on both types. A
                // missing or misnamed one is skipped without error.
                if (obCond != null && ret.GetType().GetProperty(col) != null && obCond.GetType().GetProperty(col) != null)
                {
                    // Values are copied by reflection, one property at a time.
                    ret.GetType().GetProperty(col).SetValue(ret, obCond.GetType().GetProperty(col).GetValue(obCond));
                }
            });
            List<ViaStation> viaList = new List<ViaStation>();
            if (obCond != null && obCond.ViaStations != null)
            {
                obCond.ViaStations.ToList().ForEach((via) =>
                {
                    // Each via station is rebuilt as a new object carrying three fields, so the
                    // new condition does not share via objects with the outbound one.
                    viaList.Add(new ViaStation { KeiyuNo = via.KeiyuNo, KeiyuNamaeCd = via.KeiyuNamaeCd, Station = via.Station });
                });
            }
            // Always an array, never null, even when the outbound condition has no via stations.
            ret.ViaStations = viaList.ToArray();
            // Direct sections are rebuilt in the same way, carrying only the seven listed fields.
            List<DirectSection> directList = new List<DirectSection>();
            if (obCond != null && obCond.DirectSections != null)
            {
                obCond.DirectSections.ToList().ForEach((dir) =>
                {
                    directList.Add(new DirectSection
                    {
                        TuBan = dir.TuBan,
                        DsdepartekiCd = dir.DsdepartekiCd,
                        DsarrivalekiCd = dir.DsarrivalekiCd,
                        KansenFlg = dir.KansenFlg,
                        KosokuJogaiFlg = dir.KosokuJogaiFlg,
                        ZairaiFlg = dir.ZairaiFlg,
                        LocalJogaiFlg = dir.LocalJogaiFlg
                    });
                });
            }
            ret.DirectSections = directList.ToArray();
            // Saved so the route search screen reads these conditions for the next hope.
            localDataStore.SetDataStore(ret);
        }

        #region SeatTypeSelectionPageViewModelForM50000初期表示処理(IQStmp情報取得)

        /// <summary>
        /// 次IFのデータセット処理を実行する。
        /// </summary>
        public void SetDtaIQStmp()
        {
            // Prepares the seat-format request that ReserveDetailProcessing uses in ShowThisView.
            DtaIQStmp dtaIQStmp = localDataStore.GetDataStore<DtaIQStmp>();
            // Passenger counts come from the outbound train list only, and so does KaishiFlg on
            // the next line.
            dtaIQStmp.NumOfPassengers = ItemTransferSevenTh(trListOutBound);
            dtaIQStmp.KaishiFlg = trListOutBound?.KaishiFlg;
            // JiyoyakuShitei is cleared on every call.
            dtaIQStmp.JiyoyakuShitei = null;
            List<IQStmpTrain> IQStmpList = new List<IQStmpTrain>();
            // Outbound trains are added before return trains, and only non-free sections are
            // added, which matches the order in which CreateViewEntity later uses the returned
            // seat maps.
            ItemTransferSevenThDetail(IQStmpList, trItemOutBound);
            ItemTransferSevenThDetail(IQStmpList, trItemReturn);
            dtaIQStmp.Trains = IQStmpList.ToArray();
            localDataStore.SetDataStore(dtaIQStmp);
        }

        /// <summary>
        /// 必要情報設定処理7
        /// </summary>
        /// <returns>NumOfPassengersオブジェクトを返す</returns>
        NumOfPassengers ItemTransferSevenTh(DtaTRList trList)
        {

            // A null list gives zero adults and zero children.
            NumOfPassengers ret = new NumOfPassengers();
            if (trList != null)
            {
                // A missing count string becomes 0; otherwise Toint converts it.
                ret.AdultCnt = trList.Adult == null ? INT_ZERO : trList.Adult.Toint();
                ret.ChildCnt = trList.Child == null ? INT_ZERO : trList.Child.Toint();
            }
            return ret;
        }

        /// <summary>
        /// 必要情報設定処理7
        /// </summary>
        /// <param name="lstTemp"></param>
        /// <param name="trItem"></param>
        void ItemTransferSevenThDetail(List<IQStmpTrain> lstTemp, DtaItems trItem)
        {
            // Null or empty items add nothing, so a one-way trip contributes only outbound trains.
            if (trItem != null && trItem.Sections != null && trItem.Sections.Length > INT_ZERO)
            {
                trItem.Sections.ToList().ForEach((sec) =>
                {
                    // Sections without facilities, or whose first facility is free seating, are
                    // left out; this must stay in step with the seat-map counting in
                    // CreateViewEntity.
                    if (sec.Facilities != null && sec.Facilities.Length > 0 && sec.Facilities[0].SeShubetu != FREE_KUBUN)
                    {
                        // Each train uses its first facility's kind and Kinkitu; a null TrainNo
                        // becomes 0.
                        lstTemp.Add(new IQStmpTrain
                        {
                            JekiCd = sec.JEkkiCd,
                            KekiCd = sec.KEkiCd,
                            Joge = sec.Joge,
                            TrainName = sec.TrainName,
                            TrainNo = sec.TrainNo == null ? INT_ZERO : sec.TrainNo.Toint(),
                            Josha = sec.DateTimeOfUse,
                            SetsubiSbt = sec.Facilities[INT_ZERO].SeShubetu,
                            Kinkitu = sec.Facilities[INT_ZERO].Kinkitu,
                        });
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// 必要情報設定処理8
        /// </summary>
        void ItemTransferEighth()
        {
            // Builds receipt info only in OperationMode "2"; in other modes the stored DtaRLInfo
            // is left untouched.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (dtaScrStt.OperationMode == "2")
            {

                // SelectRideDate is a comma-separated list. Example: "x,y" gives two ReceiptInfo
                // entries with DateOfUse "x" and "y", and an empty value gives an empty array.
                List<string> lstDataOfUse = string.IsNullOrEmpty(dtaScrStt.SelectRideDate) ? new List<string>() : dtaScrStt.SelectRideDate.Split(',').ToList();
                DtaRLInfo dtaRLInfo = new DtaRLInfo();
                List<ReceiptInfo> resInfoList = new List<ReceiptInfo>();
                lstDataOfUse.ForEach((date) =>
                {
                    resInfoList.Add(new ReceiptInfo { DateOfUse = date });
                });
                // The array replaces any receipt info stored before.
                dtaRLInfo.ReceiptInfo = resInfoList.ToArray();
                localDataStore.SetDataStore(dtaRLInfo);
            }
        }

        #region 次画面IF（申込み情報取得、運賃計算・申込み処理、発券処理、申込情報修正）

        /// <summary>
        /// 次IFの送信データ作成
        /// </summary>
        void CreateRequestData()
        {
            // Builds DtaRSRute for the next request. It sets the passenger counts, adds or
            // rewrites route infos depending on ReservationKbn and the seat-change kind, sets the
            // QR flag, saves the result, then updates receipt info.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            List<RouteInfo> routeInfos = new List<RouteInfo>();


            // Passenger counts are taken from the outbound list only, and are overwritten on every
            // call whatever the reservation kind.
            NumOfPassengers nop = new NumOfPassengers();
            if (trListOutBound != null)
            {
                nop.AdultCnt = trListOutBound.Adult == null ? INT_ZERO : trListOutBound.Adult.Toint();
                nop.ChildCnt = trListOutBound.Child == null ? INT_ZERO : trListOutBound.Child.Toint();
            }
            dtaRSRute.NumOfPassengers = nop;

            // The delegate resets _seatMapCount before building the outbound and return route
            // infos, so both legs share one count and use seat maps in the same order as
            // CreateViewEntity.
            Func<List<RouteInfo>, RouteInfo[]> append = delegate (List<RouteInfo> targetList)
            {
                //2023制度改正 Start
                _seatMapCount = 0;
                //2023制度改正 End
                //往路担当
                List<RouteInfo> outboundInfos = ItemTransferSecondMain("1");
                //復路担当
                List<RouteInfo> returnInfos = ItemTransferSecondMain("2");
                //区間別座席希望条件格納結果(RSRuteSection)に、往路経路情報の設定
                targetList.AddRange(outboundInfos);
                //復路がnullでない場合のみ・・・
                if (returnInfos != null)
                {
                    //区間別座席希望条件格納結果(RSRuteSection)に、復路経路情報の設定
                    targetList.AddRange(returnInfos);
                }
                // The result is the existing entries first, then this screen's outbound route,
                // then the return route if there is one.
                return targetList.ToArray();
            };
            List<RouteInfo> targetList = new List<RouteInfo>();
            // ReservationKbn "1": existing route infos are kept, and this screen's routes are
            // appended after them.
            if (dtaScrStt.ReservationKbn == "1")
            {
                string desiredProcessing = dtaScrStt.DesiredProcessing;
                switch (desiredProcessing)
                {
                // "0" and "1" remove nothing, so the new entries join every stored one.
                case DTA_SCRSTT_DESIREDPROCESSING_0:
                case DTA_SCRSTT_DESIREDPROCESSING_1:
                    //2023制度改正 Start
                    //乗車日情報(DtaRSRute).経路情報配列(経路情報(RouteInfos)の)の値が存在する場合のみ
                    if (dtaRSRute.RouteInfos != null)
                    {
                        //作成した経路情報配列を取得
                        targetList.AddRange(dtaRSRute.RouteInfos.ToList());
                    }
                    //2023制度改正 End
                    break;
                // "2" drops the stored entries for the current hope before appending, so this
                // screen's routes replace them. Example: stored hopes 1 and 2 with OrderHope "2"
                // keep hope 1, then add the new hope 2.
                case DTA_SCRSTT_DESIREDPROCESSING_2:
                    //2023制度改正 Start
                    //希望順位指定を除いたものをセット
                    //指定乗車日変更時経路情報配列
                    if (dtaRSRute.RouteInfos != null)
                    {
                        targetList.AddRange(dtaRSRute.RouteInfos.ToList());
                    }
                    // Compares DesiredOrder as text with OrderHope, so 2 matches "2"; entries with
                    // no DesiredOrder are kept.
                    targetList.RemoveAll(route => route != null && route.DesiredOrder.HasValue && route.DesiredOrder.ToString() == dtaScrStt.OrderHope);
                    //2023制度改正 End
                    break;
                }
                // The built array replaces RouteInfos.
                dtaRSRute.RouteInfos = append(targetList);
            }
            //席変更処理のとき
            else if (dtaScrStt.ReservationKbn == "2")
            {
                // ReservationKbn "2" with no seat change: the stored routes are kept and this
                // screen's routes are appended.
                if (dtaScrStt.SeetChangeKbn == DTA_SCRSTT_NoSeatChange)
                {
                    if (dtaRSRute.RouteInfos != null)
                    {
                        targetList = dtaRSRute.RouteInfos.ToList();
                    }
                    dtaRSRute.RouteInfos = append(targetList);
                }
                else if (dtaScrStt.SeetChangeKbn == DTA_SCRSTT_SeatChange)
                {
                    // Seat change rewrites the stored hope-1 routes in place: no route info is
                    // added, and only the seat requests of matching sections change. RouteInfos
                    // must be non-null on this path.
                    List<RouteInfo> targetInfos = dtaRSRute.RouteInfos.Where(item => item.DesiredOrder.HasValue && item.DesiredOrder.Toint() == 1).ToList();
                    if (targetInfos != null && targetInfos.Count > 0)
                    {
                        foreach (RouteInfo info in targetInfos)
                        {
                            if (info.OfukuKbn == RoundTripOutbound)
                            {
                                if (trItemOutBound?.Sections != null)
                                {
                                    foreach (var data in trItemOutBound.Sections.ToList().Select((sec, index) => new { sec, index }))
                                    {
                                        if (info != null && info.Sections != null && info.Sections.Length > data.index && info.Sections[data.index].HcTrain != null)
                                        {
                                            // CreateDesignationInfomation changes the SeatRequest
                                            // object it is given, so the stored route is updated
                                            // although the return value is ignored.
                                            CreateDesignationInfomation(info.Sections[data.index].HcTrain.SeatRequest, data.index, trListOutBound);
                                        }
                                    }
                                }
                            }
                            else if (info.OfukuKbn == RoundTripReturn)
                            {
                                if (trItemReturn?.Sections != null)
                                {
                                    foreach (var data in trItemReturn.Sections.ToList().Select((sec, index) => new { sec, index }))
                                    {
                                        if (info != null && info.Sections != null && info.Sections.Length > data.index && info.Sections[data.index].HcTrain != null)
                                        {
                                            // Return sections use the return train list, whose
                                            // RoundTripType selects the return areas in
                                            // GetSelectedSeat.
                                            CreateDesignationInfomation(info.Sections[data.index].HcTrain.SeatRequest, data.index, trListReturn);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //Gr受付域内通信のMaaS導入に伴うQR券種等判別フラグセット処理 Start
            if (IsReservationQRTicket(dtaRSRute.RouteInfos))
            {
                // The flag is set from the route infos just assembled: "1" when the current hope's
                // route has a ticket with HakkenKbn "4", otherwise null.
                dtaRSRute.QrTicketFlg = "1";
            }
            else
            {
                dtaRSRute.QrTicketFlg = null;
            }
            //Gr受付域内通信のMaaS導入に伴うQR券種等判別フラグセット処理 End

            localDataStore.SetDataStore(dtaRSRute);
            // Receipt info is written after DtaRSRute has been saved, and only in OperationMode
            // "2".
            ItemTransferEighth();
        }

        #endregion

        #region ０５０３経路サーチ経路結果分設定＾

        /// <summary>
        /// 往路・復路の経路情報を作成
        /// </summary>
        /// <param name="ouroflag">往復フラグ</param>
        /// <returns></returns>
        List<RouteInfo> ItemTransferSecondMain(string ouroflag)
        {
            // "1" builds from the outbound list, items, conditions and results; any other value
            // uses the return set.
            if (ouroflag == RoundTripOutbound)
            {
                return ItemTransferSecondDetail(trListOutBound, trItemOutBound,
                                localDataStore.GetDataStore<DtaOBCond>().Obcond,
                                localDataStore.GetDataStore<DtaOBRslt>().Obrslt,
                                "1"
                            );
            }
            else
            {
                return ItemTransferSecondDetail(trListReturn, trItemReturn,
                                localDataStore.GetDataStore<DtaRTCond>().Rtcond,
                                localDataStore.GetDataStore<DtaRTRslt>().Rtrslt,
                                "2"
                            );
            }
        }

        /// <summary>
        /// Args:
        ///     trList : 往復の行程情報
        ///     trItem : 経路情報（往路or復路）
        ///     phRslt : 経路サーチ結果
        /// Return:
        ///     経路情報のリスト（経路情報がない場合はnull）
        /// </summary>
        List<RouteInfo> ItemTransferSecondDetail(DtaTRList trList, DtaItems trItem, DtaPHCond phCond, DtaPHRslt phRslt, string ouroflag)
        {
            // A leg with no sections gives null, not an empty list; this happens for the return
            // leg of a one-way trip.
            if (trItem == null || trItem.Sections == null || trItem.Sections?.Length == INT_ZERO)
            {
                return null;
            }
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            List<RouteInfo> ret = new List<RouteInfo>();
            ItemsSection temp = trItem.Sections.First();
            ItemsSection comp = trItem.Sections.Last();
            #region 1
            // Sets DesiredOrder. In mode "1" with kind "1" it comes from OrderHope when that is
            // set. In mode "2", or mode "1" with kind "2", it is 1. Any other combination leaves
            // it unset.
            string basicKBN = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            string fastKBN = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;
            RouteInfo routeInfo = new RouteInfo();
            //基本設定での申し込み
            if (basicKBN == "1" && fastKBN == "1")
            {
                if (!string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope))
                {
                    routeInfo.DesiredOrder = localDataStore.GetDataStore<DtaScrStt>().OrderHope.Toint();
                }
            }
            else if (basicKBN == "2" || (basicKBN == "1" && fastKBN == "2"))
            {
                //希望順位　：　１
                routeInfo.DesiredOrder = 1;
            }

            //往復区分　：　行程情報の往復種別が未設定の場合は「１：往路」
            if (trList != null && string.IsNullOrEmpty(trList.RoundTripType))
            {
                // An empty RoundTripType counts as outbound, and a null list gives an empty
                // string. GetSelectedSeat reads this same field to choose areas.
                routeInfo.OfukuKbn = RoundTripOutbound;
            }
            else
            {
                // Passes the list's own RoundTripType, for example "2" for the return leg.
                routeInfo.OfukuKbn = trList == null ? string.Empty : trList.RoundTripType;
            }

            //経路番号　：　トレインリスト構造体の経路番号
            routeInfo.SKeiroNo = trList == null ? INT_ZERO : trList.KeiroNo;
            //出発駅　：　経路サーチ条件構造体の出発駅最終入力文字列
            routeInfo.DepartEki = phCond.JEkiMei;
            //到着駅　：　経路サーチ条件構造体の到着駅最終入力文字列
            routeInfo.ArrivalEki = phCond.KEkiMei;
            //出発駅コード　：　経路情報の乗車駅コード
            routeInfo.departEkiCd = phCond.JEkiCd;
            //到着駅コード　：　経路情報の降車駅コード
            routeInfo.ArrivalEkiCd = phCond.KEkiCd;
            //乗車日　：　経路情報の乗車日
            routeInfo.DepartYYMMDD = trItem.DateTimeOfUse.StringToDateTime().ToString("yyyyMMdd");
            //出発時刻　：　経路情報の乗車時刻
            routeInfo.departTHHMM = trItem.DateTimeOfUse.StringToDateTime().ToString("HHmm");
            //到着時刻　：　経路情報の到着時刻
            routeInfo.ArrivalTHHMM = trItem.DateTimeOfArrival.StringToDateTime().ToString("HHmm");
            //所要時間　：　経路情報の所要時間
            routeInfo.RequiredTMM = trItem.TimeRequired;
            //延定　：　経路情報の延定区分の合算
            routeInfo.EkTei = trItem.ExTickets == null ? INT_ZERO : trItem.ExTickets.Sum(item => item.EkTei);
            //乗継回数　：　経路情報の乗継回数
            routeInfo.ChangeCnt = trItem.ChangeCnt;
            //在来線乗継回数　:  経路情報の在来線乗換回数
            routeInfo.StrainCnt = trItem.STrainCnt;
            // Only the name code of each via station goes into the route info.
            List<RSRuteViaStation> viaList = new List<RSRuteViaStation>();
            if (phCond != null && phCond.ViaStations != null)
            {
                phCond.ViaStations.ToList().ForEach((item) =>
                {
                    viaList.Add(new RSRuteViaStation { KeiyuNameCd = item.KeiyuNamaeCd });
                });
            }
            routeInfo.ViaStations = viaList.ToArray();
            #endregion

            // Builds one request section per item section, in item order, keeping the index that
            // GetSelectedSeat uses to find the matching area.
            List<RSRuteSection> rosenSection = new List<RSRuteSection>();
            //経路情報の経路区間ごとにループ
            foreach (var data in trItem.Sections.Select((sec, index) => new { sec, index }))
            {
                RSRuteSection section = new RSRuteSection();
                section.RosenNo = data.sec.RosenNo;
                // Each section's date and times are parsed and reformatted. Example: a 9:05
                // departure gives DepartTHHMM "0905", and the date part uses yyyyMMdd.
                section.DepartYYMMDD = data.sec.DateTimeOfUse.StringToDateTime().ToString("yyyyMMdd");
                section.DepartTHHMM = data.sec.DateTimeOfUse.StringToDateTime().ToString("HHmm");
                section.ArrivalTHHMM = data.sec.DateTimeOfArrival.StringToDateTime().ToString("HHmm");
                section.JEkiCd = data.sec.JEkkiCd;
                section.FromStationName = data.sec.DepartEkiName;
                section.KEkiCd = data.sec.KEkiCd;
                section.ToStationName = data.sec.ArriveEkiName;
                section.TrainKbn = data.sec.TrainKbn;

                //列車情報
                RSRuteHcTrain hcTrain = new RSRuteHcTrain();
                // TrainNo is converted with Toint.
                hcTrain.Train = new RSRuteTrain
                {
                    Joge = data.sec.Joge,
                    TrainName = data.sec.TrainName,
                    TrainSbtName = data.sec.TarainSbtName,
                    LtrainName = data.sec.RosenTrainName,
                    TrainNo = data.sec.TrainNo.Toint()
                };

                //枠情報
                string wkShu = string.Empty;
                int? wakuNo = null;
                // Frame data comes from the first Waku of the first facility; without one, WkShu
                // is empty and WakuNo is null.
                if (data.sec.Facilities != null && data.sec.Facilities.Length > 0 && data.sec.Facilities[0].Wakus != null && data.sec.Facilities[0].Wakus.Length > 0)
                {
                    wkShu = data.sec.Facilities[0].Wakus[0].WkShu;
                    wakuNo = data.sec.Facilities[0].Wakus[0].WakuNo;
                }
                hcTrain.Frame = new RSRuteFrame { WkShu = wkShu, WakuNo = wakuNo };

                //座席表情報
                DtaSTMap dtaSTMap = localDataStore.GetDataStore<DtaSTMap>();
                // Seat layout fields are filled only when a seat map exists at the current count,
                // the first facility is not free seating and ReservationKbn is not "2". The count
                // advances only in that case.
                if (dtaSTMap.SeatMaps != null && dtaSTMap.SeatMaps.Length > 0 && data.sec.Facilities != null && data.sec.Facilities.Length > 0
                    && dtaSTMap.SeatMaps.Length > _seatMapCount && data.sec.Facilities[0].SeShubetu != FREE_KUBUN && dtaScrStt.ReservationKbn != "2")
                {
                    // ZoHyoji is cleared whenever layout data is copied.
                    hcTrain.ZoHyoji = null;
                    hcTrain.ZasekiKeishiki = dtaSTMap.SeatMaps[_seatMapCount].ZasekiKeishiki;
                    hcTrain.ZasekiHairetsu = dtaSTMap.SeatMaps[_seatMapCount].ZasekiHairetsu;
                    hcTrain.SinkoHoko = dtaSTMap.SeatMaps[_seatMapCount].Sinkohoko;
                    _seatMapCount++;
                }

                //座席希望
                SeatRequest seatRequest = new SeatRequest();
                // Without facilities the request carries no Facility, but
                // CreateDesignationInfomation still fills in the screen choices.
                if (data.sec.Facilities != null && data.sec.Facilities.Length > 0)
                {
                    seatRequest.Facility = new RSRuteFacility
                    {
                        SetsubiSbt = data.sec.Facilities[0].SeShubetu,
                        Kinkitu = data.sec.Facilities[0].Kinkitu,
                        GoshaSkbt = data.sec.Facilities[0].GoshaSkbt,
                        KosituFutai = data.sec.Facilities[0].Incidental,
                        GcSkbt = data.sec.Facilities[0].GcSkbt
                    };
                }
                // The area lookup uses the section index and the list's RoundTripType. Example:
                // index 1 with RoundTripType "2" reads ReturnRosenArea2, while a null list reads
                // BoundingRosenArea2.
                hcTrain.SeatRequest = CreateDesignationInfomation(seatRequest, data.index, trList);
                hcTrain.MuryoKbn = trList == null ? string.Empty : trList.MuryoKbn;

                // StartUriDay comes from the first path section whose SectionNumber equals this
                // section's RosenNo. Without a match the field stays unset.
                if (phRslt != null && phRslt.Paths != null && phRslt.Paths?.Length > INT_ZERO && phRslt.Paths[0].Sections != null)
                {
                    //経路サーチ結果(DtaPHRslt)の経路区分配列(Paths)内の経路情報(Sections)を走査 および
                    //経路サーチ結果(DtaPHRslt)の経路区分配列(Paths)内の経路情報(Sections)．経路区間番号(SectionNumber)が経路情報(DtaItems)．経路情報(Sections)の経路区間番号(RosenNo)と一致

                    var serchData = phRslt.Paths[0].Sections.Where(s => s.SectionNumber == data.sec.RosenNo).FirstOrDefault();
                    if (serchData != null)
                    {
                        hcTrain.StartUriDay = serchData.StartUriDay;
                    }
                }
                section.HcTrain = hcTrain;
                rosenSection.Add(section);
            }
            // The route carries every item section, free-seat ones included.
            routeInfo.Sections = rosenSection.ToArray();
            //QR券面の存在判定
            bool qrFlg = IsExistQRFlg(ouroflag);
            // On the QR advance path, tickets come from DiscountFareTickets; otherwise they come
            // from the filtered ExTickets below.
            if (IsAdvanceReservationQRTicket(qrFlg))
            {
                List<RSRuteTicket> ticketList = new List<RSRuteTicket>();
                if (trItem.DiscountFareTickets != null)
                {
                    trItem.DiscountFareTickets.ToList().ForEach((tic) =>
                    {
                        RSRuteTicket r = new RSRuteTicket();
                        r.RosenNoB = tic.RosenNoB.Toint();
                        r.RosenNoE = tic.RosenNoE.Toint();
                        r.JEkiCd = tic.JEkiCd;
                        r.KEkiCd = tic.KekiCd;
                        r.UnWB = tic.DiscountType;
                        r.UKikakuCd = tic.DiscountCode;
                        r.DepartGuideCd = tic.DepartGuideCd;
                        r.DepartGuideDsp = tic.DepartGuideDsp;
                        r.ArriveGuideCd = tic.ArriveGuideCd;
                        r.ArriveGuideDsp = tic.ArriveGuideDsp;
                        r.YuKikan = tic.YuKikan.Toint();
                        r.JoshaSbt = tic.JoshaSbt;
                        r.RefUnitUnchin = new RefUnitUnchin();
                        r.RefUnitUnchin.AdultRefUnitUnchin = tic.AdultUnchin.Toint();
                        r.RefUnitUnchin.ChildRefUnitUnchin = tic.ChildUnchin.Toint();
                        // OtokyuSyoKbn keeps "1" or "2" and turns any other value, null included,
                        // into "0".
                        if (tic.OtokyuSyoKbn == OTOKYUSYOKBN_1 || tic.OtokyuSyoKbn == OTOKYUSYOKBN_2)
                        {
                            r.OtokyuSyoKbn = tic.OtokyuSyoKbn;
                        }
                        else
                        {
                            r.OtokyuSyoKbn = OTOKYUSYOKBN_0;
                        }
                        if (tic.TicketQrFlg == true)
                        {
                            // A QR ticket gets JoshaHakkenKbn "4"; any other ticket gets null.
                            r.JoshaHakkenKbn = "4";
                        }
                        else
                        {
                            r.JoshaHakkenKbn = null;
                        }

                        r.KiwariWamei = tic.KiwariWamei;

                        ticketList.Add(r);
                    });
                    // With no discount tickets, Tickets is null on this path, whereas the other
                    // path gives an empty array.
                    routeInfo.Tickets = ticketList.ToArray();
                }
                else
                {
                    routeInfo.Tickets = null;
                }
            }
            else
            {
                List<RSRuteTicket> ticketList = new List<RSRuteTicket>();
                if (trItem.ExTickets != null)
                {
                    trItem.ExTickets.ToList().ForEach((tic) =>
                    {
                        // Only tickets whose first facility has JoryoIttai "1" become entries
                        // here.
                        if (tic.ExFacilities != null && tic.ExFacilities.Length > 0 && tic.ExFacilities[0].JoryoIttai == SHARYO_ITI_SHITEI_FUKA)
                        {
                            RSRuteTicket r = new RSRuteTicket();
                            r.RosenNoB = tic.RosenB;
                            r.RosenNoE = tic.RosennE;
                            r.JEkiCd = tic.JoshakenJEkiCd;
                            r.KEkiCd = tic.JoshakenKEkiCd;
                            r.UnWB = tic.ExFacilities[0].RyoWbSbt;
                            r.UKikakuCd = tic.ExFacilities[0].RyoKikakuCd;
                            r.DepartGuideCd = tic.JEkico;
                            r.DepartGuideDsp = tic.ExFacilities[0].DepartGuideDsp;
                            r.ArriveGuideCd = tic.KEkiCd;
                            r.ArriveGuideDsp = tic.ExFacilities[0].ArriveGuideDsp;
                            r.YuKikan = tic.ExFacilities[0].YuKikan.Toint();
                            r.JoshaSbt = tic.ExFacilities[0].JoshaSbt;
                            r.RefUnitUnchin = new RefUnitUnchin();
                            // The reference fare is the combined amount minus the charge. Example:
                            // JoryoittaiAdult "5000" with AdultRyo 2000 gives 3000.
                            r.RefUnitUnchin.AdultRefUnitUnchin = tic.ExFacilities[0].JoryoittaiAdult.Toint() - tic.ExFacilities[0].AdultRyo;
                            r.RefUnitUnchin.ChildRefUnitUnchin = tic.ExFacilities[0].JoryoittaiChild.Toint() - tic.ExFacilities[0].ChildRyo;
                            if (tic.ExFacilities[0].OtokyuSyoKbn == OTOKYUSYOKBN_1 || tic.ExFacilities[0].OtokyuSyoKbn == OTOKYUSYOKBN_2)
                            {
                                r.OtokyuSyoKbn = tic.ExFacilities[0].OtokyuSyoKbn;
                            }
                            else
                            {
                                r.OtokyuSyoKbn = OTOKYUSYOKBN_0;
                            }
                            r.KiwariWamei = tic.ExFacilities[0].KiwariWamei;

                            ticketList.Add(r);
                        }
                    });
                }
                // Always an array on this path, empty when nothing passes the filter.
                routeInfo.Tickets = ticketList.ToArray();
            }
            // Every ExTicket becomes an entry; the facility-based fields are filled only when
            // ExFacilities has at least one element.
            List<RSRuteExTicket> exTicketList = new List<RSRuteExTicket>();
            if (trItem.ExTickets != null)
            {
                trItem.ExTickets.ToList().ForEach((tic) =>
                {
                    RSRuteExTicket r = new RSRuteExTicket();
                    r.RosenNoB = tic.RosenB;
                    r.RosenNoE = tic.RosennE;
                    r.EkTei = tic.EkTei;
                    if (tic.ExFacilities != null && tic.ExFacilities.Length > 0)
                    {
                        // On the QR advance path a facility QR flag gives "4". Otherwise SksEtlFlg
                        // gives "2" and everything else "3", which is also the rule off that path.
                        if (IsAdvanceReservationQRTicket(qrFlg))
                        {
                            if (tic.ExFacilities[0].FacilityQrFlg == true)
                            {
                                r.HakkenKbn = "4";
                            }
                            else if (tic.ExFacilities[0].SksEtlFlg == true)
                            {
                                r.HakkenKbn = "2";
                            }
                            else
                            {
                                r.HakkenKbn = "3";
                            }
                        }
                        else
                        {
                            if (tic.ExFacilities[0].SksEtlFlg == true)
                            {
                                r.HakkenKbn = "2";
                            }
                            else
                            {
                                r.HakkenKbn = "3";
                            }
                        }
                        // noriwari is "1" only when Noriwari is "1" and RyoWbSbt is empty;
                        // NoriwariTekiyou always keeps the raw value.
                        if (tic.ExFacilities[0].Noriwari == NORIWARI_1 && string.IsNullOrEmpty(tic.ExFacilities[0].RyoWbSbt))
                        {
                            r.noriwari = NORIWARI_1;
                        }
                        else
                        {
                            r.noriwari = NORIWARI_0;
                        }
                        r.NoriwariTekiyou = tic.ExFacilities[0].Noriwari;
                        // An empty Noritsugi is sent as "0".
                        if (string.IsNullOrEmpty(tic.Noritsugi))
                        {
                            r.Noritugi = NORITSUGI_0;
                        }
                        else
                        {
                            r.Noritugi = tic.Noritsugi;
                        }
                        r.RyoWB = tic.ExFacilities[0].RyoWbSbt;
                        r.RyoKikakuCd = tic.ExFacilities[0].RyoKikakuCd;
                        r.JoryoIttai = tic.ExFacilities[0].JoryoIttai;

                        // Same OtokyuSyoKbn normalization as for tickets: only "1" and "2" pass
                        // through.
                        if (tic.ExFacilities[0].OtokyuSyoKbn == OTOKYUSYOKBN_1 || tic.ExFacilities[0].OtokyuSyoKbn == OTOKYUSYOKBN_2)
                        {
                            r.OtokyuSyoKbn = tic.ExFacilities[0].OtokyuSyoKbn;
                        }
                        else
                        {
                            r.OtokyuSyoKbn = OTOKYUSYOKBN_0;
                        }

                        r.RyoKiwariKbn = tic.ExFacilities[0].RyoKiwariKbn;
                        r.JoryoittaiAdult = tic.ExFacilities[0].JoryoittaiAdult;
                        r.JoryoittaiChild = tic.ExFacilities[0].JoryoittaiChild;
                        r.GetPAdult = tic.ExFacilities[0].GetPAdult;
                        r.GetPChild = tic.ExFacilities[0].GetPChild;
                        r.GetPerror = tic.ExFacilities[0].GetPError;
                        r.Kiwarihyoji = tic.ExFacilities[0].Kiwarihyoji;
                        r.KiwariWamei = tic.ExFacilities[0].KiwariWamei;

                        r.RefUnitRyokin = new RefUnitRyokin();
                        r.RefUnitRyokin.AdultRefUnitRyokin = tic.ExFacilities[0].AdultRyo;
                        r.RefUnitRyokin.ChildRefUnitRyokin = tic.ExFacilities[0].ChildRyo;

                        r.AdultSokuRyo = tic.ExFacilities[0].AdultSokuRyo;
                        r.ChildSokuRyo = tic.ExFacilities[0].ChildSokuRyo;
                    }
                    exTicketList.Add(r);
                });
            }
            routeInfo.ExTickets = exTicketList.ToArray();
            // MochiInf is copied as it is from the items.
            routeInfo.MochiInf = trItem.MochiInf;
            // The list always holds a single route info; the list type suits AddRange in
            // CreateRequestData.
            ret.Add(routeInfo);
            return ret;
        }

        /// <summary>
        /// 画面で選択された座席希望の設定
        /// </summary>
        /// <param name="kibo"></param>
        SeatRequest CreateDesignationInfomation(SeatRequest kibo, int index, DtaTRList trList)
        {
            // A null request is returned as null unchanged. Otherwise five fields are overwritten
            // from the screen, and every other field of the object is kept.
            if (kibo != null)
            {
                // A null train list reads the outbound areas, because an empty RoundTripType does
                // not equal "2".
                SelectedData selData = GetSelectedSeat(index, trList == null ? string.Empty : trList.RoundTripType);
                kibo.Danretsu = selData.seat;
                kibo.Disperse = selData.disperse;
                kibo.SideRequest = selData.windowOrPassange;
                kibo.EndOrCenter = selData.endOrCenter;
                kibo.LimitTo2RSt = selData.limitTo2RSt;
            }
            return kibo;
        }

        /// <summary>
        /// Carries the screen choices for one section in request form: Danretsu code, spread flag,
        /// side code, end-or-center code and two-row flag.
        /// </summary>
        struct SelectedData
        {
            public string seat;
            public string disperse;
            public string windowOrPassange;
            public string endOrCenter;
            public Boolean limitTo2RSt;
        }

        /// <summary>
        /// 選択された座席希望の情報を取得
        /// </summary>
        /// <returns></returns>
        SelectedData GetSelectedSeat(int rosenIndex, string OfukuKbn)
        {
            //画面Entityデータが空な場合は処理しない
            if (EntScreenData == null)
            {
                // Without screen data, every field is null or false, which clears any earlier
                // choices in the request.
                return new SelectedData() { seat = null, disperse = null, windowOrPassange = null, endOrCenter = null, limitTo2RSt = false };
            }

            SeatTypeSelectionPageDetailEntity entData = null;

            if (OfukuKbn == RoundTripReturn)
            {
                // The property is looked up first, so an index with no matching area property
                // leaves entData null and gives the all-empty result.
                if (typeof(SeatTypeSelectionPageEntity).GetProperty($"ReturnRosenArea{rosenIndex + INT_ONE}") is not null)
                {
                    entData = typeof(SeatTypeSelectionPageEntity).GetProperty($"ReturnRosenArea{rosenIndex + INT_ONE}").GetValue(EntScreenData) as SeatTypeSelectionPageDetailEntity;
                }
            }
            else
            {
                if (typeof(SeatTypeSelectionPageEntity).GetProperty($"BoundingRosenArea{rosenIndex + INT_ONE}") is not null)
                {
                    entData = typeof(SeatTypeSelectionPageEntity).GetProperty($"BoundingRosenArea{rosenIndex + INT_ONE}").GetValue(EntScreenData) as SeatTypeSelectionPageDetailEntity;
                }
            }

            //区間別座席希望条件格納部分データが空な場合は処理しない
            if (entData == null)
            {
                return new SelectedData() { seat = null, disperse = null, windowOrPassange = null, endOrCenter = null, limitTo2RSt = false };
            }

            // Each field is assigned on every branch below before sd is returned, which C#
            // requires for a local struct.
            SelectedData sd;

            //サイド希望
            // 窓側に限定
            if (entData.WindowSideButtonIsSelected)
            {
                // These side codes are two-digit values ("01", "02"). CheckSelected accepts them
                // as well as the one-digit SIDE_REQUEST constants ("1", "2").
                sd.windowOrPassange = "01";
            }
            // 通路側に限定
            else if (entData.PassageSideButtonIsSelected)
            {
                // Window takes precedence over aisle; with neither selected, SideRequest is null.
                sd.windowOrPassange = "02";
            }
            else
            {
                sd.windowOrPassange = null;
            }

            //両端orセンター席指定
            // 両端
            if (entData.BothEndsIsChecked)
            {
                // Both ends gives "1" and other-than-ends gives "2". Any-position, or no check at
                // all, gives null.
                sd.endOrCenter = ENDORCENTER_1;
            }
            // その他
            else if (entData.OtherBothEndsIsChecked)
            {
                sd.endOrCenter = ENDORCENTER_2;
            }
            else
            {
                sd.endOrCenter = null;
            }

            //座席
            // A
            if (entData.ASeatInfomation.IsSelected)
            {
                // The first selected letter wins in A to F order. Example: B selected gives "04".
                // Since SelectedAllClear allows only one letter, the order matters only for
                // restored data.
                sd.seat = DANRETSU_3;
            }
            // B
            else if (entData.BSeatInfomation.IsSelected)
            {
                sd.seat = DANRETSU_4;
            }
            // C
            else if (entData.CSeatInfomation.IsSelected)
            {
                sd.seat = DANRETSU_5;
            }
            // D
            else if (entData.DSeatInfomation.IsSelected)
            {
                sd.seat = DANRETSU_6;
            }
            // E
            else if (entData.ESeatInfomation.IsSelected)
            {
                sd.seat = DANRETSU_7;
            }
            // F
            else if (entData.FSeatInfomation.IsSelected)
            {
                sd.seat = DANRETSU_8;
            }
            // nullならnullを格納
            else
            {
                sd.seat = null;
            }

            //一定の間隔をあけて予約可能となるように配慮、席が離れても良い
            if (entData.CanLeaveSeatButtonIsSelected)
            {
                // Spread-out seating gives Disperse "1"; otherwise null.
                sd.disperse = DISPERSE_1;
            }
            else
            {
                sd.disperse = null;
            }

            //2列席
            if (entData.LimitedTwoRowSeatButtonIsSelected)
            {
                // The two-row choice is the only boolean in the request.
                sd.limitTo2RSt = true;
            }
            else
            {
                sd.limitTo2RSt = false;

            }

            return sd;
        }
        /// <summary>
        /// QR券面存在チェック
        /// </summary>
        /// <param name="ouroflag"></param>
        /// <returns></returns>
        bool IsExistQRFlg(string ouroflag)
        {
            // Chooses the ExTickets of the current hope and direction: "1" means outbound,
            // anything else return. An OrderHope outside empty or "1" to "3" leaves the array
            // empty, so the result is false.
            DtaScrStt dta = localDataStore.GetDataStore<DtaScrStt>();
            ItemsExTicket[] items = new ItemsExTicket[] { };
            if (string.IsNullOrEmpty(dta.OrderHope) || dta.OrderHope == DTA_SCRSTT_ORDERHOPE_1)
            {
                if (RoundTripOutbound.Equals(ouroflag))
                {
                    items = localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets;
                }
                else
                {
                    items = localDataStore.GetDataStore<DtaFRTItm>().Frtitm.ExTickets;
                }
            }
            else if (dta.OrderHope == DTA_SCRSTT_ORDERHOPE_2)
            {
                if (RoundTripOutbound.Equals(ouroflag))
                {
                    items = localDataStore.GetDataStore<DtaSOBItm>().Sobitm.ExTickets;
                }
                else
                {
                    items = localDataStore.GetDataStore<DtaSRTItm>().Srtitm.ExTickets;
                }
            }
            else if (dta.OrderHope == DTA_SCRSTT_ORDERHOPE_3)
            {
                if (RoundTripOutbound.Equals(ouroflag))
                {
                    items = localDataStore.GetDataStore<DtaTOBItm>().Tobitm.ExTickets;
                }
                else
                {
                    items = localDataStore.GetDataStore<DtaTRTItm>().Trtitm.ExTickets;
                }
            }

            // The chosen item's ExTickets must be non-null here. Tickets with null ExFacilities
            // are skipped.
            foreach (var item in items)
            {
                if (item.ExFacilities != null)
                {
                    if (item.ExFacilities.Any(facility => facility.FacilityQrFlg == true))
                    {
                        // One facility with FacilityQrFlg true is enough.
                        return true;
                    }

                }
            }
            return false;
        }
        #endregion

        #region 業務ログ設定

        /// <summary>
        /// For each event, index 0 is the OperationName and index 1 is Param01. The NextApplication
        /// texts contain {0}, which ItemTransferNineTh fills with the next hope number.
        /// </summary>
        Dictionary<EventStringForLog, string[]> EventStringListForLog = new Dictionary<EventStringForLog, string[]>() {
            //申込み内容を確認するボタン
            { EventStringForLog.ConfirmApplicationDetail, new string[]{ "申込内容を確認するボタン押下" ,"申込内容を確認する" } },
            //第{0}希望の申込へ進むボタン
            {EventStringForLog.NextApplication ,new string[]{ "第{0}希望の申込へ進むボタンを押下", "第{0}希望の申込へ進む" } } };


        /// <summary>
        /// ログ用文字列の種類
        /// </summary>
        public enum EventStringForLog
        {
            //申込み内容を確認するボタン
            ConfirmApplicationDetail,
            //第{0}希望の申込へ進むボタン
            NextApplication,
        }

        /// <summary>
        /// 業務ログの設定
        /// </summary>
        private void ItemTransferNineTh(EventStringForLog logType)
        {
            // Builds an operation log and stores it on the current DtcIfdata, which
            // EventCallBusinessDateProcessing keeps when it resets that object.
            OperationLog ope = new OperationLog();
            ope.StartDateTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            // Reads TransitionParent before SetDtaScrStt overwrites it, so callers must log first.
            ope.PrevScreenName = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            ope.ScreenName = "DSAJS110";

            //確認画面への遷移もしくはボタン名
            switch (logType)
            {

            case EventStringForLog.ConfirmApplicationDetail:

                // The confirm log names the QR confirmation screen when the advance QR check holds
                // for the current DtaRSRute, and the normal one otherwise.
                var isQRTicket = SubFunction.IsExistQRTicket(localDataStore.GetDataStore<DtaRSRute>().RouteInfos);
                if (IsAdvanceReservationQRTicket(isQRTicket))
                {
                    ope.NextScreenName = "DSAJS172";
                }
                else
                {
                    ope.NextScreenName = "DSAJS112";
                }
                break;
            default:
                // Every other log type, which here is NextApplication, names the route search
                // screen.
                ope.NextScreenName = "DSAJS105";
                break;
            }
            // For NextApplication the hope number is "2" when OrderHope is "1" and "3" for
            // anything else, empty included. Example: OrderHope "1" gives "第2希望の申込へ進むボタンを押下".
            ope.OperationName = logType == EventStringForLog.ConfirmApplicationDetail ? EventStringListForLog[logType][0] : string.Format(EventStringListForLog[logType][0], localDataStore.GetDataStore<DtaScrStt>().OrderHope == DTA_SCRSTT_ORDERHOPE_1 ? DTA_SCRSTT_ORDERHOPE_2.ToString() : DTA_SCRSTT_ORDERHOPE_3.ToString());
            ope.Param01 = logType == EventStringForLog.ConfirmApplicationDetail ? EventStringListForLog[logType][1] : string.Format(EventStringListForLog[logType][1], localDataStore.GetDataStore<DtaScrStt>().OrderHope == DTA_SCRSTT_ORDERHOPE_1 ? DTA_SCRSTT_ORDERHOPE_2.ToString() : DTA_SCRSTT_ORDERHOPE_3.ToString());
            // Params 02 to 06 copy the screen-state fields as they are when the log is written.
            ope.Param02 = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            ope.Param03 = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;
            ope.Param04 = localDataStore.GetDataStore<DtaScrStt>().BusinessKbn;
            ope.Param05 = localDataStore.GetDataStore<DtaScrStt>().OrderHope;
            ope.Param06 = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;
            //往路座席条件
            ope.Param07 = CreateSeatConditionString(RoundTripOutbound, KEIRO_KIBOU_1);
            ope.Param08 = CreateSeatConditionString(RoundTripOutbound, KEIRO_KIBOU_2);
            ope.Param09 = CreateSeatConditionString(RoundTripOutbound, KEIRO_KIBOU_3);
            //復路座席条件
            ope.Param10 = CreateSeatConditionString(RoundTripReturn, KEIRO_KIBOU_1);
            ope.Param11 = CreateSeatConditionString(RoundTripReturn, KEIRO_KIBOU_2);
            ope.Param12 = CreateSeatConditionString(RoundTripReturn, KEIRO_KIBOU_3);
            // The log is set on the DtcIfdata already stored rather than through SetDataStore.
            localDataStore.GetDataStore<DtcIfdata>().OperationLog = ope;
        }
        #endregion

        #region 確認画面への遷移挙動

        /// <summary>
        /// 席変更時の設定
        /// </summary>
        public void SetDtaScrSttFor10()
        {
            DtaScrStt dta = localDataStore.GetDataStore<DtaScrStt>();
            // SeetChangeKbn "0" matches neither case in BtnBackClicked, so the back button there
            // does not navigate afterwards.
            dta.SeetChangeKbn = DTA_SCRSTT_SeatChangeCanel;
            localDataStore.SetDataStore(dta);
        }

        /// <summary>
        /// QR券の場合のチケット種別設定
        /// </summary>
        public void SetDtaScrSttFor11()
        {
            DtaScrStt dta = localDataStore.GetDataStore<DtaScrStt>();
            // TicketType "1" is what BtnBackClicked tests to go back to the QR equipment screen.
            dta.TicketType = "1";
            localDataStore.SetDataStore(dta);
        }

        /// <summary>
        /// Set together by SetTrainData for the current hope and read by most request-building
        /// methods. They stay null until SetTrainData finds a matching OrderHope.
        /// </summary>
        DtaTRList trListOutBound;
        DtaTRList trListReturn;
        DtaItems trItemOutBound;
        DtaItems trItemReturn;
        #endregion

        #region イベント送信

        /// <summary>
        /// 初回処理
        /// </summary>
        private const string EVENT_PARAM_FIRST_CALL_BUSINESS_DATE = "EventCallBusinessDateProcessing";
        /// <summary>
        /// BusinessCommon接続時
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "CallBackBusinessDateProcessing";
        /// <summary>
        /// 席指定フォーマット参照（帰覧時処理）
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_SEAT_FORMAT = "CallBackZasekiKeishikiProcessing";

        /// <summary>
        /// 「戻る」ボタン押下
        /// </summary>
        public const string EVENT_PARAMETER_BTN_BACK = "BtnBack";
        /// <summary>
        /// 「第[希望順序]希望の申込みへ進む」ボタン押下
        /// </summary>
        public const string EVENT_PARAMETER_BTN_PROCEED = "ProceedToTheSecondHopeApplication";
        /// <summary>
        /// 「申込内容を確認する」ボタン押下
        /// </summary>
        public const string EVENT_PARAMETER_BTN_CONFIRM = "ConfirmApplicationDetails";

        #endregion
    }
}
