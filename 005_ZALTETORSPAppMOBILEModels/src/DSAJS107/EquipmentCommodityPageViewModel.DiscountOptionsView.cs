/*
 * Builds the vertical list of discount-product views for one route area and decides which products
 * can be chosen. It first derives one screen-wide isNotAvailable flag from the stored DtaScrStt
 * state. It then walks showData and sets each item's IsCheckedEnabled, IsDiscountVisible and
 * CheckFlag from the reservation, the operation mode and membership in inKikaku. If exactly one
 * visible product remains, it is auto-selected and may switch on the amount grid and bottom
 * buttons of the shared _entity. Finally each item is wrapped in a templated view, and an
 * all-disabled error event may be raised.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
	/// <summary>
	/// Changes the items of showData in place and may set aEntity.ChoiceOtoKyuKbn; the returned
	/// StackLayout has one view per item, in showData order, hidden items included.
	/// </summary>
	public View ViewDisCount(List<VacantSeatDataType> showData, RouteInformationAreaEntity rosenArea, EquipmentCommodityPageEntity aEntity)
	{
		// Counts items that stay enabled with VacantSeat false while checkResult is 1; a final
		// count of zero raises ERROR_ALL_PRODUCTS_DISABLE.
		var countChecked = 0;
		var stackLayout = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			VerticalOptions = LayoutOptions.Start,
			Spacing = 10
		};
		// 0 means no restriction, 1 keeps only codes in inKikaku selectable, and 2 disables codes
		// in inKikaku. It is declared outside the loop, so an item whose own check sets nothing
		// keeps the previous item's value, and the last value drives the final error check.
		int checkResult = 0;
		var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
		bool isNotAvailable = false;
		// Outside 講座保持, the flag is set when a 社員/他業界 selection has select infos for another
		// OrderHope, or when the ticket discount is 社員/他業界.
		if (dtaScrStt.RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.講座保持))
		{
			if ((dtaScrStt.SelectOtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.社員) || dtaScrStt.SelectOtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.他業界))
				&& dtaScrStt.OtokyuSyoKbnSelectInfos != null && dtaScrStt.OtokyuSyoKbnSelectInfos.Where(hope => hope.OrderHope != dtaScrStt.OrderHope).Count() != 0)
			{
				isNotAvailable = true;
			}
			else if (dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.社員) || dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.他業界))
				isNotAvailable = true;
		}
		else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.講座保持))
		{
			// An empty OrderHope is treated as 片道. Each OrderHope branch checks its own store
			// (FOB, SOB or TOB) in the same three steps.
			if (string.IsNullOrEmpty(dtaScrStt.OrderHope) || dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.片道))
			{
				if (dtaScrStt.OtokyuSyoKbnSelectInfos != null && dtaScrStt.OtokyuSyoKbnSelectInfos.Where(hope => hope.OrderHope != EnumProccessor.EnumToString(eDesireOrder.片道)).Count() != 0)
				{
					isNotAvailable = true;
				}
				else if (dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.社員) || dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.他業界))
					isNotAvailable = true;
				else if (localDataStore.GetDataStore<DtaFOBItm>()?.Fobitm?.ExTickets != null)
					isNotAvailable = !string.IsNullOrEmpty(SearchOtokyu(localDataStore.GetDataStore<DtaFOBItm>().Fobitm));
			}
			else if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.往復))
			{
				if (dtaScrStt.OtokyuSyoKbnSelectInfos != null && dtaScrStt.OtokyuSyoKbnSelectInfos.Where(hope => hope.OrderHope != EnumProccessor.EnumToString(eDesireOrder.往復)).Count() != 0)
				{
					isNotAvailable = true;
				}
				else if (dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.社員) || dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.他業界))
					isNotAvailable = true;
				else if (localDataStore.GetDataStore<DtaSOBItm>()?.Sobitm?.ExTickets != null)
					isNotAvailable = !string.IsNullOrEmpty(SearchOtokyu(localDataStore.GetDataStore<DtaSOBItm>().Sobitm));
			}
			else if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.往復_ぐーるチャレンジ))
			{
				if (dtaScrStt.OtokyuSyoKbnSelectInfos != null && dtaScrStt.OtokyuSyoKbnSelectInfos.Where(hope => hope.OrderHope != EnumProccessor.EnumToString(eDesireOrder.往復_ぐーるチャレンジ)).Count() != 0)
				{
					isNotAvailable = true;
				}
				else if (dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.社員) || dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.他業界))
					isNotAvailable = true;
				else if (localDataStore.GetDataStore<DtaTOBItm>()?.Tobitm?.ExTickets != null)
					isNotAvailable = !string.IsNullOrEmpty(SearchOtokyu(localDataStore.GetDataStore<DtaTOBItm>().Tobitm));
			}
		}
		foreach (var item in showData)
		{
			if (isNotAvailable)
			{
				// Only 社員/他業界 products are restricted here, and only those whose kbn differs from
				// the one already selected; the selected kbn itself stays usable.
				if (item.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.他業界) || item.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.社員))
				{
					// 乗車券割引：指定列車　⇒　ボタン押下不活性
					if (!string.IsNullOrEmpty(dtaScrStt.SelectOtokyuSyoKbn) && item.OtokyuSyoKbn != dtaScrStt.SelectOtokyuSyoKbn)
					{
						item.IsCheckedEnabled = false;
						item.IsDiscountVisible = true;

					}
					else if (!string.IsNullOrEmpty(dtaScrStt.SelectTicketDiscountKbn) && item.OtokyuSyoKbn != dtaScrStt.SelectTicketDiscountKbn)
					{
						item.IsCheckedEnabled = false;
						item.IsDiscountVisible = true;
					}
				}
			}
			// This runs after the isNotAvailable step, so the reserved product is re-enabled even
			// if that step disabled it; later mode checks can still disable it again.
			if (rosenArea.ReservedFlag)
			{
				if (rosenArea.ReservedKikakuCode == item.KikakuCode)
				{
					item.CheckFlag = true;
					item.IsCheckedEnabled = true;
					if (item.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.社員) || item.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.他業界))
					{
						aEntity.ChoiceOtoKyuKbn = item.OtokyuSyoKbn;
					}
				}
				else
				{
					item.IsCheckedEnabled = false;
					item.IsDiscountVisible = true;
				}
			}

			// In 申請管理_訂正 mode, unless the screen was reached from DSAJS105, スペシャルプレミアムかんとーパス
			// products are always locked.
			if (EnumProccessor.GetEnumType<eOperationMode>(localDataStore.GetDataStore<DtaScrStt>().OperationMode) == eOperationMode.申請管理_訂正
				&& localDataStore.GetDataStore<DtaScrStt>().TransitionParent != "DSAJS105"
				&& EnumProccessor.GetEnumType<Category>(item.KiwariKubun) == Category.スペシャルプレミアムかんとーパス)
			{
				item.IsCheckedEnabled = false;
				item.IsDiscountVisible = true;
			}

			var roundTripKbn = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;
			// In 変更 mode the restriction comes from the outbound (往路) reservation's section that
			// matches this item's stations; if no section matches, checkResult is left unchanged.
			if (EnumProccessor.GetEnumType<eOperationMode>(localDataStore.GetDataStore<DtaScrStt>().OperationMode) == eOperationMode.変更)
			{
				if (localDataStore.GetDataStore<DtaNadtil>() != null && localDataStore.GetDataStore<DtaNadtil>().Reservations != null && localDataStore.GetDataStore<DtaNadtil>().Reservations.Count() != 0)
				{
					var outboundReservation = localDataStore.GetDataStore<DtaNadtil>().Reservations.ToList().Where(x => x.OfukuKbn == EnumProccessor.EnumToString(eRoundTripType.往路)).FirstOrDefault();
					if (outboundReservation != null)
					{
						var section = GetNADtilSection(item.EndSection.KEkiCd, item.Section.JEkkiCd, outboundReservation);
						if (section != null && inKikaku.Contains(section.RyoukinKikakucd))
						{
							checkResult = 1;
						}
						else if (section != null && !inKikaku.Contains(section.RyoukinKikakucd))
						{
							checkResult = 2;
						}
					}
				}
			}
			else if (roundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.講座保持))
			{
				// Here the restriction depends only on stored data, not on the item, so every item
				// gets the same checkResult.
				ItemsExTicket[] exTickets = null;
				var orderHope = localDataStore.GetDataStore<DtaScrStt>().OrderHope;

				if (string.IsNullOrEmpty(orderHope) || EnumProccessor.GetEnumType<eDesireOrder>(orderHope) == eDesireOrder.片道)
				{
					if (localDataStore.GetDataStore<DtaFOBItm>() != null && localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null && localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets != null)
					{
						exTickets = localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets;
					}
				}
				else if (EnumProccessor.GetEnumType<eDesireOrder>(orderHope) == eDesireOrder.往復)
				{
					if (localDataStore.GetDataStore<DtaSOBItm>() != null && localDataStore.GetDataStore<DtaSOBItm>().Sobitm != null && localDataStore.GetDataStore<DtaSOBItm>().Sobitm.ExTickets != null)
					{
						exTickets = localDataStore.GetDataStore<DtaSOBItm>().Sobitm.ExTickets;
					}
				}
				else if (EnumProccessor.GetEnumType<eDesireOrder>(orderHope) == eDesireOrder.往復_ぐーるチャレンジ)
				{
					if (localDataStore.GetDataStore<DtaTOBItm>() != null && localDataStore.GetDataStore<DtaTOBItm>().Tobitm != null && localDataStore.GetDataStore<DtaTOBItm>().Tobitm.ExTickets != null)
					{
						exTickets = localDataStore.GetDataStore<DtaTOBItm>().Tobitm.ExTickets;
					}
				}

				if (exTickets != null)
				{
					var firstTicket = exTickets.FirstOrDefault();

					// A null first ticket, or one with no facility code in inKikaku, gives 2.
					if (firstTicket != null && firstTicket.ExFacilities.Where(x => inKikaku.Contains(x.RyoKikakuCd)).Count() != 0)
					{
						checkResult = 1;
					}
					else
					{
						checkResult = 2;
					}
				}
			}

			// Example: items A (code in inKikaku), B and C with checkResult 1. B and C are
			// disabled and hidden, and A counts if it is enabled with VacantSeat false.
			if (checkResult == 1)
			{
				if (!inKikaku.Contains(item.KikakuCode))
				{
					item.IsCheckedEnabled = false;
					item.IsDiscountVisible = true;
				}
				// IsCheckedEnabled is read as earlier steps left it, so an item disabled by
				// reservation or mode is not counted.
				if (item.IsCheckedEnabled && !item.VacantSeat) countChecked++;
			}

			if (checkResult == 2)
			{
				if (inKikaku.Contains(item.KikakuCode))
				{
					item.IsCheckedEnabled = false;
					item.IsDiscountVisible = true;
				}
			}
		}

		if (showData.Count != 0)
		{
			// IsDiscountVisible set to true marks an item as hidden; only items without it are
			// candidates.
			var notHiddenLst = showData.Where(x => !x.IsDiscountVisible).ToArray();
			if (notHiddenLst.Count() == 1)
			{
				// If the single candidate has VacantSeat true, nothing is selected and the grid
				// and buttons keep their state.
				if (!notHiddenLst[0].VacantSeat)
				{
					notHiddenLst[0].IsCheckedEnabled = true;
					notHiddenLst[0].CheckFlag = true;

					if (notHiddenLst[0].OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.社員) || notHiddenLst[0].OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.他業界))
					{
						aEntity.ChoiceOtoKyuKbn = notHiddenLst[0].OtokyuSyoKbn;
					}
					//(PT)意味：全ての路線情報エリアがあり、特割・修学ボタンを表示する場合
					if (_entity.RouteInformationAreaInfo.Where(x => x.RosenIsSelected && x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.Hc)).Count()
						== _entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.Hc)).Count())
					{
						// Reached when the selected Hc route areas equal all Hc route areas; with
						// no Hc areas both counts are 0, so it is reached too.
						_entity.IsVisiableGridAmountAndPointScheduled = true;
						if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.往復)
							|| localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.講座保持))
						{
							_entity.IsShowPriceForReturnTripLable = true;
						}
						EnableBottomButton(_entity, true);
					}
				}
			}
			else
			{
				// Zero or several candidates: the amount grid, return-trip label and bottom
				// buttons are switched off.
				_entity.IsVisiableGridAmountAndPointScheduled = false;
				_entity.IsShowPriceForReturnTripLable = false;
				EnableBottomButton(_entity, false);
			}
		}

		foreach (var item in showData)
		{
			// The DiscountProductView template from context.Resources renders each item through
			// its BindingContext.
			var discountView = new Microsoft.Maui.Controls.TemplatedView()
			{
				ControlTemplate = (ControlTemplate)context.Resources["DiscountProductView"],
				BindingContext = item
			};
			stackLayout.Children.Add(discountView);
		}

		// When the previous view for this area had the same number of children, the new layout
		// takes its parent ContentView's height plus a tiny amount.
		if (rosenArea.Discounts != null && rosenArea.Discounts.ViewDisCount != null && (rosenArea.Discounts.ViewDisCount as StackLayout).Children != null && (rosenArea.Discounts.ViewDisCount as StackLayout).Children.Count == showData.Count)
		{
			stackLayout.HeightRequest = (rosenArea.Discounts.ViewDisCount.Parent as ContentView).Height + 0.00000001;
		}

		if ((checkResult == 1))
		{
			// A reserved product that is inside inKikaku suppresses the error, even when nothing
			// else is enabled.
			if (rosenArea.ReservedFlag && inKikaku.Contains(rosenArea.ReservedKikakuCode))
				ConsoleLog.WriteLine($"not display business error screen");
			else
			{
				if (countChecked == 0)
				{
					ViewModelSelfEvent(ERROR_ALL_PRODUCTS_DISABLE);
				}
			}

		}

		return stackLayout;
	}
}
