/*
 * View model for the completion view shown after an additional-purchase ticket is sent. It casts
 * its parent view model to QRReservationCompletePageViewModel and delegates nearly all data access
 * and button handling to it. On initialization it builds a fresh page entity from the parent's
 * reservation number and route data, then assigns it through the property. Building the QR usage
 * area also refreshes local push reminders. First it cancels an existing self-checkout reminder
 * for the outbound or return reservation, chosen by a stored flag. Then it schedules a new
 * reminder from the latest route when device permission is granted, the stored notice flag is "1"
 * and the route's arrival station is marked as self-checkout capable.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.AdditionalPurchaseTicketView
{
    /// <summary>
    /// 追加購入券送信完了ビューモデル
    /// </summary>
    public class AdditionalPurchaseTicketViewModel : BusinessViewModel
    {
        /// <summary>
        /// 追加購入券送信完了エンティティ
        /// </summary>
        private AdditionalPurchaseTicketPageEntity _additionalPurchaseTicketPageEntity = new AdditionalPurchaseTicketPageEntity();

        /// <summary>
        /// 追加購入券送信完了エンティティ
        /// </summary>
        public AdditionalPurchaseTicketPageEntity AdditionalPurchaseTicketPageEntity
        {
            get => _additionalPurchaseTicketPageEntity;
            set
            {
                _additionalPurchaseTicketPageEntity = value;
                // Raises change notification so bindings pick up a replaced entity; assigning the
                // backing field directly would not notify the view.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 追加購入券送信完了ビューモデル
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        public AdditionalPurchaseTicketViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // Screen ID used by the base class for this view.
            ViewModelScreenId = "DSAJS173-002";

            // The calendar button and the how-to-ride link are registered with their handlers
            // directly, while the other three buttons are wrapped by ExecButtonFunction.
            AddCommandFunctionTableBtn("BtnCalendar", OnCalendarClicked);
            AddCommandFunctionTableBtn("BtnConfirm", ExecButtonFunction(OnConfirmClicked));
            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));
            AddCommandFunctionTableBtn("BtnDistributionQRTicket", ExecButtonFunction(OnOnDistributionQRTicketClicked));
            AddCommandFunctionTableBtn("LinkHowToRide", OnHowToRideClicked);
        }

        /// <summary>
        /// 当画面を表示する
        /// </summary>
        /// <param name="navigationData">遷移元から受け継ぐデーター(ナビゲーションが持つオブジェクトを利用する場合はnullを入れてください)</param>
        public override Task InitializeAsync(object? navigationData)
        {
            // Filled as a local object and assigned to the property only once complete, so the
            // view is notified of the finished entity in one step.
            AdditionalPurchaseTicketPageEntity entity = new AdditionalPurchaseTicketPageEntity();

            // Besides filling the entity, this path cancels and reschedules local push reminders
            // as a side effect.
            CreateAdditionalPurchaseTicketView(entity);

            AdditionalPurchaseTicketPageEntity = entity;

            // サーバリクエスト処理完了処理
            parenVm.InitializeCommunicationCompleted(false, false);

            // 画面の共通部分の初期化処理と画面の表示ログ出力
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 追加購入券送信完了表示
        /// </summary>
        /// <param name="entity">追加購入券送信完了エンティティ</param>
        private void CreateAdditionalPurchaseTicketView(AdditionalPurchaseTicketPageEntity entity)
        {
            // 予約番号
            entity.TextReservationNumber = string.Format(((QRReservationCompletePageViewModel)parenVm).GetReservationNumberFormat(), ((QRReservationCompletePageViewModel)parenVm).GetTextReservationNumberFromReservedNumber());

            // 乗車可能区間・利用可能日数・乗車距離・ワンマン・利用可能路線
            entity.TicketArea = ((QRReservationCompletePageViewModel)parenVm).GetTicketFrameEntityFromDtaRSRute();

            // QRチケットご利用説明エリア表示
            entity.QRTicketUseInformationArea = GetQRTicketUseInformationAreaEntity();

            // Visibility of the usage-information area mirrors whether the parent enabled the QR
            // distribution area on the nested entity.
            if (entity.QRTicketUseInformationArea.IsVisibleQRDistributionArea)
            {
                entity.IsVisibleQRTicketUseInformationArea = true;
            }
            else
            {
                entity.IsVisibleQRTicketUseInformationArea = false;
            }

        }

        /// <summary>
        /// QRチケットご利用説明エリアエンティティ取得
        /// </summary>
        /// <returns>QRチケットご利用説明エリアエンティティ</returns>
        private QRTicketUseInformationAreaEntity GetQRTicketUseInformationAreaEntity()
        {
            // エンティティの取得
            var entity = new QRTicketUseInformationAreaEntity();

            // QRチケットお届けエリア表示情報設定
            entity = ((QRReservationCompletePageViewModel)parenVm).SetQRDistributionAreaFromDtaRSRute(entity);

            // QR改札エリアは表示しない
            entity.IsVisibleQRAutoCheckInArea = false;

            // ローカルプッシュ設定更新処理
            UpdateLocalPushForAdditionalPurchaseTicket();

            // Returned after the push update, so the reminder work finishes before the entity is
            // attached to the view.
            return entity;
        }

        /// <summary>
        /// ローカルプッシュ設定更新
        /// </summary>
        private void UpdateLocalPushForAdditionalPurchaseTicket()
        {
            var appLocalData = localDataStore.GetDataStore<AppLocalData>();
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // A flag of "1" cancels the reminder for the first reservation whose OfukuKbn is "1",
            // and "2" the first whose OfukuKbn is "2". Any other value cancels nothing and goes
            // straight on to rescheduling.
            if (appLocalData.KaitashiOfukuKbn == "1")
            {
                // 追加購入済往復券の予約情報路線通知設定キャンセル
                var firstReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
                ((QRReservationCompletePageViewModel)parenVm).CancelLocalPushSelfCheckOut(dtaNadtil.PnrRef, firstReservation!.ArrivalEkiCd);
            }
            else if (appLocalData.KaitashiOfukuKbn == "2")
            {
                // 追加往復券の予約情報路線通知設定キャンセル
                var secondReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2");
                ((QRReservationCompletePageViewModel)parenVm).CancelLocalPushSelfCheckOut(dtaNadtil.PnrRef, secondReservation!.ArrivalEkiCd);
            }

            // Scheduling needs both this device permission and the stored QrnoticeFlg of "1". If
            // either is off, a reminder cancelled above is not replaced.
            var gotNotification = DependencyService.Get<INotificationPermission>().AllowedNotificationPermission();
            var doNotification = false;
            if (localDataStore.GetDataStore<DtaBaifst>().QrnoticeFlg == "1")
            {
                doNotification = true;
            }
            // 通知がオンの場合
            if (gotNotification)
            {
                // 設定がオン、予約情報を取得できている場合、【自動改札可能な駅】の場合
                if (doNotification &&
                    IsSelfCheckOutEki())
                {
                    // 追加購入したチケットのローカルプッシュを設定する
                    SetLocalPushSelfCheckOut();
                }
            }
        }

        /// <summary>
        /// 自動改札機（AI-070）に通知すべき出発駅であるかを確認する
        /// </summary>
        /// <returns>true:自動改札機（AI-070）に通知すべき出発駅である/false:自動改札機（AI-070）に通知すべき出発駅ではない</returns>
        private bool IsSelfCheckOutEki()
        {
            // 出発駅を取得
            string? arrivalEkiCd = localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.First().ArrivalEkiCd;

            // 出発駅（到着駅）が自動改札可能な駅であるかを確認
            return localDataBase.GetDataTable<ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekekiqrinfo>().Any(x => x.Ekcd == arrivalEkiCd && x.Ekflself == "1");
        }

        /// <summary>
        /// 自動改札機（AI-070）から取得した予約情報取得/復路到達ローカルプッシュの設定を行う
        /// </summary>
        private void SetLocalPushSelfCheckOut()
        {
            /*
             *   1.チケット情報の到着駅を基に通知時刻リストを設定する
             *   2.リストを使ってローカルプッシュを設定する
             */

            // 直近コースのチケット情報の到着駅、到着駅の発車時刻を取得
            // 自動改札機（AI-070）から最新の予約情報取得済みのため、直近コースを取得
            var latestRoute = localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.First();

            // 予約情報を取得
            var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();

            // 日付またぎ分を算出
            int daysBetween = 0;
            // Detects a trip that crosses midnight. For example, departure 23:30 and arrival 00:15
            // gives a departure time later than the arrival time, so daysBetween becomes 1 and the
            // arrival timestamp is moved to the next day. Departure 10:00 and arrival 11:00 leave
            // it at 0.
            if (Functions.StringToTimeSpan(latestRoute.departTHHMM, null) > Functions.StringToTimeSpan(latestRoute.ArrivalTHHMM, null))
            {
                daysBetween++;
            }

            // 通知時刻
            //   到着駅に分岐したEXの到着時刻の日時（発車日　＋　発車駅到着時刻　＋　日付またぎ分）
            DateTime dateTimeArrivalDepart = Functions.StringToDateTime(latestRoute.DepartYYMMDD + latestRoute.ArrivalTHHMM, null).AddDays(daysBetween);
            // 出発駅到着時刻の日時（発車日　＋　発車駅発車時刻）
            DateTime dateTimeDepartArrival = Functions.StringToDateTime(latestRoute.DepartYYMMDD + latestRoute.departTHHMM, null);
            // 最新コースのQRチケットID情報を取得 取得できない場合はnull
            RSRuteTicket ticket = ((QRReservationCompletePageViewModel)parenVm).GetRSRuteTicket(latestRoute);
            // 出発駅到着時刻に利用有効期間を加算した日時で有効期間終了日時を取得（発車日　＋　発車駅発車時刻　＋　EXの利用有効期間）
            // 有効期間終了日 = 出発駅の発車日 + 利用有効期間 - 1（当日分）
            // 例）発車日が2025/3/1の場合
            // ・利用有効期間が1の場合は2025/3/1到着時刻に通知（2025/3/1の1日間が有効期間）
            // ・利用有効期間が2の場合は2025/3/2到着時刻に通知（2025/3/1-2025/3/2の2日間が有効期間）
            // ・利用有効期間が3の場合は2025/3/3到着時刻に通知（2025/3/1-2025/3/3の3日間が有効期間）
            DateTime dateTimeAfter = dateTimeDepartArrival.AddDays(ticket.YuKikan - 1);

            // ローカルプッシュリマインド設定
            Functions.CheckoutNotificationReservation(
                navigationService,
                dtaRLInfo.ReservationInfo?.PnrReference,
                latestRoute.ArrivalEkiCd,
                dateTimeArrivalDepart,
                dateTimeDepartArrival,
                latestRoute.DepartEki,
                latestRoute.ArrivalEki,
                dateTimeAfter);

        }

        /// <summary>
        /// カレンダーアイコン選択時処理
        /// </summary>
        /// <returns></returns>
        public async Task OnCalendarClicked()
        {
            // Like the handlers below, this only awaits the matching processing method on the
            // parent, so each button's behaviour lives in the parent view model.
            await ((QRReservationCompletePageViewModel)parenVm).OnCalendarProcessing();
        }

        /// <summary>
        /// 確認ボタン選択時処理
        /// </summary>
        /// <returns></returns>
        public async Task OnConfirmClicked()
        {
            await ((QRReservationCompletePageViewModel)parenVm).OnConfirmProcessing();
        }

        /// <summary>
        /// TOPへボタン選択時処理
        /// </summary>
        /// <returns></returns>
        public async Task OnBackToHomeClicked()
        {
            await ((QRReservationCompletePageViewModel)parenVm).OnBackToHomeProcessing();
        }

        /// <summary>
        /// QRチケット送信ボタン選択時処理
        /// </summary>
        /// <returns></returns>
        public async Task OnOnDistributionQRTicketClicked()
        {
            await ((QRReservationCompletePageViewModel)parenVm).OnDistributionQRTicketProcessing();
        }

        /// <summary>
        /// 改札の方法リンク処理
        /// </summary>
        /// <returns></returns>
        public async Task OnHowToRideClicked()
        {
            await ((QRReservationCompletePageViewModel)parenVm).OnHowToRideProcessing();
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Dispose()
        {
            // Clears the entity's properties before dropping the reference, then lets the base
            // class release its own resources.
            ClearProperty(_additionalPurchaseTicketPageEntity);
            _additionalPurchaseTicketPageEntity=null;

            base.Dispose();
        }
    }
}
