/*
 * Runs the used date/time ride-change screen as a child of QRReservationCompletePageViewModel,
 * which parenVm must be for the "as" casts to give a usable object. InitializeAsync builds the
 * page entity, taking the ticket frame from GetTicketFrameEntityFromDtaRSRute and only the QR
 * distribution area, then assigns it and reports completion to the parent. Every registered button
 * and link forwards to a parent method. This screen registers no auto check-in, push or location
 * handlers.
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

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.UsedRideChangeDatetimeView
{
    public class UsedRideChangeDatetimeViewModel : BusinessViewModel
    {
        private UsedRideChangeDatetimePageEntity _usedRideChangeDatetimePageEntity = new UsedRideChangeDatetimePageEntity();
        public UsedRideChangeDatetimePageEntity UsedRideChangeDatetimePageEntity
        {
            get
            {
                return _usedRideChangeDatetimePageEntity;
            }
            set
            {
                _usedRideChangeDatetimePageEntity = value;
                OnPropertyChanged("UsedRideChangeDatetimePageEntity");
            }
        }

        /// <summary>
        /// Registers five controls. Confirm, home and QR distribution go through
        /// ExecButtonFunction, while BtnCalendar and LinkHowToRide are registered directly.
        /// </summary>
        public UsedRideChangeDatetimeViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            ViewModelScreenId = "DSAJS173-005";

            AddCommandFunctionTableBtn("BtnCalendar", OnCalendarClicked);

            AddCommandFunctionTableBtn("BtnConfirm", ExecButtonFunction(OnConfirmClicked));

            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));

            AddCommandFunctionTableBtn("BtnDistributionQRTicket", ExecButtonFunction(OnOnDistributionQRTicketClicked));

            AddCommandFunctionTableBtn("LinkHowToRide", OnHowToRideClicked);
        }

        public override Task InitializeAsync(object navigationData)
        {
            //使用済み乗車変更日時変画面の表示を作成する
            UsedRideChangeDatetimePageEntity UsedRideChangeDatetimePageEntity = new UsedRideChangeDatetimePageEntity();
            // The entity is filled before assignment because its reservation number and visibility
            // flag raise no change notification when set.
            CreateUsedRideChangeDatetimeView(UsedRideChangeDatetimePageEntity);
            this.UsedRideChangeDatetimePageEntity = UsedRideChangeDatetimePageEntity;

            // Called only after the entity is assigned, so the parent learns of completion once
            // the screen data exists.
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
            ClearProperty(_usedRideChangeDatetimePageEntity);
            _usedRideChangeDatetimePageEntity = null;
            base.Dispose();
        }

        #region データ生成関連
        /// <summary>
        /// 使用済み乗車変更日時変画面の表示を作成する
        /// </summary>
        /// <param name="entity">使用済み乗車変更日時変画面Entity</param>
        private void CreateUsedRideChangeDatetimeView(UsedRideChangeDatetimePageEntity entity)
        {
            entity.TextReservationNumber = string.Format((parenVm as QRReservationCompletePageViewModel).GetReservationNumberFormat(), (parenVm as QRReservationCompletePageViewModel).GetTextReservationNumberFromReservedNumber());
            // Ticket data here comes from GetTicketFrameEntityFromDtaRSRute, not from a
            // reservation chosen through GetNADtilReservationOuro.
            entity.TicketArea = (parenVm as QRReservationCompletePageViewModel).GetTicketFrameEntityFromDtaRSRute();
            entity.QRTicketUseInformationArea = GetQRTicketUseInformationAreaEntity();
            // Visibility follows the distribution area alone, because
            // GetQRTicketUseInformationAreaEntity always turns auto check-in off. For example,
            // distribution visible gives true and distribution hidden gives false.
            if (entity.QRTicketUseInformationArea.IsVisibleQRDistributionArea)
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
            // SetQRDistributionAreaFromDtaRSRute
            qrTicketUseInformationArea = (parenVm as QRReservationCompletePageViewModel).SetQRDistributionAreaFromDtaRSRute(qrTicketUseInformationArea);
            // Auto check-in is forced off after the parent fills the distribution part, overriding
            // whatever that call set, so this screen never shows it.
            qrTicketUseInformationArea.IsVisibleQRAutoCheckInArea = false;
            return qrTicketUseInformationArea;
        }
        #endregion

    }
}
