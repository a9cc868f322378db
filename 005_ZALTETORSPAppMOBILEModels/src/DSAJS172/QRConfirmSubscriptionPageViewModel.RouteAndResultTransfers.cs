/*
 * Moves screen state between typed records in the shared localDataStore: each method reads one or
 * more records by type, copies or derives values, and writes a record back with SetDataStore so
 * later reads of that type see the change. The log method records a back-navigation event in the
 * interface record. ItemTransferToDtaRSRute and ItemTransferToDtaRARCon2 each remove the entries
 * for one hope number and renumber the rest, one on route data and one on stored fare results.
 * Other methods copy the current fare result, a search condition or QR ticket device data into
 * their target records, and GetRSRuteTicket supplies the ticket used for the QR valid date.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Builds an operation log entry for going back from DSAJS172 to DSAJS201 and stores it as
        /// the OperationLog of the interface record, replacing any entry already there.
        /// </summary>
        public void ItemTransferToDtcIfdataOpeLog10()
        {
            DtcIfdata dtcIfData = localDataStore.GetDataStore<DtcIfdata>();
            DtaScrStt dataScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // The start time keeps milliseconds, so two events in the same second still get
            // distinct timestamps.
            OperationLog operationLog = new()
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dataScrStt.TransitionParent,
                ScreenName = "DSAJS172",
                NextScreenName = "DSAJS201",
                OperationName = OPE_LOG_BACK_PREVIOUS_SCREEN_EVENT,
                Param01 = OPE_LOG_BACK_PREVIOUS_SCREEN_TEXT,
                Param02 = dataScrStt.OperationMode,
                Param03 = dataScrStt.ReservationKbn,
                Param04 = dataScrStt.BusinessKbn,
                Param05 = dataScrStt.OrderHope,
                Param06 = dataScrStt.RoundTripKbn
            };
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // Param07 is always written as an empty string, not left unset.
            operationLog.Param07 = string.Empty;
            operationLog.Param08 = dtaNadtil.UkeNo1;
            operationLog.Param09 = dtaNadtil.UkeNo2;
            operationLog.Param10 = dtaNadtil.UkeNo3;
            operationLog.Param11 = dtaNadtil.YoyakuNo;
            operationLog.Param12 = dtaNadtil.PnrRef;
            operationLog.Param13 = dtaNadtil.YoyakujyunNo?.ToString();
            operationLog.Param14 = dtaNadtil.JiukeNo;
            operationLog.Param15 = dtaNadtil.YaukeNo;
            operationLog.Param16 = dataScrStt.JoshahenkoKbn;
            operationLog.Param17 = dataScrStt.ChangeAfterStartUseFlg;
            operationLog.Param18 = dataScrStt.AdditionalTicketsFlg;

            // Param19 and Param20 carry the same PnrRef and order number as Param12 and Param13.
            // The order number becomes null rather than an empty string when it has no value.
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                operationLog.Param20 = dtaNadtil.YoyakujyunNo.HasValue ? dtaNadtil.YoyakujyunNo.Value.ToString() : null;
            }

            dtcIfData.OperationLog = operationLog;
            // The record must be written back because the log was attached to the instance read
            // from the store.
            localDataStore.SetDataStore(dtcIfData);
        }


        /// <summary>
        /// Removes every route entry whose DesiredOrder equals the selected tab number and closes
        /// the gap. For example, orders {1, 1, 2, 3} with tab 2 selected leave {1, 1, 3}, which
        /// become {1, 1, 2}.
        /// </summary>
        public void ItemTransferToDtaRSRute(int selectedHopeTabNo)
        {
            DtaRSRute dataRsRute = localDataStore.GetDataStore<DtaRSRute>();
            int kiboNo = 1;

            // 選択された希望順のDataを削除
            dataRsRute.RouteInfos = dataRsRute.RouteInfos.Where(x => x.DesiredOrder != selectedHopeTabNo)
                                                         .ToArray();
            kiboNo = 1;
            // Grouping by DesiredOrder before renumbering keeps entries that shared one hope
            // number together under one new number. Ascending key order keeps the relative order
            // of the hopes.
            foreach (var group in dataRsRute.RouteInfos.GroupBy(x => x.DesiredOrder).OrderBy(x => x.Key))
            {
                group.ToList().ForEach(x => x.DesiredOrder = kiboNo);
                kiboNo++;
            }

            localDataStore.SetDataStore<DtaRSRute>(dataRsRute);
        }


        /// <summary>
        /// Sets QrTicketFlg on the route record to "1" only when operation mode and reservation
        /// kind are both "1" and the route for the current hope has an express ticket with
        /// HakkenKbn "4". In every other case the flag is written as null, clearing any earlier
        /// value.
        /// </summary>
        public void ItemTransferToDtaRSRuteAi403()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

            string qrTicketFlg = null;

            if ("1".Equals(dtaScrStt.OperationMode) &&
                "1".Equals(dtaScrStt.ReservationKbn))
            {
                // Uses "1" when OrderHope is null or empty.
                int order = string.IsNullOrEmpty(dtaScrStt.OrderHope) ? "1".ToInt() : dtaScrStt.OrderHope.ToInt();

                RouteInfo routeInfo = dtaRSRute.RouteInfos.FirstOrDefault(x => x.DesiredOrder == order);

                // If no route has that hope number, the flag stays null.
                if (routeInfo != null)
                {
                    if (routeInfo.ExTickets.Any(x => x.HakkenKbn == "4"))
                    {
                        qrTicketFlg = "1";
                    }
                }
            }
            dtaRSRute.QrTicketFlg = qrTicketFlg;
            localDataStore.SetDataStore<DtaRSRute>(dtaRSRute);
        }

        /// <summary>
        /// Copies the current fare result into the result list, keyed by the current hope number.
        /// An existing entry with that number is overwritten in place, and otherwise a new one is
        /// appended. The point info comes from a different record, DtaRLInfo.
        /// </summary>
        private void ItemTransferToDtaRARCon1()
        {
            // A new empty record is used when none is stored, so the first call still creates the
            // list.
            DtaRARCon dtaRARCon = localDataStore.GetDataStore<DtaRARCon>() ?? new DtaRARCon();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaRARslt dtaRARslt = localDataStore.GetDataStore<DtaRARslt>();
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();

            // The array is copied into a list so an entry can be appended, then turned back into
            // an array.
            List<RARsltInfo> raRsltInfo = dtaRARCon.RaRsltInfo?.ToList() ?? new List<RARsltInfo>();

            RARsltInfo info = raRsltInfo.FirstOrDefault(x => x.DesiredOrder == dtaScrStt.OrderHope.ToInt());
            if (info == null)
            {
                info = new RARsltInfo();
                raRsltInfo.Add(info);
            }

            info.DesiredOrder = dtaScrStt.OrderHope.ToInt();
            // Deep copies keep the stored entry independent of later changes to the fare result
            // record.
            info.NumOfPassengers = dtaRARslt.NumOfPassengers.DeepCopy();
            info.UnitRyokin = dtaRARslt.UnitRyokin.DeepCopy();
            info.TotalRyokin = dtaRARslt.TotalRyokin.DeepCopy();
            // A null Tickets value stays null instead of being copied.
            info.Tickets = dtaRARslt.Tickets != null ? dtaRARslt.Tickets.DeepCopy() : null;
            info.ExTicket = dtaRARslt.ExTicket.DeepCopy();
            info.PointInfo = dtaRLInfo.PointInfo.DeepCopy();

            dtaRARCon.RaRsltInfo = raRsltInfo.ToArray();

            localDataStore.SetDataStore<DtaRARCon>(dtaRARCon);
        }

        /// <summary>
        /// Drops the result entries for the selected hope and numbers the rest by their position in
        /// the array. For example, entries with orders 1, 2 and 3 and tab 1 selected leave two
        /// entries, now numbered 1 and 2. Numbering follows array position, not the old
        /// DesiredOrder values.
        /// </summary>
        public void ItemTransferToDtaRARCon2(int selectedHopeTabNo)
        {
            DtaRARCon dataRARCon = localDataStore.GetDataStore<DtaRARCon>();
            int kiboNo = 1;

            // 選択された希望順のDataを削除
            dataRARCon.RaRsltInfo = dataRARCon.RaRsltInfo.Where(x => x.DesiredOrder != selectedHopeTabNo)
                                                         .ToArray();
            dataRARCon.RaRsltInfo.ToList().ForEach(x => x.DesiredOrder = kiboNo++);

            localDataStore.SetDataStore<DtaRARCon>(dataRARCon);
        }

        /// <summary>
        /// Replaces the whole result list with one placeholder entry. Its DesiredOrder is 0, all
        /// counts and amounts are zero and all text fields are empty, and each nested array holds
        /// exactly one such zeroed element.
        /// </summary>
        public void ItemTransferToDtaRARCon3()
        {
            DtaRARCon dtaRARCon = localDataStore.GetDataStore<DtaRARCon>();
            RARsltInfo info = new RARsltInfo
            {
                DesiredOrder = 0,
                NumOfPassengers = new NumOfPassengers { AdultCnt = 0, ChildCnt = 0 },
                UnitRyokin = new UnitRyokin { AdultUnitRyokin = 0, ChildUnitRyokin = 0 },
                TotalRyokin = new TotalRyokin { AdultTotalRyokin = 0, ChildTotalRyokin = 0, TotalShiharai = 0 },
                Tickets = new RARsltTicket[] { new RARsltTicket { OfukuKbn = string.Empty, RosenNoB = 0, RosenNoE = 0, RefTotalUnchin = new RefTotalUnchin { AdultRefTotalUnchin = 0, ChildRefTotalUnchin = 0 } } },
                ExTicket = new RARsltExTicket[] { new RARsltExTicket { OfukuKbn = string.Empty, RosenNoB = 0, RosenNoE = 0, RefTotalRyokin = new RefTotalRyokin { AdultRefTotalRyokin = 0, ChildRefTotalRyokin = 0 } } },
                PointInfo = new PointInfo { PaymentType = string.Empty, GetPoints = 0, BonusPoints = 0, FuyoPointErrFlg = false, Processes = new Process[] { new Process { RoundTripType = string.Empty, StartSectionNumber = 0, EndSectionNumber = 0, UnitPoints = new UnitPoints { Adult = 0, Child = 0 }, BonusUnitPoints = new BonusUnitPoints[] { new BonusUnitPoints { BonusPointsName = string.Empty, BonusPointsType = string.Empty, Adult = 0, Child = 0 } }, PointFlg = false } }
                }
            };

            dtaRARCon.RaRsltInfo = new RARsltInfo[] { info };

            localDataStore.SetDataStore<DtaRARCon>(dtaRARCon);
        }

        /// <summary>
        /// Builds a new purchase condition from the search condition held in DtaOBCond and replaces
        /// the stored DtaPHCond.
        /// </summary>
        public void ItemTransferToDtaPHCond()
        {
            DtaPHCond dataPHCond = new DtaPHCond();
            DtaPHCond obcond = localDataStore.GetDataStore<DtaOBCond>().Obcond;

            dataPHCond.RoundTripType = obcond.RoundTripType;
            dataPHCond.TicketOnlyFlg = obcond.TicketOnlyFlg;
            dataPHCond.Adult = obcond.Adult;
            dataPHCond.Child = obcond.Child;
            dataPHCond.JousyaTimeOfUse = obcond.JousyaTimeOfUse;
            dataPHCond.JEkiCd = obcond.JEkiCd;
            dataPHCond.JEkiMei = obcond.JEkiMei;
            dataPHCond.KEkiCd = obcond.KEkiCd;
            dataPHCond.KEkiMei = obcond.KEkiMei;
            dataPHCond.HcKbn = obcond.HcKbn;
            dataPHCond.SerchKbn = obcond.SerchKbn;
            dataPHCond.ZtTrainFlg = obcond.ZtTrainFlg;
            dataPHCond.ZtTrainCnt = obcond.ZtTrainCnt;
            dataPHCond.TokaiKansenFlg = obcond.TokaiKansenFlg;
            dataPHCond.KansenFlg = obcond.KansenFlg;
            dataPHCond.KosokuJogaiFlg = obcond.KosokuJogaiFlg;
            dataPHCond.ZairaiFlg = obcond.ZairaiFlg;
            dataPHCond.LocalJogaiFlg = obcond.LocalJogaiFlg;
            dataPHCond.KiboCnt = obcond.KiboCnt;
            dataPHCond.MuryoKbn = obcond.MuryoKbn;
            dataPHCond.HankanShitei = obcond.HankanShitei;
            dataPHCond.JiYoyakuShitei = obcond.JiYoyakuShitei;
            dataPHCond.WbSbt = obcond.WbSbt;
            dataPHCond.SyokaiKessaiDay = obcond.SyokaiKessaiDay;
            dataPHCond.KaitashiFlg = obcond.KaitashiFlg;
            dataPHCond.KaishiFlg = obcond.KaishiFlg;
            dataPHCond.LocalFlg = obcond.LocalFlg;
            // These two fields are not taken from the source and are always cleared.
            dataPHCond.HikitsugiHgkSiteiUmu = null;
            dataPHCond.ShinomikenShiteiFlg = null;

            // Via stations and direct sections are rebuilt as new element objects, so the new
            // condition does not share elements with the source. A null source list stays null.
            dataPHCond.ViaStations = obcond.ViaStations?
                                           .Select(x => new ViaStation { KeiyuNo = x.KeiyuNo, KeiyuNamaeCd = x.KeiyuNamaeCd, Station = x.Station })
                                           .ToArray();
            dataPHCond.DirectSections = obcond.DirectSections?
                                           .Select(x => new DirectSection { TuBan = x.TuBan, DsdepartekiCd = x.DsdepartekiCd, DsarrivalekiCd = x.DsarrivalekiCd, KansenFlg = x.KansenFlg, KosokuJogaiFlg=x.KosokuJogaiFlg, ZairaiFlg= x.ZairaiFlg, LocalJogaiFlg= x.LocalJogaiFlg})
                                           .ToArray();


            localDataStore.SetDataStore<DtaPHCond>(dataPHCond);
        }

        /// <summary>
        /// Runs only when AdditionalTicketsFlg is "1". Otherwise nothing is read or written.
        /// </summary>
        public void ItemTransferToDtaQrticketdeviceinfo()
        {
            if (localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == "1")
            {
                var dtaQrticketdeviceinfo = localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
                var appLocalData = localDataStore.GetDataStore<AppLocalData>();
                var dataRsRute = localDataStore.GetDataStore<DtaRSRute>();

                // If no IDevicePermission implementation is registered, the identifier becomes
                // null.
                dtaQrticketdeviceinfo.DeviceIdentifier = DependencyService.Get<IDevicePermission>()?.GetDeviceUniqueID();
                // Any value other than "2", including null, gives round trip type "1".
                if (appLocalData.KaitashiOfukuKbn == "2")
                {
                    dtaQrticketdeviceinfo.RoundTripType = "2";
                }
                else
                {
                    dtaQrticketdeviceinfo.RoundTripType = "1";
                }
                if (dataRsRute.RouteInfos == null)
                {
                    dtaQrticketdeviceinfo.ValidDate = null;
                }
                else
                {
                    var rsRuteTicket = this.GetRSRuteTicket();

                    // The valid date is the first path's use date plus (YuKikan - 1) hours,
                    // formatted as yyyyMMdd. For example, a use time of 20:00 with YuKikan 5 adds
                    // 4 hours, giving 00:00 and so the next day's date. With YuKikan 1 it stays
                    // the use date.
                    dtaQrticketdeviceinfo.ValidDate = rsRuteTicket == null ? null : localDataStore.GetDataStore<DtaOBRslt>().Obrslt?.Paths[0]?.DateTimeOfUse.StringToDateTime().AddHours(rsRuteTicket.YuKikan - 1).ToString("yyyyMMdd");
                }

                localDataStore.SetDataStore<DtaQrTicketDeviceInfo>(dtaQrticketdeviceinfo);
            }
        }



        #region 非公開メソッド

        /// <summary>
        /// RSRuteTicket を取得する
        /// </summary>
        /// <returns>RSRuteTicket</returns>
        private RSRuteTicket GetRSRuteTicket()
        {
            // Only the tickets of the first route entry are examined.
            DtaRSRute dataRsRute = localDataStore.GetDataStore<DtaRSRute>();
            RSRuteTicket result = null;

            RSRuteTicket[] tickets = dataRsRute.RouteInfos[0]?.Tickets;

            if (tickets != null)
            {
                // Keeps the ticket with the widest span, RosenNoE minus RosenNoB. The strict
                // comparison keeps the earlier ticket on a tie. For example, spans (1,3), (2,6)
                // and (0,4) give 2, 4 and 4, so the second ticket is chosen.
                foreach (RSRuteTicket ticket in tickets)
                {
                    if (result == null)
                    {
                        result = ticket;
                    }
                    else
                    {
                        int ticketDiff = ticket.RosenNoE - ticket.RosenNoB;
                        int resultDiff = result.RosenNoE - result.RosenNoB;

                        if (ticketDiff > resultDiff)
                        {
                            result = ticket;
                        }
                    }
                }
            }

            // Null when the first route has no tickets array or the array is empty.
            return result;
        }
        #endregion
    }
}
