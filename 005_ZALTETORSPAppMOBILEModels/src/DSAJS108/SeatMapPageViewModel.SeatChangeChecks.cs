/*
 * Decides how the seat map screen behaves for the current reservation section, reading all of its
 * inputs from the shared localDataStore: screen state DtaScrStt, reservation detail DtaNadtil,
 * path results DtaOBRslt and DtaRTRslt, and seat map data DtaSTMap. JudgeNadtilSectionPosition
 * labels the current section as the only, first, last or a middle one among the sections whose
 * Facility qualifies. The boolean checks derive the seat change options from operation mode,
 * change category and reservation kind. ChangeRadioButtonStatus and
 * IsNotChangeDateTimeAndReservedTrain both rely on IsReservedTrain, which hands the ticket
 * comparison to IsSameTicketType, and CanSeatMapDisplay builds on IsChangeSeat. SetSeatMap turns
 * one SeatMapEntity into a vertical layout chosen by seat format and arrangement, and
 * LayOutJudgeByHenseiKahi picks the page layout from the first seat map's HenseiKahi.
 */
using System;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 座席図の指定画面のViewModelです。
    /// </summary>
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        #region コメント
        /// <summary>
        /// 乗車列車位置を判断
        /// </summary>
        private string JudgeNadtilSectionPosition()
        {
            //デフォルトは「途中」
            var strTrainType = TRAIN_NEITHER_FIRST_NOR_LAST;

            //NADITL
            if (GetNADtilReservation().Sections != null && GetNADtilReservation().Sections.Length > 0)
            {
                //始発の部分区間を取得
                NADtilSection nadtilSectionFirst = GetNADtilReservation().Sections.Where(i => i.Facility != null && !string.IsNullOrEmpty(i.Facility.SetsubiSbt) && i.Facility.SetsubiSbt != "9").FirstOrDefault();
                // A section qualifies when its Facility is set and its SetsubiSbt is non-empty and
                // not "9"; the same filter is repeated in every count below. If no section
                // qualifies, -1 is used as the fallback route number.
                int firstRosen = nadtilSectionFirst==null ? -1 : nadtilSectionFirst.RosenNo;
                //終発の部分区間を取得
                NADtilSection nadtilSectionLast = GetNADtilReservation().Sections.Where(i => i.Facility != null && !string.IsNullOrEmpty(i.Facility.SetsubiSbt) && i.Facility.SetsubiSbt != "9").LastOrDefault();
                // LastOrDefault runs over the same filter, so with a single qualifying section
                // firstRosen and lastRosen are equal.
                int lastRosen = nadtilSectionLast==null ? -1 : nadtilSectionLast.RosenNo;

                //座席図表示可否フラグ
                if (GetNADtilSection().Facility != null && !string.IsNullOrEmpty(GetNADtilSection().Facility.SetsubiSbt) && GetNADtilSection().Facility.SetsubiSbt != "9")
                {
                    // The checks run in a fixed order: only-one first, then first, then last. A
                    // single qualifying section is therefore reported as TRAIN_ONLY_ONE even
                    // though it is also first and last. Example: qualifying RosenNo 1, 2, 3 with
                    // the current section at 2 matches neither end and keeps the middle default.
                    if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY)
                    {
                        // 座席図表示可能なのが1件しかないとき
                        if (GetNADtilReservation().Sections.Where(i => i.Facility != null && !string.IsNullOrEmpty(i.Facility.SetsubiSbt) && i.Facility.SetsubiSbt != "9").Count() == 1)
                        {
                            //乗車列車位置　そのまま
                            strTrainType = TRAIN_ONLY_ONE;
                        }
                        // 	部分区間の路線番号が最初リストと一致
                        else if (GetNADtilSection().RosenNo == firstRosen)
                        {
                            //乗車列車位置　始発
                            strTrainType = TRAIN_FIRST;
                        }
                        // 	部分区間が最後リストと一致
                        else if (GetNADtilSection().RosenNo == lastRosen)
                        {
                            //乗車列車位置　終発
                            strTrainType = TRAIN_LAST;
                        }
                    }
                    else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_OUT_BOUND) //往復
                    {
                        // By the end, totalCount holds the displayable sections of both legs,
                        // because the return leg is added to it too; otherLegCount holds the return
                        // leg only.
                        var totalCount = 0;
                        // Both counters start at zero. If DtaNadtil or its Reservations is null
                        // they stay zero, so only-one is never chosen and the result falls through
                        // to the route number comparisons.
                        var otherLegCount = 0;

                        // The counts come from the reservations in DtaNadtil picked by OfukuKbn,
                        // while firstRosen and lastRosen still come from GetNADtilReservation's
                        // sections.
                        var nadtil = localDataStore.GetDataStore<DtaNadtil>();
                        if (nadtil != null && nadtil.Reservations != null)
                        {
                            //往路都市間の公開データと座席データを取得
                            NADtilReservation OutboundNadtilReservation = nadtil.Reservations.Where(res => res.OfukuKbn == "1").FirstOrDefault();

                            //復路都市間の公開データと座席データを取得
                            NADtilReservation ReturnNadtilReservation = nadtil.Reservations.Where(res => res.OfukuKbn == "2").FirstOrDefault();

                            //往路都市間の座席図表示可能件数
                            if (OutboundNadtilReservation != null && OutboundNadtilReservation.Sections != null)
                            {                             
                                // Only the first reservation with OfukuKbn "1" is counted; any
                                // further ones with the same value are ignored.
                                totalCount += OutboundNadtilReservation.Sections.Where(i => i.Facility != null && !string.IsNullOrEmpty(i.Facility.SetsubiSbt) && i.Facility.SetsubiSbt != "9").Count();
                            }
                            //復路都市間の座席図表示可能件数
                            if (ReturnNadtilReservation != null && ReturnNadtilReservation.Sections != null)
                            {
                                // The return leg is counted into both totals in the same pass,
                                // which is what lets otherLegCount act as the "another leg
                                // follows" signal.
                                totalCount += ReturnNadtilReservation.Sections.Where(i => i.Facility != null && !string.IsNullOrEmpty(i.Facility.SetsubiSbt) && i.Facility.SetsubiSbt != "9").Count();
                                otherLegCount += ReturnNadtilReservation.Sections.Where(i => i.Facility != null && !string.IsNullOrEmpty(i.Facility.SetsubiSbt) && i.Facility.SetsubiSbt != "9").Count();
                            }
                        }

                        // 座席図表示可能なのが1件しかないとき
                        if (totalCount == 1)
                        {
                            // Example: outbound with one qualifying section and return with none
                            // gives totalCount 1, so the section is shown as the only one.
                            strTrainType = TRAIN_ONLY_ONE;   //乗車列車位置　そのまま
                        }
                        else if (GetNADtilSection().RosenNo == firstRosen)//	部分区間の路線番号が最初リストと一致
                        {
                            // A match with firstRosen wins here whatever the return leg holds, so
                            // the start of the outbound part is always labelled first.
                            strTrainType = TRAIN_FIRST;       //乗車列車位置　始発
                        }
                        else if (otherLegCount == 0 && GetNADtilSection().RosenNo == lastRosen)//	部分区間が最後リストと一致
                        {
                            // A match with lastRosen counts as last only when the return leg has
                            // no qualifying section. Example: outbound 2 and return 1 give
                            // totalCount 3 and otherLegCount 1, so a section matching lastRosen
                            // keeps the middle default.
                            strTrainType = TRAIN_LAST;        //乗車列車位置　終発
                        }
                    }
                    else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_RETURN)//往復（後）
                    {
                        // Later part of a round trip. Here otherLegCount counts the outbound leg's
                        // sections, and the outbound leg is counted only when OperationMode is not
                        // "8".
                        var totalCount = 0;
                        // As in the outbound branch, both counters stay zero when DtaNadtil or its
                        // Reservations is null.
                        var otherLegCount = 0;

                        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                        if (dtaNadtil != null && dtaNadtil.Reservations != null)
                        {
                            //往路都市間の公開データと座席データを取得
                            NADtilReservation OutboundNadtilReservation = dtaNadtil.Reservations.Where(res => res.OfukuKbn == "1").FirstOrDefault();

                            //復路都市間の公開データと座席データを取得
                            NADtilReservation ReturnNadtilReservation = dtaNadtil.Reservations.Where(res => res.OfukuKbn == "2").FirstOrDefault();

                            //往路都市間の座席図表示可能件数 1リクエスト処理
                            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode != OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY && OutboundNadtilReservation != null && OutboundNadtilReservation.Sections != null)
                            {                                
                                // In the return-trip-only ride change mode the outbound leg is
                                // skipped entirely, so both totals reflect the return leg alone.
                                totalCount += OutboundNadtilReservation.Sections.Where(i => i.Facility != null && !string.IsNullOrEmpty(i.Facility.SetsubiSbt) && i.Facility.SetsubiSbt != "9").Count();

                                // The outbound count also goes into otherLegCount, which later
                                // blocks the first label for the return leg.
                                otherLegCount += OutboundNadtilReservation.Sections.Where(i => i.Facility != null && !string.IsNullOrEmpty(i.Facility.SetsubiSbt) && i.Facility.SetsubiSbt != "9").Count();
                            }
                            //復路都市間の座席図表示可能件数
                            if (ReturnNadtilReservation != null && ReturnNadtilReservation.Sections != null)
                            {
                                // The return leg adds only to totalCount. Example: outbound 2 and
                                // return 2 outside return-only mode give totalCount 4 and
                                // otherLegCount 2.
                                totalCount += ReturnNadtilReservation.Sections.Where(i => i.Facility != null && !string.IsNullOrEmpty(i.Facility.SetsubiSbt) && i.Facility.SetsubiSbt != "9").Count();
                            }
                        }

                        // 座席図表示可能なのが1件しかないとき
                        if (totalCount == 1)
                        {
                            // With only one qualifying section across the counted legs, the label
                            // is only-one whichever end it matches.
                            strTrainType = TRAIN_ONLY_ONE;        //乗車列車位置　そのまま
                        }
                        else if (otherLegCount == 0 && GetNADtilSection().RosenNo == firstRosen)//	部分区間の路線番号が最初リストと一致
                        {
                            // A section matching firstRosen is labelled first only when no
                            // outbound section was counted, for example in return-only mode, where
                            // otherLegCount stays 0.
                            strTrainType = TRAIN_FIRST;           //乗車列車位置　始発
                        }
                        else if (GetNADtilSection().RosenNo == lastRosen)//	部分区間が最後リストと一致
                        {
                            // A match with lastRosen is labelled last regardless of otherLegCount,
                            // mirroring the outbound branch's unconditional first.
                            strTrainType = TRAIN_LAST;            //乗車列車位置　終発
                        }
                    }
                }
            }

            // The default middle value comes back when Sections is null or empty, when the current
            // section's Facility does not qualify, or when RoundTripKbn matches none of the three
            // handled values.
            return strTrainType;
        }         

        /// <summary>
        /// API実行後に座席図表示に対し、下記に基づき、座席図に関連する指定情報を設定
        /// </summary>
        public SeatMapPageEntity ChangeRadioButtonStatus(SeatMapPageEntity dtaPageEnt)
        {
            // Both ride change modes share the JoshahenkoKbn logic; every other mode is decided by
            // SeetChangeKbn instead.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
            {
                // When JoshahenkoKbn is neither value, the entity is returned unchanged within the
                // ride change modes.
                if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_1)                //乗車変更可能区分＝可
                {
                    // IsReservedTrain can return true only when the matching path section has
                    // StrainDtKknJsHnkFlg set and the ticket comparison matches.
                    if (IsReservedTrain())                                                        //自動席指定可否フラグ＝早期確定座席かつ自動席指定希望が「希望する」で予約されているかを判断
                    {
                        //必要情報設定
                        dtaPageEnt.IsVisbleAutoSelect = false;      //「自動で座席を確保」非表示のみ
                        // The unchanged seat option is shown already selected. Together with the
                        // disable below, the user cannot switch it off in this case.
                        dtaPageEnt.IsVisbleUnchangeSeat = true;      //「確保した座席を手配する」表示
                        // This is the only branch that sets IsCheckedUnchangeSeat; every other
                        // branch leaves the caller's value as it was.
                        dtaPageEnt.IsCheckedUnchangeSeat = true;     //「確保した座席を手配する」をON
                        // IsNotChangeDateTimeAndReservedTrain returns false under exactly the same
                        // condition, so the two stay consistent.
                        dtaPageEnt.IsEnableUnchangeSeat = false;     //「確保した座席を手配する」を非活性
                    }
                    else                                                                         //自動席指定予約
                    {
                        //必要情報設定
                        dtaPageEnt.IsVisbleAutoSelect = true;      //「自動で座席を確保」表示
                        // The enable flag for the unchanged seat option is not touched here, so it
                        // keeps whatever value the caller passed in.
                        dtaPageEnt.IsVisbleUnchangeSeat = false;     //「確保した座席を手配する」非表示
                    }
                }
                else if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2)
                {
                    //　必要情報設定
                    dtaPageEnt.IsVisbleAutoSelect = false;          //「自動で座席を確保」非表示
                    // Unlike the locked case above, the option is shown and enabled but not forced
                    // on.
                    dtaPageEnt.IsVisbleUnchangeSeat = true;          //「確保した座席を手配する」表示
                    // This same set of three flags is applied again in the non-ride-change branch
                    // when the seat change category is SEAT_CHANGED.
                    dtaPageEnt.IsEnableUnchangeSeat = true;          //「確保した座席を手配する」活性
                }
            }
            else
            {
                // Outside ride change modes only SeetChangeKbn matters; JoshahenkoKbn and
                // IsReservedTrain are not consulted.
                if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == SEAT_CHANGED)//同じ座席への変更区分＝可
                {
                    //　必要情報設定
                    dtaPageEnt.IsVisbleAutoSelect = false;          //「自動で座席を確保」非表示
                    // These values repeat the JOSHA_HENKO_KBN_2 case above.
                    dtaPageEnt.IsVisbleUnchangeSeat = true;          //「確保した座席を手配する」表示
                    // IsCheckedUnchangeSeat is left as passed.
                    dtaPageEnt.IsEnableUnchangeSeat = true;          //「確保した座席を手配する」活性
                }
                else
                {
                    //必要情報設定
                    dtaPageEnt.IsVisbleAutoSelect = true;          //「自動で座席を確保」表示
                    // The auto select option is shown and the unchanged seat option hidden, with
                    // their check and enable flags left untouched.
                    dtaPageEnt.IsVisbleUnchangeSeat = false;          //「確保した座席を手配する」非表示
                }
            }
            // The same instance that was passed in is mutated and returned, so callers may use
            // either reference.
            return dtaPageEnt;
        }

        /// <summary>
        /// 自動席指定可否フラグ＝早期確定座席かつ自動席指定希望が「希望する」で予約されているかを判断
        /// </summary>
        /// <returns></returns>
        private bool IsReservedTrain()
        {
            //変数宣言
            bool isSame = false;

            //指定席券種区分
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "3")
            {
                // Returning early here means ReservationKbn "3" never reaches the path lookup;
                // IsChangeSeatEarlyReservation handles that reservation kind instead.
                return false;
            }

            //■座席図表示対象列車決定
            //座席図表示対象列車の決定を行う。　　◇2．(1)の①を参照
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn != ROUND_TRIP_RETURN)
            {
                //該当する乗車区間の取得
                PHRsltSection seatmapPHRsltSection = localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths[0].Sections.Where(
                    sec => sec.SectionNumber == localDataStore.GetDataStore<DtaScrStt>().RosenNo).FirstOrDefault();

                //早期確定座席かつ指定席券種できた日時が不一致の場合
                if (seatmapPHRsltSection != null && seatmapPHRsltSection.StrainDtKknJsHnkFlg == true)
                {
                    //切符QRデータ不一致の場合
                    isSame = IsSameTicketType();
                }
            }

            //■往復（後）
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_RETURN)
            {
                // Only the first path is searched, so Paths must hold at least one entry. The
                // section is matched by comparing SectionNumber with DtaScrStt.RosenNo.
                PHRsltSection seatmapPHRsltSection = localDataStore.GetDataStore<DtaRTRslt>().Rtrslt.Paths[0].Sections.Where(
                    sec => sec.SectionNumber == localDataStore.GetDataStore<DtaScrStt>().RosenNo).FirstOrDefault();

                //早期確定座席かつ指定席券種できた日時が不一致の場合
                if (seatmapPHRsltSection != null && seatmapPHRsltSection.StrainDtKknJsHnkFlg == true)
                {
                    //切符QRデータ不一致の場合
                    isSame = IsSameTicketType();
                }
            }

            // The result stays false when no section matches or when its StrainDtKknJsHnkFlg is
            // not true. The two RoundTripKbn checks above are mutually exclusive, so at most one
            // lookup runs.
            return isSame;
        }

        /// <summary>
        /// 切符QRデータ不一致の場合の処理
        /// </summary>
        private bool IsSameTicketType()
        {
            //切符QRを持つ予約があるかを取得する
            bool hasKippu = localDataStore.GetDataStore<DtaNadtil>().Reservations.Any(x => x.KippuQr);

            //切符QRの種別
            if (localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
            {
                //切符QRがあるの場合↓
                if (hasKippu)
                {
                    // Under the QR ticket type the result equals hasKippu.
                    return true;
                }
                else
                {
                    // Under the QR ticket type with no reservation carrying KippuQr, the
                    // comparison fails.
                    return false;
                }
            }
            //指定席券種QR（切符QR以外）場合
            else
            {
                // For any other ticket type the result is the inverse of hasKippu. Overall the
                // method returns true when the ticket type and the presence of a KippuQr
                // reservation agree.
                if (hasKippu == false)
                {
                    // Example: a non-QR ticket type with no reservation flagged KippuQr counts as
                    // a match.
                    return true;
                }
                else
                {
                    // A non-QR ticket type alongside a reservation that has KippuQr counts as a
                    // mismatch.
                    return false;
                }
            }
        }

        /// <summary>
        /// 座席変更要否
        /// </summary>
        /// <returns></returns>
        public bool IsChangeSeat()
        {
            // The result stays false unless a ride change mode is combined with the manual change
            // category.
            bool isChangeSeat = false;
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
            {
                // The automatic category, JOSHA_HENKO_KBN_1, leaves the result false here;
                // ChangeRadioButtonStatus decides that case through IsReservedTrain.
                if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2) // 手動
                {
                    isChangeSeat = true;
                }
            }

            // CanSeatMapDisplay uses this result to choose the NADtil facility's SeetmapKahi over
            // the item facilities.
            return isChangeSeat;
        }

        /// <summary>
        /// 座席変更要否
        /// </summary>
        /// <returns></returns>
        public bool IsChangeSeatEarlyReservation()
        {
            bool isChangeSeat = false;
            // The screen state is fetched once and reused for both checks below.
            var scr = localDataStore.GetDataStore<DtaScrStt>();
            // These three conditions pick out exactly the reservation kind for which
            // IsReservedTrain returns false early.
            if (scr.OperationMode == OPERATINO_MODE_RIDE_CHANGE &&
                scr.JoshahenkoKbn == JOSHA_HENKO_KBN_1 &&
                scr.ReservationKbn == "3")
            {
                // The two ifs cover the two ride change modes with identical conditions, so the
                // result is true when either mode holds.
                isChangeSeat = true;
            }

            if (scr.OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY &&
                scr.JoshahenkoKbn == JOSHA_HENKO_KBN_1 &&
                scr.ReservationKbn == "3")
            {
                // Setting the flag again is harmless, because the two mode checks cannot both be
                // true at once.
                isChangeSeat = true;
            }

            // Any other mode, category or reservation kind leaves the result false.
            return isChangeSeat;
        }

        /// <summary>
        /// 乗車変更可能区分＝可、かつ、早期確定座席で予約されている場合はfalseを返す
        /// </summary>
        /// <returns></returns>
        public bool IsNotChangeDateTimeAndReservedTrain()
        {
            // Outside the ride change modes the method always returns true.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
            {
                //乗車変更可能区分＝可、かつ、予約済みの列車
                if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_1 && IsReservedTrain())
                {
                    // The && short-circuits, so IsReservedTrain and its data store lookups run
                    // only for JOSHA_HENKO_KBN_1.
                    return false;
                }
            }

            // True is also returned for the manual category and whenever IsReservedTrain is false.
            return true;
        }

        /// <summary>
        /// 座席図表示制御
        /// </summary>
        public bool CanSeatMapDisplay()
        {
            // The result stays false unless one of the three checked sources reports SeetmapKahi
            // or SeatMapKahi "1".
            bool result = false;

            //乗車変更の場合
            if (IsChangeSeat())
            {
                // In a manual ride change only the NADtil section's facility decides; the item
                // facilities are not consulted.
                if (GetNADtilSection() != null && GetNADtilSection().Facility != null && GetNADtilSection().Facility.SeetmapKahi == "1")
                {
                    //乗車変更座席図画面の座席図表示
                    result = true;
                }
            }
            //通常の座席取得の場合
            else if (GetDtaItemsSection().Facilities != null && GetDtaItemsSection().Facilities.Length > 0)
            {
                // When item facilities exist, only the first one is checked, and the NADtil
                // fallback below is skipped even if it is not "1". GetDtaItemsSection() is
                // dereferenced without a null check, so it must return an object.
                if (GetDtaItemsSection().Facilities[0].SeatMapKahi == "1")
                {
                    //座席図画面の座席図表示
                    result = true;
                }
            }
            else if (GetNADtilSection() != null && GetNADtilSection().Facility != null && GetNADtilSection().Facility.SeetmapKahi == "1")
            {
                //乗車変更座席図画面の座席図表示
                result = true;
            }

            // Example: no item facilities, not a manual change, and a NADtil facility flag of "1"
            // gives true through the last branch.
            return result;
        }

        /// <summary>
        /// 座席図画像作成
        /// </summary>
        private ContentView? SetSeatMap(SeatMapEntity seatMap)
        {
            // The layout is created before the null check, so the method always returns a
            // ContentView, empty when there is nothing to draw.
            StackLayout seatMapLayout = new StackLayout();
            seatMapLayout.HorizontalOptions = LayoutOptions.Fill;
            seatMapLayout.VerticalOptions = LayoutOptions.Fill;
            seatMapLayout.Orientation = StackOrientation.Vertical;
            // A spacing of 5 applies to every format except the special four-seat one, which
            // resets it to 0.
            seatMapLayout.Spacing = 5;

            // When cSeatss is null no seat rows are added and an empty layout is wrapped and
            // returned.
            if (null != seatMap.cSeatss)
            {
                // An unmatched format, or an arrangement not listed under its format, also leaves
                // the layout empty.
                switch (seatMap.strZasekiKeishiki)
                {
                    //座席形式：座席１
                    case SEAT_TYPE_SIX_SEATS:
                        if (seatMap.strZasekiHairetsu == ZASEKIHAIRETU_CD)
                        {
                            // In every call the second label array is the first in reverse order;
                            // an empty string fills a position that has no seat letter.
                            MakeSeatMapForNormal(seatMapLayout, seatMap, "6CDTitleView", "6CDSeatView", "6CDSeatViewReversal", new string[] { "A", "B", "C", "", "D", "E", "F" }, new string[] { "F", "E", "D", "", "C", "B", "A" });
                        }
                        break;

                    //座席形式：座席２
                    case SEAT_TYPE_FIVE_SEATS:
                        if (seatMap.strZasekiHairetsu == ZASEKIHAIRETU_CD)
                        {
                            // The five-seat labels keep the empty position after C, and the
                            // reversed array moves it to sit after D.
                            MakeSeatMapForNormal(seatMapLayout, seatMap, "5CDTitleView", "5CDSeatView", "5CDSeatViewReversal", new string[] { "A", "B", "C", "", "D", "E" }, new string[] { "E", "D", "", "C", "B", "A" });
                        }
                        break;

                    //座席形式：座席３
                    case SEAT_TYPE_FOUR_SEATS:
                        if (seatMap.strZasekiHairetsu == ZASEKIHAIRETU_AC)
                        {
                            // The three four-seat arrangements share the "4ACTitleView" title and
                            // differ only in the seat views and label positions.
                            MakeSeatMapForNormal(seatMapLayout, seatMap, "4ACTitleView", "4ACSeatView", "4ACSeatViewReversal", new string[] { "A", "", "", "C", "D" }, new string[] { "D", "C", "", "", "A" });
                        }
                        else if (seatMap.strZasekiHairetsu == ZASEKIHAIRETU_BD)// ["A","B","","","D"]
                        {
                            // Seat letter C is absent here, leaving two empty positions between B
                            // and D.
                            MakeSeatMapForNormal(seatMapLayout, seatMap, "4ACTitleView", "4BDSeatView", "4BDSeatViewReversal", new string[] { "A", "B", "", "", "D" }, new string[] { "D", "", "", "B", "A" });
                        }
                        else if (seatMap.strZasekiHairetsu == ZASEKIHAIRETU_BC)// ["A", "B", "", "C", "D"]
                        {
                            // Four seats with a single empty position between B and C.
                            MakeSeatMapForNormal(seatMapLayout, seatMap, "4ACTitleView", "4BCSeatView", "4BCSeatViewReversal", new string[] { "A", "B", "", "C", "D" }, new string[] { "D", "C", "", "B", "A" });
                        }
                        break;

                    //座席形式：座席４
                    case SEAT_TYPE_SPECIAL_FOUR_SEATS:
                        //--座席図表示の左側のブロック
                        if (seatMap.iZakeiSBlockNo % 2 == 0)
                        {
                            //偶数ブロックのとき、1つ小さい奇数ブロックを挿入
                            var seats = new SeatMapEntity.cSeats();
                            // An even start block is padded with the odd block just before it.
                            // Example: iZakeiSBlockNo 4 adds block 3.
                            seats.iBlockNo = seatMap.iZakeiSBlockNo - 1;
                            seatMap.cSeatss.Add(seats);
                        }

                        //--座席図表示の右側のブロック
                        if (seatMap.iZakeiMBlockNo % 2 == 1)
                        {
                            //奇数ブロックのとき、1つ大きい偶数ブロックを挿入
                            var seats = new SeatMapEntity.cSeats();
                            // An odd end block is padded with the even block just after it.
                            // Example: iZakeiMBlockNo 7 adds block 8, so the run starts on an odd
                            // block and ends on an even one.
                            seats.iBlockNo = seatMap.iZakeiMBlockNo + 1;
                            seatMap.cSeatss.Add(seats);
                        }

                        //--座席図表示のブロック間
                        for (int i = seatMap.iZakeiSBlockNo + 1; i < seatMap.iZakeiMBlockNo; i++)
                        {
                            //ブロック間はパネルのみ座席なし座席図追加
                            if (!seatMap.cSeatss.Any(x => x.iBlockNo == i))
                            {
                                // Blocks strictly between the start and end are added only when
                                // absent, as empty cSeats entries. Example: start 4 and end 7 fill
                                // 5 and 6 if missing.
                                var seats = new SeatMapEntity.cSeats();
                                seats.iBlockNo = i;
                                seatMap.cSeatss.Add(seats);
                            }

                        }

                        //ブロック番号の昇順
                        seatMap.cSeatss = seatMap.cSeatss.OrderBy(x => x.iBlockNo).ToList();

                        // This format stacks its blocks with no spacing; all the others keep 5.
                        seatMapLayout.Spacing = 0;
                        // This step modifies the passed SeatMapEntity's cSeatss, so the caller's
                        // entity holds the padded, sorted list afterwards.
                        MakeSeatMap4Special(seatMapLayout, seatMap);
                        break;

                    //座席形式：座席５
                    case SEAT_TYPE_SPECIAL_THREE_SEATS:
                            if (seatMap.strZasekiHairetsu == ZASEKIHAIRETU_AB) //ABC
                            {
                                // The three-seat formats also reuse "4ACTitleView" and place seats
                                // A, B and C at positions that depend on the arrangement.
                                MakeSeatMapForNormal(seatMapLayout, seatMap, "4ACTitleView", "3ABSeatView", "3ABSeatViewReversal", new string[] { "A", "", "", "B", "C" }, new string[] { "C", "B", "", "", "A" });
                            }
                            else if (seatMap.strZasekiHairetsu == ZASEKIHAIRETU_BC)// ケース４
                            {
                                // Arrangement ZASEKIHAIRETU_BC puts B next to A and C at the far
                                // end.
                                MakeSeatMapForNormal(seatMapLayout, seatMap, "4ACTitleView", "3BCSeatView", "3BCSeatViewReversal", new string[] { "A", "B", "", "", "C" }, new string[] { "C", "", "", "B", "A" });
                            }
                            else if (seatMap.strZasekiHairetsu == ZASEKIHAIRETU_ABC)// ケース２
                            {
                                // Arrangement ZASEKIHAIRETU_ABC spreads A, B and C evenly with an
                                // empty position between each.
                                MakeSeatMapForNormal(seatMapLayout, seatMap, "4ACTitleView", "3ABBCSeatView", "3ABBCSeatViewReversal", new string[] { "A", "", "B", "", "C" }, new string[] { "C", "", "B", "", "A" });
                            }
                        break;

                    //座席形式：座席６
                    case SEAT_TYPE_TWO_SEATS:
                        if (seatMap.strZasekiHairetsu == ZASEKIHAIRETU_NONE)
                        {
                            // The two-seat format is drawn only for ZASEKIHAIRETU_NONE, with A and
                            // C at the outer positions.
                            MakeSeatMapForNormal(seatMapLayout, seatMap, "4ACTitleView", "2SeatView", "2SeatViewReversal", new string[] { "A", "", "", "", "C" }, new string[] { "C", "", "", "", "A" });
                        }
                        break;
                }
            }
            // The return type allows null, but this method always returns a wrapper.
            ContentView contentView = new ContentView
            {
                Content = seatMapLayout
            };

            return contentView;
        }

        /// <summary>
        /// 座席図画像の配置を判定<br/>
        /// 編成可否 =1は通常の座席図を表示<br/>
        /// 編成可否 =0は座席図なしを表示<br/>
        /// </summary>
        public SeatMapPageEntity LayOutJudgeByHenseiKahi(SeatMapPageEntity dtaPageEnt)
        {
            //編成可否の判断
            if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null
                  && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0
                  && localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].HenseiKahi == "1")
            {
                // Only the first seat map's HenseiKahi decides the layout; further seat maps are
                // not inspected.
                dtaPageEnt = SetNormalLayOut(dtaPageEnt);
            }
            else if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null
                  && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0
                  && localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].HenseiKahi == "0")
            {
                // HenseiKahi "0" selects the no-seat-map layout.
                dtaPageEnt = SetNoSeatMap(dtaPageEnt);
            }

            // When SeatMaps is null or empty, or HenseiKahi is neither "1" nor "0", the entity
            // comes back unchanged.
            return dtaPageEnt;
        }
        #endregion
    }
}
