/*
 * Turns the reservation screen's current inputs into three kinds of stored data: a
 * last-search-condition row, a DtaPHCond condition object in the local data store, and station
 * search history entries. All three read the same shared state. That state is the bound UI values
 * in _bindingEntity, the station codes in _structReservationPageBaseModel and the DtaScrStt screen
 * state. A station is taken from its button text or stored code where one is set, and otherwise
 * from the selected StationNameItem entry. The operation mode string in DtaScrStt picks many
 * branches; in mode "8" departure and destination swap and the return-trip date, time and
 * direction flag replace the outbound ones.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102
{
    public partial class ReservationPageViewModel : TopViewModelBase
    {
        /// <summary>
        /// 最終検索条件テーブルを更新する
        /// </summary>
        private void UpdateSearchCriteria()
        {
            // Builds a fresh row and assigns every column below; columns with no screen value get
            // empty strings rather than being left unset.
            Lastsearchcond tableData = new Lastsearchcond();
            // Read once; it fills Opmode when IsSouki() is false and also decides below whether
            // the adult count is shifted by one.
            string? OperationMode = this.localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            // When IsSouki() is true the mode read above is replaced by the 上り復路 enum string, so
            // Opmode can differ from it, while the adult-count check below still uses the
            // unreplaced value.
            if (this.IsSouki())
            {
                tableData.Opmode = EnumProccessor.EnumToString<operationMode>(operationMode.上り復路);
            }
            else
            {
                tableData.Opmode = OperationMode;
            }
            // RoundTripKbn is copied as is; the value "2" later decides whether the return-trip
            // columns get values.
            tableData.Ofukukbn = this._bindingEntity.RoundTripKbn;
            // Name priority: the button text wins unless it still shows the "駅名を入力してください"
            // placeholder, then the name of the selected StationNameItem entry, then empty.
            // Example: placeholder shown and index 3 selected gives
            // StationNameItem[3].StationName.
            if (!this._bindingEntity.DepartureStationButtonText.Equals("駅名を入力してください"))
                tableData.Departeki = this._bindingEntity.DepartureStationButtonText;
            else if (!this._bindingEntity.DepartureStationSelectedIndex.Equals(-1))
                tableData.Departeki = this._bindingEntity.StationNameItem[this._bindingEntity.DepartureStationSelectedIndex].StationName;
            else
                tableData.Departeki = string.Empty;
            // The code fallback is separate from the name fallback: a non-empty code in
            // _structReservationPageBaseModel wins, then the selected item's StationCode, else
            // empty, so a name and its code can come from different sources.
            if (!this._structReservationPageBaseModel.departureStationCode.Equals(string.Empty))
                tableData.Departekicd = this._structReservationPageBaseModel.departureStationCode;
            else if (!this._bindingEntity.DepartureStationSelectedIndex.Equals(-1))
                tableData.Departekicd = this._bindingEntity.StationNameItem[this._bindingEntity.DepartureStationSelectedIndex].StationCode;
            else
                tableData.Departekicd = string.Empty;
            // Same three-step name fallback as for the departure station, applied to the
            // destination fields.
            if (!this._bindingEntity.DestinationStationButtonText.Equals("駅名を入力してください"))
                tableData.Arrivaleki = this._bindingEntity.DestinationStationButtonText;
            else if (!this._bindingEntity.DestinationStationSelectedIndex.Equals(-1))
                tableData.Arrivaleki = this._bindingEntity.StationNameItem[this._bindingEntity.DestinationStationSelectedIndex].StationName;
            else
                tableData.Arrivaleki = string.Empty;
            // Same code fallback as the departure code, using destinationStationCode and
            // DestinationStationSelectedIndex.
            if (!this._structReservationPageBaseModel.destinationStationCode.Equals(string.Empty))
                tableData.Arrivalekicd = this._structReservationPageBaseModel.destinationStationCode;
            else if (!this._bindingEntity.DestinationStationSelectedIndex.Equals(-1))
                tableData.Arrivalekicd = this._bindingEntity.StationNameItem[this._bindingEntity.DestinationStationSelectedIndex].StationCode;
            else
                tableData.Arrivalekicd = string.Empty;
            // Dates are stored as 8-digit yyyyMMdd strings and times as 6-character strings from
            // the "hhmmss" format; the return-trip columns use the same formats.
            tableData.Joshaday = this._bindingEntity.RideDateTimeAndMode.ToString("yyyyMMdd");
            tableData.Joshatime = this._bindingEntity.RideTime.ToString("hhmmss");
            // Direction flag is "0" when searching by departure time and "1" otherwise; Dakbnh and
            // HcKbn in SetDtaPHCond use the same mapping.
            tableData.Dakbn = this._bindingEntity.IsSearchDepartureTime ? "0" : "1";
            // In mode "2" the stored adult count is the picker index plus one, elsewhere the raw
            // index: with AdultIndex 0 this stores "1" in mode "2" and "0" otherwise. SetDtaPHCond
            // applies the same rule to Adult.
            tableData.Adultcnt = OperationMode == "2" ? (this._bindingEntity.AdultIndex + 1).ToString() : this._bindingEntity.AdultIndex.ToString();
            tableData.Childcnt = this._bindingEntity.ChildIndex.ToString();
            // Saves whether the search option area was open, as the string form of the
            // SearchOptionVisibleInvisible value.
            tableData.Sopkbn = EnumProccessor.EnumToString<SearchOptionVisibleInvisible>(this._structReservationPageBaseModel.searchOptionOpen);
            // Return-trip date, time and direction are saved only when RoundTripKbn is "2"; for
            // any other value they are cleared to empty strings, so no earlier return data stays
            // in the row.
            if (this._bindingEntity.RoundTripKbn == "2")
            {
                tableData.Joshadayh = this._bindingEntity.RideDateTimeReturn.ToString("yyyyMMdd");
                tableData.Joshatimeh = this._bindingEntity.RideTimeReturn.ToString("hhmmss");
                tableData.Dakbnh = this._bindingEntity.IsSearchDepartureTimeReturn ? "0" : "1";
            }
            else
            {
                tableData.Joshadayh = string.Empty;
                tableData.Joshatimeh = string.Empty;
                tableData.Dakbnh = string.Empty;
            }
            // Transit names and codes are stored as they are, including the "駅名" placeholder or
            // empty text; only SetDtaPHCond and SetSearchHistory filter those values out.
            tableData.Keiyueki1 = this._bindingEntity.TransitStName1.ToString();
            tableData.Keiyueki2 = this._bindingEntity.TransitStName2.ToString();
            tableData.Keiyueki3 = this._bindingEntity.TransitStName3.ToString();
            tableData.Keiyuekicd1 = this._structReservationPageBaseModel.transitStation1Code.ToString();
            tableData.Keiyuekicd2 = this._structReservationPageBaseModel.transitStation2Code.ToString();
            tableData.Keiyuekicd3 = this._structReservationPageBaseModel.transitStation3Code.ToString();
            // Each checkbox maps to one of two enum members, converted to its stored string by
            // EnumProccessor.EnumToString.
            tableData.Kansenflg = this._bindingEntity.IsUseShinkansenChecked ? EnumProccessor.EnumToString<BoardShinkansen>(BoardShinkansen.乗る) : EnumProccessor.EnumToString<BoardShinkansen>(BoardShinkansen.乗らない);
            tableData.Kosokukansenflg = this._bindingEntity.IsUseHayabusaKomachiChecked ? EnumProccessor.EnumToString<BoardFastestShinkansen>(BoardFastestShinkansen.乗る) : EnumProccessor.EnumToString<BoardFastestShinkansen>(BoardFastestShinkansen.乗らない);
            tableData.Zairaiflg = this._bindingEntity.IsUseLimitedExpressChecked ? EnumProccessor.EnumToString<TakeOrDontTakeConventionalRailTrain>(TakeOrDontTakeConventionalRailTrain.利用する) : EnumProccessor.EnumToString<TakeOrDontTakeConventionalRailTrain>(TakeOrDontTakeConventionalRailTrain.利用しない);
            tableData.LocalJogaiFlg = this._bindingEntity.IsFutsuKaisokuInVisibleChecked ? EnumProccessor.EnumToString<FutsuKaisokuVisibleInvisible>(FutsuKaisokuVisibleInvisible.表示) : EnumProccessor.EnumToString<FutsuKaisokuVisibleInvisible>(FutsuKaisokuVisibleInvisible.非表示);
            tableData.Changeflg = this._bindingEntity.IsUseDirectTrainChecked ? EnumProccessor.EnumToString<DirectOrTransfer>(DirectOrTransfer.直通利用する) : EnumProccessor.EnumToString<DirectOrTransfer>(DirectOrTransfer.直通利用しない);
            // Route name, code and free-route value all come from the same RouteItem entry; with
            // no selection (index -1) all three are empty strings.
            if (!this._bindingEntity.RouteSelectedIndex.Equals(-1))
                tableData.Rosen = this._bindingEntity.RouteItem[this._bindingEntity.RouteSelectedIndex].RouteName;
            else
                tableData.Rosen = string.Empty;
            if (!this._bindingEntity.RouteSelectedIndex.Equals(-1))
                tableData.Rosencd = this._bindingEntity.RouteItem[this._bindingEntity.RouteSelectedIndex].RouteCode;
            else
                tableData.Rosencd = string.Empty;
            if (!this._bindingEntity.RouteSelectedIndex.Equals(-1))
                tableData.Muryokbn = this._bindingEntity.RouteItem[this._bindingEntity.RouteSelectedIndex].RouteFree;
            else
                tableData.Muryokbn = string.Empty;
            // Selected days are saved as comma-separated yyyyMMdd strings, so two days give
            // seventeen characters with one comma; a null list stores an empty string, and
            // string.Join also gives an empty string for an empty list.
            if (this._listDays == null)
                tableData.Joshadaym = string.Empty;
            else
                tableData.Joshadaym = string.Join(",", this._listDays.Select(x => x.ToString("yyyyMMdd")));
            // Hands the finished row over together with its Opmode, which may be the 上り復路 string
            // rather than the mode read from DtaScrStt.
            this.DelInsertLastsearchcondTable(tableData, tableData.Opmode);
        }

        /// <summary>
        /// DTA画面状態データを設定する
        /// </summary>
        public void SetDtaScrStt(string aEventName)
        {
            // Gets the DtaScrStt instance from the store, changes it, then writes it back with
            // SetDataStore.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Only the HOME button event sets TransitionParent, to "DSAJS102", the name of this
            // class's namespace; any other event name writes the state back unchanged.
            if (aEventName == "BtnBackHOME_OnClicked")	//HOMEボタンの押下の場合
            {
                dtaScrStt.TransitionParent = "DSAJS102";
            }

            localDataStore.SetDataStore(dtaScrStt);
        }

        /// <summary>
        /// DTAPH条件データ
        /// </summary>
        private void SetDtaPHCond()
        {
            // Read once from DtaScrStt; unlike UpdateSearchCriteria no IsSouki() substitution
            // happens here, so the mode value "8" is what triggers swapped stations.
            string OperationMode = this.localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            DtaPHCond tabledata = new DtaPHCond();
            List<ViaStation> viaStationList = new List<ViaStation>();
            List<DirectSection> directSectionList = new List<DirectSection>();
            // The point-use flag comes from the first payment only; with Payments null or empty it
            // is null, which matches neither value compared in the MuryoKbn condition.
            string pointUseFlag = this.localDataStore.GetDataStore<DtaNadtil>().Payments == null || this.localDataStore.GetDataStore<DtaNadtil>().Payments.Length == 0 ? null : this.localDataStore.GetDataStore<DtaNadtil>().Payments[0].PriyoFlg;
            // The limit date is the business date with its time dropped, plus the
            // MaxMarsJudgeLimitDays setting: a setting of 30 puts it 30 days after the business
            // date. In mode "2" a first day later than this takes the future-date and season
            // branches below.
            string iniMaxMarsJudgeLimitDays = this._appSettingData.GetAppSettingData("MaxMarsJudgeLimitDays");
            int maxMarsJudgeLimitDays = Functions.ToInt(iniMaxMarsJudgeLimitDays);
            DateTime businessDate = this.GetbusinessDate().Date;
            DateTime judgeLimitDate = businessDate.AddDays(maxMarsJudgeLimitDays);
            // Round-trip type is null for RoundTripKbn "1" outside mode "8", 往復 for RoundTripKbn
            // "2", and 往路_性質上り復路 in mode "8" whatever RoundTripKbn holds; any other RoundTripKbn
            // outside mode "8" leaves it unassigned.
            if (OperationMode != "8" && this._bindingEntity.RoundTripKbn == "1")
                tabledata.RoundTripType = null;
            else if (OperationMode != "8" && this._bindingEntity.RoundTripKbn == "2")
                tabledata.RoundTripType = EnumProccessor.EnumToString<eRoundTripType>(eRoundTripType.往復);
            else if (OperationMode == "8")
                tabledata.RoundTripType = EnumProccessor.EnumToString<eRoundTripType>(eRoundTripType.往路_性質上り復路);
            tabledata.TicketOnlyFlg = this._bindingEntity.IsTicketOnlyPurchaseChecked;
            // Same mode "2" adult adjustment as in UpdateSearchCriteria: the picker index plus
            // one.
            tabledata.Adult = OperationMode == "2" ? new int?(this._bindingEntity.AdultIndex + 1) : new int?(this._bindingEntity.AdultIndex);
            tabledata.Child = new int?(this._bindingEntity.ChildIndex);
            // The boarding timestamp is a date string followed by the "hhmmss" time. Modes other
            // than "2" and "8" use the outbound date. Mode "2" uses _listDays[0] as is when on or
            // before the limit date; later days use the string from GetFutureDate, called with
            // Sunday when CheckHoliday is true and with the day's own weekday otherwise. Mode "8"
            // uses the return date and time.
            if (OperationMode != "8" && OperationMode != "2")
                tabledata.JousyaTimeOfUse = this._bindingEntity.RideDateTimeAndMode.ToString("yyyyMMdd") + this._bindingEntity.RideTime.ToString("hhmmss");
            else if (OperationMode == "2" && this._listDays[0] <= judgeLimitDate)
                tabledata.JousyaTimeOfUse = this._listDays[0].ToString("yyyyMMdd") + this._bindingEntity.RideTime.ToString("hhmmss");
            else if (OperationMode == "2" && this._listDays[0] > judgeLimitDate && this.CheckHoliday(this._listDays[0].ToString("yyyyMMdd")))
                tabledata.JousyaTimeOfUse = this.GetFutureDate(this._listDays[0], DayOfWeek.Sunday) + this._bindingEntity.RideTime.ToString("hhmmss");
            else if (OperationMode == "2" && this._listDays[0] > judgeLimitDate && !this.CheckHoliday(this._listDays[0].ToString("yyyyMMdd")))
                tabledata.JousyaTimeOfUse = this.GetFutureDate(this._listDays[0], this._listDays[0].DayOfWeek) + this._bindingEntity.RideTime.ToString("hhmmss");
            else if (OperationMode == "8")
                tabledata.JousyaTimeOfUse = this._bindingEntity.RideDateTimeReturn.ToString("yyyyMMdd") + this._bindingEntity.RideTimeReturn.ToString("hhmmss");

            // In mode "8" the boarding station is the screen's destination and the alighting
            // station its departure. Outside mode "8" the code and name fallbacks match the
            // last-search row, except that nothing is assigned when no source has a value.
            if (OperationMode == "8")
                tabledata.JEkiCd = this._structReservationPageBaseModel.destinationStationCode;
            else if (OperationMode != "8" && this._structReservationPageBaseModel.departureStationCode != string.Empty)
                tabledata.JEkiCd = this._structReservationPageBaseModel.departureStationCode;
            else if (OperationMode != "8" && !this._bindingEntity.DepartureStationSelectedIndex.Equals(-1))
                tabledata.JEkiCd = this._bindingEntity.StationNameItem[this._bindingEntity.DepartureStationSelectedIndex].StationCode;

            // Outside mode "8" the button text is used only when it is both non-empty and not the
            // placeholder; mode "8" takes the destination button text without these checks.
            if (OperationMode == "8")
                tabledata.JEkiMei = this._bindingEntity.DestinationStationButtonText;
            else if (OperationMode != "8" && this._bindingEntity.DepartureStationButtonText != string.Empty && !this._bindingEntity.DepartureStationButtonText.Equals("駅名を入力してください"))
                tabledata.JEkiMei = this._bindingEntity.DepartureStationButtonText;
            else if (OperationMode != "8" && !this._bindingEntity.DepartureStationSelectedIndex.Equals(-1))
                tabledata.JEkiMei = this._bindingEntity.StationNameItem[this._bindingEntity.DepartureStationSelectedIndex].StationName;

            // The alighting code mirrors the boarding code with departure and destination swapped.
            if (OperationMode == "8")
                tabledata.KEkiCd = this._structReservationPageBaseModel.departureStationCode;
            else if (OperationMode != "8" && this._structReservationPageBaseModel.destinationStationCode != string.Empty)
                tabledata.KEkiCd = this._structReservationPageBaseModel.destinationStationCode;
            else if (OperationMode != "8" && !this._bindingEntity.DestinationStationSelectedIndex.Equals(-1))
                tabledata.KEkiCd = this._bindingEntity.StationNameItem[this._bindingEntity.DestinationStationSelectedIndex].StationCode;

            // The alighting name mirrors the boarding name, using the departure button text in
            // mode "8".
            if (OperationMode == "8")
                tabledata.KEkiMei = this._bindingEntity.DepartureStationButtonText;
            else if (OperationMode != "8" && this._bindingEntity.DestinationStationButtonText != string.Empty && !this._bindingEntity.DestinationStationButtonText.Equals("駅名を入力してください"))
                tabledata.KEkiMei = this._bindingEntity.DestinationStationButtonText;
            else if (OperationMode != "8" && !this._bindingEntity.DestinationStationSelectedIndex.Equals(-1))
                tabledata.KEkiMei = this._bindingEntity.StationNameItem[this._bindingEntity.DestinationStationSelectedIndex].StationName;

            // Mode "8" takes the direction from the return-trip checkbox; the "0"/"1" mapping is
            // the same as for the outbound one.
            if (OperationMode != "8")
                tabledata.HcKbn = this._bindingEntity.IsSearchDepartureTime ? "0" : "1";
            else if (OperationMode == "8")
                tabledata.HcKbn = this._bindingEntity.IsSearchDepartureTimeReturn ? "0" : "1";
            // ZtTrainFlg and ZtTrainCnt become empty nullables and TokaiKansenFlg becomes false,
            // none of them read from the screen.
            tabledata.ZtTrainFlg = new bool?();
            tabledata.ZtTrainCnt = new int?();
            tabledata.TokaiKansenFlg = new bool?(false);
            tabledata.KansenFlg = new bool?(this._bindingEntity.IsUseShinkansenChecked);
            // This is an exclusion flag, so it is the inverse of the checkbox: true when the
            // fastest-train option is unchecked.
            tabledata.KosokuJogaiFlg = new bool?(!this._bindingEntity.IsUseHayabusaKomachiChecked);
            tabledata.ZairaiFlg = new bool?(this._bindingEntity.IsUseLimitedExpressChecked);
            tabledata.LocalJogaiFlg = new bool?(this._bindingEntity.IsFutsuKaisokuInVisibleChecked);
            // The requested route count comes from the RootReqNum setting, converted with
            // Functions.ToInt.
            string iniRootReqNum = this._appSettingData.GetAppSettingData("RootReqNum");
            tabledata.KiboCnt = Functions.ToInt(iniRootReqNum);
            // Because && binds tighter than ||, mode "4" alone sets MuryoKbn, while modes "5" and
            // "8" also need the first payment's flag to equal the しっぱを使う or 合流を使う string. MuryoKbn
            // then comes from the selected RouteItem entry; otherwise it is null.
            if (OperationMode == "4" || (OperationMode == "5" || OperationMode == "8") && (pointUseFlag == EnumProccessor.EnumToString<ePointUsedCategory>(ePointUsedCategory.しっぱを使う) || pointUseFlag == EnumProccessor.EnumToString<ePointUsedCategory>(ePointUsedCategory.合流を使う)))
                tabledata.MuryoKbn = this._bindingEntity.RouteItem[this._bindingEntity.RouteSelectedIndex].RouteFree;
            else
                tabledata.MuryoKbn = null;
            // The sales designation is set only in mode "2" and only when the first day is past
            // the limit date. It is 繁忙期 when CheckBusySeason is true, else 閑散期 when CheckLowSeason
            // is true, else 通常. On or before the limit date it stays unassigned, and other modes
            // get null.
            if (OperationMode == "2")
            {
                if (this._listDays[0] > judgeLimitDate && this.CheckBusySeason(this._listDays[0].ToString("yyyyMMdd")))
                    tabledata.HankanShitei = EnumProccessor.EnumToString<eHankanShitei>(eHankanShitei.繁忙期);
                else if (this._listDays[0] > judgeLimitDate && this.CheckLowSeason(this._listDays[0].ToString("yyyyMMdd")))
                    tabledata.HankanShitei = EnumProccessor.EnumToString<eHankanShitei>(eHankanShitei.閑散期);
                else if (this._listDays[0] > judgeLimitDate && !this.CheckBusySeason(this._listDays[0].ToString("yyyyMMdd")) && !this.CheckLowSeason(this._listDays[0].ToString("yyyyMMdd")))
                    tabledata.HankanShitei = EnumProccessor.EnumToString<eHankanShitei>(eHankanShitei.通常);
            }
            else if (OperationMode != "2")
                tabledata.HankanShitei = null;
            // Mode "2" always gets the じ用予約なし string; every other mode gets null.
            if (OperationMode == "2")
                tabledata.JiYoyakuShitei = EnumProccessor.EnumToString<eJiYoyakuShitei>(eJiYoyakuShitei.じ用予約なし);
            else
                tabledata.JiYoyakuShitei = null;
            // Payment type is the クレジットカード string when CheckCreditCard() returns true, otherwise
            // null.
            if (this.CheckCreditCard())
                tabledata.WbSbt = EnumProccessor.EnumToString<eWbSbt>(eWbSbt.クレジットカード);
            else
                tabledata.WbSbt = null;
            // Only modes "5" and "8" get a first settlement date, taken from
            // GetFirstSettlementDate().
            if (OperationMode == "5" || OperationMode == "8")
                tabledata.SyokaiKessaiDay = this.GetFirstSettlementDate();
            else
                tabledata.SyokaiKessaiDay = null;
            // AdditionalTicketsFlg "1" sets both flags true and null sets both false; any other
            // value leaves them as the new object's defaults.
            if (this.localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == "1")
            {
                tabledata.KaitashiFlg = new bool?(true);
                tabledata.LocalFlg = new bool?(true);
            }
            else if (this.localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == null)
            {
                tabledata.KaitashiFlg = new bool?(false);
                tabledata.LocalFlg = new bool?(false);
            }
            // Via stations are never collected in modes "2" and "4", so those modes always reach
            // the no-via branch below.
            if (OperationMode != "2" && OperationMode != "4")
            {
                // KeiyuNo counts only filled slots, so the numbers stay consecutive: with slot 1
                // empty and slots 2 and 3 filled, those two get 1 and 2.
                int keiyuNo = 1;
                // A slot counts as filled when its name is neither the "駅名" placeholder nor empty;
                // its code comes from the matching transitStation code field.
                if (!this._bindingEntity.TransitStName1.Equals("駅名") && this._bindingEntity.TransitStName1 != string.Empty)
                {
                    ViaStation viaStation = new ViaStation();
                    viaStation.KeiyuNo = keiyuNo;
                    viaStation.KeiyuNamaeCd = this._structReservationPageBaseModel.transitStation1Code;
                    viaStation.Station = this._bindingEntity.TransitStName1;
                    viaStationList.Add(viaStation);
                    ++keiyuNo;
                }
                if (!this._bindingEntity.TransitStName2.Equals("駅名") && this._bindingEntity.TransitStName2 != string.Empty)
                {
                    ViaStation viaStation = new ViaStation();
                    viaStation.KeiyuNo = keiyuNo;
                    viaStation.KeiyuNamaeCd = this._structReservationPageBaseModel.transitStation2Code;
                    viaStation.Station = this._bindingEntity.TransitStName2;
                    viaStationList.Add(viaStation);
                    ++keiyuNo;
                }
                if (!this._bindingEntity.TransitStName3.Equals("駅名") && this._bindingEntity.TransitStName3 != string.Empty)
                {
                    ViaStation viaStation = new ViaStation();
                    viaStation.KeiyuNo = keiyuNo;
                    viaStation.KeiyuNamaeCd = this._structReservationPageBaseModel.transitStation3Code;
                    viaStation.Station = this._bindingEntity.TransitStName3;
                    viaStationList.Add(viaStation);
                }
            }
            // With no via stations, ViaStations is null and SerchKbn is 経由地指定検索 only when the
            // direct-train box is checked; with via stations SerchKbn is always 他検索条件指定検索.
            if (viaStationList.Count<ViaStation>() == 0)
            {
                tabledata.ViaStations = null;
                if (this._bindingEntity.IsUseDirectTrainChecked)
                    tabledata.SerchKbn = EnumProccessor.EnumToString<eSerchKbn>(eSerchKbn.経由地指定検索);
                else
                    tabledata.SerchKbn = null;
            }
            else
            {
                if (OperationMode == "8")
                {
                    // Mode "8" runs the route backwards, so the via stations are reversed and
                    // renumbered from 1. Example: stations numbered 1, 2, 3 become 3, 2, 1 after
                    // Reverse and are reset to 1, 2, 3; a single station already has number 1.
                    viaStationList.Reverse();
                    if (viaStationList.Count<ViaStation>() == 3)
                    {
                        viaStationList[0].KeiyuNo = 1;
                        viaStationList[1].KeiyuNo = 2;
                        viaStationList[2].KeiyuNo = 3;
                    }
                    else if (viaStationList.Count<ViaStation>() == 2)
                    {
                        viaStationList[0].KeiyuNo = 1;
                        viaStationList[1].KeiyuNo = 2;
                    }
                }
                // Copies the list into an array for the condition object.
                tabledata.ViaStations = viaStationList.ToArray();
                tabledata.SerchKbn = EnumProccessor.EnumToString<eSerchKbn>(eSerchKbn.他検索条件指定検索);
            }
            // Builds one direct section, TuBan 1, covering the whole trip from the boarding to the
            // alighting station, with the ends swapped in mode "8"; without the direct-train box
            // DirectSections is null.
            if (this._bindingEntity.IsUseDirectTrainChecked)
            {
                DirectSection directSection = new DirectSection();
                directSection.TuBan = 1;
                // Outside mode "8" the code fallback matches JEkiCd; in mode "8" the stored
                // destination code is used even when it is empty.
                if (OperationMode != "8" && this._structReservationPageBaseModel.departureStationCode != string.Empty)
                    directSection.DsdepartekiCd = this._structReservationPageBaseModel.departureStationCode;
                else if (OperationMode != "8" && !this._bindingEntity.DepartureStationSelectedIndex.Equals(-1))
                    directSection.DsdepartekiCd = this._bindingEntity.StationNameItem[this._bindingEntity.DepartureStationSelectedIndex].StationCode;
                else if (OperationMode == "8")
                    directSection.DsdepartekiCd = this._structReservationPageBaseModel.destinationStationCode;
                if (OperationMode != "8" && this._structReservationPageBaseModel.destinationStationCode != string.Empty)
                    directSection.DsarrivalekiCd = this._structReservationPageBaseModel.destinationStationCode;
                else if (OperationMode != "8" && !this._bindingEntity.DestinationStationSelectedIndex.Equals(-1))
                    directSection.DsarrivalekiCd = this._bindingEntity.StationNameItem[this._bindingEntity.DestinationStationSelectedIndex].StationCode;
                else if (OperationMode == "8")
                    directSection.DsarrivalekiCd = this._structReservationPageBaseModel.departureStationCode;
                // The train-type flags are copied into the section only for RoundTripKbn "1";
                // otherwise the section leaves them unset, while the top-level flags above still
                // carry the checkbox values.
                if (this._bindingEntity.RoundTripKbn == "1")
                {
                    directSection.KansenFlg = new bool?(this._bindingEntity.IsUseShinkansenChecked);
                    directSection.KosokuJogaiFlg = new bool?(!this._bindingEntity.IsUseHayabusaKomachiChecked);
                    directSection.ZairaiFlg = new bool?(this._bindingEntity.IsUseLimitedExpressChecked);
                    directSection.LocalJogaiFlg = new bool?(this._bindingEntity.IsFutsuKaisokuInVisibleChecked);
                }
                directSectionList.Add(directSection);
                tabledata.DirectSections = directSectionList.ToArray();
            }
            else
                tabledata.DirectSections = null;
            // Mode "5" copies HikitsugiHgkSiteiUmu from the screen state; every other mode sends
            // null.
            if (OperationMode == "5")
            {
                string HikitsugiHgkSiteiUmu = this.localDataStore.GetDataStore<DtaScrStt>().HikitsugiHgkSiteiUmu;
                tabledata.HikitsugiHgkSiteiUmu = HikitsugiHgkSiteiUmu;
            }
            else
                tabledata.HikitsugiHgkSiteiUmu = null;
            // Stores the finished condition object with SetDataStore; nothing is returned to the
            // caller.
            this.localDataStore.SetDataStore(tabledata);
        }

        /// <summary>
        /// 駅名検索履歴テーブルを更新する
        /// </summary>
        private void SetSearchHistory()
        {
            // 出発駅
            this.CheckStationsearchhistTable(eStationNameSearchType.発着駅で検索, this._structReservationPageBaseModel.departureStationCode, this._bindingEntity.DepartureStationButtonText);
            // 到着駅
            this.CheckStationsearchhistTable(eStationNameSearchType.到着駅で検索, this._structReservationPageBaseModel.destinationStationCode, this._bindingEntity.DestinationStationButtonText);
            // 経由駅1
            if (!this._bindingEntity.TransitStName1.Equals("駅名") && (!this._bindingEntity.TransitStName1.Equals(string.Empty)))
            {
                // Transit entries use the 経由駅で検索 type and are skipped when the name is the "駅名"
                // placeholder or empty, unlike the departure and arrival calls above, which always
                // run.
                this.CheckStationsearchhistTable(eStationNameSearchType.経由駅で検索, this._structReservationPageBaseModel.transitStation1Code, this._bindingEntity.TransitStName1);
            }
            // 経由駅2
            if (!this._bindingEntity.TransitStName2.Equals("駅名") && (!this._bindingEntity.TransitStName2.Equals(string.Empty)))
            {
                this.CheckStationsearchhistTable(eStationNameSearchType.経由駅で検索, this._structReservationPageBaseModel.transitStation2Code, this._bindingEntity.TransitStName2);
            }
            // 経由駅3
            if (!this._bindingEntity.TransitStName3.Equals("駅名") && (!this._bindingEntity.TransitStName3.Equals(string.Empty)))
            {
                this.CheckStationsearchhistTable(eStationNameSearchType.経由駅で検索, this._structReservationPageBaseModel.transitStation3Code, this._bindingEntity.TransitStName3);
            }
        }
    }
}
