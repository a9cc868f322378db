/*
 * Prepares the reservation screen from local settings and tables, then checks a points record.
 * Each path ends either by raising a self event or by showing a dialog that returns to the home
 * screen. InitProccess loads app settings and screen state and derives the business date. In modes
 * "2" or "4" it stops early with the dialog when CheckNightAvailableTime returns true. Otherwise
 * it fills the ride date wording, the holiday flag and, in mode "2", the season lists. CheckPoint
 * maps the stored points expiry value to an error code and comment.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102
{
    public partial class ReservationPageViewModel : TopViewModelBase
    {
        #region Method

        private void InitProccess()
        {
            string mes = string.Empty;

            this._appSettingData = localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting.AppSettings>();
            string operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            // _businessDate must hold at least eight characters, because its first eight are later
            // split off as the date part.
            this._businessDate = Functions.GetBusinessDate(_appSettingData);
            #region 翌営業日反映
            if (operationMode == "2" || operationMode == "4")
            {
                // When this check is true, error code 8008 and comment 011009 are set and
                // initialization ends at the return below.
                if(Functions.CheckNightAvailableTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, _appSettingData))
                {
                    this.localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8008";
                    Functions.GetNightAvailableTime(_appSettingData);
                    mes = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("011009");
                    // The dialog runs on a background task that is not awaited, so the method
                    // returns right away.
                    _ = Task.Run(async () => await AfteConfirmationReturnToHOMEDialogDisplay(mes, MessageIdGeneratorCode(), "ホーム画面に戻る", 1));
                    return;
                }

            }
            #endregion
            EnumProccessor.GetEnumType<eOperationMode>(localDataStore.GetDataStore<DtaScrStt>().OperationMode);
            #region 草木プロモーション期間ある場合、出発時日付に草木プロモーション期間（開始）が表示すること
            if (operationMode == "1" && IsSouki())
            {
                string previousScreen = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
                // The promotion start date is not applied when arriving from DSAJS105 or DSAJS107.
                if (previousScreen != "DSAJS105" && previousScreen != "DSAJS107")
                {
                    SetSoukiStartdate();
                }

            }
            #endregion
            #region 乗車、返却日付
            // The eight-character date prefix and the full business date are both passed to build
            // the ride date wording.
            _rideDateString = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.EditDateWording(
                localDataBase.GetDataTable<Daterelation>(),
                localDataStore,
                this._businessDate.Substring(0, 8),
                this._businessDate);
            #endregion
            #region 休日制御設定による制御
            _isCheckHoliday = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.CheckHoliday(localDataBase.GetDataTable<Daterelation>(), this._businessDate.Substring(0, 8));

            #endregion
            if (operationMode == "2")
            {
                // Both lists are cleared before they are refilled. In other modes, lists from an
                // earlier call stay unchanged.
                this._busySeasonDataList = null;
                this._lowSeasonDataList = null;

                this._busySeasonDataList = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.GetBusySeasonDataList(localDataBase.GetDataTable<Daterelation>());
                this._lowSeasonDataList = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.GetLowSeasonDataList(localDataBase.GetDataTable<Daterelation>());
            }
            // Mode "4" fetches the point balance before the view update; every other mode updates
            // the view at once.
            if (operationMode == "4")
            {
                ViewModelSelfEvent(EVENT_CALL_API_POINT_BALANCE_ACQUISITION_PROCESS);
            }
            else
            {
                ViewModelSelfEvent(EVENT_UPDATE_VIEW);
            }

        }

        private void CheckPoint()
        {
            DtuPoints point = localDataStore.GetDataStore<DtuPoints>();
            string mes = string.Empty;
            // A missing record or missing Expires value gives comment 018071. The later checks are
            // separate if statements, so a later match overwrites mes.
            if (point == null || point.Expires == null)
            {
                // Every branch sets the same error code, 8020; only the comment differs.
                localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8020";
                mes = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018071");
            }

            if (point?.Expires == EnumProccessor.EnumToString(ePointExpires.Has_points_for_over_two_years) || point?.Expires == EnumProccessor.EnumToString(ePointExpires.Has_points_within_two_years))
            {
                localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8020";
                mes = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018071");
            }
            if (point?.Expires == EnumProccessor.EnumToString(ePointExpires.Expired_points))
            {
                localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8020";
                mes = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018090");
            }
            if (point?.Expires == EnumProccessor.EnumToString(ePointExpires.No_point_expiration_date))
            {
                localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8020";
                mes = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018076");
            }
            // mes stays empty when Expires matches none of the four checked values, and the view
            // is then updated.
            if (mes != string.Empty)
            {
                _ = Task.Run(async () => await AfteConfirmationReturnToHOMEDialogDisplay(mes, MessageIdGeneratorCode(), "ホーム画面に戻る", 1));
                return;
            }

            ViewModelSelfEvent(EVENT_UPDATE_VIEW);
        }
        #endregion
    }
}
