/*
 * Builds the seat-map part of the page and sets the page's display flags. Seat views are built by
 * appending TemplatedView items to a StackLayout, each using a ControlTemplate looked up by key in
 * this.context.Resources and bound to a heading array or seat rows. Other methods set visibility
 * flags and texts on a SeatMapPageEntity and hand the same entity back, so callers can chain them.
 * Seat state is changed in place on the SeatMapEntity rows: selections are cleared (together with
 * the shared selected list), and seats are marked as released, using either NADtil section data or
 * the outbound/return route data in localDataStore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls.Shapes;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Constant;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using Microsoft.Extensions.Primitives;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 座席マップViewModel
    /// </summary>
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        #region MakeSeatMap
        /// <summary>
        /// 4人用座席の見出し作成
        /// </summary>
        private void MakeTitleSeatMap4Special(StackLayout seatBlockView, String[] title)
        {
            //ヘッダー作成
            seatBlockView.Children.Add
                (new TemplatedView
                {
                    ControlTemplate = this.context.Resources["Special4seatTitleView"] as ControlTemplate,
                    BindingContext = title
                }
            );
        }

        /// <summary>
        /// 4人用座席の内容作成
        /// </summary>
        private void MakeContentSeatMap4Special(StackLayout seatBlockView, SeatMapEntity.cSeats.Seki[] content)
        {
            // The whole Seki array is bound to a single templated view here, unlike the normal
            // map, which adds one view per seat row.
            seatBlockView.Children.Add
                (new TemplatedView
                {
                    ControlTemplate = this.context.Resources["Special4SeatMainView"] as ControlTemplate,
                    BindingContext = content
                }
            );
        }

        /// <summary>
        /// 普通な座席マップの描画
        /// </summary>
        /// <param name="seatBlockView"></param>
        /// <param name="seatMap"></param>
        /// <param name="titleResources"></param>
        /// <param name="seatResources0"></param>
        /// <param name="seatResources1"></param>
        /// <param name="titleData0"></param>
        /// <param name="titleData1"></param>
        public void MakeSeatMapForNormal(StackLayout seatBlockView, SeatMapEntity seatMap,
            String titleResources,
            String seatResources0,
            String seatResources1,
            String[] titleData0, String[] titleData1)
        {
            // GetTypeView(false, seatMap) picks the layout, and any result other than 1–4 leaves
            // seatBlockView unchanged. Cases 1 and 3 use titleData0 with seatResources0, and cases
            // 2 and 4 use titleData1 with seatResources1. For cases 1–4, seatMap.cSeatss must be
            // non-null because OrderBy is called on it.
            switch (this.GetTypeView(false, seatMap))
            {
                // Nothing is appended, so the block stays empty.
                case 0: // 座席割り当てしない
                    break;
                // The same heading is appended both before and after the rows, so it appears at
                // both ends of the block.
                case 1: // 列車順方向の見出し、内容を上部に表示
                    // table1(見出し)
                    MakeTitleSeatMapNormal(seatBlockView, titleData0, titleResources);

                    // table2(内容)
                    var seatMapMakeContents0 = seatMap.cSeatss.OrderBy(x => x.iBlockNo).ToList();
                    // Rows are in ascending block order here; for example, blocks 3, 1, 2 are
                    // rendered as 1, 2, 3.
                    MakeContentSeatMapNormal(seatBlockView, seatResources0, seatMapMakeContents0);

                    // table3(見出し)
                    MakeTitleSeatMapNormal(seatBlockView, titleData0, titleResources);
                    break;
                // Same as case 1, except it uses the second heading data and the second seat
                // template.
                case 2: // 列車逆方向の見出し、内容を上部に表示
                    // table1(見出し)
                    MakeTitleSeatMapNormal(seatBlockView, titleData1, titleResources);

                    // table2(内容)
                    var seatMapMakeContents1 = seatMap.cSeatss.OrderBy(x => x.iBlockNo).ToList();
                    MakeContentSeatMapNormal(seatBlockView, seatResources1, seatMapMakeContents1);

                    // table3(見出し)
                    MakeTitleSeatMapNormal(seatBlockView, titleData1, titleResources);
                    break;
                // Descending block order reverses the rows; blocks 3, 1, 2 are rendered as 3, 2,
                // 1.
                case 3: // 列車順方向の見出し、内容を下部に表示
                    // table1(見出し)
                    MakeTitleSeatMapNormal(seatBlockView, titleData0, titleResources);

                    // table2(内容)
                    var seatMapMakeContents2 = seatMap.cSeatss.OrderByDescending(x => x.iBlockNo).ToList();
                    // The headings stay the same as in case 1, and only the row order is reversed.
                    MakeContentSeatMapNormal(seatBlockView, seatResources0, seatMapMakeContents2);

                    // table3(見出し)
                    MakeTitleSeatMapNormal(seatBlockView, titleData0, titleResources);
                    break;
                // Combines the second heading and template of case 2 with the descending row order
                // of case 3.
                case 4: // 列車逆方向の見出し、内容を下部に表示
                    // table1(見出し)
                    MakeTitleSeatMapNormal(seatBlockView, titleData1, titleResources);

                    // table2(内容)
                    var seatMapMakeContents3 = seatMap.cSeatss.OrderByDescending(x => x.iBlockNo).ToList();
                    MakeContentSeatMapNormal(seatBlockView, seatResources1, seatMapMakeContents3);

                    // table3(見出し)
                    MakeTitleSeatMapNormal(seatBlockView, titleData1, titleResources);
                    break;
            }
        }

        /// <summary>
        /// 普通な座席マップの見出し作成
        /// </summary>
        private void MakeTitleSeatMapNormal(StackLayout seatBlockView, String[] titleData, String titleResources)
        {
            // If the resource under titleResources is not a ControlTemplate, "as" gives null and
            // the view is added without a template.
            seatBlockView.Children.Add
                (new TemplatedView
                {
                    ControlTemplate = this.context.Resources[titleResources] as ControlTemplate,
                    BindingContext = titleData
                }
            );
        }

        /// <summary>
        /// 普通な座席マップの内容作成
        /// </summary>
        private void MakeContentSeatMapNormal(StackLayout seatBlockView, String seatResources, List<SeatMapEntity.cSeats> cSeats)
        {
            // 座席配置ごとに定型部品を作成し追加する
            for (int i = 0; i < cSeats.Count; i++)
            {
                // One TemplatedView is added per row, in list order, so the caller's sorting
                // decides the on-screen order; an empty list adds nothing.
                seatBlockView.Children.Add
                    (new TemplatedView
                    {
                        ControlTemplate = this.context.Resources[seatResources] as ControlTemplate,
                        BindingContext = cSeats[i]
                    }
                );
            }
        }
        #endregion

        #region Set layout
        //<summary>
        //普通なレッアウト作成
        //</summary>
        //<param name="ソース"></param>
        //<returns></returns>
        public SeatMapPageEntity SetNormalLayOut(SeatMapPageEntity dtaPageEnt)
        {
            //座席表ビュー
            dtaPageEnt.IsVisbleSeatMapScrollView = true;
            //指定可能な座席がないため、指定できない旨の表示
            dtaPageEnt.IsVisbleInvalidSeatMap = false;
            //号車・座席-列車変更ボタン
            dtaPageEnt.IsVisbleChangeTrainNumber = true;
            //号車・座席-更新ボタン
            dtaPageEnt.IsVisbleUpdate = true;
            //格表示ビュー
            dtaPageEnt.IsVisbleTrainNumber = true;
            // 指定が必要な枚数の表示
            dtaPageEnt.IsVisbleNeedAssignSeatCount = true;
            // The number of seats still to assign is shown as text, taken from GetPassengersNum.
            dtaPageEnt.strSeatCount = this.GetPassengersNum().ToString();
            // ボトムナビゲーションの「次へ」領域
            dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = true;
            // The next/decide button starts out inactive, with the inactive form shown and the
            // active form hidden; enabling it is left to other code.
            dtaPageEnt.IsVisbleActiveNextOrDecisionButton = false;
            return dtaPageEnt;
        }

        //<summary>
        //座席マップ無かったの場合のレッアウト作成
        //</summary>
        //<param name="ソース"></param>
        //<returns></returns>
        public SeatMapPageEntity SetNoSeatMap(SeatMapPageEntity dtaPageEnt)
        {
            // The screen state is read only to choose which guidance message explains the missing
            // seat map.
            var dtaScreen = this.localDataStore.GetDataStore<DtaScrStt>();
            //座席表ビュー
            dtaPageEnt.IsVisbleSeatMapScrollView = false;
            //指定可能な座席がないため、指定できない旨の表示
            dtaPageEnt.IsVisbleInvalidSeatMap = true;
            // The two ride-change operation modes get guidance 5, and every other mode gets
            // guidance 3.
            if (dtaScreen.OperationMode == OPERATINO_MODE_RIDE_CHANGE || dtaScreen.OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
            {
                dtaPageEnt.strInvalidSeatMap = Constant.str_Guidance_DSAJS108_5;
            }
            else
            {
                dtaPageEnt.strInvalidSeatMap = Constant.str_Guidance_DSAJS108_3;
            }
            //号車・座席-列車変更ボタン
            dtaPageEnt.IsVisbleChangeTrainNumber = false;
            //格表示ビュー
            dtaPageEnt.IsVisbleTrainNumber = false;
            //号車・座席-更新ボタン
            dtaPageEnt.IsVisbleUpdate = false;
            // 指定が必要な枚数の表示
            dtaPageEnt.IsVisbleNeedAssignSeatCount = false;
            // ボトムナビゲーションの「次へ」領域
            dtaPageEnt.IsVisbleActiveNextOrDecisionButton = false;
            // As in SetNormalLayOut, only the inactive form of the next/decide button stays
            // visible.
            dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = true;
            return dtaPageEnt;
        }

        /// <summary>
        /// 全選択座席を取り消す
        /// </summary>
        /// <param name="seatMap"></param>
        /// <returns></returns>
        public SeatMapEntity CancelAllSelectedSeats(SeatMapEntity seatMap)
        {
            // A null map returns null straight away, and in that case the selected list is not
            // cleared.
            if (seatMap == null)
            {
                return null;
            }
            // A null or empty row list skips the flag reset, but selected is still cleared below.
            if (seatMap.cSeatss != null && seatMap.cSeatss.Count > 0)
            {
                seatMap.cSeatss.ForEach(cseat =>
                {
                    // All six columns A–F are reset on every row, so each row's six Seki objects
                    // must be non-null.
                    cseat.aSeki.IsSelected = false;
                    cseat.bSeki.IsSelected = false;
                    cseat.cSeki.IsSelected = false;
                    cseat.dSeki.IsSelected = false;
                    cseat.eSeki.IsSelected = false;
                    cseat.fSeki.IsSelected = false;
                });
            }
            //Delete all selected seats
            selected.Clear();
            // The same instance is returned after being changed in place.
            return seatMap;
        }

        /// <summary>
        /// 選択済みの座席はどこ
        /// </summary>
        /// <param name="i"></param>
        /// <param name="strSeat"></param>
        /// <returns></returns>
        public bool? IsSelectedSeat(int i, String strSeat)
        {
            // The result is either true or null, never false.
            bool? blRetVal = null;
            // An index at or past the end of selected gives null; for example, with 2 entries, i =
            // 2 returns null.
            if (i < selected.Count)
            {
                // Both conditions must hold: the seat name matches strSeat and the entry's
                // bCheckStatus is true.
                if (selected[i].strSeki == strSeat && selected[i].bCheckStatus == true)
                {
                    blRetVal = true;
                }
            }
            return blRetVal;
        }

        /// <summary>
        /// 列車位置によりレイアウトを作成
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <returns></returns>
        public SeatMapPageEntity SetPageBySectionPosition(SeatMapPageEntity dtaPageEnt)
        {
            String strPositionKbn = this.JudgeSectionInfoPosition();

            // The last train or the only train shows the decide text, and every other position
            // shows the next-train text.
            if (
                strPositionKbn == TRAIN_LAST
                || strPositionKbn == TRAIN_ONLY_ONE
            )
            {
                // 決定
                dtaPageEnt.strNextOrDecisionButtonText = LOG_PARA01_DECIDE;
            }
            else
            {
                // 次の列車…
                dtaPageEnt.strNextOrDecisionButtonText = LOG_PARA01_NEXT_TRAIN;
            }
            // ChangeRadioButtonStatus runs after the button text is set, and its returned entity
            // replaces dtaPageEnt.
            dtaPageEnt = this.ChangeRadioButtonStatus(dtaPageEnt);
            // The previous-train control is hidden for the first train and the only train, and
            // shown otherwise.
            if (
                strPositionKbn == TRAIN_FIRST
                || strPositionKbn == TRAIN_ONLY_ONE
            )
            {
                dtaPageEnt.IsVisblePreviousTrain = false;
            }
            else
            {
                dtaPageEnt.IsVisblePreviousTrain = true;
            }
            return dtaPageEnt;
        }

        /// <summary>
        /// 座席マップ表示有無によりガイダンスを設定
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <param name="isDisplaySeatMap"></param>
        /// <returns></returns>
        public SeatMapPageEntity SetPageByIsDisplaySeatMap(SeatMapPageEntity dtaPageEnt, bool isDisplaySeatMap)
        {
            // Only the first entry of SeatMaps is consulted for both guides, and a null or empty
            // array hides both.
            var dtaSTMap = this.localDataStore.GetDataStore<DtaSTMap>();
            if (isDisplaySeatMap)
            {
                // The switch-back guide is shown only when the first map's GyakutenFlg is exactly
                // "1".
                if (dtaSTMap.SeatMaps != null && dtaSTMap.SeatMaps.Length != 0 && dtaSTMap.SeatMaps[0].GyakutenFlg == "1")
                {
                    dtaPageEnt.IsVisbleSwitchBackGuide = true;
                    dtaPageEnt.strSwitchBackGuide = Constant.str_Guidance_DSAJS108_1;
                }
                else
                {
                    dtaPageEnt.IsVisbleSwitchBackGuide = false;
                }
                // The box-seat guide is shown only when the first map's seat format equals
                // SEAT_TYPE_SPECIAL_FOUR_SEATS.
                if (dtaSTMap.SeatMaps != null && dtaSTMap.SeatMaps.Length != 0 && dtaSTMap.SeatMaps[0].ZasekiKeishiki == SEAT_TYPE_SPECIAL_FOUR_SEATS)
                {
                    dtaPageEnt.IsVisbleBoxSeatGuide = true;
                    dtaPageEnt.strBoxSeatGuide = Constant.str_Guidance_DSAJS108_2;
                }
                else
                {
                    dtaPageEnt.IsVisbleBoxSeatGuide = false;
                }
            }
            else
            {
                // Without a seat map both guides are hidden whatever the data says; their text
                // fields are left as they were.
                dtaPageEnt.IsVisbleSwitchBackGuide = false;
                dtaPageEnt.IsVisbleBoxSeatGuide = false;
            }

            return dtaPageEnt;
        }

        /// <summary>
        /// 無指定席で取得する
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <param name="dtaNADsec"></param>
        /// <returns></returns>
        public SeatMapPageEntity SetReservedSeatByNadtil(SeatMapPageEntity dtaPageEnt, NADtilSection dtaNADsec)
        {
            // A null section or null seat list leaves the page entity unchanged.
            if (dtaNADsec != null && dtaNADsec.Seats != null)
            {
                dtaNADsec.Seats.ToList().ForEach(seat =>
                {
                    // Only NADtil seats whose car number equals the page's GsNo are applied.
                    if (seat.GsNo == dtaPageEnt.GsNo)
                    {
                        // This check runs once per matching NADtil seat, and a missing map or row
                        // list just skips that seat.
                        if (dtaPageEnt.SeatMapEntity != null && dtaPageEnt.SeatMapEntity.cSeatss != null)
                        {
                            dtaPageEnt.SeatMapEntity.cSeatss.ForEach(ent =>
                            {
                                // A seat matches a row by block number, and its Retsu letter then
                                // picks the column.
                                if (ent.iBlockNo == seat.BlockNo)
                                {
                                    switch (seat.Retsu)
                                    {
                                        // A seat is marked released only if its current status
                                        // equals SEAT_STATUS_RESERVED. Letters other than A–F are
                                        // ignored. Flags are only ever set to true here, never
                                        // cleared.
                                        case "A": if (ent.aSeki.strSeki == SEAT_STATUS_RESERVED) { ent.aSeki.IsReleasedSeat = true; } break;
                                        case "B": if (ent.bSeki.strSeki == SEAT_STATUS_RESERVED) { ent.bSeki.IsReleasedSeat = true; } break;
                                        case "C": if (ent.cSeki.strSeki == SEAT_STATUS_RESERVED) { ent.cSeki.IsReleasedSeat = true; } break;
                                        case "D": if (ent.dSeki.strSeki == SEAT_STATUS_RESERVED) { ent.dSeki.IsReleasedSeat = true; } break;
                                        case "E": if (ent.eSeki.strSeki == SEAT_STATUS_RESERVED) { ent.eSeki.IsReleasedSeat = true; } break;
                                        case "F": if (ent.fSeki.strSeki == SEAT_STATUS_RESERVED) { ent.fSeki.IsReleasedSeat = true; } break;
                                        default: break;
                                    }
                                }
                            });
                        }
                    }
                });
            }

            return dtaPageEnt;
        }

        /// <summary>
        /// 往路・復路の座席選択情報に基づいて、解放可能な座席の状態を置く
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <returns></returns>
        public SeatMapPageEntity SetReservedSeatByRSRuteSection(SeatMapPageEntity dtaPageEnt)
        {
            // Both the screen state and the route data come from localDataStore; the screen state
            // gives the trip direction and the route number used to find the section.
            DtaScrStt dtaScreen = this.localDataStore.GetDataStore<DtaScrStt>();
            DtaRSRute dtaRSRute = this.localDataStore.GetDataStore<DtaRSRute>();
            RSRuteSection rsrSection = null; //該当する路線の区間情報
            // This stays true unless the section, its HcTrain and its SeatSelection are all found
            // non-null, which guards the dereference in the check further down.
            Boolean seatSelIsNull = true;
            //経路情報がある場合、往路・復路の区間情報を取得する
            if (dtaRSRute != null && dtaRSRute.RouteInfos != null && dtaRSRute.RouteInfos.Count() > 0)
            {
                // One-way and outbound trips read the route whose OfukuKbn is "1", and return
                // trips read "2". Any other RoundTripKbn leaves rsrSection null, so nothing is
                // marked.
                if (dtaScreen.RoundTripKbn == ONE_WAY || dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                {
                    //往路

                    //該当する往復該当する往復路情報の取得
                    var routeInfo = localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Where(rou => rou.OfukuKbn == "1").FirstOrDefault();

                    // The section is the first one whose RosenNo equals the screen's RosenNo; if
                    // none matches, rsrSection stays null.
                    if (routeInfo != null && routeInfo.Sections != null && routeInfo.Sections.Count() > 0)
                    {
                        //該当する路線の区間情報を取得する
                        rsrSection = dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == "1").FirstOrDefault().Sections.Where(sec => sec.RosenNo == dtaScreen.RosenNo).FirstOrDefault();
                    }
                }
                else if (dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
                {
                    //復路

                    //該当する往復該当する往復路情報の取得
                    var routeInfo = localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Where(rou => rou.OfukuKbn == "2").FirstOrDefault();

                    // Same lookup as the outbound branch, applied to the return route.
                    if (routeInfo != null && routeInfo.Sections != null && routeInfo.Sections.Count() > 0)
                    {
                        //該当する路線の区間情報を取得する
                        rsrSection = dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == "2").FirstOrDefault()
                                                              .Sections.Where(sec => sec.RosenNo == dtaScreen.RosenNo).FirstOrDefault();
                    }
                }

                //レスポンスデータは中にオブジェクトがnullだか、否かを判断する
                if (rsrSection != null
                    && rsrSection.HcTrain != null
                    && rsrSection.HcTrain.SeatSelection != null)
                {
                    // Because of the short-circuit && in the check below,
                    // rsrSection.HcTrain.SeatSelection is read only after this flag becomes false.
                    seatSelIsNull = false;
                }
            }



            //レスポンスデータは中に座席選択情報がnullしないの場合
            if (!seatSelIsNull && rsrSection.HcTrain.SeatSelection.Count() > 0)
            {

                // Each selection record is applied to the rows of the current car (GoshaNo equal
                // to GsNo) whose block number matches.
                rsrSection.HcTrain.SeatSelection.ToList().ForEach(rsrSeat =>
                {
                    if (dtaPageEnt.SeatMapEntity != null && dtaPageEnt.SeatMapEntity.cSeatss != null)
                    {
                        // Records for other cars are skipped without changing anything.
                        if (rsrSeat.GoshaNo == dtaPageEnt.GsNo)
                        {
                            dtaPageEnt.SeatMapEntity.cSeatss.ForEach(entSeat =>
                            {
                                if (entSeat.iBlockNo == rsrSeat.BlockNo)
                                {
                                    //列：A
                                    if (rsrSeat.ASeki != null)
                                    {
                                        // Each column flag is a nullable bool: null or false
                                        // leaves the seat as it is, and true marks it released.
                                        // Unlike SetReservedSeatByNadtil, the seat's reserved
                                        // status is not checked here.
                                        if ((bool)rsrSeat.ASeki)
                                        {
                                            entSeat.aSeki.IsReleasedSeat = true;
                                        }
                                    }
                                    //列：B
                                    if (rsrSeat.BSeki != null)
                                    {
                                        // Column B follows the same rule as A, so only an explicit
                                        // true changes the seat.
                                        if ((bool)rsrSeat.BSeki)
                                        {
                                            entSeat.bSeki.IsReleasedSeat = true;
                                        }
                                    }
                                    //列：C
                                    if (rsrSeat.CSeki != null)
                                    {
                                        // Column C follows the same rule: an explicit true marks
                                        // the seat, and anything else leaves it.
                                        if ((bool)rsrSeat.CSeki)
                                        {
                                            entSeat.cSeki.IsReleasedSeat = true;
                                        }
                                    }
                                    //列：D
                                    if (rsrSeat.DSeki != null)
                                    {
                                        // Column D follows the same rule, and a seat already
                                        // released stays released.
                                        if ((bool)rsrSeat.DSeki)
                                        {
                                            entSeat.dSeki.IsReleasedSeat = true;
                                        }
                                    }
                                    //列：E
                                    if (rsrSeat.ESeki != null)
                                    {
                                        // Column E follows the same rule, setting IsReleasedSeat
                                        // only when the flag is true.
                                        if ((bool)rsrSeat.ESeki)
                                        {
                                            entSeat.eSeki.IsReleasedSeat = true;
                                        }
                                    }
                                    //列：F
                                    if (rsrSeat.FSeki != null)
                                    {
                                        // Column F follows the same rule as the other five
                                        // columns.
                                        if ((bool)rsrSeat.FSeki)
                                        {
                                            entSeat.fSeki.IsReleasedSeat = true;
                                        }
                                    }
                                }
                            });
                        }

                    }
                });
            }

            // The same entity is returned, with matching seats now flagged as released.
            return dtaPageEnt;
        }
        #endregion
    }
}
