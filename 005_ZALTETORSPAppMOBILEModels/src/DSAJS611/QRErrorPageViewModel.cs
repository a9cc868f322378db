/*
 * Drives an error screen shown when location-based automatic check-in/out can't proceed, with
 * Retry and Close buttons. Its guidance texts are chosen from the location permission and the
 * geolocation status. Retry logs the operation and requests a fresh location, then hands the
 * result on the main thread to the shared check-in/out routine. That routine's success and error
 * callbacks come back as self events registered in the constructor. After a successful pass, a
 * second, continuous pass may run before the completion screen opens, while failures reopen this
 * error screen. InitializeAsync must run first, because it creates the model and fetches the
 * geolocation controller that later steps dereference.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
	public class QRErrorPageViewModel : BusinessViewModel
	{
		#region イベントパラメータ
		/// <summary>Button button event parameter
		/// </summary>
		private const string EVENT_PARAMETER_BTN_RETRY	= "BtnRetry";
		private const string EVENT_PARAMETER_BTN_CLOSE	= "BtnClose";

		// 操作ログ出力定数
		private const string OPE_RETRY_BTN_CLICKED	= "再試行ボタン押下";

		//自動チェックイン/アウト処理用定数
		private const string EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT						= "EVT_CallBackWebCheckInOutProcess";
		private const string EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_CONTINUOUS				= "EVT_CallBackWebCheckInOutContinuousProcess";
		private const string EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_ERROR					= "EVT_CallBackWebCheckInOutErrorProcess";

		//自動チェックイン/アウト処理用定数
		private const string DEPARTURE_CLASS = "0";
		/// <summary>
		/// DEPARTURE_CLASS and ARRIVAL_CLASS are the class codes passed to
		/// Functions.CancelOneNotification for departure-station and arrival-station notifications.
		/// </summary>
		private const string ARRIVAL_CLASS = "1";
		#endregion

		#region メンバー変数
		/// <summary>Dirty information about the model</summary>
		/// <summary>モデルの汚れ情報</summary>
		private QRErrorPageModel? _modelInstance;
		
		/// <summary>
		/// Resolved from the navigation service in InitializeAsync and null until then; Retry and
		/// the error handler dereference it with the null-forgiving operator.
		/// </summary>
		IGeolocationController? _geolocation;
		/// <summary>
		/// Tells the check-in/out routine that the location could not be used. It is reset to false
		/// at the start of each SelfCheckInOut and set true when CheckLocationStatus fails.
		/// </summary>
		bool _locationErrFlg = false;
		#endregion

		#region Property
		/// <summary>Screen data</summary>
		/// <returns>Screen data</returns>
		/// <summary>画面データ</summary>
		/// <returns>画面データ</returns>
		public QRErrorPageEntity EntScreenData
		{
			get => _entScreenData;
			set
			{
				_entScreenData = value;
				// Raised on every set, even when the same instance is assigned again, so
				// reassigning the existing entity still notifies bindings.
				OnPropertyChanged(nameof(EntScreenData));
			}
		}
		private QRErrorPageEntity _entScreenData = new QRErrorPageEntity();
		#endregion
		#region Event
		#endregion
		#region Method
		public QRErrorPageViewModel(INavigationService navigationService) : base(navigationService, true)
		{
			// Screen ID is specified. If this item is not set, webAPI cannot be used.
			// 画面IDを指定する。この項目を設定しないとwebAPIが使えない。
			ViewModelScreenId = "DSAJS611-007";

			//▽_btnRetry Execution process at the time of clicking
			//▽_btnRetry クリック時の実行処理

			AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_RETRY,
				ExecButtonFunction(async () =>
				{
					await Retry_Clicked();
				})
			);

			//▽_btnClose Execution process at the time of clicking
			//▽_btnClose クリック時の実行処理
			AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CLOSE,
				ExecButtonFunction(async () =>
				{
					await Close_Clicked();
				})
			);

			// These handlers are reached through ViewModelSelfEvent from WebCheckInOutCallback,
			// ContinuousWebCheckInOutCallback and WebCheckInOutErrorCallback.
			AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT								, EVT_CallBackWebCheckInOutProcess);
			AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_CONTINUOUS					, EVT_CallBackWebCheckInOutContinuousProcess);
			AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_ERROR						, EVT_CallBackWebCheckInOutErrorProcess);

		}

		public override Task InitializeAsync(object? navigationData = null)
		{
			//▽Model Generation / モデルを作成

			_modelInstance = new QRErrorPageModel(this, ViewModelScreenId);

			// Retry and BusinessErrorHandlingProcess dereference _geolocation with !, so they
			// depend on this assignment having run.
			var context = navigationService.GetService<IGeolocationController>();
			_geolocation = (IGeolocationController)context!;

			return base.InitializeAsync(navigationData);
		}

		/// <summary>Callback after all web API communication screen reception processing is completed</summary>
		public override Task InitialProcessingStartAsync()
		{
			// The texts are filled in before the property is reassigned, so the change
			// notification carries the completed entity.
			ShowScreenItem(_entScreenData);

			//プロパティ格納
			EntScreenData = _entScreenData;
			
			//イニシャライズ完了処理
			InitializeCommunicationCompleted(false, false);

			PerformanceMeasurementDebugWriteLine();

			return base.InitialProcessingStartAsync();
		}

		/// <summary>_ui controls> Clicking _btn retry handler</summary>
		private async Task Retry_Clicked()
		{
			await RetryButtonProcess();
		}

		/// <summary>_ui controls> Clicking _btn close handler</summary>
		private async Task Close_Clicked()
		{
			//閉じるタップ時はエラー画面自体は不要なので画面を消す。その下に出したエラー画面が表示される
			SetDtaScrstt();
			// SetDtaScrstt runs first, so the stored DtaScrStt already names this screen as
			// TransitionParent when the pop happens.
			await navigationService.PopPageAsync(true, true);
		}

		/// <summary>Final process of screen due to error dialogue</summary>
		/// <param name="aPos">aPos</param>
		public override void DialogResult(int aPos)
		{
			//ダイアログを受け取って画面を閉じる場合は、戻る２回とダイアログの文言を返す処理
			navigationService.PopPageAsync(false, false);
			// Two pops, neither awaited, are issued before the base handling, so the base call
			// starts without waiting for the navigation to finish.
			navigationService.PopPageAsync(false, false);
			base.DialogResult(aPos);
		}

		/// <summary>リソース解放処理を行います</summary>
		public override void Dispose()
		{
			// The model is disposed before the base Dispose; the entity is cleared and nulled, so
			// EntScreenData returns null afterwards.
			_modelInstance?.Dispose();
			_modelInstance = null;

			ClearProperty(_entScreenData);
			_entScreenData = null!;

			base.Dispose();
		}

		/// <summary>
		/// 横取り操作記録を設定
		/// </summary>
		public void SetDtcIfdataOpeLog()
		{
			// DTC:IFデータを初期化する
			localDataStore.SetDataStore(new DtcIfdata());

			// DTC:IFデータを作成する
			OperationLog opeLog = new OperationLog {
				ScreenName = "DSAJS611-007",
				NextScreenName = "DSAJS611-003",
				OperationName = OPE_RETRY_BTN_CLICKED
			};
			// The store was first reset with an empty DtcIfdata and is now replaced by one that
			// carries only this log, recording a retry from screen 007 towards screen 003.
			var dtcIfdata = new DtcIfdata
			{
				OperationLog = opeLog
			};

			localDataStore.SetDataStore(dtcIfdata);
		}

		/// <summary>横取り_ナビ遷移通知を設定</summary>
		private void SetDtaScrstt()
		{
            // This is a read-modify-write on the shared store: only TransitionParent changes, and
            // every other DtaScrStt value is written back as it was read.
            var dtaScrstt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrstt.TransitionParent = "DSAJS611-007";
            localDataStore.SetDataStore(dtaScrstt);
        }
        #endregion
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
		{
			string strTmp = string.Empty;
			int mode = 4;

			// Location monitoring for self check-in/out is stopped before any dialog is chosen,
			// whenever SubFunction reports that it should be for the current database.
			if (SubFunction.CheckStopLocationMonitoring(localDataBase))
			{
				_geolocation!.StopMonitorLocationSelfCheckInOut();
			}

			// For the four codes below, only API key AI-520 gets its own dialog, with an empty
			// message, the home-screen label and mode 4; any other key or code falls to the base
			// handler. For example, SERVER_BUSY from AI-520 shows the timeout dialog, while
			// SERVER_BUSY from another API goes to the base handler.
			switch (aWebApiErrorCode)
			{
				case (int)WebApiErrorCode.API_ERROR_SELFERROR_CARRIER_SERVER_BUSY:  // 機能制限エラー（共通サーバO/L増発生）
					if (aApiKey == "AI-520")
					{
						BusinessErrornDialog_TimeOut(strTmp, "ホーム画面に戻る", mode);
					}
					else
					{
						base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
					}
					break;

				case (int)WebApiErrorCode.API_ERROR_SELFERROR_JRCENTER_RESPONCE_ERROR:      // 機能制限エラー（提供API不具合）
					if (aApiKey == "AI-520")
					{
						BusinessErrornDialog_JRTicketServiceError(strTmp, "ホーム画面に戻る", mode);
					}
					else
					{
						base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
					}
					break;

				case (int)WebApiErrorCode.API_ERROR_SELFERROR_EKINAVI_TOO_MANY_REQUEST:     // 機能制限エラー（駅Ｎｅｔサーバー混雑中)
					if (aApiKey == "AI-520")
					{
						BusinessErrornDialog_HighLoad(strTmp, "ホーム画面に戻る", mode);
					}
					else
					{
						base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
					}
					break;

				case (int)WebApiErrorCode.API_ERROR_SELFERROR_ION_TIMEOUT:                  //機能制限エラー（駅Ｎｅｔサーバー高負荷エラー)
					if (aApiKey == "AI-520")
					{
						BusinessErrornDialog_HighLoadError(strTmp, "ホーム画面に戻る", mode);
					}
					else
					{
						base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
					}
					break;
				default:
					base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
					break;
			}
		}

		#region Screen display control
		/// <summary>Screen display control</summary>
		/// <param name="entity">Screen data storage destination</param>
		private void ShowScreenItem(QRErrorPageEntity entity)
		{
			//表示制御を行う
			if (DeviceInfo.Platform == DevicePlatform.Android &&
				!DependencyService.Get<ILocationPermission>().IsLocationServiceEnabled())
			{
				//位置情報設定取得
				entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020089");
				// Branches are tested in order and the first match wins, so Android with location
				// services off takes precedence over any permission or geolocation status.
				entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020090");
			}
			else if
			(
				!DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission() ||
				//ビジネス共通　6-6　自動チェックイン/アウトBK　位置情報取得が一時停止の場合
				_geolocation?.EStatus == GeolocationController.EStatusType.StatsBusy
			)
			{
				//位置情報アクセス設定文言取得
				entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020036");
				// Missing background permission and a paused (StatsBusy) controller both land
				// here. This branch is tested before the status-specific ones, so a busy
				// controller never shows the failure texts.
				entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020037");
			}
			//ビジネス共通　6-6　自動チェックイン/アウトBKの返却ステータスで出し分け
			else if
			(
				_geolocation?.EStatus == GeolocationController.EStatusType.NotSupported ||
				_geolocation?.EStatus == GeolocationController.EStatusType.UnableGetlocation ||
				_geolocation?.EStatus == GeolocationController.EStatusType.PseudoPosition
			)
			{
				//取得に失敗しました文言取得
				entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020040");
				entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020041");
			}
			else if
			(
				_geolocation?.EStatus == GeolocationController.EStatusType.NoPermission ||
				_geolocation?.EStatus == GeolocationController.EStatusType.NotEnabled
			)
			{
				//位置情報使用設定文言取得
				entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020038");
				entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020039");
			}
			else
			{
				//文言表示（汎用エラー文言）
				entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020044");
				// Reached when no branch matches, including StatsNone and a null _geolocation,
				// because every ?. comparison is then false.
				entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020045");
			}
		}
		#endregion

		/// <summary>再試行ボタン処理</summary>
		private async Task RetryButtonProcess()
		{
			// The indicator is shown here but not hidden within this method.
			_modelInstance!.DoShowPopUpActivityIndicator();

			//横取り操作記録を設定
			SetDtcIfdataOpeLog();

			//位置情報取得処理
			//共通部品6-6_自動チェックイン／アウトBK.docx
			_geolocation!.CancelCurrentLocation();
			// Any pending request is cancelled first, then a new one starts with
			// CallBackGetLocationSelfCheckInOut as its completion callback.
			_geolocation!.GetCurrentLocation(CallBackGetLocationSelfCheckInOut);
			
			// This only yields; the real work continues in the location callback, not in this
			// task.
			await Task.Delay(1);
		}

		/// <summary>自動チェックイン/アウト処理呼出</summary>
		/// <returns></returns>
		private async Task SelfCheckInOut()
		{
			//共通部品6-6_自動チェックイン／アウトBK.docx

			// OSの位置取得許可ではない場合、一時停止の場合
			bool flg = CheckLocationStatus();

			// 位置情報を取れなかったエラーを出した場合にチェックイン/アウト呼び出さないように制御する
			_locationErrFlg = false;

			// When flg is true the location can't be used. With ShoriShubetsu "01" the screen
			// replaces itself with a fresh error page and stops; otherwise the flag is recorded
			// and check-in/out still runs with an empty Location.
			if(flg)
            {
                // ▽2026/2/6 [S5MOBB-373] 自動で印刷へ移行するために位置情報使用許可がない場合はエラー画面に遷移するように制御
                var dtcWebCheckinOut = localDataStore.GetDataStore<DtaWebCheckinOut>();
                if (dtcWebCheckinOut.ShoriShubetsu == "01")
                {
					SetDtaScrstt();
                    await navigationService.PopPageAsync(true, false);
                    // The new instance runs ShowScreenItem again, so its texts reflect the status
                    // at that moment.
                    await navigationService.NavigateModalPageAsync<QRErrorPageViewModel>(true);
                    return;
                }

                _locationErrFlg = true;
			}

			//横取り操作記録を設定
			SetDtcIfdataOpeLog();
			
			//エラーコールバック設定
			_modelInstance!.SetErrorCallBack(WebCheckInOutErrorCallback);

			// When flg is true this default Location is what gets sent. Otherwise it is replaced
			// by the last known position, or by a new default if that is null.
			Location loc = new Location();

			if(!flg)
			{
				// 最終位置を取得
				loc = (await _geolocation!.GetLastKnownLocation)!;

				// nullの場合はデータを作成して進行する
				if (loc == null)
				{
					loc = new Location();
				}
			}

            _modelInstance!.DoShowPopUpActivityIndicator();
			// Success returns through WebCheckInOutCallback and failure through the error callback
			// set on the model above, so both outcomes come back as self events.
			SubFunction.BizComParts66_SelfCheckInOutProcess(loc, _modelInstance, WebCheckInOutCallback, _locationErrFlg);

		}

		/// <summary>自己チェックイン/アウト処理後コールバック</summary>
		private void WebCheckInOutCallback()
		{
			// Routes the result through the command table, so EVT_CallBackWebCheckInOutProcess
			// runs as a registered handler.
			ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT);
		}

		/// <summary>自動チェックイン/アウト後処理</summary>
		/// <returns></returns>
		private async Task EVT_CallBackWebCheckInOutProcess()
		{
			var deviceInfo = localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
			var nadtil = localDataStore.GetDataStore<DtaNadtil>();
			var chkSta = localDataStore.GetDataStore<DtaChkSta>();

			// The notification for the check-in/out just finished is cancelled before deciding
			// whether a second pass is needed.
			CleanCheckInOutDBAndCancelNotification();

            var reservation = nadtil.Reservations.FirstOrDefault(v => v.OfukuKbn == deviceInfo.RoundTripType);
            var minJininNo = nadtil.QrNinshoKanri.Min(v => v.JininNo);
            // Looks at the lowest passenger number's row with KoteiSbt 3 for this trip direction;
            // a missing row or reservation goes to the completion screen, and Min throws on an
            // empty QrNinshoKanri.
            if (nadtil.QrNinshoKanri.Where(v => v.OfukuKbn == deviceInfo.RoundTripType).Where(v => v.KoteiSbt == 3).Where(v => v.JininNo == minJininNo).FirstOrDefault()?.NyuStatus == "00")
            {
                // The second pass runs only when this reservation arrives at the surrounding
                // station the user selected, and SurroundEkiSelectIndex is unwrapped with !, so it
                // must be set. An arrival code equal to the selected entry's EkiCd continues; any
                // other code falls through to the completion screen.
                if (reservation != null && reservation.ArrivalEkiCd == chkSta.SurroundEkiInfos[(int)chkSta.SurroundEkiSelectIndex!].EkiCd)
                {
                    //横取り立ち処理
                    SetDtcIfdataOpeLog();

                    Location loc = new Location();

                    if (CheckLocationStatus())
                    {
                        //位置情報を取得できなかったエラーが表示されでて、OK押下後
                        _locationErrFlg = true;
                    }
                    else
                    {
                        // 最終位置を取得
                        loc = (await _geolocation!.GetLastKnownLocation)!;

                        // nullの場合はデータを作成して進行する
                        if (loc == null)
                        {
                            loc = new Location();
                        }
                    }

                    _modelInstance!.DoShowPopUpActivityIndicator();
                    // The extra true argument marks this as the continuous pass, and its callback
                    // leads to the completion screen rather than back here.
                    SubFunction.BizComParts66_SelfCheckInOutProcess(loc, _modelInstance, ContinuousWebCheckInOutCallback, _locationErrFlg, true);
                    return;
                }
            }

            // This screen is popped and the completion screen opened modally, with this screen
            // stamped as the transition parent first.
            SetDtaScrstt();
            await navigationService.PopPageAsync(true, false);
            await navigationService.NavigateModalPageAsync<QRProcessCompletePageViewModel>(true);
        }

		/// <summary>自己チェックイン/アウト処理後コールバック</summary>
		private void ContinuousWebCheckInOutCallback()
		{
			ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_CONTINUOUS);
		}

		/// <summary>自動チェックイン/アウト後処理</summary>
		/// <returns></returns>
		private async Task EVT_CallBackWebCheckInOutContinuousProcess()
		{
			// After the continuous pass the second notification is cancelled the same way, and the
			// flow then ends on the completion screen.
			CleanCheckInOutDBAndCancelNotification();

            //横取り立ち処理
            SetDtaScrstt();
            await navigationService.PopPageAsync(true, false);
            await navigationService.NavigateModalPageAsync<QRProcessCompletePageViewModel>(true);
			return;
        }

		/// <summary>自己チェックイン/アウト処理後コールバック</summary>
		private void WebCheckInOutErrorCallback()
		{
			ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_ERROR);
		}

		/// <summary>自動チェックイン/アウト後処理</summary>
		/// <returns></returns>
		private async Task EVT_CallBackWebCheckInOutErrorProcess()
		{
			//横取り立ち処理
			SetDtaScrstt();
			await navigationService.PopPageAsync(true, false);
			// Opens a new instance of this same error screen in place of the current one, so its
			// texts are recomputed.
			await navigationService.NavigateModalPageAsync<QRErrorPageViewModel>(true);
        }

        /// <summary>位置情報取得後処理</summary>
        private void CallBackGetLocationSelfCheckInOut()
        {
            // _ui code that wants to execute on the main thread (such as updating the label), CallDispatcher ()
            // _mainThread上で実行したいUIコード（ラベルの更新等）は、Dispatcher()を呼ぶことで実行できる
            Microsoft.Maui.Controls.Application.Current!.Dispatcher.Dispatch(async () =>
            {
                // Dispatch returns before SelfCheckInOut finishes, and exceptions from the async
                // lambda are not passed back to this callback.
                await SelfCheckInOut();
            });
        }

		/// <summary>位置情報の許可状態と有効化確認</summary>
		/// <returns>
		/// true:位置情報の許可状態が許可になっていない。もしくは、位置情報の有効化が有効になっていない
		/// false:位置情報の許可状態と位置情報の有効化が有効
		/// </returns>
		private bool CheckLocationStatus()
		{
			//フォアグラウンド設定
			if (!DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission())
			{
				// Missing background permission is enough on its own to report the location as
				// unusable.
				return true;
			}

			//ビジネス共通　6-6　自動チェックイン/アウトBK　位置情報取得不可状態が未認証の場合
			if (_geolocation?.EStatus != GeolocationController.EStatusType.StatsNone)
			{
				// Any status other than StatsNone counts as unusable, including a null
				// _geolocation, since null != StatsNone.
				return true;
			}

			return false;
		}

		/// <summary>
		/// Cancels at most one scheduled notification: ShoriShubetsu 01 targets the departure
		/// station and 02 the arrival station, and RoundTripType 1 or 2 picks the reservation whose
		/// OfukuKbn matches. For example, 02 with type 2 cancels the ARRIVAL_CLASS notification for
		/// the ArrivalEkiCd of the OfukuKbn "2" reservation.
		/// </summary>
		private void CleanCheckInOutDBAndCancelNotification()
		{
            //横取りDBを削除

            var chkInOut = localDataStore.GetDataStore<DtaWebCheckinOut>();
            var departureOrArrival = localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
            var nadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (chkInOut.ShoriShubetsu == "01")
            {
                if (departureOrArrival.RoundTripType == "1")
                {
                    // A missing reservation passes a null station code through ?., and any other
                    // RoundTripType cancels nothing.
                    Functions.CancelOneNotification(navigationService, nadtil.PnrRef, nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.DepartEkiCd, DEPARTURE_CLASS);
                }
                else if (departureOrArrival.RoundTripType == "2")
                {
                    Functions.CancelOneNotification(navigationService, nadtil.PnrRef, nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2")?.DepartEkiCd, DEPARTURE_CLASS);
                }
            }
            else if (chkInOut.ShoriShubetsu == "02")
            {
                if (departureOrArrival.RoundTripType == "1")
                {
                    Functions.CancelOneNotification(navigationService, nadtil.PnrRef, nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.ArrivalEkiCd, ARRIVAL_CLASS);
                }
                else if (departureOrArrival.RoundTripType == "2")
                {
                    Functions.CancelOneNotification(navigationService, nadtil.PnrRef, nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2")?.ArrivalEkiCd, ARRIVAL_CLASS);
                }
            }
            else
            {
                // Any other ShoriShubetsu only logs and cancels nothing.
                ConsoleLog.WriteLine("CleanCheckInOutDBAndCancelNotification : no processing");
            }
        }
    }
}
