/*
 * Decides whether QR boarding tickets can be issued for the outbound and return legs of a
 * reservation, builds a card-validation payload from locally stored user, device, card and point
 * data, and computes early-reservation acceptance date ranges from app settings.
 * JudgeIssueQRTicket picks the outbound and return reservations, checks each leg through
 * CheckIssueOuroQRTicket and CheckIssueFukuroQRTicket, and turns the two results into a code
 * through GetJudgmentResult. The outbound check hands its validTime to the return check, so the
 * outbound leg must be judged first. SetDtaValidation reads several data stores, fills the
 * DtaValidation object and stores it back. The date-range methods each read their settings into a
 * small holder object and derive FromDate and ToDate from the business and system dates.
 */
using System.Net.NetworkInformation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Constant;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions;
using DTAAccountOwner = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.AccountOwner;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub
{
    /// <summary>
    /// 汎用機能共通
    /// </summary>
    public static partial class SubFunction
    {
        #region QR乗車券発行可否判定処理

        /// <summary>
        /// 発行可否判定処理
        /// </summary>
        /// <param name="dtaNadtilData">予約インタネット経由直前取得(NADTIL)_出力</param>
        /// <param name="svDate">業務日付</param>
        /// <param name="aLocalDataStore">データストア</param>
        /// <returns>発行判定結果</returns>
        public static string JudgeIssueQRTicket(DtaNadtil? dtaNadtilData, string svDate, ILocalDataStore aLocalDataStore)
        {
            // A missing reservation payload or an empty business date yields "4", the same code
            // GetJudgmentResult gives when neither leg can be issued.
            if (dtaNadtilData is null || string.IsNullOrEmpty(svDate))
            {
                return "4";
            }

            bool isIssueOuro = false;
            bool isIssueFukuro = false;
            var validTime = 0;

            bool isFukuroNull = false;
            bool isOuroNull = false;

            // The outbound leg is the first reservation with OfukuKbn TEXT_1 and the return leg
            // the first with TEXT_2; both are null when Reservations is null or has no match.
            var outbound = dtaNadtilData.Reservations?.FirstOrDefault(x => x.OfukuKbn == Constant.TEXT_1);
            var incoming = dtaNadtilData.Reservations?.FirstOrDefault(x => x.OfukuKbn == Constant.TEXT_2);

            // When both legs exist and neither has tickets, the result is "4". When only the
            // outbound leg lacks tickets, it is flagged with isOuroNull so the return leg is
            // judged on its own.
            if (outbound is not null && incoming is not null)
            {
                if (outbound.Tickets is null && incoming.Tickets is null)
                {
                    return "4";
                }
                else if (outbound.Tickets is null && incoming.Tickets is not null)
                {
                    isOuroNull = true;
                    isIssueOuro = false;
                }
            }

            // A lone outbound reservation without tickets has nothing to issue, so the result is
            // "4".
            if (outbound is not null && incoming is null && outbound.Tickets is null)
            {
                return "4";
            }

            // A failed departure-date check on the outbound leg ends the whole judgment with "4",
            // even when the return leg might be issuable.
            if (!isOuroNull && outbound is not null)
            {
                if (!CheckDepartureDate(aLocalDataStore, outbound, svDate))
                {
                    return "4";
                }

                // With no QR authentication records, the result is "1" at once and the return leg
                // is never evaluated.
                if (dtaNadtilData.QrNinshoKanri is null)
                {
                    return "1";
                }

                // validTime is set by the out parameter and reused below for the return leg, so
                // this call must come before CheckIssueFukuroQRTicket.
                isIssueOuro = CheckIssueOuroQRTicket(dtaNadtilData, svDate, aLocalDataStore, out validTime);
            }

            // When the first outbound ticket has JoushaKenSbt TEXT_1 and the return leg has no
            // tickets, the return leg is skipped and stays false.
            if (outbound?.Tickets?.FirstOrDefault()?.JoushaKenSbt == Constant.TEXT_1)
            {
                if (incoming?.Tickets is null)
                {
                    isFukuroNull = true;
                    isIssueFukuro = false;
                }
            }

            if (!isFukuroNull && incoming is not null)
            {
                // When the outbound leg was not evaluated, validTime is still 0, so it is computed
                // here. Otherwise the value from the outbound check is kept.
                if (outbound is null || isOuroNull)
                {
                    validTime = BizComParts57_CheckvalidTimeForTickets(aLocalDataStore, dtaNadtilData, svDate);
                }

                isIssueFukuro = CheckIssueFukuroQRTicket(dtaNadtilData, svDate, aLocalDataStore, validTime);
            }

            // Example: outbound true and return false gives "1".
            return GetJudgmentResult(isIssueOuro, isIssueFukuro);
        }

        /// <summary>
        /// 往路分_発行可否判定
        /// </summary>
        /// <param name="dtaNadtilData"></param>
        /// <param name="svDate"></param>
        /// <param name="aLocalDataStore"></param>
        /// <param name="validTime"></param>
        private static bool CheckIssueOuroQRTicket(DtaNadtil dtaNadtilData, string svDate, ILocalDataStore aLocalDataStore, out int validTime)
        {
            // Besides the boolean result, the out value is what the caller passes on to the
            // return-leg check.
            validTime = BizComParts57_CheckvalidTimeForTickets(aLocalDataStore, dtaNadtilData, svDate);

            // The outbound leg accepts only validTime 1 or 3, while the return leg also accepts 2
            // and 4.
            if (validTime != 1 && validTime != 3)
            {
                return false;
            }

            // Only records for the lowest JininNo are considered, filtered to KoteiSbt 3 and the
            // outbound direction (OfukuKbn TEXT_1).
            var minJininNo = dtaNadtilData.QrNinshoKanri?.Min(v => v.JininNo);

            var targetQrNinshoKanri = dtaNadtilData.QrNinshoKanri?
                .Where(x => x.JininNo == minJininNo)
                .Where(x => x.KoteiSbt == 3)
                .FirstOrDefault(x => x.OfukuKbn == Constant.TEXT_1);

            if (targetQrNinshoKanri is null)
            {
                return false;
            }

            // A record with UsedStatus TEXT_20 whose QrStatus is not TEXT_1 is rejected before the
            // CheckAlreadyUsed call.
            if (targetQrNinshoKanri.UsedStatus == Constant.TEXT_20 && targetQrNinshoKanri.QrStatus != Constant.TEXT_1)
            {
                return false;
            }

            // The final outcome comes from CheckAlreadyUsed: true there means the leg is issuable.
            if (CheckAlreadyUsed(aLocalDataStore, targetQrNinshoKanri, svDate))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 復路分_発行可否判定
        /// </summary>
        /// <param name="dtaNadtilData"></param>
        /// <param name="svDate"></param>
        /// <param name="aLocalDataStore"></param>
        /// <param name="validTime"></param>
        private static bool CheckIssueFukuroQRTicket(DtaNadtil dtaNadtilData, string svDate, ILocalDataStore aLocalDataStore, int validTime)
        {
            // Reservations is read without a null check. This method is only reached from
            // JudgeIssueQRTicket after a TEXT_2 reservation was found, so the list is present on
            // that path.
            var reservation = dtaNadtilData.Reservations.FirstOrDefault(x => x.OfukuKbn == Constant.TEXT_2);

            // Unlike the outbound leg, a failed departure-date check here only makes the return
            // leg false and does not end the judgment.
            if (!CheckDepartureDate(aLocalDataStore, reservation, svDate))
            {
                return false;
            }

            // Missing QR records make the return leg issuable. The caller returns "1" before
            // reaching here when an evaluated outbound leg has no records, so on this path the
            // result becomes "2".
            if (dtaNadtilData.QrNinshoKanri is null)
            {
                return true;
            }

            // validTime 0 can only arrive here if the computation in JudgeIssueQRTicket produced
            // it, and any value outside 1 to 4 rejects the leg.
            if (validTime != 1 && validTime != 2 && validTime != 3 && validTime != 4)
            {
                return false;
            }

            // Same record selection as the outbound leg, but for the return direction (OfukuKbn
            // TEXT_2).
            var minJininNo = dtaNadtilData.QrNinshoKanri?.Min(v => v.JininNo);

            var targetQrNinshoKanri = dtaNadtilData.QrNinshoKanri?
                .Where(x => x.JininNo == minJininNo)
                .Where(x => x.KoteiSbt == 3)
                .FirstOrDefault(x => x.OfukuKbn == Constant.TEXT_2);

            if (targetQrNinshoKanri is null)
            {
                return false;
            }

            if (targetQrNinshoKanri.UsedStatus == Constant.TEXT_20 && targetQrNinshoKanri.QrStatus != Constant.TEXT_1)
            {
                return false;
            }

            if (CheckAlreadyUsed(aLocalDataStore, targetQrNinshoKanri, svDate))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 発行判定を取得する
        /// </summary>
        /// <returns>発行判定</returns>
        private static string GetJudgmentResult(bool isIssueOuro, bool isIssueFukuro)
        {
            // Both legs issuable gives "3", only outbound gives "1", only return gives "2", and
            // neither gives "4".
            if (isIssueOuro)
            {
                if (isIssueFukuro)
                {
                    return "3";
                }

                return "1";
            }

            if (isIssueFukuro)
            {
                return "2";
            }

            return "4";
        }
        #endregion

        #region ADOB_クレカ署名

        /// <summary>
        /// クレカ署名パラメータ作成処理
        /// </summary>
        /// <param name="localDataStore">データストア</param>
        public static void SetDtaValidation(ILocalDataStore localDataStore)
        {
            // Five stores are read. Only dtaValidation is modified, and it is written back by
            // SetDataStore at the end.
            var dtaValidation = localDataStore.GetDataStore<DtaValidation>();
            var dtdDvInfo = localDataStore.GetDataStore<DtdDvInfo>();
            var dtuUser = localDataStore.GetDataStore<DtuUser>();
            var dtuCredit = localDataStore.GetDataStore<DtuCredit>();
            var dtuPoints = localDataStore.GetDataStore<DtuPoints>();

            // The type is used below to read, by reflection, the mail properties named in
            // MAIL_ADDRESS_LIST.
            var dtuType = typeof(DtuUser);

            // The same personal details feed AccountOwner, the first cart item's beneficiaries,
            // every payment's billing details and the primary recipient.
            var personalDetails = GetPersonalDetails(dtuUser);

            // Payment：CheckoutTime
            dtaValidation.OrderType = dtdDvInfo.DeviceType == BizComCode.CommDetailCode00028.BcBeforeChange.TEXT_1 ? TEXT_IOS : TEXT_ANDROID;
            // The current local time is formatted as yyyyMMddHHmmss before ConvertToUnixEpoc turns
            // it into the checkout time.
            dtaValidation.CheckoutTime = DateTime.Now.ToString("yyyyMMddHHmmss").ConvertToUnixEpoc();

            // Connection information is rebuilt on every call, replacing any earlier value.
            dtaValidation.ConnectionInformation = new ConnectionInformation
            {
                CustomerIP = GetLocalInternetProtocolAddress(),
                UserAgent = Functions.CalrabexUserAgent(dtdDvInfo),
                CalrabexMobileUID = localDataStore.GetDataStore<AppLocalData>().MobileUniqueIdentifiers
            };

            // An existing AccountOwner is kept, and only its name, email and account id are
            // overwritten.
            dtaValidation.AccountOwner = dtaValidation.AccountOwner ?? new DTAAccountOwner();
            dtaValidation.AccountOwner.FirstName = personalDetails.FirstName;
            dtaValidation.AccountOwner.LastName = personalDetails.LastName;
            dtaValidation.AccountOwner.Email = personalDetails.Email;
            dtaValidation.AccountOwner.AccountId = dtuUser.UserNumber;

            // LoyaltyProgramsInAccount:Points ＝ポイントNo
            if (!string.IsNullOrEmpty(dtuUser.PointNo) && dtuPoints.TotalPoints > 0)
            {
                // This runs only when a point number exists and the point total is positive. An
                // existing list is reused, and only its first entry gets the point number.
                dtaValidation.AccountOwner.LoyaltyProgramsInAccount = dtaValidation.AccountOwner.LoyaltyProgramsInAccount ?? [new LoyaltyProgramsInAccount()];
                dtaValidation.AccountOwner.LoyaltyProgramsInAccount[0].AccountNumber = dtuUser.PointNo;
            }

            // Beneficiaries:PersonalDetails ＝ログイン結果（ファイル）・PersonalDetails
            dtaValidation.CartItems[0].Beneficiaries = [new Beneficiaries { PersonalDetails = personalDetails }];

            // BillingDetails:PersonalDetails ＝ログイン結果（ファイル）・PersonalDetails
            for (int i = 0; i < dtaValidation.Payment.Length; i++)
            {
                // Every payment entry gets fresh billing details, replacing whatever was there.
                dtaValidation.Payment[i].BillingDetails = new BillingDetails { PersonalDetails = personalDetails };
            }

            // Each stored card becomes one entry with its first six and last four digits. The
            // month is zero-padded to two digits, so 3 becomes "03", and the year gets "20"
            // prepended, so 27 becomes "2027".
            var paymentMethodsInAccount = new List<PaymentMethodsInAccount>();

            foreach (var v in dtuCredit.CreditCards)
            {
                paymentMethodsInAccount.Add(
                    new PaymentMethodsInAccount
                    {
                        CreditCard = new RegistrationCreditCard
                        {
                            Bin = v.CardCnt.FirstSixDigits(),
                            LastFourDigits = v.CardCnt.LastFourDigits(),
                            ExpirationMonth = v.YukokigenMM.ToString("D2"),
                            ExpirationYear = "20" + v.YukokigenYY.ToString()
                        }
                    });
            }

            var emailsInAccount = new List<EmailsInAccount>();

            // GetProperty returns null for a name DtuUser lacks, so each entry in
            // MAIL_ADDRESS_LIST must name one of its public properties. Null or empty addresses
            // are skipped.
            foreach (var mailAddress in MAIL_ADDRESS_LIST)
            {
                var mail = dtuType.GetProperty(mailAddress)!.GetValue(dtuUser) as string;

                if (!string.IsNullOrEmpty(mail))
                {
                    emailsInAccount.Add(
                        new EmailsInAccount
                        {
                            Email = mail
                        }
                    );
                }
            }

            // An empty ShainNo marks the account as TEXT_PRIVATE, and any other value marks it as
            // TEXT_MERCHANT_EMPLOYEE.
            dtaValidation.CustomerAccountData = new CustomerAccountData
            {
                Type = string.IsNullOrEmpty(dtuUser.ShainNo) ? TEXT_PRIVATE : TEXT_MERCHANT_EMPLOYEE,
                PaymentMethodsInAccount = [.. paymentMethodsInAccount],
                EmailsInAccount = [.. emailsInAccount]
            };

            dtaValidation.PrimaryRecipient = new PrimaryRecipient { PersonalDetails = personalDetails };

            // Stores the updated object back, so later readers of DtaValidation see these values.
            localDataStore.SetDataStore(dtaValidation);
        }

        /// <summary>
        /// IPv4地址を取得
        /// </summary>
        /// <returns>IP𝑣4アドレス</returns>
        private static string GetLocalInternetProtocolAddress()
        {
            // Returns the first unicast address, in interface enumeration order, whose text starts
            // with TARGET_INTERNET_PROTOCOL_ADDRESS. It returns an empty string when no interface
            // has such an address.
            string resultIP = string.Empty;

            NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            if (allNetworkInterfaces is null || allNetworkInterfaces.Length is 0)
            {
                return string.Empty;
            }

            // Interfaces whose unicast address collection is null are dropped so the inner loop
            // can enumerate the rest.
            allNetworkInterfaces = allNetworkInterfaces
                .Where(x => x.GetIPProperties().UnicastAddresses is not null)
                .ToArray();

            if (allNetworkInterfaces is null || allNetworkInterfaces.Length is 0)
            {
                return string.Empty;
            }

            foreach (var networkInterface in allNetworkInterfaces)
            {
                foreach (var item in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    resultIP = item.Address.ToString();
                    if (resultIP.StartsWith(TARGET_INTERNET_PROTOCOL_ADDRESS))
                    {
                        return resultIP;
                    }

                    // Cleared after each miss so that a non-matching last address is never
                    // returned.
                    resultIP = string.Empty;
                }
            }

            // Reaching this line means no address matched, so the value is empty.
            return resultIP;
        }

        /// <summary>
        /// 個人情報取得
        /// </summary>
        /// <param name="dtuUser"></param>
        /// <returns></returns>
        private static PersonalDetails GetPersonalDetails(DtuUser dtuUser)
        {
            // The first name comes from FirstName and the last name from FamilyName.
            PersonalDetails result = new()
            {
                FirstName = dtuUser.FirstName,
                LastName = dtuUser.FamilyName
            };

            // 会員登録メールアドレスが登録されているメールアドレス①②③④の内、
            // プライオリティが高い（①②③④の順）メールアドレスを、Email項目セット
            if (!string.IsNullOrEmpty(dtuUser.MailAddress1))
            {
                result.Email = dtuUser.MailAddress1;
            }
            else if (!string.IsNullOrEmpty(dtuUser.MailAddress2))
            {
                result.Email = dtuUser.MailAddress2;
            }
            else if (!string.IsNullOrEmpty(dtuUser.MailAddress3))
            {
                result.Email = dtuUser.MailAddress3;
            }
            else if (!string.IsNullOrEmpty(dtuUser.MailAddress4))
            {
                result.Email = dtuUser.MailAddress4;
            }
            else
            {
                // With no address set in any of the four fields, Email is an empty string rather
                // than null.
                result.Email = string.Empty;
            }

            return result;
        }

        #endregion

        #region 汎用機能_共通部品59_受付日付計算（当日より14日先まで）処理

        /// <summary>
        /// 【汎用機能_共通部品59_受付日付計算（当日より14日先まで）処理】
        /// 返却値:システム日付が受付日時以降の場合true
        /// </summary>
        /// <param name="localDataStore">データストア</param>
        /// <param name="systemDate">システム日付</param>
        /// <param name="businessDate">業務日付</param>
        /// <returns>システム日付が受付日時以降の場合true</returns>
        public static bool CheckOverEarlyReserveOverpublishTime(ILocalDataStore localDataStore, string systemDate, string businessDate)
        {
            // Month range, day range and seat release time come from app settings on each call.
            var parts82TankingData = GetBizComParts82TankingData(localDataStore);

            // The business date is moved into the past by the month and day ranges, and the
            // release-time setting is appended to it as text. The joined string must therefore be
            // a format StringToDateTime accepts.
            var receptionDate = (businessDate.BusinessRelatedDateCalculation(PastOrFutureFlag.Past,
                                parts82TankingData.ReserveRangeByMonth, parts82TankingData.ReserveRangeByDay)
                             + parts82TankingData.EarlyReservationSeatInfoReleaseTime).StringToDateTime();

            // The comparison is inclusive, so a system time equal to the reception time counts as
            // over.
            return systemDate.StringToDateTime() >= receptionDate;
        }

        /// <summary>
        /// 共通部品59_受付日付計算（当日より14日先まで）処理で利用するパラメータFromに応じた情報セット
        /// </summary>
        /// <param name="localDataStore">ローカルデータストア</param>
        /// <returns>共通部品59_受付日付計算（当日より14日先まで）処理で利用するパラメータ</returns>
        private static BizComParts82TankingData GetBizComParts82TankingData(ILocalDataStore localDataStore)
        {
            // Each setting is read as text. The two ranges are converted with ToInt, and the
            // release time stays a string so it can be appended to a date.
            var appSetting = localDataStore.GetDataStore<AppSettings>();
            return new BizComParts82TankingData
            {
                ReserveRangeByMonth = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_RESERVE_RANGE_BY_MONTH).ToInt(),
                ReserveRangeByDay = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_RESERVE_RANGE_BY_DAY).ToInt(),
                EarlyReservationSeatInfoReleaseTime = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_EARLY_RESERVATION_SEAT_INFO_RELEASE_TIME)
            };
        }

        #endregion

        #region 汎用機能_共通部品66_早期予約受付日付範囲（範囲内判定用）計算処理

        /// <summary>
        /// 汎用機能_共通部品66_早期予約受付日付範囲（範囲内判定用）計算処理
        /// 早期予約の受付範囲情報の計算
        /// </summary>
        /// <param name="localDataStore"></param>
        /// <param name="businessDate"></param>
        /// <param name="pastOrFutureFlag"></param>
        /// <param name="operationMode"></param>
        /// <param name="systemDate"></param>
        /// <returns></returns>
        public static ResultAdvanceReceptionDateObject CalcDateEarlyReserve(ILocalDataStore localDataStore, string businessDate, PastOrFutureFlag pastOrFutureFlag, eOperationMode operationMode, string systemDate)
        {
            // Only the first eight characters of the business date are kept. A shorter string
            // makes Substring throw ArgumentOutOfRangeException.
            var convertBusinessDate = businessDate.Substring(0, 8);
            var parts83TankingData = GetBizComParts83TankingData(localDataStore);

            // ToDate and FromDate are computed independently from the same settings.
            return new ResultAdvanceReceptionDateObject
            {
                ToDate = GetCalcDateEarlyReserveToDate(parts83TankingData, convertBusinessDate, systemDate),
                FromDate = GetCalcDateEarlyReserveFromDate(parts83TankingData, pastOrFutureFlag, convertBusinessDate, operationMode)
            };
        }

        /// <summary>
        /// 共通部品66_早期予約受付日付範囲（範囲内判定用）計算処理で利用するパラメータに応じた情報セット
        /// </summary>
        /// <param name="localDataStore">ローカルデータストア</param>
        /// <returns>共通部品66_早期予約受付日付範囲（範囲内判定用）計算処理で利用するパラメータ</returns>
        private static BizComParts83TankingData GetBizComParts83TankingData(ILocalDataStore localDataStore)
        {
            // The start time is parsed to a DateTime, and only its time of day is used later.
            var appSetting = localDataStore.GetDataStore<AppSettings>();
            return new BizComParts83TankingData
            {
                EarlyReserveStartTime = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_EARLY_RESERVE_START_TIME).StringToDateTime(),
                EarlyReserveStartMonth = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_EARLY_RESERVE_START_MONTH).ToInt(),
                EarlyReserveEndDate = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_EARLY_RESERVE_END_DATE).ToInt()
            };
        }

        /// <summary>
        /// 共通部品66 で計算する「ToDate」を返却する
        /// </summary>
        /// <param name="parts83TankingData"> パラメータ</param>
        /// <param name="businessDate"> パラメータ</param>
        /// <param name="systemDate"> パラメータ</param>
        /// <returns></returns>
        /// <remarks>
        /// 共通設計書.早期予約_Ⅱ編.初編~.7.10_01.共通設計書_v3.00_共通部品66_早期予約受付日付範囲（範囲内判定用）計算処理.docx
        /// </remarks>
        private static DateTime GetCalcDateEarlyReserveToDate(BizComParts83TankingData parts83TankingData, string businessDate, string systemDate)
        {
            // If the system time of day is earlier than the start time, the base date moves back
            // one day before the months are added. Example: business date 20240110, system time
            // 08:00, start time 10:00 and 1 month give 20240109, then 20240209.
            var toDate = businessDate.StringToDateTime();
            if (systemDate.StringToDateTime().TimeOfDay < parts83TankingData.EarlyReserveStartTime.TimeOfDay)
            {
                toDate = toDate.AddDays(-1);
            }

            toDate = toDate.AddMonths(parts83TankingData.EarlyReserveStartMonth);

            return toDate;
        }

        /// <summary>
        /// 共通部品66 で計算する「FromDate」を返却する
        /// </summary>
        /// <param name="parts83TankingData">パラメータ</param>
        /// <param name="pastOrFutureFlag"> パラメータ</param>
        /// <param name="businessDate"> パラメータ</param>
        /// <param name="operationMode"> パラメータ</param>
        /// <returns></returns>
        /// <remarks>
        /// 共通設計書.早期予約_Ⅱ編.初編~.7.10_01.共通設計書_v3.00_共通部品66_早期予約受付日付範囲（範囲内判定用）計算処理.docx
        /// </remarks>
        private static DateTime GetCalcDateEarlyReserveFromDate(BizComParts83TankingData parts83TankingData, PastOrFutureFlag pastOrFutureFlag, string businessDate, eOperationMode operationMode)
        {
            var fromDateString = string.Empty;
            // In NomalApplication mode the date is shifted, in RideChange mode the business date
            // is used as is, and any other mode leaves the string empty before conversion.
            if (operationMode is eOperationMode.NomalApplication)
            {
                // Example: EarlyReserveEndDate 14 and business date 20240110 give 20240123 before
                // the (1, 1) calculation.
                var fromDate = businessDate.StringToDateTime().AddDays(parts83TankingData.EarlyReserveEndDate - 1);
                fromDateString = fromDate.ToString("yyyyMMdd").BusinessRelatedDateCalculation(pastOrFutureFlag, 1, 1);
            }
            else if (operationMode is eOperationMode.RideChange)
            {
                fromDateString = businessDate;
            }

            return fromDateString.StringToDateTime();
        }

        #endregion

        #region 汎用機能_共通部品67_早期予約受付日付範囲（入力範囲外判定用）計算処理

        /// <summary>
        /// 【汎用機能_共通部品67_早期予約受付日付範囲（入力範囲外判定用）計算処理】
        /// 返却値:受付可能範囲情報(受付可能最終日・受付可能最終日翌日)
        /// </summary>
        /// <param name="localDataStore">データストア</param>
        /// <param name="businessDate">業務日付</param>
        /// <param name="pastOrFutureFlag">過去方向/将来方向フラグ</param>
        /// <param name="systemDate">システム日付</param>
        /// <returns>受付可能範囲情報(受付可能最終日・受付可能最終日翌日)</returns>
        public static ResultAdvanceReceptionDateObject CalcDateEarlyReserveBadRange(ILocalDataStore localDataStore, string businessDate, PastOrFutureFlag pastOrFutureFlag, string systemDate)
        {
            // FromDate depends on the system time of day, while ToDate depends only on the
            // business date and settings.
            var parts84TankingData = GetBizComParts84TankingData(localDataStore);

            return new ResultAdvanceReceptionDateObject
            {
                FromDate = GetCalcDateEarlyReserveBadRangeFromDate(parts84TankingData, pastOrFutureFlag, businessDate, systemDate),
                ToDate = GetCalcDateEarlyReserveBadRangeToDate(parts84TankingData, pastOrFutureFlag, businessDate)
            };
        }

        /// <summary>
        /// 共通部品67_早期予約受付日付範囲（入力範囲外判定用）計算処理で利用するパラメータに応じた情報セット
        /// </summary>
        /// <param name="localDataStore">ローカルデータストア</param>
        /// <returns>共通部品67_早期予約受付日付範囲（入力範囲外判定用）計算処理で利用するパラメータ</returns>
        private static BizComParts84TankingData GetBizComParts84TankingData(ILocalDataStore localDataStore)
        {
            // The reserve start time is parsed to a DateTime, and only its time of day is compared
            // later.
            var appSetting = localDataStore.GetDataStore<AppSettings>();
            return new BizComParts84TankingData
            {
                ReserveStartTime = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_RESERVE_START_TIME).StringToDateTime(),
                ReserveRangeByDay = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_RESERVE_RANGE_BY_DAY).ToInt(),
                ReserveRangeByMonth = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_RESERVE_RANGE_BY_MONTH).ToInt(),
                EarlyReserveEndDate = appSetting.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_EARLY_RESERVE_END_DATE).ToInt()
            };
        }


        /// <summary>
        /// 共通部品67 で計算する「FromDate」を返却する
        /// </summary>
        /// <param name="parts84TankingData">パラメータ</param>
        /// <param name="businessDate"> パラメータ</param>
        /// <param name="pastOrFutureFlag">  パラメータ</param>
        /// <param name="systemDate">  パラメータ</param>
        /// <returns></returns>
        /// <remarks>
        /// 共通設計書.早期予約_Ⅱ編.初編~.7.11_01.共通設計書_v3.00_共通部品67_早期予約受付日付範囲（入力範囲外判定用）計算処理_01（FromDate）.docx
        /// 共通設計書.早期予約_Ⅱ編.初編~.7.11_02.共通設計書_v3.00_共通部品67_早期予約受付日付範囲（入力範囲外判定用）計算処理_02（ToDate）.docx
        /// </remarks>
        private static DateTime GetCalcDateEarlyReserveBadRangeFromDate(BizComParts84TankingData parts84TankingData, PastOrFutureFlag pastOrFutureFlag, string businessDate, string systemDate)
        {
            var date = businessDate.StringToDateTime();
            DateTime calculationDate;

            // Before the reserve start time, the previous day is shifted by the ranges and then
            // moved forward one day. Otherwise the current day is shifted with the day range plus
            // one.
            if (systemDate.StringToDateTime().TimeOfDay < parts84TankingData.ReserveStartTime.TimeOfDay)
            {
                calculationDate = date.AddDays(-1).ToString("yyyyMMdd").BusinessRelatedDateCalculation(pastOrFutureFlag, parts84TankingData.ReserveRangeByMonth, parts84TankingData.ReserveRangeByDay).StringToDateTime();
                calculationDate = calculationDate.AddDays(1);
            }
            else
            {
                calculationDate = date.ToString("yyyyMMdd").BusinessRelatedDateCalculation(pastOrFutureFlag, parts84TankingData.ReserveRangeByMonth, parts84TankingData.ReserveRangeByDay + 1).StringToDateTime();
            }

            return calculationDate;
        }

        /// <summary>
        /// 共通部品67 で計算する「ToDate」を返却する
        /// </summary>
        /// <param name="parts84TankingData">パラメータ</param>
        /// <param name="businessDate"> パラメータ</param>
        /// <param name="pastOrFutureFlag"> パラメータ</param>
        /// <returns></returns>
        /// <remarks>
        /// 共通設計書.早期予約_Ⅱ編.初編~.7.11_01.共通設計書_v3.00_共通部品67_早期予約受付日付範囲（入力範囲外判定用）計算処理_01（FromDate）.docx
        /// 共通設計書.早期予約_Ⅱ編.初編~.7.11_02.共通設計書_v3.00_共通部品67_早期予約受付日付範囲（入力範囲外判定用）計算処理_02（ToDate）.docx
        /// </remarks>
        private static DateTime GetCalcDateEarlyReserveBadRangeToDate(BizComParts84TankingData parts84TankingData, PastOrFutureFlag pastOrFutureFlag, string businessDate)
        {
            var date = businessDate.StringToDateTime();
            // Example: EarlyReserveEndDate 14 and business date 20240110 give 20240123. That date
            // is then shifted with (1, 1) and moved back one day.
            var addDateYMD = date.AddDays(parts84TankingData.EarlyReserveEndDate - 1).ToString("yyyyMMdd");
            var toDate = addDateYMD.BusinessRelatedDateCalculation(pastOrFutureFlag, 1, 1).StringToDateTime();
            toDate = toDate.AddDays(-1);

            return toDate;
        }

        #endregion

        #region BizComParts87_早期予約一括変更_乗車日範囲計算処理
        /// <summary>
        /// 早期予約一括変更_乗車日範囲計算処理
        /// </summary>
        /// <param name="localDataStore">汎用データ管理</param>
        /// <param name="baseDate">パラメータ.基準日(系特以外：FromDate = LocalSetting.data.ThisDevice(固定).Do2 + BusinessDate)</param>
        /// <returns>受付可能範囲情報</returns>
        /// <remarks>
        /// 共通設計書.早期予約_Ⅱ編.初編~.7.13_01.共通設計書_v3.00_共通部品68_早期予約受付日付範囲（一括変更対象判定用）計算処理_FromDate.docx
        /// 共通設計書.早期予約_Ⅱ編.初編~.13_02.共通設計書_v3.00_共通部品68_早期予約受付日付範囲（一括変更対象判定用）計算処理_ToDate.docx
        /// </remarks>
        public static ResultAdvanceReceptionDateObject GetEarlyReserveBatChangeRideRange(ILocalDataStore localDataStore, string baseDate)
        {
            // FromDate and ToDate are delegated to helpers that receive the same settings object
            // and base date.
            var parts85TankingData = GetBizComParts85TankingData(localDataStore);
            return new ResultAdvanceReceptionDateObject
            {
                FromDate = GetEarlyReserveBatChangeRideRangeFromDate(parts85TankingData, baseDate),
                ToDate = GetEarlyReserveBatChangeRideRangeToDate(parts85TankingData, baseDate)
            };
        }

        #endregion
    }
}
