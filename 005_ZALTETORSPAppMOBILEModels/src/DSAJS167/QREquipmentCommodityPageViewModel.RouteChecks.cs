/*
 * Filters the reservation's extra tickets and their facilities against the route sections in
 * InnerData, then decides whether the app can handle the route or must hand it off.
 * GetExFacilityInfomation drives the flow. It builds InnerData.tickets from the matching tickets
 * and calls GetAdultHolidayVisible to drop discount facilities that the user's cards and fare
 * tickets do not qualify for. It then runs the coverage check and, only if that passes, the
 * section-change check. On either failure the DtaTRList and DtaItems stores are replaced with
 * empty instances, and an encrypted-URL transition event or, for coverage failures in error modes,
 * an error event is raised. The steps share state through InnerData, _shubetuCollection and
 * localDataStore, so GetAdultHolidayVisible must run after the tickets are collected and before
 * coverage is judged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// 施設情報取得
        /// </summary>
        private bool GetExFacilityInfomation()
        {
            // A null ticket list returns true at once, skipping the facility filtering, the
            // discount filtering and both route judgements.
            if (_dtaItems.ExTickets == null)
            {
                return true;
            }

            List<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsExTicket> exTicketList = _dtaItems.ExTickets.ToList();

            foreach (ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsExTicket exTicket in exTicketList)
            {
                bool latchFlg = exTicket.LatchFlg;

                // A ticket is used only if some section starts on its RosenB line at its JEkico
                // station; otherwise it adds nothing to InnerData.tickets.
                if (InnerData.sections.Where((kukan) =>
                {
                    return kukan.RosenNo == exTicket.RosenB && kukan.JEkkiCd == exTicket.JEkico;
                }).Count() == 0)
                {
                    continue;
                }

                List<ItemsExFacility> newExFacilities = new List<ItemsExFacility>();
                if (latchFlg)
                {
                    //片道の場合は、乗区間のみ
                    if (exTicket.RosennE - exTicket.RosenB != 1)
                    {
                        // When RosennE is not exactly one past RosenB (for example RosenB 3 and
                        // RosennE 5), the ticket is added as is, with its facilities unfiltered
                        // and no QR copy made.
                        InnerData.tickets.Add(exTicket);
                        continue;
                    }

                    // A two-line ticket is dropped unless some section lies on the RosennE line or
                    // some section ends at the ticket's KEkiCd; either condition alone is enough.
                    if (InnerData.sections.Where((kukan) =>
                    {
                        return kukan.RosenNo == exTicket.RosennE;
                    }).Count() == 0 &&
                    InnerData.sections.Where((kukan) =>
                    {
                        return kukan.KEkiCd == exTicket.KEkiCd;
                    }).Count() == 0)
                    {
                        continue;
                    }

                    if (exTicket.ExFacilities != null)
                    {
                        foreach (ItemsExFacility exFac in exTicket.ExFacilities)
                        {
                            
                            // A facility is kept if its SeSyubetu1 matches a facility type in a
                            // section on the RosenB line, or if its SeSyubetu2 matches one in a
                            // section on the RosennE line.
                            if (InnerData.sections.Where((kukan) =>
                            {
                                return kukan.RosenNo == exTicket.RosenB &&
                                    kukan.Facilities.Where((fac) =>{ return fac.SeShubetu == exFac.SeSyubetu1; }).Count() != 0;
                            }).Count() != 0 || 
                            InnerData.sections.Where((kukan) =>
                            {
                                return kukan.RosenNo == exTicket.RosennE &&
                                    kukan.Facilities.Where((fac) => { return fac.SeShubetu == exFac.SeSyubetu2; }).Count() != 0;
                            }).Count() != 0)
                            {
                                newExFacilities.Add(exFac);
                            }
                        }
                    }
                }
                else
                {
                    // Without latchFlg the ticket needs one section that is on the RosennE line
                    // and also ends at KEkiCd; a match on only one of these is not enough.
                    if (InnerData.sections.Where((kukan) =>
                    {
                        return kukan.RosenNo == exTicket.RosennE &&
                                kukan.KEkiCd == exTicket.KEkiCd;
                    }).Count() == 0)
                    {
                        continue;
                    }

                    if (exTicket.ExFacilities != null)
                    {
                        foreach (ItemsExFacility exFac in exTicket.ExFacilities)
                        {
                            // Only the first section on the RosennE line is consulted, and only
                            // SeSyubetu1 is compared against its facilities.
                            var endSection = InnerData.sections.Where((kukan) => { return kukan.RosenNo == exTicket.RosennE; }).FirstOrDefault();

                            if (endSection == null)
                            {
                                continue;
                            }
                            if (endSection.Facilities.Where((fac) => { return fac.SeShubetu == exFac.SeSyubetu1; }).Count() != 0)
                            {
                                newExFacilities.Add(exFac);
                            }
                        }
                    }
                }
                // The filtered list replaces the ticket's facilities before the copy is made, so
                // the QR copy starts from the filtered set; a null ExFacilities becomes an empty
                // array here.
                exTicket.ExFacilities = newExFacilities.ToArray();
                
                //施設情報をQR情報に転写する
                var qrTicket = ObjectExtends.DeepCopy<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsExTicket>(exTicket);

                // The copy keeps only QR-capable facilities of PRICE_DISCOUNT_TYPE, sorted by
                // SeSyubetu1, and a copy left with none is not added.
                qrTicket.ExFacilities = exTicket.ExFacilities
                    .Where(item => item.FacilityQrFlg == true && item.RyoWbSbt == PRICE_DISCOUNT_TYPE)
                    .OrderBy(item => item.SeSyubetu1)
                    .ToArray();

                if (qrTicket.ExFacilities.Length != 0)
                {
                    InnerData.tickets.Add(qrTicket);
                }
            }

            // Must run after all tickets are collected, because it rewrites InnerData.tickets and
            // their facilities, which the coverage check then reads.
            GetAdultHolidayVisible();
            
            //経路判定
            bool result = JudgeMobileAppNoAvailable();

            // 利用不可ではない場合で、変更前予約　かつ 乗変ではない場合はGM画面に遷移
            if (result)
            {
                // Reached only when every section is covered; a false result here sends the flow
                // to the section-change web hand-off.
                result = JudgeSectionChange();

                if (!result)
                {
                    GoToWebForSectionChange();
                }
            }

            return result;
        }
        /// <summary>
        /// 大人4認識枚数
        /// </summary>
        private void GetAdultHolidayVisible()
        {
            List<string> discountShubetu = new List<string>();
            if (localDataStore.GetDataStore<DtuCredit>() != null && localDataStore.GetDataStore<DtuCredit>().CreditCards != null &&
                localDataStore.GetDataStore<DtuCredit>().CreditCards.Count() != 0)
            {
                // Each card with ViewSbtShosai 1 adds type "2" and each with 2 adds type "1";
                // other values add nothing, and a missing store or an empty card list leaves the
                // list empty.
                foreach (int viewSbtShosai in localDataStore.GetDataStore<DtuCredit>().CreditCards.Where(x => (x.ViewSbtShosai == 1 || x.ViewSbtShosai == 2))
                                        .Select(view => view.ViewSbtShosai))
                {
                    discountShubetu.Add(viewSbtShosai == 1 ? "2" : "1");
                }
            }

            // Duplicates from several cards of the same kind are removed; for example, cards with
            // 1, 1 and 2 give "2" and "1".
            _shubetuCollection = discountShubetu.Count() > 0
                ? discountShubetu.Distinct().ToList() : new List<string>();

            List<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsExTicket> tickets =
                new List<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsExTicket>();
            int adultCount = 0;
            int holidayCount = 0;
            // Each count is computed only when its type is held. It counts fare tickets of plan
            // "10" whose DiscountCode is in the matching code list, and it stays 0 otherwise.
            if (_shubetuCollection.Any(x => x == "1"))
            {
                adultCount = _dtaItems.DiscountFareTickets
                                .Where(x => x.DiscountPlan == "10" && _discountCodeMiddleList.Any(y => y == x.DiscountCode))
                                .Count();
            }
            if (_shubetuCollection.Any(x => x == "2"))
            {
                holidayCount = _dtaItems.DiscountFareTickets
                                .Where(x => x.DiscountPlan == "10" && _discountCodeZipanguList.Any(y => y == x.DiscountCode))
                                .Count();
            }

            foreach (ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsExTicket item in InnerData.tickets)
            {
                List<ItemsExFacility> keptFacilities = new List<ItemsExFacility>();
                foreach (ItemsExFacility fac in item.ExFacilities ?? Enumerable.Empty<ItemsExFacility>())
                {
                    // Facilities with RyoKiwariKbn "10" survive only if at least one count is
                    // positive, the Child value is null or 0, and their OtokyuSyoKbn is a held
                    // type. For example, a card with ViewSbtShosai 1 plus one qualifying Zipangu
                    // fare ticket keeps such a facility with OtokyuSyoKbn "2" but drops one with
                    // "1".
                    if (fac.RyoKiwariKbn == "10")
                    {
                        if (adultCount > 0 || holidayCount > 0)
                        {
                            if(localDataStore.GetDataStore<DtaPHCond>().Child.HasValue && localDataStore.GetDataStore<DtaPHCond>().Child != 0)
                            {
                                continue;
                            }
                            if (_shubetuCollection.Contains(fac.OtokyuSyoKbn))
                            {
                                keptFacilities.Add(fac);
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Facilities with any other RyoKiwariKbn are kept unconditionally.
                        keptFacilities.Add(fac);
                    }
                }
                // A null facility list ends up as an empty array, and every ticket stays in the
                // list even if it loses all its facilities.
                item.ExFacilities = keptFacilities.ToArray();
                tickets.Add(item);
            }

            // The new list is assigned after the loop rather than editing InnerData.tickets while
            // it is being enumerated.
            InnerData.tickets = tickets;
        }
        /// <summary>
        /// 経路判定
        /// </summary>
        private bool JudgeMobileAppNoAvailable()
        {
            int coveredSectionCount = 0;
            foreach (ItemsSection section in InnerData.sections)
            {
                // Sections with StrainSkbt "0" need no covering ticket and never cause a failure.
                if (section.StrainSkbt == "0")
                {
                    continue;
                }

                if (InnerData.tickets.Where(x => x.RosenB <= section.RosenNo
                            && section.RosenNo <= x.RosennE).Count() == 0)
                {
                    // The first uncovered section ends the check. The stored list and items are
                    // cleared, then either the error event or the URL hand-off is raised depending
                    // on the operation mode, and false is returned.
                    this.SetDtaScrSttTransitionParent();

                    localDataStore.SetDataStore<DtaTRList>(new DtaTRList());
                    localDataStore.SetDataStore<DtaItems>(new DtaItems());

                    // エラーの場合のみ ログを追加する
                    if (errorOperationList.Contains(localDataStore.GetDataStore<DtaScrStt>().OperationMode))
                    {
                        base.ViewModelSelfEvent(ERROR_MOBILE_APP_NO_AVAILABLE);
                    }
                    else
                    {
                        MakeUrl();
                    }
                    return false;
                }
                coveredSectionCount++;
            }
            // An empty section list, or one holding only StrainSkbt "0" sections, passes.
            return true;
        }
        /// <summary>
        /// 経路変更判定
        /// </summary>
        private bool JudgeSectionChange()
        {
            // １.予約変更判定
            var judgeNo = JudgeSectionChangeChangeReservation();

            // A result of 1 from the first check is final and fails, and 0 passes. Only 2 leads to
            // the per-reservation route check, where again only 0 passes.
            if (judgeNo == 2)
            {
                // ２．今回取扱予約の経路変更判定
                judgeNo = JudgeSectionChangeOriginalReservation();
            }

            return (judgeNo == 0);
        }

        /// <summary>
        /// 予約変更（指定経路）の場合はGM画面に遷移
        /// </summary>
        private void GoToWebForSectionChange()
        {
            // Uses the same clearing as the coverage failure, but always ends in the
            // section-change URL hand-off and never in the error event.
            this.SetDtaScrSttTransitionParent();
        
            localDataStore.SetDataStore<DtaTRList>(new DtaTRList());
            localDataStore.SetDataStore<DtaItems>(new DtaItems());

            // 強制的にGM画面を呼ぶ
            MakeUrlForSectionChange();
            
        }

        /// <summary>
        /// 予約変更の判定
        /// </summary>
        /// <returns>
        /// 0: 変更前予約在来特急で出力駅以降がスルーである
        /// 1: 変更前予約が違う
        /// 2: 今回取扱予約
        /// </returns>
        private int JudgeSectionChangeChangeReservation()
        {
            int result = 0;
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Any other operation mode, a JoshahenkoKbn other than "1", or any reservation with
            // KippuQr leaves the result at 0, which passes.
            if (scrStt.OperationMode == "5" || scrStt.OperationMode == "8")
            {
                if (scrStt.JoshahenkoKbn == "1")
                {
                    if (!localDataStore.GetDataStore<DtaNadtil>().Reservations.Any(x => x.KippuQr))
                    {
                        // With no QR ticket, a StrainSkbt "0" section fails the change outright,
                        // while a route without one goes on to the reservation route check.
                        if (InnerData.sections.Any(x => x.StrainSkbt == "0"))
                        {
                            result = 1;
                        }
                        else
                        {
                            result = 2;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 今回取扱予約の経路変更判定
        /// </summary>
        /// <returns>
        /// 0: 変更なし
        /// 1: 往路で乗変がある
        /// 2: 乗変がない
        /// </returns>
        private int JudgeSectionChangeOriginalReservation()
        {
            DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

            NADtilReservation reservation = null;
            // RoundTripKbn "3" checks the first reservation with OfukuKbn "2"; any other value
            // checks the first one with OfukuKbn "1".
            if (scrStt.RoundTripKbn == "3")
            {
                reservation = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2");
            }
            else
            {
                reservation = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
            }
            
            // 国電経由のためチェックしない
            if (reservation is null ||
                reservation.Sections == null || reservation.Sections.Length == 0)
            {
                // No matching reservation, or one with no sections, counts as unchanged and
                // passes.
                return 0;
            }

            // チェック1：ticketの乗車区間名のKekiCdとsection[0]の乗区間のJekicdが違う
            //            ticketの降車区間名のKekiCdとsection[最終]の降区間のKekicdが違う
            //  意図：現在のプロダクトですべての区間（ティなし含む）のチェックは荷が重いため（※2021/06時点）、
            //        必要なチェックのみ実装
            if(reservation.DepartEkiCd != reservation.Sections[0].JekiCd)
            {
                return 1;
            }
            if(reservation.ArrivalEkiCd != reservation.Sections[reservation.Sections.Length - 1].KekiCd)
            {
                return 1;
            }
            //          ticketの経路情報のKekiCDが区間の中の別の区間のJekiCdと違う
            if (reservation.Sections != null && reservation.Sections.Length > 1)
            {
                // Continuity is checked only between sections 0 and 1 and between sections 1 and
                // 2, so a break after the third section goes undetected. For example, A→B, B→C,
                // C→D travelling from A to D gives 0, while A→B, X→C gives 1.
                if(reservation.Sections[0].KekiCd != reservation.Sections[1].JekiCd)
                {
                    return 1;
                }


                if (reservation.Sections.Length > 2)
                {
                    if (reservation.Sections[1].KekiCd != reservation.Sections[2].JekiCd)
                    {
                        return 1;
                    }
                }
                
            }
            return 0;
        }


        /// <summary>
        /// 経路上判定用一時湯
        /// </summary>
        private void JudgeMobileAppNoAvailable2()
        {
            // Repeats the failure handling of JudgeMobileAppNoAvailable. It clears the stored list
            // and items, then raises the error event in error operation modes and otherwise hands
            // off through MakeUrl.
            this.SetDtaScrSttTransitionParent();

            localDataStore.SetDataStore<DtaTRList>(new DtaTRList());
            localDataStore.SetDataStore<DtaItems>(new DtaItems());

            // エラーの場合のみ ログを追加する
            if (errorOperationList.Contains(localDataStore.GetDataStore<DtaScrStt>().OperationMode))
            {
                base.ViewModelSelfEvent(ERROR_MOBILE_APP_NO_AVAILABLE);
            }
            else
            {
                MakeUrl();
            }
        }

        /// <summary>
        /// 画面遷移パラメータ作成
        /// </summary>
        private void MakeUrl()
        {
            //引継ぎ情報
            SetDtaEncrypt();

            //画面遷移
            this.ViewModelSelfEvent(EVENT_PARAM_CALL_URL_ENCRYPTION);
        }
        /// <summary>
        /// 強制的にGMを呼ぶ
        /// </summary>
        private void MakeUrlForSectionChange() 
        {
            //引継ぎ情報
            SetDtaEncryptForSectionChange();

            //画面遷移
            this.ViewModelSelfEvent(EVENT_PARAM_CALL_URL_ENCRYPTION);
        }
    }
}
