/*
 * Holds the fixed codes, labels and format strings that the final confirmation screen's view model
 * compares against and shows, plus a few private fields for screen state. Most code values are
 * strings and only a few are ints, so a comparison must match width and characters exactly: "1"
 * and "01" are different codes. Several groups express the same meaning with different values, and
 * other groups repeat the same values under new names, so a value should be tested against the
 * constants of the group it came from. Because the class is partial, its private members are
 * reachable from every other part of the class as well.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 最終内容確認画面_ViewModelクラス
    /// </summary>
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 再送案内Ai鍵情報の引用情報
        /// </summary>
        private const int PosID_DSAJS112_Retry_Send_AI_KEY_306 = 112306;
        #region JS112_型定義
        /// <summary>
        /// 列車検索API用列挙型
        /// </summary>
        private InitApiCallType _initApiCallType;
        #endregion
        #region JS112_定数
        /// <summary>
        /// Custom .NET pattern for 24-hour hours and minutes with zero padding and no separator, so
        /// 9:05 in the evening formats as "2105" and 7:03 in the morning as "0703".
        /// </summary>
        public const string DATE_TIME_FORMAT_HHMM = "HHmm";
        #region DTCIFDATA
        /// <summary>
        /// CUPID codes are one-character strings, and C# string equality is ordinal, so a value
        /// must match exactly; the comparison applies no trimming or case folding.
        /// </summary>
        public const string DTCIFDATA_CUPID_M = "M";      // m基礎課題
        /// <summary>
        /// This code is a half-width katakana character, not an ASCII letter; a full-width form of
        /// the same sound compares unequal, so the input must use the same width.
        /// </summary>
        public const string DTCIFDATA_CUPID_SE = "ｾ";     // ｼﾴﾄ発行
        #endregion
        #region DTCIFDATA
        /// <summary>
        /// The F, A and K MOID constants sit in separate regions but form one set of single
        /// uppercase letters, and matching is case-sensitive: "f" is not "F".
        /// </summary>
        public const string DTCIFDATA_MOID_F = "F";       // ｺﾝﾃﾝﾂ生成
        #endregion
        #region DTCIFDATA
        public const string DTCIFDATA_MOID_A = "A";       // ｼﾴﾄ発行
        #endregion
        #region DTCIFDATA
        public const string DTCIFDATA_MOID_K = "K";       // ﾓﾊﾞｲﾙｸｰﾎﾟﾝ
        #endregion

        #region DTCIFDATA
        /// <summary>
        /// Answer codes are kept as four-character strings so their leading zeros survive; "0601"
        /// parsed as a number would lose its first digit.
        /// </summary>
        public const string DTCIFDATA_ANSCODE_0601 = "0601";    // 1申込受付可能回数ｵｰﾊﾞｰ
        #endregion
        #region DTCIFDATA
        /// <summary>
        /// "01D8" contains a letter, so these answer codes cannot be handled as decimal numbers at
        /// all and must be compared as strings.
        /// </summary>
        public const string DTCIFDATA_ANSCODE_01D8 = "01D8";    // 事前受付受付終了
        #endregion
        #region DTCIFDATA
        public const string DTCIFDATA_ANSCODE_0208 = "0208";    // 指定の列車がみつかりませんでした
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Business classification runs from "1" to "5"; any other value, including an empty
        /// string, matches none of these constants.
        /// </summary>
        public const string DTASCRSTT_BUSINESSKBN_YOYAKU = "1";                 // 予約
        public const string DTASCRSTT_BUSINESSKBN_HENKOU = "2";                 // 予約変更（連絡事項含む）
        public const string DTASCRSTT_BUSINESSKBN_KESSAI = "3";                 // 決済
        public const string DTASCRSTT_BUSINESSKBN_TORIKESI = "4";               // 取消
        public const string DTASCRSTT_BUSINESSKBN_HARAIMODOSI = "5";            // 払戻
        #endregion
        #region DTASCRSTT
        /// <summary>
        /// Operation modes run from "0" for the top through "8"; a value outside that range matches
        /// none of them.
        /// </summary>
        public const string DTASCRSTT_OPERATIONMODE_TOP = "0";                                  // TOP
        public const string DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION = "1";                    // 乗車列車申込
        public const string DTASCRSTT_OPERATIONMODE_TICKETLESS_ADVANCE_RESERVATION = "2";       // eチケットレス・事前受付
        public const string DTASCRSTT_OPERATIONMODE_FAVORITE = "3";                             // お気に入り列車追加
        public const string DTASCRSTT_OPERATIONMODE_USE_POINT = "4";                            // ポイント/予約クーポン利用
        /// <summary>
        /// Ride change has two modes here, "5" and "8", so a check that tests only "5" does not
        /// cover the return-trip-only case held in "8".
        /// </summary>
        public const string DTASCRSTT_OPERATIONMODE_RIDE_CHANGE = "5";                          // 乗車変更
        public const string DTASCRSTT_OPERATIONMODE_FAVORIT_REGISTER = "6";                     // お気に入り列車登録
        public const string DTASCRSTT_OPERATIONMODE_BASIC_CONDITION_SETTING = "7";              // 基本条件設定
        public const string DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY = "8";          // 乗車変更帰路変更
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Ride-change type is its own field even though it uses "1"/"2" strings like other groups;
        /// test it only against these two constants.
        /// </summary>
        public const string DTASCRSTT_JOSHAHENKOKBN_CHANGE_DATE = "1";      //乗車変更
        public const string DTASCRSTT_JOSHAHENKOKBN_CHANGE_SEAT = "2";      //座席位置変更
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Reservation kind "0" is a real value for a normal reservation, not an unset marker,
        /// while "1" to "3" mark the advance, night and early-night cases.
        /// </summary>
        public const string DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION = "0";    // 通常予約
        public const string DTASCRSTT_RESERVATIONKBN_ADVANCE_RESERVATION = "1";  // 事前予約
        public const string DTASCRSTT_RESERVATIONKBN_NIGHT_RESERVATION = "2";    // 夜間窓口受付
        public const string DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION = "3";    // 早期夜間窓口受付
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Here "0" means cancel the seat change and "2" means no change, so a zero value must not
        /// be read as "no change".
        /// </summary>
        public const string DTASCRSTT_SEETCHANGEKBN_SEAT_CHANGE_CANEL = "0";      // 座席変更取消
        public const string DTASCRSTT_SEETCHANGEKBN_SEAT_CHANGE = "1";            // 座席変更
        public const string DTASCRSTT_SEETCHANGEKBN_NO_SEAT_CHANGE = "2";         // 座席変更なし
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Unlike most codes here, the route number is an int, so it is compared numerically rather
        /// than as text.
        /// </summary>
        public const int DTASCRSTT_ROSENNO_FIRST = 1;         // 路線番号1
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Desired-processing values start at "0", unlike business classification which starts at
        /// "1", so the two sets cannot be mapped to each other by value.
        /// </summary>
        public const string DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI = "0"; // 座席指定
        public const string DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI = "1";   // 申込
        public const string DTASCRSTT_DESIREDPROCESSING_HENKOU = "2";      // 変更
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// This flag is inverted from the usual pattern: "0" means the desired processing was
        /// canceled and "1" means it was not, so test against these constants rather than treating
        /// "1" as set.
        /// </summary>
        public const string DTASCRSTT_DESIREDPROCESSCANCELFLG_CANCELED = "0";      // 希望処理取消フラグ--「0：取消された」
        public const string DTASCRSTT_DESIREDPROCESSCANCELFLG_NOCANCEL = "1";      // 希望処理取消フラグ--「1：取消されていない」
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Round-trip kind uses "1" for one way and "2" for outbound, while the DTARSRUTE,
        /// DTANADTIL and DTARCSEAT groups use "1" for outbound and "2" for return; a value moving
        /// between them must be mapped, for example outbound "2" here becomes "1" there.
        /// </summary>
        public const string DTASCRSTT_ROUNDTRIPKBN_ONE_WAY = "1";      // 片道
        public const string DTASCRSTT_ROUNDTRIPKBN_ORO = "2";          // 往路
        public const string DTASCRSTT_ROUNDTRIPKBN_FUKURO = "3";       // 復路
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Favorite flag has only "0" and "1", so an empty or other value is neither the before nor
        /// the after state.
        /// </summary>
        public const string DTASCRSTT_FAVFLG_BEFORW = "0";             // お気に入り登録前
        public const string DTASCRSTT_FAVFLG_AFTER = "1";              // お気に入り登録後
        #endregion

        #region DTASCR
        /// <summary>
        /// Start kinds are two-digit strings; "0" or "1" without the leading zero matches none of
        /// them.
        /// </summary>
        public const string DTASCRSTT_STARTKBN_NORMAL = "00";          // 通常起動 
        public const string DTASCRSTT_STARTKBN_PUSH = "01";            // PUSH起動
        public const string DTASCRSTT_STARTKBN_JRE_APP = "02";         // 外部アプリ起動
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Reservation key kinds pair paper and ticketless variants: "1"/"2" for PRN, "3"/"4" for
        /// advance, and "5" for night with no ticketless partner.
        /// </summary>
        public const string DTASCRSTT_YOYAKUKEYINFOKBN_PRN = "1";                      // PRN
        public const string DTASCRSTT_YOYAKUKEYINFOKBN_PRN_TICKETLESS = "2";           // PRN Ticketless
        public const string DTASCRSTT_YOYAKUKEYINFOKBN_ADVANCE = "3";                  // Advance
        public const string DTASCRSTT_YOYAKUKEYINFOKBN_ADVANCE_TICKETLESS = "4";       // Advance Ticketless
        public const string DTASCRSTT_YOYAKUKEYINFOKBN_NIGHT = "5";                    // Night
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// This group uses "1" for the card and "2" for the member type, while the DTUCREDIT int
        /// codes below swap them, with 1 for the member type and 2 for the card, so converting
        /// between the two sets is not a straight copy of the number.
        /// </summary>
        public const string DTASCRSTT_SELECTOTOKYUSYOKBN_MIDDLE = "1";    // ミドリカード
        public const string DTASCRSTT_SELECTOTOKYUSYOKBN_ZIPANGU = "2";   // ふるさと会員
        #endregion

        #region DTASCRSTT
        /// <summary>
        /// Display flag "0" hides and "1" shows; there is no third state.
        /// </summary>
        public const string DTASCRSTT_JIZENYAKANDSPFLG_INVISBLE = "0";    // 非表示
        public const string DTASCRSTT_JIZENYAKANDSPFLG_VISIBLE = "1";     // 表示
        #endregion

        #region 連絡メッセージ
        /// <summary>
        /// Shared need flag for contact messages: "1" means required and "0" means not required.
        /// </summary>
        public const string NO_NEED = "0";                                //不要
        public const string NEED = "1";                                   //要
        #endregion

        #region DTUCREDIT
        /// <summary>
        /// Card detail kinds are ints from 0 to 4, and 0 means nothing set, so an int field left at
        /// its default reads as unset rather than as a card kind.
        /// </summary>
        public const int DTUCREDIT_VIEWSBTSHOSAI_UNKNOWN = 0;
        // 0:設定なし
        #endregion
        #region DTUCREDIT
        public const int DTUCREDIT_VIEWSBTSHOSAI_ZIPANGU = 1;
        // ふるさと会員
        #endregion
        #region DTUCREDIT
        public const int DTUCREDIT_VIEWSBTSHOSAI_MIDDLE = 2;
        // ミドリの窓口
        #endregion
        #region DTUCREDIT
        public const int DTUCREDIT_VIEWSBTSHOSAI_VIEW = 3;
        // ビューカード
        #endregion
        #region DTUCREDIT
        public const int DTUCREDIT_VIEWSBTSHOSAI_LUMINE = 4;
        // ルミネカード
        #endregion

        #region DTARSRSLT
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_SETSUBISBT_ROZA = "1";      // 種別-- ロビーカ
        #endregion
        #region DTARSRSLT
        /// <summary>
        /// Equipment kinds in this group skip numbers, with only "1", "3", "7" and "9" defined, so
        /// a value such as "2" matches none of them; the DTAITEMS group below repeats these values
        /// and adds "6".
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_SETSUBISBT_HAZA = "3";      // 種別-- バザ
        #endregion
        #region DTARSRSLT
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_SETSUBISBT_A_ZA = "7";      // 種別-- Aザ
        #endregion
        #region DTARSRSLT
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_SETSUBISBT_FREE_SEAT = "9";     // 種別-- 自由席
        #endregion
        #region DTARSRSLT
        /// <summary>
        /// The GCSKBT group reuses "1" to "3" for class grades; "1" here is unrelated to equipment
        /// kind "1" above because the two belong to different fields.
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_GCSKBT_GRAN_CLASS = "1";      // 種別-- グランクラス
        #endregion
        #region DTARSRSLT
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_GCSKBT_GRAN_CLASS_SEAT = "2";      // 種別-- グランクラス座席
        #endregion
        #region DTARSRSLT
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_GCSKBT_PREMIUN_GREEN = "3";      // 種別-- 特別グリーン車
        #endregion
        #region DTARSRSLT
        /// <summary>
        /// Two-digit code, so "2" without the leading zero does not match.
        /// </summary>
        public const string DTARSRSLT_ROUTEINFO_SECTION_HCTRAIN_SEAT_KSTFUTAI_TRAIN_DESK = "02";     // フタイ種別 -- 列車テーブル
        #endregion
        #region DTARSRUTE
        /// <summary>
        /// Outbound and return are "1" and "2" in this group, and there is no one-way value, unlike
        /// the DTASCRSTT round-trip kind.
        /// </summary>
        public const string DTARSRUTE_OFUKUKBN_ORO = "1";         // 往路
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_OFUKUKBN_FUKURO = "2";      // 復路
        #endregion
        #region DTARSRUTE
        /// <summary>
        /// Discount kind "0" means none, and "1" and "2" carry the same values and meanings as the
        /// DTASCRSTT and DTARPRUTE discount kinds, so those groups can be compared by value
        /// directly.
        /// </summary>
        public const string DTARSRUTE_OTOKYUSYOKBN_OTHER_OTOKYU = "0";     // 割引種別なし
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_OTOKYUSYOKBN_MIDDLE = "1";           // ミドリカード
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_OTOKYUSYOKBN_ZIPANGU = "2";          // ぶるさと会員
        #endregion
        #region DTARSRUTE
        /// <summary>
        /// Side requests are two-digit here, "01" window and "02" aisle, while DTANADTIL seat side
        /// uses "1"/"2" with "0" for unspecified, so copying between them needs a width change.
        /// </summary>
        public const string DTARSRUTE_SIDEREQUEST_WINDOW_SIDE = "01";      // 窓側
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_SIDEREQUEST_AISLE_SIDE = "02";       // 通路側
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_DISPERSE_SPECIFY = "1";              // 座席位置指定
        #endregion
        #region DTARSRUTE
        /// <summary>
        /// Seat column codes run from "03" for A to "08" for F, so a column's code is its letter
        /// position plus two, zero padded: C is the third letter, giving "05"; the matching letters
        /// are held in the SEAT_ROW_SYMBOL constants.
        /// </summary>
        public const string DTARSRUTE_DANRETSU_A_SEAT = "03";              // A
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_DANRETSU_B_SEAT = "04";              // B
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_DANRETSU_C_SEAT = "05";              // C
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_DANRETSU_D_SEAT = "06";              // D
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_DANRETSU_E_SEAT = "07";              // E
        #endregion
        #region DTARSRUTE
        public const string DTARSRUTE_DANRETSU_F_SEAT = "08";              // F
        #endregion

        #region DTARSRUTE

        /// <summary>
        /// End-or-centre preference "1"/"2" has the same values as DTANADTIL SHATANSHAO, which adds
        /// "0" for no preference; ENDORCENTER_END_TEXT and ENDORCENTER_CENTER_TEXT hold the
        /// matching display texts.
        /// </summary>
        public const string DTARSRUTE_ENDORCENTER_END = "1";                       // 車両端希望
        public const string DTARSRUTE_ENDORCENTER_CENTER = "2";                   // 車両端以外

        #endregion

        #region DTARSRUTE
        /// <summary>
        /// Only "1" is defined, so any other value, empty included, does not mark this calculation
        /// error.
        /// </summary>
        public const string DTARSRUTE_GETPERROR_CALC_ERROR_FURO_POINT = "1";        // 算出エラー(ふるさとポイント)
        #endregion

        #region DTARSRUTE

        /// <summary>
        /// Issue kinds run from "1" to "3"; DTARPRUTE_HAKKENHOSHIKI repeats "2" and "3" with the
        /// same meanings but has no paper value.
        /// </summary>
        public const string DTARSRUTE_RSRUTEEXTICKET_HAKKENKBN_PAPER_KIPPU = "1";                   // 紙きっぷ
        public const string DTARSRUTE_RSRUTEEXTICKET_HAKKENKBN_SHINKANSEN_E_TICKET = "2";           // 新幹線eチケット
        public const string DTARSRUTE_RSRUTEEXTICKET_HAKKENKBN_ZAIRAI_TOKKYU_TICKETLESS = "3";      // 在来特急ﾁｹｯﾄﾚｽ

        #endregion


        #region DTARSRUTE

        /// <summary>
        /// Fare discount kinds "1" to "9" are identical in value and meaning to the
        /// DTARPRUTE_RYOKIWARIKBN group, so a change to one set must be mirrored in the other to
        /// keep them equal.
        /// </summary>
        public const string DTARSRUTE_RYOKIWARIKBN_TOKUDANE_JORYOITTAI = "1";             //「1」[割引前]特定運賃（乗車＋料金）
        public const string DTARSRUTE_RYOKIWARIKBN_TOKUDANE_RYOKIN_ONLY = "2";            //「2」[割引前]特定運賃（料金券のみ）
        public const string DTARSRUTE_RYOKIWARIKBN_SHINKANSEN_E_TICKETLESS_TOKUDANE = "3";//「3」[割引前]新幹線eチケットレス特定運賃（乗車＋料金）
        public const string DTARSRUTE_RYOKIWARIKBN_ZAIRAI_TICKETLESS_TOKUDANE = "4";      //「4」[割引前]在来線チケットレス特定運賃（乗車＋料金）
        public const string DTARSRUTE_RYOKIWARIKBN_SHINKANSEN_E_TICKETLESS_NORMAL = "5";  // 	「5」[割引前]新幹線（eチケットレス）（乗車＋料金）
        public const string DTARSRUTE_RYOKIWARIKBN_ZAIRAI_TICKETLESS_NORMAL = "6";        //「6」[割引前]在来線・新幹線コンベ等乗変等（乗車＋料金）
        /// <summary>
        /// Values "7" to "9" are free or shareholder fares, not pre-discount fare kinds like "1" to
        /// "6".
        /// </summary>
        public const string DTARSRUTE_RYOKIWARIKBN_FREE_UPGRADE = "7";                    //「7」無料グレードアップ
        public const string DTARSRUTE_RYOKIWARIKBN_FREE_TICKET = "8";                     //「8」無料きっぷ
        public const string DTARSRUTE_RYOKIWARIKBN_KABUNUSHI_YUTAI_WARI = "9";            //「9」株主優待割

        #endregion

        #region DTATAMILT
        /// <summary>
        /// Acceptance kinds are two-digit strings "01" to "03", while DTANADTIL reservation timing
        /// uses single digits for similar advance and night cases, so "01" here corresponds to "1"
        /// there and needs converting.
        /// </summary>
        public const string DTATAMILT_UKEJT_JIZEN = "01";       // 事前・事前整理
        #endregion
        #region DTATAMILT
        public const string DTATAMILT_UKEJT_YAKAN = "02";       // 夜間・夜間整理
        #endregion
        #region DTATAMILT
        // 03:「指定なし」
        public const string DTATAMILT_UKEJT_NOT_CHANGE = "03";  // 乗車変更
        #endregion

        #region DTATAMILT
        /// <summary>
        /// Settlement kinds "1" to "3", where "3" covers anything other than paid and unpaid.
        /// </summary>
        public const string DTATAMILT_KESSAIKBN_PAYMENT_COMPLETED = "1";        // 決済済み
        #endregion
        #region DTATAMILT
        public const string DTATAMILT_KESSAIKBN_UNSETTLED = "2";                // 未決済
        #endregion
        #region DTATAMILT
        public const string DTATAMILT_KESSAIKBN_ETC = "3";                      // その他
        #endregion

        #region DTANADTIL
        /// <summary>
        /// Reservation timing kinds run from "0" to "5"; "0" is a real value for neither advance
        /// nor night, not an unset marker, and "5" means confirmation only.
        /// </summary>
        public const string DTANADTIL_YOYAKUJTKBN_NOT_JIZEN_NOT_YAKAN = "0";    // 指定なし
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_YOYAKUJTKBN_JIZEN = "1";                  // 事前
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_YOYAKUJTKBN_YAKAN = "2";                  // 夜間
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_YOYAKUJTKBN_JIZEN_SEIRITSU = "3";         // 小倉整理事前
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_YOYAKUJTKBN_YAKAN_SEIRITSU = "4";         // 小倉整理夜間
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_YOYAKUJTKBN_NOT_RESERVATION = "5";        // 確認のみ
        #endregion
        #region DTANADTIL
        /// <summary>
        /// Four-digit operation code kept as a string, like the DTARLINFO codes below.
        /// </summary>
        public const string DTANADTIL_OPCODE_YOYAKU_REGIST_RESERVATION_OR_FREE_TICKET = "6701";      // 乗車変更（予約/無料）申込・変更
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_OFUKUKBN_ORO = "1";               // 往路
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_OFUKUKBN_FUKURO = "2";            // 復路
        #endregion
        #region DTANADTIL
        /// <summary>
        /// Point-use flag "0" means no points, and "1" to "3" are each a point-exchange variant, so
        /// any defined value other than "0" means points were exchanged.
        /// </summary>
        public const string DTANADTIL_PRIYOFLG_NO_USE_POINT = "0";      // ポイントを利用しない
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_PRIYOFLG_E_TICKET_UPGRADE = "1";  // ポイント交換（eチケット無料のグレードアップ）
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_PRIYOFLG_E_TICKET_FREE = "2";     // ポイント交換（eチケット無料）
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_PRIYOFLG_FREE = "3";              // ポイント交換（無料のグレードアップ）
        #endregion

        #region DTANADTIL

        /// <summary>
        /// Preference numbers are ints where 0 means not set and 1 to 3 are first to third choice,
        /// the same 1 to 3 used by SELECT_TAB_NO_HOPE_1 to _3.
        /// </summary>
        public const int DTANADTIL_KIBONO_FIXED = 0;        //未設定
        #endregion

        #region DTANADTIL
        public const int DTANADTIL_KIBONO_FIRST = 1;         //01:第１希望
        #endregion

        #region DTANADTIL

        public const int DTANADTIL_KIBONO_SECOND = 2;        //02:第２希望

        #endregion

        #region DTANADTIL
        public const int DTANADTIL_KIBONO_THIRD = 3;        //03:第３希望
        #endregion


        #region DTANADTIL
        /// <summary>
        /// Reference preference numbers follow the same layout as the group above: 0 unset, 1 to 3
        /// for first to third.
        /// </summary>
        public const int DTANADTIL_SANSYKIBONO_FIXED = 0;        //未設定
        #endregion

        #region DTANADTIL
        public const int DTANADTIL_SANSYKIBONO_FIRST = 1;         //01:第１参照希望
        #endregion

        #region DTANADTIL

        public const int DTANADTIL_SANSYKIBONO_SECOND = 2;        //02:第２参照希望

        #endregion

        #region DTANADTIL
        public const int DTANADTIL_SANSYKIBONO_THIRD = 3;        //03:第３参照希望
        #endregion

        #region DTANADTIL
        /// <summary>
        /// Seat conditions run from "1" to "4" with no "0", so an empty or zero condition matches
        /// none of the four.
        /// </summary>
        public const string DTANADTIL_SEATCONDITION1_ANY_SEAT = "1";                                //1:どこでも
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_SEATCONDITION1_LIMITED_TO_TWO_ROW_SEAT = "2";                 //2:2列シート限定
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_SEATCONDITION1_ADJACENT_ONLY = "3";                           //3:隣接のみ
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_SEATCONDITION1_DISTRIBUTED_DESIGNATION = "4";                 //4:分散指定
        #endregion
        #region DTANADTIL
        /// <summary>
        /// Window/aisle starts at "0" for unspecified, so "0" is a valid choice here rather than an
        /// error.
        /// </summary>
        public const string DTANADTIL_MADOTSU_UNSPECIFIED = "0";                                    //0:指定なし
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_MADOTSU_WINDOW_SIDE = "1";                                    //1:窓側
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_MADOTSU_AISLE_SIDE = "2";                                     //2:通路側
        #endregion
        #region DTANADTIL
        /// <summary>
        /// Same "0"/"1"/"2" layout as the window/aisle group, with "0" meaning no preference.
        /// </summary>
        public const string DTANADTIL_SHATANSHAO_UNSPECIFIED = "0";                                 // 0:指定なし
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_SHATANSHAO_END = "1";                                         // 1:車端
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_SHATANSHAO_CENTER = "2";                                      // 2:車端以外
        #endregion


        #region DTANADTIL
        /// <summary>
        /// Point acquisition states "1" to "3" have no "0", so an unset state matches none of
        /// success, failure or confirmed.
        /// </summary>
        public const string DTANADTIL_POINTSYUTOKUJYOUTAI_SUCCESS = "1";    //成功
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_POINTSYUTOKUJYOUTAI_FAIL = "2";       //失敗
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_POINTSYUTOKUJYOUTAI_CONFIRM = "3";    //確定
        #endregion

        #region DTANADTIL
        /// <summary>
        /// Same "0"/"1"/"2" values as the DTARSRUTE and DTARPRUTE discount kinds.
        /// </summary>
        public const string DTANADTIL_OTOKYUSYOFLG_OTHER_OTOKY = "0";       //0	ｵﾄｸ設定なし
        #endregion

        #region DTANADTIL
        public const string DTANADTIL_OTOKYUSYOFLG_MIDDLE = "1";               //1	ｵﾄｸ1:ﾐﾄﾞﾘｶｰﾄﾞ
        #endregion

        #region DTANADTIL
        public const string DTANADTIL_OTOKYUSYOFLG_ZIPANGU = "2";            //2	ｵﾄｸ2:ぶるさと会員
        #endregion

        #region DTANADTIL
        /// <summary>
        /// Search kinds "2" and "3" match DTAPHCOND_SERCHKBN, but DTAPYDTIL uses "1" and "2" for
        /// the same two meanings, so direct section is "2" here and "1" there.
        /// </summary>
        public const string DTANADTIL_SEARCHKBN_SPECIFY_DIRECT_SECTION = "2";     // 2：「直通区間指定」
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_SEARCHKBN_SPECIFY_VIA_STATION = "3";        // 3：「経由駅指定」
        #endregion

        #region DTANADTIL
        /// <summary>
        /// The same "0"/"1" increment-display pair recurs for DTARSRSLT, DTARPRSLT, DTARCSEAT and
        /// DTARPRUTE, and ZOHYOJI_KBN_ZOHYUJI_DEARU also holds "1".
        /// </summary>
        public const string DTANADTIL_ZOHYOJI_NOT_ZO_HYOJI = "0";               //「0」非表示
        #endregion
        #region DTANADTIL
        public const string DTANADTIL_ZOHYOJI_ZO_HYOJI = "1";                   //「1」増表示
        #endregion

        #region DTARLINFO
        /// <summary>
        /// Ride-change operation codes come in one-way/round-trip pairs, "3101"/"3102" for
        /// reservation registration and "3103"/"3104" for seat position change, so each round-trip
        /// code is its one-way code plus one.
        /// </summary>
        public const string DTARLINFO_OPCODE_RIDE_CHANGE_YOYAKU_REGIST_KATAMICHI = "3101";  // 片道
        #endregion
        #region DTARLINFO
        public const string DTARLINFO_OPCODE_RIDE_CHANGE_YOYAKU_REGIST_OFUKU = "3102";      // 往復
        #endregion
        #region DTARLINFO
        public const string DTARLINFO_OPCODE_RIDE_CHANGE_SEAT_POS_CHANGE_KATAMICHI = "3103";  // 片道
        #endregion
        #region DTARLINFO
        public const string DTARLINFO_OPCODE_RIDE_CHANGE_SEAT_POS_CHANGE_OFUKU = "3104";      // 往復
        #endregion
        #region DTARLINFO
        /// <summary>
        /// Refund has a single operation code with no one-way/round-trip split.
        /// </summary>
        public const string DTARLINFO_OPCODE_HARAIMODOSHI = "1501";      // 払戻
        #endregion
        #region DTARLINFO

        /// <summary>
        /// Only "1" is defined and it marks a deduction record as present; there is no constant for
        /// absent.
        /// </summary>
        public const string DTARFINFO_KOJOFLG_ON = "1";                  //控除レコードあり
        #endregion

        #region DTARPRUTE
        /// <summary>
        /// This discount-kind group repeats the DTARSRUTE values exactly.
        /// </summary>
        public const string DTARPRUTE_OTOKYUSYOKBN_OTHER_OTOKYU = "0";     // ｵﾄｸ設定なし
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_OTOKYUSYOKBN_MIDDLE = "1";           // ﾐﾄﾞﾘｶｰﾄﾞ
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_OTOKYUSYOKBN_ZIPANGU = "2";          // ふるさと会員
        #endregion
        #region DTARPRUTE
        /// <summary>
        /// Only "2" and "3" are defined, without the paper value "1" found in the DTARSRUTE issue
        /// kind.
        /// </summary>
        public const string DTARPRUTE_HAKKENHOSHIKI_SHINKANSEN_E_TICKET = "2";      // 新幹線eチケット
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_HAKKENHOSHIKI_ZAIRAI_TOKKYU_TICKETLESS = "3";     // 在来特急ﾁｹｯﾄﾚｽ
        #endregion

        #region DTARPRUTE
        /// <summary>
        /// This group duplicates DTARSRUTE_RYOKIWARIKBN value for value.
        /// </summary>
        public const string DTARPRUTE_RYOKIWARIKBN_TOKUDANE_JORYOITTAI = "1";             //「1」[割引前]特定運賃（乗車＋料金）
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_RYOKIWARIKBN_TOKUDANE_RYOKIN_ONLY = "2";            //「2」[割引前]特定運賃（料金券のみ）
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_RYOKIWARIKBN_SHINKANSEN_E_TICKETLESS_TOKUDANE = "3";//「3」[割引前]新幹線eチケットレス特定運賃（乗車＋料金）
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_RYOKIWARIKBN_ZAIRAI_TICKETLESS_TOKUDANE = "4";      //「4」[割引前]在来線チケットレス特定運賃（乗車＋料金）
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_RYOKIWARIKBN_SHINKANSEN_E_TICKETLESS_NORMAL = "5";  // 	「5」[割引前]新幹線（eチケットレス）（乗車＋料金）
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_RYOKIWARIKBN_ZAIRAI_TICKETLESS_NORMAL = "6";        //「6」[割引前]在来線・新幹線コンベ等乗変等（乗車＋料金）
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_RYOKIWARIKBN_FREE_UPGRADE = "7";                    //「7」無料グレードアップ
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_RYOKIWARIKBN_FREE_TICKET = "8";                     //「8」無料きっぷ
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_RYOKIWARIKBN_KABUNUSHI_YUTAI_WARI = "9";            //「9」株主優待割
        #endregion

        #region DTAOKKRST
        /// <summary>
        /// Judgement "0" is the only success and "1" to "3" are each a distinct failure reason, so
        /// success can be tested with one comparison against "0".
        /// </summary>
        public const string DTAOKKRST_HANTEIKBN_SUCCESS = "0";             // 判定成功
        #endregion
        #region DTAOKKRST
        public const string DTAOKKRST_HANTEIKBN_NO_RECORD = "1";           // 該当ﾚｺｰﾄﾞなし
        #endregion
        #region DTAOKKRST
        public const string DTAOKKRST_HANTEIKBN_NOT_MATCH_SHUBETSU = "2";  // 015券種一致せず
        #endregion
        #region DTAOKKRST
        public const string DTAOKKRST_HANTEIKBN_EXPIRED = "3";             // 015使用期限内でない
        #endregion

        #region DTAPYDTIL
        /// <summary>
        /// Payment kinds run from "1" to "6"; "5" is a zero-yen settlement rather than a payment
        /// channel.
        /// </summary>
        public const string DTAPYDTIL_KESSAISBT_CREDIT = "1";                      //決済種別:カード
        #endregion
        #region DTAPYDTIL
        public const string DTAPYDTIL_KESSAISBT_CONVENI_SEVEN = "2";               //決済種別:コンビニ-7
        #endregion
        #region DTAPYDTIL
        public const string DTAPYDTIL_KESSAISBT_CONVENI_PAY_EASY = "3";            //決済種別:コンビニ-Pay-easy
        #endregion
        #region DTAPYDTIL
        public const string DTAPYDTIL_KESSAISBT_STATION = "4";                     //決済種別:駅窓口
        #endregion
        #region DTAPYDTIL
        public const string DTAPYDTIL_KESSAISBT_ZERO_YEN = "5";                    //決済種別:0円
        #endregion
        #region DTAPYDTIL
        public const string DTAPYDTIL_KESSAISBT_CASH_PREPAYMENT = "6";             //決済種別:現金前払い
        #endregion
        #region DTAPYDTIL
        /// <summary>
        /// Search kinds here start at "1" and carry the meanings that DTANADTIL holds as "2" and
        /// "3".
        /// </summary>
        public const string DTAPYDTIL_SERCHKBN_SPECIFY_DIRECT_SECTION = "1";       //検索区分 1：区間指定
        #endregion
        #region DTAPYDTIL
        public const string DTAPYDTIL_SERCHKBN_SPECIFY_VIA_STATION = "2";          //検索区分 2：経由駅指定
        #endregion

        #region DTARFRSLT
        /// <summary>
        /// Refund kinds pair amounts and fees per person type: "1" to "3" are adult, child and
        /// employee amounts and "4" to "6" the matching fees, so a fee kind is its amount kind plus
        /// three; "7" and "8" are point refunds.
        /// </summary>
        public const string DTARFRSLT_HARAIMODOSHIKBN_ADULT_AMOUNT = "1";    // おとな料金払戻
        #endregion
        #region DTARFRSLT
        public const string DTARFRSLT_HARAIMODOSHIKBN_CHILD_AMOUNT = "2";      // こども料金払戻
        #endregion
        #region DTARFRSLT
        public const string DTARFRSLT_HARAIMODOSHIKBN_EMPLOYEE_AMOUNT = "3";         // 社員料金払戻
        #endregion
        #region DTARFRSLT
        public const string DTARFRSLT_HARAIMODOSHIKBN_ADULT_TESURYO = "4";     // おとな手数料払戻
        #endregion
        #region DTARFRSLT
        public const string DTARFRSLT_HARAIMODOSHIKBN_CHILD_TESURYO = "5";     // こども手数料払戻
        #endregion
        #region DTARFRSLT
        public const string DTARFRSLT_HARAIMODOSHIKBN_EMPLOYEE_TESURYO = "6";  // 社員手数料払戻
        #endregion
        #region DTARFRSLT
        public const string DTARFRSLT_HARAIMODOSHIKBN_POINT = "7";             // ﾎﾟｲﾝﾄ払戻
        #endregion
        #region DTARFRSLT
        public const string DTARFRSLT_HARAIMODOSHIKBN_TESURYO_POINT = "8";     // 手数料ﾎﾟｲﾝﾄ払戻
        #endregion

        #region DTARFRSLT
        /// <summary>
        /// Partial-refund flag "0" means the whole itinerary and "1" a part of it.
        /// </summary>
        public const string DTARFRSLT_ICHIBUHARAIFLG_ALL = "0";          //全行程払戻情報
        #endregion
        #region DTARFRSLT
        public const string DTARFRSLT_ICHIBUHARAIFLG_PART = "1";         //部分払戻情報
        #endregion
        #region DTAITEMS
        /// <summary>
        /// Equipment kinds here repeat the DTARSRSLT equipment values and add "6".
        /// </summary>
        public const string DTAITEMS_SESHUBETU_ROZA = "1";                  // ロビーカ
        #endregion
        #region DTAITEMS
        public const string DTAITEMS_SESHUBETU_HAZA = "3";                  // バザ
        #endregion
        #region DTAITEMS
        public const string DTAITEMS_SESHUBETU_HA = "6";                    // ハ
        #endregion
        #region DTAITEMS
        public const string DTAITEMS_SESHUBETU_A_ZA = "7";                  // Aザ
        #endregion
        #region DTAITEMS
        public const string DTAITEMS_SESHUBETU_FREE_SEAT = "9";                  // 自由席
        #endregion
        #region DTAPHCOND
        /// <summary>
        /// DTAPHCOND search kinds add "1" for transfer station, while "2" and "3" equal the
        /// DTANADTIL values.
        /// </summary>
        public const string DTAPHCOND_SERCHKBN_SPECIFY_TRANSFER_STATION = "1";   // 検索区分 "1":乗換駅指定
        #endregion
        #region DTAPHCOND
        public const string DTAPHCOND_SERCHKBN_SPECIFY_DIRECT_SECTION = "2";     // 検索区分 "2":直通区間指定
        #endregion
        #region DTAPHCOND
        public const string DTAPHCOND_SERCHKBN_SPECIFY_VIA_STATION = "3";        // 検索区分 "3":経由駅指定
        #endregion
        #region ???
        /// <summary>
        /// These increment-display constants for two groups share the same "0"/"1" values.
        /// </summary>
        public const string DTARSRSLT_ZOHYOJI_NOT_ZO_HYOJI = "0";                 // ; 0:非表示
        #endregion
        #region ???
        public const string DTARSRSLT_ZOHYOJI_ZO_HYOJI = "1";                     // ; 1:増表示
        #endregion
        #region ???
        public const string DTARPRSLT_ZOHYOJI_NOT_ZO_HYOJI = "0";                 // ; 0:非表示
        #endregion
        #region ???
        public const string DTARPRSLT_ZOHYOJI_ZO_HYOJI = "1";                     // ; 1:増表示
        #endregion

        #region DTARCSEAT
        /// <summary>
        /// Outbound and return again use "1" and "2", matching the DTARSRUTE and DTANADTIL
        /// round-trip groups.
        /// </summary>
        public const string DTARCSEAT_OFUKUKBN_ORO = "1";         // 往路
        #endregion
        #region DTARCSEAT
        public const string DTARCSEAT_OFUKUKBN_FUKURO = "2";      // 復路
        #endregion
        #region 増表示区分
        public const string DTARCSEAT_ZOHYOJI_NOT_ZO_HYOJI = "0";         // 増表示区分
        #endregion
        #region 増表示区分
        public const string DTARCSEAT_ZOHYOJI_ZO_HYOJI = "1";             // 増表示区分
        #endregion
        #region 座指報示指定
        /// <summary>
        /// Only "1" is defined for seat hold designation.
        /// </summary>
        public const string DTARCSEAT_ZASEKIHOJISITEI_ZASEKI_HOJI = "1";   // 座指報示指定
        #endregion

        #region DTARPRUTE
        public const string DTARPRUTE_ZOHYOJI_NOT_ZO_HYOJI = "0";         // 増表示区分
        #endregion
        #region DTARPRUTE
        public const string DTARPRUTE_ZOHYOJI_ZO_HYOJI = "1";             // 増表示区分
        #endregion

        #region DTAITEMS
        public const string FACILITY_ICON_NAME_GREEN = "icon.png";
        #endregion
        #region DTAITEMS
        public const string FACILITY_ICON_NAME_RESERVED = "equipment_type.png";
        #endregion
        #region DTAITEMS
        /// <summary>
        /// Gran class and gran class seat use the same file name, so both show the same image.
        /// </summary>
        public const string FACILITY_ICON_NAME_GRAN_CLASS = "granclass.png";
        #endregion
        #region DTAITEMS
        public const string FACILITY_ICON_NAME_GRAN_CLASS_SEAT = "granclass.png";
        #endregion
        #region DTAITEMS
        public const string FACILITY_ICON_NAME_PREMIUM_GREEN = "ts_resulttrainseatspec_pgreen_icon.png";
        #endregion
        #region DTAITEMS
        public const string FACILITY_ICON_NAME_UNRESERVED = "jibun.png";
        #endregion
        #region DTAITEMS
        public const string HELP_ICON_NAME = "ts_resulttrainseat_help_icon.png";
        #endregion
        #region DTAITEMS
        public const string CAUTION_ICON_NAME = "Caution.png";
        #endregion

        #region DTUYUSO
        /// <summary>
        /// Holds "1", the same value as the ZO_HYOJI constants in the other groups.
        /// </summary>
        public const string ZOHYOJI_KBN_ZOHYUJI_DEARU = "1";
        #endregion

        #region DTANADTIL
        /// <summary>
        /// Person kinds "1" adult and "2" child; JININKBN_ADULT_TEXT and JININKBN_CHILD_TEXT hold
        /// the matching display texts in that order.
        /// </summary>
        public const string JININKBN_ADULT = "1";    //おとな
        #endregion
        #region DTANADTIL
        public const string JININKBN_CHILD = "2";    //こども
        #endregion
        #endregion

        #region 定数

        #region ボタンイベント
        /// <summary>
        /// Button event ids are ints 0 and 1, unlike the string event names further down.
        /// </summary>
        public const int BTN_EVENT_CONFIRM_CONTENT = 0;
        public const int BTN_EVENT_CANCEL_APPLICATION = 1;
        #endregion

        #region ログ文字列
        /// <summary>
        /// Operation-log strings come in two forms, plain button labels and the same labels with a
        /// pressed suffix, plus a back-navigation label.
        /// </summary>
        public const string OPE_LOG_CONFIRM_CONTENT_STRING = "この内容で確定する";
        public const string OPE_LOG_CANCEL_APPLICATION_STRING = "申込をキャンセルする";
        public const string OPE_LOG_CANCEL_STRING = "前の画面に戻る";
        public const string OPE_LOG_CONFIRM_CONTENT_BUTTON = "この内容で確定するボタン押下";
        public const string OPE_LOG_CANCEL_APPLICATION_BUTTON = "申込をキャンセルするボタン押下";
        #endregion

        #region 各文字定義
        /// <summary>
        /// Season labels; only these three are defined.
        /// </summary>
        public const string STRING_BUSY_SEASON = "繁忙期";
        public const string STRING_LOW_SEASON = "閑散期";
        public const string STRING_NORMAL_SEASON = "通常期";

        public const string DSAJS112_DIALOG_YES = "はい";
        public const string DSAJS112_DIALOG_NO = "いいえ";

        public const string PAGE_TITLE = "最終内容確認";
        public const string TITLE_TOTAL = "合計";
        /// <summary>
        /// The second and third notice strings form one sentence split across two constants, since
        /// the second ends with a comma.
        /// </summary>
        public const string PAYMENT_INFORMATION_COMMENTS1 = "お支払いが完了しておりません";
        public const string PAYMENT_INFORMATION_COMMENTS2 = "※支払期限日を過ぎてしまった場合は、";
        public const string PAYMENT_INFORMATION_COMMENTS3 = "申込内容が自動的に解約となりますのでご注意ください。";
        public const string TITLE_PAYMENT_DEADLINE = "お支払い期限：";
        public const string TITLE_PAYMENT_DEADLINE_TO = "まで";
        public const string TITLE_ADVANCE_RECEPTION_RIDE_DATE = "事前受付の乗車日";
        public const string TITLE_TOTAL_PAY = "お支払い総額";
        public const string TITLE_PAY_YOTEI = "お支払い予定額";

        // 情報設定部品で使用する変数
        public const string TITILE_PAYMENT_CHANGE_BEFORE = "変更前の総額";
        public const string TITILE_PAYMENT_CHANGE_AFTER = "変更後の総額";
        /// <summary>
        /// TITLE_PAYMENT_CHANGE_BEFORE_USE_POINT, TITLE_USE_POINT and DETAIL_TITLE_USE_POINT hold
        /// the same text, as do TITLE_PAYMENT_CHANGE_AFTER_REFUND_TESURYO and TITLE_REFUND_TESURYO,
        /// so changing one label does not change its twins.
        /// </summary>
        public const string TITLE_PAYMENT_CHANGE_BEFORE_USE_POINT = "利用ポイント";
        public const string TITLE_PAYMENT_CHANGE_AFTER_REFUND_TESURYO = "払戻手数料";
        public const string TITLE_MAX_ACQUISITION_ESTIMATE_POINT = "最大獲得予定ポイント";
        public const string TITLE_USE_POINT = "利用ポイント";       // 利用ポイント
        public const string TITLE_REFUND_AMOUNT = "決済済み金額";
        public const string TITLE_REFUND_TESURYO = "払戻手数料";
        public const string TITLE_REFUND_POINT = "払戻ポイント";
        public const string TITLE_REFUND_TESURYO_POINT = "払戻手数料ポイント";
        public const string TITLE_PAYMENT_WAY = "お支払い方法";       // お支払い方法

        public const string TITLE_REFUND_PAYMENT_WAY = "払戻額の返金先";
        public const string TITLE_CREDIT_EXPIRED = "有効期限：";
        public const string TITLE_CREDIT_SECURTY_CODE = "セキュリティーコード";

        public const string BUTTON_TITLE_SEAT_CHANGE = "座席を変更"; // 座席変更

        public const string DETAIL_TITLE_AMOUNT_AND_POINT = "料金・ポイント内訳";
        public const string DETAIL_TITLE_AMOUNT_ONLY = "料金内訳";
        public const string DETAIL_TITLE_POINT_ONLY = "ポイント内訳";
        public const string DETAIL_TITLE_AMOUNT = "料金";
        public const string DETAIL_TITLE_BONUS_POINT = "ボーナスポイント";
        public const string DETAIL_TITLE_USE_POINT = "利用ポイント";  // ポイント交換

        public const string RESERVATION_DETAIL_TITLE_ENTRY = "申込内容";
        public const string RESERVATION_DETAIL_TITLE_REFOUND = "払戻内容";
        public const string RESERVATION_DETAIL_TITLE_CANCEL = "取消内容";

        /// <summary>
        /// Unit suffixes: yen is a Japanese character, points an ASCII abbreviation.
        /// </summary>
        public const string UNIT_YEN = "円";
        public const string UNIT_POINT = "pt";

        public const string HAKKEN_TEXT_IC_RIDE = "新幹線eチケット";
        public const string HAKKEN_TEXT_TICKETLESS = "在来線チケットレス";

        public const string SYMBOL_LEFT_ARROW = "→";

        /// <summary>
        /// Single-character date and time text pieces used for building text by concatenation
        /// rather than through a format string.
        /// </summary>
        public const string TICKET_YEAR_TEXT = "年";
        public const string TICKET_MONTH_TEXT = "月";
        public const string TICKET_DAY_TEXT = "日";
        public const string TICKET_DERAPT_TEXT = "出発";
        public const string TICKET_ARRIVAL_TEXT = "到着";
        /// <summary>
        /// The range symbol is full-width, while SYMBOL_HYPHEN is an ASCII hyphen.
        /// </summary>
        public const string SYMBOL_FROM = "～";
        public const string SYMBOL_HYPHEN = "-";
        public const string SEAT_ZOHYOJI_TEXT = "増";
        public const string SEAT_GOSHA = "号車";
        public const string SEAT_BAN = "番";
        public const string SEAT_SEKI = "席";
        public const string SEAT_ASSINGN_CONDITION_KIBOZASEKIJOKEN = "希望座席条件";
        public const string ENDORCENTER_END_TEXT = "(車両の両端)";
        public const string ENDORCENTER_CENTER_TEXT = "(車両の両端以外)";

        public const string SEAT_CHANGE_BEFORE_TITILE = "変更前の座席";
        public const string SEAT_CHANGE_AFTER_TITILE = "変更後の座席";

        public const string JININKBN_ADULT_TEXT = "おとな";
        public const string JININKBN_CHILD_TEXT = "こども";

        /// <summary>
        /// Full-width colon, not the ASCII ':'.
        /// </summary>
        public const string SYMBOL_CORON = "：";

        /// <summary>
        /// The multiply sign is the Unicode ×, while plus and equal are ASCII characters.
        /// </summary>
        public const string CALC_SIGN_MULTIPLY = "×";
        public const string CALC_SIGN_PLUS = "+";
        public const string CALC_SIGN_EQUAL = "=";

        public const string CREDIT_SECURTY_CODE_HELP_TEXT = "セキュリティーコードとは";
        /// <summary>
        /// Expiry separator is an ASCII slash.
        /// </summary>
        public const string CREDIT_EXPIRED_DATE_SPLIT_CHAR = "/";
        #endregion

        #region ボタンテキスト
        public const string BTN_CONFIRM_CONTENT_TEXT = "申込を追加する";
        #endregion

        #region 時間のフォーマット
        /// <summary>
        /// M and d have no zero padding while HH and mm do, so month 3, day 5, 9:07 renders as
        /// 3月5日(…)09時07分; ddd is the abbreviated day name of the current culture, so its text
        /// changes with the device culture.
        /// </summary>
        public const string PAYMENT_DEALINE_FORMAT = "M月d日(ddd)HH時mm分";
        /// <summary>
        /// Composite formats with one slot: string.Format(ADULT_COUNT_FORMAT, 2) gives おとな2人, and a
        /// null argument leaves the slot empty.
        /// </summary>
        public const string PEOPLE_COUNT_FORMAT = "{0}人";
        public const string ADULT_COUNT_FORMAT = "おとな{0}人";
        public const string CHILD_COUNT_FORMAT = "こども{0}人";
        /// <summary>
        /// In "{0:HH:mm}" the first colon separates the index from the format, leaving "HH:mm", so
        /// 7:05 in the morning gives "07:05"; in a .NET custom format the ":" is replaced by the
        /// culture's time separator.
        /// </summary>
        public const string TICKET_TIME_FORMAT = "{0:HH:mm}";
        #endregion

        #region セキュリティ
        /// <summary>
        /// Security codes are either 3 or 4 digits; these are the only lengths defined.
        /// </summary>
        public const int SECURITY_CODE_DIGIT_3 = 3;
        public const int SECURITY_CODE_DIGIT_4 = 4;
        #endregion

        #region MasterPageのイベント名
        /// <summary>
        /// Event names are plain literals, so the compiler does not check them against any receiver
        /// and spelling must match exactly; the values need not repeat the constant names, as
        /// EVT_SET_DATA_REFUND_FLOW holds EVT_RefundFlow.
        /// </summary>
        public const string EVT_CHECK_OPEMODE_RESERVATION_CLASSIFICATION = "EVT_CheckOpeModeReservationClassification";
        public const string EVT_CHECK_RETURN_SEETMAP = "EVT_CheckReturnSeetMap";
        public const string EVT_CHECK_ShimekiriTimeError = "EVT_ShimekiriTimeError";

        public const string EVT_SET_DATA_CHANGE_FLOW = "EVT_SetDataChangeFlow";
        public const string EVT_SET_DATA_REFUND_FLOW = "EVT_RefundFlow";

        public const string EVT_SET_DTASCRSTT = "EVT_SetDtaScrStt";
        #endregion

        #region API_MasterPageのイベント名
        /// <summary>
        /// API event names, kept apart from the master page events above.
        /// </summary>
        public const string CALL_API_TRAIN_ADVANCE_RESERVATION = "EVT_CallApiTrainAdvanceReservation";
        public const string CALL_API_RESERVATION_JOURNEY = "EVT_CallApiReservationJourney";
        #endregion

        #region 画面のイベント名
        /// <summary>
        /// Handler-style names are held as plain strings rather than nameof, so renaming a method
        /// with the same name does not update them; keep them in step by hand.
        /// </summary>
        public const string BTN_CHANGE_APPLICATION_DETAILS = "BtnChangeApplicationDetails_OnClicked";
        public const string BTN_ADD_APPLICATION = "BtnAddApplication_OnClicked";
        public const string BTN_DELETE_APPLICATION_DETAILS = "BtnDeleteApplicationDetails_OnClicked";
        public const string BTN_HELP_SECURITY_CODE = "BtnHelpSecurityCode_OnClicked";
        public const string BTN_CONFIRM_CONTENT = "BtnConfirmContent_OnClicked";
        public const string BTN_CANCEL_APPLICATION = "BtnCancelApplication_OnClicked";
        public const string BTN_CANCEL = "BtnCancel_OnClicked";
        public const string BTN_YUSOSHOGAI_HELP = "BtnYusoshogaiHelp_OnClicked";

        /// <summary>
        /// These three values begin with Call and end in Event instead of following the OnClicked
        /// pattern above.
        /// </summary>
        public const string BV_HOPE_TAB = "CallBvHopeTabTappedEvent";
        public const string BTN_CHANGE_SEET = "CallBtnChangeSeetClickedEvent";
        public const string TXT_SECURITY_CODE = "CallTxtSecurityCodeUnfocusedEvent";
        #endregion

        #region XXXXXXXX_CONVERT
        /// <summary>
        /// Private callback names; being private in a partial class, they are visible to every part
        /// of this class but not outside it.
        /// </summary>
        private const string EVENT_PARAM_CALL_INITIAL_START_PROCESSING =
            "CallInitialStartProcessing";
        private const string EVENT_PARAM_CALL_GET_SERVER_BUSINESS_DATE =
            "CallBackGetServerBusinessDate";
        private const string EVENT_PARAM_CALL_GET_MEMBERSHIP_MANAGEMENT_INFORMATION =
            "CallBackGetMembershipManagementInformation";
        private const string EVENT_PARAM_CALL_API =
            "CallBackApi";
        /// <summary>
        /// AI411 and AI412 each have their own callback name, separate from the general
        /// CallBackApi.
        /// </summary>
        private const string EVENT_PARAM_CALL_API_AI411 =
            "CallBackApiByAi411";
        private const string EVENT_PARAM_CALL_API_AI412 =
            "CallBackApiByAi412";
        private const string EVENT_PARAM_CALL_OTOKYU_MENBER_NO_CHECK =
            "CallBackOtokyuMenberNoCheck";
        private const string EVENT_PARAM_CALL_CANCEL_APPLICATION =
            "CallBackCancelApplication";
        private const string EVENT_PARAM_CALL_DEKETE_APPLICATION =
            "CallBackDeleteApplication";
        #endregion

        #region 希望タブ
        /// <summary>
        /// Hope tab numbers run from 1 to 3 with no tab 0, the same numbers as the KIBONO first to
        /// third choices, where 0 means unset.
        /// </summary>
        public const int SELECT_TAB_NO_HOPE_1 = 1;
        public const int SELECT_TAB_NO_HOPE_2 = 2;
        public const int SELECT_TAB_NO_HOPE_3 = 3;
        #endregion

        #region SEAT_ROW_SYMBOL
        /// <summary>
        /// Seat letters A to F correspond in order to DANRETSU codes "03" to "08".
        /// </summary>
        private const string SEAT_ROW_SYMBOL_A = "A";
        private const string SEAT_ROW_SYMBOL_B = "B";
        private const string SEAT_ROW_SYMBOL_C = "C";
        private const string SEAT_ROW_SYMBOL_D = "D";
        private const string SEAT_ROW_SYMBOL_E = "E";
        private const string SEAT_ROW_SYMBOL_F = "F";
        #endregion

        #region CUSTOM_ERROR_BTN_TITLE
        /// <summary>
        /// Error button titles mix access levels: the 202, 105, 107 and 108 titles are private, the
        /// 102 and 401 titles public.
        /// </summary>
        private const string ERR_BNT_TITLE_DSAJS202 = "申込内容詳細画面に戻る";
        private const string ERR_BNT_TITLE_DSAJS105 = "検索結果画面に戻る";
        private const string ERR_BNT_TITLE_DSAJS107 = "設備・商品選択画面に戻る";
        private const string ERR_BNT_TITLE_DSAJS108 = "座席選択画面に戻る";
        public const string ERR_BNT_TITLE_DSAJS102 = "検索条件入力画面に戻る";
        public const string ERR_BNT_TITLE_DSAJS401 = "お気に入り列車一覧画面に戻る";
        #endregion //CUSTOM_ERROR_BTN_TITLE

        #region CUSTOM_RETURN_BTN_VALUE
        /// <summary>
        /// Return-button values are ints, and DSAJS105 has two of them, 105 and 1053, so a switch
        /// on these values has to handle both.
        /// </summary>
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS107 = 107;
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS108 = 108;
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS105 = 105;
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS105_FROM_SOKI = 1053;
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS102 = 102;
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS401 = 9401;
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS201 = 201;
        #endregion //CUSTOM_RETURN_BTN_VALUE

        #region SECCODE_UNNECESSARY
        /// <summary>
        /// In this flag "1" means the security code is not needed and "0" means it is, so "1"
        /// switches the requirement off.
        /// </summary>
        public const string SECCODE_UNNECESSARY_OFF = "0";
        public const string SECCODE_UNNECESSARY_ON = "1";

        #region 予約
        /// <summary>
        /// Each value equals its constant's name, so the string reads the same when logged or
        /// compared.
        /// </summary>
        public const string CHANGE_RESERVATION = "CHANGE_RESERVATION";
        public const string NEW_RESERVATION = "NEW_RESERVATION";
        #endregion
        #endregion
        #endregion

        #region JS112_メンバ一覧

        /// <summary>
        /// 最終内容確認画面_Modelインスタンス
        /// </summary>
        private ConfirmSubscriptionPageModel _modelInstance;

        /// <summary>
        /// 指定希望タブ番号
        /// </summary>
        private int? _bvHopeTabParamSelectTabNo;

        /// <summary>
        /// [座席を変更]ボタンのイベント引数.区間エンティティ
        /// </summary>
        private SectionEntity _btnChangeSeetParamSectionEntity;

        /// <summary>
        /// セキュリティコードTxtのイベント引数.お支払い方法エンティティ
        /// </summary>
        private PaymentWayEntity _txtSecurityCodeParamPaymentWayEntity;
        #endregion

        #region JS112_メンバ
        /// <summary>
        /// 画面状態タイプ
        /// </summary>
        #endregion

        #region JS112_エンティティ参照
        #endregion
    }
}
