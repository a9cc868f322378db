/*
 * Runs the seat-change screen as a child of QRReservationCompletePageViewModel. InitializeAsync
 * builds the page entity from the parent's reservation data and the local data store, and every
 * button or link handler forwards to a parent method. Each call casts parenVm with "as", so the
 * parent must be that type; otherwise the cast gives null and the call throws. The screen tracks
 * two steps, location permission for auto check-in and push-notification permission, and each one
 * disables its own button. Once both buttons are disabled while the auto check-in area is shown,
 * local pushes are scheduled, for the "2" reservation alone when OperationMode is "8".
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using Mopups.Services;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Timers;
using TicketFrameEntity = ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity.TicketFrameEntity;
using QRTicketUseInformationAreaEntity = ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity.QRTicketUseInformationAreaEntity;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.RideChangeSeatView
{
    public class RideChangeSeatViewModel : BusinessViewModel
    {
        private RideChangeSeatPageEntity _rideChangeSeatPageEntity = new RideChangeSeatPageEntity();
        public RideChangeSeatPageEntity RideChangeSeatPageEntity
        {
            get
            {
                return _rideChangeSeatPageEntity;
            }
            set
            {
                _rideChangeSeatPageEntity = value;
                OnPropertyChanged("RideChangeSeatPageEntity");
            }
        }

        /// <summary>
        /// Registers each button and link name with its handler. Confirm, home, QR distribution,
        /// auto check-in and push go through ExecButtonFunction, while the calendar button and the
        /// three links are registered as they are.
        /// </summary>
        public RideChangeSeatViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            ViewModelScreenId = "DSAJS173-006";

            AddCommandFunctionTableBtn("BtnCalendar", OnCalendarClicked);

            AddCommandFunctionTableBtn("BtnConfirm", ExecButtonFunction(OnConfirmClicked));

            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));

            AddCommandFunctionTableBtn("BtnDistributionQRTicket", ExecButtonFunction(OnOnDistributionQRTicketClicked));

            AddCommandFunctionTableBtn("BtnUseAutoCheckIn", ExecButtonFunction(OnUseAutoCheckInClicked));

            AddCommandFunctionTableBtn("BtnAllowPushNotification", ExecButtonFunction(OnAllowPushNotificationClicked));

            AddCommandFunctionTableBtn("LinkHowToRide", OnHowToRideClicked);

            AddCommandFunctionTableBtn("LinkSelfCheckinAuto",OnLinkSelfCheckinAutoClicked);

            AddCommandFunctionTableBtn("LinkLocationPermission", OnLinkLocationPermissionClicked);
        }

        public override Task InitializeAsync(object navigationData)
        {
            //乗車変更座席変画面の表示を作成する
            RideChangeSeatPageEntity RideChangeSeatPageEntity = new RideChangeSeatPageEntity();
            // The new entity is filled completely before it is assigned, because
            // TextReservationNumber and IsVisibleQRTicketUseInformationArea raise no change
            // notification of their own. Only the RideChangeSeatPageEntity setter announces the
            // new data.
            CreateRideChangeSeatView(RideChangeSeatPageEntity);
            this.RideChangeSeatPageEntity = RideChangeSeatPageEntity;

            // Runs after the entity is in place, so the parent is told of completion only once the
            // screen data exists.
            parenVm.InitializeCommunicationCompleted(false, false);
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// カレンダーボタンを押下
        /// </summary>
        /// <returns></returns>
        public async Task OnCalendarClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnCalendarProcessing();
        }

        /// <summary>
        /// 確定ボタンを押下
        /// </summary>
        public async Task OnConfirmClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnConfirmProcessing();
        }

        /// <summary>
        /// ホームに戻るボタンを押下
        /// </summary>
        public async Task OnBackToHomeClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnBackToHomeProcessing();
        }

        /// <summary>
        /// QR券面配信ボタンを押下
        /// </summary>
        public async Task OnOnDistributionQRTicketClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnDistributionQRTicketProcessing();
        }

        /// <summary>
        /// ここで改札を通るボタンを押下
        /// </summary>
        public async Task OnUseAutoCheckInClicked()
        {
            //位置情報の許可状態を確認する
            CheckLocationPermission();
            // CheckLocationPermission only starts callback-driven work and returns at once. This
            // delay just gives the Task-returning handler something to await, so the handler
            // finishes before any permission result arrives.
            await Task.Delay(1);
        }

        /// <summary>
        /// 改札情報を自動で受信するボタン（Push通知）を押下
        /// </summary>
        public async Task OnAllowPushNotificationClicked()
        {
            (parenVm as QRReservationCompletePageViewModel).SetChildViewCallBack(UpdateInactiveAllowPushNotificationButton);
            // The callback is registered before OnAllowPushNotificationProcessing runs, so it is
            // in place during that call. It disables the push button and then tries
            // BranchLocalPushDBRideChangeSeat.
            await (parenVm as QRReservationCompletePageViewModel).OnAllowPushNotificationProcessing();
        }

        /// <summary>
        /// 乗車方法リンクを押下
        /// </summary>
        /// <returns></returns>
        public async Task OnHowToRideClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnHowToRideProcessing();
        }

        /// <summary>
        /// 改札を通らずに乗車するリンクを押下
        /// </summary>
        public async Task OnLinkSelfCheckinAutoClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnLinkSelfCheckinAutoProcessing();
        }

        /// <summary>
        /// 改札を自動通過できない方のリンクを押下
        /// </summary>
        public async Task OnLinkLocationPermissionClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnLinkLocationPermissionProcessing();
        }

        public override void Dispose()
        {
            // Clears the entity through ClearProperty before dropping the reference, then lets the
            // base class finish disposing.
            ClearProperty(_rideChangeSeatPageEntity);
            _rideChangeSeatPageEntity = null;
            base.Dispose();
        }

        #region データ生成関連
        /// <summary>
        /// 乗車変更座席変画面の表示を作成する
        /// </summary>
        /// <param name="entity">乗車変更座席変画面Entity</param>
        private void CreateRideChangeSeatView(RideChangeSeatPageEntity entity)
        {
            // The reservation number is placed into the format string the parent supplies. The
            // ticket frame is built from the reservation returned by GetNADtilReservationOuro.
            entity.TextReservationNumber = string.Format((parenVm as QRReservationCompletePageViewModel).GetReservationNumberFormat(), (parenVm as QRReservationCompletePageViewModel).GetTextReservationNumberFromReservedNumber());
            entity.TicketArea = (parenVm as QRReservationCompletePageViewModel).GetTicketFrameEntityFromDtaNadtil((parenVm as QRReservationCompletePageViewModel).GetNADtilReservationOuro());
            entity.QRTicketUseInformationArea = GetQRTicketUseInformationAreaEntity();

            // The outer area is shown when either inner area is. For example, distribution hidden
            // but auto check-in visible gives true, and both hidden gives false.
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
        /// QR券面配信エリア/AutoCheckInエリアを取得する
        /// </summary>
        /// <returns>QR券面配信エリア/AutoCheckInエリアEntity</returns>
        private QRTicketUseInformationAreaEntity GetQRTicketUseInformationAreaEntity()
        {
            //QR券面配信エリアEntity
            QRTicketUseInformationAreaEntity qrTicketUseInformationArea = new QRTicketUseInformationAreaEntity();
            // SetQRDistributionAreaFromDtaNadtil
            qrTicketUseInformationArea = (parenVm as QRReservationCompletePageViewModel).SetQRDistributionAreaFromDtaNadtil(qrTicketUseInformationArea);

            // The parent fills the distribution part first, then the auto check-in part is added
            // to the same entity. When OperationMode is "8" only the "2" reservation is used;
            // otherwise both reservations are. Each step's return value becomes the current entity
            // for the next step.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
            {
                qrTicketUseInformationArea = SetQRAutoCheckInAreaFromDtaNadtilFukuro(qrTicketUseInformationArea);
            } 
            else
            {
                // SetQRAutoCheckInAreaFromDtaNadtil
                qrTicketUseInformationArea = SetQRAutoCheckInAreaFromDtaNadtil(qrTicketUseInformationArea);
            }

            return qrTicketUseInformationArea;
        }

        /// <summary>
        /// QR改札自動通過エリアの表示を作成する
        /// </summary>
        /// <param name="qrTicketUseInformationArea">QR券面配信エリア/AutoCheckInエリア</param>
        /// <returns>QR券面配信エリア/AutoCheckInエリアEntity</returns>
        private QRTicketUseInformationAreaEntity SetQRAutoCheckInAreaFromDtaNadtil(QRTicketUseInformationAreaEntity qrTicketUseInformationArea)
        {
            //DTAより編集を行う
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            //ローカルPush通知の解除
            (parenVm as QRReservationCompletePageViewModel).CancelLocalPushReserve(dtaNadtil.PnrRef);
            //[QR改札自動通過エリア]の表示有無を判定
            NADtilReservation oNADtilReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
            // Local pushes for dtaNadtil.PnrRef are cancelled every time the view is built. They
            // are set again only through BranchLocalPushDBRideChangeSeat, once both permission
            // buttons are disabled. The first reservation with OfukuKbn "1" decides
            // isAutoCheckInEki; if none exists, a null station code is passed on.
            bool isAutoCheckInEki = (parenVm as QRReservationCompletePageViewModel).IsAutoCheckInEki(oNADtilReservation?.DepartEkiCd);
            // 復券情報が存在するか
            bool hasFuku = dtaNadtil.Reservations.Any(x => x.OfukuKbn == "2");
            // Stays false when no "2" reservation exists, so the area then depends on the "1"
            // reservation alone.
            bool isFukuAutoCheckInEki = false;
            if (hasFuku)
            {
                NADtilReservation fukuReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2");
                isFukuAutoCheckInEki = (parenVm as QRReservationCompletePageViewModel).IsAutoCheckInEki(fukuReservation?.DepartEkiCd);
            }
            // The area is shown when either departure station qualifies. For example, if "1"
            // leaves from a station IsAutoCheckInEki rejects and "2" from one it accepts, the area
            // is visible. When shown, SetQRAutoCheckInArea runs before
            // UpdateForPushNotificationBtn, and each result feeds the next.
            if (!isAutoCheckInEki && !isFukuAutoCheckInEki)
            {
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = false;
            } else
            {
                //ShowQRAutoCheckInAreaFlag
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = true;
                //SetQRAutoCheckInArea
                qrTicketUseInformationArea = (parenVm as QRReservationCompletePageViewModel).SetQRAutoCheckInArea(qrTicketUseInformationArea);
                // UpdateForPushNotificationBtn
                qrTicketUseInformationArea = (parenVm as QRReservationCompletePageViewModel).UpdateForPushNotificationBtn(qrTicketUseInformationArea);
            }
            return qrTicketUseInformationArea;
        }

        /// <summary>
        /// QR改札自動通過エリアの表示を作成する(復路)
        /// </summary>
        /// <param name="qrTicketUseInformationArea">QR券面配信エリア/AutoCheckInエリア</param>
        /// <returns>QR券面配信エリア/AutoCheckInエリアEntity</returns>
        private QRTicketUseInformationAreaEntity SetQRAutoCheckInAreaFromDtaNadtilFukuro(QRTicketUseInformationAreaEntity qrTicketUseInformationArea)
        {
            //DTAより編集を行う
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            //復路のローカルPush通知の解除
            (parenVm as QRReservationCompletePageViewModel).CancelLocalPushAutoCheckInFukuro(dtaNadtil);
            //[QR改札自動通過エリア]の表示有無を判定
            NADtilReservation fukuReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2");
            // Only the first "2" reservation is checked here, and the cancellation goes through
            // CancelLocalPushAutoCheckInFukuro with the whole dtaNadtil. With no such reservation,
            // a null station code reaches IsAutoCheckInEki. When the area is shown, the same two
            // parent calls run in the same order as in the other mode.
            if (!(parenVm as QRReservationCompletePageViewModel).IsAutoCheckInEki(fukuReservation?.DepartEkiCd))
            {
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = false;
            }
            else
            {
                //ShowQRAutoCheckInAreaFlag
                qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = true;
                //SetQRAutoCheckInArea
                qrTicketUseInformationArea = (parenVm as QRReservationCompletePageViewModel).SetQRAutoCheckInArea(qrTicketUseInformationArea);
                // UpdateForPushNotificationBtn
                qrTicketUseInformationArea = (parenVm as QRReservationCompletePageViewModel).UpdateForPushNotificationBtn(qrTicketUseInformationArea);
            }
            return qrTicketUseInformationArea;
        }

        /// <summary>
        /// QR改札自動通過エリアの表示条件を満たしている場合Push通知オンの判定
        /// </summary>
        private void BranchLocalPushDBRideChangeSeat()
        {
            // Local pushes are scheduled only when the auto check-in area is shown and both the
            // auto check-in and push buttons are already disabled. This method is called after
            // each button is disabled, so whichever step finishes second does the scheduling;
            // after only one step it returns early.
            if (!RideChangeSeatPageEntity.QRTicketUseInformationArea.IsVisibleQRAutoCheckInArea)
            {
                return;
            }
            if (RideChangeSeatPageEntity.QRTicketUseInformationArea.IsEnabledBtnAutoCheckIn)
            {
                return;
            }
            if (RideChangeSeatPageEntity.QRTicketUseInformationArea.IsEnabledBtnPushNotification)
            {
                return;
            }
            // OperationMode "8" schedules the "2" reservation alone, matching how
            // GetQRTicketUseInformationAreaEntity built the area in that mode.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
            {
                SetLocalPushDBRideChangeSeatFukuro();
            }
            else
            {
                // In the other mode the "1" and "2" checks run independently, so both, one or
                // neither reservation may get a local push.
                SetLocalPushDBRideChangeSeat();
            }
        }

        /// <summary>
        /// DTAより編集を行う
        /// １．ワークエリアより編集を行う条件を満たしているか確認
        /// ２．ローカルPush設定を行う
        /// </summary>
        private void SetLocalPushDBRideChangeSeatFukuro()
        {
            //DTA情報を取得
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            //①のケース
            //ワークエリアより編集を行う条件を満たしているか確認
            if ((parenVm as QRReservationCompletePageViewModel).CheckQRAutoCheckInAreaFromDtaDtaNadtilFukuro(dtaNadtil))
            {
                //ローカルPush通知を行う
                (parenVm as QRReservationCompletePageViewModel).SetLocalPushAutoCheckInFromDtaNadtil("2"); //復
            }
        }


        /// <summary>
        /// DTAより編集を行う
        /// １．ワークエリアより編集を行う条件を満たしているか確認
        /// ２．ローカルPush設定を行う
        /// </summary>
        private void SetLocalPushDBRideChangeSeat()
        {
            //DTA情報を取得
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            //①のケース
            //ワークエリアより編集を行う条件を満たしているか確認
            if ((parenVm as QRReservationCompletePageViewModel).CheckQRAutoCheckInAreaFromDtaDtaNadtilOuro(dtaNadtil))
            {
                //ローカルPush通知を行う
                (parenVm as QRReservationCompletePageViewModel).SetLocalPushAutoCheckInFromDtaNadtil("1"); //往路
            }
            //②のケース
            //ワークエリアより編集を行う条件を満たしているか確認
            if ((parenVm as QRReservationCompletePageViewModel).CheckQRAutoCheckInAreaFromDtaDtaNadtilFukuro(dtaNadtil))
            {
                //ローカルPush通知を行う
                (parenVm as QRReservationCompletePageViewModel).SetLocalPushAutoCheckInFromDtaNadtil("2"); //復路
            }

        }

        /// <summary>
        /// Push通知許可ボタンを非活性に設定
        /// </summary>
        private void UpdateInactiveAllowPushNotificationButton()
        {
            // The button is disabled before the branch is called, so the check in
            // BranchLocalPushDBRideChangeSeat already sees this step as done.
            RideChangeSeatPageEntity.QRTicketUseInformationArea.IsEnabledBtnPushNotification = false;
            BranchLocalPushDBRideChangeSeat();
        }

        /// <summary>
        /// 位置情報の許可状態を確認する
        /// </summary>
        /// <returns></returns>
        private void CheckLocationPermission()
        {
            // A value of 0 from the parent leads to a permission request, whose answer goes
            // through LocationPermissionResult. Any other value goes straight to the
            // location-service check and is passed on unchanged.
            int permission = (parenVm as QRReservationCompletePageViewModel).CheckLocationPermission();

            if (permission == 0)
            {
                (parenVm as QRReservationCompletePageViewModel).RequestLocationPermission((obj) =>
                {
                    LocationPermissionResult(obj);
                });
            }
            else
            {
                (parenVm as QRReservationCompletePageViewModel).CheckLocationServiceStatus((permission, isUnuseLocation) =>
                {
                    UpdateAutoCheckinButton(permission, isUnuseLocation);
                },permission);
            }
        }
        /// <summary>
        /// 位置情報許諾ダイアログ返却後処理
        /// </summary>
        /// <returns></returns>
        private void LocationPermissionResult(LocationPermissionStatus obj)
        {
            // Maps the dialog result to an integer for CheckLocationServiceStatus:
            // PERMISSION_AUTHORIZED gives 1 and every other status gives 2.
            // UpdateAutoCheckinButton treats 2 as not granted.
            int permission = 2;

            if (obj == LocationPermissionStatus.PERMISSION_AUTHORIZED)
            {
                permission = 1;
            }

            (parenVm as QRReservationCompletePageViewModel).CheckLocationServiceStatus((permission, isUnuseLocation) =>
            {
                UpdateAutoCheckinButton(permission, isUnuseLocation);
            }, permission);
        }

        /// <summary>
        /// 位置情報許可状態による表示の更新
        /// </summary>
        private void UpdateAutoCheckinButton(int permission, bool isUnuseLocation)
        {
            // Success needs both permission 1 and isUnuseLocation false. For example, permission 1
            // with isUnuseLocation true, or permission 2, shows the alert and leaves the auto
            // check-in button enabled.
            if (!isUnuseLocation && permission == 1)
            {
                //ここで改札を通るボタン非活性
                RideChangeSeatPageEntity.QRTicketUseInformationArea.IsEnabledBtnAutoCheckIn = false;
                BranchLocalPushDBRideChangeSeat();
            }
            else
            {
                ShowLocationPermissionDisplayAlert(permission, isUnuseLocation);
            }
        }

        /// <summary>
        /// Declared async void, so UpdateAutoCheckinButton carries on without waiting for the
        /// parent's alert to finish.
        /// </summary>
        private async void ShowLocationPermissionDisplayAlert(int permission, bool isUnuseLocation)
        {
            await (parenVm as QRReservationCompletePageViewModel).ShowLocationPermissionDisplayAlert(permission, isUnuseLocation);
        }

        #endregion
    }
}
