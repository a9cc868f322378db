/*
 * Helpers over the QR authentication records (QrNinshoKanri) and reservations of a DtaNadtil. They
 * check whether an outward QR was already used, select the records of the last route for a
 * direction and process type, and reset start flags per person. They also judge ticket validity
 * windows from two app settings, hash strings with SHA-256, and run the self check-in/out
 * sequence. The two GetQrNinshoKanriOfLast methods filter records and then pass them to
 * GetQrNinshoKanriBasedOnRosenNo for route selection. BizComParts56 writes KaishiFlg back onto the
 * record objects held by the DtaNadtil.
 */
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using System.Security.Cryptography;
using System.Text;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub
{
public static partial class SubFunction
{
    /// <summary>
    /// 往路の工程種別3のQR認証管理に使用済みのデータがあるかチェックする
    /// </summary>
    /// <param name="dtaNadtilData">DTA_NADTILモデル</param>
    /// <returns>true:今回のＱＲコードは、使用済みの状態です。</returns>
    private static bool IsOuroUsedStatus(DtaNadtil dtaNadtilData)
    {
        // A null list makes ?.Any yield null, which "== true" turns into false. One outward
        // (OfukuKbn "1") record of KoteiSbt 3 with UsedStatus "20" is enough to return true.
        if (dtaNadtilData.QrNinshoKanri?.Any(x =>
          x.OfukuKbn == "1" &&
         x.KoteiSbt == 3 &&
         x.UsedStatus == "20") == true)
            return true;

        return false;
    }

    /// <summary>
    /// 最終改札前の要求のQrNinshoKanri構造体を取得
    /// </summary>
    /// <param name="dtaNadtilData">DtaNadtil</param>
    /// <param name="ofukuKbn">往復区分</param>
    /// <returns>最終改札前の要求のQrNinshoKanri</returns>
    private static List<QrNinshoKanri> GetQrNinshoKanriOfLastExpressTicket(DtaNadtil dtaNadtilData, string ofukuKbn)
    {
        // 往復区分、工程種別が1または2、申出状態が"1"以外について
        var qrNinshoKanris = dtaNadtilData.QrNinshoKanri.Where(x => x.OfukuKbn == ofukuKbn)
                                                        .Where(x => x.KoteiSbt == 1 || x.KoteiSbt == 2)
                                                        .Where(x => x.MoshideStatus != "1");
        // Stays null when the filters match nothing, so the check below returns null without route
        // selection.
        List<QrNinshoKanri> targetQrNinshoKanris = null;
        if (qrNinshoKanris != null && qrNinshoKanris.Any())
        {
            // ToList fixes the filtered query, so route selection counts and scans a stable list
            // several times instead of re-running the Where chain.
            targetQrNinshoKanris = GetQrNinshoKanriBasedOnRosenNo(qrNinshoKanris.ToList());
        }
        // QRNinshoKanriがない場合
        if ((qrNinshoKanris == null || qrNinshoKanris.Count() == 0) || (targetQrNinshoKanris == null || targetQrNinshoKanris.Count == 0))
        {
            // Null covers both no matching record and an empty route selection, so callers cannot
            // tell these cases apart.
            return null;  // 対象となる経路がないと判断し、nullを返却
        }
        else
        {
            return targetQrNinshoKanris;
        }
    }

    /// <summary>
    /// 最終身確の要求のQrNinshoKanri構造体を取得
    /// </summary>
    /// <param name="dtaNadtilData">DtaNadtil</param>
    /// <param name="ofukuKbn">往復区分</param>
    /// <param name="koteiSbt">工程種別</param>
    /// <returns>最終身確の要求のQrNinshoKanri</returns>
    /// <remarks>処理判定　return : 対象データ無し＝ｎｕｌｌ　or　対象経路無し＝ｎｕｌｌ</remarks>
    private static List<QrNinshoKanri> GetQrNinshoKanriOfLastTicket(DtaNadtil dtaNadtilData, string ofukuKbn, int koteiSbt)
    {
        // 往復区分、工程種別、申出状態が"1"以外について
        var qrNinshoKanris = dtaNadtilData.QrNinshoKanri.Where(x => x.OfukuKbn == ofukuKbn)
                                                        .Where(x => x.KoteiSbt == koteiSbt)
                                                        .Where(x => x.MoshideStatus != "1");
        List<QrNinshoKanri> targetQrNinshoKanris = null;
        if (qrNinshoKanris != null && qrNinshoKanris.Any())
        {
            // Same flow as the express variant; the only difference is that one exact KoteiSbt is
            // matched instead of 1 or 2.
            targetQrNinshoKanris = GetQrNinshoKanriBasedOnRosenNo(qrNinshoKanris.ToList());
        }
        // QRNinshoKanriがない場合
        if ((qrNinshoKanris == null || qrNinshoKanris.Count() == 0) || (targetQrNinshoKanris == null || targetQrNinshoKanris.Count == 0))
        {
            return null;  // 対象となる経路がないと判断し、nullを返却
        }
        else
        {
            return targetQrNinshoKanris;
        }
    }

    /// <summary>
    /// 経路Noの判定に基づき、QrNinshoKanriの結果を取得
    /// </summary>
    /// <param name="qrNinshoKanris">QrNinshoKanriのリスト</param>
    /// <returns>対象のQrNinshoKanriのリスト</returns>
    private static List<QrNinshoKanri> GetQrNinshoKanriBasedOnRosenNo(List<QrNinshoKanri> qrNinshoKanris)
    {
        // Records whose RosenNoB equals RosenNoE cover a single route, and the others span routes;
        // the result is either the single-route records at the highest route or the spanning
        // records, whichever side reaches further.
        List<QrNinshoKanri> targetQrNinshoKanris = null;
        int rosenNoEMax = 0;
        //QrNinshoKanriファイル情報判定
        if (qrNinshoKanris == null || qrNinshoKanris.Count() == 0)
        {
            return targetQrNinshoKanris;
        }

        //開始経路Noと終了経路Noが異なるデータ
        var errRosenList = qrNinshoKanris.Where(x => x.RosenNoB != x.RosenNoE);

        //該当データが見つからない場合
        if (errRosenList == null || errRosenList.Count() == 0)
        {
            // With only single-route records, those at the highest route are kept, e.g.
            // (1,1),(2,2),(2,2) gives both (2,2) records.
            rosenNoEMax = qrNinshoKanris.Max(x => x.RosenNoE);
            targetQrNinshoKanris = qrNinshoKanris.Where(x => x.RosenNoB == rosenNoEMax && x.RosenNoE == rosenNoEMax).ToList();
        }
        else
        {
            //　開始経路Noと終了経路Noが同じデータを抽出する
            var errRosenOne = qrNinshoKanris.Where(x => x.RosenNoB == x.RosenNoE);
            if (errRosenOne == null || errRosenOne.Count() == 0)
            {
                // With no single-route records the max is 0, so the spanning records win the
                // comparison below for any route number above 0.
                rosenNoEMax = 0;
            }
            else
            {
                rosenNoEMax = errRosenOne.Max(x => x.RosenNoE);
            }

            // Highest end route among the spanning records, compared against the highest single
            // route.
            var execErrRosenList = errRosenList.Max(x => x.RosenNoE);
            // Strict comparison, so a tie goes to the spanning records: (1,2),(3,3) gives [(3,3)],
            // while (1,1),(2,3) or (2,2),(1,2) give the spanning record.
            if (rosenNoEMax > execErrRosenList)
            {
                targetQrNinshoKanris = errRosenOne.Where(x => x.RosenNoB == rosenNoEMax && x.RosenNoE == rosenNoEMax).ToList();
            }
            else
            {
                // Every spanning record is returned, not only those ending at the highest route.
                targetQrNinshoKanris = errRosenList.ToList();
            }
        }

        return targetQrNinshoKanris;
    }


    /// <summary>
    /// QrNinshoKanri構造体を取得
    /// </summary>
    /// <param name="dtaNadtil">DTA_NADTILモデル</param>
    /// <param name="ofukuKbn">往復区分</param>
    /// <returns>QrNinshoKanri構造体</returns>
    public static QrNinshoKanri[] BizComParts56_GetQrAuthCheckStructureList(DtaNadtil dtaNadtil, string ofukuKbn)
    {
        // Stays null unless ofukuKbn is "1" or "2"; records of KoteiSbt 3 are left out in both
        // branches.
        QrNinshoKanri[] ninshoKanri = null;
        List<QrNinshoKanri> ninshoKanriList = new List<QrNinshoKanri>();

        if (ofukuKbn == "1")
        {
            ninshoKanri = dtaNadtil.QrNinshoKanri.Where(x => x.OfukuKbn == "1" && x.KoteiSbt != 3).ToArray();
        }
        else if (ofukuKbn == "2")
        {
            ninshoKanri = dtaNadtil.QrNinshoKanri.Where(x => x.OfukuKbn == "2" && x.KoteiSbt != 3).ToArray();
        }

        // An empty selection is returned as is, with no flag changes.
        if (ninshoKanri.Count() < 1)
        {
            return ninshoKanri;
        }

        // The loop steps through every integer from the lowest to the highest JininNo, so the
        // continue below skips numbers with no records.
        int minJinin = ninshoKanri.Min(v => v.JininNo);

        //人員No毎に、経路番号の大きいものから判定し、無効経路以前の経路には無効を設定する
        for (int iCnt = minJinin; iCnt <= ninshoKanri.Max(x => x.JininNo); iCnt++)
        {
            var jininRecords = ninshoKanri.Where(x => x.JininNo == iCnt).ToArray();

            if (jininRecords.Length == 0)
            {
                continue;
            }

            //経路番号で並び替え
            jininRecords = jininRecords.OrderBy(x => x.RosenNoB).ThenBy(x => x.RosenNoE).ToArray();

            bool endRouteFlg = false; //有効経路設定処理をすべて完了したかを判定

            // Walks routes from last to first. For flags "1","1",null,"1", indices 3 and 2 are
            // read, the null at 2 sets the flag, and indices 1 and 0 become null, giving
            // null,null,null,"1".
            for (int iCntr = jininRecords.Length - 1; iCntr >= 0; iCntr--)
            {
                //処理完了なら、
                if (endRouteFlg)
                {
                    //無効経路を設定(NULL)
                    jininRecords[iCntr].KaishiFlg = default(string);
                    // Each route before the latest null one loses its start flag, so only the
                    // unbroken tail of started routes stays valid.
                    continue;
                }

                //無効経路の場合
                if (jininRecords[iCntr].KaishiFlg == default(string))
                {
                    //処理完了
                    endRouteFlg = true;
                    // The null record itself is left null; the flag only affects earlier routes.
                    continue;
                }
            }
            // Because KaishiFlg is assigned through foreach items below, QrNinshoKanri is a class,
            // and these edits land on the records inside dtaNadtil.
            ninshoKanriList.AddRange(jininRecords);
        }

        //最小の人員Noのデータについて、同一経路がすべて"1"ならKaishiFlgを1にする
        var minJininActiveList = ninshoKanriList.Min(v => v.JininNo);
        // Only the lowest person's records are returned, after flags from every person have been
        // applied.
        ninshoKanri = ninshoKanriList.Where(x => x.JininNo == minJininActiveList).ToArray();

        foreach (var item in ninshoKanri)
        {
            bool anyNotStarted = ninshoKanriList.Where(x => x.RosenNoB == item.RosenNoB
                                               && x.RosenNoE == item.RosenNoE).Any(x => x.KaishiFlg != "1");
            // The check spans all persons sharing the same RosenNoB and RosenNoE, the item
            // included. If person 1 has "1" on route (1,1) but person 2 has null there, person 1's
            // record becomes null.
            item.KaishiFlg = !anyNotStarted ? "1" : default(string);
        }
        return ninshoKanri;
    }

    /// <summary>
    ///残り時刻判断
    /// </summary>
    /// <param name="dtaNadtil">DTA_NADTILモデル</param>
    /// <param name="sysDate">システム日時</param>
    /// <returns>正常：　0</returns>
    /// <returns>片方向チケット有効時刻(短い)以内：　1</returns>
    /// <returns>往復チケット有効時刻(短い)以内：　2</returns>
    /// <returns>エラー コントロールレコード７(良い)：　3</returns>
    /// <returns>エラー コントロールレコード８(悪い)：　4</returns>
    public static int BizComParts57_CheckvalidTimeForTickets(ILocalDataStore localDataStore,DtaNadtil dtaNadtilData, string sysDate)
    {
        // The two settings are parsed as date-times, and only their hour and minute are used, as
        // offsets from a ticket's ValidTo.
        AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();
        var staticQrDisplayStartTime = appSettings.GetAppSettingData("StaticQrDisplayStartTime");
        var ticketValidInvalidStartEndTime = appSettings.GetAppSettingData("TicketValidInvalidStartEndTime");

        string outboundValidTo = string.Empty;
        bool noOutboundTickets = true;
        bool noReturnTickets = true;

        // Without tickets in both the first outward and the first return reservation, there is no
        // window to judge, so the result is normal (0).
        if (dtaNadtilData.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.Tickets == null && dtaNadtilData.Reservations.FirstOrDefault(x => x.OfukuKbn == "2")?.Tickets == null)
        {
            return 0;
        }

        //片道の判定
        foreach (var reservation in dtaNadtilData.Reservations)
        {
            // The break below means only the first outward reservation is examined.
            if (reservation.OfukuKbn == "1")
            {
                if (reservation.Tickets == null)
                {
                    // An outward reservation with no tickets leaves noOutboundTickets true, so the outward
                    // window check is skipped and only the return trip is judged.
                    break;
                }
                // Only the last ticket's ValidTo is kept. The loop overwrites outboundValidTo each time.
                foreach (var ticket in reservation.Tickets)
                {
                    outboundValidTo = ticket.ValidTo;//ValidTo YYYYMMDDHHMMSS
                }
                noOutboundTickets = false;
                break;
            }
        }
        // Each window is ValidTo plus one day plus the setting's hour and minute. For example,
        // ValidTo at 00:00 with settings 05:00 and 10:00 gives 05:00 to 10:00 of the following
        // day.
        if (noOutboundTickets == false)
        {
            //片方向チケット有効時刻（開始時間）
            var outboundWindowStart = outboundValidTo.StringToDateTime().AddDays(1).AddHours(staticQrDisplayStartTime.StringToDateTime().Hour).AddMinutes(staticQrDisplayStartTime.StringToDateTime().Minute);

            //片方向チケット有効時刻（終了時間）
            var outboundWindowEnd = outboundValidTo.StringToDateTime().AddDays(1).AddHours(ticketValidInvalidStartEndTime.StringToDateTime().Hour).AddMinutes(ticketValidInvalidStartEndTime.StringToDateTime().Minute);

            //システム時刻が開始時間から終了時間の間に存在するなら、

            if (outboundWindowStart <= sysDate.StringToDateTime() && sysDate.StringToDateTime() < outboundWindowEnd)
            {
                // Inside the outward window the outward check ends with 3, before the return trip
                // is looked at.
                return 3;
            }
            //システム時刻が開始時間以前の場合、

            if (sysDate.StringToDateTime() < outboundWindowEnd)
            {
                // Reached only before the window start, since times inside the window already
                // returned 3.
                return 1;
            }

            //システム時刻が終了時間以後なら、

            if (sysDate.StringToDateTime() >= outboundWindowEnd)
            {
                // Past the outward window the return trip is judged only if a return reservation
                // exists and no outward ticket has JoushaKenSbt "2".
                bool hasReturnReservation = false;
                bool outboundHasJoushaKenSbt2 = false;
                foreach (var reservation in dtaNadtilData.Reservations)
                {
                    if (reservation.OfukuKbn == "2")
                    {
                        hasReturnReservation = true;
                    }

                    if (reservation.OfukuKbn == "1")
                    {
                        if (reservation.Tickets != null)
                        {
                            foreach (var ticket in reservation.Tickets)
                            {
                                if (ticket.JoushaKenSbt == "2")
                                {
                                    outboundHasJoushaKenSbt2 = true;
                                }
                            }
                        }

                    }
                }

                //　復路の予約がない場合は、
                if (!hasReturnReservation)
                {
                    return 0;
                }

                // When neither early return applies, control falls through to the return-trip
                // judgment below.
                if (hasReturnReservation && outboundHasJoushaKenSbt2)
                {
                    return 0;
                }


            }
        }

        // The return trip is judged the same way as the outward one, using the last ticket of the
        // first return reservation.
        string returnValidTo = string.Empty;

        //往復の判定

        foreach (var reservation in dtaNadtilData.Reservations)
        {
            if (reservation.OfukuKbn == "2")
            {
                if (reservation.Tickets == null)
                {
                    break;
                }
                foreach (var ticket in reservation.Tickets)
                {
                    returnValidTo = ticket.ValidTo;//ValidTo YYYYMMDDHHMMSS
                }
                noReturnTickets = false;
                break;
            }
        }

        // noReturnTickets stays true when no return reservation with tickets was found, so there is no return
        // window to judge.
        if (noReturnTickets != false)
        {
            // A return reservation without tickets also lands here, which ends the check with 0.
            return 0;
        }
        //往復チケット有効時刻（開始時間）
        var returnWindowStart = returnValidTo.StringToDateTime().AddDays(1).AddHours(staticQrDisplayStartTime.StringToDateTime().Hour).AddMinutes(staticQrDisplayStartTime.StringToDateTime().Minute);

        //往復チケット有効時刻（終了時間）
        var returnWindowEnd = returnValidTo.StringToDateTime().AddDays(1).AddHours(ticketValidInvalidStartEndTime.StringToDateTime().Hour).AddMinutes(ticketValidInvalidStartEndTime.StringToDateTime().Minute);

        //システム時刻判定
        //システム時刻が開始時間から終了時間の間に存在する場合、
        if (returnWindowStart <= sysDate.StringToDateTime() && sysDate.StringToDateTime() < returnWindowEnd)
        {
            // Inside the return window the result is 4.
            return 4;
        }


        //システム時刻が開始時間以前の場合、
        if (sysDate.StringToDateTime() < returnWindowEnd)
        {
            // Before the return window start the result is 2.
            return 2;
        }

        // Past the return window end, nothing remains to warn about.
        return 0;
    }

    /// <summary>
    /// UTF-8 bytes of the input are hashed with SHA-256 and written as lowercase hex, so equal
    /// strings always give the same 64-character value.
    /// </summary>
    public static string BizComParts63_StringToHashString(string data){
    //        START 自端末に保持する履歴等のハッシュ化
                //文字列からSHA256のハッシュ値を生成する
                byte[] byteData = System.Text.Encoding.UTF8.GetBytes(data);
                byte[] byteHash = System.Security.Cryptography.SHA256.Create().ComputeHash(byteData);
                StringBuilder strb = new StringBuilder();
                foreach (byte b in byteHash) {
                    // "x2" writes each byte as two lowercase hex digits with a leading zero, so 32
                    // hash bytes become 64 characters.
                    strb.Append(b.ToString("x2"));
                //                ハッシュ値を16進数の文字列に変換する
                }
                return strb.ToString();
            //        END 自端末に保持する履歴等のハッシュ化
    }

    /// <summary>
    /// 部品番号[66]自動改札時包括処理
    /// </summary>
    /// <param name="location">位置情報</param>
    public static void BizComParts66_SelfCheckInOutProcess(Microsoft.Maui.Devices.Sensors.Location location,
                                                                  ModelBase aBaseModel,
                                                                  Action aFunction,
                                                                  bool positionErrFlg,
                                                                  bool ContinuousProcessFlg = false)
    {
        // 忘れ改札パターンの判定
        var forgetEnterTempEkiPattern = JudgeTempEkiAndForgetEnter(aBaseModel, ContinuousProcessFlg);

        // The pattern-specific setter runs before the common data setting and the operation log,
        // and the log receives the same pattern. A pattern matching no case goes straight to the
        // common steps. The AI-520 call runs last and receives aFunction.
        switch (forgetEnterTempEkiPattern)
        {
            case ForgetEnterTempEkiPattern.NotTempEki:
                SetDtaWebCheckInOutNormalStation(aBaseModel);
                break;
            case ForgetEnterTempEkiPattern.TempEki:
                SetDtaWebCheckInOutTempStation(aBaseModel);
                break;
            case ForgetEnterTempEkiPattern.ForgetEnterNotTempEki:
                SetDtaWebCheckInOutForgetCheckInNormalStation(aBaseModel);
                break;
            case ForgetEnterTempEkiPattern.ForgetEnterTempEki:
                SetDtaWebCheckInOutForgetCheckInTempStation(aBaseModel);
                break;
            case ForgetEnterTempEkiPattern.ExitProcessNotTempEki:
                SetDtaWebCheckInOutContinuousProcessNormalStation(aBaseModel);
                break;
            case ForgetEnterTempEkiPattern.ExitProcessTempEki:
                SetDtaWebCheckInOutContinuousProcessTempStation(aBaseModel);
                break;
        }

        // 共通処理
        // WEB改札データ設定
        SetDtaWebCheckInOutCommon(location, aBaseModel, positionErrFlg);

        // オペレーションデータログ登録
        SetDtcIfdataOpeLog(location, aBaseModel, forgetEnterTempEkiPattern, positionErrFlg);

        // 入場連絡API連携
        aBaseModel.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-520"],
                                                      aFunction);
    }
}
}
