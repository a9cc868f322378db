/*
 * Backs the limited express ticket issue completion screen (screen ID DSAJS173-009):
 * LiquidationViewModel, a child of the QRReservationCompletePageViewModel in parenVm, builds and
 * updates a LiquidationPageEntity. InitializeAsync fills the reservation number, the outbound
 * ticket frame and the QR usage guide area. The auto check-in step appears only if an outbound or
 * return boarding station is an auto check-in station. The auto check-in button runs a location
 * permission flow through parent callbacks, and the push button hands the parent a callback. Each
 * path clears its button's enable flag, and once both flags are off the outbound and return local
 * pushes get registered.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.ApplicationModel;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;


namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.LiquidationView
{  
    /// <summary>
    /// 特急整理券発行完了エンティティークラス
    /// </summary>
    public class LiquidationPageEntity : BaseEntity
    {
        /// <summary>
        /// 予約番号表示用テキスト
        /// </summary>
        public string TextReservationNumber { get; set; }

        /// <summary>
        /// 指定席券発行エリア
        /// </summary>
        private TicketFrameEntity _ticketArea = new TicketFrameEntity();
        /// <summary>
        /// 指定席券発行エリア
        /// </summary>
        public TicketFrameEntity TicketArea
        {
            get { return _ticketArea; }
            set
            {
                // Replacing the area raises a notification. TicketFrameEntity itself has no change
                // events.
                _ticketArea = value;
                OnPropertyChanged(nameof(TicketArea));
            }
        }

        /// <summary>
        /// QR券面利用案内エリア部分表示フラグ
        /// </summary>
        public bool IsVisibleQRTicketUseInformationArea { get; set; }

        /// <summary>
        /// QR券面利用案内エリア
        /// </summary>
        private QRTicketUseInformationAreaEntity _qRTicketUseInformationArea = new QRTicketUseInformationAreaEntity();
        /// <summary>
        /// QR券面利用案内エリア
        /// </summary>
        public QRTicketUseInformationAreaEntity QRTicketUseInformationArea
        {
            get { return _qRTicketUseInformationArea; }
            set
            {
                // Notifies only on replacement. The button enable flags inside raise their own
                // notifications, which is how button state changes reach the screen after the page
                // is built.
                _qRTicketUseInformationArea = value;
                OnPropertyChanged(nameof(QRTicketUseInformationArea));
            }
        }
    }

    /// <summary>
    /// 特急整理券発行完了ビューモデル
    /// </summary>
    public class LiquidationViewModel : BusinessViewModel
    {
        /// <summary>
        /// Starts as an empty entity and is replaced in InitializeAsync. The button callbacks read
        /// and change its QR area, so they rely on initialization having run.
        /// </summary>
        private LiquidationPageEntity _liquidationPageEntity = new LiquidationPageEntity();
        public LiquidationPageEntity LiquidationPageEntity
        {
            get => _liquidationPageEntity;
            set
            {
                _liquidationPageEntity = value;
                OnPropertyChanged(nameof(LiquidationPageEntity));
            }
        }

        // コンストラクタ
        public LiquidationViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            ViewModelScreenId = "DSAJS173-009";

            // ボタン押下時処理
            AddCommandFunctionTableBtn("BtnCalendar", OnCalendarClicked);
            AddCommandFunctionTableBtn("BtnConfirm", ExecButtonFunction(OnConfirmClicked));
            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));

            // QR券面利用案内エリア
            AddCommandFunctionTableBtn("BtnDistributionQRTicket", ExecButtonFunction(OnOnDistributionQRTicketClicked));
            AddCommandFunctionTableBtn("BtnUseAutoCheckIn", ExecButtonFunction(OnUseAutoCheckInClicked));
            AddCommandFunctionTableBtn("BtnAllowPushNotification", ExecButtonFunction(OnAllowPushNotificationClicked));
            // BtnCalendar and the three links are registered with their handlers directly, while
            // the other buttons go through ExecButtonFunction.
            AddCommandFunctionTableBtn("LinkHowToRide", OnHowToRideClicked);
            AddCommandFunctionTableBtn("LinkSelfCheckinAuto", OnLinkSelfCheckinAutoClicked);
            AddCommandFunctionTableBtn("LinkLocationPermission", OnLinkLocationPermissionClicked);
        }

        public override Task InitializeAsync(object navigationData)
        {
            var liquidationPageEntity = new LiquidationPageEntity();
            // Built as a local entity and then assigned, because TextReservationNumber and
            // IsVisibleQRTicketUseInformationArea raise no change notification. One assignment
            // publishes them all at once.
            CreateLiquidationView(liquidationPageEntity);
            LiquidationPageEntity = liquidationPageEntity;

            parenVm.InitializeCommunicationCompleted(false, false);

            return base.InitializeAsync(navigationData);
        }

        #region ボタン動作処理
        /// <summary>
        /// カレンダーボタン押下時処理
        /// </summary>
        /// <remarks>
        /// 「DSA_JS173_009　特急整理券発行完了」画面のカレンダーボタン押下時に行う処理
        /// 詳細については特急整理券発行完了の画面処理（カレンダーボタン押下時）を参照
        /// </remarks>
        public async Task OnCalendarClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnCalendarProcessing();
        }

        /// <summary>
        /// OKボタン押下時処理
        /// </summary>
        /// <remarks>
        /// 「DSA_JS173_009　特急整理券発行完了」画面のOKボタン押下時に行う処理
        /// 詳細については特急整理券発行完了の画面処理（OKボタン押下時）を参照
        /// </remarks>
        public async Task OnConfirmClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnConfirmProcessing();
        }

        /// <summary>
        /// トップホームへ戻るボタン押下時処理
        /// </summary>
        /// <remarks>
        /// 「DSA_JS173_009　特急整理券発行完了」画面のトップホームへ戻るボタン押下時に行う処理
        /// 詳細については特急整理券発行完了の画面処理（トップホーム戻る押下時）を参照
        /// </remarks>
        public async Task OnBackToHomeClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnBackToHomeProcessing();
        }

        /// <summary>
        /// QR券面利用案内エリア　QR券面表示ボタン押下時処理
        /// </summary>
        public async Task OnOnDistributionQRTicketClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnDistributionQRTicketProcessing();
        }

        /// <summary>
        /// QR券面利用案内エリア　乗車位置到着お知らせボタン押下時処理
        /// </summary>
        public async Task OnUseAutoCheckInClicked()
        {
            // CheckLocationPermission only starts the check. The outcome arrives later through
            // LocationPermissionResult or UpdateAutoCheckinButton, so this method can finish
            // before the button state changes.
            CheckLocationPermission();
            await Task.Delay(1); // Warningが発生するため施策
        }

        /// <summary>
        /// QR券面利用案内エリア　特殊取扱車両の変更お知らせ通知ボタン押下時処理
        /// </summary>
        public async Task OnAllowPushNotificationClicked()
        {
            (parenVm as QRReservationCompletePageViewModel).SetChildViewCallBack(UpdateInactiveAllowPushNotificationButton);
            // The callback is handed over first so the parent can call
            // UpdateInactiveAllowPushNotificationButton, which disables this button and may
            // register local pushes.
            await (parenVm as QRReservationCompletePageViewModel).OnAllowPushNotificationProcessing();
        }

        /// <summary>
        /// QR券面利用案内エリア　乗車方法はこちらリンク押下時処理
        /// </summary>
        public async Task OnHowToRideClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnHowToRideProcessing();
        }

        /// <summary>
        /// QR券面利用案内エリア　乗車位置到着お知らせはこちらリンク押下時
        /// </summary>
        public async Task OnLinkSelfCheckinAutoClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnLinkSelfCheckinAutoProcessing();
        }

        /// <summary>
        /// QR券面利用案内エリア 位置情報取得動意リンク
        /// </summary>
        public async Task OnLinkLocationPermissionClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnLinkLocationPermissionProcessing();
        }
        #endregion

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            // After disposal the field is null, so the LiquidationPageEntity property returns
            // null.
            ClearProperty(_liquidationPageEntity);
            _liquidationPageEntity = null;
            // ビューモデルを参照している全てのインスタンスをクリアしメモリ解消
            base.Dispose();
        }
        /// <summary>
        /// 特急整理券発行完了画面項目のビューを切り替え
        /// </summary>
        /// <param name="entity">特急整理券発行完了画面の画面エンティティー(参照渡し)</param>
        /// <remarks>
        /// 引数は、特急整理券発行完了画面の画面エンティティーをセットする
        /// 引数はnullにしない
        /// </remarks>
        private void CreateLiquidationView(LiquidationPageEntity entity)
        {
            // 画面エンティティーの予約番号表示用テキストに予約番号をフォーマット変換してセットする
            entity.TextReservationNumber = string.Format((parenVm as QRReservationCompletePageViewModel).GetReservationNumberFormat(), (parenVm as QRReservationCompletePageViewModel).GetTextReservationNumberFromReservedNumber());
            // 指定席券発行エリアを取得・セット
            entity.TicketArea =　(parenVm as QRReservationCompletePageViewModel).GetTicketFrameEntityFromDtaNadtil( (parenVm as QRReservationCompletePageViewModel).GetNADtilReservationOuro());

            // The parent's QR display step fills the guide area first, then the auto check-in
            // step. For example, no QR display area but an auto check-in station on the outbound
            // leg gives IsVisibleQRAutoCheckInArea true, so the whole guide area is shown.
            entity.QRTicketUseInformationArea = GetQRTicketUseInformationAreaEntity();

            // いずれか一つでも表示する場合は、画面要素を表示する
            if (entity.QRTicketUseInformationArea.IsVisibleQRAutoCheckInArea || entity.QRTicketUseInformationArea.IsVisibleQRDistributionArea)
            {
                entity.IsVisibleQRTicketUseInformationArea = true;
            }
            else
            {
                entity.IsVisibleQRTicketUseInformationArea = false;
            }
        }

        /// <summary>
        /// QR券面利用案内エリアの情報を取得・セットする
        /// </summary>
        /// <returns>QR券面利用案内エリア</returns>
        public QRTicketUseInformationAreaEntity GetQRTicketUseInformationAreaEntity()
        {
            // A fresh entity is passed through each step, and each return value replaces the
            // local, so a step may hand back the same object or a new one.
            var qRTicketUseInformationAreaEntity = new QRTicketUseInformationAreaEntity();

            qRTicketUseInformationAreaEntity = (parenVm as QRReservationCompletePageViewModel).SetQRDistributionAreaFromDtaNadtil(qRTicketUseInformationAreaEntity);
            // The auto check-in step runs last, so its visibility and button settings are the ones
            // returned.
            qRTicketUseInformationAreaEntity = SetQRAutoCheckInAreaFromDtaRSRute(qRTicketUseInformationAreaEntity);

            return qRTicketUseInformationAreaEntity;
        }

        /// <summary>
        /// QR券面利用案内エリア 乗車位置到着お知らせエリアの情報をセットする
        /// </summary>
        /// <param name="qrTicketUseInformationArea">QR券面利用案内エリア</param>
        /// <returns>QR券面利用案内エリア</returns>
        public QRTicketUseInformationAreaEntity SetQRAutoCheckInAreaFromDtaRSRute(QRTicketUseInformationAreaEntity qrTicketUseInformationArea)
        {
            // 予約の乗車駅が自動チェックイン駅かを判断する
            if (!CheckQRAutoCheckInAreaFromDtaNadtil())
            {
                // 自動チェックイン駅でない場合は非表示
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = false;
            }
            else
            {
                // Visibility is set before the parent fills the texts and the push button state.
                // Afterward the auto check-in button is set enabled whatever the parent left, so
                // this step starts pressable.
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = true;
                // 乗車位置到着お知らせエリアの表示内容とプッシュ通知ボタンを設定する
                qrTicketUseInformationArea = (parenVm as QRReservationCompletePageViewModel).SetQRAutoCheckInArea(qrTicketUseInformationArea);
                qrTicketUseInformationArea = (parenVm as QRReservationCompletePageViewModel).UpdateForPushNotificationBtn(qrTicketUseInformationArea);
                qrTicketUseInformationArea.IsEnabledBtnAutoCheckIn = true;
            }
            // In the hidden branch, texts and button flags stay as the QR display step left them.
            return qrTicketUseInformationArea;
        }

        /// <summary>
        /// 自動チェックイン駅の取得・設定があるか判定
        /// </summary>
        /// <returns>往路・復路のいずれかの乗車駅が自動チェックイン駅の場合true</returns>
        private bool CheckQRAutoCheckInAreaFromDtaNadtil()
        {
            // ①デバイスのデータストアから指定席更新(指定席変更で取得)のデータ「DTANADtil」を取得
            DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
            // ②往路の予約を取得
            NADtilReservation nADtilReservationOuro = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
            // ③往路の乗車駅が自動チェックイン駅か判定
            var chkQRAutoCheckInEkiFlgOuro = (parenVm as QRReservationCompletePageViewModel).IsAutoCheckInEki(nADtilReservationOuro.DepartEkiCd);

            // ④復路の予約を取得し、乗車駅が自動チェックイン駅か判定
            NADtilReservation nADtilReservationFukuro = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2");
            // The return leg is optional: with no OfukuKbn "2" reservation the flag is false and
            // the parent is not asked. The outbound lookup above uses its result directly, so
            // Reservations must be non-null and contain an outbound reservation.
            var chkQRAutoCheckInEkiFlgFukuro = nADtilReservationFukuro != null && (parenVm as QRReservationCompletePageViewModel).IsAutoCheckInEki(nADtilReservationFukuro.DepartEkiCd);

            // True if either leg boards at an auto check-in station. For example, outbound no and
            // return yes gives true; outbound no with no return reservation gives false.
            if (!chkQRAutoCheckInEkiFlgOuro && !chkQRAutoCheckInEkiFlgFukuro)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 乗車位置到着お知らせのローカルプッシュを設定する
        /// </summary>
        private void SetLocalPushDBLiquidation()
        {
            // Registration goes ahead only when the auto check-in area is shown and both button
            // flags are false. The two callbacks each clear one flag and then call here, so
            // whichever runs second performs the registration. If the push flag never became true,
            // the auto check-in callback alone is enough.
            if (LiquidationPageEntity.QRTicketUseInformationArea.IsVisibleQRAutoCheckInArea == false)
            {
                return;
            }

            if (LiquidationPageEntity.QRTicketUseInformationArea.IsEnabledBtnAutoCheckIn == true)
            {
                return;
            }

            if (LiquidationPageEntity.QRTicketUseInformationArea.IsEnabledBtnPushNotification == true)
            {
                return;
            }
            var nadtil = localDataStore.GetDataStore<DtaNadtil>();

            // The outbound ("1") and return ("2") legs are checked and registered independently,
            // and a leg whose check fails gets no local push.
            if ((parenVm as QRReservationCompletePageViewModel).CheckQRAutoCheckInAreaFromDtaDtaNadtilOuro(nadtil))
            {
                (parenVm as QRReservationCompletePageViewModel).SetLocalPushAutoCheckInFromDtaNadtil("1");
            }

            if ((parenVm as QRReservationCompletePageViewModel).CheckQRAutoCheckInAreaFromDtaDtaNadtilFukuro(nadtil))
            {
                (parenVm as QRReservationCompletePageViewModel).SetLocalPushAutoCheckInFromDtaNadtil("2");
            }
        }
        /// <summary>
        /// プッシュ通知ボタンを非活性にするコールバック
        /// </summary>
        private void UpdateInactiveAllowPushNotificationButton()
        {
            // Clearing the flag first lets SetLocalPushDBLiquidation treat the push step as done.
            LiquidationPageEntity.QRTicketUseInformationArea.IsEnabledBtnPushNotification = false;
            SetLocalPushDBLiquidation();
        }
        #region 位置情報権限ステータスの取得
        /// <summary>
        /// 位置情報オンオフ判定
        /// </summary>
        private void CheckLocationPermission()
        {
            // Both branches end in UpdateAutoCheckinButton. Status 0 first goes through the
            // permission request and LocationPermissionResult, and any other status is passed on
            // unchanged.
            int useLocationStatus = (parenVm as QRReservationCompletePageViewModel).CheckLocationPermission();

            if (useLocationStatus == 0) //位置情報使用設定判定(未設定の場合、位置情報使用権限を要求する)
            {
                (parenVm as QRReservationCompletePageViewModel).RequestLocationPermission(LocationPermissionResult);
            }
            else
            {
                (parenVm as QRReservationCompletePageViewModel).CheckLocationServiceStatus(UpdateAutoCheckinButton, useLocationStatus);
            }
        }

        /// <summary>
        /// 位置情報権限の取得を使用する
        /// 位置情報使用権限取得処理のコールバック
        /// </summary>
        /// <param name="obj">アプリの位置情報権限ステータス</param>
        private void LocationPermissionResult(LocationPermissionStatus obj)
        {
            //位置情報判定結果の数値に合わせて処理を分岐
            int? permission = 2; // 初期値は許可しない「2」
            // Maps the request result to a status: authorized becomes 1, and any other outcome,
            // including denial, stays 2.
            if (obj == LocationPermissionStatus.PERMISSION_AUTHORIZED)
            {
                permission = 1; // 位置情報使用許可の場合「1」
            }
            (parenVm as QRReservationCompletePageViewModel).CheckLocationServiceStatus(UpdateAutoCheckinButton, (int)permission);
        }

        /// <summary>
        /// 位置情報権限及びシステム設定判定
        /// </summary>
        /// <param name="permission">アプリの位置情報権限ステータス</param>
        /// <param name="isUnuseLocation">位置情報利用有無フラグ</param>
        private void UpdateAutoCheckinButton(int permission, bool isUnuseLocation)
        {
            //位置情報使用有無、権限判定が通った場合
            if (!isUnuseLocation && permission == (int)LocationPermissionStatus.PERMISSION_AUTHORIZED)
            {
                // Disabling the button marks auto check-in as accepted. SetLocalPushDBLiquidation
                // then registers pushes only if the push button flag is also false.
                LiquidationPageEntity.QRTicketUseInformationArea.IsEnabledBtnAutoCheckIn = false;
                SetLocalPushDBLiquidation();

            }
            else
            {
                // Any other case, such as location use turned off or permission not granted, shows
                // the parent's dialog and leaves the button enabled.
                ShowLocationPermissionDisplayAlert(permission, isUnuseLocation);
            }
        }

        /// <summary>
        /// 位置情報権限未許可時の確認ダイアログ表示
        /// </summary>
        /// <param name="permission">アプリの位置情報権限ステータス</param>
        /// <param name="isUnuseLocation">位置情報利用有無フラグ</param>
        private async void ShowLocationPermissionDisplayAlert(int permission, bool isUnuseLocation)
        {
            // The method is async void, so UpdateAutoCheckinButton returns without waiting for the
            // dialog to close.
            await (parenVm as QRReservationCompletePageViewModel).ShowLocationPermissionDisplayAlert(permission, isUnuseLocation);
        }
        #endregion
    }
}
