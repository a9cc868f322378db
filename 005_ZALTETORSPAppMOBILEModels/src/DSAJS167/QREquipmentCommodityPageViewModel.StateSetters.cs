/*
 * Builds the request and screen-state data for this screen's next steps. SetDtaPHCond fills the
 * return-trip search condition from the stored last search condition for the current operation
 * mode. GetSelectedFacility, SetReservedKnskstbsbt and InitKnskstbsbt write or clear the facility
 * type code on each train-list section. The remaining setters stamp this screen as the transition
 * parent and reset or adjust DtaScrStt fields before another screen is shown. All of them read and
 * write the shared objects returned by localDataStore rather than passing values between methods.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Mopups.Services;
using Microsoft.EntityFrameworkCore;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// PHCONDの作成
        /// </summary>
        public void SetDtaPHCond()
        {
            var dtaPHCond = localDataStore.GetDataStore<DtaPHCond>();
            var dtaItems = localDataStore.GetDataStore<DtaItems>();
            // Takes the first stored search condition whose Opmode equals the current DtaScrStt
            // operation mode.
            var lastSearchCond = this.localDataBase.GetDataTable<Lastsearchcond>().Where(item => item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode).FirstOrDefault();
            // The condition is always built as the return leg, so the station fields below take
            // the last search's stations in reverse.
            dtaPHCond.RoundTripType = EnumProccessor.EnumToString(eRoundTripType.RoundTripReturn);
            // Joins the stored day and time values into a single usage time.
            dtaPHCond.JousyaTimeOfUse = lastSearchCond.Joshadayh + lastSearchCond.Joshatimeh;
            // The J station fields get the last search's arrival station and the K fields its
            // departure station, which reverses the outward pair for the return.
            dtaPHCond.JEkiCd = lastSearchCond!.Arrivalekicd;
            dtaPHCond.JEkiMei = lastSearchCond.Arrivaleki;
            dtaPHCond.KEkiCd = lastSearchCond.Departekicd;
            dtaPHCond.KEkiMei = lastSearchCond.Departeki;
            dtaPHCond.HcKbn = lastSearchCond.Dakbnh; //航路変更区分は往路の値
                                           // 一発検索が「運転日を変更する」の場合、WbSbtを空にする。
            if (localDataStore.GetDataStore<DtaOBRslt>()?.Obrslt?.Paths[0]?.Comment == ANSWER_COMMENT_21)
            {
                dtaPHCond.WbSbt = null;
            }
            // Creates ForwardInfo only when it is missing, so an existing instance is reused and
            // only the fields set below are overwritten.
            dtaPHCond.ForwardInfo ??= new ForwardInfo();
            // The outward leg's departure and arrival times come from DtaItems, so DtaItems must
            // already hold the outward selection.
            dtaPHCond.ForwardInfo.DateTimeOfUse = dtaItems.DateTimeOfUse;// 発駅発車日日時
            dtaPHCond.ForwardInfo.DateTimeOfArrival = dtaItems.DateTimeOfArrival;// 着駅着車日日時
            // Reads the first outward path; if DtaOBRslt or its result is null, the
            // null-conditional chain yields null for this field.
            dtaPHCond.ForwardInfo.OuroStartUriDay = localDataStore.GetDataStore<DtaOBRslt>()?.Obrslt?.Paths[0]?.StartUriDay;
            dtaPHCond.ForwardInfo.OuroJiyoyakuFlg = localDataStore.GetDataStore<DtaOBRslt>()?.Obrslt?.Paths[0]?.ReservedInAdvanceFlg;

            dtaPHCond.MochiInf = dtaItems.MochiInf;

            // 経由駅（経由駅3・経由駅2・経由駅1の順に詰める）
            var viaStations = new List<ViaStation>();
            // Each via station is added only when its code is non-empty, so the list is compacted:
            // with codes only in slots 3 and 1, the list is [3, 1].
            if (!string.IsNullOrEmpty(lastSearchCond.Keiyuekicd3))
            {
                var itemViaStation = new ViaStation()
                {
                    KeiyuNamaeCd = lastSearchCond.Keiyuekicd3,
                    Station = lastSearchCond.Keiyueki3
                };
                viaStations.Add(itemViaStation);
            }

            if (!string.IsNullOrEmpty(lastSearchCond.Keiyuekicd2))
            {
                var itemViaStation = new ViaStation()
                {
                    KeiyuNamaeCd = lastSearchCond.Keiyuekicd2,
                    Station = lastSearchCond.Keiyueki2
                };
                viaStations.Add(itemViaStation);
            }

            if (!string.IsNullOrEmpty(lastSearchCond.Keiyuekicd1))
            {
                var itemViaStation = new ViaStation()
                {
                    KeiyuNamaeCd = lastSearchCond.Keiyuekicd1,
                    Station = lastSearchCond.Keiyueki1
                };
                viaStations.Add(itemViaStation);
            }

            // When no via station has a code, the existing ViaStations entries are left untouched.
            if (viaStations.Count() > 0)
            {
                for (var i = 0; i < dtaPHCond.ViaStations.Count(); i++)
                {
                    dtaPHCond.ViaStations[i].KeiyuNamaeCd = viaStations[i].KeiyuNamaeCd;
                    dtaPHCond.ViaStations[i].Station = viaStations[i].Station;
                }
            }
            // With the change flag "1", the first direct section runs from the outward arrival
            // station back to the outward departure station.
            if (lastSearchCond.Changeflg == "1")
            {
                if (dtaPHCond.DirectSections == null)
                {
                    // Creates a one-element array only when none exists; otherwise the first
                    // existing element is overwritten and any later ones are kept.
                    dtaPHCond.DirectSections = [new()
                    {
                        DsdepartekiCd = lastSearchCond!.Arrivalekicd,
                        DsarrivalekiCd = lastSearchCond.Departekicd
                    }];
                }
                else
                {
                    dtaPHCond.DirectSections[0].DsdepartekiCd = lastSearchCond!.Arrivalekicd;
                    dtaPHCond.DirectSections[0].DsarrivalekiCd = lastSearchCond.Departekicd;
                }
            }
            // Writes the filled condition back to the data store.
            localDataStore.SetDataStore(dtaPHCond);
        }

        /// <summary>
        /// 選択された設備情報を設定値文字列に変換する処理
        /// </summary>
        private void GetSelectedFacility()
        {
            // Keeps only routes with StrainSkbt "1" and numbers them among those filtered routes,
            // so the nth such route writes to the nth TRList section.
            var routeItems = EntScreenData.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1").Select((sectionItem, sectionIndex) => new { sectionItem, sectionIndex });
            foreach (var route in routeItems)
            {
                // Returns from the whole method, not just this route, once there is no section at
                // the index; later routes have higher indexes and would also be out of range.
                if (localDataStore.GetDataStore<DtaTRList>().Sections == null || localDataStore.GetDataStore<DtaTRList>().Sections!.Count() <= route.sectionIndex) { return; }
                // Without the latch flag, the numbered slots of each facility group are searched
                // in a fixed order: HazaFacility, HazaTrainDeskFacility, RozaFacility,
                // RozaTrainDeskFacility, AzaFacility, FreeFacility.
                if (!route.sectionItem.LatchFlag)
                {
                    var isSet = false;
                    // Checks Waku1 up to WakuMAX_WAKU and stops at the first selected slot: if
                    // Waku1 is not selected and Waku2 is, Waku2's seShubetu is written.
                    for (var i = 1; i <= MAX_WAKU; i++)
                    {
                        // A missing facility group ends its loop at once, and the search moves on
                        // to the next group.
                        if (route.sectionItem.HazaFacility == null) { break; }
                        // The slot is looked up by property name; a missing property or a value
                        // that is not a WakuInfo gives null and is skipped.
                        var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(route.sectionItem.HazaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (waku != null && waku.IsSelected)
                        {
                            localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = waku.seShubetu;
                            isSet = true;
                            break;
                        }
                    }
                    // Each later group is searched only if no earlier group had a selected slot;
                    // if no group has one, the section's code keeps its previous value.
                    if (!isSet)
                    {
                        for (var i = 1; i <= MAX_WAKU; i++)
                        {
                            if (route.sectionItem.HazaTrainDeskFacility == null) { break; }
                            var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(route.sectionItem.HazaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            if (waku != null && waku.IsSelected)
                            {
                                localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = waku.seShubetu;
                                isSet = true;
                                break;
                            }
                        }
                        if (!isSet)
                        {
                            for (var i = 1; i <= MAX_WAKU; i++)
                            {
                                if (route.sectionItem.RozaFacility == null) { break; }
                                var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(route.sectionItem.RozaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                if (waku != null && waku.IsSelected)
                                {
                                    localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = waku.seShubetu;
                                    isSet = true;
                                    break;
                                }
                            }
                            if (!isSet)
                            {
                                for (var i = 1; i <= MAX_WAKU; i++)
                                {
                                    if (route.sectionItem.RozaTrainDeskFacility == null) { break; }
                                    var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(route.sectionItem.RozaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                    if (waku != null && waku.IsSelected)
                                    {
                                        localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = waku.seShubetu;
                                        isSet = true;
                                        break;
                                    }
                                }
                                if (!isSet)
                                {
                                    for (var i = 1; i <= MAX_WAKU; i++)
                                    {
                                        if (route.sectionItem.AzaFacility == null) { break; }
                                        var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(route.sectionItem.AzaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                        if (waku != null && waku.IsSelected)
                                        {
                                            localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = waku.seShubetu;
                                            isSet = true;
                                            break;
                                        }
                                    }
                                    if (!isSet)
                                    {
                                        for (var i = 1; i <= MAX_WAKU; i++)
                                        {
                                            if (route.sectionItem.FreeFacility == null) { break; }
                                            var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(route.sectionItem.FreeFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                            if (waku != null && waku.IsSelected)
                                            {
                                                localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = waku.seShubetu;
                                                isSet = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else // ラッチフラグON
                {
                    // With the latch flag on, only each group's WakuForHorizontal slot is
                    // consulted instead of the numbered slots.
                    if (route.sectionItem.HazaFacility != null && route.sectionItem.HazaFacility.WakuForHorizontal != null && route.sectionItem.HazaFacility.WakuForHorizontal.IsSelected)
                    {
                        localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = route.sectionItem.HazaFacility.WakuForHorizontal.seShubetu;
                    }
                    if (route.sectionItem.HazaTrainDeskFacility != null && route.sectionItem.HazaTrainDeskFacility.WakuForHorizontal != null && route.sectionItem.HazaTrainDeskFacility.WakuForHorizontal.IsSelected)
                    {
                        localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = route.sectionItem.HazaTrainDeskFacility.WakuForHorizontal.seShubetu;
                    }
                    else if (route.sectionItem.RozaFacility != null && route.sectionItem.RozaFacility.WakuForHorizontal != null && route.sectionItem.RozaFacility.WakuForHorizontal.IsSelected)
                    {
                        localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = route.sectionItem.RozaFacility.WakuForHorizontal.seShubetu;
                    }
                    else if (route.sectionItem.RozaTrainDeskFacility != null && route.sectionItem.RozaTrainDeskFacility.WakuForHorizontal != null && route.sectionItem.RozaTrainDeskFacility.WakuForHorizontal.IsSelected)
                    {
                        localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = route.sectionItem.RozaTrainDeskFacility.WakuForHorizontal.seShubetu;
                    }
                    else if (route.sectionItem.AzaFacility != null && route.sectionItem.AzaFacility.WakuForHorizontal != null && route.sectionItem.AzaFacility.WakuForHorizontal.IsSelected)
                    {
                        localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = route.sectionItem.AzaFacility.WakuForHorizontal.seShubetu;
                    }
                    else if (route.sectionItem.FreeFacility != null && route.sectionItem.FreeFacility.WakuForHorizontal != null && route.sectionItem.FreeFacility.WakuForHorizontal.IsSelected)
                    {
                        localDataStore.GetDataStore<DtaTRList>().Sections![route.sectionIndex].Knskstbsbt = route.sectionItem.FreeFacility.WakuForHorizontal.seShubetu;
                    }
                }
            }
        }

        /// <summary>
        /// TRLISTに予約系設備種別コードを設定する
        /// </summary>
        /// <param name="section">次の予約照会乗車券で保持した設備情報</param>
        private void SetReservedKnskstbsbt(NADtilSection[] section)
        {
            var dtaTRList = localDataStore.GetDataStore<DtaTRList>();
            // Copies only when the stored sections and the given array have the same length, so
            // the codes pair up by position; otherwise nothing changes.
            if (dtaTRList.Sections != null && dtaTRList.Sections.Length == section.Length)
            {
                var sectionNumber = 0;
                foreach (var trSection in dtaTRList.Sections)
                {
                    // A null entry or a missing facility writes null for that section's code.
                    trSection.Knskstbsbt = section[sectionNumber]?.Facility?.SetsubiSbt;
                    sectionNumber++;
                }
                localDataStore.SetDataStore(dtaTRList);
            }
        }

        /// <summary>
        /// TRLISTの設備種別コードを初期化する
        /// </summary>
        private void InitKnskstbsbt()
        {
            var dtaTRList = localDataStore.GetDataStore<DtaTRList>();
            if (dtaTRList.Sections != null)
            {
                // Clears the codes and saves the list only when at least one section has a
                // non-empty code; otherwise the store is not written.
                if (dtaTRList.Sections!.Any(x => !string.IsNullOrEmpty((x.Knskstbsbt))))
                {
                    foreach (var dtlSection in dtaTRList.Sections!)
                    {
                        dtlSection.Knskstbsbt = null;
                    }
                    localDataStore.SetDataStore(dtaTRList);
                }
            }
        }

        /// <summary>
        /// 条件変更ボタンが押下された場合のDtaScrSttを設定する処理
        /// </summary>
        private void SetDtaScrSttChangeConditionButtonClicked()
        {
            SetDtaScrSttTransitionParent();
            // RoundTripKbn must be read here, before it is cleared below; values "1" and "2" also
            // drop the discount-ticket selection.
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "1" || localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
            {
                localDataStore.GetDataStore<DtaScrStt>().SelectTicketDiscountKbn = null;
            }
            // Unlike PushBackButton, the condition-change path also blanks the reservation, order
            // and processing fields.
            localDataStore.GetDataStore<DtaScrStt>().ReservationKbn = string.Empty;
            localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = string.Empty;
            localDataStore.GetDataStore<DtaScrStt>().OrderHope = string.Empty;
            localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing = string.Empty;
        }

        /// <summary>
        /// 画面要素の戻るボタンが押下された場合のDtaScrSttを設定する処理
        /// </summary>
        private void PushBackButton()
        {
            SetDtaScrSttTransitionParent();
            // Drops the discount-ticket selection only for round-trip codes "1" and "2"; the other
            // DtaScrStt fields are kept.
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "1" || localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
            {
                localDataStore.GetDataStore<DtaScrStt>().SelectTicketDiscountKbn = null;
            }
        }

        /// <summary>
        /// 遷移元が当画面のことを識別するための値を設定し、遷移先の画面での種々のイベントを通過しないようにするための値を設定
        /// </summary>
        private void SetDtaScrSttTransitionParent()
        {
            // The fixed screen ID written here is the value other screens compare against to
            // recognise this screen as the origin.
            localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS167";
        }

        /// <summary>
        /// 割引券で検索する場合に設定する値を設定する処理
        /// </summary>
        private void SetDtaScrSttSelectTicketDiscountKbn()
        {
            // With neither discount list loaded, the selection is cleared rather than set to "2".
            if (_discountRateInfoList == null && _discountRateInfoReturnList == null)
            {
                localDataStore.GetDataStore<DtaScrStt>().SelectTicketDiscountKbn = null;
                return;
            }
            // && binds tighter than ||, so each list is tested on its own; one checked entry with
            // TicketDiscountKbn "1" in either list gives "1".
            if (_discountRateInfoList != null && _discountRateInfoList.Any(x => x.CheckFlag && x.TicketDiscountKbn == "1") || _discountRateInfoReturnList != null && _discountRateInfoReturnList.Any(x => x.CheckFlag && x.TicketDiscountKbn == "1"))
            {
                localDataStore.GetDataStore<DtaScrStt>().SelectTicketDiscountKbn = "1";
            }
            else
            {
                // Reached when a list exists but no checked entry has TicketDiscountKbn "1",
                // including when the lists are empty.
                localDataStore.GetDataStore<DtaScrStt>().SelectTicketDiscountKbn = "2";
            }
        }

        /// <summary>
        /// エラーモードに遷移させるためのエラーコードを設定する
        /// </summary>
        private void SetDtaScrSttErrorCode(string code)
        {
            // Writes the same ErrCodeRenban field that SetSelectSeatInitialSetting sets to its own
            // fixed code.
            localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = code;
        }

        /// <summary>
        /// 座席指定画面表示前に設定する項目の初期化
        /// </summary>
        private void SetSelectSeatInitialSetting()
        {
            // モード遷移の情報を設定する
            // ここで設定する内容は暫定対応です。
            SetDtaScrSttTransitionParent();

            // Blanks the same four DtaScrStt fields as the condition-change path, then sets a
            // fixed error code.
            localDataStore.GetDataStore<DtaScrStt>().ReservationKbn = string.Empty;
            // 往復区分（予約番号検索用）
            localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = string.Empty;
            // 新規フラグ
            localDataStore.GetDataStore<DtaScrStt>().OrderHope = string.Empty;
            // 処理希望
            localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing = string.Empty;
            // エラーコード
            localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8030";
        }


        /// <summary>
        /// 「指定しない」ボタンを押下したときのイベント
        /// 「ホーム画面」および「座席指定画面」で押下されます
        /// 割引券で検索可能な割引券の情報はPHCONDで保持していたものを流用します
        /// </summary>
        private void SetDtaScrSttStopSpecifyingClicked()
        {
            // 処理希望の値を変更する前に来ているかをチェック
            var roundTripKbn = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;
            // 往復区分
            localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = string.Empty;
            // Processing values "0" and "1" reduce OrderHope by one, for example "3" becomes "2".
            if (localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "0" || localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "1"
                )
            {
                localDataStore.GetDataStore<DtaScrStt>().OrderHope = (Functions.ToInt(localDataStore.GetDataStore<DtaScrStt>().OrderHope) - 1).ToString();
            }
            // Values "1" and "2" mark the processing request as cancelled, so "1" triggers both
            // this step and the decrement above.
            if (localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "1"
                || localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "2")
            {
                localDataStore.GetDataStore<DtaScrStt>().DesiredProcessCancelFlg = DTASCRSTT_DESIREDPROCESSCANCELFLG_CANCELED;
            }
            // 処理希望
            localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing = string.Empty;

            // DesiredProcessing is blanked only after both checks above have read it; the
            // round-trip test below uses the copy saved before RoundTripKbn was blanked.
            SetDtaScrSttTransitionParent();
            if (roundTripKbn == "1" || roundTripKbn == "2")
            {
                localDataStore.GetDataStore<DtaScrStt>().SelectTicketDiscountKbn = null;
            }
        }

        /// <summary>
        /// 「返却乗車券の券番入力ヘルプ」ボタンが押下した際の処理
        /// </summary>
        public void SetDtaScrSttReturnTrainSelection()
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // モード遷移の情報を設定する
            // ここで設定する内容は暫定対応です。
            SetDtaScrSttTransitionParent();
            // SelectOtokyuSyoKbn runs only when at least one route has StrainSkbt "1".
            if (EntScreenData.RouteInformationAreaInfo.Any(x => x.StrainSkbt == "1"))
            {
                SelectOtokyuSyoKbn();
            }
            // Round-trip code "3" is set last, after the transition parent and the optional
            // selection above.
            localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = "3";
        }
    }
}
