using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
    /// <summary>
    /// 申込内容詳細 ページViewModel
    /// </summary>
    public partial class UnusedTicketDetailsPageViewModel : BusinessViewModel
    {
        /******
        * 定数定義（取引固有部）
        *******/
#region "定数定義"
        #region キー
        #region 遷移元画面
        /// <summary>
        /// 遷移元画面：申込受付(PosID_DSAJS202_Retry_Send_AI)
        /// </summary>
        private const int PosID_DSAJS202_Retry_Send_AI_KEY_421 = 202421;
        #endregion
        #region 予約情報.箇所
        /// <summary>
        /// 予約情報.箇所：未確認
        /// </summary>
        public const string YoyakujtKbn_0 = "0";
        /// <summary>
        /// 予約情報.箇所：事前受付中
        /// </summary>
        public const string YoyakujtKbn_1 = "1";
        /// <summary>
        /// 予約情報.箇所：夜間受付中
        /// </summary>
        public const string YoyakujtKbn_2 = "2";
        /// <summary>
        /// 予約情報.箇所：事前受付成立
        /// </summary>
        public const string YoyakujtKbn_3 = "3";
        /// <summary>
        /// 予約情報.箇所：予約済
        /// </summary>
        public const string YoyakujtKbn_4 = "4";
        /// <summary>
        /// 予約情報.箇所：オペレーター承認待ち
        /// </summary>
        public const string YoyakujtKbn_5 = "5";
        #endregion
        #endregion
        #region プッシュ通知_閲覧履歴
        /// <summary>
        /// プッシュ通知_閲覧履歴：未読
        /// </summary>
        public const string Read_PushNotificationHistory_Not_Read = "0";
        /// <summary>
        /// プッシュ通知_閲覧履歴：既読
        /// </summary>
        public const string Read_PushNotificationHistory_Read = "1";
        #endregion
        #region 利用開始区分(CANDY申し受け)
        /// <summary>
        /// 利用開始区分(CANDY申し受け)：00.通常メニュー
        /// </summary>
        public const string START_KBN_NORMAL = "00";
        /// <summary>
        /// 利用開始区分(CANDY申し受け)：01.プッシュ通知
        /// </summary>
        public const string START_KBN_PUSH = "01";
        /// <summary>
        /// 利用開始区分(CANDY申し受け)：02.ｱﾌﾟﾘ内ﾃﾞｰﾀ表示
        /// </summary>
        public const string START_KBN_APP = "02";
        #endregion
        #region お気に入り フラグ(CANDY申し受け)
        /// <summary>
        /// お気に入りフラグ：「未登録」
        /// </summary>
        public const string FAVORITE_FLAG_0 = "0";
        /// <summary>
        /// お気に入りフラグ：登録済み
        /// </summary>
        public const string FAVORITE_FLAG_1 = "1";
        #endregion
        #region 日付時刻フォーマット
        /// <summary>
        /// 日付時刻フォーマット:時分
        /// </summary>
        public const string DATE_TIME_FORMAT_HHMM = "HHmm";
        /// <summary>
        /// 日付時刻フォーマット:C#仕様の年月日時分フォーマット（秒なし）
        /// </summary>
        public const string DATE_TIME_FORMAT_YYYYMMDDHHMM = "yyyyMMddHHmm";
        #endregion
        #region DTA_SCRSTTの定義
        /// <summary>
        /// DTA_SCRSTT_業務区分：予約
        /// </summary>
        public const string DTA_SCRSTT_BUSINESSKBN_YOYAKU = "1";
        /// <summary>
        /// DTA_SCRSTT_業務区分：変更
        /// </summary>
        public const string DTA_SCRSTT_BUSINESSKBN_HENKOU = "2";
        /// <summary>
        /// DTA_SCRSTT_業務区分：決済
        /// </summary>
        public const string DTA_SCRSTT_BUSINESSKBN_KESSAI = "3";
        /// <summary>
        /// DTA_SCRSTT_業務区分：取消
        /// </summary>
        public const string DTA_SCRSTT_BUSINESSKBN_TORIKESI = "4";
        /// <summary>
        /// DTA_SCRSTT_業務区分：払戻
        /// </summary>
        public const string DTA_SCRSTT_BUSINESSKBN_HARAIMODOSI = "5";

        /// <summary>
        /// DTA_SCRSTT：予約内容：所属するトップ メニューを特定する：0.トップ画面
        /// </summary>
        public const string DTA_SCRSTT_Top = "0";
        /// <summary>
        /// DTA_SCRSTT：所属するトップ メニューを特定する：1.通常申込
        /// </summary>
        public const string DTA_SCRSTT_NomalApplication = "1";
        /// <summary>
        /// DTA_SCRSTT：所属するトップ メニューを特定する：2.在来線チケットレスの事前申し込み
        /// </summary>
        public const string DTA_SCRSTT_TicketlessAdvanceReservation = "2";
        /// <summary>
        /// DTA_SCRSTT：所属するトップ メニューを特定する：3.お気に入りから
        /// </summary>
        public const string DTA_SCRSTT_Favorite = "3";
        /// <summary>
        /// DTA_SCRSTT：所属するトップ メニューを特定する：4.ポイントを使って申込（EQ2からEQ1に飛ばすため追加の定数）
        /// </summary>
        public const string DTA_SCRSTT_UsePoint = "4";
        /// <summary>
        /// DTA_SCRSTT：所属するトップ メニューを特定する：5.予約変更（乗車変更）
        /// </summary>
        public const string DTA_SCRSTT_RideChange = "5";
        /// <summary>
        /// DTA_SCRSTT(処理を継続中)：所属するトップ メニューを特定する：6.お気に入り登録
        /// </summary>
        public const string DTA_SCRSTT_FavoritRegister = "6";
        /// <summary>
        /// DTA_SCRSTT_所属するトップ メニューを特定する：「7.基本条件設定」
        /// </summary>
        public const string DTA_SCRSTT_BasicConditionSetting = "7";
        /// <summary>
        /// DTA_SCRSTT_所属するトップ メニューを特定する：「8.往復予約の往路列車検索結果一覧画面から遷移」
        /// </summary>
        public const string DTA_SCRSTT_RideChangeReturnTripOnly = "8";
        #endregion
        #region 起動パターン(CANDY申し受け)
        /// <summary>
        /// 起動パターン：日にち変更
        /// </summary>
        public const string DTA_SCRSTT_ChangeDate = "1";
        /// <summary>
        /// 起動パターン：座席変更
        /// </summary>
        public const string DTA_SCRSTT_ChangeSeet = "2";
        #endregion 起動パターン KidouPatternKbn
        #region 申込状態区分
        /// <summary>
        /// 通常予約成立
        /// </summary>
        public const string DTA_SCRSTT_NomalReservation = "0";
        /// <summary>
        /// 事前受付中（未成立）
        /// </summary>
        public const string DTA_SCRSTT_AdvanceReservation = "1";
        /// <summary>
        ///夜間受付中（未成立）
        /// </summary>
        public const string DTA_SCRSTT_NightReservation = "2";
        #endregion
        #region 座席変更可否
        /// <summary>
        /// 0＝座席変更不可
        /// </summary>
        public const string DTA_SCRSTT_SeatChangeCanel = "0";
        /// <summary>
        /// 1＝座席変更可
        /// </summary>
        public const string DTA_SCRSTT_SeatChange = "1";
        /// <summary>
        /// 2＝指定席変更不可
        /// </summary>
        public const string DTA_SCRSTT_NoSeatChange = "2";
        #endregion
        #region 定数値
        // 1:カード券戸記DTA_SCRSTT.路線情報のroute_noの定数
        public const int DTA_SCRSTT_ROSEN_NO_1 = 1;

        /// <summary>
        /// 「指定経由駅を指定」を指定する値 (en: "1")
        /// </summary>
        public const string DTASCRSTT_SELECTOTOKYUSYOKBN_MIDDLE = "1";
        /// <summary>
        /// 「JiPANGUダイレクトシートを指定」を指定する値 (en: "2")
        /// </summary>
        public const string DTASCRSTT_SELECTOTOKYUSYOKBN_ZIPANGU = "2";
        #endregion

        #region 必要
        /// <summary>
        /// 0：不要
        /// </summary>
        public const string NoNeed = "0";

        /// <summary>
        /// 1：必要
        /// </summary>
        public const string Need = "1";

        #endregion

        #region 希望条件の処理区分
        /// <summary>
        /// 座席指定条件
        /// </summary>
        public const string KIBOUSYORIKBN_ZASEKISITEI = "0";

        /// <summary>
        /// 申込み状況
        /// </summary>
        public const string KIBOUSYORIKBN_MOUSIKOMI = "1";

        /// <summary>
        /// 変更
        /// </summary>
        public const string KIBOUSYORIKBN_HENKOU = "2";
        #endregion

        #region DTARFJRT.JRT優待区分
        /// <summary>
        /// ポイント利用なし
        /// </summary>
        public const string JRT_PRIYOFLG_NOPOINT = "0";

        /// <summary>
        /// eチケットグレードアップ
        /// </summary>
        public const string JRT_PRIYOFLG_ETIKEUPPGRADE = "1";

        /// <summary>
        /// eチケット無料利用
        /// </summary>
        public const string JRT_PRIYOFLG_ETIKE = "2";

        /// <summary>
        /// 在来線無料利用
        /// </summary>
        public const string JRT_PRIYOFLG_ZAIRAI = "3";
        #endregion
        #region 往復区別
        /// <summary>
        /// 往復区別：往列車
        /// </summary>
        public const string ROUND_TRIP_OUTBOUND = "1";
        /// <summary>
        /// 往復区別：復列車
        /// </summary>
        public const string ROUND_TRIP_RETURN = "2";
        #endregion

        #region 片道区分
        /// <summary>
        /// 片道
        /// </summary>
        public const string OneWay = "1";
        /// <summary>
        /// 往復予約の往路
        /// </summary>
        public const string RoundTripOutbound = "2";
        /// <summary>
        /// 往復予約の復路
        /// </summary>
        public const string RoundTripReturn = "3";
        #endregion

        #region DTARSRUTE.RSRUTEINFO：往路情報
        /// <summary>
        /// 往路情報：往路
        /// </summary>
        public const string DTARSRUTE_ROUTEINFO_ORO = "1";
        #endregion
        #region DTARSRUTE.RSRUTEINFO：往路情報
        /// <summary>
        /// 往路情報：復路
        /// </summary>
        public const string DTARSRUTE_ROUTEINFO_FUKURO = "2";
        #endregion 駅係員の判定区分

        #region 駅係員の判定区分(CANDY申し受け)
        /*
        1：申込見付かりません（契約情報の取得時に0件だった場合             こちらの画面が表示されます）
        2：券種不一致
        3：期限切れ
        */
        /// <summary>
        /// 駅係員の判定区分：正常
        /// </summary>
        public const string HANTEIKBN_NORMAL = "0";
        /// <summary>
        /// 駅係員の判定区分：1：申込見付かりません（契約情報の取得時に0件だった場合 こちらの画面が表示されます）
        /// </summary>
        public const string HANTEIKBN_NORECORD = "1";
        /// <summary>
        /// 駅係員の判定区分：2：券種不一致
        /// </summary>
        public const string HANTEIKBN_TYPEMISMATCH = "2";
        /// <summary>
        /// 駅係員の判定区分：期限切れ
        /// </summary>
        public const string HANTEIKBN_EXPIRED = "3";
        #endregion

        #region ビュー列車詳細区分
        /// <summary>
        /// ビュー列車詳細区分(CANDY用に使用)
        /// 不明
        /// </summary>
        public const int VIEWSBTSHOSAI_Unknown = 0;
        /// <summary>
        /// ビュー列車詳細区分：JiPANGU
        /// </summary>
        public const int VIEWSBTSHOSAI_Jipangu = 1;
        /// <summary>
        /// ビュー列車詳細区分：経由駅
        /// </summary>
        public const int VIEWSBTSHOSAI_Middle = 2;
        /// <summary>
        /// ビュー列車詳細区分：EXビュー
        /// </summary>
        public const int VIEWSBTSHOSAI_View = 3;
        /// <summary>
        /// ビュー列車詳細区分：EXルミネ
        /// </summary>
        public const int VIEWSBTSHOSAI_Lumine = 4;
        #endregion
        #region お気に
        /// <summary>
        /// お気に入り登録前
        /// </summary>
        public const string BeforeFavoriteRegistration = "0";
        /// <summary>
        /// お気に入り登録後
        /// </summary>
        public const string AfterFavoriteRegistration = "1";

        /// <summary>
        /// 経由駅を指定
        /// </summary>
        public const string SpecifyTransferStation = "1";
        /// <summary>
        /// JiPANGUダイレクトシート
        /// </summary>
        public const string SpecifyDirectSection = "2";
        /// <summary>
        /// 指定経由駅を指定
        /// </summary>
        public const string SpecifyViaStation = "3";

        /// <summary>
        /// 経由駅以降を指定
        /// </summary>
        public const string SERCHKBN_SpecifyDirectSection = "1";
        /// <summary>
        /// 経由駅を指定
        /// </summary>
        public const string SERCHKBN_SpecifyViaStation = "2";
        #endregion
        #region 決済区分（eQ1搭載機能で使用）
        /// <summary>
        /// 0:未決済 CH23 DEATH 前回DEATHと同様の為定数追加
        /// </summary>
        public const string KESSAIKBN_not_Settled = "0";
        /// <summary>
        /// 1:決済済 CH23 LIVE 前回LIVEと同様の為定数追加
        /// </summary>
        public const string KESSAIKBN_Settled = "1";
        #endregion
        #region 決済区分(CANDY受け取り.決済区分にて判定の値)
        /// <summary>
        /// 決済区分：1.決済済
        /// </summary>
        public const string TIKELESS_KESSAIKBN_Settled = "1";
        /// <summary>
        /// 決済区分：2.未決済
        /// </summary>
        public const string TIKELESS_KESSAIKBN_not_Settled = "2";
        /// <summary>
        /// 決済区分：3.払戻済み
        /// </summary>
        public const string TIKELESS_KESSAIKBN_Another = "3";

        #endregion

        #region s003 DTARSRSLT.座席_座席種別
        /// <summary>
        /// 列車_座席決定フラグ：00000000 未決定
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_SETSUBISBT_ROZA = "1";
        /// <summary>
        /// 列車_座席決定フラグ：00000001 決定（座席未決定）
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_SETSUBISBT_HAZA = "3";
        /// <summary>
        /// 列車_座席決定フラグ：00000010 確定（座席未決定）指定席A席
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_SETSUBISBT_A_ZA = "7";
        /// <summary>
        /// 列車_座席決定フラグ：確定前
        /// WORK保留中　指定席マーク無し
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_SETSUBISBT_FREE_SEAR = "9";
        #endregion

        #region s003 DTARSRSLT.座席_列車グレードサービスクラス種別
        /// <summary>
        /// 座席_列車グレードサービスクラス種別 = "1" GRANCLASS
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_GCSKBT_GRAN_CLASS = "1";


        /// <summary>
        /// 座席_列車グレードサービスクラス種別 = "2" グランクラスシート
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_GCSKBT_GRAN_CLASS_SEAT = "2";

        /// <summary>
        /// 座席_列車グレードサービスクラス種別 = "3" グリ－ン
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_GCSKBT_PREMIUN_GREEN = "3";
        #endregion

        #region s007 DTARSRUTE.DTARSRUTE_RSRUTEEXTICKET_HAKKENKBN：発券区分
        /// <summary>
        /// 発券区分 = 1  紙切符                            対象外印刷
        /// </summary>
        public const string DTARSRUTE_RSRUTEEXTICKET_HAKKENKBN_PAPER_KIPPU = "1";

        /// <summary>
        /// 発券区分 = 2  IC乗車券                          対象外印刷
        /// </summary>
        public const string DTARSRUTE_RSRUTEEXTICKET_IC_CARD = "2";


        /// <summary>
        /// 発券区分 = 3  在来線チケットレスご利用可          対象
        /// </summary>
        public const string DTARSRUTE_RSRUTEEXTICKET_TICKETLESS = "3";
        #endregion

        #region s007 DTARSRUTE.DTARSRUTE_RSRUTEEXTICKET_HAKKENKBN：発券区分
        /// <summary>
        /// 発券区分 = 2  EチケットIC              対象外印刷
        /// </summary>
        public const string DTARSRUTE_RSRUTEEXTICKET_HAKKENKBN_SHINKANSEN_E_TICKET = "2";

        /// <summary>
        /// 発券区分 = 3  在来線チケットレスご利用可          対象
        /// </summary>
        public const string DTARSRUTE_RSRUTEEXTICKET_HAKKENKBN_ZAIRAI_TOKKYU_TICKETLESS = "3";
        #endregion

        #region s029 DTARSRUTE.ROUTEINFO.人員区分
        /// <summary>
        /// 人員区分 = 1 おとな
        /// </summary>
        public const string JININKBN_ADULT = "1";

        /// <summary>
        /// 人員区分 = 2 こども
        /// </summary>
        public const string JININKBN_CHILD = "2";
        #endregion

        #region お気に入り登録 人員区分
        /// <summary>
        /// お気に入り登録 人員区分 = 1 おとな
        /// </summary>
        public const int FAVORITE_JININKBN_ADULT = 1;

        /// <summary>
        /// お気に入り登録 人員区分 = 0 こども
        /// </summary>
        public const int FAVORITE_JININKBN_CHILD = 0;
        #endregion

        #region 施設アイコン名
        /// <summary>
        /// 施設アイコン名：グリーン.png
        /// </summary>
        public const string FACILITY_ICON_NAME_GREEN = "icon.png";

        /// <summary>
        /// 施設アイコン名：指定
        /// </summary>
        public const string FACILITY_ICON_NAME_RESERVED = "equipment_type.png";

        /// <summary>
        /// 施設アイコン名・グランクラス
        /// </summary>
        public const string FACILITY_ICON_NAME_GRAN_CLASS = "granclass.png";

        /// <summary>
        /// 施設アイコン名：グランクラスシート
        /// </summary>
        public const string FACILITY_ICON_NAME_GRAN_CLASS_SEAT = "granclass.png";

        /// <summary>
        /// 施設アイコン名：プレミアムグリーン
        /// </summary>
        public const string FACILITY_ICON_NAME_PREMIUM_GREEN = "ts_resulttrainseatspec_pgreen_icon.png";

        /// <summary>
        /// 施設アイコン名：座席指定なし
        /// </summary>
        public const string FACILITY_ICON_NAME_UNRESERVED = "jibun.png";
        #endregion

        #region
        /// <summary>
        /// ヘルプアイコン名
        /// </summary>
        public const string HELP_ICON_NAME = "ts_resulttrainseat_help_icon.png";
        #endregion

        #region DTANADTIL.支払_Z表示フラグ
        /// <summary>
        /// 支払_Z表示フラグ = 0 Z表示不要
        /// </summary>
        public const string DTANADTIL_ZOHYOJI_NOT_ZO_HYOJI = "0";

        /// <summary>
        /// 支払_Z表示フラグ = 1 1：Z表示要
        /// </summary>
        public const string DTANADTIL_ZOHYOJI_ZO_HYOJI = "1";
        #endregion

        #region DTANADTIL.支払_eQ1ポイント利用フラグ
        /// <summary>
        /// 支払_eQ1ポイント利用フラグ= "0" ポイント利用なし
        /// </summary>
        public const string DTANADTIL_PAYMENT_PRIYOFLG_NOT_USE_POINT = "0";

        /// <summary>
        /// 支払_eQ1ポイント利用フラグ= "1" eチケットグレードアップ
        /// </summary>
        public const string DTANADTIL_PAYMENT_PRIYOFLG_E_TICKET_UPGRADE = "1";

        /// <summary>
        /// 支払_eQ1ポイント利用フラグ= "2" eチケット無料利用
        /// </summary>
        public const string DTANADTIL_PAYMENT_PRIYOFLG_E_TICKET_FREE_USE = "2";

        /// <summary>
        /// 支払_eQ1ポイント利用フラグ= "3" 在来線無料利用
        /// </summary>
        public const string DTANADTIL_PAYMENT_PRIYOFLG_LOCAL_TICKET_FREE_USE = "3";
        #endregion

        #region DTANADTIL／申込情報.予約種別
        /// <summary>
        /// 予約種別：その他
        /// </summary>
        public const string YOYAKUJTKBN_OTHER = "0";
        /// <summary>
        /// 予約種別：事前受付
        /// </summary>
        public const string YOYAKUJTKBN_ADVANCE_RESERVATION = "1";
        /// <summary>
        /// 予約種別：夜間受付（eT・Ex）
        /// </summary>
        public const string YOYAKUJTKBN_NIGHT_RESERVATION = "2";
        /// <summary>
        /// 予約種別：事前受付中
        /// </summary>
        public const string YOYAKUJTKBN_ADVANCE_RESERVATION_DONE = "3";
        /// <summary>
        /// 予約種別：夜間受付中
        /// </summary>
        public const string YOYAKUJTKBN_NIGHT_RESERVATION_DONE = "4";
        /// <summary>
        /// 予約種別：オペレーター操作済
        /// </summary>
        public const string YOYAKUJTKBN_SORRY = "5";
        #endregion

        #region 往復区別（路線情報.往復区別）
        /// <summary>
        /// 往復区別：往列車
        /// </summary>
        public const string NADTIL_ROUND_TRIP_OUT_BOUND = "1";
        /// <summary>
        /// 往復区別：復列車
        /// </summary>
        public const string NADTIL_ROUND_TRIP_RETURN = "2";
        #endregion

        #region DTANADTIL.お得区間フラグ
        /// <summary>
        /// お得区間フラグ：その他
        /// </summary>
        public const string DTANADTIL_OTOKYUSYOFLG_OTHER_OTOKY = "0";
        /// <summary>
        /// お得区間フラグ：経由駅
        /// </summary>
        public const string DTANADTIL_OTOKYUSYOFLG_MIDDLE = "1";
        /// <summary>
        /// お得区間フラグ：JiPANGU
        /// </summary>
        public const string DTANADTIL_OTOKYUSYOFLG_ZIPANGU = "2";
        #endregion

        #region JRT.ICカード区分
        /// <summary>
        /// ICカード区分：新幹線eチケットIC未登録
        /// </summary>
        public const string JRT_ICKBN_SHINKANSENETICKETICMITOROKU = "1";
        /// <summary>
        /// ICカード区分：登録ICカード不備
        /// </summary>
        public const string JRT_ICKBN_TOROKUICCARDFUBI = "2";
        /// <summary>
        /// ICカード区分：登録済
        /// </summary>
        public const string JRT_ICKBN_TOROKUZUMI = "3";
        /// <summary>
        /// ICカード区分：登録不要時期検討
        /// </summary>
        public const string JRT_ICKBN_TOROKUFUYOJIKIKENTO = "4";
        #endregion

        #region ICカード設定促進文言
        /// <summary>
        /// ICカード設定促進文言：ボタン表示
        /// </summary>
        public const string ICCARD_SET_PROMOTE_TEXT_BTN_DISP = "1";
        /// <summary>
        /// ICカード設定促進文言：ラベル表示
        /// </summary>
        public const string ICCARD_SET_PROMOTE_TEXT_LABEL_DISP = "2";
        /// <summary>
        /// ICカード設定促進文言：非表示
        /// </summary>
        public const string ICCARD_SET_PROMOTE_TEXT_HIDDEN = "3";
        #endregion

        #region 契約情報.お届け種別
        /// <summary>
        /// お届け種別：未設定
        /// </summary>
        public const string DTATAMILT_UKEJT_JIZEN = "01";
        /// <summary>
        /// お届け種別：Eメール
        /// </summary>
        public const string DTATAMILT_UKEJT_YAKAN = "02";

        /// <summary>
        /// お届け種別：遷移元からの変更なし
        /// </summary>
        public const string DTATAMILT_UKEJT_NOT_CHANGE = "03";

        #endregion

        #region 駅乗変済
        /// <summary>
        /// 駅乗変済
        /// </summary>
        public const string CHECK_UKE_STATUS_A = "A";
        #endregion

        #region 駅払戻済
        /// <summary>
        /// 駅払戻済
        /// </summary>
        public const string CHECK_UKE_STATUS_B = "B";
        #endregion

        #region 予約、事前受付、夜間受付
        /// <summary>
        /// 予約、事前受付、夜間受付
        /// </summary>
        public const string CHECK_UKE_STATUS_C = "C";
        #endregion

        #region 複数予約事前受付取消期限OK/NG
        /// <summary>
        /// 複数予約事前受付取消期限:NG
        /// </summary>
        public const string CHECK_DEADLINE_MULTIPLE_RECEPTIONS_ADVANCE_NG = "0";

        /// <summary>
        /// 複数予約事前受付取消期限:OK
        /// </summary>
        public const string CHECK_DEADLINE_MULTIPLE_RECEPTIONS_ADVANCE_OK = "1";
        #endregion

        #region 払戻可能
        /// <summary>
        /// 払戻可能
        /// </summary>
        public const string CHECK_REFUNDABLE = "1";
        #endregion

        #region 取消可能
        /// <summary>
        /// 取消可能
        /// </summary>
        public const string CHECK_CAN_CANCELED = "1";
        #endregion

        #region 乗客情報
        /// <summary>
        /// チケットレス複数：無
        /// </summary>
        public const string TICKETLESS_MULTIPLE_NO = "0";

        /// <summary>
        /// チケットレス複数：有
        /// </summary>
        public const string TICKETLESS_MULTIPLE_YES = "1";
        #endregion

        #region 決済状況
        /// <summary>
        /// 未決済（支払期限内）
        /// </summary>
        public const string KESSAI_STATE_UNSETTLED_BEFORE_DEADLINE = "0";

        /// <summary>
        /// 未決済（支払期限超過）
        /// </summary>
        public const string KESSAI_STATE_UNSETTLED_OVERDUE_PAYMENT = "1";

        /// <summary>
        /// 決済済
        /// </summary>
        public const string KESSAI_STATE_SETTLED = "2";

        /// <summary>
        /// 対象外
        /// </summary>
        public const string KESSAI_STATE_NON = "3";
        #endregion

        #region 登録可能な座席あり情報.窓側隣取込み可否
        /// <summary>
        /// 窓側隣取込み可否：可能
        /// </summary>
        public const string IDI_REGISTRATION_CHANGE_POSSIBLE = "1";
        #endregion

        #region 予約ステータス区分
        /// <summary>
        /// 予約ステータス区分：お申込み内容確認中
        /// </summary>
        public const string RESERVED_STATUS_CLASSIFICATION_01 = "01";
        /// <summary>
        /// 予約ステータス区分：事前受付成立
        /// </summary>
        public const string RESERVED_STATUS_CLASSIFICATION_02 = "02";
        /// <summary>
        /// 予約ステータス区分：予約成立
        /// </summary>
        public const string RESERVED_STATUS_CLASSIFICATION_03 = "03";
        /// <summary>
        /// 予約ステータス区分：申込不成立
        /// </summary>
        public const string RESERVED_STATUS_CLASSIFICATION_04 = "04";
        /// <summary>
        /// 予約ステータス区分：払戻し済
        /// </summary>
        public const string RESERVED_STATUS_CLASSIFICATION_05 = "05";
        #endregion

        #region 座席症状（座席_座席種別）
        /// <summary>
        /// 座席種別：和座席
        /// </summary>
        public const string DTANADTIL_FACILITY_KBN_ROZA = "1";
        /// <summary>
        /// 座席種別：洋座席
        /// </summary>
        public const string DTANADTIL_FACILITY_KBN_HAZA = "3";
        /// <summary>
        /// 座席種別：Ａ席
        /// </summary>
        public const string DTANADTIL_FACILITY_KBN_A_ZA = "7";
        /// <summary>
        /// 座席種別：自由席
        /// </summary>
        public const string DTANADTIL_FACILITY_KBN_FREE_SEAT = "9";
        #endregion
        #region 列車詳細不Q列車サービスクラス種別　
        /// <summary>
        /// 列車詳細不明
        /// </summary>
        public const string DTANADTIL_FACILITY_KBN_UNSPECIFIED = "0";
        #endregion

        #region 座席症状（座席_列車グレードサービスクラス種別）
        /// <summary>
        /// 座席種別：指定なし
        /// </summary>
        public const string DTANADTIL_FACILITY_GRANCLASS_UNSPECIFIED = "0";
        /// <summary>
        /// 座席種別：グランクラス
        /// </summary>
        public const string DTANADTIL_FACILITY_GRANCLASS_GRAN_CLASS = "1";
        /// <summary>
        /// 座席種別：グランクラスシート
        /// </summary>
        public const string DTANADTIL_FACILITY_GRANCLASS_GRAN_CLASS_SEAT = "2";
        /// <summary>
        /// 座席種別：プレミアムグリーン
        /// </summary>
        public const string DTANADTIL_FACILITY_GRANCLASS_PREMIUM_GREEN = "3";
        /// <summary>
        /// 座席種別：DXグリーン
        /// </summary>
        public const string DTANADTIL_FACILITY_GRANCLASS_DX_GREEN = "4";
        #endregion

        #region eQ1座席_飛沫防止
        /// <summary>
        /// 台席あり
        /// </summary>
        public const string DTANADTIL_FACILITY_TRAIN_DESK = "02";
        #endregion

        #region 申込内容詳細ボタンジャンプ制御処理
        /// <summary>
        /// この内容で確定するボタン
        /// </summary>
        public const int BTN_EVENT_CONFIRM_CONTENT = 0;
        /// <summary>
        /// 法人申込をキャンセルするボタン
        /// </summary>
        public const int BTN_EVENT_CANCEL_APPLICATION = 1;
        #endregion

        #region OPELOG埋め込み項目

        /// <summary>
        /// OPELOG埋め込み項目：この内容で確定する
        /// </summary>
        public const string OPE_LOG_CONFIRM_CONTENT_STRING = "この内容で確定する";

        /// <summary>
        /// OPELOG埋め込み項目：申込をキャンセルする
        /// </summary>
        public const string OPE_LOG_CANCEL_APPLICATION_STRING = "申込をキャンセルする";

        /// <summary>
        /// OPELOG埋め込み項目：キャンセルする
        /// </summary>
        public const string OPE_LOG_CANCEL_STRING = "キャンセルする";

        #endregion

        #region 画面のラベル文字列
        /// <summary>
        /// This is the operation-log text for pressing the confirm button. It is the
        /// OPE_LOG_CONFIRM_CONTENT_STRING wording with "ボタン押下" appended, but it is a separate
        /// literal. Changing the label wording means updating both constants together.
        /// </summary>
        public const string OPE_LOG_CONFIRM_CONTENT_BUTTON = "この内容で確定するボタン押下";
        #endregion


        #region 画面のラベル文字列
        /// <summary>
        /// This is the operation-log text for pressing the cancel-application button. It repeats
        /// OPE_LOG_CANCEL_APPLICATION_STRING plus "ボタン押下" as its own literal, so the two must be
        /// edited together.
        /// </summary>
        public const string OPE_LOG_CANCEL_APPLICATION_BUTTON = "申込をキャンセルするボタン押下";
        #endregion

        #region 画面のラベル文字列
        /// <summary>
        /// This is the operation-log text for pressing the receipt-issue button. The button caption
        /// itself is FORMAT_STR_ISSUE_USAGE_SLIP_RECEIPT_BUTTON, and this value is that caption
        /// with "ボタン押下" appended. The two are separate literals and must be kept in step by hand.
        /// </summary>
        public const string OPE_LOG_ISSUE_USAGE_SLIP_RECEIPT_BUTTON = "ご利用票兼領収書を発行するボタン押下";
        #endregion

        #region 画面のラベル文字列
        /// <summary>
        /// The guidance text in FORMAT_STR_GUIDANCE spells out these three season names
        /// (閑散期・通常期・繁忙期) directly rather than building them from these constants. Renaming a season
        /// here does not change that guidance sentence.
        /// </summary>
        public const string STRING_BUSY_SEASON = "繁忙期";
        #endregion

        #region 画面のラベル文字列
        /// <summary>
        /// This is one of the three season labels. FORMAT_STR_GUIDANCE repeats the same word
        /// literally, so both places need editing together.
        /// </summary>
        public const string STRING_LOW_SEASON = "閑散期";
        #endregion

        #region 画面のラベル文字列
        /// <summary>
        /// This is one of the three season labels. FORMAT_STR_GUIDANCE repeats the same word
        /// literally, so both places need editing together.
        /// </summary>
        public const string STRING_NORMAL_SEASON = "通常期";
        #endregion


        #region DSAJS112:ダイアログのYES
        /// <summary>
        /// DSAJS112:ダイアログのYes
        /// </summary>
        public const string DSAJS112_DIALOG_YES = "はい";
        #endregion
        #region DSAJS112:ダイアログのNO
        /// <summary>
        /// DSAJS112:ダイアログのNo
        /// </summary>
        public const string DSAJS112_DIALOG_NO = "いいえ";
        #endregion

        #endregion
        /******
        * 定数定義
        *******/
        #region 定数
        /// <summary>
        /// ページタイトル
        /// </summary>
        public const string PAGE_TITLE = "申込内容詳細";
        /// <summary>
        /// 合計
        /// </summary>
        public const string TITLE_TOTAL = "合計";
        /// <summary>
        /// 文言：お支払い総額
        /// </summary>
        public const string TITLE_TOTAL_PAY = "お支払い総額";
        /// <summary>
        /// 最大獲得予定ポイント
        /// </summary>
        public const string TITLE_MAX_ACQUISITION_ESTIMATE_POINT = "最大獲得予定ポイント";
        /// <summary>
        /// 獲得ポイント
        /// </summary>
        public const string TITLE_ACQUISITION_POINT = "獲得ポイント";
        /// <summary>
        /// 利用ポイント数
        /// </summary>
        public const string TITLE_USE_POINT = "利用ポイント数";
        /// <summary>
        /// 文言：有効期限：
        /// </summary>
        public const string TITLE_CREDIT_EXPIRED = "有効期限：";
        /// <summary>
        /// 文言：セキュリティーコード
        /// </summary>
        public const string TITLE_CREDIT_SECURTY_CODE = "セキュリティーコード";
        /// <summary>
        /// 文言：お支払い予定額
        /// </summary>
        public const string TITLE_PAY_YOTEI = "お支払い予定額";
        /// <summary>
        /// 文言：決済済み金額
        /// </summary>
        public const string TITLE_REFUND_AMOUNT = "決済済み金額";
        /// <summary>
        /// 文言：払戻手数料
        /// </summary>
        public const string TITLE_REFUND_TESURYO = "払戻手数料";
        /// <summary>
        /// 文言：払戻手数料ポイント
        /// </summary>
        public const string TITLE_REFUND_TESURYO_POINT = "払戻手数料ポイント";
        /// <summary>
        /// 文言：払戻ポイント数
        /// </summary>
        public const string TITLE_REFUND_POINT = "払戻ポイント数";
        /// <summary>
        /// お申込み内容
        /// </summary>
        public const string RESERVATION_DETAIL_TITLE_ENTRY = "申込内容";
        /// <summary>
        /// 払戻内容
        /// </summary>
        public const string RESERVATION_DETAIL_TITLE_REFOUND = "払戻内容";
        /// <summary>
        /// 取消内容
        /// </summary>
        public const string RESERVATION_DETAIL_TITLE_CANCEL = "取消内容";
        /// <summary>
        /// 予約内容
        /// </summary>
        public const string RESERVATION_DETAIL_TITLE_RESERVE = "予約内容";
        /// <summary>
        /// 事前受付内容
        /// </summary>
        public const string RESERVATION_DETAIL_TITLE_ADVANCE_RECEPTION = "事前受付内容";
        /// <summary>
        /// 夜間受付内容
        /// </summary>
        public const string RESERVATION_DETAIL_TITLE_NIGHT_RECEPTION = "夜間受付内容";
        /// <summary>
        /// 文言：事前受付の乗車日
        /// </summary>
        public const string TITLE_ADVANCE_RECEPTION_RIDE_DATE = "事前受付の乗車日";
        /// <summary>
        /// ボタン文言：座席を変更
        /// </summary>
        public const string BUTTON_TITLE_SEAT_CHANGE = "座席を変更";
        /// <summary>
        /// 料金・ポイント内訳
        /// </summary>
        public const string DETAIL_TITLE_AMOUNT_AND_POINT = "料金・ポイント内訳";
        /// <summary>
        /// 料金内訳
        /// </summary>
        public const string DETAIL_TITLE_AMOUNT_ONLY = "料金内訳";
        /// <summary>
        /// ポイント内訳
        /// </summary>
        public const string DETAIL_TITLE_POINT_ONLY = "ポイント内訳";
        /// <summary>
        /// 料金
        /// </summary>
        public const string DETAIL_TITLE_AMOUNT = "料金";
        /// <summary>
        /// ボーナスポイント
        /// </summary>
        public const string DETAIL_TITLE_BONUS_POINT = "ボーナスポイント";
        /// <summary>
        /// 利用ポイント
        /// </summary>
        public const string DETAIL_TITLE_USE_POINT = "利用ポイント";
        #endregion

        #region 単位
        /// <summary>
        /// 単位・円
        /// </summary>
        public const string UNIT_YEN = "円";
        /// <summary>
        /// 単位・ポイント
        /// </summary>
        public const string UNIT_POINT = "pt";
        #endregion

        #region 文字列
        #region 発券区分
        /// <summary>
        /// 文字列：申込切符内容<br/>
        /// 新幹線e-チケット
        /// </summary>
        public const string HAKKEN_TEXT_IC_RIDE = "新幹線eチケット";
        /// <summary>
        /// 文字列：申込切符内容<br/>
        /// 在来線チケットレス
        /// </summary>
        public const string HAKKEN_TEXT_TICKETLESS = "在来線チケットレス";
        #endregion
        /// <summary>
        /// 文字列：記号「：」
        /// </summary>
        public const string SYMBOL_CORON = "：";
        /// <summary>
        /// 文字列：記号「→」
        /// </summary>
        public const string SYMBOL_LEFT_ARROW = "→";
        /// <summary>
        /// 文字列："月"
        /// </summary>
        public const string MONTH_TEXT = "月";
        /// <summary>
        /// 文字列："日"
        /// </summary>
        public const string DAY_TEXT = "日";
        /// <summary>
        /// 文字列："時"
        /// </summary>
        public const string HOUR_TEXT = "時";
        /// <summary>
        /// 文字列："分"
        /// </summary>
        public const string MIN_TEXT = "分";
        /// <summary>
        /// 文字列："年"
        /// </summary>
        public const string TICKET_YEAR_TEXT = "年";
        /// <summary>
        /// 文字列："月"
        /// </summary>
        public const string TICKET_MONTH_TEXT = "月";
        /// <summary>
        /// 文字列："日"
        /// </summary>
        public const string TICKET_DAY_TEXT = "日";
        /// <summary>
        /// 文字列："出発"
        /// </summary>
        public const string TICKET_DERAPT_TEXT = "出発";
        /// <summary>
        /// 文字列："到着"
        /// </summary>
        public const string TICKET_ARRIVAL_TEXT = "到着";
        /// <summary>
        /// 記号"～"
        /// </summary>
        public const string SYMBOL_FROM = "～";
        /// <summary>
        /// 記号"-"
        /// </summary>
        public const string SYMBOL_HYPHEN = "-";
        /// <summary>
        /// 文字列："おとな"
        /// </summary>
        public const string JININKBN_ADULT_TEXT = "おとな";
        /// <summary>
        /// 文字列："こども"
        /// </summary>
        public const string JININKBN_CHILD_TEXT = "こども";
        /// <summary>
        /// 文字列："増"
        /// </summary>
        public const string SEAT_ZOHYOJI_TEXT = "増";
        /// <summary>
        /// 文字列："号車"
        /// </summary>
        public const string SEAT_GOSHA = "号車";
        /// <summary>
        /// 文字列："番"
        /// </summary>
        public const string SEAT_BAN = "番";
        /// <summary>
        /// 文字列："席"
        /// </summary>
        public const string SEAT_SEKI = "席";
        /// <summary>
        /// 希望条件
        /// </summary>
        public const string SEAT_ASSINGN_CONDITION_KIBOZASEKIJOKEN = "希望座席条件";

        /// <summary>
        /// 計算符号"×"
        /// </summary>
        public const string CALC_SIGN_MULTIPLY = "×";
        /// <summary>
        /// 計算符号"+"
        /// </summary>
        public const string CALC_SIGN_PLUS = "+";
        /// <summary>
        /// 計算符号"="
        /// </summary>
        public const string CALC_SIGN_EQUAL = "=";

        /// <summary>
        /// 文言：セキュリティーコードヘルプ
        /// </summary>
        public const string CREDIT_SECURTY_CODE_HELP_TEXT = "セキュリティーコードとは";

        /// <summary>
        /// クレジットカード月日セパレータ
        /// </summary>
        public const string CREDIT_EXPIRED_DATE_SPLIT_CHAR = "/";
        #endregion

        #region ポップアップボタン
        /// <summary>
        /// 画面遷移ボタン文字列：申込一覧画面に戻る
        /// </summary>
        public const string POPUP_BUTTON_STR_BACK_DSAJS201 = "申込一覧画面に戻る";
        /// <summary>
        /// 処理前の画面に戻る
        /// </summary>
        public const string POPUP_BUTTON_STR_BACK = "戻る";
        /// <summary>
        /// えきねっとサイト（ブラウザ）へ遷移する
        /// </summary>
        public const string POPUP_BUTTON_STR_GOTO_WEB = "えきねっとサイト\n(ブラウザ)へ遷移する";
        /// <summary>
        /// ダイアログ閉じるボタン文字
        /// </summary>
        public const string TEXT_CLOSE_DIALOG = "閉じる";

        #endregion

        #region EQ2
        #region OPELOG埋め込み項目
        /// <summary>
        /// This is the operation-log text for pressing the favorite-registration button. It is
        /// OPELOG_STR_FAVORITE with "ボタン押下" appended, held as its own literal. The base wording
        /// also appears in GUIDANCE_REGISTER_FAVORITE_TEXT_1, so a rename touches three constants.
        /// </summary>
        public const string OPELOG_STR_FAVORITE_BUTTNON = "お気に入り登録するボタン押下";
        /// <summary>
        /// This holds the same text as GUIDANCE_REGISTER_FAVORITE_TEXT_1, but the two are
        /// independent constants.
        /// </summary>
        public const string OPELOG_STR_FAVORITE = "お気に入り登録する";
        /// <summary>
        /// This is the operation-log text for pressing the refund button. It is OPELOG_STR_REFUND
        /// with "ボタン押下" appended. FORMAT_STR_REFUND, the on-screen caption, has a line break before
        /// the parenthesis, so it does not equal OPELOG_STR_REFUND character for character.
        /// </summary>
        public const string OPELOG_STR_REFUND_BUTTNON = "払戻する（キャンセル）ボタン押下";
        /// <summary>
        /// This contains no line break, unlike the caption in FORMAT_STR_REFUND. Comparing it
        /// against the displayed button text therefore gives no match.
        /// </summary>
        public const string OPELOG_STR_REFUND = "払戻する（キャンセル）";
        #endregion


        #region 遷移コード
        /// <summary>
        /// 申込一覧画面に戻る
        /// </summary>
        public const int CODE_BACK_TO_RESERVATION_LIST = 201;
        /// <summary>
        /// EQ2にプッシュ通知受けてEQ2申込詳細から申込詳細に戻る
        /// </summary>
        public const int CODE_BACK_TO_BACK_DSAJS104 = 104;
        #endregion

        #region 表示文言
        /// <summary>
        /// 予約番号：Eｘｘｘｘｘ
        /// </summary>
        public const string FORMAT_STR_RESERVATION = "予約番号：E{0}";

        /// <summary> 受付N08 前回N08と合わせる為、定数追加
        /// 受付番号：ｘｘｘｘｘ
        /// </summary>
        public const string FORMAT_STR_RECEPTION = "受付番号：{0}";

        /// <summary>
        /// お支払い期限：
        /// </summary>
        public const string FORMAT_STR_DATE_PAYMENT = "お支払い期限：";

        /// <summary>
        /// ・お支払方法
        /// </summary>
        public const string FORMAT_STR_PAYMENT_METHOD = "お支払方法";

        /// <summary>
        /// ・お支払方法
        /// </summary>
        public const string FORMAT_STR_PAYMENT_METHOD_HELP_REFUND = "払戻額の返金先";
        /// <summary>
        /// This is a separate constant from FORMAT_STR_PAYMENT_METHOD, and its text differs by the
        /// kana い ("お支払い方法" versus "お支払方法"). Editing one leaves the other unchanged, so keep the
        /// two texts in step on purpose if both must read the same.
        /// </summary>
        public const string FORMAT_STR_PAYMENT_METHOD_HELP = "お支払い方法";

        /// <summary>
        /// ICカード(ｘｘｘｘｘｘｘｘｘｘｘ)
        /// </summary>
        public const string FORMAT_STR_IC_CARD_ASTERISK = "****{0}";

        /// <summary>
        /// ICカード
        /// </summary>
        public const string FORMAT_STR_IC_CARD = "ICカード";

        /// <summary>
        /// ICカードの確認・変更
        /// </summary>
        public const string FORMAT_STR_IC_CARD_SETTING = "ICカードの確認・変更";

        /// <summary>
        /// 未設定
        /// </summary>
        public const string FORMAT_STR_NOT_SET = "未設定";

        /// <summary>
        /// 登録が必要
        /// </summary>
        public const string FORMAT_STR_REGISTRATION_REQUIRED = "登録が必要";

        /// <summary>
        /// 設定済み
        /// </summary>
        public const string FORMAT_STR_ALREADY_SET = "設定済み";

        /// <summary>
        /// 年月
        /// </summary>
        public const string TIME_FORMAT_YYYMM = "yyyy年/MM月";

        /// <summary>
        /// 今回のお申込みに対するお支払いは、発生いたしません
        /// </summary>
        public const string FORMAT_STR_CANCELED = "今回のお申込みに対するお支払いは\n発生いたしません。";
        #endregion

        #region 画面のラベル文字列
        /// <summary>
        /// オペレーター操作済みのため、変更操作はできません。
        /// </summary>
        public const string FORMAT_STR_STATUS_NOT_CHANGE = "オペレーター操作済みのため、変更操作はできません。";
        /// <summary>
        /// 「こちらのお申込みは事前受付中（未成立）です。２０分が経過する前に、決済を全て完了してください。」
        /// </summary>
        public const string FORMAT_STR_STATUS_ADVANCE_RECEPTION = "こちらのお申込みは事前受付中（未成立）です。";
        /// <summary>
        /// "夜間受付中です。ご予約は確定していません。"
        /// </summary>
        public const string FORMAT_STR_STATUS_NIGHT_RECEPTION = "夜間受付中です。ご予約は確定していません。";
        /// <summary>
        /// 事前受付（第{0}希望）の予約が成立しました。\n詳細は以下の申込内容をご確認ください。
        /// </summary>
        public const string FORMAT_STR_STATUS_PLEASE_CHECK_RESERVATION = "事前受付（第{0}希望）の予約が成立しました。\n詳細は以下の申込内容をご確認ください。";

        /// <summary>
        /// "大変申し訳ございませんが、お申込いただいた列車は満席のため、ご用意できませんでした。"
        /// </summary>
        public const string FORMAT_STR_STATUS_NOT_RESERVATION = "大変申し訳ございませんが、お申込いただいた列車は満席のため、ご用意できませんでした。";
        /// <summary> 受付N51 前回N51と値合わせの為 定数追加
        /// 支払いが完了していません
        /// </summary>
        public const string FORMAT_STR_PAYMENT_NOT_COMPLETED = "お支払いが完了しておりません";

        /// <summary> 受付N51 前回N51と値合わせの為 定数追加
        /// 支払期限がが過ぎているため未設定のまま 申込みが自動解約されます。
        /// </summary>
        public const string FORMAT_STR_PAYMENT_NOT_COMPLETED_SUB = "※支払期限日を過ぎてしまった場合は、\n申込内容が自動的に解約となりますのでご注意ください。";

        /// <summary> 受付N07 前回N07と合わせる
        /// ・予約した座席とICカード情報の紐づけ手続きを乗車日までに完了させてください
        /// </summary>
        public const string FORMAT_STR_PLEASE_IC_SETTING = "予約した座席とICカード情報の紐づけ手続きを\n乗車日までに完了させてください";

        /// <summary> 受付①N07 前回N07と合わせる
        /// ・座席の位置が確定しましたら、ICカードを設定してください
        /// </summary>
        public const string FORMAT_STR_PLEASE_IC_SETTING_AFTER_SEAT_CONFIRMED = "座席の位置が確定しましたら、\nICカードを設定してください";
        /// <summary>
        /// 指定のICカードはご利用いただけません。別のICカードを登録してください。
        /// ICカード情報登録エラーメッセージ
        /// </summary>
        public const string FORMAT_STR_IC_SETTING_ERROR = "指定のICカードはご利用いただけません。\n別のICカードを登録してください。";
        /// <summary>
        /// 案内;表の「お支払い予定額・最大獲得予定ポイント」は、参考値です。<br />
        /// 実際のお支払い額・獲得ポイントは、お申込みの乗車日が該当する期間（閑散期・通常期・繁忙期）により表示と異なる場合があります。<br />
        /// 実際のお支払い額・獲得ポイントは、事前受付成立後に申込履歴等でご確認ください。
        /// </summary>
        public const string FORMAT_STR_GUIDANCE = "表示の「お支払い予定額・最大獲得予定ポイント」は、参考値です。\n実際のお支払い額・獲得ポイントは、お申込みの乗車日が該当する期間（閑散期・通常期・繁忙期）により表示と異なる場合があります。\n実際のお支払い額・獲得ポイントは、事前受付成立後に申込履歴等でご確認ください。";

        /// <summary>
        /// 「※ご購入いただく列車のみ表示をしています。」を表示
        /// </summary>
        public const string FORMAT_STR_ATTENTION = "※ご購入いただく列車のみ表示をしています";

        /// <summary>
        /// 「事前受付中の乗車日を修正する」
        /// </summary>
        public const string FORMAT_STR_CANCEL_RESERVATION_SRECEIVED_ADVANCE = "事前受付中の乗車日を修正する";
        /// <summary>
        /// 「決済用のクレジットカードを変更する」
        /// </summary>
        public const string FORMAT_STR_CHANGE_CREDIT_CARD = "決済用のクレジットカードを変更する";
        /// <summary>
        /// 「申込内容を変更する」
        /// </summary>
        public const string FORMAT_STR_CHANGE_RESERVATION = "申込内容を変更する";
        /// <summary>
        /// 「決済する/決済用のクレジットカードを変更する」
        /// </summary>
        public const string FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE = "決済する/決済用のクレジットカードを変更する";
        /// <summary>
        /// 「払戻する（キャンセル）」
        /// </summary>
        public const string FORMAT_STR_REFUND = "払戻する\n（キャンセル）";
        /// <summary>
        /// 「申込を取消する」
        /// </summary>
        public const string FORMAT_STR_CANCEL = "申込を取消する";
        /// <summary>
        /// 「カレンダーに予約を追加」
        /// </summary>
        public const string FORMAT_STR_ADD_CALENDAR = "カレンダーに予約を追加";
        /// <summary>
        /// 「予約内容共有」
        /// </summary>
        public const string FORMAT_STR_SHARE = "予約内容共有";

        /// <summary>
        /// 「事前受付結果」
        /// </summary>
        public const string FORMAT_STR_ADVANCE_RECEPTION_RESULT = "事前受付結果";

        /// <summary>
        /// 「ご利用票兼領収書」
        /// </summary>
        public const string FORMAT_STR_ISSUE_USAGE_SLIP_RECEIPT = "ご利用票兼領収書";

        /// <summary>
        /// 「ご利用票兼領収書を発行する」
        /// </summary>
        public const string FORMAT_STR_ISSUE_USAGE_SLIP_RECEIPT_BUTTON = "ご利用票兼領収書を発行する";

        /// <summary>
        /// 『お申込みされた経路に運休が発生している列車があります。』
        /// </summary>
        public const string FORMAT_STR_SUSPENSION_INFORMATION_BOLD = "お申込みされた経路に運休が発生している列車があります。";

        /// <summary>
        /// 『お申込みされた経路に含まれる列車で遅延が発生している可能性があります。』
        /// </summary>
        public const string FORMAT_STR_DELAY_INFORMATION_BOLD = "お申込みされた経路に含まれる列車で遅延が発生している可能性があります。"; 

        /// <summary>
        /// 『運行情報をご確認のうえ、予約の変更をご検討ください。 』
        /// </summary>
        public const string FORMAT_STR_YUSO_INFORMATION_NONE = "運行情報をご確認のうえ、予約の変更をご検討ください。";

        /// <summary>
        /// 早期座席未確定
        /// </summary>
        public const string FORMAT_STR_SOUKI_SEAT_UNCONFIRMED = "早期 座席未確定";

        /// <summary>
        /// 早期座席確定済
        /// </summary>
        public const string FORMAT_STR_SOUKI_SEAT_CONFIRMED = "早期 座席確定済";

        /// <summary>
        /// 早期申込取消
        /// </summary>
        public const string FORMAT_STR_SOUKI_SEAT_FAILURE = "早期 申込取消";

        #endregion
        #endregion

        #region 定数
        /// <summary>
        /// 払戻し区分「1：おとな（金額）」
        /// </summary>
        public const string DTARFRSLT_HARAIMODOSHIKBN_ADULT_AMOUNT = "1";
        /// <summary>
        /// 払戻し区分「2：こども（金額）」
        /// </summary>
        public const string DTARFRSLT_HARAIMODOSHIKBN_CHILD_AMOUNT = "2";
        /// <summary>
        /// 払戻し区分「3：係員（金額）」
        /// </summary>
        public const string DTARFRSLT_HARAIMODOSHIKBN_EMPLOYEE_AMOUNT = "3";
        /// <summary>
        /// 払戻し区分「4：留おとな手数料」
        /// </summary>
        public const string DTARFRSLT_HARAIMODOSHIKBN_ADULT_TESURYO = "4";
        /// <summary>
        /// 払戻し区分「5：こども手数料」
        /// </summary>
        public const string DTARFRSLT_HARAIMODOSHIKBN_CHILD_TESURYO = "5";
        /// <summary>
        /// 払戻し区分「6：係員手数料」
        /// </summary>
        public const string DTARFRSLT_HARAIMODOSHIKBN_EMPLOYEE_TESURYO = "6";
        /// <summary>
        /// 払戻し区分「7：ポイント」
        /// </summary>
        public const string DTARFRSLT_HARAIMODOSHIKBN_POINT = "7";
        /// <summary>
        /// 払戻し区分「8：手数料ポイント」
        /// </summary>
        public const string DTARFRSLT_HARAIMODOSHIKBN_TESURYO_POINT = "8";

        #region ガイダンス
        /// <summary>
        /// お気に入り登録する
        /// </summary>
        public const string GUIDANCE_REGISTER_FAVORITE_TEXT_1 = "お気に入り登録する";
        /// <summary>
        /// お気に入り登録しておくと次回以降の申込がスムーズになります。※お気に入り最大登録数10件
        /// </summary>
        public const string GUIDANCE_REGISTER_FAVORITE_1 = "お気に入り登録しておくと次回以降の\n申込がスムーズになります";
        /// <summary>
        /// toolba_favorite_off.png
        /// </summary>
        public const string GUIDANCE_REGISTER_FAVORITE_IMAGE_1 = "toolba_favorite_off.png";
        /// <summary>
        /// お気に入り登録しました
        /// </summary>
        public const string GUIDANCE_REGISTER_FAVORITE_TEXT_2 = "お気に入り登録しました";
        /// <summary>
        /// お気に入り情報の確認、編集は 「お気に入り画面」から行えます
        /// </summary>
        public const string GUIDANCE_REGISTER_FAVORITE_2 = "お気に入り情報の確認、編集は\nお気に入りページから行えます";
        /// <summary>
        /// favorite_select.png
        /// </summary>
        public const string GUIDANCE_REGISTER_FAVORITE_IMAGE_2 = "favorite_select.png";
        #endregion

        #region キー
        /// <summary>
        /// 予約／事前受付／払戻／変更_複数日予約表示（予約成立）
        /// </summary>
        public const string MULTIDAY_ADVANCE_RECEPTION_BOOKED = "申込成立";

        /// <summary>
        /// 予約／事前受付／払戻／変更_複数日予約表示（事前受付中）
        /// </summary>
        public const string MULTIDAY_ADVANCE_RECEPTION_IN_ADVANCE = "事前受付中";

        /// <summary>
        /// 予約／事前受付／払戻／変更_複数日予約表示（夜間受付中）
        /// </summary>
        public const string MULTIDAY_ADVANCE_RECEPTION_DURING_NIGHT_RECEPTION = "夜間受付中";

        /// <summary>
        /// 予約／事前受付／払戻／変更_複数日予約表示（オペレータ操作済）
        /// </summary>
        public const string MULTIDAY_ADVANCE_RECEPTION_OPERATOR_OPERATED = "オペレータ操作済";

        /// <summary>
        /// 予約／事前受付／払戻／変更_複数日予約表示（払戻済）
        /// </summary>
        public const string MULTIDAY_ADVANCE_RECEPTION_REFUNDED = "払戻済";

        /// <summary>
        /// 予約／事前受付／払戻／変更_複数日予約表示（事前受付取消済）
        /// </summary>
        public const string MULTIDAY_ADVANCE_RECEPTION_CANCELED = "事前受付取消済";

        /// <summary>
        /// 予約／事前受付／払戻／変更_複数日予約表示（申込不成立）
        /// </summary>
        public const string MULTIDAY_ADVANCE_RECEPTION_RESERVATION_FAILED = "申込不成立";

        /// <summary>
        /// 予約／事前受付／払戻／変更_複数日予約表示（駅払戻済）
        /// </summary>
        public const string MULTIDAY_ADVANCE_RECEPTION_STATION_REFUNDED = "駅払戻済";

        /// <summary>
        /// 予約／事前受付／払戻／変更_複数日予約表示（駅乗変済）
        /// </summary>
        public const string MULTIDAY_ADVANCE_RECEPTION_STATION_TRANSFER_CHANGED = "駅乗変済";

        /// <summary> N41 前回N41から予約内容共有をCHarで拡張された対応
        /// "ButtonShare"
        /// </summary>
        public const string KEY_RESOURCE_IMAGE_BTN_SHARE = "ImageButtonShare";

        /// <summary> N41 前回N41から予約内容共有をCHarで拡張された対応
        /// "メールボタン"
        /// </summary>
        public const string KEY_RESOURCE_BTN_SHARE_MAIL = "ButtonShareMail";

        /// <summary>
        /// "購入履歴の取得結果"
        /// </summary>
        public const string KEY_RESOURCE_CALENDAR_RESULT_AREA = "CalendarResultArea";

        /// <summary>
        /// "カレンダーエリア"
        /// </summary>
        public const string KEY_RESOURCE_CALENDAR_AREA = "CalendarArea";

        /// <summary>
        /// 削除フラグ
        /// </summary>
        public const string KEY_RESOURCE_DEL_FLG = "0";
        #endregion

        #region フォーマット
        /// <summary>
        /// {0}人
        /// </summary>
        public const string PEOPLE_COUNT_FORMAT = "{0}人";

        /// <summary>
        /// おとな{0}人
        /// </summary>
        public const string ADULT_COUNT_FORMAT = "おとな{0}人";

        /// <summary>
        /// こども{0}人
        /// </summary>
        public const string CHILD_COUNT_FORMAT = "こども{0}人";

        /// <summary>
        /// チケット時刻情報（オリジナル）
        /// </summary>
        public const string TICKET_TIME_FORMAT = "{0:HH:mm}";
        #endregion

        #region イベント名（新）
        /// <summary>
        /// eメール登録サーバ日時取得処理のコールバック
        /// </summary>
        public const string EVT_CALLBACK_GET_SVDATE_PROCESS = "EVT_CallBackGetSvDateProcess";

        /// <summary>
        /// 決済用URLの暗号化取得処理のコールバック
        /// </summary>
        public const string EVT_CALLBACK_GET_URL_ENCRYPTION_PROCESS = "EVT_CallBackGetUrlEncryptionProcess";

        /// <summary>
        /// 購入履歴一覧取得処理のコールバック
        /// </summary>
        public const string EVT_CALLBACK_PURCHASE_HISTORY_LIST_PROCESS = "EVT_CallBackPurchaseHistoryListProcess";

        /// <summary>
        /// 予約詳細取得処理のコールバック
        /// </summary>
        public const string EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS = "EVT_CallBackGetReservationDetailsProcess";

        /// <summary>
        /// お気に入り情報メンテナンス処理のコールバック
        /// </summary>
        public const string EVT_CALLBACK_DEVICE_APP_FAVORITE_INFO_MAINTE_PROCESS = "CallBackDeviceAppFavoriteInfoMainteProcess";

        /// <summary>
        /// viewBind用の更新イベント
        /// </summary>
        public const string EVT_UPDATE_VIEW = "EVT_UpdateView";

        /// <summary>
        /// eメール登録サーバ日時取得処理を呼び出すイベント
        /// </summary>
        public const string EVT_CALL_GET_SVDATE_INIT_PROCESS = "EVT_CallGetSvDateInitProcess";

        /// <summary>
        /// 決済用URLの暗号化取得処理を呼び出すイベント
        /// </summary>
        public const string EVT_CALL_GET_URL_ENCRYPTION_PROCESS = "EVT_CallGetUrlEncryptionProcess";

        /// <summary>
        /// 購入履歴一覧取得処理を呼び出すイベント
        /// </summary>
        public const string EVT_CALL_GET_PURCHASE_HISTORY_LIST_PROCESS = "EVT_CallPurchaseHistoryListProcess";

        /// <summary>
        /// 予約詳細取得処理を呼び出すイベント
        /// </summary>
        public const string EVT_CALL_GET_RESERVATION_DETAILS_PROCESS = "EVT_CallGetReservationDetailsProcess";

        /// <summary>
        /// お気に入り情報メンテナンス処理を呼び出すイベント
        /// </summary>
        public const string EVT_CALL_DEVICE_APP_FAVORITE_INFO_MAINTE_PROCESS = "EVT_CallDeviceAppFavoriteInfoMainteProcess";

        /// <summary>
        /// AI申込み画面戻り処理
        /// </summary>
        public const string EVT_BACK_BUTTON_PROCESS = "EVT_BackButtonProcess";
        /// <summary>
        /// 払戻判定処理をコールするイベント用のキー
        /// </summary>
        public const string EVT_JUDGE_REFUND_PROCESS = "JudgeRefundProcess";
        /// <summary>
        /// キャンセル判定処理をコールするイベント用のキー
        /// </summary>
        public const string EVT_JUDGE_CANCELLATION_PROCESS = "JudgeCancellationProcess";
        #endregion

        #region 第○希望番号
        /// <summary>
        /// 第1希望号
        /// </summary>
        public const int SELECT_TAB_NO_HOPE_1 = 1;
        /// <summary>
        /// 第2希望号
        /// </summary>
        public const int SELECT_TAB_NO_HOPE_2 = 2;
        /// <summary>
        /// 第3希望号
        /// </summary>
        public const int SELECT_TAB_NO_HOPE_3 = 3;
        #endregion

        #region DTA_SCRSTT.座席条件1
        // 1:"指定なし" DTA_SCRSTT.座席条件1
        /// <summary>指定なし</summary>
        public const string DTANADTIL_SEATCONDITION1_ANY_SEAT = "1";
        /// <summary>2列シートのみ希望</summary>
        public const string DTANADTIL_SEATCONDITION1_LIMITED_TO_TWO_ROW_SEAT = "2";
        /// <summary>隣席希望</summary>
        public const string DTANADTIL_SEATCONDITION1_ADJACENT_ONLY = "3";
        /// <summary>※配席希望</summary>
        public const string DTANADTIL_SEATCONDITION1_DISTRIBUTED_DESIGNATION = "4";
        #endregion

        #region 窓通
        /// <summary>
        /// 詳細不明
        /// </summary>
        public const string DTANADTIL_MADOTSU_UNSPECIFIED = "0";

        /// <summary>
        /// 窓通
        /// </summary>
        public const string DTANADTIL_MADOTSU_WINDOW_SIDE = "1";

        /// <summary>
        /// 非窓側
        /// </summary>
        public const string DTANADTIL_MADOTSU_AISLE_SIDE = "2";
        #endregion

        #region 車端車央
        /// <summary>
        /// 列車詳細不明
        /// </summary>
        public const string DTANADTIL_SHATANSHAO_UNSPECIFIED = "0";

        /// <summary>
        /// 車端側
        /// </summary>
        public const string DTANADTIL_SHATANSHAO_END = "1";

        /// <summary>
        /// 車中央側
        /// </summary>
        public const string DTANADTIL_SHATANSHAO_CENTER = "2";
        #endregion

        #region 団体座席情報
        /// <summary>
        /// Aシート
        /// </summary>
        public const string DTARSRUTE_DANRETSU_A_SEAT = "03";
        /// <summary>
        /// Bシート
        /// </summary>
        public const string DTARSRUTE_DANRETSU_B_SEAT = "04";
        /// <summary>
        /// Cシート
        /// </summary>
        public const string DTARSRUTE_DANRETSU_C_SEAT = "05";
        /// <summary>
        /// Dシート
        /// </summary>
        public const string DTARSRUTE_DANRETSU_D_SEAT = "06";
        /// <summary>
        /// Eシート
        /// </summary>
        public const string DTARSRUTE_DANRETSU_E_SEAT = "07";
        /// <summary>
        /// Fシート
        /// </summary>
        public const string DTARSRUTE_DANRETSU_F_SEAT = "08";
        #endregion

        #region 端車・中央
        /// <summary>
        /// 端車"車掌の二元"
        /// </summary>
        public const string ENDORCENTER_END_TEXT = "(車両の両端)";

        /// <summary>
        /// 中央"車掌の二元"
        /// </summary>
        public const string ENDORCENTER_CENTER_TEXT = "(車両の両端以外)";
        #endregion

        #region Z表示区分
        /// <summary>
        /// Zを表示することを示す区分
        /// </summary>
        public const string ZOHYOJI_KBN_ZOHYUJI_DEARU = "1";
        #endregion DTANADTIL.支払い_Z表示区分

        #region 往復区別
        /// <summary>
        /// 指定席券情報.往復区別：往路
        /// </summary>
        public const string DTARSRUTE_OFUKUKBN_ORO = "1";

        /// <summary>
        /// 指定席券情報.往復区別：復路
        /// </summary>
        public const string DTARSRUTE_OFUKUKBN_FUKURO = "2";
        #endregion

        #region 座席番号変更可能区分
        /// <summary>
        /// 座席変更可能区分： 指定路線1及び2のすべて路線に対して座席番号を変更可と判断。無料で座席番号の変更可能。
        /// </summary>
        public const string CHECKCHANGEABLE_ALL_OK = "1";
        /// <summary>
        /// 座席変更可能区分： 指定路線1のみ座席番号を変更可と判断。無料で座席番号の変更が出来ることを示す。
        /// </summary>
        public const string CHECKCHANGEABLE_RETURN_OK = "2";
        /// <summary>
        /// 座席変更可能区分： 指定号１のみ座席番号の変更可と判断。追加で変更位置指定に対しての取扱（決済）が必要であることを示す。
        /// </summary>
        public const string CHECKCHANGEABLE_PAYMENT_OK = "3";
        #endregion
        #endregion

        #region プライベート定数宣言
        /// <summary>
        /// 座席確定前
        /// </summary>
        private const string SEAT_ROW_SYMBOL_A = "A";

        /// <summary>
        /// 座席指定あり
        /// </summary>
        private const string SEAT_ROW_SYMBOL_B = "B";

        /// <summary>
        /// 座席指定あり・A席
        /// </summary>
        private const string SEAT_ROW_SYMBOL_C = "C";

        /// <summary>
        /// 自由席
        /// </summary>
        private const string SEAT_ROW_SYMBOL_D = "D";

        /// <summary>
        /// 窓側（あり）
        /// </summary>
        private const string SEAT_ROW_SYMBOL_E = "E";

        /// <summary>
        /// 窓側（なし）
        /// </summary>
        private const string SEAT_ROW_SYMBOL_F = "F";
        #endregion

        #region インスタンス
        /// <summary>UnusedTicketDetailsPageModel</summary>
        private UnusedTicketDetailsPageModel _modelInstance;
        /// <summary>UnusedTicketDetailsPageEntity</summary>
        private UnusedTicketDetailsPageEntity _entScreenData;

        #region ヘルプデータ
        /// <summary>
        /// 選択されている希望タブ番号
        /// 第1希望は 1、第2希望は 2、第3希望は 3、処理中は null
        /// </summary>
        private int? _selectHopeTabNo = null;
        /// <summary>
        /// Unlike _selectHopeTabNo, this field is a non-nullable int with no initializer, so it
        /// starts at 0. That value matches none of SELECT_TAB_NO_HOPE_1 to SELECT_TAB_NO_HOPE_3.
        /// Code that reads it before assignment gets 0, not "no selection", so it cannot tell an
        /// unset value apart from a real one.
        /// </summary>
        int _kiboNo;
        #endregion
        #endregion
    }
}
