/*
 * Copies data between the view model's stored search records, keyed by type in localDataStore, and
 * fills request and log objects from them. Most copy methods read one stored object, deep-copy
 * part of it and write it back under another type, so later edits to the copy do not change the
 * source record. The input, previous, RT and result records move in both directions through these
 * pairs. SectionListAddData and WaribikiInfoListAddData build per-section and discount data from
 * reservation and search-result objects. SetDtcIfdata fills the shared operation log, and the last
 * two methods read or fill the seat-vacancy search conditions.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;
using System.Collections.Generic;
using System.Linq;
using Path = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    /// <summary>
    /// 夜行経路検索結果画面情報を管理するビューモデル
    /// </summary>
    public partial class RouteSearchResultPageViewModel
    {
        #region プロパティ
        /// <summary>
        /// 区間リスト情報を追加データをを設定する
        /// </summary>
        /// <param name="listSection">区間リスト情報</param>
        /// <param name="sectionItem">区間情報</param>
        /// <param name="condInfo">帳票検索条件</param>
        /// <returns>区間リスト情報</returns>
        /// <remarks>以下の機能を持つ。
        /// 区間情報と、経路探索処理の帳票検索条件情報から、交通IF文字列需要発生処理で使用する設定値を設定する
        /// </remarks>
        private TRListSection SectionListAddData(TRListSection listSection, PHRsltSection sectionItem, DtaPHCond condInfo)
        {
            //経路番号
            listSection.RosenNo = sectionItem.SectionNumber;
            //出発日時
            listSection.DateTimeOfUse = sectionItem.DateTimeOfUse;
            //到着日時
            listSection.DateTimeOfArrival = sectionItem.DateTimeOfArrival;
            //要素電車区間F：駅コード（始点）
            listSection.JEkiCd = sectionItem.StrainFromStationId;
            //要素電車区間T：駅コード（終点）
            listSection.KEkiCd = sectionItem.StrainToStationId;
            //要素電車区間0：上下方向フラグ
            listSection.Joge = sectionItem.StrainIsInbound;
            //要素電車区間2：電車列車名
            listSection.TrainName = sectionItem.StrainTrainName;
            //要素電車区間1：列車番号
            listSection.TrainNo = string.IsNullOrEmpty(sectionItem.StrainTrainNumber) ? 0 : Functions.ToInt(sectionItem.StrainTrainNumber);
            //電車区間の反映用情報３を初期化
            listSection.HanzaUmu = null;
            //電車区間の反映用情報４を初期化
            listSection.RozaUmu = null;
            //電車区間の反映用情報５を初期化
            listSection.Jiyu = null;
            //電車区間の反映用情報６を初期化
            listSection.Gumu = null;
            // All four facility flags were reset to null above, so a flag stays null unless some
            // facility in the list has a matching type. A null Facilities list leaves all four
            // null.
            if (sectionItem.Facilities != null)
            {
                // Each facility is tested against all four types with independent ifs, so several
                // flags can be set from one list. A repeated type just sets "1" again. Note that
                // ROZA sets RozaUmu while Roza sets Gumu.
                foreach (PHRsltFacility phRsltFacility in sectionItem.Facilities)
                {

                    // 設備データな場合
                    if (EnumProccessor.GetEnumType<eFacilityType>(phRsltFacility.FacilityType) == eFacilityType.Haza)
                    {
                        // 半座有無
                        listSection.HanzaUmu = "1";
                    }
                    // 設備データな場合
                    if (EnumProccessor.GetEnumType<eFacilityType>(phRsltFacility.FacilityType) == eFacilityType.ROZA)
                    {
                        //ロング座席有無
                        listSection.RozaUmu = "1";
                    }
                    // 設備データな場合
                    if (EnumProccessor.GetEnumType<eFacilityType>(phRsltFacility.FacilityType) == eFacilityType.JIYUSEKI)
                    {
                        // 自由席有無
                        listSection.Jiyu = "1";
                    }
                    // 設備データな場合
                    if (EnumProccessor.GetEnumType<eFacilityType>(phRsltFacility.FacilityType) == eFacilityType.Roza)
                    {
                        // グリーン車両利用
                        listSection.Gumu = "1";
                    }
                }
            }
            //予約枠種別
            listSection.YoyakuWakuShu = sectionItem.YoyakuWkShu;
            //予約枠番号
            listSection.YoyakuWakuNo = sectionItem.YoyakuWakuNo;
            //引継区間様式指定有無
            listSection.HikitsugiHgkSiteiUmu = condInfo.HikitsugiHgkSiteiUmu;

            // The same listSection instance passed in is mutated and returned, so the caller's
            // object already holds these values.
            return listSection;
        }

        /// <summary>
        /// 割引情報を追加データをを設定する
        /// </summary>
        /// <param name="nADtilDto">ＮＡ予約作成画面区間詳細を意味するデータクラス</param>
        /// <param name="kouteiKbn">工程区分</param>
        /// <returns>割引情報を追加データをを設定する（割引情報）</returns>
        /// <remarks>以下の機能を持つ。
        /// 経路のチケット部分を生成するため必要な情報のみ設定する
        /// </remarks>
        private WaribikiInfoArray WaribikiInfoListAddData(
            DtaNadtil nADtilDto, string kouteiKbn)
        {
            // The process class decides which source fills the discount info: KOUTEI_KBN_1 reads a
            // section, KOUTEI_KBN_2 reads a ticket, and any other value reads the payment.
            var waribikiInfo = new WaribikiInfoArray();
            // 列車
            if (kouteiKbn == KOUTEI_KBN_1)
            {
                // 割引きタイプ区分
                waribikiInfo.WbSbt = null;

                // 工程区分
                waribikiInfo.KoteiKbn = kouteiKbn;

                // Only the first reservation's first section is read, so Reservations and its
                // Sections must each hold at least one element here.
                var nADtilSection = nADtilDto.Reservations[0].Sections[0];

                // 非割引きの場合
                if (this.IsUndiscountedExpressTicket(nADtilSection))
                {
                    // 割引区分(固定値“000”)
                    waribikiInfo.WaribikiCode = STRING_000;
                    // 企画きっぷコード(固定値“000”)
                    waribikiInfo.KikakuCode = STRING_000;
                }
                else
                {
                    // 割引区分
                    waribikiInfo.WaribikiCode = nADtilSection.RyoukinWaribiki;
                    // 企画きっぷコード
                    waribikiInfo.KikakuCode = nADtilSection.RyoukinKikakucd;
                }

                // 企画切符種別
                // 割引分類
                waribikiInfo.KikakuCodeSbt = nADtilSection.WaribikiBunrui;
                // 引継設備種別
                waribikiInfo.HikitsugiSetsubiSbt = nADtilSection.Facility.SetsubiSbt;
            }
            // 特急券
            else if (kouteiKbn == KOUTEI_KBN_2)
            {
                // 割引きタイプ区分
                waribikiInfo.WbSbt = null;

                // 工程区分
                waribikiInfo.KoteiKbn = kouteiKbn;

                // Only the first reservation's first ticket is read, so Tickets must be non-empty
                // for this process class.
                var nADtilTicket = nADtilDto.Reservations[0].Tickets[0];

                // 非割引きの場合
                if (this.IsUndiscountedTicket(nADtilTicket))
                {
                    // 割引区分(固定値“000”)
                    waribikiInfo.WaribikiCode = STRING_000;
                    // 企画きっぷコード(固定値“000”)
                    waribikiInfo.KikakuCode = STRING_000;
                }
                else
                {
                    // 割引区分
                    waribikiInfo.WaribikiCode = nADtilTicket.UntinWaribiki;
                    // 企画きっぷコード
                    waribikiInfo.KikakuCode = nADtilTicket.UntinKikakuCd;
                }


                // 企画切符種別
                // 割引分類
                waribikiInfo.KikakuCodeSbt = nADtilTicket.WaribikiBunrui;
                // 引継設備種別
                waribikiInfo.HikitsugiSetsubiSbt = null;
            }
            // 上記以外
            else
            {
                // 割引きタイプ区分
                waribikiInfo.WbSbt = nADtilDto.Payments?.FirstOrDefault()?.WbSbt;

                // 工程区分
                waribikiInfo.KoteiKbn = null;

                // 割引区分
                waribikiInfo.WaribikiCode = null;

                // 企画きっぷコード
                waribikiInfo.KikakuCode = null;

                // 企画切符種別
                // 割引分類
                waribikiInfo.KikakuCodeSbt = null;

                // 引継設備種別
                waribikiInfo.HikitsugiSetsubiSbt = null;
            }

            // Every branch assigns all six fields, so no value from a previous use of
            // WaribikiInfoArray can leak through.
            return waribikiInfo;
        }

        /// <summary>
        /// 区間の料金が非割引かを判定する
        /// </summary>
        /// <returns>非割引の場合に真</returns>
        private bool IsUndiscountedExpressTicket(NADtilSection nADtilSection)
        {
            // A code counts as absent when it is null or an empty string.
            bool noRyoukinWaribiki = string.IsNullOrEmpty(nADtilSection.RyoukinWaribiki);
            bool noRyoukinKikakucd = string.IsNullOrEmpty(nADtilSection.RyoukinKikakucd);

            // 非割引の場合
            if (noRyoukinWaribiki)
            {
                // The section is undiscounted only when both codes are absent. If RyoukinWaribiki
                // is empty but RyoukinKikakucd holds a value, this returns false, and the caller
                // copies both raw codes instead of the fixed "000".
                if (noRyoukinKikakucd)
                {
                    return true;
                }
            }

            // Reached whenever either code is present.
            return false;
        }

        /// <summary>
        /// 乗車券の運賃が非割引かを判定する
        /// </summary>
        /// <returns>非割引の場合に真</returns>
        private bool IsUndiscountedTicket(NADtilTicket nADtilTicket)
        {
            // Same rule as IsUndiscountedExpressTicket, applied to the ticket's fare codes instead
            // of the section's charge codes.
            bool noUntinWaribiki = string.IsNullOrEmpty(nADtilTicket.UntinWaribiki);
            bool noUntinKikakuCd = string.IsNullOrEmpty(nADtilTicket.UntinKikakuCd);

            // 非割引の場合
            if (noUntinWaribiki)
            {
                // True only when both fare codes are null or empty. Any one present code makes the
                // ticket count as discounted.
                if (noUntinKikakuCd)
                {
                    return true;
                }
            }

            // Reached whenever either fare code is present.
            return false;
        }

        /// <summary>
        /// 前回条件情報を入力条件情報に設定する
        /// </summary>
        private void SetDtaPHCondFromDtaOBCond()
        {
            // 前回条件を取得する
            var dtaOBCond = this.localDataStore.GetDataStore<DtaOBCond>();

            // 前回条件を入力条件の値にコピーする
            this.localDataStore.SetDataStore<DtaPHCond>(dtaOBCond.Obcond.DeepCopy<DtaPHCond>());
        }

        /// <summary>
        /// 優先順位に応じた列車一覧情報を設定する
        /// </summary>
        private void SetDtaTRList()
        {
            // OrderHope picks which of three stored train lists becomes the current DtaTRList.
            DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            // 優先順位が始発列車の場合
            if (dtaScrStt.OrderHope == EnumProccessor.EnumToString<eDesireOrder>(eDesireOrder.First) || string.IsNullOrEmpty(dtaScrStt.OrderHope))
            {
                // An empty or null OrderHope is treated the same as the first-train order, so the
                // first list is the default.
                this.localDataStore.SetDataStore<DtaTRList>(this.localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.DeepCopy<DtaTRList>());
            }
            // 優先順位が早着の場合
            if (dtaScrStt.OrderHope == EnumProccessor.EnumToString<eDesireOrder>(eDesireOrder.Second))
            {
                // Separate ifs are used rather than else-if. A value other than the three orders
                // and empty leaves the stored DtaTRList unchanged.
                this.localDataStore.SetDataStore<DtaTRList>(this.localDataStore.GetDataStore<DtaSOBTlt>().Sobtlt.DeepCopy<DtaTRList>());
            }
            // 優先順位が最短の場合
            if (dtaScrStt.OrderHope == EnumProccessor.EnumToString<eDesireOrder>(eDesireOrder.Third))
            {
                // Each branch deep-copies the chosen list, so changes to DtaTRList do not alter
                // the kept list for that order.
                this.localDataStore.SetDataStore<DtaTRList>(this.localDataStore.GetDataStore<DtaTOBTlt>().Tobtlt.DeepCopy<DtaTRList>());
            }
        }

        /// <summary>
        /// 入力条件情報を前回条件情報に設定する
        /// </summary>
        private void SetDtaOBCondFromDtaPHCond()
        {
            // 前回条件を取得する
            var data = localDataStore.GetDataStore<DtaOBCond>();
            // Only the Obcond member of the stored wrapper is replaced, and other members of
            // DtaOBCond keep their values. The stored DtaOBCond must already exist, since it is
            // dereferenced without a null check.
            data.Obcond = localDataStore.GetDataStore<DtaPHCond>().DeepCopy<DtaPHCond>();

            // 入力条件を前回条件の値にコピーする
            this.localDataStore.SetDataStore<DtaOBCond>(data);
        }

        /// <summary>
        /// 入力条件情報をRT条件情報に設定する
        /// </summary>
        private void SetDtaRTCondFromDtaPHCond()
        {
            // RT条件を取得する
            var data = localDataStore.GetDataStore<DtaRTCond>();
            // Same as the previous-condition copy, but the input condition goes into the RT
            // wrapper's Rtcond.
            data.Rtcond = localDataStore.GetDataStore<DtaPHCond>().DeepCopy<DtaPHCond>();

            // 入力条件をRT条件の値にコピーする
            this.localDataStore.SetDataStore<DtaRTCond>(data);
        }

        /// <summary>
        /// 経路情報を前回結果情報に設定する
        /// </summary>
        private void SetObrsltFromPhrslt(RouteInformationDetailAreaViewEntity data)
        {
            // If no previous-result wrapper is stored yet, a new one is created, so this method
            // can run first.
            var dtaOBRslt = this.localDataStore.GetDataStore<DtaOBRslt>();
            dtaOBRslt = dtaOBRslt ?? new DtaOBRslt();
            // The current search result is read in both branches below, because TokaiKohoFlg is
            // taken from it even when the screen path is used.
            var phrslt = localDataStore.GetDataStore<DtaPHRslt>();

            // Obrslt is always rebuilt from scratch holding exactly one path, so paths from an
            // earlier previous-result are dropped.
            dtaOBRslt.Obrslt = new DtaPHRslt();
            dtaOBRslt.Obrslt.Paths = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path[1];
            // 画面の経路が有る場合は画面の経路、無い場合はphrsltの経路
            if (data != null)
            {
                // The screen entity is assigned to a Path variable so that the copy below is made
                // as a Path.
                Path path = data;
                dtaOBRslt.Obrslt.Paths[0] = path.DeepCopy<Path>();
            }
            else
            {
                // Without a screen path, the first path of the current result is used, so phrslt
                // must hold at least one path here.
                Path path = phrslt.Paths[0];
                dtaOBRslt.Obrslt.Paths[0] = path.DeepCopy<Path>();
            }

            // KeiroCnt is fixed at 1 to match the single-element Paths array.
            dtaOBRslt.Obrslt.KeiroCnt = 1;
            // This is the only value copied from the current result apart from the path itself.
            dtaOBRslt.Obrslt.TokaiKohoFlg = phrslt.TokaiKohoFlg;

            // 結果情報を保存する
            localDataStore.SetDataStore<DtaOBRslt>(dtaOBRslt);
        }

        /// <summary>
        /// 経路情報をRT結果情報に設定する
        /// </summary>
        private void SetRtrsltFromPhrslt(RouteInformationDetailAreaViewEntity data)
        {
            // Same flow as SetObrsltFromPhrslt, but the target is the RT result wrapper, which is
            // created if missing.
            var dtaRTRslt = this.localDataStore.GetDataStore<DtaRTRslt>();
            dtaRTRslt = dtaRTRslt ?? new DtaRTRslt();
            // Read unconditionally because TokaiKohoFlg below comes from it.
            var phrslt = localDataStore.GetDataStore<DtaPHRslt>();

            // Rtrslt is replaced with a fresh result that has one path slot.
            dtaRTRslt.Rtrslt = new DtaPHRslt();
            dtaRTRslt.Rtrslt.Paths = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path[1];
            // 画面の経路が有る場合は画面の経路、無い場合はphrsltの経路
            if (data != null)
            {
                // The screen path takes priority over the stored search result.
                Path path = data;
                dtaRTRslt.Rtrslt.Paths[0] = path.DeepCopy<Path>();
            }
            else
            {
                // Fallback to the first stored path, which must exist.
                Path path = phrslt.Paths[0];
                dtaRTRslt.Rtrslt.Paths[0] = path.DeepCopy<Path>();
            }

            // The count matches the one stored path.
            dtaRTRslt.Rtrslt.KeiroCnt = 1;
            // Copied from the current result whichever path source was used.
            dtaRTRslt.Rtrslt.TokaiKohoFlg = phrslt.TokaiKohoFlg;

            // 結果情報を保存する
            localDataStore.SetDataStore<DtaRTRslt>(dtaRTRslt);
        }

        /// <summary>
        /// 前回結果情報を経路探索結果情報に設定する
        /// </summary>
        private void SetPhrsltFromObrslt()
        {
            // 前回結果を取得する
            var data = localDataStore.GetDataStore<DtaOBRslt>();

            // 前回結果を経路探索結果の値にコピーする
            this.localDataStore.SetDataStore<DtaPHRslt>(data.Obrslt.DeepCopy<DtaPHRslt>());
        }

        /// <summary>
        /// 交通IF共通のIFデータ情報を設定する
        /// </summary>
        /// <remarks>以下の機能を持つ。
        /// 交通IFで使用する操作ログ情報を設定する
        /// </remarks>
        private void SetDtcIfdata(
            int click, RouteInformationDetailAreaViewEntity data = null, string oldTransitionParent = null, string orderHope = null)
        {
            // A fresh log object is filled on each call, so no values from an earlier call are
            // carried over.
            OperationLog operationLog = new OperationLog();

            // The shared fields are filled first through ref. The branches below then add the
            // route-specific fields, Param07 to Param10 and Param12.
            this.SetCommonDtcIfdata(ref operationLog, click, oldTransitionParent, orderHope);

            // 経路の場合
            if (click == 1)
            {
                // 列車情報を保持するリスト情報
                List<PHRsltSection> trainSection = data != null ? data.Sections.Where(x =>
                                                    x.StrainIsHcTrain == EnumProccessor.EnumToString<eStrainIsHcTrain>(eStrainIsHcTrain.HonorTrain)).ToList() : new List<PHRsltSection>();

                // Null-conditional, so Param07 is null when no route entity is given.
                operationLog.Param07 = data?.KeiroNo.ToString();

                // Up to the first three matching train sections give Param08 to Param10. For
                // example, two matching sections set Param08 and Param09 and leave Param10 unset.
                if (trainSection.Count > 0)
                {
                    operationLog.Param08 = trainSection[0].RoutOrTrainName;
                }

                if (trainSection.Count > 1)
                {
                    operationLog.Param09 = trainSection[1].RoutOrTrainName;
                }

                if (trainSection.Count > 2)
                {
                    operationLog.Param10 = trainSection[2].RoutOrTrainName;
                }

                // Param12 takes the status of the first matching train section only, whether or
                // not it is a disruption status.
                if (trainSection.Count > 0)
                {
                    operationLog.Param12 = trainSection[0].YusoStatus;
                }
            }
            else
            {
                // 経路番号・列車名を空で設定する
                operationLog.Param07 = string.Empty;
                // Not a route click, so the train name fields are cleared rather than left unset.
                operationLog.Param08 = string.Empty;
                operationLog.Param09 = string.Empty;
                operationLog.Param10 = string.Empty;

                // 輸送障害状況
                var phrslt = this.localDataStore.GetDataStore<DtaPHRslt>();

                // Stays empty when no train section in any path passes Functions.IsYusoSyogai.
                string yusoStatus = string.Empty;
                // Every path of the current result is scanned, and Paths must not be null.
                foreach (var path in phrslt.Paths)
                {
                    // 列車情報を保持するリスト情報
                    List<PHRsltSection> trainSection = path.Sections.Where(x =>
                                                            x.StrainIsHcTrain == EnumProccessor.EnumToString<eStrainIsHcTrain>(eStrainIsHcTrain.HonorTrain)).ToList();
                    // Only sections whose StrainIsHcTrain equals the HonorTrain string are
                    // checked.
                    if (trainSection.Count > 0)
                    {
                        foreach (PHRsltSection section in trainSection)
                        {
                            // The break below leaves only the inner loop, so the outer loop goes
                            // on. A later path with a matching section overwrites the value. The
                            // result is the first matching section of the last path that has one.
                            if (Functions.IsYusoSyogai(section.YusoStatus))
                            {
                                yusoStatus = section.YusoStatus;
                                break;
                            }
                        }
                    }
                }
                // The status found, or an empty string, is stored for both the empty and the found
                // case.
                operationLog.Param12 = yusoStatus;
            }

            // The existing stored DtcIfdata is reused, so only its OperationLog is replaced and
            // its other members are kept.
            DtcIfdata dtcIfdata = this.localDataStore.GetDataStore<DtcIfdata>();
            dtcIfdata.OperationLog = operationLog;

            this.localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        }

        /// <summary>
        /// 早朝予約可能列車一覧
        /// </summary>
        /// <param name="entCond">画面入力情報</param>
        /// <returns>早朝予約可能列車一覧(RouteSearchResultPageEntity)</returns>
        private RouteSearchResultPageEntity EarlyReservationScreenControl(RouteSearchResultPageEntity entCond)
        {
            // 全車指定席空き照会応答結果
            DtaSokiVacRst sokiRst = localDataStore.GetDataStore<DtaSokiVacRst>();

            // 駅名漢字（発）
            entCond.JEkiMei = sokiRst.HatuEkimeiKanji;
            // 駅名漢字（着）
            entCond.KEkiMei = sokiRst.ChakuEkimeiKanji;
            // 往復区分
            entCond.RoundTripClassificationText = "片道" + " ";
            
            // The boarding date is built from the stored seat-vacancy condition, not from the
            // response.
            DtaSokiVacCond sokiCond = localDataStore.GetDataStore<DtaSokiVacCond>();

            // Month and day are padded to two digits. For example, month 3 and day 7 give "03" and
            // "07", so a four-digit year gives an eight-character yyyyMMdd string.
            string day = sokiCond.JoshaDd.ToString().PadLeft(2, '0');
            string month = sokiCond.JoshaMm.ToString().PadLeft(2, '0');
            string date = sokiCond.JoshaYy.ToString() + month + day;
            // The date string is formatted against the Daterelation table from the local database.
            entCond.BoardingDate = Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<ZALTETOR.SPApp.MOBILE.Common.DB.Table.Daterelation>(), date);

            // The time condition label is always the departure-time wording on this screen.
            entCond.TimeConditionText = "出発時刻";
            entCond.Adult = sokiCond.AdultCnt;
            entCond.Child = sokiCond.ChildCnt;

            // The same entity passed in is returned after being filled.
            return entCond;
        }

        /// <summary>
        /// 発時間を保持する
        /// </summary>
        /// <param name="aTimeAf">時刻データ</param>
        private void SetDtaSokiVacCond(DateTime aTimeAf)
        {
            // 全車指定席空き検索条件
            DtaSokiVacCond dtaSokiVacCond = localDataStore.GetDataStore<DtaSokiVacCond>();
            
            // Each part of the date and time is formatted with its own format constant and then
            // parsed back to an int, so the stored fields hold plain numbers such as 7, not "07".
            dtaSokiVacCond.JoshaYy = Functions.ToInt(aTimeAf.ToString(TIME_YYYY_FORMAT));
            dtaSokiVacCond.JoshaMm = Functions.ToInt(aTimeAf.ToString(TIME_MM_FORMAT));
            dtaSokiVacCond.JoshaDd = Functions.ToInt(aTimeAf.ToString(TIME_DD_FORMAT));
            dtaSokiVacCond.DeparTtHh = Functions.ToInt(aTimeAf.ToString(TIME_HH_FORMAT));
            dtaSokiVacCond.DeparTtMm = Functions.ToInt(aTimeAf.ToString(TIME_MINITE_FORMAT));
            
            // The stored condition is mutated and written back. It must already exist, because it
            // is used without a null check.
            localDataStore.SetDataStore<DtaSokiVacCond>(dtaSokiVacCond);
        }

        #endregion
    }
}
