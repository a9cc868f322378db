/*
 * Handles the user actions of the equipment and commodity screen and keeps the shared local data
 * store in step with them. Facility fare slots are read by reflection from properties Waku1 to
 * WakuMAX_WAKU, then selected, cleared, or built from past fare data when none matches. Discount
 * taps work like radio buttons and may push a notice popup and refresh the bottom area. Back,
 * change-condition and stop actions reset named stores, and selection history is written to or
 * cleared from one of six store pairs chosen by OrderHope and RoundTripKbn in DtaScrStt.
 */
using CommunityToolkit.Maui.Core.Extensions;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS110;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.ApplicationModel;
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static ZALTETOR.SPApp.MOBILE.Common.PopUp.PopUpAlertDlog;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
	/// <summary>
	/// 設備・商品画面ViewModel
	/// </summary>
	public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
	{
		#region publicメソッド
		/// <summary>
		/// Marks the slot matching the reserved section's fare code, or builds one. Existing slots
		/// are tried first, and the first slot whose KikakuCode equals RyoukinKikakucd wins.
		/// Otherwise the method filters past fare rows by facility kind, fare code and incidental
		/// flag. Two or more rows throw WAKU_MULTIPLE_RECORDS_DETECTED, zero rows throw
		/// WAKU_COULD_NOT_CREATED, and exactly one row becomes a new selected slot.
		/// </summary>
		private void SelectReservedFacilityWaku(PHRsltSection aPHRsltSection, QRRouteInformationAreaEntity.FacilityInfo aFacilityInfo, NADtilSection aNADtilSection, string aFacType, bool isOfficeSeat, QREquipmentCommodityPageEntity aEntity)
		{
			string seShubetu = aNADtilSection.Facility.SetsubiSbt;
			#region 最優先
			for (int i = 1; i <= MAX_WAKU; i++)
			{
				// Reads the slot by property name, so i = 2 reads Waku2. Every property from Waku1
				// to WakuMAX_WAKU must exist, because GetProperty returns null for a missing name
				// and GetValue would then throw.
				var waku = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(aFacilityInfo);
				if (waku == null) continue;
				if (waku.KikakuCode != aNADtilSection.RyoukinKikakucd) continue;
				waku.IsSelected = true;
				// ChoiceOtoKyuKbn is overwritten only for the two discount kinds; any other kind
				// leaves the entity's previous value as it was.
				if (waku.OtoKyuKbn == eRyowari.WARIBIKI1 || waku.OtoKyuKbn == eRyowari.WARIBIKI2)
					aEntity.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(waku.OtoKyuKbn);
				// Stops at the first match, so later slots with the same fare code keep whatever
				// IsSelected value they already had.
				return;
			}
			#endregion
			ConsoleLog.WriteLine("Not=SelectReservedFacilityWaku");

			#region 過去データ参照
			//該当する区間を探す
			ItemsSection dtaItemsSection = InnerData.sections.Where(x => x.RosenNo == aPHRsltSection.SectionNumber).FirstOrDefault(section => section.RosenNo == aPHRsltSection.SectionNumber);
			//該当する切符を探す
			ItemsExTicket dtaItemsExTicket = InnerData.tickets.Where(x => x.RosenB == dtaItemsSection.RosenNo && x.RosennE == dtaItemsSection.RosenNo)
				.FirstOrDefault(ticket => ticket.RosenB == dtaItemsSection.RosenNo && ticket.RosennE == dtaItemsSection.RosenNo);

			//切符を探す
			List<QRRyokinWaribikiDataType> kiwaridatas = GetKiwariDataTableNotLatch(dtaItemsExTicket, isOfficeSeat)
				.Where(item => item.SeSyubetu1 == seShubetu && item.Kikakucd == aNADtilSection.RyoukinKikakucd && aNADtilSection.Facility.KosituFutai == item.Incidental).ToList();
			// A single unambiguous fare row is required to build the slot.
			if (kiwaridatas.Count() > 1) throw new FacilityException(FacilityException.WAKU_MULTIPLE_RECORDS_DETECTED);

			if (kiwaridatas.Count() != 0)
			{
				QRRouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo;
				// The office-seat flag picks the slot builder; both builders get the single row,
				// the full list, the facility kind, the current ReservationKbn and the facility.
				if (isOfficeSeat)
				{
					wakuInfo = CreateFacilityWakuAreaOfficeSeat(kiwaridatas.FirstOrDefault(), kiwaridatas, aFacType, localDataStore.GetDataStore<DtaScrStt>().ReservationKbn, aFacilityInfo);

				}
				else
				{
					wakuInfo = CreateFacilityWakuArea(kiwaridatas.FirstOrDefault(), kiwaridatas, aFacType, localDataStore.GetDataStore<DtaScrStt>().ReservationKbn, aFacilityInfo);
				}
				wakuInfo.IsSelected = true;
				if (wakuInfo.OtoKyuKbn == eRyowari.WARIBIKI1 || wakuInfo.OtoKyuKbn == eRyowari.WARIBIKI2)
					aEntity.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(wakuInfo.OtoKyuKbn);

				// The new slot is attached only after it has been marked selected and its discount
				// kind copied.
				AddWaku(aFacilityInfo, wakuInfo);
				return;
			}
			#endregion
			ConsoleLog.WriteLine("Error=SelectReservedFacilityWaku");
			throw new FacilityException(FacilityException.WAKU_COULD_NOT_CREATED);
		}

		/// <summary>
		/// 選択解除された設備情報を処理する
		/// </summary>
		/// <param name="facilityInfo">設備情報</param>
		private void OperationUnselectedFacility(QRRouteInformationAreaEntity.FacilityInfo facilityInfo)
		{
			// A null facility leaves everything unchanged.
			if (facilityInfo == null) { return; }
			// Clears IsSelected on every present slot; absent slots are skipped.
			for (int i = 1; i <= MAX_WAKU; i++)
			{
				var waku = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(facilityInfo);
				if (waku != null)
				{
					waku.IsSelected = false;
				}
			}
		}

		/// <summary>
		/// 戻るボタンタップ処理
		/// </summary>
		public void CancelButtonProccess()
		{
			// Navigates back first, then replaces the train list and item stores with fresh
			// instances. Finally it clears the leg history chosen by OrderHope and RoundTripKbn.
			PushBackButton();
			localDataStore.SetDataStore(new DtaTRList());
			localDataStore.SetDataStore(new DtaItems());
			SeatSelectionCleanHistory();
		}

		/// <summary>
		/// 条件を変えるボタンタップ時処理
		/// </summary>
		public void ChangeConditionButtonClicked()
		{
			// Screen state is flagged before the data stores are cleared.
			SetDtaScrSttChangeConditionButtonClicked();
			DataStoreClear();
		}

		/// <summary>
		/// 指定見合わせボタン押下
		/// </summary>
		public void StopSpecifyingClicked()
		{
			// Resets the result, train list and item stores before the leg-specific reset below.
			localDataStore.SetDataStore(new DtaPHRslt());
			localDataStore.SetDataStore(new DtaTRList());
			localDataStore.SetDataStore(new DtaItems());

			DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
			// Round-trip kind "3" with an order of 1, 2 or 3 resets that leg's round-trip item store.
			// Any other order value leaves the leg stores untouched.
			if (dtaScrStt.RoundTripKbn == "3" && !string.IsNullOrEmpty(dtaScrStt.OrderHope))
			{
				if (dtaScrStt.OrderHope == "1")
				{
					localDataStore.SetDataStore(new DtaFRTItm());
					localDataStore.SetDataStore(new DtaFRTItm());
				}
				else if (dtaScrStt.OrderHope == "2")
				{
					localDataStore.SetDataStore(new DtaSRTItm());
					localDataStore.SetDataStore(new DtaSRTItm());
				}
				else if (dtaScrStt.OrderHope == "3")
				{
					localDataStore.SetDataStore(new DtaTRTItm());
					localDataStore.SetDataStore(new DtaTRTItm());
				}
			}

			// The operation is logged before the screen state records the stop.
			SetDtcIfdataOpeLog(BTN_EVENT_HOPE_NO_CANCEL);
			SetDtaScrSttStopSpecifyingClicked();
		}

		/// <summary>
		/// 公開システム用の次の画面IDを取得
		/// </summary>
		public void GetNextScreenIDSeatSelection()
		{
			// A ReservationKbn of "0" opens the seat map and "1" opens the seat type selection;
			// any other value navigates nowhere. The navigation tasks are not awaited.
			var reservationKbn = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;
			if (reservationKbn == "0")
			{
				navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
			}
			else if (reservationKbn == "1")
			{
				navigationService.NavigateChangeModalViewAsync<SeatTypeSelectionPageViewModel>();
			}
		}

		/// <summary>
		/// 概算計算ボタン押下処理
		/// </summary>
		public void BtnShowCalculate()
		{
			// The activity indicator is shown before the selected facilities are gathered and the
			// web call starts; the call receives the processing callback.
			_modelInstance.DoShowPopUpActivityIndicator();
			GetSelectedFacility();
			SetDtcIfdataOpeLog(BTN_EVENT_CALCULATE);
			_modelInstance.CallWebApi301Calculate(CallBackTrainProductsInfo2Processing);
		}

		/// <summary>
		/// Applies a tap on a discount item, looking only at sections whose StrainSkbt is "1". In
		/// the tapped item's section, other items are unchecked and the tapped one is checked
		/// unless a choice test rejects it. For example, with B checked and A tapped, isSelected is
		/// true; if DiscountChoiceTestTwo returns false, A ends up checked and B unchecked.
		/// </summary>
		public void IscheckedDiscount(VacantSeatDataType vacantSeat)
		{
			#region 値の判定処理
			var reservedSeatSections = EntScreenData.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1");
			foreach (var sec in reservedSeatSections)
			{
				if (sec.Discounts != null)
				{
					// This is computed once, before the loop, so checks changed inside the loop do
					// not affect which test runs.
					bool isSelected = sec.Discounts.ViewDisCountBindingContext.Where(x => x.CheckFlag == true).Count() != 0;
					foreach (var item in sec.Discounts.ViewDisCountBindingContext)
					{
						if (item == vacantSeat)
						{
							if (!isSelected)
							{
								// A rejected first choice returns at once, skipping the notice
								// popup and the bottom-area refresh.
								if (DiscountChoiceTestOne(vacantSeat, sec))
								{
									IsSelectedDiscountFlg = false;
									return;
								}
								item.CheckFlag = true;
							}
							else
							{
								if (DiscountChoiceTestTwo(vacantSeat, sec))
								{
									IsSelectedDiscountFlg = false;
									// A rejected change also unchecks every discount of the first
									// latched section that has discounts, and then exits without
									// the notice or refresh.
									var latchResult = reservedSeatSections.Where(sec => sec.LatchFlag && sec.Discounts != null).FirstOrDefault()?.Discounts;
									if (latchResult == null) { return; }
									var discounts = latchResult.ViewDisCountBindingContext;
									if (discounts == null) { return; }
									discounts.ForEach(radio => radio.CheckFlag = false);

									return;
								}
								item.CheckFlag = true;
							}
						}
						else
						{
							item.CheckFlag = false;
						}
					}
				}
			}
			#endregion
			#region ロジック
			string commentMessage = string.Empty;
			// The notice comment is loaded when the tapped item's KiwariKubun is "10" or when
			// either discount rate list is non-null.
			if (vacantSeat.KiwariKubun == "10"
				|| _discountRateInfoList != null
				|| _discountRateInfoReturnList != null)
			{
				commentMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018037");
			}

			//コメントが存在するなら
			if (commentMessage != string.Empty)
			{
				//注意事項ダイアログ表示
				PopUpAlertDlog dialog = new PopUpAlertDlog(
					"ご注意事項",
					commentMessage,
					"OK",
					null,
					ShowSystemAlertDialog);
				// The popup push is not awaited, so the bottom-area check below runs straight
				// away.
				MopupService.Instance.PushAsync(dialog);
			}

			// The bottom area is refreshed and enabled only when every filtered section is
			// selected; an empty set compares 0 with 0 and also refreshes.
			if (reservedSeatSections.Where(item => item.RosenIsSelected).Count() == reservedSeatSections.Count())
			{
				SetBottomArea(EntScreenData);
				EnableBottomButton(EntScreenData, true);
			}
			//クリック判定
			IsSelectedDiscountFlg = false;
			#endregion
		}

		/// <summary>
		/// 座席選択履歴クリア処理
		/// </summary>
		public void SeatSelectionCleanHistory()
		{
			// Clears the history pair of the current leg by writing fresh instances into the
			// store.
			DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
			#region 片道・往復
			// A null or empty OrderHope is handled like "1". RoundTripKbn "3" picks the RT pair
			// and any other value the OB pair. An OrderHope outside "1" to "3" clears nothing.
			if (string.IsNullOrEmpty(dtaScrStt.OrderHope)
				|| dtaScrStt.OrderHope == "1")
			{
				if (dtaScrStt.RoundTripKbn != "3")
				{
					localDataStore.SetDataStore(new DtaFOBTlt());
					localDataStore.SetDataStore(new DtaFOBItm());
				}
				else if (dtaScrStt.RoundTripKbn == "3")
				{
					localDataStore.SetDataStore(new DtaFRTTlt());
					localDataStore.SetDataStore(new DtaFRTItm());
				}
			}
			else if (dtaScrStt.OrderHope == "2")
			{
				if (dtaScrStt.RoundTripKbn != "3")
				{
					localDataStore.SetDataStore(new DtaSOBTlt());
					localDataStore.SetDataStore(new DtaSOBItm());
				}
				else if (dtaScrStt.RoundTripKbn == "3")
				{
					localDataStore.SetDataStore(new DtaSRTTlt());
					localDataStore.SetDataStore(new DtaSRTItm());
				}
			}
			else if (dtaScrStt.OrderHope == "3")
			{
				if (dtaScrStt.RoundTripKbn != "3")
				{
					localDataStore.SetDataStore(new DtaTOBTlt());
					localDataStore.SetDataStore(new DtaTOBItm());
				}
				else if (dtaScrStt.RoundTripKbn == "3")
				{
					localDataStore.SetDataStore(new DtaTRTTlt());
					localDataStore.SetDataStore(new DtaTRTItm());
				}
			}
			#endregion
		}

		/// <summary>
		/// 座席選択更新処理
		/// </summary>
		public void SeatSelectionUpdateHistory()
		{
			DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
			// The deep copy keeps later edits from touching the train list in the store.
			DtaTRList trainList = localDataStore.GetDataStore<DtaTRList>().DeepCopy<DtaTRList>();
			DtaItems historyItems = new DtaItems();
			// A null or zero STrainCnt, or the ticket-only flag, selects ticket-only items;
			// otherwise the full item set is built.
			if (trainList.STrainCnt == null || trainList.STrainCnt == 0 || localDataStore.GetDataStore<DtaPHCond>().TicketOnlyFlg)
			{
				historyItems = SetDtaItemTicketOnly().DeepCopy<DtaItems>();
			}
			else
			{
				historyItems = SetDtaItems().DeepCopy<DtaItems>();
			}

			#region 片道・往復
			// OrderHope is routed as in SeatSelectionCleanHistory: null, empty or "1" to the first
			// leg, "2" to the second and "3" to the third. Any other value stores nothing.
			if (dtaScrStt.OrderHope == null
				|| dtaScrStt.OrderHope == string.Empty
				|| dtaScrStt.OrderHope == "1")
			{
				if (dtaScrStt.RoundTripKbn != "3")
				{
					// Each branch stores a fresh title object, reads it back, fills its train list
					// with SetDtaTRList and stores it again. The item store is then filled the
					// same way with historyItems.
					localDataStore.SetDataStore(new DtaFOBTlt());
					DtaFOBTlt tltTemp = localDataStore.GetDataStore<DtaFOBTlt>();
					tltTemp.Fobtlt = new DtaTRList();
					tltTemp.Fobtlt = SetDtaTRList(tltTemp.Fobtlt);
					localDataStore.SetDataStore(tltTemp);

					localDataStore.SetDataStore(new DtaFOBItm());
					DtaFOBItm itmTemp = localDataStore.GetDataStore<DtaFOBItm>();
					// Every branch stores the same deep-copied historyItems built above.
					itmTemp.Fobitm = historyItems;
					localDataStore.SetDataStore(itmTemp);
				}
				else if (dtaScrStt.RoundTripKbn == "3")
				{
					localDataStore.SetDataStore(new DtaFRTTlt());
					DtaFRTTlt tltTemp = localDataStore.GetDataStore<DtaFRTTlt>();
					tltTemp.Frttlt = new DtaTRList();
					tltTemp.Frttlt = SetDtaTRList(tltTemp.Frttlt);
					localDataStore.SetDataStore(tltTemp);

					localDataStore.SetDataStore(new DtaFRTItm());
					DtaFRTItm itmTemp = localDataStore.GetDataStore<DtaFRTItm>();
					itmTemp.Frtitm = historyItems;
					localDataStore.SetDataStore(itmTemp);
				}
			}
			else if (dtaScrStt.OrderHope == "2")
			{
				if (dtaScrStt.RoundTripKbn != "3")
				{
					localDataStore.SetDataStore(new DtaSOBTlt());
					DtaSOBTlt tltTemp = localDataStore.GetDataStore<DtaSOBTlt>();
					tltTemp.Sobtlt = new DtaTRList();
					tltTemp.Sobtlt = SetDtaTRList(tltTemp.Sobtlt);
					localDataStore.SetDataStore(tltTemp);

					localDataStore.SetDataStore(new DtaSOBItm());
					DtaSOBItm itmTemp = localDataStore.GetDataStore<DtaSOBItm>();
					itmTemp.Sobitm = historyItems;
					localDataStore.SetDataStore(itmTemp);
				}
				else if (dtaScrStt.RoundTripKbn == "3")
				{
					localDataStore.SetDataStore(new DtaSRTTlt());
					DtaSRTTlt tltTemp = localDataStore.GetDataStore<DtaSRTTlt>();
					tltTemp.Srttlt = new DtaTRList();
					tltTemp.Srttlt = SetDtaTRList(tltTemp.Srttlt);
					localDataStore.SetDataStore(tltTemp);

					localDataStore.SetDataStore(new DtaSRTItm());
					DtaSRTItm itmTemp = localDataStore.GetDataStore<DtaSRTItm>();
					itmTemp.Srtitm = historyItems;
					localDataStore.SetDataStore(itmTemp);
				}
			}
			else if (dtaScrStt.OrderHope == "3")
			{
				if (dtaScrStt.RoundTripKbn != "3")
				{
					localDataStore.SetDataStore(new DtaTOBTlt());
					DtaTOBTlt tltTemp = localDataStore.GetDataStore<DtaTOBTlt>();
					tltTemp.Tobtlt = new DtaTRList();
					tltTemp.Tobtlt = SetDtaTRList(tltTemp.Tobtlt);
					localDataStore.SetDataStore(tltTemp);

					localDataStore.SetDataStore(new DtaTOBItm());
					DtaTOBItm itmTemp = localDataStore.GetDataStore<DtaTOBItm>();
					itmTemp.Tobitm = historyItems;
					localDataStore.SetDataStore(itmTemp);
				}
				else if (dtaScrStt.RoundTripKbn == "3")
				{
					localDataStore.SetDataStore(new DtaTRTTlt());
					DtaTRTTlt tltTemp = localDataStore.GetDataStore<DtaTRTTlt>();
					tltTemp.Trttlt = new DtaTRList();
					tltTemp.Trttlt = SetDtaTRList(tltTemp.Trttlt);
					localDataStore.SetDataStore(tltTemp);

					localDataStore.SetDataStore(new DtaTRTItm());
					DtaTRTItm itmTemp = localDataStore.GetDataStore<DtaTRTItm>();
					itmTemp.Trtitm = historyItems;
					localDataStore.SetDataStore(itmTemp);
				}
			}
			#endregion
		}
		#endregion

		#region 内部処理
		/// <summary>
		/// 戻るボタンが押せるか判定処理
		/// </summary>
		/// <returns></returns>
		private bool JudgeBack()
		{
			// Returns true when the parent screen is neither DSAJS105 nor DSAJS106. It also
			// returns true when the parent is DSAJS105, ReservationKbn is not "1", RoundTripKbn is
			// "2", and DtaFOBItm and its Fobitm are present. For example, a parent of DSAJS106
			// always yields false.
			if ((localDataStore.GetDataStore<DtaScrStt>().TransitionParent != "DSAJS105" && localDataStore.GetDataStore<DtaScrStt>().TransitionParent != "DSAJS106")
				|| (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn != "1"
				&& localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS105"
				&& localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2"
				&& localDataStore.GetDataStore<DtaFOBItm>() != null
				&& localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 公開システム：概算計算実施情報取得処理(201-IF-001)タイムアウト時の切符購入停止・エラー画面表示処理を行います
		/// </summary>
		/// <returns></returns>
		private async Task CallBackShowCalculate2()
		{
			//商品概算額割引パターンの呼出し  
			ShowDiscountProductView(_entScreenData, eCalExeResultKbn.NOT_COSTED);
			//区間エリアの作成
			CreateRosenArea();
			//クリック判定
			IsSelectedCalculationFlg = false;
			// The indicator is closed last, after the discount view and route area are rebuilt and
			// the click flag is cleared.
			_modelInstance.DoClosePopUpActivityIndicator();
			// The one-millisecond delay only gives the async method something to await.
			await Task.Delay(1);
		}

		private async Task CallBackMobileppNoAvailableProcessing()
		{
			// The IF data store is reset before communication starts for API "AI-007", whose
			// result goes to CallBackUrlEncryptionProcessing.
			localDataStore.SetDataStore(new DtcIfdata());
			base.ScreenUpDateStartCommunication(_modelInstance, new() { Constant.WebApiIdCollection["AI-007"] }, CallBackUrlEncryptionProcessing);
			await Task.Delay(1);
		}

		#endregion
	}
}
