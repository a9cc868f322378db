/*
 * Runs the chain of server requests behind the purchase and cancellation completion screen.
 * APIProcessFor31 reads the screen-state record from localDataStore, picks a branch from its
 * flags, stores a branch code in API_TYPE and starts one ModelInstance request with a callback.
 * CallBackTheFirstTimeFor31Processing and CallBackTheSecondTimeFor31Processing switch on that same
 * API_TYPE and either prepare and start a follow-up request or finish. The finishing paths call
 * CallBackTheLastTimeFor31Processing, which builds the screen entity and updates a saved favorite
 * when its times changed. Before each request a new DtcIfdata is stored and the request data is
 * set, and only then is the request started.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    /// <summary>
    /// 購入手続・取消通知画面_ViewModel
    /// </summary>
    public partial class ReservationCompletePageViewModel : BusinessViewModel
    {
        /// <summary>
        /// [購入手続画面API判定追加]購入手続
        /// </summary>
        private void APIProcessFor31()
        {
            // All branching below reads this one screen-state record. BusinessKbn picks the
            // business (per the regions: "1" reservation and purchase, "2" change, "4" cancel, "5"
            // refund), and ReservationKbn, SeetChangeKbn, OperationMode and JoshahenkoKbn narrow
            // it further.
            DtaScrStt scrSttData = localDataStore.GetDataStore<DtaScrStt>();
            // A null or empty BusinessKbn, like an unmatched value in the default case, leaves
            // without setting API_TYPE or starting any request, so no callback stage runs.
            if (!string.IsNullOrEmpty(scrSttData.BusinessKbn))
            {
                switch (scrSttData.BusinessKbn)
                {
                    // Reservation and purchase business. Each leaf sets API_TYPE, replaces
                    // DtcIfdata, sets request data, starts exactly one request and returns.
                    // Unmatched OperationMode values return silently, while an unmatched
                    // ReservationKbn throws.
                    case "1":
                        {
                            #region 予約
                            // ReservationKbn "0" splits on SeetChangeKbn. "1" takes the
                            // reservation-change path, which first calls
                            // ReservationChangeProcessing and pays in the first callback. Any
                            // other value takes the normal-reservation path, which pays in a
                            // single request.
                            if (scrSttData.ReservationKbn == "0")
                            {
                                if (scrSttData.SeetChangeKbn == "1")
                                {
                                    // 予約変更
                                    if (scrSttData.OperationMode == "1")
                                    {
                                        // 乗車券往復区分　= 1：片道
                                        if (scrSttData.RoundTripKbn == "1")
                                        {
                                            // Any RoundTripKbn other than "1", not only "2", falls
                                            // to the round-trip branch. API_TYPE "1" tells the
                                            // first callback to follow up with
                                            // ThePaymentChangeProcessing.
                                            this.API_TYPE = "1";
                                            // Every request in this file is preceded by storing a
                                            // new DtcIfdata, replacing the record left by the
                                            // previous request before the next one is started.
                                            localDataStore.SetDataStore(new DtcIfdata());
                                            // One-way and cancel-rebook mode "3" pass "3103";
                                            // round trip and mode "4" pass "3104". So API_TYPE "1"
                                            // and "3" share one code, and "2" and "4" share the
                                            // other.
                                            SetDtaRLInfo("3103", "AI-422");
                                            // Only the first half of the change is done here. The
                                            // first callback for API_TYPE "1" to "4" prepares and
                                            // starts the payment change and hands over to the
                                            // second callback.
                                            ModelInstance.ReservationChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                            return;
                                        }
                                        // 乗車券往復区分　= 2：往復
                                        else
                                        {
                                            this.API_TYPE = "2";
                                            localDataStore.SetDataStore(new DtcIfdata());
                                            SetDtaRLInfo("3104", "AI-422");
                                            ModelInstance.ReservationChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                            return;
                                        }
                                    }
                                    // 取消再予約
                                    else if (scrSttData.OperationMode == "3")
                                    {
                                        // Cancel-and-rebook is not split by RoundTripKbn here;
                                        // mode "3" or mode "4" decides the code instead.
                                        this.API_TYPE = "3";
                                        localDataStore.SetDataStore(new DtcIfdata());
                                        SetDtaRLInfo("3103", "AI-422");
                                        ModelInstance.ReservationChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                        return;
                                    }
                                    else if (scrSttData.OperationMode == "4")
                                    {
                                        this.API_TYPE = "4";
                                        localDataStore.SetDataStore(new DtcIfdata());
                                        SetDtaRLInfo("3104", "AI-422");
                                        ModelInstance.ReservationChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                        return;
                                    }
                                    else
                                    {
                                        // An OperationMode other than "1", "3" or "4" on the
                                        // change path returns with API_TYPE unchanged and no
                                        // request started.
                                        return;
                                    }
                                }
                                else
                                {
                                    // 通常予約
                                    if (scrSttData.OperationMode == "1" ||
                                        scrSttData.OperationMode == "3")
                                    {
                                        // Modes "1" and "3" share API_TYPE "5" and code "1001".
                                        // Mode "4" differs only in code "1003" and API_TYPE "6".
                                        // Both finish in the first callback.
                                        this.API_TYPE = "5";
                                        localDataStore.SetDataStore(new DtcIfdata());
                                        SetDtaRLInfo("1001", "WEB-002");
                                        CheckUpdateDtaPYDtil();
                                        SetDtaScreen();
                                        // Screen data and payment-detail data are prepared before
                                        // ThePaymentProcessing is started, which is the last step
                                        // of the branch.
                                        ModelInstance.ThePaymentProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                        return;
                                    }
                                    // 取消再予約（往復）支払い
                                    else if (scrSttData.OperationMode == "4")
                                    {
                                        this.API_TYPE = "6";
                                        localDataStore.SetDataStore(new DtcIfdata());
                                        SetDtaRLInfo("1003", "WEB-002");
                                        CheckUpdateDtaPYDtil();
                                        SetDtaScreen();
                                        ModelInstance.ThePaymentProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                        return;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                            #endregion
                            #region 購入
                            else if (scrSttData.ReservationKbn == "1")
                            {
                                // Purchase (ReservationKbn "1") sets no SetDtaRLInfo codes and
                                // does not touch payment details. Mode "1" and mode "2" go to
                                // different ModelInstance requests, and both finish in the first
                                // callback after SetDtaRRInfo. Any other mode returns without a
                                // request.
                                if (scrSttData.OperationMode == "1")
                                {
                                    API_TYPE = "7";
                                    localDataStore.SetDataStore(new DtcIfdata());
                                    ModelInstance.PurchaseProcedureOrAdvanceReservationProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                    return;
                                }
                                else if (scrSttData.OperationMode == "2")
                                {
                                    API_TYPE = "8";
                                    localDataStore.SetDataStore(new DtcIfdata());
                                    ModelInstance.TrainReservationOrAdvanceReservationProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                    return;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else if (scrSttData.ReservationKbn == "2")
                            {
                                if (scrSttData.OperationMode == "1")
                                {
                                    API_TYPE = "9";
                                    localDataStore.SetDataStore(new DtcIfdata());
                                    // Only the second code is given for this request; the first
                                    // argument is null.
                                    SetDtaRLInfo(null, "AI-405");
                                    ModelInstance.PurchaseProcedureOrNightReservationProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                    return;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else if (scrSttData.ReservationKbn == "3")
                            {
                                // The early-reservation branch (ReservationKbn "3") leaves
                                // API_TYPE as it was. It delegates to
                                // CallApiProcessSokiYoyakuOneWay, which passes a different
                                // callback from the other branches.
                                if (scrSttData.OperationMode == "1")
                                {
                                    CallApiProcessSokiYoyakuOneWay();
                                    return;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                // An unknown ReservationKbn is treated as invalid state: the
                                // message and current stack trace are logged and
                                // InvalidOperationException is thrown. Unknown OperationMode
                                // values, by contrast, return quietly.
                                ConsoleLog.WriteLine("The contents of DTA-SCRSTT are invalid. ScreenID: DSAJS113");
                                ConsoleLog.WriteLine(Environment.StackTrace);
                                throw new InvalidOperationException();
                            }
                            #endregion
                        }

                    // Business "3" only acts in OperationMode "5". ReservationKbn "1" gives
                    // API_TYPE_10 with code "1007", and ReservationKbn "2" gives API_TYPE_11 with
                    // "1009". Both pay in one request and finish in the first callback. Any other
                    // combination returns without a request.
                    case "3":
                        {
                            if (scrSttData.ReservationKbn == "1")
                            {
                                if (scrSttData.OperationMode == "5")
                                {
                                    // Types from API_TYPE_10 on are named constants, while "1" to
                                    // "9" are literals. The callback switches match on the same
                                    // names and literals, so both sides must be changed together.
                                    API_TYPE = API_TYPE_10;
                                    localDataStore.SetDataStore(new DtcIfdata());
                                    SetDtaRLInfo("1007", "WEB-002");
                                    CheckUpdateDtaPYDtil();
                                    SetDtaScreen();
                                    ModelInstance.ThePaymentProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                    return;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else if (scrSttData.ReservationKbn == "2" && scrSttData.OperationMode == "5")
                            {
                                API_TYPE = API_TYPE_11;
                                localDataStore.SetDataStore(new DtcIfdata());
                                SetDtaRLInfo("1009", "WEB-002");
                                CheckUpdateDtaPYDtil();
                                SetDtaScreen();
                                ModelInstance.ThePaymentProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                return;
                            }
                            else
                            {
                                return;
                            }
                        }

                    // Change business. ReservationKbn "0" uses ThePaymentChangeProcessing, "1" and
                    // "2" use ThePaymentMethodChangeProcessing, and "3" uses the early-reservation
                    // helpers. Any other value throws.
                    case "2":
                        {
                            #region 変更
                            // 指定席特急券
                            if (scrSttData.ReservationKbn == "0")
                            {
                                // 変更手数料の支払いが必要ではない場合
                                if (scrSttData.JoshahenkoKbn == "1")
                                {
                                    // OpCode comes from the separate DtaNadtil record, not from
                                    // the screen state. "6701" selects code "1001"; any other
                                    // value selects "3201".
                                    if (localDataStore.GetDataStore<DtaNadtil>().OpCode == "6701")
                                    {
                                        // API_TYPE_12 is followed in the first callback by one
                                        // RefundProcessing and is finished in the second callback.
                                        API_TYPE = API_TYPE_12;
                                        localDataStore.SetDataStore(new DtcIfdata());
                                        SetDtaRLInfo("1001", "WEB-002");
                                        CheckUpdateDtaPYDtil();
                                        SetDtaScreen();
                                        ModelInstance.ThePaymentChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                        return;
                                    }
                                    else
                                    {
                                        // API_TYPE_13 finishes in the first callback without any
                                        // refund, as does API_TYPE_15.
                                        API_TYPE = API_TYPE_13;
                                        localDataStore.SetDataStore(new DtcIfdata());
                                        SetDtaRLInfo("3201", "WEB-002");
                                        CheckUpdateDtaPYDtil();
                                        SetDtaScreen();
                                        ModelInstance.ThePaymentChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                        return;
                                    }
                                }
                                // 変更手数料の支払いが必要な場合
                                else if (scrSttData.JoshahenkoKbn == "2")
                                {
                                    if (localDataStore.GetDataStore<DtaNadtil>().OpCode == "6701")
                                    {
                                        // API_TYPE_14 takes the longest chain. First the payment
                                        // change runs. The first callback then sends a refund with
                                        // SetDtaRFInfo14 and "1501". The second callback sends a
                                        // refund with SetDtaRFInfo13 and "1502", handed to a third
                                        // callback.
                                        API_TYPE = API_TYPE_14;
                                        localDataStore.SetDataStore(new DtcIfdata());
                                        SetDtaRLInfo("1001", "WEB-002");
                                        CheckUpdateDtaPYDtil();
                                        SetDtaScreen();
                                        ModelInstance.ThePaymentChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                        return;
                                    }
                                    else
                                    {
                                        API_TYPE = API_TYPE_15;
                                        localDataStore.SetDataStore(new DtcIfdata());
                                        SetDtaRLInfo("3201", "WEB-002");
                                        CheckUpdateDtaPYDtil();
                                        SetDtaScreen();
                                        ModelInstance.ThePaymentChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                        return;
                                    }
                                }
                                else
                                {
                                    // A JoshahenkoKbn other than "1" or "2" returns here without a
                                    // request, while the same value under ReservationKbn "3"
                                    // throws.
                                    return;
                                }
                            }
                            // ひかり乗車券
                            else if (scrSttData.ReservationKbn == "1")
                            {
                                // ReservationKbn "1" and "2" differ only in API_TYPE. Neither sets
                                // request codes nor updates payment details before
                                // ThePaymentMethodChangeProcessing, and both finish in the first
                                // callback after SetDtaRRInfo.
                                API_TYPE = API_TYPE_16;
                                localDataStore.SetDataStore(new DtcIfdata());
                                ModelInstance.ThePaymentMethodChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                return;
                            }
                            // 指定席特急券の前売
                            else if (scrSttData.ReservationKbn == "2")
                            {
                                API_TYPE = API_TYPE_17;
                                localDataStore.SetDataStore(new DtcIfdata());
                                ModelInstance.ThePaymentMethodChangeProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                return;
                            }
                            else if (scrSttData.ReservationKbn == "3")
                            {
                                // Early-reservation change. JoshahenkoKbn "1" and "2" pick helpers
                                // that differ only in the SetDtaRLInfoSoki code ("1001" or "3201")
                                // and the callback passed. API_TYPE is not set on this path.
                                if (scrSttData.JoshahenkoKbn == "1")
                                {
                                    CallApiProcessSokiYoyakuChgRideOfDate();
                                    return;
                                }
                                else if (scrSttData.JoshahenkoKbn == "2")
                                {
                                    CallApiProcessSokiYoyakuChgRideOfSeat();
                                    return;
                                }
                                else
                                {
                                    ConsoleLog.WriteLine("The contents of DTA-SCRSTT are invalid. ScreenID: DSAJS113");
                                    ConsoleLog.WriteLine(Environment.StackTrace);
                                    throw new InvalidOperationException();
                                }
                            }
                            else
                            {
                                ConsoleLog.WriteLine("The contents of DTA-SCRSTT are invalid. ScreenID: DSAJS113");
                                ConsoleLog.WriteLine(Environment.StackTrace);
                                throw new InvalidOperationException();
                            }
                            #endregion
                        }

                    // Cancel business. ReservationKbn "2" and "1" both call
                    // TheReservationCancellationProcessing, with codes "1402" and "1403".
                    // SetDtaCCInfo runs before SetDtaRLInfo on both. Other values return silently.
                    case "4":
                        {
                            #region 取消
                            // 指定席特急券の前売
                            if (scrSttData.ReservationKbn == "2")
                            {
                                this.API_TYPE = API_TYPE_18;
                                localDataStore.SetDataStore(new DtcIfdata());
                                SetDtaCCInfo();
                                SetDtaRLInfo("1402", "AI-424");
                                // The cancel types API_TYPE_18 and API_TYPE_19 finish in the first
                                // callback without SetDtaRRInfo and without emptying
                                // DateOfUseInfo.
                                ModelInstance.TheReservationCancellationProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                return;
                            }
                            else if (scrSttData.ReservationKbn == "1")
                            {
                                API_TYPE = API_TYPE_19;
                                localDataStore.SetDataStore(new DtcIfdata());
                                SetDtaCCInfo();
                                SetDtaRLInfo("1403", "AI-424");
                                ModelInstance.TheReservationCancellationProcessing(SelfCallBackTheFirstTimeFor31Processing);
                                return;
                            }
                            else
                            {
                                return;
                            }
                            #endregion
                        }

                    case "5":
                        {
                            #region 払戻
                            // Refund business takes one path regardless of ReservationKbn or
                            // OperationMode. It uses the same SetDtaRFInfo13 and "1502" pair as
                            // the refund follow-ups of the change paths.
                            API_TYPE = API_TYPE_20;
                            localDataStore.SetDataStore(new DtcIfdata());
                            SetDtaRFInfo13();
                            SetDtaRLInfo("1502", "AI-423");
                            ModelInstance.RefundProcessing(SelfCallBackTheFirstTimeFor31Processing);
                            return;
                            #endregion
                        }

                    // An unknown BusinessKbn falls out of the switch with nothing started.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// [CallBackTheFirstTimeFor31Processing]CallBackTheFirstTimeFor31Processing
        /// </summary>
        public async Task CallBackTheFirstTimeFor31Processing()
        {
            // The branch chosen in APIProcessFor31 is recovered only from API_TYPE, so that field
            // must hold the same value when this runs. Cases "1" to "4", API_TYPE_12 and
            // API_TYPE_14 start another request and pass the second callback. All other listed
            // types finish by awaiting CallBackTheLastTimeFor31Processing. An unmatched value does
            // nothing.
            switch (API_TYPE)
            {
                case "1":
                    {
                        // DateOfUseInfo on the stored DtaRLInfo is replaced with an empty array
                        // before the next request data is set. Type "3" is the only one of "1" to
                        // "4" that skips this here.
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        localDataStore.SetDataStore(new DtcIfdata());
                        // Types "1" to "3" pay with "1001" and type "4" uses "1003", the same
                        // split as API_TYPE "5" and "6".
                        SetDtaRLInfo("1001", "WEB-002");
                        CheckUpdateDtaPYDtil();
                        SetDtaScreen();
                        ModelInstance.ThePaymentChangeProcessing(SelfCallBackTheSecondTimeFor31Processing);
                        return;
                    }

                case "2":
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        localDataStore.SetDataStore(new DtcIfdata());
                        SetDtaRLInfo("1001", "WEB-002");
                        CheckUpdateDtaPYDtil();
                        SetDtaScreen();
                        ModelInstance.ThePaymentChangeProcessing(SelfCallBackTheSecondTimeFor31Processing);
                        return;
                    }

                case "3":
                    {
                        localDataStore.SetDataStore(new DtcIfdata());
                        SetDtaRLInfo("1001", "WEB-002");
                        CheckUpdateDtaPYDtil();
                        SetDtaScreen();
                        ModelInstance.ThePaymentChangeProcessing(SelfCallBackTheSecondTimeFor31Processing);
                        return;
                    }

                case "4":
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        localDataStore.SetDataStore(new DtcIfdata());
                        SetDtaRLInfo("1003", "WEB-002");
                        CheckUpdateDtaPYDtil();
                        SetDtaScreen();
                        ModelInstance.ThePaymentChangeProcessing(SelfCallBackTheSecondTimeFor31Processing);
                        return;
                    }

                case "5":
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        // SetDtaRRInfo runs after the payment request has returned and before the
                        // final stage on each payment path. The cancel and refund types skip it.
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case "6":
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case "7":
                    {
                        // Types "7", "8", API_TYPE_16, API_TYPE_17, API_TYPE_18 and API_TYPE_19
                        // leave DateOfUseInfo as it is. The other finishing types empty it before
                        // the final stage.
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case "8":
                    {
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case "9":
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_10:
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_11:
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_12:
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        // After the fee-free payment change with OpCode "6701", a refund is
                        // started. SetDtaRRInfo is called here before the refund data is set,
                        // rather than just before finishing.
                        localDataStore.SetDataStore(new DtcIfdata());
                        SetDtaRRInfo();
                        SetDtaRFInfo13();
                        SetDtaRLInfo("1502", "AI-423");
                        ModelInstance.RefundProcessing(SelfCallBackTheSecondTimeFor31Processing);
                        return;
                    }

                case API_TYPE_13:
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_14:
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        // This first of two refunds for API_TYPE_14 uses SetDtaRFInfo14 and
                        // "1501". The second callback sends the SetDtaRFInfo13 and "1502" refund.
                        localDataStore.SetDataStore(new DtcIfdata());
                        SetDtaRRInfo();
                        SetDtaRFInfo14();
                        SetDtaRLInfo("1501", "AI-423");
                        ModelInstance.RefundProcessing(SelfCallBackTheSecondTimeFor31Processing);
                        return;
                    }

                case API_TYPE_15:
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_16:
                    {
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_17:
                    {
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_18:
                    {
                        // Cancellation results go straight to the final stage with no extra data
                        // step.
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_19:
                    {
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_20:
                    {
                        // The refund business empties DateOfUseInfo but does not call
                        // SetDtaRRInfo.
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// [CallBackTheSecondTimeFor31Processing]CallBackTheSecondTimeFor31Processing
        /// </summary>
        public async Task CallBackTheSecondTimeFor31Processing()
        {
            // Only the types that passed the second callback in the first stage reach this switch,
            // so just "1" to "4", API_TYPE_12 and API_TYPE_14 are handled. All of them but
            // API_TYPE_14 finish here; API_TYPE_14 starts its second refund instead.
            switch (API_TYPE)
            {
                case "1":
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case "2":
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case "3":
                    {
                        // Type "3" empties DateOfUseInfo only at this stage, since its first stage
                        // skipped that. It also replaces DtcIfdata before finishing.
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        localDataStore.SetDataStore(new DtcIfdata());
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case "4":
                    {
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        SetDtaRRInfo();
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_12:
                    {
                        // SetDtaRRInfo was already called for API_TYPE_12 before its refund, so
                        // this stage only empties DateOfUseInfo and finishes.
                        localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
                        await CallBackTheLastTimeFor31Processing();
                        return;
                    }

                case API_TYPE_14:
                    {
                        // DateOfUseInfo is not reset at this stage;
                        // CallBackTheLastTimeFor31Processing empties it for API_TYPE_14.
                        localDataStore.SetDataStore(new DtcIfdata());
                        SetDtaRFInfo13();
                        SetDtaRLInfo("1502", "AI-423");
                        // The second refund passes a third callback, so the API_TYPE_14 chain
                        // continues outside this switch.
                        ModelInstance.RefundProcessing(SelfCallBackTheThirdTimeFor31Processing);
                        return;
                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// [CallApiProcessSokiYoyakuOneWay]CallApiProcessSokiYoyakuOneWay
        /// </summary>
        private void CallApiProcessSokiYoyakuOneWay()
        {
            // Unlike the API_TYPE paths, this calls UpdateDtaPYDtil without condition and sets
            // screen data before the request data, using SetDtaRLInfoSoki. The request gets a
            // callback specific to this helper.
            localDataStore.SetDataStore(new DtcIfdata());
            SetDtaScreen();
            UpdateDtaPYDtil();
            SetDtaRLInfoSoki("1001", "WEB-002");
            ModelInstance.ThePaymentProcessingSokiYoyaku(SelfCallBackOfSokiYoyakuOneWayFor31Processing);
        }

        /// <summary>
        /// [AfterCallApiProcessSokiYoyakuOneWay]AfterCallApiProcessSokiYoyakuOneWay
        /// </summary>
        public async Task AfterCallApiProcessSokiYoyakuOneWay()
        {
            // Finishes like the payment types in the first callback: it empties DateOfUseInfo,
            // calls SetDtaRRInfo, then runs the final stage.
            localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
            SetDtaRRInfo();
            await CallBackTheLastTimeFor31Processing();
        }

        /// <summary>
        /// [CallApiProcessSokiYoyakuChgRideOfDate]CallApiProcessSokiYoyakuChgRideOfDate
        /// </summary>
        private void CallApiProcessSokiYoyakuChgRideOfDate()
        {
            // Same steps and code "1001" as the one-way helper, but with the date-change callback.
            localDataStore.SetDataStore(new DtcIfdata());
            SetDtaScreen();
            UpdateDtaPYDtil();
            SetDtaRLInfoSoki("1001", "WEB-002");
            ModelInstance.ThePaymentProcessingSokiYoyaku(SelfCallBackOfSokiYoyakuChgRideOfDateFor31Processing);
        }

        /// <summary>
        /// [AfterCallApiProcessSokiYoyakuChgRideOfDate]AfterCallApiProcessSokiYoyakuChgRideOfDate
        /// </summary>
        public async Task AfterCallApiProcessSokiYoyakuChgRideOfDate()
        {
            // Same finishing steps as AfterCallApiProcessSokiYoyakuOneWay.
            localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
            SetDtaRRInfo();
            await CallBackTheLastTimeFor31Processing();
        }

        /// <summary>
        /// [CallApiProcessSokiYoyakuChgRideOfSeat]CallApiProcessSokiYoyakuChgRideOfSeat
        /// </summary>
        private void CallApiProcessSokiYoyakuChgRideOfSeat()
        {
            // Differs from the date-change helper only in code "3201" and the callback passed.
            localDataStore.SetDataStore(new DtcIfdata());
            SetDtaScreen();
            UpdateDtaPYDtil();
            SetDtaRLInfoSoki("3201", "WEB-002");
            ModelInstance.ThePaymentProcessingSokiYoyaku(SelfCallBackOfSokiYoyakuChgRideOfSeatFor31Processing);
        }

        /// <summary>
        /// [AfterCallApiProcessSokiYoyakuChgRideOfSeat]AfterCallApiProcessSokiYoyakuChgRideOfSeat
        /// </summary>
        public async Task AfterCallApiProcessSokiYoyakuChgRideOfSeat()
        {
            // Same finishing steps as the other early-reservation completions.
            localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
            SetDtaRRInfo();
            await CallBackTheLastTimeFor31Processing();
        }

        /// <summary>
        /// [CheckUpdateDtaPYDtil]CheckUpdateDtaPYDtil
        /// </summary>
        private void CheckUpdateDtaPYDtil()
        {
            // Payment details are updated only for the reservation-change state: BusinessKbn "1",
            // ReservationKbn "0" and SeetChangeKbn "1". For example, a change with BusinessKbn "2"
            // calls this but leaves payment details untouched. The early-reservation helpers call
            // UpdateDtaPYDtil directly instead.
            DtaScrStt scrSttData = localDataStore.GetDataStore<DtaScrStt>();
            // 予約変更の場合は、支払情報挿入/更新処理を行います。
            if (scrSttData.BusinessKbn == "1" && scrSttData.ReservationKbn == "0" && scrSttData.SeetChangeKbn == "1")
            {
                UpdateDtaPYDtil();
            }
        }

        /// <summary>
        /// [CallBackTheLastTimeFor31Processing]CallBackTheLastTimeFor31Processing
        /// </summary>
        public async Task CallBackTheLastTimeFor31Processing()
        {
            // Only API_TYPE_14 has DateOfUseInfo emptied here; other types empty it, where they
            // do, in the earlier stages. On early-reservation paths API_TYPE still holds whatever
            // value it had before.
            if (API_TYPE == API_TYPE_14)
            {
                localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
            }

            // Google Analyticsへのイベント送信
            SendGoogleAnalyticsEvent();
            // Builds the screen entity from the stored data. Its DepartureTime and ArrivalTime are
            // compared with the favorite below.
            EntScreenData = UpdateData(new ReservationCompletePageEntity());
            DtaScrStt scrSttData = localDataStore.GetDataStore<DtaScrStt>();
            // FavoriteDatas may be null. In that case no favorite is matched and the time check is
            // skipped.
            FavoriteData[]? favoriteCache = localDataStore.GetDataStore<DtuSdfvrt>().FavoriteDatas;
            FavoriteData favoriteData;
            if (favoriteCache == null)
            {
                favoriteData = null;
            }
            else
            {
                // Picks the first favorite whose Id equals FavoritNo. With no match FirstOrDefault
                // yields null, and among duplicates the first entry wins.
                favoriteData = (from item in favoriteCache.ToList()
                                where item.Id == scrSttData.FavoritNo
                                select item).FirstOrDefault();
            }

            //  予定時刻の更新があるかチェックして行う
            if (scrSttData.OperationMode == "3" && favoriteData != null)
            {
                if (Functions.StringToDateTime(favoriteData.DepartureTime) != EntScreenData.DepartureTime || Functions.StringToDateTime(favoriteData.ArrivalTime) != EntScreenData.ArrivalTime)
                {
                    SetDtuSdfvrt16();
                    // This branch returns without awaiting anything further. The flow continues
                    // through the callback that PutUpdateFaroviteProcessing passes to the request.
                    PutUpdateFaroviteProcessing();
                }
                else
                {
                    await CallBackPutUpdateFavoriteProcessing();
                }
            }
            else
            {
                await CallBackPutUpdateFavoriteProcessing();
            }
        }

        /// <summary>
        /// [PutUpdateFaroviteProcessing]
        /// </summary>
        private void PutUpdateFaroviteProcessing()
        {
            // Like every request here, DtcIfdata is replaced before
            // ModelInstance.PutUpdateFaroviteProcessing is started.
            localDataStore.SetDataStore(new DtcIfdata());
            ModelInstance.PutUpdateFaroviteProcessing(SelfCallBackPutUpdateFavoriteProcessing);
        }
    }
}
