/*
 * Builds display data from the local data store and database, and reads back which seat slot the
 * user has selected. CreateShowViewData fills a fresh entity with names, boarding date and time,
 * passenger counts, the one-way or round-trip label and, for one-way searches, a disruption
 * status. It then passes the entity to EnableBottomButton and attaches the result of
 * CreateRosenAreaShowData. GetKiwariDataTableNotLatch joins a ticket's facilities with the
 * discount table, sorts the rows and passes them on. SelectQuick narrows InnerData's tickets and
 * sections to one saved favourite, and stops with message 018153 when that favourite cannot be
 * used. GetSelectedEquipmentType finds the selected slot, and two further methods turn a facility
 * type code into display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using Mopups.Pages;
using Mopups.Interfaces;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        #region メンバ変数
        /// <summary>
        /// 乗車券（ラッチ） フラグ取得
        /// </summary>
        /// <param name="rosenNo"></param>
        /// <returns></returns>
        private bool GetLatchFlag(int rosenNo)
        {
            // Takes the first ticket whose RosenB to RosennE range contains the number, inclusive
            // at both ends; e.g. a ticket covering 1 to 3 answers for 1, 2 and 3. When no ticket
            // covers the number, FirstOrDefault yields false.
            return InnerData.tickets
                .Where(ticket => ticket.RosenB <= rosenNo && ticket.RosennE >= rosenNo)
                .Select(ticket => ticket.LatchFlg)
                .FirstOrDefault();
        }

        /// <summary>
        /// 部分運休・遅延情報ダイアログの表示データを返却する。
        /// </summary>
        /// <param name="rosenNo">路線番号(B・E同一)</param>
        /// <returns></returns>
        private ItemsSection GetSectionConditionRosenNo(int rosenNo)
        {
            // Returns the first section with this RosenNo, or null when none has it; later
            // sections with the same number are ignored.
            return InnerData.sections.Where(item => item.RosenNo == rosenNo).FirstOrDefault();
        }

        /// <summary>
        /// 割引データを取得する処理(横取りフラグfalseの場合)
        /// </summary>
        /// <returns>割引テーブルのデータリスト</returns>
        private List<RyokinWaribikiDataType> GetKiwariDataTableNotLatch(ItemsExTicket exTicket, bool isOfficeSeat)
        {
            // The method joins the ticket's facilities to the discount table on the pair of
            // discount code and plan code, sorts the rows, and returns whatever
            // GetVacancySeatInfomationNonLatch makes of them together with isOfficeSeat.
            List<Kiwaridisp> records = new List<Kiwaridisp>();

            foreach (Kiwaridisp record in localDataBase.GetDataTable<Kiwaridisp>())
            {
                // Spaces are stripped from each table code before the join, so that for example a
                // stored "1 0" matches a facility code "10".
                record.Kiwarikbn = record.Kiwarikbn.Replace(" ", "");
                records.Add(record);
            }

            foreach (ItemsExFacility facility in exTicket.ExFacilities)
            {
                // A null discount code is set to "0" on the facility object itself so it can join
                // a table row coded "0"; the ticket passed in keeps this change after the method
                // returns.
                if (facility.RyoKiwariKbn == null)
                {
                    facility.RyoKiwariKbn = "0";
                }
            }

            // This is an inner join: a facility with no matching table row is dropped, and a
            // facility matching several rows yields one row per match. Each row combines the
            // ticket's route range and latch flag, the facility's prices and points, and the
            // table's rate and names.
            var query = from facility in exTicket.ExFacilities.ToList()
                        join record in records
                        on new { Key1 = facility.RyoKiwariKbn, Key2 = facility.RyoKikakuCd }
                        equals new { Key1 = record.Kiwarikbn, Key2 = record.Kikakucd }
                        select new RyokinWaribikiDataType()
                        {
                            Hyoujijun = facility.Hyoujijun,
                            RosenNoB = exTicket.RosenB,
                            RosenNoE = exTicket.RosennE,
                            LatchFlag = exTicket.LatchFlg,
                            SeSyubetu1 = facility.SeSyubetu1,
                            SeSyubetu2 = facility.SeSyubetu2,
                            SeSyubetu3 = facility.SeSyubetu3,
                            RyoWbSbt = facility.RyoWbSbt,
                            JoryoIttai = facility.JoryoIttai,
                            RyoKiwariKbn = facility.RyoKiwariKbn,
                            WkShu = facility.WkShu,
                            WakuNo = facility.WakuNo,
                            AdultRyo = facility.AdultRyo,
                            ChildRyo = facility.ChildRyo,
                            JoryoittaiAdult = Functions.Toint(facility.JoryoittaiAdult),
                            JoryoittaiChild = Functions.Toint(facility.JoryoittaiChild),
                            UsePAdult = facility.UsePAdult,
                            UsePChild = facility.UsePChild,
                            GetPAdult = facility.GetPAdult,
                            GetPChild = facility.GetPChild,
                            Kiwarikbn = record.Kiwarikbn,
                            OtokyuSyoKbn = facility.OtokyuSyoKbn,
                            Kikakucd = record.Kikakucd,
                            Waribikiritsugaku = record.Waribikiritsugaku,
                            Kiwaridispshortname = record.Kiwaridispshortname,
                            Kiwaridispname = record.Kiwaridispname
                        };

            // Rows are ordered by Hyoujijun, and rows with equal Hyoujijun are put in descending
            // Waribikiritsugaku order; e.g. two rows with Hyoujijun 1 and rates 10 and 5 come out
            // as 10 then 5.
            List<RyokinWaribikiDataType>? sortedRows = query.OrderBy(ret => ret.Hyoujijun).ThenByDescending(ret => ret.Waribikiritsugaku).ToList();

            return GetVacancySeatInfomationNonLatch(sortedRows, isOfficeSeat);
        }

        /// <summary>
        /// 表示用データを生成する。
        /// </summary>
        /// <returns></returns>
        private EquipmentCommodityPageEntity CreateShowViewData()
        {
            // A new entity is built on each call, so fields not set below keep their defaults.
            EquipmentCommodityPageEntity returnInstance = new EquipmentCommodityPageEntity();

            DtaPHCond phcond = localDataStore.GetDataStore<DtaPHCond>();

            // 重要なお知らせは機能廃止するため、常にfalseとする
            returnInstance.IsShowEmergencyMessage = false;
            // The URL is cleared together with the message flag.
            returnInstance.Url = null;

            returnInstance.jEkiMei = phcond.JEkiMei;
            returnInstance.KEkiMei = phcond.KEkiMei;

            bool showOufukuKubun = true;
            // The stored operation mode is converted to the enum once here; the raw stored value
            // is read again below to find the matching last search condition.
            eOperationMode opMode = BusinessCommon.Share.EnumProccessor.GetEnumType<eOperationMode>(localDataStore.GetDataStore<DtaScrStt>().OperationMode);
            // Only the first payment's PriyoFlg is used; with no payments the flag is null and
            // does not hide the label below.
            string? priorityFlag = (localDataStore.GetDataStore<DtaNadtil>().Payments != null && localDataStore.GetDataStore<DtaNadtil>().Payments.Length > 0) ? localDataStore.GetDataStore<DtaNadtil>().Payments[0].PriyoFlg : null;

            #region 履歴乗車日数の取得
            if (opMode == eOperationMode.TicketlessAdvanceReservation)
            {
                // The saved search condition is the first whose Opmode equals the current raw
                // operation mode.
                Lastsearchcond? lastsearchcond = localDataBase.GetDataTable<Lastsearchcond>().Where(item => item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode).FirstOrDefault();
                // The day count is the number of comma-separated entries in Joshadaym; e.g. three
                // entries give 3, and a value with no comma gives 1.
                returnInstance.BoardingDays = lastsearchcond.Joshadaym.Split(',').Length;

                returnInstance.IsShowLableNumberOfBoardingDays = true;
            }
            #endregion

            // TicketlessAdvanceReservation mode hides the one-way or round-trip label, and so do
            // priority flags "2" and "3"; any one of these checks is enough to hide it.
            if (opMode == eOperationMode.TicketlessAdvanceReservation ||
                opMode == eOperationMode.TicketlessAdvanceReservation)
            {
                showOufukuKubun = false;
            }

            if (priorityFlag == "2" ||
                priorityFlag == "3")
            {
                showOufukuKubun = false;
            }

            if (showOufukuKubun)
            {
                returnInstance.IsShowOufukuKubun = true;
                // The label reads 片道 when RoundTripType is null and 往復 for any other value, each
                // with a trailing space.
                returnInstance.TextOufukuKubun = phcond?.RoundTripType == null ? "片道 " : "往復 ";
            }

            #region ##### 乗車日と時刻のUI設定処理 #####
            {
                // In Rentiban search the date is left null and the day count above is shown
                // instead. A null JousyaTimeOfUse also leaves the date null, as it does the time
                // below. Otherwise the first 8 characters (yyyyMMdd) of JousyaTimeOfUse are
                // formatted.
                returnInstance.BoardingDate = ((opMode == eOperationMode.TicketlessAdvanceReservation || phcond.JousyaTimeOfUse == null) ? null :
                        Functions.EditDateWordingWeekdayHoliday(
                            localDataBase.GetDataTable<Daterelation>(),
                            phcond.JousyaTimeOfUse.Substring(0, 8)));
                // JousyaTimeOfUse is parsed as a 14-digit yyyyMMddHHmmss value and only its time
                // is kept; e.g. a value ending in 143000 shows 14:30. The escaped colon is written
                // literally rather than as the culture's time separator.
                returnInstance.BoardingTime = phcond.JousyaTimeOfUse != null ?
                            BusinessCommon.Share.Functions
                            .StringToDateTime(phcond.JousyaTimeOfUse, "yyyyMMddHHmmss")
                            .ToString("HH\\:mm") : null;

                // HcKbn chooses the label for the searched time; a value that maps to neither case
                // leaves SearchTimeConfigration unset on the new entity.
                switch (EnumProccessor.GetEnumType<DepartureArrivalTime>(phcond.HcKbn))
                {
                    case DepartureArrivalTime.Departure:
                        returnInstance.SearchTimeConfigration = "出発時刻";
                        break;
                    case DepartureArrivalTime.Arrival:
                        returnInstance.SearchTimeConfigration = "到着時刻";
                        break;
                    default:
                        break;
                }
            }
            #endregion

            #region ##### 大人子供設定処理 #####
            {
                // A missing count becomes 0; otherwise the stored text is converted with
                // Functions.Toint.
                returnInstance.adult = phcond.Adult == null ? 0 : Functions.Toint(phcond.Adult);
                returnInstance.child = phcond.Child == null ? 0 : Functions.Toint(phcond.Child);
            }
            #endregion

            // The disruption check is made only when the stored round-trip kind equals OneWay.
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == OneWay)
            {
                DtaPHRslt obRslt = localDataStore.GetDataStore<DtaOBRslt>().Obrslt;
                // Takes the first section of the first path whose StrainIsHcTrain is "1". A null
                // result, path list or section list leaves hcSection null, and its null status is
                // still handed to IsYusoSyogai.
                PHRsltSection hcSection = obRslt?.Paths?[0]?.Sections?.FirstOrDefault(x => { return x?.StrainIsHcTrain == "1"; });

                if (Functions.IsYusoSyogai(hcSection?.YusoStatus))
                {
                    returnInstance.IsYusoshogai = true;
                    // The status shown comes from the same section that passed the check.
                    returnInstance.YusoStatus = hcSection.YusoStatus;
                }
            }

            this.EnableBottomButton(returnInstance, false);

            // Route area data is built by a separate method and attached last, after the bottom
            // buttons have been set.
            returnInstance.RouteInformationAreaInfo = this.CreateRosenAreaShowData();

            return returnInstance;
        }

        /// <summary>
        /// クイック窓口処理（クイック窓口での特急列車箋作成）
        /// </summary>
        private DtaItems SelectQuick()
        {
            // Null is returned in three cases: no favourite matches FavoritNo, InnerData has no
            // tickets, or a check below has already shown message 018153. Only the last case
            // informs the user.
            DtaItems? items = null;
            // The favourite is the saved entry whose Id equals the screen state's FavoritNo; if
            // several share that Id, the first one is taken.
            FavoriteData? favoritData = localDataStore.GetDataStore<DtuSdfvrt>().FavoriteDatas.FirstOrDefault(x => x.Id == localDataStore.GetDataStore<DtaScrStt>().FavoritNo);

            if (favoritData != null)
            {
                #region UI表示中乗車権
                // Only the first ticket is ever examined, because the loop body either returns
                // null or builds items and breaks.
                foreach (var ticket in InnerData.tickets)
                {
                    // A facility matches when seat class, plan code, slot kind and slot number all
                    // equal the favourite's values.
                    var favoritedExFacility = ticket.ExFacilities.Where(fac =>
                                                                         favoritData.TravelClassType == fac.SeSyubetu1 &&
                                                                         favoritData.RyoukinKikakuCd == fac.RyoKikakuCd &&
                                                                         favoritData.WakuShu == fac.WkShu && favoritData.WakuNo == fac.WakuNo);

                    // 利用料金設定データの中にIDに対応するデータがない
                    if (favoritedExFacility == null ||
                        favoritedExFacility.Count() == 0)
                    {
                        // クイックボタンが押せない旨の表示
                        String message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018153");
                        ShowDisplayAlert(message, null);
                        return null;
                    }

                    // The result holds this single ticket, and its facilities are then replaced by
                    // the matching ones.
                    items = new DtaItems()
                    {
                        ExTickets = new List<ItemsExTicket>() { ticket }.ToArray()
                    };
                    items.ExTickets[0].ExFacilities = favoritedExFacility.ToArray();
                    break;
                }
                #endregion

                if (items != null)
                {
                    #region UI表示中座席表

                    // 自由席以外
                    if (favoritData.TravelClassType != EnumProccessor.EnumToString(eFacilityType.JIYUSEKI))
                    {
                        // Every section is checked. In each one, the first facility whose
                        // TravelClassType, SmokingSeatType, ExtraFacilityType and GranClassType
                        // match the favourite is searched for the favourite slot, and a slot
                        // marked NOT_VACANT in any section stops the booking. Sections with no
                        // matching facility or slot are skipped.
                        foreach (var section in InnerData.sections)
                        {
                            var wakus = section.Facilities.FirstOrDefault(fac =>
                                                                          favoritData.TravelClassType == fac.SeShubetu &&
                                                                          favoritData.SmokingSeatType == fac.Kinkitu &&
                                                                          favoritData.ExtraFacilityType == fac.Incidental &&
                                                                          favoritData.GranClassType == fac.GcSkbt)?.Wakus?.ToList();
                            if (wakus != null)
                            {
                                var favoriteWaku = wakus.Where(waku => waku.WkShu == favoritData.WakuShu &&
                                                                         waku.WakuNo == favoritData.WakuNo).FirstOrDefault();
                                if (favoriteWaku != null)
                                {
                                    if (favoriteWaku.VacantSeatStat == EnumProccessor.EnumToString(eSeatsVctType.NOT_VACANT))
                                    {
                                        // クイックボタンが押せない旨の表示
                                        String message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018153");
                                        ShowDisplayAlert(message, null);
                                        return null;
                                    }
                                }
                            }
                        }
                    }
                    // Only the first section's facilities and slots are narrowed to the favourite.
                    // Other sections are passed on as they are. When the first section has no
                    // facility matching the favourite, the quick booking stops with the same
                    // message before the section is narrowed.
                    items.Sections = InnerData.sections.ToArray();
                    ItemsFacility[] favoritedFacilities = InnerData.sections[0].Facilities.Where(
                        fac => favoritData.TravelClassType == fac.SeShubetu &&
                               favoritData.SmokingSeatType == fac.Kinkitu &&
                               favoritData.ExtraFacilityType == fac.Incidental &&
                               favoritData.GranClassType == fac.GcSkbt).ToArray();
                    if (favoritedFacilities.Length == 0)
                    {
                        // クイックボタンが押せない旨の表示
                        String message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018153");
                        ShowDisplayAlert(message, null);
                        return null;
                    }
                    items.Sections[0].Facilities = favoritedFacilities;

                    // When the first narrowed facility has slots, they are cut down to a
                    // one-element array holding the first slot whose WkShu and WakuNo match the
                    // favourite.
                    if (items.Sections[0].Facilities[0].Wakus != null)
                    {
                        List<Waku> wakus = new List<Waku>();
                        Waku idWaku = items.Sections[0].Facilities[0].Wakus.Where
                            (waku => waku.WkShu == favoritData.WakuShu &&
                                     waku.WakuNo == favoritData.WakuNo).FirstOrDefault();
                        wakus.Add(idWaku);
                        items.Sections[0].Facilities[0].Wakus = wakus.ToArray();
                    }
                    #endregion
                }
            }
            return items;
        }

        /// <summary>
        /// 選択した設備から駅名標文字列を取得する。
        /// </summary>
        /// <param name="aRouteInfo"></param>
        /// <returns></returns>
        private (string selectedEquipmentType, bool isReference) GetSelectedEquipmentType(RouteInformationAreaEntity aRouteInfo)
        {
            // Groups are searched in a fixed order: HazaFacility, HazaTrainDeskFacility,
            // RozaFacility, RozaTrainDeskFacility, AzaFacility, then FreeFacility. The first
            // selected slot wins, and later groups are not read. The second value is true only for
            // a hit in one of the two TrainDesk groups. With no selected slot the result is an
            // empty string and false.
            var seShubets = string.Empty;
            var isOk = false;

            if (aRouteInfo.HazaFacility != null)
            {
                // With LatchFlag set, all seven passes read the same WakuForHorizontal slot, so
                // only that slot counts. Otherwise reflection reads the properties Waku1 to Waku7
                // in turn; e.g. with Waku3 and Waku5 both selected, Waku3's seShubetu is returned.
                for (int i = 1; i <= 7; i++)
                {
                    var waku = aRouteInfo.LatchFlag ? aRouteInfo.HazaFacility.WakuForHorizontal : (aRouteInfo.HazaFacility.GetType().GetProperty($"Waku{i}").GetValue(aRouteInfo.HazaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo);
                    if (waku != null && waku.IsSelected == true)
                    {
                        seShubets = waku.seShubetu;
                        isOk = true;
                        break;
                    }
                }

                if (isOk)
                {
                    return (seShubets, false);
                }
            }

            // The same scan runs over the TrainDesk group, and a hit here returns true as the
            // second value.
            if (aRouteInfo.HazaTrainDeskFacility != null)
            {
                for (int i = 1; i <= 7; i++)
                {
                    var waku = aRouteInfo.LatchFlag ? aRouteInfo.HazaTrainDeskFacility.WakuForHorizontal : (aRouteInfo.HazaTrainDeskFacility.GetType().GetProperty($"Waku{i}").GetValue(aRouteInfo.HazaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo);
                    if (waku != null && waku.IsSelected == true)
                    {
                        seShubets = waku.seShubetu;
                        isOk = true;
                        break;
                    }
                }

                if (isOk)
                {
                    return (seShubets, true);
                }
            }

            if (aRouteInfo.RozaFacility != null)
            {
                for (int i = 1; i <= 7; i++)
                {
                    var waku = aRouteInfo.LatchFlag ? aRouteInfo.RozaFacility.WakuForHorizontal : (aRouteInfo.RozaFacility.GetType().GetProperty($"Waku{i}").GetValue(aRouteInfo.RozaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo);
                    if (waku != null && waku.IsSelected == true)
                    {
                        seShubets = waku.seShubetu;
                        isOk = true;
                        break;
                    }
                }

                if (isOk)
                {
                    return (seShubets, false);
                }
            }

            if (aRouteInfo.RozaTrainDeskFacility != null)
            {
                for (int i = 1; i <= 7; i++)
                {
                    var waku = aRouteInfo.LatchFlag ? aRouteInfo.RozaTrainDeskFacility.WakuForHorizontal : (aRouteInfo.RozaTrainDeskFacility.GetType().GetProperty($"Waku{i}").GetValue(aRouteInfo.RozaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo);
                    if (waku != null && waku.IsSelected == true)
                    {
                        seShubets = waku.seShubetu;
                        isOk = true;
                        break;
                    }
                }

                if (isOk)
                {
                    return (seShubets, true);
                }
            }

            if (aRouteInfo.AzaFacility != null)
            {
                for (int i = 1; i <= 7; i++)
                {
                    var waku = aRouteInfo.LatchFlag ? aRouteInfo.AzaFacility.WakuForHorizontal : (aRouteInfo.AzaFacility.GetType().GetProperty($"Waku{i}").GetValue(aRouteInfo.AzaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo);
                    if (waku != null && waku.IsSelected == true)
                    {
                        seShubets = waku.seShubetu;
                        isOk = true;
                        break;
                    }
                }

                if (isOk)
                {
                    return (seShubets, false);
                }
            }

            // The free seat group comes last. A hit there only ends the loop, and the method then
            // reaches the final return with false as the second value, exactly as when no slot is
            // selected.
            if (aRouteInfo.FreeFacility != null)
            {
                for (int i = 1; i <= 7; i++)
                {
                    var waku = aRouteInfo.LatchFlag ? aRouteInfo.FreeFacility.WakuForHorizontal : (aRouteInfo.FreeFacility.GetType().GetProperty($"Waku{i}").GetValue(aRouteInfo.FreeFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo);
                    if (waku != null && waku.IsSelected == true)
                    {
                        seShubets = waku.seShubetu;
                        break;
                    }
                }
            }
            return (seShubets, false);
        }

        /// <summary>
        /// 設備NoをIroha文字列に変換する。
        /// </summary>
        /// <param name="aTarget"></param>
        /// <param name="isOfficeSeat"></param>
        /// <returns></returns>
        private string EquipmentTypeToIrohaString(string aTarget, bool isOfficeSeat)
        {
            // An empty code returns empty before the enum lookup.
            if (aTarget == string.Empty)
            {
                return string.Empty;
            }

            // ROZA and HAZA get a (TRAINDESK) suffix when isOfficeSeat is true; AZA and JIYUSEKI
            // ignore the flag, and any other value is returned unchanged.
            switch (BusinessCommon.Share.EnumProccessor.GetEnumType<eFacilityType>(aTarget))
            {
                case eFacilityType.ROZA:
                    if (isOfficeSeat == true)
                    {
                        aTarget = "ロザ(TRAINDESK)";
                    }
                    else
                    {
                        aTarget = "ロザ";
                    }
                    break;

                case eFacilityType.HAZA:
                    if (isOfficeSeat == true)
                    {
                        aTarget = "ハザ(TRAINDESK)";
                    }
                    else
                    {
                        aTarget = "ハザ";
                    }
                    break;

                case eFacilityType.AZA:
                    aTarget = "Aザ";
                    break;

                case eFacilityType.JIYUSEKI:
                    aTarget = "自由席";
                    break;

                default:
                    break;
            }
            return aTarget;
        }

        /// <summary>
        /// 設備NoをName文字列に変換する。
        /// </summary>
        /// <param name="aTarget"></param>
        /// <param name="isOfficeSeat"></param>
        /// <returns></returns>
        private string EquipmentTypeToNameString(string aTarget, string aShortNameForPercent, bool isOfficeSeat)
        {
            // An empty code returns empty, without the short name prefix that every non-empty
            // result gets.
            if (aTarget == string.Empty)
            {
                return string.Empty;
            }

            // The mapping follows the same cases as the method above but uses full names, and
            // again only ROZA and HAZA use isOfficeSeat.
            switch (BusinessCommon.Share.EnumProccessor.GetEnumType<eFacilityType>(aTarget))
            {
                case eFacilityType.ROZA:
                    if (isOfficeSeat == true)
                    {
                        aTarget = "グリーン(TRAINDESK)";
                    }
                    else
                    {
                        aTarget = "グリーン";
                    }
                    break;

                case eFacilityType.HAZA:
                    if (isOfficeSeat == true)
                    {
                        aTarget = "指定席(TRAINDESK)";
                    }
                    else
                    {
                        aTarget = "指定席";
                    }
                    break;

                case eFacilityType.AZA:
                    aTarget = "グランクラス";
                    break;

                case eFacilityType.JIYUSEKI:
                    aTarget = "自由席";
                    break;

                default:
                    break;
            }
            // The short name is joined to the label with a middle dot; e.g. short name X with HAZA
            // and isOfficeSeat true gives X・指定席(TRAINDESK). A null short name leaves just the dot
            // and the label, and an unmapped code appears unchanged after the dot.
            return aShortNameForPercent + "・" + aTarget;
        }

        #endregion
    }
}
