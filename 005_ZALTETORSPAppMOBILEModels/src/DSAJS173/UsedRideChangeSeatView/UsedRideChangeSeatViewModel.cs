/*
 * Runs the used seat-change screen as a child of QRReservationCompletePageViewModel, reached
 * through parenVm, which must be of that type. InitializeAsync builds the page entity from the
 * reservation returned by GetNADtilReservationOuro and the QR distribution data taken from
 * DtaNadtil. It then assigns the entity and reports completion to the parent. Button and link
 * handlers only forward to parent methods, and auto check-in is always kept hidden.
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
using System.Net.Http;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Timers;
using TicketFrameEntity = ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity.TicketFrameEntity;
using QRTicketUseInformationAreaEntity = ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity.QRTicketUseInformationAreaEntity;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.UsedRideChangeSeatView
{
    public class UsedRideChangeSeatViewModel : BusinessViewModel
    {
        private UsedRideChangeSeatPageEntity _usedRideChangeSeatPageEntity = new UsedRideChangeSeatPageEntity();
        public UsedRideChangeSeatPageEntity UsedRideChangeSeatPageEntity
        {
            get
            {
                return _usedRideChangeSeatPageEntity;
            }
            set
            {
                _usedRideChangeSeatPageEntity = value;
                OnPropertyChanged("UsedRideChangeSeatPageEntity");
            }
        }

        /// <summary>
        /// Registers five controls. Confirm, home and QR distribution go through
        /// ExecButtonFunction, while BtnCalendar and LinkHowToRide are registered directly.
        /// </summary>
        public UsedRideChangeSeatViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            ViewModelScreenId = "DSAJS173-007";

            AddCommandFunctionTableBtn("BtnCalendar", OnCalendarClicked);

            AddCommandFunctionTableBtn("BtnConfirm", ExecButtonFunction(OnConfirmClicked));

            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));

            AddCommandFunctionTableBtn("BtnDistributionQRTicket", ExecButtonFunction(OnOnDistributionQRTicketClicked));

            AddCommandFunctionTableBtn("LinkHowToRide", OnHowToRideClicked);
        }

        public override Task InitializeAsync(object navigationData)
        {
            //使用済み乗車変更座席変画面の表示を作成する
            UsedRideChangeSeatPageEntity UsedRideChangeSeatPageEntity = new UsedRideChangeSeatPageEntity();
            // The new entity is filled before assignment, because only the property setter
            // announces the change and the entity's string and flag do not notify on their own.
            CreateUsedRideChangeSeatView(UsedRideChangeSeatPageEntity);
            this.UsedRideChangeSeatPageEntity = UsedRideChangeSeatPageEntity;

            // Runs after the entity is in place, so completion is reported only once the screen
            // data exists.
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
        /// 乗車方法リンクを押下
        /// </summary>
        /// <returns></returns>
        public async Task OnHowToRideClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnHowToRideProcessing();
        }

        public override void Dispose()
        {
            // Clears the entity through ClearProperty before dropping the reference, then lets the
            // base class finish disposing.
            ClearProperty(_usedRideChangeSeatPageEntity);
            _usedRideChangeSeatPageEntity = null;
            base.Dispose();
        }

        #region データ生成関連
        /// <summary>
        /// 使用済み乗車変更座席変画面の表示を作成する
        /// </summary>
        /// <param name="entity">使用済み乗車変更座席変画面Entity</param>
        private void CreateUsedRideChangeSeatView(UsedRideChangeSeatPageEntity entity)
        {
            entity.TextReservationNumber = string.Format((parenVm as QRReservationCompletePageViewModel).GetReservationNumberFormat(), (parenVm as QRReservationCompletePageViewModel).GetTextReservationNumberFromReservedNumber());
            // The ticket frame comes from the reservation returned by GetNADtilReservationOuro,
            // the same source the seat-change screen uses.
            entity.TicketArea = (parenVm as QRReservationCompletePageViewModel).GetTicketFrameEntityFromDtaNadtil((parenVm as QRReservationCompletePageViewModel).GetNADtilReservationOuro());
            entity.QRTicketUseInformationArea = GetQRTicketUseInformationAreaEntity();
            // Auto check-in is always false here (see GetQRTicketUseInformationAreaEntity), so the
            // OR reduces to the distribution flag: distribution visible gives true, hidden gives
            // false.
            if (entity.QRTicketUseInformationArea.IsVisibleQRAutoCheckInArea || entity.QRTicketUseInformationArea.IsVisibleQRDistributionArea)
            {
                entity.IsVisibleQRTicketUseInformationArea = true;
            } else
            {
                entity.IsVisibleQRTicketUseInformationArea = false;
            }
        }

        /// <summary>
        /// QR券面配信エリアの表示を取得する
        /// </summary>
        /// <returns>QR券面配信エリアEntity</returns>
        private QRTicketUseInformationAreaEntity GetQRTicketUseInformationAreaEntity()
        {
            QRTicketUseInformationAreaEntity qrTicketUseInformationArea = new QRTicketUseInformationAreaEntity();
            // SetQRDistributionAreaFromDtaNadtil
            qrTicketUseInformationArea = (parenVm as QRReservationCompletePageViewModel).SetQRDistributionAreaFromDtaNadtil(qrTicketUseInformationArea);
            // Forced off after the parent fills the distribution part from DtaNadtil, overriding
            // anything that call set, so this screen never shows the auto check-in area.
            qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = false;
            return qrTicketUseInformationArea;
        }
        #endregion

    }
}
