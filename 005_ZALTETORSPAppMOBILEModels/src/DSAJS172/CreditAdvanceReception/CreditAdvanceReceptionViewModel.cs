/*
 * Builds and drives a credit advance-reservation reception screen. It turns the locally stored
 * DtaNadtil reservations into one tab per KiboNo, each with QR-ticket and train routes, fare and
 * bonus detail rows and payment totals. The user can switch tabs, open or close a section's detail
 * area, go back, or confirm the application. Much of the work goes through parenVm cast to
 * QRConfirmSubscriptionPageViewModel, which supplies payment methods, detail rows, data mappings
 * and the choice of completion screen. Confirming backs up the local data store and clears the
 * backup whenever a check or the user stops the flow. It then shows an optional heads-up dialog,
 * maps the data and navigates to one of two completion screens.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub.SubFunction;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CreditAdvanceReception
{
    /// <summary>
    /// クレジット先取り予約受付画面
    /// </summary>
    public class CreditAdvanceReceptionViewModel : BusinessViewModel
    {
        #region プロパティ

        /// <summary>
        /// Backing field for the display entity. Replacing the whole entity raises change
        /// notification, but the hope-tab handlers change properties on the existing instance
        /// instead of replacing it.
        /// </summary>
        private CreditAdvanceReceptionEntity _creditAdvanceReceptionEntity;
        /// <summary>
        /// クレジット先取り予約受付用エンティティ
        /// </summary>
        public CreditAdvanceReceptionEntity CreditAdvanceReceptionEntity
        {
            get => _creditAdvanceReceptionEntity;
            set { _creditAdvanceReceptionEntity = value; OnPropertyChanged(nameof(CreditAdvanceReceptionEntity)); }
        }

        /// <summary>
        /// イベント用
        /// </summary>
        private SectionEntity _btnExpandDetailPointParamSectionEntity;

        /// <summary>
        /// 「運賃、ボーナスポイント詳細エリア開閉」押下時のコマンド
        /// </summary>
        public ICommand ExpandDetailPointAreaCommand { get; private set; }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// クレジット先取り予約受付画面にて
        /// </summary>
        public CreditAdvanceReceptionViewModel(INavigationService navigationService) : base(navigationService)
        {
            // Screen identifier of this view model, set on the base class before any command is
            // registered.
            base.ViewModelScreenId = "DSAJS172-006";

            // Every SectionEntity built by CreateRouteData and CreateQrSectionData receives this
            // same command instance, so every detail toggle comes through ExpandDetailPointClicked
            // with the section as its parameter.
            ExpandDetailPointAreaCommand = new Command<SectionEntity>((sec) => ExpandDetailPointClicked(sec));

            // The key must equal the name that ExpandDetailPointClicked passes to
            // ViewModelSelfEvent, or the toggle never runs. Unlike the buttons below, this process
            // is registered directly and is not wrapped by ExecButtonFunction.
            AddCommandFunctionTableBtn(nameof(ExpandDetailPointClicked), ExpandDetailPointProcess);
            // The button handlers are registered under their own method names and wrapped by
            // ExecButtonFunction. The three hope tabs differ only in the index they select.
            AddCommandFunctionTableBtn(nameof(HopeTab1Clicked), ExecButtonFunction(HopeTab1Clicked));
            AddCommandFunctionTableBtn(nameof(HopeTab2Clicked), ExecButtonFunction(HopeTab2Clicked));
            AddCommandFunctionTableBtn(nameof(HopeTab3Clicked), ExecButtonFunction(HopeTab3Clicked));
            AddCommandFunctionTableBtn(nameof(BackPreviousScreenClicked), ExecButtonFunction(BackPreviousScreenClicked));
            AddCommandFunctionTableBtn(nameof(ConfirmApplicationClicked), ExecButtonFunction(ConfirmApplicationClicked));
        }
        #endregion

        #region 動作制御
        /// <summary>
        ///  画面の起動処理を行います
        /// </summary>
        /// <param name="navigationData"></param>
        /// <returns></returns>
        public override Task InitializeAsync(object navigationData)
        {
            //Pageのデータ自動処理
            CreditAdvanceReceptionEntity creditAdvanceReceptionEntity = new CreditAdvanceReceptionEntity();
            // The new entity is fully filled before it is assigned, so the property-change
            // notification fires once, with complete data. ItemTransferToView throws if DtaNadtil
            // holds no reservation with a nonzero KiboNo, because it indexes
            // ConfirmSubscriptionList[0].
            ItemTransferToView(creditAdvanceReceptionEntity);
            //取得したデータをEntityに設定
            CreditAdvanceReceptionEntity = creditAdvanceReceptionEntity;
            // サーバー通信処理が成功だった場合に成功したと伝えるメソッド
            parenVm.InitializeCommunicationCompleted(false);
            // parenVm is told that initialization finished before the base initialization runs.
            return base.InitializeAsync(navigationData);
        }
        #endregion

        #region 画面遷移
        /// <summary>
        /// 予約完了画面へ遷移
        /// </summary>
        private async Task NavigateTo113()
        {
            // Used when parenVm.IsNavigateTo113 returns true after confirmation. The operation log
            // is written with "DSAJS113" just before this call.
            await navigationService.NavigateChangeModalViewAsync<ReservationCompletePageViewModel>();
        }

        /// <summary>
        /// QR予約完了画面へ遷移
        /// </summary>
        private async Task NavigateTo173()
        {
            // The alternative destination when IsNavigateTo113 is false, logged as "DSAJS173".
            await navigationService.NavigateChangeModalViewAsync<QRReservationCompletePageViewModel>();
        }

        /// <summary>
        /// 前の画面へ戻る
        /// </summary>
        private async Task NavigateTo201()
        {
            // The tab page is switched to index 3 first, and then the modal stack is popped back
            // to its root.
            navigationService.TabPageMove(3);
            await navigationService.PopToRootModalAsync();
        }
        #endregion

        #region ボタン押下処理

        /// <summary>
        /// 「第1希望」タブ押下時
        /// </summary>
        private async Task HopeTab1Clicked() => await HopeTab1Process();
        /// <summary>
        /// The tab number and the list index are tied: tab 1 selects index 0. The indexer throws
        /// ArgumentOutOfRangeException if no preference group was built.
        /// </summary>
        private async Task HopeTab1Process()
        {
            CreditAdvanceReceptionEntity.SelectedHopeTabNo = 1;
            CreditAdvanceReceptionEntity.SelectedConfirmSubscription = CreditAdvanceReceptionEntity.ConfirmSubscriptionList[0];
            await Task.CompletedTask;
        }

        /// <summary>
        /// 「第2希望」タブ押下時
        /// </summary>
        private async Task HopeTab2Clicked() => await HopeTab2Process();
        /// <summary>
        /// Tab 2 selects index 1, so at least two KiboNo groups must exist in
        /// DtaNadtil.Reservations; otherwise the indexer throws.
        /// </summary>
        private async Task HopeTab2Process()
        {
            CreditAdvanceReceptionEntity.SelectedHopeTabNo = 2;
            CreditAdvanceReceptionEntity.SelectedConfirmSubscription = CreditAdvanceReceptionEntity.ConfirmSubscriptionList[1];
            await Task.CompletedTask;
        }

        /// <summary>
        /// 「第3希望」タブ押下時
        /// </summary>
        private async Task HopeTab3Clicked()
        {
            await HopeTab3Process();
        }

        /// <summary>
        /// Tab 3 selects index 2 and needs at least three KiboNo groups.
        /// </summary>
        private async Task HopeTab3Process()
        {
            CreditAdvanceReceptionEntity.SelectedHopeTabNo = 3;
            CreditAdvanceReceptionEntity.SelectedConfirmSubscription = CreditAdvanceReceptionEntity.ConfirmSubscriptionList[2];
            await Task.CompletedTask;
        }

        /// <summary>
        /// 「運賃、ボーナスポイント詳細エリア開閉」ボタン押下時
        /// </summary>
        private void ExpandDetailPointClicked(SectionEntity sec)
        {
            // The section is kept in a field because the event raised by name carries no
            // parameter. ExpandDetailPointProcess reads the section from here once the command
            // table dispatches the event.
            _btnExpandDetailPointParamSectionEntity = sec;
            base.ViewModelSelfEvent(nameof(ExpandDetailPointClicked));
        }

        public async Task ExpandDetailPointProcess()
        {
            // Precondition: ExpandDetailPointClicked must have stored a section first. The flag is
            // flipped, and the field is then reset to null so that a later event cannot toggle a
            // stale section.
            _btnExpandDetailPointParamSectionEntity.IsExpandDetailArea = !_btnExpandDetailPointParamSectionEntity.IsExpandDetailArea;
            _btnExpandDetailPointParamSectionEntity = null;
            await Task.CompletedTask;
        }


        /// <summary>
        /// 「前の画面に戻る」ボタン押下時
        /// </summary>
        private async Task BackPreviousScreenClicked() => await BackPreviousScreenProcess();
        /// <summary>
        /// Before leaving, the operation log and screen state are mapped on parenVm, and only then
        /// does navigation return to the previous screen.
        /// </summary>
        private async Task BackPreviousScreenProcess()
        {
            //サーバー送信データ準備
            // 画面バリュー・データマッピング
            ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog10();
            // 画面バリュー・データマッピング
            ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaScrStt11();

            //Qチケ券面WEB画面に戻る処理
            await NavigateTo201();
        }

        /// <summary>
        /// 「申込確定」ボタン押下時
        /// </summary>
        private async Task ConfirmApplicationClicked() => await ConfirmApplicationProcess();
        private async Task ConfirmApplicationProcess()
        {
            // A backup is taken before any check. Every exit that stops the confirmation (input
            // error, consistency error, user declining, deletion detected) calls BackUpDataClear
            // on it.
            localDataStore.BackupDataStore();

            #region 必須項目のチェック
            // InputErrorCheck on parenVm receives the payment-method list and returns true when
            // something is missing; the flow then stops without a message from this method.
            if (((QRConfirmSubscriptionPageViewModel)parenVm).InputErrorCheck(CreditAdvanceReceptionEntity.PaymentWayList))
            {
                localDataStore.BackUpDataClear();
                return;
            }
            #endregion

            #region 不整合のチェック
            // This runs only after the input check passes. IsConsistencyError uses First on the
            // checked payment method, so at least one entry must have IsChecked set.
            if (IsConsistencyError())
            {
                localDataStore.BackUpDataClear();
                //不整合エラー[018095] エラー表示（ポップアップ）  
                var commentSetting = localDataStore.GetDataStore<CommentSetting>();
                // The message text is taken from CommentSetting by comment ID rather than written
                // in code.
                var popupMessage = commentSetting.GetCommentStore("018095");
                await ShowDisplayAlert(popupMessage, "OK");
                return;
            }
            #endregion

            #region 注意事項の表示
            // An empty heads-up string means no condition applied, so the flow continues at once
            // without a dialog.
            var headsUp = GetHeadsUp();
            if (string.IsNullOrEmpty(headsUp))
            {
                NextConfirmContentProcess();
                return;
            }

            // The left "いいえ" button calls StopConfirmContentProcess and the right "はい" button
            // calls NextConfirmContentProcess. The async void method is passed as an Action, so
            // the rest of the flow runs from the dialog callback.
            await ShowDisplayAlertLeftAlignment("ご注意事項", headsUp, "いいえ", "はい", StopConfirmContentProcess, NextConfirmContentProcess);
            #endregion
        }

        /// <summary>
        /// 確認内容を次の処理に進むを止める
        /// </summary>
        private void StopConfirmContentProcess()
        {
            // The user declined the notes, so only the backup is cleared and nothing is mapped or
            // navigated.
            localDataStore.BackUpDataClear();
        }

        /// <summary>
        /// 確認内容を次の処理に進む
        /// </summary>
        private async void NextConfirmContentProcess()
        {
            #region 削除確認のチェック
            // CheckDeleteTable returning true stops the confirmation. The 018169 comment text is
            // shown with a button that returns to the home screen.
            if (((QRConfirmSubscriptionPageViewModel)parenVm).CheckDeleteTable())
            {
                localDataStore.BackUpDataClear();

                string? errStr = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018169");
                await AfteConfirmationReturnToHOMEDialogDisplay(errStr, string.Empty, "ホーム画面に戻る", 1);
                return;
            }
            #endregion

            ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaScrStt7();
            // The first checked payment method supplies the card number and security code to the
            // payment mapping. The three mappings run in this order before the destination is
            // chosen.
            var paymentWay = CreditAdvanceReceptionEntity.PaymentWayList?.FirstOrDefault(x => x.IsChecked == true);
            ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaPYDtil4(paymentWay?.CreditNo, paymentWay.SecurityCode);
            ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaQrticketdeviceinfo();


            // parenVm decides the completion screen. The operation log records the chosen screen
            // ID before the navigation call.
            if (((QRConfirmSubscriptionPageViewModel)parenVm).IsNavigateTo113())
            {
                ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog7("DSAJS113");
                await NavigateTo113();
            }
            else
            {
                ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog7("DSAJS173");
                await NavigateTo173();
            }

        }
        #endregion

        #region 不整合チェック
        /// <summary>
        /// 不整合の判定
        /// </summary>
        /// <returns></returns>
        private bool IsConsistencyError()
        {
            // An error is reported only when BusinessKbn is "2" and ReservationKbn is "1" or "2",
            // and the checked payment's CreditNo equals the CardToken of any stored payment. For
            // example, CreditNo "A" against Payments with CardToken "A" returns true. Every other
            // combination returns false.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (dtaScrStt.BusinessKbn == "2")
            {
                if (dtaScrStt.ReservationKbn == "1" || dtaScrStt.ReservationKbn == "2")
                {
                    var creditNumber = CreditAdvanceReceptionEntity.PaymentWayList.First(x => x.IsChecked).CreditNo;
                    if (localDataStore.GetDataStore<DtaNadtil>().Payments.Any(x => x.CardToken == creditNumber))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region 注意事項
        /// <summary>
        /// 注意事項の判定
        /// </summary>
        /// <returns></returns>
        private string GetHeadsUp()
        {
            // Comment IDs are collected in a fixed order, and that order becomes the line order of
            // the dialog text.
            var commentIdList = new List<string>();
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // 018005 is added only when both ReservationKbn and BusinessKbn are "1".
            if ((dtaScrStt.ReservationKbn == "1") && (dtaScrStt.BusinessKbn == "1"))
            {
                commentIdList.Add("018005");
            }

            // This condition is the same one used for 018003 and 018004: BusinessKbn "1", or
            // BusinessKbn "2" with JoshahenkoKbn "1".
            if ((dtaScrStt.BusinessKbn == "2" && dtaScrStt.JoshahenkoKbn == "1") || (dtaScrStt.BusinessKbn == "1"))
            {
                // When RouteInfos is null, the null-conditional chain yields a null int? and "null
                // > 0" is false, so the ID is skipped; a null ExTickets behaves the same way for
                // its route. The ID is added if any route has a ticket with HakkenKbn "2".
                if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.HakkenKbn == "2").Count() > 0).Count() > 0)
                {
                    commentIdList.Add("018002");
                }
            }

            // The block is entered whenever ReservationKbn is not "1", or when it is "1" and some
            // route holds a ticket with HakkenKbn "4".
            if (dtaScrStt.ReservationKbn != "1" ||
                (dtaScrStt.ReservationKbn == "1" &&
                localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.HakkenKbn == "4").Count() > 0).Count() > 0
                ))
            {
                // 020001 depends only on BusinessKbn "1" inside this block.
                if (dtaScrStt.BusinessKbn == "1") commentIdList.Add("020001");

                // Only the first route of the first preference is counted. For example, AdultCnt 1
                // + ChildCnt 1 = 2 meets ">= 2" and adds 020002. First() throws if that RouteList
                // is empty.
                if (dtaScrStt.BusinessKbn == "1" && CreditAdvanceReceptionEntity.ConfirmSubscriptionList[0].RouteList.First().AdultCnt + CreditAdvanceReceptionEntity.ConfirmSubscriptionList[0].RouteList.First().ChildCnt >= 2)
                {
                    commentIdList.Add("020002");
                }

                if (dtaScrStt.BusinessKbn == "1")
                {
                    // The flag stops all three loops once found: the inner break leaves the
                    // section loop, and the checks at the top of the route and preference loops
                    // leave the outer loops.
                    var isHasQrTicket = false;
                    foreach (var confirm in CreditAdvanceReceptionEntity.ConfirmSubscriptionList)
                    {
                        if (isHasQrTicket) break;
                        // Preferences with a null or empty RouteList are skipped, as are routes
                        // with a null SectionList, for example a round-trip QR route whose
                        // sections were moved.
                        if (confirm?.RouteList == null || confirm.RouteList.Count() <= 0) continue;
                        foreach (var route in confirm.RouteList)
                        {
                            if (isHasQrTicket) break;
                            if (route.SectionList == null) continue;
                            foreach (var section in route.SectionList)
                            {
                                // Find returns null for an unknown station code, so
                                // "dep?.Ekflself" is null and the test is false. A match needs
                                // Ekflself "1" and Ekflautocheckin "0", at either the departure or
                                // the arrival station.
                                var dep = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.DepartEkiCode));
                                if (dep?.Ekflself == "1" && dep?.Ekflautocheckin == "0")
                                {
                                    isHasQrTicket = true;
                                    break;
                                }

                                var arr = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.ArrivalEkiCode));
                                if (arr?.Ekflself == "1" && arr?.Ekflautocheckin == "0")
                                {
                                    isHasQrTicket = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (isHasQrTicket)
                    {
                        commentIdList.Add("020003");
                    }
                }

                // The BusinessKbn "2" counterpart of the 020002 check, with the same first-route
                // passenger sum and the same ">= 2" threshold.
                if (dtaScrStt.BusinessKbn == "2" && CreditAdvanceReceptionEntity.ConfirmSubscriptionList[0].RouteList.First().AdultCnt + CreditAdvanceReceptionEntity.ConfirmSubscriptionList[0].RouteList.First().ChildCnt >= 2)
                {
                    commentIdList.Add("020004");
                }

                // Any non-empty AdditionalTicketsFlg value adds 020005; its content is not
                // inspected.
                if (!string.IsNullOrEmpty(dtaScrStt.AdditionalTicketsFlg))
                {
                    commentIdList.Add("020005");
                }
            }

            if ((dtaScrStt.BusinessKbn == "2" && dtaScrStt.JoshahenkoKbn == "1") || (dtaScrStt.BusinessKbn == "1"))
            {
                // The same null-tolerant chain as for 018002, but matching RyoKiwariKbn "3".
                if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.RyoKiwariKbn == "3").Count() > 0).Count() > 0)
                {
                    commentIdList.Add("018003");
                }
            }

            if (
                (dtaScrStt.BusinessKbn == "2" && dtaScrStt.JoshahenkoKbn == "1") || (dtaScrStt.BusinessKbn == "1"))
            {
                // The same check with RyoKiwariKbn "4".
                if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.RyoKiwariKbn == "4").Count() > 0).Count() > 0)
                {
                    commentIdList.Add("018004");
                }
            }

            // Each ID is resolved to its text and the texts are joined with NewLine. For example,
            // ["018005", "020001"] yields two lines. No IDs gives string.Empty, which the caller
            // treats as "no dialog".
            if (commentIdList.Any())
            {
                var commentSetting = localDataStore.GetDataStore<CommentSetting>();
                return string.Join(System.Environment.NewLine, commentIdList.Select(x => commentSetting.GetCommentStore(x)));
            }
            return string.Empty;
        }
        #endregion

        #region  データ表示
        /// <summary>
        /// 予約情報の表示
        /// </summary>
        /// <param name="entity"></param>
        private void ItemTransferToView(CreditAdvanceReceptionEntity entity)
        {
            #region ユーザの予約情報
            // Reservations with KiboNo 0 are excluded, and the groups are ordered by KiboNo. As a
            // result, list index i corresponds to hope tab i + 1; for example, KiboNo 1 and 2
            // become indices 0 and 1.
            entity.ConfirmSubscriptionList = new ObservableCollection<ConfirmSubscriptionDetailEntity>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // 区間毎にグループ化する
            foreach (var routeInfoData in dtaNadtil.Reservations.Where(x => x.KiboNo != 0).GroupBy(x => x.KiboNo).OrderBy(x => x.Key))
            {
                ConfirmSubscriptionDetailEntity confirmSubscriptionData = new ConfirmSubscriptionDetailEntity();
                // Each group needs a payment with the same KiboNo; First throws if there is none.
                // The same payment is used for the total and for the PaymentInfor values below.
                NADtilPayment payment = dtaNadtil.Payments.First(x => x.KiboNo == routeInfoData.Key);

                confirmSubscriptionData.TotalPurchaseAmount = payment.TotalKin;
                confirmSubscriptionData.ReservationDetails = Constant.str_Guidance_DSAJS112_5;
                confirmSubscriptionData.RouteList = new ObservableCollection<RouteEntity>();

                // Ordering by OfukuKbn as a string puts "1" before "2". Reservations without
                // tickets are skipped. A QR route is added when the ticket chosen by
                // GetLargestDiffRosenNoTicket has KippuKbn "4".
                foreach (var reservation in routeInfoData.OrderBy(x => x.OfukuKbn))
                {
                    if (reservation.Tickets == null) continue;
                    // 代表券取得
                    RouteEntity entity2 = null;
                    if (SubFunction.GetLargestDiffRosenNoTicket(reservation).KippuKbn == "4")
                    {
                        // 乗車券の情報取得
                        entity2 = CreateQrRouteData(reservation);
                        CreateQrSectionData(reservation, entity2);
                        confirmSubscriptionData.RouteList.Add(entity2);
                    }
                }

                // 往復QRの場合
                if (routeInfoData.FirstOrDefault().Tickets != null &&
                    SubFunction.GetLargestDiffRosenNoTicket(routeInfoData.FirstOrDefault()).KippuKbn == "4" &&
                    ((QRConfirmSubscriptionPageViewModel)parenVm).IsRoundtripQrTicketAdvanceReception(routeInfoData.FirstOrDefault().KiboNo))
                {
                    // For a round-trip QR, a second header route is built from the last
                    // reservation by OfukuKbn. The first route's sections move onto it, and the
                    // first route's SectionList is set to null. First() throws if no QR route was
                    // added above.
                    RouteEntity roundTripQR = CreateQrRouteData(routeInfoData.OrderBy(x => x.OfukuKbn).Last());
                    roundTripQR.SectionList = confirmSubscriptionData.RouteList.First().SectionList;
                    confirmSubscriptionData.RouteList.First().SectionList = null;
                    confirmSubscriptionData.RouteList.Add(roundTripQR);
                }

                // The outbound/inbound label is shown on train routes only when the group contains
                // an OfukuKbn "2" leg.
                var hasFukuro = routeInfoData.Any(x => x.OfukuKbn == "2");
                foreach (var reservation in routeInfoData.OrderBy(x => x.OfukuKbn))
                {
                    if (reservation.Sections != null && reservation.Sections.Length > 0)
                    {
                        // Train routes are appended after all QR routes, so QR routes always come
                        // first in RouteList. Reservations with null or empty Sections add no
                        // train route.
                        confirmSubscriptionData.RouteList.Add(CreateRouteData(reservation, hasFukuro));
                    }
                }

                // Passenger counts come from the group's first reservation, and amounts and points
                // from the group's payment. PointErrFlg is set when PointSyutokuJyoutai is "2".
                confirmSubscriptionData.PaymentInfor = new PaymentInforEntity
                {
                    AdultCount = routeInfoData.First().NumOfPassengers.AdultCnt,
                    ChildCount = routeInfoData.First().NumOfPassengers.ChildCnt,
                    TotalAmount = payment.TotalKin,
                    MaxPointsCanGet = payment.GetPointTotal,
                    BasicPoints = payment.GetPoint,
                    PointErrFlg = dtaNadtil.PointSyutokuJyoutai == "2"
                };

                // The check covers every reservation in DtaNadtil, not only this group. If none
                // has sections, BonusPoints keeps its default while its visibility is still set to
                // true below.
                if (dtaNadtil.Reservations.Any(x => x.Sections != null && x.Sections.Length > 0))
                {
                    confirmSubscriptionData.PaymentInfor.BonusPoints = payment.GetbPoint;
                }

                confirmSubscriptionData.PaymentInfor.BonusPointsIsVisible = true;
                entity.ConfirmSubscriptionList.Add(confirmSubscriptionData);
            }
            #endregion

            #region 支払い方法情報
            // The payment-method list is shared by all tabs and is built by parenVm. It later
            // feeds InputErrorCheck, IsConsistencyError and the payment mapping.
            entity.PaymentWayList = ((QRConfirmSubscriptionPageViewModel)parenVm).GetPaymentWayInfo(entity.UpdateConfirmSubscription);
            #endregion

            // The screen starts on tab 1; this mirrors HopeTab1Process.
            entity.SelectedHopeTabNo = 1;
            entity.SelectedConfirmSubscription = entity.ConfirmSubscriptionList[0];
        }



        #region 予約情報の表示
        /// <summary>
        /// 予約情報作成メソッド
        /// </summary>
        /// <param name="reservation"></param>
        /// <param name="isHasFukuro"></param>
        /// <returns></returns>
        private RouteEntity CreateRouteData(NADtilReservation reservation, bool isHasFukuro)
        {
            RouteEntity routeEntity = new RouteEntity();
            // OfukuKbn "1" is labelled outbound; any other value, including null, is labelled
            // return.
            if (reservation.OfukuKbn == "1")
                routeEntity.OutboundOrInboundText = "行きの列車";
            else
                routeEntity.OutboundOrInboundText = "帰りの列車";

            if (isHasFukuro)
                routeEntity.OutboundOrInboundTextIsVisiable = true;
            else
                routeEntity.OutboundOrInboundTextIsVisiable = false;

            // The first eight characters of DateTimeOfUse are formatted as the ride date;
            // Substring throws if the string is shorter.
            routeEntity.RideDate = ((QRConfirmSubscriptionPageViewModel)parenVm).ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0, 8));
            routeEntity.DepartureDateTime = Functions.StringToDateTime(reservation.DateTimeOfUse);
            routeEntity.ArrivalDateTime = Functions.StringToDateTime(reservation.DateTimeOfArrival);
            routeEntity.TimeRequired = reservation.TimeRequired ?? 0;
            routeEntity.ChangeCnt = reservation.ChangeCnt ?? 0;
            // EkTei is held in tenths: 1234 becomes 123.4, and null becomes 0. CreateQrRouteData
            // converts it the same way.
            routeEntity.EkTei = (decimal)(reservation.EkTei ?? 0) / 10;
            routeEntity.AdultCnt = reservation.NumOfPassengers.AdultCnt;
            routeEntity.ChildCnt = reservation.NumOfPassengers.ChildCnt;

            routeEntity.SectionList = new ObservableCollection<SectionEntity>();
            foreach (var sectionInfo in reservation.Sections)
            {
                SectionEntity sectionData = new SectionEntity
                {
                    IsQrTicket = false,
                    TrainName = sectionInfo.TrainMei,
                    TrainTypeName = sectionInfo.ReshaSbtKanji,
                };

                // KippuKbn values other than "2", "3" and "4" leave KippuKbn and KippuName unset.
                // Each label comes from an AppSettings key.
                if (sectionInfo.KippuKbn == "2")//新幹線eチケット
                {
                    sectionData.KippuKbn = "新幹線eチケット";
                    if (sectionInfo.Facility.SetsubiSbt == "9") //未指定
                    {
                        sectionData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedETicket");
                    }
                    else
                    {
                        sectionData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedETicket");
                    }
                }
                else if (sectionInfo.KippuKbn == "3") //在来線チケットレス
                {
                    sectionData.KippuKbn = "在来線チケットレス";
                    sectionData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindTicketless");
                }
                else if (sectionInfo.KippuKbn == "4") //Qチケ
                {
                    sectionData.KippuKbn = "Ｑチケ";
                    // For a QR ticket, TrainIcon "1" chooses the unreserved or reserved key
                    // depending on SetsubiSbt "9", and TrainIcon "2" chooses the conventional key.
                    // Any other TrainIcon leaves KippuName unset.
                    if (sectionInfo.TrainIcon == "1" && sectionInfo.Facility.SetsubiSbt == "9")
                    {
                        sectionData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedQRTicket");
                    }
                    else if (sectionInfo.TrainIcon == "1" && sectionInfo.Facility.SetsubiSbt != "9")
                    {
                        sectionData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedQRTicket");
                    }
                    else if (sectionInfo.TrainIcon == "2")
                    {
                        sectionData.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindQRConventionalTicket");
                    }
                }
                sectionData.DepartEkiName = sectionInfo.DepartEki;
                sectionData.DepartEkiCode = sectionInfo.JekiCd;
                sectionData.ArrivalEkiName = sectionInfo.ArrivalEki;
                sectionData.ArrivalEkiCode = sectionInfo.KekiCd;
                sectionData.DeraptDateTime = Functions.StringToDateTime(sectionInfo.DateTimeOfUse);
                sectionData.ArrivalDateTime = Functions.StringToDateTime(sectionInfo.DateTimeOfArrival);
                sectionData.ArrowOrVectorImage = "arrow_forward.png";

                // The facility icon and texts are computed once here and used by both seat-row
                // variants below.
                Functions.ResultFacilityIconFileNameAndTextName resultFacilityIconFileNameAndTextName =
                          new Functions.ResultFacilityIconFileNameAndTextName(
                              sectionInfo.Facility.SetsubiSbt,
                              sectionInfo.Facility.GcSkbt,
                              sectionInfo.Facility.KosituFutai
                              );
                // 未指定
                if (sectionInfo.Facility.SetsubiSbt == "9")
                {
                    // For SetsubiSbt "9" the single seat row hides the seat-assignment condition.
                    sectionData.SeatList = new ObservableCollection<SeatConditionsEntity> {
                                                                                                new SeatConditionsEntity
                                                                                                {
                                                                                                    IsVisibleBorder = false,   // 罫線
                                                                                                    FacilityIcon =resultFacilityIconFileNameAndTextName.IconFileName,//図柄コード1,2,3
                                                                                                    FacilityTitle = resultFacilityIconFileNameAndTextName.TextName, //またはコメント
                                                                                                    FacilityComment = resultFacilityIconFileNameAndTextName.SubText,
                                                                                                    IsVisibleSeatAssignCondition = false,
                                                                                                },
                                                                                           };
                }
                else
                {
                    // Reserved seats add the end/center text and the seat-condition text from the
                    // section itself.
                    SubFunction.ResultSeatAssignConditionText resultSeatAssignConditionText = new SubFunction.ResultSeatAssignConditionText(sectionInfo);
                    sectionData.SeatList = new ObservableCollection<SeatConditionsEntity> {
                                                                                        new SeatConditionsEntity
                                                                                        {
                                                                                            IsVisibleBorder = false,   // 罫線
                                                                                            FacilityIcon =resultFacilityIconFileNameAndTextName.IconFileName,//図柄コード1,2,3
                                                                                            FacilityTitle = resultFacilityIconFileNameAndTextName.TextName, //またはコメント
                                                                                            FacilityComment = resultFacilityIconFileNameAndTextName.SubText,
                                                                                            IsVisibleSeatAssignCondition = true,
                                                                                            EndOrCenterText =resultSeatAssignConditionText.EndOrCenterText,
                                                                                            SeatAssignConditionText =resultSeatAssignConditionText.SeatConditionsText,
                                                                                        }};
                }

                // The detail area is hidden only when RosenNo differs from RosenNoE and RosenNoS
                // also differs from RosenNoE. For example, a section with RosenNoS 1, RosenNoE 3
                // and RosenNo 2 is hidden, while RosenNo 3 is shown.
                if (sectionInfo.RosenNoS != sectionInfo.RosenNoE && sectionInfo.RosenNo != sectionInfo.RosenNoE)
                {
                    sectionData.IsVisibleDetailArea = false;
                }
                else
                {
                    sectionData.IsVisibleDetailArea = true;

                    // The fares of every section whose RosenNoS..RosenNoE range contains this
                    // RosenNo are combined. For example, three sections each spanning 1..3, seen
                    // from RosenNo 3, all fall into one detail list.
                    var targetSectionList = reservation.Sections.Where(x => x.RosenNoS <= sectionInfo.RosenNo && sectionInfo.RosenNo <= x.RosenNoE);

                    sectionData.DetailList = CreateCreditAdvanceReceptionDetailList(targetSectionList, reservation.KiboNo, reservation.OfukuKbn, routeEntity.AdultCnt, routeEntity.ChildCnt);
                    // The detail title is derived by parenVm from the rows just built, so it must
                    // come after DetailList.
                    sectionData.DetailTitle = ((QRConfirmSubscriptionPageViewModel)parenVm).GetDetailTitle(sectionData.DetailList);
                    sectionData.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
                }
                routeEntity.SectionList.Add(sectionData);
            }

            return routeEntity;
        }


        /// <summary>
        /// QR乗車券情報作成メソッド
        /// </summary>
        /// <param name="reservation"></param>
        /// <returns></returns>
        private RouteEntity CreateQrRouteData(NADtilReservation reservation)
        {
            // Builds only the route header, with the same conversions as CreateRouteData. The
            // label is always hidden and SectionList is left for the caller to fill.
            return new RouteEntity
            {
                OutboundOrInboundTextIsVisiable = false,
                RideDate = ((QRConfirmSubscriptionPageViewModel)parenVm).ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0, 8)),
                DepartureDateTime = Functions.StringToDateTime(reservation.DateTimeOfUse),
                ArrivalDateTime = Functions.StringToDateTime(reservation.DateTimeOfArrival),
                TimeRequired = reservation.TimeRequired ?? 0,
                ChangeCnt = reservation.ChangeCnt ?? 0,
                EkTei = (decimal)(reservation.EkTei ?? 0) / 10,
                AdultCnt = reservation.NumOfPassengers.AdultCnt,
                ChildCnt = reservation.NumOfPassengers.ChildCnt,
            };
        }
        #endregion

        #region QR乗車券の表示

        /// <summary>
        /// QR乗車券作成メソッド
        /// </summary>
        /// <param name="reservation"></param>
        /// <param name="routeEntity"></param>
        /// <returns></returns>
        private RouteEntity CreateQrSectionData(NADtilReservation reservation, RouteEntity routeEntity)
        {
            // A QR route gets exactly one section. Station names come from the representative
            // ticket, while station codes come from the reservation.
            routeEntity.SectionList = new ObservableCollection<SectionEntity>();
            var largestDiffRosenNoTicket = SubFunction.GetLargestDiffRosenNoTicket(reservation);

            SectionEntity sectionData = new SectionEntity
            {
                IsQrTicket = true,
                TrainName = "乗車券",
                KippuKbn = "Ｑチケ",
                KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindBasicFareTicket"),
                DepartEkiName = largestDiffRosenNoTicket.DepartEki,
                DepartEkiCode = reservation.DepartEkiCd,
                ArrivalEkiName = largestDiffRosenNoTicket.ArrivalEki,
                ArrivalEkiCode = reservation.ArrivalEkiCd
            };

            // 往復かどうか判定
            var isRoundtripQrTicket = ((QRConfirmSubscriptionPageViewModel)parenVm).IsRoundtripQrTicketAdvanceReception(reservation.KiboNo);

            // 有効開始、有効終了
            var validStringFrom = Functions.StringToDateTime(largestDiffRosenNoTicket.ValidFrom);
            var validStringTo = Functions.StringToDateTime(largestDiffRosenNoTicket.ValidTo);
            // The validity period keeps only year, month and day; the time of day from the
            // ticket's ValidFrom and ValidTo is dropped.
            sectionData.TicketPeriodStartDateTime = new DateTime(validStringFrom.Year, validStringFrom.Month, validStringFrom.Day);
            sectionData.TicketPeriodEndDateTime = new DateTime(validStringTo.Year, validStringTo.Month, validStringTo.Day);

            // Round-trip QR tickets are drawn with the round-trip image, and one-way tickets with
            // the plain arrow.
            if (isRoundtripQrTicket)
            {
                sectionData.ArrowOrVectorImage = "round_trip_vector.png";
            }
            else
            {
                sectionData.ArrowOrVectorImage = "arrow_forward.png";
            }

            sectionData.IsVisibleDetailArea = true;
            // Passing a null section list together with the ticket makes the detail builder take
            // the ticket branch, which never touches the section list.
            sectionData.DetailList = CreateCreditAdvanceReceptionDetailList(null, reservation.KiboNo, reservation.OfukuKbn, routeEntity.AdultCnt, routeEntity.ChildCnt, largestDiffRosenNoTicket);
            sectionData.DetailTitle = ((QRConfirmSubscriptionPageViewModel)parenVm).GetDetailTitle(sectionData.DetailList);
            sectionData.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
            routeEntity.SectionList.Add(sectionData);

            return routeEntity;
        }
        #endregion

        #region 運賃、ボーナスポイント詳細リスト作成メソッド
        /// <summary>
        /// 運賃、ボーナスポイント詳細リスト作成メソッド
        /// </summary>
        /// <param name="sectionList"></param>
        /// <param name="kiboNo"></param>
        /// <param name="ofukuKbn"></param>
        /// <param name="adultCnt"></param>
        /// <param name="childCnt"></param>
        /// <param name="nADtilTicket"></param>
        /// <returns></returns>
        private ObservableCollection<DiscountDetailEntity> CreateCreditAdvanceReceptionDetailList(IEnumerable<NADtilSection> sectionList, int kiboNo, string ofukuKbn, int adultCnt, int childCnt, NADtilTicket nADtilTicket = null)
        {
            // With a ticket, a single Amount row is built from the ticket price and points.
            // Otherwise the section sums are used, and bonus rows may follow.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var detailList = new ObservableCollection<DiscountDetailEntity>();
            // A point error ("2") is passed to every row and also suppresses all bonus-point rows.
            bool isSystemError = dtaNadtil.PointSyutokuJyoutai == "2";
            if (nADtilTicket != null)
            {
                ((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(detailList, QRConfirmSubscriptionPageViewModel.DetailType.Amount, nADtilTicket.Price.AdultKin, nADtilTicket.Price.ChildKin, adultCnt, childCnt, nADtilTicket.UntinWaribikiMei, isSystemError, nADtilTicket.GetPoint.GetpAdult, nADtilTicket.GetPoint.GetpChild);
            }
            else
            {
                (NADtilRyokin NADtilRyokin, NADtilGetPoint NADtilGetPoint, string WbSbt) dataByNADtilSection = GetSummaryAmountDataByNADtilSection(sectionList);

                NADtilRyokin NADtilRyokin = dataByNADtilSection.NADtilRyokin;
                NADtilGetPoint NADtilGetPoint = dataByNADtilSection.NADtilGetPoint;
                string WbSbt = dataByNADtilSection.WbSbt;

                // 合計金額取得ロジック（DTA対象外）
                if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "1")
                {
                    // 運賃詳細項目リスト作成
                    if (!sectionList.Any(x => x.KippuKbn == "4"))
                    {
                        // Qチケット以外の場合、発券側から取得した乗車券情報をもとに帳票詳細を作成する
                        NADtilRyokin ticketPrice = new NADtilRyokin { AdultKin = 0, ChildKin = 0 };

                        // 合計金額取得ロジック（DTA対象外）指定席変更は計算で取得する
                        var ticketListByDtaNadtil = GetTicketListByDtaNadtil(kiboNo, ofukuKbn, sectionList.Max(x => x.RosenNo));
                        // When ReservationKbn is "1" and no section is a QR ticket, fares of
                        // tickets ending at the highest RosenNo that have JoryoIttaiFlg set are
                        // added. For example, section adult 1000 plus such a ticket adult 500
                        // gives a 1500 row. A null ticket list adds nothing.
                        ticketListByDtaNadtil?.ToList().ForEach(x =>
                        {
                            if (x.JoryoIttaiFlg)
                            {
                                ticketPrice.AdultKin += x.Price.AdultKin;
                                ticketPrice.ChildKin += x.Price.ChildKin;
                            }
                        });

                        ((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(detailList, QRConfirmSubscriptionPageViewModel.DetailType.Amount, NADtilRyokin.AdultKin + ticketPrice.AdultKin, NADtilRyokin.ChildKin + ticketPrice.ChildKin, adultCnt, childCnt, WbSbt, isSystemError, NADtilGetPoint.GetpAdult, NADtilGetPoint.GetpChild);
                    }
                    else
                    {
                        ((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(detailList, QRConfirmSubscriptionPageViewModel.DetailType.Amount, NADtilRyokin.AdultKin, NADtilRyokin.ChildKin, adultCnt, childCnt, WbSbt, isSystemError, NADtilGetPoint.GetpAdult, NADtilGetPoint.GetpChild);
                    }
                }
                else
                {
                    ((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(detailList, QRConfirmSubscriptionPageViewModel.DetailType.Amount, NADtilRyokin.AdultKin, NADtilRyokin.ChildKin, adultCnt, childCnt, WbSbt, isSystemError, NADtilGetPoint.GetpAdult, NADtilGetPoint.GetpChild);
                }

                // Bonus rows are only for non-QR section groups. Each section adds one BonusPoint
                // row per entry matching kiboNo, ofukuKbn and its PnrNo. The list is null only
                // when BonusPoints itself is null.
                if (!sectionList.Any(x => x.KippuKbn == "4"))
                {
                    foreach (var section in sectionList)
                    {
                        var bonusPoints = dtaNadtil.BonusPoints?.Where(x => x.KiboNo == kiboNo && x.OfukuKbn == ofukuKbn && x.PnrNo == section.PnrNo);
                        if (bonusPoints != null && !isSystemError)
                        {
                            foreach (var bonusPoint in bonusPoints)
                            {
                                ((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(detailList, QRConfirmSubscriptionPageViewModel.DetailType.BonusPoint, bonusPoint.AdbPoint, bonusPoint.ChbPoint, adultCnt, childCnt, bonusPoint.BpMei, isSystemError);
                            }
                        }
                    }
                }
            }

            return detailList;
        }
        #endregion

        private IEnumerable<NADtilTicket> GetTicketListByDtaNadtil(int kiboNo, string ofukuKbn, int rosenNo)
        {
            // First takes the first reservation matching both kiboNo and ofukuKbn. A null Tickets
            // gives null, which the caller skips; otherwise the tickets whose RosenNoE equals
            // rosenNo are returned.
            var reservations = localDataStore.GetDataStore<DtaNadtil>().Reservations.First(x => x.KiboNo == kiboNo && x.OfukuKbn == ofukuKbn);
            if (reservations?.Tickets == null)
            {
                return null;
            }
            return reservations.Tickets.Where(x => x.RosenNoE == rosenNo);
        }

        /// <summary>
        /// 対象の区間の金額合計をDtaNadtilSectionにより取得します
        /// </summary>
        /// <param name="sectionList"></param>
        private (NADtilRyokin NADtilRyokin, NADtilGetPoint NADtilGetPoint, string WbSbt) GetSummaryAmountDataByNADtilSection(IEnumerable<NADtilSection> sectionList)
        {
            // Prices and points start at zero and are summed per section, for adults and children
            // separately. WbSbt comes from the first section, so an empty sectionList makes First
            // throw.
            NADtilRyokin ryokin = new NADtilRyokin { AdultKin = 0, ChildKin = 0 };
            NADtilGetPoint point = new NADtilGetPoint { GetpAdult = 0, GetpChild = 0 };

            foreach (var section in sectionList)
            {
                ryokin.AdultKin += section.Price.AdultKin;
                ryokin.ChildKin += section.Price.ChildKin;

                point.GetpAdult += section.GetPoint.GetpAdult;
                point.GetpChild += section.GetPoint.GetpChild;
            }
            return (ryokin, point, sectionList.First().WbSbt);
        }
        #endregion

        #region ポップアップ表示
        /// <summary>
        /// 左寄せメッセージのポップアップを表示します
        /// </summary>
        private async Task ShowDisplayAlertLeftAlignment(string aTitle, string aMessage, string aLeftButtonStr, string aRightButtonStr, Action aLeftCallBack = null, Action aRightCallBack = null)
        {
            // The dialog is pushed through MopupService with the left callback first and the right
            // callback after the button labels; ShowSystemAlertDialog is handed to the dialog as
            // well.
            PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog(aLeftCallBack, aTitle, aMessage, aLeftButtonStr, aRightButtonStr, aRightCallBack, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(popUpAlertDlog, true);
        }

        /// <summary>
        /// エラーメッセージのポップアップを表示します
        /// </summary>
        private async Task ShowDisplayAlert(string aErrorStr, string aButtonStr, Action aCallback = null)
        {
            // The single-button variant has an empty title, and its optional callback runs from
            // the one button.
            PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog("", aErrorStr, aButtonStr, aCallback, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(popUpAlertDlog, true);
        }
        #endregion
    }
}
