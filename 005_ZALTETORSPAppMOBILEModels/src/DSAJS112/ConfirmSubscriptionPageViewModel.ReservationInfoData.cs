/*
 * Fills records in the local data store that the confirmation screen needs: the DtaRLInfo request
 * parameters, the DtaOKKchk check data, the screen record, the DtuRuser flags and an operation log
 * in DtcIfdata. Most methods read a record with GetDataStore, overwrite some of its fields from
 * other stored records, and write it back with SetDataStore, so a change is only stored after that
 * final call. Which fields are set depends on ViewPageType, an op code, or values in DtaScrStt.
 * The DtaRLInfo builders fill ReceiptInfo and ReservationInfo, which SetDtcIfdataOpeLog later
 * reads for log parameters. CreateDateOfUseArray supplies the date list for the two op-code-driven
 * builders.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112;

public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
{
    /// <summary>
    /// Builds DtaOKKchk from the first route in DtaRSRute and from the favorite entry whose Id
    /// equals DtaScrStt.FavoritNo.
    /// </summary>
    private void SetDtaOKKchkToDtaRPRute()
    {
        var dtaOkkChk = this.localDataStore.GetDataStore<DtaOKKchk>();
        var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
        var dtaRsRute = this.localDataStore.GetDataStore<DtaRSRute>();
        // First() throws when RouteInfos is empty; the ?. below only guards a null first element.
        var routeInfo = dtaRsRute.RouteInfos.First();
        // Takes the first ex-ticket whose OtokyuSyoKbn is "1" or "2"; if none matches, or
        // routeInfo is null, Ryowari becomes null.
        var rsRuteExTicket =
            routeInfo
                ?.ExTickets
                .FirstOrDefault(x => x.OtokyuSyoKbn == "1" || x.OtokyuSyoKbn == "2");

        dtaOkkChk.Ryowari = rsRuteExTicket?.OtokyuSyoKbn;
        // Adults plus children, e.g. 2 adults and 1 child give 3, and the same count becomes
        // MaxCnt.
        dtaOkkChk.OtokyuKaiinNoCnt =
            dtaRsRute.NumOfPassengers.AdultCnt + dtaRsRute.NumOfPassengers.ChildCnt;
        // Null when the first route has no Sections or an empty Sections list.
        dtaOkkChk.Jousyayymmdd = dtaRsRute.RouteInfos.First().Sections?.FirstOrDefault()?.DepartYYMMDD;
        dtaOkkChk.MaxCnt = dtaOkkChk.OtokyuKaiinNoCnt;
        // OpCode is reset to null on each call, so a value from an earlier run is not carried
        // over.
        dtaOkkChk.OpCode = null;

        // favoriteData is null when no favorite has a matching Id.
        var favoriteData =
            this.localDataStore
                .GetDataStore<DtuSdfvrt>()
                .FavoriteDatas
                .FirstOrDefault(x => x.Id == dtaScrStt.FavoritNo);

        var otokyuKaiinNos = new List<OKKchkOtokyuKaiinNo>();
        // The property names are read in list order, so the order of OtokyuKaiinNos follows
        // DtuSdfvrtOtokyuNoPropertyNameList.
        foreach (var propName in this.DtuSdfvrtOtokyuNoPropertyNameList)
        {
            // Reads the named property of FavoriteData by reflection; a non-string value also
            // yields null through the as cast.
            var otokyuKaiinNo = typeof(FavoriteData).GetProperty(propName).GetValue(favoriteData) as string;

            // Collection stops at the first null or empty value, so later values are dropped:
            // values "A", "", "C" give only "A".
            if (string.IsNullOrEmpty(otokyuKaiinNo))
                break;

            otokyuKaiinNos.Add(new OKKchkOtokyuKaiinNo()
            {
                OtokyuKaiinNo = otokyuKaiinNo
            });
        }

        // The whole array is replaced, so numbers from an earlier call do not remain.
        dtaOkkChk.OtokyuKaiinNos = otokyuKaiinNos.ToArray();

        this.localDataStore.SetDataStore(dtaOkkChk);
    }

    /// <summary>
    /// Call APIのパラメータで使用するDTARLINFOを作成する　予約変更(操作コード不決定
    /// </summary>
    /// <param name="opCode">操作コード</param>
    private void SetDtaRLInfoByCallApiYoyakuChange(string opCode)
    {
        // Only OpCode and DateOfUseInfo change; the other fields keep whatever the stored
        // DtaRLInfo already held.
        var dtaRLInfo = this.localDataStore.GetDataStore<DtaRLInfo>();
        dtaRLInfo.OpCode = opCode;
        // CreateDateOfUseArray returns null for op codes it does not handle, which then leaves
        // DateOfUseInfo null.
        dtaRLInfo.DateOfUseInfo = CreateDateOfUseArray(opCode);

        this.localDataStore.SetDataStore(dtaRLInfo);
    }


    /// <summary>
    /// 払戻し（払戻し済み）でのDTARLINFO作成
    /// </summary>
    private void SetDtaRLInfoByAfterCallApiHaraimodoshi()
    {
        // The stored DtaRLInfo is replaced as a whole by the result of DeepCopy on
        // DtaRRInfo.Rrinfo, so fields set on the previous DtaRLInfo are discarded.
        this.localDataStore.SetDataStore(this.localDataStore.GetDataStore<DtaRRInfo>().Rrinfo.DeepCopy<DtaRLInfo>());
    }

    /// <summary>
    /// Call APIのパラメータ生成部
    /// </summary>
    private void SetDtaRLInfoByCallApiHaraimodoshi()
    {
        var dtaRLInfo = this.localDataStore.GetDataStore<DtaRLInfo>();

        var nadtil = this.localDataStore.GetDataStore<DtaNadtil>();

        // If YoyakujyunNo holds no value, .Value throws InvalidOperationException before anything
        // is stored.
        dtaRLInfo.ReservationInfo = new ReservationInfo()
        {
            ReservedNumber = nadtil.YoyakuNo,
            PnrReference = nadtil.PnrRef,
            OrderOfReserved = nadtil.YoyakujyunNo!.Value
        };

        // OpCode must be set before the next line, because CreateDateOfUseArray switches on it;
        // with this code the dates come from DtaNadtil.Reservations.
        dtaRLInfo.OpCode = DTARLINFO_OPCODE_HARAIMODOSHI;
        dtaRLInfo.DateOfUseInfo = this.CreateDateOfUseArray(dtaRLInfo.OpCode);

        this.localDataStore.SetDataStore(dtaRLInfo);
    }


    /// <summary>
    /// DTARLInfoに値をセットする 確認内容押下時
    /// </summary>
    private void SetDtaRLInfoBtnConfirmContentClick()
    {
        var dtaRLInfo = this.localDataStore.GetDataStore<DtaRLInfo>();
        var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
        var nadtil = this.localDataStore.GetDataStore<DtaNadtil>();

        // Only these three page types change ReceiptInfo; for any other type the record is written
        // back unchanged.
        switch (this.ViewPageType)
        {
            // 清算
            case ViewPageType.liquidation:
                // If ReservationKbn matches neither constant, ReceiptInfo keeps its previous
                // value.
                if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_ADVANCE_RESERVATION)
                {
                    // 清算予約記号に事前軽券で受け付けた清算記号を格納
                    dtaRLInfo.ReceiptInfo = new ReceiptInfo[]
                    {
                        new ReceiptInfo()
                        {
                            ReservedInAdvanceNumber = nadtil.JiukeNo
                        }
                    };
                }
                else if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NIGHT_RESERVATION)
                {
                    // 清算予約記号に未来日軽券で受け付けた清算記号を格納
                    dtaRLInfo.ReceiptInfo = new ReceiptInfo[]
                    {
                        new ReceiptInfo()
                        {
                            ReservedInNightyNumber = nadtil.YaukeNo
                        }
                    };
                }

                break;
            // 事前可視化無券
            case ViewPageType.AdvanceTicketless:
                // One ReceiptInfo per comma-separated value, e.g. "a,b" gives two entries; an
                // empty string gives one entry with an empty DateOfUse, and a null SelectRideDate
                // throws.
                dtaRLInfo.ReceiptInfo = dtaScrStt
                    .SelectRideDate
                    .Split(',')
                    .Select(x => new ReceiptInfo()
                        {
                            DateOfUse = x
                        }).ToArray()
                    ;

                break;

            // クレジット支払い時の事前可視化無券
            case ViewPageType.CreditAdvanceTicketless:
                // Only reservations with UkeJt "01" and KessaiKbn "2" are kept, so no match gives
                // an empty array; Substring(0,8) throws if DateTimeOfUse is shorter than eight
                // characters.
                dtaRLInfo.ReceiptInfo = this.localDataStore.GetDataStore<DtaTAMilt>()
                    .Reservations
                    .Where(x => x.UkeJt == "01"
                                && x.KessaiKbn == "2")
                    .Select(x => new ReceiptInfo()
                    {
                        ReservedInAdvanceNumber = x.JiukeNo,
                        DateOfUse = x.DateTimeOfUse.Substring(0,8)
                    })
                    .ToArray();
                break;
        }

        this.localDataStore.SetDataStore(dtaRLInfo);
    }



    /// <summary>
    /// Call APIのパラメータで使用するDTARLINFOの利用日セットする
    /// </summary>
    /// <param name="opCode">操作コード</param>
    private DateOfUseInfo[] CreateDateOfUseArray(string opCode)
    {
        // Stays null for any op code not listed below.
        DateOfUseInfo[]? ret = null;
        switch (opCode)
        {
            // 予約変更の片道
            case DTARLINFO_OPCODE_RIDE_CHANGE_YOYAKU_REGIST_KATAMICHI:
                // 予約変更の往復
            case DTARLINFO_OPCODE_RIDE_CHANGE_YOYAKU_REGIST_OFUKU:
                // One DateOfUseInfo per route, in route order, taken from each route's
                // DepartYYMMDD.
                ret = this.localDataStore.GetDataStore<DtaRSRute>()
                    .RouteInfos.Select(x => new DateOfUseInfo()
                    {
                        DateOfUse = x.DepartYYMMDD
                    }).ToArray();
                break;
            case DTARLINFO_OPCODE_HARAIMODOSHI:
                // 座席返却の片道
            case DTARLINFO_OPCODE_RIDE_CHANGE_SEAT_POS_CHANGE_KATAMICHI:
                // 座席返却の往復
            case DTARLINFO_OPCODE_RIDE_CHANGE_SEAT_POS_CHANGE_OFUKU:
                // One DateOfUseInfo per reservation, using the first eight characters of
                // DateTimeOfUse.
                ret = this.localDataStore.GetDataStore<DtaNadtil>()
                    .Reservations.Select(x => new DateOfUseInfo()
                    {
                        DateOfUse = x.DateTimeOfUse.Substring(0,8)
                    }).ToArray();
                break;

        }

        return ret;
    }


    /// <summary>
    /// 確認完了画面遷移前（割込み乗車）のDTARLINFOを組み立て
    /// </summary>
    public void SetDtaRLInfoByAfterCallApi411()
    {
        // Replaces ReceiptInfo with a single entry built from the stored DtaSokiRsRst result; only
        // element [0] of each array is used, and an empty array throws IndexOutOfRangeException.
        var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
        var dtaSokiRsRst = localDataStore.GetDataStore<DtaSokiRsRst>();

        var rosenInfo = dtaSokiRsRst.KoteiTaniInfo.SectionInfo.RosenInfoArray[0];
        var uketsukeBangoInfo = dtaSokiRsRst.UketsukeBangoKanrenInfoArray[0];
        var yoyakuInfo = dtaSokiRsRst.YoyakuKanrenInfo;

        // D2 pads month and day to two digits, e.g. month 3 and day 7 become "03" and "07", while
        // the year is written as it is.
        dtaRLInfo.ReceiptInfo = new[]
        {
            new ReceiptInfo()
            {
                ReceiptNumber = uketsukeBangoInfo.UkeNo,
                ReservedNumber = yoyakuInfo.YoyakuNo,
                PnrReference = yoyakuInfo.PnrRef,
                OrderOfReserved = yoyakuInfo.YoyakujyunNo,
                DateOfUse = $"{rosenInfo.JoshaYy}{rosenInfo.JoshaMm:D2}{rosenInfo.JoshaDd:D2}"
            }
        };

        localDataStore.SetDataStore(dtaRLInfo);
    }


    /// <summary>
    /// 確認完了画面遷移前（乗車変更）のDTARLINFOを組み立て
    /// </summary>
    public void SetDtaRLInfoByAfterCallApi412()
    {
        // Same steps as SetDtaRLInfoByAfterCallApi411, but reading DtaSokiRsChgRst, so the two
        // must stay in step if ReceiptInfo changes shape.
        var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
        var dtaSokiRsChgRst = localDataStore.GetDataStore<DtaSokiRsChgRst>();

        var rosenInfo = dtaSokiRsChgRst.KoteiTaniInfo.SectionInfo.RosenInfoArray[0];
        var uketsukeBangoInfo = dtaSokiRsChgRst.UketsukeBangoKanrenInfoArray[0];
        var yoyakuInfo = dtaSokiRsChgRst.YoyakuKanrenInfo;

        dtaRLInfo.ReceiptInfo = new[]
        {
            new ReceiptInfo()
            {
                ReceiptNumber = uketsukeBangoInfo.UkeNo,
                ReservedNumber = yoyakuInfo.YoyakuNo,
                PnrReference = yoyakuInfo.PnrRef,
                OrderOfReserved = yoyakuInfo.YoyakujyunNo,
                DateOfUse = $"{rosenInfo.JoshaYy}{rosenInfo.JoshaMm:D2}{rosenInfo.JoshaDd:D2}"
            }
        };

        localDataStore.SetDataStore(dtaRLInfo);
    }


    /// <summary>
    /// DTAスクリーン情報を設定する
    /// </summary>
    private void SetDtaScreen()
    {
        // Records the screen this one was reached from and sets IfExecSscreenId to this screen's
        // id.
        var dtaScreen = this.localDataStore.GetDataStore<DtaScreen>();

        dtaScreen.PrevScreenId = this.localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
        dtaScreen.IfExecSscreenId = ScreenConstant.SCR_ID_DSAJS112;

        this.localDataStore.SetDataStore(dtaScreen);
    }


    // DTURUSER取得要否情報保存
    public void SetDtuRuser()
    {
        // Sets all six Yohi flags to CommonConstants.STRING_ONE; other DtuRuser fields are left as
        // stored.
        var dtuRuser = this.localDataStore.GetDataStore<DtuRuser>();
        dtuRuser.IcYohi = CommonConstants.STRING_ONE;
        dtuRuser.CsYohi = CommonConstants.STRING_ONE;
        dtuRuser.WariYohi = CommonConstants.STRING_ONE;
        dtuRuser.MailYohi = CommonConstants.STRING_ONE;
        dtuRuser.KihonYohi = CommonConstants.STRING_ONE;
        dtuRuser.PointzandakaYohi = CommonConstants.STRING_ONE;

        this.localDataStore.SetDataStore(dtuRuser);
    }



    /// <summary>
    /// 操作ログ(TEL_APP/OperationLog)を作成する
    /// </summary>
    public void SetDtcIfdataOpeLog(int aEventIndex)
    {
        // aEventIndex picks the next screen and also indexes _opeLogBtnName and
        // _opeLogParameter01, so it must be a valid index into both arrays.
        var dtcIfdata = this.localDataStore.GetDataStore<DtcIfdata>();
        var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
        var operationLog = new OperationLog();

        // Local time, formatted with milliseconds.
        operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
        operationLog.PrevScreenName = dtaScrStt.TransitionParent;    //親スクリーン設定で双方向対応
        operationLog.ScreenName = ScreenConstant.SCR_ID_DSAJS112;

        // For an index other than 0 or 1, NextScreenName is left unset.
        switch (aEventIndex)
        {
            case 0:
                //OK時
                operationLog.NextScreenName = ScreenConstant.SCR_ID_DSAJS113;
                break;
            // If OperationMode matches none of the listed constants, NextScreenName stays unset;
            // for the favorite mode, IsSettingQuickSeniIdDSAJS005 chooses between DSAJS005 and
            // DSAJS401.
            case 1:
                //OK以外
                if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION
                    || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_TICKETLESS_ADVANCE_RESERVATION
                    || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_USE_POINT)
                {
                    //座席利用、座席返却、立席受取
                    operationLog.NextScreenName = ScreenConstant.SCR_ID_DSAJS102;
                }
                else if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE)
                {
                    //ＪＥＸ以外の列車乗車
                    operationLog.NextScreenName = IsSettingQuickSeniIdDSAJS005() ? ScreenConstant.SCR_ID_DSAJS005 : ScreenConstant.SCR_ID_DSAJS401;
                }
                else if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE
                         || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY)
                {
                    //乗車変更、片道乗車/往復乗車
                    operationLog.NextScreenName = ScreenConstant.SCR_ID_DSAJS201;
                }

                break;
        }

        operationLog.OperationName = this._opeLogBtnName[aEventIndex];
        operationLog.Param01 = this._opeLogParameter01[aEventIndex];
        operationLog.Param02 = dtaScrStt.OperationMode;
        operationLog.Param03 = dtaScrStt.ReservationKbn;
        operationLog.Param04 = dtaScrStt.BusinessKbn;
        operationLog.Param05 = dtaScrStt.OrderHope;
        operationLog.Param06 = dtaScrStt.RoundTripKbn;

        // All five records are fetched whatever the page type; each case below reads only the ones
        // it needs.
        var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
        var nadtil = localDataStore.GetDataStore<DtaNadtil>();
        var pyDtil = localDataStore.GetDataStore<DtaPYDtil>();
        var sokiRsRst = localDataStore.GetDataStore<DtaSokiRsRst>();
        var sokiRsChgRst = localDataStore.GetDataStore<DtaSokiRsChgRst>();

        // Page types not listed here leave Param07 to Param15 unset.
        switch (this.ViewPageType)
        {
            // 予約_通常枠
            case ViewPageType.NormalEntry:
            // 予約_きっぷレス予約
            case ViewPageType.QuickReservation:
            // 予約_無料きっぷ引替
            case ViewPageType.FreeTicket:
            // 予約_乗車変更
            case ViewPageType.RideChangeDatetime:
            // 予約_乗車変更：（復路のみ）
            case ViewPageType.RideChangeDatetimeFukuroOnly:
            // 予約_座席変更
            case ViewPageType.RideChangeSeat:
            // 予約_座席変更_きっぷレス
            case ViewPageType.RideChangeSeatQuick:
            // 予約_早特乗車変更_座席利用
            case ViewPageType.EarlyRideChangeSeatZawariAfter:
                {
                    // Relies on ReceiptInfo and ReservationInfo already being filled in DtaRLInfo;
                    // First() throws if ReceiptInfo is empty.
                    var receiptInfo = dtaRLInfo.ReceiptInfo.First();
                    var reservationInfo = dtaRLInfo.ReservationInfo;

                    operationLog.Param07 = receiptInfo.ReceiptNumber;
                    operationLog.Param08 = string.Empty;
                    operationLog.Param09 = string.Empty;
                    operationLog.Param10 = string.Empty;
                    operationLog.Param11 = reservationInfo.ReservedNumber;
                    operationLog.Param12 = reservationInfo.PnrReference;
                    operationLog.Param13 = reservationInfo.OrderOfReserved.ToString();
                    operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber;
                    operationLog.Param15 = receiptInfo.ReservedInNightyNumber;
                }
                break;
            // 予約_早特予約
            case ViewPageType.EarlyReservation:
                {
                    // Reads the same DtaSokiRsRst result that SetDtaRLInfoByAfterCallApi411 uses,
                    // so an empty UketsukeBangoKanrenInfoArray throws here too.
                    var uketsukeBangoInfo = sokiRsRst.UketsukeBangoKanrenInfoArray[0];
                    var yoyakuInfo = sokiRsRst.YoyakuKanrenInfo;

                    operationLog.Param07 = uketsukeBangoInfo.UkeNo;
                    operationLog.Param08 = string.Empty;
                    operationLog.Param09 = string.Empty;
                    operationLog.Param10 = string.Empty;
                    operationLog.Param11 = yoyakuInfo.YoyakuNo;
                    operationLog.Param12 = yoyakuInfo.PnrRef;
                    operationLog.Param13 = yoyakuInfo.YoyakujyunNo.ToString();
                    operationLog.Param14 = string.Empty;
                    operationLog.Param15 = string.Empty;
                }
                break;
            // 予約_早特乗車変更_座席指定なし
            case ViewPageType.EarlyRideChangeDatetimeZawariBefore:
            // 予約_早特乗車変更_座席利用_割込み乗車
            case ViewPageType.EarlyRideChangeDatetimeZawariAfter:
                {
                    // Reads the DtaSokiRsChgRst result that SetDtaRLInfoByAfterCallApi412 also
                    // uses.
                    var uketsukeBangoInfo = sokiRsChgRst.UketsukeBangoKanrenInfoArray[0];
                    var yoyakuInfo = sokiRsChgRst.YoyakuKanrenInfo;

                    operationLog.Param07 = uketsukeBangoInfo.UkeNo;
                    operationLog.Param08 = string.Empty;
                    operationLog.Param09 = string.Empty;
                    operationLog.Param10 = string.Empty;
                    operationLog.Param11 = yoyakuInfo.YoyakuNo;
                    operationLog.Param12 = yoyakuInfo.PnrRef;
                    operationLog.Param13 = yoyakuInfo.YoyakujyunNo.ToString();
                    operationLog.Param14 = string.Empty;
                    operationLog.Param15 = string.Empty;
                }
                break;
            // 受付_事前受取
            case ViewPageType.AdvanceReception:
                {
                    // First() throws if ReceiptInfo is empty.
                    var receiptInfo = dtaRLInfo.ReceiptInfo.First();

                    operationLog.Param07 = string.Empty;
                    // A null Receipts gives null, but a non-null list without a Kibo 1 entry makes
                    // First throw; Param09 and Param10 instead fall back to an empty string.
                    operationLog.Param08 = pyDtil.Receipts?.First(x => x.Kibo == 1).UkeNo;
                    operationLog.Param09 = pyDtil.Receipts?.FirstOrDefault(x => x.Kibo == 2)?.UkeNo ?? string.Empty;
                    operationLog.Param10 = pyDtil.Receipts?.FirstOrDefault(x => x.Kibo == 3)?.UkeNo ?? string.Empty;
                    operationLog.Param11 = string.Empty;
                    operationLog.Param12 = string.Empty;
                    operationLog.Param13 = string.Empty;
                    operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber;
                    operationLog.Param15 = receiptInfo.ReservedInNightyNumber;
                }
                break;
            // 事前可視化無券
            case ViewPageType.AdvanceTicketless:
                {
                    // This page type logs no receipt or reservation values, so Param07 to Param15
                    // are all empty strings.
                    operationLog.Param07 = string.Empty;
                    operationLog.Param08 = string.Empty;
                    operationLog.Param09 = string.Empty;
                    operationLog.Param10 = string.Empty;
                    operationLog.Param11 = string.Empty;
                    operationLog.Param12 = string.Empty;
                    operationLog.Param13 = string.Empty;
                    operationLog.Param14 = string.Empty;
                    operationLog.Param15 = string.Empty;
                }
                break;
            // 受付_夜間受取
            case ViewPageType.NightReception:
                {
                    // First() throws if ReceiptInfo is empty; the receipt number goes to Param08
                    // rather than Param07.
                    var receiptInfo = dtaRLInfo.ReceiptInfo.First();

                    operationLog.Param07 = string.Empty;
                    operationLog.Param08 = receiptInfo.ReceiptNumber;
                    operationLog.Param09 = string.Empty;
                    operationLog.Param10 = string.Empty;
                    operationLog.Param11 = string.Empty;
                    operationLog.Param12 = string.Empty;
                    operationLog.Param13 = string.Empty;
                    operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber;
                    operationLog.Param15 = receiptInfo.ReservedInNightyNumber;
                }
                break;
            // 受付_清算
            // 事前予約
            // 予約未来日
            // 払戻し
            // 取消し_事前受取
            // 取消し_事前可視化無券
            // 取消し_夜間受取
            // 取消し_未清算
            // 早特返金_座席指定なし
            case ViewPageType.liquidation:
            case ViewPageType.CreditAdvanceReception:
            case ViewPageType.CreditAdvanceTicketless: // クレジット支払いの事前可視化無券
            case ViewPageType.CreditNightReception:
            case ViewPageType.Refund:
            case ViewPageType.CancelAdvanceReception:
            case ViewPageType.CancelAdvanceTicketless:
            case ViewPageType.CancelNightReception:
            case ViewPageType.CancelUnliquidated:
            case ViewPageType.EarlyRefundZawariBefore:
            case ViewPageType.EarlyRefundZawariAfter:
                {
                    operationLog.Param07 = string.Empty;
                    // These page types take every value from DtaNadtil rather than from DtaRLInfo.
                    operationLog.Param08 = nadtil.UkeNo1;
                    operationLog.Param09 = nadtil.UkeNo2;
                    operationLog.Param10 = nadtil.UkeNo3;
                    operationLog.Param11 = nadtil.YoyakuNo;
                    operationLog.Param12 = nadtil.PnrRef;
                    // Convert.ToString turns a null value into an empty string instead of
                    // throwing.
                    operationLog.Param13 = Convert.ToString(nadtil.YoyakujyunNo);
                    operationLog.Param14 = nadtil.JiukeNo;
                    operationLog.Param15 = nadtil.YaukeNo;
                }
                break;
        }
        // Param16 is always empty, whatever the page type.
        operationLog.Param16 = string.Empty;

        // The new log replaces any OperationLog already held in DtcIfdata.
        dtcIfdata.OperationLog = operationLog;

        this.localDataStore.SetDataStore(dtcIfdata);
    }
}
