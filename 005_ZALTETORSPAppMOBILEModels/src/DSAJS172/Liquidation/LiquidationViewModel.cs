/*
 * Drives a payment-confirmation screen. On initialization it reads reservation, payment and ticket
 * data from the local data store into a LiquidationEntity of routes, sections, seats, fare details
 * and payment options, and binds that entity for display. Shared logic and further data transfer
 * all go through parenVm cast to QRConfirmSubscriptionPageViewModel, so this view model only works
 * under that parent. Handlers are registered by name in the constructor. Commands that carry a
 * parameter store it in a field, raise ViewModelSelfEvent with that name, and the registered
 * process reads the field and then clears it. Confirming backs up the data store, validates input,
 * can show the collected notices, fills the request stores and navigates to one of two completion
 * screens.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Liquidation
{
    public class LiquidationViewModel : BusinessViewModel
    {
        //画面情報を保持する
        private LiquidationEntity _liquidationEntity;
        /// <summary>
        /// Section whose detail-area toggle was tapped. ExpandDetailPointClicked sets it and
        /// ExpandDetailPointProcess clears it after flipping the flag, so it is only non-null
        /// between those two calls.
        /// </summary>
        private SectionEntity _btnExpandDetailPointParamSectionEntity;
        /// <summary>
        /// Payment way whose security code field lost focus. It is held between
        /// SecurityCodeUnfocused and SecurityCodeUnfocusedProcess, which passes it to the parent's
        /// check and then clears it.
        /// </summary>
        private PaymentWayEntity _txtSecurityCodeParamPaymentWayEntity;
        /// <summary>
        /// Raises a change notification on each set, so the view rebinds when InitializeAsync
        /// assigns the fully built entity.
        /// </summary>
        public LiquidationEntity LiquidationEntity
        {
            get { return _liquidationEntity; }
            set
            {
                _liquidationEntity = value;
                OnPropertyChanged("LiquidationEntity");
            }
        }

        public ICommand ExpandDetailPointAreaCommand { get; private set; }
        public ICommand SecurityCodeUnfocusedCommand { get; private set; }

        //コンストラクタ
        public LiquidationViewModel(INavigationService navigationService):base(navigationService, false)
        {
            ViewModelScreenId = "DSAJS172-003";

            // The bound command does not toggle anything itself. It records the section and raises
            // the named self event, and the handler registered below then does the work.
            ExpandDetailPointAreaCommand = new Command<SectionEntity>(ExpandDetailPointClicked);

            // This name must match the string passed to ViewModelSelfEvent in
            // ExpandDetailPointClicked, or the process is never reached.
            AddCommandFunctionTableBtn("ExpandDetailPointClicked", ExpandDetailPointProcess);

            // Same store-then-raise pattern as the detail toggle, keyed by the name registered on
            // the next line.
            SecurityCodeUnfocusedCommand = new Command<PaymentWayEntity>(async (val) => await SecurityCodeUnfocused(val));

            AddCommandFunctionTableBtn("SecurityCodeUnfocused", SecurityCodeUnfocusedProcess);

            // The navigation and confirmation handlers are wrapped by ExecButtonFunction, while
            // the help handler is registered unwrapped.
            AddCommandFunctionTableBtn("BackPreviousScreenClicked", ExecButtonFunction(BackPreviousScreenClicked));
            AddCommandFunctionTableBtn("ConfirmApplicationClicked", ExecButtonFunction(ConfirmApplicationClicked));
            AddCommandFunctionTableBtn("HelpSecurityCodeClicked", HelpSecurityCodeClicked);
        }

        public override async Task InitializeAsync(object navigationData)
        {
            // The entity is filled completely before assignment, so the property change fires once
            // with a finished object.
            LiquidationEntity entity = new LiquidationEntity();
            ItemTransferToView(entity);
            LiquidationEntity = entity;

            // Tells the parent that initial communication has finished, before the base
            // initialization runs.
            parenVm.InitializeCommunicationCompleted(false, false);
            await base.InitializeAsync(navigationData);
        }

        private void ExpandDetailPointClicked(SectionEntity sec)
        {
            _btnExpandDetailPointParamSectionEntity = sec;
            ViewModelSelfEvent("ExpandDetailPointClicked");
        }

        public async Task ExpandDetailPointProcess()
        {
            // Flips the expansion state of the stored section. This depends on
            // ExpandDetailPointClicked having set the field first.
            _btnExpandDetailPointParamSectionEntity.IsExpandDetailArea = !_btnExpandDetailPointParamSectionEntity.IsExpandDetailArea;

            // Cleared so that a later event cannot act on a stale section.
            _btnExpandDetailPointParamSectionEntity = null;

            await Task.CompletedTask;
        }

        private async Task SecurityCodeUnfocused(PaymentWayEntity val)
        {
            _txtSecurityCodeParamPaymentWayEntity = val;
            ViewModelSelfEvent("SecurityCodeUnfocused");
            await Task.CompletedTask;
        }

        /// <summary>
        /// Has the parent check the stored payment way's security code, passing true, and then
        /// clears the field.
        /// </summary>
        public async Task SecurityCodeUnfocusedProcess()
        {
            ((QRConfirmSubscriptionPageViewModel)parenVm).CheckSecurityCode(_txtSecurityCodeParamPaymentWayEntity, true);
            _txtSecurityCodeParamPaymentWayEntity = null;
            await Task.CompletedTask;
        }

        private async Task HelpSecurityCodeClicked()
        {
            await HelpSecurityCodeProcess();
        }

        private async Task HelpSecurityCodeProcess()
        {
            // Shows the shared help pop-up with the security code image.
            base.DoShowHelpPopUp("help_what_security_code.png");
            await Task.CompletedTask;
        }

        private async Task BackPreviousScreenClicked()
        {
            await BackPreviousScreenProcess();
        }

        private async Task ConfirmApplicationClicked()
        {
            await ConfirmApplicationProcess();
        }

        /// <summary>
        /// Writes the operation log and screen-state data through the parent, then leaves through
        /// NavigateTo201.
        /// </summary>
        private async Task BackPreviousScreenProcess()
        {
            ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog10();
            ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaScrStt9();

            await NavigateTo201();
        }

        private async Task ConfirmApplicationProcess()
        {
            // The data store snapshot is taken first. Each path that stops before submitting calls
            // BackUpDataClear: an input error, the 'いいえ' answer, or the deletion check in
            // NextConfirmContentProcess.
            localDataStore.BackupDataStore();

            // The parent checks the payment way list; true means an input error was found.
            bool isInputErr = ((QRConfirmSubscriptionPageViewModel)parenVm).InputErrorCheck(LiquidationEntity.PaymentWayList);

            //入力エラー処理
            if (isInputErr)
            {
                localDataStore.BackUpDataClear();
                return;
            }

            // Collects the notice texts; an empty result skips the dialog.
            var condition = GetHeadsUp();
            if (string.IsNullOrEmpty(condition))
            {
                NextConfirmContentProcess();
            }
            else 
            {
                // The left button 'いいえ' runs StopConfirmContentProcess and the right button 'はい'
                // continues with NextConfirmContentProcess. This method returns once the pop-up is
                // pushed, so submission continues in the callback.
                await ShowDisplayAlertLeftAlignment("ご注意事項", condition, "いいえ", "はい", StopConfirmContentProcess, NextConfirmContentProcess);
            }
            
            await Task.CompletedTask;
        }

        private void StopConfirmContentProcess()
        {
            localDataStore.BackUpDataClear();
        }

        /// <summary>
        /// Declared async void so that it fits the dialog's Action callback. No caller awaits it,
        /// so ConfirmApplicationProcess can finish before navigation does.
        /// </summary>
        private async void NextConfirmContentProcess()
        {
            // When the parent's CheckDeleteTable returns true, the backup is cleared and comment
            // 018169 is shown in a dialog leading back to the home screen, instead of submitting.
            if (((QRConfirmSubscriptionPageViewModel)parenVm).CheckDeleteTable())
            {
                localDataStore.BackUpDataClear();
                var textMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018169");
                await AfteConfirmationReturnToHOMEDialogDisplay(textMsg, string.Empty, "ホーム画面に戻る", 1);
            }
            else
            {
                ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaScrStt7();

                // Takes the first payment way marked as checked. Its card number and security code
                // go into the payment detail store.
                PaymentWayEntity paymentWayEntity = this.LiquidationEntity.PaymentWayList?.FirstOrDefault(x => x.IsChecked);

                ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaPYDtil4(paymentWayEntity?.CreditNo, paymentWayEntity.SecurityCode);

                ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaQrticketdeviceinfo();

                ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaRLInfo3();

                ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaValidationinfo_1_16_2(paymentWayEntity?.CreditNo);

                // Validation data is built from the local data store after the item transfers
                // above and before the reservation info is set.
                SubFunction.SetDtaValidation(localDataStore);

                ((QRConfirmSubscriptionPageViewModel)parenVm).SetDtaYoyakuinfo();

                // The parent chooses the completion screen. The operation log records the target
                // screen id, DSAJS113 or DSAJS173, before navigating.
                if (((QRConfirmSubscriptionPageViewModel)parenVm).IsNavigateTo113())
                {
                    ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog9("DSAJS113");
                    await NavigateTo113();
                }
                else
                {
                    ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog9("DSAJS173");
                    await NavigateTo173();
                }
            }
        }

        /// <summary>
        /// Builds the notice text shown before confirmation from DtaScrStt flags and route data.
        /// Comment codes are appended in a fixed order, so the dialog lists them in that order, and
        /// each code is then resolved through CommentSetting.
        /// </summary>
        private string GetHeadsUp()
        {
            //追加改札券IDあり
            var list = new List<string>();
            var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            // Adds code 018005 when ReservationKbn and BusinessKbn are both '1'.
            if (dtaScrStt.ReservationKbn == "1" && dtaScrStt.BusinessKbn == "1")
            {
                list.Add("018005");
            }
            //jかつ乗り継ぎ変更または変更
            if ((dtaScrStt.BusinessKbn == "2" && dtaScrStt.JoshahenkoKbn == "1") || dtaScrStt.BusinessKbn == "1")
            {
                // Adds 018002 when any extra ticket on any route has HakkenKbn '2'.
                if (this.localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Any(x => x.ExTickets.Any(y => y.HakkenKbn == "2")))
                {
                    list.Add("018002");
                }
            }
            // This block applies when ReservationKbn is not '1', or when it is '1' and at least
            // one route has an extra ticket with HakkenKbn '4'.
            if (dtaScrStt.ReservationKbn != "1" 
                ||
                (dtaScrStt.ReservationKbn == "1" && this.localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets.Any(y => y.HakkenKbn == "4")).Count() > 0))
            {
                //区間変更
                if (dtaScrStt.BusinessKbn == "1")
                {
                    list.Add("020001");

                    // The passenger count comes from the first displayed route only. For example,
                    // one adult and one child give 2, which adds 020002.
                    if (this.LiquidationEntity.RouteList.First().AdultCnt + this.LiquidationEntity.RouteList.First().ChildCnt >= 2)
                    {
                        list.Add("020002");
                    }

                    // Checks the departure and arrival station of each section against the
                    // Appekekiqrinfo table. A station with Ekflself '1' and Ekflautocheckin '0'
                    // sets the flag; the inner loop then breaks and the outer loop stops at its
                    // next pass.
                    var haveAutoCheckinOffline = false;
                    foreach (var item in this.LiquidationEntity.RouteList)
                    {
                        if (haveAutoCheckinOffline)
                        {
                            break;
                        }
                        // Routes without a section list are skipped. One example is the first
                        // route after a round-trip QR section has been moved off it.
                        if (item.SectionList != null)
                        {
                            foreach (var section in item.SectionList)
                            {
                                // The ?. checks below make a station code missing from the table
                                // count as no match.
                                var sDEpartEki = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.DepartEkiCode));
                                var sDArrivalEki = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.ArrivalEkiCode));

                                if (sDEpartEki?.Ekflself == "1" && sDEpartEki?.Ekflautocheckin == "0")
                                {
                                    haveAutoCheckinOffline = true;
                                    break;
                                }
                                else if (sDArrivalEki?.Ekflself == "1" && sDArrivalEki?.Ekflautocheckin == "0")
                                {
                                    haveAutoCheckinOffline = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (haveAutoCheckinOffline)
                    {
                        list.Add("020003");
                    }
                }
                //時間指定
                if (dtaScrStt.BusinessKbn == "2" && this.LiquidationEntity.RouteList.First().AdultCnt + this.LiquidationEntity.RouteList.First().ChildCnt >= 2)
                {
                    list.Add("020004");
                }
                //マルス追加発券あり
                if (!string.IsNullOrEmpty(dtaScrStt.AdditionalTicketsFlg))
                {
                    // Any non-empty AdditionalTicketsFlg adds 020005, whatever its value.
                    list.Add("020005");
                }
            }
            //jかつ払戻または乗継
            if ((dtaScrStt.BusinessKbn == "2" && dtaScrStt.JoshahenkoKbn == "1") || dtaScrStt.BusinessKbn == "1")
            {
                // Uses the same BusinessKbn/JoshahenkoKbn condition as 018002. Adds 018003 when
                // any extra ticket has RyoKiwariKbn '3'.
                if (this.localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Any(x => x.ExTickets.Any(y => y.RyoKiwariKbn == "3")))
                {
                    list.Add("018003");
                }
            }
            //jかつ変更
            if ((dtaScrStt.BusinessKbn == "2" && dtaScrStt.JoshahenkoKbn == "1") || dtaScrStt.BusinessKbn == "1")
            {
                // Adds 018004 for RyoKiwariKbn '4' under the same condition.
                if (this.localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Any(x => x.ExTickets.Any(y => y.RyoKiwariKbn == "4")))
                {
                    list.Add("018004");
                }
            }

            if (list.Any())
            {
                var commnetSetting = this.localDataStore.GetDataStore<CommentSetting>();
                // Each code becomes its comment text, joined by Environment.NewLine. For example,
                // 020001 and 020002 become two lines.
                return string.Join(Environment.NewLine, list.Select(x => commnetSetting.GetCommentStore(x)));
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Selects tab index 3 first, then pops the modal stack back to its root.
        /// </summary>
        private async Task NavigateTo201()
        {
            navigationService.TabPageMove(3);
            await navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// Completion screen used when the parent's IsNavigateTo113 is true; NavigateTo173 opens
        /// the QR completion screen otherwise.
        /// </summary>
        private async Task NavigateTo113()
        {
            await navigationService.NavigateChangeModalViewAsync<ReservationCompletePageViewModel>();
        }

        private async Task NavigateTo173()
        {
            await navigationService.NavigateChangeModalViewAsync<QRReservationCompletePageViewModel>();
        }

        private async Task ShowDisplayAlertLeftAlignment(string aTitle, string aMessage, string aLeftButtonStr, string aRightButtonStr, Action aLeftCallBack = null, Action aRightCallBack = null)
        {
            // Either callback may be null. The dialog is pushed onto the Mopups stack with
            // animation, and the await ends with the push, not when a button is pressed.
            var dlog = new PopUpAlertDlog(aLeftCallBack, aTitle, aMessage, aLeftButtonStr, aRightButtonStr, aRightCallBack, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(dlog, true);
        }

        /// <summary>
        /// Fills the entity from DtaNadtil, using only the reservations and the payment whose
        /// KiboNo equals the store's current KiboNo.
        /// </summary>
        private void ItemTransferToView(LiquidationEntity entity)
        {
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var reservations = dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo);
            // First throws when no payment matches the KiboNo, so a matching payment record is a
            // precondition.
            DateTime paymentDeadline = Functions.StringToDateTime(dtaNadtil.Payments.First(x => x.KiboNo == dtaNadtil.KiboNo).PaymentDeadline);
            var jaJP = new System.Globalization.CultureInfo("ja-JP", false);
            // The format shows month and day without padding, the abbreviated Japanese weekday in
            // parentheses, then hour and minute without padding.
            entity.TextPaymentDeadline = paymentDeadline.ToString("M月d日(ddd)H時m分", jaJP);
            var resultGetNADtilPayment = dtaNadtil.Payments.First(x => x.KiboNo == dtaNadtil.KiboNo);
            entity.TotalPurchaseAmount = resultGetNADtilPayment.TotalKin;
            entity.ReservationDetails = Constant.str_Guidance_DSAJS112_5;
            entity.RouteList = new ObservableCollection<RouteEntity>();
            // QR routes are added first, in OfukuKbn order. They come from reservations whose
            // ticket with the largest route-number difference has KippuKbn '4', and each gets one
            // ticket section.
            foreach (var r in reservations.OrderBy(x => x.OfukuKbn))
            {
                if (r.Tickets != null && SubFunction.GetLargestDiffRosenNoTicket(r).KippuKbn == "4")
                {
                    RouteEntity route = CreateQrRouteData(r);
                    CreateQrSectionData(r, route);
                    entity.RouteList.Add(route);
                }
            }
            // For a round-trip QR ticket, the last reservation in OfukuKbn order gets its own
            // route, which takes over the first route's section. The first route keeps only its
            // header, with SectionList null.
            if (((QRConfirmSubscriptionPageViewModel)parenVm).IsRoundtripQrTicket(reservations.OrderBy(x => x.OfukuKbn).First()))
            {
                RouteEntity roundtripQrRouteData = CreateQrRouteData(reservations.OrderBy(x => x.OfukuKbn).Last());
                roundtripQrRouteData.SectionList = entity.RouteList.First().SectionList;
                entity.RouteList.First().SectionList = null;
                entity.RouteList.Add(roundtripQrRouteData);
            }
            // Outbound and return labels are shown only when some reservation has OfukuKbn '2'.
            var IsHasFukuro = reservations.Any(x => x.OfukuKbn == "2");

            // Train routes follow the QR routes, and reservations without sections are skipped.
            foreach (var r in reservations.OrderBy(x => x.OfukuKbn))
            {
                if (r.Sections != null && r.Sections.Length > 0)
                {
                    entity.RouteList.Add(CreateRouteData(r, IsHasFukuro));
                }
            }

            // Passenger counts come from the first filtered reservation. PointErrFlg is true when
            // PointSyutokuJyoutai is '2'.
            entity.PaymentInfor = new PaymentInforEntity()
            {
                AdultCount = reservations.First().NumOfPassengers.AdultCnt,
                ChildCount = reservations.First().NumOfPassengers.ChildCnt,
                TotalAmount = resultGetNADtilPayment.TotalKin,
                MaxPointsCanGet = resultGetNADtilPayment.GetPointTotal,
                BasicPoints = resultGetNADtilPayment.GetPoint,
                PointErrFlg = (dtaNadtil.PointSyutokuJyoutai == "2"),
            };

            // Checks every reservation in the store, not only the filtered ones. If none has
            // sections, BonusPoints stays unset, but its visibility is set true either way.
            if (dtaNadtil.Reservations.Any(x => x.Sections != null && x.Sections.Length > 0))
            {
                entity.PaymentInfor.BonusPoints = resultGetNADtilPayment.GetbPoint;
            }
            
            entity.PaymentInfor.BonusPointsIsVisible = true;

            // Payment options come from the parent, which receives the entity's
            // UpdateConfirmSubscription callback.
            entity.PaymentWayList = ((QRConfirmSubscriptionPageViewModel)parenVm).GetPaymentWayInfo(entity.UpdateConfirmSubscription);
        }

        /// <summary>
        /// Builds a displayable route from one reservation's train sections, with seat rows and
        /// fare details for each section.
        /// </summary>
        private RouteEntity CreateRouteData(NADtilReservation routeInfo, bool isHasFukuro)
        {
            var scrStt = localDataStore.GetDataStore<DtaScrStt>();

            var route = new RouteEntity();

            // '1' gives the outbound label; '2' and any other value fall through to the return
            // label.
            switch (routeInfo.OfukuKbn)
            {
                case "1":
                    route.OutboundOrInboundText = "行きの列車";
                    break;
                case "2":
                default:
                    route.OutboundOrInboundText = "帰りの列車";
                    break;
            }

            if (isHasFukuro)
            {
                route.OutboundOrInboundTextIsVisiable = true;
            }
            else
            {
                route.OutboundOrInboundTextIsVisiable = false;
            }
            // The first 8 characters of DateTimeOfUse are passed to the parent as the ride date.
            route.RideDate = ((QRConfirmSubscriptionPageViewModel)parenVm).ConvertToRideDateText(routeInfo.DateTimeOfUse.Substring(0, 8));
            route.DepartureDateTime = Functions.StringToDateTime(routeInfo.DateTimeOfUse);
            route.ArrivalDateTime = Functions.StringToDateTime(routeInfo.DateTimeOfArrival);
            route.TimeRequired = routeInfo.TimeRequired ?? 0;
            route.ChangeCnt = routeInfo.ChangeCnt ?? 0;
            // Divided by 10 as a decimal, so 1234 becomes 123.4; null becomes 0.
            route.EkTei = routeInfo.EkTei == null ? 0 : (decimal)routeInfo.EkTei / 10;
            route.AdultCnt = routeInfo.NumOfPassengers.AdultCnt;
            route.ChildCnt = routeInfo.NumOfPassengers.ChildCnt;
            route.SectionList = new ObservableCollection<SectionEntity>();

            foreach (var sectionInfo in routeInfo.Sections)
            {
                var returnData = new SectionEntity()
                {
                    TrainName = sectionInfo.TrainMei,
                    TrainTypeName = sectionInfo.ReshaSbtKanji,
                    KippuKbn = sectionInfo.KippuKbn,
                };
                // KippuKbn codes '2', '3' and '4' are replaced by a display label, and KippuName
                // is read from app settings. Any other code stays as the raw value with no
                // KippuName.
                if (sectionInfo.KippuKbn == "2")
                {
                    returnData.KippuKbn = "新幹線eチケット";
                    if (sectionInfo.Facility.SetsubiSbt == "9")
                    {
                        returnData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedETicket");
                    }
                    else
                    {
                        returnData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedETicket");
                    }
                }
                else if (sectionInfo.KippuKbn == "3")
                {
                    returnData.KippuKbn = "在来線チケットレス";
                    returnData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindTicketless");
                }
                else if(sectionInfo.KippuKbn == "4")
                {
                    returnData.KippuKbn = "Ｑチケ";
                    // For '4', TrainIcon '1' picks the reserved or unreserved name by SetsubiSbt,
                    // and '2' picks the conventional-line name. Any other TrainIcon leaves
                    // KippuName unset.
                    if (sectionInfo.TrainIcon == "1" && sectionInfo.Facility.SetsubiSbt == "9")
                    {
                        returnData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedQRTicket");
                    }
                    else if (sectionInfo.TrainIcon == "1" && sectionInfo.Facility.SetsubiSbt != "9")
                    {
                        returnData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedQRTicket");
                    }
                    else if (sectionInfo.TrainIcon == "2")
                    {
                        returnData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindQRConventionalTicket");
                    }
                }
                returnData.DepartEkiName = sectionInfo.DepartEki;
                returnData.DepartEkiCode = sectionInfo.JekiCd;
                returnData.ArrivalEkiName = sectionInfo.ArrivalEki;
                returnData.ArrivalEkiCode = sectionInfo.KekiCd;
                returnData.DeraptDateTime = Functions.StringToDateTime(sectionInfo.DateTimeOfUse);
                returnData.ArrivalDateTime = Functions.StringToDateTime(sectionInfo.DateTimeOfArrival);
                returnData.ArrowOrVectorImage = "arrow_forward.png";
                var tmpFacilityIconFileEx = new Functions.ResultFacilityIconFileNameAndTextName(sectionInfo.Facility.SetsubiSbt, sectionInfo.Facility.GcSkbt, sectionInfo.Facility.KosituFutai);
                // SetsubiSbt '9' yields one facility row without a seat number; otherwise there is
                // one row per seat.
                if (sectionInfo.Facility.SetsubiSbt == "9")
                {
                    returnData.SeatList = new ObservableCollection<SeatNumberEntity>
                    {
                        new SeatNumberEntity()
                        {
                            IsVisibleBorder = false,
                            FacilityIcon = tmpFacilityIconFileEx.IconFileName,
                            FacilityTitle = tmpFacilityIconFileEx.TextName,
                            FacilityComment = tmpFacilityIconFileEx.SubText,
                            IsVisibleSeatNo = false,

                        }
                    };
                }
                else
                {
                    returnData.SeatList = new ObservableCollection<SeatNumberEntity>();
                    foreach (var sheet in sectionInfo.Seats)
                    {
                        // IsVisibleBorder reads the count before Add, so only the first seat has
                        // no border. Three seats give false, true, true.
                        var resultSeat = new SeatNumberEntity()
                        {
                            IsVisibleBorder = returnData.SeatList.Count > 0,
                            FacilityIcon = tmpFacilityIconFileEx.IconFileName,
                            FacilityTitle = tmpFacilityIconFileEx.TextName,
                            FacilityComment = tmpFacilityIconFileEx.SubText,
                            IsVisibleSeatNo = true,
                            IncreasedIsVisiable = sectionInfo.ZoHyoji == "1",
                            GoshaNo = sheet.GsNo,
                            BlockNo = sheet.BlockNo,
                            Retsu = sheet.Retsu,
                        };
                        returnData.SeatList.Add(resultSeat);
                    }
                }
                // The detail area is hidden when both RosenNo and RosenNoS differ from RosenNoE.
                // With sections having RosenNoS 1 and RosenNoE 2, only the section with RosenNo 2
                // shows it.
                if (sectionInfo.RosenNoS != sectionInfo.RosenNoE && sectionInfo.RosenNo != sectionInfo.RosenNoE)
                {
                    returnData.IsVisibleDetailArea = false;
                }
                else
                {
                    returnData.IsVisibleDetailArea = true;
                    // Its fare details cover every section of the reservation whose
                    // RosenNoS..RosenNoE range contains this section's RosenNo.
                    var list = routeInfo.Sections.Where(x => x.RosenNoS <= sectionInfo.RosenNo && sectionInfo.RosenNo <= x.RosenNoE);
                    returnData.DetailList = CreateCreditAdvanceReceptionDetailList(list, routeInfo.KiboNo, routeInfo.OfukuKbn, route.AdultCnt, route.ChildCnt);
                    returnData.DetailTitle = ((QRConfirmSubscriptionPageViewModel)parenVm).GetDetailTitle(returnData.DetailList);
                    // Shares the view model's command, so tapping the detail header runs
                    // ExpandDetailPointClicked with this section.
                    returnData.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
                }
                route.SectionList.Add(returnData);
            }
            return route;
        }

        /// <summary>
        /// Sets the same route header fields as CreateRouteData, but with no sections and with the
        /// outbound/return label hidden.
        /// </summary>
        private RouteEntity CreateQrRouteData(NADtilReservation routeInfo)
        {
            var route = new RouteEntity();
            route.OutboundOrInboundTextIsVisiable = false;
            route.RideDate = ((QRConfirmSubscriptionPageViewModel)parenVm).ConvertToRideDateText(routeInfo.DateTimeOfUse.Substring(0, 8));
            route.DepartureDateTime = Functions.StringToDateTime(routeInfo.DateTimeOfUse);
            route.ArrivalDateTime = Functions.StringToDateTime(routeInfo.DateTimeOfArrival);
            route.TimeRequired = routeInfo.TimeRequired ?? 0;
            route.ChangeCnt = routeInfo.ChangeCnt ?? 0;
            route.EkTei = routeInfo.EkTei == null ? 0 : (decimal)routeInfo.EkTei / 10;
            route.AdultCnt = routeInfo.NumOfPassengers.AdultCnt;
            route.ChildCnt = routeInfo.NumOfPassengers.ChildCnt;
            return route;
        }

        /// <summary>
        /// Replaces the route's section list with one ticket section, built from the reservation's
        /// ticket with the largest route-number difference, and returns the same route.
        /// </summary>
        private RouteEntity CreateQrSectionData(NADtilReservation routeInfo, RouteEntity routeEntity)
        {
            routeEntity.SectionList = new ObservableCollection<SectionEntity>();
            var resultGetLargestDiffRosenNoTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);
            // Station names come from the ticket, while station codes come from the reservation.
            var seeionEntity = new SectionEntity
            {
                IsQrTicket = true,
                TrainName = "乗車券",
                KippuKbn = "Ｑチケ",
                KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindBasicFareTicket"),
                DepartEkiName = resultGetLargestDiffRosenNoTicket.DepartEki,
                DepartEkiCode = routeInfo.DepartEkiCd,
                ArrivalEkiName = resultGetLargestDiffRosenNoTicket.ArrivalEki,
                ArrivalEkiCode = routeInfo.ArrivalEkiCd,
            };
            DateTime validFrom = Functions.StringToDateTime(resultGetLargestDiffRosenNoTicket.ValidFrom);
            DateTime validTo = Functions.StringToDateTime(resultGetLargestDiffRosenNoTicket.ValidTo);
            // Validity times are cut to the date, dropping hour and minute.
            seeionEntity.TicketPeriodStartDateTime = new DateTime(validFrom.Year, validFrom.Month, validFrom.Day);
            seeionEntity.TicketPeriodEndDateTime = new DateTime(validTo.Year, validTo.Month, validTo.Day);

            // JoushaKenSbt '2' shows the round-trip image; any other value shows the one-way
            // arrow.
            if (resultGetLargestDiffRosenNoTicket.JoushaKenSbt == "2")
            {
                seeionEntity.ArrowOrVectorImage = "round_trip_vector.png";
            }
            else
            {
                seeionEntity.ArrowOrVectorImage = "arrow_forward.png";
            }

            seeionEntity.IsVisibleDetailArea = true;
            // Passing the ticket with a null section list makes the detail list use the ticket's
            // own prices and points.
            seeionEntity.DetailList = CreateCreditAdvanceReceptionDetailList(null, routeInfo.KiboNo, routeInfo.OfukuKbn, routeEntity.AdultCnt, routeEntity.ChildCnt, resultGetLargestDiffRosenNoTicket);
            seeionEntity.DetailTitle = ((QRConfirmSubscriptionPageViewModel)parenVm).GetDetailTitle(seeionEntity.DetailList);
            seeionEntity.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
            routeEntity.SectionList.Add(seeionEntity);
            return routeEntity;
        }

        /// <summary>
        /// Builds fare and bonus point rows through the parent's AddDetailEntityData. With a
        /// ticket, it adds one amount row from the ticket's prices and points. Without one,
        /// sectionList must be non-null and non-empty, because it is summed and queried.
        /// </summary>
        private ObservableCollection<DiscountDetailEntity> CreateCreditAdvanceReceptionDetailList(IEnumerable<NADtilSection> sectionList, int kiboNo, string ofukuKbn, int adultCnt, int childCnt, NADtilTicket ticket = null)
        {
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var discountDetailList = new ObservableCollection<DiscountDetailEntity>();
            var ispointError = dtaNadtil.PointSyutokuJyoutai == "2";
            if (ticket != null)
            {
                ((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(discountDetailList, QRConfirmSubscriptionPageViewModel.DetailType.Amount, ticket.Price.AdultKin, ticket.Price.ChildKin, adultCnt, childCnt, ticket.UntinWaribikiMei, ispointError, ticket.GetPoint.GetpAdult, ticket.GetPoint.GetpChild);
            }
            else
            {
                var summaryDataByNADtilSection = GetSummaryAmountDataByNADtilSection(sectionList);
                var summaryPrice = summaryDataByNADtilSection.Item1;
                var summaryPoint = summaryDataByNADtilSection.Item2;
                var wbsbt = summaryDataByNADtilSection.Item3;
                var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                // When ReservationKbn is '1' and no section has KippuKbn '4', fares of
                // JoryoIttaiFlg tickets ending at the highest RosenNo are added. For example,
                // section adult fares of 3000 plus such a ticket at 2000 give 5000.
                if (dtaScrStt.ReservationKbn == "1" && !sectionList.Any(x => x.KippuKbn == "4"))
                {
                    var ticketPrice = new NADtilRyokin() { AdultKin = 0, ChildKin = 0 };
                    var tickets = GetTicketListByDtaNadtil(kiboNo, ofukuKbn, sectionList.Max(x => x.RosenNo));
                    // A null ticket list leaves the added fare at zero.
                    if (tickets != null)
                    {
                        tickets.ToList()
                            .ForEach(x => {
                                if (x.JoryoIttaiFlg)
                                {
                                    ticketPrice.AdultKin += x.Price.AdultKin;
                                    ticketPrice.ChildKin += x.Price.ChildKin;
                                }
                            });
                    }

                    ((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(discountDetailList, QRConfirmSubscriptionPageViewModel.DetailType.Amount, summaryPrice.AdultKin + ticketPrice.AdultKin, summaryPrice.ChildKin + ticketPrice.ChildKin, adultCnt, childCnt, wbsbt, ispointError, summaryPoint.GetpAdult, summaryPoint.GetpChild);
                }
                else
                {
                    ((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(discountDetailList, QRConfirmSubscriptionPageViewModel.DetailType.Amount, summaryPrice.AdultKin, summaryPrice.ChildKin, adultCnt, childCnt, wbsbt, ispointError, summaryPoint.GetpAdult, summaryPoint.GetpChild);
                }

                //索引券出力時は固定値にする
                if (!sectionList.Any(x => x.KippuKbn == "4"))
                {
                    foreach (var section in sectionList)
                    {
                        // Bonus point rows come from records matching kiboNo, ofukuKbn and the
                        // section's PnrNo. None are added when point acquisition failed (status
                        // '2').
                        var resultBonusPoints = dtaNadtil.BonusPoints?.Where(x => x.KiboNo == kiboNo && x.OfukuKbn == ofukuKbn && x.PnrNo == section.PnrNo);
                        if (resultBonusPoints != null && !ispointError)
                        {
                            foreach (var bonusPoints in resultBonusPoints)
                            {
                                ((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(discountDetailList, QRConfirmSubscriptionPageViewModel.DetailType.BonusPoint, bonusPoints.AdbPoint, bonusPoints.ChbPoint, adultCnt, childCnt, bonusPoints.BpMei, ispointError);
                            }
                        }
                    }
                }
            }

            return discountDetailList;
        }



        /// <summary>
        /// Returns a lazy filter over the tickets of the first reservation matching kiboNo and
        /// ofukuKbn, keeping those whose RosenNoE equals rosenNo. First throws when no reservation
        /// matches, and null is returned when that reservation has no tickets.
        /// </summary>
        private IEnumerable<NADtilTicket> GetTicketListByDtaNadtil(int kiboNo, string ofukuKbn, int rosenNo)
        {
            var dtaNadtartil = localDataStore.GetDataStore<DtaNadtil>();

            var tickets = dtaNadtartil.Reservations.First(r => r.KiboNo == kiboNo && r.OfukuKbn == ofukuKbn).Tickets;
            if (tickets == null)
            {
                return null;
            }
            var resultWhere = tickets.Where(jt => jt.RosenNoE == rosenNo);
            return resultWhere;
        }

        /// <summary>
        /// sectionListの運賃と増し額をまとめる
        /// </summary>
        /// <param name="sectionList"></param>
        /// <returns></returns>
        private (NADtilRyokin, NADtilGetPoint, string) GetSummaryAmountDataByNADtilSection(IEnumerable<NADtilSection> sectionList)
        {
            // Totals start at zero and each section adds its fares and points. Two sections with
            // adult fares 1000 and 1500 give 2500.
            var summaryPrice = new NADtilRyokin() { AdultKin = 0, ChildKin = 0 };
            var summaryPoint = new NADtilGetPoint() { GetpAdult = 0, GetpChild = 0 };
            foreach (var section in sectionList)
            {
                summaryPrice.AdultKin += section.Price.AdultKin;
                summaryPrice.ChildKin += section.Price.ChildKin;
                summaryPoint.GetpAdult += section.GetPoint.GetpAdult;
                summaryPoint.GetpChild += section.GetPoint.GetpChild;
            }

            // The discount name comes from the first section only, and an empty list makes First
            // throw.
            return (summaryPrice, summaryPoint, sectionList.First().WbSbt);
        }
    }
}
