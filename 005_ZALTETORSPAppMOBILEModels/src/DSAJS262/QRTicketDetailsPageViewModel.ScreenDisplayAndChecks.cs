/*
 * Decides what the QR ticket detail screen shows and which follow-up actions it takes, all from
 * records held in localDataStore (chiefly DtaNadtil) and tables in localDataBase.
 * ShowTicketDetailsScreen marks the matching push notification as read first, then sets screen
 * status, chooses the payment record, and may show a one-button popup before refreshing the view.
 * Other methods build the page entity per YoyakujtKbn, choose between the refund and cancellation
 * paths, and assemble a calendar event from DtuComown. The popup helpers compare server time
 * against the use time minus the ChangeQRticketTerm setting in minutes.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Event;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Constant;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// QRきっぷ詳細画面　ビューモデル
    /// </summary>
    public partial class QRTicketDetailsPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 利用中止連絡状態判定処理
        /// </summary>
        /// <returns>処理結果</returns>
        public bool CheckNotAvailableAppProcess()
        {
            // BIZCOMPARTS-053　利用中止判定QRきっぷ用
            string cmCheckAnswerNotAvailableApp = SubFunction.BizComParts53_CheckNotAvailableAppForQRTicket(
                                                                                            localDataStore.GetDataStore<DtaNAHtry>(),
                                                                                            localDataStore.GetDataStore<DtaTKHtry>(),
                                                                                            localDataStore.GetDataStore<DtaNadtil>());

            //宿泊オプションの利用中止判定
            string ryokaAnswerNotAvailableApp = Functions.CheckNotAvailableApp(localDataStore.GetDataStore<DtaNadtil>());

            // Either check returning "1" stops the flow, so the stop-use status is set once even
            // when both checks agree.
            if (cmCheckAnswerNotAvailableApp == "1" || ryokaAnswerNotAvailableApp == "1")
            {
                //利用中止連絡状態の場合
                SetDtaScrSttCheckNotAvailableApp();
                // False tells the caller not to continue; true means neither check returned "1".
                return false;
            }
            return true;
        }

        /// <summary>
        /// QRきっぷの画面表示処理
        /// </summary>
        public void ShowTicketDetailsScreen()
        {
            //プッシュ通知履歴一覧テーブルの設定
            //プッシュ通知履歴を既読にする
            PushNotificationReadProcess();

            //クリアティアダウン画面　処理結果を設定
            SetDtaScrSttShowTicketDetailsScreen();

            SetAppLocalData("");
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Any over the reservations is true if at least one reservation is a QR ticket; the
            // popup path below requires it.
            bool qrKippu = dtaNadtil.Reservations.Any(x => x.KippuQr);
            NADtilPayment payment = null;
            // With no payment list, payment stays null and the popup block is skipped entirely.
            if (dtaNadtil.Payments != null)
            {
                // For YoyakujtKbn "0" or "3" the payment must match the record's KiboNo and may be
                // null if none matches; for other values the first entry is used.
                if (dtaNadtil.YoyakujtKbn == "0" || dtaNadtil.YoyakujtKbn == "3")
                {
                    payment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo);
                }
                else
                {
                    payment = dtaNadtil.Payments[0];
                }
            }

            //QRきっぷ詳細画面初期処理①ポップアップ画面表示設定　
            //QRきっぷ判定
            if (qrKippu && payment != null && payment.KessaiFlg)
            {
                // 以下の場合：ポップアップ画面を表示しない為終了
                // 　・使用開始後変更前提連絡推奨を表示してよい時刻ではない
                // ・現在時刻が使用開始後変更前提連絡推奨を表示する時刻ではない
                var changeQrTicketTerm = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("ChangeQRticketTerm"));//変更推奨時間
                // Server time from DtaSVDate, not the device clock, is the "now" used for
                // comparison.
                var svdate = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate); // 現在時刻
                // The outbound reservation (OfukuKbn "1") is preferred; the return one (OfukuKbn
                // "2") is used only when no outbound one exists.
                var reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1");//往路予約情報
                if (reservation == null)
                {
                    reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2");//復路予約情報
                }
                // For example, a DateTimeOfUse of 10:00 with ChangeQRticketTerm 30 gives 09:30, so
                // the popup becomes eligible from 09:30 server time.
                var changeableTime = Functions.StringToDateTime(reservation.DateTimeOfUse).AddMinutes(-changeQrTicketTerm);
                // The shared validity check's result is compared as a string; a result of "0"
                // blocks the popup.
                var qrNinshoKanriCheck = SubFunction.BizComParts57_CheckvalidTimeForTickets(localDataStore, dtaNadtil, localDataStore.GetDataStore<DtaSVDate>().SvDate).ToString();

                // All three conditions must hold: no QR authentication data, server time at or
                // after the threshold, and a validity result other than "0".
                if ((dtaNadtil.QrNinshoKanri == null && changeableTime <= svdate && qrNinshoKanriCheck != "0")) //ポップアップ表示条件に一致する場合
                {
                    // ①ポップアップ画面を表示する
                    ShowOneButtonDisplayAlert(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020077"), DSAJS262_DIALOG_CLOSE);
                }
                else
                {
                    ConsoleLog.WriteLine("ポップアップ画面を表示しない");
                }
            }
            // Runs on every path, whether or not a popup was shown.
            UpdateView();
        }

        /// <summary>
        /// 払戻・取消判定
        /// </summary>
        private void JudgeRefundOrCancellation()
        {
            // The settlement status is computed for the KiboNo passed to this screen, not for
            // DtaNadtil.KiboNo.
            string settlementStatus = Functions.GetSettlementStatus(localDataStore.GetDataStore<DtaNadtil>(), GetArgsKiboNo());
            // Only "2" and "3" take the refund path; every other value, including null, takes the
            // cancellation path.
            if (settlementStatus == "2" //払戻可
                                        || settlementStatus == "3")//取消清算可
            {
                //払戻可・取消清算可の場合
                //払戻・取消判定情報(予約情報別)設定処理呼出
                SetDtaRLInfoJudgeRefundOrCancellation();
                //払戻判定元画面設定
                string judgeRefundParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

                //払戻判定処理
                SetDtaScrSttJudgeRefundProcess();
                //操作ログ情報（払戻判定処理）設定処理
                SetDtcIfdataOpeLogJudgeRefundProcess(judgeRefundParent);
            }
            else
            {
                //上記記載以外の場合
                //取消判定元画面設定
                string judgeCancellationParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
                //取消判定処理
                SetDtaScrSttJudgeCancellationProcess();
                //操作ログ情報（取消判定処理）設定処理
                SetDtcIfdataOpeLogJudgeCancellationProcess(judgeCancellationParent);
            }
        }

        /// <summary>
        /// カレンダー連携（ネットで特急券の場合のみ利用可能）
        /// </summary>
        private void OpenExternalAppEventCalendarProcessing()
        {
            // DtuComown is prepared first so the reads below see the values it sets.
            SetDtuComownCommon();
            DtuComown dtuComown = localDataStore.GetDataStore<DtuComown>();
            DateTime boardingDateTime = new();
            DateTime alightedDateTime = new();
            string location = string.Empty;
            string description = string.Empty;
            // The event body comes from the date relation table and DtuComown, independent of the
            // branches below.
            string body = Functions.EditCmReservationInfo(localDataBase.GetDataTable<Daterelation>(), dtuComown);
            //ネットで特急券の場合のみ（それ以外はイベント追加ボタンを押せないので通ることはない）
            if (dtuComown.Reservations != null && dtuComown.Reservations.Length > 0)
            {
                // Start time, location and description come from the first section of the first
                // reservation; if there are no sections they keep their defaults (DateTime default
                // and empty strings).
                if (dtuComown.Reservations.First().Sections != null && dtuComown.Reservations.First().Sections.Length > 0)
                {
                    boardingDateTime = Functions.StringToDateTime(dtuComown.Reservations.First().Sections.First().DateTimeOfUse);
                    //TRAKK ティアダウンの値で判断する場合
                    if (localDataStore.GetDataStore<DtaNadtil>().Reservations.FirstOrDefault().Sections == null)
                    {
                        // When the teardown reservation has no sections, the description is only
                        // departure and arrival stations, for example "A駅→B駅".
                        description = dtuComown.Reservations.First().Sections.First().DepartEki + "駅→" + dtuComown.Reservations.First().Sections.First().ArrivalEki + "駅";
                    }
                    //TELEPO ティアダウンの値で判断する場合
                    else
                    {
                        // Otherwise it starts with the train name, for example "X/A駅→B駅/", and
                        // seat details may be appended.
                        description = dtuComown.Reservations.First().Sections.First().TrainMei + "/" + dtuComown.Reservations.First().Sections.First().DepartEki + "駅→" + dtuComown.Reservations.First().Sections.First().ArrivalEki + "駅/";
                        if (dtuComown.Reservations.First().Sections.First() != null)
                        {
                            // Seats are appended only when the facility type differs from
                            // eFacilityType.Free and at least one seat exists.
                            if (!EnumProccessor.EnumToString(eFacilityType.Free).Equals(dtuComown.Reservations.First().Sections.First().Facility.SetsubiSbt)
                                && dtuComown.Reservations.First().Sections.First().Seats != null && dtuComown.Reservations.First().Sections.First().Seats.Length > 0)
                            {
                                // The car number is taken from the first seat only; all seats are
                                // assumed to share it.
                                description = description + dtuComown.Reservations.First().Sections.First().Seats.First().GsNo.ToString() + SEAT_GOSHA;

                                // Each seat adds BlockNo plus "番" and Retsu plus "席", separated by
                                // "、"; for two seats this gives "3番A席、3番B席" after the car number.
                                for (int i = 0; i < dtuComown.Reservations.First().Sections.First().Seats.Length; i++)
                                {
                                    //カンマ、または列数の編集
                                    if (i > 0)
                                    {
                                        description += "、";
                                    }
                                    description = description + dtuComown.Reservations.First().Sections.First().Seats[i].BlockNo + "番"
                                        + dtuComown.Reservations.First().Sections.First().Seats[i].Retsu + "席";
                                }
                            }
                        }
                    }

                    // The calendar location is the departure station of the first section.
                    location = dtuComown.Reservations.First().Sections.First().DepartEki;
                }
                // The end time uses the last section of the last reservation, so a multi-leg trip
                // spans from first boarding to final arrival.
                if (dtuComown.Reservations.Last().Sections != null && dtuComown.Reservations.Last().Sections.Length > 0)
                {
                    alightedDateTime = Functions.StringToDateTime(dtuComown.Reservations.Last().Sections.Last().DateTimeOfArrival);
                }
            }
            //カレンダー連携失敗時の処理
            Action<EventLinkageFunction.CalendarLinkErrorType> callBackAction = errType =>
            {
                // On failure the screen status is set before the message is looked up and shown.
                SetDtaScrSttAddEventToCalendar();

                // The error type selects the comment ID from
                // CALENDAR_LINK_ERROR_TYPE_COMMENT_ID_LIST, so each error type needs an entry
                // there.
                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(CALENDAR_LINK_ERROR_TYPE_COMMENT_ID_LIST[errType]);
                // The alert is raised on a separate task rather than inside the callback's own
                // call.
                Task.Run(() =>
                {
                    ShowOneButtonDisplayAlert(errMsg, DSAJS262_DIALOG_CLOSE);
                });
            };
            // The callback is invoked only on failure; the success path takes no further action
            // here.
            EventLinkageFunction.EventLink(boardingDateTime, alightedDateTime, description, body, location, callBackAction);
        }

        /// <summary>
        /// QRきっぷ情報の設定
        /// </summary>
        private void CreateScreen()
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            QRTicketDetailsPageEntity pageEntity = new ();
            //予約情報、支払い情報（領収書表示を含む）エリア情報設定
            CreateReservationBusinessButtonePaymentReceiptInfoArea(pageEntity, dtaNadtil);
            // The list starts empty; a YoyakujtKbn value other than "0", "1", "3" or "5" leaves it
            // empty.
            pageEntity.QRTicketDetailsSubscriptionList = [];
            // "0" yields a single route entry keyed by KIBONO_ZERO.
            if (dtaNadtil.YoyakujtKbn == "0")
            {
                QRTicketDetailsSubscriptionEntity subscription = new ();
                pageEntity.QRTicketDetailsSubscriptionList.Add(GetRouteList(dtaNadtil, KIBONO_ZERO, subscription));
            }
            else if (dtaNadtil.YoyakujtKbn == "1" || dtaNadtil.YoyakujtKbn == "5")
            {
                //第一希望情報
                if (dtaNadtil.Reservations.Any(x => x.KiboNo == KIBONO_FIRST))
                {
                    QRTicketDetailsSubscriptionEntity subscription = new ();
                    pageEntity.QRTicketDetailsSubscriptionList.Add(GetRouteList(dtaNadtil, KIBONO_FIRST, subscription));
                }
                //第二希望情報
                if (dtaNadtil.Reservations.Any(x => x.KiboNo == KIBONO_SECOND))
                {
                    QRTicketDetailsSubscriptionEntity subscription = new ();
                    pageEntity.QRTicketDetailsSubscriptionList.Add(GetRouteList(dtaNadtil, KIBONO_SECOND, subscription));
                }
                //第三希望情報
                if (dtaNadtil.Reservations.Any(x => x.KiboNo == KIBONO_THIRD))
                {
                    QRTicketDetailsSubscriptionEntity subscription = new ();
                    pageEntity.QRTicketDetailsSubscriptionList.Add(GetRouteList(dtaNadtil, KIBONO_THIRD, subscription));
                }
                // Entries are added in first, second, third order, skipping any hope number
                // without reservations, and the first tab is selected.
                pageEntity.SelectedHopeTabNo = 1;
            }
            else if (dtaNadtil.YoyakujtKbn == "3")
            {
                QRTicketDetailsSubscriptionEntity subscription = new ();
                // "3" uses the record's own KiboNo as the key rather than a fixed constant.
                pageEntity.QRTicketDetailsSubscriptionList.Add(GetRouteList(dtaNadtil, dtaNadtil.KiboNo, subscription));
            }
            // The page entity is assigned only after it is fully built, so the screen receives a
            // complete set of data.
            EntScreenData = pageEntity;
        }

        /// <summary>
        /// プッシュ通知履歴一覧テーブルの設定
        /// プッシュ通知履歴を既読にする
        /// </summary>
        private void PushNotificationReadProcess()
        {
            //プッシュ通知テーブルから引数の予約情報（ティアダウン）（PNR参照番かQR券面情報.券面ID）と一致する情報を取得する
            var pushNoticeReadManageTable = localDataBase.GetDataTable<PushNoticeReadManage>();
            // Without the table nothing is marked as read.
            if (pushNoticeReadManageTable != null)
            {
                var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                // For "3" the key is the PNR reference; if it is empty it is looked up from the
                // inquiry stores, and an empty result is ignored later.
                if (dtaNadtil.YoyakujtKbn == "3")
                {
                    // 引数の予約情報（ティアダウン）．予約情報が発行情報の場合
                    string pnrRef = dtaNadtil.PnrRef;
                    // An empty PnrRef on the teardown record triggers the lookup by reservation
                    // number.
                    if (string.IsNullOrEmpty(pnrRef))
                    {
                        pnrRef = GetPnrReference(dtaNadtil);
                    }
                    PushTableProcess(pushNoticeReadManageTable, pnrRef);
                }
                else if (dtaNadtil.YoyakujtKbn == "5" && !string.IsNullOrEmpty(dtaNadtil.JiukeNo))
                {
                    //券面ID
                    PushTableProcess(pushNoticeReadManageTable, dtaNadtil.JiukeNo);
                }
            }
        }

        /// <summary>
        /// プッシュ通知履歴一覧テーブルのプッシュ情報を更新を行う
        /// </summary>
        /// <param name="aPushNoticeReadManage">プッシュ通知履歴一覧テーブル</param>
        /// <param name="aDtaNadtilData">予約情報（ティアダウン）から取得したデータ</param>
        private void PushTableProcess(List<PushNoticeReadManage> aPushNoticeReadManage, string aReservationKey)
        {
            // An empty key would match any parameter under Contains, so it is skipped.
            if (!string.IsNullOrEmpty(aReservationKey))
            {
                // Only the first unread entry whose Parameter contains the key is updated, and the
                // match is by substring, not equality.
                PushNoticeReadManage pushNoticeReadManage = aPushNoticeReadManage.FirstOrDefault(x =>
                {
                    //引数で渡された予約情報（ティアダウン）（PNR参照番かQR券面情報.券面ID）を含む、且つ、当該情報.既読フラグが「0：未読」である場合
                    return x.ReadFlg == "0" && !string.IsNullOrEmpty(x.Parameter) && x.Parameter.Contains(aReservationKey);
                });
                // If no unread match exists, nothing changes.
                if (pushNoticeReadManage != null)
                {
                    SetPushNotificationHistoryDetailsTable(pushNoticeReadManage);
                }
            }
        }

        /// <summary>
        ///  予約情報取得可能時はPNR参照番を取得する
        /// </summary>
        private string GetPnrReference(DtaNadtil aDtaNadtil)
        {
            //QR券面情報に予約番が存在する場合
            if (!string.IsNullOrEmpty(aDtaNadtil.YoyakuNo))
            {
                //予約情報の照会（切符 SFA用）から引数の予約情報（ティアダウン）と一致する情報を取得する。
                var dtaNAHtry = localDataStore.GetDataStore<DtaNAHtry>();
                // DtaNAHtry is searched before DtaTKHtry, so a match there wins even if the other
                // store also holds the number.
                if (dtaNAHtry.Reservations != null && dtaNAHtry.Reservations.Length > 0)
                {
                    foreach (var item in dtaNAHtry.Reservations)
                    {
                        //取得した情報の予約番が予約情報（ティアダウン）の予約番と等しいとき
                        if (item.YoyakuNo == aDtaNadtil.YoyakuNo)
                        {
                            //PNR参照番を設定する
                            return item.PnrRef;
                        }
                    }
                }
                //予約情報の照会（市販のきっぷ SFA用）から引数の予約情報（ティアダウン）と一致する情報を取得する。
                var dtaTKHtry = localDataStore.GetDataStore<DtaTKHtry>();
                // Reached only when DtaNAHtry has no matching reservation.
                if (dtaTKHtry.ContentsOfUses != null && dtaTKHtry.ContentsOfUses.Length > 0)
                {
                    foreach (var item in dtaTKHtry.ContentsOfUses)
                    {
                        //取得した情報の予約番が予約情報（ティアダウン）の予約番と等しいとき
                        if (item.YoyakuNo == aDtaNadtil.YoyakuNo)
                        {
                            //PNR参照番を設定する
                            return item.PnrRef;
                        }
                    }
                }
            }
            // An empty YoyakuNo or no match in either store returns an empty string, which
            // PushTableProcess treats as no key.
            return string.Empty;
        }

        /// <summary>
        /// 変更前提連絡推奨案内ポップアップ表示判定
        /// </summary>
        bool IsShowPopUpAfterStartingUse()
        {
            // 変更推奨時間
            var changeQrTicketTerm = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("ChangeQRticketTerm"));
            // 券面情報
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // 乗車日時から変更推奨時間を差し引いた日時
            var boardingDateTime = Functions.StringToDateTime(dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").DateTimeOfUse).AddMinutes(-changeQrTicketTerm);
            // 現在時刻
            var nowDateTime = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate);
            // 現在時刻が変更推奨時間に達していない
            bool judgeTime = boardingDateTime > nowDateTime;

            // QR認証管理情報がnullの場合は未使用扱い
            bool judgeWebSimultaneousDelivery = true;

            // QR認証管理情報
            var qrNinshoKanri = dtaNadtil.QrNinshoKanri;
            // A null list leaves judgeWebSimultaneousDelivery true, so it counts as unused.
            if (qrNinshoKanri != null)
            {
                // 工程区分が3のQR認証管理情報の利用状況が、すべて「00：未使用」であるか
                var filteredQrNinshoKanri = qrNinshoKanri.Where(x => x.KoteiSbt == 3);

                // All is true for an empty sequence, so a list with no KoteiSbt 3 entries also
                // counts as unused.
                judgeWebSimultaneousDelivery = filteredQrNinshoKanri.All(y => y.UsedStatus == "00");
            }

            // いずれの条件にも合致する場合は非表示とする
            if (judgeTime && judgeWebSimultaneousDelivery)
            {
                // Hidden only when the threshold is not yet reached and the QR is unused; for
                // example, use at 10:00, term 30 and now 09:00 give false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 変更前提連絡推奨案内ポップアップを
        /// 表示するユーザー操作か 判定をする。
        /// </summary>
        /// <returns>True:する False:しない</returns>
        private bool IsAfterStartingUseYusoshogai()
        {
            // The shared decision receives the whole data store, the teardown record and the
            // server time string.
            var afterStartingUse = SubFunction.BizComParts54_ChangeAvailabilityDecisionAfterUseStart(
                    localDataStore, localDataStore.GetDataStore<DtaNadtil>(), localDataStore.GetDataStore<DtaSVDate>().SvDate);
            // True only when the decision returns "0" and YusoJhohenKahi is true; a false flag
            // alone gives false.
            if (afterStartingUse == "0" && localDataStore.GetDataStore<DtaNadtil>().YusoJhohenKahi == true)
            {
                return true;
            }
            return false;
        }
    }
}
