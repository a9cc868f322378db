/*
 * Derives the state the QR ticket page hands on to later steps. It reads the reservation record
 * (DtaNadtil), the server date, app settings and a comment store from localDataStore, then writes
 * derived objects back to that store or to local database tables. Two methods pick the QR record
 * with the lowest JininNo, KoteiSbt 3 and the shown OfukuKbn, and apply the same status test to
 * it. One turns that test into an operation-log button label, the other into ShoriShubetsu. Each
 * store method reads an object, changes some fields and writes it back, so fields it leaves alone
 * keep what earlier steps stored.
 */
using System;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;
using SkiaSharp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// 乗車券番号発行画面のViewModel処理
    /// </summary>
    public partial class ShowQRTicketPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 操作ログ用ボタン名取得
        /// </summary>
        /// <param name="aOperationID"></param>
        /// <param name="pageEntity"></param>
        /// <returns></returns>
        private string GetOpeLogButtonName(DSAJS611_ItemTransferID aOperationID,
                                           ShowQRTicketPageEntity pageEntity)
        {
            // The raw button name is the result for every operation except 007, which gets its
            // placeholder filled with ride or get-off text.
            string result = DSAJS611_ButtonName[(int)aOperationID];
            if (aOperationID == DSAJS611_ItemTransferID.DSAJS611_ItemTransferID_007) //チケット名
            {
                DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();

                // If QrNinshoKanri is null, both minJininNo and info become null, and the null
                // check below then selects the ride text.
                int? minJininNo = nadtil.QrNinshoKanri?.Min(v => v.JininNo);
                // The ?. operators let a null pageEntity or DispReservationtInfo through; the
                // OfukuKbn comparison then runs against null.
                QrNinshoKanri? info = nadtil.QrNinshoKanri?.Where(x => x.JininNo == minJininNo && x.KoteiSbt == 3
                        && x.OfukuKbn == pageEntity?.DispReservationtInfo?.OfukuKbn)
                        .FirstOrDefault();

                // Example: NyuStatus "02" with UsedStatus "10" gives RIDE_TEXT, while "02" with
                // any other UsedStatus, or a status outside the listed codes, gives GET_OFF_TEXT.
                if (info == null ||
                    info?.NyuStatus == "00" ||
                    info?.NyuStatus == "03" ||
                    info?.NyuStatus == "90" ||
                    (info?.NyuStatus == "02" &&
                    info?.UsedStatus == "10"))
                {
                    // The button name acts as a format string, with the chosen text as its first
                    // argument.
                    result = string.Format(DSAJS611_ButtonName[(int)aOperationID], RIDE_TEXT);
                }
                else
                {
                    //乗下車
                    result = string.Format(DSAJS611_ButtonName[(int)aOperationID], GET_OFF_TEXT);
                }
            }
            return result;
        }
        /// <summary>
        /// Qrチケットデバイス情報セット
        /// </summary>
        /// <param name="pageEntity"></param>
        public void SetDtaQrTicketDeviceInfo(ShowQRTicketPageEntity pageEntity)
        {
            DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaSVDate svdate = localDataStore.GetDataStore<DtaSVDate>();

            DtaQrTicketDeviceInfo qrTicketDeviceInfo = new DtaQrTicketDeviceInfo();
            ONPRE.Common.API.Model.DTA.NADtilTicket nADtilTicket = new ONPRE.Common.API.Model.DTA.NADtilTicket();

            // The device ID comes from the platform implementation registered with
            // DependencyService for IDevicePermission.
            qrTicketDeviceInfo.DeviceIdentifier = DependencyService.Get<IDevicePermission>().GetDeviceUniqueID();

            // Example: with only an OfukuKbn "1" reservation, RoundTripType is "1" on either tab.
            // OfukuKbn "2" is chosen only when such a reservation exists and the outbound tab
            // isn't selected.
            if (!nadtil.Reservations.Any(x => x.OfukuKbn == "2") || pageEntity.IsSelectOutboundTab == true)
            {
                qrTicketDeviceInfo.RoundTripType = "1";
                nADtilTicket = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").Tickets[0];
            }
            else
            {
                qrTicketDeviceInfo.RoundTripType = "2";
                NADtilReservation tickets = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
                // On the "2" side, the validity still comes from the "1" reservation's first
                // ticket when any "1" ticket has JoushaKenSbt "2". A missing "1" reservation or
                // ticket array counts as false through ?? false.
                if (tickets?.Tickets?.Any(x => x.JoushaKenSbt == "2") ?? false)
                {
                    nADtilTicket = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").Tickets[0];
                }
                else
                {
                    nADtilTicket = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2").Tickets[0];
                }
            }

            //有効期限
            qrTicketDeviceInfo.ValidDate = nADtilTicket.ValidTo;

            // The object is freshly built on each call, so no earlier device info fields survive
            // this write.
            localDataStore.SetDataStore(qrTicketDeviceInfo);
        }

        /// <summary>
        /// Web改札情報セット
        /// </summary>
        /// <param name="pageEntity"></param>
        public void SetDtaWebCheckinout(ShowQRTicketPageEntity pageEntity)
        {
            DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaWebCheckinOut dtaWebCheckinOut = localDataStore.GetDataStore<DtaWebCheckinOut>();

            dtaWebCheckinOut.ReservedNumber = nadtil.YoyakuNo;
            dtaWebCheckinOut.PnrReference = nadtil.PnrRef;
            // YoyakujyunNo must have a value here, since .Value on an empty nullable throws
            // InvalidOperationException.
            dtaWebCheckinOut.OrderOfReserved = nadtil.YoyakujyunNo.Value;

            int? minJininNo = nadtil.QrNinshoKanri?.Min(v => v.JininNo);
            // Unlike the button-label lookup, pageEntity and DispReservationtInfo are dereferenced
            // directly, so both must be non-null.
            QrNinshoKanri? info = nadtil.QrNinshoKanri?.Where(x => x.JininNo == minJininNo && x.KoteiSbt == 3
                        && x.OfukuKbn == pageEntity.DispReservationtInfo.OfukuKbn)
                        .FirstOrDefault();

            // The same record rule as the button label.
            if (info == null ||
                info?.NyuStatus == "00" ||
                info?.NyuStatus == "03" ||
                info?.NyuStatus == "90" ||
                (info?.NyuStatus == "02" &&
                info?.UsedStatus == "10"))
            {
                // "01" goes with RIDE_TEXT and "02" with GET_OFF_TEXT, for the same record and
                // status values.
                dtaWebCheckinOut.ShoriShubetsu = "01";
            }
            else
            {
                //乗下車
                dtaWebCheckinOut.ShoriShubetsu = "02";
            }
            localDataStore.SetDataStore(dtaWebCheckinOut);
        }

        /// <summary>
        /// 使用済乗車券利用状況照会情報を設定
        /// </summary>
        private void SettingHistoryInquiryPeriod()
        {
            DtaTKProd tKProd = localDataStore.GetDataStore<DtaTKProd>();
            // The period object is created when absent so the assignments below don't dereference
            // null.
            if (tKProd.PeriodUsedTicket == null)
            {
                tKProd.PeriodUsedTicket = new PeriodUsedTicket();
            }
            AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();
            // The setting strings are stored as they are, without parsing, as the from and to
            // year-month values.
            tKProd.PeriodUsedTicket.FromYearMonth = appSettings.GetAppSettingData("TicketListInquiryStartMonths");
            tKProd.PeriodUsedTicket.ToYearMonth = appSettings.GetAppSettingData("TicketListInquiryEndMonths");
            // Both flags are reset to "0" on every call, whatever they held before.
            tKProd.RiyozaeKbn = "0";
            tKProd.RiyozumiKbn = "0";
            // Unlike the period bounds, the maximum count is converted to an integer with ToInt.
            tKProd.RiyozumiMaxCnt = appSettings.GetAppSettingData("MaxUsedReservationsListGetNum").ToInt();
            localDataStore.SetDataStore(tKProd);
        }

        /// <summary>
        /// Web改札管理情報設定
        /// </summary>
        /// <param name="pnrRef">PNR参照番号</param>
        /// <param name="reservation">指定したOfukuKbnの予約情報</param>
        /// <param name="nADtilTickets">指定したOfukuKbnのチケット情報</param>
        /// <param name="dateTimeOfUse">利用開始日時</param>
        public void SetCheckInOutManage(string pnrRef, NADtilReservation reservation, NADtilTicket[] nADtilTickets, string dateTimeOfUse)
        {
            //使用終了日時の作成
            DateTime validTo = nADtilTickets[0].ValidTo.StringToDateTime(null);
            // Example: a ValidTo on day D gives an Enddate of day D+1 at 04:59:59. AddDays rolls
            // over month and year, so the last day of a month moves to the first of the next.
            validTo = validTo.AddDays(1);
            //翌日の04:59:59をyyyyMMddHHmmss形式で設定
            string validEndDate = new DateTime(validTo.Year, validTo.Month, validTo.Day, 4, 59, 59).ToString("yyyyMMddHHmmss");

            // Identificationid joins pnrRef, the departure station code and "0", the same "0" as
            // Hckbn. Title and Message come from the app settings and the comment store.
            Checkinoutmanage checkInOutManage = new()
            {
                Pnrref = pnrRef,
                Ekcd = reservation.DepartEkiCd,
                Hckbn = "0",
                Date = reservation.DateTimeOfUse,
                ArmDate = string.Empty,
                Enddate = validEndDate,
                Title = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("LocalPushNotificationTitle"),
                Message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020046"),
                GeofenceFlg = "0",
                Identificationid = pnrRef + reservation.DepartEkiCd + "0"
            };
            //登録
            List<Checkinoutmanage> checkInOutManageList = new()
            {
                checkInOutManage
            };
            // SetDataTable takes a list, so the single record is wrapped in a one-element list.
            localDataBase.SetDataTable(checkInOutManageList);
        }

        /// <summary>
        /// QRチケットの発行有無をを取得する
        /// </summary>
        private void SetQrTicketIssueInfo()
        {
            //システム日付取得情報
            DtaSVDate svdate = localDataStore.GetDataStore<DtaSVDate>();
            //予約電文回送情報
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            //QRチケット発行情報に二次元コード発行要否フラグを格納する
            DtaQrTicketIssueInfo qrTicketIssueInfo = localDataStore.GetDataStore<DtaQrTicketIssueInfo>();
            //二次元コード発行要否フラグを取得し、qrTicketIssueInfoに設定する
            qrTicketIssueInfo.QrTicketKbn = SubFunction.JudgeIssueQRTicket(dtaNadtil, svdate.SvDate, localDataStore);
            // The flag returned by SubFunction.JudgeIssueQRTicket replaces QrTicketKbn, and the
            // object is written back for later steps.
            localDataStore.SetDataStore(qrTicketIssueInfo);
        }

        /// <summary>
        /// 無通信改札時刻設定
        /// </summary>
        private void AppekekiTimeSettei()
        {
            //指定OfukuKbnの予約情報を取得
            DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaBaifst dtaBaifst = localDataStore.GetDataStore<DtaBaifst>();
            // Nothing is registered unless notification permission is granted and QrnoticeFlg is
            // "1".
            if (!DependencyService.Get<INotificationPermission>().AllowedNotificationPermission() || dtaBaifst.QrnoticeFlg != "1")
            {
                return;
            }
            int? minJininNo = nadtil.QrNinshoKanri?.Min(v => v.JininNo);
            // The lowest-JininNo, KoteiSbt 3 records are filtered once before the loop. Each
            // reservation then takes the first of these with its own OfukuKbn.
            IEnumerable<QrNinshoKanri>? qrNinshoKanri = nadtil.QrNinshoKanri?.Where(v => v.KoteiSbt == 3 && v.JininNo == minJininNo);
            DtaSVDate svDate = localDataStore.GetDataStore<DtaSVDate>();
            foreach (var reservation in nadtil.Reservations)
            {
                // Reservations that fail IsTicketInformation, or for which CheckKaitashiFlg
                // returns true, are skipped entirely.
                if (IsTicketInformation(reservation.OfukuKbn) && !CheckKaitashiFlg(reservation.OfukuKbn, nadtil))
                {
                    bool isAppekekiTimeSettei = false;
                    //無通信改札有無チェック
                    var qrInfo = qrNinshoKanri?.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn);
                    if (qrInfo != null)
                    {
                        //発券済でない場合
                        if (qrInfo?.UsedStatus != "20")
                        {
                            // The time check runs only when SubFunction.CheckDepartureDate accepts
                            // this reservation against the server date.
                            if (SubFunction.CheckDepartureDate(localDataStore, reservation, svDate.SvDate))
                            {
                                bool isCheckFlg = false;
                                // The arguments don't depend on the current reservation, so every
                                // iteration gets the same cst27Kbn.
                                string cst27Kbn = SubFunction.BizComParts57_CheckvalidTimeForTickets(localDataStore, nadtil, svDate.SvDate).ToString();
                                //大人
                                if (reservation.OfukuKbn == "1")
                                {
                                    // Example: cst27Kbn "2" enables the check for OfukuKbn "2" but
                                    // not "1", "1" and "3" enable both, and "0" enables neither.
                                    if (cst27Kbn == "1" || cst27Kbn == "3")
                                    {
                                        isCheckFlg = true;
                                    }
                                }
                                //子供
                                else
                                {
                                    if (cst27Kbn != "0")
                                    {
                                        isCheckFlg = true;
                                    }
                                }
                                if (isCheckFlg)
                                {
                                    // Contains is a substring match on Ekcd, and the first
                                    // matching row wins. With no matching row, appekekiqrinfo is
                                    // null and the flag stays false.
                                    Appekekiqrinfo? appekekiqrinfo = localDataBase.GetDataTable<Appekekiqrinfo>().FirstOrDefault(x => x.Ekcd.Contains(reservation.ArrivalEkiCd));
                                    if (appekekiqrinfo?.Ekflself == "1")
                                    {
                                        isAppekekiTimeSettei = true;
                                    }
                                }
                            }
                        }
                    }
                    // The second call gets PnrRef, the arrival station code and "1". Registration
                    // goes ahead only when it returns false.
                    if (isAppekekiTimeSettei && !Functions.isOSNotificationReservationRegistration(navigationService, nadtil.PnrRef, reservation.ArrivalEkiCd, "1"))
                    {
                        //チケット情報
                        var tickets = reservation.Tickets;
                        //小人av2乗車券の場合は大人av2乗車券の情報を参照する
                        if (reservation.OfukuKbn == "2")
                        {
                            // For OfukuKbn "2", if the "1" reservation's first ticket has
                            // JoushaKenSbt "2", that reservation's tickets supply the ValidTo
                            // passed below.
                            if (nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.Tickets?.FirstOrDefault()?.JoushaKenSbt == "2")
                            {
                                //大人の予約情報取得
                                var outboundReservation = localDataStore.GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "1");

                                // DtaNadtil is read again from localDataStore here, and only the
                                // tickets variable is replaced; the other arguments still come
                                // from the current reservation.
                                tickets = outboundReservation.Tickets;

                            }
                        }
                        //無通信改札のお知らせ登録処理
                        Functions.CheckoutNotificationReservation(navigationService,
                                                                  nadtil.PnrRef,
                                                                  reservation.ArrivalEkiCd,
                                                                  reservation.DateTimeOfArrival.StringToDateTime(null),
                                                                  reservation.DateTimeOfUse.StringToDateTime(null),
                                                                  reservation.DepartEki,
                                                                  reservation.ArrivalEki,
                                                                  tickets[0].ValidTo.StringToDateTime(null));
                    }
                }
            }
        }
    }
}
