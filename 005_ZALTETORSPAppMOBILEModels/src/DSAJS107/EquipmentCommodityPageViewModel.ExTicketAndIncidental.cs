/*
 * Works out which discounted fare facilities apply to a multi-leg journey, and what vacancy and
 * incidental data go with them. GetExTicketDataCalculate takes the three legs ending at the given
 * leg and turns each leg's selected seat frame into a type code with GetWakuCollection. It then
 * narrows a copy of the stored ExTickets to those codes and to the allowed discount and plan
 * facilities, calling JudgeMobileAppNoAvailable2 and returning null when nothing is left.
 * GetVacancySeatInfomationDiscountArea joins each ticket's facilities to the seat frames of its
 * start section to build VacantType rows, and the GetIncidental helpers pick a leg by RosenNo
 * offset and report whether a train-desk variant was selected there.
 */
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable disable
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
  public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
  {
    private ItemsExTicket GetExTicketDataCalculate(
      EquipmentCommodityPageEntity aEntity,
      RouteInformationAreaEntity rosenArea)
    {
      RouteInformationAreaEntity entityJ = aEntity.RouteInformationAreaInfo.Where<RouteInformationAreaEntity>(item => item.RosenNo == rosenArea.RosenNo - 2 && item.StrainSkbt == eStrainIsHcTrain.タ.EnumToString()).FirstOrDefault<RouteInformationAreaEntity>();
      RouteInformationAreaEntity entityI = aEntity.RouteInformationAreaInfo.Where<RouteInformationAreaEntity>(item => item.RosenNo == rosenArea.RosenNo - 1 && item.StrainSkbt == eStrainIsHcTrain.タ.EnumToString()).FirstOrDefault<RouteInformationAreaEntity>();
      RouteInformationAreaEntity entityK = aEntity.RouteInformationAreaInfo.Where<RouteInformationAreaEntity>(item => item.RosenNo == rosenArea.RosenNo && item.StrainSkbt == eStrainIsHcTrain.タ.EnumToString()).FirstOrDefault<RouteInformationAreaEntity>();
      // One type code per leg, in J, I, K order; a leg with no selected frame gives an empty
      // string, which still takes part in the equality match below.
      string shubetuFirst = this.GetWakuCollection(entityJ);
      string shubetuSecond = this.GetWakuCollection(entityI);
      string shubetuThird = this.GetWakuCollection(entityK);
      // Works on a deep copy of the stored DtaItems, so filtering ExFacilities below leaves the
      // data store untouched. The ticket must start at leg J and end at leg K, including the
      // station codes. No such ticket runs the no-availability handling, as an empty result does.
      ItemsExTicket exTicket = ObjectExtends.DeepCopy<DtaItems>((object) this.localDataStore.GetDataStore<DtaItems>()).ExTickets.Where<ItemsExTicket>(data => data.RosenB == entityJ.RosenNo && data.RosennE == entityK.RosenNo && data.JEkico == entityJ.JCode && data.KEkiCd == entityK.KCode).FirstOrDefault<ItemsExTicket>();
      if (exTicket == null)
      {
        this.JudgeMobileAppNoAvailable2();
        return null;
      }
      // Keeps facilities whose three SeSyubetu codes match the legs position by position, for
      // example Haza, Roza, Aza for J, I, K.
      exTicket.ExFacilities = exTicket.ExFacilities.Where<ItemsExFacility>(data => data.SeSyubetu1 == shubetuFirst && data.SeSyubetu2 == shubetuSecond && data.SeSyubetu3 == shubetuThird).ToArray<ItemsExFacility>();
      // A separate copy is needed because exTicket.ExFacilities is reassigned below, and
      // the two subsets must both be taken from the same filtered list.
      ItemsExTicket kiwariTicket = ObjectExtends.DeepCopy<ItemsExTicket>((object) exTicket);
      // Discount subset: facilities with discount type PRICE_DISCOUNT_TYPE whose RyoKiwariKbn is
      // listed in inKiwari.
      kiwariTicket.ExFacilities = exTicket.ExFacilities.Where<ItemsExFacility>(data => data.RyoWbSbt == PRICE_DISCOUNT_TYPE && this.inKiwari.Contains(data.RyoKiwariKbn)).ToArray<ItemsExFacility>();
      // Plan subset requires a null RyoKiwariKbn, so no facility can be in both subsets; it is
      // ordered by the first leg's type code.
      List<ItemsExFacility> kikakuFacilities = exTicket.ExFacilities.Where<ItemsExFacility>(item => this.inKikaku.Contains(item.RyoKikakuCd) && item.RyoWbSbt == PRICE_DISCOUNT_TYPE && item.RyoKiwariKbn == null).OrderBy<ItemsExFacility, string>(item => item.SeSyubetu1).ToList<ItemsExFacility>();
      List<ItemsExFacility> mergedFacilities = kiwariTicket.ExFacilities.ToList<ItemsExFacility>();
      mergedFacilities.AddRange(kikakuFacilities);
      // The result lists discount facilities first, in their filtered order, then plan facilities;
      // facilities that fit neither subset are dropped here.
      exTicket.ExFacilities = mergedFacilities.ToArray();
      List<ItemsExFacility> keptFacilities = new List<ItemsExFacility>();
      foreach (ItemsExFacility exFacility in exTicket.ExFacilities)
      {
        // Special facilities are dropped when DtaPHCond.Child holds a non-zero value, and
        // otherwise kept only if OtokyuSyoKbn is in _shubetuCollection. For example, Child 2 drops
        // them, while Child 0 or null keeps a listed one. Every other facility passes through.
        if (exFacility.RyoKiwariKbn == EnumProccessor.EnumToString<Category>(Category.Special))
        {
          int? child = this.localDataStore.GetDataStore<DtaPHCond>().Child;
          if (child.HasValue)
          {
            child = this.localDataStore.GetDataStore<DtaPHCond>().Child;
            // True only when Child is exactly 0; the value is read from the store again rather
            // than reusing the first read.
            if (!(child.GetValueOrDefault() == 0 & child.HasValue))
              continue;
          }
          if (this._shubetuCollection.Contains(exFacility.OtokyuSyoKbn))
            keptFacilities.Add(exFacility);
        }
        else
          keptFacilities.Add(exFacility);
      }
      exTicket.ExFacilities = keptFacilities.ToArray();
      // Filtering everything away is handled the same way as finding no ticket.
      if (exTicket.ExFacilities.Count<ItemsExFacility>() == 0)
      {
        this.JudgeMobileAppNoAvailable2();
        return null;
      }
      return exTicket;
    }

    /// <summary>
    /// The first selected horizontal frame wins, checked in a fixed order: Haza, HazaTrainDesk,
    /// Roza, RozaTrainDesk, Aza, Free. A train-desk variant maps to the same code as its plain
    /// facility, and a null facility or frame counts as not selected.
    /// </summary>
    private string GetWakuCollection(RouteInformationAreaEntity rosenArea)
    {
      if (rosenArea.HazaFacility != null && rosenArea.HazaFacility.WakuForHorizontal != null && rosenArea.HazaFacility.WakuForHorizontal.IsSelected)
        return EnumProccessor.EnumToString<eFacilityType>(eFacilityType.Haza);
      if (rosenArea.HazaTrainDeskFacility != null && rosenArea.HazaTrainDeskFacility.WakuForHorizontal != null && rosenArea.HazaTrainDeskFacility.WakuForHorizontal.IsSelected)
        return EnumProccessor.EnumToString<eFacilityType>(eFacilityType.Haza);
      if (rosenArea.RozaFacility != null && rosenArea.RozaFacility.WakuForHorizontal != null && rosenArea.RozaFacility.WakuForHorizontal.IsSelected)
        return EnumProccessor.EnumToString<eFacilityType>(eFacilityType.Roza);
      if (rosenArea.RozaTrainDeskFacility != null && rosenArea.RozaTrainDeskFacility.WakuForHorizontal != null && rosenArea.RozaTrainDeskFacility.WakuForHorizontal.IsSelected)
        return EnumProccessor.EnumToString<eFacilityType>(eFacilityType.Roza);
      if (rosenArea.AzaFacility != null && rosenArea.AzaFacility.WakuForHorizontal != null && rosenArea.AzaFacility.WakuForHorizontal.IsSelected)
        return EnumProccessor.EnumToString<eFacilityType>(eFacilityType.Aza);
      return rosenArea.FreeFacility != null && rosenArea.FreeFacility.WakuForHorizontal != null && rosenArea.FreeFacility.WakuForHorizontal.IsSelected ? EnumProccessor.EnumToString<eFacilityType>(eFacilityType.Free) : string.Empty;
    }

    /// <summary>
    /// Builds one VacantType per seat frame that matches a ticket facility; a ticket whose start
    /// section or start facility cannot be found adds nothing.
    /// </summary>
    private List<VacantType> GetVacancySeatInfomationDiscountArea(
      DtaItems trItem)
    {
      List<VacantType> vacantTypes = new List<VacantType>();
      trItem.ExTickets.ToList<ItemsExTicket>().ForEach(ticket =>
      {
        // The start facility type comes from the first ExFacility, so every ticket needs at least
        // one facility, since indexing an empty array throws.
        string seShubetuSta = ticket.ExFacilities[0].SeSyubetu1;
        // The start section is looked up in InnerData, not in trItem; trItem is only used for the
        // incidental value below.
        ItemsSection startSection = this.InnerData.sections.Where<ItemsSection>(sec => sec.RosenNo == ticket.RosenB).FirstOrDefault<ItemsSection>();
        if (startSection == null)
          return;
        string incidental = null;
        // Incidental stays null when trItem has no matching section or facility. Null is then
        // matched against facilities whose Incidental is also null.
        ItemsFacility itemsFacility = trItem.Sections?.FirstOrDefault<ItemsSection>(s => s.RosenNo == ticket.RosenB)?.Facilities?.FirstOrDefault<ItemsFacility>(f => f.SeShubetu == seShubetuSta);
        if (itemsFacility != null)
          incidental = itemsFacility.Incidental;
        ItemsFacility startFacility = startSection.Facilities.Where<ItemsFacility>(fac => fac.SeShubetu == seShubetuSta && fac.Incidental == incidental).FirstOrDefault<ItemsFacility>();
        if (startFacility == null)
          return;
        // Joined on an anonymous key of WkShu and WakuNo. Anonymous types compare by member
        // values, so boxing them as object still matches by value. Each matching pair yields one
        // row, so a frame matching two facilities gives two rows.
        startFacility.Wakus.ToList<Waku>().Join((IEnumerable<ItemsExFacility>) ticket.ExFacilities.ToList<ItemsExFacility>(), (Func<Waku, object>) (waku => (object) new
        {
          WkShu = waku.WkShu,
          WakuNo = waku.WakuNo
        }), (Func<ItemsExFacility, object>) (exfac => (object) new
        {
          WkShu = exfac.WkShu,
          WakuNo = exfac.WakuNo
        }), (waku, exfac) => new
        {
          RosenNo = ticket.RosenB,
          Setubi = startFacility.SeShubetu,
          exFacility = exfac,
          Vacant = waku.VacantSeatStat,
          Incidental = startFacility.Incidental
        }).ToList().ForEach(startItem =>
        {
          // RosenNo, Shubetu and Incidental come from the start section and facility, and the
          // remaining fields come from the ticket facility. Vacant is true only when the status
          // string equals the eSeatsVctType.Vacant string.
          VacantType vacantType = new VacantType()
          {
            RosenNo = startItem.RosenNo,
            Shubetu = startItem.Setubi,
            KiwariKubun = startItem.exFacility.RyoKiwariKbn,
            KikakuCode = startItem.exFacility.RyoKikakuCd,
            WkShu = startItem.exFacility.WkShu,
            WakuNo = startItem.exFacility.WakuNo,
            Vacant = startItem.Vacant == EnumProccessor.EnumToString<eSeatsVctType>(eSeatsVctType.Vacant),
            Incidental = startItem.Incidental,
            ChoiceOtoKyuKbn = startItem.exFacility.OtokyuSyoKbn
          };
          vacantTypes.Add(vacantType);
        });
      });
      return vacantTypes;
    }

    /// <summary>
    /// The tow-train helpers cover two legs at offsets -1 and 0 from the given RosenNo. A missing
    /// leg passes null to GetIncidentalFirst.
    /// </summary>
    private string GetIncidentalFirstOfTowtrain(
      EquipmentCommodityPageEntity aEntity,
      RouteInformationAreaEntity rosenArea)
    {
      RouteInformationAreaEntity legArea = aEntity.RouteInformationAreaInfo.Where<RouteInformationAreaEntity>(item => item.RosenNo == rosenArea.RosenNo - 1 && item.StrainSkbt == eStrainIsHcTrain.タ.EnumToString()).FirstOrDefault<RouteInformationAreaEntity>();
      return this.GetIncidentalFirst(legArea);
    }

    private string GetIncidentalSecondOfTowtrain(
      EquipmentCommodityPageEntity aEntity,
      RouteInformationAreaEntity rosenArea)
    {
      RouteInformationAreaEntity legArea = aEntity.RouteInformationAreaInfo.Where<RouteInformationAreaEntity>(item => item.RosenNo == rosenArea.RosenNo && item.StrainSkbt == eStrainIsHcTrain.タ.EnumToString()).FirstOrDefault<RouteInformationAreaEntity>();
      return this.GetIncidentalFirst(legArea);
    }

    private string GetIncidentalFirst(
      EquipmentCommodityPageEntity aEntity,
      RouteInformationAreaEntity rosenArea)
    {
      RouteInformationAreaEntity legArea = aEntity.RouteInformationAreaInfo.Where<RouteInformationAreaEntity>(item => item.RosenNo == rosenArea.RosenNo - 2 && item.StrainSkbt == eStrainIsHcTrain.タ.EnumToString()).FirstOrDefault<RouteInformationAreaEntity>();
      return this.GetIncidentalFirst(legArea);
    }

    private string GetIncidentalSecond(
      EquipmentCommodityPageEntity aEntity,
      RouteInformationAreaEntity rosenArea)
    {
      RouteInformationAreaEntity legArea = aEntity.RouteInformationAreaInfo.Where<RouteInformationAreaEntity>(item => item.RosenNo == rosenArea.RosenNo - 1 && item.StrainSkbt == eStrainIsHcTrain.タ.EnumToString()).FirstOrDefault<RouteInformationAreaEntity>();
      return this.GetIncidentalFirst(legArea);
    }

    private string GetIncidentalThrid(
      EquipmentCommodityPageEntity aEntity,
      RouteInformationAreaEntity rosenArea)
    {
      RouteInformationAreaEntity legArea = aEntity.RouteInformationAreaInfo.Where<RouteInformationAreaEntity>(item => item.RosenNo == rosenArea.RosenNo && item.StrainSkbt == eStrainIsHcTrain.タ.EnumToString()).FirstOrDefault<RouteInformationAreaEntity>();
      return this.GetIncidentalFirst(legArea);
    }

    /// <summary>
    /// Returns TrainDesk only when the first selected frame in the check order is a train-desk
    /// variant. If Haza and HazaTrainDesk are both selected, the result is null because Haza is
    /// checked first. Free is not checked, and every other case gives null.
    /// </summary>
    private string GetIncidentalFirst(RouteInformationAreaEntity rosenArea)
    {
      if (rosenArea.HazaFacility != null && rosenArea.HazaFacility.WakuForHorizontal != null && rosenArea.HazaFacility.WakuForHorizontal.IsSelected)
        return null;
      if (rosenArea.HazaTrainDeskFacility != null && rosenArea.HazaTrainDeskFacility.WakuForHorizontal != null && rosenArea.HazaTrainDeskFacility.WakuForHorizontal.IsSelected)
        return TrainDesk;
      if (rosenArea.RozaFacility != null && rosenArea.RozaFacility.WakuForHorizontal != null && rosenArea.RozaFacility.WakuForHorizontal.IsSelected)
        return null;
      if (rosenArea.RozaTrainDeskFacility != null && rosenArea.RozaTrainDeskFacility.WakuForHorizontal != null && rosenArea.RozaTrainDeskFacility.WakuForHorizontal.IsSelected)
        return TrainDesk;
      if (rosenArea.AzaFacility != null && rosenArea.AzaFacility.WakuForHorizontal != null && rosenArea.AzaFacility.WakuForHorizontal.IsSelected)
        return null;
      return null;
    }
  }
}
