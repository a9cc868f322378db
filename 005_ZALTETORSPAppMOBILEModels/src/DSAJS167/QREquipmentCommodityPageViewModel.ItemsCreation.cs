/*
 * Builds the DtaItems payload from deep copies of the DtaItems held in localDataStore. SetDtaItems
 * walks the routes whose StrainSkbt is "1". For each route it takes a fresh copy of the store,
 * finds that route's section and the ex ticket whose RosenB..RosennE span covers it, then narrows
 * the section's facilities and the ticket's fare entries to those matching the selected seats and
 * the checked discount. SetDtaItemTicketOnly instead returns every route's section with its
 * facilities cleared. Both then fill DiscountFareTickets, switching to the return-ticket variant
 * when JudgeTicketOnewayInfo and IsShowTowDiscountFareTicketArea both hold.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using SkiaSharp;
using Mopups.Services;
using Microsoft.Identity.Client;
using ZALTETOR.SPApp.MOBILE.Common;
using System;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    /// <summary>
    /// Class to manage QREquipmentCommodityPageViewModel
    /// </summary>
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog

    {
        #region Create Item(First call)
        /// <summary>
        /// Referred by FileName :20.3.B->DSBSCMNPPX_(21)tri出力情報修正.pptx section 【DTA10】および【DTA12】の生成/tri_Create
        /// branch by tri patern 12,34
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private DtaItems SetDtaItems()
        {
            // res keeps the stored values except Sections, DiscountFareTickets and ExTickets,
            // which are overwritten before it is returned.
            DtaItems res = localDataStore.GetDataStore<DtaItems>().DeepCopy();

            // These accumulate across routes: tmpSections gets one entry per target route, while
            // tmpTickets gets an entry only for a route whose emitsTicket ends true.
            List<ItemsSection> tmpSections = new();
            List<ItemsExTicket> tmpTickets = new();

            // 座席種別を取り出す
            string seShubetu1 = string.Empty;
            string seShubetu2 = string.Empty;
            string seShubetu3 = string.Empty;

            // The discount comes from the first route that has Discounts, taking its first checked
            // binding entry; if there is none, fares are matched by each route's
            // ReservedKikakuCode instead. The same discount object serves every route and
            // facility.
            var discountRoute = _entity.RouteInformationAreaInfo.Where(x => x.Discounts != null).FirstOrDefault();
            var discount = discountRoute?.Discounts?.ViewDisCountBindingContext?.Where(x => x.CheckFlag).FirstOrDefault();

            //対象路線のみ走査
            var targetRosens = _entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1");
            foreach (var rosen in targetRosens)
            {
                // Set for the last route of a two- or three-route span, and also whenever a
                // facility has no WakuForHorizontal; a route whose span has RosenB equal to
                // RosennE emits only by that second way.
                bool emitsTicket = false;

                // データストア取り出し(网络票もFARE发行区间もここで取る)
                var dtaItemsCopy = localDataStore.GetDataStore<DtaItems>().DeepCopy();
                // A fresh copy per route keeps the narrowing of section.Facilities and of the
                // ticket's ExFacilities for one route out of the next route's lookups.
                var sections = new List<ItemsSection>(dtaItemsCopy.Sections);
                var exTickets = new List<ItemsExTicket>(dtaItemsCopy.ExTickets);
                // These lists grow across all six facilities of the route, and the section and
                // ticket arrays are rebuilt from the whole lists after each selected entry, so the
                // last rebuild holds every match so far.
                var chosenFacilities = new List<ItemsFacility>();
                var chosenFares = new List<ItemsExFacility>();

                // Becomes coveringTicket as soon as a selected slot is processed; until then it is
                // a new, empty ticket.
                var outputTicket = new ItemsExTicket();
                var section = sections.Where(x => x.RosenNo == rosen.RosenNo).FirstOrDefault()!;
                var sectionFacilities = section?.Facilities;
                // The span is inclusive: a ticket with RosenB 2 and RosennE 4 covers routes 2, 3
                // and 4, and the first such ticket wins.
                var coveringTicket = exTickets.Where(x => x.RosenB <= rosen.RosenNo && x.RosennE >= rosen.RosenNo).FirstOrDefault()!;// 不一致時の後段の判定のため保持しておく
                // The ticket's own fare entries. Its ExFacilities is replaced with the chosen entries
                // once a facility is matched, so later facilities of this route look up here.
                var coveringFares = coveringTicket.ExFacilities;
                #region coveringTicket.SeSyubetu applies to multiple sections
                // The slots are reset for each route, so in a single-route span they stay empty
                // strings during the fare match.
                seShubetu1 = string.Empty;
                seShubetu2 = string.Empty;
                seShubetu3 = string.Empty;
                // Three-route span: the route's position in the span decides which neighbours fill
                // slots 1 to 3. For example, with RosenB 1 and RosennE 3, route 1 fills slot 1 and
                // routes 2 and 3 fill slots 2 and 3, while route 3 fills slot 3 and sets emitsTicket.
                if (coveringTicket.RosennE - coveringTicket.RosenB == 2)
                {
                    if (coveringTicket.RosennE - rosen.RosenNo == 2)
                    {
                        // Neighbours are looked up by RosenNo plus or minus one or two among the
                        // StrainSkbt "1" routes only; when a neighbour is not there,
                        // FirstOrDefault passes null to GetWakuCollection.
                        seShubetu1 = this.GetWakuCollection(rosen);
                        seShubetu2 = this.GetWakuCollection(targetRosens.Where(item => item.RosenNo == rosen.RosenNo + 1).FirstOrDefault());
                        seShubetu3 = this.GetWakuCollection(targetRosens.Where(item => item.RosenNo == rosen.RosenNo + 2).FirstOrDefault());
                    }
                    else if (coveringTicket.RosennE - rosen.RosenNo == 1)
                    {
                        seShubetu1 = this.GetWakuCollection(targetRosens.Where(item => item.RosenNo == rosen.RosenNo - 1).FirstOrDefault());
                        seShubetu2 = this.GetWakuCollection(rosen);
                        seShubetu3 = this.GetWakuCollection(targetRosens.Where(item => item.RosenNo == rosen.RosenNo + 1).FirstOrDefault());

                    }
                    else
                    {
                        emitsTicket = true;    // to mark at ExTicket
                        seShubetu1 = this.GetWakuCollection(targetRosens.Where(item => item.RosenNo == rosen.RosenNo - 2).FirstOrDefault());
                        seShubetu2 = this.GetWakuCollection(targetRosens.Where(item => item.RosenNo == rosen.RosenNo - 1).FirstOrDefault());
                        seShubetu3 = this.GetWakuCollection(rosen);
                    }
                }
                else if (coveringTicket.RosennE - coveringTicket.RosenB == 1)
                {
                    // Two-route span: the first route fills slot 1 and the second fills slot 2,
                    // and only the second sets emitsTicket.
                    if (coveringTicket.RosennE - rosen.RosenNo == 1)
                    {
                        seShubetu1 = this.GetWakuCollection(rosen);
                        seShubetu2 = this.GetWakuCollection(targetRosens.Where(item => item.RosenNo == rosen.RosenNo + 1).FirstOrDefault());
                    }
                    else
                    {
                        emitsTicket = true;
                        seShubetu1 = this.GetWakuCollection(targetRosens.Where(item => item.RosenNo == rosen.RosenNo - 1).FirstOrDefault());
                        seShubetu2 = this.GetWakuCollection(rosen);
                    }
                }
                #endregion

                // The facilities are checked in this fixed order, and null entries are skipped;
                // those with WakuForHorizontal take the first path, and the others scan Waku1 to
                // MAX_WAKU.
                foreach (QRRouteInformationAreaEntity.FacilityInfo fac in new List<QRRouteInformationAreaEntity.FacilityInfo>
                                    { rosen.HazaFacility, rosen.HazaTrainDeskFacility, rosen.RozaFacility, rosen.RozaTrainDeskFacility, rosen.AzaFacility, rosen.FreeFacility })
                {
                    
                    // These are reset for each facility, so a lookup that fails for one facility
                    // does not reuse the previous facility's match.
                    var facilityItem = new ItemsFacility();
                    var fareCandidates = new List<ItemsExFacility>();
                    var chosenFare = new ItemsExFacility();
                    // The horizontal path has no early exit, so several selected horizontal
                    // facilities of one route can each add a match.
                    if (fac is not null && fac.WakuForHorizontal is not null)
                    {
                        if (fac.WakuForHorizontal.IsSelected)
                        {
                            // For these two codes a KiwariKubun of "0" is set to null on the
                            // shared discount object itself, so it stays null for later facilities
                            // and routes.
                            if (discount?.KikakuCode == "298" || discount?.KikakuCode == "282")
                            {
                                if (discount?.KiwariKubun == "0" && discount is not null)
                                {
                                    discount.KiwariKubun = null;
                                }
                            }
                            // 指定席付属券は指定席待合室券のみ、他は全て当日乗車日用発券情報から取得する
                            if (fac == rosen.HazaTrainDeskFacility || fac == rosen.RozaTrainDeskFacility)
                            {
                                // 指定席用をいけてみる
                                facilityItem = sectionFacilities.Where(x => x.SeShubetu == fac.WakuForHorizontal.seShubetu
                                    && x.Incidental == TrainDesk).FirstOrDefault();
                            }
                            else
                            {
                                // TrainDesk facilities match only section entries whose Incidental
                                // is TrainDesk, and all others match only entries whose Incidental
                                // differs, both keyed by SeShubetu.
                                facilityItem = sectionFacilities.Where(x => x.SeShubetu == fac.WakuForHorizontal.seShubetu
                                    && x.Incidental != TrainDesk).FirstOrDefault();
                            }

                            // 区間証明作成用、途中下車用の連設数値は、連設形式券と往復データの有無からこの場合は2つだけ
                            if (coveringTicket.RosennE - coveringTicket.RosenB == 2)
                            {
                                // A three-route span must match all three slots; otherwise only
                                // slots 1 and 2 are compared. For example, route 3 of span 1..3
                                // with slots A, B and C keeps entries whose SeSyubetu1, 2 and 3
                                // are A, B and C.
                                fareCandidates = coveringFares.Where(tic =>
                                    tic.SeSyubetu3 == seShubetu3 && tic.SeSyubetu2 == seShubetu2 && tic.SeSyubetu1 == seShubetu1).ToList();
                            }
                            else
                            {
                                fareCandidates = coveringFares.Where(tic =>
                                    tic.SeSyubetu2 == seShubetu2 && tic.SeSyubetu1 == seShubetu1).ToList();
                            }
                            // 割引区分
                            if (discount is null)
                            {
                                // (全件選択前は入力地で引く、全件選択後は)料金企画券取ってくる, 37 is 空き 38 is 窓口係員 opne system is Non
                                chosenFare = fareCandidates.Where(tic => tic.RyoKikakuCd == rosen.ReservedKikakuCode).FirstOrDefault()!;
                            }
                            else
                            {
                                // With a discount, both the code and the KiwariKubun must match. A
                                // KiwariKubun nulled above matches entries whose RyoKiwariKbn is
                                // "0" for these two codes, read as null in the same way.
                                chosenFare = fareCandidates.Where(tic =>
                                    tic.RyoKikakuCd == discount?.KikakuCode
                                    && ((tic.RyoKiwariKbn == "0" && (tic.RyoKikakuCd == "298" || tic.RyoKikakuCd == "282")) ? null : tic.RyoKiwariKbn) == discount?.KiwariKubun).FirstOrDefault()!;
                            }

                            // 詳細情報：面積
                            var chosenWaku = facilityItem?.Wakus?.Where(wk => wk.WakuNo == chosenFare?.WakuNo
                                               && wk.WkShu == chosenFare?.WkShu).FirstOrDefault();
                            // Wakus is replaced by the single frame whose WakuNo and WkShu equal
                            // the chosen fare's; if no frame matches, the full array stays.
                            if (chosenWaku is not null)
                            {
                                facilityItem.Wakus = new Waku[1];
                                facilityItem.Wakus[0] = chosenWaku;
                            }

                            // 添字の関係から選択した場所のみ詰めているため、リスト直接いじりは御法度。Nulll約していない場合のみAddすること、念押しで丁寧に
                            if (chosenFare is not null)
                            {
                                // On this path a fare is required but a facility is not, so a fare
                                // can be added without its facility and the two lists can differ
                                // in length.
                                if (facilityItem is not null)
                                {
                                    chosenFacilities.Add(facilityItem);
                                }
                                chosenFares.Add(chosenFare);
                            }

                            // This runs for every selected horizontal facility, even when nothing
                            // was added, so an unmatched first selection leaves the section with
                            // an empty array.
                            section.Facilities = chosenFacilities.ToArray();
                            outputTicket = coveringTicket;
                            // Distinct drops repeated entries under ItemsExFacility's equality, so
                            // a fare matched by two horizontal facilities can appear once.
                            outputTicket.ExFacilities = chosenFares.Distinct().ToArray();
                        }
                    }
                    else if (fac is not null)
                    {
                        // Any non-null facility without WakuForHorizontal marks the route as
                        // emitting, even when none of its slots is selected.
                        emitsTicket = true;

                        // Not include airous
                        for (var i = 1; i <= MAX_WAKU; i++)
                        {
                            // The Waku1.. properties are read by name through reflection; the
                            // null-forgiving operator assumes each name up to MAX_WAKU exists on
                            // FacilityInfo.
                            var target = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                               .GetProperty($"Waku{i}")!.GetValue(fac);
                            if (target is not null && target.IsSelected)
                            {
                                // The same "0"-to-null rewrite, here made on the slot object
                                // itself.
                                if (target.KikakuCode == "298" || target.KikakuCode == "282")
                                {
                                    if (target.KiwakiKbn == "0")
                                    {
                                        target.KiwakiKbn = null;
                                    }
                                }
                                // 指定席付属券は指定席待合室券のみ、他は全て当日乗車日用発券情報から取得する
                                if (fac == rosen.HazaTrainDeskFacility || fac == rosen.RozaTrainDeskFacility)
                                {
                                    // 指定席用をいけてみる
                                    facilityItem = sectionFacilities.Where(x => x.SeShubetu == target.seShubetu
                                        && x.Incidental == TrainDesk).FirstOrDefault();
                                }
                                else
                                {
                                    facilityItem = sectionFacilities.Where(x => x.SeShubetu == target.seShubetu
                                        && x.Incidental != TrainDesk).FirstOrDefault();
                                }

                                // 区間証明作成用、途中下車用の連設数値は、連設形式券と往復データの有無からこの場合は2つだけ
                                fareCandidates = coveringFares.Where(tic => tic.SeSyubetu1 == target.seShubetu).ToList();

                                // 割引状態ではない括弧は全件選択前は入力地で引く、全件選択後は割引仕事済み
                                if (fareCandidates is not null)
                                {
                                    // The rewrite is made on the fare entry objects themselves, so
                                    // it persists for later facilities of this route.
                                    foreach (var detail in fareCandidates)
                                    {
                                        if (detail.RyoKikakuCd == "298" || detail.RyoKikakuCd == "282")
                                        {
                                            if (detail.RyoKiwariKbn == "0")
                                            {
                                                detail.RyoKiwariKbn = null;
                                            }
                                        }
                                    }
                                }
                                // With both sides rewritten, "0" matches as null on both sides;
                                // for example, a slot with KikakuCode "298" and KiwakiKbn "0"
                                // matches an entry with RyoKikakuCd "298" and RyoKiwariKbn "0".
                                chosenFare = (fareCandidates is not null) ? fareCandidates.Where(tic =>
                                                        tic.RyoKikakuCd == target.KikakuCode && tic.RyoKiwariKbn == target.KiwakiKbn).FirstOrDefault()! : null!;

                                // 詳細情報：面積
                                var chosenWaku = facilityItem?.Wakus?.Where(wk => wk.WakuNo == chosenFare?.WakuNo
                                                   && wk.WkShu == chosenFare?.WkShu).FirstOrDefault();
                                if (chosenWaku is not null)
                                {
                                    facilityItem.Wakus = new Waku[1];
                                    facilityItem.Wakus[0] = chosenWaku;
                                }

                                // 添字の関係から選択した場所のみ詰めているため、リスト直接いじりは御法度。Nulll約していない場合のみAddすること、念押しで丁寧に
                                if (facilityItem is not null)
                                {
                                    // Here both lists grow only when a facility was found, but
                                    // chosenFare may still be null.
                                    chosenFacilities.Add(facilityItem);
                                    chosenFares.Add(chosenFare!);
                                }

                                section.Facilities = chosenFacilities.ToArray();//寝台特急は3席あるので切り分ける
                                outputTicket = coveringTicket;
                                outputTicket.ExFacilities = chosenFares.ToArray();
                                // Only the first selected slot of this facility is used.
                                break;
                            }
                        }

                        // Stop scanning the facilities once a selected seat has been collected.
                        if (chosenFacilities.Count() != Non.ToDecimal() && chosenFares.Count() != Non.ToDecimal())
                        {
                            // This test runs only after a non-horizontal facility, but it counts
                            // entries added by earlier horizontal facilities too, so an earlier
                            // horizontal match also ends the scan here.
                            break;
                        }
                    }
                }

                // The section is added for each target route, whether or not any facility matched.
                tmpSections.Add(section);

                if (emitsTicket)
                {
                    // An emitting route must carry a first fare entry that is not null; otherwise
                    // an Exception is thrown and SetDtaItems returns nothing.
                    if (outputTicket.ExFacilities == null || outputTicket.ExFacilities.Count() == Non.ToDecimal() || outputTicket.ExFacilities[0] == null)
                    {
                        throw new Exception("tickets.ExFacilities is Non");
                    }

                    // Only the emitting route's copy is added, so a multi-route span yields one
                    // ticket whose fares were matched using the slots of all its routes.
                    tmpTickets.Add(outputTicket);
                }
            }

            //セクションリストを変換
            res.Sections = tmpSections.ToArray();

            //割引券情報リストの集計
            res.DiscountFareTickets = SetItemsDiscountFareTicket();
            // SetItemsDiscountFareTicket always runs first, and the return-ticket result replaces
            // it only when both checks hold.
            if (JudgeTicketOnewayInfo() && IsShowTowDiscountFareTicketArea())
            {
                //片道発券の場合
                res.DiscountFareTickets = SetItemsDiscountFareReturnTicket();
            }

            //想定外の利用区間対応
            res.ExTickets = tmpTickets.ToArray();

            return res;
        }

        /// <summary>
        /// Section 指定なし
        /// </summary>
        /// <returns></returns>
        private DtaItems SetDtaItemTicketOnly()
        {
            // Unlike SetDtaItems, every route is included regardless of StrainSkbt, and ExTickets
            // keeps its stored value.
            DtaItems? res = localDataStore.GetDataStore<DtaItems>().DeepCopy();

            var tmpSections = new List<ItemsSection>();

            foreach (var rosen in _entity.RouteInformationAreaInfo)
            {
                // DataStore retrieve
                var dtaItemsCopy = localDataStore.GetDataStore<DtaItems>().DeepCopy();
                // Each route takes its section from its own fresh copy, keyed by RosenNo.
                var sections = new List<ItemsSection>(dtaItemsCopy.Sections);

                var section = sections.Where(x => x.RosenNo == rosen.RosenNo).FirstOrDefault()!;
                // Facilities are cleared, so each section carries its route data without any seat
                // information.
                section.Facilities = null;

                tmpSections.Add(section);
            }

            res.Sections = tmpSections.ToArray();

            //割引券情報リストの集計
            res.DiscountFareTickets = SetItemsDiscountFareTicket();
            if (JudgeTicketOnewayInfo() && IsShowTowDiscountFareTicketArea())
            {
                //片道発券の場合
                res.DiscountFareTickets = SetItemsDiscountFareReturnTicket();
            }
            // Sections and DiscountFareTickets are rebuilt here, and all other fields keep the
            // stored copy's values.
            return res;
        }
        #endregion

    }
}
