/*
 * Sets which seat classes a train section shows on the route search result, and their availability
 * icons, from the section's facility entries and the screen's operation mode. SettingEquipmentType
 * reads the facility list of an HonorTrain section. SettingEquipmentTypeEarlyReservation reads a
 * separate FacilityInfoArray list whose fields have other names, and it acts only in two modes.
 * For each entry, the smoking flag, the Incidental code or GcType, and the mode decide which
 * IsShow flag is raised and which icon slot is refilled. The slot's current icon is handed to
 * GetSeatIconName or GetSeatIconNameEarlyReservation, and the returned value replaces it. A
 * facility type with no case disables the path's ticket button and shows a handle message; both
 * methods check that message flag before looping, so this also stops later calls from handling the
 * path.
 */
#region Using directives
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Newtonsoft.Json;

#endregion
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105;

public partial class RouteSearchResultPageViewModel : BusinessViewModel
{
    /// <summary>
    /// 列車の設備状態を設定
    /// </summary>
    /// <param name="screenData">画面データ</param>
    /// <param name="itemPath">経路集計情報</param>
    /// <param name="itemSection">区間情報</param>
	private void SettingEquipmentType(DtaScrStt screenData, RouteInformationDetailAreaViewEntity itemPath, TrainInformationAreViewEntity itemSection) {
        // The stored DtaNadtil is read once per call and is used only by the first-payment checks
        // in the Roza office-seat branch and the FreeSeat branch. If the store returns null, the
        // ?. checks evaluate false, so payment hides nothing.
        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
        // The mode is parsed once and every inner switch branches on it. In each of those
        // switches, a mode that matches no listed case reaches a default that skips the entry
        // without touching the section.
        eOperationMode operationMode = EnumProccessor.GetEnumType<eOperationMode>(screenData.OperationMode);
        //列車情報グリッド作成なしか
        if (itemSection.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain)
            && !itemPath.IsVisiableHandleMessageButton
            && itemSection.Facilities is not null)
        {
            // The handle-message check above runs once, before the loop. If an entry shows the
            // message, later entries in the same list are still processed and can still raise
            // flags. The seat-class IsShow flags are only ever set to true here, so a class that
            // has been shown is not hidden again by a later entry.
            foreach (var itemFacility in itemSection.Facilities)
            {
                // Every case of this switch ends in continue on all of its paths. Control reaches
                // the ticket-button lines after it only for a facility type with no case here,
                // which means a type other than Roza, Haza, Aza or FreeSeat.
                switch (EnumProccessor.GetEnumType<eFacilityType>(itemFacility.FacilityType))
                {
                    // Roza entries are split by Incidental. Code 01 is skipped. Code 02 fills the
                    // RozaTrainDesk flag and the OfficeSeat icon slot. Any other code fills the
                    // plain Roza flag and icon slot.
                    case eFacilityType.Roza:
                        // An entry whose NonSmokingEtc is not the NonSmoke string is skipped
                        // before Incidental is read. Being inside a listed case, it also never
                        // reaches the handle-message lines.
                        if (itemFacility.NonSmokingEtc != EnumProccessor.EnumToString(eNonSmokingEtc.NonSmoke))
                        {
                            //禁煙以外の場合
                            continue;
                        }
                        switch (itemFacility.Incidental)
                        {
                            // Code 01 is skipped in every mode, and no flag or icon is set for it.
                            case "01":
                                continue;
                            case "02":
                                // Only the first payment entry is checked. When its PriyoFlg is
                                // ShinkansenUpgrade or ShinkansenFreeUse, the office-seat variant
                                // is hidden. With no payments the check passes and the entry is
                                // shown.
                                if (dtaNadtil?.Payments != null
                                &&

                                dtaNadtil?.Payments.Length > 0
                                    &&
                                    (dtaNadtil.Payments[0].PriyoFlg == EnumProccessor.EnumToString(UsePointsFlag.ShinkansenUpgrade)
                                    || dtaNadtil.Payments[0].PriyoFlg == EnumProccessor.EnumToString(UsePointsFlag.ShinkansenFreeUse)))
                                {
                                    // An entry hidden by the payment check ends here without
                                    // touching the section. It also does not count as an unmatched
                                    // type for the handle message.
                                    continue;
                                }
                                switch (operationMode)
                                {
                                    case eOperationMode.RideChange:
                                        //チケット変更
                                        continue;
                                    // RideChangeReturnTripOnly has no case in any other mode
                                    // switch of this method. Apart from this explicit skip it
                                    // always reaches a default, so in this mode the method never
                                    // shows any seat class.
                                    case eOperationMode.RideChangeReturnTripOnly:
                                        //座席待ち変更
                                        continue;
                                    // NomalApplication, Favorite and UsePoint run identical code
                                    // in this branch; only their label comments differ.
                                    case eOperationMode.NomalApplication:
                                        //検索
                                        itemSection.IsShowRozaTrainDesk = true;
                                        // ReservedInAdvanceFlg is passed as isNotShow. On a path
                                        // flagged as reserved in advance the icon comes back empty
                                        // while IsShowRozaTrainDesk stays true, so the class is
                                        // shown with no availability mark.
                                        itemSection.RozaSeatAvailabilityIconOfficeSeat = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.RozaSeatAvailabilityIconOfficeSeat);
                                        continue;
                                    case eOperationMode.TicketlessAdvanceReservation:
                                        //新規予約
                                        itemSection.IsShowRozaTrainDesk = true;
                                        // Passing true makes GetSeatIconName return empty, so
                                        // TicketlessAdvanceReservation shows the seat class without an availability
                                        // mark.
                                        itemSection.RozaSeatAvailabilityIconOfficeSeat = GetSeatIconName(itemFacility, true, itemSection.RozaSeatAvailabilityIconOfficeSeat);
                                        continue;
                                    case eOperationMode.Favorite:
                                        //当日検索
                                        itemSection.IsShowRozaTrainDesk = true;
                                        itemSection.RozaSeatAvailabilityIconOfficeSeat = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.RozaSeatAvailabilityIconOfficeSeat);
                                        continue;
                                    case eOperationMode.UsePoint:
                                        //ただれい化
                                        itemSection.IsShowRozaTrainDesk = true;
                                        itemSection.RozaSeatAvailabilityIconOfficeSeat = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.RozaSeatAvailabilityIconOfficeSeat);
                                        continue;
                                    // Any other mode leaves the office-seat Roza flag and icon
                                    // slot as they were.
                                    default:
                                        continue;
                                }
                            // Any Incidental value other than 01 and 02, null and empty included,
                            // is treated as the plain Roza seat.
                            default:
                                // RideChange is listed for plain Roza but not for the
                                // office-seat Roza branch above. RideChange and RideChangeReturnTripOnly
                                // fall to default here too.
                                switch (operationMode)
                                {
                                    case eOperationMode.NomalApplication:
                                        //検索
                                        itemSection.IsShowRoza = true;
                                        // The plain Roza slot is separate from the office-seat
                                        // slot. A train that has both kinds of entry keeps two
                                        // independent marks, each merged only with its own earlier
                                        // value.
                                        itemSection.RozaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.RozaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.TicketlessAdvanceReservation:
                                        //新規予約
                                        itemSection.IsShowRoza = true;
                                        // GetSeatIconName returns empty when given true, so this
                                        // assignment also clears any mark an earlier entry left in
                                        // the plain Roza slot.
                                        itemSection.RozaSeatAvailabilityIcon = GetSeatIconName(itemFacility, true, itemSection.RozaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.Favorite:
                                        //当日検索
                                        itemSection.IsShowRoza = true;
                                        itemSection.RozaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.RozaSeatAvailabilityIcon);
                                        continue;
                                    // RideChange shows plain Roza under the same
                                    // ReservedInAdvanceFlg rule as NomalApplication.
                                    case eOperationMode.RideChange:
                                        //通常予約
                                        itemSection.IsShowRoza = true;
                                        itemSection.RozaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.RozaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.UsePoint:
                                        //ただれい化
                                        itemSection.IsShowRoza = true;
                                        itemSection.RozaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.RozaSeatAvailabilityIcon);
                                        continue;
                                    default:
                                        continue;
                                }
                        }
                    // Haza follows the Roza layout with two differences. Its 02 branch has no
                    // first-payment check, and RideChange shows the HazaTrainDesk variant.
                    // RideChangeReturnTripOnly still falls to default everywhere.
                    case eFacilityType.Haza:
                        if (itemFacility.NonSmokingEtc != EnumProccessor.EnumToString(eNonSmokingEtc.NonSmoke))
                        {
                            //禁煙以外の場合
                            continue;
                        }
                        switch (itemFacility.Incidental)
                        {
                            case "01":
                                continue;
                            case "02":
                                switch (operationMode)
                                {
                                    case eOperationMode.NomalApplication:
                                        //検索
                                        itemSection.IsShowHazaTrainDesk = true;
                                        itemSection.HazaSeatAvailabilityIconOfficeSeat = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.HazaSeatAvailabilityIconOfficeSeat);
                                        continue;
                                    case eOperationMode.TicketlessAdvanceReservation:
                                        //新規予約
                                        itemSection.IsShowHazaTrainDesk = true;
                                        // The true argument suppresses the availability mark for
                                        // TicketlessAdvanceReservation, as in the Roza branches.
                                        itemSection.HazaSeatAvailabilityIconOfficeSeat = GetSeatIconName(itemFacility, true, itemSection.HazaSeatAvailabilityIconOfficeSeat);
                                        continue;
                                    case eOperationMode.RideChange:
                                        //通常予約
                                        itemSection.IsShowHazaTrainDesk = true;
                                        itemSection.HazaSeatAvailabilityIconOfficeSeat = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.HazaSeatAvailabilityIconOfficeSeat);
                                        continue;
                                    case eOperationMode.Favorite:
                                        //当日検索
                                        itemSection.IsShowHazaTrainDesk = true;
                                        itemSection.HazaSeatAvailabilityIconOfficeSeat = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.HazaSeatAvailabilityIconOfficeSeat);
                                        continue;
                                    case eOperationMode.UsePoint:
                                        //ただれい化
                                        itemSection.IsShowHazaTrainDesk = true;
                                        itemSection.HazaSeatAvailabilityIconOfficeSeat = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.HazaSeatAvailabilityIconOfficeSeat);
                                        continue;
                                    default:
                                        continue;
                                }
                            // The plain and office-seat Haza entries fill separate flags and icon
                            // slots, so one train can show both with different marks.
                            default:
                                switch (operationMode)
                                {
                                    case eOperationMode.NomalApplication:
                                        //検索
                                        itemSection.IsShowHaza = true;
                                        itemSection.HazaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.HazaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.TicketlessAdvanceReservation:
                                        //新規予約
                                        itemSection.IsShowHaza = true;
                                        itemSection.HazaSeatAvailabilityIcon = GetSeatIconName(itemFacility, true, itemSection.HazaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.RideChange:
                                        //通常予約
                                        itemSection.IsShowHaza = true;
                                        itemSection.HazaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.HazaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.Favorite:
                                        //当日検索
                                        itemSection.IsShowHaza = true;
                                        itemSection.HazaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.HazaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.UsePoint:
                                        //ただれい化
                                        itemSection.IsShowHaza = true;
                                        itemSection.HazaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.HazaSeatAvailabilityIcon);
                                        continue;
                                    default:
                                        continue;
                                }
                        }
                    // GranClass, its no-refreshment variant and PremiumGreen all write to the
                    // same Aza fields. A train with more than one of these shows only the last
                    // one's title and icon, while the availability marks merge.
                    case eFacilityType.Aza:
                        if (itemFacility.NonSmokingEtc != EnumProccessor.EnumToString(eNonSmokingEtc.NonSmoke))
                        {
                            //禁煙以外の場合
                            continue;
                        }
                        // A GcType that matches none of the three listed values ends in the
                        // default continue. It is skipped without the handle message, unlike a
                        // facility type that has no case.
                        switch (EnumProccessor.GetEnumType<eGcType>(itemFacility.GcType))
                        {
                            // GranClass writes no AzaComment, so it neither sets nor clears the
                            // no-refreshment note.
                            case eGcType.GranClass:
                                switch (operationMode)
                                {
                                    case eOperationMode.NomalApplication:
                                        //検索
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        itemSection.AzaIcon = "granclass.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.TicketlessAdvanceReservation:
                                        //新規予約
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        itemSection.AzaIcon = "granclass.png";
                                        // With true passed, this assignment also empties the
                                        // shared Aza slot. Any mark left there by an earlier
                                        // GranClass, GranClassSeat or PremiumGreen entry is lost.
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, true, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.RideChange:
                                        //通常予約
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        itemSection.AzaIcon = "granclass.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.Favorite:
                                        //当日検索
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        itemSection.AzaIcon = "granclass.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.UsePoint:
                                        //ただれい化
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        itemSection.AzaIcon = "granclass.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    default:
                                        continue;
                                }
                            // In this method GranClassSeat differs from GranClass in one way: it
                            // also sets AzaComment. It uses the same title, icon file and slot.
                            case eGcType.GranClassSeat:
                                //飲料以食物なしの場合
                                switch (operationMode)
                                {
                                    case eOperationMode.NomalApplication:
                                        //検索
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        // AzaComment is set here only, and no branch clears it. A
                                        // comment from an earlier entry stays when a later plain
                                        // GranClass or PremiumGreen entry overwrites the title.
                                        itemSection.AzaComment = "飲料・軽食なし";
                                        itemSection.AzaIcon = "granclass.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.TicketlessAdvanceReservation:
                                        //新規予約
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        itemSection.AzaComment = "飲料・軽食なし";
                                        itemSection.AzaIcon = "granclass.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, true, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.RideChange:
                                        //通常予約
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        itemSection.AzaComment = "飲料・軽食なし";
                                        itemSection.AzaIcon = "granclass.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.Favorite:
                                        //当日検索
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        itemSection.AzaComment = "飲料・軽食なし";
                                        itemSection.AzaIcon = "granclass.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.UsePoint:
                                        //ただれい化
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "グランクラス";
                                        itemSection.AzaComment = "飲料・軽食なし";
                                        itemSection.AzaIcon = "granclass.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    default:
                                        continue;
                                }
                            //プレミアムグリーンの場合
                            case eGcType.PremiumGreen:
                                // PremiumGreen uses its own title and icon file but writes the
                                // same Aza fields and flag, under the same mode rules as
                                // GranClass.
                                switch (operationMode)
                                {
                                    case eOperationMode.NomalApplication:
                                        //検索
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "プレミアムグリーン";
                                        itemSection.AzaIcon = "ts_resulttrainseatspec_pgreen_icon.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.TicketlessAdvanceReservation:
                                        //新規予約
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "プレミアムグリーン";
                                        itemSection.AzaIcon = "ts_resulttrainseatspec_pgreen_icon.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, true, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.RideChange:
                                        //通常予約
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "プレミアムグリーン";
                                        itemSection.AzaIcon = "ts_resulttrainseatspec_pgreen_icon.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.Favorite:
                                        //当日検索
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "プレミアムグリーン";
                                        itemSection.AzaIcon = "ts_resulttrainseatspec_pgreen_icon.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    case eOperationMode.UsePoint:
                                        //ただれい化
                                        itemSection.IsShowAza = true;
                                        itemSection.AzaTitle = "プレミアムグリーン";
                                        itemSection.AzaIcon = "ts_resulttrainseatspec_pgreen_icon.png";
                                        itemSection.AzaSeatAvailabilityIcon = GetSeatIconName(itemFacility, itemPath.ReservedInAdvanceFlg, itemSection.AzaSeatAvailabilityIcon);
                                        continue;
                                    default:
                                        continue;
                                }
                            default:
                                continue;
                        }

                    case eFacilityType.FreeSeat:
                        // This is the same first-payment check as the Roza office-seat branch. A
                        // payment flagged ShinkansenUpgrade or ShinkansenFreeUse hides unreserved
                        // seating.
                        if (
                                    dtaNadtil?.Payments != null
                                        &&

                        dtaNadtil?.Payments.Length > 0
                            &&

                            (dtaNadtil.Payments[0].PriyoFlg == EnumProccessor.EnumToString(UsePointsFlag.ShinkansenUpgrade)
                        || dtaNadtil.Payments[0].PriyoFlg == EnumProccessor.EnumToString(UsePointsFlag.ShinkansenFreeUse)))
                        {
                            continue;
                        }
                        // Only NomalApplication, Favorite and UsePoint show unreserved seating.
                        // Its mark is computed here directly, not through GetSeatIconName, and
                        // SeatsVctType is not read.
                        switch (operationMode)
                        {
                            case eOperationMode.NomalApplication:
                                //検索
                                itemSection.IsShowUnreservedSeat = true;
                                // The result depends only on the reception category and the path
                                // flag, never on the entry. Example: under Night reception the
                                // result is false and the icon is empty, even when
                                // ReservedInAdvanceFlg is false. Under any other category with the
                                // flag false, the result is true and the icon is japanese_ARI.png.
                                itemSection.IsShowExistsFreeSeet = _receptionCategory != eReceptionCategory.Night && !itemPath.ReservedInAdvanceFlg;

                                // The icon uses the same condition as the flag above, so it is set
                                // exactly when IsShowExistsFreeSeet is true. Both values are
                                // assigned outright and do not depend on the entry, so each
                                // FreeSeat entry writes the same values.
                                itemSection.UnreservedSeatIcon = (_receptionCategory != eReceptionCategory.Night && !itemPath.ReservedInAdvanceFlg) ? "japanese_ARI.png" : string.Empty;
                                continue;
                            case eOperationMode.Favorite:
                                //当日検索
                                itemSection.IsShowUnreservedSeat = true;
                                itemSection.IsShowExistsFreeSeet = _receptionCategory != eReceptionCategory.Night && !itemPath.ReservedInAdvanceFlg;

                                itemSection.UnreservedSeatIcon = (_receptionCategory != eReceptionCategory.Night && !itemPath.ReservedInAdvanceFlg) ? "japanese_ARI.png" : string.Empty;
                                continue;
                            case eOperationMode.UsePoint:
                                itemSection.IsShowUnreservedSeat = true;
                                itemSection.IsShowExistsFreeSeet = _receptionCategory != eReceptionCategory.Night && !itemPath.ReservedInAdvanceFlg;

                                itemSection.UnreservedSeatIcon = (_receptionCategory != eReceptionCategory.Night && !itemPath.ReservedInAdvanceFlg) ? "japanese_ARI.png" : string.Empty;
                                continue;
                            // TicketlessAdvanceReservation and RideChange reach here, so unreserved seating is
                            // never shown in those modes.
                            default:
                                continue;
                        }
                }
                // Only an unmatched facility type reaches this point. The loop does not break
                // here, so each later unmatched entry repeats the same three assignments.
                itemPath.IsDisActiveBtnTicket = true;
                // The message text is looked up by the key 018097 in the CommentSetting store. The
                // early-reservation method uses the same key.
                itemPath.HandleMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018097");
                // Once this is true, any later call of either method on this path skips its loop,
                // because each method checks this flag first.
                itemPath.IsVisiableHandleMessageButton = true;
            }
        }
    }

    /// <summary>
    /// 列車の設備状態を設定
    /// </summary>
    /// <param name="screenData">画面データ</param>
    /// <param name="itemPath">経路集計情報</param>
    /// <param name="itemSection">区間情報</param>
	private void SettingEquipmentTypeEarlyReservation(DtaScrStt screenData, RouteInformationDetailAreaViewEntity itemPath, TrainInformationAreViewEntity itemSection, FacilityInfoArray[] facilityInfoArrays)
	{
		var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
		eOperationMode operationMode = EnumProccessor.GetEnumType<eOperationMode>(screenData.OperationMode);
		//列車込み情報グリッド議作成ありか

		if (!itemPath.IsVisiableHandleMessageButton
		&& facilityInfoArrays is not null)
		{
			// Unlike SettingEquipmentType, this method has no HonorTrain check. Entries come from
			// the facilityInfoArrays argument, not from itemSection. The fields SetsubiSbt,
			// Kinkitu, KosituFutai and GranClasssKbt are read where the other method reads
			// FacilityType, NonSmokingEtc, Incidental and GcType.
			foreach (var itemFacility in facilityInfoArrays)
			{
				switch (EnumProccessor.GetEnumType<eFacilityType>(itemFacility.SetsubiSbt))
				{
					// Only the plain Roza seat can be shown here. KosituFutai codes 01 and 02 are
					// both skipped, so this method never sets a TrainDesk flag or an OfficeSeat
					// icon slot.
					case eFacilityType.Roza:

						// The smoking filter runs before the mode check. A smoking entry is
						// skipped even in the two modes that are shown, and because it is inside a
						// listed case it never reaches the handle-message lines.
						if (itemFacility.Kinkitu != EnumProccessor.EnumToString(eNonSmokingEtc.NonSmoke))
						{
							//禁煙以外の場合
							continue;
						}
						switch (itemFacility.KosituFutai)
						{
							case "01":
								continue;
							case "02":
								continue;
							default:
								// Only NomalApplication and Favorite show anything in this
								// method. Every other mode leaves the section's flags unchanged.
								if (operationMode != eOperationMode.NomalApplication && operationMode != eOperationMode.Favorite)
								{
									//当日検索と前日検索以外はスキップ
									continue;
								}
								itemSection.IsShowRoza = true;
								// As with GetSeatIconName, the slot's current icon is passed in
								// and the returned value replaces the slot. No path flag such as
								// ReservedInAdvanceFlg is passed in this method.
								itemSection.RozaSeatAvailabilityIcon = GetSeatIconNameEarlyReservation(itemFacility, itemSection.RozaSeatAvailabilityIcon);
								continue;
						}
					// Haza mirrors Roza here: 01 and 02 are skipped, and only the plain Haza flag
					// and icon slot are set.
					case eFacilityType.Haza:
						if (itemFacility.Kinkitu != EnumProccessor.EnumToString(eNonSmokingEtc.NonSmoke))
						{
							//禁煙以外の場合
							continue;
						}
						switch (itemFacility.KosituFutai)
						{
							case "01":
								continue;
							case "02":
								continue;
							default:
								if (operationMode != eOperationMode.NomalApplication && operationMode != eOperationMode.Favorite)
								{
									//当日検索と前日検索以外はスキップ
									continue;
								}
								itemSection.IsShowHaza = true;
								itemSection.HazaSeatAvailabilityIcon = GetSeatIconNameEarlyReservation(itemFacility, itemSection.HazaSeatAvailabilityIcon);
								continue;
						}
					case eFacilityType.Aza:
						if (itemFacility.Kinkitu != EnumProccessor.EnumToString(eNonSmokingEtc.NonSmoke))
						{
							//禁煙以外の場合
							continue;
						}
						// GranClasssKbt selects among the same three Aza variants that GcType
						// selects in SettingEquipmentType. An unlisted value is skipped without
						// the handle message.
						switch (EnumProccessor.GetEnumType<eGcType>(itemFacility.GranClasssKbt))
						{
							case eGcType.GranClass:
								// Each Aza variant repeats the two-mode gate. Every other mode
								// skips before IsShowAza or the shared Aza title, icon or comment
								// is touched.
								if (operationMode != eOperationMode.NomalApplication && operationMode != eOperationMode.Favorite)
								{
									//当日検索と前日検索以外はスキップ
									continue;
								}
								itemSection.IsShowAza = true;
								itemSection.AzaTitle = "グランクラス";
								itemSection.AzaIcon = "granclass.png";
								itemSection.AzaSeatAvailabilityIcon = GetSeatIconNameEarlyReservation(itemFacility, itemSection.AzaSeatAvailabilityIcon);
								continue;
							case eGcType.GranClassSeat:
								if (operationMode != eOperationMode.NomalApplication && operationMode != eOperationMode.Favorite)
								{
									//当日検索と前日検索以外はスキップ
									continue;
								}
								itemSection.IsShowAza = true;
								itemSection.AzaTitle = "グランクラス";
								itemSection.AzaComment = "飲料・軽食なし";
								itemSection.AzaIcon = "granclass.png";
								itemSection.AzaSeatAvailabilityIcon = GetSeatIconNameEarlyReservation(itemFacility, itemSection.AzaSeatAvailabilityIcon);
								continue;
							case eGcType.PremiumGreen:
								if (operationMode != eOperationMode.NomalApplication && operationMode != eOperationMode.Favorite)
								{
									//当日検索と前日検索以外はスキップ
									continue;
								}
								itemSection.IsShowAza = true;
								itemSection.AzaTitle = "プレミアムグリーン";
								itemSection.AzaIcon = "ts_resulttrainseatspec_pgreen_icon.png";
								itemSection.AzaSeatAvailabilityIcon = GetSeatIconNameEarlyReservation(itemFacility, itemSection.AzaSeatAvailabilityIcon);
								continue;
							default:
								continue;
						}
				}
				// As in the regular-train method, every case above ends in continue. So only a
				// facility type outside Roza, Haza and GranClass reaches here. FreeSeat has no
				// case in this method, so a FreeSeat entry also disables the button and shows
				// comment 018097.
				itemPath.IsDisActiveBtnTicket = true;
				// The key and effect are the same as in SettingEquipmentType, and the loop again
				// continues to the next entry afterwards.
				itemPath.HandleMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018097");
				itemPath.IsVisiableHandleMessageButton = true;
			}
		}
	}

    /// <summary>
    /// アイコン取得
    /// </summary>
    /// <param name="itemFacility">設備情報</param>
    /// <param name="isNotShow">非表示フラグ</param>
    /// <param name="currentIcon">現在のアイコン</param>
    /// <returns></returns>
	private string GetSeatIconName(PHRsltFacility itemFacility, bool isNotShow, string currentIcon)
	{
		// Callers pass true for TicketlessAdvanceReservation, so new reservations never get an availability mark.
		// Night reception blanks the mark for every mode.
		if (isNotShow || _receptionCategory == eReceptionCategory.Night)
        {
            // 予約を先に行ったかどうかフラグが立っているか、深夜受給の場合は空を返す
            return string.Empty;
        }

        // Several facilities can share one icon slot, so the result merges with currentIcon by
        // rank: green above yellow_triangle above drunk. A better mark already in place is kept.
        // Example: facilities OnlyAFewLeft then NoVacant give yellow_triangle. NoVacant then
        // OnlyAFewLeft also give yellow_triangle.
        switch (EnumProccessor.GetEnumType<eSeatsVctType>(itemFacility.SeatsVctType))
        {
            // 空席あり
            case eSeatsVctType.AvailableSeats:
                // AvailableSeats is the top rank, so it replaces any icon without checking currentIcon.
                return "cycle_green.png";
            // 空席僅少
            case eSeatsVctType.OnlyAFewLeft:
                // OnlyAFewLeft replaces an empty slot or a drunk mark, but never a green one.
                if (string.IsNullOrEmpty(currentIcon))
                {
                    // Empty slot: OnlyAFewLeft becomes the starting mark.
                    return "yellow_triangle.png";
                }
                else if (currentIcon == "cycle_green.png")
                {
                    // A green mark from an earlier entry wins. Example: AvailableSeats and then
                    // OnlyAFewLeft leaves cycle_green.png.
                    return currentIcon;
                }
                else
                {
                    // Any other non-empty value, drunk.png or an unexpected string, is replaced by
                    // yellow_triangle.png.
                    return "yellow_triangle.png";
                }
            // 空席なし
            case eSeatsVctType.NoVacant:
                // NoVacant fills only an empty slot. It keeps green or yellow_triangle, and
                // any other non-empty value is turned into drunk.
                if (string.IsNullOrEmpty(currentIcon))
                {
                    // Empty slot: NoVacant becomes the starting mark.
                    return "drunk.png";
                }
                else if (currentIcon == "cycle_green.png" || currentIcon == "yellow_triangle.png")
                {
                    // Example: OnlyAFewLeft and then NoVacant keeps yellow_triangle.png.
                    return currentIcon;
                }
                else
                {
                    return "drunk.png";
                }

            // 販売対象外, その他
            case eSeatsVctType.NotSet:
                // NotSet returns empty without looking at currentIcon. A mark set by an
                // earlier facility in the same slot is therefore cleared when this facility comes
                // later.
                return string.Empty;
            // A SeatsVctType that matches none of the listed values also returns empty, so it
            // clears the slot just as NotSet does. The order of entries therefore matters:
            // AvailableSeats followed by NotSet leaves an empty slot, while NotSet followed by
            // AvailableSeats gives cycle_green.png.
            default:
                return string.Empty;
        }
    }
}
