/*
 * Holds the seat-guidance view model's display flags, screen data and commands, plus the outbound
 * (Soki) flow. InitializationProcessingSoki first checks the outbound vacancy result; if every
 * facility reads as full, it shows a return-to-home dialog, and otherwise it calls Web API 311
 * with a callback that raises a self event. Selecting a car frame keeps at most one Waku1
 * selected, can show a caution popup, then enables seat selection and shows the total. Seat
 * selection stores the outbound data and navigates to the seat map unless a transport-disruption
 * alert is shown. Cancel and change-condition replace the Soki data stores with fresh instances
 * before navigating.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Controls;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS106;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

/// <summary>
/// 座席案内画面ビューモデルクラス
/// </summary>
public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
	/// <summary>
	/// 座席管理に登録されているロザ情報の有無
	/// </summary>
	public bool RozaIsVisible { get; set; }

	/// <summary>
	/// 座席管理に登録されているハザ情報の有無
	/// </summary>
	public bool HazaIsVisible { get; set; }

	/// <summary>
	/// 座席管理に登録されているアザ情報の有無
	/// </summary>
	public bool AzaIsVisible { get; set; }

	/// <summary>
	/// 座席管理に登録されているフリー情報の有無
	/// </summary>
	public bool FreeIsVisible { get; set; }

	/// <summary>
	/// 内部データ（EntScreenData の実体）
	/// </summary>
	private EquipmentCommodityPageEntity _entScreenData;

	/// <summary>
	/// モデルクラス
	/// </summary>
	private EquipmentCommodityPageModel _modelInstance;

	/// <summary>
	/// 内部データ
	/// </summary>
	public EquipmentCommodityPageEntity EntScreenData
	{
		get => _entScreenData;
		set
		{
			_entScreenData = value;
			// Raised on every assignment, even of the same instance, so bound views re-read the
			// whole entity.
			OnPropertyChanged(nameof(EntScreenData));
		}
	}

	/// <summary>
	/// 空席照会が終わるまで計算を無効にするかどうか
	/// </summary>
	public bool CalculateChargeButton_IsEnabled { get; set; }

	/// <summary>
	/// 号車選択時のコマンド
	/// </summary>
	public ICommand WakuCommand { get; private set; }

	/// <summary>
	/// 運賃・料金計算時のコマンド
	/// </summary>
	public ICommand ShowCalculateCommand { get; private set; }

	/// <summary>
	/// 割引選択時のコマンド
	/// </summary>
	public ICommand ChoiceDiscountCommand { get; private set; }

	/// <summary>
	/// 割引BOXチェック対象
	/// </summary>
	private void CheckDiscount()
	{
		DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
		ItemsExTicket[]? fobExTickets = localDataStore.GetDataStore<DtaFOBItm>().Fobitm?.ExTickets;
		ItemsExTicket[]? frtExTickets = localDataStore.GetDataStore<DtaFRTItm>().Frtitm?.ExTickets;
		bool hasFOB = false;
		bool containsLeavingHoliday = false;
		bool hasFRT = false;
		bool containsReturningHoliday = false;
		// Checked only in SEAT mode with the SOKI round-trip class; in any other mode the method
		// returns without checking.
		if (dtaScrStt.OperationMode == EnumProccessor.EnumToString(eOperationMode.SEAT) && dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.SOKI))
		{
			// Proceeds only when no HcTrain route entry is unlatched and every HcTrain entry is
			// reserved; with no HcTrain entries at all, Count is 0 and All is true, so the check
			// still runs.
			if (_entity.RouteInformationAreaInfo.Where((RouteInformationAreaEntity x) => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain)).Where((RouteInformationAreaEntity x) => !x.LatchFlag)
				.Count() == 0 && _entity.RouteInformationAreaInfo.Where((RouteInformationAreaEntity x) => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain)).All((RouteInformationAreaEntity x) => x.ReservedFlag))
			{
				if (fobExTickets != null && fobExTickets.Length != 0)
				{
					foreach (ItemsExTicket exTicket in fobExTickets)
					{
						// Within one ticket KYOROU wins over LEAVING through the else-if, so a
						// ticket holding both sets only the KYOROU flag.
						List<string> ryoWariKbn = exTicket.ExFacilities.Select((ItemsExFacility x) => x.OtokyuSyoKbn).ToList();
						if (ryoWariKbn.Contains(EnumProccessor.EnumToString(eRyowari.KYOROU)))
						{
							hasFOB = true;
						}
						else if (ryoWariKbn.Contains(EnumProccessor.EnumToString(eRyowari.LEAVING)))
						{
							containsLeavingHoliday = true;
						}
					}
				}
				if (frtExTickets != null && frtExTickets.Length != 0)
				{
					foreach (ItemsExTicket exTicket in frtExTickets)
					{
						List<string> ryoWariKbn = exTicket.ExFacilities.Select((ItemsExFacility x) => x.OtokyuSyoKbn).ToList();
						if (ryoWariKbn.Contains(EnumProccessor.EnumToString(eRyowari.KYOROU)))
						{
							hasFRT = true;
						}
						else if (ryoWariKbn.Contains(EnumProccessor.EnumToString(eRyowari.LEAVING)))
						{
							containsReturningHoliday = true;
						}
					}
				}
				// Taken together, the three tests flag any case where a KYOROU ticket on either
				// side coexists with a LEAVING ticket on either side. Example: FOB has a KYOROU
				// ticket and FRT a LEAVING one, so hasFOB and containsReturningHoliday are both
				// true.
				bool result = false;
				if (hasFOB & containsReturningHoliday)
				{
					result = true;
				}
				if (hasFRT & containsLeavingHoliday)
				{
					result = true;
				}
				if ((hasFOB & containsLeavingHoliday) || (hasFRT & containsReturningHoliday))
				{
					result = true;
				}
				if (result)
				{
					// Thrown as a plain Exception, so callers must catch it to stop a
					// mixed-discount selection.
					throw new Exception("Can't select different holiday discounts");
				}
			}
		}
	}

	/// <summary>
	/// 列車商品情報共通処理(送回避し)ハンドラ
	/// </summary>
	private void CallBackTrainProductsInfoSokiProcessing()
	{
		// Passed to the model as the completion callback of CallWebApi311; it turns the API result
		// into a view-model self event.
		ViewModelSelfEvent(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO_SOKI);
	}

	/// <summary>
	/// 画面初期化処理共通(送り)
	/// </summary>
	private async Task InitializationProcessingSoki()
	{
		// When IsFullSeat returns true it has already shown the dialog, so the API call is
		// skipped.
		if (!(await IsFullSeat()))
		{
			_modelInstance.CallWebApi311(CallBackTrainProductsInfoSokiProcessing);
		}
	}

	/// <summary>
	/// 全席ケールがあるかどうか
	/// </summary>
	/// <returns>ダイアログのgetへ</returns>
	private async Task<bool> IsFullSeat()
	{
		DtaSokiVacRst obSokiVacRst = localDataStore.GetDataStore<DtaObSokiVacRst>().ObSokiVacRst;
		string comCode = string.Empty;
		// Reads only the first train and each facility's first vacant-seat entry. TrueForAll on an
		// empty facility list returns true, so that case also takes the full path.
		if (obSokiVacRst.TrainInfoArray[0].FacilityInfoArray.ToList().TrueForAll((FacilityInfoArray item) => item.VacantSeatInfoArray[0].VacantSeatStat == "3"))
		{
			if (localDataStore.GetDataStore<DtaScrStt>().BusinessKbn == "1")
			{
				comCode = "020115";
			}
			else
			{
				comCode = "020116";
			}
		}
		else
		{
			return false;
		}
		// Before the dialog, the transition parent is set, DtaSokiTrList is replaced with an empty
		// instance and an error code is recorded.
		SetDtaScrSttTransitionParentSoki();
		localDataStore.SetDataStore(new DtaSokiTrList());
		SetDtaScrSttErrorCode("8034");
		await AfteConfirmationReturnToHOMEDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore(comCode), base.MessageIdGeneratorCode(), BACK_TO_DSAJS105, PosID_DSAJS107_TO_DSAJS105);
		return true;
	}

	/// <summary>
	/// 割引対象情報を返却する（送回避し画面用）
	/// </summary>
	private List<SectionArray> GetDiscountTransferSoki()
	{
		DtaSokiItems sokiItems = localDataStore.GetDataStore<DtaSokiItems>();
		RyokinKukanArray ryokinKukanInfo = localDataStore.GetDataStore<DtaSokiTrList>().RyokinKukanArray[0];
		// Uses the first reservation whose OfukuKbn is the outbound constant; the result is null
		// if none exists, which makes the next check throw ArgumentNullException.
		List<NADtilSection> nADtilSections = localDataStore.GetDataStore<DtaNadtil>().Reservations?.FirstOrDefault((NADtilReservation? item) => item?.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND)?.Sections?.ToList();
		List<SectionArray> discountTargets = new List<SectionArray>();
		ArgumentNullException.ThrowIfNull(nADtilSections, "nADtilSections");
		foreach (NADtilSection nADtilSection in nADtilSections)
		{
			if (nADtilSection?.Facility == null)
			{
				continue;
			}
			foreach (SectionArray sokiSection in sokiItems.SectionArray)
			{
				// A section matches when its station codes equal the first RyokinKukanArray entry
				// and its facility, discount and plan codes equal the Soki section's; a null
				// KosituFutai compares as "00". A Soki section can be added more than once if
				// several sections match it.
				if (nADtilSection.JekiCd == ryokinKukanInfo.JekiCd && nADtilSection.KekiCd == ryokinKukanInfo.KekiCd && nADtilSection.Facility.SetsubiSbt == sokiSection.StrainInfo.SetsubiSbt && (nADtilSection.Facility.KosituFutai ?? "00") == sokiSection.StrainInfo.KosituFutai && nADtilSection.Facility.GcSkbt == sokiSection.StrainInfo.GcsKbt && nADtilSection.RyoukinWaribiki == sokiSection.StrainInfo.WbCode && nADtilSection.RyoukinKikakucd == sokiSection.StrainInfo.KkCode)
				{
					discountTargets.Add(sokiSection);
				}
			}
		}
		return discountTargets;
	}

	/// <summary>
	/// キャンセルボタン押下処理（送り処理）
	/// </summary>
	private void CancelButtonProccessSoki()
	{
		// Resets four stores, fewer than the change-condition path, which also clears the vacancy
		// condition and result stores.
		SetDtaScrSttTransitionParentSoki();
		localDataStore.SetDataStore(new DtaSokiTrList());
		localDataStore.SetDataStore(new DtaSokiItems());
		localDataStore.SetDataStore(new DtaObSokiTrList());
		localDataStore.SetDataStore(new DtaObSokiItems());
		navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
	}

	/// <summary>
	/// 条件変更（送回避し）
	/// </summary>
	private void ChangeConditionButtonClickedSoki()
	{
		SetDtaScrSttChangeConditionButtonClickedSoki();
		localDataStore.SetDataStore(new DtaSokiTrList());
		localDataStore.SetDataStore(new DtaSokiItems());
		localDataStore.SetDataStore(new DtaObSokiTrList());
		localDataStore.SetDataStore(new DtaObSokiItems());
		localDataStore.SetDataStore(new DtaSokiVacCond());
		localDataStore.SetDataStore(new DtaSokiVacRst());
		localDataStore.SetDataStore(new DtaObSokiVacCond());
		localDataStore.SetDataStore(new DtaObSokiVacRst());
		// In these two operation modes only the top modal is popped; otherwise it switches to tab
		// 2 and pops all modals to the root.
		if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" || localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
		{
			navigationService.PopModalAsync(true);
			return;
		}
		navigationService.TabPageMove(2);
		navigationService.PopToRootModalAsync();
	}

	/// <summary>
	/// 座席案内並び
	/// </summary>
	/// <param name="arg">選択された枠情報</param>
	private void FacilitySelectedSoki(RouteInformationAreaEntity.FacilityInfo.WakuInfo arg)
	{
		// Ignored when the frame is already selected, disabled, or a selection is in progress, or
		// when IsExecuteCommand rejects the call for the 0.5 interval.
		if (arg.IsSelected || !arg.WakuIsEnabled || IsSelectedFacilityFlg || !IsExecuteCommand("BtnWaku_OnClicked", 0.5))
		{
			return;
		}
		// Cleared only at the end of ProductSelectedCheckFailureSoki, after the adult-count check
		// passes.
		IsSelectedFacilityFlg = true;
		// Only the first route entry is used.
		RouteInformationAreaEntity entity = _entScreenData.RouteInformationAreaInfo[0];
		List<RouteInformationAreaEntity.FacilityInfo> entFacilityInfo = GetFacilityInfoList(entity);
		// Only each facility's Waku1 is considered. If none is selected, arg is selected;
		// otherwise the selected Waku1 is deselected first, so at most one Waku1 stays selected.
		if (entFacilityInfo.TrueForAll((RouteInformationAreaEntity.FacilityInfo item) => item?.Waku1?.IsSelected != true))
		{
			arg.IsSelected = true;
			GetSelectedIcon(arg);
			SetSelectedSeatStatus(entity);
		}
		else if (entFacilityInfo.Exists((RouteInformationAreaEntity.FacilityInfo item) => item?.Waku1?.IsSelected ?? false))
		{
			RouteInformationAreaEntity.FacilityInfo.WakuInfo selectedWaku = entFacilityInfo.Find((RouteInformationAreaEntity.FacilityInfo item) => item?.Waku1?.IsSelected ?? false).Waku1;
			selectedWaku.IsSelected = false;
			GetNotSelectIcon(selectedWaku);
			arg.IsSelected = true;
			GetSelectedIcon(arg);
			SetSelectedSeatStatus(entity);
		}
		// TC facilities with this GcSkbtComment show a caution popup whose OK callback continues
		// to ProductSelectedCheckFailureSoki; all others continue directly. PushAsync is not
		// awaited.
		if (arg.seShubetu == EnumProccessor.EnumToString(eFacilityType.TC) && arg.GcSkbtComment == "飲料・軽食なし")
		{
			PopUpAlertDlog dialog = new PopUpAlertDlog("ご注意事項", localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018038"), "OK", ProductSelectedCheckFailureSoki, ShowSystemAlertDialog);
			MopupService.Instance.PushAsync(dialog);
		}
		else
		{
			ProductSelectedCheckFailureSoki();
		}
	}

	/// <summary>
	/// 号車並びに押下時
	/// </summary>
	private void ProductSelectedCheckFailureSoki()
	{
		// Blocks when the adult count is zero, unless the first section's train class is UD; in
		// that case it records an error code, shows an alert and leaves the seat-selection buttons
		// unchanged.
		if (localDataStore.GetDataStore<DtaSokiVacCond>().AdultCnt == 0 && localDataStore.GetDataStore<DtaSokiItems>().SectionArray[0].StrainInfo.TrainSbt != EnumProccessor.EnumToString(eTrainKbn.UD))
		{
			SetDtaScrSttErrorCode("8018");
			string errorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018154");
			ShowDisplayAlert(errorMessage, null);
			return;
		}
		_entScreenData.IsVisiableBtnDisableSeatSelection = false;
		_entScreenData.IsVisiableBtnSeatSelection = true;
		ShowTotalAmount(_entScreenData);
		IsSelectedFacilityFlg = false;
	}

	/// <summary>
	/// 座席選択Click処理（送回避し画面）
	/// </summary>
	private async Task OnClickedbtnSeatSelectionSoki()
	{
		// The outbound stores, operation log and transition parent are written before the
		// disruption check, so they are already set whether or not navigation follows.
		SetDtaObSokiTrList();
		SetDtaObSokiItems();
		SetDtcIfdataOpeLogSoki();
		SetDtaScrSttTransitionParentSoki();
		if (!(await DisplayAlertYusoShogaiSoki()))
		{
			await navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
		}
	}

	/// <summary>
	/// 運休情報チェック（送回避し画面）
	/// </summary>
	/// <returns>ダイアログのget</returns>
	private async Task<bool> DisplayAlertYusoShogaiSoki()
	{
		// Checks only the first train's YusoStatus. Once it reports a disruption, the two branches
		// below cover every time comparison, so the method returns true.
		if (Functions.IsYusoSyogai(localDataStore.GetDataStore<DtaObSokiVacRst>().ObSokiVacRst.TrainInfoArray[0].YusoStatus))
		{
			RosenInfo sokiRosenInfo = localDataStore.GetDataStore<DtaSokiItems>().RosenInfo;
			// Built from the boarding date and departure hour and minute, with seconds fixed at 0,
			// then compared with the business date to choose the message.
			DateTime selectTrainTime = new DateTime(sokiRosenInfo.JoshaYy, sokiRosenInfo.JoshaMm, sokiRosenInfo.JoshaDd, sokiRosenInfo.DeparttHh, sokiRosenInfo.DeparttMm, 0);
			DateTime businessDate = Functions.StringToDateTime(Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()));
			if (selectTrainTime >= businessDate)
			{
				await Alert_YusoShogaiMode("020111");
				return true;
			}
			if (selectTrainTime < businessDate)
			{
				await Alert_YusoShogaiMode("020107");
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 割引商品を返却する
	/// </summary>
	/// <param name="strainInfo">座席配列</param>
	/// <returns>割引商品</returns>
	private string GetDiscountProduct(StrainInfo strainInfo)
	{
		// Returns null when no Kiwaridisp row matches; an uncovered TrainSbt gives an empty
		// Kiwarikbn to match against.
		return localDataBase.GetDataTable<Kiwaridisp>().Find((Kiwaridisp item) => item.Kiwarikbn == GetKiwariKbn(strainInfo.TrainSbt) && item.Kikakucd == strainInfo.KkCode)?.Kiwaridispshortname;
	}

	/// <summary>
	/// 施設割引区分取得
	/// </summary>
	/// <param name="trainSbt">列車商品区分</param>
	/// <returns>施設割引区分</returns>
	private static string GetKiwariKbn(string trainSbt)
	{
		// Maps "1" to "5" and "2" to "6"; any other value logs the value and returns an empty
		// string.
		string kiwariKbn = string.Empty;
		switch (trainSbt)
		{
		case "1":
			kiwariKbn = "5";
			break;
		case "2":
			kiwariKbn = "6";
			break;
		default:
			ConsoleLog.WriteLine("TrainSbt not covered is " + trainSbt);
			break;
		}
		return kiwariKbn;
	}

	/// <summary>
	/// 座席状態の取得
	/// </summary>
	/// <param name="strainInfo">座席配列</param>
	/// <returns>座席状態</returns>
	private string GetVacancySeatStatus(StrainInfo strainInfo)
	{
		// Searches the first train of the outbound vacancy result and matches on five facility
		// attributes.
		FacilityInfoArray[] facilityInfoArray = localDataStore.GetDataStore<DtaObSokiVacRst>().ObSokiVacRst.TrainInfoArray[0].FacilityInfoArray;
		foreach (FacilityInfoArray item in facilityInfoArray)
		{
			if (item.SetsubiSbt == strainInfo.SetsubiSbt && item.KosituFutai == strainInfo.KosituFutai && item.GranClasssKbt == strainInfo.GcsKbt && item.Kinkitu == strainInfo.Kinkitu && item.GoshaSkbt == strainInfo.GoshaSkbt)
			{
				// Returns the status of the first match's first vacant-seat entry; when nothing
				// matches, the method returns an empty string.
				return item.VacantSeatInfoArray[0].VacantSeatStat;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// 画面情報の施設派生情報を取得する
	/// </summary>
	/// <param name="routeEntity">座席案内画面情報エンティティ</param>
	/// <returns>座席案内区間情報エンティティ</returns>
	private static List<RouteInformationAreaEntity.FacilityInfo> GetFacilityInfoList(RouteInformationAreaEntity routeEntity)
	{
		// Each FACILITY_LIST name must be a property of RouteInformationAreaEntity; GetProperty
		// returns null for an unknown name, and the null-forgiving access then throws.
		List<RouteInformationAreaEntity.FacilityInfo> facilitiesInfoList = new List<RouteInformationAreaEntity.FacilityInfo>();
		foreach (string facility in FACILITY_LIST)
		{
			// Null values and properties of other types are skipped, and the list keeps the order
			// of FACILITY_LIST.
			if (typeof(RouteInformationAreaEntity).GetProperty(facility)!.GetValue(routeEntity) is RouteInformationAreaEntity.FacilityInfo facilityInfo)
			{
				facilitiesInfoList.Add(facilityInfo);
			}
		}
		return facilitiesInfoList;
	}
}
