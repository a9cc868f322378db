/*
 * Builds request records for the seat-map screen and saves them in localDataStore, which holds one
 * object per type; each method reads and writes those objects through GetDataStore and
 * SetDataStore. SetDtaRcSeat merges route search results (DtaRSRslt) into the seat request
 * DtaRCSeat. SetDtaSokiRsInfoFor108 and SetDtaSokiRsChgInfo each build a new record holding one
 * fare section. The seat helpers then fill the seat fields of the stored DtaSokiRsChgInfo, so
 * SetDtaSokiRsChgInfo must run first. EntScreenData.IsCheckedAutoSelect decides which fields are
 * filled: seat format and arrangement, or car number and individual seats.
 */
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108;

public partial class SeatMapPageViewModel : ZALTETOR.SPApp.MOBILE.BusinessCommon.Model.BusinessViewModel
{
	/// <summary>
	/// Adds a route entry to DtaRCSeat.RouteInfos for each qualifying result route and adds
	/// sections not yet present to existing entries. Sections already stored are kept, so calling
	/// it again does not duplicate a RosenNo. KaishiKbn is refreshed and the record is saved even
	/// when there are no result routes.
	/// </summary>
	public void SetDtaRcSeat()
	{
		DtaRCSeat dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
		// A missing array becomes empty so the later Where and ToList calls on it have something
		// to run on.
		if (dtaRCSeat.RouteInfos == null)
		{
			dtaRCSeat.RouteInfos = new RCSeatRouteInfo[0];
		}
		DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
		dtaRCSeat.KaishiKbn = GetKaishiKbn();
		if (dtaRSRslt.RouteInfos == null)
		{
			localDataStore.SetDataStore(dtaRCSeat);
			return;
		}
		foreach (RSRsltRouteInfo rSRsltRouteInfo in dtaRSRslt.RouteInfos)
		{
			// A route is kept only if (RoundTripKbn is ONE_WAY and OfukuKbn is "1") or
			// (RoundTripKbn is ROUND_TRIP_OUT_BOUND or ROUND_TRIP_RETURN and OfukuKbn is "1" or
			// "2"). Every other route is skipped. For example, a one-way trip with a route marked
			// "2" is ignored.
			if ((!(localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY) || !(rSRsltRouteInfo.OfukuKbn == "1")) && ((!(localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_OUT_BOUND) && !(localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_RETURN)) || (!(rSRsltRouteInfo.OfukuKbn == "1") && !(rSRsltRouteInfo.OfukuKbn == "2"))))
			{
				continue;
			}
			string strRCSOfukuKbn = null;
			// When no result route has OfukuKbn "2", the stored key is null, so a single-route
			// search produces one entry keyed null. With routes "1" and "2", each route keeps its
			// own key.
			if (dtaRSRslt.RouteInfos.Where((RSRsltRouteInfo rou) => rou.OfukuKbn == "2").Count() == 0)
			{
				strRCSOfukuKbn = null;
			}
			else
			{
				strRCSOfukuKbn = rSRsltRouteInfo.OfukuKbn;
			}
			// Reuses the stored entry with the same key so sections gathered earlier are kept.
			// Otherwise a new entry starts with an empty section array.
			RCSeatRouteInfo rCSeatRouteInfo = dtaRCSeat.RouteInfos.Where((RCSeatRouteInfo r) => r.OfukuKbn == strRCSOfukuKbn).FirstOrDefault();
			if (rCSeatRouteInfo == null)
			{
				rCSeatRouteInfo = new RCSeatRouteInfo();
				rCSeatRouteInfo.OfukuKbn = strRCSOfukuKbn;
				rCSeatRouteInfo.Sections = new RCSeatSection[0];
			}
			RSRsltSection[] sections = rSRsltRouteInfo.Sections;
			foreach (RSRsltSection sec in sections)
			{
				// A section qualifies only if a HcTrain both starts and ends on its RosenNo. That
				// train must also have a Facility whose SetsubiSbt is not "9", and its RosenNo
				// must not already be stored.
				RSRsltHcTrain rSRsltHcTrain = rSRsltRouteInfo.HcTrain.Where((RSRsltHcTrain hc) => hc.RosenNoS == sec.RosenNo && hc.RosenNoE == sec.RosenNo).FirstOrDefault();
				if (rSRsltHcTrain != null && rSRsltHcTrain.Facility != null && rSRsltHcTrain.Facility.SetsubiSbt != "9" && rCSeatRouteInfo.Sections.Where((RCSeatSection s) => s.RosenNo == sec.RosenNo).Count() == 0)
				{
					List<RCSeatSection> sectionList = new List<RCSeatSection>();
					sectionList.AddRange(rCSeatRouteInfo.Sections.ToList());
					sectionList.Add(GetNewRCSeatSection(sec, rSRsltHcTrain));
					// Keeps sections ascending by RosenNo. For example, adding 1 to [3] gives [1,
					// 3].
					sectionList.Sort((RCSeatSection a, RCSeatSection b) => a.RosenNo - b.RosenNo);
					rCSeatRouteInfo.Sections = sectionList.ToArray();
				}
			}
			// A route entry with no sections is never added to RouteInfos.
			if (rCSeatRouteInfo.Sections.Length == 0)
			{
				continue;
			}
			// The entry exists already, so only its sections are written back and no second entry
			// with the same key is added.
			if (dtaRCSeat.RouteInfos.Where((RCSeatRouteInfo r) => r.OfukuKbn == strRCSOfukuKbn).Count() > 0)
			{
				dtaRCSeat.RouteInfos.Where((RCSeatRouteInfo r) => r.OfukuKbn == strRCSOfukuKbn).FirstOrDefault().Sections = rCSeatRouteInfo.Sections;
				dtaRCSeat.RouteInfos.Where((RCSeatRouteInfo r) => r.OfukuKbn == strRCSOfukuKbn).FirstOrDefault().OfukuKbn = rCSeatRouteInfo.OfukuKbn;
				dtaRCSeat.RouteInfos.ToList().Sort((RCSeatRouteInfo a, RCSeatRouteInfo b) => ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.ToInt(a.OfukuKbn) - ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.ToInt(b.OfukuKbn));
				continue;
			}
			List<RCSeatRouteInfo> routeInfoList = new List<RCSeatRouteInfo>();
			routeInfoList.AddRange(dtaRCSeat.RouteInfos.ToList());
			routeInfoList.Add(rCSeatRouteInfo);
			// New entries are ordered by the integer value of OfukuKbn, so "1" sorts before "2".
			routeInfoList.Sort((RCSeatRouteInfo a, RCSeatRouteInfo b) => ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.ToInt(a.OfukuKbn) - ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.ToInt(b.OfukuKbn));
			dtaRCSeat.RouteInfos = routeInfoList.ToArray();
		}
		localDataStore.SetDataStore(dtaRCSeat);
	}

	/// <summary>
	/// Creates a seat section for one route segment. Its car number comes from the train's GsNo,
	/// with 0 when the segment or train is null, and all seat preferences are left null.
	/// Zasekihojisitei is "1". The single seat selection has the same car number and no block or
	/// seat letters.
	/// </summary>
	private RCSeatSection GetNewRCSeatSection(RSRsltSection rSRsltSection, RSRsltHcTrain rSRsltHcTrain)
	{
		RCSeatSection rCSeatSection = new RCSeatSection();
		rCSeatSection.RosenNo = ((rSRsltSection == null) ? 0 : rSRsltSection.RosenNo);
		rCSeatSection.HcTrain = new RCSeatHcTrain();
		rCSeatSection.HcTrain.GoshaNo = ((rSRsltHcTrain == null) ? 0 : rSRsltHcTrain.GsNo);
		rCSeatSection.HcTrain.Zohyoji = string.Empty;
		rCSeatSection.HcTrain.ZasekiKeishiki = null;
		rCSeatSection.HcTrain.ZasekiHairetsu = null;
		rCSeatSection.HcTrain.Kinkitu = null;
		rCSeatSection.HcTrain.GoshaSkbt = null;
		rCSeatSection.HcTrain.SeatRequest = new RCSeatSeatRequest();
		rCSeatSection.HcTrain.SeatRequest.Disperse = null;
		rCSeatSection.HcTrain.SeatRequest.Madotsu = null;
		rCSeatSection.HcTrain.SeatRequest.Danretsu = null;
		rCSeatSection.HcTrain.SeatRequest.Shatanshao = null;
		rCSeatSection.HcTrain.SeatRequest.NiretsusekiFlg = null;
		rCSeatSection.HcTrain.SeatRequest.Zasekihojisitei = "1";
		rCSeatSection.HcTrain.SeatSelections = new RCSeatSeatSelection[1]
		{
			new RCSeatSeatSelection
			{
				GoshaNo = ((rSRsltHcTrain == null) ? 0 : rSRsltHcTrain.GsNo),
				BlockNo = null,
				ASeki = null,
				BSeki = null,
				CSeki = null,
				DSeki = null,
				ESeki = null,
				FSeki = null
			}
		};
		return rCSeatSection;
	}

	/// <summary>
	/// Replaces DtaSokiRsInfo with a new record holding one fare section. Passenger counts and
	/// HakkenHoshiki come from DtaObSokiTrList, date and times from the RosenInfo of
	/// DtaObSokiItems, and station codes from DtaObSokiVacRst. Train fields come from the first
	/// element of SectionArray, so that array and RyokinKukanArray need at least one element.
	/// </summary>
	public void SetDtaSokiRsInfoFor108()
	{
		DtaSokiRsInfo dtaSokiRsInfo = new DtaSokiRsInfo();
		DtaObSokiTrList dtaObSokiTrList = localDataStore.GetDataStore<DtaObSokiTrList>();
		dtaSokiRsInfo.Adult = dtaObSokiTrList.ObSokiTrList.Adult;
		dtaSokiRsInfo.Child = dtaObSokiTrList.ObSokiTrList.Child;
		dtaSokiRsInfo.UtKasan = dtaObSokiTrList.ObSokiTrList.UtKasan;
		// The JouHenMae fields are cleared here, whereas SetDtaSokiRsChgInfo copies them from
		// DtaObSokiTrList.
		dtaSokiRsInfo.JouHenMaeYoyakuNo = null;
		dtaSokiRsInfo.JouHenMaeJousyaYy = null;
		dtaSokiRsInfo.JouHenMaeJousyaMm = null;
		dtaSokiRsInfo.JouHenMaeJousyaDd = null;
		DtaObSokiItems dtaObSokiItems = localDataStore.GetDataStore<DtaObSokiItems>();
		DtaObSokiVacRst dtaObSokiVacRst = localDataStore.GetDataStore<DtaObSokiVacRst>();
		dtaSokiRsInfo.RyokinKukanArray = new RsRyokinKukanArray[1]
		{
			new RsRyokinKukanArray
			{
				KukanSeqNo = 1,
				JousyaYy = dtaObSokiItems.ObSokiItems.RosenInfo.JoshaYy,
				JousyaMm = dtaObSokiItems.ObSokiItems.RosenInfo.JoshaMm,
				JousyaDd = dtaObSokiItems.ObSokiItems.RosenInfo.JoshaDd,
				DepartThh = dtaObSokiItems.ObSokiItems.RosenInfo.DeparttHh,
				DepartTmm = dtaObSokiItems.ObSokiItems.RosenInfo.DeparttMm,
				ArrivalThh = dtaObSokiItems.ObSokiItems.RosenInfo.ArrivaltHh,
				ArrivalTmm = dtaObSokiItems.ObSokiItems.RosenInfo.ArrivaltMm,
				JekiCd = dtaObSokiVacRst.ObSokiVacRst.JekiCd,
				KekiCd = dtaObSokiVacRst.ObSokiVacRst.KekiCd,
				JoGe = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.Joge,
				TrainName = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.TrainName,
				TrainNo = Functions.ToInt(dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.TrainNo),
				SetsubiSbt = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.SetsubiSbt,
				Kinkitu = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.Kinkitu,
				HakkenHoshiki = dtaObSokiTrList.ObSokiTrList.RyokinKukanArray[0].HakkenHoshiki,
				RyoWbsbt = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.WbCode,
				RyoKikakuCd = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.KkCode
			}
		};
		// Always 1, matching the single-element array built above.
		dtaSokiRsInfo.KukanCount = dtaSokiRsInfo.RyokinKukanArray.Length;
		localDataStore.SetDataStore(dtaSokiRsInfo);
	}

	/// <summary>
	/// Replaces DtaSokiRsChgInfo with a new record. It holds reservation identifiers from
	/// DtaNadtil, fare-ticket data from the TrList, VacCond and first train of VacRst, and one fare
	/// section. That section's seat fields start null; SetRyokinKenZasekiInfo or
	/// SetEarlyReservationApplicationInfo fill them later from the stored record.
	/// </summary>
	public void SetDtaSokiRsChgInfo()
	{
		DtaSokiRsChgInfo dtaSokiRsChgInfo = new DtaSokiRsChgInfo();
		DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
		dtaSokiRsChgInfo.YoyakuNo = dtaNadtil.YoyakuNo;
		dtaSokiRsChgInfo.PnrRef = dtaNadtil.PnrRef;
		dtaSokiRsChgInfo.YoyakujunNo = Functions.Toint(dtaNadtil.YoyakujyunNo);
		DtaObSokiTrList dtaObSokiTrList = localDataStore.GetDataStore<DtaObSokiTrList>();
		DtaObSokiVacCond dtaObSokiVacCond = localDataStore.GetDataStore<DtaObSokiVacCond>();
		DtaObSokiVacRst dtaObSokiVacRst = localDataStore.GetDataStore<DtaObSokiVacRst>();
		dtaSokiRsChgInfo.RyokinkenInfo = new RyokinkenInfo
		{
			Adult = dtaObSokiTrList.ObSokiTrList.Adult,
			Child = dtaObSokiTrList.ObSokiTrList.Child,
			UtKasan = dtaObSokiTrList.ObSokiTrList.UtKasan,
			JouHenMaeYoyakuNo = dtaObSokiTrList.ObSokiTrList.JouHenMaeYoyakuNo,
			JouHenMaeJousyaYy = dtaObSokiTrList.ObSokiTrList.JouHenMaeJousyaYy,
			JouHenMaeJousyaMm = dtaObSokiTrList.ObSokiTrList.JouHenMaeJousyaMm,
			JouHenMaeJousyaDd = dtaObSokiTrList.ObSokiTrList.JouHenMaeJousyaDd,
			HikitsugiHgkSiteiUmu = dtaObSokiVacCond.ObSokiVacCond.HikitsugiHgkSiteiUmu,
			YusoStatus = dtaObSokiVacRst.ObSokiVacRst.TrainInfoArray[0].YusoStatus
		};
		DtaObSokiItems dtaObSokiItems = localDataStore.GetDataStore<DtaObSokiItems>();
		dtaSokiRsChgInfo.RyokinKukanInfoArray = new RyokinKukanInfoArray[1]
		{
			new RyokinKukanInfoArray
			{
				KukanSeqNo = 1,
				JousyaYy = dtaObSokiItems.ObSokiItems.RosenInfo.JoshaYy,
				JousyaMm = dtaObSokiItems.ObSokiItems.RosenInfo.JoshaMm,
				JousyaDd = dtaObSokiItems.ObSokiItems.RosenInfo.JoshaDd,
				DepartThh = dtaObSokiItems.ObSokiItems.RosenInfo.DeparttHh,
				DepartTmm = dtaObSokiItems.ObSokiItems.RosenInfo.DeparttMm,
				ArrivalThh = dtaObSokiItems.ObSokiItems.RosenInfo.ArrivaltHh,
				ArrivalTmm = dtaObSokiItems.ObSokiItems.RosenInfo.ArrivaltMm,
				JekiCd = dtaObSokiVacRst.ObSokiVacRst.JekiCd,
				KekiCd = dtaObSokiVacRst.ObSokiVacRst.KekiCd,
				JoGe = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.Joge,
				TrainName = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.TrainName,
				TrainNo = Functions.ToInt(dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.TrainNo),
				SetsubiSbt = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.SetsubiSbt,
				Kinkitu = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.Kinkitu,
				GoshaSkbt = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.GoshaSkbt,
				SharyonaiIchi = null,
				Disperse = null,
				Madotsu = null,
				Zohyoji = null,
				NiretsusekiFlg = null,
				ZasekiKeishiki = null,
				ZasekiHairetsu = null,
				HakkenHoshiki = dtaObSokiTrList.ObSokiTrList.RyokinKukanArray[0].HakkenHoshiki,
				RyoWbsbt = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.WbCode,
				RyoKikakuCd = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.KkCode,
				Danretsu = null,
				GoshanoShitei = null,
				ZasekiCount = null
			}
		};
		// The section count is stored on RyokinkenInfo, unlike DtaSokiRsInfo where it sits on the
		// record itself.
		dtaSokiRsChgInfo.RyokinkenInfo.KukanCount = dtaSokiRsChgInfo.RyokinKukanInfoArray.Length;
		localDataStore.SetDataStore(dtaSokiRsChgInfo);
	}

	/// <summary>
	/// Fills the first fare section's seat fields from the current seat map and screen choice. With
	/// auto-select on, format and arrangement are set and the car number is null; with it off, the
	/// reverse holds.
	/// </summary>
	private void SetRyokinKenZasekiInfo()
	{
		DtaSokiRsChgInfo dtaSokiRsChgInfo = localDataStore.GetDataStore<DtaSokiRsChgInfo>();
		RyokinKukanInfoArray ryokinKukanInfoArray = dtaSokiRsChgInfo.RyokinKukanInfoArray[0];
		ryokinKukanInfoArray.ZasekiKeishiki = GetZasekiKeishiki();
		ryokinKukanInfoArray.ZasekiHairetsu = GetZasekiHairetsu();
		ryokinKukanInfoArray.GoshanoShitei = GetGoshaBangoShitei();
		dtaSokiRsChgInfo.RyokinkenZasekiInfoArray = GetRyokinkenZasekiInfoArray();
		dtaSokiRsChgInfo.RyokinKukanInfoArray[0] = ryokinKukanInfoArray;
		localDataStore.SetDataStore(dtaSokiRsChgInfo);
	}

	private string GetZasekiKeishiki()
	{
		// Reads the first seat map only, and only while auto-select is checked. A missing or empty
		// map gives null.
		if (EntScreenData.IsCheckedAutoSelect && localDataStore.GetDataStore<DtaSTMap>() != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length != 0)
		{
			return localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiKeishiki;
		}
		return null;
	}

	private string GetZasekiHairetsu()
	{
		if (EntScreenData.IsCheckedAutoSelect && localDataStore.GetDataStore<DtaSTMap>() != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length != 0)
		{
			return localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiHairetsu;
		}
		return null;
	}

	private int? GetGoshaBangoShitei()
	{
		// The opposite test to the two methods above: a car number is returned only while
		// auto-select is unchecked.
		if (!EntScreenData.IsCheckedAutoSelect && localDataStore.GetDataStore<DtaSTMap>() != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length != 0)
		{
			return localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo;
		}
		return null;
	}

	/// <summary>
	/// Returns null when auto-select is checked. Otherwise it returns one entry per block number
	/// found in selected; an empty selection gives an empty array, not null.
	/// </summary>
	private RyokinkenZasekiInfoArray[] GetRyokinkenZasekiInfoArray()
	{
		List<RyokinkenZasekiInfoArray> list = new List<RyokinkenZasekiInfoArray>();
		if (!EntScreenData.IsCheckedAutoSelect)
		{
			DtaObSokiItems dtaObSokiItems = localDataStore.GetDataStore<DtaObSokiItems>();
			for (int i = 0; i < selected.Count; i++)
			{
				// A block already in the list gets only the field for this entry's seat letter
				// updated. For example, selections (block 3, "A"), (block 3, "C"), (block 5, "B")
				// give two entries, "3" and "5".
				if (list.Where((RyokinkenZasekiInfoArray seatSel) => seatSel.BlockNo == selected[i].nBlock.ToString()).Count() > 0)
				{
					{
						foreach (RyokinkenZasekiInfoArray item in list)
						{
							if (!(item.BlockNo == selected[i].nBlock.ToString()))
							{
								continue;
							}
							// A letter outside A to F leaves the existing entry unchanged.
							switch (selected[i].strSeki)
							{
							case "A":
								item.ASeki = IsSelectedSeat(i, "A");
								break;
							case "B":
								item.BSeki = IsSelectedSeat(i, "B");
								break;
							case "C":
								item.CSeki = IsSelectedSeat(i, "C");
								break;
							case "D":
								item.DSeki = IsSelectedSeat(i, "D");
								break;
							case "E":
								item.ESeki = IsSelectedSeat(i, "E");
								break;
							case "F":
								item.FSeki = IsSelectedSeat(i, "F");
								break;
							}
							break;
						}
						continue;
					}
				}
				// The first selection in a block fills all six letter fields. Tuban and KukanSeqNo
				// come from the first element of SectionArray.
				list.Add(new RyokinkenZasekiInfoArray
				{
					Tuban = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.TrainBan,
					KukanSeqNo = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.KukanSeqNo,
					BlockNo = selected[i].nBlock.ToString(),
					ASeki = IsSelectedSeat(i, "A"),
					BSeki = IsSelectedSeat(i, "B"),
					CSeki = IsSelectedSeat(i, "C"),
					DSeki = IsSelectedSeat(i, "D"),
					ESeki = IsSelectedSeat(i, "E"),
					FSeki = IsSelectedSeat(i, "F")
				});
			}
		}
		else
		{
			return null;
		}
		return list.ToArray();
	}

	/// <summary>
	/// Clears only the seat array of the stored change record; every other field stays as it was.
	/// </summary>
	private void InitRyokinKenZasekiInfoHairetsu()
	{
		DtaSokiRsChgInfo dtaSokiRsChgInfo = localDataStore.GetDataStore<DtaSokiRsChgInfo>();
		dtaSokiRsChgInfo.RyokinkenZasekiInfoArray = null;
		localDataStore.SetDataStore(dtaSokiRsChgInfo);
	}

	/// <summary>
	/// Unlike SetRyokinKenZasekiInfo, this copies format and arrangement from the first seat map
	/// whatever auto-select is. It also sets the seat count. The seat array is refreshed even when
	/// no seat map exists.
	/// </summary>
	private void SetEarlyReservationApplicationInfo()
	{
		DtaSokiRsChgInfo dtaSokiRsChgInfo = localDataStore.GetDataStore<DtaSokiRsChgInfo>();
		if (localDataStore.GetDataStore<DtaSTMap>() != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length != 0)
		{
			dtaSokiRsChgInfo.RyokinKukanInfoArray[0].ZasekiKeishiki = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiKeishiki;
			dtaSokiRsChgInfo.RyokinKukanInfoArray[0].ZasekiHairetsu = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiHairetsu;
			dtaSokiRsChgInfo.RyokinKukanInfoArray[0].GoshanoShitei = GetGoshaBangoShitei();
			dtaSokiRsChgInfo.RyokinKukanInfoArray[0].ZasekiCount = GetZasekiIchiShiteiInfo();
		}
		dtaSokiRsChgInfo.RyokinkenZasekiInfoArray = GetRyokinkenZasekiInfoArray();
		localDataStore.SetDataStore(dtaSokiRsChgInfo);
	}

	/// <summary>
	/// Null with auto-select. Otherwise the passenger total, for example 2 adults and 1 child gives
	/// 3.
	/// </summary>
	private int? GetZasekiIchiShiteiInfo()
	{
		if (EntScreenData.IsCheckedAutoSelect)
		{
			return null;
		}
		DtaObSokiTrList dtaObSokiTrList = localDataStore.GetDataStore<DtaObSokiTrList>();
		return dtaObSokiTrList.ObSokiTrList.Adult + dtaObSokiTrList.ObSokiTrList.Child;
	}
}
