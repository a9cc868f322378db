/*
 * Handles the taps on a ticket-details screen and keeps the shared screen-state records in
 * localDataStore up to date before each navigation. A button handler usually reads the current
 * TransitionParent, rewrites the DtaScrStt record with one of the SetDtaScrStt* methods, logs
 * using the old parent value, and then navigates. The DataStore methods copy the selected
 * reservations from DtaNadtil into a DtuComown record and fill DtaRLInfo for the refund, change
 * and purchase flows. Every Set* method follows the same get, modify, SetDataStore pattern, so
 * each one expects its record to exist already. The tab handlers flip IsSelectedOutBoundButton on
 * the selected subscription, where true means the outbound view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    public partial class QRTicketDetailsPageViewModel : BusinessViewModel
    {

        #region User define event

        /// <summary>
        /// 決済のクレジットカード変更ボタンが押された
        /// </summary> 
        private async Task SettlementChangeCreditCard_Clicked()
        {
            // The backup is taken before the discount check. The browser-URL branch therefore
            // leaves with the backup still held, while the normal path clears it straight away
            // below.
            localDataStore.BackupDataStore();
            // When this check is true, the card change goes through the same browser URL as the
            // reservation-details change button, and no DtaScrStt or log data is written here.
            if (CheckShareholderSpecialBenefitTicketDiscountOrEmployeeDiscount())
            {
                CreateBrowserURL(EVT_PARAM_BTN_CHANGERESERVATIONDETAILS);
                return;
            }
            localDataStore.BackUpDataClear();
            // TransitionParent must be read before SetDtaScrSttSettlementChangeCreditCard
            // overwrites it with "DSAJS262". If the order were swapped, the operation log would
            // record this screen instead of the screen that opened it.
            string transitionParent = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>().TransitionParent;
            SetDtaScrSttSettlementChangeCreditCard();
            SetDtcIfdataOpeLogSettlementChangeCreditCard(transitionParent);
            // This uses NavigateChangeModalViewAsync, while the receipt button below uses
            // NavigateModalViewAsync.
            await navigationService.NavigateChangeModalViewAsync<Models.DSAJS172.QRConfirmSubscriptionPageViewModel>();
        }

        /// <summary>
        /// 領収書発行の案内ボタンが押された
        /// </summary> 
        private async Task IssueReceipt_Clicked()
        {
            // The ordering rule matches the card change: the previous parent is captured before
            // SetDtaScrSttIssueReceipt replaces it, so the log gets the earlier value.
            string transitionParent = GetDtaScrSttTransitionParent();
            SetDtaScrSttIssueReceipt();
            SetDtcIfdataOpeLogIssueReceipt(transitionParent);
            await navigationService.NavigateModalViewAsync<Models.DSAJS501.ReceiptAddressInputPageViewModel>();
        }

        /// <summary>
        /// カレンダーに予定を追加ボタンが押された
        /// </summary>
        private async Task AddEventToCalendar_Clicked()
        {
            // The calendar work runs synchronously. The one-millisecond delay only gives this
            // async Task method something to await, and the other handlers use the same pattern.
            OpenExternalAppEventCalendarProcessing();
            await Task.Delay(1);
        }
        /// <summary>
        /// 希望タブが押された
        /// </summary> 
        private async Task HopeTab_Tapped(string val)
        {
            try
            {
                // The tab value arrives as a string and is stored as the selected number. A null
                // SelectedQRTicketDetailsSubscription on the next line lands in the catch below.
                EntScreenData.SelectedHopeTabNo = Functions.ToInt(val);
                // Subscriptions that are not QR tickets keep whichever direction they were showing
                // before.
                if (EntScreenData.SelectedQRTicketDetailsSubscription.IsQRTicket)
                {
                    // 一度往路表示にしたい
                    EntScreenData.SelectedQRTicketDetailsSubscription.IsSelectedOutBoundButton = true;
                }
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into the system alert dialog, so it never
                // reaches the command that invoked the handler.
                ConsoleLog.WriteLine("HopeTab_Tapped : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// QRチケットをご利用の方ボタンが押された
        /// </summary> 
        private async Task QrTicketGuide_Clicked()
        {
            // When IsExecuteCommand returns false for this command key and the 0.5 argument, the
            // tap is ignored and no browser opens.
            if (!IsExecuteCommand("QrTicketGuide_Clicked", 0.5))
            {
                return;
            }

            // The URL is not fixed in code. It is looked up by key in the UrlSetting record held
            // in localDataStore.
            string url = localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.UrlSetting>().GetUrlSettingData("DSAJS262-DSAJS611-IF-QRTicketGate").Url;
            await navigationService.ExecuteLaunchExternalBrowserAsync(url);
        }

        /// <summary>
        /// 当日往路タブが押された
        /// </summary> 
        private async Task OutboundTab_Tapped()
        {
            try
            {
                // A true flag means the outbound view is already showing, so the handler returns
                // without touching the property.
                if (EntScreenData.SelectedQRTicketDetailsSubscription.IsSelectedOutBoundButton)
                {
                    return;
                }

                EntScreenData.SelectedQRTicketDetailsSubscription.IsSelectedOutBoundButton = true;

                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("OutboundTab_Tapped : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 当日復路ボタンが押された
        /// </summary> 
        private async Task InboundTab_Tapped()
        {
            try
            {
                // The inbound view is shown when the flag is false. If it is already false,
                // nothing changes.
                if (!EntScreenData.SelectedQRTicketDetailsSubscription.IsSelectedOutBoundButton)
                {
                    return;
                }

                EntScreenData.SelectedQRTicketDetailsSubscription.IsSelectedOutBoundButton = false;

                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("InboundTab_Tapped : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }
        private async Task BtnYusoshogaiHelp_Clicked()
        {
            // The help popup is opened with this image name.
            DoShowHelpPopUp("help_unkyuu_chien_description.png");
            await Task.Delay(1);
        }

        /// <summary>
        /// T1詳細矢印ポイントタップイベント
        /// </summary> 
        private async Task ExpandTicketDetailPointTapped(TicketEntity aTicket)
        {
            // Each TicketEntity keeps its own expansion flag, so a tap toggles only that ticket's
            // detail area. For example, tapping twice returns it to its original state.
            aTicket.IsExpandDetailArea = !aTicket.IsExpandDetailArea;
            await Task.Delay(1);
        }

        /// <summary>
        /// 矢印ポイントタップイベント
        /// </summary> 
        private async Task ExpandDetailPointTapped(SectionEntity aSec)
        {
            //変更する
            aSec.IsExpandDetailArea = !aSec.IsExpandDetailArea;
            await Task.Delay(1);
        }


        #endregion

        #region protected virtual method

        /// <summary>
        /// 再描画する処理
        /// </summary>
        private void UpdateView()
        {
            // CreateScreen rebuilds the screen data before the drawing call, so the redraw uses
            // the rebuilt data and not stale values.
            CreateScreen();
            //画面描画
            InitializeCommunicationCompleted(false, false);

            // This line is a performance debug write and has no effect on the screen.
            PerformanceMeasurementDebugWriteLine();
        }

        public override void Dispose()
        {
            // The null-conditional call lets Dispose run safely when _modelInstance is already
            // null, for instance on a second call. The subclass fields are released before
            // base.Dispose runs last.
            _modelInstance?.Dispose();
            _modelInstance = null;
            ClearProperty(_entScreenData);
            _entScreenData = null;
            base.Dispose();
        }
        #endregion

        #region DataStore Method

        /// <summary>
        /// DTU_共通.dat設定
        /// </summary> 
        private void SetDtuComownCommon()
        {
            // The shared DtuComown record is rebuilt from DtaNadtil for the selected KiboNo. It
            // holds at most one reservation with OfukuKbn "1" and then one with "2", in that
            // order. A reservation without Sections is converted from ticket data by
            // SetDtuComownJyousyankeNomi.
            var dtuComown = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTU.DtuComown>();
            var dtaNadtil = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaNadtil>();
            dtuComown.YoyakuNo = dtaNadtil.YoyakuNo;

            var reservationLst = new List<ONPRE.Common.API.Model.DTU.Reservation>();
            // If several reservations share the same KiboNo and OfukuKbn, only the first one is
            // used and the rest are ignored.
            var reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo && x.OfukuKbn == "1");
            if (reservation != null)
            {
                if (reservation.Sections == null)
                {
                    // With no Sections, the first ticket stands in for the section. When there are
                    // no tickets, FirstOrDefault passes null and the station fields stay null.
                    reservationLst.Add(SetDtuComownJyousyankeNomi(reservation, reservation.Tickets.FirstOrDefault()));
                }
                else
                {
                    reservationLst.Add(SetDtuComown(reservation));
                }
            }
            reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo && x.OfukuKbn == "2");
            if (reservation != null)
            {
                bool isOfukuTicket = false;
                ONPRE.Common.API.Model.DTA.NADtilTicket[] tickets;
                // For the "2" reservation, if the first ticket of the "1" reservation has
                // JoushaKenSbt "2", that reservation's tickets are used with isOfukuTicket set.
                // The stations are then swapped: a "1" ticket from A to B yields a "2" section
                // from B to A. A missing "1" reservation or missing tickets makes the chain null
                // and the test false.
                if (localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaNadtil>().Reservations.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo && x.OfukuKbn == "1")?.Tickets?.FirstOrDefault()?.JoushaKenSbt == "2")
                {
                    // This repeats the lookup from the condition above; that condition has already
                    // shown the reservation and its first ticket are present.
                    tickets = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaNadtil>().Reservations.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo && x.OfukuKbn == "1").Tickets;
                    isOfukuTicket = true;
                }
                else
                {
                    tickets = reservation.Tickets;
                }

                if (reservation.Sections == null)
                {
                    reservationLst.Add(SetDtuComownJyousyankeNomi(reservation, tickets.FirstOrDefault(), isOfukuTicket));
                }
                else
                {
                    reservationLst.Add(SetDtuComown(reservation));
                }
            }
            // The Reservations array is replaced as a whole. If neither reservation matched, it
            // becomes an empty array rather than null, and YoyakuNo is still copied.
            dtuComown.Reservations = reservationLst.ToArray();
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTU.DtuComown>(dtuComown);
        }

        /// <summary>
        /// A DTA reservation is mapped to a new DTU reservation. Passenger counts are copied only
        /// when present. Sections stays null when the source has none, and each section copies a
        /// fixed set of fields plus its seats. Every section is expected to carry Train and
        /// Facility, because both are read directly.
        /// </summary>
        private ONPRE.Common.API.Model.DTU.Reservation SetDtuComown(ONPRE.Common.API.Model.DTA.NADtilReservation aReservation)
        {
            ONPRE.Common.API.Model.DTU.Reservation reservation = new ONPRE.Common.API.Model.DTU.Reservation();
            reservation.OfukuKbn = aReservation.OfukuKbn;
            if (aReservation.NumOfPassengers != null)
            {
                reservation.NumOfPassengers = new ONPRE.Common.API.Model.DTU.NumOfPassengers();
                reservation.NumOfPassengers.AdultCnt = aReservation.NumOfPassengers.AdultCnt;
                reservation.NumOfPassengers.ChildCnt = aReservation.NumOfPassengers.ChildCnt;
            }

            var listSection = new List<ONPRE.Common.API.Model.DTU.Section>();
            if (aReservation.Sections != null)
            {
                foreach (var section in aReservation.Sections)
                {
                    var dtuSection = new ONPRE.Common.API.Model.DTU.Section();
                    dtuSection.RosenNo = section.RosenNo;
                    dtuSection.TrainIcon = section.TrainIcon;
                    dtuSection.TrainMei = section.TrainMei;
                    dtuSection.DepartEki = section.DepartEki;
                    dtuSection.ArrivalEki = section.ArrivalEki;
                    dtuSection.DateTimeOfUse = section.DateTimeOfUse;
                    dtuSection.DateTimeOfArrival = section.DateTimeOfArrival;
                    // New Train and Facility objects are created, so the DTU section gets only the
                    // listed fields and does not share these instances with the DTA section.
                    dtuSection.Train = new ONPRE.Common.API.Model.DTU.Train();
                    dtuSection.Facility = new ONPRE.Common.API.Model.DTU.Facility();
                    dtuSection.Train.TrainNo = section.Train.TrainNo;
                    dtuSection.Facility.SetsubiSbt = section.Facility.SetsubiSbt;
                    dtuSection.Facility.KinKitu = section.Facility.KinKitu;
                    dtuSection.Facility.GoshaSkbt = section.Facility.GoshaSkbt;
                    dtuSection.Facility.KosituFutai = section.Facility.KosituFutai;
                    dtuSection.Facility.GcSkbt = section.Facility.GcSkbt;
                    dtuSection.ZoHyoji = section.ZoHyoji;

                    // A section with no seats keeps Seats null instead of an empty array.
                    if (section.Seats != null)
                    {
                        var lstSeat = new List<ONPRE.Common.API.Model.DTU.Seat>();
                        foreach (var seat in section.Seats)
                        {
                            lstSeat.Add(new ONPRE.Common.API.Model.DTU.Seat()
                            {
                                GsNo = seat.GsNo,
                                BlockNo = seat.BlockNo,
                                Retsu = seat.Retsu
                            });
                        }
                        dtuSection.Seats = lstSeat.ToArray();
                    }
                    listSection.Add(dtuSection);
                }
                reservation.Sections = listSection.ToArray();
            }
            return reservation;
        }

        /// <summary>
        /// ReservationInfo is replaced with a fresh object built from DtaNadtil. YoyakujyunNo.Value
        /// requires that nullable field to hold a value, or an InvalidOperationException is thrown.
        /// </summary>
        public void SetDtaRLInfoJudgeRefundOrCancellation()
        {
            ONPRE.Common.API.Model.DTA.DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaRLInfo>();
            var dtaNadtil = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaNadtil>();
            dtaRLInfo.ReservationInfo = new ONPRE.Common.API.Model.DTA.ReservationInfo()
            {
                ReservedNumber = dtaNadtil.YoyakuNo,
                PnrReference = dtaNadtil.PnrRef,
                OrderOfReserved = dtaNadtil.YoyakujyunNo.Value
            };
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaRLInfo>(dtaRLInfo);
        }
        /// <summary>
        /// A receipt number is written as well as the reservation info. A missing or empty
        /// ReceiptInfo becomes a one-element array; otherwise only the first element's
        /// ReceiptNumber is overwritten and any later elements are left as they are.
        /// </summary>
        public void SetDtaRLInfoChangeReservationDetail()
        {
            ONPRE.Common.API.Model.DTA.DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaRLInfo>();
            var dtaNadtil = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaNadtil>();

            if (dtaRLInfo.ReceiptInfo == null || dtaRLInfo.ReceiptInfo.Length == 0)
            {
                dtaRLInfo.ReceiptInfo = new ONPRE.Common.API.Model.DTA.ReceiptInfo[]
                {
                    new ONPRE.Common.API.Model.DTA.ReceiptInfo()
                    {
                        ReceiptNumber = dtaNadtil.UkeNo1
                    }
                };                
            }
            else
            {
                dtaRLInfo.ReceiptInfo[0].ReceiptNumber = dtaNadtil.UkeNo1;
            }

            dtaRLInfo.ReservationInfo = new ONPRE.Common.API.Model.DTA.ReservationInfo()
            {
                ReservedNumber = dtaNadtil.YoyakuNo,
                PnrReference = dtaNadtil.PnrRef,
                OrderOfReserved = dtaNadtil.YoyakujyunNo.Value
            };
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaRLInfo>(dtaRLInfo);
        }

        /// <summary>
        /// Only ReservationInfo is cleared. ReceiptInfo and the other fields of DtaRLInfo stay
        /// unchanged for the purchase flow.
        /// </summary>
        public void SetDtaRLInfoAdditionalPurchaseTicket()
        {
            ONPRE.Common.API.Model.DTA.DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaRLInfo>();
            //予約情報のクリア
            dtaRLInfo.ReservationInfo = null;

            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaRLInfo>(dtaRLInfo);
        }
        /// <summary>
        /// A reservation with no Sections gets exactly one section built from a ticket. Its
        /// stations come from aTicket, while its times come from the reservation itself. A null
        /// aTicket leaves both stations null.
        /// </summary>
        private ONPRE.Common.API.Model.DTU.Reservation SetDtuComownJyousyankeNomi(ONPRE.Common.API.Model.DTA.NADtilReservation aReservation, ONPRE.Common.API.Model.DTA.NADtilTicket? aTicket, bool aIsOfukuTicket = false)
        {
            ONPRE.Common.API.Model.DTU.Reservation reservation = new ONPRE.Common.API.Model.DTU.Reservation();
            reservation.OfukuKbn = aReservation.OfukuKbn;
            if (aReservation.NumOfPassengers != null)
            {
                reservation.NumOfPassengers = new ONPRE.Common.API.Model.DTU.NumOfPassengers();
                reservation.NumOfPassengers.AdultCnt = aReservation.NumOfPassengers.AdultCnt;
                reservation.NumOfPassengers.ChildCnt = aReservation.NumOfPassengers.ChildCnt;
            }

            var listSection = new List<ONPRE.Common.API.Model.DTU.Section>();

            //乗車券のみの場合、Ticket情報を区間情報として移し替える
            var dtuSection = new ONPRE.Common.API.Model.DTU.Section();
            // With aIsOfukuTicket set, departure and arrival are swapped. A ticket from A to B
            // therefore gives a section from B to A.
            dtuSection.DepartEki = !aIsOfukuTicket ? aTicket?.DepartEki : aTicket?.ArrivalEki;
            dtuSection.ArrivalEki = !aIsOfukuTicket ? aTicket?.ArrivalEki : aTicket?.DepartEki;
            dtuSection.DateTimeOfUse = aReservation.DateTimeOfUse;
            dtuSection.DateTimeOfArrival = aReservation.DateTimeOfArrival;
            listSection.Add(dtuSection);

            reservation.Sections = listSection.ToArray();

            return reservation;
        }
        #endregion

        #region DtaScrStt Method

        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttShowTicketDetailsScreen()
        {
            // OperationMode is set to "0". When StartKbn is "01" or "03", it becomes "00" and the
            // push and screen fields are cleared, so any later call finds "00" and leaves those
            // fields alone.
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            ONPRE.Common.API.Model.DTA.DtaNadtil dtaNadtil = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaNadtil>();

            dtaScrStt.OperationMode = "0";
            if (dtaScrStt.StartKbn == "01" || dtaScrStt.StartKbn == "03")
            {
                dtaScrStt.BusinessKbn = string.Empty;
                dtaScrStt.StartKbn = "00";
                dtaScrStt.PushtrsId = null;
                dtaScrStt.ScreenId = null;
                dtaScrStt.Parameter = null;
            }
            dtaScrStt.YoyakuJtKbn = dtaNadtil.YoyakujtKbn;
            // For YoyakujtKbn "0" or "3", the payment is the one matching KiboNo, and that match
            // must exist. For any other value, the first payment is used. The boolean KessaiFlg is
            // stored as "1" or "0".
            if (dtaNadtil.YoyakujtKbn == "0" || dtaNadtil.YoyakujtKbn == "3")
            {
                var payment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo);
                dtaScrStt.PriyoFlg = payment.PriyoFlg;
                dtaScrStt.KessaiKbn = payment.KessaiFlg ? "1" : "0";
                dtaScrStt.StartUriDay = payment.StartUriDay;
            }
            else
            {
                dtaScrStt.PriyoFlg = dtaNadtil.Payments[0].PriyoFlg;
                dtaScrStt.KessaiKbn = dtaNadtil.Payments[0].KessaiFlg ? "1" : "0";
                dtaScrStt.StartUriDay = dtaNadtil.Payments[0].StartUriDay;
            }
            // Both flags are reset to null, so values set earlier by the change and
            // additional-purchase methods do not carry over into the details screen.
            dtaScrStt.ChangeAfterStartUseFlg = null;
            dtaScrStt.AdditionalTicketsFlg = null;
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttBackButton()
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            // TicketListReqUkeNo is cleared to an empty string, not null.
            // SetDtaScrSttSettlementChangeCreditCard compares it against string.Empty when
            // choosing ReservationKbn.
            dtaScrStt.TransitionParent = "DSAJS262";
            dtaScrStt.TicketListReqUkeNo = string.Empty;
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttChangeReservationDetails(string aEventName)
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            dtaScrStt.TransitionParent = "DSAJS262";

            dtaScrStt.OperationMode = "5";
            dtaScrStt.BusinessKbn = "2";
            dtaScrStt.ReservationKbn = "0";

            // An event name matching no case leaves RoundTripKbn and ChangeAfterStartUseFlg as
            // they were. Only the inbound case changes OperationMode, to "8", and it sets the flag
            // only when IsAfterStartingUseFukuro returns true; otherwise the earlier flag is kept.
            switch (aEventName)
            {
                case "ChangeReservationDetailsOneWay":
                    dtaScrStt.RoundTripKbn = "1";
                    dtaScrStt.ChangeAfterStartUseFlg = "1";
                    break;
                case "ChangeReservationDetailsOutbound_Clicked":
                    dtaScrStt.RoundTripKbn = "2";
                    dtaScrStt.ChangeAfterStartUseFlg = "1";
                    break;
                case "ChangeReservationDetailsInbound_Clicked":
                    dtaScrStt.OperationMode = "8";
                    dtaScrStt.RoundTripKbn = "3";
                    //復路の利用開始後の場合
                    if (IsAfterStartingUseFukuro())
                    {
                        dtaScrStt.ChangeAfterStartUseFlg = "1";
                    }
                    break;
                // The plain change-button event clears the flag but leaves RoundTripKbn at
                // whatever value it already held.
                case EVT_PARAM_BTN_CHANGERESERVATIONDETAILS:
                    dtaScrStt.ChangeAfterStartUseFlg = null;
                    break;
            }
            dtaScrStt.TicketType = "1";
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttJudgeRefundProcess()
        {
            // The refund and cancellation setters differ only in BusinessKbn and ReservationKbn:
            // "5" with "0" here, and "4" with "1" in the method below.
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            dtaScrStt.TransitionParent = "DSAJS262";

            dtaScrStt.OperationMode = "5";
            dtaScrStt.BusinessKbn = "5";
            dtaScrStt.ReservationKbn = "0";

            dtaScrStt.TicketType = "1";
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttJudgeCancellationProcess()
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            dtaScrStt.TransitionParent = "DSAJS262";

            dtaScrStt.OperationMode = "5";
            dtaScrStt.BusinessKbn = "4";
            dtaScrStt.ReservationKbn = "1";

            dtaScrStt.TicketType = "1";
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttAdditionalPurchaseTicket()
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            dtaScrStt.TransitionParent = "DSAJS262";

            // This is the only setter that sets AdditionalTicketsFlg.
            // SetDtaScrSttShowTicketDetailsScreen resets it to null.
            dtaScrStt.OperationMode = "1";
            dtaScrStt.BusinessKbn = "1";
            dtaScrStt.ReservationKbn = "0";
            dtaScrStt.AdditionalTicketsFlg = "1";

            dtaScrStt.TicketType = "1";
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttQrCodeDistribute()
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            dtaScrStt.TransitionParent = "DSAJS262";

            // Both kinds are cleared to empty strings. OperationMode and TicketType are left at
            // their earlier values.
            dtaScrStt.BusinessKbn = string.Empty;
            dtaScrStt.ReservationKbn = string.Empty;
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttSettlementChangeCreditCard()
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            ONPRE.Common.API.Model.DTA.DtaNadtil dtaNadtil = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaNadtil>();

            dtaScrStt.TransitionParent = "DSAJS262";
            dtaScrStt.OperationMode = "5";
            // BusinessKbn is "3" for YoyakujtKbn "0" or "3", and "2" for every other value.
            if (dtaNadtil.YoyakujtKbn == "0" || dtaNadtil.YoyakujtKbn == "3")
            {
                dtaScrStt.BusinessKbn = "3";
            }
            else
            {
                dtaScrStt.BusinessKbn = "2";
            }

            // ReservationKbn is "0" only for an empty TicketListReqUkeNo with YoyakujtKbn "0". It
            // is "1" for a non-empty or null number, or for YoyakujtKbn "1" or "3". For example,
            // an empty number with YoyakujtKbn "3" gives "1". Other combinations keep the earlier
            // value.
            if (dtaScrStt.TicketListReqUkeNo == string.Empty && dtaNadtil.YoyakujtKbn == "0")
            {
                dtaScrStt.ReservationKbn = "0";
            }
            else if (dtaScrStt.TicketListReqUkeNo != string.Empty || dtaNadtil.YoyakujtKbn == "1" || dtaNadtil.YoyakujtKbn == "3")
            {
                dtaScrStt.ReservationKbn = "1";
            }

            string selectOtokyuSyoKbn = null;
            // The value "1" wins over "2": if any payment has OtokyusyoFlg "1", the result is "1"
            // even when another payment has "2". Null Payments or no match leaves the result null.
            if (dtaNadtil.Payments?.Any(x => x.OtokyusyoFlg == "1") ?? false)
            {
                selectOtokyuSyoKbn = "1";
            }
            else if (dtaNadtil.Payments?.Any(x => x.OtokyusyoFlg == "2") ?? false)
            {
                selectOtokyuSyoKbn = "2";
            }

            dtaScrStt.SelectOtokyuSyoKbn = selectOtokyuSyoKbn;

            dtaScrStt.TicketType = "1";
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttIssueReceipt()
        {
            // This is the same as the QR distribution setter except that it also sets TicketType
            // to "1". OperationMode is left unchanged.
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();

            dtaScrStt.TransitionParent = "DSAJS262";
            dtaScrStt.BusinessKbn = string.Empty;
            dtaScrStt.ReservationKbn = string.Empty;

            dtaScrStt.TicketType = "1";
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttAddEventToCalendar()
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();

            // Only ErrCodeRenban is written. The calendar, next-process and unavailable-app
            // setters each store their own fixed code.
            dtaScrStt.ErrCodeRenban = "8029";
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttDialogResult()
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            // The StartKbn reset is the same as in SetDtaScrSttShowTicketDetailsScreen, but
            // BusinessKbn and the other fields are left as they are.
            if (dtaScrStt.StartKbn == "01" || dtaScrStt.StartKbn == "03")
            {
                dtaScrStt.StartKbn = "00";
                dtaScrStt.PushtrsId = null;
                dtaScrStt.ScreenId = null;
                dtaScrStt.Parameter = null;
            }
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttCheckNextProcess()
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();

            dtaScrStt.ErrCodeRenban = "8026";
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }
        /// <summary>
        /// DTA_情報.SttのDtaScrStt設定
        /// </summary>
        public void SetDtaScrSttCheckNotAvailableApp()
        {
            ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();

            dtaScrStt.ErrCodeRenban = "8027";
            localDataStore.SetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// 条件を満たすデータがあればプッシュ通知履歴詳細チェックデータをセットする
        /// </summary>
        /// <param name="aCheckData"></param>
        public void SetPushNotificationHistoryDetailsTable(MOBILE.Common.DB.Table.PushNoticeReadManage aCheckData)
        {
            // This acts only while StartKbn is still "01". It must therefore run before
            // SetDtaScrSttDialogResult or SetDtaScrSttShowTicketDetailsScreen resets StartKbn to
            // "00", after which it does nothing. A null aCheckData is skipped.
            if (localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>().StartKbn == "01")
            {
                if (aCheckData != null)
                {
                    var pushNoticeReadManageList = new List<MOBILE.Common.DB.Table.PushNoticeReadManage>();

                    aCheckData.ReadFlg = "1";//1:既読にする
                    // The read time is the server date held in DtaSVDate, not the device clock.
                    aCheckData.LastUpdateTime = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaSVDate>().SvDate;
                    pushNoticeReadManageList.Add(aCheckData);

                    // The updated row is written as a one-element list to the local database
                    // table.
                    localDataBase.SetDataTable<MOBILE.Common.DB.Table.PushNoticeReadManage>(pushNoticeReadManageList);
                }
            }
        }
        #endregion
    }
}
