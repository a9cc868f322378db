/*
 * Builds per-seat vacancy records from a ticket item and picks the incidental value for route
 * entries. Vacancy records come from joining a ticket's extended facilities with the matching
 * facility's slots in InnerData.sections, keyed by route, facility type and incidental. The
 * incidental lookups pick one route-information entry at an offset of 0, 1 or 2 below a given
 * route number, filtered to the HazaHonsen1 train kind. They pass it to the single-entry
 * GetIncidentalFirst, which returns TrainDesk or null depending on which facility slot is
 * selected.
 */
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;

/// <summary>
/// 設備機材品目入力画面
/// </summary>
public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
  #region 合図メソッド

  /// <summary>
  /// 【内部】出発の空座席情報
  /// </summary>
  /// <param name="trItem"></param>
  /// <returns></returns>
  private List<VacantType> GetVacancySeatInfomationDiscountArea(ONPRE.Common.API.Model.DTA.DtaItems trItem)
  {
    //空座席情報作成
    List<VacantType> makeDataList = new();
    // A null ticket list gives null, while tickets that match nothing give an empty list, so
    // callers must handle both results.
    if (trItem.ExTickets == null) return null;
    trItem.ExTickets.ToList().ForEach(ticket =>
    {
      // The facility type comes from the ticket's first extended facility only, so each ticket is
      // expected to carry at least one.
      string seShubetuSta = ticket.ExFacilities[0].SeSyubetu1;
      var startSec = InnerData.sections.Where(sec => sec.RosenNo == ticket.RosenB).FirstOrDefault();
      if (startSec != null)
      {
        // The incidental is read from the item's own section for the same route and facility type.
        // Any missing link yields null, and the match below then looks for a facility whose
        // Incidental is null.
        string incidental = trItem.Sections?.FirstOrDefault(s => s.RosenNo == ticket.RosenB)?.Facilities?.FirstOrDefault(f => f.SeShubetu == seShubetuSta)?.Incidental;
        var startFacility = startSec.Facilities.Where(fac => fac.SeShubetu == seShubetuSta && fac.Incidental == incidental).FirstOrDefault();
        if (startFacility != null)
        {
          // Only slots whose (WkShu, WakuNo) pair also appears in the ticket's extended facilities
          // produce records. Each matching pair yields one record, so duplicate keys on either
          // side multiply the output.
          startFacility.Wakus
          .Join(ticket.ExFacilities,
              waku => new { waku.WkShu, waku.WakuNo },
              exfac => new { exfac.WkShu, exfac.WakuNo },
              (waku, exfac) => new { RosenNo = ticket.RosenB, Setubi = startFacility.SeShubetu, exFacility = exfac, Vacant = waku.VacantSeatStat, Incidental = startFacility.Incidental })
              .ToList()
              .ForEach(startItem =>
              {
                VacantType addData = new VacantType();
                addData.RosenNo = startItem.RosenNo;
                addData.Shubetu = startItem.Setubi;
                addData.KiwariKubun = startItem.exFacility.RyoKiwariKbn;
                addData.KikakuCode = startItem.exFacility.RyoKikakuCd;
                addData.WkShu = startItem.exFacility.WkShu;
                addData.WakuNo = startItem.exFacility.WakuNo;
                // Vacant is true only for status "3"; every other status, including null, gives
                // false.
                addData.Vacant = startItem.Vacant == "3" ? true : false;
                addData.Incidental = startItem.Incidental;
                addData.ChoiceOtoKyuKbn = startItem.exFacility.OtokyuSyoKbn;
                makeDataList.Add(addData);
              });

        }
      }
    });

    return makeDataList;
  }

  #region 機器使用のメソッド
  /// <summary>
  /// 合図 トワトレイン1
  /// </summary>
  /// <param name="aEntity"></param>
  /// <param name="rosenArea"></param>
  /// <returns></returns>
  private string GetIncidentalFirstOfTowtrain(QREquipmentCommodityPageEntity aEntity, QRRouteInformationAreaEntity rosenArea)
  {
    // Looks one route before the given one, so for RosenNo 5 it reads the entry with RosenNo 4.
    // This is the same entry GetIncidentalSecond selects.
    var twtType1 = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo - 1
    && item.StrainSkbt == eStrainIsHcTrain.HazaHonsen1.EnumToString()).FirstOrDefault();
    return GetIncidentalFirst(twtType1);
  }
  /// <summary>
  /// 合図 トワトレイン2
  /// </summary>
  /// <param name="aEntity"></param>
  /// <param name="rosenArea"></param>
  /// <returns></returns>
  private string GetIncidentalSecondOfTowtrain(QREquipmentCommodityPageEntity aEntity, QRRouteInformationAreaEntity rosenArea)
  {
    // Uses the given route itself, which is the same entry GetIncidentalThrid selects.
    var twtType2 = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo
    && item.StrainSkbt == eStrainIsHcTrain.HazaHonsen1.EnumToString()).FirstOrDefault();
    return GetIncidentalFirst(twtType2);
  }

  #endregion

  #region 機材使用のメソッド
  /// <summary>
  /// 合図 線名計
  /// </summary>
  /// <param name="aEntity"></param>
  /// <param name="rosenArea"></param>
  /// <returns></returns>
  private string GetIncidentalFirst(QREquipmentCommodityPageEntity aEntity, QRRouteInformationAreaEntity rosenArea)
  {
    // The three overloads read offsets 2, 1 and 0 below the given route. For RosenNo 5, First
    // reads entry 3, Second reads 4 and Third reads 5. Only the first entry of HazaHonsen1 kind
    // counts.
    var type1 = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo - 2
    && item.StrainSkbt == eStrainIsHcTrain.HazaHonsen1.EnumToString()).FirstOrDefault();
    return GetIncidentalFirst(type1);

  }

  /// <summary>
  /// 合図 線名計
  /// </summary>
  /// <param name="aEntity"></param>
  /// <param name="rosenArea"></param>
  /// <returns></returns>
  private string GetIncidentalSecond(QREquipmentCommodityPageEntity aEntity, QRRouteInformationAreaEntity rosenArea)
  {
    var type2 = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo - 1
    && item.StrainSkbt == eStrainIsHcTrain.HazaHonsen1.EnumToString()).FirstOrDefault();
    return GetIncidentalFirst(type2);

  }

  /// <summary>
  /// 合図 線名計
  /// </summary>
  /// <param name="aEntity"></param>
  /// <param name="rosenArea"></param>
  /// <returns></returns>
  private string GetIncidentalThrid(QREquipmentCommodityPageEntity aEntity, QRRouteInformationAreaEntity rosenArea)
  {
    var type3 = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo
    && item.StrainSkbt == eStrainIsHcTrain.HazaHonsen1.EnumToString()).FirstOrDefault();
    return GetIncidentalFirst(type3);
  }

  /// <summary>
  /// 合図の取得
  /// </summary>
  /// <param name="rosenArea"></param>
  /// <returns></returns>
  private string GetIncidentalFirst(QRRouteInformationAreaEntity rosenArea)
  {
    // No matching route entry means no incidental.
    if (rosenArea == null) return null;

    //合図なしの場合
    if (rosenArea.HazaFacility != null && rosenArea.HazaFacility.WakuForHorizontal != null && rosenArea.HazaFacility.WakuForHorizontal.IsSelected)
    {
      return null;
    }

    // The checks run in a fixed order and the first selected slot decides. A selected Haza slot
    // returns null even when the Haza train-desk slot is also selected, so reordering these checks
    // changes results.
    if (rosenArea.HazaTrainDeskFacility != null && rosenArea.HazaTrainDeskFacility.WakuForHorizontal != null && rosenArea.HazaTrainDeskFacility.WakuForHorizontal.IsSelected)
    {
      // TrainDesk is the only non-null value this method can return.
      return TrainDesk;
    }

    if (rosenArea.RozaFacility != null && rosenArea.RozaFacility.WakuForHorizontal != null && rosenArea.RozaFacility.WakuForHorizontal.IsSelected)
    {
      return null;
    }

    if (rosenArea.RozaTrainDeskFacility != null && rosenArea.RozaTrainDeskFacility.WakuForHorizontal != null && rosenArea.RozaTrainDeskFacility.WakuForHorizontal.IsSelected)
    {
      return TrainDesk;
    }

    if (rosenArea.AzaFacility != null && rosenArea.AzaFacility.WakuForHorizontal != null && rosenArea.AzaFacility.WakuForHorizontal.IsSelected)
    {
      return null;
    }

    // A selected free slot and the case of no selected slot both end in null.
    if (rosenArea.FreeFacility != null && rosenArea.FreeFacility.WakuForHorizontal != null)
    {
      if (rosenArea.FreeFacility.WakuForHorizontal.IsSelected)
      {
        return null;
      }
    }
    return null;
  }
  #endregion


  #endregion
}
