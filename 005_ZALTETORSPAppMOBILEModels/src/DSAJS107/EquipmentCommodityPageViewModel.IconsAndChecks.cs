/*
 * Helpers for the equipment and commodity selection view model, working on the shared
 * localDataStore and on the frame and section objects shown on the page. They reset the temporary
 * search and result records, switch a frame's seat-availability icon file name between its active
 * and inactive form, choose which bottom button is visible, and run the checks that decide
 * night-reception errors, point use, the next screen id and whether each applicable section has a
 * selection. Most of them read OperationMode, ReservationKbn or RoundTripKbn from the DtaScrStt
 * record, so those values must be set before any of these methods is called. CheckSelectedFacility
 * signals a missing selection by throwing rather than by returning a value.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    /// Puts a fresh instance in place of each of the six condition, result and item records every
    /// time. The four Shinkansen records are replaced only when their inner payload (Fobtlt,
    /// Fobitm, Frttlt, Frtitm) is non-null, so a record that is already empty is left as it is.
    /// </summary>
    private void DataStoreClear()
    {
        //一時記録_空席照会条件
        localDataStore.SetDataStore(new DtaPHCond());
        //一時記録_空席照会結果
        localDataStore.SetDataStore(new DtaPHRslt());
        //一時記録_TR予備枠解除可能リスト
        localDataStore.SetDataStore(new DtaTRList());
        //一時記録_編成明細
        localDataStore.SetDataStore(new DtaItems());
        //一時記録_片道条件
        localDataStore.SetDataStore(new DtaOBCond());
        //一時記録_往復条件
        localDataStore.SetDataStore(new DtaRTCond());
        //一時記録_新幹線片道時刻ダイヤ検索結果対象特急
        if (localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt != null)
        {
            // Replacing the record, rather than clearing its field, leaves a new default instance
            // for later GetDataStore calls.
            localDataStore.SetDataStore(new DtaFOBTlt());
        }
        //一時記録_新幹線片道個別特急指定空席照会結果
        if (localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null)
        {
            localDataStore.SetDataStore(new DtaFOBItm());
        }
        //一時記録_新幹線往復特急検索結果対象特急
        if (localDataStore.GetDataStore<DtaFRTTlt>().Frttlt != null)
        {
            localDataStore.SetDataStore(new DtaFRTTlt());
        }
        //一時記録_新幹線往復個別特急指定空席照会結果
        if (localDataStore.GetDataStore<DtaFRTItm>().Frtitm != null)
        {
            localDataStore.SetDataStore(new DtaFRTItm());
        }
    }
    /// <summary>
    /// Maps each of the four active icon names to its inactive form and leaves any other value,
    /// including an unknown name or null, unchanged. For example, "yellow_triangle.png" becomes
    /// "inactive_triangle.png". Only the icon changes; IsSelected, WakuIsEnabled and the background
    /// stay as they are.
    /// </summary>
    private void GetSelectedIcon(RouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
    {
        // 状態の取得
        var status = wakuInfo.SeatsVctIcon;
        // The switch compares exact file-name strings, so a name that differs in case or path
        // falls through with no change.
        switch (status)
        {
            // 選択待ち（指定席なし）はインアクティブ状態の画像に変更する
            case "cycle_green.png":
                wakuInfo.SeatsVctIcon = "inactive_circle.png";
                break;

            // 選択待ち（指定席あり）はインアクティブ状態の画像に変更する
            case "yellow_triangle.png":
                wakuInfo.SeatsVctIcon = "inactive_triangle.png";
                break;

            // 選択待ち（指定席なし・あり）はインアクティブ状態の画像に変更する
            case "japanese_ari_green.png":
                wakuInfo.SeatsVctIcon = "inactive_japanese_ari.png";
                break;

            // ジャポニカ選択待ち（指定席あり）はインアクティブ状態の画像に変更する
            case "japanese_choice_green.png":
                wakuInfo.SeatsVctIcon = "inactive_japanese_choice.png";
                break;
        }
    }
    /// <summary>
    /// Inverse of GetSelectedIcon for the same four pairs. Running GetSelectedIcon and then this
    /// method gives back the starting name, e.g. "cycle_green.png" to "inactive_circle.png" and
    /// back to "cycle_green.png".
    /// </summary>
    private void GetNotSelectIcon(RouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
    {
        // 状態の取得
        var status = wakuInfo.SeatsVctIcon;
        switch (status)
        {
            // 選択待ち（指定席なし）はアクティブ状態の画像に戻す
            case "inactive_circle.png":
                wakuInfo.SeatsVctIcon = "cycle_green.png";
                break;

            // 選択待ち（指定席あり）はアクティブ状態の画像に戻す
            case "inactive_triangle.png":
                wakuInfo.SeatsVctIcon = "yellow_triangle.png";
                break;

            // 選択待ち（指定席なし・あり）の非選択状態（グレー）の場合は、「○」に変更する
            case "inactive_japanese_ari.png":
                wakuInfo.SeatsVctIcon = "japanese_ari_green.png";
                break;

            // ジャポニカ選択待ち（指定席あり）はアクティブ状態の画像に変更する
            case "inactive_japanese_choice.png":
                wakuInfo.SeatsVctIcon = "japanese_choice_green.png";
                break;
        }
    }
    /// <summary>
    /// Uses the same icon mapping as GetSelectedIcon, then also disables the frame, clears its
    /// selection and paints it gray. The three state changes after the switch run whatever the icon
    /// was, so a frame with an unmapped icon is still disabled.
    /// </summary>
    private void InactiveIcon(RouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
    {
        // 状態のインアクティブお操作を設定する
        switch (wakuInfo.SeatsVctIcon)
        {
            // 選択待ち（指定席なし）はインアクティブ状態の画像に変更する
            case "cycle_green.png":
                wakuInfo.SeatsVctIcon = "inactive_circle.png";
                break;

            // 選択待ち（指定席あり）はインアクティブ状態の画像に変更する
            case "yellow_triangle.png":
                wakuInfo.SeatsVctIcon = "inactive_triangle.png";
                break;

            // 選択待ち（指定席なし・あり）はインアクティブ状態の画像に変更する
            case "japanese_ari_green.png":
                wakuInfo.SeatsVctIcon = "inactive_japanese_ari.png";
                break;

            // ジャポニカ選択待ち（指定席あり）はインアクティブ状態の画像に変更する
            case "japanese_choice_green.png":
                wakuInfo.SeatsVctIcon = "inactive_japanese_choice.png";
                break;
        }
        wakuInfo.WakuIsEnabled = false;
        wakuInfo.IsSelected = false;
        // The lookup reads the application-wide resource dictionary, so Application.Current must
        // be set and "colorCustomGray" must hold a Color for the cast to succeed.
        wakuInfo.BackgroudColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGray"];
    }

    /// <summary>
    /// Leaves exactly one of the three bottom buttons visible. When enable is false, only the
    /// disabled button is shown. When enable is true, the disabled button is hidden and
    /// RoundTripKbn chooses between the seat-selection button and the return-train button.
    /// </summary>
    private void EnableBottomButton(EquipmentCommodityPageEntity entity, bool enable)
    {
        if (enable == false)
        {
            // The disabled button's label follows the same rule as the enabled case: the
            // return-train text when RoundTripKbn is 循環, otherwise the next-seat-selection text.
            entity.BtnDisableSeatSelectionText = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.循環) ? OPE_LOG_RETURN_TRAIN_SELECTION_STRING : OPE_LOG_NEXT_SEAT_SELECTION_STRING;
            entity.IsVisiableBtnDisableSeatSelection = true;
            entity.IsVisiableBtnSeatSelection = false;
            entity.IsVisiableBtnReturnTrainSelection = false;
        }
        else/*指定席遷移*/
        {
            // With 循環 the enabled button leads to return-train selection instead of seat
            // selection.
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.循環))
            {
                entity.IsVisiableBtnSeatSelection = false;
                entity.IsVisiableBtnReturnTrainSelection = true;
            }
            else
            {
                entity.IsVisiableBtnSeatSelection = true;
                entity.IsVisiableBtnReturnTrainSelection = false;
            }
            entity.IsVisiableBtnDisableSeatSelection = false;
        }

    }

    /// <summary>
    /// Walks the tickets in order and returns OtokyuSyoKbn from the first facility whose
    /// RyoKiwariKbn equals the Otokyu category string. Tickets with null ExFacilities are skipped.
    /// If ExTickets is null or no facility matches, the result is an empty string.
    /// </summary>
    private string SearchOtokyu(DtaItems dtaItems)
    {
        if (dtaItems.ExTickets == null)
        {
            return string.Empty;
        }

        foreach (var exTicket in dtaItems.ExTickets)
        {
            if (exTicket.ExFacilities != null)
            {
                ItemsExFacility? otokyuFacility = exTicket.ExFacilities.Where(x => x.RyoKiwariKbn == EnumProccessor.EnumToString(Category.Otokyu)).FirstOrDefault();
                if (otokyuFacility != null)
                {
                    // Returned as stored, so the caller receives whatever value the matching
                    // facility holds, even when later tickets also match.
                    return otokyuFacility.OtokyuSyoKbn;
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns true after raising an error event, and false when screen processing may go on.
    /// Inside the night window from CheckNightAvailableTime, an operation mode in
    /// errorNightReceptionList, or kbn 定期 or 夜間指定変更, raises ERROR_NIGHT_RECEPTION, while 申込み raises
    /// ERROR_NIGHT_RECEPTION2. Outside the window, only 申込みクレジット決済 raises ERROR_NIGHT_RECEPTION2.
    /// </summary>
    private bool JudgeNightReception()
    {
        if (Functions.CheckNightAvailableTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, localDataStore.GetDataStore<Common.DataStore.Setting.AppSetting.AppSettings>()))
        {
            //夜間・早朝窓口系の処理
            if (errorNightReceptionList.Contains(localDataStore.GetDataStore<DtaScrStt>().OperationMode) ||
                localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.定期))
            {
                // 画面遷移してメッセージ表示する
                ViewModelSelfEvent(ERROR_NIGHT_RECEPTION);
                // The order of tests matters: an operation mode in the list wins over any
                // ReservationKbn, so such a case always raises the first error.
                return true;
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.夜間指定変更))
            {//夜間指定変更
                ViewModelSelfEvent(ERROR_NIGHT_RECEPTION);
                return true;
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.申込み))
            {//申込み
                ViewModelSelfEvent(ERROR_NIGHT_RECEPTION2);
                return true;
            }
        }
        else if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.申込みクレジット決済))
        {//申込みクレジット決済
            // This branch runs only when the time check is false, so 申込みクレジット決済 inside the night
            // window reaches return false.
            ViewModelSelfEvent(ERROR_NIGHT_RECEPTION2);
            return true;
        }

        return false;
    }
    /// <summary>
    /// Only the first payment is examined. A null or empty Payments list gives false, and otherwise
    /// the result is true only when its PriyoFlg is exactly "2" or "3".
    /// </summary>
    private bool JudgeUseFreePoint()
    {
        var nadtil = localDataStore.GetDataStore<DtaNadtil>();

        return nadtil.Payments != null && nadtil.Payments.Count() != 0 && (nadtil.Payments[0].PriyoFlg == "2" || nadtil.Payments[0].PriyoFlg == "3");
    }

    /// <summary>
    /// Runs only in the 区間割 and 区間割りワープ modes. It calls SetReservedKnskstbsbt when every applicable
    /// train section has StrainDtKknJsHnkFlg set and the first reserved section spans two route
    /// numbers.
    /// </summary>
    private void CheckAllReservedThreeLatchRoute()
    {
        if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == EnumProccessor.EnumToString(eOperationMode.区間割)
            || localDataStore.GetDataStore<DtaScrStt>().OperationMode == EnumProccessor.EnumToString(eOperationMode.区間割りワープ))
        {
            // 申込み済み
            if (localDataStore.GetDataStore<DtaNadtil>().Reservations.Any(x => x.KippuQr == true))
            {
                // If any reservation already has KippuQr set, nothing is changed.
                return;
            }

            // With 乗車券再予約 the round-trip result and the 復路 reservation are used; otherwise the
            // one-way result and the 往路 reservation. Both branches index Paths[0], so the chosen
            // result must hold at least one path.
            var searchResult = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.乗車券再予約)
                ? localDataStore.GetDataStore<DtaRTRslt>().Rtrslt.Paths[0].Sections
                : localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths[0].Sections;
            // FirstOrDefault may give null when no reservation has the wanted OfukuKbn, and
            // .Sections is then read from it, so a matching reservation is expected here.
            var reservation = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.乗車券再予約)
                ? localDataStore.GetDataStore<DtaNadtil>().Reservations?.FirstOrDefault(x => x.OfukuKbn == EnumProccessor.EnumToString(eRoundTripType.復路)).Sections
                : localDataStore.GetDataStore<DtaNadtil>().Reservations?.FirstOrDefault(x => x.OfukuKbn == EnumProccessor.EnumToString(eRoundTripType.往路)).Sections;

            //全予約取得した かつ 2区間 場合指定席選択画面のFixedFlagを権利確定に設定する
            if (searchResult.Where(x => x.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.該当))
                    .All(x => x.StrainDtKknJsHnkFlg) && reservation.First().RosenNoE - reservation.First().RosenNoS == 2)
            {
                // Example: RosenNoS 3 and RosenNoE 5 give 5 - 3 = 2, which passes. If no section
                // is flagged 該当, All over the empty set is true and only the route span decides.
                SetReservedKnskstbsbt(reservation);
            }
        }
    }
    /// <summary>
    /// Only OperationMode "2" can give true. The result comes from
    /// Functions.IsOverOneMonthAftersSevenDaysIncludesCalendarSelectionDete, applied to the
    /// selected ride date and the first outbound path's DateTimeOfUse. Every other mode returns
    /// false.
    /// </summary>
    private bool IsShowNomalProductOnly()
    {
        if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "2")
        {
            //回数券が発売日から一か月以内点線で囲う
            var outboundDate = localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths.First().DateTimeOfUse;
            var isOverOneMonth = Functions.IsOverOneMonthAftersSevenDaysIncludesCalendarSelectionDete(localDataStore, localDataStore.GetDataStore<DtaScrStt>().SelectRideDate, outboundDate);
            return isOverOneMonth;
        }
        return false;
    }
    /// <summary>
    /// Returns the next screen id: "DSAJS172" only when OperationMode and ReservationKbn are both
    /// "1" and either QR check on the route list is true, otherwise "DSAJS112".
    /// </summary>
    private string JudgeScreenTransition()
    {
        //【処理内容】画面起動時処理
        //①【添付ファイル一覧】-DSAJS107.-D-の処理を実行する
        //画面起動時処理の表示内容でのみ判定組み込む。それ以外は影響しない
        if ((localDataStore.GetDataStore<DtaScrStt>().OperationMode == "1"
                && localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "1"))
        {
            var routes = localDataStore.GetDataStore<DtaRSRute>().RouteInfos;
            //①QR券面印刷ありが片方でもある
            //②QR券面なしチケットレスは無しだか、エラーが片方でもある
            if (SubFunction.IsExistQRTicket(routes) || SubFunction.IsExistQRTicketSearchInTicket(routes))
            {
                return "DSAJS172";
            }
        }

        return "DSAJS112";
    }
    // 全ての枠が選択していない場合、画面遷移にエラーメッセージを発生させる
    private void CheckSelectedFacility()
    {
        // Keeps only the sections flagged 該当 and pairs each with its position among them. Each
        // kept section must have at least one selected frame, or an exception is thrown.
        var sections = EntScreenData.RouteInformationAreaInfo
                .Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.該当))
                .Select((sectionItem, sectionIndex) => new { sectionItem, sectionIndex });

        // No applicable sections means there is nothing to check, so the method returns without
        // error.
        if (sections is null || sections.Count() <= 0)
        {
            return;
        }

        // Sections with LatchFlag false are checked frame by frame. The other sections are checked
        // through each facility's single WakuForHorizontal, and an exception is thrown only when
        // every facility is null, has no horizontal frame, or has it unselected.
        foreach (var section in sections)
        {
            //横枠制御フラグ = false（見切れ）
            if (section.sectionItem.LatchFlag == false)
            {
                // Set by the first selected frame found; each later facility group is searched
                // only while this stays false.
                var isFacilitySelected = false;

                // ハザA
                for (int i = 1; i <= 7; i++)
                {
                    // A null facility ends its loop at once, and the search moves on to the next
                    // group.
                    if (section.sectionItem.HazaFacility == null)
                        break;

                    // Reads the property WakuN through reflection, e.g. i = 3 reads Waku3. A
                    // missing property or a value of another type gives null, and that slot is
                    // skipped.
                    var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo)?.GetProperty($"Waku{i}")?.GetValue(section.sectionItem.HazaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                    if (wakuInfo != null)
                    {
                        if (wakuInfo.IsSelected)
                        {
                            isFacilitySelected = true;
                            break;
                        }
                    }
                }

                // ハザB
                if (isFacilitySelected == false)
                {
                    // Same seven-slot scan for ハザB; the groups are searched in the fixed order
                    // ハザA, ハザB, ロザA, ロザB, アザ, フリー.
                    for (int i = 1; i <= 7; i++)
                    {
                        if (section.sectionItem.HazaTrainDeskFacility == null)
                            break;

                        var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo)?.GetProperty($"Waku{i}")?.GetValue(section.sectionItem.HazaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wakuInfo != null)
                        {
                            if (wakuInfo.IsSelected)
                            {
                                isFacilitySelected = true;
                                break;
                            }
                        }
                    }

                    // ロザA
                    if (isFacilitySelected == false)
                    {
                        // Reached only when neither ハザ group has a selected frame.
                        for (int i = 1; i <= 7; i++)
                        {
                            if (section.sectionItem.RozaFacility == null)
                                break;

                            var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo)?.GetProperty($"Waku{i}")?.GetValue(section.sectionItem.RozaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            if (wakuInfo != null)
                            {
                                if (wakuInfo.IsSelected)
                                {
                                    isFacilitySelected = true;
                                    break;
                                }
                            }
                        }

                        // ロザB
                        if (isFacilitySelected == false)
                        {
                            // Reached only when no earlier group has a selected frame.
                            for (int i = 1; i <= 7; i++)
                            {
                                if (section.sectionItem.RozaTrainDeskFacility == null)
                                    break;

                                var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo)?.GetProperty($"Waku{i}")?.GetValue(section.sectionItem.RozaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                if (wakuInfo != null)
                                {
                                    if (wakuInfo.IsSelected)
                                    {
                                        isFacilitySelected = true;
                                        break;
                                    }
                                }
                            }

                            // アザ
                            if (isFacilitySelected == false)
                            {
                                // The アザ scan follows the same null and reflection rules as the
                                // groups above.
                                for (int i = 1; i <= 7; i++)
                                {
                                    if (section.sectionItem.AzaFacility == null)
                                        break;

                                    var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo)?.GetProperty($"Waku{i}")?.GetValue(section.sectionItem.AzaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                    if (wakuInfo != null)
                                    {
                                        if (wakuInfo.IsSelected)
                                        {
                                            isFacilitySelected = true;
                                            break;
                                        }
                                    }
                                }

                                // フリー
                                if (isFacilitySelected == false)
                                {
                                    // フリー is the last group searched; if it also finds nothing,
                                    // the check below throws.
                                    for (int i = 1; i <= 7; i++)
                                    {
                                        if (section.sectionItem.FreeFacility == null)
                                            break;

                                        var wakuInfo = typeof(RouteInformationAreaEntity.FacilityInfo)?.GetProperty($"Waku{i}")?.GetValue(section.sectionItem.FreeFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                        if (wakuInfo != null)
                                        {
                                            if (wakuInfo.IsSelected)
                                            {
                                                isFacilitySelected = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Reached only after all six groups found no selected frame, so
                                // the exception stops processing for the whole page rather than
                                // for this one section.
                                if (!isFacilitySelected)
                                {
                                    //[エラーログ]横枠制御フラグ = false および 選択済み設備がない
                                    throw new Exception($"section SelectFacility Non! LatchFlag = false");
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // ハザA
                if (section.sectionItem.HazaFacility == null || section.sectionItem.HazaFacility.WakuForHorizontal == null || !section.sectionItem.HazaFacility.WakuForHorizontal.IsSelected)
                {
                    // ハザB
                    if (section.sectionItem.HazaTrainDeskFacility == null || section.sectionItem.HazaTrainDeskFacility.WakuForHorizontal == null || !section.sectionItem.HazaTrainDeskFacility.WakuForHorizontal.IsSelected)
                    {
                        // ロザA
                        if (section.sectionItem.RozaFacility == null || section.sectionItem.RozaFacility.WakuForHorizontal == null || !section.sectionItem.RozaFacility.WakuForHorizontal.IsSelected)
                        {
                            // ロザB
                            if (section.sectionItem.RozaTrainDeskFacility == null || section.sectionItem.RozaTrainDeskFacility.WakuForHorizontal == null || !section.sectionItem.RozaTrainDeskFacility.WakuForHorizontal.IsSelected)
                            {
                                // アザ
                                if (section.sectionItem.AzaFacility == null || section.sectionItem.AzaFacility.WakuForHorizontal == null || !section.sectionItem.AzaFacility.WakuForHorizontal.IsSelected)
                                {
                                    // フリー
                                    if (section.sectionItem.FreeFacility == null || section.sectionItem.FreeFacility.WakuForHorizontal == null || !section.sectionItem.FreeFacility.WakuForHorizontal.IsSelected)
                                    {
                                        // [エラーログ]横枠制御フラグ = true および 選択済み設備がない
                                        throw new Exception($"section SelectFacility Non! LatchFlag = true");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
