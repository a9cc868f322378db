/*
 * Drives a screen that shows one tab per desired order of an application, built from route, result
 * and point data in the local data store. From it the user can switch tabs, expand point
 * breakdowns, and add, change, delete, cancel or confirm an application. The constructor registers
 * each button handler by name, and most of the work goes to the parent view model cast to
 * QRConfirmSubscriptionPageViewModel, which does the data-store transfers, API calls and checks.
 * ItemTransferToView builds the tab entries and pads them with placeholder slots, so the tab
 * handlers can index slots 0 to 2. Flows that leave the screen or call an API take a data-store
 * backup first. Delete and cancel finish in callbacks that re-enter this view model through named
 * self events.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using Mopups.Services;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub.SubFunction;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.AdvanceReception
{
    /// <summary>
    /// View model for screen DSAJS172-002. It is created with a navigation service and fills its
    /// state in InitializeAsync.
    /// </summary>
    public class AdvanceReceptionViewModel : BusinessCommon.Model.BusinessViewModel
    {
        /// <summary>
        /// Backing field for the bound screen state. Dispose clears it directly, so no property
        /// change is raised at that point.
        /// </summary>
        private AdvanceReceptionEntity _advanceReceptionEntity;
        /// <summary>
        /// Carries the section whose point breakdown was tapped from ExpandDetailPointClicked to
        /// ExpandDetailPointProcess. It is cleared once the toggle is done.
        /// </summary>
        private SectionEntity _btnExpandDetailPointParamSectionEntity;
        /// <summary>
        /// Root object the page binds to: the application slots, the selected tab, the selected
        /// slot and the payment ways.
        /// </summary>
        public AdvanceReceptionEntity AdvanceReceptionEntity
        {
            get => _advanceReceptionEntity;
            set
            {
                // Replacing the whole entity raises PropertyChanged, so the page rebinds to the
                // new instance.
                _advanceReceptionEntity = value;
                OnPropertyChanged(nameof(AdvanceReceptionEntity));
            }
        }

        /// <summary>
        /// Shared by every section that has a detail area. Each built section gets this same
        /// instance in CreateRouteData and CreateQrSectionData.
        /// </summary>
        public ICommand ExpandDetailPointAreaCommand { get; private set; }
        public AdvanceReceptionViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // Identifier of this screen, used by the base view model.
            ViewModelScreenId = "DSAJS172-002";
            // The command receives the tapped section as its parameter and hands it to
            // ExpandDetailPointClicked, which defers the actual toggle to the self event
            // registered below.
            ExpandDetailPointAreaCommand = new Command<SectionEntity>(sec => ExpandDetailPointClicked(sec));
            // The expand handler is registered as it is, while the button handlers below are
            // passed through ExecButtonFunction first.
            AddCommandFunctionTableBtn("ExpandDetailPointClicked", ExpandDetailPointProcess);
            AddCommandFunctionTableBtn("HopeTab1Clicked", ExecButtonFunction(HopeTab1Clicked));
            AddCommandFunctionTableBtn("HopeTab2Clicked", ExecButtonFunction(HopeTab2Clicked));
            AddCommandFunctionTableBtn("HopeTab3Clicked", ExecButtonFunction(HopeTab3Clicked));
            AddCommandFunctionTableBtn("AddApplicationClicked", ExecButtonFunction(AddApplicationClicked));
            AddCommandFunctionTableBtn("ChangeApplicationClicked", ExecButtonFunction(ChangeApplicationClicked));
            AddCommandFunctionTableBtn("DeleteApplicationClicked", ExecButtonFunction(DeleteApplicationClicked));
            AddCommandFunctionTableBtn("CancelApplicationClicked", ExecButtonFunction(CancelApplicationClicked));
            AddCommandFunctionTableBtn("ConfirmApplicationClicked", ExecButtonFunction(ConfirmApplicationClicked));
            // The two callback entries are raised by SelfCallBackDelete and
            // SelfCallBackCancellation once the parent's cancellation API call completes. The
            // delete key maps to CallBackDeteteProcess, whose name is spelled as it stands.
            AddCommandFunctionTable("CallBackDeleteProcess", CallBackDeteteProcess);
            AddCommandFunctionTable("CallBackCancellationProcess", CallBackCancellationProcess);
        }

        /// <summary>
        /// キャンセルCallBack
        /// </summary>
        private void SelfCallBackCancellation()
        {
            // Handed to CallApiCancellation by NextCancelApplicationProcess. Raising the self
            // event runs CallBackCancellationProcess through the command table.
            ViewModelSelfEvent("CallBackCancellationProcess");
        }

        /// <summary>
        /// 削除CallBack
        /// </summary>
        private void SelfCallBackDelete()
        {
            // Handed to CallApiCancellation by DeleteApplicationProcess. Raising the self event
            // runs CallBackDeteteProcess through the command table.
            ViewModelSelfEvent("CallBackDeleteProcess");
        }


        /// <summary>
        /// Builds the entity fully before assigning it to the property, so the page sees one change
        /// notification carrying complete data. It then tells the parent that communication is
        /// finished.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            //AdvanceReceptionEntity作成
            var advanceReceptionEntity = new AdvanceReceptionEntity();
            ItemTransferToView(advanceReceptionEntity);
            AdvanceReceptionEntity = advanceReceptionEntity;

            // parenVm is the parent view model. This view model calls its initialization-completed
            // hook after its own data is ready.
            parenVm.InitializeCommunicationCompleted();

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Switches the modal view to the route search result screen. Used by both the change and
        /// the add flows.
        /// </summary>
        private async Task NavigateTo105()
        {
            await navigationService.NavigateChangeModalViewAsync<DSAJS105.RouteSearchResultPageViewModel>();
        }

        /// <summary>
        /// Runs after a cancellation succeeds. It selects tab index 2 and then pops the modal stack
        /// back to its root.
        /// </summary>
        private async Task NavigateTo102()
        {
            /** 予約確認モーダルに含まれているStack Navigation戻す。*/
            navigationService.TabPageMove(2);
            await navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// Confirm target used when the parent's IsNavigateTo113 returns true.
        /// </summary>
        private async Task NavigateTo113()
        {
            await navigationService.NavigateChangeModalViewAsync<DSAJS113.ReservationCompletePageViewModel>();
        }

        /// <summary>
        /// Confirm target used when IsNavigateTo113 returns false.
        /// </summary>
        private async Task NavigateTo173()
        {
            await navigationService.NavigateChangeModalViewAsync<DSAJS173.QRReservationCompletePageViewModel>();
        }

        /// <summary>
        /// 繰上 - 【「希望列車１」ボタン】をタップした
        /// </summary>
        private async Task HopeTab1Clicked()
        {
            // Button wrapper: the tab switch itself lives in HopeTab1Process.
            await HopeTab1Process();
        }

        /// <summary>
        /// 繰上 - 【「希望列車２」ボタン】をタップした
        /// </summary>
        private async Task HopeTab2Clicked()
        {
            await HopeTab2Process();
        }

        /// <summary>
        /// 繰上 - 【「希望列車３」ボタン】をタップした
        /// </summary>
        private async Task HopeTab3Clicked()
        {
            await HopeTab3Process();
        }

        /// <summary>
        /// 繰上 - 希望列車１タブ処理
        /// </summary>
        private async Task HopeTab1Process()
        {
            // Tab numbers are 1-based and slot indexes are 0-based. Tab 1 selects slot 0, which
            // ItemTransferToView always fills with real data.
            AdvanceReceptionEntity.SelectedHopeTabNo = 1;
            // Swapping SelectedConfirmSubscription changes which slot's detail the page shows.
            AdvanceReceptionEntity.SelectedConfirmSubscription = AdvanceReceptionEntity.ConfirmSubscriptionList[0];

            await Task.CompletedTask;
        }

        /// <summary>
        /// 繰上 - 希望列車２タブ処理
        /// </summary>
        private async Task HopeTab2Process()
        {
            // Selects slot 1. It is present whenever there were one or two real applications,
            // because UpdateViewStare adds placeholders up to three slots.
            AdvanceReceptionEntity.SelectedHopeTabNo = 2;
            // When slot 1 is a placeholder, its ConfirmSubscriptionDetail is null and the page
            // shows its GuidanceNodata text instead.
            AdvanceReceptionEntity.SelectedConfirmSubscription = AdvanceReceptionEntity.ConfirmSubscriptionList[1];

            await Task.CompletedTask;
        }

        /// <summary>
        /// 繰上 - 希望列車３タブ処理
        /// </summary>
        private async Task HopeTab3Process()
        {
            // Selects slot 2, which is either the third real application or the last placeholder.
            AdvanceReceptionEntity.SelectedHopeTabNo = 3;
            AdvanceReceptionEntity.SelectedConfirmSubscription = AdvanceReceptionEntity.ConfirmSubscriptionList[2];

            await Task.CompletedTask;
        }

        /// <summary>
        /// 繰上 - 【「ポイント内訳」白丸アイコン】をタップした
        /// </summary>
        private void ExpandDetailPointClicked(SectionEntity sec)
        {
            // Stores the tapped section so the handler registered under the same name can read it
            // when the self event runs.
            _btnExpandDetailPointParamSectionEntity = sec;

            ViewModelSelfEvent("ExpandDetailPointClicked");
        }

        /// <summary>
        /// 繰上 - 【「ポイント内訳」白丸アイコン】をタップした（相乗り）
        /// </summary>
        public async Task ExpandDetailPointProcess()
        {
            // Flips the expansion flag of the section stored by ExpandDetailPointClicked. The
            // field must have been set just before, because it is dereferenced without a check.
            _btnExpandDetailPointParamSectionEntity.IsExpandDetailArea = !_btnExpandDetailPointParamSectionEntity.IsExpandDetailArea;
            // Cleared so that a later event cannot toggle a stale section.
            _btnExpandDetailPointParamSectionEntity = null;

            await Task.CompletedTask;
        }

        /// <summary>
        /// 繰上 - 【「申し込み内容を変更」ボタン】をタップした
        /// </summary>
        private async Task ChangeApplicationClicked()
        {
            // Button wrapper around ChangeApplicationProcess.
            await ChangeApplicationProcess();
        }

        /// <summary>
        /// 繰上 - 申し込み内容を変更処理
        /// </summary>
        private async Task ChangeApplicationProcess()
        {
            //データストアをバックアップします
            localDataStore.BackupDataStore();

            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog4();

            // Takes the first payment way marked as checked. The credit number passed on is null
            // when the list is null or nothing is checked.
            var creditEntity = AdvanceReceptionEntity.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaScrStt12(creditEntity?.CreditNo, AdvanceReceptionEntity.SelectedHopeTabNo);
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaPHCond();

            // Runs after the parent has written operation log 4, screen state 12 (with the credit
            // number and the selected tab number) and the PH condition.
            await NavigateTo105();
        }

        /// <summary>
        /// 繰上 - 【「申し込みを削除」ボタン】をタップした
        /// </summary>
        private async Task DeleteApplicationClicked()
        {
            // Button wrapper around DeleteApplicationProcess.
            await DeleteApplicationProcess();
        }

        /// <summary>
        /// 繰上 - 申し込みを削除処理
        /// </summary>
        private async Task DeleteApplicationProcess()
        {
            //ポップアップ制御
            (parenVm as QRConfirmSubscriptionPageViewModel)._modelInstance.DoShowPopUpActivityIndicator();

            //データストアをバックアップします
            localDataStore.BackupDataStore();

            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaCCInfo2(AdvanceReceptionEntity.SelectedHopeTabNo);
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog5();
            (parenVm as QRConfirmSubscriptionPageViewModel).CallApiCancellation(SelfCallBackDelete);

            // Returns as soon as the API call is started. The list update happens later in
            // CallBackDeteteProcess, which also closes the activity indicator shown here.
            await Task.CompletedTask;
        }

        /// <summary>
        /// 繰上 - 削除CallBack
        /// </summary>
        private async Task CallBackDeteteProcess()
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaPYDtil5(AdvanceReceptionEntity.SelectedHopeTabNo);
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaRARCon2(AdvanceReceptionEntity.SelectedHopeTabNo);
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaRSRute(AdvanceReceptionEntity.SelectedHopeTabNo);

            // Removes the slot for the tab being deleted. With SelectedHopeTabNo 2, index 1 goes,
            // and the entries after it shift down one place.
            AdvanceReceptionEntity.ConfirmSubscriptionList.Remove(AdvanceReceptionEntity.ConfirmSubscriptionList[AdvanceReceptionEntity.SelectedHopeTabNo - 1]);
            // Must run before the next line, because it appends a placeholder that restores the
            // slot count the selection index depends on.
            UpdateViewDeleteAfterStare(AdvanceReceptionEntity);
            // Keeps the same tab number selected. After deleting tab 3 from three real slots,
            // index 2 now holds the new placeholder.
            AdvanceReceptionEntity.SelectedConfirmSubscription = AdvanceReceptionEntity.ConfirmSubscriptionList[AdvanceReceptionEntity.SelectedHopeTabNo - 1];
            (parenVm as QRConfirmSubscriptionPageViewModel)._modelInstance.DoClosePopUpActivityIndicator();

            // Result: the transfers, the list update and the indicator close all happen inside
            // this callback.
            await Task.CompletedTask;
        }

        /// <summary>
        /// 繰上 - 削除後の制御
        /// </summary>
        private void UpdateViewDeleteAfterStare(AdvanceReceptionEntity entity)
        {
            // Appends a third-slot placeholder to replace the removed entry. It is disabled at
            // first and enabled below when the layout needs it.
            entity.ConfirmSubscriptionList.Add(new ConfirmSubscriptionEntity()
            {
                GuidanceNodata = string.Format(Constant.str_Guidance_DSAJS112_7, 3),
                AddApplicationIsEnabled = false,
                AddApplicationIsVisible = true
            });

            // Counts the leading slots that have real detail. The loop stops at the first
            // placeholder, whose ConfirmSubscriptionDetail is null.
            var index = 0;
            foreach (var confirmSubscriptionEntity in entity.ConfirmSubscriptionList)
            {
                if (confirmSubscriptionEntity.ConfirmSubscriptionDetail == null)
                {
                    break;
                }
                index++;
            }

            // One real slot left, for example from [real, real, placeholder], which becomes [real,
            // placeholder, new placeholder] after the removal. The last application cannot be
            // deleted, and slot 1 becomes the enabled "add" slot labelled 2.
            if (index == 1)
            {
                // Slot 0 must hold real detail here, or this dereference fails.
                entity.ConfirmSubscriptionList[0].ConfirmSubscriptionDetail.DeleteApplicationIsEnabled = false;
                entity.ConfirmSubscriptionList[0].AddApplicationIsVisible = false;

                // Relabels the placeholder now in slot 1 from 3 to 2 and enables adding. Slot 2
                // keeps the disabled placeholder appended above.
                entity.ConfirmSubscriptionList[1].GuidanceNodata = string.Format(Constant.str_Guidance_DSAJS112_7, 2);
                entity.ConfirmSubscriptionList[1].AddApplicationIsEnabled = true;
                entity.ConfirmSubscriptionList[1].AddApplicationIsVisible = true;
            }
            else
            {
                // Two real slots left, from three real ones. Both can be deleted, and the appended
                // placeholder in slot 2 becomes the enabled add target.
                entity.ConfirmSubscriptionList[0].ConfirmSubscriptionDetail.DeleteApplicationIsEnabled = true;
                entity.ConfirmSubscriptionList[0].AddApplicationIsVisible = false;

                entity.ConfirmSubscriptionList[1].ConfirmSubscriptionDetail.DeleteApplicationIsEnabled = true;
                entity.ConfirmSubscriptionList[1].AddApplicationIsVisible = false;

                // Only the trailing placeholder offers "add". The real slots hide the add button.
                entity.ConfirmSubscriptionList[2].AddApplicationIsEnabled = true;
                entity.ConfirmSubscriptionList[2].AddApplicationIsVisible = true;
            }
        }

        /// <summary>
        /// 繰上 - 【「申し込みを追加する」ボタン】をタップした
        /// </summary>
        private async Task AddApplicationClicked()
        {
            // Button wrapper around AddApplicationProcess.
            await AddApplicationProcess();
        }

        /// <summary>
        /// 繰上 - 【「申し込みを追加する」ボタン】処理
        /// </summary>
        private async Task AddApplicationProcess()
        {
            //データストアをバックアップします
            localDataStore.BackupDataStore();

            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog6();

            // Same credit lookup as the change flow. It differs only in the parent calls it feeds:
            // operation log 6 and screen state 13.
            var creditEntity = AdvanceReceptionEntity.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaScrStt13(creditEntity?.CreditNo, AdvanceReceptionEntity.SelectedHopeTabNo);
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaPHCond();

            // Adding also goes through the route search result screen.
            await NavigateTo105();
        }

        /// <summary>
        /// 繰上 - 【「この内容で申し込む」ボタン】をタップした
        /// </summary>
        private async Task ConfirmApplicationClicked()
        {
            // Button wrapper around ConfirmApplicationProcess.
            await ConfirmApplicationProcess();
        }

        /// <summary>
        /// 繰上 - 【「この内容で申し込む」ボタン】処理
        /// </summary>
        private async Task ConfirmApplicationProcess()
        {
            //データストアをバックアップします
            localDataStore.BackupDataStore();

            // 入力チェック処理
            if ((parenVm as QRConfirmSubscriptionPageViewModel).InputErrorCheck(AdvanceReceptionEntity.PaymentWayList))
            {
                // A failed input check abandons the flow, so the backup taken just above is
                // cleared before returning.
                localDataStore.BackUpDataClear();
                // Nothing else runs on an input error. The parent's check is expected to have
                // informed the user.
                return;
            }

            // Collected notice text. It is empty when no notice condition applies.
            var str = GetHeadsUp();

            // With no notices the confirmation goes on at once without a dialog.
            if (string.IsNullOrEmpty(str))
            {
                NextConfirmContentProcess();
            }
            else
            {
                // The left button いいえ runs StopConfirmContentProcess and the right button はい runs
                // NextConfirmContentProcess. The text is shown in the left-aligned dialog.
                await ShowDisplayAlertLeftAlignment("ご注意事項", str, "いいえ", "はい", StopConfirmContentProcess, NextConfirmContentProcess);
            }

            // The dialog push is awaited, but the chosen callback runs later when the user taps a
            // button.
            await Task.CompletedTask;
        }

        /// <summary>
        /// Declining the notices clears the backup taken in ConfirmApplicationProcess and leaves
        /// the screen unchanged.
        /// </summary>
        private void StopConfirmContentProcess()
        {
            localDataStore.BackUpDataClear();
        }

        /// <summary>
        /// async void because it is used as a plain Action callback from the dialog. Exceptions
        /// here are not returned to a caller.
        /// </summary>
        private async void NextConfirmContentProcess()
        {
            // 発券抑止テーブルのデータが存在する場合 
            if ((parenVm as QRConfirmSubscriptionPageViewModel).CheckDeleteTable())
            {
                // When CheckDeleteTable returns true, the confirmation is not sent. The backup is
                // cleared and the user is told to go home using comment 018169.
                localDataStore.BackUpDataClear();

                var commentSetting = localDataStore.GetDataStore<CommentSetting>();
                var commentStr = commentSetting.GetCommentStore("018169");

                // The final argument is passed through to
                // AfteConfirmationReturnToHOMEDialogDisplay as given.
                await AfteConfirmationReturnToHOMEDialogDisplay(commentStr, string.Empty, "ホーム画面に戻る", 1);
                return;
            }

            //決済情報
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaScrStt7();
            // The next line reads SecurityCode without a null check, so this path expects a
            // checked payment entry to exist.
            var creditEntity = AdvanceReceptionEntity.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaPYDtil2(creditEntity?.CreditNo, creditEntity.SecurityCode);
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaQrticketdeviceinfo();

            // The parent chooses the completion screen. The log call records the target screen id
            // before navigating.
            if ((parenVm as QRConfirmSubscriptionPageViewModel).IsNavigateTo113())
            {
                (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog7("DSAJS113");

                await NavigateTo113();
            }
            else
            {
                (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog7("DSAJS173");
                await NavigateTo173();
            }
        }

        /// <summary>
        /// 繰上 - ご注意事項取得処理
        /// </summary>
        private string GetHeadsUp()
        {
            // Comment ids are added in the order of the checks below. That order is the order of
            // the lines in the final notice text.
            var list = new List<string>();

            // Screen state flags that decide which notices apply.
            var scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Both flags must equal "1".
            if (scrStt.ReservationKbn == "1" && scrStt.BusinessKbn == "1")
            {
                list.Add("018005");
            }

            // && binds tighter than ||, so this reads (BusinessKbn "2" and JoshahenkoKbn "1") or
            // BusinessKbn "1". The same test guards the 018003 and 018004 checks below.
            if (scrStt.BusinessKbn == "2" && scrStt.JoshahenkoKbn == "1" || scrStt.BusinessKbn == "1")
            {
                // True when at least one route has an ExTicket with HakkenKbn "2". Null RouteInfos
                // or null ExTickets make the comparison false, so no notice is added.
                if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.HakkenKbn == "2").Count() > 0).Count() > 0)
                {
                    list.Add("018002");
                }
            }

            // Reads as ReservationKbn not "1", or ReservationKbn "1" together with some route
            // having an ExTicket with HakkenKbn "4".
            if (scrStt.ReservationKbn != "1"
                || scrStt.ReservationKbn == "1"
                && localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.HakkenKbn == "4").Count() > 0).Count() > 0)
            {
                if (scrStt.BusinessKbn == "1")
                {
                    // Always added in this branch when BusinessKbn is "1". The next two checks may
                    // add more.
                    list.Add("020001");

                    // Uses the passenger counts of the first route in slot 0. For example, 1 adult
                    // + 1 child = 2, so 020002 is added. RouteList.First() throws if that list is
                    // empty.
                    if (AdvanceReceptionEntity.ConfirmSubscriptionList[0].ConfirmSubscriptionDetail.RouteList.First().AdultCnt
                    + AdvanceReceptionEntity.ConfirmSubscriptionList[0].ConfirmSubscriptionDetail.RouteList.First().ChildCnt >= 2)
                    {
                        list.Add("020002");
                    }

                    var isSwitchAutoCheckIn = false;
                    foreach (var item in AdvanceReceptionEntity.ConfirmSubscriptionList)
                    {
                        // Stops scanning further slots once a match has been found.
                        if(isSwitchAutoCheckIn)
                            break;

                        // Placeholder slots have no detail and are skipped.
                        if (item.ConfirmSubscriptionDetail != null
                            && item.ConfirmSubscriptionDetail.RouteList.Count() > 0)
                        {
                            foreach (var route in item.ConfirmSubscriptionDetail.RouteList)
                            {
                                // Stops scanning further routes of the same slot after a match.
                                if(isSwitchAutoCheckIn)
                                    break;

                                // The round-trip QR handling in ItemTransferToView sets some route
                                // SectionList values to null, so they are checked here.
                                if (route.SectionList != null)
                                {
                                    foreach (var section in route.SectionList)
                                    {
                                        // Looks up the station rows by code in the local
                                        // Appekekiqrinfo table. Find yields null when no code
                                        // matches, and the ?. tests below treat that as no match.
                                        var departmentStation = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.DepartEkiCode));
                                        var arrivalStation = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.ArrivalEkiCode));
                                        // Matches when either the departure or the arrival station
                                        // has Ekflself "1" and Ekflautocheckin "0".
                                        if (departmentStation?.Ekflself == "1" && departmentStation?.Ekflautocheckin == "0"
                                            || arrivalStation?.Ekflself == "1" && arrivalStation?.Ekflautocheckin == "0")
                                        {
                                            isSwitchAutoCheckIn = true;
                                            // Leaves only the section loop. The two outer loops
                                            // stop through the flag checks above.
                                            break;
                                        }

                                    }
                                }
                            }
                        }
                    }
                    if (isSwitchAutoCheckIn)
                    {
                        list.Add("020003");
                    }
                }

                // Same two-or-more passenger test as 020002, but for BusinessKbn "2".
                if (scrStt.BusinessKbn == "2" && AdvanceReceptionEntity.ConfirmSubscriptionList[0].ConfirmSubscriptionDetail.RouteList.First().AdultCnt
                    + AdvanceReceptionEntity.ConfirmSubscriptionList[0].ConfirmSubscriptionDetail.RouteList.First().ChildCnt >= 2)
                {
                    list.Add("020004");
                }

                // Any non-empty AdditionalTicketsFlg adds 020005.
                if (!string.IsNullOrEmpty(scrStt.AdditionalTicketsFlg))
                {
                    list.Add("020005");
                }
            }

            if (scrStt.BusinessKbn == "2" && scrStt.JoshahenkoKbn == "1" || scrStt.BusinessKbn == "1")
            {
                if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.RyoKiwariKbn == "3").Count() > 0).Count() > 0)
                {
                    list.Add("018003");
                }
            }

            // Same guard again, for ExTickets with RyoKiwariKbn "4".
            if (scrStt.BusinessKbn == "2" && scrStt.JoshahenkoKbn == "1" || scrStt.BusinessKbn == "1")
            {
                if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.RyoKiwariKbn == "4").Count() > 0).Count() > 0)
                {
                    list.Add("018004");
                }
            }

            // Each collected id is turned into its text through CommentSetting. The texts are
            // joined with the platform newline, one notice per line.
            if (list.Any())
            {
                var commentSetting = localDataStore.GetDataStore<CommentSetting>();
                return string.Join(System.Environment.NewLine, list.Select(x => commentSetting.GetCommentStore(x)));
            }

            // Empty tells ConfirmApplicationProcess to skip the dialog.
            return string.Empty;
        }

        /// <summary>
        /// 繰上 - 【「申し込みをキャンセル」ボタン】をタップした
        /// </summary>
        private async Task CancelApplicationClicked()
        {
            // Button wrapper around CancelApplicationProcess.
            await CancelApplicationProcess();
        }

        /// <summary>
        /// 繰上 - 申し込みをキャンセル処理
        /// </summary>
        private async Task CancelApplicationProcess()
        {
            // Uses comment 018001 as the question text.
            var commentSetting = localDataStore.GetDataStore<CommentSetting>();
            var commentStr = commentSetting.GetCommentStore("018001");
            // Only the left button はい has a callback. いいえ closes the dialog without doing
            // anything.
            await ShowDisplayAlert("ご注意事項", commentStr, "はい", "いいえ", NextCancelApplicationProcess);
        }

        /// <summary>
        /// ご注意事項はい続ける
        /// </summary>
        private async void NextCancelApplicationProcess()
        {
            //ポップアップ制御
            (parenVm as QRConfirmSubscriptionPageViewModel)._modelInstance.DoShowPopUpActivityIndicator();

            //データストアをバックアップします
            localDataStore.BackupDataStore();

            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaCCInfo1();
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaRARCon3();
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog8();

            // 発券抑止テーブルのデータが存在する場合 
            if ((parenVm as QRConfirmSubscriptionPageViewModel).CheckDeleteTable())
            {
                // When CheckDeleteTable returns true, the cancellation API is not called. The
                // backup is cleared and the cancellation completion runs directly.
                localDataStore.BackUpDataClear();
                // Awaited directly here, whereas the API path reaches the same method through
                // SelfCallBackCancellation.
                await CallBackCancellationProcess();
                // Skips the API call below.
                return;
            }

            (parenVm as QRConfirmSubscriptionPageViewModel).CallApiCancellation(SelfCallBackCancellation);
        }

        /// <summary>
        /// 繰上 - CallBackCancellationProcess
        /// </summary>
        public async Task CallBackCancellationProcess()
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaScrStt8();

            // Runs after the parent writes screen state 8 for this screen. It then returns the
            // user to tab index 2.
            await NavigateTo102();
        }

        /// <summary>
        /// 繰上 - データストア～ビュー転送項目
        /// </summary>
        private void ItemTransferToView(AdvanceReceptionEntity entity)
        {
            // Route data for every desired order. Its RouteInfos are grouped below, one group per
            // application slot.
            var dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

            // A fresh collection, so slots left from an earlier build do not carry over.
            entity.ConfirmSubscriptionList = new ObservableCollection<ConfirmSubscriptionEntity>();
            // Ordering groups by DesiredOrder puts the first desired order in slot 0. For example,
            // keys 2 and 1 produce slots for 1 and then 2.
            foreach (var routeInfoData in dtaRSRute.RouteInfos.GroupBy(x => x.DesiredOrder).OrderBy(x => x.Key))
            {
                ConfirmSubscriptionEntity confirmSubscriptionEntity = new ConfirmSubscriptionEntity();

                // The matching result entry supplies totals and points. First throws if DtaRARCon
                // has no entry for this desired order.
                var raRsltInfo = localDataStore.GetDataStore<DtaRARCon>().RaRsltInfo.First(x => x.DesiredOrder == routeInfoData.Key.Value);

                confirmSubscriptionEntity.ConfirmSubscriptionDetail = new ConfirmSubscriptionDetailEntity();
                confirmSubscriptionEntity.ConfirmSubscriptionDetail.TotalPurchaseAmount = raRsltInfo.TotalRyokin.TotalShiharai;
                // Uses the fixed text Constant.str_Guidance_DSAJS112_5.
                confirmSubscriptionEntity.ConfirmSubscriptionDetail.ReservationDetails = Constant.str_Guidance_DSAJS112_5;
                confirmSubscriptionEntity.ConfirmSubscriptionDetail.RouteList = new ObservableCollection<RouteEntity>();
                var hasFukuro = false;
                // QR pass: only routes whose widest-span ticket has JoshaHakkenKbn "4" get a QR
                // route header plus one ticket section.
                foreach (var routeInfo in routeInfoData.OrderBy(x => x.OfukuKbn))
                {
                    if (routeInfo is not null)
                    {
                        // SubFunction picks the ticket with the largest RosenNo span of this
                        // route.
                        var exTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);
                        if (exTicket is not null && exTicket.JoshaHakkenKbn == "4")
                        {
                            var route = CreateQrRouteData(routeInfo);

                            CreateQrSectionData(routeInfo, route);

                            // QR routes are added before the regular routes built in the later
                            // loop.
                            confirmSubscriptionEntity.ConfirmSubscriptionDetail.RouteList.Add(route);
                        }

                    }
                }

                // For a round-trip QR ticket, a second header is made from the last route by
                // OfukuKbn. The ticket section moves from the first header to it.
                if ((parenVm as QRConfirmSubscriptionPageViewModel).IsRoundtripQrTicket(routeInfoData.OrderBy(x => x.OfukuKbn).First()))
                {
                    var route = CreateQrRouteData(routeInfoData.OrderBy(x => x.OfukuKbn).Last());
                    // This line must come before the next one, which sets the first header's
                    // section list to null.
                    route.SectionList = confirmSubscriptionEntity.ConfirmSubscriptionDetail.RouteList.First().SectionList;
                    confirmSubscriptionEntity.ConfirmSubscriptionDetail.RouteList.First().SectionList = null;
                    confirmSubscriptionEntity.ConfirmSubscriptionDetail.RouteList.Add(route);
                }

                // When any route in the group has OfukuKbn "2", outbound and return labels are
                // shown on the regular routes.
                hasFukuro = routeInfoData.Any(x => x.OfukuKbn == "2");

                foreach (var routeInfo in routeInfoData.OrderBy(x => x.OfukuKbn))
                {
                    // Regular pass: each route with at least one section gets a full route entry
                    // through CreateRouteData.
                    if (routeInfo?.Sections != null && routeInfo?.Sections.Length > 0)
                    {
                        confirmSubscriptionEntity.ConfirmSubscriptionDetail.RouteList.Add(CreateRouteData(routeInfo, hasFukuro));
                    }
                }

                // Points shown at the maximum include bonus points, treated as 0 when null. For
                // example, 120 base + null bonus gives 120.
                confirmSubscriptionEntity.ConfirmSubscriptionDetail.PaymentInfor = new PaymentInforEntity()
                {
                    AdultCount = dtaRSRute.NumOfPassengers.AdultCnt,
                    ChildCount = dtaRSRute.NumOfPassengers.ChildCnt,
                    TotalAmount = raRsltInfo.TotalRyokin.TotalShiharai,
                    MaxPointsCanGet = raRsltInfo.PointInfo.GetPoints + raRsltInfo.PointInfo.BonusPoints.GetValueOrDefault(0),
                    BasicPoints = raRsltInfo.PointInfo.GetPoints,
                    PointErrFlg = raRsltInfo.PointInfo.FuyoPointErrFlg.GetValueOrDefault(false)
                };

                // The bonus line is filled only when the group has at least one route with
                // sections.
                if (routeInfoData.Any(x => x.Sections != null && x.Sections.Length > 0))
                {
                    confirmSubscriptionEntity.ConfirmSubscriptionDetail.PaymentInfor.BonusPoints = raRsltInfo.PointInfo.BonusPoints.GetValueOrDefault(0);
                }

                // Visible in every case, whether or not BonusPoints was set above.
                confirmSubscriptionEntity.ConfirmSubscriptionDetail.PaymentInfor.BonusPointsIsVisible = true;

                entity.ConfirmSubscriptionList.Add(confirmSubscriptionEntity);
            }

            // The parent builds the payment list and keeps the entity's UpdateConfirmSubscription
            // method as its callback.
            entity.PaymentWayList = (parenVm as QRConfirmSubscriptionPageViewModel).GetPaymentWayInfo(entity.UpdateConfirmSubscription);

            // Pads the list with placeholder slots. The tab handlers rely on this.
            UpdateViewStare(entity);

            entity.SelectedHopeTabNo = 1;
            // Starts on tab 1. This needs at least one route group, since slot 0 must exist.
            entity.SelectedConfirmSubscription = entity.ConfirmSubscriptionList[0];
        }

        /// <summary>
        /// 申し込み状態による制御
        /// </summary>
        private void UpdateViewStare(AdvanceReceptionEntity entity)
        {
            // Nothing is added or changed when the count is outside 1 to 3.
            if (entity.ConfirmSubscriptionList.Count == 1)
            {
                // A single application cannot be deleted, and the add button is hidden on real
                // slots.
                entity.ConfirmSubscriptionList[0].ConfirmSubscriptionDetail.DeleteApplicationIsEnabled = false;
                entity.ConfirmSubscriptionList[0].AddApplicationIsVisible = false;

                // Placeholder for slot 2, labelled 2 through the format string. It is enabled
                // because it is the next free slot.
                entity.ConfirmSubscriptionList.Add(new ConfirmSubscriptionEntity()
                {
                    GuidanceNodata = string.Format(Constant.str_Guidance_DSAJS112_7, 2),
                    AddApplicationIsEnabled = true,
                    AddApplicationIsVisible = true
                });

                // Placeholder for slot 3, shown but disabled until slot 2 is used.
                entity.ConfirmSubscriptionList.Add(new ConfirmSubscriptionEntity()
                {
                    GuidanceNodata = string.Format(Constant.str_Guidance_DSAJS112_7, 3),
                    AddApplicationIsEnabled = false,
                    AddApplicationIsVisible = true
                });
            }
            else if (entity.ConfirmSubscriptionList.Count == 2)
            {
                // With two applications either one can be deleted, and adding is offered only in
                // the new third slot.
                entity.ConfirmSubscriptionList[0].ConfirmSubscriptionDetail.DeleteApplicationIsEnabled = true;
                entity.ConfirmSubscriptionList[1].ConfirmSubscriptionDetail.DeleteApplicationIsEnabled = true;

                entity.ConfirmSubscriptionList[0].AddApplicationIsVisible = false;
                entity.ConfirmSubscriptionList[1].AddApplicationIsVisible = false;

                // The third slot is the only free one, so its add button is enabled.
                entity.ConfirmSubscriptionList.Add(new ConfirmSubscriptionEntity()
                {
                    GuidanceNodata = string.Format(Constant.str_Guidance_DSAJS112_7, 3),
                    AddApplicationIsEnabled = true,
                    AddApplicationIsVisible = true
                });
            }
            else if (entity.ConfirmSubscriptionList.Count == 3)
            {
                // All three slots are real. Each can be deleted, and no add button is shown.
                entity.ConfirmSubscriptionList[0].ConfirmSubscriptionDetail.DeleteApplicationIsEnabled = true;
                entity.ConfirmSubscriptionList[1].ConfirmSubscriptionDetail.DeleteApplicationIsEnabled = true;
                entity.ConfirmSubscriptionList[2].ConfirmSubscriptionDetail.DeleteApplicationIsEnabled = true;

                entity.ConfirmSubscriptionList[0].AddApplicationIsVisible = false;
                entity.ConfirmSubscriptionList[1].AddApplicationIsVisible = false;
                entity.ConfirmSubscriptionList[2].AddApplicationIsVisible = false;
            }
        }

        /// <summary>
        /// 経路情報作成
        /// </summary>
        private RouteEntity CreateRouteData(RouteInfo routeInfo, bool isHasFukuro)
        {
            // Builds a regular route entry with one section per train leg. Each leg's ticket
            // labels, seat info and point breakdown are filled in.
            RouteEntity route = new RouteEntity();

            // OfukuKbn "1" means the outbound label. Every other value gets the return label.
            if (routeInfo.OfukuKbn == "1")
            {
                route.OutboundOrInboundText = "行きの列車";
            }
            else
            {
                route.OutboundOrInboundText = "帰りの列車";
            }

            if(isHasFukuro)
            {
                route.OutboundOrInboundTextIsVisiable = true;
            }
            else
            {
                route.OutboundOrInboundTextIsVisiable = false;
            }

            route.RideDate = (parenVm as QRConfirmSubscriptionPageViewModel).ConvertToRideDateText(routeInfo.DepartYYMMDD);
            // Departure and arrival are parsed from HHmm strings.
            route.DepartureDateTime = Functions.StringToDateTime(routeInfo.departTHHMM, "HHmm");
            route.ArrivalDateTime = Functions.StringToDateTime(routeInfo.ArrivalTHHMM, "HHmm");
            route.TimeRequired = routeInfo.RequiredTMM;
            route.ChangeCnt = routeInfo.ChangeCnt;
            // The stored distance is divided by 10. For example, 5524 becomes 552.4.
            route.EkTei = Convert.ToDecimal(routeInfo.EkTei) / 10;
            // Passenger counts come from the shared DtaRSRute, so they are the same for every
            // route.
            var passenger = localDataStore.GetDataStore<DtaRSRute>();
            route.AdultCnt = passenger.NumOfPassengers.AdultCnt;
            route.ChildCnt = passenger.NumOfPassengers.ChildCnt;
            route.SectionList = new ObservableCollection<SectionEntity>();
            foreach (RSRuteSection sectionInfo in routeInfo.Sections)
            {
                var section = new SectionEntity();

                // Finds the first ExTicket whose range RosenNoB to RosenNoE includes the leg's
                // RosenNo. !(E < N) means N <= E. First throws if none matches.
                var exTicket = routeInfo.ExTickets.First(x => x.RosenNoB <= sectionInfo.RosenNo && !(x.RosenNoE < sectionInfo.RosenNo));

                section.IsQrTicket = false;
                section.TrainName = sectionInfo.HcTrain.Train.LtrainName;
                section.TrainTypeName = sectionInfo.HcTrain.Train.TrainSbtName;

                // The parent resolves the facility of the leg. Its SetsubiSbt decides the ticket
                // name and the seat layout below.
                var facility = (parenVm as QRConfirmSubscriptionPageViewModel).GetFacilityInfo(sectionInfo);

                // HakkenKbn "2", "3" and "4" each get their own label. For other values KippuKbn
                // and KippuName stay unset.
                if (exTicket.HakkenKbn == "2")
                {
                    section.KippuKbn = "新幹線eチケット";
                    // SetsubiSbt "9" picks the setting key ending in UnreservedETicket. Any other
                    // value picks the Reserved key.
                    if(facility.SetsubiSbt == "9")
                    {
                        section.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedETicket");
                    }
                    else
                    {
                        section.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedETicket");
                    }
                }
                else if (exTicket.HakkenKbn == "3")
                {
                    section.KippuKbn = "在来線チケットレス";
                    section.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindTicketless");
                }
                else if (exTicket.HakkenKbn == "4")
                {
                    section.KippuKbn = "Ｑチケ";
                    // Under HakkenKbn "4", the name depends on TrainKbn "1" with or without
                    // SetsubiSbt "9", or on TrainKbn "2". Other TrainKbn values leave the name
                    // unset.
                    if(sectionInfo.TrainKbn == "1" && facility.SetsubiSbt == "9")
                    {
                        section.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedQRTicket");
                    }
                    else if(sectionInfo.TrainKbn == "1" && facility.SetsubiSbt != "9")
                    {
                        section.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedQRTicket");
                    }
                    else if (sectionInfo.TrainKbn == "2")
                    {
                        section.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindQRConventionalTicket");
                    }
                }
                section.DepartEkiName = sectionInfo.FromStationName;
                section.DepartEkiCode = sectionInfo.JEkiCd;
                section.ArrowOrVectorImage = "arrow_forward.png";
                section.ArrivalEkiName = sectionInfo.ToStationName;
                section.ArrivalEkiCode = sectionInfo.KEkiCd;
                // The date part of both values comes from the leg's DepartYYMMDD string.
                section.DeraptDateTime = Functions.StringToDateTime(sectionInfo.DepartYYMMDD + sectionInfo.DepartTHHMM);
                section.ArrivalDateTime = Functions.StringToDateTime(sectionInfo.DepartYYMMDD + sectionInfo.ArrivalTHHMM);
                // Icon, title and subtext for the facility line, built from the leg's facility
                // codes.
                var showText = new Functions.ResultFacilityIconFileNameAndTextName(facility.SetsubiSbt, facility.GcSkbt, facility.KosituFutai);
                // SetsubiSbt "9" rows hide the seat assignment condition. Other rows show it.
                if (facility.SetsubiSbt == "9")
                {
                    section.SeatList = new ObservableCollection<Share.SeatConditionsEntity>()
                    {
                        new Share.SeatConditionsEntity()
                        {
                            IsVisibleBorder = false,
                            FacilityIcon = showText.IconFileName,
                            FacilityTitle = showText.TextName,
                            FacilityComment = showText.SubText,
                            IsVisibleSeatAssignCondition = false
                        }
                    };
                }
                else
                {
                    // Seat condition text is computed for the total passenger count. For example,
                    // 2 adults + 1 child gives 3.
                    var seatShowText = new ResultSeatAssignConditionText(sectionInfo, passenger.NumOfPassengers.AdultCnt + passenger.NumOfPassengers.ChildCnt);
                    section.SeatList = new ObservableCollection<Share.SeatConditionsEntity>()
                    {
                        new Share.SeatConditionsEntity()
                        {
                            IsVisibleBorder = false,
                            FacilityIcon = showText.IconFileName,
                            FacilityTitle = showText.TextName,
                            FacilityComment = showText.SubText,
                            IsVisibleSeatAssignCondition = true,
                            EndOrCenterText = seatShowText.EndOrCenterText,
                            SeatAssignConditionText = seatShowText.SeatConditionsText
                        }
                    };
                }
                // A ticket spanning several legs shows its breakdown only on its last leg. For a
                // ticket covering 1 to 3, legs 1 and 2 are hidden and leg 3 is shown. A single-leg
                // ticket always shows it.
                if (exTicket.RosenNoB != exTicket.RosenNoE && sectionInfo.RosenNo != exTicket.RosenNoE)
                {
                    section.IsVisibleDetailArea = false;
                }
                else
                {
                    section.IsVisibleDetailArea = true;

                    // Section mode: the ExTicket is passed, the plain ticket is null, and the
                    // leg's RosenNo selects which fares and points are summed.
                    section.DetailList =
                    CreateAdvanceReceptionDetailList(exTicket,
                    null,
                    routeInfo.DesiredOrder.Value,
                    routeInfo.OfukuKbn,
                    sectionInfo.RosenNo,
                    route.AdultCnt,
                    route.ChildCnt);

                    section.DetailTitle = (parenVm as QRConfirmSubscriptionPageViewModel).GetDetailTitle(section.DetailList);
                    // Shares the view model's expand command so tapping the icon toggles this
                    // section.
                    section.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
                }

                route.SectionList.Add(section);
            }

            return route;
        }

        /// <summary>
        /// 経路情報作成
        /// </summary>
        private RouteEntity CreateQrRouteData(RouteInfo routeInfo)
        {
            // Header-only route for a QR ticket. Sections are added by CreateQrSectionData, or
            // moved in for round trips.
            RouteEntity route = new RouteEntity()
            {
                OutboundOrInboundTextIsVisiable = false,
                RideDate = (parenVm as QRConfirmSubscriptionPageViewModel).ConvertToRideDateText(routeInfo.DepartYYMMDD),
                DepartureDateTime = Functions.StringToDateTime(routeInfo.departTHHMM, "HHmm"),
                ArrivalDateTime = Functions.StringToDateTime(routeInfo.ArrivalTHHMM, "HHmm"),
                TimeRequired = routeInfo.RequiredTMM,
                ChangeCnt = routeInfo.ChangeCnt,
                EkTei = Convert.ToDecimal(routeInfo.EkTei) / 10
            };

            // Same passenger counts as in CreateRouteData.
            var passenger = localDataStore.GetDataStore<DtaRSRute>();
            route.AdultCnt = passenger.NumOfPassengers.AdultCnt;
            route.ChildCnt = passenger.NumOfPassengers.ChildCnt;

            return route;
        }

        /// <summary>
        /// 経路情報作成
        /// </summary>
        private RouteEntity CreateQrSectionData(RouteInfo routeInfo, RouteEntity routeEntity)
        {
            // Builds the single ticket section of a QR route from its widest-span ticket,
            // replacing any earlier section list. It returns the same route object it was given.
            routeEntity.SectionList = new ObservableCollection<SectionEntity>();

            //乗車券
            var exTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);
            // The section shows the ticket's guide station names and codes, not train legs.
            var section = new SectionEntity()
            {
                IsQrTicket = true,
                TrainName = "乗車券",
                KippuKbn = "Ｑチケ",
                KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindBasicFareTicket"),
                DepartEkiName = exTicket.DepartGuideDsp,
                DepartEkiCode = exTicket.JEkiCd,
                ArrivalEkiName = exTicket.ArriveGuideDsp,
                ArrivalEkiCode = exTicket.KEkiCd
            };

            // Outbound routes (OfukuKbn "1") read the outbound result store. All others read the
            // return result store.
            var dtaOBRslt = routeInfo.OfukuKbn == "1" ? localDataStore.GetDataStore<DtaOBRslt>().Obrslt : localDataStore.GetDataStore<DtaRTRslt>().Rtrslt;
            // The validity period starts at the first path's DateTimeOfUse.
            section.TicketPeriodStartDateTime = Functions.StringToDateTime(dtaOBRslt.Paths[0].DateTimeOfUse);
            // The end date counts the start day. For example, YuKikan 2 from the 10th ends on the
            // 11th.
            section.TicketPeriodEndDateTime = section.TicketPeriodStartDateTime.AddDays(exTicket.YuKikan - 1);

            // JoshaSbt "2" shows the round-trip image instead of the forward arrow.
            if (exTicket.JoshaSbt == "2")
            {
                section.ArrowOrVectorImage = "round_trip_vector.png";
            }
            else
            {
                section.ArrowOrVectorImage = "arrow_forward.png";
            }

            section.IsVisibleDetailArea = true;

            // Ticket mode: the ExTicket is null, the ticket is passed, and rosenNo is null, so
            // only the ticket's fare is used.
            section.DetailList = CreateAdvanceReceptionDetailList(
                                    null,
                                    exTicket,
                                    routeInfo.DesiredOrder.Value,
                                    routeInfo.OfukuKbn,
                                    null,
                                    routeEntity.AdultCnt,
                                    routeEntity.ChildCnt
                                    );

            section.DetailTitle = (parenVm as QRConfirmSubscriptionPageViewModel).GetDetailTitle(section.DetailList);
            section.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;

            routeEntity.SectionList.Add(section);

            return routeEntity;
        }

        /// <summary>
        /// 確認申し込み内容明細作成
        /// </summary>
        private ObservableCollection<DiscountDetailEntity> CreateAdvanceReceptionDetailList(RSRuteExTicket exTicket, RSRuteTicket rSRuteTicket, int desiredOrder, string ofukuKbn, int? rosenNo, int adultCnt, int childCnt)
        {
            // Fills a list of breakdown rows through the parent's AddDetailEntityData in one of
            // two modes, chosen by whether rSRuteTicket is null.
            ObservableCollection<DiscountDetailEntity> details = new ObservableCollection<DiscountDetailEntity>();

            // A true flag from DtaRLInfo is passed to every row and suppresses the bonus rows
            // below.
            var pointErrorFlg = GetPointErrorFlgByDtaRLInfo();
            // Base fare totals. In section mode they are summed by the end RosenNo; in ticket mode
            // they come from the widest matching ticket.
            var unitPointByTic = GetSummaryTicketByDtaRARCon(desiredOrder, ofukuKbn, rosenNo, rSRuteTicket);
            // Section mode needs rosenNo, because the .Value below throws when it is null.
            if (rSRuteTicket is null)
            {
                // Charge totals for ExTickets of this direction ending at this leg.
                var sumRyokinData = GetSummaryRyokinByDtaRARCon(desiredOrder, ofukuKbn, rosenNo.Value);
                var process = GetSummaryProcessByDtaRARCon(desiredOrder, ofukuKbn, rosenNo.Value, null);
                // Points are per person. For example, adult unit 50 with 2 adults gives 100 on the
                // row.
                var unitPoints = process.UnitPoints;
                // HakkenKbn "4" legs show only the charge amount. Other legs add the base fare to
                // it. CalcDivision on the parent receives each total together with its passenger
                // count.
                if(exTicket.HakkenKbn == "4")
                {
                    (parenVm as QRConfirmSubscriptionPageViewModel)
                        .AddDetailEntityData(details,
                                            QRConfirmSubscriptionPageViewModel.DetailType.Amount,
                                            (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(sumRyokinData.AdultRefTotalRyokin, adultCnt),
                                            (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(sumRyokinData.ChildRefTotalRyokin, childCnt),
                                            adultCnt,
                                            childCnt,
                                            exTicket.KiwariWamei,
                                            pointErrorFlg,
                                            unitPoints.Adult * adultCnt,
                                            unitPoints.Child * childCnt);
                }
                else
                {
                    (parenVm as QRConfirmSubscriptionPageViewModel)
                    .AddDetailEntityData(details,
                                        QRConfirmSubscriptionPageViewModel.DetailType.Amount,
                                        (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(unitPointByTic.AdultRefTotalUnchin + sumRyokinData.AdultRefTotalRyokin, adultCnt),
                                        (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(unitPointByTic.ChildRefTotalUnchin + sumRyokinData.ChildRefTotalRyokin, childCnt),
                                        adultCnt,
                                        childCnt,
                                        exTicket.KiwariWamei,
                                        pointErrorFlg,
                                        unitPoints.Adult * adultCnt,
                                        unitPoints.Child * childCnt);
                    // Bonus rows are added only when the point error flag is false, one row per
                    // collected bonus entry.
                    if (!pointErrorFlg)
                    {
                        foreach (BonusUnitPoints bonusUnitPoint in process.BonusUnitPoints)
                        {
                            (parenVm as QRConfirmSubscriptionPageViewModel)
                                .AddDetailEntityData(details,
                                                    QRConfirmSubscriptionPageViewModel.DetailType.Amount,
                                                    bonusUnitPoint.Adult.GetValueOrDefault(0),
                                                    bonusUnitPoint.Child.GetValueOrDefault(0),
                                                    adultCnt,
                                                    childCnt,
                                                    bonusUnitPoint.BonusPointsName,
                                                    pointErrorFlg);
                        }
                    }
                }
            }
            else
            {
                // Ticket mode: a null rosenNo becomes 0. GetSummaryProcessByDtaRARCon leaves its
                // result at the fresh defaults when a ticket is passed.
                var process = GetSummaryProcessByDtaRARCon(desiredOrder, ofukuKbn, rosenNo.GetValueOrDefault(0), rSRuteTicket);
                var unitPoints = process.UnitPoints;
                (parenVm as QRConfirmSubscriptionPageViewModel)
                        .AddDetailEntityData(details,
                                            QRConfirmSubscriptionPageViewModel.DetailType.Amount,
                                            (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(unitPointByTic.AdultRefTotalUnchin, adultCnt),
                                            (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(unitPointByTic.ChildRefTotalUnchin, childCnt),
                                            adultCnt,
                                            childCnt,
                                            rSRuteTicket.KiwariWamei,
                                            pointErrorFlg,
                                            unitPoints.Adult * adultCnt,
                                            unitPoints.Child * childCnt);
            }

            // The list holds one main row, plus bonus rows in section mode for legs other than
            // HakkenKbn "4".
            return details;
        }

        /// <summary>
        /// Adds up adult and child charge totals of the result ExTickets that match the direction
        /// and end at the given RosenNo. It starts from zero, so no match yields 0 and 0.
        /// </summary>
        private RefTotalRyokin GetSummaryRyokinByDtaRARCon(int desiredOrder, string ofukuKbn, int rosenNo)
        {
            var dtaRARCon = localDataStore.GetDataStore<DtaRARCon>();

            var returnSum = new RefTotalRyokin()
            {
                AdultRefTotalRyokin = 0,
                ChildRefTotalRyokin = 0
            };

            // For example, two matches with adult totals 1000 and 500 give 1500. First throws if
            // the desired order has no result entry.
            var filterExTickets = dtaRARCon.RaRsltInfo.First(x => x.DesiredOrder == desiredOrder).ExTicket.Where(x => x.OfukuKbn == ofukuKbn && x.RosenNoE == rosenNo);

            foreach (var filterExTicket in filterExTickets)
            {
                returnSum.AdultRefTotalRyokin += filterExTicket.RefTotalRyokin.AdultRefTotalRyokin;
                returnSum.ChildRefTotalRyokin += filterExTicket.RefTotalRyokin.ChildRefTotalRyokin;
            }

            return returnSum;
        }

        /// <summary>
        /// A null flag counts as false, meaning no point error.
        /// </summary>
        private bool GetPointErrorFlgByDtaRLInfo()
        {
            return localDataStore.GetDataStore<DtaRLInfo>().PointInfo.FuyoPointErrFlg.GetValueOrDefault(false);
        }

        /// <summary>
        /// Works out base fare totals from the result Tickets of one desired order. A null ticket
        /// list gives zeros.
        /// </summary>
        private RefTotalUnchin GetSummaryTicketByDtaRARCon(int desiredOrder, string ofukuKbn, int? rosenNo, RSRuteTicket rSRuteTicket)
        {
            var dtaRARCon = localDataStore.GetDataStore<DtaRARCon>();

            var returnSum = new RefTotalUnchin()
            {
                AdultRefTotalUnchin = 0,
                ChildRefTotalUnchin = 0
            };

            var ticketList = dtaRARCon.RaRsltInfo.First(x => x.DesiredOrder == desiredOrder).Tickets;
            if (ticketList is not null)
            {
                if (rSRuteTicket is not null)
                {
                    RARsltTicket findTicket = null;
                    // A round-trip ticket (JoshaSbt "2") is matched against outbound result
                    // tickets ("1"). Other tickets use the given direction.
                    foreach (var filterTic in ticketList.Where(x => x.OfukuKbn == (rSRuteTicket.JoshaSbt == "2" ? "1" : ofukuKbn)))
                    {
                        if (findTicket is null)
                        {
                            findTicket = filterTic;
                        }
                        else
                        {
                            // Keeps the ticket with the widest RosenNo span. For spans 1–2 and 1–4
                            // the second wins. The strict > keeps the earlier ticket on a tie.
                            var nowDiff = filterTic.RosenNoE - filterTic.RosenNoB;
                            var findDiff = findTicket.RosenNoE - findTicket.RosenNoB;

                            if (nowDiff > findDiff)
                            {
                                findTicket = filterTic;
                            }
                        }
                    }

                    // With no candidate the totals stay at zero.
                    if (findTicket is not null)
                    {
                        returnSum.AdultRefTotalUnchin = findTicket.RefTotalUnchin.AdultRefTotalUnchin;
                        returnSum.ChildRefTotalUnchin = findTicket.RefTotalUnchin.ChildRefTotalUnchin;
                    }
                }
                else
                {
                    // Section mode adds up every ticket of the direction that ends at the leg's
                    // RosenNo.
                    var filterExTickets = ticketList.Where(x => x.OfukuKbn == ofukuKbn && x.RosenNoE == rosenNo);
                    foreach (var filterExTicket in filterExTickets)
                    {
                        returnSum.AdultRefTotalUnchin += filterExTicket.RefTotalUnchin.AdultRefTotalUnchin;
                        returnSum.ChildRefTotalUnchin += filterExTicket.RefTotalUnchin.ChildRefTotalUnchin;
                    }
                }
            }

            return returnSum;
        }

        /// <summary>
        /// Collects unit points and bonus entries of the result processes for one desired order.
        /// They start at a new UnitPoints and an empty bonus array.
        /// </summary>
        private Process GetSummaryProcessByDtaRARCon(int desiredOrder, string roundTripType, int endSectionNumber, RSRuteTicket rSRuteTicket)
        {
            var dtaRARCon = localDataStore.GetDataStore<DtaRARCon>();

            var retrunSum = new Process()
            {
                UnitPoints = new UnitPoints(),
                BonusUnitPoints = new BonusUnitPoints[] { }
            };
            // A null PointInfo or Processes skips all summing and returns the defaults.
            var processList = dtaRARCon.RaRsltInfo.First(x => x.DesiredOrder == desiredOrder).PointInfo?.Processes;

            if (processList is not null)
            {
                var bonusUnitPointsList = new List<BonusUnitPoints>();
                // Only section mode (rSRuteTicket null) sums anything. With a ticket, the bonus
                // list stays empty and the unit points keep their initial values.
                if (rSRuteTicket is null)
                {
                    // Matches processes by direction and end section number.
                    var filterProcesses = processList.Where(x => x.RoundTripType == roundTripType && x.EndSectionNumber == endSectionNumber);

                    foreach (var filterProcess in filterProcesses)
                    {
                        // Processes without unit points add nothing but can still contribute bonus
                        // entries.
                        if(filterProcess.UnitPoints is not null)
                        {
                            retrunSum.UnitPoints.Adult += filterProcess.UnitPoints.Adult;
                            retrunSum.UnitPoints.Child += filterProcess.UnitPoints.Child;
                        }
                        
                        if (filterProcess.BonusUnitPoints?.Length > 0)
                        {
                            // Bonus entries are deep-copied, so the detail rows do not share
                            // objects with the data store.
                            bonusUnitPointsList.AddRange(filterProcess.BonusUnitPoints.DeepCopy<BonusUnitPoints[]>());
                        }
                    }
                }
                // Replaces the empty default array with the collected entries. This can still be
                // empty.
                retrunSum.BonusUnitPoints = bonusUnitPointsList.ToArray();
            }

            return retrunSum;
        }

        /// <summary>
        /// アラート表示
        /// </summary>
        private async Task ShowDisplayAlert(string aTitle, string aMessage, string aLeftButtonStr, string aRightButtonStr, Action aLeftCallBack = null, Action aRightCallBack = null)
        {
            // Builds the popup with the system alert handler. The left and right callbacks run
            // when the matching button is tapped.
            var popUp = new PopUpAlertDlog(aTitle, aMessage, aLeftButtonStr, aRightButtonStr, aLeftCallBack, aRightCallBack, ShowSystemAlertDialog);
            // Pushes the popup with animation. The await finishes when the popup is shown, not
            // when a button is tapped.
            await MopupService.Instance.PushAsync(popUp, true);
        }

        /// <summary>
        /// アラート表示（左寄せ）
        /// </summary>
        private async Task ShowDisplayAlertLeftAlignment(string aTitle, string aMessage, string aLeftButtonStr, string aRightButtonStr, Action aLeftCallBack = null, Action aRightCallBack = null)
        {
            // Uses the constructor overload that takes the left callback first. Only the notice
            // dialog in ConfirmApplicationProcess calls this.
            var popUp = new PopUpAlertDlog(aLeftCallBack, aTitle, aMessage, aLeftButtonStr, aRightButtonStr, aRightCallBack, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(popUp, true);
        }

        public override void Dispose()
        {
            // Clears the entity's properties through the base helper before the reference is
            // dropped, then lets the base class dispose.
            ClearProperty(_advanceReceptionEntity);
            _advanceReceptionEntity = null;
            base.Dispose();
        }
    }
}
