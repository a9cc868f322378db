/*
 * Decides whether an extra ticket may be bought for a booking, working from its reservations and
 * QR authentication records (QrNinshoKanri), which are split by leg: "1" is outbound and "2" is
 * return. The public entry BizComParts55 hands off to a dispatcher that tests return-leg RollerBar
 * states, reservations and the two purchase flags, then picks one of three gate paths. Each gate
 * runs IsOuroUsedStatus and IsAdmissionAndNoRefund, then a shared outbound test. That test passes
 * when the booking is outbound-only, when the last express is Laser and unused, or when the last
 * local-line departure has passed. Each gate maps the test to its own GameCommon.Message WSID
 * value or 0. OuroCheck and FukuroCheck separately give "1" or "0" per leg, reusing the result of
 * IsUnusedOuroJyousyaTicket; no state is shared, so everything comes from the arguments.
 */
using System;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub
{
    public static partial class SubFunction
    {
        /// <summary>
        /// QR券状態チェック
        /// </summary>
        /// <param name="dtaNadtil"></param>
        /// <returns></returns>
        private static bool IsUnusedOuroJyousyaTicket(AppSettings appSettings, DtaNadtil dtaNadtil, string businessDate)
        {
            // The term is taken as minutes and subtracted from the first outbound reservation's
            // use time to form a cutoff; for example, a use time of 10:00 with a term of 30 gives
            // 09:30.
            int changeQRticketTerm = appSettings.GetAppSettingData("ChangeQRticketTerm").ToInt();
            DateTime changeQRticket = Functions.StringToDateTime(dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").DateTimeOfUse).AddMinutes(-changeQRticketTerm);
            // Only the business date is parsed with an explicit yyyyMMddHHmmss format; the
            // reservation time uses the default parse of Functions.StringToDateTime.
            DateTime businessDateTime = Functions.StringToDateTime(businessDate, "yyyyMMddHHmmss");

            if (dtaNadtil.QrNinshoKanri == null)
                return false;

            // Only records whose KoteiSbt is 3 take part in the unused test.
            var QrNinshoKanri = dtaNadtil.QrNinshoKanri.Where(x => x.KoteiSbt == 3);

            if (QrNinshoKanri == null)
                return false;

            // All is true for an empty sequence, so having no KoteiSbt 3 records counts as all
            // unused ("00").
            bool qrNinshoKanriAllUnused = QrNinshoKanri.All(x => x.UsedStatus == "00");

            // The comparison is strict: with a cutoff of 09:30, a business time of 09:15 gives
            // true and 09:30 gives false.
            if (changeQRticket > businessDateTime && qrNinshoKanriAllUnused)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 往路QRの券状態チェック
        /// </summary>
        private static string OuroCheck(DtaNadtil dtaNadtil, bool isUnusedOuroJyousyaTicket)
        {
            // Only the first outbound reservation's Sections decide this flag, even when several
            // outbound reservations exist.
            bool isNullOuroSection = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").Sections == null;

            // The kind "4" test reads each outbound reservation's first ticket only; when it
            // matches and the leg has no sections, the answer falls back to the time-and-unused
            // result passed in.
            if (dtaNadtil.Reservations.Any(x => x.OfukuKbn == "1" && x.Tickets[0].KippuKbn == "4") && isNullOuroSection)
            {
                //qrNinshoKanriがNullだった場合、かつchangeQRticketより未使用往路乗車券がある場合、wsid=1とする
                if (isUnusedOuroJyousyaTicket)
                    return "1";
                else
                    return "0";
            }
             else
            {
                // Otherwise the QR records decide: missing records, or any outbound record with
                // UsedStatus "20", give "0" before the auth-check list is consulted.
                if (dtaNadtil.QrNinshoKanri == null)
                    return "0";

                if (dtaNadtil.QrNinshoKanri.Any(x => x.OfukuKbn == "1" && x.UsedStatus == "20"))
					return "0";

                // The auth-check list is built for leg "1"; a single entry with KaishiFlg "1" is
                // enough to answer "1".
                if (BizComParts56_GetQrAuthCheckStructureList(dtaNadtil, "1").Any(x => x.KaishiFlg == "1"))
					return "1";
			}
			return "0";
        }

        /// <summary>
        /// 復路QRの券状態チェック
        /// </summary>
        private static string FukuroCheck(DtaNadtil dtaNadtil, bool isUnusedOuroJyousyaTicket)
        {
            // With no return reservation the method returns string.Empty rather than "0", so an
            // absent return leg can be told apart from a refused one.
            if (dtaNadtil.Reservations.Any(x => x.OfukuKbn == "2"))
            {
                // True when some return reservation carries no tickets, whether its array is null
                // or empty.
                bool foFukuroCheck = dtaNadtil.Reservations.Any(x => x.OfukuKbn == "2" && (x.Tickets?.Length ?? 0) == 0);
                bool foOuroCheck = dtaNadtil.Reservations.Any(x => x.OfukuKbn == "1" && x.Tickets[0].KippuKbn == "4");
                // Section nullness is taken from the first return reservation only.
                bool isNullFukuroSection = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2").Sections == null;
                bool isAbleToAddFukuroTicket = false;
                // When the return leg has no tickets of its own, eligibility follows from the
                // outbound first ticket being kind "4". Otherwise it follows from the return
                // reservation's own first ticket. Either way, the return leg must also have no
                // sections.
                if (foFukuroCheck)
                {
                    if(foOuroCheck)
                    {
                        if (isNullFukuroSection)
                        {
                            isAbleToAddFukuroTicket = true;
                        }
                    }
                }
                else
                {
                    // Indexing Tickets[0] here relies on foFukuroCheck being false, which means
                    // every return reservation has at least one ticket.
                    if (dtaNadtil.Reservations.Any(x => x.OfukuKbn == "2" && x.Tickets[0].KippuKbn == "4"))
                    {
                        if (isNullFukuroSection)
                        {
                            isAbleToAddFukuroTicket = true;
                        }
                    }
                }
                // An addable return ticket reuses the outbound unused-ticket result passed in, so
                // that one flag decides the answer for both legs.
                if (isAbleToAddFukuroTicket)
				{
                    if (isUnusedOuroJyousyaTicket)
                        return "1";
                    else
                        return "0";
				}
                else
                {
                    // The same QR rules as OuroCheck apply, here filtered to leg "2".
                    if(dtaNadtil.QrNinshoKanri == null)
                        return "0";

                    if (dtaNadtil.QrNinshoKanri.Any(x => x.OfukuKbn == "2" && x.UsedStatus == "20"))
						return "0";

                    if(BizComParts56_GetQrAuthCheckStructureList(dtaNadtil, "2").Any(x => x.KaishiFlg == "1"))
						return "1";

                    return "0";
				}
			}
			return string.Empty;
        }

        /// <summary>
        /// 券購入可否判定（合流駅加算券）
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <returns></returns>
        public static int BizComParts55_CheckPurchaseAvailabilityAdditionalTickets(DtaNadtil dtaNadtilData, string svDate)
        {
            // The int result is either 0 or a GameCommon.Message WSID value produced by the chain
            // below.
            return CheckAddPurchaseAndFlagAdmissionRefundStatus(dtaNadtilData, svDate);
        }

        /// <summary>
        /// 【復路未利用の場合】入場一部払戻、かつ乗車券状態最終列車が新幹線のケース
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <param name="svDate">サーバ日時</param> 
        /// <returns></returns>
        private static int CheckAddPurchaseAndFlagAdmissionRefundStatus(DtaNadtil dtaNadtilData, string svDate)
        {
            // Comparing the null-conditional result with true makes a missing QR list count as no
            // match. A return RollerBar record already at "20" goes straight to the not-possible
            // path, before any reservation is checked.
            if (dtaNadtilData.QrNinshoKanri?.Any(x => x.OfukuKbn == "2" && x.KoteiSbt == (int)GameCommon.KoteiKbn.RollerBar && x.UsedStatus == "20") == true)
            {
                return CheckAdmissionAndRefundOfReturnTripNotPossible(dtaNadtilData, svDate);
            }
            else if (dtaNadtilData.Reservations != null)
            {
                // The started-return path needs a return reservation, FukuroKaitashiFlg not "1",
                // and return RollerBar records that all have NyuStatus "01" or "91" with
                // MoshideStatus not "1". Any() is needed because All alone is true for an empty
                // set.
                if (dtaNadtilData.Reservations.Any(x => x.OfukuKbn == "2") && dtaNadtilData.FukuroKaitashiFlg != "1")
                {
                    var QrNinshoKanri = dtaNadtilData.QrNinshoKanri?.Where(x => x.OfukuKbn == "2" && x.KoteiSbt == (int)GameCommon.KoteiKbn.RollerBar);
                    if (QrNinshoKanri != null &&
                        QrNinshoKanri.Any() &&
                        QrNinshoKanri.All(y => (y.NyuStatus == "01" || y.NyuStatus == "91") && y.MoshideStatus != "1"))
                    {
                        return CheckAfterStartingUseReturnRoute(dtaNadtilData, svDate);
                    }
                }
            }

            // Reached only when the earlier tests did not return; any return reservation still
            // routes to the not-possible path.
            if (dtaNadtilData.Reservations != null)
            {
                if (dtaNadtilData.Reservations.Any(x => x.OfukuKbn == "2"))
                {
                    return CheckAdmissionAndRefundOfReturnTripNotPossible(dtaNadtilData, svDate);
                }
            }
            // Runs only when there is no return reservation or Reservations is null, and only if
            // OuroKaitashiFlg is not "1"; otherwise the result is 0.
            if (dtaNadtilData.OuroKaitashiFlg != "1")
            {
                return CheckAdmissionAndRefundOfAddNotPurchased(dtaNadtilData, svDate);
            }

            return 0;

        }
        /// <summary>
        /// ① 【復路開始後の場合】復路盛券が新幹線、
        /// かつ往路盛券が在来線、
        /// かつ復路盛券の状態が「入場」「入場済」、
        /// かつ復路盛券のNyuStatus＝「01」（返却判定済）、
        /// かつ復路盛券の中途出場の状態が「未送信」
        /// がすべて該当する場合
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <param name="svDate">サーバ日時</param>
        /// <returns></returns>
        private static int CheckAfterStartingUseReturnRoute(DtaNadtil dtaNadtilData, string svDate)
        {
            // The list is not null-checked here because the only caller arrives after finding at
            // least one return RollerBar record. A return leg with only RollerBar records is
            // treated as started.
            if (!dtaNadtilData.QrNinshoKanri.Where(x => x.OfukuKbn == "2" && x.KoteiSbt != (int)GameCommon.KoteiKbn.RollerBar).Any())
            {
                return CheckReturnTripAfterStartingToUse(dtaNadtilData, svDate);
            }
            // The return leg's last express records come from GetQrNinshoKanriOfLastExpressTicket;
            // a null result falls to the not-possible path.
            var QrNinshoKanri = GetQrNinshoKanriOfLastExpressTicket(dtaNadtilData, "2");
            if (QrNinshoKanri != null)
            {
                // With a Laser record, the leg counts as started only when every record has
                // UsedStatus "10" or "20"; otherwise control falls to the not-possible path.
                if(QrNinshoKanri.Any(x => x.KoteiSbt == (int)GameCommon.KoteiKbn.Laser))
                {
                    if(QrNinshoKanri.All(x => x.UsedStatus == "10" || x.UsedStatus == "20"))
                    {
                        return CheckReturnTripAfterStartingToUse(dtaNadtilData, svDate);
                    }
                }
                else
                {
                    // Without Laser, the lowest-JininNo record supplies RosenNoE, which is matched
                    // to RosenNo in the first return reservation's sections. The leg counts as
                    // started when that section's DateTimeOfUse is strictly before svDate, for
                    // example 09:00 against 09:05.
                    int minJininNo = QrNinshoKanri.Min(x => x.JininNo);
                    var selfQrNinshoKanri = QrNinshoKanri.FirstOrDefault(x => x.JininNo == minJininNo);
                    var selfDtaNadtilSection = dtaNadtilData.Reservations.FirstOrDefault(x => x.OfukuKbn == "2").Sections.FirstOrDefault(x => x.RosenNo == selfQrNinshoKanri.RosenNoE);
                    if (selfDtaNadtilSection != null &&
                        Functions.StringToDateTime(selfDtaNadtilSection.DateTimeOfUse) < Functions.StringToDateTime(svDate))
                    {
                        return CheckReturnTripAfterStartingToUse(dtaNadtilData, svDate);
                    }

                }
            }
            return CheckAdmissionAndRefundOfReturnTripNotPossible(dtaNadtilData, svDate);
        }

        /// <summary>
        /// 合流駅加算券判定（復路往路での購入不可ケース）
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <param name="svDate">サーバ日時</param> 
        /// <returns></returns>
        private static int CheckAdmissionAndRefundOfReturnTripNotPossible(DtaNadtil dtaNadtilData, string svDate)
        {
            if (IsOuroUsedStatus(dtaNadtilData)) //合流駅更改の状態がIsOuroUsedStatus（JudgeStatus="20"（利用中）、UsedFlag="1"（更改済み）、NyuStatus="91"）の際は加算判定が必要ないので0を返す
                return 0;

            if (IsAdmissionAndNoRefund(dtaNadtilData)) //JOY-QRの入場があって、払戻がないのかを確認
            {
                return CheckOutboundAfterStartOfReturnNoAddPurchases(dtaNadtilData, svDate);//帰り開始後の片道か往路開始以降の場合
            }
            // This path only ever yields 0 or WSID_3.
            return 0;
        }

        /// <summary>
        /// ③【復路開始後の場合】未使用QRの中で最小のJOININＮＯが新幹線のQRが復路往路のいずれかで存在し、 かつ名復路往路とも変更済みではないケース
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <param name="svDate">サーバ日時</param> 
        /// <returns></returns>
        private static int CheckReturnTripAfterStartingToUse(DtaNadtil dtaNadtilData, string svDate)
        {
            if (IsOuroUsedStatus(dtaNadtilData)) //合流駅更改の状態がIsOuroUsedStatus（JudgeStatus="20"（利用中）、UsedFlag="1"（更改済み）、NyuStatus="91"）の際は加算判定が必要ないので0を返す
                return (int)GameCommon.Message.WSID_4;

            if (IsAdmissionAndNoRefund(dtaNadtilData))//JOY-QRの入場があって、払戻がないのかを確認
            {
                return CheckOutboundAfterStartOfReturnCanPurchased(dtaNadtilData, svDate);//帰り開始後の片道か往路開始以降の場合
            }
            // Here the fallback is WSID_4 instead of 0, so this path yields only WSID_2 or WSID_4.
            return (int)GameCommon.Message.WSID_4;
        }

        /// <summary>
        /// ② 【復路開始後の場合】JOY-QRの入場があって、払戻がないケース
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <param name="svDate">サーバ日時</param> 
        /// <returns></returns>
        private static int CheckAdmissionAndRefundOfAddNotPurchased(DtaNadtil dtaNadtilData, string svDate)
        {
            if (IsOuroUsedStatus(dtaNadtilData)) //合流駅更改の状態がIsOuroUsedStatus（JudgeStatus="20"（利用中）、UsedFlag="1"（更改済み）、NyuStatus="91"）の際は加算判定が必要ないので0を返す
                return 0;

            if (IsAdmissionAndNoRefund(dtaNadtilData))//JOY-QRの入場があって、払戻がないのかを確認
            {
                return CheckOutboundAfterStartAddNotPurchased(dtaNadtilData, svDate); //帰り開始後の片道か往路開始以降の場合
            }

            // This path only ever yields 0 or WSID_1.
            return 0;
        }

        /// <summary>
        /// 【復路開始後の場合】 JOY-QRの入場があって、払戻がないときに①から⑤の場合
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <param name="svDate">サーバ日時</param> 
        /// <returns></returns>
        private static int CheckOutboundAfterStartAddNotPurchased(DtaNadtil dtaNadtilData, string svDate)
        {
            if (IsOutboundTicketOnly(dtaNadtilData))//往路のみか
                return (int)GameCommon.Message.WSID_1;

            // A Laser last express that fails the unused test returns 0 without trying the
            // departure-time test, which runs only when the last express is not Laser.
            if (IsLastExpressForShinkansen(dtaNadtilData)) //往路最終が新幹線か
            {
                if (IsLastExpressTicketUnused(dtaNadtilData)) //新幹線が未使用か
                    return (int)GameCommon.Message.WSID_1;
            }
            else
            {
                if (IsPastDepartureTime(dtaNadtilData, svDate)) //現在のシステム日時が該当する往路最終在来線の乗車券一覧の出発日時にあるか
                    return (int)GameCommon.Message.WSID_1;
            }
            return 0;
        }

        /// <summary>
        /// ①「復路開始後の場合 JOY-QRの入場があって、払戻がないときに ⑥ から ⑨ の場合」 
        /// ② 経路以下総合の条件下で、往路未利用のみの場合
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <param name="svDate">サーバ日時</param>  
        /// <returns></returns>
        private static int CheckOutboundAfterStartOfReturnNoAddPurchases(DtaNadtil dtaNadtilData, string svDate)
        {

            if (IsOutboundTicketOnly(dtaNadtilData)) //往路のみか
                return (int)GameCommon.Message.WSID_3;

            // The tests run in the same order as CheckOutboundAfterStartAddNotPurchased, with
            // WSID_3 as the positive code.
            if (IsLastExpressForShinkansen(dtaNadtilData))// 往路最低の特急が新幹線の場合かどうか
            {
                if (IsLastExpressTicketUnused(dtaNadtilData))// 最後の特急が未使用かどうか
                {
                    return (int)GameCommon.Message.WSID_3;
                }
            }
            else // 現在のシステム日時が該当する往路最終在来線の乗車券一覧の出発日時にあるかどうか
            {
                if (IsPastDepartureTime(dtaNadtilData, svDate))
                {
                    return (int)GameCommon.Message.WSID_3;
                }
            }
            return 0;
        }

        /// <summary>
        ///  往路のみか、新幹線か、現在のシステム日時が該当する往路最終在来線の乗車券一覧の出発日時にあるかに該当しない場合 4
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <param name="svDate">サーバ日時</param>
        /// <returns></returns>
        private static int CheckOutboundAfterStartOfReturnCanPurchased(DtaNadtil dtaNadtilData, string svDate)
        {
            // The tests run in the same order again, with WSID_2 when any of them passes.
            if (IsOutboundTicketOnly(dtaNadtilData)) //往路のみか
                return (int)GameCommon.Message.WSID_2;

            if (IsLastExpressForShinkansen(dtaNadtilData))
            {
                if (IsLastExpressTicketUnused(dtaNadtilData))
                {
                    return (int)GameCommon.Message.WSID_2;
                }
            }
            else
            {
                if (IsPastDepartureTime(dtaNadtilData, svDate))
                {
                    return (int)GameCommon.Message.WSID_2;
                }
            }
            return (int)GameCommon.Message.WSID_4;
        }

        /// <summary>
        /// 「復路開始後の場合」 JOY-QRの入場があって、払戻がないときに,経路以下総合の条件下で、往路未利用のみの場合
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <returns></returns>
        private static bool IsAdmissionAndNoRefund(DtaNadtil dtaNadtilData)
        {
            // An OuroKaitashiFlg of "1" answers false without looking at any QR record.
            if (dtaNadtilData.OuroKaitashiFlg != "1")
            {
                var QrNinshoKanri = dtaNadtilData.QrNinshoKanri?.Where(x => x.OfukuKbn == "1" && x.KoteiSbt == (int)GameCommon.KoteiKbn.RollerBar);
                // At least one outbound RollerBar record is required, and each must have NyuStatus
                // "01" or "91" with MoshideStatus not "1"; a null or empty list gives false.
                if (QrNinshoKanri != null &&
                    QrNinshoKanri.Any() &&
                    QrNinshoKanri.All(y => (y.NyuStatus == "01" || y.NyuStatus == "91") && y.MoshideStatus != "1"))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 往路のみか
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <returns></returns>
        private static bool IsOutboundTicketOnly(DtaNadtil dtaNadtilData) 
        {
            // There is no null check here because every caller runs only after
            // IsAdmissionAndNoRefund returned true, which implies a non-null list. Outbound
            // records that are all RollerBar, or no outbound records at all, count as
            // outbound-only.
            if (!dtaNadtilData.QrNinshoKanri.Any(x => x.OfukuKbn == "1" && x.KoteiSbt != (int)GameCommon.KoteiKbn.RollerBar))
                return true;
            return false;
        }

        /// <summary>
        ///  往路最低の特急が新幹線の場合かどうか かつ 最後の特急が未使用かどうか
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <returns></returns>
        private static bool IsLastExpressForShinkansen(DtaNadtil dtaNadtilData)
        {
            // True when any record of the outbound last express is Laser; a null list gives false.
            var QrNinshoKanri = GetQrNinshoKanriOfLastExpressTicket(dtaNadtilData, "1");

            if (QrNinshoKanri != null)
                return QrNinshoKanri.Any(x => x.KoteiSbt == (int)GameCommon.KoteiKbn.Laser);
            return false;
        }

        /// <summary>
        /// 最後の特急が未使用かどうか
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <returns></returns>
        private static bool IsLastExpressTicketUnused(DtaNadtil dtaNadtilData)
        {
            // True when every Laser record of the outbound last ticket has UsedStatus "10" or
            // "20". An empty but non-null set also gives true, while null gives false.
            var QrNinshoKanri = GetQrNinshoKanriOfLastTicket(dtaNadtilData, "1", (int)GameCommon.KoteiKbn.Laser);
            if (QrNinshoKanri != null)
                return QrNinshoKanri.All(x => x.UsedStatus == "10" || x.UsedStatus == "20");
            return false;
        }

        /// <summary>
        /// 現在のシステム日時が該当する往路最終在来線の乗車券一覧の出発日時にあるかどうか
        /// </summary>
        /// <param name="dtaNadtilData">乗車券等情報(DTA0005)-</param>
        /// <param name="svDate">サーバ日時</param> 
        /// <returns></returns>
        private static bool IsPastDepartureTime(DtaNadtil dtaNadtilData, string svDate)
        {
            //URC以外の在来線が往路にある場合
            var QrNinshoKanri = GetQrNinshoKanriOfLastTicket(dtaNadtilData, "1", (int)GameCommon.KoteiKbn.LocalLine);
            // A null list, meaning no local-line last ticket was found, gives false.
            if (QrNinshoKanri != null)
            {
                //JOY-QRの確認ができた時
                int minJininNo = QrNinshoKanri.Min(x => x.JininNo);
                // The lowest-JininNo record supplies RosenNoE for the section lookup in the first
                // outbound reservation.
                var selfQrNinshoKanri = QrNinshoKanri.FirstOrDefault(x => x.JininNo == minJininNo);
                var selfDtaNadtilSection = dtaNadtilData.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").Sections.FirstOrDefault(x => x.RosenNo == selfQrNinshoKanri.RosenNoE);
                //JOY-QRのQR認証管理に存在した下り路線のQR認証管理をもとに、乗車券等情報を探索し、
                //見つけた乗車券の出発日時があり、その乗車券の出発日時 < システム日時の時 
                if (selfDtaNadtilSection != null)
                {
                    // The comparison is strict, so a departure equal to svDate gives false.
                    return Functions.StringToDateTime(selfDtaNadtilSection.DateTimeOfUse) < Functions.StringToDateTime(svDate);
                }
            }
            return false;

        }


    }
}
