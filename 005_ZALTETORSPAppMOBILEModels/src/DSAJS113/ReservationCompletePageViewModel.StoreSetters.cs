/*
 * Fills in, from records held in localDataStore, the values the reservation-complete screen stores
 * for later requests and usage logs. SetDataForReservation takes the reservation key, key kind and
 * date of use from the first receipt, choosing them by business kind, reservation kind and
 * operation mode. The public Set methods each read the records they need, build a log payload, a
 * favourite update or the passenger list for DtaICAtch, and write the result back with
 * SetDataStore. The private helpers turn six numbered slots of FavoriteData or DtaBaifst into
 * ordered lists, skipping empty slots. A method sees only the values stored before it is called.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.NumOfPassengers;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    public partial class ReservationCompletePageViewModel : BusinessViewModel
    {
        /// <summary>
        /// リクエスト・レスポンス値を設定する(2120)
        /// </summary>
        private DtaScrStt SetDataForReservation(DtaScrStt dtaScrStt)
        {
            // The switch runs only when at least one receipt exists; with no receipt info,
            // dtaScrStt comes back unchanged. Every branch below reads element [0], except the
            // advance-number check in the express branch, which scans all receipts.
            DtaRRInfo dtaRRInfo = localDataStore.GetDataStore<DtaRRInfo>();
            if (dtaRRInfo.Rrinfo != null && dtaRRInfo.Rrinfo.ReceiptInfo != null && dtaRRInfo.Rrinfo.ReceiptInfo.Length > 0)
            {
                // A business kind other than the three cases falls through with nothing set.
                // Inside a case, an unlisted operation mode also leaves the fields as they were.
                switch (dtaScrStt.BusinessKbn)
                {
                    case BusinessKbnConstant.ORDINARY_FARE:
                        // For a normal ordinary-fare reservation, the PNR reference is used
                        // whatever the operation mode is.
                        if (dtaScrStt.ReservationKbn == ReservationKbnConstant.NORMAL)
                        {
                            dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].PnrReference;
                            dtaScrStt.YoyakuKeyInfoKbn = YoyakuKeyInfoKbnConstant.PNR_REFERENCE;
                            dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                        }
                        else
                        {
                            // For advance reservations, modes 1 and 2 both take the advance number
                            // but store different key kind codes. Any other mode sets nothing.
                            if (dtaScrStt.ReservationKbn == ReservationKbnConstant.RESERVE_ADVANCE)
                            {
                                if (Const.GeneralConstants.OPERATION_MODE_1.Equals(dtaScrStt.OperationMode))
                                {
                                    dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInAdvanceNumber;
                                    dtaScrStt.YoyakuKeyInfoKbn = "3";
                                    dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                                }
                                else if (Const.GeneralConstants.OPERATION_MODE_2.Equals(dtaScrStt.OperationMode))
                                {
                                    dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInAdvanceNumber;
                                    dtaScrStt.YoyakuKeyInfoKbn = "4";
                                    dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                                }
                            }
                            else if (dtaScrStt.ReservationKbn == ReservationKbnConstant.RESERVE_NIGHT)
                            {
                                // Night reservations set values only in mode 1; other modes leave
                                // the fields unchanged.
                                if (Const.GeneralConstants.OPERATION_MODE_1.Equals(dtaScrStt.OperationMode))
                                {
                                    dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInNightyNumber;
                                    dtaScrStt.YoyakuKeyInfoKbn = YoyakuKeyInfoKbnConstant.YA_UKE_CD;
                                    dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                                }
                            }
                            else if (dtaScrStt.ReservationKbn == ReservationKbnConstant.MILEAGE)
                            {
                                // Mileage reservations use the PNR reference with no
                                // operation-mode check.
                                dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].PnrReference;
                                dtaScrStt.YoyakuKeyInfoKbn = YoyakuKeyInfoKbnConstant.PNR_REFERENCE;
                                dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                            }
                            else
                            {
                                // An unknown reservation kind is logged with the stack trace and
                                // ends in InvalidOperationException, so the caller gets no result.
                                ConsoleLog.WriteLine("The contents of DTA-SCRSTT are invalid. ScreenID: DSAJS113");
                                ConsoleLog.WriteLine(Environment.StackTrace);
                                //異常終了
                                throw new InvalidOperationException();
                            }
                        }
                        break;
                    case BusinessKbnConstant.EXPRESS_RESERVATION:
                        if (dtaScrStt.ReservationKbn == ReservationKbnConstant.NORMAL)
                        {
                            // Express normal reservations take the PNR reference only in mode 5 or
                            // 8.
                            if (Const.GeneralConstants.OPERATION_MODE_5.Equals(dtaScrStt.OperationMode) || Const.GeneralConstants.OPERATION_MODE_8.Equals(dtaScrStt.OperationMode))
                            {
                                dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].PnrReference;
                                dtaScrStt.YoyakuKeyInfoKbn = YoyakuKeyInfoKbnConstant.PNR_REFERENCE;
                                dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                            }
                        }
                        else
                        {
                            if (dtaScrStt.ReservationKbn == ReservationKbnConstant.RESERVE_ADVANCE)
                            {
                                if (Const.GeneralConstants.OPERATION_MODE_5.Equals(dtaScrStt.OperationMode))
                                {
                                    // In mode 5, the key depends on whether any reservations are
                                    // stored in DtaTAMilt.
                                    DtaTAMilt dtaTAMilt = localDataStore.GetDataStore<DtaTAMilt>();
                                    if (dtaTAMilt.Reservations != null && dtaTAMilt.Reservations.Length > 0)
                                    {
                                        // Every receipt is checked, not just the first. Example:
                                        // receipt [0] has an advance number but receipt [1] has an
                                        // empty one. The PNR reference of receipt [0] is then used
                                        // with code "2".
                                        if (dtaRRInfo.Rrinfo.ReceiptInfo.Where(x => string.IsNullOrEmpty(x.ReservedInAdvanceNumber)).Count() > 0)
                                        {
                                            dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].PnrReference;
                                            dtaScrStt.YoyakuKeyInfoKbn = "2";
                                            dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                                        }
                                        else
                                        {
                                            dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInAdvanceNumber;
                                            dtaScrStt.YoyakuKeyInfoKbn = "4";
                                            dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                                        }
                                    }
                                    else
                                    {
                                        // With no stored reservations, the advance number is used
                                        // with code "3".
                                        dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInAdvanceNumber;
                                        dtaScrStt.YoyakuKeyInfoKbn = "3";
                                        dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                                    }
                                }
                            }
                            else if (dtaScrStt.ReservationKbn == ReservationKbnConstant.RESERVE_NIGHT)
                            {
                                if (Const.GeneralConstants.OPERATION_MODE_5.Equals(dtaScrStt.OperationMode))
                                {
                                    dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInNightyNumber;
                                    dtaScrStt.YoyakuKeyInfoKbn = YoyakuKeyInfoKbnConstant.YA_UKE_CD;
                                    dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                                }
                            }
                            else if (dtaScrStt.ReservationKbn == ReservationKbnConstant.MILEAGE)
                            {
                                dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].PnrReference;
                                dtaScrStt.YoyakuKeyInfoKbn = YoyakuKeyInfoKbnConstant.PNR_REFERENCE;
                                dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                            }
                            else
                            {
                                // As in the ordinary-fare case, an unrecognised reservation kind
                                // aborts with InvalidOperationException.
                                ConsoleLog.WriteLine("The contents of DTA-SCRSTT are invalid. ScreenID: DSAJS113");
                                ConsoleLog.WriteLine(Environment.StackTrace);
                                //異常終了
                                throw new InvalidOperationException();
                            }
                        }
                        break;
                    case BusinessKbnConstant.TEA_ROOM_RESERVATION:
                        // Tea room reservations use the PNR reference for advance or night kinds
                        // in mode 5. Any other kind returns unchanged rather than throwing, unlike
                        // the two cases above.
                        if (dtaScrStt.ReservationKbn == ReservationKbnConstant.RESERVE_ADVANCE || dtaScrStt.ReservationKbn == ReservationKbnConstant.RESERVE_NIGHT)
                        {
                            if (Const.GeneralConstants.OPERATION_MODE_5.Equals(dtaScrStt.OperationMode))
                            {
                                dtaScrStt.YoyakuKeyInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0].PnrReference;
                                dtaScrStt.YoyakuKeyInfoKbn = YoyakuKeyInfoKbnConstant.PNR_REFERENCE;
                                dtaScrStt.DateOfUse = dtaRRInfo.Rrinfo.ReceiptInfo[0].DateOfUse;
                            }
                        }
                        break;
                }
            }
            // The same instance that was passed in is returned, changed in place.
            return dtaScrStt;
        }

        /// <summary>
        /// "DTC-IFDATA"データストアのSpData(利用ログ)を作成し、（種別＝お気に入り登録する）のログを作成する
        /// </summary>
        public void SetDtcIfdata()
        {
            // データストアを取得する
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // The existing DtcIfdata record is read first so that only its OperationLog is
            // replaced when it is stored again.
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();


            // The start time uses the local clock with millisecond precision. The screen and
            // next-screen IDs are both this screen's ID.
            OperationLog operationLog = new()
            {
                // 操作開始日時
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                // 操作前画面ID
                PrevScreenName = dtaScrStt.TransitionParent,
                // 操作画面ID
                ScreenName = ScreenCommon.ScreenID.DSAJS113,
                // 操作後画面ID
                NextScreenName = ScreenCommon.ScreenID.DSAJS113,
                // 操作種別
                OperationName = OPE_LOG_BTN_REGISTER_FAVORITE,
                // 操作パラメータ
                Param01 = OPE_LOG_BTN_REGISTER_FAVORITE_NAME
            };

            dtcIfdata.OperationLog = operationLog;
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 利用ログ送信時のRF情報作成（新幹線）リスト.
        /// </summary>
        public void SetDtaRFInfo13()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaRFInfo rfInfo = localDataStore.GetDataStore<DtaRFInfo>();
            DtaRfrslt dtaRfrslt = localDataStore.GetDataStore<DtaRfrslt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // The flag is set only for express reservations whose DtaNadtil operation code is
            // "6701". Otherwise it is set to null, so a value stored by an earlier call does not
            // carry over.
            if (dtaScrStt.BusinessKbn == BusinessKbnConstant.EXPRESS_RESERVATION && dtaNadtil.OpCode == "6701")
            {
                rfInfo.KojoFlg = Const.GeneralConstants.KOJO_FLG_YES;
            }
            else
            {
                rfInfo.KojoFlg = null;
            }

            // If Processes is null, KoharaInfos ends up as an empty array, not null.
            List<KoHaraInfo> listKoharaInfo = new ();

            if (dtaRfrslt.Processes != null)
            {
                foreach (RFRsltProcess process in dtaRfrslt.Processes)
                {
                    KoHaraInfo dtaKoharaInfo = new ();
                    dtaKoharaInfo.haraiKoteiNo = process.HaraiKoteNo;
                    dtaKoharaInfo.HaraiOfukuKbn = process.HaraiOfukuKbn;
                    // Point usage is copied only when the process has it; otherwise the entry
                    // keeps KoHaraInfo's default UsePoints.
                    if (process.UsePoints != null)
                    {
                        UsePoints dtaUsePoints = new ();
                        dtaUsePoints.KoteRiyoPoint = process.UsePoints.KoteRiyoPoint;
                        dtaUsePoints.KoteiHaraiTesuPoint = process.UsePoints.KoteiHaraiTesuPoint;
                        dtaKoharaInfo.UsePoints = dtaUsePoints;
                    }

                    listKoharaInfo.Add(dtaKoharaInfo);
                }
            }

            // The list keeps the order of Processes, one entry per process.
            rfInfo.KoharaInfos = listKoharaInfo.ToArray();
            localDataStore.SetDataStore(rfInfo);
        }

        /// <summary>
        /// 利用ログ送信時のRF情報作成（新幹線）リスト.
        /// </summary>
        public void SetDtaRFInfo14()
        {
            // Unlike SetDtaRFInfo13, the flag is set with no condition, and KoharaInfos is left as
            // stored.
            DtaRFInfo rfInfo = localDataStore.GetDataStore<DtaRFInfo>();
            rfInfo.KojoFlg = Const.GeneralConstants.KOJO_FLG_YES;
            localDataStore.SetDataStore(rfInfo);
        }
        /// <summary>
        /// 利用ログ送信時のCC情報作成.
        /// </summary>
        public void SetDtaCCInfo()
        {
            // Builds the CC entries from DtaScrStt and DtaNadtil, matching selected ride dates
            // against DtaTAMilt reservations.
            DtaCCInfo ccInfo = localDataStore.GetDataStore<DtaCCInfo>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaTAMilt dtaTAMilt = localDataStore.GetDataStore<DtaTAMilt>();

            List<CCInfo> listCCInfo = new ();

            // SelectRideDate is a comma-separated list. Each item is compared as an exact yyyyMMdd
            // string. Split does not trim, so an item with a space beside the comma never matches.
            if (!string.IsNullOrEmpty(dtaScrStt.SelectRideDate))
            {
                string[] selectRideDates = dtaScrStt.SelectRideDate.Split(',');
                foreach (string date in selectRideDates)
                {
                    TAMiltReservation? dtaTAMiltReservation = null;
                    if (dtaTAMilt.Reservations != null)
                    {
                        // Each reservation's DateTimeOfUse is parsed and reformatted to yyyyMMdd
                        // for the comparison. Only the first reservation on that date is taken.
                        dtaTAMiltReservation = dtaTAMilt.Reservations.Where(i => (Functions.StringToDateTime(i.DateTimeOfUse)).ToString("yyyyMMdd") == date).FirstOrDefault();
                    }
                    // A date with no matching reservation, or whose reservation has an empty
                    // JiukeNo, adds nothing. The array can therefore be shorter than the date
                    // list, or empty.
                    if (dtaTAMiltReservation != null && !string.IsNullOrEmpty(dtaTAMiltReservation.JiukeNo))
                    {
                        CCInfo dtaTccInfo = new ()
                        {
                            JiUkeNo = dtaTAMiltReservation.JiukeNo
                        };
                        listCCInfo.Add(dtaTccInfo);
                    }
                }
            }
            else
            {
                // With no ride dates, at most one entry is built from DtaNadtil.
                CCInfo dtaTccInfo = new ();
                if (dtaScrStt.ReservationKbn == ReservationKbnConstant.RESERVE_ADVANCE)
                {
                    // Advance reservations fill JiUkeNo, night reservations fill YaUkeNo, and any
                    // other kind adds nothing, which leaves Ccinfos empty.
                    dtaTccInfo.JiUkeNo = dtaNadtil.JiukeNo;
                    listCCInfo.Add(dtaTccInfo);
                }
                else if (dtaScrStt.ReservationKbn == ReservationKbnConstant.RESERVE_NIGHT)
                {
                    dtaTccInfo.YaUkeNo = dtaNadtil.YaukeNo;
                    listCCInfo.Add(dtaTccInfo);
                }                
            }
            // Ccinfos is always replaced, even with an empty array.
            ccInfo.Ccinfos = listCCInfo.ToArray();
            localDataStore.SetDataStore(ccInfo);            
        }

        /// <summary>
        /// データストア確定値DTU-SDFVRTのSpData（お気に入り情報）を作成する
        /// </summary>
        public void SetDtuSdfvrt16()
        {
            // Updates the favourite whose Id equals FavoritNo and stores a record holding just
            // that favourite.
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();

            //　画面の画面の「お気に入りNo：編集時に選択されたお気に入り情報」と一致するメンバ配列要素を見つける
            var favoriteTemp = dtuSdfvrt.FavoriteDatas.Where(item => item.Id == dtaScrStt.FavoritNo).FirstOrDefault();
            if (favoriteTemp != null)
            {
                // Times come from the screen entity formatted with TIME_FORMAT_HHMM. The update
                // time is the server date kept in DtaSVDate.
                favoriteTemp.DepartureTime = EntScreenData.DepartureTime.ToString(TIME_FORMAT_HHMM);
                favoriteTemp.ArrivalTime = EntScreenData.ArrivalTime.ToString(TIME_FORMAT_HHMM);
                favoriteTemp.UpdateTime = localDataStore.GetDataStore<DtaSVDate>().SvDate;
            }

            // A new record is stored instead of the read one, so it carries none of the other
            // favourites.
            DtuSdfvrt dtuSdfvrtTemp = new();

            //保持データを、データストア確定領域にコピー
            dtuSdfvrtTemp.FavoriteDatas = new FavoriteData[] { favoriteTemp };
            localDataStore.SetDataStore(dtuSdfvrtTemp);
        }

        /// <summary>
        /// ICAT-IFカードからの情報取得時に保持する項目を作成する.
        /// </summary>
        public void SetDtaICAtch(int no)
        {
            // The value of no selects the trigger, as the branch comments describe: 1, 3, 5 and 7
            // are card events and the stop button, 2 is candidate receipt, and 4 is send
            // preparation or usage-log sending.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaICAtch dtaICAtch = localDataStore.GetDataStore<DtaICAtch>();
            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaBaifst dtaBaifst = localDataStore.GetDataStore<DtaBaifst>();
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();

            FavoriteData? favoriteData = null;

            //お気に入り情報を設定
            if (dtuSdfvrt.FavoriteDatas != null && dtuSdfvrt.FavoriteDatas.Length > 0)
            {
                // This is null when the list is empty or no favourite has the current FavoritNo.
                // The no == 2 branch then sets no IDs.
                favoriteData = dtuSdfvrt.FavoriteDatas.ToList().Where(item => item.Id == dtaScrStt.FavoritNo).FirstOrDefault();
            }

            dtaICAtch.HimozukeKbn = false;

            // The passenger counts start at zero. If the reservation result has no counts,
            // Passengers becomes an empty array and the loop does not run.
            dtaICAtch.NumOfPassengers = new NumOfPassengers();
            if (dtaRSRslt.NumOfPassengers != null)
            {
                dtaICAtch.NumOfPassengers.AdultCnt = dtaRSRslt.NumOfPassengers.AdultCnt;
                dtaICAtch.NumOfPassengers.ChildCnt = dtaRSRslt.NumOfPassengers.ChildCnt;
            }

            // Example: 2 adults and 1 child give three passenger entries.
            int passengersCount = dtaICAtch.NumOfPassengers.ChildCnt + dtaICAtch.NumOfPassengers.AdultCnt;
            dtaICAtch.Passengers = new ICAtchPassenger[passengersCount];

            // Local copies are counted down in the no == 2 branch, so NumOfPassengers keeps its
            // values.
            int adultCnt = dtaICAtch.NumOfPassengers.AdultCnt;
            int childCnt = dtaICAtch.NumOfPassengers.ChildCnt;

            for (int i = 0; i < passengersCount; i++)
            {
                dtaICAtch.Passengers[i] = new ICAtchPassenger();

                // For trigger 4, the person number is copied from DtaNadtil at the same index, if
                // that index exists.
                if (no == 4)
                {
                    //利用ログ送信時
                    if (dtaNadtil.Passengers.Length > i)
                    {
                        dtaICAtch.Passengers[i].JininNo = dtaNadtil.Passengers[i].JininNo;
                    }
                }
                else
                {
                    // Other triggers number passengers from 1 by position; for example, the third
                    // entry gets 3.
                    dtaICAtch.Passengers[i].JininNo = i + 1;
                }

                //ICセット時、カード挿入時、ICカード切り離し時、停止ボタン押下時
                if ((no == 1 || no == 3 || no == 5 || no == 7) && GetIccardNumIFromIcCard(dtaBaifst).Count == 1)
                {
                    //ICカードにメンバー登録によりセットされたIDが１件の場合
                    dtaICAtch.Passengers[i].Idi = GetIccardNumIFromIcCard(dtaBaifst)[0].ToString();

                    // Every passenger gets the single card ID. The adult count is only tested
                    // here, not counted down, so all entries get the same kind. With zero or
                    // several card numbers, these triggers set no ID or kind.
                    if (adultCnt > 0)
                    {
                        dtaICAtch.Passengers[i].JininKbn = Const.GeneralConstants.JININ_KBN_1;
                    }
                    else
                    {
                        dtaICAtch.Passengers[i].JininKbn = Const.GeneralConstants.JININ_KBN_2;
                    }
                }
                else if (no == 2)
                {
                    //候補受信
                    if (favoriteData != null && ListNumberIDi(favoriteData).Count > i)
                    {
                        // The i-th non-empty favourite ID goes to passenger i. Kinds go to adults
                        // first, then children. Example: 1 adult and 1 child give JININ_KBN_1,
                        // then JININ_KBN_2. A passenger past the last ID gets nothing and uses up
                        // no count.
                        dtaICAtch.Passengers[i].Idi = ListNumberIDi(favoriteData)[i];

                        if (adultCnt > 0)
                        {
                            dtaICAtch.Passengers[i].JininKbn = Const.GeneralConstants.JININ_KBN_1;
                            adultCnt--;
                        }
                        else if (childCnt > 0)
                        {
                            dtaICAtch.Passengers[i].JininKbn = Const.GeneralConstants.JININ_KBN_2;
                            childCnt--;
                        }
                    }
                }
                else if (no == 4)
                {
                    //送信準備開始
                    if (dtaNadtil.Passengers.Length > i)
                    {
                        // The ID and kind are copied by index from DtaNadtil; passengers beyond
                        // its length stay blank.
                        dtaICAtch.Passengers[i].Idi = dtaNadtil.Passengers[i].Idi;
                        dtaICAtch.Passengers[i].JininKbn = dtaNadtil.Passengers[i].JininKbn;
                    }
                }

                if (no == 4 || no == 5 || no ==7)
                {
                    //送信準備開始成功時
                    //利用ログ送信時
                    //停止ボタン押下時


                    //RSRslt-RouteInfos-OfukuKbn=1,2
                    List<RSRsltRouteInfo>? routeInfosTemp = null;
                    // Without route infos, the list stays null and the train list below stays
                    // empty.
                    if (dtaRSRslt.RouteInfos != null)
                    {
                        routeInfosTemp = dtaRSRslt.RouteInfos.Where(item => item.OfukuKbn == Const.GeneralConstants.OFUKU_KBN_1 || item.OfukuKbn == Const.GeneralConstants.OFUKU_KBN_2).ToList();
                    }

                    //「RSRslt-RouteInfos-HcTrain-TrainSbt =1、かつ、RosenNoS =RosenNoE
                    List<RSRsltHcTrain> hcTrainsTemp = new List<RSRsltHcTrain>();
                    if (routeInfosTemp != null)
                    {
                        foreach (var item in routeInfosTemp)
                        {
                            // Trains are gathered from the kept routes in route order.
                            hcTrainsTemp.AddRange(item.HcTrain.Where(route => route.TrainSbt == "1" && route.RosenNoS == route.RosenNoE).ToList());
                        }
                    }

                    int cntSumi = 0;

                    if (hcTrainsTemp != null && hcTrainsTemp.Count > 0)
                    {
                        foreach (var item in hcTrainsTemp)
                        {
                            // Only trains that have a facility whose kind is not "9" are counted.
                            if (item.Facility != null && item.Facility.SetsubiSbt != "9")
                            {
                                cntSumi++;
                            }
                        }
                    }

                    //ざせき毎に空席情報（済の数）を設定
                    dtaICAtch.Passengers[i].Zasekicnt = 0;
                }

            }

            // The record is stored once, after every passenger entry has been built.
            localDataStore.SetDataStore(dtaICAtch);
        }

        /// <summary>
        /// 利用順に1人分のアリエリアのIDを返却する
        /// </summary>
        /// <param name="favoriteData"></param>
        private List<string> ListNumberIDi(FavoriteData favoriteData)
        {
            // The slots are read in order Idi, Idi1 to Idi5, and empty slots are skipped, so
            // positions close up. Example: Idi and Idi2 are set but Idi1 is empty. The list is
            // then [Idi, Idi2], and the second passenger gets Idi2.
            List<string> listIdi = new ();

            if (!string.IsNullOrEmpty(favoriteData.Idi))
            {
                listIdi.Add(favoriteData.Idi);
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi1))
            {
                listIdi.Add(favoriteData.Idi1);
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi2))
            {
                listIdi.Add(favoriteData.Idi2);
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi3))
            {
                listIdi.Add(favoriteData.Idi3);
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi4))
            {
                listIdi.Add(favoriteData.Idi4);
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi5))
            {
                listIdi.Add(favoriteData.Idi5);
            }

            return listIdi;
        }

        /// <summary>
        /// 利用順に1人分のアリエリアの旅客区分を返却する
        /// </summary>
        /// <param name="favoriteData"></param>
        private List<int> CountNumberIdiKbn(FavoriteData favoriteData)
        {
            // Adds the Functions.Toint value of each kind slot only when its Idi slot is
            // non-empty. Index k therefore matches index k of ListNumberIDi for the same
            // favourite.
            List<int> listIdiKbn = new();

            if (!string.IsNullOrEmpty(favoriteData.Idi))
            {
                listIdiKbn.Add(Functions.Toint(favoriteData.IdiKbn));
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi1))
            {
                listIdiKbn.Add(Functions.Toint(favoriteData.IdiKbn1));
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi2))
            {
                listIdiKbn.Add(Functions.Toint(favoriteData.IdiKbn2));
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi3))
            {
                listIdiKbn.Add(Functions.Toint(favoriteData.IdiKbn3));
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi4))
            {
                listIdiKbn.Add(Functions.Toint(favoriteData.IdiKbn4));
            }
            if (!string.IsNullOrEmpty(favoriteData.Idi5))
            {
                listIdiKbn.Add(Functions.Toint(favoriteData.IdiKbn5));
            }

            return listIdiKbn;
        }

        /// <summary>
        /// 利用順に1人分のアリエリアのIDを返却する
        /// </summary>
        private List<int> GetIDIFromIcCard(DtaBaifst dtaBaifst)
        {
            // Whether a slot counts is decided by its IccardNum field, but the value added is the
            // converted IdiKbn for that slot. The result lines up by index with
            // GetIccardNumIFromIcCard.
            List<int> listIdi = new();

            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum))
            {
                listIdi.Add(Functions.Toint(dtaBaifst.IdiKbn));
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum1))
            {
                listIdi.Add(Functions.Toint(dtaBaifst.IdiKbn1));
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum2))
            {
                listIdi.Add(Functions.Toint(dtaBaifst.IdiKbn2));
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum3))
            {
                listIdi.Add(Functions.Toint(dtaBaifst.IdiKbn3));
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum4))
            {
                listIdi.Add(Functions.Toint(dtaBaifst.IdiKbn4));
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum5))
            {
                listIdi.Add(Functions.Toint(dtaBaifst.IdiKbn5));
            }

            return listIdi;
        }

        /// <summary>
        /// Get ICcard numbers.
        /// </summary>
        private List<string> GetIccardNumIFromIcCard(DtaBaifst dtaBaifst)
        {
            // Card numbers are returned in slot order, with empty slots left out. SetDtaICAtch
            // needs exactly one entry before it gives every passenger that card's ID.
            List<string> listIccardnNum = new();

            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum))
            {
                listIccardnNum.Add(dtaBaifst.IccardNum);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum1))
            {
                listIccardnNum.Add(dtaBaifst.IccardNum1);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum2))
            {
                listIccardnNum.Add(dtaBaifst.IccardNum2);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum3))
            {
                listIccardnNum.Add(dtaBaifst.IccardNum3);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum4))
            {
                listIccardnNum.Add(dtaBaifst.IccardNum4);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.IccardNum5))
            {
                listIccardnNum.Add(dtaBaifst.IccardNum5);
            }

            return listIccardnNum;
        }
    }
}
