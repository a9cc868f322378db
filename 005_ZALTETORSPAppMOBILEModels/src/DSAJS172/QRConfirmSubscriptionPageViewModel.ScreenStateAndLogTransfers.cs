/*
 * Copies values between records held in localDataStore so they are ready before the
 * confirm-subscription screen moves on, and builds one operation log entry per button action. Each
 * method follows the same pattern: it gets a record from the store, changes some fields, and sets
 * the record back so later readers see the change. Several values pass from one method to another
 * through the store. The DtaScrStt methods set TransitionParent, and ItemTransferToDtaScreen and
 * the log methods read it. ItemTransferToDtaRLInfo2 and ItemTransferToDtaRLInfo3 fill
 * ReservationInfo and ReceiptInfo, which the three log methods read back. GetDateOfUseArray fills
 * DateOfUseInfo from routes or from reservations, depending on the operation code.
 */
using CommunityToolkit.Maui.Core;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System;
using System.Linq;
using OperationLog = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC.OperationLog;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    /// <summary>
    /// QRコード表示_申込内容確定画面
    /// </summary>
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel
    {

        /// <summary>
        /// [上位画面→予約画面・確定クエリパラメータ] → [共通データストア：DTA-SCRSTT-PRM：画面状態遷移ﾊﾟﾗﾒｰﾀ] への項目連携  ※操作モード：「5：座席指定操作モード」、「8：座席指定操作モード（座席指定済・申込済）」
        /// </summary>
        public void ItemTransferToDtaScrStt9()
        {
            ///　　ローカルデータストアから値を取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // DtaNadtil supplies the reservation key (JiukeNo) and the reservations from which the
            // use date is taken.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // TransitionParent is set in every mode, not only modes 5 and 8.
            // ItemTransferToDtaScreen later copies it to PrevScreenId, and the log methods copy it
            // to PrevScreenName.
            dtaScrStt.TransitionParent = "DSAJS172";

            // Only operation modes "5" and "8" get new key and date fields. In any other mode
            // those fields keep whatever values DtaScrStt already held.
            if (dtaScrStt.OperationMode == "5" || dtaScrStt.OperationMode == "8")
            {
                dtaScrStt.StartKbn = "01"; // 起票担当者区分
                dtaScrStt.YoyakuKeyInfo = dtaNadtil.JiukeNo; // 予約キー情報
                dtaScrStt.YoyakuKeyInfoKbn = "3"; // 予約キー情報区分
                // Sorts the reservations by their DateTimeOfUse string and keeps the first eight
                // characters of the lowest one. First() throws if Reservations is empty, and
                // Substring throws if that string is shorter than eight characters.
                dtaScrStt.DateOfUse = dtaNadtil.Reservations.OrderBy(x => x.DateTimeOfUse).First().DateTimeOfUse.Substring(0, 8); // 利用日
            }

            ///　(予約 DTA-SCRSTT-PRM) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// [上位画面→予約画面・確定クエリパラメータ] → [共通データストア：DTA-SCRSTT-PRM：画面状態遷移ﾊﾟﾗﾒｰﾀ] への項目連携  ※操作モード：「6：変更操作モード」、「7：変更照会操作モード」
        /// </summary>
        public void ItemTransferToDtaScrStt10()
        {
            ///　　ローカルデータストアから値を取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // The DtaNadtil read here supplies PnrRef rather than JiukeNo. Unlike
            // ItemTransferToDtaScrStt9, no operation-mode check is made.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            dtaScrStt.TransitionParent = "DSAJS172";
            dtaScrStt.StartKbn = "01"; // 起票担当者区分
            // Key info and key kind go together: PnrRef is paired with kind "1" here, while
            // JiukeNo is paired with kind "3" in ItemTransferToDtaScrStt9 and
            // ItemTransferToDtaScrStt11.
            dtaScrStt.YoyakuKeyInfo = dtaNadtil.PnrRef; // 予約キー情報
            dtaScrStt.YoyakuKeyInfoKbn = "1"; // 予約キー情報区分
            dtaScrStt.DateOfUse = dtaNadtil.Reservations.OrderBy(x => x.DateTimeOfUse).First().DateTimeOfUse.Substring(0, 8); // 利用日

            ///　(予約 DTA-SCRSTT-PRM) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// DTA-SCRSTT-PRM.起票担当者区分 = "01" ※値固定
        /// 　DTA-SCRSTT-PRM.予約キー情報 = DTA-NADTIL.受付予約番号
        /// 　DTA-SCRSTT-PRM.予約キー情報区分 = "3" ※値固定
        /// 　DTA-SCRSTT-PRM.利用日 = DTA-NADTIL.予約詳細.利用日付時刻 ※昇順で先頭1件の値
        /// </summary>
        public void ItemTransferToDtaScrStt11()
        {
            ///　　ローカルデータストアから値を取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            dtaScrStt.TransitionParent = "DSAJS172";
            dtaScrStt.StartKbn = "01"; // 起票担当者区分

            // The null-conditional chain counts a missing DtaTAMilt record, or a missing
            // Reservations array, as zero entries. Key info, key kind and use date are filled from
            // DtaNadtil only in that zero case. When entries exist, those three fields keep their
            // earlier values.
            if ((localDataStore.GetDataStore<DtaTAMilt>()?.Reservations?.Length ?? 0) == 0) // 未受取はあるか
            {
                dtaScrStt.YoyakuKeyInfo = dtaNadtil.JiukeNo; // 予約キー情報
                dtaScrStt.YoyakuKeyInfoKbn = "3"; // 予約キー情報区分
                dtaScrStt.DateOfUse = dtaNadtil.Reservations.OrderBy(x => x.DateTimeOfUse).First().DateTimeOfUse.Substring(0, 8); // 利用日
            }

            ///　(予約 DTA-SCRSTT-PRM) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// [開始引数情報]→ [共通データストア：DTA-SCRSTT-PRM（queryParam.YoyakuHenkouDiv） ※操作モード：「1：予約操作モード」]，
        /// [共通データストア：DTA-RSRUTE（routeInfos.length） ※⽚道／往復判定：「2：往復」のconst] への項⽬連携
        /// </summary>
        ///　 <param name="creditCardNo">クレジットカード番号</param>
        ///　 <param name="selectedHopeTabNo">選択した第何希望席か</param>
        public void ItemTransferToDtaScrStt12(string creditCardNo, int selectedHopeTabNo)
        {
            // ローカルデータストアから値を取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // The DtaRSRute routes decide the round-trip kind below. Here no DtaNadtil data is
            // used.
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

            // 空席案内照会画面連携用共通データセット
            dtaScrStt.RoundTripKbn = dtaRSRute.RouteInfos.Any(x => x.OfukuKbn == "2") ? "2" : "1"; // 往復区分

            // 座席指定操作モード画面連携用共通データセット
            dtaScrStt.OrderHope = selectedHopeTabNo.ToString(); // 第何希望席か
            // DesiredProcessing "2" is the only value that differs from ItemTransferToDtaScrStt13,
            // which writes "1" and is otherwise identical.
            dtaScrStt.DesiredProcessing = "2"; // 引受処理種別
            dtaScrStt.CreditCardNo = creditCardNo; // クレジットカード番号

            /// (予約 DTA-SCRSTT-PRM) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        ///  [開始引数情報]→ [共通データストア：DTA-SCRSTT-PRM（queryParam.YoyakuHenkouDiv） ※操作モード座席変更操作モード：「6：変更操作モード」、「7：変更照会操作モード」]，
        /// [共通データストア：DTA-RSRUTE（routeInfos.length） ※⽚道／往復判定：「2：往復」のconst] への項⽬連携
        /// </summary>
        ///　 <param name="creditCardNo">クレジットカード番号</param>
        ///　 <param name="selectedHopeTabNo">選択した第何希望席か</param>
        public void ItemTransferToDtaScrStt13(string creditCardNo, int selectedHopeTabNo)
        {
            /// ローカルデータストアから値を取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

            // 空席案内照会画面連携用共通データセット
            dtaScrStt.RoundTripKbn = dtaRSRute.RouteInfos.Any(x => x.OfukuKbn == "2") ? "2" : "1"; // 往復区分

            // 座席指定操作モード画面連携用共通データセット
            dtaScrStt.OrderHope = selectedHopeTabNo.ToString(); // 第何希望席か
            // This "1" is the counterpart of the "2" written by ItemTransferToDtaScrStt12. The
            // round-trip kind, order hope and card number are handled the same way in both
            // methods.
            dtaScrStt.DesiredProcessing = "1"; // 引受処理種別
            dtaScrStt.CreditCardNo = creditCardNo;  // クレジットカード番号

            /// (予約 DTA-SCRSTT-PRM) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// DTA-SCRSTT-PRM.空席案内照会の操作モード状態(仮予約のテーブル時間) = NULL
        /// </summary>
        private void ItemTransferToDtaScrStt14()
        {
            // 画面状態遷移ﾊﾟﾗﾒｰﾀ(DTA-SCRSTT-PRM) クラス宣言
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // DTA-SCRSTT-PRM.空席案内照会の操作モード状態(仮予約のテーブル時間) = NULL
            dtaScrStt.TemporaryReservationTableTime = string.Empty; // 仮予約のテーブル時間

            // Writing the record back makes the empty table time visible to later readers.
            // ItemTransferToDtaScrStt15 sets the same field to the business date instead.
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// DTA-SCRSTT-PRM.空席案内照会の操作モード状態(仮予約のテーブル時間) = 業務日付
        /// </summary>
        private void ItemTransferToDtaScrStt15()
        {
            // 画面状態遷移ﾊﾟﾗﾒｰﾀ(DTA-SCRSTT-PRM) クラス宣言
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // DTA-SCRSTT-PRM.空席案内照会の操作モード状態(仮予約のテーブル時間) = 業務日付
            dtaScrStt.TemporaryReservationTableTime = Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()); // 仮予約のテーブル時間

            // The business date comes from Functions.GetBusinessDate, which is given the
            // AppSettings record from the same store.
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// ■座席問合せリクエストの連携項目
        /// [DTA-NADTIL] → [共通データストア：DTA-OKKchk：座席問合せリクエスト] の項目を連携  ※ﾛｰｶﾙﾃﾞｰﾀｽﾄｱから値を取得後、再度設定する
        /// </summary>
        private void ItemTransferToDtaOKKchk()
        {
            ///ローカルデータストアから値を取得
            DtaOKKchk dtaOKKchk = localDataStore.GetDataStore<DtaOKKchk>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            DtaBaifst dtaBaifst = localDataStore.GetDataStore<DtaBaifst>();

            // Stays true only if no ticket on any route has a kind other than "0". That result
            // picks the source of Ryowari: the Tickets lists when it is false, the ExTickets lists
            // when it is true.
            bool isNotExTicket = true;

            foreach (var item in dtaRSRute.RouteInfos)
            {
                if (item.Tickets != null)
                {
                    foreach (var item2 in item.Tickets)
                    {
                        // Any kind other than "0", including null, clears the flag. For example,
                        // one route whose tickets are "0" and "1" is enough to switch to the
                        // Tickets branch.
                        if (item2.OtokyuSyoKbn != "0")
                        {
                            isNotExTicket = false;
                        }
                    }
                }
            }

            if (!isNotExTicket)
            {
                // Routes whose Tickets is null are skipped here, as in the loop
                // above. Ryowari ends up null when no ticket has kind "1" or "2".
                var tickets = dtaRSRute.RouteInfos
                    .Where(x => x.Tickets != null)
                    .SelectMany(x => x.Tickets)
                    .FirstOrDefault(x => x.OtokyuSyoKbn == "1" || x.OtokyuSyoKbn == "2");
                dtaOKKchk.Ryowari = tickets?.OtokyuSyoKbn; // 旅割フラグ
            }
            else
            {
                // This branch runs when every ticket is "0" or no route has Tickets. The routes
                // are not filtered here, so each route's ExTickets must be non-null. Ryowari
                // becomes null when no ex-ticket has kind "1" or "2".
                var exTickets = dtaRSRute.RouteInfos
                    .SelectMany(x => x.ExTickets)
                    .FirstOrDefault(x => x.OtokyuSyoKbn == "1" || x.OtokyuSyoKbn == "2");
                dtaOKKchk.Ryowari = exTickets?.OtokyuSyoKbn; // 旅割フラグ
            }

            // The count is fixed at one to match the single-entry OtokyuKaiinNos array built
            // below.
            dtaOKKchk.OtokyuKaiinNoCnt = 1; // 数
            // Takes the departure date of the first route only. It becomes null when RouteInfos is
            // empty.
            dtaOKKchk.Jousyayymmdd = dtaRSRute.RouteInfos.FirstOrDefault()?.DepartYYMMDD; // 乗車日
            dtaOKKchk.MaxCnt = 1; // 異検情報の構成数
            // OpCode is cleared on every call, whatever the record held before.
            dtaOKKchk.OpCode = null; // 操作モード
            dtaOKKchk.OtokyuKaiinNos = new OKKchkOtokyuKaiinNo[]
            {
                new OKKchkOtokyuKaiinNo
                {
                    // The only member number sent comes from the DtaBaifst record.
                    OtokyuKaiinNo = dtaBaifst.OtokyuNo
                }
            };

            ///　(DTA-OKKCHK) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtaOKKchk>(dtaOKKchk);
        }

        /// <summary>
        /// ■操作モード移行情報の連携項目
        /// 操作モードが「1：予約操作モード」の場合に[開始引数情報]→ [DTA-RLINFO（opCode）：「3101：空席案内照会-座席指定なし」]，
        /// [共通データストア：DTA-RSRUTE（routeInfos[*].departYYMMDD）] への項目連携
        /// 操作モードが「4：座席指定(未受取)操作モード」の場合、  [DTA-RLINFO（opCode）：「3102：空席案内照会-座席指定未照会」]，
        /// [DTA-RSRUTE（routeInfos[*].departYYMMDD）] への項目連携
        /// 操作モードが「5：座席指定(座席指定済・申込済)操作モード」の場合、[DTA-RLINFO（opCode）：「3104：空席案内照会−座席指定済照会」]，
        /// [DTA-NADTIL（reservations[*].dateTimeOfUse）] への項目連携
        /// 操作モードが「8：動的変更操作モード(座席指定済照会)」の場合、  [DTA-RLINFO（opCode）：「1501：操作モード移行」]，
        /// [DTA-NADTIL（reservations[*].dateTimeOfUse）] への項目連携
        /// 操作モード（queryParam.YoyakuHenkouDiv） と印字モード（queryParam.InjiMode） の組み合わせ下記定数の変数にリプレイスして、
        /// 操作モードパラメータの説明を参照してIF書込み条件表の通りにIF書込みを行う
        /// </summary>
        /// <param name="opCode">活用するパターン</param>
        private void ItemTransferToDtaRLInfo1(string opCode)
        {
            // 操作モード移行情報クラス宣言（ローカルデータストア取得）
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();

            // The same code is stored and also passed on to choose where the use dates are read
            // from.
            dtaRLInfo.OpCode = opCode;
            // For codes that GetDateOfUseArray does not list, it returns null, so DateOfUseInfo is
            // overwritten with null.
            dtaRLInfo.DateOfUseInfo = GetDateOfUseArray(opCode);

            // 操作モード移行情報クラス宣言（ローカルデータストアへセット）
            localDataStore.SetDataStore<DtaRLInfo>(dtaRLInfo);
        }

        /// <summary>
        /// ■操作モード移行情報の連携項目
        /// 操作モード宣言1501固定で詰め直し
        /// </summary>
        private void ItemTransferToDtaRLInfo2()
        {
            ///　　ローカルデータストアから値を取得
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Replaces any earlier ReservationInfo completely. YoyakujyunNo.Value throws if the
            // nullable order number has no value.
            dtaRLInfo.ReservationInfo = new ReservationInfo
            {
                ReservedNumber = dtaNadtil.YoyakuNo, // 予約番号
                PnrReference = dtaNadtil.PnrRef, // PNR照会番号
                OrderOfReserved = dtaNadtil.YoyakujyunNo.Value // 予約受付順番
            };

            // The code is fixed first, then the dates are derived from it. The 1501 case in
            // GetDateOfUseArray therefore reads the DtaNadtil reservations, so the code and the
            // dates stay consistent.
            dtaRLInfo.OpCode = DEF_DTARLINFO_OPCODE_1501; // 操作モード移行時の操作モード／操作サブモード // 区分名：処理区分（座席指定）→1501：座席指定（座席指定操作モード）
            dtaRLInfo.DateOfUseInfo = GetDateOfUseArray(dtaRLInfo.OpCode);

            ///　(予約 DTA-RLINFO) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtaRLInfo>(dtaRLInfo);
        }

        /// <summary>
        /// モード別移行情報の[利用日付情報]判定
        /// </summary>
        /// <param name="opCode">操作モード判定用</param>
        /// <returns>利用日付情報配列</returns>
        private DateOfUseInfo[] GetDateOfUseArray(string opCode)
        {
            // Stays null for any code outside the five cases below, and null is what callers then
            // store.
            DateOfUseInfo[] dateOfUseInfoArray = null;

            switch (opCode)
            {
                // Codes 3101 and 3102 take their dates from the route departure dates, unchanged,
                // with one entry per route in route order.
                case DEF_DTARLINFO_OPCODE_3101:
                case DEF_DTARLINFO_OPCODE_3102:
                    
                    // When RouteInfos is null, the ?. operator leaves the result null instead of
                    // throwing.
                    RouteInfo[] routeInfoArrays = localDataStore.GetDataStore<DtaRSRute>().RouteInfos;
                    dateOfUseInfoArray = routeInfoArrays?.Select(x =>
                        new DateOfUseInfo
                        {
                            DateOfUse = x.DepartYYMMDD
                        }).ToArray();
  
                    break;
                case DEF_DTARLINFO_OPCODE_1501:
                case DEF_DTARLINFO_OPCODE_3103:
                case DEF_DTARLINFO_OPCODE_3104:
                    // Codes 1501, 3103 and 3104 take one date per reservation, in stored order and
                    // not sorted. Each date is cut to its first eight characters, the same cut
                    // used for DateOfUse in the DtaScrStt methods.
                    NADtilReservation[] nADtilReservations = localDataStore.GetDataStore<DtaNadtil>().Reservations;
                    dateOfUseInfoArray = nADtilReservations?.Select(x =>
                        new DateOfUseInfo
                        {
                            DateOfUse = x.DateTimeOfUse.Substring(0, 8)
                        }).ToArray();
                    break;
                // Unknown codes fall through with no lookup and return null.
                default:
                    break;
            }

            return dateOfUseInfoArray;
        }

        /// <summary>
        /// ■操作モード移行情報の連携項目
        /// [DTA-NADTIL] → [共通データストア：DTA-RLINFO.領収書情報.予約識別番号] への項目連携  ※ﾛｰｶﾙﾃﾞｰﾀｽﾄｱから値を取得後、再度設定する
        /// </summary>
        public void ItemTransferToDtaRLInfo3()
        {
            ///　　ローカルデータストアから値を取得
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // ReceiptInfo is replaced only when ReservationKbn is "1". Otherwise the earlier
            // ReceiptInfo, possibly null, is written back unchanged.
            if (dtaScrStt.ReservationKbn == "1")
            {
                // The new array holds exactly one receipt, and only its ReservedInAdvanceNumber is
                // set here. The log methods read this first entry through First().
                dtaRLInfo.ReceiptInfo = new ReceiptInfo[]
                {
                    new ReceiptInfo
                    {
                        ReservedInAdvanceNumber = dtaNadtil.JiukeNo
                    }
                };
            }

            ///　(DTA-RLINFO) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtaRLInfo>(dtaRLInfo);
        }

        /// <summary>
        /// 次画面情報の連携項目
        /// [DSAJS172] → [共通データストア：DTA-SCREEN] への項目連携
        /// </summary>
        private void ItemTransferToDtaScreen()
        {
            ///　　ローカルデータストアから値を取得
            DtaScreen dtaScreen = localDataStore.GetDataStore<DtaScreen>();

            // Reads whatever TransitionParent holds at call time. After one of
            // ItemTransferToDtaScrStt9, 10 or 11 has run, that value is "DSAJS172".
            dtaScreen.PrevScreenId = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            // Records this screen as the one whose interface step is running, next to the previous
            // screen set just above.
            dtaScreen.IfExecSscreenId = "DSAJS172";
        
            ///　(DTA-SCREEN) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtaScreen>(dtaScreen);
        }

        #region 年齢照会　マスターパラメータ

        /// <summary>
        /// Sets all six need flags on the user record to "1" and changes nothing else before
        /// writing it back.
        /// </summary>
        public void ItemTransferToDtuRuser()
        {
            ///　　ローカルデータストアから値を取得
            DtuRuser dtuRuser = localDataStore.GetDataStore<DtuRuser>();

            dtuRuser.IcYohi = "1"; // ICの要不要フラグ：必要
            dtuRuser.CsYohi = "1"; // CSの要不要フラグ：必要
            dtuRuser.WariYohi = "1"; // 割引の要不要フラグ：必要
            dtuRuser.MailYohi = "1"; // メールアドレスの要不要フラグ：必要
            dtuRuser.KihonYohi = "1"; // 基本情報の要不要フラグ：必要
            dtuRuser.PointzandakaYohi = "1"; // ポイント残高の要不要フラグ：必要

            ///　(DTU-RUSER) ローカルデータストアへ値をセット
            localDataStore.SetDataStore<DtuRuser>(dtuRuser);
        }

        #endregion

        #region 操作ログ書込み
        /// <summary>
        ///  ■操作ログの連携項目
        /// [DTC-OperationLog]
        /// 出力値が“座席を変更する”で、且つ下記定数の変数にリプレイスしてIF書込み条件表の通りにIF書き込みを行う
        /// </summary>
        public void ItemTransferToDtcIfdataOpeLog1()
        {
            // The three log methods build the same parameter layout. They differ in the event and
            // text constants, and in how NextScreenName is chosen.
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // The start time is local time with milliseconds. NextScreenName is fixed here, while
            // the second method takes it from the caller and the third chooses it by mode.
            OperationLog operationLog = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dtaScrStt.TransitionParent,
                ScreenName = "DSAJS172",
                NextScreenName = "DSAJS108",
                OperationName = OPE_LOG_CHANGE_SEAT_EVENT,
                Param01 = OPE_LOG_CHANGE_SEAT_TEXT,
                Param02 = dtaScrStt.OperationMode, // 操作モード
                Param03 = dtaScrStt.ReservationKbn, // 予約区分
                Param04 = dtaScrStt.BusinessKbn, // 乗車区分
                Param05 = dtaScrStt.OrderHope, // 希望順位
                Param06 = dtaScrStt.RoundTripKbn, // 往復区分
            };

            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            // Needs ReceiptInfo to be non-null and to hold at least one entry, or First() throws.
            // Only the first receipt is logged.
            ReceiptInfo receiptInfo = dtaRLInfo.ReceiptInfo.First();
            // ReservationInfo must be non-null before Param11 to Param13 are read, for example
            // after ItemTransferToDtaRLInfo2 has filled it.
            ReservationInfo reservationInfo = dtaRLInfo.ReservationInfo;

            operationLog.Param07 = receiptInfo.ReceiptNumber; // 領収書番号
            // Param08 to Param10 are always logged as empty strings in all three methods.
            operationLog.Param08 = string.Empty; // 識別区分
            operationLog.Param09 = string.Empty; // 変更識別番号
            operationLog.Param10 = string.Empty; // 切符加算対象予約識別番号
            operationLog.Param11 = reservationInfo.ReservedNumber; // 予約番号
            operationLog.Param12 = reservationInfo.PnrReference; // PNR照会番号
            // OrderOfReserved is written as text, so an order of 3 is logged as "3".
            operationLog.Param13 = reservationInfo.OrderOfReserved.ToString(); // 予約受付順番
            operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber; // 予約識別番号
            operationLog.Param15 = receiptInfo.ReservedInNightyNumber; // 予約識別番号(発売日前)
            operationLog.Param16 = dtaScrStt.JoshahenkoKbn; // 乗車変更区分
            operationLog.Param17 = dtaScrStt.ChangeAfterStartUseFlg; // 利用開始後変更フラグ
            operationLog.Param18 = dtaScrStt.AdditionalTicketsFlg; // 切符加算フラグ

            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // Param19 and Param20 are left unset when no DtaNadtil record exists. Param20 is null
            // when YoyakujyunNo has no value.
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                operationLog.Param20 = dtaNadtil.YoyakujyunNo?.ToString(); // 予約受付順番
            }

            // Assigning here replaces any earlier log entry, so DtcIfdata holds only the latest
            // operation.
            dtcIfdata.OperationLog = operationLog;

            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        }

        /// <summary>
        /// ■操作ログの連携項目
        /// [DTC-OperationLog]
        /// 出力値が“この内容で確定する” で、且つ下記定数の変数にリプレイスしてIF書込み条件表の通りにIF書き込みを行う
        /// </summary>
        /// <param name="nextScreenName">指定なし or ⾏き先座席指定</param>
        public void ItemTransferToDtcIfdataOpeLog2(string nextScreenName)
        {
            // Unlike the first log method, the next screen name comes from the caller and is not
            // fixed.
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            OperationLog operationLog = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dtaScrStt.TransitionParent,
                ScreenName = "DSAJS172",
                NextScreenName = nextScreenName,
                OperationName = OPE_LOG_CONFIRM_APPLICATION_EVENT,
                Param01 = OPE_LOG_CONFIRM_APPLICATION_TEXT,
                Param02 = dtaScrStt.OperationMode, // 操作モード
                Param03 = dtaScrStt.ReservationKbn, // 予約区分
                Param04 = dtaScrStt.BusinessKbn, // 乗車区分
                Param05 = dtaScrStt.OrderHope, // 希望順位
                Param06 = dtaScrStt.RoundTripKbn, // 往復区分
            };

            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            ReceiptInfo receiptInfo = dtaRLInfo.ReceiptInfo.First();
            ReservationInfo reservationInfo = dtaRLInfo.ReservationInfo;

            operationLog.Param07 = receiptInfo.ReceiptNumber; // 領収書番号
            operationLog.Param08 = string.Empty; // 識別区分
            operationLog.Param09 = string.Empty; // 変更識別番号
            operationLog.Param10 = string.Empty; // 切符加算対象予約識別番号
            operationLog.Param11 = reservationInfo.ReservedNumber; // 予約番号
            operationLog.Param12 = reservationInfo.PnrReference; // PNR照会番号
            // The same ToString conversion as in the first log method: an order of 5 becomes "5".
            operationLog.Param13 = reservationInfo.OrderOfReserved.ToString(); // 予約受付順番
            operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber; // 予約識別番号
            operationLog.Param15 = receiptInfo.ReservedInNightyNumber; // 予約識別番号(発売日前)
            operationLog.Param16 = dtaScrStt.JoshahenkoKbn; // 乗車変更区分
            operationLog.Param17 = dtaScrStt.ChangeAfterStartUseFlg; // 利用開始後変更フラグ
            operationLog.Param18 = dtaScrStt.AdditionalTicketsFlg; // 切符加算フラグ

            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                // The ?. operator lets a missing order number give a null Param20 instead of
                // throwing.
                operationLog.Param20 = dtaNadtil.YoyakujyunNo?.ToString(); // 予約受付順番
            }

            dtcIfdata.OperationLog = operationLog;

            // Storing the record back makes this confirm entry the one later readers of DtcIfdata
            // see.
            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        }

        /// <summary>
        ///  ■操作ログの連携項目
        /// [DTC-OperationLog]
        /// 出力値が“申込をキャンセルする” で、且つ下記定数の変数にリプレイスしてIF書込み条件表の通りにIF書き込みを行う
        /// </summary>
        public void ItemTransferToDtcIfdataOpeLog3()
        {
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            OperationLog operationLog = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dtaScrStt.TransitionParent,
                ScreenName = "DSAJS172",
            };

            // Mode "1" leads to DSAJS102 and modes "5" and "8" lead to DSAJS201. Any other mode
            // leaves NextScreenName unset.
            if (dtaScrStt.OperationMode == "1")
            {
                operationLog.NextScreenName = "DSAJS102";
            }
            else if (dtaScrStt.OperationMode == "5" || dtaScrStt.OperationMode == "8")
            {
                operationLog.NextScreenName = "DSAJS201";
            }

            operationLog.OperationName = OPE_LOG_CANCEL_APPLICATION_EVENT;
            operationLog.Param01 = OPE_LOG_CANCEL_APPLICATION_TEXT;
            operationLog.Param02 = dtaScrStt.OperationMode; // 操作モード
            operationLog.Param03 = dtaScrStt.ReservationKbn; // 予約区分
            operationLog.Param04 = dtaScrStt.BusinessKbn; // 乗車区分
            operationLog.Param05 = dtaScrStt.OrderHope; // 希望順位
            operationLog.Param06 = dtaScrStt.RoundTripKbn; // 往復区分

            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            // The same precondition as in the other log methods applies: ReceiptInfo must hold at
            // least one entry.
            ReceiptInfo receiptInfo = dtaRLInfo.ReceiptInfo.First();
            ReservationInfo reservationInfo = dtaRLInfo.ReservationInfo;

            operationLog.Param07 = receiptInfo.ReceiptNumber; // 領収書番号
            operationLog.Param08 = string.Empty; // 識別区分
            operationLog.Param09 = string.Empty; // 変更識別番号
            operationLog.Param10 = string.Empty; // 切符加算対象予約識別番号
            operationLog.Param11 = reservationInfo.ReservedNumber; // 予約番号
            operationLog.Param12 = reservationInfo.PnrReference; // PNR照会番号
            operationLog.Param13 = reservationInfo.OrderOfReserved.ToString(); // 予約受付順番
            operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber; // 予約識別番号
            operationLog.Param15 = receiptInfo.ReservedInNightyNumber; // 予約識別番号(発売日前)
            operationLog.Param16 = dtaScrStt.JoshahenkoKbn; // 乗車変更区分
            operationLog.Param17 = dtaScrStt.ChangeAfterStartUseFlg; // 利用開始後変更フラグ
            operationLog.Param18 = dtaScrStt.AdditionalTicketsFlg; // 切符加算フラグ

            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                // Takes the reservation order number again from DtaNadtil itself, apart from the
                // value read from ReservationInfo into Param13.
                operationLog.Param20 = dtaNadtil.YoyakujyunNo?.ToString(); // 予約受付順番
            }

            dtcIfdata.OperationLog = operationLog;

            // The cancel entry replaces any earlier log entry held in DtcIfdata.
            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        } 
        #endregion

    }
}
