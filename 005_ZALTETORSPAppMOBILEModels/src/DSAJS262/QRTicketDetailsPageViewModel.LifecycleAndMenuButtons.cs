/*
 * Drives the QR ticket details screen: it wires screen events and buttons, runs the eligibility
 * checks behind the change, refund and additional-purchase buttons, and moves to the follow-up
 * screens. The constructor registers each event and button handler with the base class.
 * InitializeAsync creates _modelInstance, and first display and later focus both request the
 * server date. The change and additional-purchase buttons back up localDataStore and may first
 * call the QR issue API; once the issue and the reservation reload finish,
 * _isChangeReservationDetailsClicked picks which flow resumes. The availability checks show popups
 * whose buttons lead either to a navigation handler or to CloseResult, which discards the backup.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using Microsoft.Maui.Controls;
using Mopups.Services;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
	public partial class QRTicketDetailsPageViewModel : BusinessViewModel
	{
		/// <summary>
		/// 利用開始後の変更可否に応じたポップアップ表示
		/// </summary>
		private void ShowPopUpAfterStartingUse()
		{
			var comments = localDataStore.GetDataStore<CommentSetting>();
			// The shared check reads the reservation data and the server date and returns a string
			// code; each recognised code picks a dialog whose affirmative button continues to the
			// change screen, while CloseResult on the other button drops the backup taken when the
			// button was pressed.
			string result = SubFunction.BizComParts54_ChangeAvailabilityDecisionAfterUseStart(localDataStore, localDataStore.GetDataStore<DtaNadtil>(), localDataStore.GetDataStore<DtaSVDate>().SvDate);

			if (result == "1")
			{
				// Code 1 shows a plain yes/no prompt, and yes continues through
				// ChangeReservationDetailsOneWay.
				ShowSelectDisplayAlert(comments.GetCommentStore("020091"), DSAJS262_DIALOG_NO, DSAJS262_DIALOG_YES, string.Empty, CloseResult, ChangeReservationDetailsOneWay, null);
				return;
			}
			if (result == "3")
			{
				// Codes 3 and 4 put an extra message in front of the shared prompt, separated by a
				// newline; yes then leads to the outbound or the inbound handler.
				string message = comments.GetCommentStore("020032") + Environment.NewLine + comments.GetCommentStore("020091");
				ShowSelectDisplayAlert(message, DSAJS262_DIALOG_NO, DSAJS262_DIALOG_YES, string.Empty, CloseResult, ChangeReservationDetailsOutbound_Clicked, null);
				return;
			}
			if (result == "4")
			{
				string message = comments.GetCommentStore("020008") + Environment.NewLine + comments.GetCommentStore("020091");
				ShowSelectDisplayAlert(message, DSAJS262_DIALOG_NO, DSAJS262_DIALOG_YES, string.Empty, CloseResult, ChangeReservationDetailsInbound_Clicked, null);
				return;
			}
			if (result == "2")
			{
				string message = comments.GetCommentStore("020009") + Environment.NewLine + comments.GetCommentStore("020091");
				// Code 2 offers three buttons: outbound change, inbound change or close.
				ShowSelectDisplayAlert(message, DSAJS262_DIALOG_OUTBOUND, DSAJS262_DIALOG_INBOUND, DSAJS262_DIALOG_CLOSE, ChangeReservationDetailsOutbound_Clicked, ChangeReservationDetailsInbound_Clicked, CloseResult);
				return;
			}

			// Any other code shows a single-button notice. Only this branch hides the activity
			// indicator directly; the dialog branches leave that to CloseResult if the user picks
			// it.
			ShowOneButtonDisplayAlert(comments.GetCommentStore("020078"), DSAJS262_DIALOG_CLOSE, CloseResult);
			_modelInstance.DoClosePopUpActivityIndicator();
		}

		/// <summary>
		/// 追加購入可否に応じたポップアップ表示
		/// </summary>
		/// <returns>ポップアップを表示した場合true</returns>
		private bool IsShowPopUpAdditionalPurchaseTicket()
		{
			var comments = localDataStore.GetDataStore<CommentSetting>();
			// The check's result is turned into a string with ToString so that the branches below
			// compare string codes.
			string result = SubFunction.BizComParts55_CheckPurchaseAvailabilityAdditionalTickets(localDataStore.GetDataStore<DtaNadtil>(), localDataStore.GetDataStore<DtaSVDate>().SvDate).ToString();

			if (result == "0")
			{
				// Code 0 only informs the user and hides the indicator. A true return tells the
				// caller not to go on to the date change screen.
				ShowOneDisplayAlertLeftAlignment(comments.GetCommentStore("020010"), DSAJS262_DIALOG_CLOSE, null);
				_modelInstance.DoClosePopUpActivityIndicator();
				return true;
			}
			if (result == "2")
			{
				// Codes 2, 3 and 4 ask which leg to buy for; the chosen button continues through
				// the outbound or inbound handler.
				ShowSelectDisplayAlert(comments.GetCommentStore("020011"), DSAJS262_DIALOG_OUTBOUND, DSAJS262_DIALOG_INBOUND, DSAJS262_DIALOG_CLOSE, AdditionalPurchaseTicketOutbound_Clicked, AdditionalPurchaseTicketInbound_Clicked, CloseResult);
				return true;
			}
			if (result == "3")
			{
				ShowSelectDisplayAlert(comments.GetCommentStore("020012"), DSAJS262_DIALOG_NO, DSAJS262_DIALOG_YES, string.Empty, CloseResult, AdditionalPurchaseTicketOutbound_Clicked, null);
				return true;
			}
			if (result == "4")
			{
				ShowSelectDisplayAlert(comments.GetCommentStore("020013"), DSAJS262_DIALOG_NO, DSAJS262_DIALOG_YES, string.Empty, CloseResult, AdditionalPurchaseTicketInbound_Clicked, null);
				return true;
			}
			// Any other code lets AdditionalPurchaseTicketAfterQrIssue go straight on to
			// navigation.
			return false;
		}

		/// <summary>
		/// 株主優待割引または社員割引の有無判定
		/// </summary>
		private bool CheckShareholderSpecialBenefitTicketDiscountOrEmployeeDiscount()
		{
			var nadtil = localDataStore.GetDataStore<DtaNadtil>();
			bool hasTicketDiscount = false;
			bool hasSectionDiscount = false;

			// Each break leaves only the inner loop, so the scan still visits every reservation;
			// null Sections or Tickets lists are skipped.
			foreach (var reservation in nadtil.Reservations)
			{
				if (reservation.Sections != null)
				{
					foreach (var section in reservation.Sections)
					{
						if (section.WaribikiBunrui == "2" || section.WaribikiBunrui == "3")
						{
							hasSectionDiscount = true;
							break;
						}
					}
				}
				if (reservation.Tickets != null)
				{
					foreach (var ticket in reservation.Tickets)
					{
						if (ticket.WaribikiBunrui == "2" || ticket.WaribikiBunrui == "3")
						{
							hasTicketDiscount = true;
							break;
						}
					}
				}
			}

			// A discount classification of 2 or 3 in either list marks the screen state as not
			// available in the app, and the callers then open the browser instead of the in-app
			// flow.
			if (hasTicketDiscount || hasSectionDiscount)
			{
				SetDtaScrSttCheckNotAvailableApp();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 希望番号取得
		/// </summary>
		private int GetArgsKiboNo()
		{
			var nadtil = localDataStore.GetDataStore<DtaNadtil>();
			// Status 0 gives 0, statuses 1 and 5 give 1, status 3 passes the stored KiboNo
			// through, and any other value falls back to 0.
			if (nadtil.YoyakujtKbn == "0")
			{
				return 0;
			}
			if (nadtil.YoyakujtKbn == "1" || nadtil.YoyakujtKbn == "5")
			{
				return 1;
			}
			if (nadtil.YoyakujtKbn == "3")
			{
				return nadtil.KiboNo;
			}
			return 0;
		}

		/// <summary>
		/// QR発券呼び出し判定
		/// </summary>
		private void QrIssueCallJudgment(Action nextProcess)
		{
			var nadtil = localDataStore.GetDataStore<DtaNadtil>();
			DateTime svDate = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, null);
			// The outbound reservation (OfukuKbn 1) is used when present, otherwise the inbound
			// one (OfukuKbn 2).
			var reservation = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
			if (reservation == null)
			{
				reservation = nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2");
			}
			// The first eight characters of the use date-time, the configured time setting and a
			// trailing 00 for seconds together form one timestamp on the day of use.
			string useDate = reservation.DateTimeOfUse.Substring(0, 8);
			string validTime = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketValidInvalidStartEndTime");

			// The QR issue API is called only when the server date has reached that moment and no
			// QR authentication data exists yet; in every other case nextProcess runs at once.
			if (Functions.StringToDateTime(useDate + validTime + "00", null) <= svDate)
			{
				if (nadtil.QrNinshoKanri == null)
				{
					SetDtaRlinfo();
					SetQrTicketIssueInfo();
					// nextProcess is not invoked on this path;
					// EVT_Share_Event_CallBackGetReservationDetailsProcess later chooses the
					// follow-up from the click flag.
					_modelInstance.CallApiQrIssue(CallBackQrIssueIfProcessing);
					return;
				}
				nextProcess?.Invoke();
			}
			else
			{
				nextProcess?.Invoke();
			}
		}

		private async Task EVT_CallBackQrIssueProcess()
		{
			// Reloads the reservation details after a QR issue so the screen and the later checks
			// see the new QR data; the one-millisecond delay only gives the handler an awaited
			// step.
			_modelInstance.CallApiGetReservationDetail(ShareEventCallBackGetReservationDetailsProcess);
			await Task.Delay(1);
		}

		private async Task EVT_Share_Event_CallBackGetReservationDetailsProcess()
		{
			// The screen is rebuilt first. Then the change flag picks the change path; when it is
			// false, the additional purchase path is taken.
			CreateScreen();
			if (_isChangeReservationDetailsClicked)
			{
				ChangeReservationDetailsAfterQrIssue();
			}
			else
			{
				AdditionalPurchaseTicketAfterQrIssue();
			}
			await Task.Delay(1);
		}

		/// <summary>
		/// 復路の利用開始後判定
		/// </summary>
		private bool IsAfterStartingUseFukuro()
		{
			int changeTerm = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("ChangeQRticketTerm"));
			var nadtil = localDataStore.GetDataStore<DtaNadtil>();
			// The limit is the inbound use time minus the configured number of minutes. For
			// example, a use time of 10:00 with a term of 30 gives 9:30, so a server time of 9:31
			// counts as after the limit.
			DateTime limit = Functions.StringToDateTime(nadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2").DateTimeOfUse, null).AddMinutes(-changeTerm);
			DateTime svDate = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, null);
			bool isAfterLimit = limit < svDate;
			bool isAllUnused = true;

			if (nadtil.QrNinshoKanri != null)
			{
				// Only inbound records with KoteiSbt 3 are checked, and all of them must have
				// UsedStatus 00. When there are no such records, isAllUnused stays true.
				var inboundQrs = nadtil.QrNinshoKanri.Where(x => x.KoteiSbt == 3 && x.OfukuKbn == "2").ToArray();
				if (inboundQrs != null && inboundQrs.Length != 0)
				{
					isAllUnused = inboundQrs.All(y => y.UsedStatus == "00");
				}
			}

			// The result is false only when the limit has not passed and no inbound QR has been
			// used; either condition on its own returns true.
			if (!isAfterLimit && isAllUnused)
			{
				return false;
			}
			return true;
		}

		public QRTicketDetailsPageEntity EntScreenData
		{
			get
			{
				return this._entScreenData;
			}
			set
			{
				// Change notification is raised on every set, even for the same value, unlike
				// PaymentType.
				this._entScreenData = value;
				base.OnPropertyChanged(nameof(EntScreenData));
			}
		}
		
		// 支払種別
		public ePaymentType PaymentType
		{
			get
			{
				return this._paymentType;
			}
			set
			{
				if (this._paymentType != value)
				{
					this._paymentType = value;
					OnPropertyChanged(nameof(PaymentType));
				}
			}
		}

		/// <summary>
		/// QRチケットご利用ガイドボタン押下コマンド
		/// </summary>
		public ICommand BtnQrTicketGuideCommand { get; private set; }
		/// <summary>
		/// 往路/復路タブ押下コマンド
		/// </summary>
		public ICommand HopeTabTappedCommand { get; private set; }
		/// <summary>
		/// 指定席券詳細開く閉じる押下コマンド
		/// </summary>
		public ICommand ExpandTicketDetailPointAreaCommand { get; private set; }
		/// <summary>
		/// 各ポイント対象明細開く/閉じる押下コマンド
		/// </summary>
		public ICommand ExpandDetailPointAreaCommand { get; private set; }

		/// <summary>
		/// 支払種別判定
		/// </summary>
		private ePaymentType _paymentType = ePaymentType.NON;
		
		public QRTicketDetailsPageViewModel(INavigationService navigationService) : base(navigationService, true)
		{
			ViewModelScreenId = "DSAJS262";

			// Each event name is mapped to its handler in the base class table, so the model's
			// callbacks and ViewModelSelfEvent reach these methods by name.
			AddCommandFunctionTable(EVT_CALLBACK_GET_SVDATE_PROCESS, EVT_CallBackGetSvDateProcess);
			AddCommandFunctionTable(EVT_CALLBACK_GET_URL_ENCRYPTION_PROCESS, EVT_CallBackGetUrlEncryptionProcess);
			AddCommandFunctionTable(EVT_CALLBACK_GET_URL_ENCRYPTION_BUTTON_PROCESS, EVT_CallBackGetUrlEncryptionButtonProcess);
			AddCommandFunctionTable(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS, EVT_CallBackGetReservationDetailsProcess);
			AddCommandFunctionTable(EVT_CALL_GET_SVDATE_INIT_PROCESS, EVT_CallGetSvDateInitProcess);
			AddCommandFunctionTable(EVT_CALLBACK_QR_ISSUE_PROCESS, EVT_CallBackQrIssueProcess);
			AddCommandFunctionTable(EVT_SHARE_EVENT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS, EVT_Share_Event_CallBackGetReservationDetailsProcess);

			// 戻るボタンイベント登録
			AddCommandFunctionTable(EVT_BACK_BUTTON_PROCESS, ExecButtonFunction(BackButton_Clicked));
			// ボタンイベント
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_CHANGERESERVATIONDETAILS, ExecButtonFunction(ChangeReservationDetails_Clicked));
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_SETTLEMENTCHANGECREDITCARD, ExecButtonFunction(SettlementChangeCreditCard_Clicked));
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_REFUND, ExecButtonFunction(Refund_Clicked));
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_ADDITIONALPURCHASETICKET, ExecButtonFunction(AdditionalPurchaseTicket_Clicked));
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_QRDISTRIBUTE, ExecButtonFunction(QrCodeDistribute_Clicked));
			// The calendar and help handlers are registered without the ExecButtonFunction wrapper
			// that the other buttons use.
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_ADDEVENTTOCALENDAR, AddEventToCalendar_Clicked);
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_ISSUERECEIPT, ExecButtonFunction(IssueReceipt_Clicked));
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_OUTBOUND, ExecButtonFunction(OutboundTab_Tapped));
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_RETURNTRIP, ExecButtonFunction(InboundTab_Tapped));
			AddCommandFunctionTableBtn(EVT_PARAM_BTN_YUSOSHOGAIHELP, BtnYusoshogaiHelp_Clicked);
			// The tab command is wrapped like the buttons, while the expand and guide commands
			// call their handlers directly.
			HopeTabTappedCommand = new Command<string>(ExecButtonFunction<string>(async val => await HopeTab_Tapped(val)));
			ExpandTicketDetailPointAreaCommand = new Command<TicketEntity>(async aTicket => await ExpandTicketDetailPointTapped(aTicket));
			ExpandDetailPointAreaCommand = new Command<SectionEntity>(async aSec => await ExpandDetailPointTapped(aSec));

			BtnQrTicketGuideCommand = new Command(async arg => await QrTicketGuide_Clicked());
		}

		public override Task InitializeAsync(object navigationData)
		{
			// The model must exist before base initialization, because every later handler and
			// callback goes through _modelInstance.
			_modelInstance = new QRTicketDetailsPageModel(this, ViewModelScreenId);

			return base.InitializeAsync(navigationData);
		}

		/// <summary>
		/// 画面初期化時非同期処理
		/// 
		/// 本メソッドは管理者番号で画面ロック解除後も処理が続けます
		/// </summary>
		/// <returns></returns>
		public override Task InitialProcessingStartAsync()
		{
			// First display and every later focus request the server date through the same event,
			// so the date checks always compare against a fresh server value.
			ViewModelSelfEvent(EVT_CALL_GET_SVDATE_INIT_PROCESS);

			return base.InitialProcessingStartAsync();
		}

		/// <summary>
		/// 画面フォーカス時処理
		/// </summary>
		public override void OnFocused()
		{
			base.OnFocused();

			ViewModelSelfEvent(EVT_CALL_GET_SVDATE_INIT_PROCESS);
		}

		/// <summary>
		/// 端末の戻るキー押下時処理
		/// </summary>
		public override bool OnBackKeyPressed()
		{
			// Only a visible page starts the back flow, which is dispatched to the UI thread; the
			// base result is returned either way.
			if (PageIsVisible)
			{
				Application.Current.Dispatcher.Dispatch(async () => await BackButton_Clicked());
			}
			return base.OnBackKeyPressed();
		}

		/// <summary>
		/// ボタン1つのアラート表示
		/// </summary>
		public void ShowOneButtonDisplayAlert(string aMsg, string aUnderMsg, Action aErrorHandlingCallback = null)
		{
			// Builds a popup with no title and one button, then pushes it with animation through
			// Mopups without awaiting it.
			var popUp = new PopUpAlertDlog(string.Empty, aMsg, aUnderMsg, (Action)null, this.ShowSystemAlertDialog);
			MopupService.Instance.PushAsync(popUp, true);
		}

		/// <summary>
		/// 選択ボタン付きアラート表示
		/// </summary>
		public void ShowSelectDisplayAlert(string aMsg, string aLeftButtonCapture, string aRightButtonCapture, string aUnderButtonCapture, Action aLeftCallBack, Action aRightCallBack, Action aUndarCallBack)
		{
			PopUpAlertDlog popUp;
			// An empty third caption selects the two-button constructor, and the third callback is
			// then not passed on; the yes/no prompts above rely on this.
			if (string.IsNullOrEmpty(aUnderButtonCapture))
			{
				popUp = new PopUpAlertDlog(string.Empty, aMsg, aLeftButtonCapture, aRightButtonCapture, aLeftCallBack, aRightCallBack, this.ShowSystemAlertDialog);
			}
			else
			{
				popUp = new PopUpAlertDlog(string.Empty, aMsg, aLeftButtonCapture, aRightButtonCapture, aUnderButtonCapture, aLeftCallBack, aRightCallBack, aUndarCallBack, this.ShowSystemAlertDialog);
			}
			MopupService.Instance.PushAsync(popUp, true);
		}

		/// <summary>
		/// 左寄せメッセージのアラート表示
		/// </summary>
		public void ShowOneDisplayAlertLeftAlignment(string aMessage, string aButtonStr, Action aButtonCallBack = null)
		{
			var popUp = new PopUpAlertDlog(aButtonCallBack, this.ShowSystemAlertDialog, string.Empty, aMessage, aButtonStr);
			MopupService.Instance.PushAsync(popUp, true);
		}

		/// <summary>
		/// ダイアログ結果処理
		/// </summary>
		public override void DialogResult(int pos)
		{
			localDataStore.GetDataStore<DtaScrStt>();
			// The dialog result is recorded in screen state before the button position is
			// dispatched; positions not listed here fall through to the base class.
			SetDtaScrSttDialogResult();
			switch (pos)
			{
				case CODE_BACK_TO_RESERVATION_LIST:
					// Goes back to tab 3 when the details screen was reached from DSAJS201,
					// otherwise to tab 0, and then closes the modal.
					SetDtaScrSttBackButton();
					if (GetSyosaiSeniId() == "DSAJS201")
					{
						navigationService.TabPageMove(3);
					}
					else
					{
						navigationService.TabPageMove(0);
					}
					navigationService.PopModalAsync(true);
					return;
				case 4:
					// Position 4 restores the data store from the backup taken when a menu button
					// was pressed.
					localDataStore.RollBackDataStore();
					return;
				case 0:
					navigationService.PopModalAsync(true);
					return;
				case 6:
					// Position 6 reruns the business initialization that fetches the server date.
					_modelInstance.BusinessInitializationProcessing(CallBackGetServerBusinessDateProcessing);
					return;
				case PosID_DSAJS262_Retry_Send_AI_KEY_421:
					// This position retries the reservation details request.
					_modelInstance.CallApiGetReservationDetail(CallBackGetReservationDetailsProcessing);
					return;
				case QR_ISSUE_FOLLOW_CODE_BACK_TO_RESERVATION_LIST:
					navigationService.TabPageMove(3);
					navigationService.PopModalAsync(true);
					return;
				default:
					base.DialogResult(pos);
					return;
			}
		}

		/// <summary>
		/// ダイアログを閉じる
		/// </summary>
		public void CloseResult()
		{
			// Drops the backup taken on button press, because the flow was abandoned, and hides
			// the activity indicator.
			localDataStore.BackUpDataClear();
			_modelInstance.DoClosePopUpActivityIndicator();
		}

		/// <summary>
		/// 戻るボタン押下
		/// </summary>
		private async Task BackButton_Clicked()
		{
			// The parent screen id is read before SetDtaScrSttBackButton writes screen state, so
			// the log receives the value from before that update.
			var parentScreenId = GetDtaScrSttTransitionParent();
			SetDtaScrSttBackButton();
			SetDtcIfdataOpeLogBackButton(parentScreenId);
			if (GetSyosaiSeniId() == "DSAJS201")
			{
				navigationService.TabPageMove(3);
			}
			else
			{
				navigationService.TabPageMove(0);
			}
			// Pops every modal back to the root after the tab has been selected.
			await navigationService.PopToRootModalAsync();
		}

		#region 論理メニューボタンイベント

		/// <summary>
		/// 変更操作ボタン押下
		/// </summary>
		/// <returns></returns>
		private async Task ChangeReservationDetails_Clicked()
		{
			// The backup lets CloseResult or dialog position 4 later discard or restore any
			// changes made along this flow.
			localDataStore.BackupDataStore();
			// 【外部認証】DtaScrSttの外部認証状態が制限中の場合は、ブラウザ起動を行う。
			if (CheckShareholderSpecialBenefitTicketDiscountOrEmployeeDiscount()) {
				CreateBrowserURL(EVT_PARAM_BTN_CHANGERESERVATIONDETAILS);
				return;
			}

			// Set before the QR check so that, if an issue call runs, the reservation details
			// callback resumes the change path.
			_isChangeReservationDetailsClicked = true;

			QrIssueCallJudgment(ChangeReservationDetailsAfterQrIssue);

			await Task.Delay(1);
		}

		private async void ChangeReservationDetailsAfterQrIssue()
		{
			// Cleared first so that a later QR issue started from the additional purchase button
			// is routed to its own path.
			_isChangeReservationDetailsClicked = false;

			// 開始時間初過ぎていたら上限値なしの変更はできない
			if (IsShowPopUpAfterStartingUse() && IsAfterStartingUseYusoshogai() == false)
			{
				ShowPopUpAfterStartingUse();
				return;
			}
			SetDtaRLInfoChangeReservationDetail();
			var parentScreenId = GetDtaScrSttTransitionParent();
			SetDtaScrSttChangeReservationDetails(EVT_PARAM_BTN_CHANGERESERVATIONDETAILS);
			SetDtcIfdataOpeLogChangeReservationDetails(parentScreenId);

			await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageViewModel>();
		}

		/// <summary>
		/// 変更操作ボタン押下時 メッセージの「はい（〇）【往復終了後】」ボタン押下
		/// </summary>
		/// <returns></returns>
		private void ChangeReservationDetailsOneWay()
		{
			SetDtaRLInfoChangeReservationDetail();
			var parentScreenId = GetDtaScrSttTransitionParent();
			// Each prompt handler stores its own name as the transition parameter, so screen state
			// records which prompt led to the change screen; the navigation is not awaited.
			SetDtaScrSttChangeReservationDetails("ChangeReservationDetailsOneWay");
			SetDtcIfdataOpeLogChangeReservationDetails(parentScreenId);

			navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageViewModel>();
		}

		/// <summary>
		/// 変更操作ボタン押下時 メッセージの「はい（〇）【往路終了後】」ボタン押下
		/// </summary>
		/// <returns></returns>
		private void ChangeReservationDetailsOutbound_Clicked()
		{
			SetDtaRLInfoChangeReservationDetail();
			var parentScreenId = GetDtaScrSttTransitionParent();
			SetDtaScrSttChangeReservationDetails("ChangeReservationDetailsOutbound_Clicked");
			SetDtcIfdataOpeLogChangeReservationDetails(parentScreenId);

			navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageViewModel>();
		}

		/// <summary>
		/// 変更操作ボタン押下時 メッセージの「はい（〇）【復路終了後】」ボタン押下
		/// </summary>
		/// <returns></returns>
		private void ChangeReservationDetailsInbound_Clicked()
		{
			SetDtaRLInfoChangeReservationDetail();
			var parentScreenId = GetDtaScrSttTransitionParent();
			SetDtaScrSttChangeReservationDetails("ChangeReservationDetailsInbound_Clicked");
			SetDtcIfdataOpeLogChangeReservationDetails(parentScreenId);

			navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageViewModel>();
		}
		
		/// <summary>
		/// 払い戻しボタン押下
		/// </summary>
		/// <returns></returns>
		private async Task Refund_Clicked()
		{
			localDataStore.BackupDataStore();
			// 【外部認証】DtaScrSttの外部認証状態が制限中の場合は、ブラウザ起動を行う。
			if (CheckShareholderSpecialBenefitTicketDiscountOrEmployeeDiscount()) {
				CreateBrowserURL(EVT_PARAM_BTN_REFUND);
				return;
			}

			// Refund skips the QR issue check and goes to the confirmation screen right after the
			// refund-or-cancellation decision.
			JudgeRefundOrCancellation();

			await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS172.QRConfirmSubscriptionPageViewModel>();
		}
		
		/// <summary>
		/// 追加購入する指定席券（のみ）ボタン押下
		/// </summary>
		/// <returns></returns>
		private async Task AdditionalPurchaseTicket_Clicked()
		{
			localDataStore.BackupDataStore();

			_isAdditionalPurchaseTicketClicked = true;

			// Unlike the change button, no discount check comes before the QR check.
			QrIssueCallJudgment(AdditionalPurchaseTicketAfterQrIssue);

			await Task.Delay(1);
		}
		

		private async void AdditionalPurchaseTicketAfterQrIssue()
		{
			_isAdditionalPurchaseTicketClicked = false;

			// When a popup is shown the flow stops here; its buttons continue through the outbound
			// or inbound handlers, or through CloseResult.
			if (IsShowPopUpAdditionalPurchaseTicket())
			{
				return;
			}

			// TransitionParent is read directly, before SetDtaScrSttAdditionalPurchaseTicket
			// updates the screen state.
			var parentScreenId = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

			SetDtaScrSttAdditionalPurchaseTicket();
			SetAppLocalData(EVT_PARAM_BTN_ADDITIONALPURCHASETICKET);
			SetDtaRLInfoAdditionalPurchaseTicket();
			SetDtcIfdataOpeLogAdditionalPurchaseTicket(parentScreenId);

			await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS102.DateTimeChangePageViewModel>();
		}


		/// <summary>
		/// 追加購入する指定席券（のみ）ボタン押下 メッセージの「はい（〇）【往復終了後】」ボタン押下
		/// </summary>
		/// <returns></returns>
		private void AdditionalPurchaseTicketOutbound_Clicked()
		{
			var parentScreenId = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

			SetDtaScrSttAdditionalPurchaseTicket();
			// The handler name is stored as the app-local parameter, so the date change screen is
			// entered with a record of which prompt was answered.
			SetAppLocalData("AdditionalPurchaseTicketOutbound_Clicked");
			SetDtaRLInfoAdditionalPurchaseTicket();
			SetDtcIfdataOpeLogAdditionalPurchaseTicket(parentScreenId);

			navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS102.DateTimeChangePageViewModel>();
		}

		/// <summary>
		/// 追加購入する指定席券（のみ）ボタン押下 メッセージの「はい（〇）【往路終了後】」ボタン押下
		/// </summary>
		/// <returns></returns>
		private void AdditionalPurchaseTicketInbound_Clicked()
		{
			var parentScreenId = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

			SetDtaScrSttAdditionalPurchaseTicket();
			SetAppLocalData("AdditionalPurchaseTicketInbound_Clicked");
			SetDtaRLInfoAdditionalPurchaseTicket();
			SetDtcIfdataOpeLogAdditionalPurchaseTicket(parentScreenId);

			navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS102.DateTimeChangePageViewModel>();
		}


		/// <summary>
		/// QRコード配信ボタン押下
		/// </summary>
		/// <returns></returns>
		private async Task QrCodeDistribute_Clicked()
		{
			// QR distribution takes no backup and runs no availability check, and it uses plain
			// modal navigation rather than the change-modal variant.
			var parentScreenId = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

			SetDtaScrSttQrCodeDistribute();
			SetDtcIfdataOpeLogQrCodeDistribute(parentScreenId);

			await navigationService.NavigateModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS601.QRDistributionPageViewModel>();
		}

		#endregion 論理メニューボタンイベント
	}
}
