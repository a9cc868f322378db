using System.Diagnostics;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;
using CommunityToolkit.Maui.Core;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using SkiaSharp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    /// <summary>
    /// QRClass Check reservation Confirmation page ViewModel class
    /// </summary>
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        #region Function - ItemTransferToDtaPYDtil

        /// <summary>
        /// Transfer from NADtil Data Store and store to PYDtil Data Store
        /// </summary>
        /// <param name="creditNumber">CardNumber value from TPSOP screen</param>
        /// <param name="securityCode">SecurityCode value from TPSOP screen</param>
        public void ItemTransferToDtaPYDtil2(string creditNumber, string securityCode)
        {
            // Data Store
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Payment types
            if (dtaScrStt.JoshahenkoKbn == "2") // Enforcement flag (JoshahenkoKbn) is “2”: Subscription
            {
                // Subscription cancels the applied discount ("5"), and every other case is a plain
                // confirmation ("1").
                dtaPYDtil.KessaiSbt = "5"; // 割引適用取消
            }
            else
            {
                dtaPYDtil.KessaiSbt = "1"; // 確認
            }

            // receipt approval number
            var receipts = new List<Receipt>(); // Initialize receipts

            // Reservation
            if ((dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "0") ||
                (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "0"))
            {
                // Booked reservations (ReservationKbn "0") in business types "1" and "2" send
                // every receipt from the RLInfo store, in store order.
                foreach (var receiptInfo in localDataStore.GetDataStore<DtaRLInfo>().ReceiptInfo)
                {
                    receipts.Add(new Receipt { UkeNo = receiptInfo.ReceiptNumber });
                }
            }
            else if (dtaScrStt.BusinessKbn == "3") // Plus AReservation
            {
                var ukeNo = string.Empty;

                // The preferred-slot number picks one of three fixed receipt numbers. 0 is treated
                // like 1, and any value outside 0 to 3 leaves ukeNo empty, so no receipt is added.
                switch (dtaNadtil.SansyKiboNo)
                {
                    case 0:
                    case 1:
                        ukeNo = dtaNadtil.UkeNo1;
                        break;

                    case 2:
                        ukeNo = dtaNadtil.UkeNo2;
                        break;

                    case 3:
                        ukeNo = dtaNadtil.UkeNo3;
                        break;

                    default:
                        ukeNo = string.Empty;
                        break;
                }

                // An empty or null receipt number is skipped so the list holds only real numbers.
                if (!string.IsNullOrEmpty(ukeNo))
                {
                    receipts.Add(new Receipt { UkeNo = ukeNo });
                }
            }

            // When no receipt was collected, the Receipts already in the store are left as they
            // were rather than set to an empty array.
            if (receipts.Any())
            {
                dtaPYDtil.Receipts = receipts.ToArray();
            }

            // 付属情報
            dtaPYDtil.AdditionalInfo = new AdditionalInfo();
            // The card number passed in is stored as given. This variant takes it from the caller,
            // while ItemTransferToDtaPYDtil3 uses the token held on the matching payment.
            dtaPYDtil.AdditionalInfo.CardCnt = creditNumber;

            var appSettings = localDataStore.GetDataStore<AppSettings>();

            // Security code
            // Check that Security code is required
            if ((appSettings.GetAppSettingData("SecCodeUnnecessaryFlg") == "0" &&
                (dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "0" && dtaScrStt.OperationMode == "1")) ||
                (dtaScrStt.BusinessKbn == "3") ||  // Plus AReservation
                (dtaScrStt.JoshahenkoKbn == "1"))  // Enforcement flag (JoshahenkoKbn) is “1”
            {
                // The security code is sent when the app setting does not waive it for a
                // first-mode booked reservation of business type "1". It is also always sent for
                // business type "3" and for JoshahenkoKbn "1", whatever the setting says.
                dtaPYDtil.AdditionalInfo.SecCode = securityCode;
            }

            // Payment
            var payment = dtaNadtil.Payments?.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo);

            if (dtaScrStt.JoshahenkoKbn == "2") // Enforcement flag (JoshahenkoKbn) is “2”: Subscription
            {
                dtaPYDtil.AdditionalInfo.WbSbt = payment?.WbSbt;

                // payment is dereferenced here, so under JoshahenkoKbn "2" a payment whose KiboNo
                // matches dtaNadtil.KiboNo must exist. Otherwise this throws
                // NullReferenceException.
                if (payment!.SearchKbn == "2") // TPSOP screen → DSAJS172 screen は、新幹線案内 full: 1
                {
                    // SearchKbn values are shifted down by one between the source and the payment
                    // record ("2" to "1", "3" to "2"). Any other value leaves SearchKbn unset.
                    dtaPYDtil.AdditionalInfo.SearchKbn = "1";
                }
                else if (payment.SearchKbn == "3") // TPSOP screen → DSAJS172 screen は、新特急（有効化済）: 2
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "2";
                }

                dtaPYDtil.AdditionalInfo.KansenFlg = payment.KansenFlg;
                dtaPYDtil.AdditionalInfo.KosokJogaiFlg = payment.KosokuJogaiFlg;
                dtaPYDtil.AdditionalInfo.ZairaiFlg = payment.ZairaiFlg;
                dtaPYDtil.AdditionalInfo.LocalJogaiFlg = payment.LocalJogaiFlg;
                dtaPYDtil.AdditionalInfo.JyokenFlg = payment.JyokenFlg;
            }
            else if (dtaScrStt.BusinessKbn == "1" || dtaScrStt.JoshahenkoKbn == "1")
            {
                // Operation mode "8" reads the search conditions from RTCond, and every other mode
                // reads them from OBCond.
                var cond = dtaScrStt.OperationMode == "8" ?
                            localDataStore.GetDataStore<DtaRTCond>().Rtcond :
                            localDataStore.GetDataStore<DtaOBCond>().Obcond;

                dtaPYDtil.AdditionalInfo.WbSbt = cond.WbSbt;

                if (cond.SerchKbn == "2") // TPSOP screen → DSAJS172 screen は、新幹線案内 full: 1
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "1";
                }
                else if (cond.SerchKbn == "3") // TPSOP screen → DSAJS172 screen は、新特急（有効化済）: 2
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "2";
                }

                dtaPYDtil.AdditionalInfo.KansenFlg = cond.KansenFlg;
                dtaPYDtil.AdditionalInfo.KosokJogaiFlg = cond.KosokuJogaiFlg;
                dtaPYDtil.AdditionalInfo.ZairaiFlg = cond.ZairaiFlg;
                dtaPYDtil.AdditionalInfo.LocalJogaiFlg = cond.LocalJogaiFlg;

                // Only a true ticket-only flag is sent. False is sent as null, so the field is
                // left out instead of being sent as false.
                if (cond.TicketOnlyFlg) // Tickets only
                {
                    dtaPYDtil.AdditionalInfo.JyokenFlg = cond.TicketOnlyFlg; // 条件付フラグ（切符のみ）
                }
                else
                {
                    dtaPYDtil.AdditionalInfo.JyokenFlg = null;
                }
            }

            // The difference flag for additional tickets is set only for business type "1".
            // Otherwise it keeps the default of the new AdditionalInfo.
            if (dtaScrStt.BusinessKbn == "1" && dtaScrStt.AdditionalTicketsFlg == "1")  // Additional tickets
            {
                dtaPYDtil.AdditionalInfo.KaitashiFlg = true; // 買い足し時差額フラグ
            }

            // An empty round-trip type is turned into null so an empty value is never sent as a
            // blank string.
            if (string.IsNullOrEmpty(dtaPYDtil.AdditionalInfo.WbSbt))
            {
                dtaPYDtil.AdditionalInfo.WbSbt = null; // 往復種別
            }

            // 乗車券証名
            if (IsSelectOtokyu())
            {
                // The membership numbers come from the OKKrst store, only when IsSelectOtokyu
                // holds. Otherwise any OtokyuBangoIf already stored is kept.
                dtaPYDtil.OtokyuBangoIf = localDataStore.GetDataStore<DtaOKKrst>().OtokyuKaiinNos
                                          .Select(x => new OtokyuBangoIf { OtokyuKaiinNo = x.OtokyuKaiinNo }).ToArray();
            }

            // Transfer NADtil Data Store to PYDtil Data Store
            localDataStore.SetDataStore<DtaPYDtil>(dtaPYDtil);
        }

        /// <summary>
        /// Transfer from NADtil Data Store and store to PYDtil Data Store
        /// </summary>
        public void ItemTransferToDtaPYDtil3()
        {
            // Data Store
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Payment
            var payment = dtaNadtil.Payments?.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo);

            // Payment types
            if (dtaScrStt.JoshahenkoKbn == "2") // Enforcement flag (JoshahenkoKbn) is “2”: Subscription
            {
                dtaPYDtil.KessaiSbt = "5"; // 割引適用取消
            }
            else
            {
                dtaPYDtil.KessaiSbt = "1"; // 確認
            }

            // receipt approval number
            var receipts = new List<Receipt>(); // Initialize receipts

            // Reservation
            if ((dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "0") ||
                (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "0"))
            {
                foreach (var receiptInfo in localDataStore.GetDataStore<DtaRLInfo>().ReceiptInfo)
                {
                    receipts.Add(new Receipt { UkeNo = receiptInfo.ReceiptNumber });
                }
            }
            else if (dtaScrStt.BusinessKbn == "3") // Plus AReservation
            {
                var ukeNo = string.Empty;

                switch (dtaNadtil.SansyKiboNo)
                {
                    case 0:
                    case 1:
                        ukeNo = dtaNadtil.UkeNo1;
                        break;

                    case 2:
                        ukeNo = dtaNadtil.UkeNo2;
                        break;

                    case 3:
                        ukeNo = dtaNadtil.UkeNo3;
                        break;

                    default:
                        ukeNo = string.Empty;
                        break;
                }

                if (!string.IsNullOrEmpty(ukeNo))
                {
                    receipts.Add(new Receipt { UkeNo = ukeNo });
                }
            }

            if (receipts.Any())
            {
                dtaPYDtil.Receipts = receipts.ToArray();
            }

            // 付属情報
            dtaPYDtil.AdditionalInfo = new AdditionalInfo();
            // The card field gets the matching payment's card token. It is null when no payment
            // matches or Payments is null.
            dtaPYDtil.AdditionalInfo.CardCnt = payment?.CardToken;

            if (dtaScrStt.JoshahenkoKbn == "2") // Enforcement flag (JoshahenkoKbn) is “2”: Subscription
            {
                dtaPYDtil.AdditionalInfo.WbSbt = payment?.WbSbt;

                // As in ItemTransferToDtaPYDtil2, a matching payment is required here under
                // JoshahenkoKbn "2". Unlike that variant, JyokenFlg is not copied from the
                // payment.
                if (payment!.SearchKbn == "2") // TPSOP screen → DSAJS172 screen は、新幹線案内 full: 1
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "1";
                }
                else if (payment.SearchKbn == "3") // TPSOP screen → DSAJS172 screen は、新特急（有効化済）: 2
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "2";
                }

                dtaPYDtil.AdditionalInfo.KansenFlg = payment.KansenFlg;
                dtaPYDtil.AdditionalInfo.KosokJogaiFlg = payment.KosokuJogaiFlg;
                dtaPYDtil.AdditionalInfo.ZairaiFlg = payment.ZairaiFlg;
                dtaPYDtil.AdditionalInfo.LocalJogaiFlg = payment.LocalJogaiFlg;
            }
            else if (dtaScrStt.BusinessKbn == "1" || dtaScrStt.JoshahenkoKbn == "1")
            {
                var cond = dtaScrStt.OperationMode == "8" ?
                            localDataStore.GetDataStore<DtaRTCond>().Rtcond :
                            localDataStore.GetDataStore<DtaOBCond>().Obcond;

                dtaPYDtil.AdditionalInfo.WbSbt = cond.WbSbt;

                if (cond.SerchKbn == "2") // TPSOP screen → DSAJS172 screen は、新幹線案内 full: 1
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "1";
                }
                else if (cond.SerchKbn == "3") // TPSOP screen → DSAJS172 screen は、新特急（有効化済）: 2
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "2";
                }

                dtaPYDtil.AdditionalInfo.KansenFlg = cond.KansenFlg;
                dtaPYDtil.AdditionalInfo.KosokJogaiFlg = cond.KosokuJogaiFlg;
                dtaPYDtil.AdditionalInfo.ZairaiFlg = cond.ZairaiFlg;
                dtaPYDtil.AdditionalInfo.LocalJogaiFlg = cond.LocalJogaiFlg;

                if (cond.TicketOnlyFlg) // Tickets only
                {
                    dtaPYDtil.AdditionalInfo.JyokenFlg = cond.TicketOnlyFlg; // 条件付フラグ（切符のみ）
                }
                else
                {
                    dtaPYDtil.AdditionalInfo.JyokenFlg = null;
                }
            }

            if (dtaScrStt.BusinessKbn == "1" && dtaScrStt.AdditionalTicketsFlg == "1")  // Additional tickets
            {
                dtaPYDtil.AdditionalInfo.KaitashiFlg = true; // 買い足し時差額フラグ
            }

            if (string.IsNullOrEmpty(dtaPYDtil.AdditionalInfo.WbSbt))
            {
                dtaPYDtil.AdditionalInfo.WbSbt = null; // 往復種別
            }

            // 乗車券証名
            if (payment?.OtokyusyoFlg == "1" || payment?.OtokyusyoFlg == "2")
            {
                dtaPYDtil.OtokyuBangoIf = dtaNadtil.HolidayClub
                                          .Select(x => new OtokyuBangoIf { OtokyuKaiinNo = x.OtokyuNo }).ToArray();
            }

            // Transfer NADtil Data Store to PYDtil Data Store
            localDataStore.SetDataStore<DtaPYDtil>(dtaPYDtil);
        }

        /// <summary>
        /// Transfer from NADtil Data Store and store to PYDtil Data Store
        /// </summary>
        public void ItemTransferToDtaPYDtil4(string creditNumber, string securityCode)
        {
            // Data Store
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Payment types
            if (dtaScrStt.JoshahenkoKbn == "2") // Enforcement flag (JoshahenkoKbn) is “2”: Subscription
            {
                dtaPYDtil.KessaiSbt = "5"; // 割引適用取消
            }
            else
            {
                dtaPYDtil.KessaiSbt = "1"; // 確認
            }

            // receipt approval number
            var receipts = new List<Receipt>(); // Initialize receipts

            // Reservation
            if ((dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "0") ||
                (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "0"))
            {
                foreach (var receiptInfo in localDataStore.GetDataStore<DtaRLInfo>().ReceiptInfo)
                {
                    receipts.Add(new Receipt { UkeNo = receiptInfo.ReceiptNumber });
                }
            }
            else if (dtaScrStt.BusinessKbn == "3") // Plus AReservation
            {
                var ukeNo = string.Empty;

                switch (dtaNadtil.SansyKiboNo)
                {
                    case 0:
                    case 1:
                        ukeNo = dtaNadtil.UkeNo1;
                        break;

                    case 2:
                        ukeNo = dtaNadtil.UkeNo2;
                        break;

                    case 3:
                        ukeNo = dtaNadtil.UkeNo3;
                        break;

                    default:
                        ukeNo = string.Empty;
                        break;
                }

                if (!string.IsNullOrEmpty(ukeNo))
                {
                    receipts.Add(new Receipt { UkeNo = ukeNo });
                }
            }

            if (receipts.Any())
            {
                dtaPYDtil.Receipts = receipts.ToArray();
            }

            // 付属情報
            dtaPYDtil.AdditionalInfo = new AdditionalInfo();
            // Same filling as ItemTransferToDtaPYDtil2, but JyokenFlg is not copied under
            // subscription and membership numbers are not set.
            dtaPYDtil.AdditionalInfo.CardCnt = creditNumber;

            var appSettings = localDataStore.GetDataStore<AppSettings>();

            // Security code
            // Check that Security code is required
            if ((appSettings.GetAppSettingData("SecCodeUnnecessaryFlg") == "0" &&
                (dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "0" && dtaScrStt.OperationMode == "1")) ||
                (dtaScrStt.BusinessKbn == "3") ||  // Plus AReservation
                (dtaScrStt.JoshahenkoKbn == "1"))  // Enforcement flag (JoshahenkoKbn) is “1”
            {
                dtaPYDtil.AdditionalInfo.SecCode = securityCode;
            }

            // Payment
            var payment = dtaNadtil.Payments?.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo);

            if (dtaScrStt.JoshahenkoKbn == "2") // Enforcement flag (JoshahenkoKbn) is “2”: Subscription
            {
                dtaPYDtil.AdditionalInfo.WbSbt = payment?.WbSbt;

                // A matching payment is required under JoshahenkoKbn "2", or this throws.
                if (payment!.SearchKbn == "2") // TPSOP screen → DSAJS172 screen は、新幹線案内 full: 1
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "1";
                }
                else if (payment.SearchKbn == "3") // TPSOP screen → DSAJS172 screen は、新特急（有効化済）: 2
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "2";
                }

                dtaPYDtil.AdditionalInfo.KansenFlg = payment.KansenFlg;
                dtaPYDtil.AdditionalInfo.KosokJogaiFlg = payment.KosokuJogaiFlg;
                dtaPYDtil.AdditionalInfo.ZairaiFlg = payment.ZairaiFlg;
                dtaPYDtil.AdditionalInfo.LocalJogaiFlg = payment.LocalJogaiFlg;
            }
            else if (dtaScrStt.BusinessKbn == "1" || dtaScrStt.JoshahenkoKbn == "1")
            {
                var cond = dtaScrStt.OperationMode == "8" ?
                            localDataStore.GetDataStore<DtaRTCond>().Rtcond :
                            localDataStore.GetDataStore<DtaOBCond>().Obcond;

                dtaPYDtil.AdditionalInfo.WbSbt = cond.WbSbt;

                if (cond.SerchKbn == "2") // TPSOP screen → DSAJS172 screen は、新幹線案内 full: 1
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "1";
                }
                else if (cond.SerchKbn == "3") // TPSOP screen → DSAJS172 screen は、新特急（有効化済）: 2
                {
                    dtaPYDtil.AdditionalInfo.SearchKbn = "2";
                }

                dtaPYDtil.AdditionalInfo.KansenFlg = cond.KansenFlg;
                dtaPYDtil.AdditionalInfo.KosokJogaiFlg = cond.KosokuJogaiFlg;
                dtaPYDtil.AdditionalInfo.ZairaiFlg = cond.ZairaiFlg;
                dtaPYDtil.AdditionalInfo.LocalJogaiFlg = cond.LocalJogaiFlg;

                if (cond.TicketOnlyFlg) // Tickets only
                {
                    dtaPYDtil.AdditionalInfo.JyokenFlg = cond.TicketOnlyFlg; // 条件付フラグ（切符のみ）
                }
                else
                {
                    dtaPYDtil.AdditionalInfo.JyokenFlg = null;
                }
            }

            if (dtaScrStt.BusinessKbn == "1" && dtaScrStt.AdditionalTicketsFlg == "1")  // Additional tickets
            {
                dtaPYDtil.AdditionalInfo.KaitashiFlg = true; // 買い足し時差額フラグ
            }

            if (string.IsNullOrEmpty(dtaPYDtil.AdditionalInfo.WbSbt))
            {
                dtaPYDtil.AdditionalInfo.WbSbt = null; // 往復種別
            }

            // Transfer NADtil Data Store to PYDtil Data Store
            localDataStore.SetDataStore<DtaPYDtil>(dtaPYDtil);
        }

        public void ItemTransferToDtaPYDtil5(int selectedHopeTabNo)
        {
            // Data Store
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();

            // 規定席番号
            // 各コースに対応した希望順位情報（RNDAJH083の出力値）
            // 「RNDAJH083」で選択した希望タブを除いた番号を規定席番号に設定する

            var kiboNo = 1;

            // Receipts whose Kibo equals the tab chosen on the previous screen are dropped, and
            // the rest are renumbered from 1 in their current order. For example, Kibo 1, 2, 3
            // with tab 2 selected become 1, 2.
            dtaPYDtil.Receipts = dtaPYDtil.Receipts.Where(x => x.Kibo != selectedHopeTabNo).ToArray();
            // ToList copies only the array, not the Receipt objects, so ForEach still renumbers
            // the same receipts stored in dtaPYDtil. If Receipts is null the Where call above
            // throws, so a receipt list must already be stored.
            dtaPYDtil.Receipts.ToList().ForEach(x => x.Kibo = kiboNo++);

            // Transfer NADtil Data Store to PYDtil Data Store
            localDataStore.SetDataStore<DtaPYDtil>(dtaPYDtil);
        }

        #endregion - End Function

        #region Function - ItemTransferToDtaScrStt

        /// <summary>
        /// Transfer from TPSOP Data Store and store to SCRStt Data Store
        /// </summary>
        private void ItemTransferToDtaScrStt1()
        {
            // Data Store
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            dtaScrStt.TransitionParent = "DSAJS172";
            // This error code is passed on together with this screen as the transition parent.
            dtaScrStt.ErrCodeRenban = "8006";

            // Transfer TPSOP Data Store to SCRStt Data Store
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// Transfer from TPSOP Data Store and store to SCRStt Data Store
        /// </summary>
        private void ItemTransferToDtaScrStt2()
        {
            // Data Store
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 座席変更区分
            if (dtaScrStt.ReservationKbn == "0") // Booking category
            {
                // A booked reservation enters seat-change mode "2". An unbooked one keeps its
                // current mode and is flagged for cancelling the desired process instead.
                dtaScrStt.SeetChangeKbn = "2"; // Seat change category
            }

            // 希望処理取消フラグ
            if (dtaScrStt.ReservationKbn == "1") // Booking category: Not booked
            {
                dtaScrStt.DesiredProcessCancelFlg = "1"; // Cancel Desired Process flag
            }

            // Transfer TPSOP Data Store to SCRStt Data Store
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// Transfer from TPSOP Data Store and store to SCRStt Data Store
        /// </summary>
        private void ItemTransferToDtaScrStt3()
        {
            // Data Store
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            dtaScrStt.TransitionParent = "DSAJS172";
            dtaScrStt.ErrCodeRenban = "8028"; // 輸送障害等により予約データ作成が出来なかったエラー

            // Transfer TPSOP Data Store to SCRStt Data Store
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// Transfer from TPSOP Data Store and store to SCRStt Data Store
        /// </summary>
        /// <param name="initOrderHope">Init orderhope to 1</param>
        private void ItemTransferToDtaScrStt4(bool initOrderHope)
        {
            // Data Store
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Desired processing flag of TPSOP screen is not “1: Newly Book” or “2: Transfer”,
            // Provide Order HOPE starting from 1
            if (dtaScrStt.DesiredProcessing != "1" && dtaScrStt.DesiredProcessing != "2")
            {
                // With initOrderHope false, the stored desired order is read as an integer and
                // increased by one, so "2" becomes "3". With true it restarts at "1". Nothing is
                // saved when DesiredProcessing is "1" or "2".
                dtaScrStt.OrderHope = initOrderHope ? "1" : (Functions.ToInt(dtaScrStt.OrderHope) + 1).ToString(); // Init orderhope to 1
                
                // Transfer TPSOP Data Store to SCRStt Data Store
                localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
            }
        }

        /// <summary>
        /// Transfer from TPSOP Data Store and store to SCRStt Data Store
        /// </summary>
        private void ItemTransferToDtaScrStt5()
        {
            // Data Store
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 遷移元画面
            // [DATA-STORE]."SCRStt"."TransitionParent" に “DSAJS172” をセットし通信①電文項目へ引き継ぎ送信する。
            dtaScrStt.TransitionParent = "DSAJS172";

            // Transfer TPSOP Data Store to SCRStt Data Store
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// Transfer from TPSOP Data Store and store to SCRStt Data Store
        /// </summary>
        public void ItemTransferToDtaScrStt6(string creditCardNumber, int rosenNo, string ofukuKbn)
        {
            // Data Store
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 乗車券類情報
            if (!localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Any(x => x.OfukuKbn == "2"))  // Search result judgement: no route with OfukuKbn “2”
            {
                // Without any outbound-and-return route (OfukuKbn "2") in the search results, the
                // trip is one way ("1") whatever ofukuKbn was passed in.
                dtaScrStt.RoundTripKbn = "1";
            }
            else
            {
                // When a round-trip route exists, an ofukuKbn of "1" maps to "2", and any other
                // value, null included, maps to "3".
                dtaScrStt.RoundTripKbn = ofukuKbn == "1" ? "2" : "3";
            }

            // クレジットカード番号
            dtaScrStt.CreditCardNo = creditCardNumber;

            // 路線番号
            dtaScrStt.RosenNo = rosenNo;

            // 座席変更区分
            dtaScrStt.SeetChangeKbn = "1";

            // 遷移元画面
            dtaScrStt.TransitionParent = "DSAJS172";

            // Transfer TPSOP Data Store to SCRStt Data Store
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// Transfer from TPSOP Data Store and store to SCRStt Data Store
        /// </summary>
        public void ItemTransferToDtaScrStt7()
        {
            // Data Store
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // お気に入りフラグ
            dtaScrStt.FavFlg = "0"; // お気に入り未登録

            // Reservation category: Booking
            // Failure / Non-withdrawn 
            // The Fare-free Seat Condition parameter has been set to 1, and the Desired Seat Warning SR is OFF
            var dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
            var dtaRcseatRouteInfos = dtaRCSeat?.RouteInfos;
            // A route section whose seat request has Zasekihojisitei other than "1" counts as a
            // failed result. A missing RCSeat store or a null route list counts as not failed,
            // because of ?? false.
            var isSearchResultFailed = dtaRcseatRouteInfos?.Any(x => x.Sections.Any(y => y.HcTrain.SeatRequest.Zasekihojisitei != "1")) ?? false;
            // Only a booked reservation (ReservationKbn "0") with a failed seat result switches to
            // search mode. Every other case, including an unbooked one, falls through to "2".
            if (dtaScrStt.ReservationKbn == "0" && isSearchResultFailed)  // Booking category: Booking
            {
                dtaScrStt.SeetChangeKbn = "1"; // Seat change category: search
            }
            else
            {
                dtaScrStt.SeetChangeKbn = "2"; // Seat change category: booking
            }

            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// Transfer from TPSOP Data Store and store to SCRStt Data Store
        /// </summary>
        public void ItemTransferToDtaScrStt8()
        {
            // Data Store
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 遷移元画面
            // [DATA-STORE]."SCRStt"."TransitionParent" に “DSAJS172” をセットし通信①電文項目へ引き継ぎ送信する。
            dtaScrStt.TransitionParent = "DSAJS172";

            // Transfer TPSOP Data Store to SCRStt Data Store
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        #endregion - End Function
    }
}
