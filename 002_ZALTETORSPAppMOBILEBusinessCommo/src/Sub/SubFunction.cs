/*
 * Prepares and applies master-data sync, marks the first notice as read before a server call, and
 * decides whether a QR ticket or changes after use start are allowed, all through a shared local
 * data store. Master sync runs in two steps over the same store: a Set method seeds it with a
 * date-check record and empty master holders, then the matching LocalDBSync method reads those
 * holders back and passes their lists to the local database. The CloseQr pair works the same way
 * over five master types instead of seven. The two QR and change checks return short status
 * strings, with "0" meaning no restriction.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System;
using System.Linq;
using Reservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Reservation;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;

public static partial class SubFunction
{
    // ----------------------------------------------------------
    #region local function SetMasterSyncRequiredInformation
    // ----------------------------------------------------------
    private static void SetMasterSyncRequiredInformation(ILocalDataStore alocalDataStore, ILocalDataBase alocalDataBase)
    {
        // Seeds the store for the full master sync: the date-check record comes from the local
        // database, and the seven master holders that LocalDBSync reads back are created empty.
        DtcMaktck maktckDateCheck = alocalDataBase.LocaMasterDateCheck();
        alocalDataStore.SetDataStore(maktckDateCheck);

        // These holders start with no data; LocalDBSync needs one stored holder per type, because
        // it reads DataList without a null check on the holder itself.
        DtmEkekimst dtmEkekimst = new DtmEkekimst();
        alocalDataStore.SetDataStore(dtmEkekimst);
        DtmEkrosen dtmEkrosen = new DtmEkrosen();
        alocalDataStore.SetDataStore(dtmEkrosen);
        DtmEkrknysn dtmEkrknysn = new DtmEkrknysn();
        alocalDataStore.SetDataStore(dtmEkrknysn);
        DtmDaterelation dtmDaterelation = new DtmDaterelation();
        alocalDataStore.SetDataStore(dtmDaterelation);
        DtmKiwaridisp dtmKiwaridisp = new DtmKiwaridisp();
        alocalDataStore.SetDataStore(dtmKiwaridisp);
        DtmEkekiqrinfo dtmEkekiqrinfo = new DtmEkekiqrinfo();
        alocalDataStore.SetDataStore(dtmEkekiqrinfo);
        DtmEkbuymorecandidate dtmEkbuymorecandidate = new DtmEkbuymorecandidate();
        alocalDataStore.SetDataStore(dtmEkbuymorecandidate);
    }
    #endregion
    // ----------------------------------------------------------
    #region local function SetMasterSyncRequiredInformationCloseQr
    // ----------------------------------------------------------
    private static void SetMasterSyncRequiredInformationCloseQr(ILocalDataStore alocalDataStore, ILocalDataBase alocalDataBase)
    {
        // Same seeding as SetMasterSyncRequiredInformation, but the date check comes from
        // LocaMasterDateCheckCloseQr and only five holders are stored, matching what
        // LocalDBSyncCloseQr reads.
        DtcMaktck maktckDateCheck = alocalDataBase.LocaMasterDateCheckCloseQr();
        alocalDataStore.SetDataStore(maktckDateCheck);

        // Ekekiqrinfo and Ekbuymorecandidate are left out here, so only LocalDBSync, not
        // LocalDBSyncCloseQr, can sync those two tables.
        DtmEkekimst dtmEkekimst = new DtmEkekimst();
        alocalDataStore.SetDataStore(dtmEkekimst);
        DtmEkrosen dtmEkrosen = new DtmEkrosen();
        alocalDataStore.SetDataStore(dtmEkrosen);
        DtmEkrknysn dtmEkrknysn = new DtmEkrknysn();
        alocalDataStore.SetDataStore(dtmEkrknysn);
        DtmDaterelation dtmDaterelation = new DtmDaterelation();
        alocalDataStore.SetDataStore(dtmDaterelation);
        DtmKiwaridisp dtmKiwaridisp = new DtmKiwaridisp();
        alocalDataStore.SetDataStore(dtmKiwaridisp);
    }
    #endregion
    // ----------------------------------------------------------
    #region local function LocalDBSync
    // ----------------------------------------------------------
    private static void LocalDBSync(ILocalDataStore alocalDataStore, ILocalDataBase alocalDataBase)
    {
        // Reads each of the seven holders from the store and passes its list to
        // LocaMasterDateSync, with the data type and its local table type as the generic pair; the
        // types are handled one after another in a fixed order.
        DtmEkekimst dtmEkekimst = alocalDataStore.GetDataStore<DtmEkekimst>();
        // A null DataList becomes an empty list, so the sync always gets a list and never null; a
        // non-null one is copied into a new List so the sync does not work on the holder's own
        // collection.
        var lsLocalDataEkekimst = dtmEkekimst.DataList == null ? new System.Collections.Generic.List<EkekimstData>() : new System.Collections.Generic.List<EkekimstData>(dtmEkekimst.DataList);
        alocalDataBase.LocaMasterDateSync<EkekimstData, Appekekimst>(lsLocalDataEkekimst);

        DtmEkrosen dtmEkrosen = alocalDataStore.GetDataStore<DtmEkrosen>();
        var lsLocalDataEkrosen = dtmEkrosen.DataList == null ? new System.Collections.Generic.List<EkrosenData>() : new System.Collections.Generic.List<EkrosenData>(dtmEkrosen.DataList);
        alocalDataBase.LocaMasterDateSync<EkrosenData, Appekrosen>(lsLocalDataEkrosen);

        DtmEkrknysn dtmEkrknysn = alocalDataStore.GetDataStore<DtmEkrknysn>();
        var lsLocalDataEkrknysn = dtmEkrknysn.DataList == null ? new System.Collections.Generic.List<EkrknysnData>() : new System.Collections.Generic.List<EkrknysnData>(dtmEkrknysn.DataList);
        alocalDataBase.LocaMasterDateSync<EkrknysnData, Appekrknysn>(lsLocalDataEkrknysn);

        DtmDaterelation dtmDaterelation = alocalDataStore.GetDataStore<DtmDaterelation>();
        var lsLocalDataDaterelation = dtmDaterelation.DataList == null ? new System.Collections.Generic.List<DaterelationData>() : new System.Collections.Generic.List<DaterelationData>(dtmDaterelation.DataList);
        alocalDataBase.LocaMasterDateSync<DaterelationData, Daterelation>(lsLocalDataDaterelation);

        DtmKiwaridisp dtmKiwaridisp = alocalDataStore.GetDataStore<DtmKiwaridisp>();
        var lsLocalDataKiwaridisp = dtmKiwaridisp.DataList == null ? new System.Collections.Generic.List<KiwaridispData>() : new System.Collections.Generic.List<KiwaridispData>(dtmKiwaridisp.DataList);
        alocalDataBase.LocaMasterDateSync<KiwaridispData, Kiwaridisp>(lsLocalDataKiwaridisp);

        // The last two types are synced only on this path; a store seeded by the CloseQr method
        // has no holders for them.
        DtmEkekiqrinfo dtmEkekiqrinfo = alocalDataStore.GetDataStore<DtmEkekiqrinfo>();
        var lsLocalDataEkekiqrinfo = dtmEkekiqrinfo.DataList == null ? new System.Collections.Generic.List<EkekiqrinfoData>() : new System.Collections.Generic.List<EkekiqrinfoData>(dtmEkekiqrinfo.DataList);
        alocalDataBase.LocaMasterDateSync<EkekiqrinfoData, Appekekiqrinfo>(lsLocalDataEkekiqrinfo);

        DtmEkbuymorecandidate dtmEkbuymorecandidate = alocalDataStore.GetDataStore<DtmEkbuymorecandidate>();
        var lsLocalDataEkbuymorecandidate = dtmEkbuymorecandidate.DataList == null ? new System.Collections.Generic.List<EkbuymorecandidateData>() : new System.Collections.Generic.List<EkbuymorecandidateData>(dtmEkbuymorecandidate.DataList);
        alocalDataBase.LocaMasterDateSync<EkbuymorecandidateData, Appekbuymorecandidate>(lsLocalDataEkbuymorecandidate);
    }
    #endregion
    // ----------------------------------------------------------
    #region local function LocalDBSyncCloseQr
    // ----------------------------------------------------------
    private static void LocalDBSyncCloseQr(ILocalDataStore alocalDataStore, ILocalDataBase alocalDataBase)
    {
        // CloseQr counterpart of LocalDBSync: the same null-to-empty copy and sync for the five
        // types that SetMasterSyncRequiredInformationCloseQr seeds.
        DtmEkekimst dtmEkekimst = alocalDataStore.GetDataStore<DtmEkekimst>();
        var lsLocalDataEkekimst = dtmEkekimst.DataList == null ? new System.Collections.Generic.List<EkekimstData>() : new System.Collections.Generic.List<EkekimstData>(dtmEkekimst.DataList);
        alocalDataBase.LocaMasterDateSync<EkekimstData, Appekekimst>(lsLocalDataEkekimst);

        DtmEkrosen dtmEkrosen = alocalDataStore.GetDataStore<DtmEkrosen>();
        var lsLocalDataEkrosen = dtmEkrosen.DataList == null ? new System.Collections.Generic.List<EkrosenData>() : new System.Collections.Generic.List<EkrosenData>(dtmEkrosen.DataList);
        alocalDataBase.LocaMasterDateSync<EkrosenData, Appekrosen>(lsLocalDataEkrosen);

        DtmEkrknysn dtmEkrknysn = alocalDataStore.GetDataStore<DtmEkrknysn>();
        var lsLocalDataEkrknysn = dtmEkrknysn.DataList == null ? new System.Collections.Generic.List<EkrknysnData>() : new System.Collections.Generic.List<EkrknysnData>(dtmEkrknysn.DataList);
        alocalDataBase.LocaMasterDateSync<EkrknysnData, Appekrknysn>(lsLocalDataEkrknysn);

        DtmDaterelation dtmDaterelation = alocalDataStore.GetDataStore<DtmDaterelation>();
        var lsLocalDataDaterelation = dtmDaterelation.DataList == null ? new System.Collections.Generic.List<DaterelationData>() : new System.Collections.Generic.List<DaterelationData>(dtmDaterelation.DataList);
        alocalDataBase.LocaMasterDateSync<DaterelationData, Daterelation>(lsLocalDataDaterelation);

        DtmKiwaridisp dtmKiwaridisp = alocalDataStore.GetDataStore<DtmKiwaridisp>();
        var lsLocalDataKiwaridisp = dtmKiwaridisp.DataList == null ? new System.Collections.Generic.List<KiwaridispData>() : new System.Collections.Generic.List<KiwaridispData>(dtmKiwaridisp.DataList);
        alocalDataBase.LocaMasterDateSync<KiwaridispData, Kiwaridisp>(lsLocalDataKiwaridisp);
    }
    #endregion

    // ----------------------------------------------------------
    #region BizComParts50_NormalNotificationReadProcesing
    // ----------------------------------------------------------
    public static void BizComParts50_NormalNotificationReadProcesing(ModelBase aBaseModel, Action aFunction)
    {

        // Creates the notice holder on first use, so the property writes below always have an
        // object to write to.
        if (aBaseModel.localDataStore.GetDataStore<DtuNotice>() == null)
        {
            aBaseModel.localDataStore.SetDataStore(new DtuNotice());
        }

        // 種別入力．お知らせ種別（通常:normal、マイページ通知:user）=＞通常：「normal」
        aBaseModel.localDataStore.GetDataStore<DtuNotice>().TypeOfNotice = TYPE_OF_NOTICE_NORMAL;

        // 種別入力．未読件数（通常:normal、マイページ通知:user）＝>０
        aBaseModel.localDataStore.GetDataStore<DtuNotice>().NumOfUnread = 0;

        // 種別入力．画面表示用HTML（通常:normal、マイページ通知:user）不要（空）
        aBaseModel.localDataStore.GetDataStore<DtuNotice>().ViewHTML = string.Empty;

        //最小単位のブロックの現在時刻がカバーしているブロック(お知らせ) ≦ 0（NULLを含む）の場合
        if (aBaseModel.localDataStore.GetDataStore<DtuNotice>().Contents == null ||
            aBaseModel.localDataStore.GetDataStore<DtuNotice>().Contents.Length == 0)
        {
            // 完了表示データ取得サブルーチンを呼び出し
            if (aFunction != default)
            {
                // On the empty path aFunction runs directly, and no DtcIfdata is stored and no
                // server call is made; a null aFunction is simply skipped.
                aFunction();
            }
            // Returning here keeps Contents[0] from being indexed when there are no notices.
            return;
        }

        // 一件目のIDを「種別入力．既読お知らせID（通常のお知らせのみ）」にセット。
        aBaseModel.localDataStore.GetDataStore<DtuNotice>().Contents[0].Id = 0;
        // Only the first entry is changed; any other entries keep their values for the request.
        aBaseModel.localDataStore.GetDataStore<DtuNotice>().Contents[0].Checked = true;

        // The DtcIfdata holder is created only when a request will be sent, just before the
        // "AI-601" communication, which also receives aFunction.
        aBaseModel.localDataStore.SetDataStore(new DtcIfdata());
        // 電文送受信処理を呼び出し
        aBaseModel.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-601"], aFunction);
    }
    #endregion

    // ----------------------------------------------------------
    #region BizComParts51_MyPageNotificationReadProcesing
    // ----------------------------------------------------------
    public static void BizComParts51_MyPageNotificationReadProcesing(ModelBase aBaseModel, Action aFunction)
    {
        // Same flow as the normal notice read, but it uses the DtuNtcMyp holder, the user notice
        // type and the "AI-604" web API id.
        if (aBaseModel.localDataStore.GetDataStore<DtuNtcMyp>() == null)
        {
            aBaseModel.localDataStore.SetDataStore(new DtuNtcMyp());
        }

        // 種別入力．お知らせ種別（通常:normal、マイページ通知:user）=user＞マイページ通知:user」
        aBaseModel.localDataStore.GetDataStore<DtuNtcMyp>().TypeOfNotice = TYPE_OF_NOTICE_USER;

        // 種別入力．既読マイページ通知件数＝>０
        aBaseModel.localDataStore.GetDataStore<DtuNtcMyp>().NumOfUnread = 0;

        // 種別入力．画面表示用HTML（通常:normal、マイページ通知:user）不要（空）
        aBaseModel.localDataStore.GetDataStore<DtuNtcMyp>().ViewHTML = string.Empty;

        if (aBaseModel.localDataStore.GetDataStore<DtuNtcMyp>().Contents == null ||
            aBaseModel.localDataStore.GetDataStore<DtuNtcMyp>().Contents.Length == 0)
        {
            // 完了表示データ取得サブルーチンを呼び出し
            if (aFunction != default)
            {
                aFunction();
            }
            return;
        }

        // 一件目のIDを「種別入力．既読マイページ通知ID」にセット。
        aBaseModel.localDataStore.GetDataStore<DtuNtcMyp>().Contents[0].Id = 0;
        // As in the normal notice path, only the first entry is marked, and only after the empty
        // check above has passed.
        aBaseModel.localDataStore.GetDataStore<DtuNtcMyp>().Contents[0].Checked = true;

        // Stored just before the "AI-604" communication call; the empty path above returns without
        // it.
        aBaseModel.localDataStore.SetDataStore(new DtcIfdata());
        // 電文送受信処理を呼び出し
        aBaseModel.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-604"], aFunction);
    }
    #endregion
    // ----------------------------------------------------------
    #region BizComParts53_CheckNotAvailableAppForQRTicket
    // ----------------------------------------------------------
    public static string BizComParts53_CheckNotAvailableAppForQRTicket(
        DtaNAHtry dtaNAHtry,
        DtaTKHtry dtaTKHtry,
        DtaNadtil dtaNadtil)
    {
        // Returns "1" as soon as any matching usage or reservation fails its check, and "0"
        // otherwise. The detail's keys are tried in order: YoyakuNo, JiukeNo, YaukeNo, UkeNo2,
        // UkeNo3. For each non-empty key, usage contents are scanned before reservations. All
        // three arguments must be non-null, because their members are read directly.
        string blnOkNg;

        // An empty or null key is skipped, so blank keys on both sides never count as a match.
        if (!string.IsNullOrEmpty(dtaNadtil.YoyakuNo))
        {
            // The property pattern is false for both a null array and an empty one, so a missing
            // list is treated as having no entries.
            if (dtaTKHtry.ContentsOfUses is { Length: > 0 })
            {
                foreach (var item in dtaTKHtry.ContentsOfUses)
                {
                    if (item.YoyakuNo == dtaNadtil.YoyakuNo)
                    {
                        // YoyakuNo matches run with the QR reservation flag check on. For example,
                        // a usage with KippuKbn 4 and QrReserveFlg true gives "0", so the scan
                        // goes on, while a flag of false returns "1" at once.
                        blnOkNg = CheckDataContentsOfUse(item, true);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
            if (dtaNAHtry.Reservations is { Length: > 0 })
            {
                foreach (var item in dtaNAHtry.Reservations)
                {
                    if (item.YoyakuNo == dtaNadtil.YoyakuNo)
                    {
                        blnOkNg = CheckDataReservation(item, true);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
        }

        // JiukeNo matches are checked without the QR flag, so only the kind mask (and, for
        // reservations, the payment method) can reject them.
        if (!string.IsNullOrEmpty(dtaNadtil.JiukeNo))
        {
            if (dtaTKHtry.ContentsOfUses is { Length: > 0 })
            {
                foreach (var item in dtaTKHtry.ContentsOfUses)
                {
                    if (item.JiukeNo == dtaNadtil.JiukeNo)
                    {
                        blnOkNg = CheckDataContentsOfUse(item);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
            if (dtaNAHtry.Reservations is { Length: > 0 })
            {
                foreach (var item in dtaNAHtry.Reservations)
                {
                    if (item.JiukeNo == dtaNadtil.JiukeNo)
                    {
                        blnOkNg = CheckDataReservation(item);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
        }
        // YaukeNo matches are compared field to field like YoyakuNo and also have the QR flag
        // check on.
        if (!string.IsNullOrEmpty(dtaNadtil.YaukeNo))
        {
            if (dtaTKHtry.ContentsOfUses is { Length: > 0 })
            {
                foreach (var item in dtaTKHtry.ContentsOfUses)
                {
                    if (item.YaukeNo == dtaNadtil.YaukeNo)
                    {
                        blnOkNg = CheckDataContentsOfUse(item, true);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
            if (dtaNAHtry.Reservations is { Length: > 0 })
            {
                foreach (var item in dtaNAHtry.Reservations)
                {
                    if (item.YaukeNo == dtaNadtil.YaukeNo)
                    {
                        blnOkNg = CheckDataReservation(item, true);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
        }
        // UkeNo2 is compared with each item's JiukeNo, not with a field of its own, and has no QR
        // flag check.
        if (!string.IsNullOrEmpty(dtaNadtil.UkeNo2))
        {
            if (dtaTKHtry.ContentsOfUses is { Length: > 0 })
            {
                foreach (var item in dtaTKHtry.ContentsOfUses)
                {
                    if (item.JiukeNo == dtaNadtil.UkeNo2)
                    {
                        blnOkNg = CheckDataContentsOfUse(item);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
            if (dtaNAHtry.Reservations is { Length: > 0 })
            {
                foreach (var item in dtaNAHtry.Reservations)
                {
                    if (item.JiukeNo == dtaNadtil.UkeNo2)
                    {
                        blnOkNg = CheckDataReservation(item);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
        }
        // UkeNo3 is handled like UkeNo2: it is matched against JiukeNo, with no QR flag check.
        if (!string.IsNullOrEmpty(dtaNadtil.UkeNo3))
        {
            if (dtaTKHtry.ContentsOfUses is { Length: > 0 })
            {
                foreach (var item in dtaTKHtry.ContentsOfUses)
                {
                    if (item.JiukeNo == dtaNadtil.UkeNo3)
                    {
                        blnOkNg = CheckDataContentsOfUse(item);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
            if (dtaNAHtry.Reservations is { Length: > 0 })
            {
                foreach (var item in dtaNAHtry.Reservations)
                {
                    if (item.JiukeNo == dtaNadtil.UkeNo3)
                    {
                        blnOkNg = CheckDataReservation(item);
                        if (blnOkNg != "0") return blnOkNg;
                    }
                }
            }
        }
        // Reached when no key matched anything or every match passed, so a detail with all keys
        // empty also gives "0".
        return "0";
    }
    #endregion
    // ----------------------------------------------------------
    #region CheckDataReservation
    // ----------------------------------------------------------
    private static string CheckDataReservation(Reservation reservation, bool checkQrReserveFlg = false)
    {
        //１．種別が対象外
        int KippuKbns = 33;
        // The mask 33 is bits 1 and 32, so any KippuKbn with either bit set, such as 1, 32 or 35,
        // fails, while 2 or 4 passes. After this, a payment method other than exactly "1" fails,
        // and then the QR flag is checked only when checkQrReserveFlg is set.
        if ((reservation.KippuKbn & KippuKbns) != 0) return "1";

        //２．支払方法がクレジットカード
        //NG条件：支払方法がクレジットカード以外
        if (reservation.ShiharaiHouhou != "1") return "1";

        //３．QR予約フラグ
        // checkQrReserveFlg = falseなら実施しない
        // checkQrReserveFlg = true かつ QR予約フラグがFalseの場合はNG
        if (checkQrReserveFlg && reservation.QrReserveFlg == false) return "1";

        // "0" means the kind, payment and (optional) QR checks all passed.
        return "0";
    }
    #endregion
    // ----------------------------------------------------------
    #region CheckDataContentsOfUse
    // ----------------------------------------------------------
    private static string CheckDataContentsOfUse(ContentsOfUse contentsOfUse, bool checkQrReserveFlg = false)
    {
        //１．種別が対象外
        int KippuKbns = 33;
        // Uses the same bit mask as CheckDataReservation, but usage contents have no
        // payment-method check; the only other check is the QR flag.
        if ((contentsOfUse.KippuKbn & KippuKbns) != 0) return "1";

        // checkQrReserveFlg = falseなら実施しない
        // checkQrReserveFlg = true かつ QR予約フラグがFalseの場合はNG
        if (checkQrReserveFlg && contentsOfUse.QrReserveFlg == false) return "1";

        // A usage fails only on the kind mask or, when asked for, on the QR flag.
        return "0";
    }
    #endregion

    // ----------------------------------------------------------
    #region BizComParts54_ChangeAvailabilityDecisionAfterUseStart
    // ----------------------------------------------------------
    public static string BizComParts54_ChangeAvailabilityDecisionAfterUseStart(
        ZALTETOR.SPApp.MOBILE.Common.DataStore.ILocalDataStore localDataStore,
        ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaNadtil dtaNadtil,
        string businessDate)
    {
        // Both results are assigned again below before they are read, so these initial values are
        // never compared.
        string strOuroCheckResult = string.Empty;
        string strFukuroCheckResult = string.Empty;


        // Any payment with GsWebOpFlg set returns "0" before the trip checks run. A null detail or
        // null Payments skips this loop, but Reservations is read further down without a null
        // check.
        if (dtaNadtil?.Payments is { Length: > 0 })
        {
            foreach (var item in dtaNadtil.Payments)
            {
                if (item.GsWebOpFlg)
                {
                    return "0";
                }
            }
        }

        // This one flag feeds both trip checks, so it is worked out once from the app settings and
        // the business date.
        var blnOuroMichakuMinnyuuFlg = IsUnusedOuroJyousyaTicket(localDataStore.GetDataStore<AppSettings>(), dtaNadtil, businessDate);  //復路・乗車券・未着・未入

        // Both checks always run, even though the second result is used only when the booking has
        // a reservation with OfukuKbn "2".
        strOuroCheckResult = OuroCheck(dtaNadtil, blnOuroMichakuMinnyuuFlg); //往路判定
        strFukuroCheckResult = FukuroCheck(dtaNadtil, blnOuroMichakuMinnyuuFlg); //復路判定

        // A reservation with OfukuKbn "2" makes this a two-leg case that combines both results;
        // Reservations must be non-null here for Any to run.
        if (dtaNadtil.Reservations.Any(x => x.OfukuKbn == "2"))
        {
            // Mapping: both "1" gives "2", only the outbound "1" gives "3", only the return "1"
            // gives "4". Any other pair, including both "0" or an unexpected string, falls through
            // to "0".
            if ((strOuroCheckResult == "1") && (strFukuroCheckResult == "1"))
            {
                return "2";
            }
            else if ((strOuroCheckResult == "1") && (strFukuroCheckResult == "0"))
            {
                return "3";
            }
            else if ((strOuroCheckResult == "0") && (strFukuroCheckResult == "1"))
            {
                return "4";
            }
            else
            {
                return "0";
            }
        }
        else
        {
            // Without an OfukuKbn "2" reservation only the outbound result counts: "1" passes
            // through as "1", and anything else becomes "0".
            if (strOuroCheckResult == "1")
            {
                return "1";
            }
            else return "0";
        }
    }
    #endregion
    // ----------------------------------------------------------
}
