/*
 * Fills in and lays out the route information areas of the equipment and product screen from data
 * held in the local data store. SetReservatedInfo takes the first path's sections from the
 * return-leg result when the trip is a round trip and from the outbound result otherwise. For each
 * section flagged as reserved it finds the matching high-class train area, finds the matching
 * train in the reservation for that leg, sets the product icon and name, and selects that train's
 * frame. It then decides whether the area counts as selected and may set the leg's change category
 * to "not changed". InitializeSelectedSeat picks one stored item set by trip type and OrderHope.
 * The frame helpers reach the Waku1 to Waku7 properties of a facility by name through reflection:
 * CreateWaku places a whole list, AddWaku fills the first empty slot, and CheckAllFullSeat scans
 * them for an open frame.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Mopups.Services;
using System.Data;
using System.Diagnostics.Metrics;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
    /// 旅程条件入力画面の入力状態を保持するクラス。
    /// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        #region Const
        #endregion

        #region Public properties
        /// <summary>
        /// メモリ上のデータを格納する。
        /// </summary>
        #endregion

        #region Private Method
        private void SetReservatedInfo(EquipmentCommodityPageEntity entity)
        {
            ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.PHRsltSection[] sectionInfoList;
            // Holds the leg code used to pick the reservation by OfukuKbn further down; it starts
            // as the outbound leg and is switched to the return leg only in the round-trip branch.
            string reserveRoundTrip = NADTIL_ROUND_TRIP_OUT_BOUND;
            // RoundTripKbn is held as a string, so it is compared with the string form of the enum
            // value rather than with the enum itself.
            if (this.localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().RoundTripKbn
                == EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.EnumRoundTrip))
            {
                // Only the first path's sections are edited; any later paths in the result are
                // ignored here.
                sectionInfoList = this.localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaRTRslt>().Rtrslt.Paths[0].Sections;
                reserveRoundTrip = NADTIL_ROUND_TRIP_RETURN;
            }
            else
            {
                sectionInfoList = this.localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaOBRslt>().Obrslt.Paths[0].Sections;
            }

            // When any stored reservation has KippuQr set, no section enters the reserved branch
            // below, so no area is marked reserved. The change-category check after the loop still
            // runs.
            bool hasTicketQr = false;
            if (this.localDataStore.GetDataStore<DtaNadtil>().Reservations.Any(x => x.KippuQr == true))
            {
                hasTicketQr = true;
            }

            // Only sections with StrainDtKknJsHnkFlg set do any work; the rest leave their areas
            // as they are.
            foreach (ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.PHRsltSection sectionInfo in sectionInfoList)
            {
                // Collects the icon, name, comment and product name for this section's reserved
                // train and ends up as the area's third display line. If no train matches, it
                // stays empty and its EquipmentName stays null.
                RouteInformationAreaEntity.EquipmentProduct setEquipmentInfo = new RouteInformationAreaEntity.EquipmentProduct();

                // ロット情報エリアの編集
                if (sectionInfo.StrainDtKknJsHnkFlg && !hasTicketQr)
                {
                    // 予約済み車両の時、枠情報、機械装飾の編集

                    RouteInformationAreaEntity reservedRosenArea = entity.RouteInformationAreaInfo
                        .Where(ent => ent.RosenNo == sectionInfo.SectionNumber
                                && ent.StrainSkbt == EnumProccessor.EnumToString<eStrainIsHcTrain>(eStrainIsHcTrain.EnumHcTrain))
                        .FirstOrDefault();

                    // A reserved area shows the third display area and hides the first area and
                    // the vertical layout. ReservedFlag marks it as reserved for the rest of the
                    // screen.
                    reservedRosenArea.EquipmentProductArea1 = false;
                    reservedRosenArea.IsVerticalEquipment = false;
                    reservedRosenArea.EquipmentProductArea3 = true;
                    reservedRosenArea.ReservedFlag = true;

                    // The reservation store is read again for each reserved section, and the
                    // reservation for the leg chosen by reserveRoundTrip is taken from it.
                    DtaNadtil reservationInfo = this.localDataStore.GetDataStore<DtaNadtil>();

                    // 今回編集中の往路、復路情報を取得する。
                    NADtilReservation reserveInfo = reservationInfo.Reservations?.Where(x => x.OfukuKbn == reserveRoundTrip).FirstOrDefault();

                    // 編集対象の列車名称、列車番号を指定する。
                    foreach (NADtilSection trainInfo in reserveInfo.Sections)
                    {
                        // A train matches only when both its name and its number match, with the
                        // section's string number converted by Functions.ToInt. The first match
                        // ends the loop through the break below.
                        if (sectionInfo.StrainTrainName.Equals(trainInfo.Train.TrainName)
                            && Functions.ToInt(sectionInfo.StrainTrainNumber) == trainInfo.Train.TrainNo)
                        {

                            // 設備種別、GC種別を取得する。
                            string setsubiSbt = trainInfo.Facility.SetsubiSbt;
                            // GcSkbt is read only in the Gran Class branch, where it picks between
                            // the three Gran Class product labels.
                            string gcSkbt = trainInfo.Facility.GcSkbt;

                            // 設備種別ごとに設定情報を切り替える
                            if (setsubiSbt == EnumProccessor.EnumToString<eFacilityType>(eFacilityType.EnumGreen))
                            {
                                // グリーンの場合

                                // 商品アイコン、商品名を編集する。
                                setEquipmentInfo.EquipmentIcon = "icon.png";
                                setEquipmentInfo.EquipmentName = "グリーン";

                                // ラッチドアの場合は、確認情報を表示しない。
                                if (reservedRosenArea.LatchFlag == false)
                                {

                                    // A KosituFutai equal to TrainDesk routes the selection to the
                                    // train-desk facility and passes true to
                                    // SelectReservedFacilityWaku; any other value uses the plain
                                    // green facility with false.
                                    if (trainInfo.Facility.KosituFutai == TrainDesk)
                                    {
                                        setEquipmentInfo.EquipmentNameComment = "TRAIN DESK";

                                        // SelectReservedFacilityWaku receives the section, the
                                        // target facility, the matched train, the facility type,
                                        // the train-desk flag and the whole entity.
                                        SelectReservedFacilityWaku(sectionInfo, reservedRosenArea.RozaTrainDeskFacility, trainInfo,
                                                eFacilityType.EnumGreen, true, entity);
                                    }
                                    else
                                    {
                                        // 商品枠の画面情報を編集する。
                                        SelectReservedFacilityWaku(sectionInfo, reservedRosenArea.RozaFacility, trainInfo,
                                                eFacilityType.EnumGreen, false, entity);
                                    }
                                }
                                else
                                {
                                    // 商品枠（横向き）の画面情報を編集する。
                                    if (trainInfo.Facility.KosituFutai == TrainDesk)
                                    {
                                        setEquipmentInfo.EquipmentNameComment = "TRAIN DESK";
                                        // With LatchFlag set, a facility is shown as the single
                                        // horizontal frame, so that frame is marked selected
                                        // directly instead of going through
                                        // SelectReservedFacilityWaku.
                                        reservedRosenArea.RozaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                                    }
                                    else
                                    {
                                        reservedRosenArea.RozaFacility.WakuForHorizontal.IsSelected = true;
                                    }

                                }


                            }

                            else if (setsubiSbt == EnumProccessor.EnumToString<eFacilityType>(eFacilityType.EnumSeat))
                            {
                                // 指定席の場合

                                // 商品アイコン、商品名を編集する。
                                setEquipmentInfo.EquipmentIcon = "equipment_type.png";
                                setEquipmentInfo.EquipmentName = "指定席";

                                // The reserved-seat branch has the same structure as the green
                                // branch, but uses the Haza facility and the Haza train-desk
                                // facility.
                                if (reservedRosenArea.LatchFlag == false)
                                {
                                    // トレインデスクフラグ
                                    if (trainInfo.Facility.KosituFutai == TrainDesk)
                                    {
                                        setEquipmentInfo.EquipmentNameComment = "TRAIN DESK";

                                        // トレインデスク枠の画面情報を編集する。
                                        SelectReservedFacilityWaku(sectionInfo, reservedRosenArea.HazaTrainDeskFacility, trainInfo,
                                               eFacilityType.EnumSeat, true, entity);
                                    }
                                    else
                                    {
                                        // 商品枠の画面情報を編集する。
                                        SelectReservedFacilityWaku(sectionInfo, reservedRosenArea.HazaFacility, trainInfo,
                                                eFacilityType.EnumSeat, false, entity);
                                    }
                                }
                                else
                                {
                                    // 商品枠（横向き）の画面情報を編集する。
                                    if (trainInfo.Facility.KosituFutai == TrainDesk)
                                    {
                                        setEquipmentInfo.EquipmentNameComment = "TRAIN DESK";
                                        reservedRosenArea.HazaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                                    }
                                    else
                                    {
                                        reservedRosenArea.HazaFacility.WakuForHorizontal.IsSelected = true;
                                    }
                                }

                            }

                            else if (setsubiSbt == EnumProccessor.EnumToString<eFacilityType>(eFacilityType.EnumGrancrass))
                            {
                                // グランクラスの場合
                                // GC商品アイコン、商品名、商品名横のコメントを編集する。
                                if (gcSkbt == EnumProccessor.EnumToString<eGcType>(eGcType.EnumLargeSpacioux))
                                {
                                    // The Gran Class icon and name depend on GcSkbt. A value
                                    // outside the three known kinds leaves the icon and name
                                    // unset, and the frame is still selected below.
                                    setEquipmentInfo.EquipmentIcon = "granclass.png";
                                    setEquipmentInfo.EquipmentName = "グランクラス";
                                }
                                else if (gcSkbt == EnumProccessor.EnumToString<eGcType>(eGcType.EnumLittleSpacioux))
                                {
                                    setEquipmentInfo.EquipmentIcon = "granclass.png";
                                    setEquipmentInfo.EquipmentName = "グランクラス";
                                    setEquipmentInfo.EquipmentNameComment = "飲料・軽食なし";
                                }
                                else if (gcSkbt == EnumProccessor.EnumToString<eGcType>(eGcType.EnumPremiamlGreen))
                                {
                                    setEquipmentInfo.EquipmentIcon = "ts_resulttrainseatspec_pgreen_icon.png";
                                    setEquipmentInfo.EquipmentName = "プレミアムグリーン";
                                }
                                // Gran Class has no train-desk variant, so every case uses the Aza
                                // facility.
                                if (reservedRosenArea.LatchFlag == false)
                                {
                                    // 商品枠の画面情報を編集する。
                                    SelectReservedFacilityWaku(sectionInfo, reservedRosenArea.AzaFacility, trainInfo,
                                            eFacilityType.EnumGrancrass, false, entity);

                                }
                                else
                                {
                                    reservedRosenArea.AzaFacility.WakuForHorizontal.IsSelected = true;
                                }
                            }
                            else if (setsubiSbt == EnumProccessor.EnumToString<eFacilityType>(eFacilityType.EnumFreeSeat))
                            {
                                // 自由席の場合

                                setEquipmentInfo.EquipmentIcon = "jibun.png";
                                // This name string is what the selection rules after the loop
                                // compare against to treat the train as a non-reserved-seat train.
                                setEquipmentInfo.EquipmentName = "自由席";

                                if (reservedRosenArea.LatchFlag == false)
                                {
                                    // 商品枠の画面情報を編集する。
                                    SelectReservedFacilityWaku(sectionInfo, reservedRosenArea.FreeFacility, trainInfo,
                                            eFacilityType.EnumFreeSeat, false, entity);

                                }
                                else
                                {
                                    reservedRosenArea.FreeFacility.WakuForHorizontal.IsSelected = true;
                                }
                            }

                            // 商品名を編集
                            setEquipmentInfo.ProductName = this.localDataBase.GetDataTable<ZALTETOR.SPApp.MOBILE.Common.DB.Table.Kiwaridisp>().Where(kiwa =>
                                        kiwa.Kikakucd == trainInfo.RyoukinKikakucd).Select(kiwa => kiwa.Kiwaridispshortname).FirstOrDefault();

                            // 設備詳細、商品選択に必要なデータを格納する。
                            reservedRosenArea.ReservedKikakuCode = trainInfo.RyoukinKikakucd;
                            // Stops after the first matching train, so the product name and the
                            // stored fare-plan code come from that train only.
                            break;

                        }
                    }

                    // For a one-way trip the area counts as selected unless its train is a
                    // non-reserved-seat train. In that case it is unselected only when every
                    // high-class section in the list is flagged reserved. For example, with two
                    // high-class sections both flagged, a non-reserved-seat area is false; if only
                    // one is flagged, it is true.
                    if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.EnumOneWay))
                    {
                        if (setEquipmentInfo.EquipmentName != "自由席")
                        {
                            reservedRosenArea.RosenIsSelected = true;
                        }
                        else if (sectionInfoList.Where(x => x.StrainIsHcTrain == EnumProccessor.EnumToString<eStrainIsHcTrain>(eStrainIsHcTrain.EnumHcTrain))
                            .All(y => y.StrainDtKknJsHnkFlg))
                        {
                            reservedRosenArea.RosenIsSelected = false;
                        }
                        else
                        {
                            reservedRosenArea.RosenIsSelected = true;
                        }

                    }
                    else if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.EnumSingleRoundTrip))
                    {
                        // A single round trip always counts as selected, whatever the product.
                        reservedRosenArea.RosenIsSelected = true;
                    }
                    else if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.EnumRoundTrip))
                    {
                        // For a round trip, an outbound change category of "Change" selects the
                        // area outright. Otherwise the same non-reserved-seat rule as the one-way
                        // case applies.
                        if (this.localDataStore.GetDataStore<DtaScrStt>().KhenkoKbnOuro
                            == EnumProccessor.EnumToString<RouteChangeCategory>(RouteChangeCategory.Change))
                        {
                            reservedRosenArea.RosenIsSelected = true;
                        }
                        else if (setEquipmentInfo.EquipmentName != "自由席")
                        {
                            reservedRosenArea.RosenIsSelected = true;
                        }
                        else if (sectionInfoList.Where(x => x.StrainIsHcTrain == EnumProccessor.EnumToString<eStrainIsHcTrain>(eStrainIsHcTrain.EnumHcTrain))
                            .All(y => y.StrainDtKknJsHnkFlg))
                        {
                            reservedRosenArea.RosenIsSelected = false;
                        }
                        else
                        {
                            reservedRosenArea.RosenIsSelected = true;
                        }
                    }

                    //2Line目「向き情報」を編集
                    reservedRosenArea.EntityEquipmentProductArea3 = setEquipmentInfo;

                }
            }

            // 申込列車の列車間リンク情報がすべて選択済みの場合、変更区分を「変更なし」とする
            if (entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt
                == EnumProccessor.EnumToString<eStrainIsHcTrain>(eStrainIsHcTrain.EnumHcTrain)).All(x => x.RosenIsSelected))
            {
                // This runs whenever every high-class area in the entity is selected. That
                // includes the case where there are no such areas, because All is true on an empty
                // sequence. One-way and single round trips then mark the outbound leg as not
                // changed.
                if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn
                    == EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.EnumOneWay)
                    || this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn
                    == EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.EnumSingleRoundTrip))
                {
                    this.localDataStore.GetDataStore<DtaScrStt>().KhenkoKbnOuro =
                        EnumProccessor.EnumToString<RouteChangeCategory>(RouteChangeCategory.NotChange);
                    return;
                }
                else if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn
                    == EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.EnumRoundTrip))
                {
                    // For a round trip the return-leg change category is set instead, because this
                    // pass edited the return leg's sections.
                    this.localDataStore.GetDataStore<DtaScrStt>().KhenkoKbnFkro =
                        EnumProccessor.EnumToString<RouteChangeCategory>(RouteChangeCategory.NotChange);
                }
            }
        }

        /// <summary>
        /// 選択済みの商品情報を取得する。
        /// </summary>
        /// <returns>選択済み情報</returns>
        private ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaItems InitializeSelectedSeat()
        {
            // このデータクラス上は予約情報かもしれないが以下データの形から割り切る(BaseItm)
            DtaScrStt scrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            // Stays null when OrderHope holds any value other than empty, "1", "2" or "3", and the
            // caller then receives null.
            DtaItems reserve = null;

            // A round trip reads the RT item stores and every other trip type reads the OB item
            // stores. Within each group OrderHope picks one of three stores.
            if (scrStt.RoundTripKbn == EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.EnumRoundTrip))
            {
                // A null or empty OrderHope is treated the same as "1", so DtaFRTItm (or
                // DtaFOBItm) is the default.
                if (string.IsNullOrEmpty(scrStt.OrderHope) || scrStt.OrderHope == "1")
                {
                    reserve = localDataStore.GetDataStore<DtaFRTItm>().Frtitm;
                }
                else if (scrStt.OrderHope == "2")
                {
                    reserve = localDataStore.GetDataStore<DtaSRTItm>().Srtitm;
                }
                else if (scrStt.OrderHope == "3")
                {
                    reserve = localDataStore.GetDataStore<DtaTRTItm>().Trtitm;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(scrStt.OrderHope) || scrStt.OrderHope == "1")
                {
                    reserve = localDataStore.GetDataStore<DtaFOBItm>().Fobitm;
                }
                else if (scrStt.OrderHope == "2")
                {
                    reserve = localDataStore.GetDataStore<DtaSOBItm>().Sobitm;
                }
                else if (scrStt.OrderHope == "3")
                {
                    reserve = localDataStore.GetDataStore<DtaTOBItm>().Tobitm;
                }

            }
            return reserve;
        }

        /// <summary>
        /// 指定された列車間リンク情報に満席でない枠があるかを判定する。
        /// </summary>
        /// <param name="rosen">指定した列車間リンク情報</param>
        /// <returns>満席でない枠がある場合true</returns>
        private bool CheckAllFullSeat(RouteInformationAreaEntity rosen)
        {
            // Becomes true once any facility shows a frame that isn't full, and never goes back to
            // false. Despite the method's name, true means at least one frame is open.
            bool hasOpenWaku = false;

            // Checks all six facility slots of the area; a facility that is null is skipped.
            List<RouteInformationAreaEntity.FacilityInfo> facilityList = [rosen.HazaFacility, rosen.HazaTrainDeskFacility, rosen.RozaFacility,
                                rosen.RozaTrainDeskFacility, rosen.AzaFacility , rosen.FreeFacility];

            foreach (RouteInformationAreaEntity.FacilityInfo facility in facilityList)
            {
                if (facility != null)
                {
                    // ラッチャーでない場合
                    if (!rosen.LatchFlag)
                    {
                        // Reads Waku1 to Waku7 by name through reflection, so FacilityInfo must
                        // expose all seven properties. An empty slot counts as neither open nor
                        // full.
                        for (int n = 1; n <= 7; n++)
                        {
                            RouteInformationAreaEntity.FacilityInfo.WakuInfo aWaku = facility.GetType().GetProperty(
                                $"Waku{n}").GetValue(facility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            // A frame counts as full only when its icon is "close_white.png", the
                            // icon GetSeatIconName returns for EnumFull. An unset "not_set.png"
                            // frame therefore counts as open.
                            if (aWaku != null && aWaku.SeatsVctIcon != "close_white.png")
                            {
                                hasOpenWaku = true;
                                // Leaves only the inner loop; the remaining facilities are still
                                // visited, but the result can no longer change.
                                break;
                            }
                        }
                    }
                    // ラッチャーである場合
                    else
                    {
                        // A latched area is judged by its single horizontal frame alone; Waku1 to
                        // Waku7 are not checked.
                        if (facility.WakuForHorizontal != null && facility.WakuForHorizontal.SeatsVctIcon != "close_white.png")
                        {
                            hasOpenWaku = true;
                        }
                    }
                }
            }

            // For example, if Haza's Waku2 carries "cycle_green.png", the result is true; if every
            // existing frame carries "close_white.png", it is false.
            return hasOpenWaku;
        }

        /// <summary>
        /// 列車間リンク情報のレイアウトを作成する。
        /// </summary>
        private void CreateRosenArea()
        {
            // 列車間リンク情報作成
            StackLayout stackParent = new() { Orientation = StackOrientation.Vertical, Spacing = 0 };

            // Adds one templated view per area in list order, each bound to its own area entity,
            // using the "RouteContentInfomationArea" resource from context.
            EntScreenData.RouteInformationAreaInfo.ToList()
                .ForEach(rosenArea =>
                {
                    stackParent.Children
                    .Add(new TemplatedView
                    {
                        ControlTemplate = (ControlTemplate)context.Resources["RouteContentInfomationArea"],
                        BindingContext = rosenArea
                    });
                });

            // Adds a closing view bound to the last area. The list must hold at least one area,
            // since an empty list makes the index -1 and the indexer throws.
            stackParent.Children
            .Add(new TemplatedView
            {
                ControlTemplate = (ControlTemplate)context.Resources["RouteLastTitleInfomationArea"],
                BindingContext = EntScreenData.RouteInformationAreaInfo[EntScreenData.RouteInformationAreaInfo.Count - 1]
            });

            // Replaces any earlier route view with the newly built stack.
            EntScreenData.RouteInformationView = new ContentView
            {
                Content = stackParent
            };
        }


        /// <summary>
        /// ラッチドアでない場合の列車間リンク情報を作成する。（設備枠情報エリアのうち最左列エリアの作成）
        /// </summary>
        /// <param name="facility">設備・料金情報</param>
        /// <param name="facilityType">設備種別</param>
        /// <returns>RouteInformationAreaEntity.FacilityInfo</returns>
        private RouteInformationAreaEntity.FacilityInfo CreateFacilityAreaShowData(int rosenNo, ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsFacility facility, eFacilityType facilityType)
        {
            // The new facility area carries only the route number; its frames are filled later by
            // CreateWaku or AddWaku.
            RouteInformationAreaEntity.FacilityInfo setFacilityInfo = new(rosenNo);

            // The facility type sets the left-column icon, title and, for Gran Class without
            // drinks and snacks, a comment.
            switch (facilityType)
            {
                case eFacilityType.EnumSeat:
                    // 指定席
                    setFacilityInfo.SeShubetuIcon = "equipment_type.png";
                    setFacilityInfo.SeShubetuTitle = "指定席";
                    break;
                case eFacilityType.EnumGreen:
                    // グリーン
                    setFacilityInfo.SeShubetuIcon = "icon.png";
                    setFacilityInfo.SeShubetuTitle = "グリーン";
                    break;
                case eFacilityType.EnumGrancrass:
                    // グランクラス
                    if (facility.GcSkbt == EnumProccessor.EnumToString<eGcType>(eGcType.EnumLargeSpacioux))
                    {
                        setFacilityInfo.SeShubetuIcon = "granclass.png";
                        setFacilityInfo.SeShubetuTitle = "グランクラス";
                    }
                    else if (facility.GcSkbt == EnumProccessor.EnumToString<eGcType>(eGcType.EnumLittleSpacioux))
                    {
                        setFacilityInfo.SeShubetuIcon = "granclass.png";
                        setFacilityInfo.SeShubetuTitle = "グランクラス";
                        setFacilityInfo.SeShubetuComment = "飲料・軽食なし";
                    }
                    else if (facility.GcSkbt == EnumProccessor.EnumToString<eGcType>(eGcType.EnumPremiamlGreen))
                    {
                        setFacilityInfo.SeShubetuIcon = "ts_resulttrainseatspec_pgreen_icon.png";
                        setFacilityInfo.SeShubetuTitle = "プレミアムグリーン";
                    }
                    break;
                case eFacilityType.EnumFreeSeat:
                    // 自由席
                    setFacilityInfo.SeShubetuIcon = "jibun.png";
                    setFacilityInfo.SeShubetuTitle = "自由席";
                    break;
                // Any other facility type returns an area with no labels set.
                default:
                    break;
            }

            return setFacilityInfo;
        }

        /// <summary>
        /// トレインデスクの設備枠情報エリア（最左列エリア）を作成する。
        /// </summary>
        private RouteInformationAreaEntity.FacilityInfo CreateFacilityAreaShowDataOfficeSeat(int rosenNo, ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsFacility facility, eFacilityType facilityType)
        {
            // Builds the train-desk variant of the left column; the labels match
            // CreateFacilityAreaShowData except for the added "TRAIN DESK" comment.
            RouteInformationAreaEntity.FacilityInfo setFacilityInfo = new(rosenNo);

            switch (facilityType)
            {
                case eFacilityType.EnumGreen:
                    // グリーン
                    setFacilityInfo.SeShubetuIcon = "icon.png";
                    setFacilityInfo.SeShubetuTitle = "グリーン";
                    setFacilityInfo.SeShubetuComment = "TRAIN DESK";
                    break;
                case eFacilityType.EnumSeat:
                    // 指定席
                    setFacilityInfo.SeShubetuIcon = "equipment_type.png";
                    setFacilityInfo.SeShubetuTitle = "指定席";
                    setFacilityInfo.SeShubetuComment = "TRAIN DESK";
                    break;
                // Only green and reserved seat have a train-desk column; any other type returns an
                // area without labels.
                default:
                    break;
            }

            return setFacilityInfo;
        }

        /// <summary>
        /// ラッチドアでない場合の列車間リンク情報を作成する。
        /// </summary>
        /// <param name="wakuList">枠情報一覧</param>
        /// <returns>設備枠情報エリア</returns>
        private RouteInformationAreaEntity.FacilityInfo CreateWaku(RouteInformationAreaEntity.FacilityInfo facility, in List<RouteInformationAreaEntity.FacilityInfo.WakuInfo> wakuList)
        {
            // num is the target slot and runs apart from the source index a, so that a slot can be
            // skipped.
            int num = 1;
            for (int a = 1; a <= wakuList.Count; a++)
            {

                // 枠が5つの場合は4番目の枠を空ける
                if (a == 4 && wakuList.Count == 5)
                {
                    num++;
                }

                // Sets the slot through reflection; the facility passed in is changed in place and
                // also returned.
                facility.GetType().GetProperty($"Waku{num}").SetValue(facility, wakuList[a - 1]);
                num++;
            }

            return facility;
        }

        /// <summary>
        /// 枠情報を編集する。
        /// </summary>
        /// <param name="facility">設備枠情報エリア</param>
        /// <param name="aWaku">枠情報</param>
        /// <exception cref="ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.FacilityException"></exception>
        private void AddWaku(RouteInformationAreaEntity.FacilityInfo facility, RouteInformationAreaEntity.FacilityInfo.WakuInfo aWaku)
        {
            // 実装上各車両に描画するwakuは7つ固定とする
            for (int n = 1; n <= 7; n++)
            {
                // Fills the first null slot from Waku1 upward. For example, with Waku1 to Waku3
                // set, the frame goes into Waku4, which also fills a slot CreateWaku left open for
                // five frames.
                if (facility.GetType().GetProperty($"Waku{n}").GetValue(facility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo == null)
                {
                    facility.GetType().GetProperty($"Waku{n}").SetValue(facility, aWaku);
                    return;
                }
            }

            // Reached only when all seven slots are already set. The frame is logged and a
            // FacilityException with WAKU_NUM_IS_ABNORMAL is thrown.
            ConsoleLog.WriteLine("Error=AddWaku == " + aWaku);
            throw new FacilityException(FacilityException.WAKU_NUM_IS_ABNORMAL);
        }

        /// <summary>
        /// 座席図柄画像を取得する
        /// </summary>
        /// <returns>座席図柄画像の名称</returns>
        private string GetSeatIconName(string SeatsVctType)
        {
            // A null state can't be parsed, so it gets the "not set" icon directly.
            if (SeatsVctType == null)
            {
                return "not_set.png";
            }
            // The state string is parsed to eSeatsVctType. "close_white.png" for EnumFull is the
            // value CheckAllFullSeat treats as full, and any value not listed maps to
            // "not_set.png".
            return EnumProccessor.GetEnumType<eSeatsVctType>(SeatsVctType) switch
            {
                eSeatsVctType.EnumSTime => "cycle_green.png",
                eSeatsVctType.EnumLTime => "yellow_triangle.png",
                eSeatsVctType.EnumFull => "close_white.png",
                eSeatsVctType.EnumNotSet => "not_set.png",
                _ => "not_set.png",
            };
        }

        #endregion
    }
}
