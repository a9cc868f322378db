/*
 * Builds the unused-ticket detail screen's result views from reservation and payment data and
 * defines the enums and seat-letter tables that the rest of the view model uses.
 * GetAdvanceReceptionResultView lists one calendar result row per reservation and builds the
 * calendar month range for pending dates. GetShaingApplicationView builds the sharing-app button
 * grid only when there are no reservations, so the two views do not both succeed for the same
 * data. GetFastReservationIconText picks a label from status, flag, payment and date checks.
 */
using System.Runtime;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Mopups.Services;
using ZXing;
using ZXing.QrCode;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

public partial class UnusedTicketDetailsPageViewModel : BusinessViewModel
{
	/// <summary>
	/// The values are pinned from 0 to 11, so any integer cast to or from this enum relies on these
	/// numbers staying as written.
	/// </summary>
	public enum SeatAssignConditionType
	{
		SeatAutoSelect = 0,
		AdjacentSeat = 1,
		LimitedToWindowSide = 2,
		LimitedToAisleSide = 3,
		LeaveSeat = 4,
		LimitedToTwoRowSeat = 5,
		ASeat = 6,
		BSeat = 7,
		CSeat = 8,
		DSeat = 9,
		ESeat = 10,
		FSeat = 11
	}

	public enum DetailType
	{
		Amount,
		BonusPoint,
		UsePoint
	}

	public enum eSeatState
	{
		CompletedReservationICCardRegisteredNonReservedSeats,
		CompletedReservationICCardNotRegisteredNonReservedSeats,
		CompletedReservationICCardRegisteredUnreservedSeats,
		CompletedReservationICCardNotRegisteredUnreservedSeats,
		ReservedDuringApplicationNonReservedSeats,
		ReservedDuringApplicationUnreservedSeats,
		FastReservationICCardRegistered,
		FastReservationICCardNotRegistered,
		FastReservationBeforeReleaseSeatFailed,
		EXCEPTION
	}

	public enum FacilityIconType
	{
		Green,
		GreenTrainDesk,
		Reserved,
		ReservedTrainDesk,
		GranClass,
		GranClassSeat,
		PremiumGreen,
		Unreserved,
		Etc
	}

	public enum ePaymentType
	{
		NoPurchaseAndRefundFeeChangeNoPointsUsed,
		NoPurchaseAndRefundFeeChangeUpgrade,
		NoPurchaseAndRefundFeeChangeFreeTicket,
		TicketlessAdvanceMultiple,
		ChangeRefundNoPointsUsed,
		ChangeRefundUpgrade,
		ChangeRefundFreeTicket,
		ChangeRefundFullRefundNoPointsUsed,
		ChangeRefundFullRefundUpgrade,
		ChangeRefundFullRefundFreeTicket,
		ChangeRefundPartialRefundNoPointsUsed,
		ChangeRefundPartialRefundUpgrade,
		ChangeRefundPartialRefundFreeTicket,
		Canceled,
		NON
	}

	public enum OtokyuCdCheckDataSetType
	{
		NotUseDataSet,
		DtaRPRute,
		DtaRSRute
	}

	/// <summary>
	/// Maps one spelling of seat keys to a single letter; a key outside these six throws if it is
	/// read with the indexer.
	/// </summary>
	public static readonly Dictionary<string, string> RSRSLTSEAT_NAME_TABLE = new Dictionary<string, string>
	{
		{ "ZasekiA", "A" },
		{ "ZasekiB", "B" },
		{ "ZasekiC", "C" },
		{ "ZasekiD", "D" },
		{ "ZasekiE", "E" },
		{ "ZasekiF", "F" }
	};

	/// <summary>
	/// Holds the same six letters as the table above, keyed by a different spelling.
	/// </summary>
	public static readonly Dictionary<string, string> RCSEATSEATSELECTION_NAME_TABLE = new Dictionary<string, string>
	{
		{ "ASeki", "A" },
		{ "BSeki", "B" },
		{ "CSeki", "C" },
		{ "DSeki", "D" },
		{ "ESeki", "E" },
		{ "FSeki", "F" }
	};

	/// <summary>
	/// Returns true and stores the grid on the entity only when there are no reservations, the
	/// settlement status is "2" or "3", the flag check passes and the app list is non-empty; every
	/// other path returns false and leaves the entity untouched.
	/// </summary>
	private bool GetShaingApplicationView(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetailsSubscriptionEntity, DtaTAMilt? aDtaTAMilt)
	{
		if (aDtaTAMilt?.Reservations != null && aDtaTAMilt.Reservations.Length != 0)
		{
			return false;
		}
		DtaApCoLt sharedAppInfoList = Functions.GetPriceAndRouteSharedAppInfoListTest(localDataStore);
		string settlementStatus = Functions.GetSettlementStatus(localDataStore.GetDataStore<DtaNadtil>(), _kiboNo);
		if (settlementStatus == "2" || settlementStatus == "3")
		{
			if (IsSokiyoyakuStatusZawarikokaiFlg() && sharedAppInfoList.ApInformations != null && sharedAppInfoList.ApInformations.Length != 0)
			{
				// Two auto-height rows are preset, so one or two visible buttons need no extra
				// rows.
				Grid grid = new Grid();
				grid.RowSpacing = 10.0;
				grid.ColumnSpacing = 10.0;
				grid.Margin = new Thickness(0.0, 20.0, 0.0, 20.0);
				grid.BackgroundColor = Colors.White;
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.0, GridUnitType.Auto) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.0, GridUnitType.Auto) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
				int row = 0;
				foreach (ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ApInformation apInformation in sharedAppInfoList.ApInformations)
				{
					// Entries with DelFlg other than "0" are skipped before row advances, so they
					// leave no gap in the grid.
					if (!(apInformation.DelFlg == "0"))
					{
						continue;
					}
					// Every visible button after the first two adds a row beyond the two preset
					// rows. With four visible entries, row 2 and row 3 each add a row, leaving
					// four rows.
					if (row >= 2)
					{
						grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.0, GridUnitType.Auto) });
					}
					// Only the entry whose key is "callExCoopMail" gets the mail template; every
					// other key gets the image-button template.
					if (apInformation.CoopPgKey != "callExCoopMail")
					{
						TemplatedView templatedView = new TemplatedView
						{
							ControlTemplate = (ControlTemplate)base.context.Resources["ImageButtonShare"]
						};
						templatedView.BindingContext = apInformation;
						grid.Add(templatedView, 0, row);
					}
					else
					{
						TemplatedView templatedView2 = new TemplatedView
						{
							ControlTemplate = (ControlTemplate)base.context.Resources["ButtonShareMail"]
						};
						templatedView2.BindingContext = apInformation;
						grid.Add(templatedView2, 0, row);
					}
					row++;
				}
				aUnusedTicketDetailsSubscriptionEntity.SharingApplicationView = grid;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false without touching screen data when there are no reservations; otherwise it
	/// always stores the list view and returns true.
	/// </summary>
	private bool GetAdvanceReceptionResultView(DtaTAMilt? aDtaTAMilt)
	{
		if (aDtaTAMilt?.Reservations != null && aDtaTAMilt.Reservations.Length != 0)
		{
			StackLayout stackLayout = new StackLayout();
			stackLayout.Orientation = StackOrientation.Vertical;
			stackLayout.Spacing = 0.0;
			List<DateTime> pendingDates = new List<DateTime>();
			TAMiltReservation[] reservations = aDtaTAMilt.Reservations;
			foreach (TAMiltReservation tAMiltReservation in reservations)
			{
				CalendarDateEntity calendarDateEntity = new CalendarDateEntity();
				// The first eight characters of DateTimeOfUse are taken as the date, so a shorter
				// value throws ArgumentOutOfRangeException.
				calendarDateEntity.RideDate = Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Daterelation>(), tAMiltReservation.DateTimeOfUse.Substring(0, 8));
				// Order matters: UkeJt "03" wins over any YoyakuJt, then YoyakuJt "01" to "05" win
				// over the remaining UkeJt checks. For example, UkeJt "01" with YoyakuJt "02"
				// shows the YoyakuJt "02" label. A value matching no branch, such as UkeJt "04"
				// with a null YoyakuJt, leaves RideResultState unset.
				if (tAMiltReservation.UkeJt == "03")
				{
					calendarDateEntity.RideResultState = "オペレータ操作済";
				}
				else if (tAMiltReservation.YoyakuJt == "01")
				{
					calendarDateEntity.RideResultState = "払戻済";
				}
				else if (tAMiltReservation.YoyakuJt == "02")
				{
					calendarDateEntity.RideResultState = "事前受付取消済";
				}
				else if (tAMiltReservation.YoyakuJt == "03")
				{
					calendarDateEntity.RideResultState = "申込不成立";
				}
				else if (tAMiltReservation.YoyakuJt == "04")
				{
					calendarDateEntity.RideResultState = "駅払戻済";
				}
				else if (tAMiltReservation.YoyakuJt == "05")
				{
					calendarDateEntity.RideResultState = "駅乗変済";
				}
				else if (tAMiltReservation.UkeJt == null)
				{
					calendarDateEntity.RideResultState = "申込成立";
				}
				else if (tAMiltReservation.UkeJt == "01")
				{
					calendarDateEntity.RideResultState = "事前受付中";
				}
				else if (tAMiltReservation.UkeJt == "02")
				{
					calendarDateEntity.RideResultState = "夜間受付中";
				}
				// This is stricter than the label branch: YoyakuJt "06" with UkeJt "01" still gets
				// the UkeJt "01" label but is not counted as pending.
				if (tAMiltReservation.YoyakuJt == null && tAMiltReservation.UkeJt == "01")
				{
					pendingDates.Add(Functions.StringToDateTime(tAMiltReservation.DateTimeOfUse, null));
				}
				TemplatedView item = new TemplatedView
				{
					ControlTemplate = (ControlTemplate)base.context.Resources["CalendarResultArea"],
					BindingContext = calendarDateEntity
				};
				stackLayout.Children.Add(item);
			}
			_entScreenData.AdvanceReceptionResultView = stackLayout;
			// With no pending dates, MonthInfoList keeps whatever value it already had.
			if (pendingDates.Count() > 0)
			{
				// The calendar spans from the earliest to the latest pending date. Pending dates
				// of 3 and 20 of one month give a range covering that month.
				var (minDate, maxDate) = GetMinMaxDate(pendingDates);
				List<Daterelation> daterelationList = localDataBase.GetDataTable<Daterelation>();
				Action<DayInfo> setDayInfo = delegate(DayInfo dayInfo)
				{
					// A pending day is marked selected and its holiday check is skipped; only
					// unselected days get IsHoliday.
					if (pendingDates.Any((DateTime x) => x.Date == dayInfo.Date))
					{
						dayInfo.IsSelected = true;
					}
					else
					{
						dayInfo.IsHoliday = Functions.CheckHoliday(daterelationList, dayInfo.Date.ToString("yyyyMMdd"));
					}
				};
				_entScreenData.MonthInfoList = CustomCalendarFunction.CreateMonthInfoList(minDate, maxDate, setDayInfo, false);
			}
			return true;
		}
		return false;
	}

	private (DateTime minDate, DateTime maxDate) GetMinMaxDate(IEnumerable<DateTime> dateList)
	{
		// Min and Max throw on an empty sequence; the only caller passes a non-empty list.
		return (minDate: dateList.Min(), maxDate: dateList.Max());
	}

	/// <summary>
	/// A null SokiyoyakuStatus returns empty before any array is read; past that point, Payments
	/// and Reservations must each have at least one element.
	/// </summary>
	private string GetFastReservationIconText(DtaNadtil dtaNadtil)
	{
		if (dtaNadtil.SokiyoyakuStatus == null)
		{
			return string.Empty;
		}
		// The date check compares calendar days only. A server date equal to the use date passes.
		if (dtaNadtil.Payments[0].ShiharaiKbn == "1" && Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, null).Date <= Functions.StringToDateTime(dtaNadtil.Reservations[0].DateTimeOfUse, null).Date && dtaNadtil.SokiyoyakuStatus != "4")
		{
			if (!dtaNadtil.ZawarikokaiFlg.HasValue)
			{
				return "早期 座席未確定";
			}
			// A false flag falls through, and because the status is not "4" here, the method
			// returns empty.
			if (dtaNadtil.ZawarikokaiFlg.Value)
			{
				return "早期 座席確定済";
			}
		}
		// Status "4" returns this label no matter what the payment type or the dates are.
		if (dtaNadtil.SokiyoyakuStatus == "4")
		{
			return "早期 申込取消";
		}
		return string.Empty;
	}
}
