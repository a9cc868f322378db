/*
 * Builds and drives a confirmation screen that sits inside a QRConfirmSubscriptionPageViewModel
 * parent, reached through parenVm and cast to that type for its helpers. On initialization it
 * reads the reservation detail store and builds a RideChangeSeatEntity. Its RouteList holds QR
 * fare-ticket routes first and train routes after them, and a changed seat's before and after
 * values are paired when DtaRCSeat lists the section. Confirming gathers notice texts, asks
 * through a popup when there are any, then has the parent fill its stores and moves to the
 * DSAJS113 or DSAJS173 screen. Cancelling asks first, then either finishes locally or calls the
 * parent's purchase API, and both paths end in CallBackPurchaseProcess. localDataStore is backed
 * up at the start of each flow, and the backup is cleared on the paths that stop or finish
 * locally.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Mopups.Pages;
using Mopups.Services;
using System.Collections.ObjectModel;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeSeat
{

    /// <summary>
    /// 乗車区間設定画面ViewModelクラス
    /// </summary>
    public class RideChangeSeatViewModel : BusinessViewModel
    {

        #region プロパティ変数
        private RideChangeSeatEntity _rideChangeSeatEntity = null;
        #endregion

        #region プロパティ
        /// <summary>
        /// 乗車区間Entityクラス
        /// </summary>
        public RideChangeSeatEntity RideChangeSeatEntity
        {
            get => _rideChangeSeatEntity;
            // Raises the change notification on every assignment, even when the same instance is
            // set again, so the bound view re-reads the whole entity.
            set
            {
                _rideChangeSeatEntity = value;
                OnPropertyChanged(nameof(RideChangeSeatEntity));
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービスインターフェース</param>
        public RideChangeSeatViewModel(INavigationService navigationService) : base(navigationService,false)
        {
            ViewModelScreenId = "DSAJS172-005";

            // The two buttons are registered through the ExecButtonFunction wrapper and are looked
            // up by these string keys.
            AddCommandFunctionTableBtn("CancelApplicationClicked", ExecButtonFunction(CancelApplicationClicked));
            AddCommandFunctionTableBtn("ConfirmApplicationClicked", ExecButtonFunction(ConfirmApplicationClicked));
            // Registered as a plain command under a key equal to the method name;
            // SelfCallBackPurchase raises it with nameof, so a renamed method would no longer
            // match this literal key.
            AddCommandFunctionTable("CallBackPurchaseProcess", CallBackPurchaseProcess);
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 幹処理
        /// </summary>
        /// <param name="navigationData">ナビゲーションデータ</param>
        /// <returns></returns>
        public override Task InitializeAsync(object navigationData)
        {
            // The entity is fully built before it is assigned to the property, so bindings get one
            // notification with RouteList already filled rather than an empty entity.
            RideChangeSeatEntity rideChangeSeatEntity = new();
            ItemTransferToView(rideChangeSeatEntity);

            RideChangeSeatEntity = rideChangeSeatEntity;

            parenVm.InitializeCommunicationCompleted(false,false);

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 申込み取消クリック
        /// </summary>
        private async Task CancelApplicationClicked()
        {
            // The user's answer is handled later by NextCancelApplicationProcess as a popup
            // callback, not by this await.
            await CancelApplicationProcess();
        }

        /// <summary>
        /// 申込み確定クリック
        /// </summary>
        private async Task ConfirmApplicationClicked()
        {
            await ConfirmApplicationProcess();
        }

        /// <summary>
        /// 購入が完了した時の処理
        /// </summary>
        private void SelfCallBackPurchase()
        {
            // Passed to CallApiPurchase as the completion action, and routes back through the
            // command table entry registered in the constructor instead of calling
            // CallBackPurchaseProcess directly.
            ViewModelSelfEvent(nameof(CallBackPurchaseProcess));
        }

        /// <summary>
        /// 申込み確定処理
        /// </summary>
        private async Task ConfirmApplicationProcess()
        {
            // The backup is taken before any popup so that declining the notices can discard it in
            // StopConfirmContentProcess; NextConfirmContentProcess clears it only on its
            // CheckDeleteTable path.
            localDataStore.BackupDataStore();

            // 注意文がある場合、確認ポップアップを表示する
            var str = GetHeadsUp();
            // With no notices the flow continues at once without a dialog; otherwise 'いいえ' on the
            // left stops and 'はい' on the right continues.
            if (string.IsNullOrEmpty(str))
            {
                NextConfirmContentProcess();
            }
            else
            {
                await ShowDisplayAlertLeftAlignment("ご注意事項", str, "いいえ", "はい",
                    StopConfirmContentProcess, NextConfirmContentProcess);
            }
        }

        /// <summary>
        /// Runs when the user picks 'いいえ' on the notices dialog and only drops the backup taken in
        /// ConfirmApplicationProcess; nothing is sent and the screen stays as it is.
        /// </summary>
        private void StopConfirmContentProcess()
        {
            localDataStore.BackUpDataClear();
        }

        /// <summary>
        /// Declared async void because the popup takes it as an Action, so no caller can await it
        /// or catch its exceptions. When the parent's CheckDeleteTable is true, it clears the
        /// backup and shows comment 018169 with a single home button instead of sending anything.
        /// Otherwise it has the parent copy screen values into its stores in a fixed sequence
        /// before navigating.
        /// </summary>
        private async void NextConfirmContentProcess()
        {
            if ((parenVm as QRConfirmSubscriptionPageViewModel).CheckDeleteTable())
            {
                localDataStore.BackUpDataClear();

                var strHachuStr = localDataStore.GetDataStore<CommentSetting>()
                    .GetCommentStore("018169");

                await AfteConfirmationReturnToHOMEDialogDisplay(strHachuStr, string.Empty, "ホーム画面に戻る", 1);
            }
            else
            {
                // セッティング情報を転送
                (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaScrStt7();
                (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaPYDtil3();
                (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaQrticketdeviceinfo();
                (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaValidationinfo_1_16_4();
                // SetDtaValidation works on the shared localDataStore after the parent's four
                // transfers have written into it, and before SetDtaYoyakuinfo runs.
                SubFunction.SetDtaValidation(localDataStore);
                (parenVm as QRConfirmSubscriptionPageViewModel).SetDtaYoyakuinfo();

                // The operation log entry is written with the destination screen id just before
                // navigating, so each branch logs the screen it actually opens.
                if ((parenVm as QRConfirmSubscriptionPageViewModel).IsNavigateTo113())
                {
                    (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog2("DSAJS113");
                    await NavigateTo113();
                }
                else
                {
                    (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog2("DSAJS173");
                    await NavigateTo173();
                }
            }
        }

        /// <summary>
        /// 注意文を取得処理
        /// </summary>
        /// <returns>注意文</returns>
        private string GetHeadsUp()
        {
            // Comment ids are collected in the order the checks below run and are turned into
            // texts only at the end, so the dialog lists 018005, 018002, 020001 to 020005, 018003,
            // 018004 in that order. Example: BusinessKbn and ReservationKbn both STR_1, and one
            // route with a ticket of HakkenKbn STR_2 and RyoKiwariKbn STR_3 but none of HakkenKbn
            // STR_4, gives 018005, 018002 and 018003. The 020 block is skipped because, with
            // ReservationKbn STR_1, it needs a STR_4 ticket.
            var strTextList = new List<string>();

            var sckScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 予約種別が"1：予約あり"かつ、営業種別が"1：乗車券と新幹線eチケット"の場合
            if (sckScrStt.ReservationKbn == Constant.STR_1 && sckScrStt.BusinessKbn == Constant.STR_1)
            {
                // 110_018005	みどりの窓口等でお引渡しのお知らせ
                strTextList.Add("018005");
            }

            // 営業種別が"2：行程変更申込"かつ、上下変更区分が"1：変更する"の場合、もしくは、
            // 営業種別が"1：乗車券と新幹線eチケット"の場合
            if ((sckScrStt.BusinessKbn == Constant.STR_2 && sckScrStt.JoshahenkoKbn == Constant.STR_1) ||
                sckScrStt.BusinessKbn == Constant.STR_1)
            {
                // The null-conditional chains make a missing RouteInfos or ExTickets count as no
                // match: the nullable count compares false against 0, so no notice is added and no
                // exception is raised.
                var rsRute = localDataStore.GetDataStore<DtaRSRute>();

                // QRチケット
                if (rsRute.RouteInfos?.Where(x => 
                    x.ExTickets?.Where(y => y.HakkenKbn == Constant.STR_2).Count() > 0).Count() > 0)
                {
                    // 110_018002	「QRチケットを発行」ボタン無効化のお知らせ
                    strTextList.Add("018002");
                }
            }

            // 予約種別が"1:予約あり"以外の場合、もしくは、
            // 予約種別が"1:予約あり"かつ、発券区分"4"の券を含む場合
            if (sckScrStt.ReservationKbn != Constant.STR_1 ||
                (sckScrStt.ReservationKbn == Constant.STR_1 &&
                localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x =>
                    x.ExTickets?.Where(y => y.HakkenKbn == Constant.STR_4).Count() > 0).Count() > 0))
            {
                // 営業種別が"1:新幹線eチケット"の場合
                if (sckScrStt.BusinessKbn == Constant.STR_1)
                { 
                    // 110_020001新幹線eチケット:お引渡しに関するご注意
                    strTextList.Add("020001");

                    // Passenger numbers come from the first RouteList entry only, which
                    // ItemTransferToView fills with QR routes before train routes; 020002 is added
                    // when adults plus children reach Constant.NUM_2.
                    var firstUserSeg = RideChangeSeatEntity.RouteList.First();
                    if (firstUserSeg.AdultCnt + firstUserSeg.ChildCnt >= Constant.NUM_2)
                    {
                        // 110_020002	新幹線eチケット:クレジットカード決済に関するご注意
                        strTextList.Add("020002");
                    }

                    // Scans every section of every route, including a QR fare section whose codes
                    // come from the reservation. It stops at the first station found in the
                    // Appekekiqrinfo table with Ekflself STR_1 and Ekflautocheckin STR_0. Routes
                    // whose SectionList is null are skipped.
                    var exist = false;
                    foreach (var seg in RideChangeSeatEntity.RouteList)
                    {
                        // The inner break only leaves the section loop; this check ends the route
                        // loop on the next pass.
                        if (exist)
                        {
                            break;
                        }

                        if (seg.SectionList != null)
                        {
                            foreach (var section in seg.SectionList)
                            {
                                // Departure and arrival are looked up separately, and either one
                                // meeting both flags is enough; a code missing from the table
                                // gives null, which the ?. comparisons treat as no match.
                                var departEkiInfo = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.DepartEkiCode));
                                var arrivalEkiInfo = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.ArrivalEkiCode));

                                if ((departEkiInfo?.Ekflself == Constant.STR_1 &&
                                    departEkiInfo?.Ekflautocheckin == Constant.STR_0) ||
                                    (arrivalEkiInfo?.Ekflself == Constant.STR_1 &&
                                    arrivalEkiInfo?.Ekflautocheckin == Constant.STR_0))
                                {
                                    exist = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (exist)
                    {
                        // 020003	新幹線eチケット:自動改札機の通行についてのご注意 
                        strTextList.Add("020003");
                    }
                }

                // 営業種別が"2：行程変更申込"の場合
                if (sckScrStt.BusinessKbn == Constant.STR_2)
                {
                    // 020004	新幹線eチケット:クレジットカード決済に関するご注意
                    var firstUserSeg = RideChangeSeatEntity.RouteList.First();
                    // For BusinessKbn STR_2 the same first-route passenger check adds 020004
                    // instead of 020002.
                    if (firstUserSeg.AdultCnt + firstUserSeg.ChildCnt >= Constant.NUM_2)
                    {
                        strTextList.Add("020004");
                    }
                }

                // 予約情報の追券有無フラグが設定されている場合
                if (!string.IsNullOrEmpty(sckScrStt.AdditionalTicketsFlg))
                {
                    // 110_020005	新幹線eチケット:追券を含む場合の申し込みについてのご注意
                    strTextList.Add("020005");
                }
            }

            // 営業種別が"2：行程変更申込"かつ、上下変更区分が"1：変更する"の場合
            // または営業種別が"1：乗車券と新幹線eチケット"の場合
            if ((sckScrStt.BusinessKbn == Constant.STR_2 && sckScrStt.JoshahenkoKbn == Constant.STR_1) ||
                sckScrStt.BusinessKbn == Constant.STR_1)
            {
                // Same business condition as the 018002 block but keyed on RyoKiwariKbn: STR_3
                // here adds 018003 and STR_4 in the next block adds 018004, so one ticket set can
                // trigger several notices.
                var rsRute = localDataStore.GetDataStore<DtaRSRute>();

                // 往復割引（新幹線）
                if (rsRute.RouteInfos?.Where(x =>
                    x.ExTickets?.Where(y => y.RyoKiwariKbn == Constant.STR_3).Count() > 0).Count() > 0)
                {
                    // 110_018003	往復割引(新幹線)QRチケット発行ボタン無効化のお知らせ
                    strTextList.Add("018003");
                }
            }

            // 営業種別が"2：行程変更申込"かつ、上下変更区分が"1：変更する"の場合
            // または営業種別が"1：乗車券と新幹線eチケット"の場合
            if ((sckScrStt.BusinessKbn == Constant.STR_2 && sckScrStt.JoshahenkoKbn == Constant.STR_1) ||
                sckScrStt.BusinessKbn == Constant.STR_1)
            {
                var rsRute = localDataStore.GetDataStore<DtaRSRute>();

                // 往復割引（在来線）
                if (rsRute.RouteInfos?.Where(x =>
                    x.ExTickets?.Where(y => y.RyoKiwariKbn == Constant.STR_4).Count() > 0).Count() > 0)
                {
                    // 110_018004	往復割引(在来線)QRチケット発行ボタン無効化のお知らせ
                    strTextList.Add("018004");
                }
            }

            // Each id is replaced by its CommentSetting text and the texts are joined with the
            // platform newline; an empty list returns string.Empty, which
            // ConfirmApplicationProcess reads as no dialog needed.
            if (strTextList.Any())
            {
                var commentSetting = localDataStore.GetDataStore<CommentSetting>();
                return string.Join(System.Environment.NewLine, strTextList.Select(x => commentSetting.GetCommentStore(x)));
            }
            else
            { 
                return string.Empty;
            }
        }

        /// <summary>
        /// 申込み取消処理
        /// </summary>
        private async Task CancelApplicationProcess()
        {
            // Comment 018001 is shown with 'はい' on the left wired to NextCancelApplicationProcess
            // and 'いいえ' on the right with no callback.
            var str = localDataStore.GetDataStore<CommentSetting>()
                .GetCommentStore("018001");

            await ShowDisplayAlert("ご注意事項",
                str,
                "はい",
                "いいえ", NextCancelApplicationProcess);
        }
        /// <summary>
        /// Also async void because the popup invokes it as an Action. It shows the parent's
        /// activity indicator, backs up the store, writes the cancel operation log, then finishes
        /// locally when CheckDeleteTable is true or calls the purchase API otherwise. Only the
        /// local branch clears the backup; both end in CallBackPurchaseProcess.
        /// </summary>
        private async void NextCancelApplicationProcess()
        {
            (parenVm as QRConfirmSubscriptionPageViewModel)._modelInstance.DoShowPopUpActivityIndicator();

            // セッティング情報を転送
            localDataStore.BackupDataStore();
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog3();

            if ((parenVm as QRConfirmSubscriptionPageViewModel).CheckDeleteTable())
            {
                localDataStore.BackUpDataClear();

                // Called directly here, whereas the API branch reaches it through the self-event
                // raised by SelfCallBackPurchase.
                await CallBackPurchaseProcess();
            }
            else
            {
                (parenVm as QRConfirmSubscriptionPageViewModel).CallApiPurchase(SelfCallBackPurchase);
            }

        }

        /// <summary>
        /// 購入が完了した時の処理
        /// </summary>
        public async Task CallBackPurchaseProcess()
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaScrStt10();

            // Reached from both cancel paths; the parent's ItemTransferToDtaScrStt10 runs first,
            // then NavigateTo201 switches the tab and pops the modal stack.
            await NavigateTo201();
        }

        /// <summary>
        /// 情報を転送しました
        /// </summary>
        /// <param name="entity"></param>
        private void ItemTransferToView(RideChangeSeatEntity entity)
        {
            #region 処理前共通
            // The guidance text is a fixed constant, set before any reservation data is read.
            entity.ReservationDetails = Constant.str_Guidance_DSAJS112_5;
            #endregion
            #region 処理前共通
            // 予約詳細情報を取得
            var rsChk = localDataStore.GetDataStore<DtaNadtil>();

            // ユーザーの区間リストを作成する
            entity.RouteList = new ObservableCollection<RouteEntity>();
            // QR乗車券の予約
            foreach(var reservationInfo in rsChk.Reservations.Where(x=>x.KiboNo == 0))
            {
                // Only reservations with KiboNo 0 are used throughout this method. One becomes a
                // QR fare route when it has tickets and the ticket picked by
                // GetLargestDiffRosenNoTicket has KippuKbn STR_4; that route carries one
                // fare-ticket section built by CreateQrSectionData.
                if(reservationInfo.Tickets != null &&SubFunction.GetLargestDiffRosenNoTicket(reservationInfo).KippuKbn == Constant.STR_4)
                {
                    // 行き（復路行程がない場合）
                    var departTrain = CreateQrRouteData(reservationInfo);
                    //区間情報を作成する
                    CreateQrSectionData(reservationInfo, departTrain);
                    // 片道情報を転送する
                    entity.RouteList.Add(departTrain);
                }
            }
            // The round-trip test is made on the first KiboNo 0 reservation, while the return
            // entry is built from the last one.
            if((parenVm as QRConfirmSubscriptionPageViewModel).IsRoundtripQrTicket(rsChk.Reservations.Where(x=>x.KiboNo == 0).First()))
            {
                // 行き（復路行程がある場合）
                var departTrain = CreateQrRouteData(rsChk.Reservations.Where(x=>x.KiboNo == 0).Last());

                // The first entry's section list is moved to the new return entry and removed from
                // the first, so the fare-ticket section is shown once, under the entry added last,
                // and the first entry keeps only its header data.
                departTrain.SectionList = entity.RouteList.First().SectionList;
                entity.RouteList.First().SectionList = null;
                // 帰り情報を転送する
                entity.RouteList.Add(departTrain);
            }
            // 復路がいるかどうかを判断します
            var hasFukuro = rsChk.Reservations.Where(x=>x.KiboNo == 0).Any(x => x.OfukuKbn == Constant.STR_2);
            // 乗車する組み合わせ
            foreach(var reservationInfo in rsChk.Reservations.Where(x=>x.KiboNo == 0))
            {
                // Train routes are appended after all QR routes, one per reservation with at least
                // one section; every one of them shows its direction label when any KiboNo 0
                // reservation has OfukuKbn STR_2.
                if (reservationInfo.Sections != null && reservationInfo.Sections.Length != 0)
                {
                    // 行き乗車情報
                    entity.RouteList.Add(CreateRouteData(reservationInfo, hasFukuro));
                }
            }
            #endregion
        }

        /// <summary>
        /// 乗車情報を作成する
        /// </summary>
        /// <param name="reservation"></param>
        /// <param name="isHasFukuro"></param>
        private RouteEntity CreateRouteData(NADtilReservation reservation, bool isHasFukuro)
        {
            // Builds one train route: header values from the reservation, then one SectionEntity
            // per section. Any OfukuKbn other than STR_1, including null, is labelled as the
            // return train.
            var departTrain = new RouteEntity();
            //往き往復判定
            if(reservation.OfukuKbn == Constant.STR_1)
            {
                departTrain.OutboundOrInboundText = "行きの列車";
            }
            else
            {
                departTrain.OutboundOrInboundText = "帰りの列車";
            }

            if(isHasFukuro)
            {
                departTrain.OutboundOrInboundTextIsVisiable = true;
            }
            else
            {
                departTrain.OutboundOrInboundTextIsVisiable = false;
            }

            // The ride date text uses only the first 8 characters of DateTimeOfUse, while
            // departure and arrival keep the full timestamp through Functions.StringToDateTime.
            departTrain.RideDate = (parenVm as QRConfirmSubscriptionPageViewModel).ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0, 8));
            departTrain.DepartureDateTime = Functions.StringToDateTime(reservation.DateTimeOfUse);
            departTrain.ArrivalDateTime = Functions.StringToDateTime(reservation.DateTimeOfArrival);
            // Missing time and transfer counts fall back to 0.
            departTrain.TimeRequired = reservation.TimeRequired ?? 0;
            departTrain.ChangeCnt = reservation.ChangeCnt ?? 0;
            // The cast to decimal happens before the division, so the tenth is kept: an EkTei of
            // 1234 becomes 123.4, and null becomes 0.
            departTrain.EkTei = (decimal)(reservation.EkTei ?? 0) / 10;
            departTrain.AdultCnt = reservation.NumOfPassengers.AdultCnt;
            departTrain.ChildCnt = reservation.NumOfPassengers.ChildCnt;
            departTrain.SectionList = new ObservableCollection<SectionEntity>();

            foreach(var sectionInfo in reservation.Sections)
            {
                var addSection = new SectionEntity();
                addSection.IsQrTicket = false;
                addSection.TrainName = sectionInfo.TrainMei;
                addSection.TrainTypeName = sectionInfo.ReshaSbtKanji;
                // The ticket kind sets both the shown category and the app-setting key for
                // KippuName; SetsubiSbt STR_9 marks an unreserved seat throughout this method. A
                // KippuKbn other than STR_2, STR_3 or STR_4 leaves both fields unset.
                if (sectionInfo.KippuKbn == Constant.STR_2)
                {
                    addSection.KippuKbn = "新幹線eチケット";
                    if(sectionInfo.Facility.SetsubiSbt == Constant.STR_9)
                    {
                        // "新幹線eチケット（自由席）"
                        addSection.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedETicket");
                    }
                    else
                    {
                        // "新幹線eチケット（指定席）"
                        addSection.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedETicket");
                    }
                }
                else if (sectionInfo.KippuKbn == Constant.STR_3)
                {
                    addSection.KippuKbn = "在来線チケットレス";
                    addSection.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindTicketless");
                }
                else if (sectionInfo.KippuKbn == Constant.STR_4)
                {
                    // "Ｑチケ"
                    addSection.KippuKbn = "Ｑチケ";
                    // For Ｑチケ the name depends on TrainIcon: STR_1 with STR_9 uses the unreserved
                    // key, STR_1 otherwise the reserved key, STR_2 the conventional-line key; any
                    // other TrainIcon leaves KippuName unset.
                    if (sectionInfo.TrainIcon == Constant.STR_1 &&
                        sectionInfo.Facility.SetsubiSbt == Constant.STR_9)
                    {
                        // "新幹線Ｑチケ（自由席）"
                        addSection.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedQRTicket");
                    }
                    else if (sectionInfo.TrainIcon == Constant.STR_1 &&
                         sectionInfo.Facility.SetsubiSbt != Constant.STR_9)
                    {
                        // "新幹線Ｑチケ（指定席）"
                        addSection.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedQRTicket");
                    }
                    else if (sectionInfo.TrainIcon == Constant.STR_2)
                    {
                        // "在来線Ｑチケ"
                        addSection.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindQRConventionalTicket");
                    }

                }
                // Station codes are kept alongside names because GetHeadsUp looks them up in the
                // Appekekiqrinfo table.
                addSection.DepartEkiName = sectionInfo.DepartEki;
                addSection.DepartEkiCode = sectionInfo.JekiCd;
                addSection.ArrivalEkiName = sectionInfo.ArrivalEki;
                addSection.ArrivalEkiCode = sectionInfo.KekiCd;
                addSection.DeraptDateTime = Functions.StringToDateTime(sectionInfo.DateTimeOfUse);
                addSection.ArrivalDateTime = Functions.StringToDateTime(sectionInfo.DateTimeOfArrival);
                addSection.ArrowOrVectorImage = "arrow_forward.png";

                // One facility icon and text set is built per section and shared by every seat row
                // below, before and after a change.
                var iconAndText = new Functions.ResultFacilityIconFileNameAndTextName(
                    sectionInfo.Facility.SetsubiSbt,
                    sectionInfo.Facility.GcSkbt,
                    sectionInfo.Facility.KosituFutai);

                // DtaRCSeat乗車券種別確認
                var dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
                // A section counts as changed when DtaRCSeat has a route of the same direction,
                // with an empty OfukuKbn read as STR_1, that contains a section with the same
                // RosenNo. Unchanged sections fill SeatList; changed ones fill only
                // ChangeSeatList.
                var isHasDtaRCSeat = dtaRCSeat.RouteInfos.Where(x =>
                       ConvertDtaRCSeatOfukuKbn(x.OfukuKbn) == reservation.OfukuKbn).Where(x =>
                       x.Sections.Any(y => y.RosenNo == sectionInfo.RosenNo)).Any();

                if (isHasDtaRCSeat == false)
                {
                    if (sectionInfo.Facility.SetsubiSbt != Constant.STR_9)
                    {
                        // 指定席
                        addSection.SeatList = new ObservableCollection<SeatNumberEntity>();
                        // One row per reserved seat; the border shows on every row after the first
                        // because Count is read before each Add. Example: three seats give borders
                        // false, true, true.
                        foreach (var seat in sectionInfo.Seats)
                        {
                            var seatList = new SeatNumberEntity
                            {
                                IsVisibleBorder = addSection.SeatList.Count > 0,
                                FacilityIcon = iconAndText.IconFileName,
                                FacilityTitle = iconAndText.TextName,
                                FacilityComment = iconAndText.SubText,
                                IsVisibleSeatNo = true,
                                IncreasedIsVisiable = sectionInfo.ZoHyoji == Constant.STR_1,
                                GoshaNo = seat.GsNo,
                                BlockNo = seat.BlockNo,
                                Retsu = seat.Retsu
                            };
                            addSection.SeatList.Add(seatList);
                        }
                    }
                    else
                    {
                        // 自由席
                        addSection.SeatList = new ObservableCollection<SeatNumberEntity>
                        {
                            new()
                            {
                                // An unreserved section gets a single row with no seat number and
                                // no border, whatever sectionInfo.Seats holds.
                                IsVisibleBorder = false,
                                FacilityIcon = iconAndText.IconFileName,
                                FacilityTitle = iconAndText.TextName,
                                FacilityComment = iconAndText.SubText,
                                IsVisibleSeatNo = false,
                            }
                        };
                    }
                }
                else
                {
                    // beforeSeatList takes the seats from the reservation detail and afterSeatList
                    // the seats from DtaRSRslt; the two are paired by position further down.
                    var beforeSeatList = new List<SeatNumberEntity>();
                    var afterSeatList = new List<SeatNumberEntity>();
                    foreach (var seatsProperty in sectionInfo.Seats)
                    {
                        var addSeat = new SeatNumberEntity
                        {
                            IsVisibleBorder = beforeSeatList.Count > 0,
                            FacilityIcon = iconAndText.IconFileName,
                            FacilityTitle = iconAndText.TextName,
                            FacilityComment = iconAndText.SubText,
                            IsVisibleSeatNo = true,
                            IncreasedIsVisiable = sectionInfo.ZoHyoji == Constant.STR_1,
                            GoshaNo = seatsProperty.GsNo,
                            BlockNo = seatsProperty.BlockNo,
                            Retsu = seatsProperty.Retsu
                        };
                        beforeSeatList.Add(addSeat);
                    }

                    var dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
                    // The result route is matched on the raw reservation OfukuKbn, without the
                    // empty-to-STR_1 conversion used for DtaRCSeat, and the train must start and
                    // end on this section's RosenNo; both lookups use First, so each match must
                    // exist.
                    var rsRsltHctrainInfo = dtaRSRslt.RouteInfos.Where(x => x.OfukuKbn == reservation.OfukuKbn).First().HcTrain.Where(x => x.RosenNoS == sectionInfo.RosenNo && x.RosenNoE == sectionInfo.RosenNo).First();
                    var seatList = rsRsltHctrainInfo.Seats;

                    // Seat columns are read by reflection using the keys of RSRSLTSEAT_NAME_TABLE,
                    // so every key must name a public property of RSRsltSeat; a value that is not
                    // a non-empty string is skipped, and the table value becomes Retsu.
                    Type type = typeof(RSRsltSeat);
                    foreach (var rsRsltSeatInfo in seatList)
                    {
                        foreach (var seatName in QRConfirmSubscriptionPageViewModel.RSRSLTSEAT_NAME_TABLE)
                        {
                            // One result seat can give several after rows, one per filled column,
                            // in the table's enumeration order; a seat with two filled columns
                            // adds two rows with the same BlockNo and the train-level GsNo.
                            var seatNameAfterChange = type.GetProperty(seatName.Key).GetValue(rsRsltSeatInfo) as string;
                            if (!string.IsNullOrEmpty(seatNameAfterChange))
                            {
                                var addSeat = new SeatNumberEntity
                                {
                                    FacilityIcon = iconAndText.IconFileName,
                                    FacilityTitle = iconAndText.TextName,
                                    FacilityComment = iconAndText.SubText,
                                    IsVisibleSeatNo = true,
                                    IncreasedIsVisiable = rsRsltHctrainInfo.ZoHyoji == Constant.STR_1,
                                    GoshaNo = rsRsltHctrainInfo.GsNo,
                                    BlockNo = rsRsltSeatInfo.BlockNo,
                                    Retsu = seatName.Value
                                };
                                afterSeatList.Add(addSeat);
                            }
                        }
                    }

                    // Zip pairs before and after rows by index and stops at the shorter list, so 2
                    // before rows and 3 after rows show only 2 pairs. The title shows only on the
                    // first pair, whose before row has no border.
                    addSection.ChangeSeatList = new ObservableCollection<ChangeSeatEntity>(beforeSeatList.Zip(afterSeatList, (before, after) =>
                        new ChangeSeatEntity
                        {
                            BeforeFacilityIcon = before.FacilityIcon,
                            BeforeFacilityTitle = before.FacilityTitle,
                            BeforeFacilityComment = before.FacilityComment,
                            BeforeIsVisibleSeatNo = true,
                            BeforeIncreasedIsVisiable = before.IncreasedIsVisiable,
                            BeforeGoshaNo = before.GoshaNo,
                            BeforeBlockNo = before.BlockNo,
                            BeforeRetsu = before.Retsu,

                            AfterFacilityIcon = after.FacilityIcon,
                            AfterFacilityTitle = after.FacilityTitle,
                            AfterFacilityComment = after.FacilityComment,
                            AfterIsVisibleSeatNo = true,
                            AfterIncreasedIsVisiable = after.IncreasedIsVisiable,
                            AfterGoshaNo = after.GoshaNo,
                            AfterBlockNo = after.BlockNo,
                            AfterRetsu = after.Retsu,

                            IsVisibleBorder = before.IsVisibleBorder,
                            IsVisibleTitle = !before.IsVisibleBorder,
                        }));
                }
                departTrain.SectionList.Add(addSection);
            }
            return departTrain;
        }

        /// <summary>
        /// create qr route data
        /// </summary>
        private RouteEntity CreateQrRouteData(NADtilReservation reservation)
        {
            #region 処理前共通
            // Builds only the header of a QR route, with the direction label hidden. SectionList
            // is left unset here; CreateQrSectionData or the round-trip move in ItemTransferToView
            // fills it.
            var qrTrain = new RouteEntity();
            qrTrain.OutboundOrInboundTextIsVisiable = false;
            qrTrain.RideDate = (parenVm as QRConfirmSubscriptionPageViewModel).ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0, 8));
            qrTrain.DepartureDateTime = Functions.StringToDateTime(reservation.DateTimeOfUse);
            qrTrain.ArrivalDateTime = Functions.StringToDateTime(reservation.DateTimeOfArrival);
            qrTrain.TimeRequired = reservation.TimeRequired ?? 0;
            qrTrain.ChangeCnt = reservation.ChangeCnt ?? 0;
            // Same tenth scaling as in CreateRouteData.
            qrTrain.EkTei = (decimal)(reservation.EkTei ?? 0) / 10;
            qrTrain.AdultCnt = reservation.NumOfPassengers.AdultCnt;
            qrTrain.ChildCnt = reservation.NumOfPassengers.ChildCnt;
            #endregion
            return qrTrain;
        }

        /// <summary>
        /// QR乗車券の区間情報生成
        /// </summary>
        /// <param name="reservation"></param>
        /// <param name="departTrain"></param>
        private RouteEntity CreateQrSectionData(NADtilReservation reservation, RouteEntity departTrain)
        {
            #region SectionList
            // sectionList
            departTrain.SectionList = new ObservableCollection<SectionEntity>();
            // Replaces any existing SectionList with a list holding this one fare-ticket section.
            var section = new SectionEntity();
            // 乗車券を表示するためのデータ
            var tickent = SubFunction.GetLargestDiffRosenNoTicket(reservation);

            section.IsQrTicket = true;
            section.TrainName = "乗車券";
            // "Ｑチケ"
            section.KippuKbn = "Ｑチケ";
            section.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindBasicFareTicket");

            // Station names come from the ticket chosen by GetLargestDiffRosenNoTicket, while the
            // codes used by GetHeadsUp come from the reservation's own departure and arrival.
            section.DepartEkiName = tickent.DepartEki;
            section.DepartEkiCode = reservation.DepartEkiCd;
            section.ArrivalEkiName = tickent.ArrivalEki;
            section.ArrivalEkiCode = reservation.ArrivalEkiCd;

            var ticketValidFrom = Functions.StringToDateTime(tickent.ValidFrom);
            var ticketValidTo = Functions.StringToDateTime(tickent.ValidTo);
            // Only the date part of the validity bounds is kept; the time of day is dropped and
            // the new DateTime has Unspecified kind.
            section.TicketPeriodStartDateTime = new DateTime(
                ticketValidFrom.Year,
                ticketValidFrom.Month,
                ticketValidFrom.Day);

            section.TicketPeriodEndDateTime = new DateTime(
                ticketValidTo.Year,
                ticketValidTo.Month,
                ticketValidTo.Day);

            // 往復
            if (tickent.JoushaKenSbt == Constant.STR_2)
            {
                // A JoushaKenSbt of STR_2 shows the round-trip icon; every other value, including
                // null, shows the one-way arrow.
                section.ArrowOrVectorImage = "round_trip_vector.png";
            }
            else
            {
                section.ArrowOrVectorImage = "arrow_forward.png";
            }
            departTrain.SectionList.Add(section);
            #endregion

            // Returns the same instance it was given; ItemTransferToView ignores the return value
            // and relies on the change made to that instance.
            return departTrain;
        }

        private string ConvertDtaRCSeatOfukuKbn(string ofukuKbn)
        {
            // A missing direction in DtaRCSeat is read as STR_1, the value CreateRouteData labels
            // as the outbound train.
            if (string.IsNullOrEmpty(ofukuKbn))
            {
                return Constant.STR_1;
            }

            return ofukuKbn;
        }

        #endregion

        #region 画面遷移

        /// <summary>
        /// 申込みが完了する画面に遷移します
        /// </summary>
        private async Task NavigateTo201()
        {
            // The tab is switched before the modal stack is popped to its root.
            navigationService.TabPageMove(Constant.NUM_3);

            await navigationService.PopToRootModalAsync();
        }
        /// <summary>
        /// 購入手続・受取確認画面に遷移します（乗車中以外）
        /// </summary>
        private async Task NavigateTo113()
        {
            // NextConfirmContentProcess picks this screen when the parent's IsNavigateTo113 is
            // true and NavigateTo173 otherwise.
            await navigationService.NavigateChangeModalViewAsync<ReservationCompletePageViewModel>();
        }
        /// <summary>
        /// 購入手続・受取確認画面に遷移します（乗車中）
        /// </summary>
        private async Task NavigateTo173()
        {
            await navigationService.NavigateChangeModalViewAsync<QRReservationCompletePageViewModel>();
        }
        #endregion

        #region ポップアップ表示
        /// <summary>
        /// ポップアップ表示
        /// </summary>
        /// <param name="aTitle">タイトル</param>
        /// <param name="aMessage">メッセージ</param>
        /// <param name="aLeftButtonStr">左ボタンの文言</param>
        /// <param name="aRightButtonStr">右ボタンの文言</param>
        /// <param name="aLeftCallBack">左ボタンクリックCallBack</param>
        /// <param name="aRightCallBack">右ボタンクリックCallBack</param>
        /// <returns></returns>
        private async Task ShowDisplayAlert(string aTitle, string aMessage, string aLeftButtonStr, string aRightButtonStr, Action aLeftCallBack = null, Action aRightCallBack = null)
        {
            // The user's choice comes back only through the two callbacks, either of which may be
            // null, not through the awaited push; ShowSystemAlertDialog is handed to the dialog as
            // well.
            var popUpAlertDlog = new PopUpAlertDlog(aTitle, aMessage, aLeftButtonStr, aRightButtonStr, aLeftCallBack, aRightCallBack, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(popUpAlertDlog);
        }
        /// <summary>
        /// ポップアップ表示タイトル左寄せ
        /// </summary>
        /// <param name="aTitle">タイトル</param>
        /// <param name="aMessage">メッセージ</param>
        /// <param name="aLeftButtonStr">左ボタンの文言</param>
        /// <param name="aRightButtonStr">右ボタンの文言</param>
        /// <param name="aLeftCallBack">左ボタンクリックCallBack</param>
        /// <param name="aRightCallBack">右ボタンクリックCallBack</param>
        /// <returns></returns>
        private async Task ShowDisplayAlertLeftAlignment(string aTitle, string aMessage, string aLeftButtonStr, string aRightButtonStr, Action aLeftCallBack = null, Action aRightCallBack = null)
        {
            // Same arguments as ShowDisplayAlert with aLeftCallBack moved to the front, which
            // selects the other PopUpAlertDlog constructor for the left-aligned layout.
            var popUpAlertDlog = new PopUpAlertDlog(aLeftCallBack, aTitle, aMessage, aLeftButtonStr, aRightButtonStr, aRightCallBack, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(popUpAlertDlog);
        }

        #endregion


        /// <summary>
        /// 終了処理
        /// </summary>
        public override void Dispose()
        {
            // The entity is cleared and the field nulled before the base class is disposed.
            ClearProperty(_rideChangeSeatEntity);
            _rideChangeSeatEntity = null;

            base.Dispose();
        }

    }
}
