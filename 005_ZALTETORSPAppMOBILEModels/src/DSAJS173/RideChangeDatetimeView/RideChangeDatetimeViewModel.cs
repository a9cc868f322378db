/*
 * Builds the display data for the ride date-time change screen and handles its buttons through the
 * parent view model, cast to QRReservationCompletePageViewModel. Building the guidance area
 * cancels the existing local push reservations first, then decides whether to show the auto
 * check-in board. When OperationMode is "8", only the OfukuKbn "2" route is considered; otherwise
 * both directions are. Once the board is visible and both the auto check-in and push-notification
 * buttons are disabled by their callbacks, BranchLocalPushDBRideChange registers new push
 * notifications along the same mode split.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Linq;
using System;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.RideChangeDatetimeView
{
    /// <summary>
    /// 乗車日時の変更画面-ViewModelクラス
    /// </summary>
    public class RideChangeDatetimeViewModel : BusinessViewModel
    {
        /// <summary>
        /// 乗車日時の変更画面Entity
        /// </summary>
        public RideChangeDatetimePageEntity RideChangeDatetimePageEntity
        {
            // The setter notifies on every assignment; InitializeAsync assigns a fully built
            // entity once.
            get => _rideChangeDatetimePageEntity;
            set
            {
                _rideChangeDatetimePageEntity = value;
                OnPropertyChanged(nameof(RideChangeDatetimePageEntity));
            }
        }
        /// <summary>
        /// Starts as an empty entity; InitializeAsync replaces it, and Dispose sets it to null.
        /// </summary>
        private RideChangeDatetimePageEntity _rideChangeDatetimePageEntity = new RideChangeDatetimePageEntity();

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="navigationService">画面遷移サービス。</param>
        public RideChangeDatetimeViewModel(INavigationService navigationService) : base(navigationService)
        {
            //画面IDを格納
            ViewModelScreenId = "DSAJS173-004";

            // Calendar is registered without ExecButtonFunction, as are the three Link entries.
            AddCommandFunctionTableBtn("BtnCalendar", OnCalendarClicked);

            AddCommandFunctionTableBtn("BtnConfirm", ExecButtonFunction(OnConfirmClicked));    //次へボタン押下

            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));    //戻るボタン押下

            AddCommandFunctionTableBtn("BtnDistributionQRTicket", ExecButtonFunction(OnOnDistributionQRTicketClicked));    // QRチケット配信ボタン押下

            AddCommandFunctionTableBtn("BtnUseAutoCheckIn", ExecButtonFunction(OnUseAutoCheckInClicked));    // 自動改札機を使う

            AddCommandFunctionTableBtn("BtnAllowPushNotification", ExecButtonFunction(OnAllowPushNotificationClicked));    // 乗車駅接近のプッシュ通知を送る

            AddCommandFunctionTableBtn("LinkHowToRide", OnHowToRideClicked);  //ご利用方法を確認

            AddCommandFunctionTableBtn("LinkSelfCheckinAuto", OnLinkSelfCheckinAutoClicked);  //自動改札機とは

            AddCommandFunctionTableBtn("LinkLocationPermission", OnLinkLocationPermissionClicked);  //位置情報サービスの利用を許可する方法
        }

        /// <inheritdoc/>
        public override Task InitializeAsync(object navigationData)
        {
            //乗車日時変更画面_表示データ作成-
            var rideChangeDatetimePageEntity = new RideChangeDatetimePageEntity();
            // The entity is filled before publication, so properties without their own
            // notification reach the view through the one assignment that follows.
            CreateRideChangeDatetimeView(rideChangeDatetimePageEntity);

            //UI更新
            RideChangeDatetimePageEntity = rideChangeDatetimePageEntity;

            //通信後処理完了
            parenVm.InitializeCommunicationCompleted(false ,false);

            // The base initialization runs after the parent has been told communication is
            // complete.
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 乗車日時変更画面_表示データ作成
        /// </summary>
        /// <param name="entity">表示データ</param>
        void CreateRideChangeDatetimeView(RideChangeDatetimePageEntity entity)
        {
            //予約番号
            entity.TextReservationNumber = string.Format(((QRReservationCompletePageViewModel)parenVm).GetReservationNumberFormat(), ((QRReservationCompletePageViewModel)parenVm).GetTextReservationNumberFromReservedNumber() );

            //きっぷ枠エリア生成
            entity.TicketArea = ((QRReservationCompletePageViewModel)parenVm).GetTicketFrameEntityFromDtaRSRute();

            // QRチケット利用案内エリア情報ー
            entity.QRTicketUseInformationArea = GetQRTicketUseInformationAreaEntity();
            // The guidance area is shown if either board is visible, and hidden only when both
            // flags are false.
            if (entity.QRTicketUseInformationArea.IsVisibleQRAutoCheckInArea || entity.QRTicketUseInformationArea.IsVisibleQRDistributionArea)
            {
                // QRチケット利用案内エリアを表示する。
                entity.IsVisibleQRTicketUseInformationArea = true;
            }
            else
            {
                // QRチケット利用案内エリアを表示しない。
                entity.IsVisibleQRTicketUseInformationArea = false;
            }
        }

        /// <summary>
        /// 代表オーナーのQRチケット利用案内ボード（枠）Entityを取得する
        /// </summary>
        /// <returns>操作制御したQRチケット利用案内ボード（枠）Entity</returns>
        QRTicketUseInformationAreaEntity GetQRTicketUseInformationAreaEntity()
        {
            // The distribution board is always built by the parent; only the auto check-in part
            // depends on the mode.
            var qrTicketUseInformationArea = new QRTicketUseInformationAreaEntity();

            //代表オーナーのQR配信ボード表示枠生成
            qrTicketUseInformationArea = ((QRReservationCompletePageViewModel)parenVm).SetQRDistributionAreaFromDtaRSRute(qrTicketUseInformationArea);

            // OperationMode is read from DtaScrStt at build time, and the same comparison with "8"
            // is repeated in BranchLocalPushDBRideChange, so the board and the later registration
            // follow the same branch.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
            {
                // 代表オーナーのQR自動改札案内ボード生成（復路側）
                qrTicketUseInformationArea = SetQRAutoCheckInAreaFromDtaRSRuteFukuro(qrTicketUseInformationArea);
            }
            else
            {
                // 代表オーナーのQR自動改札案内ボード生成（往路・復路）
                qrTicketUseInformationArea = SetQRAutoCheckInAreaFromDtaRSRute(qrTicketUseInformationArea);
            }
            // The same instance chain is returned; each step may replace the entity it received.
            return qrTicketUseInformationArea;
        }

        /// <summary>
        /// 操代表オーナーの自動改札案内ボード（枠）を取得する（往路・復路）
        /// </summary>
        /// <param name="qrTicketUseInformationArea">表示制御したQRチケット利用案内ボード（枠）Entity</param>
        /// <returns>操作制御したQRチケット利用案内ボード（枠）Entity</returns>
        QRTicketUseInformationAreaEntity SetQRAutoCheckInAreaFromDtaRSRute(QRTicketUseInformationAreaEntity qrTicketUseInformationArea)
        {
            // Both stores are read fresh on each call.
            var rSRute = localDataStore.GetDataStore<DtaRSRute>();
            var nadtil = localDataStore.GetDataStore<DtaNadtil>();

            // 自動改札機ボード
            ((QRReservationCompletePageViewModel)parenVm).CancelLocalPushReserve( nadtil.PnrRef );
            // This is the first route with OfukuKbn "1", or null if there is none. In that case
            // IsAutoCheckInEki receives a null station code.
            var rsRouteInfoOFUKU1Model = rSRute.RouteInfos?.FirstOrDefault(x => x.OfukuKbn == "1");
            var isEnabledGotoRideLocalPush = ((QRReservationCompletePageViewModel)parenVm).IsAutoCheckInEki(rsRouteInfoOFUKU1Model?.departEkiCd);
            // The second lookup runs only if an OfukuKbn "2" route exists; otherwise
            // isEnabledBackRideLocalPush stays false.
            var hasOFUKU2 = rSRute.RouteInfos.Any(x => x.OfukuKbn == "2");

            // Defaults to false, so a route list with no "2" entry depends only on the "1" route.
            bool isEnabledBackRideLocalPush = false;
            if (hasOFUKU2)
            {
                var rsRouteInfoOFUKU2Model = rSRute.RouteInfos?.FirstOrDefault(x => x.OfukuKbn == "2");
                isEnabledBackRideLocalPush = ((QRReservationCompletePageViewModel)parenVm).IsAutoCheckInEki(rsRouteInfoOFUKU2Model?.departEkiCd);
            }

            // Example: a "1" station that fails IsAutoCheckInEki and a "2" station that passes
            // gives true for the back value, so the board is shown. Unlike the normal-application
            // screen, IsEnabledBtnAutoCheckIn is not forced to true afterward, so it keeps the
            // value set by UpdateForPushNotificationBtn.
            if (!isEnabledGotoRideLocalPush && !isEnabledBackRideLocalPush)
            {
                // 自動改札機ボードを表示しない。
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = false;
            }
            else
            {
                // 自動改札機ボードを表示する。
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = true;
                // 自動改札を使う」「プッシュ通知を送る」ボタンを押すを非表示する
                qrTicketUseInformationArea = ((QRReservationCompletePageViewModel) parenVm).SetQRAutoCheckInArea(qrTicketUseInformationArea);
                // 代表オーナーの自動改札機ボードの「自動改札を使う」「プッシュ通知を希望する」ボタンの活性非活性を制御する。
                qrTicketUseInformationArea = ((QRReservationCompletePageViewModel) parenVm).UpdateForPushNotificationBtn(qrTicketUseInformationArea);
            }
            // Existing reservations for nadtil.PnrRef were cancelled above whatever the outcome,
            // so a hidden board leaves no pending pushes from before.
            return qrTicketUseInformationArea;
        }

        /// <summary>
        /// 操代表オーナーの自動改札案内ボード（枠）を取得する（復路）
        /// </summary>
        /// <param name="qrTicketUseInformationArea">表示制御したQRチケット利用案内ボード（枠）Entity</param>
        /// <returns>操作制御したQRチケット利用案内ボード（枠）Entity</returns>
        QRTicketUseInformationAreaEntity SetQRAutoCheckInAreaFromDtaRSRuteFukuro(QRTicketUseInformationAreaEntity qrTicketUseInformationArea)
        {
            // Used only in the mode "8" branch, and only the OfukuKbn "2" route is checked.
            var rSRute = localDataStore.GetDataStore<DtaRSRute>();
            var nadtil = localDataStore.GetDataStore<DtaNadtil>();

            // 自動改札機ボード
            ((QRReservationCompletePageViewModel) parenVm).CancelLocalPushAutoCheckInFukuro( nadtil );
            // The first "2" route is used; if none exists, a null station code is passed on.
            var rsRouteInfoOFUKU2Model = rSRute.RouteInfos.FirstOrDefault(x => x.OfukuKbn == "2");
            var isEnabledBackRideLocalPush = ((QRReservationCompletePageViewModel) parenVm).IsAutoCheckInEki(rsRouteInfoOFUKU2Model?.departEkiCd);
            // Only the "2" station decides visibility here, and the "1" route is ignored.
            if (!isEnabledBackRideLocalPush)
            {
                //自動改札機ボードを表示しない。
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = false;
            }
            else
            {
                //自動改札機ボードを表示する。
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = true;
                // 自動改札を使う」「プッシュ通知を送る」ボタンを押すを非表示する
                qrTicketUseInformationArea = ((QRReservationCompletePageViewModel) parenVm).SetQRAutoCheckInArea(qrTicketUseInformationArea);
                // 代表オーナーの自動改札機ボードの「自動改札を使う」「プッシュ通知を希望する」ボタンの活性非活性を制御する。
                qrTicketUseInformationArea = ((QRReservationCompletePageViewModel) parenVm).UpdateForPushNotificationBtn(qrTicketUseInformationArea);
            }
            // Only the Fukuro-side reservations were cancelled above, and by the parent method
            // given nadtil, not by the PnrRef-wide cancel.
            return qrTicketUseInformationArea;
        }

        /// <summary>
        /// 操作分岐 「次へボタン×乗車日時の変更画面」
        /// </summary>
        /// <remarks>
        /// 操作分岐。条件を満足している場合には通知を行う。
        /// </remarks>
        void BranchLocalPushDBRideChange()
        {
            // (1)自動改札機ボードが表示されていない場合は何もしない。
            if (RideChangeDatetimePageEntity.QRTicketUseInformationArea.IsVisibleQRAutoCheckInArea == false)
            {
                // As on the normal-application screen, registration waits until the board is
                // visible and both buttons are disabled, whichever callback runs second.
                return;
            }
            // (2)自動改札機を使うボタンが1つでも活性状態の場合は何もしない。
            if (RideChangeDatetimePageEntity.QRTicketUseInformationArea.IsEnabledBtnAutoCheckIn == true)
            {
                // The auto check-in callback will call this again after disabling its button.
                return;
            }
            // (3)乗車駅接近を通知するボタンが1つでも活性状態の場合は何もしない。
            if (RideChangeDatetimePageEntity.QRTicketUseInformationArea.IsEnabledBtnPushNotification == true)
            {
                // The push-notification callback will call this again after disabling its button.
                return;
            }
            // (5)上記以外の場合、 次へボタン押下時にセットしたタスクスケジューラをチェックする。
            if(localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
            {
                ((QRReservationCompletePageViewModel) parenVm).SetLocalPushAutoCheckInFromDtaRSRuteFukuro();
            }
            else
            {
                // In every mode other than "8", both directions are checked separately.
                SetLocalPushDBRideChange();
            }
        }

        /// <summary>
        /// DBプッシュ通知を登録する(乗車日時の変更画面)
        /// </summary>
        private void SetLocalPushDBRideChange()
        {
            // The route data is read once and passed to both direction checks.
            var rSRute = localDataStore.GetDataStore<DtaRSRute>();

            // Each section number is registered only if the parent's check for that direction
            // passes, so zero, one or two registrations may occur.
            const string SECTIONNO_OURO = "1";
            if (((QRReservationCompletePageViewModel) parenVm).CheckQRAutoCheckInAreaFromDtaRSRuteOuro(rSRute))
            {
                // DBローカルプッシュ通知_乗車用_往路側プッシュ通知（設定情報取得＆セット）
                ((QRReservationCompletePageViewModel) parenVm).SetLocalPushAutoCheckInFromDtaRSRute(SECTIONNO_OURO);
            }

            // The Fukuro check runs regardless of the Ouro result.
            const string SECTIONNO_FUKURO = "2";
            if (((QRReservationCompletePageViewModel) parenVm).CheckQRAutoCheckInAreaFromDtaRSRuteFukuro(rSRute))
            {
                // DBローカルプッシュ通知_乗車用_復路側プッシュ通知（設定情報取得＆セット）
                ((QRReservationCompletePageViewModel) parenVm).SetLocalPushAutoCheckInFromDtaRSRute(SECTIONNO_FUKURO);
            }
        }

        /// <summary>
        /// 「乗車駅接近のプッシュ通知を送る」ボタンを操作可能から操作不可に更新する
        /// </summary>
        void UpdateInactiveAllowPushNotificationButton()
        {
            //「乗車駅接近のプッシュ通知を送る」ボタンを操作可能から非活性操作不可に更新する。
            RideChangeDatetimePageEntity.QRTicketUseInformationArea.IsEnabledBtnPushNotification = false;

            // 操作分岐 「次へボタン×乗車日時の変更画面」
            BranchLocalPushDBRideChange();
        }

        /// <summary>
        /// 位置情報の権限状態をする
        /// </summary>
        void CheckLocationPermission()
        {
            // A code of 0 triggers a permission request; any other code goes straight to the
            // service-status check with that code.
            int permission = ((QRReservationCompletePageViewModel) parenVm).CheckLocationPermission();

            // After a request, the result arrives later through LocationPermissionResult.
            if( permission == 0 )
            {
                // 位置情報の利用をリクエストする
                ((QRReservationCompletePageViewModel) parenVm).RequestLocationPermission( LocationPermissionResult );
            }
            else
            {
                // 位置情報サービスの一時利用確認を行う
                ((QRReservationCompletePageViewModel) parenVm).CheckLocationServiceStatus( UpdateAutoCheckinButton, permission );
            }
        }

        /// <summary>
        /// 位置情報の利用をリクエスト結果
        /// </summary>
        /// <param name="result">位置情報の利用をリクエスト結果</param>
        void LocationPermissionResult( LocationPermissionStatus result )
        {
            // Maps the request result to the code used by UpdateAutoCheckinButton: authorized
            // becomes 1, and anything else becomes 2.
            int permission = 2;
            // Only PERMISSION_AUTHORIZED is treated as granted.
            if ( result == LocationPermissionStatus.PERMISSION_AUTHORIZED ) {
                permission = 1;
            }
            // 位置情報サービスの一時利用確認を行う
            ((QRReservationCompletePageViewModel) parenVm).CheckLocationServiceStatus( UpdateAutoCheckinButton, permission );
        }

        /// <summary>
        /// リッスナーに渡されたメソッド⇒ 「自動改札を使う」ボタンの非活性化
        /// </summary>
        /// <param name="permission">位置情報の権限状態</param>
        /// <param name="isUnuseLocation">位置情報サービスの一時利用確認</param>
        void UpdateAutoCheckinButton( int permission, bool isUnuseLocation )
        {
            // 位置情報サービスが利用可能、且つ位置情報が許可状態の場合
            if( isUnuseLocation == false && permission == 1 )
            {
                // 「自動改札を使う」ボタンを操作不可にする
                RideChangeDatetimePageEntity.QRTicketUseInformationArea.IsEnabledBtnAutoCheckIn = false;

                // 操作分岐 「次へボタン×乗車日時の変更画面」
                BranchLocalPushDBRideChange();
            }
            else
            {
                // 「位置情報の利用を許可してください」を表示する
                ShowLocationPermissionDisplayAlert( permission, isUnuseLocation );
            }
        }

        /// <summary>
        /// 位置情報の利用を許可してくださいDIPA表示
        /// </summary>
        private async void ShowLocationPermissionDisplayAlert(int permission, bool isUnuseLocation)
        {
            // This is async void, so UpdateAutoCheckinButton returns without waiting for the alert
            // to close.
            await ((QRReservationCompletePageViewModel) parenVm).ShowLocationPermissionDisplayAlert(permission, isUnuseLocation);
        }

        //========ボタン処理========

        /// <summary>
        /// カレンダー押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnCalendarClicked()
        {
            // The calendar handling belongs entirely to the parent view model.
            await ((QRReservationCompletePageViewModel) parenVm).OnCalendarProcessing( );
        }

        /// <summary>
        /// 次へ(確認)ボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnConfirmClicked()
        {
            // The next-button handling belongs to the parent; the local push branch runs only from
            // the button callbacks.
            await ((QRReservationCompletePageViewModel) parenVm).OnConfirmProcessing( );
        }

        /// <summary>
        /// 戻るボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnBackToHomeClicked()
        {
            // Navigation back is handled by the parent.
            await ((QRReservationCompletePageViewModel) parenVm).OnBackToHomeProcessing( );
        }

        /// <summary>
        /// QRチケットを配信するボタン押下処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnOnDistributionQRTicketClicked()
        {
            // QR ticket distribution is handled by the parent.
            await ((QRReservationCompletePageViewModel) parenVm).OnDistributionQRTicketProcessing( );
        }

        /// <summary>
        /// 「自動改札を使う」ボタン押下処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnUseAutoCheckInClicked()
        {
            // Returns before the permission outcome is known; UpdateAutoCheckinButton receives it
            // later.
            CheckLocationPermission();
            // Gives the async method an awaited step; it does not wait for the permission flow.
            await Task.Delay(1);
        }

        /// <summary>
        /// 「乗車駅接近のプッシュ通知を送る」ボタン押下処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnAllowPushNotificationClicked()
        {
            //通知許可を行った後、コールバックされるメソッドを登録する
            ((QRReservationCompletePageViewModel) parenVm).SetChildViewCallBack(UpdateInactiveAllowPushNotificationButton);
            // The callback is set before processing, so the parent can invoke
            // UpdateInactiveAllowPushNotificationButton once notification permission is granted.
            await ((QRReservationCompletePageViewModel) parenVm).OnAllowPushNotificationProcessing( );
        }

        /// <summary>
        /// ご利用方法を確認するボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnHowToRideClicked()
        {
            // The how-to-ride handling belongs to the parent.
            await ((QRReservationCompletePageViewModel) parenVm).OnHowToRideProcessing( );
        }

        /// <summary>
        /// 自動改札機とはボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnLinkSelfCheckinAutoClicked()
        {
            // Forwards to the parent with no local state change.
            await ((QRReservationCompletePageViewModel) parenVm).OnLinkSelfCheckinAutoProcessing( );
        }

        /// <summary>
        /// 位置情報サービスの利用を許可する方法ボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnLinkLocationPermissionClicked()
        {
            // Forwards to the parent with no local state change.
            await ((QRReservationCompletePageViewModel) parenVm).OnLinkLocationPermissionProcessing( );
        }

        /// <summary>
        /// 画面終了処理
        /// </summary>
        public override void Dispose()
        {
            //リソースの開放
            ClearProperty(_rideChangeDatetimePageEntity);
            // After this, RideChangeDatetimePageEntity returns null, and the callbacks that read
            // its flags depend on it being non-null.
            _rideChangeDatetimePageEntity = null;
            // Local state is cleared before the base disposal runs.
            base.Dispose();
        }


    }
}
