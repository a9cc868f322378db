/*
 * Part of the QR equipment commodity page view model that manages the train-list record held in
 * localDataStore and fills display fields on route entities. The first four methods replace or
 * edit the stored DtaTRList, either from the DtaFOBTlt store or from _historyReturnDtaTRList, and
 * most of them clear RoundTripType to mark a one-way trip. SetChoiceOtoKyuKbn and
 * SetEquipmentProductArea1 read route sections and ticket data to set entity flags. The remaining
 * members are predicates over the inKikaku field and the current operation mode.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.EntityFrameworkCore;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167 {
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel {
        public void SetOnewardDtaTRList() {
            // Stores a deep copy of the Fobtlt value, so later edits to the stored list leave the
            // DtaFOBTlt source untouched.
            var dtaTRList = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.DeepCopy();
            localDataStore.SetDataStore(dtaTRList);
            // 片道のため、RoundTripTypeを無しに変更する
            localDataStore.GetDataStore<DtaTRList>().RoundTripType = null;
        }

        /// <summary>
        /// 戻りのDtaTrListを設定する
        /// </summary>
        public void SetReturnwardDtaTRList() {
            var dtaTRList = _historyReturnDtaTRList.DeepCopy();
            localDataStore.SetDataStore(dtaTRList);
            // 片道のため、RoundTripTypeを無しに変更する
            localDataStore.GetDataStore<DtaTRList>().RoundTripType = null;
        }

        /// <summary>
        /// DtaTRList.RoundTripTypeを片道切符に変更する
        /// </summary>
        public void SetDtaTRListRoundTripTypeOneWay() {
            // Edits the fetched instance, then writes it back so the change goes through the
            // store's setter.
            var dtaTRList = localDataStore.GetDataStore<DtaTRList>();
            dtaTRList.RoundTripType = null;
            localDataStore.SetDataStore(dtaTRList);
        }

        /// <summary>
        /// DtaTRListに履歴返却用のDtaTRListを設定する
        /// </summary>
        public void SetDtaTRListHistoryReturnDtaTRList() {
            // Same as SetReturnwardDtaTRList, but RoundTripType is kept rather than cleared.
            var dtaTRList = _historyReturnDtaTRList.DeepCopy();
            localDataStore.SetDataStore(dtaTRList);
        }
        private void SetChoiceOtoKyuKbn(QREquipmentCommodityPageEntity entity) {
            // Works only on HcTrain sections, and only on the first of them that is flagged as a
            // discount area.
            var hcTrainSections = entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain));
            var rosen = hcTrainSections?.Where(x => x.DiscountAreaFlag)?.FirstOrDefault();

            // A section that already has Discounts is left alone.
            if (rosen != null && rosen.Discounts == null) {
                var seShubetu1 = string.Empty;
                var seShubetu2 = string.Empty;
                var seShubetu3 = string.Empty;

                // Picks the first ExTicket whose RosenB..RosennE range contains the section's
                // RosenNo.
                var ticket = localDataStore.GetDataStore<DtaItems>().DeepCopy().ExTickets?.Where(x => x.RosenB <= rosen.RosenNo && rosen.RosenNo <= x.RosennE).FirstOrDefault();


                if (ticket != null) {
                    // 往・生成個数の差が2
                    if (ticket.RosennE - ticket.RosenB == 2) {
                        // 往・生成個数3件のとき, Stn1・Stn2・Stn3の順で取得する
                        if (ticket.RosennE == rosen.RosenNo) {
                            // For example, with RosenB=3, RosennE=5 and RosenNo=5, the types come
                            // from sections 3, 4 and 5. If the section is not the range end, all
                            // three stay empty.
                            seShubetu1 = GetWakuCollection(hcTrainSections.Where(item => item.RosenNo == rosen.RosenNo - 2).FirstOrDefault());
                            seShubetu2 = GetWakuCollection(hcTrainSections.Where(item => item.RosenNo == rosen.RosenNo - 1).FirstOrDefault());
                            seShubetu3 = GetWakuCollection(rosen);
                        }
                    }
                    // 往・生成個数の差が1
                    else if (ticket.RosennE - ticket.RosenB == 1) {
                        // 復路表示の最終区間が対象の場合, Stn1・Stn2の順で取得する
                        if (ticket.RosennE == rosen.RosenNo) {
                            seShubetu1 = GetWakuCollection(hcTrainSections.Where(item => item.RosenNo == rosen.RosenNo - 1).FirstOrDefault());
                            seShubetu2 = GetWakuCollection(rosen);
                        }
                    }

                    // 和文表記・特定式別型
                    var facilities = new List<ItemsExFacility>();
                    var ticketFacility = new ItemsExFacility();

                    // 往・生成個数の差が2のとき, 検索条件にStn3を追加
                    if (ticket.RosennE - ticket.RosenB == 2) {
                        // All three section types must match. If ExFacilities is null, facilities
                        // becomes null and the later null-conditional lookup yields no match.
                        facilities = ticket.ExFacilities?.Where(tic => tic.SeSyubetu3 == seShubetu3 && tic.SeSyubetu2 == seShubetu2 && tic.SeSyubetu1 == seShubetu1).ToList();
                    }
                    // 往・生成個数の差が1のとき, 検索条件からStn3を除外
                    else if (ticket.RosennE - ticket.RosenB == 1) {
                        facilities = ticket.ExFacilities?.Where(tic => tic.SeSyubetu2 == seShubetu2 && tic.SeSyubetu1 == seShubetu1).ToList();
                    }

                    // A facility must also match the section's reserved fare code. When the span
                    // is neither 1 nor 2, facilities stays an empty list, so nothing matches.
                    ticketFacility = facilities?.Where(tic => tic.RyoKikakuCd == rosen.ReservedKikakuCode).FirstOrDefault();

                    // 対象となる料金規格があった場合
                    if (ticketFacility != null) {
                        // ChoiceOtoKyuKbn is set only for these two categories. Otherwise it keeps
                        // its current value.
                        if (ticketFacility.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.SellTable) || ticketFacility.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.RyowariFreeSell)) {
                            entity.ChoiceOtoKyuKbn = ticketFacility.OtokyuSyoKbn;
                        }
                    }

                }
            }
        }

        private bool IsInKikaku(ItemsExFacility x) => inKikaku.Contains(x.RyoKikakuCd);

        private void SetEquipmentProductArea1(QRRouteInformationAreaEntity routeInfo) {
            if (routeInfo.StrainSkbt == "1") {
                // If every section has EquipmentProductArea3 set, area 1 is hidden. An empty list
                // also lands here, which guards the Last() call below.
                if (_entity.RouteInformationAreaInfo.Where(item => !item.EquipmentProductArea3).Count() == 0) {
                    routeInfo.EquipmentProductArea1 = false;
                }
                else {
                    routeInfo.EquipmentProductArea1 = true;
                    if (routeInfo.Discounts != null && _entity.RouteInformationAreaInfo.Last().EquipmentProductArea3) {
                        routeInfo.Discounts.IsShowSpace = true;
                    }
                }
            }
        }

        /// <summary>
        /// True when the saved search condition belongs to the operation mode currently held in
        /// DtaScrStt.
        /// </summary>
        private bool IsCurrentOperationMode(Lastsearchcond item) => item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode;
    }

}
