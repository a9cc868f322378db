/*
 * Part of the QR equipment-and-commodity screen view model: it maps stored reservation data onto
 * the screen entity's route rows and answers questions about their seat frames. SetReservatedInfo
 * reads the outbound or return result sections from localDataStore and matches each flagged
 * section to a train in the stored reservation. It then fills the row's product area, marks the
 * matching frame selected, and may update the screen-state change flags and the QR ticket discount
 * price. The frame checks reach Waku1, Waku2 and so on by reflection on FacilityInfo, except on
 * rows with LatchFlag set, where the single WakuForHorizontal is used instead.
 * CreateFacilityAreaShowData, CreateFacilityAreaShowDataOfficeSeat and CreateWaku build
 * FacilityInfo blocks of that same shape, and InitializeSelectedSeat picks the stored item set
 * from the trip mode and OrderHope.
 */
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// Check select waku information is All Free Sheet.
        /// </summary>
        /// <returns>If all Free Sheet return true , otherwise false.</returns>
        private bool CheckSelectWakuInfoIsAllFreeSheet()
        {
            // Returns false as soon as any selected frame in any row is not of the EQUIPMENT_FREE
            // type. An empty RouteInformationAreaInfo, or rows whose blocks are all null or
            // unselected, fall through to true. All six facility blocks of a row are checked in
            // the same way, one after another.
            foreach (var entItem in EntScreenData.RouteInformationAreaInfo)
            {
                // 発駅 指定席
                if (entItem.HazaFacility != null)
                {
                    // With LatchFlag set, the same WakuForHorizontal is read on every pass, so the
                    // loop repeats one check; without it, index walks Waku1 up to Waku{NUMERIC_7}.
                    for (int index = 1; index <= Constants.NUMERIC_7; index++)
                    {
                        // The as cast binds only to the reflection branch. FacilityInfo must
                        // expose a Waku property for each index in the loop: for a name it lacks,
                        // GetProperty returns null and the GetValue call throws.
                        var headerInfo = entItem.LatchFlag ? entItem.HazaFacility?.WakuForHorizontal : typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}").GetValue(entItem.HazaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        // Empty frame slots are null and are skipped.
                        if (headerInfo != null)
                        {
                            // A frame counts only if it is selected; a selected frame of the free
                            // type keeps the result true.
                            if (headerInfo.IsSelected && headerInfo.seShubetu != Constants.EQUIPMENT_FREE)
                            {
                                return false;
                            }
                        }
                    }
                }

                // 発駅 TRAIN DESK
                if (entItem.HazaTrainDeskFacility != null)
                {
                    for (int index = 1; index <= Constants.NUMERIC_7; index++)
                    {
                        // Same rule as the block above, applied to the train-desk variant of the
                        // Haza block.
                        var trainInfo = entItem.LatchFlag ? entItem.HazaTrainDeskFacility?.WakuForHorizontal : typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}").GetValue(entItem.HazaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (trainInfo != null)
                        {
                            if (trainInfo.IsSelected && trainInfo.seShubetu != Constants.EQUIPMENT_FREE)
                            {
                                return false;
                            }
                        }
                    }
                }

                // 途中 指定席
                if (entItem.RozaFacility != null)
                {
                    for (int index = 1; index <= Constants.NUMERIC_7; index++)
                    {
                        // Same rule for the Roza block.
                        var middleInfo = entItem.LatchFlag ? entItem.RozaFacility?.WakuForHorizontal : typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}").GetValue(entItem.RozaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (middleInfo != null)
                        {
                            if (middleInfo.IsSelected && middleInfo.seShubetu != Constants.EQUIPMENT_FREE)
                            {
                                return false;
                            }
                        }
                    }
                }

                // 途中 TRAIN DESK
                if (entItem.RozaTrainDeskFacility != null)
                {
                    for (int index = 1; index <= Constants.NUMERIC_7; index++)
                    {
                        // Same rule for the train-desk variant of the Roza block.
                        var middleInfo = entItem.LatchFlag ? entItem.RozaTrainDeskFacility?.WakuForHorizontal : typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}").GetValue(entItem.RozaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (middleInfo != null)
                        {
                            if (middleInfo.IsSelected && middleInfo.seShubetu != Constants.EQUIPMENT_FREE)
                            {
                                return false;
                            }
                        }
                    }
                }

                // 着駅 指定席
                if (entItem.AzaFacility != null)
                {
                    for (int index = 1; index <= Constants.NUMERIC_7; index++)
                    {
                        // Same rule for the Aza block.
                        var arrivalInfo = entItem.LatchFlag ? entItem.AzaFacility?.WakuForHorizontal : typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}").GetValue(entItem.AzaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (arrivalInfo != null)
                        {
                            if (arrivalInfo.IsSelected && arrivalInfo.seShubetu != Constants.EQUIPMENT_FREE)
                            {
                                return false;
                            }
                        }
                    }
                }

                // 自由席
                if (entItem.FreeFacility != null)
                {
                    for (int index = 1; index <= Constants.NUMERIC_7; index++)
                    {
                        // The free block gets the same test, so a selected frame here whose
                        // seShubetu differs from EQUIPMENT_FREE also returns false.
                        var freeInfo = entItem.LatchFlag ? entItem.FreeFacility?.WakuForHorizontal : typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}").GetValue(entItem.FreeFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (freeInfo != null)
                        {
                            if (freeInfo.IsSelected && freeInfo.seShubetu != Constants.EQUIPMENT_FREE)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // Reached only when no selected non-free frame was found in any row.
            return true;
        }

        /// <summary>
        /// Set Reservated Info
        /// </summary>
        private void SetReservatedInfo(QREquipmentCommodityPageEntity entity)
        {
            // Discount info for both directions is set first, from the outbound and return lists,
            // before any row is touched; the MODE_5 block at the end of this method reads
            // _discountRateInfoList again.
            SetReservatedDiscountInfo(TrainOperationVariable.SEND, _discountRateInfoList, entity);
            SetReservatedDiscountInfo(TrainOperationVariable.RECEIVE, _discountRateInfoReturnList, entity);

            List<PHRsltSection> reservationSectionsLeft = new List<PHRsltSection>();
            // reserveRoundTrip chooses which stored reservation, by OfukuKbn, the sections are
            // later matched against; it stays SEND unless the screen is in round-trip mode 3.
            var reserveRoundTrip = TrainOperationVariable.SEND;
            // ・往復モード(往復経路として発売するモード)の場合
            if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == TrainOperationVariable.ROUNDTRIP_MODE_3)
            {
                // In mode 3 only the first path of the return-route result is used; Paths must
                // hold at least one element or the index throws.
                reservationSectionsLeft = this.localDataStore.GetDataStore<DtaRTRslt>().Rtrslt.Paths[0].Sections.ToList();
                reserveRoundTrip = TrainOperationVariable.RECEIVE;
            }
            else
            {
                // In every other mode the first path of the outbound result is used, and matching
                // stays on the SEND reservation.
                reservationSectionsLeft = this.localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths[0].Sections.ToList();
            }

            // check QR Mode
            var isQRMode = this.localDataStore.GetDataStore<DtaNadtil>().Reservations.Any(x => x.KippuQr);
            // The entity changes only for sections with StrainDtKknJsHnkFlg set, and only when at
            // least one reservation is a QR ticket; all other sections leave their rows untouched.
            foreach (var resultsSection in reservationSectionsLeft)
            {
                var entitySetInfo = new QRRouteInformationAreaEntity.EquipmentProduct();
                if (resultsSection.StrainDtKknJsHnkFlg)
                {
                    if (isQRMode)
                    {
                        // The row is found by a route number equal to the section number and by
                        // the SEAT_CHECK kind; the first such row is used.
                        var entityRouteSelectedInfo = entity.RouteInformationAreaInfo.Where(ent => ent.RosenNo == resultsSection.SectionNumber
                        && ent.StrainSkbt == TrainOperationVariable.SEAT_CHECK).FirstOrDefault();

                        // An existing EntityEquipmentProductArea3 is reused and updated in place,
                        // so fields not set below keep their previous values.
                        if (entityRouteSelectedInfo.EntityEquipmentProductArea3 != null)
                        {
                            entitySetInfo = entityRouteSelectedInfo.EntityEquipmentProductArea3;
                        }

                        // Switches the row to the third product-area display and marks it
                        // reserved, whether or not a matching train is found below.
                        entityRouteSelectedInfo.EquipmentProductArea1 = false;
                        entityRouteSelectedInfo.IsVerticalEquipment = false;
                        entityRouteSelectedInfo.EquipmentProductArea3 = true;
                        entityRouteSelectedInfo.ReservedFlag = true;

                        // Picks the first stored reservation for the direction chosen above: SEND,
                        // or RECEIVE in mode 3.
                        var nadtilRsvLeft = this.localDataStore.GetDataStore<DtaNadtil>().Reservations?.Where(x => x.OfukuKbn == reserveRoundTrip).FirstOrDefault();
                        // Expects a reservation for that direction with a Sections list; each of
                        // its sections is compared with the current result section.
                        foreach (var trainInfo in nadtilRsvLeft.Sections)
                        {
                            // A section matches a reserved train when the train names are equal
                            // and Functions.ToInt of the section's train number equals the train's
                            // number. The break at the end stops at the first match, so only one
                            // train's data is applied per section.
                            if (resultsSection.StrainTrainName.Equals(trainInfo.Train.TrainName) && Functions.ToInt(resultsSection.StrainTrainNumber) == trainInfo.Train.TrainNo)
                            {
                                var ryoukinKikakucd = trainInfo.RyoukinKikakucd;
                                var setsubiSbt = trainInfo.Facility.SetsubiSbt;
                                var gcSkbt = trainInfo.Facility.GcSkbt;

                                // Green
                                if (setsubiSbt == TrainOperationVariable.FACILITY_TYPE_1)
                                {
                                    // Green seats go to the Roza blocks on this screen, reserved
                                    // seats to Haza, GranClass to Aza and free seats to
                                    // FreeFacility.
                                    entitySetInfo.EquipmentIcon = Constants.ICON_NAME_04;
                                    entitySetInfo.EquipmentName = AppMessage.MSG0320;

                                    // Without LatchFlag, SelectReservedFacilityWaku picks the
                                    // frame inside the block; with it, the row has one horizontal
                                    // frame, which is simply marked selected.
                                    if (!entityRouteSelectedInfo.LatchFlag)
                                    {
                                        // A train-desk room routes to the train-desk variant of
                                        // the block and adds the office-seat comment to the
                                        // product; the boolean argument tells the helper which
                                        // variant it received.
                                        if (trainInfo.Facility.KosituFutai == TrainDesk)
                                        {
                                            // Office Seat
                                            entitySetInfo.EquipmentNameComment = AppMessage.MSG0333;
                                            // Train Desk
                                            SelectReservedFacilityWaku(resultsSection, entityRouteSelectedInfo.RozaTrainDeskFacility, trainInfo, TrainOperationVariable.FACILITY_TYPE_1, true, entity);
                                        }
                                        else
                                        {
                                            // Ordinary green seats use the plain Roza block, with
                                            // FACILITY_TYPE_1 and false passed for the train-desk
                                            // flag.
                                            SelectReservedFacilityWaku(resultsSection, entityRouteSelectedInfo.RozaFacility, trainInfo, TrainOperationVariable.FACILITY_TYPE_1, false, entity);
                                        }
                                    }
                                    else
                                    {
                                        if (trainInfo.Facility.KosituFutai == TrainDesk)
                                        {
                                            entitySetInfo.EquipmentNameComment = AppMessage.MSG0333;
                                            // Latched rows have no numbered frames to search, so
                                            // the horizontal frame of the block is selected
                                            // directly; the block and its horizontal frame must
                                            // exist.
                                            entityRouteSelectedInfo.RozaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                                        }
                                        else
                                        {
                                            entityRouteSelectedInfo.RozaFacility.WakuForHorizontal.IsSelected = true;
                                        }
                                    }
                                }
                                // Reserved
                                else if (setsubiSbt == TrainOperationVariable.FACILITY_TYPE_3)
                                {
                                    // Reserved seats use the Haza blocks, with the same train-desk
                                    // split as the green case above.
                                    entitySetInfo.EquipmentIcon = Constants.ICON_NAME_05;
                                    entitySetInfo.EquipmentName = AppMessage.MSG0324;

                                    if (!entityRouteSelectedInfo.LatchFlag)
                                    {
                                        if (trainInfo.Facility.KosituFutai == TrainDesk)
                                        {
                                            // Office Seat
                                            entitySetInfo.EquipmentNameComment = AppMessage.MSG0333;
                                            // Train Desk
                                            SelectReservedFacilityWaku(resultsSection, entityRouteSelectedInfo.HazaTrainDeskFacility, trainInfo, TrainOperationVariable.FACILITY_TYPE_3, true, entity);
                                        }
                                        else
                                        {
                                            SelectReservedFacilityWaku(resultsSection, entityRouteSelectedInfo.HazaFacility, trainInfo, TrainOperationVariable.FACILITY_TYPE_3, false, entity);
                                        }
                                    }
                                    else
                                    {
                                        if (trainInfo.Facility.KosituFutai == TrainDesk)
                                        {
                                            entitySetInfo.EquipmentNameComment = AppMessage.MSG0333;
                                            entityRouteSelectedInfo.HazaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                                        }
                                        else
                                        {
                                            entityRouteSelectedInfo.HazaFacility.WakuForHorizontal.IsSelected = true;
                                        }
                                    }
                                }
                                // GranClass
                                else if (setsubiSbt == TrainOperationVariable.FACILITY_TYPE_7)
                                {
                                    // GranClass subtypes 1 and 2 share an icon and name, subtype 2
                                    // adds the no-snacks comment, and subtype 3 has its own icon
                                    // and name; any other subtype leaves these product fields as
                                    // they were.
                                    if (gcSkbt == TrainOperationVariable.GC_SKBT_1)
                                    {
                                        entitySetInfo.EquipmentIcon = Constants.ICON_NAME_06;
                                        entitySetInfo.EquipmentName = AppMessage.MSG0321;
                                    }
                                    else if (gcSkbt == TrainOperationVariable.GC_SKBT_2)
                                    {
                                        entitySetInfo.EquipmentIcon = Constants.ICON_NAME_06;
                                        entitySetInfo.EquipmentName = AppMessage.MSG0321;
                                        // There are no snacks
                                        entitySetInfo.EquipmentNameComment = AppMessage.MSG0334;
                                    }
                                    else if (gcSkbt == TrainOperationVariable.GC_SKBT_3)
                                    {
                                        entitySetInfo.EquipmentIcon = Constants.ICON_NAME_07;
                                        entitySetInfo.EquipmentName = AppMessage.MSG0323;
                                    }

                                    // 着駅
                                    if (!entityRouteSelectedInfo.LatchFlag)
                                    {
                                        // GranClass has no train-desk split here, so only the Aza
                                        // block is used.
                                        SelectReservedFacilityWaku(resultsSection, entityRouteSelectedInfo.AzaFacility, trainInfo, TrainOperationVariable.FACILITY_TYPE_7, false, entity);
                                    }
                                    else
                                    {
                                        entityRouteSelectedInfo.AzaFacility.WakuForHorizontal.IsSelected = true;
                                    }

                                }
                                // 自由席
                                else if (setsubiSbt == TrainOperationVariable.FACILITY_TYPE_9)
                                {
                                    // Free seats map to FreeFacility with no train-desk split.
                                    entitySetInfo.EquipmentIcon = Constants.ICON_NAME_08;
                                    entitySetInfo.EquipmentName = AppMessage.MSG0322;

                                    if (!entityRouteSelectedInfo.LatchFlag)
                                    {
                                        SelectReservedFacilityWaku(resultsSection, entityRouteSelectedInfo.FreeFacility, trainInfo, TrainOperationVariable.FACILITY_TYPE_9, false, entity);
                                    }
                                    else
                                    {
                                        // Latched rows just mark the free block's horizontal
                                        // frame.
                                        entityRouteSelectedInfo.FreeFacility.WakuForHorizontal.IsSelected = true;
                                    }
                                }

                                // The product name is the short display name of the first
                                // Kiwaridisp row whose Kikakucd equals the reservation's fare
                                // code; with no such row it becomes null.
                                entitySetInfo.ProductName = this.localDataBase.GetDataTable<Kiwaridisp>().Where((Kiwaridisp kiwa) =>
                                {
                                    return kiwa.Kikakucd == ryoukinKikakucd;
                                }).Select((kiwa) =>
                                {
                                    return kiwa.Kiwaridispshortname;
                                }).FirstOrDefault();

                                // The fare code is also stored on the row, even when no display
                                // name was found for it.
                                entityRouteSelectedInfo.ReservedKikakuCode = ryoukinKikakucd;
                                break;
                            }
                        }

                        // 商品欄.路線情報0
                        var scrStt = localDataStore.GetDataStore<DtaScrStt>();
                        // ・片道モード(片道経路を発売するモード)の場合
                        if (scrStt.RoundTripKbn == TrainOperationVariable.ROUNDTRIP_MODE_1)
                        {
                            // In one-way mode, a row with any product other than the literal
                            // free-seat name is marked selected. For free seating the row is
                            // unselected only when every HC-train section of the route has
                            // StrainDtKknJsHnkFlg set. All returns true on an empty set, so a
                            // route with no HC-train sections also gives false.
                            if (entitySetInfo.EquipmentName != "自由席")
                            {
                                entityRouteSelectedInfo.RosenIsSelected = true;
                            }
                            else
                            {
                                // そうでなければ、選択しているものを判定
                                if (reservationSectionsLeft.Where(x => x.StrainIsHcTrain == TrainOperationVariable.EQUIPMENT_DETAIL_INFO_FLAG_IS_HC_TRAIN)
                                                            .All(y => y.StrainDtKknJsHnkFlg == true))
                                {
                                    // Example: two HC-train sections, both flagged, give false; if
                                    // one of them is unflagged, the else branch sets true.
                                    entityRouteSelectedInfo.RosenIsSelected = false;
                                }
                                else
                                {
                                    entityRouteSelectedInfo.RosenIsSelected = true;
                                }
                            }
                        }
                        else if (scrStt.RoundTripKbn == TrainOperationVariable.ROUNDTRIP_MODE_2)
                        {
                            // Mode 2 marks the row selected whatever the product is.
                            entityRouteSelectedInfo.RosenIsSelected = true;
                        }
                        // 往復モード(往復経路として発売するモード)の場合
                        else if (scrStt.RoundTripKbn == TrainOperationVariable.ROUNDTRIP_MODE_3)
                        {
                            // ライブラリ.座席予約編集.表示対象往路(復路)判定.往路の場合
                            if (scrStt.KhenkoKbnOuro == TrainOperationVariable.RO_FK_KBN_OURO)
                            {
                                // In mode 3 the row is always selected when the change category is
                                // the outbound one; otherwise the same free-seat rule as one-way
                                // mode applies.
                                entityRouteSelectedInfo.RosenIsSelected = true;
                            }
                            else
                            {
                                // ・ライブラリ.座席予約編集.表示対象往路(復路)判定.往路ではない場合
                                // 該当行商品情報.指定席以外の場合
                                if (entitySetInfo.EquipmentName != "自由席")
                                {
                                    entityRouteSelectedInfo.RosenIsSelected = true;
                                }
                                else
                                {
                                    // そうでなければ、選択しているものを判定
                                    if (reservationSectionsLeft.Where(x => x.StrainIsHcTrain == TrainOperationVariable.EQUIPMENT_DETAIL_INFO_FLAG_IS_HC_TRAIN)
                                                              .All(y => y.StrainDtKknJsHnkFlg == true))
                                    {
                                        entityRouteSelectedInfo.RosenIsSelected = false;
                                    }
                                    else
                                    {
                                        entityRouteSelectedInfo.RosenIsSelected = true;
                                    }
                                }
                            }
                        }
                        // The product is written back last, so a newly created product fills an
                        // empty area and a reused one stays the same object.
                        entityRouteSelectedInfo.EntityEquipmentProductArea3 = entitySetInfo;
                    }
                }
            }

            // 路線情報0
            var routeselectedSkbt0 = entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == TrainOperationVariable.SEAT_CHECK);
            // The shared screen-state change flags are reset only when there is at least one
            // SEAT_CHECK row and every such row ended up selected. Modes 1 and 2 reset the
            // outbound flag, mode 3 resets the return flag, and any other mode leaves both.
            if (routeselectedSkbt0 != null && routeselectedSkbt0.Any())
            {
                // 0情報がすべて座席予約を行ったかどうか
                if (routeselectedSkbt0.All(x => x.RosenIsSelected == true))
                {
                    // 往復モード(片道経路)、新幹線・特急・乗車券モードで往路の場合
                    if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == TrainOperationVariable.ROUNDTRIP_MODE_1
                        || this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == TrainOperationVariable.ROUNDTRIP_MODE_2)
                    {
                        this.localDataStore.GetDataStore<DtaScrStt>().KhenkoKbnOuro = TrainOperationVariable.KHENKOKBN_OURO_0;
                    }
                    // 往復モード(往復経路)で復路の場合
                    else if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == TrainOperationVariable.ROUNDTRIP_MODE_3)
                    {
                        this.localDataStore.GetDataStore<DtaScrStt>().KhenkoKbnFkro = TrainOperationVariable.FHENKO_OURO_0;
                    }
                }
            }

            // 往復モード（往復経路）の場合
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == TrainOperationVariable.MODE_5)
            {
                // The discount block runs only in operation MODE_5 when the stored reservation has
                // YusoJhohenKahi true, and it looks only at the outbound (SEND) reservation.
                if (localDataStore.GetDataStore<DtaNadtil>().YusoJhohenKahi == true)
                {
                    var reserveInfoOut = localDataStore.GetDataStore<DtaNadtil>().Reservations?.Where(x => x?.OfukuKbn == TrainOperationVariable.SEND)?.ToList()?.FirstOrDefault();

                    if (reserveInfoOut != null)
                    {
                        // A null ticket list is logged with the stack trace and ends the method;
                        // every row change made above stays in place.
                        if (reserveInfoOut.Tickets == null)
                        {
                            ConsoleLog.WriteLine("NADtilTickets are Null." + " ScreenID: " + "DSAJS167");
                            ConsoleLog.WriteLine(Environment.StackTrace);
                            return;
                        }
                        // Loops over a copy of the ticket list. Each qualifying ticket rewrites
                        // the selection and price, so with several tickets the last one wins.
                        foreach (var ticket in reserveInfoOut.Tickets.ToList())
                        {
                            if (ticket.WaribikiBunrui == TrainOperationVariable.WARIBIKI_BUNRUI_1)
                            {
                                // A ticket's fare code is tested against both code lists; if it is
                                // in both, the middle branch below takes precedence.
                                bool isMiddle = false, isZipangu = false;

                                if (ticket.UntinKikakuCd != null)
                                {
                                    // A null fare code leaves both flags false, so that ticket
                                    // changes nothing.
                                    isMiddle = _discountCodeMiddleList.Contains(ticket.UntinKikakuCd);
                                    isZipangu = _discountCodeZipanguList.Contains(ticket.UntinKikakuCd);
                                }

                                // When _discountRateInfoList is null, Count through ?. is null and
                                // null != 0 is true, so the ticket is skipped; a non-null list,
                                // empty or not, carries on.
                                if (_discountRateInfoList == null)
                                {
                                    if (_discountRateInfoList?.Count != 0)
                                    {
                                        continue;
                                    }
                                }

                                if (isMiddle || isZipangu)
                                {
                                    // infoTrain is the first entry with discount class 1 and
                                    // infoBullet the first with class 2; either may be null.
                                    var infoTrain = _discountRateInfoList?.Where(x => x?.TicketDiscountKbn == TrainOperationVariable.WARIBIKI_BUNRUI_1)?.FirstOrDefault();
                                    var infoBullet = _discountRateInfoList?.Where(x => x?.TicketDiscountKbn == TrainOperationVariable.WARIBIKI_BUNRUI_2)?.FirstOrDefault();

                                    // The two entries are kept mutually exclusive: the chosen one
                                    // is enabled and checked, the other is cleared, and the price
                                    // comes from the chosen one. If the chosen entry is null,
                                    // nothing changes, not even the other entry.
                                    if (isMiddle)
                                    {
                                        if (infoTrain != null)
                                        {
                                            if (infoBullet != null)
                                            {
                                                infoBullet.IsEnableDiscountRate = false;
                                                infoBullet.CheckFlag = false;
                                            }
                                            infoTrain.IsEnableDiscountRate = true;
                                            infoTrain.CheckFlag = true;
                                            // The display text is the formatted prefix followed by
                                            // the entry's price string, while _qrTicketPriceNum
                                            // holds its numeric price; both come from the same
                                            // entry.
                                            entity.QRTicketPrice = GetPrefixFormatTicketPrice() + infoTrain.DiscountRatePrice;
                                            _qrTicketPriceNum = infoTrain.DiscountRatePriceNum;
                                        }
                                    }
                                    else
                                    {
                                        // Zipangu codes select the class-2 entry in the same way
                                        // and clear the class-1 entry.
                                        if (infoBullet != null)
                                        {
                                            if (infoTrain != null)
                                            {
                                                infoTrain.IsEnableDiscountRate = false;
                                                infoTrain.CheckFlag = false;
                                            }
                                            infoBullet.IsEnableDiscountRate = true;
                                            infoBullet.CheckFlag = true;
                                            entity.QRTicketPrice = GetPrefixFormatTicketPrice() + infoBullet.DiscountRatePrice;
                                            _qrTicketPriceNum = infoBullet.DiscountRatePriceNum;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set selected seat.
        /// </summary>
        /// <returns>Items.</returns>
        private DtaItems InitializeSelectedSeat()
        {
            // The stored item set is chosen in two steps: round-trip mode 3 selects the RT stores
            // and any other mode the OB stores, then OrderHope selects among their F, S and T
            // variants.
            var scrStat = localDataStore.GetDataStore<DtaScrStt>();
            DtaItems items = null;
            if (scrStat.RoundTripKbn == TrainOperationVariable.ROUNDTRIP_MODE_3)
            {
                // Free Seat Flag.
                if (string.IsNullOrEmpty(scrStat.OrderHope) || scrStat.OrderHope == TrainOperationVariable.FREE_ZEN)
                {
                    // A null or empty OrderHope is handled like FREE_ZEN.
                    items = localDataStore.GetDataStore<DtaFRTItm>().Frtitm;
                }
                else if (scrStat.OrderHope == TrainOperationVariable.FREE_SHOW)
                {
                    items = localDataStore.GetDataStore<DtaSRTItm>().Srtitm;
                }
                else if (scrStat.OrderHope == TrainOperationVariable.FREE_BASHO)
                {
                    items = localDataStore.GetDataStore<DtaTRTItm>().Trtitm;
                }
            }
            else
            {
                // Free Seat Flag.
                if (string.IsNullOrEmpty(scrStat.OrderHope) || scrStat.OrderHope == TrainOperationVariable.FREE_ZEN)
                {
                    // Same choice as above, made from the outbound stores.
                    items = localDataStore.GetDataStore<DtaFOBItm>().Fobitm;
                }
                else if (scrStat.OrderHope == TrainOperationVariable.FREE_SHOW)
                {
                    items = localDataStore.GetDataStore<DtaSOBItm>().Sobitm;
                }
                else if (scrStat.OrderHope == TrainOperationVariable.FREE_BASHO)
                {
                    items = localDataStore.GetDataStore<DtaTOBItm>().Tobitm;
                }
            }

            // An OrderHope matching none of the three values leaves items null, and null is
            // returned.
            return items;
        }

        /// <summary>
        /// Check all Full Seat.
        /// </summary>
        private bool CheckAllFullSeat(QRRouteInformationAreaEntity rosen)
        {
            // 指定席じゃないまたは乗車券のみ発売、座席表示しない
            if (rosen.StrainSkbt == TrainOperationVariable.SEAT_CHECK0 ||
                this.localDataStore.GetDataStore<DtaPHCond>().TicketOnlyFlg)
            {
                // Rows that are not seat-checked, and ticket-only sales, return true without
                // looking at any frame.
                return true;
            }

            // Becomes true once any frame in any of the six blocks has a seat icon other than
            // ICON_NAME_13; with no frames, or with every frame showing that icon, the method
            // returns false.
            var isData = false;
            // 通常座席情報
            var facilityList = new List<QRRouteInformationAreaEntity.FacilityInfo>();
            // Null blocks are added too and skipped in the loop, so a row may have any subset of
            // the six.
            facilityList.Add(rosen.HazaFacility);
            facilityList.Add(rosen.HazaTrainDeskFacility);
            facilityList.Add(rosen.RozaFacility);
            facilityList.Add(rosen.RozaTrainDeskFacility);
            facilityList.Add(rosen.AzaFacility);
            facilityList.Add(rosen.FreeFacility);

            foreach (var facility in facilityList)
            {
                // 区間情報に座席がない場合はスキップ
                if (facility != null)
                {
                    // Without LatchFlag, the numbered frames Waku1 to Waku{MAX_WAKU} are read by
                    // reflection, so FacilityInfo must expose every one of them.
                    if (!rosen.LatchFlag)
                    {
                        // 座席種別アイコンがclose_white.pngではないの場合
                        for (int count = 1; count <= MAX_WAKU; count++)
                        {
                            var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{count}").GetValue(facility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            if (waku != null)
                            {
                                // A frame with ICON_NAME_13 does not count as data; any other icon
                                // value does.
                                if (waku.SeatsVctIcon != Constants.ICON_NAME_13)
                                {
                                    isData = true;
                                    // The break leaves only the frame loop; the remaining blocks
                                    // are still visited, though isData can no longer go back to
                                    // false.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // 座席種別アイコンがclose_white.pngではないの場合
                        if (facility.WakuForHorizontal != null && facility.WakuForHorizontal.SeatsVctIcon != Constants.ICON_NAME_13)
                        {
                            // A latched block is judged by its one horizontal frame; a null frame
                            // counts as no data.
                            isData = true;
                        }
                    }
                }
            }
            // Example: a row with only Haza and FreeFacility, where every Haza frame shows
            // ICON_NAME_13 and one free frame shows another icon, returns true.
            return isData;
        }

        /// <summary>
        /// Create Rosen Area
        /// </summary>
        private void CreateRosenArea()
        {
            // Takes the last route row; RouteInformationAreaInfo must hold at least one row,
            // otherwise the index is -1 and the access throws.
            EntScreenData.LastRouteInformationAreaInfo = EntScreenData.RouteInformationAreaInfo[EntScreenData.RouteInformationAreaInfo.Count - 1];
        }

        /// <summary>
        /// Create Facility Area Show Data
        /// </summary>
        /// <param name="rosenNo">Rosen No</param>
        /// <param name="facility">ItemsFacility</param>
        /// <param name="facilityType">Facility type</param>
        /// <returns>FacilityInfo</returns>
        private QRRouteInformationAreaEntity.FacilityInfo CreateFacilityAreaShowData(int rosenNo, ItemsFacility facility, string facilityType)
        {
            // Builds the header for one facility block: icon, title and, for some types, a comment
            // are chosen by facility type, using the same icon and message pairs that
            // SetReservatedInfo puts on the product. Types other than the four handled leave the
            // new block with its constructor defaults.
            var facilityInfomation = new QRRouteInformationAreaEntity.FacilityInfo(rosenNo);
            switch (facilityType)
            {
                // 自由席
                case TrainOperationVariable.FACILITY_TYPE_9:
                    facilityInfomation.SeShubetuIcon = Constants.ICON_NAME_08;
                    facilityInfomation.SeShubetuTitle = AppMessage.MSG0322;
                    break;
                // 指定席
                case TrainOperationVariable.FACILITY_TYPE_3:
                    facilityInfomation.SeShubetuIcon = Constants.ICON_NAME_05;
                    facilityInfomation.SeShubetuTitle = AppMessage.MSG0324;
                    break;
                // グリーン
                case TrainOperationVariable.FACILITY_TYPE_1:
                    facilityInfomation.SeShubetuIcon = Constants.ICON_NAME_04;
                    facilityInfomation.SeShubetuTitle = AppMessage.MSG0320;
                    break;
                // グランクラス
                case TrainOperationVariable.FACILITY_TYPE_7:
                    // facility is read only for GranClass, to pick the subtype, so other types do
                    // not touch it; an unknown subtype leaves the icon and title unset.
                    if (facility.GcSkbt == TrainOperationVariable.GC_SKBT_1)
                    {
                        // グランクラス
                        facilityInfomation.SeShubetuIcon = Constants.ICON_NAME_06;
                        facilityInfomation.SeShubetuTitle = AppMessage.MSG0321;
                    }
                    else if (facility.GcSkbt == TrainOperationVariable.GC_SKBT_2)
                    {
                        facilityInfomation.SeShubetuIcon = Constants.ICON_NAME_06;
                        facilityInfomation.SeShubetuTitle = AppMessage.MSG0321;
                        facilityInfomation.SeShubetuComment = AppMessage.MSG0334;
                    }
                    else if (facility.GcSkbt == TrainOperationVariable.GC_SKBT_3)
                    {
                        facilityInfomation.SeShubetuIcon = Constants.ICON_NAME_07;
                        facilityInfomation.SeShubetuTitle = AppMessage.MSG0323;
                    }
                    break;
            }
            // The block is returned even when no case matched.
            return facilityInfomation;
        }

        /// <summary>
        /// Create Facility Area Show Data With Office Seat
        /// DownComment:Office Seatのときのコメント
        /// </summary>
        /// <param name="rosenNo">Rosen No</param>
        /// <param name="facility">ItemsFacility</param>
        /// <param name="facilityType">Facility type</param>
        /// <returns>FacilityInfo</returns>
        private QRRouteInformationAreaEntity.FacilityInfo CreateFacilityAreaShowDataOfficeSeat(int rosenNo, ItemsFacility facility, string facilityType)
        {
            // Office-seat variant: only reserved (type 3) and green (type 1) get a header, each
            // with the MSG0333 comment that SetReservatedInfo also adds for train-desk rooms. Any
            // other type returns a bare block, and facility is never read.
            var facilityInfomation = new QRRouteInformationAreaEntity.FacilityInfo(rosenNo);
            switch (facilityType)
            {
                // 指定席
                case TrainOperationVariable.FACILITY_TYPE_3:
                    facilityInfomation.SeShubetuIcon = Constants.ICON_NAME_05;
                    facilityInfomation.SeShubetuTitle = AppMessage.MSG0324;
                    facilityInfomation.SeShubetuComment = AppMessage.MSG0333;
                    break;
                // グリーン
                case TrainOperationVariable.FACILITY_TYPE_1:
                    facilityInfomation.SeShubetuIcon = Constants.ICON_NAME_04;
                    facilityInfomation.SeShubetuTitle = AppMessage.MSG0320;
                    facilityInfomation.SeShubetuComment = AppMessage.MSG0333;
                    break;
            }
            return facilityInfomation;
        }

        /// <summary>
        /// Create Waku
        /// </summary>
        /// <param name="facility">FacilityInfo</param>
        /// <param name="wakuList"> list info waku</param>
        /// <returns> Facility Info</returns>
        private QRRouteInformationAreaEntity.FacilityInfo CreateWaku(QRRouteInformationAreaEntity.FacilityInfo facility, in List<QRRouteInformationAreaEntity.FacilityInfo.WakuInfo> wakuList)
        {
            // Copies the list in order into the block's numbered frame properties, starting at
            // Waku1, and returns the same block object it was given.
            var wakuIndex = 1;
            for (int countWakuList = 1; countWakuList <= wakuList.Count; countWakuList++)
            {
                // With a list of exactly NUMERIC_5 frames, the index is bumped once before the
                // NUMERIC_4th item, so one property is left unset. For example, if those constants
                // are 4 and 5, a five-item list fills Waku1, Waku2, Waku3, Waku5 and Waku6 and
                // leaves Waku4 untouched.
                if (countWakuList == Constants.NUMERIC_4 && wakuList.Count == Constants.NUMERIC_5)
                {
                    wakuIndex++;
                }
                // A property must exist for every index reached, including the one pushed ahead by
                // the skip; the item taken is the one at countWakuList minus NUMERIC_1.
                typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{wakuIndex}").SetValue(facility, wakuList[countWakuList - Constants.NUMERIC_1]);

                wakuIndex++;
            }

            // Returns the changed input block itself, not a copy.
            return facility;
        }
    }
}
