/*
 * Saves the chosen train and commodity data into one of three history slots, picked by the
 * desired-order setting, and prepares the screen-state values that seat selection reads. The first
 * method writes the FOB, SOB or TOB containers in localDataStore. The second reads the FOB items,
 * which the first method writes when the order is fastest or unset, together with the FRT items,
 * and uses them to pick a route number. It then sets the round-trip class, so the route number and
 * round-trip class in DtaScrStt are rewritten on each call.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

/// <summary>
/// 車両・商23(編成選択)画面を表すビューモデルクラス
/// </summary>
public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    /// 列車選択時の列車情報と商品情報を希望順位ごとに履歴保存する
    /// </summary>
    public void ReturnTrainSelectionUpdateHistory()
    {
        var scrStt = localDataStore.GetDataStore<DtaScrStt>();
        var trList = localDataStore.GetDataStore<DtaTRList>().DeepCopy();
        var items = setDtaItems().DeepCopy();
        // A null or empty OrderHope is handled like the fastest preference, so the first slot is
        // the default; any value other than the three listed leaves every history slot untouched.
        if (scrStt.OrderHope == null || scrStt.OrderHope == string.Empty || scrStt.OrderHope == eDesireOrder.Fastest.EnumToString())
        {
            //最速列車希望の場合
            localDataStore.SetDataStore(new DtaFOBTlt());
            // A fresh container is stored and then read back, so the slot is reset before
            // SetDtaTRList fills a new DtaTRList for it.
            var fobtl = localDataStore.GetDataStore<DtaFOBTlt>();
            fobtl.Fobtlt = new DtaTRList();
            fobtl.Fobtlt = SetDtaTRList(fobtl.Fobtlt);
            localDataStore.SetDataStore(fobtl);
            localDataStore.SetDataStore(new DtaFOBItm());
            var fobitm = localDataStore.GetDataStore<DtaFOBItm>();
            // The same items value is written whichever slot is chosen; only the target container
            // differs.
            fobitm.Fobitm = items;
            localDataStore.SetDataStore(fobitm);
        }
        else if (scrStt.OrderHope == eDesireOrder.Early.EnumToString())
        {
            //早着列車希望の場合
            localDataStore.SetDataStore(new DtaSOBTlt());
            // The second-choice slot is filled by the same reset-then-fill pattern as the fastest
            // slot.
            var sobtl = localDataStore.GetDataStore<DtaSOBTlt>();
            sobtl.Sobtlt = new DtaTRList();
            sobtl.Sobtlt = SetDtaTRList(sobtl.Sobtlt);
            localDataStore.SetDataStore(sobtl);
            localDataStore.SetDataStore(new DtaSOBItm());
            var sobitm = localDataStore.GetDataStore<DtaSOBItm>();
            sobitm.Sobitm = items;
            localDataStore.SetDataStore(sobitm);
        }
        else if (scrStt.OrderHope == eDesireOrder.Margin.EnumToString())
        {
            //余裕時間列車希望の場合
            localDataStore.SetDataStore(new DtaTOBTlt());
            // The third-choice slot follows the same pattern again.
            var tobtl = localDataStore.GetDataStore<DtaTOBTlt>();
            tobtl.Tobtlt = new DtaTRList();
            tobtl.Tobtlt = SetDtaTRList(tobtl.Tobtlt);
            localDataStore.SetDataStore(tobtl);
            localDataStore.SetDataStore(new DtaTOBItm());
            var tobitm = localDataStore.GetDataStore<DtaTOBItm>();
            tobitm.Tobitm = items;
            localDataStore.SetDataStore(tobitm);
        }
    }

    /// <summary>
    /// 座席選択時に使用する編成選択画面影響データを設定する
    /// </summary>
    public void SetDtaScrSttSeatSelection()
    {
        // ReservationKbn and OperationMode on this scrStt decide which route-number branch runs
        // and which round-trip class is stored.
        var scrStt = localDataStore.GetDataStore<DtaScrStt>();

        // 運用モードが特別企画の場合は、通常モードに切り替えたうえで処理を進める
        if (scrStt.OperationMode == eOperationMode.SpecialTicket.EnumToString())
        {
            // Special-ticket mode is switched to Vsr mode before transition info, route number or
            // round-trip class are set.
            localDataStore.GetDataStore<DtaScrStt>().OperationMode = eOperationMode.Vsr.EnumToString();
        }

        // 遷移元情報を設定する
        SetDtaScrSttTransitionParent();

        // The null-conditional reads give null when the store entry, its item or its Sections is
        // missing, and a null list makes each branch that needs it fail its condition.
        var targetTrainFrtItems = localDataStore.GetDataStore<DtaFRTItm>()?.Frtitm?.Sections;

        // These FOB sections come from the slot that ReturnTrainSelectionUpdateHistory fills for
        // the fastest or unset order.
        var targetTrainFobItems = localDataStore.GetDataStore<DtaFOBItm>()?.Fobitm?.Sections;

        // 振替乗車でフリー席モード、振替対象列車の車行情報がフリー施設のみでない場合
        // 振替対象列車の車行情報から、最小のルート番号を設定する
        if (scrStt.ReservationKbn == eReservationKbn.TransferRide.EnumToString() &&
            scrStt.OperationMode == eOperationMode.FreeSheetMode.EnumToString() &&
            targetTrainFrtItems != null &&
            !CheckTargetEquipmentInfoIsAllFreeSheet(targetTrainFrtItems))
        {
            if (localDataStore.GetDataStore<DtaFRTItm>() != null &&
                localDataStore.GetDataStore<DtaFRTItm>().Frtitm != null)
            {
                // The scan keeps the smallest RosenNo among sections that are HcTrain and whose
                // first facility is not a free seat; for qualifying RosenNo values 5, 3 and 7 the
                // result is 3.
                int? minRosenNo = null;
                foreach (var item in
                         localDataStore.GetDataStore<DtaFRTItm>().Frtitm.Sections)
                {
                    // Facilities[0] is read only when StrainSkbt matches, so a matching section
                    // needs at least one facility.
                    if (item.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString() &&
                        item.Facilities[0].SeShubetu != eFacilityType.FreeSeat.EnumToString())
                    {
                        // The first qualifying section seeds the minimum and skips the comparison.
                        if (minRosenNo == null)
                        {
                            minRosenNo = item.RosenNo;
                            continue;
                        }

                        if (item.RosenNo < minRosenNo)
                        {
                            minRosenNo = item.RosenNo;
                        }
                    }
                }

                // If no section qualifies, the stored route number becomes null.
                localDataStore.GetDataStore<DtaScrStt>().RosenNo = minRosenNo;
            }
        }
        // フリー席モードでなく、対象列車の車行情報がフリー施設のみで、振替対象列車の車行情報がフリー施設のみでない場合
        // 振替対象列車の車行情報から、最小のルート番号を設定する
        else if (scrStt.ReservationKbn == eReservationKbn.TransferRide.EnumToString() &&
                 scrStt.OperationMode != eOperationMode.FreeSheetMode.EnumToString() &&
                 targetTrainFobItems != null &&
                 CheckTargetEquipmentInfoIsAllFreeSheet(targetTrainFobItems) &&
                 targetTrainFrtItems != null &&
                 !CheckTargetEquipmentInfoIsAllFreeSheet(targetTrainFrtItems))
        {
            // This branch is reached when the first-choice train is all free seats but the
            // transfer train is not, so the route comes from the transfer train's FRT sections.
            if (localDataStore.GetDataStore<DtaFRTItm>() != null &&
                localDataStore.GetDataStore<DtaFRTItm>().Frtitm != null)
            {
                int? minRosenNo = null;
                foreach (var item in
                         localDataStore.GetDataStore<DtaFRTItm>().Frtitm.Sections)
                {
                    if (item.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString() &&
                        item.Facilities[0].SeShubetu != eFacilityType.FreeSeat.EnumToString())
                    {
                        if (minRosenNo == null)
                        {
                            minRosenNo = item.RosenNo;
                            continue;
                        }

                        if (item.RosenNo < minRosenNo)
                        {
                            minRosenNo = item.RosenNo;
                        }
                    }
                }

                localDataStore.GetDataStore<DtaScrStt>().RosenNo = minRosenNo;
            }
        }
        // フリー席モードでなく、対象列車の車行情報がフリー施設のみで無い場合
        // 対象列車の車行情報から、最小のルート番号を設定する
        else if (scrStt.ReservationKbn == eReservationKbn.TransferRide.EnumToString() &&
                 scrStt.OperationMode != eOperationMode.FreeSheetMode.EnumToString() &&
                 targetTrainFobItems != null &&
                 !CheckTargetEquipmentInfoIsAllFreeSheet(targetTrainFobItems))
        {
            // Here the first-choice train itself has non-free facilities, so the minimum is taken
            // from its FOB sections instead of the FRT ones.
            if (localDataStore.GetDataStore<DtaFOBItm>() != null &&
                localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null)
            {
                int? minRosenNo = null;
                foreach (var item in
                         localDataStore.GetDataStore<DtaFOBItm>().Fobitm.Sections)
                {
                    if (item.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString() &&
                        item.Facilities[0].SeShubetu != eFacilityType.FreeSeat.EnumToString())
                    {
                        if (minRosenNo == null)
                        {
                            minRosenNo = item.RosenNo;
                            continue;
                        }

                        if (item.RosenNo < minRosenNo)
                        {
                            minRosenNo = item.RosenNo;
                        }
                    }
                }

                // Cases that match none of the three branches, such as a reservation that is not a
                // transfer ride, fall to the else below, which clears the route number.
                localDataStore.GetDataStore<DtaScrStt>().RosenNo = minRosenNo;
            }
        }
        else
        {
            // それ以外の場合
            // ルートの番号はNULL
            localDataStore.GetDataStore<DtaScrStt>().RosenNo = null;
        }

        // 往復区分設定
        SelectOtokyuSyoKbn();

        // 片道の場合は特殊処理を実施しないので、往路区分のみ設定して処理終了
        if (localDataStore.GetDataStore<DtaTRList>().RoundTripType == null)
        {
            // A null RoundTripType means a one-way trip; the class is set and the method returns
            // before the transfer checks.
            localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn =
                eRoundTripClassification.NormalOneWayTrip.EnumToString();
            return;
        }

        // 振替乗車で対象列車の車行情報がフリー施設のみでない場合は、一部振替の区分を設定する
        if (localDataStore.GetDataStore<DtaTRList>().RoundTripType != null &&
            scrStt.ReservationKbn == eReservationKbn.TransferRide.EnumToString() &&
            targetTrainFobItems != null &&
            !CheckTargetEquipmentInfoIsAllFreeSheet(targetTrainFobItems))
        {
            // For a round trip under a transfer ride whose first-choice sections are not all free
            // seats, the partial-transfer class is stored.
            localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn =
                eRoundTripClassification.PartialTransferOneWayTrip.EnumToString();
        }
        else
        {
            // Every other round trip, including one with a null FOB section list, gets the normal
            // round-trip class.
            localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn =
                eRoundTripClassification.NormalABTrip.EnumToString();
        }
    }
}
