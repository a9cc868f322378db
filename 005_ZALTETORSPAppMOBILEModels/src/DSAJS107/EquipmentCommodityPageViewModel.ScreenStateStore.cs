/*
 * Keeps the equipment commodity screen's shared state in step with user actions by writing into
 * objects from localDataStore: DtaScrStt (transition flags), DtaPHCond (the search condition
 * rebuilt from the last stored search row) and DtaTRList (the facility type chosen for each
 * section). Many methods change DtaScrStt fields directly on the object GetDataStore returns and
 * do not call SetDataStore. SetDtaPHCond and the Knskstbsbt helpers do call SetDataStore. Dispose
 * releases the model instance and the screen entity before handing off to the base class.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    /// 指定停止・料金補正システムエラーメッセージダイアログ 戻り値処理
    /// </summary>
    /// <param name="pos">ポジション</param>
    public async Task SuspendOrDelayCautionDialogResult(int pos)
    {
        ConsoleLog.WriteLine("DialogResult PosID[" + pos + "]");
        // The position is only logged. Every dialog result leads to the same modal change to the
        // seat map page.
        await this.navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS108.SeatMapPageViewModel>();
    }

    /// <summary>
    /// Release resources
    /// </summary>
    public override void Dispose()
    {
        // The owned model is disposed and the screen entity is cleared and released before
        // base.Dispose runs, so the base class tears down after this class's own resources are
        // gone.
        _modelInstance?.Dispose();
        _modelInstance = null;
        this.ClearProperty(_entScreenData);
        _entScreenData = null;

        base.Dispose();
    }
    /// <summary>
    /// Model(DTA)情報の中身更新
    /// </summary>
    public void SetDtaPHCond()
    {
        // Rebuilds the stored search condition from the last saved search row for the current
        // operation mode, the items store and the first path of the stored search result. It then
        // writes the condition back.
        var dtaPHCond = localDataStore.GetDataStore<DtaPHCond>();
        var dtaItems = localDataStore.GetDataStore<DtaItems>();
        // The code expects a row whose Opmode equals DtaScrStt.OperationMode. FirstOrDefault
        // yields null otherwise, and the property reads below depend on that row.
        var searchResult = localDataBase.GetDataTable<ZALTETOR.SPApp.MOBILE.Common.DB.Table.Lastsearchcond>().Where(item => item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode).FirstOrDefault();
        dtaPHCond.RoundTripType = EnumProccessor.EnumToString(eRoundTripType.FinalRow);
        dtaPHCond.JousyaTimeOfUse = searchResult.Joshadayh + searchResult.Joshatimeh;
        // Arrival station columns fill the J fields and departure station columns fill the K
        // fields.
        dtaPHCond.JEkiCd = searchResult.Arrivalekicd;
        dtaPHCond.JEkiMei = searchResult.Arrivaleki;
        dtaPHCond.KEkiCd = searchResult.Departekicd;
        dtaPHCond.KEkiMei = searchResult.Departeki;
        dtaPHCond.HcKbn = searchResult.Dakbnh;
        // Only the first path's comment is compared. When it equals ANSWER_COMMENT_21, WbSbt is
        // cleared; otherwise it keeps whatever value was stored before.
        if (localDataStore.GetDataStore<DtaOBRslt>()?.Obrslt?.Paths[0]?.Comment == ANSWER_COMMENT_21)
        {
            dtaPHCond.WbSbt = null;
        }
        // ForwardInfo is created only when absent, so an existing instance keeps any fields this
        // method does not set.
        if (dtaPHCond.ForwardInfo == null)
        {
            dtaPHCond.ForwardInfo = new ForwardInfo();
        }
        dtaPHCond.ForwardInfo.DateTimeOfUse = dtaItems.DateTimeOfUse;
        dtaPHCond.ForwardInfo.DateTimeOfArrival = dtaItems.DateTimeOfArrival;
        // These two values come from the first path. They become null when the result store or its
        // Obrslt is null.
        dtaPHCond.ForwardInfo.OuroStartUriDay = localDataStore.GetDataStore<DtaOBRslt>()?.Obrslt?.Paths[0]?.StartUriDay;
        dtaPHCond.ForwardInfo.OuroJiyoyakuFlg = localDataStore.GetDataStore<DtaOBRslt>()?.Obrslt?.Paths[0]?.ReservedInAdvanceFlg;
        dtaPHCond.MochiInf = dtaItems.MochiInf;
        // Via stations are collected in reverse slot order (3, then 2, then 1), and a slot with an
        // empty code is skipped. For example, if only codes 1 and 3 are set, the list becomes
        // [station 3, station 1].
        var viaStations = new List<ViaStation>();

        if (!string.IsNullOrEmpty(searchResult.Keiyuekicd3))
        {
            var viaStation3 = new ViaStation
            {
                KeiyuNamaeCd = searchResult.Keiyuekicd3,
                Station = searchResult.Keiyueki3
            };
            viaStations.Add(viaStation3);
        }

        if (!string.IsNullOrEmpty(searchResult.Keiyuekicd2))
        {
            var viaStation2 = new ViaStation
            {
                KeiyuNamaeCd = searchResult.Keiyuekicd2,
                Station = searchResult.Keiyueki2
            };
            viaStations.Add(viaStation2);
        }

        if (!string.IsNullOrEmpty(searchResult.Keiyuekicd1))
        {
            var viaStation1 = new ViaStation
            {
                KeiyuNamaeCd = searchResult.Keiyuekicd1,
                Station = searchResult.Keiyueki1
            };
            viaStations.Add(viaStation1);
        }

        // When no via code is set, the existing ViaStations entries are left exactly as they were.
        if (viaStations.Count() > 0)
        {
            // The loop runs over the existing dtaPHCond.ViaStations, not the collected list. With
            // three slots but only two collected stations (for example via 3 and 1), index 2 is
            // out of range and throws, so the slot count and the number of non-empty codes must
            // match.
            for (int i = 0; i < dtaPHCond.ViaStations.Count(); i++)
            {
                dtaPHCond.ViaStations[i].KeiyuNamaeCd = viaStations[i].KeiyuNamaeCd;
                dtaPHCond.ViaStations[i].Station = viaStations[i].Station;
            }
        }
        // A Changeflg of "1" stores a single direct section running from the arrival code to the
        // departure code. If an array already exists, only its first element is overwritten and
        // any further elements are kept.
        if (searchResult.Changeflg == "1")
        {
            if (dtaPHCond.DirectSections == null)
            {
                dtaPHCond.DirectSections = new DirectSection[1];
                dtaPHCond.DirectSections[0] = new DirectSection()
                {
                    DsdepartekiCd = searchResult.Arrivalekicd,
                    DsarrivalekiCd = searchResult.Departekicd,
                };
            }
            else
            {
                dtaPHCond.DirectSections[0].DsdepartekiCd = searchResult.Arrivalekicd;
                dtaPHCond.DirectSections[0].DsarrivalekiCd = searchResult.Departekicd;
            }
        }

        // The modified condition is stored back so later screens read the updated values.
        localDataStore.SetDataStore(dtaPHCond);
    }

    /// <summary>
    /// 　選択した設備のインデックスを取得
    /// </summary>
    private void GetSelectedFacility()
    {
        // Writes the selected facility's type into DtaTRList for each route row marked as
        // StrainIsHc. The index comes from Select after Where, so it counts only the filtered
        // rows. Filtered row n therefore maps to DtaTRList.Sections[n].
        foreach (var sectionAndSectionIndex in EntScreenData.RouteInformationAreaInfo
                                                    .Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.StrainIsHc))
                                                    .Select((sectionItem, sectionIndex) => new
                                                    {
                                                        sectionItem,
                                                        sectionIndex,
                                                    }))
        {
            // Once the filtered index reaches the number of TRList sections, the whole method
            // returns. Remaining route rows are ignored.
            if (localDataStore.GetDataStore<DtaTRList>().Sections.Count()<=sectionAndSectionIndex.sectionIndex)
            {
                return;
            }
            // For non-latch rows the facility groups are searched in a fixed priority: Haza,
            // HazaTrainDesk, Roza, RozaTrainDesk, Aza, Free. The first selected frame found stops
            // the search. If none is selected, Knskstbsbt keeps its previous value.
            if (!sectionAndSectionIndex.sectionItem.LatchFlag)
            {
                var check = false;

                // Frames are read by reflection from properties Waku1 to Waku7 of FacilityInfo. A
                // null group ends its loop at once, which moves the search on to the next group.
                for(int i = 1;i <= 7; i++)
                {
                    if(sectionAndSectionIndex.sectionItem.HazaFacility == null)
                    {
                        break;
                    }
                    var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(sectionAndSectionIndex.sectionItem.HazaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                    if(wakuInfo is not null && wakuInfo.IsSelected)
                    {
                        localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = wakuInfo.seShubetu;
                        check = true;
                        break;
                    }
                }

                // Each fallback group is tried only when no earlier group produced a selected
                // frame, which the check flag records.
                if (!check)
                {
                    for(int i =1; i <= 7; i++)
                    {
                        if (sectionAndSectionIndex.sectionItem.HazaTrainDeskFacility == null)
                        {
                            break;
                        }
                        var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(sectionAndSectionIndex.sectionItem.HazaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wakuInfo is not null && wakuInfo.IsSelected)
                        {
                            localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = wakuInfo.seShubetu;
                            check = true;
                            break;
                        }
                    }
                    if (!check)
                    {
                        for (int i = 1; i <= 7; i++)
                        {
                            if (sectionAndSectionIndex.sectionItem.RozaFacility == null)
                            {
                                break;
                            }
                            var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(sectionAndSectionIndex.sectionItem.RozaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            if (wakuInfo is not null && wakuInfo.IsSelected)
                            {
                                localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = wakuInfo.seShubetu;
                                check = true;
                                break;
                            }
                        }
                        if (!check)
                        {
                            for (int i = 1; i <= 7; i++)
                            {
                                if (sectionAndSectionIndex.sectionItem.RozaTrainDeskFacility == null)
                                {
                                    break;
                                }
                                var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(sectionAndSectionIndex.sectionItem.RozaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                if (wakuInfo is not null && wakuInfo.IsSelected)
                                {
                                    localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = wakuInfo.seShubetu;
                                    check = true;
                                    break;
                                }
                            }
                            if (!check)
                            {
                                for (int i = 1; i <= 7; i++)
                                {
                                    if (sectionAndSectionIndex.sectionItem.AzaFacility == null)
                                    {
                                        break;
                                    }
                                    var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(sectionAndSectionIndex.sectionItem.AzaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                    if (wakuInfo is not null && wakuInfo.IsSelected)
                                    {
                                        localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = wakuInfo.seShubetu;
                                        check = true;
                                        break;
                                    }
                                }
                                if (!check)
                                {
                                    for (int i = 1; i <= 7; i++)
                                    {
                                        if (sectionAndSectionIndex.sectionItem.FreeFacility == null)
                                        {
                                            break;
                                        }
                                        var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(sectionAndSectionIndex.sectionItem.FreeFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                        if (wakuInfo is not null && wakuInfo.IsSelected)
                                        {
                                            localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = wakuInfo.seShubetu;
                                            check = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Latch rows use the single WakuForHorizontal frame of each group instead of the
                // seven numbered frames.
                if (sectionAndSectionIndex.sectionItem.HazaFacility is not null && sectionAndSectionIndex.sectionItem.HazaFacility.WakuForHorizontal is not null && sectionAndSectionIndex.sectionItem.HazaFacility.WakuForHorizontal.IsSelected)
                {
                    localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = sectionAndSectionIndex.sectionItem.HazaFacility.WakuForHorizontal.seShubetu;
                }
                // The Haza test above is a separate if, and the else-if chain starts here. So when
                // Haza is selected and a later group in the chain is also selected, the later
                // group's seShubetu is the value left in the section.
                if (sectionAndSectionIndex.sectionItem.HazaTrainDeskFacility is not null && sectionAndSectionIndex.sectionItem.HazaTrainDeskFacility.WakuForHorizontal is not null && sectionAndSectionIndex.sectionItem.HazaTrainDeskFacility.WakuForHorizontal.IsSelected)
                {
                    localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = sectionAndSectionIndex.sectionItem.HazaTrainDeskFacility.WakuForHorizontal.seShubetu;
                }
                else if (sectionAndSectionIndex.sectionItem.RozaFacility is not null && sectionAndSectionIndex.sectionItem.RozaFacility.WakuForHorizontal is not null && sectionAndSectionIndex.sectionItem.RozaFacility.WakuForHorizontal.IsSelected)
                {
                    localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = sectionAndSectionIndex.sectionItem.RozaFacility.WakuForHorizontal.seShubetu;
                }
                else if (sectionAndSectionIndex.sectionItem.RozaTrainDeskFacility is not null && sectionAndSectionIndex.sectionItem.RozaTrainDeskFacility.WakuForHorizontal is not null && sectionAndSectionIndex.sectionItem.RozaTrainDeskFacility.WakuForHorizontal.IsSelected)
                {
                    localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = sectionAndSectionIndex.sectionItem.RozaTrainDeskFacility.WakuForHorizontal.seShubetu;
                }
                else if (sectionAndSectionIndex.sectionItem.AzaFacility is not null && sectionAndSectionIndex.sectionItem.AzaFacility.WakuForHorizontal is not null && sectionAndSectionIndex.sectionItem.AzaFacility.WakuForHorizontal.IsSelected)
                {
                    localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = sectionAndSectionIndex.sectionItem.AzaFacility.WakuForHorizontal.seShubetu;
                }
                else if (sectionAndSectionIndex.sectionItem.FreeFacility is not null && sectionAndSectionIndex.sectionItem.FreeFacility.WakuForHorizontal is not null && sectionAndSectionIndex.sectionItem.FreeFacility.WakuForHorizontal.IsSelected)
                {
                    localDataStore.GetDataStore<DtaTRList>().Sections[sectionAndSectionIndex.sectionIndex].Knskstbsbt = sectionAndSectionIndex.sectionItem.FreeFacility.WakuForHorizontal.seShubetu;
                }
            }
        }
    }
    /// <summary>
    /// 予約の場合、設備の商圏種別を保持する。
    /// </summary>
    /// <param name="sections">設備商圏情報</param>
    private void SetReservedKnskstbsbt(NADtilSection[] sections)
    {
        var trList = localDataStore.GetDataStore<DtaTRList>();
        // Copies each reserved section's facility type into the matching TRList section by
        // position. This happens only when both arrays have the same length; otherwise nothing is
        // changed or stored.
        if (trList.Sections.Length == sections.Length)
        {
            int index = 0;
            foreach (TRListSection item in trList.Sections)
            {
                // A null section entry or a null facility gives null for that TRList section.
                item.Knskstbsbt = sections[index]?.Facility?.SetsubiSbt;
                index++;
            }
            localDataStore.SetDataStore(trList);
        }
    }
    /// <summary>
    /// 商圏種別を初期化する。
    /// </summary>
    private void InitKnskstbsbt()
    {
        var trList = localDataStore.GetDataStore<DtaTRList>();
        // All Knskstbsbt values are cleared, and the list is stored, only if at least one is
        // non-empty. When all are already empty, nothing is written.
        if (trList.Sections.Any(x => !string.IsNullOrEmpty(x.Knskstbsbt)))
        {
            foreach (TRListSection item in trList.Sections)
            {
                item.Knskstbsbt = null;
            }
            localDataStore.SetDataStore(trList);
        }
    }


    /// <summary>
    /// 条件変更時、DtaScrSttを設定する。
    /// </summary>
    private void SetDtaScrSttChangeConditionButtonClicked()
    {
        // The transition parent and operation mode are set first, and then the four reservation
        // and request fields are reset to empty.
        SetDtaScrSttTransitionParent();
        SetDtaScrSttCheckQuickSeniId();
        localDataStore.GetDataStore<DtaScrStt>().ReservationKbn = string.Empty;
        localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = string.Empty;
        localDataStore.GetDataStore<DtaScrStt>().OrderHope = string.Empty;
        localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing = string.Empty;
    }
    /// <summary>
    /// 遷移元画面を設定する。
    /// </summary>
    private void SetDtaScrSttTransitionParent()
    {
        localDataStore.GetDataStore<DtaScrStt>().TransitionParent = nameof(DSAJS107);
    }
    /// <summary>
    /// クイック遷移IDがある場合のみ操作モードを設定する。
    /// </summary>
    private void SetDtaScrSttCheckQuickSeniId()
    {
        // The operation mode becomes "3" only when a quick transition id is present. Otherwise the
        // current mode is kept.
        if (!string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().QuickSeniId))
        {
            localDataStore.GetDataStore<DtaScrStt>().OperationMode = "3";
        }
    }
    /// <summary>
    /// エラーコードを設定する。
    /// </summary>
    private void SetDtaScrSttErrorCode(string code)
    {
        // Stores the given code in ErrCodeRenban unchanged.
        localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = code;
    }

    /// <summary>
    /// 画面初期化から「きっぷ受取窓口」や「仮予約に移る」ボタンを押下時、DtaScrSttを設定する。
    /// </summary>
    private void SetInitQuickSelect()
    {
        // Marks this screen as the transition parent and resets the route number to 1.
        localDataStore.GetDataStore<DtaScrStt>().TransitionParent = nameof(DSAJS107);
        localDataStore.GetDataStore<DtaScrStt>().RosenNo = 1;

        var favoriteDatas = localDataStore.GetDataStore<DtuSdfvrt>();
        FavoriteData? selectedFavoritData = null;
        if (favoriteDatas.FavoriteDatas is not null && favoriteDatas.FavoriteDatas.Length > 0)
        {
            // The favorite whose Id equals DtaScrStt.FavoritNo is chosen. With no favorites or no
            // match, SelectOtokyuSyoKbn is left untouched.
            selectedFavoritData = favoriteDatas.FavoriteDatas.ToList().Where(item => item.Id == localDataStore.GetDataStore<DtaScrStt>().FavoritNo).FirstOrDefault();
            if (selectedFavoritData is not null)
            {
                // Only the flag values "1" and "2" are copied across. Any other value leaves
                // SelectOtokyuSyoKbn as it was.
                if (selectedFavoritData.OtokyusyoFlg == "1")
                {
                    localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = "1";
                }
                else if (selectedFavoritData.OtokyusyoFlg == "2")
                {
                    localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = "2";
                }
            }
        }
    }

    /// <summary>
    /// 画面初期化から「座席表を開く」ボタンを押下時、DtaScrSttを設定する。
    /// </summary>
    private void SetSelectSeatInitialSetting()
    {
        localDataStore.GetDataStore<DtaScrStt>().TransitionParent = nameof(DSAJS107);
        localDataStore.GetDataStore<DtaScrStt>().ReservationKbn = string.Empty;
        localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = string.Empty;
        localDataStore.GetDataStore<DtaScrStt>().OrderHope = string.Empty;
        localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing = string.Empty;
        // The error code is set to the fixed value "8030" together with the cleared request
        // fields.
        localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8030";
    }

    /// <summary>
    /// 簡易乗車券画面から戻ってくる際に表示する指定停止ボタンの表示切替えするためのModel(localDataStore)設定
    /// </summary>
    private void SetDtaScrSttStopSpecifyingClicked()
    {
        localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = string.Empty;
        // For seat designation or application requests, OrderHope is stepped back by one. For
        // example, "3" becomes "2".
        if (localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == KIBOUSYORIKBN_ZASEKISITEI || localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == KIBOUSYORIKBN_MOUSIKOMI)
        {
            localDataStore.GetDataStore<DtaScrStt>().OrderHope = (localDataStore.GetDataStore<DtaScrStt>().OrderHope.ToInt() - 1).ToString();
        }
        // An application or change request is marked as cancelled through DesiredProcessCancelFlg.
        if (localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == KIBOUSYORIKBN_MOUSIKOMI || localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == KIBOUSYORIKBN_HENKOU)
        {
            localDataStore.GetDataStore<DtaScrStt>().DesiredProcessCancelFlg = DTASCRSTT_DESIREDPROCESSCANCELFLG_CANCELED;
        }
        // DesiredProcessing is cleared only after both checks above have read it. Clearing it
        // earlier would skip the decrement and the cancel flag.
        localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing = string.Empty;
        localDataStore.GetDataStore<DtaScrStt>().TransitionParent = nameof(DSAJS107);
    }

    /// <summary>
    /// 復路の列車選択時、DtaScrSttを設定する。
    /// </summary>
    public void SetDtaScrSttReturnTrainSelection()
    {
        localDataStore.GetDataStore<DtaScrStt>().TransitionParent = nameof(DSAJS107);
        SelectOtokyuSyoKbn();
        // The round trip category is set to the return trip after SelectOtokyuSyoKbn has run.
        localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = EnumProccessor.EnumToString(eRoundTripClassification.ReturnTrip);
        // The points used so far on the outbound leg are kept in RyPointSumOuro for the return
        // selection.
        localDataStore.GetDataStore<DtaScrStt>().RyPointSumOuro = _totalUesdPoints;
    }

    /// <summary>
    /// 画面初期化から「申込む」ボタンを押下時、DtaScrSttの設定を行う
    /// </summary>
    private void SetDtaScrSttDraroLorApp()
    {
        // Only StartKbn is set, to "00". No other DtaScrStt field is changed here.
        localDataStore.GetDataStore<DtaScrStt>().StartKbn = "00";
    }
}
