/*
 * Builds the row collections that the subscription confirmation screen binds to: seat rows,
 * seat-request rows, refund rows, fare and point detail rows, plus per-day styling callbacks for
 * the custom calendar. Seat builders turn reservation records into SeatEntity rows, either by
 * reading flag properties through reflection via name tables or by copying seat fields directly.
 * Refund builders combine the given section with the DtaNadtil passenger record and the DtuUser
 * card list from localDataStore, so both must already be stored there. Detail builders pull totals
 * from summary helpers defined elsewhere in the class and feed each row through
 * AddDetailEntityData in display order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112;

/// <summary>
/// 申込内容確認ページViewModel.
/// </summary>
public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
{
    /// <summary>
    /// DTA指定席予約座席の座席情報売変更情報生成.
    /// </summary>
    /// <param name="hcTrain"></param>
    /// <param name="facilityIconType"></param>
    /// <returns></returns>
    private ObservableCollection<SeatEntity> CreateDtaRCSeatToSeatList(
        RCSeatHcTrain hcTrain,
        FacilityIconType facilityIconType)
    {
        // Produces one row per seat flag that is true: each selection record is checked against
        // every entry of RCSEATSEATSELECTION_NAME_TABLE, whose key names a property and whose
        // value becomes the row's Retsu.
        ObservableCollection<SeatEntity> res = new ObservableCollection<SeatEntity>();

        Type type = typeof(RCSeatSeatSelection);
        foreach (RCSeatSeatSelection info in hcTrain.SeatSelections)
        {
            foreach (KeyValuePair<string, string> keyValue in RCSEATSEATSELECTION_NAME_TABLE)
            {
                // Every key in the name table must name a property of RCSeatSeatSelection, or
                // GetProperty returns null and the GetValue call throws; a property that is not a
                // bool or bool? yields null through the as cast and is skipped.
                bool? isReservation = type.GetProperty(keyValue.Key).GetValue(info) as bool?;
                if (!isReservation.HasValue || !isReservation.Value)
                {
                    continue;
                }

                SeatEntity seatEntity = new SeatEntity();
                seatEntity.FacilityIconType = facilityIconType;
                // ZoHyoji is kept only as "1" or an empty string, so any other incoming value,
                // including null, shows as empty.
                seatEntity.ZoHyoji = hcTrain.Zohyoji == "1" ? "1" : string.Empty;
                seatEntity.GoshaNo = info.GoshaNo;
                // BlockNo is read with .Value, so a flagged seat whose BlockNo is null throws
                // here.
                seatEntity.BlockNo = info.BlockNo.Value;
                seatEntity.Retsu = keyValue.Value;
                // The first row added gets no border and every later row gets one; three flagged
                // seats give false, true, true.
                seatEntity.IsVisibleBorder = 0 < res.Count;
                seatEntity.IsVisibleSeatNo = true;
                seatEntity.IsVisibleSeatAssignCondition = false;

                res.Add(seatEntity);
            }
        }

        return res;
    }

    /// <summary>
    /// DTA指定席利用の座席情報表形式変更情報生成.
    /// </summary>
    /// <param name="hcTrain"></param>
    /// <param name="facilityIconType"></param>
    /// <returns></returns>
    private ObservableCollection<SeatEntity> CreatDtaRPRuteToSeatList(
        RPRuteHcTrain hcTrain,
        FacilityIconType facilityIconType)
    {
        ObservableCollection<SeatEntity> res = new ObservableCollection<SeatEntity>();

        Type type = typeof(RPRuteSeatSelection);
        foreach (RPRuteSeatSelection info in hcTrain.SeatSelection)
        {
            foreach (KeyValuePair<string, string> keyValue in RPRUTESEATSELECTION_NAME_TABLE)
            {
                // Same reflection rule as the RCSeat builder, here against
                // RPRUTESEATSELECTION_NAME_TABLE and RPRuteSeatSelection.
                bool? isReservation = type.GetProperty(keyValue.Key).GetValue(info) as bool?;
                if (!isReservation.HasValue || !isReservation.Value)
                {
                    continue;
                }

                SeatEntity seatEntity = new SeatEntity();
                seatEntity.FacilityIconType = facilityIconType;
                seatEntity.ZoHyoji = hcTrain.Zohyoji == "1" ? "1" : string.Empty;
                // The car number comes from GoshaNoShitei, read with .Value, so a flagged seat
                // needs it set as well as BlockNo.
                seatEntity.GoshaNo = info.GoshaNoShitei.Value;
                seatEntity.BlockNo = info.BlockNo.Value;
                seatEntity.Retsu = keyValue.Value;
                seatEntity.IsVisibleBorder = 0 < res.Count;
                seatEntity.IsVisibleSeatNo = true;
                seatEntity.IsVisibleSeatAssignCondition = false;

                res.Add(seatEntity);
            }
        }

        return res;
    }

    private ObservableCollection<SeatEntity> CreateDtaNadtilToSeatList(
        NADtilSection section,
        FacilityIconType facilityIconType)
    {
        // Unlike the flag-table builders, every seat in the section becomes exactly one row, with
        // car, block and Retsu copied as stored; an empty Seats list gives an empty collection.
        ObservableCollection<SeatEntity> res = new ObservableCollection<SeatEntity>();

        foreach (NADtilSeat info in section.Seats)
        {
            SeatEntity seatEntity = new SeatEntity();
            seatEntity.FacilityIconType = facilityIconType;
            seatEntity.ZoHyoji = section.ZoHyoji == "1" ? "1" : string.Empty;
            seatEntity.GoshaNo = info.GsNo;
            seatEntity.BlockNo = info.BlockNo;
            seatEntity.Retsu = info.Retsu;
            seatEntity.IsVisibleBorder = 0 < res.Count;
            seatEntity.IsVisibleSeatNo = true;
            seatEntity.IsVisibleSeatAssignCondition = false;

            res.Add(seatEntity);
        }

        return res;
    }

    private ObservableCollection<SeatEntity> CreateDtaRSRuteToSeatRequestList(
        SeatRequest seatRequest,
        int rideCnt,
        FacilityIconType facilityIconType)
    {
        // Keys other than "03" come from class constants; a Danretsu value not found here falls
        // through to the later branches below.
        Dictionary<string, SeatAssignConditionType> dnrTable = new Dictionary<string, SeatAssignConditionType>
        {
            { "03", SeatAssignConditionType.ASeat },
            { DTARSRUTE_DANRETSU_B_SEAT, SeatAssignConditionType.BSeat },
            { DTARSRUTE_DANRETSU_C_SEAT, SeatAssignConditionType.CSeat },
            { DTARSRUTE_DANRETSU_D_SEAT, SeatAssignConditionType.DSeat },
            { DTARSRUTE_DANRETSU_E_SEAT, SeatAssignConditionType.ESeat },
            { DTARSRUTE_DANRETSU_F_SEAT, SeatAssignConditionType.FSeat },
        };

        ObservableCollection<SeatEntity> res = new ObservableCollection<SeatEntity>();

        SeatEntity seatEntity = new SeatEntity();

        // Returns a single condition row rather than seat rows. SideRequest "01" or "02" wins
        // outright; otherwise the branches are tried in order, and the group-only choices need
        // rideCnt above 1.
        switch (seatRequest.SideRequest)
        {
            case "01":
                seatEntity.SeatAssignConditionType = SeatAssignConditionType.LimitedToWindowSide;
                break;
            case "02":
                seatEntity.SeatAssignConditionType = SeatAssignConditionType.LimitedToAisleSide;
                break;
            default:
                // Example: with rideCnt 1 and Disperse "1" the first two branches are skipped; a
                // Danretsu of "03" then gives ASeat, and a value not in the table gives
                // SeatAutoSelect. With rideCnt 3 and the same Danretsu, Disperse "1" gives
                // LeaveSeat instead.
                if (1 < rideCnt && seatRequest.Disperse == "1")
                {
                    seatEntity.SeatAssignConditionType = SeatAssignConditionType.LeaveSeat;
                }
                else if (1 < rideCnt && seatRequest.LimitTo2RSt.GetValueOrDefault())
                {
                    seatEntity.SeatAssignConditionType = SeatAssignConditionType.LimitedToTwoRowSeat;
                }
                else if (!string.IsNullOrEmpty(seatRequest.Danretsu) && dnrTable.ContainsKey(seatRequest.Danretsu))
                {
                    seatEntity.SeatAssignConditionType = dnrTable[seatRequest.Danretsu];
                }
                else if (1 < rideCnt)
                {
                    seatEntity.SeatAssignConditionType = SeatAssignConditionType.AdjacentSeat;
                }
                else
                {
                    seatEntity.SeatAssignConditionType = SeatAssignConditionType.SeatAutoSelect;
                }
                break;
        }

        // Any EndOrCenter value other than "1" or "2", including null, leaves EndOrCenterText
        // unset.
        switch (seatRequest.EndOrCenter)
        {
            case "1":
                seatEntity.EndOrCenterText = ENDORCENTER_END_TEXT;
                break;
            case "2":
                seatEntity.EndOrCenterText = ENDORCENTER_CENTER_TEXT;
                break;
        }

        seatEntity.FacilityIconType = facilityIconType;
        // Condition rows hide the border and seat number and show the assign condition, the
        // reverse of the seat-number rows.
        seatEntity.IsVisibleBorder = false;
        seatEntity.IsVisibleSeatNo = false;
        seatEntity.IsVisibleSeatAssignCondition = true;

        res.Add(seatEntity);

        return res;
    }

    private ObservableCollection<SeatEntity> CreateDtaNadtilToSeatRequestList(
        NADtilSection section,
        FacilityIconType facilityIconType)
    {
        // Same single-row output as the RSRute request builder, but the codes come from separate
        // section fields with their own lookup tables.
        Dictionary<string, SeatAssignConditionType> ssTable = new Dictionary<string, SeatAssignConditionType>
        {
            { "1", SeatAssignConditionType.SeatAutoSelect },
            { "2", SeatAssignConditionType.LimitedToTwoRowSeat },
            { "3", SeatAssignConditionType.AdjacentSeat },
            { "4", SeatAssignConditionType.LeaveSeat },
        };

        Dictionary<string, SeatAssignConditionType> mdtTable = new Dictionary<string, SeatAssignConditionType>
        {
            { "1", SeatAssignConditionType.LimitedToWindowSide },
            { "2", SeatAssignConditionType.LimitedToAisleSide },
        };

        Dictionary<string, SeatAssignConditionType> dnrTable = new Dictionary<string, SeatAssignConditionType>
        {
            { "03", SeatAssignConditionType.ASeat },
            { DTARSRUTE_DANRETSU_B_SEAT, SeatAssignConditionType.BSeat },
            { DTARSRUTE_DANRETSU_C_SEAT, SeatAssignConditionType.CSeat },
            { DTARSRUTE_DANRETSU_D_SEAT, SeatAssignConditionType.DSeat },
            { DTARSRUTE_DANRETSU_E_SEAT, SeatAssignConditionType.ESeat },
            { DTARSRUTE_DANRETSU_F_SEAT, SeatAssignConditionType.FSeat },
        };

        ObservableCollection<SeatEntity> res = new ObservableCollection<SeatEntity>();

        SeatEntity seatEntity = new SeatEntity();

        // Precedence is SeatCondition1, then MadoTsu, then DanRetsu; a code missing from its table
        // simply passes on to the next field.
        if (!string.IsNullOrEmpty(section.SeatCondition1) && ssTable.ContainsKey(section.SeatCondition1))
        {
            seatEntity.SeatAssignConditionType = ssTable[section.SeatCondition1];
        }
        else if (!string.IsNullOrEmpty(section.MadoTsu) && mdtTable.ContainsKey(section.MadoTsu))
        {
            seatEntity.SeatAssignConditionType = mdtTable[section.MadoTsu];
        }
        else
        {
            // Reached only when neither earlier field matched, so DanRetsu must then be a key of
            // dnrTable; the indexer throws for a missing or null key.
            seatEntity.SeatAssignConditionType = dnrTable[section.DanRetsu];
        }

        // ShatanShao follows the same "1"/"2" rule as EndOrCenter in the RSRute builder; other
        // values leave the text unset.
        switch (section.ShatanShao)
        {
            case "1":
                seatEntity.EndOrCenterText = ENDORCENTER_END_TEXT;
                break;
            case "2":
                seatEntity.EndOrCenterText = ENDORCENTER_CENTER_TEXT;
                break;
        }

        seatEntity.FacilityIconType = facilityIconType;
        seatEntity.IsVisibleBorder = false;
        seatEntity.IsVisibleSeatNo = false;
        seatEntity.IsVisibleSeatAssignCondition = true;

        res.Add(seatEntity);

        return res;
    }

    /// <summary>
    /// DTA指定席予約座席の座席情報返品変更情報生成.
    /// </summary>
    /// <param name="section"></param>
    /// <param name="facilityIconType"></param>
    /// <returns></returns>
    private ObservableCollection<RefundSeatEntity> CreateDtaNadtilToRefundSeatList(
        NADtilSection section,
        FacilityIconType facilityIconType)
    {
        ObservableCollection<RefundSeatEntity> model = new ObservableCollection<RefundSeatEntity>();

        // Passenger data comes from the stored DtaNadtil record, not from the section argument.
        DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

        // The before-change page gets one row per stored passenger with no seat numbers; every
        // other page gets one row per seat in the section.
        if (ViewPageType == ViewPageType.EarlyRefundZawariBefore)
        {
            // 事前着席変更前(事前着席変更後と異なる情報を持つのは乗車人員分)
            foreach (NADtilPassenger passenger in dtaNadtil.Passengers)
            {
                RefundSeatEntity refundSeatEntity = new RefundSeatEntity();


                refundSeatEntity.IsVisibleRefundSeatNo = false;
                refundSeatEntity.JininKbn = passenger.JininKbn;
                refundSeatEntity.FacilityIconType = facilityIconType;
                refundSeatEntity.IsVisibleBorder = 0 < model.Count;

                model.Add(refundSeatEntity);
            }
        }
        else
        {
            // 事前のり換え着席変更(着席変更 返品変更と兼用)
            foreach (NADtilSeat seatInfo in section.Seats)
            {
                RefundSeatEntity refundSeatEntity = new RefundSeatEntity();


                // Each seat's JininNo must match a stored passenger, because First throws when
                // none does.
                NADtilPassenger passenger = dtaNadtil.Passengers.First(x => x.JininNo == seatInfo.JininNo);

                // Only Refund and EarlyRefundZawariAfter fill in card and seat details; any other
                // page type gets a row with the refund seat number hidden.
                switch (ViewPageType)
                {
                    case ViewPageType.Refund:
                    case ViewPageType.EarlyRefundZawariAfter:
                        if (section.KippuKbn == "2")
                        {
                            DtuUser dtuUser = localDataStore.GetDataStore<DtuUser>();

                            // The display name is taken from the first stored Suica card whose IDi
                            // equals the passenger's Idi, and becomes an empty string when
                            // SuicaCards is null or nothing matches.
                            refundSeatEntity.Aisho = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == passenger.Idi)?.Aisho
                                                     ?? string.Empty;
                            refundSeatEntity.ICCardNo = passenger.Idi;

                            // IC回数券画像表示判定
                            if (!string.IsNullOrEmpty(passenger.Idi))
                            {
                                // The card image name is looked up only for a non-empty Idi, so a
                                // passenger without one keeps the property as constructed.
                                refundSeatEntity.ICCardImageFileName =
                                    Functions.CheckICCard(localDataStore, passenger.Idi);
                            }
                        }

                        refundSeatEntity.ZoHyoji = section.ZoHyoji == "1" ? "1" : string.Empty;
                        refundSeatEntity.GoshaNo = seatInfo.GsNo;
                        refundSeatEntity.BlockNo = seatInfo.BlockNo;
                        refundSeatEntity.Retsu = seatInfo.Retsu;
                        break;

                    // Page types other than the two refund views leave the car, block, seat and
                    // card fields unset.
                    default:
                        refundSeatEntity.IsVisibleRefundSeatNo = false;
                        break;
                }

                refundSeatEntity.JininKbn = passenger.JininKbn;
                refundSeatEntity.FacilityIconType = facilityIconType;
                refundSeatEntity.IsVisibleBorder = 0 < model.Count;

                model.Add(refundSeatEntity);
            }
        }

        return model;
    }

    /// <summary>
    /// DTA自由席利用の座席情報売変更情報生成.
    /// </summary>
    /// <returns></returns>
    private ObservableCollection<SeatEntity> CreateUnreservedSeatRequestList()
    {
        // A single placeholder row with the Unreserved icon and no border, seat number or
        // condition, since no specific seat exists to show.
        return new ObservableCollection<SeatEntity>
        {
            new SeatEntity
            {
                FacilityIconType = FacilityIconType.Unreserved,
                IsVisibleBorder = false,
                IsVisibleSeatNo = false,
                IsVisibleSeatAssignCondition = false,
            },
        };
    }

    /// <summary>
    /// DTA自由席座席の座席情報返品変更情報生成.
    /// </summary>
    /// <param name="section"></param>
    /// <param name="facilityIconType"></param>
    /// <returns></returns>
    private ObservableCollection<RefundSeatEntity> CreateDtaNadtilToRefundUnreservedSeatList(
        NADtilSection section,
        FacilityIconType facilityIconType)
    {
        ObservableCollection<RefundSeatEntity> model = new ObservableCollection<RefundSeatEntity>();
        DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
        // One row per stored passenger, since unreserved seats carry no seat records.
        foreach (NADtilPassenger passenger in dtaNadtil.Passengers)
        {
            RefundSeatEntity refundSeatEntity = new RefundSeatEntity();

            // Card name, number and image are filled only when the passenger has an Idi and the
            // section's KippuKbn is "2"; both must hold, unlike the reserved-seat refund builder,
            // which checks them separately.
            if (!string.IsNullOrEmpty(passenger.Idi) && section.KippuKbn == "2")
            {
                DtuUser dtuUser = localDataStore.GetDataStore<DtuUser>();
                refundSeatEntity.Aisho = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == passenger.Idi)?.Aisho ??
                                         string.Empty;

                refundSeatEntity.ICCardNo = passenger.Idi;
                refundSeatEntity.ICCardImageFileName = Functions.CheckICCard(localDataStore, passenger.Idi);
            }

            refundSeatEntity.JininKbn = passenger.JininKbn;
            refundSeatEntity.FacilityIconType = FacilityIconType.Unreserved;
            refundSeatEntity.IsVisibleBorder = 0 < model.Count;

            model.Add(refundSeatEntity);
        }

        return model;
    }

    /// <summary>
    /// DTA自由席座席の座席情報のり換え座席変更(変更前)生成.
    /// </summary>
    /// <param name="facilityType"></param>
    /// <returns></returns>
    private ObservableCollection<SeatEntity> CreateZawariBeforeSeatList(FacilityIconType facilityType)
    {
        // Same single placeholder row as CreateUnreservedSeatRequestList, except the icon comes
        // from the argument.
        return new ObservableCollection<SeatEntity>
        {
            new SeatEntity
            {
                FacilityIconType = facilityType,
                IsVisibleBorder = false,
                IsVisibleSeatNo = false,
                IsVisibleSeatAssignCondition = false,
            },
        };
    }

    /// <summary>
    /// DTA指定席予約座席の座席情報のり換え座席変更(変更後)生成.
    /// </summary>
    /// <param name="strainInfo"></param>
    /// <param name="facilityType"></param>
    /// <returns></returns>
    private ObservableCollection<SeatEntity> CreateZawariAfterSeatList(
        RsChgStrainInfoArray strainInfo,
        FacilityIconType facilityType)
    {
        ObservableCollection<SeatEntity> res = new ObservableCollection<SeatEntity>();

        // Each seat slot property named in ZASEKIINFOARRAY_NAME_TABLE holds a string; a non-empty
        // value marks that slot as taken and adds a row with the table value as Retsu.
        foreach (ZasekiInfoArray info in strainInfo.ZasekiInfoArray)
        {
            foreach (KeyValuePair<string, string> keyValue in ZASEKIINFOARRAY_NAME_TABLE)
            {
                // The table keys must name properties of ZasekiInfoArray; a property that is not a
                // string reads as null and is skipped.
                string isReservation = typeof(ZasekiInfoArray).GetProperty(keyValue.Key).GetValue(info) as string;
                if (string.IsNullOrEmpty(isReservation))
                {
                    continue;
                }

                SeatEntity seatEntity = new SeatEntity();
                seatEntity.FacilityIconType = facilityType;
                seatEntity.ZoHyoji =
                    strainInfo.ZoHyouji == "1" ? "1" : string.Empty;
                // The car number is taken once from strainInfo for all rows, and a null GsNo shows
                // as 0, while BlockNo comes from each info entry.
                seatEntity.GoshaNo = strainInfo.GsNo.GetValueOrDefault(0);
                seatEntity.BlockNo = info.BlockNo;
                seatEntity.Retsu = keyValue.Value;
                seatEntity.IsVisibleBorder = 0 < res.Count;
                seatEntity.IsVisibleSeatNo = true;
                seatEntity.IsVisibleSeatAssignCondition = false;

                res.Add(seatEntity);
            }
        }

        return res;
    }

    /// <summary>
    /// 複区分変換
    /// </summary>
    /// <param name="ofukuKbn"></param>
    /// <returns></returns>
    private string ConvertDtaRCSeatOfukuKbn(string ofukuKbn)
    {
        // A non-empty code is returned unchanged; null or empty becomes "1".
        if (!string.IsNullOrEmpty(ofukuKbn))
        {
            return ofukuKbn;
        }

        return "1";
    }

    /// <summary>
    /// DTAの回数特急特企予約リスト取得.
    /// </summary>
    /// <returns></returns>
    private IEnumerable<TAMiltReservation> GetReservationListByDtaTAMilt()
    {
        DtaTAMilt dtaTAMilt = localDataStore.GetDataStore<DtaTAMilt>();

        // The filter is deferred, so it runs against the stored Reservations each time the result
        // is enumerated. It keeps entries with an empty YoyakuJt and a UkeJt of "01".
        return dtaTAMilt.Reservations
            .Where(x => string.IsNullOrEmpty(x.YoyakuJt) && x.UkeJt == "01");
    }

    /// <summary>
    /// 日付の入った配列からので最大、最小の日付を返す
    /// </summary>
    /// <param name="dateList"></param>
    /// <returns></returns>
    private (DateTime Min, DateTime Max) GetMinMaxDate(IEnumerable<DateTime> dateList)
    {
        // Enumerates dateList twice, and Min/Max throw InvalidOperationException on an empty
        // sequence, so callers must pass at least one date.
        return (dateList.Min(), dateList.Max());
    }

    /// <summary>
    /// カスタムカレンダーの日付情報設定Action取得(※本メソッドではユーザーの操作がそのまま画面に反映されるのでコードでは反映させない)
    /// </summary>
    /// <param name="selectDateList"></param>
    /// <param name="daterelationList"></param>
    /// <returns></returns>
    private Action<DayInfo> GetSettingDayInfoAction(IEnumerable<DateTime> selectDateList,
        List<Daterelation> daterelationList)
    {
        // The returned callback is run per calendar day; it only sets flags and does not redraw
        // anything.
        return (dayInfo) =>
        {
            // Contains compares whole DateTime values, so entries must carry the same time part as
            // dayInfo.Date to match. A selected day skips the holiday check, so it is never
            // flagged as a holiday here.
            if (selectDateList.Contains(dayInfo.Date))
            {
                //選択済みの日付
                dayInfo.IsSelected = true;
            }
            else
            {
                //休日チェック
                dayInfo.IsHoliday =
                    Functions.CheckHoliday(daterelationList, dayInfo.Date.ToString("yyyyMMdd"));
            }
        };
    }

    /// <summary>
    /// カスタムカレンダーの日付情報設定Action取得(※本メソッドではユーザーの操作がそのまま画面に反映されるのでコードでは反映させない)
    /// </summary>
    /// <param name="advanceDateList"></param>
    /// <param name="cancelDateList"></param>
    /// <param name="daterelationList"></param>
    /// <returns></returns>
    private Action<DayInfo> GetCancelAdvanceTicketlessSettingDayInfoAction(IEnumerable<DateTime> advanceDateList,
        IEnumerable<DateTime> cancelDateList, List<Daterelation> daterelationList)
    {
        return (dayInfo) =>
        {
            // A date found in both lists is styled as cancelled, because the cancel check comes
            // first; holiday checking applies only to days in neither list.
            if (cancelDateList.Contains(dayInfo.Date))
            {
                dayInfo.UseCustomStyle = true;
                dayInfo.DefaultCommentList = new ObservableCollection<string>()
                {
                    "取消"
                };
                dayInfo.CustomCircleColor = CalendarConst.DAY_CIRCLE_CANCEL_COLOR;
                dayInfo.CustomDayTextColor = CalendarConst.DAY_TEXT_CANCEL_COLOR;
            }
            else if (advanceDateList.Contains(dayInfo.Date))
            {
                dayInfo.UseCustomStyle = true;
                dayInfo.DefaultCommentList = new ObservableCollection<string>()
                {
                    "事前"
                };
                dayInfo.CustomCircleColor = CalendarConst.DAY_CIRCLE_ADVANCE_COLOR;
                dayInfo.CustomDayTextColor = CalendarConst.DAY_TEXT_ADVANCE_COLOR;
            }
            else
            {
                //休日チェック
                dayInfo.IsHoliday =
                    Functions.CheckHoliday(daterelationList, dayInfo.Date.ToString("yyyyMMdd"));
            }
        };
    }

    #region 通常ENTRY時の明細情報生成

    /// <summary>
    /// 通常ENTRY時の明細情報生成
    /// </summary>
    private ObservableCollection<DetailEntity> CreateNormalEntryDetailList(RSRuteExTicket exTicket, string ofukuKbn,
        int rosenNo, int adultCnt, int childCnt)
    {
        // Rows are added in display order: the amount row, then bonus rows, then the use-point
        // row.
        ObservableCollection<DetailEntity> model = new ObservableCollection<DetailEntity>();

        var summaryRyokin = this.GetSummaryRyokinByDtaRSRslt(ofukuKbn, rosenNo);
        var summaryUnchin = this.GetSummaryUnchinByDtaRSRslt(ofukuKbn, rosenNo);
        var summaryProcess = this.GetSummaryProcessByDtaRLInfo(ofukuKbn, rosenNo);
        var unitPoints = summaryProcess.UnitPoints;
        var pointErrorFlg = this.GetPointErrorFlgByDtaRLInfo();

        // The amount row passes the combined fare and charge totals for each passenger type,
        // together with the head count, to CalcDivision. Points are unit points times head count,
        // e.g. an adult unit of 100 with 2 adults gives 200.
        AddDetailEntityData(
            model,
            DetailType.Amount,
            CalcDivision(summaryUnchin.AdultUnchin + summaryRyokin.AdultRyokin, adultCnt),
            CalcDivision(summaryUnchin.ChildUnchin + summaryRyokin.ChildRyokin, childCnt),
            adultCnt,
            childCnt,
            exTicket.KiwariWamei,
            pointErrorFlg,
            unitPoints.Adult * adultCnt,
            unitPoints.Child * childCnt);

        // Bonus rows appear only when no point error was flagged; a null bonus amount is shown as
        // 0.
        if (!pointErrorFlg)
        {
            foreach (var bonusPoints in summaryProcess.BonusUnitPoints)
            {
                AddDetailEntityData(
                    model,
                    DetailType.BonusPoint,
                    bonusPoints.Adult ?? 0,
                    bonusPoints.Child ?? 0,
                    adultCnt,
                    childCnt,
                    bonusPoints.BonusPointsName,
                    pointErrorFlg);
            }
        }

        // 人単位の利用ポイントを、人数で割り戻し表示する
        if (this.ViewPageType == ViewPageType.RideChangeDatetime ||
            this.ViewPageType == ViewPageType.RideChangeDatetimeFukuroOnly)
        {
            // Use points are stored as a total and shown per person on the ride-change pages, e.g.
            // 600 for 3 adults becomes 200. The count checks avoid dividing by zero when no adult
            // or child rides.
            if (0 < adultCnt)
            {
                summaryRyokin.UsepAdult /= adultCnt;
            }

            if (0 < childCnt)
            {
                summaryRyokin.UsepChild /= childCnt;
            }
        }

        // The use-point row is added last and has an empty label.
        AddDetailEntityData(
            model,
            DetailType.UsePoint,
            summaryRyokin.UsepAdult,
            summaryRyokin.UsepChild,
            adultCnt,
            childCnt,
            "");

        return model;
    }

    /// <summary>
    /// 自由席回数券切替時の明細情報生成
    /// </summary>
    private ObservableCollection<DetailEntity> CreateFreeTicketDetailList(string ofukuKbn, int rosenNo, int adultCnt,
        int childCnt)
    {
        ObservableCollection<DetailEntity> model = new ObservableCollection<DetailEntity>();

        // The free-ticket switch shows only the use-point row, taken from the same ride summary
        // without the per-person split.
        var summaryRyokin = this.GetSummaryRyokinByDtaRSRslt(ofukuKbn, rosenNo);

        AddDetailEntityData(
            model,
            DetailType.UsePoint,
            summaryRyokin.UsepAdult,
            summaryRyokin.UsepChild,
            adultCnt,
            childCnt,
            "");

        return model;
    }

    #endregion

    #region 予約受付時の明細情報生成

    /// <summary>
    /// 予約受付時の明細情報生成
    /// </summary>
    private ObservableCollection<DetailEntity> CreateAdvanceReceptionDetailList(RSRuteExTicket exTicket,
        int desiredOrder, string ofukuKbn, int rosenNo, int adultCnt, int childCnt)
    {
        ObservableCollection<DetailEntity> model = new ObservableCollection<DetailEntity>();

        // desiredOrder selects which requested entry the fare, ticket, process and point-error
        // data are taken from.
        var summaryRyokin = this.GetSummaryRyokinByDtaRARCon(desiredOrder, ofukuKbn, rosenNo);
        var summaryUnchin = this.GetSummaryTicketByDtaRARCon(desiredOrder, ofukuKbn, rosenNo);
        var summaryProcess = this.GetSummaryProcessByDtaRARCon(desiredOrder, ofukuKbn, rosenNo);
        var unitPoints = summaryProcess.UnitPoints;
        var pointErrorFlg = this.GetPointErrorFlgByDtaRLInfo(desiredOrder);

        // Built the same way as the normal entry amount row, but from the reference totals of the
        // reception data; no use-point row follows.
        AddDetailEntityData(
            model,
            DetailType.Amount,
            CalcDivision(summaryUnchin.AdultRefTotalUnchin + summaryRyokin.AdultRefTotalRyokin, adultCnt),
            CalcDivision(summaryUnchin.ChildRefTotalUnchin + summaryRyokin.ChildRefTotalRyokin, childCnt),
            adultCnt,
            childCnt,
            exTicket.KiwariWamei,
            pointErrorFlg,
            unitPoints.Adult * adultCnt,
            unitPoints.Child * childCnt);

        // Same point-error gate as the normal entry list: bonus rows are skipped when an error is
        // flagged.
        if (!pointErrorFlg)
        {
            foreach (var bonusPoints in summaryProcess.BonusUnitPoints)
            {
                AddDetailEntityData(
                    model,
                    DetailType.BonusPoint,
                    bonusPoints.Adult ?? 0,
                    bonusPoints.Child ?? 0,
                    adultCnt,
                    childCnt,
                    bonusPoints.BonusPointsName,
                    pointErrorFlg);
            }
        }

        return model;
    }

    #endregion

    #region 事前改札なし乗車時の明細情報生成

    /// <summary>
    /// 事前改札なし乗車時の明細情報生成
    /// </summary>
    private ObservableCollection<DetailEntity> CreateAdvanceTicketlessDetailList(RSRuteExTicket exTicket, int adultCnt,
        int childCnt)
    {
        ObservableCollection<DetailEntity> model = new ObservableCollection<DetailEntity>();

        // Amounts come from the first ticket in the stored RSRute data, not from the exTicket
        // argument, which supplies only the label.
        var strainData = this.GetFirstExTicketByDtaRSRute();
        var unitRyokin = strainData.RefUnitRyokin;
        var pointErrorFlg = this.GetPointErrorFlgByDtaRSRute();

        // The stored per-person reference charges are passed as they are without CalcDivision,
        // while points are still scaled by head count.
        AddDetailEntityData(
            model,
            DetailType.Amount,
            unitRyokin.AdultRefUnitRyokin,
            unitRyokin.ChildRefUnitRyokin,
            adultCnt,
            childCnt,
            exTicket.KiwariWamei,
            pointErrorFlg,
            strainData.GetPAdult * adultCnt,
            strainData.GetPChild * childCnt);

        return model;
    }

    #endregion
}
