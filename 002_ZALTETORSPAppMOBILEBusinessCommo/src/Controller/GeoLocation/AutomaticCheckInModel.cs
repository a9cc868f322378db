/*
 * Prepares and sends the automatic check-in web API calls (AI-006, AI-426, AI-421, AI-428, AI-520)
 * and schedules the related local notifications. Each AutomaticCheckInAi method resets the
 * DtcIfdata entry in the injected local data store, writes request data and an OperationLog header
 * back into that store, and then passes the API id list from Constant.WebApiIdCollection to
 * PreSendStartAsync. PreSendStartAsync waits, calls SendStartAsync, retries while it reports -101,
 * and checks CancelFlag before every attempt. The public properties such as checkinoutmanageData,
 * Ekhryknm, DtaBaifstData, AppekekiqrinfoData and the notification texts have to be set before the
 * methods that read them. AutomaticCheckInAi520 sets _ofukuKbn, which
 * SendLocalPushFromAutomaticCheckInCompletion and AddPushSelfCheckOut then use to pick the
 * reservation, so both depend on an earlier AI-520 call on the same instance.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Geofence;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;

/// <summary>
/// Returns int codes to callers: -1 when request data cannot be prepared, -2, -101, -108 or -300
/// from the send path, otherwise the result reported by the web communication controller.
/// </summary>
public class AutomaticCheckInModel
{
    /// <summary>
    /// Only used by AddPushSelfCheckOut, which passes it to the notification registration helpers
    /// in Functions.
    /// </summary>
    private ZALTETOR.SPApp.MOBILE.Common.Services.INavigationService _navigationService;    //使用しているNavigationService

    /// <summary> データストア操作クラス</summary>
    private ZALTETOR.SPApp.MOBILE.Common.DataStore.ILocalDataStore _localDataStore { get; set; }

    // リトライ回数
    public int RetryCount { get; set; } = 3;

    // リトライ間隔
    public int RetransmissionInterval { get; set; } = 1000;

    // 通信間隔
    public int CommunicationInterval { get; set; } = 1000; 

    /// <summary> Backendとの通信クラス</summary>
    private ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller.IWebCommunicationControler _backcommunicationcontroler { get; set; }

    /// <summary>
    /// checkinoutmanageDataテーブル情報
    /// </summary>
    public Checkinoutmanage checkinoutmanageData { get; set; }

    /// <summary>
    /// AppekekiqrinfoDataテーブル情報
    /// </summary>
    public List<Appekekiqrinfo> AppekekiqrinfoData { get; set; }

    /// <summary>
    /// DtaBaifstDataテーブル情報
    /// </summary>
    public DtaBaifst DtaBaifstData { get; set; }

    /// <summary>
    /// キャンセルフラグ
    /// </summary>
    public bool CancelFlag { get; set; }

    /// <summary>
    /// 処理駅略カナ
    /// </summary>
    public string Ekhryknm { get; set; } = string.Empty;

    /// <summary>
    ///  自動チェックイン完了通知タイトル
    /// </summary>
    public string CheckIinCompletionTitle { get; set; } = string.Empty;

    /// <summary>
    ///  自動チェックイン完了通知メッセージ
    /// </summary>
    public string CheckIinCompletionComment { get; set; } = string.Empty;
    
    /// <summary>
    /// Held by SendStartAsync so that only one web API call per instance runs at a time; a second
    /// thread calling on the same instance blocks until the first call returns.
    /// </summary>
    private readonly object _lockObj = new object();
    /// <summary>
    /// Round-trip value chosen by AutomaticCheckInAi520 from the reservation whose departure
    /// station matches checkinoutmanageData.Ekcd; it keeps its previous value (empty at first) when
    /// no reservation matches, and later notification methods read it.
    /// </summary>
    private string _ofukuKbn = string.Empty;

    /// <summary>
    /// Stores the three injected services as given; no null checks are done, so a null here only
    /// fails later, when a method uses it.
    /// </summary>
    public AutomaticCheckInModel(ZALTETOR.SPApp.MOBILE.Common.Services.INavigationService aNavigationService,
        ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller.IWebCommunicationControler aIWebCommunicationControler,
        ZALTETOR.SPApp.MOBILE.Common.DataStore.ILocalDataStore alocalDataStore)
    {
        this._navigationService = aNavigationService;
        this._backcommunicationcontroler = aIWebCommunicationControler;
        this._localDataStore = alocalDataStore;
    }

    /// <summary>
    /// 自動チェックイン(AI-006)呼出し
    /// </summary>
    public int AutomaticCheckInAi006()
    {
        //Webcommunicationcontnoler init
        this._localDataStore.SetDataStore<DtcIfdata>(new());

        // Sends with a freshly reset DtcIfdata and no OperationLog header, unlike the other
        // AutomaticCheckInAi methods.
        return PreSendStartAsync(Constant.WebApiIdCollection["AI-006"]);
    }

    /// <summary>
    /// 自動チェックイン(AI-426)呼出し
    /// </summary>
    public int AutomaticCheckInAi426()
    {
        #region ItemTransfer

        //送信データモデルのItemをセットする
        try
        {
            // Replacing DtcIfdata with a new instance discards the header and data left over from
            // any earlier call before this request is built.
            this._localDataStore.SetDataStore<DtcIfdata>(new());

            //署名処理のヘッダに書き込んだのを一時保存する
            DtcIfdata dtc = this._localDataStore.GetDataStore<DtcIfdata>();
            // Reads the instance back from the store and sets a new OperationLog on it; the header
            // is then stored again so the signing step can read it during the send.
            dtc.OperationLog = new OperationLog();

            // Millisecond timestamp in a fixed format; the three screen names are all the same
            // literal because no screen is involved in automatic check-in.
            dtc.OperationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            dtc.OperationLog.PrevScreenName = "AutoCheckIn";
            dtc.OperationLog.ScreenName = "AutoCheckIn";
            dtc.OperationLog.NextScreenName = "AutoCheckIn";
            dtc.OperationLog.OperationName = "AI-426呼出し";

            // Every parameter is set to an empty string so that no value from an earlier header
            // can remain.
            dtc.OperationLog.Param01 = string.Empty;
            dtc.OperationLog.Param02 = string.Empty;
            dtc.OperationLog.Param03 = string.Empty;
            dtc.OperationLog.Param04 = string.Empty;
            dtc.OperationLog.Param05 = string.Empty;
            dtc.OperationLog.Param06 = string.Empty;
            dtc.OperationLog.Param07 = string.Empty;
            dtc.OperationLog.Param08 = string.Empty;
            dtc.OperationLog.Param09 = string.Empty;
            dtc.OperationLog.Param10 = string.Empty;


            this._localDataStore.SetDataStore<DtcIfdata>(dtc);
        }
        catch (Exception ex)
        {
            // Any exception while the request is prepared is logged and returns -1 without
            // sending.
            ConsoleLog.WriteLine("AutomaticCheckInModel:AutomaticCheckInAi426() ItemTransfer Error" + ex.Message);

            return -1;
        }
        #endregion

        // Reached only after the header was stored; the indexer throws if "AI-426" is missing from
        // the collection, and that is not caught here.
        return PreSendStartAsync(Constant.WebApiIdCollection["AI-426"]);
    }

    /// <summary>
    /// 自動チェックイン(AI-421)呼出し
    /// </summary>
    public int AutomaticCheckInAi421()
    {
        #region ItemTransfer

        //送信データモデルのItemをセットする
        try
        {
            // Resets the interface data, then reads the RL info, reservation history and server
            // date that this request is built from.
            this._localDataStore.SetDataStore<DtcIfdata>(new());
            DtaRLInfo dtaRLInfo = this._localDataStore.GetDataStore<DtaRLInfo>();
            DtaNAHtry dtaNAHty = this._localDataStore.GetDataStore<DtaNAHtry>();
            DtaSVDate dtaSVDate = this._localDataStore.GetDataStore<DtaSVDate>();

            // Cleared first so that entries from an earlier call never carry over; it stays null
            // unless at least one reservation qualifies below.
            dtaRLInfo.ReservationInfoForCheckInUse = null;

            // The property pattern skips the loop when the history is null, has no Reservations
            // array, or the array is empty.
            if (dtaNAHty?.Reservations is { Length: > 0 })
            {
                List<ReservationInfoForCheckInUse> aryReservationInfoForCheckInUse = new List<ReservationInfoForCheckInUse>();
                foreach (var reservation in dtaNAHty.Reservations)
                {
                    if (reservation.QrReserveFlg)
                    {
                        // A reservation qualifies when its use date is on or before the server
                        // date (time of day is ignored) and its PnrRef is different from the one
                        // being checked in; for example, a reservation for the next day is
                        // skipped, while one for the same day under another PNR is added.
                        if (Functions.StringToDateTime(dtaSVDate.SvDate).Date >= Functions.StringToDateTime(reservation.DateOfUse).Date
                            && checkinoutmanageData.Pnrref != reservation.PnrRef)
                        {
                            ReservationInfoForCheckInUse reservationInfo = new ReservationInfoForCheckInUse()
                            {
                                PnrReference = reservation.PnrRef,
                                DateOfUse = reservation.DateOfUse
                            };
                            aryReservationInfoForCheckInUse.Add(reservationInfo);
                        }
                    }
                }
                // Only a non-empty list is stored, so the request holds either null or at least
                // one entry.
                if (aryReservationInfoForCheckInUse.Any())
                {
                    dtaRLInfo.ReservationInfoForCheckInUse = aryReservationInfoForCheckInUse.ToArray();
                }
            }
            // Creates a one-element array when none exists; only element 0 is written, so any
            // further elements from an existing array are sent unchanged.
            if (dtaRLInfo.ReceiptInfo == null)
            {
                dtaRLInfo.ReceiptInfo = [new ReceiptInfo()];
            }
            dtaRLInfo.ReceiptInfo[0].PnrReference = checkinoutmanageData.Pnrref;
            // Keeps the first 8 characters of the check-in date; a shorter or null Date throws,
            // and the catch below returns -1.
            dtaRLInfo.ReceiptInfo[0].DateOfUse = checkinoutmanageData.Date.Substring(0, 8);
            this._localDataStore.SetDataStore<DtaRLInfo>(dtaRLInfo);

            //署名処理のヘッダに書き込んだのを一時保存する
            DtcIfdata dtc = this._localDataStore.GetDataStore<DtcIfdata>();
            dtc.OperationLog = new OperationLog();

            dtc.OperationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            dtc.OperationLog.PrevScreenName = "AutoCheckIn";
            dtc.OperationLog.ScreenName = "AutoCheckIn";
            dtc.OperationLog.NextScreenName = "AutoCheckIn";
            dtc.OperationLog.OperationName = "AI-421呼出し";

            dtc.OperationLog.Param01 = string.Empty;
            // The PNR and the trimmed date also go into the log header as Param02 and Param04.
            dtc.OperationLog.Param02 = checkinoutmanageData.Pnrref;
            dtc.OperationLog.Param03 = string.Empty;
            dtc.OperationLog.Param04 = checkinoutmanageData.Date.Substring(0, 8);
            dtc.OperationLog.Param05 = string.Empty;
            dtc.OperationLog.Param06 = string.Empty;
            dtc.OperationLog.Param07 = string.Empty;
            dtc.OperationLog.Param08 = string.Empty;
            dtc.OperationLog.Param09 = string.Empty;
            dtc.OperationLog.Param10 = string.Empty;

            this._localDataStore.SetDataStore<DtcIfdata>(dtc);
        }
        catch (Exception ex)
        {
            ConsoleLog.WriteLine("AutomaticCheckInModel:AutomaticCheckInAi421() ItemTransfer Error" + ex.Message);

            // Returns -1 on any preparation error, including date parsing in
            // Functions.StringToDateTime or a null checkinoutmanageData.
            return -1;
        }
        #endregion

        return PreSendStartAsync(Constant.WebApiIdCollection["AI-421"]);
    }

    /// <summary>
    /// 自動チェックイン(AI-428)呼出し
    /// </summary>
    public int AutomaticCheckInAi428()
    {
        #region ItemTransfer

        // These two are read before the try block, so an exception from these reads is not turned
        // into -1 here.
        DtaSVDate dtaSVDate = this._localDataStore.GetDataStore<DtaSVDate>();
        DtaNadtil dtaNadtil = this._localDataStore.GetDataStore<DtaNadtil>();
        //送信データモデルのItemをセットする
        try 
        {
            // QR乗車券の発行区分を判定する
            string qrTicketKbn = SubFunction.JudgeIssueQRTicket(dtaNadtil, dtaSVDate.SvDate, this._localDataStore);
            // SubFunction.JudgeIssueQRTicket decides the issue type; for "4" nothing is sent and
            // -1 is returned, the same code as a preparation error.
            if (qrTicketKbn == "4")
            {
                ConsoleLog.WriteLine("AutomaticCheckInModel:AutomaticCheckInAi428() QR ticket cannot be issued.");
                return -1;
            }
            // The reset happens only after the issue check, so a rejected call leaves the previous
            // DtcIfdata in place.
            this._localDataStore.SetDataStore<DtcIfdata>(new());

            var dtaRLInfo = this._localDataStore.GetDataStore<DtaRLInfo>();
            if (dtaRLInfo.ReservationInfo == null)
            {
                dtaRLInfo.ReservationInfo = new ReservationInfo();
            }
            dtaRLInfo.ReservationInfo.ReservedNumber = dtaNadtil.YoyakuNo;
            dtaRLInfo.ReservationInfo.PnrReference = dtaNadtil.PnrRef;
            // Casting a null YoyakujyunNo to int throws InvalidOperationException despite the
            // null-forgiving operator, which the catch turns into -1.
            dtaRLInfo.ReservationInfo.OrderOfReserved = (int)dtaNadtil.YoyakujyunNo!;

            this._localDataStore.SetDataStore<DtaRLInfo>(dtaRLInfo);

            //署名処理のヘッダに書き込んだのを一時保存する
            var dtc = this._localDataStore.GetDataStore<DtcIfdata>();
            dtc.OperationLog = new OperationLog();

            dtc.OperationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            dtc.OperationLog.PrevScreenName = "AutoCheckIn";
            dtc.OperationLog.ScreenName = "AutoCheckIn";
            dtc.OperationLog.NextScreenName = "AutoCheckIn";
            dtc.OperationLog.OperationName = "AI-428呼出し";

            dtc.OperationLog.Param01 = dtaRLInfo.ReservationInfo.ReservedNumber;
            dtc.OperationLog.Param02 = dtaRLInfo.ReservationInfo.PnrReference ;
            dtc.OperationLog.Param03 = dtaRLInfo.ReservationInfo.OrderOfReserved.ToString();
            dtc.OperationLog.Param04 = string.Empty;
            dtc.OperationLog.Param05 = string.Empty;
            dtc.OperationLog.Param06 = string.Empty;
            dtc.OperationLog.Param07 = string.Empty;
            dtc.OperationLog.Param08 = string.Empty;
            dtc.OperationLog.Param09 = string.Empty;
            dtc.OperationLog.Param10 = string.Empty;

            this._localDataStore.SetDataStore<DtcIfdata>(dtc);

            // The judged issue type is stored after the header, so the send path and later readers
            // see the type computed in this call.
            var tempQrTicketIssueInfoFromYoyaku = this._localDataStore.GetDataStore<DtaQrTicketIssueInfo>();

            tempQrTicketIssueInfoFromYoyaku.QrTicketKbn = qrTicketKbn;

            this._localDataStore.SetDataStore(tempQrTicketIssueInfoFromYoyaku);
        }
        catch (Exception ex)
        {
            ConsoleLog.WriteLine("AutomaticCheckInModel:AutomaticCheckInAi428() ItemTransfer Error" + ex.Message);
            return -1;
        }

        #endregion

        return PreSendStartAsync(Constant.WebApiIdCollection["AI-428"]);
    }

    /// <summary>
    /// 自動チェックイン(AI-520)呼出し
    /// </summary>
    public int AutomaticCheckInAi520()
    {
        #region ItemTransfer

        //送信データモデルのItemをセットする
        try
        {
            // Collects the check-in request, reservation detail, QR ticket info and geofence
            // region that the request is built from.
            this._localDataStore.SetDataStore<DtcIfdata>(new());

            var DtaWebCheckinOut = this._localDataStore.GetDataStore<DtaWebCheckinOut>();
            var DtaNadtil = this._localDataStore.GetDataStore<DtaNadtil>();
            var DtaQrTicketInfo = this._localDataStore.GetDataStore<DtaQrTicketInfo>();
            var region = this._localDataStore.GetDataStore<GeofenceRegion>();


            DtaWebCheckinOut.ReservedNumber = DtaNadtil.YoyakuNo;
            DtaWebCheckinOut.PnrReference = DtaNadtil.PnrRef;
            DtaWebCheckinOut.OrderOfReserved = (int)DtaNadtil.YoyakujyunNo!;
            // Fixed codes for process type and device type; the meaning is given by the inline
            // comments.
            DtaWebCheckinOut.ShoriShubetsu = "01";                          // 処理種別「01:発駅」
            DtaWebCheckinOut.ShoriEkiRyakuKana = this.Ekhryknm;             // 処理駅略カナ
            DtaWebCheckinOut.ShoriKishu = "91";                             // 処理機種「91:スマートフォン」

            var lstQrDataInfo = new List<QrDataInfo>();
            // The first reservation departing from the station in checkinoutmanageData.Ekcd sets
            // _ofukuKbn; the loop throws if Reservations is null, which ends in -1.
            foreach (var reserve in DtaNadtil.Reservations)
            {
                if (checkinoutmanageData.Ekcd == reserve.DepartEkiCd)
                {
                    _ofukuKbn = reserve.OfukuKbn;
                    break;
                }
            }

            // QrDatas is only replaced when ticket info exists; only tickets whose RoundTripType
            // equals _ofukuKbn are included, so with no match an empty array is sent.
            if (DtaQrTicketInfo.QrTicketInfo != null)
            {
                foreach (var ticket in DtaQrTicketInfo.QrTicketInfo)
                {
                    if (ticket.RoundTripType == _ofukuKbn)
                    {
                        QrDataInfo qrDataInfo = new QrDataInfo
                        {
                            IsSelf = ticket.SelfFlg,
                            QrData = ticket.QrData,
                            QrTicketNo = ticket.QrTicketNo
                        };
                        lstQrDataInfo.Add(qrDataInfo);
                    }
                }
                DtaWebCheckinOut.QrDatas = lstQrDataInfo.ToArray();
            }

            DtaWebCheckinOut.ShoriEkiCd = checkinoutmanageData.Ekcd;          // 処理駅コード
            // Position comes from the stored geofence region rather than a live reading, is
            // narrowed from its source type to float, and speed is always sent as 0.
            DtaWebCheckinOut.Latitude = (float)(region.Latitude);                          // 緯度
            DtaWebCheckinOut.Longitude = (float)(region.Longitude);                         // 経度
            DtaWebCheckinOut.Speed = 0;                                             // 速度
            // A null UsedTicketFlg counts as false.
            DtaWebCheckinOut.UseMultiQrTicket = DtaNadtil.UsedTicketFlg != null ? DtaNadtil.UsedTicketFlg.Value : false;    // QR複数使用フラグ
            DtaWebCheckinOut.ArriveStationInOutTogether = false; // 到着駅決済同時処理フラグ

            this._localDataStore.SetDataStore<DtaWebCheckinOut>(DtaWebCheckinOut);


            var dtaQrTicketDeviceInfo = this._localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
            // The device id is fetched through the MAUI DependencyService on every call and
            // written to the log with the "5-11" tag.
            dtaQrTicketDeviceInfo.DeviceIdentifier = DependencyService.Get<IDevicePermission>().GetDeviceUniqueID();
            ConsoleLog.WriteLineOsv("5-11", "DependencyService.Get<IDevicePermission>().GetDeviceUniqueID()  DeviceIdentifier : " + dtaQrTicketDeviceInfo.DeviceIdentifier);

            dtaQrTicketDeviceInfo.RoundTripType = _ofukuKbn;

            // The validity date defaults to the first ticket of the reservation whose OfukuKbn is
            // "1"; when _ofukuKbn is "2" and the "2" reservation has at least one ticket, that
            // first ticket is used instead.
            var reservation1 = DtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == "1")?.Tickets?[0];
            if (_ofukuKbn == "2")
            {
                var reservation3 = DtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == "2");
                if (reservation3?.Tickets != null && reservation3 != null && reservation3.Tickets.Count() > 0)
                {
                    reservation1 = reservation3.Tickets[0];
                }
            }

            // If no suitable ticket was found, reservation1 is null, this line throws, and the
            // method returns -1.
            dtaQrTicketDeviceInfo.ValidDate = reservation1.ValidTo;              // 有効年月日

            this._localDataStore.SetDataStore<DtaQrTicketDeviceInfo>(dtaQrTicketDeviceInfo);

            //署名処理のヘッダに書き込んだのを一時保存する
            DtcIfdata dtc = this._localDataStore.GetDataStore<DtcIfdata>();
            dtc.OperationLog = new OperationLog();

            dtc.OperationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            dtc.OperationLog.PrevScreenName = "AutoCheckIn";
            dtc.OperationLog.ScreenName = "AutoCheckIn";
            dtc.OperationLog.NextScreenName = "AutoCheckIn";
            dtc.OperationLog.OperationName = "AI-520呼出し";

            dtc.OperationLog.Param01 = string.Empty;
            dtc.OperationLog.Param02 = DtaWebCheckinOut.PnrReference;
            dtc.OperationLog.Param03 = string.Empty;
            dtc.OperationLog.Param04 = string.Empty;
            dtc.OperationLog.Param05 = _ofukuKbn;
            dtc.OperationLog.Param06 = string.Empty;
            // Param06 holds the ticket number of the first self ticket for the chosen round trip;
            // it stays empty if there is none or the ticket info is null.
            if (DtaQrTicketInfo.QrTicketInfo != null)
            {
                foreach (var ticket in DtaQrTicketInfo.QrTicketInfo)
                {
                    if (ticket.RoundTripType == _ofukuKbn && ticket.SelfFlg)
                    {
                        dtc.OperationLog.Param06 = ticket.QrTicketNo;
                        break;
                    }
                }
            }
            dtc.OperationLog.Param07 = DtaWebCheckinOut.ShoriEkiRyakuKana;
            dtc.OperationLog.Param08 = DtaWebCheckinOut.ShoriEkiCd;
            // The float coordinates are written with the current culture's default ToString
            // formatting.
            dtc.OperationLog.Param09 = DtaWebCheckinOut.Latitude.ToString();
            dtc.OperationLog.Param10 = DtaWebCheckinOut.Longitude.ToString();

            this._localDataStore.SetDataStore<DtcIfdata>(dtc);
        }
        catch (Exception ex)
        {
            ConsoleLog.WriteLine("AutomaticCheckInModel:AutomaticCheckInAi520() ItemTransfer Error" + ex.Message);
            return -1;
        }
        #endregion

        return PreSendStartAsync(Constant.WebApiIdCollection["AI-520"]);
    }

    /// <summary>
    /// Builds the completion notification from CheckIinCompletionComment as a composite format
    /// string and sends it through INotificationService with the PNR of the stored reservation
    /// detail.
    /// </summary>
    public void SendLocalPushFromAutomaticCheckInCompletion()
    {
        try
        {
            string title = CheckIinCompletionTitle;
            string msg = CheckIinCompletionComment;

            string date = string.Empty;
            string departEki = string.Empty;
            string timeOfUse = string.Empty;
            string arrivalEki = string.Empty;
            string arriveTime = string.Empty;

            // Uses _ofukuKbn from the last AI-520 preparation to pick the leg; if no reservation
            // matches, all five placeholders stay empty.
            DtaNadtil nadtil = this._localDataStore.GetDataStore<DtaNadtil>();
            foreach (var oubound in nadtil.Reservations)
            {
                if (oubound.OfukuKbn == _ofukuKbn)
                {
                    DateTime dateTimeOfUse = Functions.StringToDateTime(oubound.DateTimeOfUse);
                    // Formats use Japanese unit characters; for example, a departure at 9:05 gives
                    // "09時05分" for the time part.
                    date = dateTimeOfUse.ToString("yyyy年MM月dd日");
                    departEki = oubound.DepartEki;
                    timeOfUse = dateTimeOfUse.ToString("HH時mm分");
                    arrivalEki = oubound.ArrivalEki;
                    DateTime dateTimeOfArrival = Functions.StringToDateTime(oubound.DateTimeOfArrival);
                    arriveTime = dateTimeOfArrival.ToString("HH時mm分");

                    ConsoleLog.WriteLine("SendLocalPushFromAutomaticCheckInCompletion :\n DtaNadtil.OfukuKbn     :"
                                                        + oubound.OfukuKbn 
                                                        + "\n DtaNadtil.DateTimeOfUse     :"
                                                        + oubound.DateTimeOfUse
                                                        + "\n DtaNadtil.DepartEki     :"
                                                        + oubound.DepartEki
                                                        + "\n DtaNadtil.ArrivalEki     :"
                                                        + oubound.ArrivalEki
                                                        + "\n DtaNadtil.DateTimeOfArrival     :"
                                                        + oubound.DateTimeOfArrival
                                                        );

                    break;
                }
            }

            // Placeholders {0} to {4} are filled with date, departure station, departure time,
            // arrival station and arrival time, in that order; a template that refers to a higher
            // index throws FormatException.
            msg = string.Format(CheckIinCompletionComment, date, departEki, timeOfUse, arrivalEki, arriveTime);

            ConsoleLog.WriteLine("SetBoardingInfoImmediateNotification :\n title     :"
                                                + title 
                                                + "\n msg    :"
                                                + msg
                                                + "\n DtaNadtil.PnrRef    :"
                                                + nadtil.PnrRef
                                                );

            // プッシュ通知処理呼出処理
            DependencyService.Get<INotificationService>().SetBoardingInfoImmediateNotification(title, msg, nadtil.PnrRef);   
        }
        catch (Exception ex)
        {
            // Any failure, such as a null Reservations array or an invalid template, is logged
            // only; no notification is sent and nothing is rethrown.
            ConsoleLog.WriteLine("AutomaticCheckInModel:SendLocalPushFromAutomaticCheckInCompletion() ItemTransfer Error" + ex.Message);
        }        
    }

    /// <summary>
    /// リトライして通信を行う
    /// </summary>
    private int PreSendStartAsync(List<string> aSendingListArray)
    {
        // 送信結果
        int ret = 0;

        // Returns -108 when cancelled, -2 on an unexpected exception, and otherwise the result of
        // the last attempt.
        try
        {
            // 実際に送信用に使用するリスト
            var SendingArray = new List<string>();
            // Copies the ids into a new list so that the shared collection entry is not passed to
            // the controller directly.
            SendingArray.AddRange(aSendingListArray.ToArray());

            // 通信間隔を空ける
            Thread.Sleep(CommunicationInterval);

            // RetryCount is a retry count, so the bound is inclusive: with the default 3 there can
            // be up to 4 attempts.
            for (int count_try = 0; count_try <= RetryCount; count_try++)
            {
                // cancelフラグチェック
                if (CancelFlag)
                {
                    ConsoleLog.WriteLine("AutomaticCheckInModel:SendStartAsync() Cancel." + DateTime.Now.ToString("yyyyMMddHHmm"));
                    return -108;
                }

                // Only -101 (offline) triggers another attempt; any other code, success or
                // failure, ends the loop at once.
                ret = SendStartAsync(SendingArray);
                if (ret != -101)
                {
                    break;
                }

                // リトライ間隔を空ける。
                Thread.Sleep(RetransmissionInterval);
            }
        }
        catch (Exception ex)
        {
            ConsoleLog.WriteLine("AutomaticCheckInModel:PreSendStartAsync() Sending Error" + ex.Message);

            return -2;
        }

        return ret;
    }
    /// <summary>
    /// ウェブに通信を行う
    /// </summary>
    private int SendStartAsync(List<string> aSendingListArray)
    {
        // 送信結果
        int result = 0;

        // WebPai結果
        string statuscode = "";

        ConsoleLog.WriteLine("AutomaticCheckInModel:SendStartAsync() start." + DateTime.Now.ToString("yyyyMMddHHmm"));


        // The API call is made while the lock is held, so concurrent senders on one instance are
        // serialized for the whole call.
        lock (_lockObj)
        {
            try
            {
                // WebAPIを呼んで結果を取得する

                var apiresult = _backcommunicationcontroler.CallWebApiToResponseAsync(aSendingListArray, null);
                // The controller call is used synchronously and gives both the result code and the
                // HTTP status; the status is used only for the log line.
                result = apiresult.result;
                statuscode = ((int)apiresult.HttpStatusCode).ToString();

            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("AutomaticCheckInModel:CallWebApiToResponseAsync Exception = " + ex);

                // Timeouts (TaskCanceledException) and HttpRequestException caused by
                // SocketException or the Android Java.Net.UnknownHostException are treated as
                // offline.
                bool is_offline = false;
                if (ex is TaskCanceledException)
                {
                    is_offline = true;
                }
                else if (ex is HttpRequestException)
                {
                    if (ex?.InnerException is SocketException)
                    {
                        is_offline = true;
                    }
                    else if (ex?.InnerException is Java.Net.UnknownHostException)
                    {
                        is_offline = true;
                    }
                }

                if (is_offline)
                {
                    // -101 tells PreSendStartAsync to retry; every other exception maps to -300
                    // and stops the retries.
                    result = -101;
                }
                else
                {
                    result = -300;
                }
            }
        }

        // Logs the first API id of the list, so the list must not be empty even when the call
        // itself failed.
        ConsoleLog.WriteLine("AutomaticCheckInModel: RCV-API [" + aSendingListArray[0] + "] : result[" + result + "] Code [" + statuscode + "]");
        ConsoleLog.WriteLine("AutomaticCheckInModel:SendStartAsync() end." + DateTime.Now.ToString("yyyyMMddHHmm"));

        return result;
    }

    /// <summary>
    /// AddPushSelfCheckOut
    /// </summary>
    public void AddPushSelfCheckOut()
    {               
        DtaNadtil DtaNadtil = this._localDataStore.GetDataStore<DtaNadtil>();
        DtaSVDate dtaSVDate = this._localDataStore.GetDataStore<DtaSVDate>();

        // Picks the reservation for the leg saved by the last AI-520 preparation; this throws if
        // Reservations is null, and that is not caught.
        var reservation = DtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == _ofukuKbn);

        // Nothing is registered unless the OS notification permission is granted and
        // DtaBaifstData.QrnoticeFlg is "1".
        if (!DependencyService.Get<INotificationPermission>().AllowedNotificationPermission() || DtaBaifstData.QrnoticeFlg != "1")
        {
            ConsoleLog.WriteLine("Push notification not available");
            return;
        }

        if (reservation == null)
        {
            ConsoleLog.WriteLine("Reservation information is null");
            return;
        }
        // Station lookup is a substring match: the first QR station entry whose Ekcd contains the
        // arrival station code is used.
        var station = AppekekiqrinfoData.FirstOrDefault(x => x.Ekcd.Contains(reservation.ArrivalEkiCd));
        if (station?.Ekflself == "1")
        {
            // Skips the registration when Functions already reports a registration for this PNR,
            // departure station code and type "1".
            if (Functions.isOSNotificationReservationRegistration(_navigationService, DtaNadtil.PnrRef, reservation.DepartEkiCd, "1"))
            {
                ConsoleLog.WriteLine("Push notification is registered");
                return;
            }

            NADtilTicket[] ticket = reservation.Tickets;
            // For a return leg, when the outbound leg's first ticket has JoushaKenSbt "2", the
            // outbound tickets are used, so their validity date goes into the notification.
            if (reservation.OfukuKbn == "2" && DtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.Tickets?[0].JoushaKenSbt == "2")
                ticket = DtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").Tickets;

            if (ticket == null)
            {
                ConsoleLog.WriteLine("Outbound ticket information is null");
                return;
            }
            // Registers the checkout notification with the arrival station, arrival and departure
            // times, station names and the first ticket's ValidTo; an empty tickets array throws
            // here.
            Functions.CheckoutNotificationReservation(_navigationService, DtaNadtil.PnrRef, reservation.ArrivalEkiCd, Functions.StringToDateTime(reservation.DateTimeOfArrival), Functions.StringToDateTime(reservation.DateTimeOfUse), reservation.DepartEki, reservation.ArrivalEki, Functions.StringToDateTime(ticket[0].ValidTo));
            return;
        }
        ConsoleLog.WriteLine("station is not self checkin targeted");
    }
}
