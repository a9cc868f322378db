/*
 * Decides, once the favorite update has called back, whether the reservation-complete screen
 * should first link IC cards (IDi) to seats or show its result directly, using values read from
 * localDataStore. CallBackPutUpdateFavoriteProcessing routes on the screen-state codes to
 * CheckAutomaticCondition, which picks one of four Condition methods. Each of these ends either in
 * SetDtaICAtch with a case number plus ExecutionIDiLinking, or in ProcessWhenNormal or
 * ProcessWhenConditionNotMatch. The linking request reports back through the pegging callbacks.
 * Each end method builds a new ReservationCompletePageEntity, sets the two link-control visibility
 * flags, assigns EntScreenData and calls InitializeCommunicationCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Core.Extensions;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113;

public partial class ReservationCompletePageViewModel : BusinessViewModel
{
	/// <summary>
	/// Routes first on BusinessKbn and then on ReservationKbn. Some combinations call no Process
	/// method at all, so EntScreenData is not set here: for example BusinessKbn "3" with
	/// ReservationKbn "0", or a BusinessKbn outside "1" to "5". All of the routing runs
	/// synchronously before the one-millisecond delay is awaited.
	/// </summary>
	private async Task CallBackPutUpdateFavoriteProcessing()
	{
		DtaScrStt localScreenData = localDataStore.GetDataStore<DtaScrStt>();
		if (localScreenData.BusinessKbn == "1" || localScreenData.BusinessKbn == "2")
		{
			if (localScreenData.ReservationKbn == "0")
			{
				CheckAutomaticCondition();
			}
			else if (localScreenData.ReservationKbn == "3")
			{
				if (localScreenData.OperationMode == "1")
				{
					ProcessWhenNormal();
				}
				else
				{
					// Under ReservationKbn "3", an OperationMode other than "1" or "5" is treated
					// as corrupt screen state. It is logged with the stack trace and then throws.
					if (!(localScreenData.OperationMode == "5"))
					{
						ConsoleLog.WriteLine("The contents of DTA-SCRSTT are invalid. ScreenID: DSAJS113");
						ConsoleLog.WriteLine(Environment.StackTrace);
						throw new InvalidOperationException();
					}
					// In mode "5", the null-seat-info case shows the normal result without
					// checking whether linking applies.
					if (IsSeatInfoArrayNullJudge())
					{
						ProcessWhenNormal();
					}
					else
					{
						CheckAutomaticCondition();
					}
				}
			}
			else
			{
				ProcessWhenNormal();
			}
		}
		else if (localScreenData.BusinessKbn == "3")
		{
			if (localScreenData.ReservationKbn == "1" || localScreenData.ReservationKbn == "2")
			{
				CheckAutomaticCondition();
			}
		}
		else if (localScreenData.BusinessKbn == "4" || localScreenData.BusinessKbn == "5")
		{
			ProcessWhenNormal();
		}
		await Task.Delay(1);
	}

	/// <summary>
	/// OperationMode "3" is tested before BusinessKbn, so a change (BusinessKbn "2") in that mode
	/// still takes the favorite path. BusinessKbn "1" and any other value not matched here fall
	/// through to ConditionForOther.
	/// </summary>
	private void CheckAutomaticCondition()
	{
		DtaScrStt localScreenData = localDataStore.GetDataStore<DtaScrStt>();
		DtaBaifst localDtaBaifst = localDataStore.GetDataStore<DtaBaifst>();
		DtaNadtil localDtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
		DtaRSRslt localDtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
		DtaRSRute localDtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
		if (localScreenData.OperationMode == "3")
		{
			ConditionForFavorite(localScreenData, localDtaBaifst);
		}
		else if (localScreenData.BusinessKbn == "3")
		{
			ConditionForSettlement(localDtaBaifst, localDtaNadtil);
		}
		else if (localScreenData.BusinessKbn == "2")
		{
			ConditionForChange(localScreenData, localDtaBaifst, localDtaNadtil, localDtaRSRslt, localDtaRSRute);
		}
		else
		{
			ConditionForOther(localDtaBaifst, localDtaRSRslt, localDtaRSRute);
		}
	}

	/// <summary>
	/// Looks only at the first ticket of the first route. HakkenKbn "3" shows the normal result,
	/// "2" checks whether linking applies, and any other value, or an empty route or ticket list,
	/// counts as not matching.
	/// </summary>
	private void ConditionForFavorite(DtaScrStt screenData, DtaBaifst dtaBaifst)
	{
		DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
		if (dtaRSRute.RouteInfos != null && dtaRSRute.RouteInfos.Length != 0 && dtaRSRute.RouteInfos[0].ExTickets != null && dtaRSRute.RouteInfos[0].ExTickets.Length != 0 && dtaRSRute.RouteInfos[0].ExTickets[0].HakkenKbn == "3")
		{
			ProcessWhenNormal();
		}
		else if (dtaRSRute.RouteInfos != null && dtaRSRute.RouteInfos.Length != 0 && dtaRSRute.RouteInfos[0].ExTickets != null && dtaRSRute.RouteInfos[0].ExTickets.Length != 0 && dtaRSRute.RouteInfos[0].ExTickets[0].HakkenKbn == "2")
		{
			DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
			DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
			FavoriteData favoriteData = null;
			if (dtuSdfvrt.FavoriteDatas != null && dtuSdfvrt.FavoriteDatas.Length != 0)
			{
				// Takes the first favorite whose Id equals the screen's FavoritNo, or null when
				// there is none.
				favoriteData = dtuSdfvrt.FavoriteDatas.ToList().Where((FavoriteData item) => item.Id == screenData.FavoritNo).FirstOrDefault();
			}
			// Case 1 needs all of these: one passenger in total, a favorite with no IDi stored,
			// exactly one IC card number in DtaBaifst, and IccardNum matching one of the user's
			// Suica cards. Example: 1 adult and 0 children, favorite Idi fields all empty, only
			// IccardNum filled and registered, gives case 1.
			if (dtaRSRslt.NumOfPassengers != null && dtaRSRslt.NumOfPassengers.AdultCnt + dtaRSRslt.NumOfPassengers.ChildCnt == 1 && favoriteData != null && CountNumberIDi(favoriteData) == 0 && CountNumberICCard(dtaBaifst) == 1 && IsExistsICCardNumberInUserInfo(dtaBaifst))
			{
				SetDtaICAtch(1);
				ExecutionIDiLinking();
			}
			else if (dtaRSRslt.NumOfPassengers != null && dtaRSRslt.NumOfPassengers.AdultCnt + dtaRSRslt.NumOfPassengers.ChildCnt == ((favoriteData != null) ? CountNumberIDi(favoriteData) : 0))
			{
				// Case 2: the passenger total equals the number of IDi in the favorite, and a
				// missing favorite counts as 0 IDi. Example: 2 adults and 1 child with Idi, Idi1
				// and Idi2 filled gives 3 == 3. One passenger whose favorite holds one IDi fails
				// case 1 and lands here.
				SetDtaICAtch(2);
				ExecutionIDiLinking();
			}
			else
			{
				ProcessWhenConditionNotMatch();
			}
		}
		else
		{
			ProcessWhenConditionNotMatch();
		}
	}

	private void ConditionForSettlement(DtaBaifst dtaBaifst, DtaNadtil dtaNadtil)
	{
		NADtilReservation nadtilReservation = null;
		if (dtaNadtil.Reservations != null)
		{
			// Chooses the first reservation for the current KiboNo whose OfukuKbn is "1" or "2".
			// The IcKbn test below checks every such reservation, not just this first one.
			nadtilReservation = dtaNadtil.Reservations.Where((NADtilReservation item) => item.KiboNo == dtaNadtil.KiboNo && (item.OfukuKbn == "1" || item.OfukuKbn == "2")).FirstOrDefault();
		}
		bool hasIcKbn1 = false;
		if (dtaNadtil.Reservations != null)
		{
			hasIcKbn1 = dtaNadtil.Reservations.Where((NADtilReservation item) => (item.KiboNo == dtaNadtil.KiboNo && (item.OfukuKbn == "1" || item.OfukuKbn == "2")) ? (item.IcKbn == "1") : false).Count() != 0;
		}
		if (nadtilReservation != null)
		{
			// A reservation with KippuIc false needs no linking, so the normal result is shown.
			if (!nadtilReservation.KippuIc)
			{
				ProcessWhenNormal();
			}
			else if (hasIcKbn1 && nadtilReservation.NumOfPassengers != null && nadtilReservation.NumOfPassengers.AdultCnt + nadtilReservation.NumOfPassengers.ChildCnt == 1 && CountNumberICCard(dtaBaifst) == 1 && IsExistsICCardNumberInUserInfo(dtaBaifst))
			{
				// Case 3 applies to a single passenger who holds exactly one registered IC card.
				SetDtaICAtch(3);
				ExecutionIDiLinking();
			}
			else
			{
				ProcessWhenConditionNotMatch();
			}
		}
		else
		{
			ProcessWhenConditionNotMatch();
		}
	}

	private void ConditionForChange(DtaScrStt screenData, DtaBaifst dtaBaifst, DtaNadtil dtaNadtil, DtaRSRslt dtaRSRslt, DtaRSRute dtaRSRute)
	{
		NADtilReservation nadtilReservation = null;
		RouteInfo routeInfo = null;
		if (dtaNadtil.Reservations != null)
		{
			nadtilReservation = dtaNadtil.Reservations.Where((NADtilReservation item) => item.KiboNo == dtaNadtil.KiboNo && (item.OfukuKbn == "1" || item.OfukuKbn == "2")).FirstOrDefault();
		}
		// JoshahenkoKbn "2" and "1" are handled separately. Any other value goes straight to the
		// not-matched display.
		if (screenData.JoshahenkoKbn == "2")
		{
			// If no matching reservation exists, control falls through, but every linking branch
			// below needs nadtilReservation, so the result is not-matched.
			if (nadtilReservation != null && !nadtilReservation.KippuIc)
			{
				ProcessWhenNormal();
				return;
			}
			bool hasIcKbn1Or2 = false;
			if (dtaNadtil.Reservations != null)
			{
				hasIcKbn1Or2 = dtaNadtil.Reservations.Where((NADtilReservation item) => (item.KiboNo == dtaNadtil.KiboNo && (item.OfukuKbn == "1" || item.OfukuKbn == "2")) ? (item.IcKbn == "1" || item.IcKbn == "2") : false).Count() != 0;
			}
			bool hasIcKbn3 = false;
			if (dtaNadtil.Reservations != null)
			{
				hasIcKbn3 = dtaNadtil.Reservations.Where((NADtilReservation item) => (item.KiboNo == dtaNadtil.KiboNo && (item.OfukuKbn == "1" || item.OfukuKbn == "2")) ? (item.IcKbn == "3") : false).Count() != 0;
			}
			// Case 4 is tested before case 5. It requires an IcKbn "3" reservation and equal
			// passenger totals between the stored reservation and the new result, for example 2 +
			// 0 against 1 + 1.
			if (nadtilReservation != null && hasIcKbn3 && nadtilReservation.NumOfPassengers != null && dtaRSRslt.NumOfPassengers != null && nadtilReservation.NumOfPassengers.AdultCnt + nadtilReservation.NumOfPassengers.ChildCnt == dtaRSRslt.NumOfPassengers.AdultCnt + dtaRSRslt.NumOfPassengers.ChildCnt)
			{
				SetDtaICAtch(4);
				ExecutionIDiLinking();
			}
			else if (nadtilReservation != null && hasIcKbn1Or2 && dtaRSRslt.NumOfPassengers != null && dtaRSRslt.NumOfPassengers.AdultCnt + dtaRSRslt.NumOfPassengers.ChildCnt == 1 && CountNumberICCard(dtaBaifst) == 1 && IsExistsICCardNumberInUserInfo(dtaBaifst))
			{
				SetDtaICAtch(5);
				ExecutionIDiLinking();
			}
			else
			{
				ProcessWhenConditionNotMatch();
			}
			return;
		}
		if (screenData.JoshahenkoKbn == "1")
		{
			// For JoshahenkoKbn "1", ReservationKbn "3" decides from the fare sections in
			// DtaSokiRsChgInfo. Other values decide from the first route with DesiredOrder 1.
			bool sokiHasShinkansenETicket = false;
			DtaSokiRsChgInfo dtaSokiRsChgInfo = localDataStore.GetDataStore<DtaSokiRsChgInfo>();
			if (dtaSokiRsChgInfo.RyokinKukanInfoArray != null)
			{
				// Any single fare section with HakkenHoshiki "2" sets the flag. The loop does not
				// stop early.
				foreach (RyokinKukanInfoArray ryokinKukanInfo in dtaSokiRsChgInfo.RyokinKukanInfoArray.ToList())
				{
					if (ryokinKukanInfo.HakkenHoshiki == "2")
					{
						sokiHasShinkansenETicket = true;
					}
				}
			}
			if (dtaRSRute.RouteInfos != null)
			{
				routeInfo = dtaRSRute.RouteInfos.Where((RouteInfo item) => (item.OfukuKbn == "1" || item.OfukuKbn == "2") && item.DesiredOrder==1).FirstOrDefault();
			}
			bool hasShinkansenETicket = false;
			if (routeInfo != null && routeInfo.Sections != null && routeInfo.ExTickets != null)
			{
				// Guarded by Sections and ExTickets; a route without ExTickets leaves this false.
				hasShinkansenETicket = routeInfo.ExTickets.Where((RSRuteExTicket item) => item.HakkenKbn == "2").Count() != 0;
			}
			bool isShinkansenETicket = false;
			isShinkansenETicket = ((!(screenData.ReservationKbn == "3")) ? hasShinkansenETicket : sokiHasShinkansenETicket);
			if (isShinkansenETicket)
			{
				bool hasIcKbn3 = false;
				if (dtaNadtil.Reservations != null)
				{
					hasIcKbn3 = dtaNadtil.Reservations.Where((NADtilReservation item) => (item.KiboNo == dtaNadtil.KiboNo && (item.OfukuKbn == "1" || item.OfukuKbn == "2")) ? (item.IcKbn == "3") : false).Count() != 0;
				}
				// Here case 4 does not need IcKbn "1" or "2", and case 5 does not need a stored
				// reservation at all. Both differ from the JoshahenkoKbn "2" branch above.
				if (nadtilReservation != null && hasIcKbn3 && nadtilReservation.NumOfPassengers != null && dtaRSRslt.NumOfPassengers != null && nadtilReservation.NumOfPassengers.AdultCnt + nadtilReservation.NumOfPassengers.ChildCnt == dtaRSRslt.NumOfPassengers.AdultCnt + dtaRSRslt.NumOfPassengers.ChildCnt)
				{
					SetDtaICAtch(4);
					ExecutionIDiLinking();
				}
				else if (dtaRSRslt.NumOfPassengers != null && dtaRSRslt.NumOfPassengers.AdultCnt + dtaRSRslt.NumOfPassengers.ChildCnt == 1 && CountNumberICCard(dtaBaifst) == 1 && IsExistsICCardNumberInUserInfo(dtaBaifst))
				{
					SetDtaICAtch(5);
					ExecutionIDiLinking();
				}
				else
				{
					ProcessWhenConditionNotMatch();
				}
			}
			else
			{
				// A route without a HakkenKbn "2" ticket needs no linking.
				ProcessWhenNormal();
			}
		}
		else
		{
			ProcessWhenConditionNotMatch();
		}
	}

	/// <summary>
	/// Uses the first route with OfukuKbn "1" or "2" and DesiredOrder 1. With no such route both
	/// flags stay false and the result is not-matched.
	/// </summary>
	private void ConditionForOther(DtaBaifst dtaBaifst, DtaRSRslt dtaRSRslt, DtaRSRute dtaRSRute)
	{
		RouteInfo routeInfo = null;
		if (dtaRSRute.RouteInfos != null)
		{
			routeInfo = dtaRSRute.RouteInfos.Where((RouteInfo item) => (item.OfukuKbn == "1" || item.OfukuKbn == "2") && item.DesiredOrder==1).FirstOrDefault();
		}
		bool hasShinkansenETicket = false;
		if (routeInfo != null && routeInfo.Sections != null && routeInfo.ExTickets != null)
		{
			// A route with Sections and null ExTickets leaves this false, as in ConditionForChange.
			hasShinkansenETicket = routeInfo.ExTickets.Where((RSRuteExTicket item) => item.HakkenKbn == "2").Count() != 0;
		}
		bool allZairaiTicketless = false;
		if (routeInfo != null && routeInfo.Sections != null && routeInfo.ExTickets != null)
		{
			// True when no ticket has a HakkenKbn other than "3", which includes an empty
			// ExTickets array. This check runs before the linking test, so such routes always show
			// the normal result.
			allZairaiTicketless = routeInfo.ExTickets.Where((RSRuteExTicket item) => item.HakkenKbn != "3").Count() == 0;
		}
		if (allZairaiTicketless)
		{
			ProcessWhenNormal();
		}
		else if (hasShinkansenETicket && dtaRSRslt.NumOfPassengers != null && dtaRSRslt.NumOfPassengers.AdultCnt + dtaRSRslt.NumOfPassengers.ChildCnt == 1 && CountNumberICCard(dtaBaifst) == 1 && IsExistsICCardNumberInUserInfo(dtaBaifst))
		{
			// Case 7 is the single-passenger, single-registered-card rule, applied to a route with
			// a HakkenKbn "2" ticket.
			SetDtaICAtch(7);
			ExecutionIDiLinking();
		}
		else
		{
			ProcessWhenConditionNotMatch();
		}
	}

	/// <summary>
	/// Counts how many of the six Idi fields are non-empty, giving 0 to 6. A null favorite gives 0.
	/// </summary>
	private int CountNumberIDi(FavoriteData favoriteData)
	{
		int idiCount = 0;
		if (favoriteData == null)
		{
			return idiCount;
		}
		if (!string.IsNullOrEmpty(favoriteData.Idi))
		{
			idiCount++;
		}
		if (!string.IsNullOrEmpty(favoriteData.Idi1))
		{
			idiCount++;
		}
		if (!string.IsNullOrEmpty(favoriteData.Idi2))
		{
			idiCount++;
		}
		if (!string.IsNullOrEmpty(favoriteData.Idi3))
		{
			idiCount++;
		}
		if (!string.IsNullOrEmpty(favoriteData.Idi4))
		{
			idiCount++;
		}
		if (!string.IsNullOrEmpty(favoriteData.Idi5))
		{
			idiCount++;
		}
		return idiCount;
	}

	/// <summary>
	/// Counts the non-empty fields among the six IC card number fields, giving 0 to 6. A null
	/// DtaBaifst gives 0.
	/// </summary>
	private int CountNumberICCard(DtaBaifst dtaBaifst)
	{
		int icCardCount = 0;
		if (dtaBaifst == null)
		{
			return icCardCount;
		}
		if (!string.IsNullOrEmpty(dtaBaifst.IccardNum))
		{
			icCardCount++;
		}
		if (!string.IsNullOrEmpty(dtaBaifst.IccardNum1))
		{
			icCardCount++;
		}
		if (!string.IsNullOrEmpty(dtaBaifst.IccardNum2))
		{
			icCardCount++;
		}
		if (!string.IsNullOrEmpty(dtaBaifst.IccardNum3))
		{
			icCardCount++;
		}
		if (!string.IsNullOrEmpty(dtaBaifst.IccardNum4))
		{
			icCardCount++;
		}
		if (!string.IsNullOrEmpty(dtaBaifst.IccardNum5))
		{
			icCardCount++;
		}
		return icCardCount;
	}

	/// <summary>
	/// Compares only IccardNum, the first field, against each of the user's SuicaCard.IDi values. A
	/// single card held in IccardNum2 therefore counts as 1 in CountNumberICCard but fails here. An
	/// empty or null card list returns false.
	/// </summary>
	private bool IsExistsICCardNumberInUserInfo(DtaBaifst dtaBaifst)
	{
		DtuUser dtuUser = localDataStore.GetDataStore<DtuUser>();
		if (dtuUser.SuicaCards != null && dtuUser.SuicaCards.Length != 0)
		{
			SuicaCard[] suicaCards = dtuUser.SuicaCards;
			foreach (SuicaCard suicaCard in suicaCards)
			{
				if (dtaBaifst != null && dtaBaifst.IccardNum == suicaCard.IDi)
				{
					return true;
				}
			}
		}
		return false;
	}

	private void ExecutionIDiLinking()
	{
		localDataStore.GetDataStore<DtaScrStt>();
		// Stores new DtaICAtrs and DtcIfdata instances before the request. Attach statuses read
		// later by the callbacks and ProcessWhenNormal are then not left over from an earlier run.
		localDataStore.SetDataStore(new DtaICAtrs());
		SetDtaScrStt11(2);
		localDataStore.SetDataStore(new DtcIfdata());
		// The three SelfCallBack delegates are passed in the order success, error, special error.
		ModelInstance.IDiPeggingProcessing(SelfCallBackIDiPeggingProcessing, SelfCallBackIDiPeggingErrorProcessing, SelfCallBackIDiPeggingSpecialErrorProcessing);
	}

	/// <summary>
	/// A failed linking request shows the link controls again so the user can retry. It does not
	/// call SetDtaScrStt, unlike ProcessWhenLinkingError.
	/// </summary>
	private async Task CallBackIDiPeggingErrorProcessing()
	{
		ReservationCompletePageEntity entScreenData = new ReservationCompletePageEntity();
		CheckDisplayView(entScreenData);
		UpdateData(entScreenData);
		entScreenData.IsVisiableLinkICCardToSeat = true;
		entScreenData.IsVisiableBtnLinkICCard = true;
		EntScreenData = entScreenData;
		InitializeCommunicationCompleted(isSuccess: false);
		PerformanceMeasurementDebugWriteLine();
		await Task.Delay(1);
	}

	private async Task CallBackIDiPeggingSpecialErrorProcessing()
	{
		ProcessWhenLinkingError();
		await Task.Delay(1);
	}

	private async Task CallBackIDiPeggingProcessing()
	{
		// Any attach status other than "1" or "5" counts as a linking error. A null status list
		// yields null, which GetValueOrDefault turns into false, so it shows the normal result.
		// Status "5" entries are reported by ProcessWhenNormal instead.
		if ((localDataStore.GetDataStore<DtaICAtrs>().AttachStatusInfos?.Any((ICAtrsAttachStatusInfo x) => x.Status != "1" && x.Status != "5")).GetValueOrDefault())
		{
			ProcessWhenLinkingError();
		}
		else
		{
			ProcessWhenNormal();
		}
		await Task.Delay(1);
	}

	private void ProcessWhenNormal()
	{
		ReservationCompletePageEntity entScreenData = new ReservationCompletePageEntity();
		CheckDisplayView(entScreenData);
		UpdateData(entScreenData);
		// With linking done or not needed, both link-IC-card controls are hidden.
		entScreenData.IsVisiableLinkICCardToSeat = false;
		entScreenData.IsVisiableBtnLinkICCard = false;
		// Selects the status "5" entries and formats each IdI for display. The query is lazy, so
		// it runs once for Any and again for AddRange.
		IEnumerable<string> failedSuicaCards = localDataStore.GetDataStore<DtaICAtrs>().AttachStatusInfos?.Where((ICAtrsAttachStatusInfo x) => x.Status == "5").Select((ICAtrsAttachStatusInfo x) => IDiViewFormatConverter.ConvertIDiViewFormat(x.IdI));
		if (failedSuicaCards?.Any() ?? false)
		{
			List<string> messageLines = new List<string>();
			messageLines.Add(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018133"));
			messageLines.AddRange(failedSuicaCards);
			// The message has comment "018133" as its first line, followed by one line per
			// formatted IDi. PushAsync is not awaited, so the screen entity is assigned while the
			// popup is still opening.
			PopUpAlertDlog pageToPush = new PopUpAlertDlog(null, string.Join(Environment.NewLine, messageLines), "OK", null, base.ShowSystemAlertDialog);
			MopupService.Instance.PushAsync(pageToPush);
		}
		EntScreenData = entScreenData;
		InitializeCommunicationCompleted(isSuccess: false);
		PerformanceMeasurementDebugWriteLine();
	}

	private void ProcessWhenLinkingError()
	{
		ReservationCompletePageEntity entScreenData = new ReservationCompletePageEntity();
		CheckDisplayView(entScreenData);
		UpdateData(entScreenData);
		entScreenData.IsVisiableLinkICCardToSeat = true;
		entScreenData.IsVisiableBtnLinkICCard = true;
		// The only difference from ProcessWhenConditionNotMatch is this SetDtaScrStt call before
		// the entity is assigned.
		SetDtaScrStt();
		EntScreenData = entScreenData;
		InitializeCommunicationCompleted(isSuccess: false);
		PerformanceMeasurementDebugWriteLine();
	}

	private void ProcessWhenConditionNotMatch()
	{
		ReservationCompletePageEntity entScreenData = new ReservationCompletePageEntity();
		CheckDisplayView(entScreenData);
		UpdateData(entScreenData);
		// When the automatic rules do not fit, the link controls stay visible so linking can be
		// started by hand.
		entScreenData.IsVisiableLinkICCardToSeat = true;
		entScreenData.IsVisiableBtnLinkICCard = true;
		EntScreenData = entScreenData;
		InitializeCommunicationCompleted(isSuccess: false);
		PerformanceMeasurementDebugWriteLine();
	}
}
