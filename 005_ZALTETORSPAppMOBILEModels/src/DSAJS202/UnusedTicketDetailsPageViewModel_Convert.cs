using System;
using System.Linq;
using System.Collections.Generic;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions;
using Microsoft.Maui.Graphics;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
    /// <summary>
    /// model class for special travel plan ticket detail page
    /// </summary>
    public partial class UnusedTicketDetailsPageViewModel
    {
        /// <summary>
        /// Create an environment for easy access to data, such as a client.
        /// </summary>
        private void SetDtaEncrypt()
        {
            // Builds the encrypted parameters for the guide web page request from the
            // unused-ticket data and saves them back to the store.
            var dtaEncrypt = localDataStore.GetDataStore<DtaEncrypt>();
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            dtaEncrypt.RequestUrlId = "DSAJS202-IF-GuideWeb";

            List<EncryptTarget> listEncryptTargets = new();
            var listKeyConvert = SplitString();
            // Only one identifier is sent, chosen in the order PnrRef, then JiukeNo, then YaukeNo.
            // Each one uses its own key slot, 0, 1 or 2 of listKeyConvert.
            if (!string.IsNullOrEmpty(dtaNadtil.PnrRef))
            {
                listEncryptTargets.Add(new()
                {
                    Key = listKeyConvert[0],
                    Value = dtaNadtil.PnrRef
                });
            }
            else if (!string.IsNullOrEmpty(dtaNadtil.JiukeNo))
            {
                listEncryptTargets.Add(new()
                {
                    Key = listKeyConvert[1],
                    Value = dtaNadtil.JiukeNo
                });
            }
            else if (!string.IsNullOrEmpty(dtaNadtil.YaukeNo))
            {
                listEncryptTargets.Add(new()
                {
                    Key = listKeyConvert[2],
                    Value = dtaNadtil.YaukeNo
                });
            }
            // useDate is the usage date of the outbound leg ("1") of the chosen wish number. The
            // substrings below assume it starts with yyyyMMdd, so it must have at least 8
            // characters.
            string useDate = string.Empty;
            if (dtaNadtil != null)
            {
                // Kbn "1", and "5" with a JiukeNo, take wish 1. Kbn "3" takes the wish in
                // dtaNadtil.KiboNo. Every other case takes wish 0. If no outbound reservation
                // matches, useDate is null and the date parts below are sent empty.
                if (dtaNadtil.YoyakujtKbn == "1" || (dtaNadtil.YoyakujtKbn == "5" && !string.IsNullOrEmpty(dtaNadtil.JiukeNo)))
                {
                    useDate = dtaNadtil.Reservations.Where(res => res.KiboNo == 1 && res.OfukuKbn == "1").FirstOrDefault()?.DateTimeOfUse;
                }
                else if (dtaNadtil.YoyakujtKbn == "3")
                {
                    useDate = dtaNadtil.Reservations.Where(res => res.KiboNo == dtaNadtil.KiboNo && res.OfukuKbn == "1").FirstOrDefault()?.DateTimeOfUse;
                }
                else
                {
                    useDate = dtaNadtil.Reservations.Where(res => res.KiboNo == 0 && res.OfukuKbn == "1").FirstOrDefault()?.DateTimeOfUse;
                }
            }
            // The date is split into year, month and day under key slots 3, 4 and 5. For example,
            // "20250314..." gives "2025", "03" and "14".
            listEncryptTargets.Add(new()
            {
                Key = listKeyConvert[3],
                Value = useDate?.Substring(0, 4) ?? string.Empty
            });
            listEncryptTargets.Add(new()
            {
                Key = listKeyConvert[4],
                Value = useDate?.Substring(4, 2) ?? string.Empty
            });
            listEncryptTargets.Add(new()
            {
                Key = listKeyConvert[5],
                Value = useDate?.Substring(6, 2) ?? string.Empty
            });
            // The stored targets are replaced, not appended to, so values from an earlier call are
            // not carried over.
            EncryptTarget[] arrayEncryptTargets = listEncryptTargets.ToArray();
            dtaEncrypt.EncryptTargets = arrayEncryptTargets;
            localDataStore.SetDataStore(dtaEncrypt);
        }

        /// <summary>
        /// Log output method
        /// </summary>
        /// 픹Argument픺
        /// <param name="oldTransitionParent">Screen name of the previous screen</param>
        public void SetDtcIfdataOpeLogIssueReceipt(string oldTransitionParent)
        {
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtcIfdata dtcIfdata = new();
            OperationLog operationLog = new();
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.PrevScreenName = oldTransitionParent;
            operationLog.ScreenName = "DSAJS202";
            operationLog.NextScreenName = "DSAJS501";
            operationLog.OperationName = OPE_LOG_ISSUE_USAGE_SLIP_RECEIPT_BUTTON;
            operationLog.Param01 = FORMAT_STR_ISSUE_USAGE_SLIP_RECEIPT_BUTTON;

            // Param02 is the reception number for the wish being referred to. SansyKiboNo 2 or 3
            // picks UkeNo2 or UkeNo3, and any other value falls back to UkeNo1.
            if (dtaNadtil.SansyKiboNo == 2)
            {
                operationLog.Param02 = dtaNadtil.UkeNo2;
            }
            else if (dtaNadtil.SansyKiboNo == 3)
            {
                operationLog.Param02 = dtaNadtil.UkeNo3;
            }
            else
            {
                operationLog.Param02 = dtaNadtil.UkeNo1;
            }
            operationLog.Param03 = dtaNadtil.UkeNo1;
            operationLog.Param04 = dtaNadtil.UkeNo2;
            operationLog.Param05 = dtaNadtil.UkeNo3;
            operationLog.Param06 = dtaNadtil.YoyakuNo;
            operationLog.Param07 = dtaNadtil.PnrRef;
            operationLog.Param08 = dtaNadtil.YoyakujyunNo.ToString();
            operationLog.Param09 = dtaNadtil.JiukeNo;
            operationLog.Param10 = dtaNadtil.YaukeNo;
            // When the history work store holds reservations, ReqUkeNo comes from the entry with
            // the same JiukeNo. Otherwise it comes from the ticket list screen state. If the list
            // is not empty but no entry matches, Param11 is left null.
            if (localDataStore.GetDataStore<DtaWkHtry>().Reservations?.Length > 0)
            {
                operationLog.Param11 = localDataStore.GetDataStore<DtaWkHtry>().Reservations
                .FirstOrDefault(x => x.JiukeNo == dtaNadtil.JiukeNo)?.ReqUkeNo;
            }
            else
            {
                var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                operationLog.Param11 = dtaScrStt.TicketListReqUkeNo;
            }
            operationLog.Param12 = dtaNadtil.YusoStatus;
            operationLog.Param13 = dtaNadtil.SokiyoyakuStatus;
            operationLog.Param14 = dtaNadtil.YusoJhohenKahi.ToString();
            operationLog.Param15 = dtaNadtil.ZawarikokaiFlg.ToString();
            dtcIfdata.OperationLog = operationLog;
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// Reservation Information Storage Area Page Exchange Parameters
        /// </summary>
        public void SetDtaRsnoinfo()
        {
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // The boarding date always comes from the first reservation, whatever the wish number.
            // DateTimeOfUse must start with yyyyMMdd.
            var firstReservation = dtaNadtil.Reservations[0];
            var dtaRsNoInfo = localDataStore.GetDataStore<DtaRsNoInfo>();
            dtaRsNoInfo.PnrRef = dtaNadtil.PnrRef;
            dtaRsNoInfo.YoyakujyunNo = Functions.Toint(dtaNadtil.YoyakujyunNo);
            dtaRsNoInfo.YoyakuNo = dtaNadtil.YoyakuNo;
            dtaRsNoInfo.JousyaYy = Functions.ToInt(firstReservation.DateTimeOfUse.Substring(0, 4));
            dtaRsNoInfo.JousyaMm = Functions.ToInt(firstReservation.DateTimeOfUse.Substring(4, 2));
            dtaRsNoInfo.JousyaDd = Functions.ToInt(firstReservation.DateTimeOfUse.Substring(6, 2));
        }

        /// <summary>
        /// Acquisition of reception number or reservation number text
        /// </summary>
        /// 픹Argument픺
        /// <param name="aDtaTAMilt">Reservation data after cancellation or changing reservation</param>
        /// <param name="aDtaNadtil">Acquired data of unused train information</param>
        /// 픹Return value픺 Reception Number Text or Reservation Number Text
        private string GetReservationOrReceptionNumText(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // Data left over after a cancel or change takes priority. The last reservation in that
            // list is the one used. It shows the reservation number when present and falls back to
            // the reception number.
            if (aDtaTAMilt?.Reservations?.Length > 0)
            {
                var yoyakuNo = aDtaTAMilt.Reservations[aDtaTAMilt.Reservations.Length - 1].YoyakuNo;
                if (!string.IsNullOrEmpty(yoyakuNo))
                {
                    return string.Format(FORMAT_STR_RESERVATION, yoyakuNo);
                }

                return string.Format(FORMAT_STR_RECEPTION, aDtaTAMilt.Reservations[aDtaTAMilt.Reservations.Length - 1].JiukeNo);
            }

            // Kbn "1" and "2" always show JiukeNo and YaukeNo. Kbn "3" and "4" show them only
            // while no PnrRef or reservation number exists yet. Kbn "5" prefers JiukeNo.
            if (aDtaNadtil.YoyakujtKbn == "1" || (aDtaNadtil.YoyakujtKbn == "3" && string.IsNullOrEmpty(aDtaNadtil.PnrRef) && string.IsNullOrEmpty(aDtaNadtil.YoyakuNo)))
            {
                return string.Format(FORMAT_STR_RECEPTION, aDtaNadtil.JiukeNo);
            }
            else if (aDtaNadtil.YoyakujtKbn == "2" || (aDtaNadtil.YoyakujtKbn == "4" && string.IsNullOrEmpty(aDtaNadtil.PnrRef) && string.IsNullOrEmpty(aDtaNadtil.YoyakuNo)))
            {
                return string.Format(FORMAT_STR_RECEPTION, aDtaNadtil.YaukeNo);
            }
            else if (aDtaNadtil.YoyakujtKbn == "5" && !string.IsNullOrEmpty(aDtaNadtil.JiukeNo))
            {
                return string.Format(FORMAT_STR_RECEPTION, aDtaNadtil.JiukeNo);
            }
            else if (aDtaNadtil.YoyakujtKbn == "5")
            {
                return string.Format(FORMAT_STR_RECEPTION, aDtaNadtil.YaukeNo);
            }

            // Every remaining case, including "3" and "4" once a number exists, shows the
            // reservation number.
            return string.Format(FORMAT_STR_RESERVATION, aDtaNadtil.YoyakuNo);
        }

        /// <summary>
        /// Retrieving reservation status text
        /// </summary>
        /// 픹Argument픺
        /// <param name="aDtaTAMilt">Reservation data after cancellation or changing reservation</param>
        /// <param name="aDtaNadtil">Acquired data of unused train information</param>
        /// 픹Return value픺Text for reservation status
        private string GetReservedStatusText(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // After a cancel or change, no status text is shown.
            if (aDtaTAMilt != null && aDtaTAMilt.Reservations?.Length > 0)
            {
                return string.Empty;
            }

            var checkStatus = CheckStatus(aDtaNadtil, _kiboNo);
            // The GsWebOpFlg check comes before the A/B/C status check, so the not-changeable text
            // wins even for those statuses. Only the first payment is checked.
            if (aDtaNadtil.Payments?.Length > 0 && aDtaNadtil.Payments[0].GsWebOpFlg)
            {
                return FORMAT_STR_STATUS_NOT_CHANGE;
            }

            if (checkStatus == "A" || checkStatus == "B" || checkStatus == "C")
            {
                return string.Empty;
            }
            else if (aDtaNadtil.YoyakujtKbn == "1")
            {
                return FORMAT_STR_STATUS_ADVANCE_RECEPTION;
            }
            else if (aDtaNadtil.YoyakujtKbn == "2")
            {
                return FORMAT_STR_STATUS_NIGHT_RECEPTION;
            }
            else if (aDtaNadtil.YoyakujtKbn == "3")
            {
                // SansyKiboNo is put into the text so the user can see which wish to check.
                return string.Format(FORMAT_STR_STATUS_PLEASE_CHECK_RESERVATION, aDtaNadtil.SansyKiboNo);
            }
            else if (aDtaNadtil.YoyakujtKbn == "5")
            {
                return FORMAT_STR_STATUS_NOT_RESERVATION;
            }

            return string.Empty;
        }

        /// <summary>
        /// Obtaining Settlement Information
        /// </summary>
        /// 픹Argument픺
        /// <param name="unusedTicketDetailsSubscriptionEntity">Unused ticket details page subscription data model class instance</param>
        /// <param name="aDtaTAMilt">Reservation data after canceling or changing the reservation</param>
        /// <param name="aDtaNadtil">Acquired data of unused train information</param> 
        /// 픹Return value픺 Payment Deadline
        private string GetPaymentInfo(UnusedTicketDetailsSubscriptionEntity unusedTicketDetailsSubscriptionEntity, DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            if (aDtaTAMilt != null && aDtaTAMilt.Reservations?.Length > 0)
            {
                return string.Empty;
            }

            // Reception-only kinds "1", "2" and "5" have no payment deadline.
            if (aDtaNadtil.YoyakujtKbn == "1" || aDtaNadtil.YoyakujtKbn == "2" || aDtaNadtil.YoyakujtKbn == "5")
            {
                return string.Empty;
            }

            var strPaymentStatus = GetSettlementStatus(localDataStore.GetDataStore<DtaNadtil>(), _kiboNo);
            // A deadline is shown only for settlement status "0" or "1". Only "0" enables the
            // deadline display. The deadline comes from the payment whose KiboNo equals
            // DtaNadtil.KiboNo, which must exist.
            if (strPaymentStatus == "0" || strPaymentStatus == "1")
            {
                unusedTicketDetailsSubscriptionEntity.PaymentExpirationDateIsEnabled = strPaymentStatus == "0" ? true : false;
                DateTime dateTime = Functions.StringToDateTime(aDtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == aDtaNadtil.KiboNo).PaymentDeadline);
                unusedTicketDetailsSubscriptionEntity.PaymentExpirationDateMonth = dateTime.Month.ToString();
                unusedTicketDetailsSubscriptionEntity.PaymentExpirationDateDay = dateTime.Day.ToString();
                unusedTicketDetailsSubscriptionEntity.PaymentExpirationDateWeek = DateToDayWeekString(dateTime);
                unusedTicketDetailsSubscriptionEntity.PaymentExpirationDateHour = dateTime.Hour.ToString();
                unusedTicketDetailsSubscriptionEntity.PaymentExpirationDateMin = dateTime.Minute.ToString();
                // The format string has no arguments, because the parts of the date are passed
                // through the entity fields set above.
                return string.Format(FORMAT_STR_DATE_PAYMENT);
            }
            return string.Empty;
        }

        /// <summary>
        /// Retrieval of IC setting information
        /// </summary>
        /// 픹Argument픺
        /// <param name="aDtaTAMilt">Reservation data after cancellation or changing reservation</param>
        /// <param name="aDtaNadtil">Acquired data of unused train information</param>
        /// 픹Return value픺IC setting information
        private string GetICSettingInfo(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // A reservation with wish number _kiboNo must exist, or nadtilRes is null. IcKbn "1"
            // and "2" mean the card needs setting or had a setting error.
            var nadtilRes = aDtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == _kiboNo);
            if (nadtilRes.IcKbn == "1")
            {
                if (IsSokiyoyakuStatusZawarikokaiFlg())
                {
                    return FORMAT_STR_PLEASE_IC_SETTING;
                }
                else
                {
                    return FORMAT_STR_PLEASE_IC_SETTING_AFTER_SEAT_CONFIRMED;
                }
            }

            if (nadtilRes.IcKbn == "2")
            {
                return FORMAT_STR_IC_SETTING_ERROR;
            }
            return string.Empty;
        }

        /// <summary>
        /// Acquisition of IC setting information flag
        /// </summary>
        /// 픹Argument픺
        /// <param name="aDtaTAMilt">Reservation data after cancellation or changing reservation</param>
        /// <param name="aDtaNadtil">Acquired data of unused train information</param>
        /// 픹Return value픺IC setting information flag
        private string IsICSettingInfo(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // Returns "3" after a cancel or change. "1" and "2" show which IC note applies. "3"
            // means no note.
            if (aDtaTAMilt != null && aDtaTAMilt.Reservations?.Length > 0)
            {
                return "3";
            }
            // When CheakIDiChange returns "1", the result depends only on
            // IsSokiyoyakuStatusZawarikokaiFlg, as long as IcKbn is "1" or "2". Otherwise only "2"
            // can come back.
            if (CheakIDiChange(aDtaNadtil, GetBusinessDate(localDataStore.GetDataStore<AppSettings>()), _kiboNo, aDtaTAMilt) == "1")
            {
                var nadtilRes = aDtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == _kiboNo);
                if (nadtilRes.IcKbn == "1")
                {
                    if (IsSokiyoyakuStatusZawarikokaiFlg())
                    {
                        return "1";
                    }
                    return "2";
                }
                if (nadtilRes.IcKbn == "2")
                {
                    if (IsSokiyoyakuStatusZawarikokaiFlg())
                    {
                        return "1";
                    }
                    return "2";
                }
            }
            else
            {
                var nadtilReservation = aDtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == _kiboNo);
                bool isSok = IsSokiyoyakuStatusZawarikokaiFlg();
                if (nadtilReservation.IcKbn == "1")
                {
                    if (!isSok)
                    {
                        return "2";
                    }
                }
                else if (nadtilReservation.IcKbn == "2")
                {
                    if (!isSok)
                    {
                        return "2";
                    }
                }
            }
            return "3";
        }

        /// <summary>
        /// Get interest state
        /// </summary>
        /// 픹Argument픺
        /// <param name="aDtaTAMilt">Reservation data after cancellation or changing reservation</param>
        /// <param name="aDtaNadtil">Acquired data of unused train information</param>
        /// 픹Return value픺 Favoritestate
        private string GetVavoriteState(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            if (aDtaTAMilt != null && aDtaTAMilt.Reservations?.Length > 0)
            {
                return string.Empty;
            }

            // Favourite registration is offered only when no early reservation status is set.
            if (aDtaNadtil.SokiyoyakuStatus != null)
            {
                return string.Empty;
            }

            // An item that is already a favourite shows the registered state, and the button is
            // disabled.
            if (localDataStore.GetDataStore<DtaScrStt>().FavFlg == "1")
            {
                _entScreenData.FavoriteTitle = GUIDANCE_REGISTER_FAVORITE_TEXT_2;
                _entScreenData.FavoriteImage = GUIDANCE_REGISTER_FAVORITE_IMAGE_2;
                _entScreenData.FavoriteTitleColor = Color.FromRgb(0, 127, 90);
                _entScreenData.FavoriteRegistrationIsEnabled = false;
                return GUIDANCE_REGISTER_FAVORITE_2;
            }

            // The register option appears only for a one-way, single-section trip in kinds "0",
            // "3" or "4". Its payment must have PriyoFlg "0", and it must not be in status A, B or
            // C.
            if (aDtaNadtil.YoyakujtKbn == "0" || aDtaNadtil.YoyakujtKbn == "3" ||
                aDtaNadtil.YoyakujtKbn == "4")
            {
                var outboundReservation = aDtaNadtil.Reservations?.FirstOrDefault(x => x.KiboNo == _kiboNo && x.OfukuKbn == "1");
                if (outboundReservation?.Sections?.Length == 1)
                {
                    var returnReservation = aDtaNadtil.Reservations?.FirstOrDefault(x => x.KiboNo == _kiboNo && x.OfukuKbn == "2");

                    if (returnReservation == null)
                    {
                        // If a reservation exists but no payment has the same wish number,
                        // FirstOrDefault returns null and the PriyoFlg access throws.
                        if (aDtaNadtil.Payments?.FirstOrDefault(i => i.KiboNo == _kiboNo).PriyoFlg == "0")
                        {
                            var checkStatus = CheckStatus(aDtaNadtil, _kiboNo);
                            if (checkStatus != "A" && checkStatus != "B" && checkStatus != "C")
                            {
                                _entScreenData.FavoriteTitle = "お気に入り登録する";
                                _entScreenData.FavoriteImage = GUIDANCE_REGISTER_FAVORITE_IMAGE_1;
                                _entScreenData.FavoriteTitleColor = Colors.Black;
                                return GUIDANCE_REGISTER_FAVORITE_1;
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Acquiring advance reservation cancellation information
        /// </summary>
        /// 픹Argument픺
        /// <param name="aDtaTAMilt">Reservation data after cancellation or changing reservation</param>
        /// <param name="aDtaNadtil">Acquired data of unused train information</param>
        /// 픹Return value픺 Advance Reservation Cancellation Information
        private string GetCancelReservationsReceivedAdvanceInfo(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // This note appears only after a cancel or change, when the multiple reception time
            // check returns "1".
            if (aDtaTAMilt != null && aDtaTAMilt.Reservations?.Length > 0)
            {
                var receptionTimeFlg = CheckTicketLessMultipleReceptionTime(localDataStore, aDtaTAMilt, GetBusinessDate(localDataStore.GetDataStore<AppSettings>()));
                if (receptionTimeFlg == "1")
                {
                    //Only if there is an advance reservation
                    if (aDtaTAMilt.Reservations.Any(x => x.UkeJt == "01"))
                    {
                        return FORMAT_STR_CANCEL_RESERVATION_SRECEIVED_ADVANCE;
                    }
                }
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Obtaining reservation credit card change or settlement information
        /// </summary>
        /// 픹Argument픺
        /// <param name="aDtaTAMilt">Reservation data after cancellation or changing reservation</param>
        /// <param name="aDtaNadtil">Acquired data of unused train information</param>
        /// 픹Return value픺 Reservation Credit Card Change or Settlement Information
        private string GetReservationsCreditCardChangeOrSettlementInfo(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // Statuses A, B and C suppress every change or settlement note, and this check comes
            // before the post-cancel branch.
            var strStatus = CheckStatus(aDtaNadtil, _kiboNo);
            if (strStatus == "A" || strStatus == "B" || strStatus == "C")
            {
                return string.Empty;
            }

            if (aDtaTAMilt != null && aDtaTAMilt.Reservations?.Length > 0)
            {
                //Only when there is an advance reservation
                if (aDtaTAMilt.Reservations.Any(x => x.UkeJt == "01"))
                {
                    return FORMAT_STR_CHANGE_CREDIT_CARD;
                }
                return string.Empty;
            }

            string changeable = CheckChangeable(localDataStore, aDtaNadtil, GetBusinessDate(localDataStore.GetDataStore<AppSettings>()), _kiboNo, aDtaTAMilt);
            string settlementStatus = GetSettlementStatus(localDataStore.GetDataStore<DtaNadtil>(), _kiboNo);
            // A changeable reservation ("1" or "2") whose settlement status is "2" or "3" gets the
            // change-reservation note. The YusoJhohenKahi flag gives the same note whatever the
            // status.
            if (changeable == "1" || changeable == "2")
            {
                if (settlementStatus == "2" || settlementStatus == "3")
                {
                    return FORMAT_STR_CHANGE_RESERVATION;
                }
            }

            if (aDtaNadtil.YusoJhohenKahi == true)
            {
                return FORMAT_STR_CHANGE_RESERVATION;
            }

            // Changeable "3" with an unsettled status "0" gets the card-change note for reception
            // kinds "1" and "2". All other kinds get the settle-or-change note.
            if (changeable == "3" && settlementStatus == "0")
            {
                if (aDtaNadtil.YoyakujtKbn == "1" || aDtaNadtil.YoyakujtKbn == "2")
                {
                    return FORMAT_STR_CHANGE_CREDIT_CARD;
                }
                return FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE;
            }
            return string.Empty;
        }
    }
}
