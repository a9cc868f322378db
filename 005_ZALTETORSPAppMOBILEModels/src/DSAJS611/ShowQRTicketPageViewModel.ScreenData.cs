/*
 * Builds the QR ticket screen state from the stored reservation, QR authentication and server-date
 * data. SetScreenData decides which direction tab is enabled and selected, then builds one
 * ReservationInfo per reservation: message flags from CreateQrCodeArea, QR code and timer text, a
 * summary TicketAreaEntity, check-in buttons, a status stamp, refund visibility and one
 * TicketAreaEntity per section. IsTicketInformation decides whether a direction has ticket details
 * to show, and it is used both for the screen rows and inside CreateQrCodeArea. The three
 * callbacks at the end only raise view-model events after the server business date is fetched.
 */
using System;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    public partial class ShowQRTicketPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Fills pageEntity in place; the shown code reads the data stores but does not write to
        /// them. The tab flags and isTabOutBound are settled first because the final
        /// DispReservationtInfo choice depends on them.
        /// </summary>
        public void SetScreenData(ShowQRTicketPageEntity pageEntity)
        {
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var dtaSVDate = localDataStore.GetDataStore<DtaSVDate>();

            // This flag is set from QrNinshoKanri being null, not from it being empty. It is later
            // passed to CreateQrCodeArea as offHoursLayout and also hides the status stamp.
            bool isQRKanriEmpty = dtaNadtil.QrNinshoKanri == null;

            // Finds the lowest passenger number across all authentication records. For records
            // with JininNo 2, 1 and 1, minJininNo is 1.
            var minJininNo = dtaNadtil?.QrNinshoKanri?.Min(v => v.JininNo);
            // Keeps only the lowest-numbered passenger's records with KoteiSbt 3, so each
            // direction is looked up from this list with FirstOrDefault.
            var ninshoList = dtaNadtil.QrNinshoKanri?.Where(v => v.KoteiSbt == 3).Where(v => v.JininNo == minJininNo).ToList();

            // True when any reservation is for the return direction ("2"). It drives the orange
            // bar, the round-trip checks and the isFukuro argument.
            var isRoundToInfo = dtaNadtil.Reservations.Any(x => x.OfukuKbn == "2") ;
            //受付情報（QRチケット認証管理）.往復区分 = 1、予約情報＜往路＞が存在しない場合、オレンジ色のバーを表示する
            if(isRoundToInfo)
            {   
                pageEntity.IsVisibleOufukukbn = true;
            }
            else
            {
                pageEntity.IsVisibleOufukukbn = false;
            }

            // Gets the outbound authentication record, which is used below to decide whether the
            // outbound tab stays selected.
            var ninshoOutbound = ninshoList?.FirstOrDefault(x => x.OfukuKbn == "1");

            var qrResult = SubFunction.BizComParts57_CheckvalidTimeForTickets(localDataStore, dtaNadtil, dtaSVDate.SvDate);

            // Compared as a string below. Only "2" and "4" change the tab state.
            string timeOutboundResult = qrResult.ToString();

            // 往路のタブ制御
            bool isTabOutBound = true;

            // タブ非表示、往路の情報を表示
            pageEntity.IsEnabledOutboundTab = true;
            pageEntity.IsSelectOutboundTab = true;

            // True when an outbound reservation ("1") exists. Together with isRoundToInfo this
            // detects a purchase of the return journey only.
            var isRoundToInfoReservation = dtaNadtil.Reservations.Any(x => x.OfukuKbn == "1");

            // 復路のみ購入
            if (isRoundToInfo && !isRoundToInfoReservation)
            {
                // With only a return reservation, the outbound tab is disabled and the return
                // entry is the one displayed.
                pageEntity.IsEnabledOutboundTab = false;
                pageEntity.IsSelectOutboundTab = false;
                isTabOutBound = false;
            }
            else
            {
                // 利用状態（往路）が利用済である場合はシート管理の日付、時刻から「利用可能」（15：00）経過していたら、何も表示しない
                if (ninshoOutbound?.UsedStatus == "20" && isRoundToInfo)
                {
                    // The outbound tab stays enabled but is not selected, so the return entry is
                    // displayed while the outbound one can still be chosen.
                    pageEntity.IsEnabledOutboundTab = true;
                    pageEntity.IsSelectOutboundTab = false;
                    isTabOutBound = false;
                }
            }

            // 「利用可能」（15：00）を経過しているか判断
            if (timeOutboundResult == "2"
                || timeOutboundResult == "4")
            {
                // This check runs after the branches above and overrides them. A result of "2" or
                // "4" always disables the outbound tab and displays the return entry.
                pageEntity.IsEnabledOutboundTab = false;
                pageEntity.IsSelectOutboundTab = false;
                isTabOutBound = false;
            }

            // QRのデータ
            var qrTicketInfo = localDataStore.GetDataStore<DtaQrTicketInfo>();

            // Set only for a round trip whose outbound reservation has a ticket with JoushaKenSbt
            // "2". When set, every direction takes its date, validity and stations from the
            // outbound tickets.
            bool IsDispGsWebOpMessage = false; //ＧＳ・Ｗｅｂ窓口表示制御
            // Empty unless the branch below copies in the outbound reservation's tickets.
            NADtilTicket[] tickets = new NADtilTicket[0];

            //復路契約表示
            if (isRoundToInfo)
            {
                //復路：特急か否か
                var outBoundExpress = dtaNadtil?.Reservations?.FirstOrDefault(x => x.OfukuKbn == "1");
                var isOutBoundExpress = outBoundExpress?.Tickets?.Any(x => x.JoushaKenSbt == "2");
                if (isOutBoundExpress == true)
                {
                    IsDispGsWebOpMessage = true;
                    // Repeats the same outbound lookup as outBoundExpress and keeps its Tickets
                    // array for the per-reservation loop.
                    tickets = dtaNadtil?.Reservations?.FirstOrDefault(x => x.OfukuKbn == "1")?.Tickets;
                }
            }

            var list = new ObservableCollection<ReservationInfo>();
            foreach (var reservation in dtaNadtil.Reservations)
            {
                // Matches this reservation's direction against the filtered list, so ninsho is
                // null when the lowest-numbered passenger has no record for this direction.
                var ninsho = ninshoList?.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn);
                
                var item = new ReservationInfo();
                item.OfukuKbn = reservation.OfukuKbn;

                //共有利用有効期間切れの場合
                if (reservation.SharedUseFlg)
                {
                    // A shared-use reservation hides the train ticket and the ticket area, and
                    // shows the reuse-prevention display instead.
                    item.IsVisibleTrainTicket = false;
                    item.IsVisibleTicketArea = false;
                    item.IsVisibleReusePrevention = true;
                }
                else
                {
                    item.IsVisibleTrainTicket = true;
                    item.IsVisibleTicketArea = true;
                    item.IsVisibleReusePrevention = false;
                }

                // Sets the message flags on item and reports through isQRArea whether the live QR
                // area was chosen. isQRArea later controls the QR ticket number and the
                // check-in/out button.
                item = CreateQrCodeArea(item, isQRKanriEmpty, reservation, dtaSVDate.SvDate, ninsho, isRoundToInfo, out bool isQRArea);

                // QRコード認証管理情報
                var qrTicket = qrTicketInfo.QrTicketInfo?.Where(x => x.RoundTripType == reservation.OfukuKbn)?.FirstOrDefault(x => x.SelfFlg);

                // Looked up from the stored reservations rather than from this loop's reservation,
                // so a return row can count as having ticket information through the outbound
                // tickets.
                var isTicketInfo = IsTicketInformation(reservation.OfukuKbn);
                
                // 券面情報の3行目
                //---------------------------------------------------------------------
                if (isTicketInfo)
                {
                    // (*) QRコード
                    item.QrCode = SubFunction.ConvertHexStringToBinaryString(qrTicket?.QrData);

                    // Each direction has its own timer count: "1" uses the outbound counter and
                    // every other value uses the return counter.
                    var elapsedTime = reservation.OfukuKbn == "1" ? _qrCodeOutboundTimerCnt : _qrCodeReturnTimerCnt;
                    GetQrCodeTime(reservation.OfukuKbn, elapsedTime, out string dispTime);

                    // The same formatted time goes to ElapsedTime when the ticket is used ("20")
                    // and to ExpirationDateTime otherwise. Only one of these is visible at a time.
                    if (ninsho?.UsedStatus == "20")
                    {
                        item.IsVisibleExpirationDate = false;
                        item.ElapsedTime = dispTime;
                    }
                    else
                    {
                        item.IsVisibleExpirationDate = true;
                        item.ExpirationDateTime = dispTime;
                    }

                    // 自動更新は、常に動作するように変更する
                    item.IsEnableReload = true;
                }

                // This entity becomes the first entry of the row's ticket area list. Section
                // entries are appended after it.
                var ticketInformation = new TicketAreaEntity();
                ticketInformation.IsVisibleTrain = false;
                // (*0) 区間指定変更ボタン
                //---------------------------------------------------------------------
                if (isTicketInfo)
                {
                    ticketInformation.IsVisibleTrain = true;

                    // 特急地かつ、復路情報が存在する場合
                    if (IsDispGsWebOpMessage)
                    {
                        // Takes dates from the first outbound ticket even when the current
                        // reservation is the return one.
                        ticketInformation.DepartureDate = GetTicketBoardingDate(tickets[0].ValidFrom);

                        ticketInformation.TermOfValidity = GetTicketValidityPeriod(tickets[0].ValidTo, tickets[0].ValidFrom);

                        if (reservation.OfukuKbn == "2")
                        {
                            // For the return row the outbound ticket's stations are swapped. An
                            // outbound ticket from A to B shows boarding B and arrival A.
                            ticketInformation.BoardingStation = tickets[0].ArrivalEki;
                            ticketInformation.ArrivalStation = tickets[0].DepartEki;
                        }
                        else
                        {
                            // The outbound row uses its own first ticket's stations in their
                            // normal order.
                            ticketInformation.BoardingStation = reservation.Tickets[0].DepartEki;
                            ticketInformation.ArrivalStation = reservation.Tickets[0].ArrivalEki;
                        }

                    }

                    else if (reservation.Tickets != null)
                    {
                        // Without the outbound-ticket override, the row uses its own first ticket.
                        // This runs only when Tickets is not null.
                        ticketInformation.DepartureDate = GetTicketBoardingDate(reservation.Tickets[0].ValidFrom);

                        ticketInformation.TermOfValidity = GetTicketValidityPeriod(reservation.Tickets[0].ValidTo, reservation.Tickets[0].ValidFrom);

                        ticketInformation.BoardingStation = reservation.Tickets[0].DepartEki;
                        ticketInformation.ArrivalStation = reservation.Tickets[0].ArrivalEki;
                    }

                    ticketInformation.AdultNum = reservation.NumOfPassengers.AdultCnt.ToString();
                    ticketInformation.ChildNum = reservation.NumOfPassengers.ChildCnt.ToString();
                    // A null change count is shown as "0".
                    ticketInformation.TransferNum = (reservation.ChangeCnt ?? 0).ToString();
                    ticketInformation.QrTicketNum = GetQrTicketNumber(qrTicket?.QrTicketNo);

                    // Used tickets and rows without the QR area both hide the check-in/out button.
                    if (!isQRArea || ninsho?.UsedStatus == "20")
                    {
                        // Equivalent to isQRArea, so a used ticket that still has the QR area
                        // keeps its number visible.
                        ticketInformation.IsVisibleQrTicketNum = isQRArea == true ? true : false;
                        item.IsVisibleCheckInOutBtn = false;
                    }
                    else
                    {
                        // (*16) QR乗車券番号
                        //---------------------------------------------------------------------
                        ticketInformation.IsVisibleQrTicketNum = true;
                        item.IsVisibleCheckInOutBtn = true;

                        // 改札口で認証情報.入場状態が部分改札入場後(00)、改札口の改札外乗車後返却(90)、
                        // 入場状態が入場後（01）かつ、利用状態が利用前である場合、乗車ボタン表示
                        if (ninsho?.NyuStatus == "00"
                            || ninsho?.NyuStatus == "03"
                            || ninsho?.NyuStatus == "90"
                            || (ninsho?.NyuStatus == "02" && ninsho?.UsedStatus == "10"))
                        {
                            item.IsVisibleCheckInOutRideBtn = true;
                        }
                        else
                        {
                            item.IsVisibleCheckInOutRideBtn = false;
                        }
                    }
                }
                //　⑪、⑫券面情報(入出場区画、入出場駅名)--------------------------------------------------------------------
                // 受付情報（QRチケット認証管理）の入場状態＝部分改札入場後(00)/改札外乗車後返却後(90)は非表示とする
                if (isQRKanriEmpty || ninsho is null || ninsho?.NyuStatus == "00" || ninsho?.NyuStatus == "90")
                {
                    // The stamp is hidden when there are no authentication records, no record for
                    // this direction, or entry status "00" or "90".
                    item.IsVisableStatusStamp = false;
                    item.StatusText = String.Empty;
                    item.StationName = String.Empty;
                }
                else
                {
                    item.IsVisableStatusStamp = true;
                    if (ninsho?.NyuStatus == "01" || ninsho?.NyuStatus == "91")
                    {
                        // Falls back to the first ticket's departure station when the entry
                        // station is null or empty.
                        item.StationName = String.IsNullOrEmpty(ninsho?.NyujoEki)
                            ? reservation.Tickets[0].DepartEki
                            : ninsho?.NyujoEki;

                        // Within statuses "01" and "91", a used ticket ("20") shows the exit text
                        // first. Otherwise "01" shows the entry text and "91" shows the
                        // own-station exit text.
                        if (ninsho?.UsedStatus == "20")
                        {
                            item.StatusText = EXIT_TEXT;
                        }
                        else if (ninsho?.NyuStatus == "01")
                        {
                            item.StatusText = ENTER_TEXT;
                        }
                        else
                        {
                            item.StatusText = OWN_EKI_EXIT_TEXT;
                        }
                    }
                    else
                    {
                        // Any other entry status shows the exit station with the exit text.
                        item.StationName = ninsho?.ShutsujoEki;
                        item.StatusText = EXIT_TEXT;
                    }
                }

                // ⑫-1払戻ボタン表示区分
                var ninshoPayBack = dtaNadtil.QrNinshoKanri?.Where(x => x.OfukuKbn == reservation.OfukuKbn);
                // Checks all authentication records for this direction, not only the filtered
                // passenger's. ninshoPayBack is null only when QrNinshoKanri is null, because
                // Where never returns null.
                item.IsVisableRefund = ninshoPayBack is not null 
                    && ninshoPayBack.Any(x => x.MoshideStatus == "1");

                
                // 区間帯
                if (reservation.Sections == null || reservation.Sections?.Length == 0)
                {
                    // With no sections, the summary entry shows its message area instead of
                    // section rows.
                    ticketInformation.IsVisibleMessage = true;
                }
                else
                {
                    // Reads the GS/Web flag from the first payment. When it is true, the summary
                    // entry hides the express area and shows the configured message text.
                    ticketInformation = SetDispGsWebOpMessage(ticketInformation, dtaNadtil.Payments[0].GsWebOpFlg);
                }

                var list2 = new ObservableCollection<TicketAreaEntity>();
                list2.Add(ticketInformation);

                // 受付情報（決済情報）.ＧＳ・Ｗｅｂ窓口フラグ＝0の場合
                // 予約情報.区間毎帯がある場合
                foreach (var section in reservation.Sections ?? new NADtilSection[0])
                {
                    // When the flag is true, the loop exits on its first pass, so the list holds
                    // only the summary entry.
                    if (dtaNadtil.Payments[0].GsWebOpFlg)
                    {
                        break;
                    }
                    ticketInformation = new TicketAreaEntity();
                    ticketInformation.IsVisibleExpress = true;
                    ticketInformation.IsVisibleGsWebOpMessage = false;
                    // TicketType is left unset for any TrainIcon other than "1" or "2".
                    if (section.TrainIcon == "1")
                    {
                        ticketInformation.TicketType = SHINKANSEN_TEXT;
                    }
                    else if (section.TrainIcon == "2")
                    {
                        ticketInformation.TicketType = ZAIRAISEN_TEXT;
                    }
                    ticketInformation.TicketHatuEkiNm = section.DepartEki;
                    ticketInformation.TicketChakuEkiNm = section.ArrivalEki;
                    var tempHizuke = Functions.StringToDateTime(section.DateTimeOfUse, null);
                    // Formats the day and month without leading zeros. For example, a use date of
                    // March 5 becomes "3月5日".
                    ticketInformation.HatsuDate = tempHizuke.ToString("M月d日");
                    ticketInformation.HatsuTime = Functions.StringToDateTime(section.DateTimeOfUse, null);
                    ticketInformation.TrainNm = section.TrainMei;
                    // Derives the facility icon file, text and optional sub text from the
                    // section's facility codes. A non-empty sub text also makes the Gran Class
                    // seat line visible.
                    var temp = new BusinessCommon.Share.Functions.ResultFacilityIconFileNameAndTextName(section.Facility.SetsubiSbt, section.Facility.GcSkbt, section.Facility.KosituFutai);
                    ticketInformation.FacilityName = temp.TextName;
                    ticketInformation.FacilityIconType = temp.IconFileName;
                    ticketInformation.GranClassSeatIsVisible = !String.IsNullOrEmpty(temp.SubText);
                    ticketInformation.GranClassSeatFacility = temp.SubText;

                    if (section.Seats != null)
                    {
                        // 地紋席指定の座席がある場合、「増」のテキストを表示する
                        var temppChec = section.ZoHyoji == "1" ? "増" : String.Empty;

                        // Reuses minJininNo for the seat holder with the lowest passenger number.
                        // ninshoList is already built, so overwriting it does not change the
                        // authentication lookups.
                        minJininNo = section.Seats.Min(x => x.JininNo);
                        var tempSeat = section.Seats.FirstOrDefault(x => x.JininNo == minJininNo);

                        // For ZoHyoji "1", GsNo 7, BlockNo 12 and Retsu "A", the texts are "増7"
                        // followed by LABEL_TEXT_GOSYA, then "12番" and "A席".
                        ticketInformation.Gosha = temppChec + tempSeat.GsNo.ToString() + LABEL_TEXT_GOSYA;
                        ticketInformation.Bango = tempSeat.BlockNo.ToString() + "番";
                        ticketInformation.Seki = tempSeat.Retsu + "席";
                    }

                    list2.Add(ticketInformation);
                }

                item.TicketAreaEntityList = new ObservableCollection<TicketAreaEntity>();
                // The list is assigned as a whole, so any binding sees the completed list rather
                // than each item being added.
                item.TicketAreaEntityList = list2;
                list.Add(item);
            }

            pageEntity.ReservationInfoList = new ObservableCollection<ReservationInfo>();
            pageEntity.ReservationInfoList = list;

            if (isTabOutBound)
            {
                // FirstOrDefault yields null when no entry has the chosen direction.
                pageEntity.DispReservationtInfo = pageEntity.ReservationInfoList.FirstOrDefault(x => x.OfukuKbn == "1");
            }
            else
            {
                pageEntity.DispReservationtInfo = (pageEntity.ReservationInfoList.FirstOrDefault(x => x.OfukuKbn == "2"));
            }

        }

        /**
        * @brief ④、⑤券面情報１行目となる券面情報を作成する。
        * @param reservationInfo 1つのリストに表示する情報
        * @param offHoursLayout 時間外フラグ
        * @param reservation 受付情報（認証管理）.予約情報
        * @param sVDate システム間連携搬送データ（システム日付）.シート管理日付
        * @param ninsho 該当の受付情報（認証管理）
        * @param isFukuro 往復切符か否か
        * @param isQrArea　上記配下の項目を作成するか（true:作成する false:作成しない）
        * @return 作成した項目群
        */
        private ReservationInfo CreateQrCodeArea(ReservationInfo reservationInfo, bool offHoursLayout, NADtilReservation reservation,
                                                 string sVDate, QrNinshoKanri ninsho, bool isFukuro, out bool isQrArea)
        {
            // Only the final else branch sets this to true, so every early return and message
            // branch leaves the QR area off.
            isQrArea = false;

            // (*1) 時間外メッセージ
            //---------------------------------------------------------------------
            // QRによる乗車区間表示の場合
            // 業務共通部品「予約情報発着日取得ロジック」を使用し、QRによる乗車区間の予約情報の発日、着日を取得する。
            if (!IsTicketInformation(reservation.OfukuKbn))
            {
                // With no ticket information for the direction, all QR messages are hidden and
                // only the GS/Web QR ticket display is shown. This is the only branch that sets
                // IsVisibleGsWebOpQRTicket.
                reservationInfo.IsVisibleOutsidePeriod = false;
                reservationInfo.OutsidePeriodText = String.Empty;
                reservationInfo.IsVisibleUsedQRTicket = false;

                reservationInfo.IsVisibleUnpublishedQRTicket = false;
                reservationInfo.UnpublishedQRTicketText = String.Empty;
                reservationInfo.IsVisibleOutboundExpired = false;

                reservationInfo.IsVisibleGsWebOpQRTicket = true;

                reservationInfo.IsVisibleQRTicket = false;
                
                return reservationInfo;
            }

            // The branches are checked in order: departure-date window, then used state, then
            // missing authentication data, then return-trip outbound expiry. The first branch that
            // matches wins.
            if (!SubFunction.CheckDepartureDate(localDataStore, reservation, sVDate))
            {
                reservationInfo.IsVisibleOutsidePeriod = true;

                var str = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("QrTicketIssueTime");
                // Uses the first two and last two characters of the QrTicketIssueTime setting as
                // hours and minutes. A value of "15:00" gives "15" and "00".
                reservationInfo.OutsidePeriodText = String.Format(OUTSIDE_PERIOD_FORMAT, str.Substring(0, 2), str.Substring(str.Length - 2));
                reservationInfo.IsVisibleUsedQRTicket = false;
                
                reservationInfo.IsVisibleUnpublishedQRTicket = false;
                reservationInfo.UnpublishedQRTicketText = String.Empty;
                reservationInfo.IsVisibleOutboundExpired = false;

                reservationInfo.IsVisibleQRTicket = false;
            }
            //利用状態が利用済または改札口で利用状態が、入場状態が部分改札入場後(00)、乗車区間の改札外乗車後返却(90)ではない場合、
            else if (CheckQrStatusAfterUsed(ninsho) || !SubFunction.CheckAlreadyUsed(localDataStore, ninsho, sVDate))
            {
                reservationInfo.IsVisibleOutsidePeriod = false;
                reservationInfo.OutsidePeriodText = String.Empty;
                // Taken when the ticket is used with a QR status other than "1", or when
                // CheckAlreadyUsed returns false for the server date.
                reservationInfo.IsVisibleUsedQRTicket = true;

                reservationInfo.IsVisibleUnpublishedQRTicket = false;
                reservationInfo.UnpublishedQRTicketText = String.Empty;
                reservationInfo.IsVisibleOutboundExpired = false;

                reservationInfo.IsVisibleQRTicket = false;
            }
            else if (offHoursLayout)
            {
                // (*2)未発行メッセージ
                //---------------------------------------------------------------------
                reservationInfo.IsVisibleOutsidePeriod = false;
                reservationInfo.OutsidePeriodText = String.Empty;
                reservationInfo.IsVisibleUsedQRTicket = false;
                reservationInfo.IsVisibleUnpublishedQRTicket = true;

                // The unpublished text comes from the comment store under key "020049".
                reservationInfo.UnpublishedQRTicketText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020049");
                reservationInfo.IsVisibleOutboundExpired = false;
                reservationInfo.IsVisibleQRTicket = false;

            }
            // 復路が往復切符、往路Ｑｒコード認証管理情報が未発行のとき、時間外メッセージ表示
            else if (isFukuro && !offHoursLayout && ninsho == null)
            {
                reservationInfo.IsVisibleOutsidePeriod = false;
                reservationInfo.OutsidePeriodText = String.Empty;
                reservationInfo.IsVisibleUsedQRTicket = false;
                reservationInfo.IsVisibleUnpublishedQRTicket = false;
                reservationInfo.UnpublishedQRTicketText = String.Empty;
                reservationInfo.IsVisibleOutboundExpired = true;
                reservationInfo.IsVisibleQRTicket = false;
            }
            else
            {
                reservationInfo.IsVisibleOutsidePeriod = false;
                reservationInfo.OutsidePeriodText = String.Empty;
                reservationInfo.IsVisibleUsedQRTicket = false;
                reservationInfo.IsVisibleUnpublishedQRTicket = false;
                reservationInfo.UnpublishedQRTicketText = String.Empty;
                reservationInfo.IsVisibleOutboundExpired = false;
                // Only this branch shows the live QR code and lets the caller build the QR number
                // and check-in/out area.
                reservationInfo.IsVisibleQRTicket = true;
                isQrArea = true;
            }
            return reservationInfo;
        }

        /// <summary>
        /// 出発日を取得する
        /// </summary>
        /// <param name="validFrom">券情報の有効開始日時</param>
        /// <returns>出発日</returns>
        private string GetTicketBoardingDate(string validFrom)
        {
            var tempHatsubi = Functions.StringToDateTime(validFrom, null);

            // Parses the ticket's valid-from string and reformats it with DEPARTURE_DATE_FORMAT.
            return tempHatsubi.ToString(DEPARTURE_DATE_FORMAT);
        }

        /// <summary>
        /// 利用済のQRコードかどうかを判定
        /// </summary>
        /// <param name="ninsho">Qr認証管理情報</param>
        /// <returns>利用済かつQRステータスが1以外の場合 true、それ以外 false</returns>
        private bool CheckQrStatusAfterUsed(QrNinshoKanri ninsho)
        {
            // A missing authentication record counts as not used, so CreateQrCodeArea then depends
            // on CheckAlreadyUsed for this case.
            if (ninsho is null)
            {
                return false;
            }

            if (ninsho.UsedStatus == "20" && ninsho.QrStatus != "1")
            {
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// 往路、復路の券情報が存在するか
        /// </summary>
        /// <param name="ofukuKbn">往復区分</param>
        /// <returns>往路、復路の入力引数に指定した往復区分に紐づく券情報が存在する場合 true、それ以外 false</returns>
        private bool IsTicketInformation(string ofukuKbn)
        {
            // Reads the stored reservations directly, so the result depends only on the direction
            // code and not on the caller's reservation.
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            bool isTicket = false;
            //予約情報１を取得
            
            var reservationInfo1 = dtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == "1");
            
            // isTicket records whether an outbound reservation exists with at least one ticket.
            if (reservationInfo1 != null && reservationInfo1.Tickets?.Length > 0)
            {
                isTicket = true;
            }
            
            // The outbound direction needs only its own tickets. Any other code is treated as the
            // return direction.
            if (ofukuKbn == "1")
            {
                return isTicket;
            }
            
            var reservationInfo2 = dtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == "2");
            
            if (isTicket == false)
            {
                // Without outbound tickets, the return direction needs its own tickets.
                return (reservationInfo2 != null && reservationInfo2.Tickets?.Length > 0);
            }
            else
            {
                if (isTicket)
                {
                    // When the first outbound ticket has JoushaKenSbt "1", the return direction
                    // still needs its own tickets. Any other type makes the return direction count
                    // as having ticket information from the outbound ticket alone.
                    if (reservationInfo1?.Tickets?.FirstOrDefault()?.JoushaKenSbt == "1")
                    {
                        if (reservationInfo2 != null && reservationInfo2.Tickets?.Length > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private TicketAreaEntity SetDispGsWebOpMessage(TicketAreaEntity areaEntity, bool gsWebOpFlg)
        {
            // Changes and returns the same entity. A false flag leaves it unchanged.
            if (gsWebOpFlg)
            {
                areaEntity.IsVisibleExpress = false;
                areaEntity.IsVisibleGsWebOpMessage = true;
                areaEntity.GsWebOpMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020099");
            }
            return areaEntity;
        }

        /// <summary>
        /// サーバーから取得した業務日付、時刻を返却します。
        /// </summary>
        public void CallBackGetServerBusinessDateProcessing()
        {
            // Viewの更新（完了）イベントを発行
            base.ViewModelSelfEvent(EVENT_CB_AFTER_SERVER_BUSINESS_DATE);
        }

        /// <summary>
        /// Raises the same completion signal as the plain callback, but with the event used after
        /// the permission display.
        /// </summary>
        public void CallBackGetServerBusinessDateProcessingFromPermissionDisp()
        {
            // Viewの更新（完了）イベントを発行
            base.ViewModelSelfEvent(EVENT_CB_AFTER_SERVER_BUSINESS_DATE_FROM_PERMISSION);
        }

        /// <summary>
        /// Raises a separate server-date event for the self check-in/out flow, so the view can tell
        /// which request finished.
        /// </summary>
        public void CallBackGetServerBusinessDateProcessingFromSelfCheckInOut()
        {
            // Viewの更新（完了）イベントを発行
            base.ViewModelSelfEvent(EVENT_CB_AFTER_SERVER_BUSINESS_DATE_FROM_CHECKIN_CHECKOUT);
        }

    }

}
