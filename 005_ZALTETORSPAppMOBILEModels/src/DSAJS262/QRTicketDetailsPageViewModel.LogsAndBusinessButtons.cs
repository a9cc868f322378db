/*
 * Builds the operation-log record for the QR ticket details screen (logged as screen DSAJS262),
 * prepares hand-off data in the local data store, and decides which business buttons and notices
 * the screen shows. Each public button method first calls SetDtcIfdataOpeLogCommon, which copies
 * reservation and screen-state fields into Param02 to Param20. It then sets the next screen,
 * operation name and Param01, and writes the DtcIfdata back to localDataStore. The private Set and
 * Update helpers each read one data-store object, change it and store it again.
 * CreateReservationBusinessButtonePaymentReceiptInfoArea computes the status and settlement codes
 * once and hands them to the Get helpers, which fill button text and visibility on the entity; the
 * credit-card button text it stores is later read by SetDtcIfdataOpeLogSettlementChangeCreditCard
 * to choose the logged operation name.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

#endregion

#region namespace

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// QR乗車券（QR乗車券情報）詳細画面ビジネスロジック
    /// </summary>
    public partial class QRTicketDetailsPageViewModel : BusinessViewModel
    {
        #region プライベートメソッド

        /// <summary>
        ///  DtcDataOpeLog 操作ログデータ設定
        /// </summary>
        /// <remarks>
        ///  <para>適用条件    :各画面のDtcDataOpeLog 操作ログデータ設定のメソッド使用時</para>
        ///  <para>プリ条件    :なし</para>
        ///  <para>ポスト条件  :なし</para>
        ///  <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>正常</returns>
        public DtcIfdata SetDtcIfdataOpeLogCommon(string oldTransitionParent)
        {
            // 操作ログデータ取得
            var dtcIfdata = new DtcIfdata();

            // DTA画面データ取得
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Most of the log parameters below come from this reservation-detail object; the rest
            // come from the screen-state object read just above.
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // 操作ログデータ
            var operationLog = new OperationLog();


            //***操作ログデータ設定=> 開始***

            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");

            // Identifies this screen as the source of every log record built here; the caller
            // supplies the previous screen and each button method supplies the next one.
            operationLog.ScreenName    = "DSAJS262";

            operationLog.PrevScreenName = oldTransitionParent;

            dtcIfdata.OperationLog = operationLog;

            // Param02 holds the reception number for the referenced choice. For example,
            // SansyKiboNo 3 logs UkeNo3, while 1, 0 or any value other than 2 or 3 falls back to
            // UkeNo1.
            if (dtaNadtil.SansyKiboNo == 2) operationLog.Param02 = dtaNadtil.UkeNo2;
            else if (dtaNadtil.SansyKiboNo == 3) operationLog.Param02 = dtaNadtil.UkeNo3;
            else operationLog.Param02 = dtaNadtil.UkeNo1;

            // Param03 to Param05 always log all three reception numbers, whatever Param02 picked.
            operationLog.Param03 = dtaNadtil.UkeNo1;

            operationLog.Param04 = dtaNadtil.UkeNo2;

            operationLog.Param05 = dtaNadtil.UkeNo3;

            operationLog.Param06 = dtaNadtil.YoyakuNo;

            operationLog.Param07 = dtaNadtil.PnrRef;

            operationLog.Param08 = dtaNadtil.YoyakujyunNo.ToString();

            operationLog.Param09 = dtaNadtil.JiukeNo;

            operationLog.Param10 = dtaNadtil.YaukeNo;

            // Uses the work-history reservations only when the array exists and has at least one
            // entry; a null or empty array falls through to the screen-state value.
            if (localDataStore.GetDataStore<DtaWkHtry>()?.Reservations is not null && localDataStore.GetDataStore<DtaWkHtry>()?.Reservations?.Length > 0)
            {
                // Takes the request reception number of the first reservation whose JiukeNo equals
                // the current one; if none matches, Param11 is left null rather than falling back
                // to the screen-state value.
                operationLog.Param11 = localDataStore.GetDataStore<DtaWkHtry>()?.Reservations?.FirstOrDefault(x => x.JiukeNo == dtaNadtil.JiukeNo)?.ReqUkeNo;
            }
            else
            {
                operationLog.Param11 = dtaScrStt.TicketListReqUkeNo;
            }

            operationLog.Param12 = dtaScrStt.BusinessKbn;

            operationLog.Param13 = dtaScrStt.OperationMode;

            operationLog.Param14 = dtaScrStt.ReservationKbn;

            operationLog.Param15 = dtaScrStt.RoundTripKbn;

            operationLog.Param16 = dtaScrStt.TicketType;

            operationLog.Param17 = dtaScrStt.AdditionalTicketsFlg;

            operationLog.Param18 = dtaScrStt.ChangeAfterStartUseFlg;

            operationLog.Param19 = dtaNadtil.YusoStatus;

            // A null YusoJhohenKahi leaves Param20 null.
            operationLog.Param20 = dtaNadtil.YusoJhohenKahi?.ToString();


            // When a previous reservation order number exists, Param20 becomes a combined value.
            // For example, BeforeRsvjunNo 3 with YusoJhohenKahi true gives "3_True", and with a
            // null flag gives "3_".
            if (dtaNadtil.BeforeRsvjunNo.HasValue)
            {
                operationLog.Param20 = dtaNadtil.BeforeRsvjunNo.ToString() + "_" + dtaNadtil.YusoJhohenKahi?.ToString();
            }

            // When a prior purchase PNR exists, Param19 becomes that PNR, an underscore, and the
            // transport status; otherwise it keeps the plain status set above.
            if (dtaNadtil.BeforeBuyingPnrRef != null)
            {
                operationLog.Param19 = dtaNadtil.BeforeBuyingPnrRef + "_" + dtaNadtil.YusoStatus;
            }

            //***操作ログデータ設定=> 終了***


            return dtcIfdata;
        }

        /// <summary>
        /// もどるボタン押下で利用する（DtcIfdata 操作ログデータ設定）
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :もどるボタン押下処理</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>正常</returns>
        public void SetDtcIfdataOpeLogBackButton(string oldTransitionParent)
        {
            // 【引継ぎデータ設定6：操作ログデータ設定】
            var ifdata = SetDtcIfdataOpeLogCommon(oldTransitionParent);

            // Returns to DSAJS201 only when GetSyosaiSeniId reports that screen as the source; any
            // other value sends the log to the top menu.
            ifdata.OperationLog.NextScreenName = GetSyosaiSeniId() == "DSAJS201" ? "DSAJS201" : "DSAJS005"; // DSAJS201:予約情報TOP/DSAJS005:トップメニュー
            ifdata.OperationLog.OperationName = GetSyosaiSeniId() == "DSAJS201" ? OPELOG_STR_BACK_BUTTON : OPELOG_STR_BACK_BUTTON;
            ifdata.OperationLog.Param01 = GetSyosaiSeniId() == "DSAJS201" ? "戻る" : "戻る";

            // Storing the record is the only effect of the method; nothing is returned.
            localDataStore.SetDataStore(ifdata);
        }

        /// <summary>
        /// 予約変更手続きのボタン押下で利用する（DtcIfdata 操作ログデータ設定）
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :予約変更手続きのボタン押下処理</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>正常</returns>
        public void SetDtcIfdataOpeLogChangeReservationDetails(string oldTransitionParent)
        {
            // 【引継ぎデータ設定6：操作ログデータ設定】
            var ifdata = SetDtcIfdataOpeLogCommon(oldTransitionParent);

            ifdata.OperationLog.NextScreenName = "DSAJS203"; // DSAJS203:予約変更　変更内容確認
            ifdata.OperationLog.OperationName = OPELOG_STR_CHANGE_RESERVATION_BUTTON;
            // Param01 records the button label that was pressed, here the reservation-change text.
            ifdata.OperationLog.Param01 = FORMAT_STR_CHANGE_RESERVATION;

            localDataStore.SetDataStore(ifdata);
        }

        /// <summary>
        /// 払戻手続きのボタン押下で利用する（DtcIfdata 操作ログデータ設定）
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :払戻手続きのボタン押下処理</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>正常</returns>
        public void SetDtcIfdataOpeLogJudgeRefundProcess(string oldTransitionParent)
        {
            // 【引継ぎデータ設定6：操作ログデータ設定】
            var ifdata = SetDtcIfdataOpeLogCommon(oldTransitionParent);

            // Refund, cancellation and both credit-card actions all log DSAJS172 as the next
            // screen; the operation name and Param01 tell them apart.
            ifdata.OperationLog.NextScreenName = "DSAJS172"; // DSAJS172:払戻・取消／決済方法確認
            ifdata.OperationLog.OperationName = OPELOG_STR_REFUND_BUTTON;
            ifdata.OperationLog.Param01 = OPELOG_STR_REFUND;

            localDataStore.SetDataStore(ifdata);
        }

        /// <summary>
        /// 予約取消手続きのボタン押下で利用する（DtcIfdata 操作ログデータ設定）
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :予約取消手続きのボタン押下処理</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>正常</returns>
        public void SetDtcIfdataOpeLogJudgeCancellationProcess(string oldTransitionParent)
        {
            // 【引継ぎデータ設定6：操作ログデータ設定】
            var ifdata = SetDtcIfdataOpeLogCommon(oldTransitionParent);

            ifdata.OperationLog.NextScreenName = "DSAJS172"; // DSAJS172:払戻・取消／決済方法確認
            ifdata.OperationLog.OperationName = OPELOG_STR_CANCEL_BUTTON;
            ifdata.OperationLog.Param01 = FORMAT_STR_CANCEL;

            localDataStore.SetDataStore(ifdata);
        }

        /// <summary>
        /// 乗車券追加購入のボタン押下で利用する（DtcIfdata 操作ログデータ設定）
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :乗車券追加購入のボタン押下処理</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>正常</returns>
        public void SetDtcIfdataOpeLogAdditionalPurchaseTicket(string oldTransitionParent)
        {
            // 【引継ぎデータ設定6：操作ログデータ設定】
            var ifdata = SetDtcIfdataOpeLogCommon(oldTransitionParent);

            ifdata.OperationLog.NextScreenName = "DSAJS102"; // DSAJS102:乗車券購入検索条件入力
            ifdata.OperationLog.OperationName = OPELOG_STR_BUY_OVERPASS_BUTTON;
            ifdata.OperationLog.Param01 = FORMAT_STR_BUY_OVERPASS;

            localDataStore.SetDataStore(ifdata);
        }

        /// <summary>
        /// QR乗車券配信のボタン押下で利用する（DtcIfdata 操作ログデータ設定）
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :QR乗車券配信のボタン押下処理</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>正常</returns>
        public void SetDtcIfdataOpeLogQrCodeDistribute(string oldTransitionParent)
        {
            // 【引継ぎデータ設定6：操作ログデータ設定】
            var ifdata = SetDtcIfdataOpeLogCommon(oldTransitionParent);

            ifdata.OperationLog.NextScreenName = "DSAJS601"; // DSAJS601:QR乗車券情報取得
            ifdata.OperationLog.OperationName = OPELOG_STR_QR_TICKET_DISTRIBUTE_BUTTON;
            ifdata.OperationLog.Param01 = FORMAT_STR_QR_TICKET_DISTRIBUTE;

            localDataStore.SetDataStore(ifdata);
        }

        /// <summary>
        /// 決済変更（クレジットカード）のボタン押下で利用する（DtcIfdata 操作ログデータ設定）
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :決済変更（クレジットカード）のボタン押下処理</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>正常</returns>
        public void SetDtcIfdataOpeLogSettlementChangeCreditCard(string oldTransitionParent)
        {
            // 【引継ぎデータ設定6：操作ログデータ設定】
            var ifdata = SetDtcIfdataOpeLogCommon(oldTransitionParent);

            ifdata.OperationLog.NextScreenName = "DSAJS172"; // DSAJS172:払戻・取消／決済方法確認
            // The button text was set when the entity was built: the settle-and-change label
            // selects the settlement operation name, and any other text, including an empty one,
            // logs the plain card-change operation.
            ifdata.OperationLog.OperationName = EntScreenData.CreditCardChangeOrSettlementButtonText == FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE ? OPELOG_STR_SETTLEMENT_CHANGECREDITCARD_BUTTON : OPELOG_STR_CHANGECREDITCARD_BUTTON;
            ifdata.OperationLog.Param01 = EntScreenData.CreditCardChangeOrSettlementButtonText == FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE ? FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE : FORMAT_STR_CHANGE_CREDIT_CARD;

            localDataStore.SetDataStore(ifdata);
        }

        /// <summary>
        /// 利用券領収書発行のボタン押下で利用する（DtcIfdata 操作ログデータ設定）
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :利用券領収書発行のボタン押下処理</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>正常</returns>
        public void SetDtcIfdataOpeLogIssueReceipt(string oldTransitionParent)
        {
            // 【引継ぎデータ設定6：操作ログデータ設定】
            var ifdata = SetDtcIfdataOpeLogCommon(oldTransitionParent);

            ifdata.OperationLog.NextScreenName = "DSAJS501"; // DSAJS501:利用券領収書発行
            ifdata.OperationLog.OperationName = OPELOG_STR_ISSUE_USAGE_SLIP_RECEIPT_BUTTON;
            ifdata.OperationLog.Param01 = FORMAT_STR_ISSUE_USAGE_SLIP_RECEIPT_BUTTON;

            localDataStore.SetDataStore(ifdata);
        }

        /// <summary>
        /// SetDtaEncrypt
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :なし</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>なし</returns>
        private void SetDtaEncrypt()
        {
            // Collects the key/value pairs to encrypt for the guide-web request and stores them as
            // a DtaEncrypt for later use.
            DtaEncrypt dtaEncrypt = new DtaEncrypt();

            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            dtaEncrypt.RequestUrlId = "DSAJS202-IF-GuideWeb";
            var listEncryptTarget = new List<EncryptTarget>();

            // The keys come from SplitString by fixed index: 0 and 1 for the identifiers, 3 to 5
            // for the date parts.
            var keys = SplitString();

            // Only one identifier is added: the PNR reference when present, else the reception
            // number, else neither.
            if (!string.IsNullOrEmpty(dtaNadtil.PnrRef))
            {
                listEncryptTarget.Add(new EncryptTarget() { Key = keys[0], Value = dtaNadtil.PnrRef });
            }
            else if (!string.IsNullOrEmpty(dtaNadtil.JiukeNo))
            {
                listEncryptTarget.Add(new EncryptTarget() { Key = keys[1], Value = dtaNadtil.JiukeNo });
            }

            string useDateTime = string.Empty;

            if (dtaNadtil != null)
            {
                // && binds tighter than ||, so this reads as kind "1", or kind "5" with a
                // non-empty reception number.
                if (dtaNadtil.YoyakujtKbn == "1" || dtaNadtil.YoyakujtKbn == "5" && !string.IsNullOrEmpty(dtaNadtil.JiukeNo))
                {
                    // Picks the outbound leg (OfukuKbn "1") of the first choice and uses its use
                    // date-time.
                    useDateTime = dtaNadtil.Reservations
                        .Where(res => res.KiboNo == KIBONO_FIRST && res.OfukuKbn == "1")
                        .FirstOrDefault().DateTimeOfUse;
                }
                else if (dtaNadtil.YoyakujtKbn == "3")
                {
                    // For kind "3" the outbound leg of the currently selected choice,
                    // dtaNadtil.KiboNo, is used.
                    useDateTime = dtaNadtil.Reservations
                            .Where(res => res.KiboNo == dtaNadtil.KiboNo && res.OfukuKbn == "1")
                            .FirstOrDefault().DateTimeOfUse;
                }
                else
                {
                    // Every other case, including kind "5" without a reception number, uses the
                    // outbound leg with choice number KIBONO_ZERO.
                    useDateTime = dtaNadtil.Reservations
                            .Where(res => res.KiboNo == KIBONO_ZERO && res.OfukuKbn == "1")
                            .FirstOrDefault().DateTimeOfUse;
                }
            }

            // Splits the start of the use date-time into characters 0–3, 4–5 and 6–7 as year,
            // month and day; a string shorter than eight characters makes Substring throw
            // ArgumentOutOfRangeException.
            listEncryptTarget.Add(new EncryptTarget() { Key = keys[3], Value = useDateTime.Substring(0, 4) });
            listEncryptTarget.Add(new EncryptTarget() { Key = keys[4], Value = useDateTime.Substring(4, 2) });
            listEncryptTarget.Add(new EncryptTarget() { Key = keys[5], Value = useDateTime.Substring(6, 2) });

            var encryptTargetArray = listEncryptTarget.ToArray();

            dtaEncrypt.EncryptTargets = encryptTargetArray;

            // Replaces the stored encryption request with this new target list.
            localDataStore.SetDataStore(dtaEncrypt);
        }

        /// <summary>
        /// SetDtaRlinfo
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :なし</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>なし</returns>
        private void SetDtaRlinfo()
        {
            // Updates the existing DtaRLInfo in place, so its other members keep their stored
            // values.
            var rlinfo = localDataStore.GetDataStore<DtaRLInfo>();

            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // ReservationInfo is replaced with a new object built from the current reservation
            // number, PNR and reservation order.
            rlinfo.ReservationInfo = new ReservationInfo { ReservedNumber = dtaNadtil.YoyakuNo, PnrReference = dtaNadtil.PnrRef, OrderOfReserved = (int)dtaNadtil.YoyakujyunNo };

            var dateOfUseInfoList = new List<DateOfUseInfo>();

            // One DateOfUseInfo per reservation, in the same order as dtaNadtil.Reservations,
            // replacing any earlier array.
            foreach (var reservation in dtaNadtil.Reservations)
            {
                // Each use date-time is parsed by Functions.StringToDateTime and reduced to its
                // date in yyyyMMdd form, dropping the time part.
                dateOfUseInfoList.Add(new DateOfUseInfo() { DateOfUse = Functions.StringToDateTime(reservation.DateTimeOfUse).ToString("yyyyMMdd") });
            }

            rlinfo.DateOfUseInfo = dateOfUseInfoList.ToArray();

            // データストア「DtaRLInfo]をセット
            localDataStore.SetDataStore(rlinfo);

        }

        /// <summary>
        /// SetAppLocalData
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :なし</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>なし</returns>
        private void SetAppLocalData(string aEventName = "")
        {
            var appLocalData = localDataStore.GetDataStore<AppLocalData>();

            // Maps the button event to the outbound/inbound flag used for an additional ticket
            // purchase.
            switch (aEventName)
            {
                // Case labels must be constants and must not repeat, so this constant cannot equal
                // either of the two literal event names below.
                case EVT_PARAM_BTN_ADDITIONALPURCHASETICKET:
                case "AdditionalPurchaseTicketOutbound_Clicked":
                    // "1" marks the outbound leg; both the general additional-purchase event and
                    // the outbound button set it.
                    appLocalData.KaitashiOfukuKbn = "1";
                    break;

                case "AdditionalPurchaseTicketInbound_Clicked":
                    appLocalData.KaitashiOfukuKbn = "2";
                    break;

                // Any other event, including the default empty name, clears the flag so a value
                // left by an earlier click does not carry over.
                default:
                    appLocalData.KaitashiOfukuKbn = "";
                    break;
            }
            localDataStore.SetDataStore(appLocalData);
        }

        /// <summary>
        /// SetQrTicketIssueInfo
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :なし</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>なし</returns>
        private void SetQrTicketIssueInfo()
        {
            var qrTicketIssueInfo = localDataStore.GetDataStore<DtaQrTicketIssueInfo>();

            // Marks the QR ticket kind as "1" on the stored issue info and writes it back.
            qrTicketIssueInfo.QrTicketKbn = "1";
            localDataStore.SetDataStore(qrTicketIssueInfo);
        }

        /// <summary>
        /// UpdateDtaRLInfoReservationInfoForCheckInUse
        /// </summary>
        /// <remarks>
        /// <para>適用条件    :なし</para>
        /// <para>プリ条件    :なし</para>
        /// <para>ポスト条件  :なし</para>
        /// <para>注意事項    :なし</para>
        /// </remarks>
        /// <returns>なし</returns>
        private void UpdateDtaRLInfoReservationInfoForCheckInUse()
        {
            var rlinfo = localDataStore.GetDataStore<DtaRLInfo>();
            // Clears only the check-in reservation info; the rest of DtaRLInfo is stored back
            // unchanged.
            rlinfo.ReservationInfoForCheckInUse = null;

            localDataStore.SetDataStore(rlinfo);
        }

        /// <summary>
        /// Fills the reservation, payment and business-button area of the entity. The status and
        /// settlement codes are computed once here and passed to every helper, so the helpers all
        /// judge the same state.
        /// </summary>
        private void CreateReservationBusinessButtonePaymentReceiptInfoArea(QRTicketDetailsPageEntity aEntity, DtaNadtil aDtaNadtil)
        {
            // The choice number from the screen arguments selects which choice's status and
            // settlement are checked.
            int kiboNo = GetArgsKiboNo();

            var checkStatus = Functions.CheckStatus(aDtaNadtil, kiboNo);
            var checkSettlement = Functions.GetSettlementStatus(localDataStore.GetDataStore<DtaNadtil>(), kiboNo);

            aEntity.ReservationOrReceptionNumText = GetReservationOrReceptionNumText(aDtaNadtil);
            aEntity.ReservedStatusText = GetReservedStatusText(aDtaNadtil, checkStatus);

            // The caution text (comment "020027") is shown only for a ticket bought as an addition
            // to an earlier purchase, that is, when BeforeBuyingPnrRef is set.
            aEntity.AdditionalPurchaseTicketCautionText = !string.IsNullOrEmpty(aDtaNadtil.BeforeBuyingPnrRef)
                ? localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020027")
                : string.Empty;

            GetPaymentInfo(aEntity, aDtaNadtil, checkSettlement);

            var creditCardChangeOrSettlementInfo = GetReservationsCreditCardChangeOrSettlementInfo(aDtaNadtil, checkStatus, checkSettlement);
            // The result selects exactly one of three mutually exclusive states: a card button
            // with its label, the reservation-change button, or neither.
            switch (creditCardChangeOrSettlementInfo)
            {
                // Either credit-card label shows the card button with that text and hides the
                // reservation-change button.
                case FORMAT_STR_CHANGE_CREDIT_CARD:
                    aEntity.CreditCardChangeOrSettlementButtonText = FORMAT_STR_CHANGE_CREDIT_CARD;
                    aEntity.IsVisibleReservationsChangeButton = false;
                    break;
                case FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE:
                    aEntity.CreditCardChangeOrSettlementButtonText = FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE;
                    aEntity.IsVisibleReservationsChangeButton = false;
                    break;
                // Reservation change is shown as its own button, so the card button text is
                // cleared.
                case FORMAT_STR_CHANGE_RESERVATION:
                    aEntity.IsVisibleReservationsChangeButton = true;
                    aEntity.CreditCardChangeOrSettlementButtonText = string.Empty;
                    break;
                default:
                    aEntity.IsVisibleReservationsChangeButton = false;
                    aEntity.CreditCardChangeOrSettlementButtonText = string.Empty;
                    break;
            }

            // An empty string here means neither refund nor cancellation is offered.
            aEntity.RefundOrReservationsCancelButtonText = GetRefundOrReservationsCancelInfo(aDtaNadtil, checkSettlement);

            // ★1 && ★2:払戻・取消ボタンに渡すデータを作成

            //IsVisibleAdditionalPurchaseTicketButton：バイパス付き乗車券購入ボタン表示判断
            aEntity.IsVisibleAdditionalPurchaseTicketButton = IsVisibleAdditionalPurchaseTicketButton(aDtaNadtil, checkStatus, checkSettlement);
            //IsVisibleQRTicketDistributeButton：QR乗車券配信ボタン表示判断
            aEntity.IsVisibleQRTicketDistributeButton = IsVisibleQRTicketDistributeButton(aDtaNadtil, checkStatus, checkSettlement);

            // 運送情報の表示
            aEntity.IsVisibleHopeTab = IsShowHopeTab(aEntity, aDtaNadtil);

            // Both notices are reset first so that only the status checked below can turn one on.
            aEntity.SuspensionInformationIsVisible = false;
            aEntity.DelayInformationIsVisible = false;

            // A null YusoJhohenKahi counts as false, so no transport notice is shown.
            if (aDtaNadtil.YusoJhohenKahi.GetValueOrDefault())
            {
                // Status "1" shows the suspension notice and "2" the delay notice; any other
                // status shows neither.
                if (aDtaNadtil.YusoStatus == "1")
                {
                    aEntity.SuspensionInformationIsVisible = true;
                    aEntity.SuspensionInformationBoldText = FORMAT_STR_SUSPENSION_INFORMATION_BOLD;
                    aEntity.SuspensionInInformationText = FORMAT_STR_YUSO_INFORMATION_NONE;
                }
                else if (aDtaNadtil.YusoStatus == "2")
                {
                    aEntity.DelayInformationIsVisible = true;
                    aEntity.DelayInformationBoldText = FORMAT_STR_DELAY_INFORMATION_BOLD;
                    aEntity.DelayInformationText = FORMAT_STR_YUSO_INFORMATION_NONE;
                }
            }
        }

        /// <summary>
        /// Chooses whether the header shows the reception number or the reservation number.
        /// </summary>
        private string GetReservationOrReceptionNumText(DtaNadtil aDtaNadtil)
        {
            // Kind "1" always shows the reception number. Kind "3" shows it only when both the PNR
            // and the reservation number are empty.
            if (aDtaNadtil.YoyakujtKbn == "1" ||
               (aDtaNadtil.YoyakujtKbn == "3" &&
                    string.IsNullOrEmpty(aDtaNadtil.PnrRef) &&
                    string.IsNullOrEmpty(aDtaNadtil.YoyakuNo)))
            {
                return string.Format(FORMAT_STR_RECEPTION, aDtaNadtil.JiukeNo);
            }
            else if (aDtaNadtil.YoyakujtKbn == "5" &&
                     !string.IsNullOrEmpty(aDtaNadtil.JiukeNo))
            {
                // Kind "5" shows the reception number only when it is non-empty; with an empty one
                // it falls to the reservation number below.
                return string.Format(FORMAT_STR_RECEPTION, aDtaNadtil.JiukeNo);
            }
            else
            {
                // Every other case, for example kind "3" with a PNR, shows the reservation number.
                return string.Format(FORMAT_STR_RESERVATION, aDtaNadtil.YoyakuNo);
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins, so the payment flag overrides the status
        /// codes.
        /// </summary>
        private string GetReservedStatusText(DtaNadtil aDtaNadtil, string aCheckStatus)
        {
            // Only the first payment entry is checked; a null or empty payment array skips this
            // rule.
            if (aDtaNadtil.Payments?.Length > 0 && aDtaNadtil.Payments[0].GsWebOpFlg)
            {
                return FORMAT_STR_STATUS_NOT_CHANGE;
            }

            // Status codes A, B and C show no status text at all.
            if (aCheckStatus == "A" || aCheckStatus == "B" || aCheckStatus == "C")
            {
                return string.Empty;
            }

            if (aDtaNadtil.YoyakujtKbn == "1")
            {
                return FORMAT_STR_STATUS_ADVANCE_RECEPTION;
            }
            else if (aDtaNadtil.YoyakujtKbn == "3")
            {
                // Kind "3" inserts the referenced choice number into the text, for example
                // SansyKiboNo 2 gives the prompt to check choice 2.
                return string.Format(FORMAT_STR_STATUS_PLEASE_CHECK_RESERVATION, aDtaNadtil.SansyKiboNo);
            }
            else if (aDtaNadtil.YoyakujtKbn == "5")
            {
                return FORMAT_STR_STATUS_NOT_RESERVATION;
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets the payment-deadline fields on the entity only; for kinds "1" and "5", or any
        /// settlement code other than "0" and "1", nothing is changed.
        /// </summary>
        private void GetPaymentInfo(QRTicketDetailsPageEntity aEntity, DtaNadtil aDtaNadtil, string aCheckSettlement)
        {
            if (aDtaNadtil.YoyakujtKbn == "1" || aDtaNadtil.YoyakujtKbn == "5")
            {
                return;
            }

            // Settlement "0" shows an enabled deadline; "1" shows it but leaves the enabled flag
            // as it was.
            if (aCheckSettlement == "0" || aCheckSettlement == "1")
            {
                if (aCheckSettlement == "0")
                {
                    aEntity.PaymentExpirationDateIsEnabled = true;
                }

                aEntity.IsVisiblePaymentExpirationDate = true;
                // The deadline comes from the payment whose choice number equals the current
                // argument choice.
                aEntity.PaymentExpirationDate = Functions.StringToDateTime(aDtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == GetArgsKiboNo()).PaymentDeadline);
            }
        }

        /// <summary>
        /// Returns the label for the card or reservation-change button, or an empty string when
        /// neither applies. Checks run in order and the first decisive one returns.
        /// </summary>
        private string GetReservationsCreditCardChangeOrSettlementInfo(DtaNadtil aDtaNadtil, string aCheckStatus, string aCheckSettlement)
        {
            // ★1：決済変更ボタンに渡すデータを作成
            if (aCheckStatus == "A" || aCheckStatus == "B" || aCheckStatus == "C")
            {
                return string.Empty;
            }

            // Tickets bought as an addition to an earlier purchase never get a change or card
            // button.
            if (!string.IsNullOrEmpty(aDtaNadtil.BeforeBuyingPnrRef))
                return string.Empty;

            // Kinds "1" and "5" skip the validity-time check; every other kind with a result of
            // "0" gets no button.
            if (!(aDtaNadtil.YoyakujtKbn == "1" || aDtaNadtil.YoyakujtKbn == "5"))
            {
                var judgementResult = SubFunction.BizComParts57_CheckvalidTimeForTickets
                    (localDataStore, aDtaNadtil, localDataStore.GetDataStore<DtaSVDate>().SvDate);

                // Comparing via ToString accepts the result whatever its type, as long as it
                // prints as "0".
                if (judgementResult.ToString() == "0")
                {
                    return string.Empty;
                }
            }

            // With QR authentication data present, a result of "0" decides the outcome by itself;
            // any other result falls through to the general check below.
            if (aDtaNadtil.QrNinshoKanri != null)
            {
                var qrResult = SubFunction.BizComParts54_ChangeAvailabilityDecisionAfterUseStart(localDataStore, aDtaNadtil, localDataStore.GetDataStore<DtaSVDate>().SvDate);

                if (qrResult == "0")
                {
                    if (aDtaNadtil.YusoJhohenKahi == true)
                    {
                        return FORMAT_STR_CHANGE_RESERVATION;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            // The general check takes the server date and the choice number; "1" or "2" lead
            // toward reservation change, "3" toward a card action.
            var result = Functions.CheckChangeable(
                localDataStore
                , aDtaNadtil
                , localDataStore.GetDataStore<DtaSVDate>().SvDate
                , GetArgsKiboNo()
                , localDataStore.GetDataStore<DtaTAMilt>());

            // Change is allowed only when settlement is "2" or "3"; for example result "1" with
            // settlement "0" ends with an empty string.
            if (result == "1" || result == "2")
            {
                if (aCheckSettlement == "2" || aCheckSettlement == "3")
                {
                    return FORMAT_STR_CHANGE_RESERVATION;
                }
            }
            else if (result == "3")
            {
                // For result "3" with settlement "0", kind "1" gets the plain card-change label
                // and any other kind, for example "3", gets the settle-and-change label.
                if (aCheckSettlement == "0")
                {
                    if (aDtaNadtil.YoyakujtKbn == "1")
                    {
                        return FORMAT_STR_CHANGE_CREDIT_CARD;
                    }
                    else
                    {
                        return FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the refund label, the cancel label or an empty string. Refund is checked first,
        /// so when both would apply, refund wins.
        /// </summary>
        private string GetRefundOrReservationsCancelInfo(DtaNadtil aDtaNadtil, string aCheckSettlement)
        {
            // ★2：払戻・取消ボタンに渡すデータを作成
            if (!string.IsNullOrEmpty(aDtaNadtil.BeforeBuyingPnrRef))
                return string.Empty;

            int kiboNo = GetArgsKiboNo();

            // Refund needs a check result of "1" and settlement "2" or "3".
            if (Functions.CheckRefund(
                 aDtaNadtil
                , localDataStore.GetDataStore<DtaSVDate>().SvDate
                , kiboNo
                , localDataStore.GetDataStore<DtaTAMilt>()) == "1")
            {
                if (aCheckSettlement == "2" || aCheckSettlement == "3")
                {
                    return FORMAT_STR_REFUND;
                }
            }

            // Cancellation is checked only when refund did not return.
            var checkCancel = Functions.CheckCancel(
                  localDataStore
                , aDtaNadtil
                , localDataStore.GetDataStore<DtaSVDate>().SvDate
                , kiboNo
                , localDataStore.GetDataStore<DtaTAMilt>());

            // Kind "1" may cancel whatever the settlement code.
            if (checkCancel == "1" && aDtaNadtil.YoyakujtKbn == "1")
            {
                return FORMAT_STR_CANCEL;
            }
            else if (checkCancel == "1" && aCheckSettlement == "0" && aDtaNadtil.YoyakujtKbn == "3")
            {
                // Kind "3" may cancel only while settlement is "0"; other kinds never get the
                // cancel label.
                return FORMAT_STR_CANCEL;
            }

            return string.Empty;
        }

        #endregion



    }

}

#endregion
