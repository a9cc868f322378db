using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    public partial class ReservationCompletePageViewModel : BusinessViewModel
    {
        /// <summary>
        /// CheckDisplayView
        /// </summary>
        private ReservationCompletePageEntity CheckDisplayView(ReservationCompletePageEntity data)
        {
            // The stores read here are used without a null check: dtaScrStt, dtaRSRslt, dtaRSRute
            // and dtaNadtil are always dereferenced, so each must already be in the local store
            // before this runs.
            DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            DtaRSRslt dtaRSRslt = this.localDataStore.GetDataStore<DtaRSRslt>();
            DtaRSRute dtaRSRute = this.localDataStore.GetDataStore<DtaRSRute>();
            DtaNadtil dtaNadtil = this.localDataStore.GetDataStore<DtaNadtil>();
            DtaTAMilt dtaTAMilt = this.localDataStore.GetDataStore<DtaTAMilt>();
            // This is dereferenced inside the regular and free-ticket views, so it must be
            // non-null whenever one of those two branches is taken.
            var dtaApCoLt = Functions.GetPriceAndRouteSharedAppInfoListTest(this.localDataStore);
            // Only the outbound route ("1") with desired order 1 is used; a return leg or a
            // lower-priority choice never drives the display.
            var routeRute = dtaRSRute.RouteInfos?.Where(item => item.OfukuKbn == "1" && item.DesiredOrder == 1).FirstOrDefault();
            // On the result side only the direction is filtered, so the first outbound route in
            // array order wins.
            var routeRSRslt = dtaRSRslt.RouteInfos?.Where(item => item.OfukuKbn == "1").FirstOrDefault();
            RSRsltSection[] sectionRSRslts = null;
            RSRsltExTicket exTicketRSRslt = null;
            RSRsltHcTrain hcTrainRSRslt = null;
            RSRuteSection sectionRSRute = null;
            NADtilSection firstChoiceSectionNADtil = null;
            NADtilSection sectionNADtil = null;
            if (routeRSRslt != null)
            {
                sectionRSRslts = routeRSRslt.Sections;
                if (routeRSRslt.ExTickets != null && routeRSRslt.ExTickets.Length > 0)
                {
                    exTicketRSRslt = routeRSRslt.ExTickets[0];
                }

                // Sections[0] is read inside the filter, so the section count must be checked
                // first; an empty Sections array leaves hcTrainRSRslt null.
                if (routeRSRslt.Sections != null && routeRSRslt.Sections.Length > 0 && routeRSRslt.HcTrain != null)
                {
                    // A train entry matches only if it starts and ends on the same route number,
                    // and that number is the first section's route. A train that spans two routes
                    // never matches, and its seat number is then hidden in the regular and
                    // free-ticket views.
                    hcTrainRSRslt = routeRSRslt.HcTrain.Where(e => e.RosenNoS == e.RosenNoE && e.RosenNoS == routeRSRslt.Sections[0].RosenNo).FirstOrDefault();
                }
            }
            if (routeRute != null && routeRute.Sections != null && routeRute.Sections.Length > 0)
            {
                sectionRSRute = routeRute.Sections[0];
            }
            // This is always the first desired choice (KiboNo 1), whatever the current choice is.
            var firstChoiceReservation = dtaNadtil.Reservations?.Where(item => item.KiboNo == 1 && item.OfukuKbn == "1").FirstOrDefault();
            if (firstChoiceReservation != null && firstChoiceReservation.Sections != null && firstChoiceReservation.Sections.Length > 0)
            {
                firstChoiceSectionNADtil = firstChoiceReservation.Sections[0];
            }
            // This is the choice number held in dtaNadtil.KiboNo. When that number is 1, this
            // section and firstChoiceSectionNADtil are the same object.
            var currentReservation = dtaNadtil.Reservations?.Where(item => item.KiboNo == dtaNadtil.KiboNo && item.OfukuKbn == "1").FirstOrDefault();
            if (currentReservation != null && currentReservation.Sections != null && currentReservation.Sections.Length > 0)
            {
                sectionNADtil = currentReservation.Sections[0];
            }


            // [BR-DSAJS113-02] Hiển thị theo screenData.businessKbn = 通常, screenData.reservationKbn = 0:通常 and  screenData.operationMode = 通常
            //                                             Or screenData.businessKbn = 提供席変更, screenData.reservationKbn = 0:通常 and  (screenData.joshahenkoKbn = 1：提供座席指定, 2:提供座席変更)
            //                                             Or screenData.businessKbn = 3, (screenData.reservationKbn = 2：間近 or screenData.reservationKbn = 1：先頭)
            if ((dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "0" && dtaScrStt.OperationMode == "1")
                || (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "0" && (dtaScrStt.JoshahenkoKbn == "1" || dtaScrStt.JoshahenkoKbn == "2"))
                || (dtaScrStt.BusinessKbn == "3" && (dtaScrStt.ReservationKbn == "2" || dtaScrStt.ReservationKbn == "1")))
            {
                // [BR-DSAJS113-02-I] Hiển thị theo view đặt chỗ thường
                return DisplayViewForRegularApplication(data, dtaApCoLt, dtaScrStt, sectionRSRslts, exTicketRSRslt, hcTrainRSRslt, sectionNADtil);
            }

            // [BR-DSAJS113-03] Hiển thị theo screenData.businessKbn = 通常, screenData.reservationKbn = 0:通常 and  (screenData.operationMode = 4 or 3)
            else if (dtaScrStt.BusinessKbn == "1"
                && dtaScrStt.ReservationKbn == "0"
                && (dtaScrStt.OperationMode == "4" || dtaScrStt.OperationMode == "3"))
            {
                // [BR-DSAJS113-03-I] Hiển thị theo view đặt chỗ thường của vé tặng
                return DisplayViewForFreeTicket(data, dtaApCoLt, hcTrainRSRslt);
            }

            // [BR-DSAJS113-04] Hiển thị theo screenData.businessKbn = 通常, (screenData.reservationKbn = 2：間近 or screenData.reservationKbn = 1：先頭), screenData.operationMode = 通常
            else if (dtaScrStt.BusinessKbn == "1"
                && (dtaScrStt.ReservationKbn == "2" || dtaScrStt.ReservationKbn == "1")
                && dtaScrStt.OperationMode == "1")
            {
                // [BR-DSAJS113-04-I] Hiển thị theo view makushikiriyoyaku
                return DisplayViewForAdvanceReception(data, sectionRSRute);
            }

            // [BR-DSAJS113-05] Hiển thị theo screenData.businessKbn = 通常, screenData.reservationKbn = 1：先頭, screenData.operationMode = チケレス
            else if (dtaScrStt.BusinessKbn == "1"
                && dtaScrStt.ReservationKbn == "1"
                && dtaScrStt.OperationMode == "2")
            {
                // [BR-DSAJS113-05-I] Hiển thị theo view chiceres
                return DisplayViewForChiceres(data, sectionRSRute);
            }

            // [BR-DSAJS113-06-I] Hiển thị theo view đạt chỗ sớm bình thường
            else if (this.IsSokiYoyuakuNormal())
            {
                // [BR-DSAJS113-06] 
                return DisplayViewForSokiYoyakuUsual(data);
            }

            // [BR-DSAJS113-07-I] Hiển thị theo view đạt chỗ sớm
            else if (this.IsSokiYoyuakuChgRideBfrSeatDiscountOfDate())
            {
                // [BR-DSAJS113-07] 
                return DisplayViewForSokiYoyakuBfrDTDscntPblsh(data);
            }

            // [BR-DSAJS113-08-I] Hiển thị theo view đạt chỗ sớm
            else if (this.IsSokiYoyuakuChgRideAftSeatDiscountOfDate())
            {
                // [BR-DSAJS113-08] 
                return DisplayViewForSokiYoyakuAftDTDscntPblsh(data);
            }

            // [BR-DSAJS113-09-I] Hiển thị theo view đạt chỗ sớm
            else if (this.IsSokiYoyuakuChgRideAftSeatDiscountOfSeat())
            {
                // [BR-DSAJS113-09] 
                return DisplayViewForSokiYoyakuAftStDscntPblsh(data);
            }

            // [BR-DSAJS113-10-I] Hiển thị theo view クレチェン
            else if (dtaScrStt.BusinessKbn == "2" && (dtaScrStt.ReservationKbn == "1" || dtaScrStt.ReservationKbn == "2"))
            {
                // The KiboNo-1 section goes first and the current-choice section second.
                return DisplayViewForCreditChange(data, firstChoiceSectionNADtil, sectionNADtil);
            }

            // [BR-DSAJS113-11] Hiển thị theo view của取消
            else if(dtaScrStt.BusinessKbn == "4")
            {
                // [BR-DSAJS113-11-I] Hiển thị theo view của取消
                data.IsCancelView = true;
                // The cancel and refund views set only these three flags. Every other visibility
                // flag keeps the value it had in data on entry.
                data.IsRefundView = false;
                data.IsNormalView = false;
            }

            // [BR-DSAJS113-12] Hiển thị theo view of払戻し
            else if (this.IsRefund())
            {
                // [BR-DSAJS113-12-I] view of払戻し
                data.IsCancelView = false;
                data.IsRefundView = true;
                data.IsNormalView = false;
            }

            // [BR-DSAJS113-13] Hiển thị theo view của払戻し (of早回り)
            else if (this.IsRefundSokiYoyaku())
            {
                // [BR-DSAJS113-13-I] view of払戻し(of早回り)
                data.IsCancelView = false;
                data.IsRefundView = true;
                data.IsNormalView = false;
                // Sets the same flags as the plain refund view, plus IsSokiYoyaku. A refund that
                // matches IsRefund is never marked early, because that check comes first.
                data.IsSokiYoyaku = true;
            }

            // When no rule matches, data is returned unchanged.
            return data;
        }

        /// <summary>
        /// 表示制御 [DisplayViewForRegularApplication] [通常＿提供＿本日]
        /// </summary>
        private ReservationCompletePageEntity DisplayViewForRegularApplication(ReservationCompletePageEntity data, DtaApCoLt dtaApCoLt, DtaScrStt screenData, RSRsltSection[] sectionRSRslts, RSRsltExTicket exTicketRSRslt, RSRsltHcTrain hcTrainRSRslt, NADtilSection sectionNADtil)
        {
            // Hiển thị từ define của文言制御パターン for screen DSAJS113 機能区分＝通常＿提供＿本日
            data.IsVisiableReservationNumber = true;
            // The shared-application view is switched on only when there is at least one entry.
            // With a null or empty list the flag is left as it came in, not set false.
            if (dtaApCoLt.ApInformations != null && dtaApCoLt.ApInformations.Length > 0)
            {
                data.IsVisiableSharingApplicationView = true;
            }
            data.IsVisiableCalendar = true;

            // Hiển thị theo condition
            if (screenData.RoundTripKbn == "1"
                && sectionRSRslts != null && sectionRSRslts.Length == 1
                && exTicketRSRslt != null && exTicketRSRslt.Ryokin != null && exTicketRSRslt.Ryokin.UsepAdult == 0 && exTicketRSRslt.Ryokin.UsepChild == 0)
            {
                // a.	discubSetting.個数 =1
                // c.	原価金額　＝　０
                data.IsVisiableBtnFavorites = true;
                data.IsVisiableGuidanceFavorites = true;
            }
            data.IsVisiableLinkICCardToSeat = true;
            data.IsVisiableBtnLinkICCard = true;

            // Hiển thị theo view モデル.予約複数申込モードか別券印制該当通常単駅案内を行うの場合
            data.IsVisiableBtnConfirm = true;

            // Hiển thị theo screenData of choice:
            data.IsVisiableTicket = true;
            data.IsVisiableTicketingMethod = true;
            data.IsVisiableTicketingName = true;
            data.IsVisiableStartStationName = true;
            data.IsVisiableEndStationName = true;
            data.IsVisiableBoardingDate = true;
            data.IsVisiableBoardingTime = true;
            data.IsVisiableArrivalTime = true;
            data.IsVisiableTypeSeat = true;
            // 提示座席　Non-regular Hiển thị
            if (screenData.BusinessKbn == "2"
                && screenData.ReservationKbn == "0"
                && screenData.JoshahenkoKbn == "2"
                || (screenData.BusinessKbn == "3"
                && (screenData.ReservationKbn == "2" || screenData.ReservationKbn == "1")))
            {
                // [設備種別]!=9.非指定席以外
                if (sectionNADtil != null && sectionNADtil.Facility != null && sectionNADtil.Facility.SetsubiSbt != "9")
                {
                    data.IsVisibleSeatNo = true;
                }
            }
            //Regular seat
            else
            {
                // This covers BusinessKbn "1", and BusinessKbn "2" with JoshahenkoKbn "1". Here
                // the seat comes from the matched result train, not from the choice.
                if (hcTrainRSRslt != null && hcTrainRSRslt.Facility != null && hcTrainRSRslt.Facility.SetsubiSbt != "9")
                {
                    data.IsVisibleSeatNo = true;
                }
            }
            return data;
        }

        /// <summary>
        /// 表示制御 [DisplayViewForFreeTicket] [無し＿通常切符_機能情報セットA専用１_本日]
        /// </summary>
        private ReservationCompletePageEntity DisplayViewForFreeTicket(ReservationCompletePageEntity data, DtaApCoLt dtaApCoLt, RSRsltHcTrain hcTrainRSRslt)
        {
            // Hiển thị theo define of screen文言制御パターン DSAJS113 of 機能区分 = 無し＿通常切符_機能情報セットA専用１_本日
            data.IsVisiableReservationNumber = true;
            if (dtaApCoLt.ApInformations != null && dtaApCoLt.ApInformations.Length > 0)
            {
                data.IsVisiableSharingApplicationView = true;
            }
            data.IsVisiableCalendar = true;
            data.IsVisiableLinkICCardToSeat = true;
            data.IsVisiableBtnLinkICCard = true;

            // Hiển thị theo view モデル.予約複数申込モードか別券印制該当通常単駅案内を行うの場合
            data.IsVisiableBtnConfirm = true;

            // Hiển thị theo screenData of choice:
            data.IsVisiableTicket = true;
            data.IsVisiableTicketingMethod = true;
            data.IsVisiableTicketingName = true;
            data.IsVisiableStartStationName = true;
            data.IsVisiableEndStationName = true;
            data.IsVisiableBoardingDate = true;
            data.IsVisiableBoardingTime = true;
            data.IsVisiableArrivalTime = true;
            data.IsVisiableTypeSeat = true;
            // The free-ticket view has no favorites rule. The seat number follows the same train
            // match and SetsubiSbt "9" rule as the regular view.
            if (hcTrainRSRslt != null && hcTrainRSRslt.Facility != null && hcTrainRSRslt.Facility.SetsubiSbt != "9")
            {
                data.IsVisibleSeatNo = true;
            }
            return data;
        }

        /// <summary>
        /// 表示制御 [DisplayViewForAdvanceReception]　[券_席幅情報_指定席_提供_間近レ]
        /// </summary>
        private ReservationCompletePageEntity DisplayViewForAdvanceReception(ReservationCompletePageEntity data, RSRuteSection sectionRSRute)
        {
            // Hiển thị theo define of screen文言制御パターン DSAJS113 of 機能区分 = [券_席幅情報_指定席_提供_間近レ]
            data.IsVisiableReservationNumber = true;

            // Hiển thị theo view モデル.予約複数申込モードか別券印制該当通常単駅案内を行うの場合
            data.IsVisiableBtnConfirm = true;

            // Hiển thị theo screenData of choice:
            data.IsVisiableTicket = true;
            data.IsVisiableTicketingMethod = true;
            data.IsVisiableTicketingName = true;
            data.IsVisiableStartStationName = true;
            data.IsVisiableEndStationName = true;
            data.IsVisiableBoardingDate = true;
            data.IsVisiableBoardingTime = true;
            data.IsVisiableArrivalTime = true;
            data.IsVisiableTypeSeat = true;
            // These views show the seat-assign condition, not the seat number, because the data is
            // the requested seat on the route, not an assigned one.
            if (sectionRSRute != null && sectionRSRute.HcTrain != null && sectionRSRute.HcTrain.SeatRequest != null)
            {
                // [設備種別]!=9.非指定席以外
                if (sectionRSRute.HcTrain.SeatRequest.Facility != null
                    && sectionRSRute.HcTrain.SeatRequest.Facility.SetsubiSbt != "9")
                {
                    data.IsVisibleSeatAssignCondition = true;
                }
            }
            return data;
        }

        /// <summary>
        /// 表示制御 [DisplayViewForChiceres] [券_席幅情報_チケレス_提供]
        /// </summary>
        private ReservationCompletePageEntity DisplayViewForChiceres(ReservationCompletePageEntity data, RSRuteSection sectionRSRute)
        {
            // 表示_from converter
            // Hiển thị theo define of screen文言制御パターン DSAJS113 of 機能区分 = 券_席幅情報_チケレス_提供
            data.IsVisiableReservationNumber = true;

            // Hiển thị theo view モデル.予約複数申込モードか別券印制該当通常単駅案内を行うの場合
            data.IsVisiableBtnConfirm = true;

            // Hiển thị theo screenData of choice:
            data.IsVisiableTicket = true;
            data.IsVisiableTicketingMethod = true;
            data.IsVisiableTicketingName = true;
            data.IsVisiableStartStationName = true;
            data.IsVisiableEndStationName = true;
            // Unlike the advance view, boarding date is not set here, so it keeps its incoming
            // value.
            data.IsVisiableBoardingTime = true;
            data.IsVisiableArrivalTime = true;
            data.IsVisiableTypeSeat = true;
            if (sectionRSRute != null)
            {
                if (sectionRSRute.HcTrain != null && sectionRSRute.HcTrain.SeatRequest != null)
                { 
                    // [設備種別]!=9.非指定席以外
                    if (sectionRSRute.HcTrain.SeatRequest.Facility != null
                        && sectionRSRute.HcTrain.SeatRequest.Facility.SetsubiSbt != "9")
                    {
                        data.IsVisibleSeatAssignCondition = true;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// 表示制御 [DisplayViewForSokiYoyakuUsual] [券_早回り通常席情報_提示座席_一日有効性_通常]
        /// </summary>
        private static ReservationCompletePageEntity DisplayViewForSokiYoyakuUsual(ReservationCompletePageEntity data)
        {
            // 表示_from converter
            // Hiển thị theo define of screen文言制御パターン DSAJS113 of 機能区分 = 券_早回り通常席情報_提示座席_一日有効性_通常
            data.IsSokiYoyaku = true;
            // The early usual view uses message pattern "1". The three early change views use "2".
            data.NextProcessPageMassagePattern = "1";
            data.IsSokiYoyakuChgRideOfAftSeatInfPublish = false;
            // Every early-reservation view assigns each of these flags outright. Its result
            // therefore does not depend on the incoming values of these flags, unlike the other
            // views.
            data.IsVisiableReservationNumber = true;
            data.IsVisiableSharingApplicationView = false;
            data.IsVisiableCalendar = false;
            data.IsVisiableBtnFavorites = false;
            data.IsVisiableGuidanceFavorites = false;
            data.IsVisiableLinkICCardToSeat = false;
            data.IsVisiableBtnLinkICCard = false;

            // Hiển thị theo view モデル.予約複数申込モードか別券印制該当通常単駅案内を行うの場合
            data.IsVisiableBtnConfirm = true;

            // Hiển thị theo screenData of choice:
            data.IsVisiableTicket = true;
            data.IsVisiableTicketingMethod = true;
            data.IsVisiableTicketingName = true;
            data.IsVisiableStartStationName = true;
            data.IsVisiableEndStationName = true;
            data.IsVisiableBoardingDate = true;
            data.IsVisiableBoardingTime = true;
            data.IsVisiableArrivalTime = true;

            // Display(三角の書き方が違) ->  isVisibleSeatAssignCondition is false
            data.IsVisibleSeatAssignCondition = false;
            data.IsVisiableTypeSeat = true;

            // isVisibleSeatAssignCondition is false -> IsVisibleSeatNo is false
            data.IsVisibleSeatNo = false;
            return data;
        }

        /// <summary>
        /// 表示制御 [DisplayViewForSokiYoyakuBfrDTDscntPblsh] [券_早回り変更前情報_提示座席_一日有効性_車窓]
        /// </summary>
        private static ReservationCompletePageEntity DisplayViewForSokiYoyakuBfrDTDscntPblsh(ReservationCompletePageEntity data)
        {
            // 表示_from converter
            // Hiển thị theo define of screen文言制御パターン DSAJS113 of 機能区分 = 券_早回り変更前情報_提示座席_一日有効性_車窓
            data.IsSokiYoyaku = true;
            data.NextProcessPageMassagePattern = "2";
            data.IsSokiYoyakuChgRideOfAftSeatInfPublish = false;
            data.IsVisiableReservationNumber = true;
            data.IsVisiableSharingApplicationView = false;
            data.IsVisiableCalendar = false;
            data.IsVisiableBtnFavorites = false;
            data.IsVisiableGuidanceFavorites = false;
            data.IsVisiableLinkICCardToSeat = false;
            data.IsVisiableBtnLinkICCard = false;

            // Hiển thị theo view モデル.予約複数申込モードか別券印制該当通常単駅案内を行うの場合
            data.IsVisiableBtnConfirm = true;

            // Hiển thị theo screenData of choice:
            data.IsVisiableTicket = true;
            data.IsVisiableTicketingMethod = true;
            data.IsVisiableTicketingName = true;
            data.IsVisiableStartStationName = true;
            data.IsVisiableEndStationName = true;
            data.IsVisiableBoardingDate = true;
            data.IsVisiableBoardingTime = true;
            data.IsVisiableArrivalTime = true;

            // Display(三角の書き方が違) ->  isVisibleSeatAssignCondition is false
            data.IsVisibleSeatAssignCondition = false;
            data.IsVisiableTypeSeat = true;

            // isVisibleSeatAssignCondition is false -> IsVisibleSeatNo is false
            data.IsVisibleSeatNo = false;
            return data;
        }

        /// <summary>
        /// 表示制御 [DisplayViewForSokiYoyakuAftDTDscntPblsh] [券_早回り変更後情報_日付割引_提示座席_一日有効性_車窓]
        /// </summary>
        private static ReservationCompletePageEntity DisplayViewForSokiYoyakuAftDTDscntPblsh(ReservationCompletePageEntity data)
        {
            // Hiển thị theo define of screen文言制御パターン DSAJS113 of 機能区分 = 券_早回り変更後情報_日付割引_提示座席_一日有効性_車窓
            data.IsSokiYoyaku = true;
            // After the change, the seat information is published. That is why the
            // shared-application, calendar, IC card and seat number items return here, while
            // favorites stay off.
            data.NextProcessPageMassagePattern = "2";
            data.IsSokiYoyakuChgRideOfAftSeatInfPublish = true;
            data.IsVisiableReservationNumber = true;
            data.IsVisiableSharingApplicationView = true;
            data.IsVisiableCalendar = true;
            data.IsVisiableBtnFavorites = false;
            data.IsVisiableGuidanceFavorites = false;
            data.IsVisiableLinkICCardToSeat = true;
            data.IsVisiableBtnLinkICCard = true;

            // Hiển thị theo view モデル.予約複数申込モードか別券印制該当通常単駅案内を行うの場合
            data.IsVisiableBtnConfirm = true;

            // Hiển thị theo screenData of choice:
            data.IsVisiableTicket = true;
            data.IsVisiableTicketingMethod = true;
            data.IsVisiableTicketingName = true;
            data.IsVisiableStartStationName = true;
            data.IsVisiableEndStationName = true;
            data.IsVisiableBoardingDate = true;
            data.IsVisiableBoardingTime = true;
            data.IsVisiableArrivalTime = true;

            // Display(三角の書き方が違) ->  isVisibleSeatAssignCondition is false
            data.IsVisibleSeatAssignCondition = false;
            data.IsVisiableTypeSeat = true;
            // The seat number is shown unconditionally here, without the SetsubiSbt "9" check used
            // in the regular view.
            data.IsVisibleSeatNo = true;
            return data;
        }

        /// <summary>
        /// 表示制御 [DisplayViewForSokiYoyakuAftStDscntPblsh] [券_早回り変更後情報_座説明割引_提示座席_一日有効性_車窓]
        /// </summary>
        private static ReservationCompletePageEntity DisplayViewForSokiYoyakuAftStDscntPblsh(ReservationCompletePageEntity data)
        {
            // Hiển thị theo define of screen文言制御パターン DSAJS113 of 機能区分 = 券_早回り変更後情報_座説明割引_提示座席_一日有効性_車窓
            data.IsSokiYoyaku = true;
            data.NextProcessPageMassagePattern = "2";
            data.IsSokiYoyakuChgRideOfAftSeatInfPublish = true;
            data.IsVisiableReservationNumber = true;
            data.IsVisiableSharingApplicationView = true;
            data.IsVisiableCalendar = true;
            data.IsVisiableBtnFavorites = false;
            data.IsVisiableGuidanceFavorites = false;
            data.IsVisiableLinkICCardToSeat = true;
            data.IsVisiableBtnLinkICCard = true;

            // Hiển thị theo view モデル.予約複数申込モードか別券印制該当通常単駅案内を行うの場合
            data.IsVisiableBtnConfirm = true;

            // Hiển thị theo screenData of choice:
            data.IsVisiableTicket = true;
            data.IsVisiableTicketingMethod = true;
            data.IsVisiableTicketingName = true;
            data.IsVisiableStartStationName = true;
            data.IsVisiableEndStationName = true;
            data.IsVisiableBoardingDate = true;
            data.IsVisiableBoardingTime = true;
            data.IsVisiableArrivalTime = true;

            // Display(三角の書き方が違) ->  isVisibleSeatAssignCondition is false
            data.IsVisibleSeatAssignCondition = false;
            data.IsVisiableTypeSeat = true;
            data.IsVisibleSeatNo = true;
            return data;
        }

        /// <summary>
        /// 表示制御 [DisplayViewForCreditChange] [クレチェン_指定席?_先頭_間近レ]
        /// </summary>
        private ReservationCompletePageEntity DisplayViewForCreditChange(ReservationCompletePageEntity data, NADtilSection firstChoiceSectionNADtil, NADtilSection sectionNADtil)
        {
            // The screen state is read again from the store rather than passed in. It is expected
            // to be the same object CheckDisplayView used.
            DtaScrStt screenData = this.localDataStore.GetDataStore<DtaScrStt>();

            // 表示_from converter
            // Hiển thị theo define of screen文言制御パターン DSAJS113 of 機能区分 = クレチェン_指定席?_先頭_間近レ
            data.IsVisiableReservationNumber = true;

            // Hiển thị theo view モデル.予約複数申込モードか別券印制該当通常単駅案内を行うの場合
            data.IsVisiableBtnConfirm = true;

            // Hiển thị theo screenData of choice:
            data.IsVisiableTicket = true;
            data.IsVisiableTicketingMethod = true;
            data.IsVisiableTicketingName = true;
            data.IsVisiableStartStationName = true;
            data.IsVisiableEndStationName = true;
            // とき条件.始発レス情報用紙フラグ == 対象外
            DtaTAMilt dtaTAMilt = this.localDataStore.GetDataStore<DtaTAMilt>();
            // With ReservationKbn "1", a non-empty Reservations array hides the boarding date.
            // The date is shown when that array is null or empty, or ReservationKbn is not
            // "1".
            if (screenData.ReservationKbn == "1" && dtaTAMilt.Reservations != null && dtaTAMilt.Reservations.Length > 0)
            {
                data.IsVisiableBoardingDate = false;
            }
            // Hiển thị theo screenData of choice:
            else
            {
                data.IsVisiableBoardingDate = true;
            }
            data.IsVisiableBoardingTime = true;
            data.IsVisiableArrivalTime = true;
            data.IsVisiableTypeSeat = true;
            // Display 座席指定条件
            if (screenData.ReservationKbn == "2"
                || (screenData.ReservationKbn == "1" && dtaTAMilt.Reservations != null && dtaTAMilt.Reservations.Length > 0))
            {
                // [設備種別]!=9.非指定席以外
                if (sectionNADtil != null && sectionNADtil.Facility != null && sectionNADtil.Facility.SetsubiSbt != "9")
                {
                    data.IsVisibleSeatAssignCondition = true;
                }
            }
            // 先頭始発
            else
            {
                // [設備種別]!=9.非指定席以外
                if (firstChoiceSectionNADtil != null && firstChoiceSectionNADtil.Facility != null && firstChoiceSectionNADtil.Facility.SetsubiSbt != "9")
                {
                    data.IsVisibleSeatAssignCondition = true;
                }
            }

            return data;
        }
    }
}
