/*
 * Narrows the extended tickets in _dtaItems to those whose routes, stations and facilities match
 * the sections in InnerData.sections, and places them in InnerData.tickets. It then removes
 * adult-holiday fares the stored cards do not allow, and checks two things: every non-Shinkansen
 * section must be covered by a ticket, and a same-day change with a 2D code must have consistent
 * reservation sections. GetExFacilityInfomation drives this sequence. When a check fails, the
 * stored DtaTRList and DtaItems are replaced with empty instances and a view-model event is
 * raised, either the error screen or URL encryption. The error-dialog helpers choose the button
 * label and position code from whether OperationMode is "3".
 */
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Category = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Category;
using System;

using ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    using DtaItems = ONPRE.Common.API.Model.DTA.DtaItems;
    public partial class EquipmentCommodityPageViewModel : BusinessCommon.Model.BusinessViewModel,
        Common.PopUp.ISuspendOrDelayCautionInfoDialog, Common.PopUp.ICommonErrorDialog
    {
        #region 拡張施設情報取得
        /// <summary>
        /// Returns true only when both JudgeMobileAppNoAvailable and JudgeSectionChange pass. On a
        /// section-change failure it calls GoToWebForSectionChange before returning false. Tickets
        /// are appended to InnerData.tickets without clearing it first.
        /// </summary>
        private bool GetExFacilityInfomation()
        {
            // Iterates a list snapshot of ExTickets. Each ticket's ExFacilities is replaced in
            // place further down, so the source tickets themselves are narrowed.
            foreach (ItemsExTicket exTicket in _dtaItems.ExTickets.ToList())
            {
                bool isLD = exTicket.LatchFlg;  //L/D別線の場合true
                //行程情報の有無を確認
                if (InnerData.sections.Where(kukan => kukan.RosenNo == exTicket.RosenB && kukan.JEkkiCd == exTicket.JEkico).Count() == 0)
                {
                    // A ticket is considered only if some section has the same start route
                    // (RosenB) and the same boarding station (JEkico).
                    continue;
                }

                List<ItemsExFacility> spotFacilities = new List<ItemsExFacility>();
                if (isLD)
                {
                    // An L/D ticket whose end route is not exactly one past its start is added
                    // unchanged. For example, RosenB 3 and RosennE 5 give a difference of 2. Such
                    // a ticket skips the facility and price filtering and the DeepCopy below.
                    if((exTicket.RosennE - exTicket.RosenB) != 1)
                    {
                        //L/D別線 かつ 2路線離れている場合
                        //表示OK
                        InnerData.tickets.Add(exTicket);
                        continue;
                    }

                    //スポット判定
                    if (InnerData.sections.Where(kukan => kukan.RosenNo == exTicket.RosennE).Count() == 0
                    && InnerData.sections.Where(kukan => kukan.KEkiCd == exTicket.KEkiCd).Count() == 0)
                    {
                        // The ticket is skipped only when neither its end route nor its arrival
                        // station appears in any section.
                        continue;
                    }

                    if (exTicket.ExFacilities == null)
                    {
                        // A null array becomes empty so the loop can run. Such a ticket ends with
                        // no shown facilities and is dropped at the empty check.
                        exTicket.ExFacilities = new ItemsExFacility[] { };
                    }

                    //検索結果で選択したスポットか判定
                    foreach (ItemsExFacility exFac in exTicket.ExFacilities)
                    {
                        // A facility is kept if SeSyubetu1 matches a facility of a section on the
                        // start route, or if SeSyubetu2 matches one on the end route.
                        if (InnerData.sections.Where(kukan => kukan.RosenNo == exTicket.RosenB
                            && kukan.Facilities.Where(fac => fac.SeShubetu == exFac.SeSyubetu1).Count() != 0).Count() != 0
                            || InnerData.sections.Where(kukan => kukan.RosenNo == exTicket.RosennE
                                && kukan.Facilities.Where(fac => fac.SeShubetu == exFac.SeSyubetu2).Count() != 0).Count() != 0)
                        {
                            //スポットはリストに保存
                            spotFacilities.Add(exFac);
                        }
                    }
                }
                else
                {
                    //スポット判定
                    if (InnerData.sections.Where(kukan => kukan.RosenNo == exTicket.RosennE && kukan.KEkiCd == exTicket.KEkiCd).Count() == 0)
                    {
                        // Without L/D, a single section must match both the end route and the
                        // arrival station.
                        continue;
                    }

                    if (exTicket.ExFacilities == null)
                    {
                        exTicket.ExFacilities = new ItemsExFacility[] { };
                    }

                    //検索結果で選択したスポットか判定
                    foreach (ItemsExFacility exFac in exTicket.ExFacilities)
                    {
                        // Only the first section on the end route is examined, and only against
                        // SeSyubetu1.
                        ItemsSection section = InnerData.sections.Where(kukan => kukan.RosenNo == exTicket.RosennE).FirstOrDefault();
                        if (section != null && section.Facilities.Where(fac => fac.SeShubetu == exFac.SeSyubetu1).Count() != 0)
                        {
                            //スポットはリストに保存
                            spotFacilities.Add(exFac);
                        }
                    }                                           
                }

                // Writes the kept facilities back to the original ticket, so _dtaItems also keeps
                // only these.
                exTicket.ExFacilities = spotFacilities.ToArray();

                // The price filtering below acts on this copy, so exTicket keeps every matched
                // facility.
                ItemsExTicket shownTicket = exTicket.DeepCopy<ItemsExTicket>();

                // Normal-only mode keeps STANDARD category facilities with PRICE_DISCOUNT_TYPE,
                // ordered by SeSyubetu1.
                if (IsShowNomalProductOnly())
                {
                    shownTicket.ExFacilities = exTicket.ExFacilities.Where(item =>
                    item.RyoKiwariKbn == Category.STANDARD.EnumToString()
                    && item.RyoWbSbt == PRICE_DISCOUNT_TYPE).OrderBy(item => item.SeSyubetu1).ToArray();
                    var list = shownTicket.ExFacilities.ToList();
                    shownTicket.ExFacilities = list.ToArray();
                }
                else
                {
                    // The inKiwari categories come first, sorted. Planned facilities (inKikaku
                    // codes with a null RyoKiwariKbn) are sorted separately and appended after
                    // them. For example, a category facility "B" and a planned facility "A" end up
                    // in the order B, A.
                    shownTicket.ExFacilities = exTicket.ExFacilities.Where(item =>
                                            inKiwari.Contains(item.RyoKiwariKbn)
                                            && item.RyoWbSbt == PRICE_DISCOUNT_TYPE).OrderBy(item => item.SeSyubetu1).ToArray();              
                    var kikakuFacilities = exTicket.ExFacilities.Where(item =>
                                            inKikaku.Contains(item.RyoKikakuCd)
                                            && item.RyoWbSbt == PRICE_DISCOUNT_TYPE && item.RyoKiwariKbn == null).OrderBy(item => item.SeSyubetu1);var list = shownTicket.ExFacilities.ToList();
                    list.AddRange(kikakuFacilities);
                    shownTicket.ExFacilities = list.ToArray();
                }


                //特急券がなくなったら表示対象から除外
                if (shownTicket.ExFacilities.Length == 0)
                {
                    // A ticket is shown only if at least one facility survives the price filter.
                    continue;
                }
                
                InnerData.tickets.Add(shownTicket);
            }

            // Runs over every ticket added so far, including the L/D tickets added unfiltered.
            GetAdultHolidayVisible();
            var result = JudgeMobileAppNoAvailable();
            if (result)
            {
                result = JudgeSectionChange();
                if (!result)
                {
                    GoToWebForSectionChange();
                }
            }

            return result;
        }

        /// <summary>
        /// Builds _shubetuCollection from the stored credit cards: CREDIT2 maps to Qitem2 and AllIC
        /// maps to Qitem1, with duplicates removed. It then keeps an OtokyuKiwari facility only
        /// when no child is set and its OtokyuSyoKbn is in that collection. Every other facility is
        /// kept.
        /// </summary>
        private void GetAdultHolidayVisible()
        {
            //表示条件となるカードの駅カードを取得
            List<string> dtuShubetu = new List<string>();
            // With no card data, or an empty card list, the collection is empty, so every
            // OtokyuKiwari facility is removed.
            if (localDataStore.GetDataStore<DtuCredit>() != null 
                && localDataStore.GetDataStore<DtuCredit>().CreditCards != null
                && localDataStore.GetDataStore<DtuCredit>().CreditCards.Count() != 0)
            {
                foreach (int? adultView in localDataStore.GetDataStore<DtuCredit>().CreditCards
                            .Where(x => x.ViewSbtShosai == (int)ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum.eViewSbtShosai.CREDIT2
                            || x.ViewSbtShosai == (int)ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum.eViewSbtShosai.AllIC).Select(view => view.ViewSbtShosai))
                {
                    if (adultView == (int)ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum.eViewSbtShosai.CREDIT2 
                        || adultView == (int)ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum.eViewSbtShosai.AllIC)
                    {
                        // Each card of a matching type adds its Ryowari code. Distinct() below
                        // collapses repeats, so two CREDIT2 cards still give one Qitem2.
                        dtuShubetu.Add(adultView == (int)ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum.eViewSbtShosai.CREDIT2 ? eRyowari.Qitem2.EnumToString() : eRyowari.Qitem1.EnumToString());
                    }
                }
            }
            _shubetuCollection = dtuShubetu.Count() != 0 ? dtuShubetu.Distinct().ToList() : new List<string>();
            List<ItemsExTicket> newTickets = new List<ItemsExTicket>();
            foreach (ItemsExTicket exTicket in InnerData.tickets)
            {
                List<ItemsExFacility> exFacAll = new List<ItemsExFacility>();
                // A null facility array is treated as empty.
                foreach (ItemsExFacility exFac in exTicket.ExFacilities ?? Enumerable.Empty<ItemsExFacility>())
                {
                    //大人休日区分の「大人」の場合
                    if (exFac.RyoKiwariKbn == Category.OtokyuKiwari.EnumToString())
                    {
                        //お子さまを連れていない場合
                        if (localDataStore.GetDataStore<DtaPHCond>().Child == null || localDataStore.GetDataStore<DtaPHCond>().Child == 0)
                        {
                            //カード情報があるかつ大人休日区分と一致する場合
                            if (_shubetuCollection != null && _shubetuCollection.Contains(exFac.OtokyuSyoKbn))
                            {
                                // A Child value of null or 0 both count as travelling without
                                // children.
                                exFacAll.Add(exFac);
                            }
                        }
                    }
                    else
                    {
                        exFacAll.Add(exFac);
                    }
                }
                exTicket.ExFacilities = exFacAll.ToArray();
                // The ticket is kept even when all its facilities were removed, because this step
                // never drops tickets.
                newTickets.Add(exTicket);
            }
            InnerData.tickets = newTickets;
        }


        /// <summary>
        /// Each non-Shinkansen section must lie within some ticket's RosenB..RosennE range,
        /// inclusive. For example, route 4 is covered by a ticket spanning 3 to 5, but not by one
        /// spanning 5 to 6. Shinkansen sections are not checked.
        /// </summary>
        private bool JudgeMobileAppNoAvailable()
        {
            int i = 0;
            foreach (ItemsSection section in InnerData.sections)
            {
                if (section.StrainSkbt != eStrainIsHcTrain.SHINKANSEN.EnumToString())
                {
                    //在来線区間に対する特急券の存在チェック。
                    if (InnerData.tickets.Where(x => x.RosenB <= section.RosenNo && section.RosenNo <= x.RosennE).Count() == 0)
                    {
                        //ビジネス処理「遷移元画面を設定」
                        SetDtaScrSttTransitionParent();
                        //ビジネス処理「検索結果情報をクリアして、次画面へ遷移する」
                        localDataStore.SetDataStore(new DtaTRList());
                        // The stored search data is reset before either navigation path runs.
                        localDataStore.SetDataStore(new DtaItems());
                        if (errorOperationList.Contains(localDataStore.GetDataStore<DtaScrStt>().OperationMode))
                        {
                            //URL作成のECDICのリクエストパラメーターがバリデートエラーが出るので、先にエラー画面へ遷移して、ビジネスを行う
                             ViewModelSelfEvent(ERROR_MOBILE_APP_NO_AVAILABLE);
                        }
                        else
                        {
                            MakeUrl();
                        }
                        // Stops at the first uncovered section, so the navigation happens at most
                        // once per call.
                        return false;
                    }
                    i++;
                }
            }


            return true;
        }

        /// <summary>
        /// 変更の可否を判定する
        /// </summary>
        /// <returns></returns>
        private bool JudgeSectionChange()
        {
            //変更の可否を判定（単独）
            int changeJudgement = JudgeSectionChangeChangeReservation();
            // Code 2 from the single check means the 2D-code check decides. Code 1 stays and
            // fails. Only a final 0 returns true.
            if (changeJudgement == 2)
            {
                //変更の可否を判定（2次元QR部分）
                changeJudgement = JudgeSectionChangeOriginalReservation();
            }
            return (changeJudgement == 0);
        }


        /// <summary>
        /// 区間発着チェックNG時の処理
        /// </summary>
        private void GoToWebForSectionChange()
        {
            //ビジネス処理「遷移元画面を設定」
            SetDtaScrSttTransitionParent();
            //ビジネス処理「検索結果情報をクリアして、次画面へ遷移する」
            localDataStore.SetDataStore(new DtaTRList());
            localDataStore.SetDataStore(new DtaItems());
            MakeUrlForSectionChange();
        }

        /// <summary>
        /// 変更の可否を判定（単独）
        /// </summary>
        /// <returns>2:変更の判定：2次元QR部分　0:販売可</returns>
        private int JudgeSectionChangeChangeReservation()
        {
            // Stays 0 (allowed) unless the operation mode, change kind and QR condition all match.
            int result = 0;
            // OperationMode and JoshahenkoKbn are compared as strings such as "5".
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            //操作モードが5(東海道新幹線特急券変更後)または8(東海道新幹線変更後)、
            if (scrStt.OperationMode == "5" || scrStt.OperationMode == "8")
            {
                //かつ変更種別が1(単独（他社自社関わらず同一日付での変更する場合）)である場合、
                if (scrStt.JoshahenkoKbn == "1")
                {
                    //乗車券に表示状態の「2次元コード」が設定されており、
                    if (localDataStore.GetDataStore<DtaNadtil>().Reservations.Any(x => x.KippuQr))
                    {                        
                        //かつ未変更の新幹線が区間内に存在しない又は新幹線なしは、
                        if (InnerData.sections.Any(x => x.StrainSkbt == "0"))
                        {
                            //条件外
                            result = 1;
                        }
                        else
                        {
                            //変更の可否を判定（2次元QR部分）へ処理を続ける
                            result = 2;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 変更の可否を判定（2次元QR部分）
        /// </summary>
        /// <returns>0:OK 1:NG</returns>
        private int JudgeSectionChangeOriginalReservation()
        {
            //未変更の差分1次元区間（在来線含むA★往復区間）
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // RoundTripKbn selects the return reservation or the outbound one. Only the first
            // reservation with the matching OfukuKbn is used.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            NADtilReservation reservation = null;
            if (dtaScrStt.RoundTripKbn == RoundTripReturn)
            {
                reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == NADTIL_ROUND_TRIP_RETURN);
            }
            else
            {
                reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND);
            }
            if (reservation == null || reservation.Sections == null || reservation.Sections.Length == 0)
            {
                // With no reservation or no sections, there is nothing to compare, so the change
                // is allowed.
                return 0;
            }
            //乗車駅整合性エラーが発生したとき、変更の可否を判定「座席指定変更なし」のCOMMODITYへ処理を続ける。
            if (reservation.DepartEkiCd != reservation.Sections[0].JekiCd)
            {
                return 1;
            }
            //降車駅整合性エラーが発生したとき、変更の可否を判定「座席指定変更なし」のCOMMODITYへ処理を続ける。
            if (reservation.ArrivalEkiCd != reservation.Sections[reservation.Sections.Length - 1].KekiCd)
            {
                return 1;
            }
            //先頭区間整合性エラーが発生したとき、変更の可否を判定「座席指定変更なし」のCOMMODITYへ処理を続ける。
            if (reservation.Sections != null && reservation.Sections.Length > 1)
            {
                // Only the first two joins are compared. With four sections, a gap between the
                // third and fourth still returns 0, provided the departure and arrival stations
                // match.
                if (reservation.Sections[0].KekiCd != reservation.Sections[1].JekiCd)
                {
                    return 1;
                }
                if (reservation.Sections.Length > 2 && reservation.Sections[1].KekiCd != reservation.Sections[2].JekiCd)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Performs the same steps as the failure branch of JudgeMobileAppNoAvailable, without
        /// checking any section coverage.
        /// </summary>
        private void JudgeMobileAppNoAvailable2()
        {
            //ビジネス処理「遷移元画面を設定」
            SetDtaScrSttTransitionParent();
            //ビジネス処理「検索結果情報をクリアして、次画面へ遷移する」
            localDataStore.SetDataStore(new DtaTRList());
            localDataStore.SetDataStore(new DtaItems());
            if (errorOperationList.Contains(localDataStore.GetDataStore<DtaScrStt>().OperationMode))
            {
                //URL作成のECDICのリクエストパラメーターがバリデートエラーが出るので、先にエラー画面へ遷移して、ビジネスを行う
                ViewModelSelfEvent(ERROR_MOBILE_APP_NO_AVAILABLE);
                // The return keeps the error-mode path from also calling MakeUrl.
                return;
            }
            MakeUrl();
        }

        /// <summary>
        /// Fills the encryption data and then raises EVENT_PARAM_CALL_URL_ENCRYPTION.
        /// MakeUrlForSectionChange raises the same event and differs only in which Set method
        /// prepares the data.
        /// </summary>
        private void MakeUrl()
        {
            //ビジネス処理「デジタル決済用暗号化API_API呼出し」
            SetDtaEncrypt();
            ViewModelSelfEvent(EVENT_PARAM_CALL_URL_ENCRYPTION);
        }

        private void MakeUrlForSectionChange()
        {
            //ビジネス処理「区間発着変更案内デジタル決済用暗号化API_API呼出し」
            SetDtaEncryptForSectionChange();
            // The section-change data is set before the shared event is raised.
            ViewModelSelfEvent(EVENT_PARAM_CALL_URL_ENCRYPTION);
        }
        #endregion
        #region エラー画面情報取得
        #region エラー画面のダイアログのボタンの値取得
        /// <summary>
        /// エラー画面のダイアログのボタンの値取得
        /// </summary>
        /// <returns></returns>
        private string JudgeErrorScreenTransition()
        {
            // 席>>画面的には「検索結果画面に戻る」と表示 操作モードが「3」でない場合
            return localDataStore.GetDataStore<DtaScrStt>().OperationMode != "3" ? BACK_TO_DSAJS105 : BACK_TO_DSAJS104;
        }
        /// <summary>
        /// エラー画面のダイアログのボタンの処理のコード値取得
        /// </summary>
        /// <returns></returns>
        private int JudgeErrorScreenTransitionCode()
        {
            // 席>>モードが「3」でない場合
            return localDataStore.GetDataStore<DtaScrStt>().OperationMode != "3" ? PosID_DSAJS107_TO_DSAJS105 : PosID_DSAJS107_TO_DSAJS104;
        }
        #endregion
        #endregion
    }
}
