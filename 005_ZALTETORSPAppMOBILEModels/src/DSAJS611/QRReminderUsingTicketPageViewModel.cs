/*
 * Drives the yes/no confirmation screen DSAJS611-006 that is shown while a QR ticket is in use. On
 * load, ShowScreenItem reads the ticket, nearby-station and device tables from the local store and
 * fills the attention text. Pressing yes requests a fresh location, and SelfCheckInOut hands that
 * location to SubFunction.BizComParts66_SelfCheckInOutProcess. The completion and error callbacks
 * re-enter this class through ViewModelSelfEvent, using the string keys registered in the
 * constructor, and each path ends by navigating to the completion page or the error page.
 * InitializeAsync must run before any handler, because it creates the model and the geolocation
 * controller they use.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using System.Linq;
using System;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
	/// <summary>
	/// Session情報を保持するクラス
	/// </summary>
	public class QRReminderUsingTicketPageViewModel : BusinessViewModel
	{
		/// <summary>
		/// 画面固有の表示情報
		/// </summary>
		public QRReminderUsingTicketPageEntity EntScreenData { get { return this._entScreenData; } set { this._entScreenData = value; OnPropertyChanged(nameof(EntScreenData)); } }
		/// <summary>
		/// ShowScreenItem changes this backing field in place. The property setter is assigned
		/// afterwards so that the change notification is raised.
		/// </summary>
		QRReminderUsingTicketPageEntity _entScreenData = new QRReminderUsingTicketPageEntity();

		// 「いいえ」押下
		private const string EVENT_PARAMETER_BTN_NO = "BtnNo";

		// 「はい」押下
		private const string EVENT_PARAMETER_BTN_YES = "BtnYes";

		// 位置情報連続取得停止エラー
		private bool _locationErrFlg = false;

		// 操作ログ用画面名称
		private const string OPE_YES_BTN_CLICKED = "はいボタン押下";

		// 自観測通知制御で乗車/降車とも対象となる
		private const string EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT = "EVT_CallBackWebCheckInOutProcess";

		// 直前行程リマインド通知制御で乗車/降車とも対象となる
		private const string EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_CONTINUOUS = "EVT_CallBackWebCheckInOutContinuousProcess";

		// 自観測登録エラー
		private const string EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_ERROR = "EVT_CallBackWebCheckInOutErrorProcess";

		// モデルクラス
		private QRReminderUsingTicketPageModel _modelInstance;

		// 乗降区分定義：乗車
		private const string DEPARTURE_CLASS = "0";

		// 乗降区分定義：降車
		private const string ARRIVAL_CLASS = "1";

		// 位置情報取得Interface
		private IGeolocationController _geolocation;

		/// <summary>
		/// クラスのインスタンスを初期化する
		/// </summary>
		/// <param name="navigationService">ページ遷移サービス</param>
		public QRReminderUsingTicketPageViewModel(INavigationService navigationService) : base(navigationService, true)
		{
			// 画面IDを保持
			this.ViewModelScreenId = "DSAJS611-006";

			// ポップアップ定義を関数へ注入
			this.AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_NO, this.ExecButtonFunction(No_Clicked));
			// The handlers are reachable only through these key strings in the command table, and
			// each one is wrapped by ExecButtonFunction.
			this.AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_YES, this.ExecButtonFunction(Yes_Clicked));

			// ModelViewModel間 callback関数注入
			this.AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT, this.EVT_CallBackWebCheckInOutProcess);
			// The callback wrappers below pass these same constants to ViewModelSelfEvent. A
			// wrapper's constant must match the key registered here, or its handler is never
			// reached.
			this.AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_CONTINUOUS, this.EVT_CallBackWebCheckInOutContinuousProcess);
			this.AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_ERROR, this.EVT_CallBackWebCheckInOutErrorProcess);
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="navigationData">画面遷移引数</param>
		public override Task InitializeAsync(object navigationData)
		{
			// モデルのインスタンス化
			this._modelInstance = new QRReminderUsingTicketPageModel(this, this.ViewModelScreenId);

			// 位置情報取得Interface取得
			this._geolocation = (IGeolocationController)this.navigationService.GetService<IGeolocationController>();

			// 継承元の初期化メソッド呼び出し
			return base.InitializeAsync(navigationData);
		}

		/// <summary>
		/// 初期処理のBIZ処理群
		/// </summary>
		public override Task InitialProcessingStartAsync()
		{
			// 表示データ設定
			ShowScreenItem(this._entScreenData);
			// Assigning the same instance back through the setter raises OnPropertyChanged, so
			// bindings reread the text that ShowScreenItem just wrote into it.
			EntScreenData = this._entScreenData;

			// 初期化完了
			InitializeCommunicationCompleted(false, false);

			// 【デバッグ用】性能測定結果ログ書き込み
			PerformanceMeasurementDebugWriteLine();

			return base.InitialProcessingStartAsync();
		}

		/// <summary>
		/// エラー処理を実施する
		/// </summary>
		/// <param name="aWebApiErrorCode">WebAPIのエラーコード</param>
		/// <param name="aApiKey">エラー発生したAPI</param>
		protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
		{
			// ダイアログタイトル：
			var dialogTitle = string.Empty;
			// ダイアログボタンの種類：はい／いいえ
			int dialogType = (int)EDialogType.Dlg_Button2_Yes_No;

			// 位置情報取得停止条件を満たしている場合
			if (SubFunction.CheckStopLocationMonitoring(localDataBase))
			{
				// 位置情報連続取得停止
				_geolocation.StopMonitorLocationSelfCheckInOut();
			}

			// When the stop condition holds, location monitoring has already been stopped above.
			// Four error codes get a screen-specific Yes/No dialog with a home-screen button
			// label, but only when the failing API key is "AI-520". The same codes from any other
			// API, and all other codes, fall back to the base handler.
			switch (aWebApiErrorCode)
			{
				case (int)EWebApiErrorCode.HTTP_STATUS__M_ERR_RSV_HAS_NO_STATION://②対象チケットに設定されている予約情報のうち、
																				 //乗降駅と一致しない場合
					if (aApiKey == "AI-520")
					{
						// 通信に失敗したため再度処理を行って下さい。
						base.BusinessErrornDialog_TimeOut(dialogTitle, "ホーム画面に戻る", dialogType, 1);
					}
					else
					{
						base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
					}
					break;
				case (int)EWebApiErrorCode.WebAPI__ERR_0001://WebAPI 購入時間超過
					if (aApiKey == "AI-520")
					{
						// 発権サ―バにて異常が発生しました。お客さまセンターへご連絡くだい。
						base.BusinessErrornDialog_JRTicketServiceError(dialogTitle, "ホーム画面に戻る", dialogType, 1);
					}
					else
					{
						base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
					}
					break;
				case (int)EWebApiErrorCode.WebAPI__ERR_0002://WebAPI　処理中
					if (aApiKey == "AI-520")
					{
						// 通信が混雑しているため現在チケットの受取ができません。時間をおいて再度操作して下さい。
						base.BusinessErrornDialog_HighLoad(dialogTitle, "ホーム画面に戻る", dialogType, 1);
					}
					else
					{
						base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
					}
					break;
				case (int)EWebApiErrorCode.WebAPI__ERR_0003://WebAPI 処理時間超過
					if (aApiKey == "AI-520")
					{
						// 通信が混雑しているため現在チケットの受取ができません。時間をおいて再度操作して下さい。
						base.BusinessErrornDialog_HighLoadError(dialogTitle, "ホーム画面に戻る", dialogType, 1);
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


		/// <summary>
		/// 画面内の項目を表示する
		/// </summary>
		/// <param name="entity">画面表示用データ</param>
		private void ShowScreenItem(QRReminderUsingTicketPageEntity entity)
		{
			//===================================
			//受け取った認証管理情報から、
			//乗降駅と予約情報の降車駅・乗車駅の比較を行う
			//===================================

			//対象テーブル - DtaNadtil（乗車券きっぷ情報）
			//乗車券きっぷ情報を取得
			var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

			//対象テーブル - 現在デバイス位置情報
			//降車駅情報を取得
			var surroundEki = localDataStore.GetDataStore<DtaChkSta>();

			//デバイスごとの券情報を取得
			var deviceInfo = localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();

			//一番若い人人の番号を取得
			int minJininNo = dtaNadtil.QrNinshoKanri.Min(v => v.JininNo);

			//入場記録を取得
			var qrNinshoKanri = dtaNadtil.QrNinshoKanri
				.Where(v => v.OfukuKbn == deviceInfo.RoundTripType)
				.Where(v => v.KoteiSbt == 3)
				.Where(v=>v.JininNo == minJininNo)
				.FirstOrDefault();

			// Text is built only when the record with the lowest JininNo for this direction and
			// KoteiSbt 3 has NyuStatus "00". Otherwise the method returns and AttentionText keeps
			// its previous value. The Min call above throws if QrNinshoKanri is empty.
			if (qrNinshoKanri != null && qrNinshoKanri.NyuStatus == "00")
			{
				//中間改札アタリで画面表示してまた戻ってきた場合のための対応
				string attentionString = String.Empty;
				// This is the first reservation whose OfukuKbn equals the device's RoundTripType.
				// Its ArrivalEkiCd is compared below with the nearby station picked by
				// SurroundEkiSelectIndex.
				var targetRsv = dtaNadtil.Reservations.Where(v => v.OfukuKbn == deviceInfo.RoundTripType).FirstOrDefault();

				//既に押下済みだったらアテンションメッセージを表示する
				if (dtaNadtil.UsedTicketFlg != null)
				{
					// UsedTicketFlg is nullable. Only an explicit true adds comment 020033; null
					// and false add nothing.
					if (dtaNadtil.UsedTicketFlg == true)
					{
						attentionString = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020033");
					}
				}

				//降車駅の場合のメッセージを最後に追加する
				if (targetRsv != null && targetRsv.ArrivalEkiCd == surroundEki.SurroundEkiInfos[(int)surroundEki.SurroundEkiSelectIndex].EkiCd)
				{
					// The line break is added only when both messages apply. For example, a used
					// flag of true plus a matching arrival station gives comment 020033, a line
					// break, then 020034. With the flag unset, only 020034 appears, with no
					// leading break.
					if (attentionString != String.Empty)
					{
						attentionString += "\n";
					}
					attentionString += localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020034");
				}

				// This is assigned even when empty, which clears any text left from an earlier
				// display.
				entity.AttentionText = attentionString;
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// 「はい」を押下処理
		/// </summary>
		private async Task YesButtonProcess()
		{
			// 画面をロックする
			this._modelInstance.DoShowPopUpActivityIndicator();

			// The yes-button operation log is written here, and it is written again by
			// SelfCheckInOut and by the follow-up callback.
			SetDtcIfdataOpeLog();

			// 位置情報取得を再開させ、現在の位置情報を取得する
			_geolocation.CancelCurrentLocation();
			// Any pending request is cancelled before a new one is issued. The callback for the
			// new request hands SelfCheckInOut to the UI dispatcher.
			_geolocation.GetCurrentLocation(CallBackGetLocationSelfCheckInOut);

			await Task.Delay(1);
		}

		/// <summary>
		/// 本APIで自観測の登録処理のcallback処理
		/// </summary>
		private void WebCheckInOutCallback()
		{
			// This goes through the command table entry registered in the constructor rather than
			// calling EVT_CallBackWebCheckInOutProcess directly.
			ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT);
		}

		/// <summary>
		/// 本APIで自観測の登録処理のcallback処理
		/// </summary>
		private async Task EVT_CallBackWebCheckInOutProcess()
		{

			//乗車券きっぷ情報を取得する
			var dtaQrTicketDeviceInfo = localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
			var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
			var surroundEki = localDataStore.GetDataStore<DtaChkSta>();

			//キャンセル処理
			CleanCheckInOutDBAndCancelNotification();

			//該当のQR予約を取得する
			var targetRsv = dtaNadtil.Reservations
				.Where(v => v.OfukuKbn == dtaQrTicketDeviceInfo.RoundTripType)
				.FirstOrDefault();

			//一番若い人人の番号を取得
			int minJininNo = dtaNadtil.QrNinshoKanri.Min(v => v.JininNo);

			//入場記録を取得
			var qrNinshoKanri = dtaNadtil.QrNinshoKanri
				.Where(v => v.OfukuKbn == dtaQrTicketDeviceInfo.RoundTripType)
				.Where(v => v.KoteiSbt == 3)
				.Where(v => v.JininNo == minJininNo)
				.FirstOrDefault();

			//入場記録が入場中かつ、対象QRチケットに対して降車駅から
			if (qrNinshoKanri != null && qrNinshoKanri.NyuStatus == "00" && targetRsv != null && targetRsv.ArrivalEkiCd == surroundEki.SurroundEkiInfos[(int)surroundEki.SurroundEkiSelectIndex].EkiCd)
			{
				//位置情報を取得下限
				SetDtcIfdataOpeLog();
				// A second, continuous registration runs only when the entry record is still "00"
				// and the reservation's arrival station equals the selected nearby station. That
				// registration passes true as its last argument and
				// ContinuousWebCheckInOutCallback as its callback. _locationErrFlg is not reset
				// here, so it keeps the value SelfCheckInOut set, unless the status check below
				// fails.
				Location loc = new Location();
				if (!CheckLocationStatus())
				{
					loc = await _geolocation.GetLastKnownLocation;
					if (loc == null)
					{
						// 取得出来なかった場合はLocation(0,0)が取得される
						loc = new Location();
					}
				}
				else
				{
					// 位置情報連続処理エラー判定有
					_locationErrFlg = true;
				}

				// 自観測登録処理
				SubFunction.BizComParts66_SelfCheckInOutProcess(loc, _modelInstance, ContinuousWebCheckInOutCallback, _locationErrFlg, true);

			}
			else//それ以外はそのまま画面遷移させる
			{
				//該当画面の戻り先指定
				SetDtaScrstt();
				// SetDtaScrstt records this screen as the transition parent before the page is
				// popped and the completion page is opened modally.
				await navigationService.PopPageAsync(true, false);
				//該当画面はラリー処理後は仕様上固定であるため、強制終了画面に移動させることで対応
				await navigationService.NavigateModalPageAsync<QRProcessCompletePageViewModel>(true);
			}
		}
		/// <summary>
		/// 本APIで自観測の直前行程リマインド通知登録処理のcallback処理
		/// </summary>
		private void ContinuousWebCheckInOutCallback()
		{
			ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_CONTINUOUS);
		}

		/// <summary>
		/// 本APIで自観測の直前行程リマインド通知登録処理のcallback処理
		/// </summary>
		private async Task EVT_CallBackWebCheckInOutContinuousProcess()
		{
			//キャンセル処理
			CleanCheckInOutDBAndCancelNotification();

			//該当画面の戻り先指定
			SetDtaScrstt();
			// This runs after the continuous registration completes. It always cancels the
			// notification and leaves for the completion page, without rechecking the entry
			// record.
			await navigationService.PopPageAsync(true, false);
			//該当画面はラリー処理後は仕様上固定であるため、強制終了画面に移動させることで対応
			await navigationService.NavigateModalPageAsync<QRProcessCompletePageViewModel>(true);
		}

		/// <summary>
		/// 本APIで自観測の登録エラー
		/// </summary>
		private void WebCheckInOutErrorCallback()
		{
			ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_ERROR);
		}

		/// <summary>
		/// 本APIで自観測の登録エラー
		/// </summary>
		private async Task EVT_CallBackWebCheckInOutErrorProcess()
		{

			//該当画面の戻り先指定
			SetDtaScrstt();
			// This is reached when the model invokes the error callback that SelfCheckInOut
			// registers through SetErrorCallBack.
			await navigationService.PopPageAsync(true, false);
			//該当画面はラリー処理後は仕様上固定であるため、強制終了画面に移動させることで対応
			//エラーページを作る
			await navigationService.NavigateModalPageAsync<QRErrorPageViewModel>(true);
		}

		/// <summary>
		/// 位置情報を取得後、位置情報計算を行う
		/// </summary>
		private void CallBackGetLocationSelfCheckInOut()
		{
			// SelfCheckInOut navigates and shows the activity indicator, so it is run on the UI
			// thread. The caller does not await the async lambda.
			Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () =>
			{
				await SelfCheckInOut();
			});
		}

		/// <summary>
		/// 位置情報取得処理
		/// 最後に取得した位置情報で自観測処理を行う
		/// </summary>
		private async Task SelfCheckInOut()
		{
			// 位置情報条件を満たしているかチェック
			// 位置情報OFFの場合はエラー扱いでチェック条件に入らないため
			bool check = CheckLocationStatus();

			//処理エラー判定を初期化
			_locationErrFlg = false;


			// check is true when background permission is missing or the controller status is not
			// StatsNone. In that case, process type "01" ends at the error page. Any other type
			// continues with _locationErrFlg set and the default Location, because the last known
			// location is fetched only when check is false.
			if (check)
			{
				// 処理種別が「01」の場合はエラー画面へ遷移する
				var dtaWebCheckinOut = localDataStore.GetDataStore<DtaWebCheckinOut>();
				if (dtaWebCheckinOut.ShoriShubetsu == "01")
				{
					//該当画面の戻り先指定
					SetDtaScrstt();
					await navigationService.PopPageAsync(true, false);
					//該当画面はラリー処理後は仕様上固定であるため、強制終了画面に移動させることで対応
					//エラーページを作る
					await navigationService.NavigateModalPageAsync<QRErrorPageViewModel>(true);
					return;
				}

				// 位置情報連続処理エラー判定有
				_locationErrFlg = true;
			}

			// 操作ログ作成
			SetDtcIfdataOpeLog();

			// 警報通信エラー　UI無し、aCallBackでエラー発生時の処理(特殊処理)
			this._modelInstance.SetErrorCallBack(
				this.WebCheckInOutErrorCallback);

			// 自観測登録用位置情報取得
			Location loc = new Location();

			if (!check)
			{
				// 位置情報正常の場合、最後に取得した位置情報を使用する
				loc = await _geolocation.GetLastKnownLocation;
				if (loc == null)
				{
					// 取得出来なかった場合はLocation(0,0)が取得される
					loc = new Location();
				}
			}

			// 画面をロックする
			this._modelInstance.DoShowPopUpActivityIndicator();

			// 自観測登録処理
			SubFunction.BizComParts66_SelfCheckInOutProcess(loc, _modelInstance, WebCheckInOutCallback, _locationErrFlg, false);
		}

		/// <summary>
		/// 位置情報取得時の位置情報のチェック　戻り値はTrue：Off/同意しない　False：位置情報正常
		/// </summary>
		/// <returns></returns>
		private bool CheckLocationStatus()
		{
			// OSのバックグラウンド位置情報取得権限がON以外
			if (!DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission())
			{
				//位置情報取得同意 Off
				return true;
			}

			// 端末の位置情報がOff
			if (_geolocation.EStatus != GeolocationController.EStatusType.StatsNone)
			{
				//位置情報取得用 OK以外
				return true;
			}

			// The method returns false only when background permission is granted and the status
			// is StatsNone. Granted permission with any other status still returns true.
			return false;
		}

		/// <summary>
		/// 自観測登録画面DB削除処理/各種通知を再登録する
		/// </summary>
		private void CleanCheckInOutDBAndCancelNotification()
		{
			var dtaWebCheckinOut = localDataStore.GetDataStore<DtaWebCheckinOut>();
			var dtaQrTicketDeviceInfo = localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
			var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

			// Only one reminder is cancelled. Type "01" uses the departure station with class "0",
			// and "02" uses the arrival station with class "1", both taken from the reservation
			// whose OfukuKbn equals RoundTripType. For example, "02" with RoundTripType "2" passes
			// PnrRef, that reservation's ArrivalEkiCd and "1". A RoundTripType other than "1" or
			// "2" cancels nothing, and a missing reservation passes a null station code.
			if (dtaWebCheckinOut.ShoriShubetsu == "01")//乗車
			{
				if (dtaQrTicketDeviceInfo.RoundTripType == "1")//往路
				{
					Functions.CancelOneNotification(
					navigationService,
					dtaNadtil.PnrRef,
					dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.DepartEkiCd,
					DEPARTURE_CLASS);
				}
				else if (dtaQrTicketDeviceInfo.RoundTripType == "2")//復路
				{
					Functions.CancelOneNotification(
					navigationService,
					dtaNadtil.PnrRef,
					dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2")?.DepartEkiCd,
					DEPARTURE_CLASS);
				}
			}
			else if (dtaWebCheckinOut.ShoriShubetsu == "02")//降車
			{
				if (dtaQrTicketDeviceInfo.RoundTripType == "1")//往路
				{
					Functions.CancelOneNotification(
					navigationService,
					dtaNadtil.PnrRef,
					dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.ArrivalEkiCd,
					ARRIVAL_CLASS);
				}
				else if (dtaQrTicketDeviceInfo.RoundTripType == "2")//復路
				{
					Functions.CancelOneNotification(
					navigationService,
					dtaNadtil.PnrRef,
					dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2")?.ArrivalEkiCd,
					ARRIVAL_CLASS);
				}
			}
			else
			{
				ConsoleLog.WriteLine("CleanCheckInOutDBAndCancelNotification : no processing");
			}
		}




		/// <summary>
		/// 「いいえ」を押下処理
		/// </summary>
		private async Task No_Clicked()
		{

			//該当画面の戻り先指定
			SetDtaScrstt();
			// Unlike yes, this makes no location request, registration or notification
			// cancellation; it only records the return target and pops.
			await navigationService.PopPageAsync(true, true);
		}

		/// <summary>
		/// 「はい」を押下処理
		/// </summary>
		private async Task Yes_Clicked()
		{
			await YesButtonProcess();
		}

		/// <summary>
		/// ダイアログ内容を返す
		/// </summary>
		/// <param name="aPos"></param>
		public override void DialogResult(int aPos)
		{
			//該当画面の戻り先指定
			navigationService.PopPageAsync(false, false);
            navigationService.PopPageAsync(false, false);
            // Both pops above have been started before the base class handles the chosen button
            // position aPos.
            base.DialogResult(aPos);
		}


		/// <summary>
		/// リソース解放処理
		/// </summary>
		public override void Dispose()
		{
			// The model and the screen entity are released before base disposal. Any handler that
			// runs afterwards will find both fields null.
			this._modelInstance?.Dispose();
			this._modelInstance = null;
			this.ClearProperty(this._entScreenData);
			this._entScreenData = null;
			base.Dispose();
		}

		/// <summary>
		/// T_DTC_IFDATAにOperationログをセットする
		/// </summary>
		public void SetDtcIfdataOpeLog()
		{
			// This builds a new DtcIfdata that holds only the operation log. The log always names
			// this screen, the next screen DSAJS611-003 and the yes-button operation, whichever
			// path calls the method.
			OperationLog operactionLog = new OperationLog()
			{
				ScreenName = this.ViewModelScreenId,
				NextScreenName = "DSAJS611-003",
				OperationName = OPE_YES_BTN_CLICKED
			};
			DtcIfdata dtcIfdata = new DtcIfdata
			{
				OperationLog = operactionLog
			};
			localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
		}
		/// <summary>
		/// T_DTA_SCRSTTに戻り先遷移元をセットする
		/// </summary>
		private void SetDtaScrstt()
		{
			// The existing DtaScrStt is loaded first, so only TransitionParent changes before the
			// record is written back.
			DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

			dtaScrStt.TransitionParent = "DSAJS611-006";

			localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
		}
	}
}
