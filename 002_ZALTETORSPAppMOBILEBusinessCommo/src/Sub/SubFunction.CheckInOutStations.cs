/*
 * Decides which station pattern applies to a face-recognition check-in or check-out, then fills
 * the shared DtaWebCheckinOut record for that pattern. JudgeTempEkiAndForgetEnter reads the NA
 * detail data, the selected surrounding station and the device's round-trip type from the local
 * data store, and returns a ForgetEnterTempEkiPattern value. Each of the six setters resolves a
 * station code and takes its short kana name from the Appekekimst master. A master row is used
 * only if its Riyoukanoukubun is "3" or "4". Each setter then sets UseMultiQrTicket and
 * ArriveStationInOutTogether and writes the record back with SetDataStore.
 */
using System;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub.SubFunction;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub
{
    public static partial class SubFunction
    {
        /// <summary>
        /// 顔認証列車判定で得たNAドット既存データに入場未実績または仮駅入場未実績がある場合、仮駅または入場省略パターンの判定と取得の処理
        /// </summary>
        /// <param name="aBaseModel"></param>
        /// <param name="ContinuousProcessFlg"></param>
        /// <returns></returns>
        private static ForgetEnterTempEkiPattern JudgeTempEkiAndForgetEnter(ModelBase aBaseModel, bool ContinuousProcessFlg = false)
        {
            var dtaNadtil = aBaseModel.localDataStore.GetDataStore<DtaNadtil>();
            var dtaChkSta = aBaseModel.localDataStore.GetDataStore<DtaChkSta>();
            var deviceInfo = aBaseModel.localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
            // Null when QrNinshoKanri is null. Only the record with this smallest JininNo is
            // checked below.
            var minJininNo = dtaNadtil.QrNinshoKanri?.Min(v => v.JininNo);
            // 入場ステータス ( 既存データから取得)
            var nonSaleStation = dtaNadtil.QrNinshoKanri?.Where(v => v.OfukuKbn == deviceInfo.RoundTripType)
                .Where(v => v.KoteiSbt == 3)
                .FirstOrDefault(v => v.JininNo == minJininNo);
            // The forgotten-entry patterns are checked only if there is a KoteiSbt 3 record for
            // the device's round-trip type. Otherwise control falls through to the selected
            // station's replacement flag.
            if (nonSaleStation != null)
            {
                // A NyuStatus of "00" on that record counts as an entry that was never recorded.
                // This check is skipped in continuous processing, so that path can only return the
                // ExitProcess patterns.
                if (nonSaleStation?.NyuStatus == "00" && !ContinuousProcessFlg)
                {
                    var dtilReservation = dtaNadtil.Reservations?.Where(v => v.OfukuKbn == deviceInfo.RoundTripType)
                        .FirstOrDefault();
                    if (dtilReservation != null)
                    {
                        // A forgotten entry is assumed only when the reservation's arrival station
                        // equals the selected surrounding station. The index is a nullable value
                        // cast to int, so a null SurroundEkiSelectIndex throws here if
                        // SurroundEkiInfos is not null.
                        if (dtilReservation?.ArrivalEkiCd == dtaChkSta.SurroundEkiInfos?[(int)dtaChkSta.SurroundEkiSelectIndex!].EkiCd)
                        {
                            // The replacement flag is read from the QR info row of the
                            // reservation's departure station, not the station where the device
                            // is.
                            var dbTable = aBaseModel.localDataBase.GetDataTable<Appekekiqrinfo>().FirstOrDefault(x => x.Ekcd.Equals(dtilReservation.DepartEkiCd));
                            if (dbTable?.Ekfltempreplace == "1")
                            {
                                return ForgetEnterTempEkiPattern.ForgetEnterTempEki;
                            }
                            else
                            {
                                // This branch is also taken when no QR info row exists for the
                                // departure station, because a null row never equals "1".
                                return ForgetEnterTempEkiPattern.ForgetEnterNotTempEki;
                            }
                        }
                    }
                }
            }
            // Example: ContinuousProcessFlg true and flag "1" gives ExitProcessTempEki, while any
            // other flag gives ExitProcessNotTempEki. A null SurroundEkiInfos also counts as not
            // "1".
            if (dtaChkSta.SurroundEkiInfos?[(int)dtaChkSta.SurroundEkiSelectIndex!].EkiCdTempReplaceFlg == "1")
            {
                if (ContinuousProcessFlg)
                {
                    return ForgetEnterTempEkiPattern.ExitProcessTempEki;
                }
                else
                {
                    return ForgetEnterTempEkiPattern.TempEki;
                }
            }
            if (ContinuousProcessFlg)
            {
                return ForgetEnterTempEkiPattern.ExitProcessNotTempEki;
            }
            return ForgetEnterTempEkiPattern.NotTempEki;
        }

        /// <summary>
        /// 仮駅切り替えなしパターンのDtaWebCheckInOutの登録処理
        /// </summary>
        /// <param name="aBaseModel"></param>
        private static void SetDtaWebCheckInOutNormalStation(ModelBase aBaseModel)
        {
            var dtaChkSta = aBaseModel.localDataStore.GetDataStore<DtaChkSta>();
            // Null when SurroundEkiInfos is null, so ShoriEkiCd and the kana name become null.
            var ekiInfo = dtaChkSta.SurroundEkiInfos?[(int)dtaChkSta.SurroundEkiSelectIndex!];
            var ekemstEntity = aBaseModel.localDataBase.GetDataTable<Appekekimst>()
                .Where(v => v.Ekcd == ekiInfo?.EkiCd)
                .Where(v => v.Riyoukanoukubun == "3" || v.Riyoukanoukubun == "4");
            // If no row for the code has Riyoukanoukubun "3" or "4", the kana name is null while
            // ShoriEkiCd is still set from ekiInfo.
            var stationEntity = ekemstEntity.FirstOrDefault();
            var dataStoreWebCheckinOut = aBaseModel.localDataStore.GetDataStore<DtaWebCheckinOut>();
            var deviceInfo = aBaseModel.localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
            dataStoreWebCheckinOut.ShoriEkiRyakuKana = stationEntity?.Ekhryknm;
            dataStoreWebCheckinOut.ShoriEkiCd = ekiInfo?.EkiCd;
            // UseMultiQrTicket is true only when ShoriShubetsu is already "01" and UsedTicketFlg
            // is true; a null flag counts as false. ShoriShubetsu must therefore be set in the
            // store before this call.
            if (dataStoreWebCheckinOut.ShoriShubetsu == "01")
            {
                if (aBaseModel.localDataStore.GetDataStore<DtaNadtil>().UsedTicketFlg != null)
                {
                    if ((bool)aBaseModel.localDataStore.GetDataStore<DtaNadtil>().UsedTicketFlg!)
                    {
                        dataStoreWebCheckinOut.UseMultiQrTicket = true;
                    }
                    else
                    {
                        dataStoreWebCheckinOut.UseMultiQrTicket = false;
                    }
                }
                else
                {
                    dataStoreWebCheckinOut.UseMultiQrTicket = false;
                }
            }
            else
            {
                dataStoreWebCheckinOut.UseMultiQrTicket = false;
            }
            // An ordinary single check-in or check-out at the selected station, not an entry and
            // exit processed together.
            dataStoreWebCheckinOut.ArriveStationInOutTogether = false;
            // The record is written back explicitly so that later reads of DtaWebCheckinOut see
            // these fields.
            aBaseModel.localDataStore.SetDataStore(dataStoreWebCheckinOut);
        }

        /// <summary>
        /// 仮駅切り替えありパターンのDtaWebCheckInOutの登録処理
        /// </summary>
        /// <param name="aBaseModel"></param>
        private static void SetDtaWebCheckInOutTempStation(ModelBase aBaseModel)
        {
            var dtaChkSta = aBaseModel.localDataStore.GetDataStore<DtaChkSta>();
            // Same as the normal-station setter, except that the replacement code EkiCdTempReplace
            // is used for the master lookup and as the processed station.
            var ekiInfo = dtaChkSta.SurroundEkiInfos?[(int)dtaChkSta.SurroundEkiSelectIndex!];
            var ekemstEntity = aBaseModel.localDataBase.GetDataTable<Appekekimst>()
                .Where(v => v.Ekcd == ekiInfo?.EkiCdTempReplace)
                .Where(v => v.Riyoukanoukubun == "3" || v.Riyoukanoukubun == "4");
            var stationEntity = ekemstEntity.FirstOrDefault();
            var dataStoreWebCheckinOut = aBaseModel.localDataStore.GetDataStore<DtaWebCheckinOut>();
            var deviceInfo = aBaseModel.localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
            dataStoreWebCheckinOut.ShoriEkiRyakuKana = stationEntity?.Ekhryknm;
            dataStoreWebCheckinOut.ShoriEkiCd = ekiInfo?.EkiCdTempReplace;
            // Same rule as the other setters: true only for ShoriShubetsu "01" with UsedTicketFlg
            // true.
            if (dataStoreWebCheckinOut.ShoriShubetsu == "01")
            {
                if (aBaseModel.localDataStore.GetDataStore<DtaNadtil>().UsedTicketFlg != null)
                {
                    if ((bool)aBaseModel.localDataStore.GetDataStore<DtaNadtil>().UsedTicketFlg!)
                    {
                        dataStoreWebCheckinOut.UseMultiQrTicket = true;
                    }
                    else
                    {
                        dataStoreWebCheckinOut.UseMultiQrTicket = false;
                    }
                }
                else
                {
                    dataStoreWebCheckinOut.UseMultiQrTicket = false;
                }
            }
            else
            {
                dataStoreWebCheckinOut.UseMultiQrTicket = false;
            }
            dataStoreWebCheckinOut.ArriveStationInOutTogether = false;
            aBaseModel.localDataStore.SetDataStore(dataStoreWebCheckinOut);
        }
        /// <summary>
        /// 入場登録忘れの判定パターンで、仮駅切り替えなしパターンのDtaWebCheckInOutの登録処理
        /// </summary>
        /// <param name="aBaseModel"></param>
        private static void SetDtaWebCheckInOutForgetCheckInNormalStation(ModelBase aBaseModel)
        {
            var appekekiMstItems = aBaseModel.localDataBase.GetDataTable<Appekekimst>();
            var deviceInfo = aBaseModel.localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
            var dtaNadtil = aBaseModel.localDataStore.GetDataStore<DtaNadtil>();
            // Reservations must not be null, because FirstOrDefault on a null sequence throws
            // ArgumentNullException. The reservation must also exist, or the lambdas below throw
            // when they dereference it. JudgeTempEkiAndForgetEnter returns a forgotten-entry
            // pattern only after finding such a reservation.
            var reservation = dtaNadtil.Reservations!.FirstOrDefault(v => v.OfukuKbn == deviceInfo.RoundTripType);
            // The processed station is the reservation's departure station, not the selected
            // surrounding station.
            var ekemstEntity = appekekiMstItems
                .Where(v => v.Ekcd == reservation!.DepartEkiCd)
                .Where(v => v.Riyoukanoukubun == "3" || v.Riyoukanoukubun == "4");
            var stationEntity = ekemstEntity.FirstOrDefault();
            var dataStoreWebCheckinOut = aBaseModel.localDataStore.GetDataStore<DtaWebCheckinOut>();
            dataStoreWebCheckinOut.ShoriEkiRyakuKana = stationEntity?.Ekhryknm;
            var qrinfo = aBaseModel.localDataBase.GetDataTable<Appekekiqrinfo>().FirstOrDefault(x => x.Ekcd.Equals(reservation!.DepartEkiCd));
            // ShoriEkiCd is taken from the QR info row. When no row matches the departure code, it
            // is null even though the kana name may be set.
            dataStoreWebCheckinOut.ShoriEkiCd = qrinfo?.Ekcd;
            if (dataStoreWebCheckinOut.ShoriShubetsu == "01")
            {
                if (aBaseModel.localDataStore.GetDataStore<DtaNadtil>().UsedTicketFlg != null)
                {
                    if ((bool)aBaseModel.localDataStore.GetDataStore<DtaNadtil>().UsedTicketFlg!)
                    {
                        dataStoreWebCheckinOut.UseMultiQrTicket = true;
                    }
                    else
                    {
                        dataStoreWebCheckinOut.UseMultiQrTicket = false;
                    }
                }
                else
                {
                    dataStoreWebCheckinOut.UseMultiQrTicket = false;
                }
            }
            else
            {
                dataStoreWebCheckinOut.UseMultiQrTicket = false;
            }
            // True because the missing entry at the departure station and the current exit are
            // processed together.
            dataStoreWebCheckinOut.ArriveStationInOutTogether = true;
            aBaseModel.localDataStore.SetDataStore(dataStoreWebCheckinOut);
        }
        /// <summary>
        /// 入場登録忘れの判定パターンで、仮駅切り替えありパターンのDtaWebCheckInOutの登録処理
        /// </summary>
        /// <param name="aBaseModel"></param>
        private static void SetDtaWebCheckInOutForgetCheckInTempStation(ModelBase aBaseModel)
        {
            var appekekiMstItems = aBaseModel.localDataBase.GetDataTable<Appekekimst>();
            var deviceInfo = aBaseModel.localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
            var dtaNadtil = aBaseModel.localDataStore.GetDataStore<DtaNadtil>();
            // Same precondition as the normal forgotten-entry setter: the reservation for the
            // device's round-trip type must exist.
            var reservation = dtaNadtil.Reservations!.FirstOrDefault(v => v.OfukuKbn == deviceInfo.RoundTripType);
            var appekekiQrinfoEntity = aBaseModel.localDataBase.GetDataTable<Appekekiqrinfo>();
            var qrinfo = appekekiQrinfoEntity.FirstOrDefault(v => v.Ekcd == reservation!.DepartEkiCd);
            // The master lookup goes through the departure station's replacement code
            // Ekcdtempreplace. If qrinfo is null, the filter compares against null.
            var ekemstEntity = appekekiMstItems
                .Where(v => v.Ekcd == qrinfo?.Ekcdtempreplace)
                .Where(v => v.Riyoukanoukubun == "3" || v.Riyoukanoukubun == "4");
            var stationEntity = ekemstEntity.FirstOrDefault();
            var dataStoreWebCheckinOut = aBaseModel.localDataStore.GetDataStore<DtaWebCheckinOut>();
            dataStoreWebCheckinOut.ShoriEkiRyakuKana = stationEntity?.Ekhryknm;
            // Unlike the other temp setter, the code comes from the master row. It is null when no
            // row with Riyoukanoukubun "3" or "4" matches.
            dataStoreWebCheckinOut.ShoriEkiCd = stationEntity?.Ekcd;
            if (dataStoreWebCheckinOut.ShoriShubetsu == "01")
            {
                if (aBaseModel.localDataStore.GetDataStore<DtaNadtil>().UsedTicketFlg != null)
                {
                    if ((bool)aBaseModel.localDataStore.GetDataStore<DtaNadtil>().UsedTicketFlg!)
                    {
                        dataStoreWebCheckinOut.UseMultiQrTicket = true;
                    }
                    else
                    {
                        dataStoreWebCheckinOut.UseMultiQrTicket = false;
                    }
                }
                else
                {
                    dataStoreWebCheckinOut.UseMultiQrTicket = false;
                }
            }
            else
            {
                dataStoreWebCheckinOut.UseMultiQrTicket = false;
            }
            // As with the normal forgotten-entry setter, the entry and exit are processed
            // together.
            dataStoreWebCheckinOut.ArriveStationInOutTogether = true;
            aBaseModel.localDataStore.SetDataStore(dataStoreWebCheckinOut);
        }
        /// <summary>
        /// 拡大改札口通過は、仮駅切り替えなしパターンのDtaWebCheckInOutの登録処理。入場出場同時処理フラグをTRUEに設定
        /// </summary>
        /// <param name="aBaseModel"></param>
        private static void SetDtaWebCheckInOutContinuousProcessNormalStation(ModelBase aBaseModel)
        {
            var dtaChkSta = aBaseModel.localDataStore.GetDataStore<DtaChkSta>();
            var ekiInfo = dtaChkSta.SurroundEkiInfos?[(int)dtaChkSta.SurroundEkiSelectIndex!];
            var ekemstEntity = aBaseModel.localDataBase.GetDataTable<Appekekimst>()
                .Where(v => v.Ekcd == ekiInfo?.EkiCd)
                .Where(v => v.Riyoukanoukubun == "3" || v.Riyoukanoukubun == "4");
            var stationEntity = ekemstEntity.FirstOrDefault();
            var dataStoreWebCheckinOut = aBaseModel.localDataStore.GetDataStore<DtaWebCheckinOut>();
            // Processing type is forced to "02" whatever was stored before, so the UsedTicketFlg
            // check does not apply here.
            dataStoreWebCheckinOut.ShoriShubetsu = "02";
            dataStoreWebCheckinOut.ShoriEkiRyakuKana = stationEntity?.Ekhryknm;
            dataStoreWebCheckinOut.ShoriEkiCd = ekiInfo?.EkiCd;
            // Always false on this path, regardless of UsedTicketFlg.
            dataStoreWebCheckinOut.UseMultiQrTicket = false;
            dataStoreWebCheckinOut.ArriveStationInOutTogether = true;
            aBaseModel.localDataStore.SetDataStore(dataStoreWebCheckinOut);
        }
        /// <summary>
        /// 拡大改札口通過は、仮駅切り替えありパターンのDtaWebCheckInOutの登録処理。入場出場同時処理フラグをTRUEに設定
        /// </summary>
        /// <param name="aBaseModel"></param>
        private static void SetDtaWebCheckInOutContinuousProcessTempStation(ModelBase aBaseModel)
        {
            var dtaChkSta = aBaseModel.localDataStore.GetDataStore<DtaChkSta>();
            // This setter, unlike the others, does not guard against null. A null SurroundEkiInfos
            // throws NullReferenceException, and ekiInfo is dereferenced without a null check.
            var ekiInfo = dtaChkSta.SurroundEkiInfos![(int)dtaChkSta.SurroundEkiSelectIndex!];
            var ekemstEntity = aBaseModel.localDataBase.GetDataTable<Appekekimst>()
                .Where(v => v.Ekcd == ekiInfo.EkiCdTempReplace)
                .Where(v => v.Riyoukanoukubun == "3" || v.Riyoukanoukubun == "4");
            var stationEntity = ekemstEntity.FirstOrDefault();
            var dataStoreWebCheckinOut = aBaseModel.localDataStore.GetDataStore<DtaWebCheckinOut>();
            // As in the normal continuous setter, the type is forced to "02" and the multi-ticket
            // flag is cleared.
            dataStoreWebCheckinOut.ShoriShubetsu = "02";
            dataStoreWebCheckinOut.ShoriEkiRyakuKana = stationEntity?.Ekhryknm;
            // ShoriEkiCd is the replacement code even when no usable master row exists, in which
            // case only the kana name is null.
            dataStoreWebCheckinOut.ShoriEkiCd = ekiInfo.EkiCdTempReplace;
            dataStoreWebCheckinOut.UseMultiQrTicket = false;
            dataStoreWebCheckinOut.ArriveStationInOutTogether = true;
            aBaseModel.localDataStore.SetDataStore(dataStoreWebCheckinOut);
        }
    }
}
