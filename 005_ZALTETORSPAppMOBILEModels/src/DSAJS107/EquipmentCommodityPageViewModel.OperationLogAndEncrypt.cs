/*
 * Builds the data that later steps read from the shared store when the user acts on the equipment
 * selection screen. One method turns a screen event into an OperationLog record and saves it in
 * DtcIfdata. The other two fill DtaEncrypt with a request URL id and a key/value list of
 * EncryptTarget entries. Every method fetches its objects from localDataStore, changes them and
 * writes them back with SetDataStore, so other code sees the change only after that write. The
 * encrypt builders pair each value with a parameter name by position, taking the names in a fixed
 * order from SplitString or from a URL template.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
	/// <summary>
	/// 設備選択(主活)画面のViewModel
	/// </summary>
	public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
	{
        /// <summary>
        /// Builds one OperationLog for the screen event aEventIndex and stores it in DtcIfdata. The
        /// index selects entries in DSAJS107_OperationName and DSAJS107_OutputParameter_01, so it
        /// must be valid for both arrays. The switch handles 0, 1 and 2, and any other value leaves
        /// NextScreenName unset.
        /// </summary>
        public void SetDtcIfdataOpeLog(int aEventIndex)
        {
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            //操作ログ送信
            OperationLog operationLog = new OperationLog();
            // Uses local time with milliseconds; in .NET custom formats the '/' is replaced by the
            // current culture's date separator.
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.PrevScreenName = dtaScrStt.TransitionParent;
            operationLog.ScreenName = "DSAJS107";
            operationLog.OperationName = DSAJS107_OperationName[aEventIndex];
            operationLog.Param01 = DSAJS107_OutputParameter_01[aEventIndex];

            // 経由列車情報
            List<RouteInformationAreaEntity> listRouteInformationAreaInfo = EntScreenData.RouteInformationAreaInfo.Where(x => x.StrainSkbt == eStrainIsHcTrain._1.EnumToString()).ToList();


            switch (aEventIndex)
            {
                case 0:
                    //戻る
                    operationLog.NextScreenName = "DSAJS107"; //画面遷移なし
                    break;
                // ReservationKbn _0 leads to DSAJS108 and _1 or _2 to DSAJS110; any other value
                // leaves NextScreenName unset.
                case 1:
                    //商品購入
                    if (dtaScrStt.ReservationKbn == eReservationKbn._0.EnumToString())
                    {
                        //次画面はレギュラー料金割引（DSAJS108）
                        operationLog.NextScreenName = "DSAJS108";
                    }
                    else if (dtaScrStt.ReservationKbn == eReservationKbn._1.EnumToString() || dtaScrStt.ReservationKbn == eReservationKbn._2.EnumToString())
                    {
                        //座席指定（DSAJS110）
                        operationLog.NextScreenName = "DSAJS110";
                    }
                    break;
                case 2:
                    //空席照会
                    operationLog.NextScreenName = "DSAJS105";
                    break;
            }

            // 経由列車情報あり
            operationLog.Param07 = listRouteInformationAreaInfo[0].RosenTrainName;
            // Only route entries whose StrainSkbt matches eStrainIsHcTrain._1 were kept, and at
            // least one must exist, because Param07 and this call read element 0, which throws
            // ArgumentOutOfRangeException on an empty list. GetSelectedEquipmentType returns the
            // selected type with an isReference flag, and both string converters take that flag.
            var selectedEquipmentTypeEntity = GetSelectedEquipmentType(listRouteInformationAreaInfo[0]);
            operationLog.Param08 = EquipmentTypeToIrohaString(selectedEquipmentTypeEntity.selectedEquipmentType, selectedEquipmentTypeEntity.isReference);

            // The equipment name (Param09, Param12, Param15) is logged only for event indexes 1
            // and 2, not for Back.
            if (aEventIndex == 1 || aEventIndex == 2)
            {
                operationLog.Param09 = EquipmentTypeToNameString(
                         selectedEquipmentTypeEntity.selectedEquipmentType,
                         GetSelectedShortNameForPercent(listRouteInformationAreaInfo[0]),
                         selectedEquipmentTypeEntity.isReference);
            }
            // The second and third matching trains fill Param10-12 and Param13-15 in the same
            // pattern as the first. A fourth or later entry is not logged, and with a single entry
            // these params stay unset.
            if (listRouteInformationAreaInfo.Count() >= 2)
            {
                // Reuses selectedEquipmentTypeEntity and overwrites the first train's result,
                // which Param08 and Param09 have already consumed.
                selectedEquipmentTypeEntity = GetSelectedEquipmentType(listRouteInformationAreaInfo[1]);
                operationLog.Param10 = listRouteInformationAreaInfo[1].RosenTrainName;
                operationLog.Param11 = EquipmentTypeToIrohaString(selectedEquipmentTypeEntity.selectedEquipmentType, selectedEquipmentTypeEntity.isReference);
                if (aEventIndex == 1 || aEventIndex == 2)
                {
                    operationLog.Param12 = EquipmentTypeToNameString(
                             selectedEquipmentTypeEntity.selectedEquipmentType,
                             GetSelectedShortNameForPercent(listRouteInformationAreaInfo[1]),
                             selectedEquipmentTypeEntity.isReference);
                }
            }
            if (listRouteInformationAreaInfo.Count() >= 3)
            {
                selectedEquipmentTypeEntity = GetSelectedEquipmentType(listRouteInformationAreaInfo[2]);
                operationLog.Param13 = listRouteInformationAreaInfo[2].RosenTrainName;
                operationLog.Param14 = EquipmentTypeToIrohaString(selectedEquipmentTypeEntity.selectedEquipmentType, selectedEquipmentTypeEntity.isReference);
                if (aEventIndex == 1 || aEventIndex == 2)
                {
                    operationLog.Param15 = EquipmentTypeToNameString(
                             selectedEquipmentTypeEntity.selectedEquipmentType,
                             GetSelectedShortNameForPercent(listRouteInformationAreaInfo[2]),
                             selectedEquipmentTypeEntity.isReference);
                }
            }

            // 操作モードの設定
            if (aEventIndex == 0 || aEventIndex == 1)
            {
                // For event indexes 0 and 1, operation mode "3" is logged as "1"; index 2 and any
                // other index log the mode unchanged.
                if (dtaScrStt.OperationMode == "3")
                {
                    operationLog.Param02 = "1";
                }
                else
                {
                    operationLog.Param02 = dtaScrStt.OperationMode;
                }
            }
            else
            {
                operationLog.Param02 = dtaScrStt.OperationMode;
            }

            // Params 03 to 06 copy the screen state fields exactly as stored, with no mapping.
            operationLog.Param03 = dtaScrStt.ReservationKbn;
            operationLog.Param04 = dtaScrStt.BusinessKbn;
            operationLog.Param05 = dtaScrStt.OrderHope;
            operationLog.Param06 = dtaScrStt.RoundTripKbn;


            // 往復時は往路列車の輸送障害を追加出力
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == OneWay)
            {
                // Runs only when RoundTripKbn equals OneWay. It checks the first path's first
                // section whose StrainIsHcTrain is "1", and the null-conditional chain yields null
                // when the result, its paths or its sections are null. Param16 is set only when
                // Functions.IsYusoSyogai accepts the section's status.
                var obRslt = localDataStore.GetDataStore<DtaOBRslt>().Obrslt;
                var yusoSection = obRslt?.Paths?[0]?.Sections?.FirstOrDefault(x => x?.StrainIsHcTrain == "1");
                if (Functions.IsYusoSyogai(yusoSection?.YusoStatus))
                {
                    operationLog.Param16 = yusoSection?.YusoStatus;
                }
            }
            // The log reaches the shared store only through this write-back of the dtcIfdata
            // object fetched at the start.
            dtcIfdata.OperationLog = operationLog;
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 暗号化用のデータを暗号化ストアへ格納
        /// </summary>
        private void SetDtaEncrypt()
        {
            // paramNames supplies the parameter names in a fixed order, and paramIndex walks that list.
            // Every branch below must consume names in step with what the web page expects; adding
            // or dropping an entry shifts every key after it.
            var paramNames = SplitString();

            // 暗号化ストアの取得
            var dtaEncrypt = localDataStore.GetDataStore<DtaEncrypt>();

            // 変更後列車ストア取得
            var dtaPHCond = localDataStore.GetDataStore<DtaPHCond>();

            // OB列車ストア取得
            var dtaOBCond = localDataStore.GetDataStore<DtaOBCond>()?.Obcond;

            // Takes the first saved search-condition row whose Opmode equals the current operation
            // mode. Only the round-trip branch below reads it.
            var lastsearchcond = localDataBase.GetDataTable<Lastsearchcond>().Where(item => item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode).FirstOrDefault();

            dtaEncrypt.RequestUrlId = "DSAJS107-IF-BrowserStartup";

            // 暗号化対象情報作成
            int paramIndex = 0;
            // Both dated branches below use 29 names in total: six route entries, twelve date
            // entries and eleven option flags. paramNames must therefore hold at least that many,
            // in the expected order.
            List<EncryptTarget> encryptTargets = new List<EncryptTarget>();
            // 出発駅
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.JEkiMei });
            // 経由駅1
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.ViaStations != null && dtaOBCond.ViaStations.Count() != 0 && dtaOBCond.ViaStations[0] != null ? dtaOBCond.ViaStations[0].Station : "" });
            // 経由駅2
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.ViaStations != null && dtaOBCond.ViaStations.Count() >= 2 && dtaOBCond.ViaStations[1] != null ? dtaOBCond.ViaStations[1].Station : "" });
            // 経由駅3
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.ViaStations != null && dtaOBCond.ViaStations.Count() >= 3 && dtaOBCond.ViaStations[2] != null ? dtaOBCond.ViaStations[2].Station : "" });
            // 到着駅
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.KEkiMei });
            // 往復/片道区分（1：片道／2:往復）
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.RoundTripType == null ? "1" : "2" });
            // 請求を行う片道の利用日
            if (dtaOBCond.RoundTripType == null)
            {
                // JousyaTimeOfUse is cut at characters 0-7, 8-9 and 10-11 for day, hour and
                // minute, so it must be at least 12 characters long. A shorter value makes
                // Substring throw ArgumentOutOfRangeException.
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.JousyaTimeOfUse.Substring(0, 8) });   // 年月日
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.JousyaTimeOfUse.Substring(8, 2) });    // 時
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.JousyaTimeOfUse.Substring(10, 2) });   // 分
                // HcKbn closes the four outbound slots. The eight empty values that follow take
                // the return-trip names, so this branch uses twelve names, as the round-trip
                // branch does.
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.HcKbn });

                // データがなくても送信する。
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
            }
            else
            {
                // 往復
                if (lastsearchcond.Ofukukbn == SingleReturn._2.EnumToString())
                {
                    // The four one-way slots are sent empty, followed by the outbound and return
                    // date, hour, minute and day kind. Joshatime and Joshatimeh give characters
                    // 0-1 for the hour and 2-3 for the minute, so each needs at least four
                    // characters.
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "" });
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = lastsearchcond.Joshaday });   // 往路の乗車マーキング日付
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = lastsearchcond.Joshatime.Substring(0, 2) });    // 往路の乗車マーキング時
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = lastsearchcond.Joshatime.Substring(2, 2) });   // 往路の乗車マーキング分
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = lastsearchcond.Dakbn });  // 往路の平日（弊社休日）休日区分
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = lastsearchcond.Joshadayh });  // 帰路の乗車マーキング日付
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = lastsearchcond.Joshatimeh.Substring(0, 2) });  // 帰路の乗車マーキング時
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = lastsearchcond.Joshatimeh.Substring(2, 2) });  // 帰路の乗車マーキング分
                    encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = lastsearchcond.Dakbnh });  // 帰路の平日（弊社休日）休日区分
                }
            }

            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.Adult.ToString() });    // 大人人数
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.Child.ToString() });    // 小人人数
            // Each flag compares with true, so any value that is not true takes the second branch.
            // KosokuJogaiFlg is inverted: an exclusion flag of true sends "0".
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.KansenFlg == true ? "1" : "0" });    // 感染対策フラグ
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.KosokuJogaiFlg == true ? "0" : "1" });    // 高速道路（除外）使用フラグ
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.ZairaiFlg == true ? "1" : "0" });    // 在来線特急使用フラグ
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.LocalJogaiFlg == true ? "1" : "0" });    // 地方交通線（除外）使用フラグ
            // The through-service flag depends only on whether DirectSections is null, not on its
            // contents, so an empty collection still sends "1".
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.DirectSections == null ? "0" : "1" });    // 直通フラグ
            // WbSbt "1" gives "0" here and "1" in the second WB entry below, so the two WB entries
            // always carry opposite values.
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.WbSbt == "1" ? "0" : "1" });    // WBフラグ
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "0" });  // 整理券機経路フラグ（未使用)

            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = dtaOBCond.WbSbt == "1" ? "1" : "0" });  // WBフラグ
            encryptTargets.Add(new EncryptTarget { Key = paramNames[paramIndex++], Value = "0" });    // 整理券機経路フラグ（未使用)

            // Assigning a new array replaces any targets from an earlier call before the store is
            // written back.
            dtaEncrypt.EncryptTargets = encryptTargets.ToArray();
            localDataStore.SetDataStore<DtaEncrypt>(dtaEncrypt);

        }

        /// <summary>
        /// 暗号化用のデータを暗号化ストアへ格納（SectionChange）
        /// </summary>
        private void SetDtaEncryptForSectionChange()
        {

            var dtaEncrypt = localDataStore.GetDataStore<DtaEncrypt>();

            //予約情報取得
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            dtaEncrypt.RequestUrlId = "DSAJS203-IF-GuideWeb";

            // 暗号化対象情報作成
            List<EncryptTarget> encryptTargets = new List<EncryptTarget>();
            //URLに渡すパラメータ名取得(暗号化データに置き換わってもパラメータ名は変わらないので先行して取得)
            var urlSettingDto = localDataStore.GetDataStore<DtcMdparam>().UrlSettings.Where(x => x.Name == "DSAJS203-IF-GuideWeb").FirstOrDefault();
            List<string> urlParam = new List<string>();
            // Turns the parameter template into names by removing '?' and '&' and splitting on
            // '={}'. For example, "?a={}&b={}" becomes "a={}b={}" and then ["a", "b", ""]. The
            // code reads indexes 0 to 5, so the template must list six names in order: three
            // identifier names, then year, month and day.
            urlParam.AddRange((urlSettingDto.Paramter.Replace("?", "").Replace("&", "")).Split(new string[] { "={}" }, System.StringSplitOptions.None));

            //GP・ステ連携ID
            if (!string.IsNullOrEmpty(dtaNadtil.PnrRef))
            {
                // Only the first non-empty identifier is sent, checked in the order PnrRef,
                // JiukeNo, YaukeNo, and each one uses its own name slot. When all three are empty,
                // no identifier entry is added.
                encryptTargets.Add(new EncryptTarget { Key = urlParam[0], Value = dtaNadtil.PnrRef });
            }
            // 受付番号
            else if (!string.IsNullOrEmpty(dtaNadtil.JiukeNo))
            {
                encryptTargets.Add(new EncryptTarget { Key = urlParam[1], Value = dtaNadtil.JiukeNo });
            }
            // 指定席券受け取り番号
            else if (!string.IsNullOrEmpty(dtaNadtil.YaukeNo))
            {
                encryptTargets.Add(new EncryptTarget { Key = urlParam[2], Value = dtaNadtil.YaukeNo });
            }

            var dateTimeOfUse = string.Empty;
            if (dtaNadtil != null)
            {
                // Chooses which outbound reservation supplies the date. YoyakujtKbn "1", or "5"
                // with a JiukeNo, uses KiboNo 1; "3" uses dtaNadtil.KiboNo; any other value uses
                // KiboNo 0. FirstOrDefault returns null when nothing matches, and reading
                // DateTimeOfUse then throws NullReferenceException, so a match must exist.
                if (dtaNadtil.YoyakujtKbn == "1" || (dtaNadtil.YoyakujtKbn == "5" && !string.IsNullOrEmpty(dtaNadtil.JiukeNo)))
                {
                    dateTimeOfUse = dtaNadtil.Reservations.Where(res => res.KiboNo == 1 && res.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND).FirstOrDefault().DateTimeOfUse;
                }
                else if (dtaNadtil.YoyakujtKbn == "3")
                {
                    dateTimeOfUse = dtaNadtil.Reservations.Where(res => res.KiboNo == dtaNadtil.KiboNo && res.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND).FirstOrDefault().DateTimeOfUse;
                }
                else
                {
                    dateTimeOfUse = dtaNadtil.Reservations.Where(res => res.KiboNo == 0 && res.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND).FirstOrDefault().DateTimeOfUse;
                }
            }

            // Year, month and day come from characters 0-3, 4-5 and 6-7, and each part is empty
            // when the string is too short. For example, a six-character value fills year and
            // month and leaves day empty. All three keys are always added.
            encryptTargets.Add(new EncryptTarget { Key = urlParam[3], Value = !string.IsNullOrEmpty(dateTimeOfUse) && dateTimeOfUse.Length >= 4 ? dateTimeOfUse.Substring(0, 4) : string.Empty });
            encryptTargets.Add(new EncryptTarget { Key = urlParam[4], Value = !string.IsNullOrEmpty(dateTimeOfUse) && dateTimeOfUse.Length >= 6 ? dateTimeOfUse.Substring(4, 2) : string.Empty });
            encryptTargets.Add(new EncryptTarget { Key = urlParam[5], Value = !string.IsNullOrEmpty(dateTimeOfUse) && dateTimeOfUse.Length >= 8 ? dateTimeOfUse.Substring(6, 2) : string.Empty });
            dtaEncrypt.EncryptTargets = encryptTargets.ToArray();
            localDataStore.SetDataStore<DtaEncrypt>(dtaEncrypt);
        }
    }
}
