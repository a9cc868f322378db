/*
 * Builds the display data for the normal-application screen and handles its buttons, delegating
 * most of the work to the parent view model, which each method casts to
 * QRReservationCompletePageViewModel. InitializeAsync fills a fresh NormalApplyPageEntity with the
 * formatted reservation number, the ticket frame and the QR ticket guidance area, then publishes
 * it in one assignment. The auto check-in path first checks location permission, and the result
 * comes back through LocationPermissionResult and UpdateAutoCheckinButton. The push-notification
 * path registers UpdateInactiveAllowPushNotificationButton as a callback with the parent. Both
 * paths disable their own button and then call SetLocalPushDBNormalApply, which registers local
 * push notifications only once both buttons are disabled.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.NormalApplyView
{
    /// <summary>
    /// Entityクラス
    /// </summary>
    public class NormalApplyPageEntity : BaseEntity
    {
        /// <summary>予約番号エリア</summary>
        public string TextReservationNumber { get; set; }
        /// <summary>きっぷ枠エリア</summary>
        public TicketFrameEntity TicketArea
        {
            // The setter raises OnPropertyChanged on every assignment and does no equality check,
            // so assigning the same instance again still notifies.
            get => _ticketArea;
            set
            {
                _ticketArea = value;
                OnPropertyChanged(nameof(TicketArea));
            }
        }
        /// <summary>
        /// Starts as an empty entity, so TicketArea is not null before CreateNormalApplyView
        /// replaces it.
        /// </summary>
        private TicketFrameEntity _ticketArea = new TicketFrameEntity();

        /// <summary>利用案内表示/非表示</summary>
        public bool IsVisibleQRTicketUseInformationArea { get; set; }

        /// <summary>利用案内エリア</summary>
        public QRTicketUseInformationAreaEntity QRTicketUseInformationArea
        {
            // Same notify-on-set pattern as TicketArea; the button flags read by
            // SetLocalPushDBNormalApply live on this object.
            get => _qRTicketUseInformationArea;
            set
            {
                _qRTicketUseInformationArea = value;
                OnPropertyChanged(nameof(QRTicketUseInformationArea));
            }
        }
        /// <summary>
        /// Starts as an empty entity, so the handlers that read its flags have an object to read
        /// even before initialization.
        /// </summary>
        private QRTicketUseInformationAreaEntity _qRTicketUseInformationArea = new QRTicketUseInformationAreaEntity();
    }

    /// <summary>
    /// 通常申込み画面-ViewModelクラス
    /// </summary>
    public class NormalApplyViewModel : BusinessViewModel
    {
        /// <summary>
        /// 通常申込み画面Entity
        /// </summary>
        public NormalApplyPageEntity NormalApplyPageEntity
        {
            get => _normalApplyPageEntity;
            set
            {
                _normalApplyPageEntity = value;
                OnPropertyChanged(nameof(NormalApplyPageEntity));
            }
        }
        /// <summary>
        /// Starts as an empty entity; InitializeAsync replaces it, and Dispose sets it to null.
        /// </summary>
        private NormalApplyPageEntity _normalApplyPageEntity = new NormalApplyPageEntity();

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="navigationService">画面遷移サービス。</param>
        public NormalApplyViewModel(INavigationService navigationService) : base(navigationService)
        {
            //画面IDを格納
            ViewModelScreenId = "DSAJS173-001";

            // Calendar is registered directly, not wrapped by ExecButtonFunction, as are the three
            // Link entries; the other buttons go through the wrapper.
            AddCommandFunctionTableBtn("BtnCalendar", OnCalendarClicked);

            // Each key must match the button name used by the view, and the handler is looked up
            // by that key.
            AddCommandFunctionTableBtn("BtnConfirm", ExecButtonFunction(OnConfirmClicked));    // 次へボタン押下

            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));   // 戻るボタン押下

            AddCommandFunctionTableBtn("BtnDistributionQRTicket", ExecButtonFunction(OnOnDistributionQRTicketClicked));    // QRチケット配信ボタン押下

            AddCommandFunctionTableBtn("BtnUseAutoCheckIn", ExecButtonFunction(OnUseAutoCheckInClicked));    // 自動改札機を使う

            AddCommandFunctionTableBtn("BtnAllowPushNotification", ExecButtonFunction(OnAllowPushNotificationClicked));    // 乗車駅接近のプッシュ通知を送る

            // The Link handlers only forward to the parent, like the calendar handler.
            AddCommandFunctionTableBtn("LinkHowToRide", OnHowToRideClicked);  //ご利用方法を確認

            AddCommandFunctionTableBtn("LinkSelfCheckinAuto", OnLinkSelfCheckinAutoClicked);  //自動改札機とは

            AddCommandFunctionTableBtn("LinkLocationPermission", OnLinkLocationPermissionClicked);  //位置情報サービスの利用を許可する方法
        }

        /// <inheritdoc/>
        public override Task InitializeAsync(object navigationData)
        {
            //新規ITV表示データ作成-
            var normalApplyPageEntity = new NormalApplyPageEntity();
            // The entity is filled completely before it is assigned. The single OnPropertyChanged
            // on NormalApplyPageEntity then refreshes the bindings, including
            // IsVisibleQRTicketUseInformationArea and TextReservationNumber, which raise no
            // notification of their own.
            CreateNormalApplyView(normalApplyPageEntity);

            //UI更新
            NormalApplyPageEntity = normalApplyPageEntity;
            //通信後処理完了
            parenVm.InitializeCommunicationCompleted(false ,false);

            // The parent is told initialization finished before the base initialization runs, and
            // the task returned is the base one.
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 申込み完了画面_通常表示データ作成
        /// </summary>
        /// <param name="entity">表示データ</param>
        void CreateNormalApplyView(NormalApplyPageEntity entity)
        {
            //予約番号
            entity.TextReservationNumber = string.Format(((QRReservationCompletePageViewModel)parenVm).GetReservationNumberFormat(), ((QRReservationCompletePageViewModel)parenVm).GetTextReservationNumberFromReservedNumber() );

            //きっぷ枠エリア生成
            entity.TicketArea = ((QRReservationCompletePageViewModel)parenVm).GetTicketFrameEntityFromDtaRSRute();

            // QRチケット利用案内エリア情報ー
            entity.QRTicketUseInformationArea = GetQRTicketUseInformationAreaEntity();
            // The guidance area is shown if either board is visible. For example, a visible
            // distribution board with a hidden auto check-in board gives true; only when both
            // flags are false is the area hidden.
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
        /// QRチケット利用案内ボード（枠）Entityを取得する
        /// </summary>
        /// <returns>操作制御したQRチケット利用案内ボード（枠）Entity</returns>
        public QRTicketUseInformationAreaEntity GetQRTicketUseInformationAreaEntity()
        {
            // The entity passes through two steps, the parent's distribution board first and then
            // the local auto check-in board. Each step's return value is reassigned, so a step may
            // return a different instance than it received.
            var qrTicketUseInformationArea = new QRTicketUseInformationAreaEntity();
            //QR配信ボード表示枠生成
            qrTicketUseInformationArea = ((QRReservationCompletePageViewModel)parenVm).SetQRDistributionAreaFromDtaRSRute(qrTicketUseInformationArea);
            //自動改札機ボード生成
            qrTicketUseInformationArea = SetQRAutoCheckInAreaFromDtaRSRute(qrTicketUseInformationArea);
            return qrTicketUseInformationArea;
        }

        /// <summary>
        /// 自動改札案内ボード（枠）を取得する
        /// </summary>
        /// <param name="qrTicketUseInformationArea">表示制御したQRチケット利用案内ボード（枠）Entity</param>
        /// <returns>操作制御したQRチケット利用案内ボード（枠）Entity</returns>
        public QRTicketUseInformationAreaEntity SetQRAutoCheckInAreaFromDtaRSRute(QRTicketUseInformationAreaEntity qrTicketUseInformationArea)
        {
            // When the board is visible, the parent first sets up the area and the button states,
            // and then this method forces IsEnabledBtnAutoCheckIn to true. That overrides whatever
            // UpdateForPushNotificationBtn left, so the auto check-in button always starts enabled
            // here.
            if ( !CheckQRAutoCheckInAreaFromDtaRSRute() )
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
                // 自動改札機ボードの「自動改札を使う」「プッシュ通知を希望する」ボタンの活性非活性を制御する。
                qrTicketUseInformationArea = ((QRReservationCompletePageViewModel) parenVm).UpdateForPushNotificationBtn(qrTicketUseInformationArea);
                //「自動改札を使う」ボタンを操作可能にする
                qrTicketUseInformationArea.IsEnabledBtnAutoCheckIn = true;
            }
            // Hidden boards keep whatever button flags the entity already had, because only the
            // visibility flag is written.
            return qrTicketUseInformationArea;
        }

        /// <summary>
        /// 自動改札案内ボード（枠）を表示するか判定する（通常申込み）
        /// </summary>
        /// <returns>表示する場合true</returns>
        private bool CheckQRAutoCheckInAreaFromDtaRSRute()
        {
            // The route data is read from localDataStore once, and the same instance is passed to
            // both direction checks.
            var rSRute = localDataStore.GetDataStore<DtaRSRute>();
            var isVisibleQRAutoCheckInAreaOuro = ((QRReservationCompletePageViewModel) parenVm).CheckQRAutoCheckInAreaFromDtaRSRuteOuro(rSRute);
            var isVisibleQRAutoCheckInAreaFukuro = ((QRReservationCompletePageViewModel) parenVm).CheckQRAutoCheckInAreaFromDtaRSRuteFukuro(rSRute);
            // The board is shown if either the Ouro check or the Fukuro check passes; only both
            // false hides it.
            if ( !isVisibleQRAutoCheckInAreaOuro && !isVisibleQRAutoCheckInAreaFukuro )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// DBプッシュ通知を登録する(通常申込み)
        /// </summary>
        private void SetLocalPushDBNormalApply()
        {
            // (1)自動改札機ボードが表示されていない場合は何もしない。
            if (NormalApplyPageEntity.QRTicketUseInformationArea.IsVisibleQRAutoCheckInArea == false)
            {
                // The three guards together mean registration happens only when the board is
                // visible and both buttons are disabled.
                return;
            }
            // (2)自動改札機を使うボタンが1つでも活性状態の場合は何もしない。
            if (NormalApplyPageEntity.QRTicketUseInformationArea.IsEnabledBtnAutoCheckIn == true)
            {
                // Auto check-in is still pending, so UpdateAutoCheckinButton will call this again
                // after it disables the button.
                return;
            }
            // (3)乗車駅接近を通知するボタンが1つでも活性状態の場合は何もしない。
            if (NormalApplyPageEntity.QRTicketUseInformationArea.IsEnabledBtnPushNotification == true)
            {
                // The push-notification callback has not run yet; it will call this again once it
                // disables its button.
                return;
            }
            // Example: the user taps auto check-in first, and with permission granted
            // IsEnabledBtnAutoCheckIn becomes false, but the push button is still enabled, so the
            // call returns at the third guard. Later the push callback disables its button, all
            // guards pass, and execution reaches here.
            var rSRute = localDataStore.GetDataStore<DtaRSRute>();

            const string SECTIONNO_OURO = "1";
            // Each direction is checked on its own, so zero, one or both section numbers may be
            // registered.
            if (((QRReservationCompletePageViewModel) parenVm).CheckQRAutoCheckInAreaFromDtaRSRuteOuro(rSRute))
            {
                // DBローカルプッシュ通知_乗車用_往路側プッシュ通知（設定情報取得＆セット）
                ((QRReservationCompletePageViewModel) parenVm).SetLocalPushAutoCheckInFromDtaRSRute(SECTIONNO_OURO);
            }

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
            //「乗車駅接近のプッシュ通知を送る」ボタンを非活性操作不可に更新する。
            NormalApplyPageEntity.QRTicketUseInformationArea.IsEnabledBtnPushNotification = false;

            // DBプッシュ通知を登録する(通常申込み)
            SetLocalPushDBNormalApply();
        }

        /// <summary>
        /// 位置情報の権限状態をする
        /// </summary>
        private void CheckLocationPermission()
        {
            // The parent returns a permission code; 0 leads to a permission request, and any other
            // value goes straight to the service-status check.
            int permission = ((QRReservationCompletePageViewModel) parenVm).CheckLocationPermission();

            // After a request, the outcome comes back asynchronously through
            // LocationPermissionResult, not from this call.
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
            // The request result is mapped to the same codes CheckLocationPermission uses:
            // authorized becomes 1, and every other status becomes 2.
            int permission = 2;
            // Only PERMISSION_AUTHORIZED counts as granted, so a denied or any other status leads
            // to the alert in UpdateAutoCheckinButton.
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
                NormalApplyPageEntity.QRTicketUseInformationArea.IsEnabledBtnAutoCheckIn = false;

                // DBプッシュ通知を登録する(通常申込み)
                SetLocalPushDBNormalApply();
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
            // 位置情報の利用を許可してくださいDIPA - どうしてもDIPAの表示には、非同期のがないと動かない
            await ((QRReservationCompletePageViewModel) parenVm).ShowLocationPermissionDisplayAlert(permission, isUnuseLocation);
        }

        //========ボタン処理========

        /// <summary>
        /// カレンダー押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnCalendarClicked()
        {
            await ((QRReservationCompletePageViewModel) parenVm).OnCalendarProcessing( );
        }

        /// <summary>
        /// 次へ(確認)ボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnConfirmClicked()
        {
            await ((QRReservationCompletePageViewModel) parenVm).OnConfirmProcessing( );
        }

        /// <summary>
        /// 戻るボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnBackToHomeClicked()
        {
            await ((QRReservationCompletePageViewModel) parenVm).OnBackToHomeProcessing( );
        }

        /// <summary>
        /// QRチケットを配信するボタン押下処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnOnDistributionQRTicketClicked()
        {
            await ((QRReservationCompletePageViewModel) parenVm).OnDistributionQRTicketProcessing( );
        }

        /// <summary>
        /// 「自動改札を使う」ボタン押下処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnUseAutoCheckInClicked()
        {
            // CheckLocationPermission returns before the permission or service result is known;
            // the real outcome arrives in the callbacks.
            CheckLocationPermission();
            // This gives the async method an awaited step; the delay does not wait for the
            // permission flow.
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
            // The callback is registered before the processing starts, so the parent can call it
            // when notification permission is granted.
            await ((QRReservationCompletePageViewModel) parenVm).OnAllowPushNotificationProcessing( );
        }

        /// <summary>
        /// ご利用方法を確認するボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnHowToRideClicked()
        {
            await ((QRReservationCompletePageViewModel) parenVm).OnHowToRideProcessing( );
        }

        /// <summary>
        /// 自動改札機とはボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnLinkSelfCheckinAutoClicked()
        {
            await ((QRReservationCompletePageViewModel) parenVm).OnLinkSelfCheckinAutoProcessing( );
        }

        /// <summary>
        /// 位置情報サービスの利用を許可する方法ボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnLinkLocationPermissionClicked()
        {
            await ((QRReservationCompletePageViewModel) parenVm).OnLinkLocationPermissionProcessing( );
        }

        /// <summary>
        /// 画面終了処理
        /// </summary>
        public override void Dispose()
        {
            //リソースの開放
            ClearProperty(_normalApplyPageEntity);
            // After this, NormalApplyPageEntity returns null, and the handlers that read its flags
            // depend on it being non-null.
            _normalApplyPageEntity = null;
            // Local state is cleared first and the base disposal runs last.
            base.Dispose();
        }


    }
}
