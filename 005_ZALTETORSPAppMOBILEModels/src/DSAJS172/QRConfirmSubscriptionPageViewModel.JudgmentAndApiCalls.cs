/*
 * Drives the route confirmation screen after its server calls return. Each callback either sends a
 * follow-up request or runs the membership check in CheckMembership. That check ends in one of
 * three ways: a member-number check request, navigation to screen 111, or building the child view.
 * Every step reads and writes shared records through localDataStore, mostly DtaScrStt. Each
 * request method first fills its input records, then replaces DtcIfdata with a new instance, and
 * only then passes a callback to _modelInstance. The rest of the file builds the card payment
 * list, picks the child view, handles dialog buttons and formats display text.
 */
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS264;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.Controls;
using System;
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using System.Linq;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    /// <summary>
    ///経路情報確認画面（予約以外含む）ViewModel
    /// </summary>
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Runs after the AI403 response. When DesiredProcessing is neither "1" nor "2", it
        /// compares OrderHope with the highest DesiredOrder in the route. If OrderHope is lower, it
        /// sends the advance reservation request again instead of moving on. For example, OrderHope
        /// 1 with a route maximum of 3 sends the request again, while OrderHope 3 goes to
        /// CheckMembership.
        /// </summary>
        private async Task CallBackJudgmentApiProcessForAI403()
        {
            //料金変更でない場合
            ItemTransferToDtaPYDtil1();
            this.ItemTransferToDtaRARCon1();
            ItemTransferToDtaScrStt15();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            //予約からの場合
            if (dtaScrStt.DesiredProcessing != "1" && dtaScrStt.DesiredProcessing != "2")
            {
                var inputOrder = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.ToInt(localDataStore.GetDataStore<DtaScrStt>().OrderHope);
                // RouteInfos must be non-empty and every DesiredOrder must be set, because Max
                // over an empty sequence and .Value on a null both throw.
                var routeMaxOrder = (from x in localDataStore.GetDataStore<DtaRSRute>().RouteInfos select x.DesiredOrder.Value).Max();
                if (inputOrder < routeMaxOrder)
                {
                    // The request method returns void, so this branch ends here and the next step
                    // runs only through the request's callback.
                    CallApiJizenYoyakuMoshikomi(false);
                }
                else
                {
                    await CheckMembership();
                }
            }
            else
            {
                await CheckMembership();
            }
        }

        /// <summary>
        /// For the fare change case only ScrStt15 is transferred before the membership check; the
        /// route and payment transfers of the AI403 path are not repeated.
        /// </summary>
        private async Task CallBackJudgmentApiProcessForAI422()
        {
            //料金変更の場合
            this.ItemTransferToDtaScrStt15();
            await CheckMembership();
        }

        /// <summary>
        /// The refund response goes straight to the membership check with no transfer.
        /// </summary>
        private async Task CallBackJudgmentApiProcessForAI423()
        {
            await CheckMembership();
        }

        /// <summary>
        /// Sends the member-number check request only when four things hold: DoOtokyuCheck passes,
        /// a discount is selected, the passenger total is 1, and Baifst carries an OtokyuNo. If a
        /// discount is selected but the other conditions fail, it goes to screen 111. With no
        /// discount selected, it builds the child view.
        /// </summary>
        public async Task CheckMembership()
        {
            if (DoOtokyuCheck())
            {
                if (IsSelectOtokyu())
                {
                    //予約回数が１回の場合
                    if (GetNumberOfReservations() == 1 && !string.IsNullOrEmpty(localDataStore.GetDataStore<DtaBaifst>().OtokyuNo))
                    {
                        this.ItemTransferToDtaOKKchk();
                        CallApiCheckOtokyuMenberNumber();
                    }
                    else
                    {
                        this.ItemTransferToDtaScrStt5();
                        await NavigateTo111();
                    }
                }
                else
                {
                    AfterJudgmentApiProcess();
                }
            }
            else
            {
                AfterJudgmentApiProcess();
            }
        }

        /// <summary>
        /// Any member entry whose HanteiKbn is not "0" sends the user to screen 111. An empty
        /// OtokyuKaiinNos makes Any false, so the child view is built.
        /// </summary>
        private async Task CallBackCheckOtokyuMenberNumberProcess()
        {
            DtaOKKrst dtaOKKrst = localDataStore.GetDataStore<DtaOKKrst>();
            if (dtaOKKrst.OtokyuKaiinNos.Any(x => x.HanteiKbn != "0"))
            {
                this.ItemTransferToDtaScrStt5();
                await NavigateTo111();
            }
            else
            {
                AfterJudgmentApiProcess();
            }
        }

        /// <summary>
        /// Returns true for exactly three combinations. The first is BusinessKbn "1" with
        /// OperationMode "1" and ReservationKbn "0" or "1". The other two are BusinessKbn "2" with
        /// ReservationKbn "0", JoshahenkoKbn "1" and OperationMode "5" or "8". Every other
        /// combination falls through to false.
        /// </summary>
        private bool DoOtokyuCheck()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (dtaScrStt.BusinessKbn == "1")
            {
                if (dtaScrStt.OperationMode == "1" && (dtaScrStt.ReservationKbn == "0" || dtaScrStt.ReservationKbn == "1"))
                    return true;
            }
            else if (dtaScrStt.BusinessKbn == "2")
            {
                if (dtaScrStt.ReservationKbn == "0" && dtaScrStt.JoshahenkoKbn == "1")
                {
                    if (dtaScrStt.OperationMode == "5")
                        return true;
                    else if (dtaScrStt.OperationMode == "8")
                        return true;
                }
            }

            return false;
        }

        private bool IsSelectOtokyu()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // True when either selection field holds "1" or "2"; any other value, including null,
            // counts as no selection.
            return dtaScrStt.SelectOtokyuSyoKbn == "1"
                || dtaScrStt.SelectOtokyuSyoKbn == "2"
                || dtaScrStt.SelectTicketDiscountKbn == "1"
                || dtaScrStt.SelectTicketDiscountKbn == "2";
        }

        /// <summary>
        /// Despite its name, it returns a passenger total (adults plus children). In the
        /// boarding-change case with OperationMode "8", it reads the reserved record with KiboNo 0
        /// and OfukuKbn "1". First throws if no such record exists. Every other case uses the
        /// route's counts.
        /// </summary>
        private int GetNumberOfReservations()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            //未予約・乗車変更の予約済の予約情報の場合
            int numOfPassengers;
            if (dtaScrStt.BusinessKbn == "2" &&
                dtaScrStt.ReservationKbn == "0" &&
                dtaScrStt.JoshahenkoKbn == "1" &&
                dtaScrStt.OperationMode == "8")
            {
                NADtilReservation nadtilReservation = localDataStore.GetDataStore<DtaNadtil>().Reservations.First(x => x.KiboNo == 0 && x.OfukuKbn == "1");
                numOfPassengers = nadtilReservation.NumOfPassengers.AdultCnt + nadtilReservation.NumOfPassengers.ChildCnt;
            }
            else
            {
                numOfPassengers = dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt;
            }
            return numOfPassengers;
        }

        private void AfterJudgmentApiProcess()
        {
            // ScrStt5 is transferred before CreateChildView, which reads DtaScrStt to choose the
            // view.
            this.ItemTransferToDtaScrStt5();
            CreateChildView();
            PerformanceMeasurementDebugWriteLine();
        }

        /// <summary>
        /// Gives the card display detail code used to filter cards. Selection "1" maps to 2 and
        /// selection "2" maps to 1. It returns null, meaning no filtering, when nothing is selected
        /// or the business and operation combination is outside the listed ones.
        /// </summary>
        private int? GetViewSbtShosai()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            //有効乗車券又は無効乗車券を選択された場合は、表示対象の詳細区分を省略する
            if ((dtaScrStt.BusinessKbn == "1" && dtaScrStt.OperationMode == "1")
                || dtaScrStt.BusinessKbn == "2"
                || dtaScrStt.BusinessKbn == "3")
            {
                if (IsSelectOtokyu())
                {
                    // The "1" checks come first, so SelectOtokyuSyoKbn "2" together with
                    // SelectTicketDiscountKbn "1" returns 2.
                    if (dtaScrStt.SelectOtokyuSyoKbn == "1"
                        || dtaScrStt.SelectTicketDiscountKbn == "1")
                    {
                        return 2;
                    }
                    else if (dtaScrStt.SelectOtokyuSyoKbn == "2"
                        || dtaScrStt.SelectTicketDiscountKbn == "2")
                    {
                        return 1;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the selectable card list for the payment area. BusinessKbn "5" shows only the
        /// card on the stored payment. Other kinds list registered cards, newest CardHenDate first,
        /// filtered by the display detail code. It then marks one non-expired entry as checked and
        /// returns null instead of an empty list.
        /// </summary>
        public ObservableCollection<PaymentWayEntity> GetPaymentWayInfo(Action action)
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();
            DtaRfrslt dtaRfrslt = localDataStore.GetDataStore<DtaRfrslt>();
            //払い戻し完了の場合
            if (dtaScrStt.OperationMode == "8"
                && dtaScrStt.BusinessKbn == "5"
                && dtaRfrslt.RefundSections?.Count(x => x.HaraimodoshiKbn == "4" || x.HaraimodoshiKbn == "5") == 0)
            {
                // Completed refund with no section of HaraimodoshiKbn "4" or "5" shows no payment.
                // A null RefundSections makes the count null, which is not equal to 0, so that
                // case goes on to build the list.
                return null;
            }
            //クレジットカードを取得
            //予約日が利用開始日
            var strReservationDate = dtaScrStt.ReservationKbn == "1" ? dtaScrStt.StartUriDay : localDataStore.GetDataStore<DtaSVDate>().SvDate.Substring(0, "yyyyMMdd".Length);
            //決済情報
            ObservableCollection<PaymentWayEntity> listPaymentEntity = new ObservableCollection<PaymentWayEntity>();
            //予約変更や払戻しの場合
            if (dtaScrStt.BusinessKbn == "5")
            {
                // First throws if no stored payment has the current KiboNo, and .Value throws if
                // either expiry part is unset.
                NADtilPayment payment = dtaNadtil.Payments.First(x => x.KiboNo == dtaNadtil.KiboNo);
                //決済情報
                PaymentWayEntity paymentEntity = new PaymentWayEntity(action)
                {
                    CreditNo = payment.CardToken,
                    YukokigenYY = payment.CardKigenYY.Value,
                    YukokigenMM = payment.CardKigenMM.Value
                };
                
                // A registered card matches when its CardCnt equals the stored CardToken. Its
                // expiry is then checked against strReservationDate, which is StartUriDay when
                // ReservationKbn is "1" and otherwise the first eight characters of the server
                // date.
                CreditCard creditCard = dtuCredit.CreditCards?.FirstOrDefault(x => x.CardCnt == payment.CardToken);
                if(creditCard != null)
                {
                    paymentEntity.CreditName = creditCard.Aisho;
                    paymentEntity.CreditLogoImageFileName = Functions.GetCardBrandImg(localDataStore,Functions.Toint(creditCard.CardSbt));
                    paymentEntity.IsExpired = !Functions.CheckCreditCardExpirationDate(localDataStore, strReservationDate, dtuCredit, paymentEntity.CreditNo);
                }
                else
                {
                    //クレジットﾏｽで許可されていないブランド
                    paymentEntity.CreditBrandName = payment.CardBrand;
                    DateTime serverDate = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, null);
                    // Without a registered card, expiry compares two-digit years, then months,
                    // against the server date. With serverYY 30 and month 6, expiry 30/6 and 31/1
                    // count as valid, while 30/5 counts as expired.
                    int serverYY = serverDate.Year % 100;
                    if (serverYY < paymentEntity.YukokigenYY || (serverYY == paymentEntity.YukokigenYY && serverDate.Month <= paymentEntity.YukokigenMM))
                    {
                        paymentEntity.IsExpired = false;
                    }
                    else
                    {
                        paymentEntity.IsExpired = true;
                    }
                }

                listPaymentEntity.Add(paymentEntity);
            }
            else
            {
                // A null or empty card array leaves the list empty, so the method returns null.
                if (dtuCredit.CreditCards != null && dtuCredit.CreditCards.Length > 0)
                {
                    var appSettings = localDataStore.GetDataStore<AppSettings>();
                    //クレジットマスタの端末表示制御詳細区分と前段確認画面の詳細区分一致判定を行う
                    foreach (CreditCard card in dtuCredit.CreditCards.OrderByDescending(x => x.CardHenDate))
                    {
                        // With a display detail code of 2, only cards whose ViewSbtShosai is 2 are
                        // listed; a null code lists every card.
                        if (GetViewSbtShosai() != null && GetViewSbtShosai() != card.ViewSbtShosai)
                        {
                            continue;
                        }

                        // IsSecurityCode is true only when the SecCodeUnnecessaryFlg setting is
                        // exactly "0".
                        PaymentWayEntity entity = new PaymentWayEntity(action)
                        {
                            CreditName = card.Aisho,
                            CreditNo = card.CardCnt,
                            YukokigenYY = card.YukokigenYY,
                            YukokigenMM = card.YukokigenMM,
                            CreditLogoImageFileName = Functions.GetCardBrandImg(localDataStore,Functions.Toint(card.CardSbt)),
                            IsSecurityCode = "0" == appSettings.GetAppSettingData("SecCodeUnnecessaryFlg"),
                            IsExpired = !Functions.CheckCreditCardExpirationDate(localDataStore, strReservationDate, dtuCredit, card.CardCnt)// クレジットカード有効期限日を確認する。
                        };

                        listPaymentEntity.Add(entity);
                    }
                }
            }

            // Picks the card number to pre-check, in this priority: a single listed entry, the
            // card already chosen on the screen, the stored payment token for the reservation
            // kinds "2" and "3", then Baifst's CardCnt. If none applies, it stays empty.
            string creditNo = string.Empty;
            if (listPaymentEntity.Count == 1)
            {
                creditNo = listPaymentEntity.First().CreditNo;
            }
            else if (!string.IsNullOrEmpty(dtaScrStt.CreditCardNo))//クレジットカードが選択された場合
            {
                creditNo = dtaScrStt.CreditCardNo;// クレジットカード会員番号を保持する。
            }
            else if (dtaScrStt.BusinessKbn == "2" || dtaScrStt.BusinessKbn == "3")
            {
                int targetKiboNo = dtaNadtil.KiboNo;
                if((dtaScrStt.ReservationKbn == "1" 
                    && dtaScrStt.OperationMode == "5"))
                {
                    // For a reserved record in OperationMode "5", the payment under KiboNo 1 is
                    // used instead of the current KiboNo.
                    targetKiboNo = 1;
                }

                NADtilPayment payment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == targetKiboNo);

                creditNo = payment != null ? payment.CardToken : null;
            }
            else if (!string.IsNullOrEmpty(localDataStore.GetDataStore<DtaBaifst>().CardCnt))
            {
                creditNo = localDataStore.GetDataStore<DtaBaifst>().CardCnt;
            }


            // 選択したクレジットカードに対して、選択済として決済手段情報を設定する。
            PaymentWayEntity selectedPaymentWay = listPaymentEntity.FirstOrDefault(x => x.CreditNo == creditNo && !x.IsExpired);
            // Only a non-expired entry is checked, so a lone expired card is returned with nothing
            // selected.
            if (selectedPaymentWay != null)
            {
                selectedPaymentWay.IsChecked = true;
            }

            return listPaymentEntity.Count > 0 ? listPaymentEntity : null;
        }

        /// <summary>
        /// 経路情報を設定する。
        /// </summary>
        private void CreateChildView()
        {
            // Picks the child view code from BusinessKbn, ReservationKbn and OperationMode, and
            // sets the top caution text code. A combination without a matching view code still
            // sets the caution text but switches no view. BusinessKbn "4" sets an empty caution
            // text, and values outside "1" to "5" set neither.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            QRConfirmSubscriptionPageEntity screenEntity = new QRConfirmSubscriptionPageEntity();

            if (dtaScrStt.BusinessKbn == "1")
            {
                if (dtaScrStt.ReservationKbn == "0" && dtaScrStt.OperationMode == "1")
                {
                    SwitchChildView("DSAJS172-001");
                }
                else if (dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "1")
                {
                    SwitchChildView("DSAJS172-002");
                }
                SetTopCautionText(screenEntity, "020106");
            }
            else if (dtaScrStt.BusinessKbn == "3")
            {
                if (dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "5")
                {
                    SwitchChildView("DSAJS172-003");
                }
                SetTopCautionText(screenEntity, "020106");
            }
            else if (dtaScrStt.BusinessKbn == "2")
            {
                if (dtaScrStt.ReservationKbn == "0"
                    && (dtaScrStt.OperationMode == "5" || dtaScrStt.OperationMode == "8"))
                {
                    if (dtaScrStt.JoshahenkoKbn == "1")
                    {
                        SwitchChildView("DSAJS172-004");
                    }
                    else if (dtaScrStt.JoshahenkoKbn == "2")
                    {
                        SwitchChildView("DSAJS172-005");
                    }
                }
                else if (dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "5")
                {
                    SwitchChildView("DSAJS172-006");
                }
                SetTopCautionText(screenEntity, "020106");
            }
            else if (dtaScrStt.BusinessKbn == "5")
            {
                if (dtaScrStt.ReservationKbn == "0"
                    && dtaScrStt.OperationMode == "5")
                {
                    SwitchChildView("DSAJS172-007");
                }
                SetTopCautionText(screenEntity, "020105");
            }
            else if (dtaScrStt.BusinessKbn == "4")
            {
                if (dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "5")
                {
                    // For BusinessKbn "4", YoyakujtKbn "3" selects view 009 and any other value
                    // selects 008.
                    if (localDataStore.GetDataStore<DtaNadtil>().YoyakujtKbn == "3")
                    {
                        SwitchChildView("DSAJS172-009");
                    }
                    else
                    {
                        SwitchChildView("DSAJS172-008");
                    }
                }
                SetTopCautionText(screenEntity, string.Empty);
            }

            // ChildView takes viewContext, which this method does not set directly; the child
            // model's initialization starts without being awaited and is skipped when childVm is
            // null.
            EntScreenData = screenEntity;
            ChildView = viewContext;
            childVm?.InitializeAsync(null);
        }

        /// <summary>
        /// Every request below follows the same order: transfer screen data, replace DtcIfdata with
        /// a new instance, then call the model with the callback that continues the flow.
        /// </summary>
        private void CallApiResevationRelation()
        {
            ItemTransferToDtaScreen();
            localDataStore.SetDataStore(new DtcIfdata());
            _modelInstance.CallApiResevationRelation(SelfCallBackJudgmentApi401);
        }

        /// <summary>
        /// initOrderHope is passed to the ScrStt4 transfer; the AI403 callback passes false when it
        /// sends the request again.
        /// </summary>
        private void CallApiJizenYoyakuMoshikomi(bool initOrderHope)
        {
            ItemTransferToDtaScrStt4(initOrderHope);
            ItemTransferToDtaRSRuteAi403();
            localDataStore.SetDataStore(new DtcIfdata());
            _modelInstance.CallApiJizenYoyakuMoshikomi(SelfCallBackJudgmentApi403);
        }

        private void CallApiCheckOtokyuMenberNumber()
        {
            ItemTransferToDtaScreen();
            localDataStore.SetDataStore(new DtcIfdata());
            _modelInstance.CallApiCheckOtokyuMenberNumber(SelfCallBackCheckOtokyuMemberNumber);
        }

        /// <summary>
        /// Chooses the change operation code. nskInoukaAri is true in three cases: every KiboNo 0
        /// record has OfukuKbn "1" (an empty set counts as all), OperationMode is "8", or both
        /// ChangeAfterStartUseFlg is "1" and RoundTripKbn is "2", since &amp;&amp; binds before ||.
        /// For example, OperationMode "5" with one OfukuKbn "2" record and RoundTripKbn "1" gives
        /// false, so JoshahenkoKbn "1" uses code 3102.
        /// </summary>
        private void CallApiYoyakuChange()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            string opCode = string.Empty;
            bool nskInoukaAri = false;
            if (localDataStore.GetDataStore<DtaNadtil>().Reservations.Where(x => x.KiboNo == 0).All(x => x.OfukuKbn == "1")
                    || dtaScrStt.OperationMode == "8"
                    || dtaScrStt.ChangeAfterStartUseFlg == "1"
                    && dtaScrStt.RoundTripKbn == "2"
                    )
            {
                nskInoukaAri = true;
            }
            // Boarding change kind picks the operation code. Any other value leaves opCode empty.
            switch (dtaScrStt.JoshahenkoKbn)
            {
                case "1":
                    if (nskInoukaAri == false)
                    {
                        opCode = DEF_DTARLINFO_OPCODE_3102;
                    }
                    else
                    {
                        opCode = DEF_DTARLINFO_OPCODE_3101;
                    }
                    break;
                case "2":
                    if (nskInoukaAri == false)
                    {
                        opCode = DEF_DTARLINFO_OPCODE_3104;
                    }
                    else
                    {
                        opCode = DEF_DTARLINFO_OPCODE_3103;
                    }
                    break;
                default:
                    break;
            }
            ItemTransferToDtaRLInfo1(opCode);
            localDataStore.SetDataStore(new DtcIfdata());
            _modelInstance.CallApiYoyakuChange(SelfCallBackJudgmentApi422);
        }

        /// <summary>
        /// Refund data is transferred into RLInfo before the refund request; the response continues
        /// in the AI423 callback.
        /// </summary>
        private void CallApiHaraimodoshi()
        {
            ItemTransferToDtaRLInfo2();
            localDataStore.SetDataStore(new DtcIfdata());
            _modelInstance.CallApiHaraimodoshi(SelfCallBackJudgmentApi423);
        }

        /// <summary>
        /// Unlike the other requests, this clears the interface data in a way that keeps the
        /// operation log, and it hands the caller's action straight to the model as the callback.
        /// </summary>
        public void CallApiCancellation(Action aFunction)
        {
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            _modelInstance.CallApiCancellation(aFunction);
        }

        /// <summary>
        /// Uses the same clearing as cancellation, so the operation log survives the purchase call
        /// too.
        /// </summary>
        public void CallApiPurchase(Action aFunction)
        {
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            _modelInstance.CallApiPurchase(aFunction);
        }

        public bool CheckDeleteTable()
        {
            // The delete-time flag is computed before the ScrStt14 transfer, and the transfer runs
            // whichever way the flag comes out.
            var isOverDeleteTime = Functions.IsOverDeleteTentativeReservationTableTime(localDataStore,
                Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()));
            ItemTransferToDtaScrStt14();
            return isOverDeleteTime;
        }


        /// <summary>
        /// Handles the result of each dialog button. The custom return buttons transfer data and
        /// then navigate. Positions 0 and 4 roll back the data store unless the screen was opened
        /// from DSAJS111.
        /// </summary>
        public override async void DialogResult(int pos)
        {
            switch (pos)
            {
                case CUSTOM_RETURN_BTN_VALUE_DSAJS105:
                    SetInitializeDataStoreDSAJS105();
                    await NavigateTo105();
                    break;
                case CUSTOM_RETURN_BTN_VALUE_DSAJS167:
                   this.ItemTransferToDSAJS167();
                    await NavigateTo167();
                    break;
                case CUSTOM_RETURN_BTN_VALUE_DSAJS108:
                    this.ItemTransferToDSAJS108();
                    await NavigateTo108();
                    break;
                case CUSTOM_RETURN_BTN_VALUE_DSAJS102:
                    await NavigateTo102();
                    break;
                case CUSTOM_RETURN_BTN_VALUE_DSAJS201:
                    this.ItemTransferToCancelClick();
                    await NavigateTo201();
                    break;
                case 0:
                case 4:
                    if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent != "DSAJS111")
                    {
                        localDataStore.RollBackDataStore();
                    }
                    break;
                // The retry resends the member-number check without transferring screen data
                // again, so it reuses what the earlier attempt stored. Backup data is cleared
                // first.
                case POSID_DSAJS172_RETRY_SEND_AI_KEY_306:
                    _modelInstance.DoShowPopUpActivityIndicator();
                    localDataStore.BackUpDataClear();
                    localDataStore.SetDataStore(new DtcIfdata());
                    _modelInstance.CallApiCheckOtokyuMenberNumber(SelfCallBackCheckOtokyuMemberNumber);
                    break;
                case CUSTOM_RETURN_BTN_VALUE_DSAJS264:
                    this.ItemTransferToDSAJS264();
                    await NavigateTo264();
                    break;
                default:
                    // Any position not handled here goes to the base class.
                    base.DialogResult(pos);
                    break;
            }
        }

        /// <summary>
        /// 施設情報区間から設備情報を取得する
        /// </summary>
        /// <param name="sectionInfo">施設情報区間</param>
        /// <returns>施設情報</returns>
        public RSRuteFacility GetFacilityInfo(RSRuteSection sectionInfo)
        {
            // 通常の座席
            if (!string.IsNullOrEmpty(sectionInfo.HcTrain?.SeatRequest?.Facility.SetsubiSbt))
            {
                // The requested seat's facility is used when its SetsubiSbt is non-empty;
                // SeatRequest.Facility itself must not be null, as it is read without a null
                // check.
                return sectionInfo.HcTrain.SeatRequest.Facility;
            }
            else
            {
                // The fallback needs HcTrain set and at least one SeatSelection entry, or First
                // throws.
                return sectionInfo.HcTrain.SeatSelection.First().Facility;
            }
        }

        /// <summary>
        /// 乗車日文字をフォーマット処理
        /// </summary>
        /// <param name="targetDate">受付日</param>
        /// <returns>成形後の乗車日文字列</returns>
        public string ConvertToRideDateText(string targetDate)
        {
            // The wording comes from the Daterelation table in the local database, which supplies
            // the weekday and holiday text.
            return Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Daterelation>(), targetDate);
        }

        /// <summary>
        /// DetailTitle設定
        /// </summary>
        /// <param name="detailList">料金・ポイント内訳情報</param>
        public string GetDetailTitle(ObservableCollection<DiscountDetailEntity> detailList)
        {
            // Returns an empty title for a null or empty list. A list with any Amount entry gets
            // the amount title, combined with points when a BonusPoint entry exists. A non-empty
            // list with no Amount entry gets the point-only title.
            string detailTitle = string.Empty;
            if ((detailList?.Count ?? 0) == 0)
            {
                return detailTitle;
            }
            else if (detailList.Any(x => x.DetailType == DetailType.Amount))
            {
                if (detailList.Any(x => x.DetailType == DetailType.BonusPoint))
                {
                    detailTitle = DETAIL_TITLE_AMOUNT_AND_POINT;
                }
                else
                {
                    detailTitle = DETAIL_TITLE_AMOUNT_ONLY;
                }
            }
            else
            {
                detailTitle = DETAIL_TITLE_POINT_ONLY;
            }

            return detailTitle;
        }
    }
}
