/*
 * Runs the seat map page's promotion picker, its close button and its continue step. Continue
 * reads the shared seat map and prices each selected seat: its first fare detail, or that fare's
 * promotion total when a promotion is chosen, minus the seat's own discount. It adds these up with
 * and without tax, checks the booking limit, and then either opens the ticket preferences page or,
 * in seat release mode with no seat locks, switches to booking and re-acquires seats.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Controls;
using ZALTETOR.SPApp.MOBILE.Common.Jwt;
using ZALTETOR.SPApp.MOBILE.Common.Utility;
using ZALTETOR.SPApp.MOBILE.Models.Home;
using ZALTETOR.SPApp.MOBILE.Models.Login;
using ZALTETOR.SPApp.MOBILE.Views.Control;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS108.Models;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS108.ViewModels;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.Response;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Services;
using Syncfusion.Maui.Popup;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatMapPage : ContentPageBase
{
	#region Events + Fields
	// Fields
	private SeatMapViewModel _model;

	/// <summary>
	/// List handed to each promotion popup when it opens.
	/// </summary>
	private List<SelectionItem> _promotion;

	/// <summary>
	/// Limit on the tax-excluded total; a total equal to it is already rejected.
	/// </summary>
	private decimal _maximumTotalBookingLimitAmount = 0;	
	#endregion

	#region Process
	private async void CmbPromotion_PopupOpened(object sender, EventArgs e)
	{
		// A new popup view is built on each open, and the tap handler is attached to that new
		// instance.
		var popupWithOpenRelatively = new PromotionControlView(_promotion);
		popupWithOpenRelatively.ItemTapped += PromotionPopupWithOpenRelatively_ItemTapped;
		this.cmbPromotion.CustomView = popupWithOpenRelatively;
	}

	private async void BtnScheduleCmPopup(object sender, EventArgs e)
	{
		var currentRoute = Shell.Current.CurrentItem.Route.ToString();
		// Off this route the page is popped from the shell stack; on it, the page is hidden, the
		// top popup is closed and the page is removed from the current page's stack.
		if (!currentRoute.Contains("1-DSAJS104|DSAJS108"))
		{
			await Shell.Current.Navigation.PopAsync(true);
		}
		else
		{
			this.IsVisible = false;
			await MopupService.Instance.PopAsync(false);
			var currentPage = App.AppModel.MainPageMaster.GetCurrentPage() as ContentPageBase;
			currentPage.Navigation.RemovePage(this);
		}
	}

	private async void BtnContinue_Clicked(object sender, EventArgs e)
	{
		try
		{
			var seatMap = CSSeatMap.GetCSSeatMap();
			// Only seats whose Id is in the selected collection are checked, with their child
			// seats flattened into one list.
			if(!SeatMapProcess.HaveAnySelectedSeats(seatMap.Seats.Where(x => seatMap.SelectedSeatIdCollection.Contains(x.Id)).SelectMany(x => x.Seats).ToList()))
			{
				await UserDialog.Instance.ErrMsgBox("MSEP0012");
				return;
			}			
			var viewModel = this.BindingContext as SeatMapViewModel;
			decimal grdAmount = 0;
			decimal grdAmountIncTax = 0;
			decimal taxRate = 0;

			foreach (var seatTicket in viewModel.SeatTickets)
			{
				foreach (var seatNumber in seatTicket.SelectedSeatNumbers)
				{
					// Entries that are not an IDResponse are skipped.
					IDResponse idResponse = seatNumber as IDResponse;
					if (idResponse == null) continue;
					var seat = seatMap.GetSeatById(idResponse.Id);
					decimal amtIncTax;
					if (viewModel.Promos.SelectedItem == null)
					{
						amtIncTax = seatTicket.CurrentFare.FareDetails.FirstOrDefault().Amount - seat.TotalDiscount;
					}
					else
					{
						// Stores the chosen promotion number, written again for every seat.
						viewModel.SelectedPromotionNumber = viewModel.Promos.SelectedItem.Value;
						amtIncTax = seatTicket.CurrentFare.FareDetails.FirstOrDefault().CustomPromotionFare.TotalAmount - seat.TotalDiscount;
					}					
					grdAmount += AmountConvert.ConvertTaxIncludedAmountToTaxExcludedAmount(amtIncTax, UserSession.Instance.AccessToken.ConsumptionTaxRate);
					grdAmountIncTax += amtIncTax;
					taxRate = UserSession.Instance.AccessToken.ConsumptionTaxRate;
				}
			}
			
			// The limit is checked before the zero-seat count.
			if (grdAmount >= _maximumTotalBookingLimitAmount)
			{
				await UserDialog.Instance.ErrMsgBox("MSEP0015", new string[] { AmountConvert.FormatNumberToString(_maximumTotalBookingLimitAmount) });
			}else if (viewModel.TotalSelectedSeats == 0)
			{
				await UserDialog.Instance.ErrMsgBox("MSEP0012");
			}
			else
			{
				var preferencePage = new PreferencesTicketPage();
				preferencePage.BindingContext = this._model;
				preferencePage.GroundOrder = grdAmount;
				preferencePage.GroundOrderWithTax = grdAmountIncTax;
				preferencePage.TaxRate = taxRate;
				viewModel.OnPreferenceTicketInit();
				App.AppModel.SkeltonPageSeatmap.HavePreferenceTicket = true;
				// In this branch the preferences page is not pushed; the page turns to booking
				// mode and re-acquires seats, or stops if the time check fails.
				if (viewModel.ListSeatLockControl.Count == 0 && viewModel.PageMode == PageModeEnum.SeatRelease)
				{
					var processAcceptableRes = await this.ProcessExceptTimeAcceptableHander(SeatLockControlInfo.EventId);
					if (!processAcceptableRes)
					{
						return;
					}
					SeatLockControlInfo.ChangePageMode(PageModeEnum.Booking);
					BookingProcess.ReAcquireSeat();
				}
				else
				{
					await this.Navigation.PushAsync(preferencePage, true);
				}
			}
		}
		catch (Exception ex)
		{
			// Logs only the message before the shared handler deals with the exception.
			_logger.Error($"Error in BtnContinue_Clicked() method: {ex.Message}");
			HandleUnrecoverableError(ex);
		}
	}
	#endregion
}
