/*
 * Builds and filters a working list of itinerary entries from two input arrays. MakeListData
 * clears the shared iWorkList, copies each Reservation as an entry with RideCancelFlg false and
 * each ContentsOfUse as one with RideCancelFlg true, sorts them by use time, and can append one
 * summary entry for each application reception number. The delete methods only set DelFlg, and
 * GetReservationsList and GetContentsOfUseList are where flagged entries are left out, so those
 * lists reflect the deletion rules only after the delete methods have run. Every public method
 * reads or writes the same iWorkList, so MakeListData has to run first, or the others see an empty
 * list or the previous call's data.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201
{
    /// <summary>
    /// 乗車/取消済の旅程 結果情報編集.cs
    /// </summary>
    public class BoardingCancellationHistoryInformationEdit
    {
        /// <summary>
        /// 旅程情報リスト
        /// </summary>
        public List<WkHtryReservation> iWorkList { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BoardingCancellationHistoryInformationEdit()
        {
            // 作業用経路保存リストの初期化
            this.iWorkList = new List<WkHtryReservation>();
        }

        /// <summary>
        /// SPReserve PUSH 結果一覧より経路情報取得
        /// </summary>
        /// <param name="aReservationbool">乗車券等情報</param>
        /// <param name="aContentsOfUse">利用内容情報</param>
        /// <param name="aSummaryFlag">まとめフラグ</param>
        public void MakeListData(Reservation[] aReservationbool, ContentsOfUse[] aContentsOfUse, bool aSummaryFlag)
        {
            //保存リストの初期化
            this.iWorkList.Clear();

            //乗車券等情報の入力
            if (aReservationbool != null)
            {
                // Each Reservation becomes one entry with RideCancelFlg false. A null array adds
                // nothing and is not an error.
                foreach (Reservation resData in aReservationbool)
                {
                    CopyDtaNAHtryToTemporary(resData);
                }
            }

            //利用内容情報の入力
            if (aContentsOfUse != null)
            {
                // Each ContentsOfUse becomes one entry with RideCancelFlg true, which is the flag
                // GetContentsOfUseList selects on. GetReservationsList takes the entries where it
                // is false.
                foreach (ContentsOfUse contentsOfUse in aContentsOfUse)
                {
                    CopyDtaTKHtryToTemporary(contentsOfUse);
                }
            }

            // 旅程情報リストを、利用日/時刻で昇順にソート
            Comparison<WkHtryReservation> ascendingOrder = AscendingOrder;
            // This sort matters for the summary step below.
            // ExtractGroupApplicationReceptionNumbers keeps list order, so each group arrives
            // earliest first, and CreateSmmaryStatement can treat index 0 as the first entry and
            // the last index as the final one. List.Sort is not stable, so entries with equal use
            // times may end up in either order.
            this.iWorkList.Sort(ascendingOrder);

            // まとめフラグがTRUEのみの処理です
            if (aSummaryFlag)
            {
                //一連で取得した情報から、複数申込番号を識別し、集約の対象となるリストを作成する
                //申込受付番号のリスト群を作成
                var aUkeNos = this.CheckDtaNAHtryInApplicationReceptionNumber();
                // Summary entries are appended to iWorkList inside this loop, after the sort, so
                // they sit unsorted at the end. Each one carries its group's ReqUkeNo, and the
                // numbers in aUkeNos are distinct, so a later group's extraction never picks up an
                // earlier group's summary entry. If no entry has a non-empty ReqUkeNo, nothing is
                // added.
                if (aUkeNos.Count != 0)
                {
                    //申込番号でグループ分け
                    foreach (string group in aUkeNos)
                    {
                        // グループ毎にまとめ対象を作成する
                        var aList = ExtractGroupApplicationReceptionNumbers(group, this.iWorkList, "ReqUkeNo");
                        // まとめ編集を行う
                        this.CreateSmmaryStatement(aList);
                    }
                }
            }
        }

        /// <summary>
        /// サマリ集約処理対象外の削除フラグをON
        /// </summary>
        public void DeleteExceptQR()
        {
            // Flags every entry whose QrReserveFlg is false. Summary entries built by
            // MakeAddSmmaryStatement always have QrReserveFlg false, so they are flagged too, and
            // only QR-reserve entries stay available to the Get methods.
            for (int i = 0; i < this.iWorkList.Count; i++)
            {
                // QRチケットは除く
                if (!iWorkList[i].QrReserveFlg)
                {
                    iWorkList[i].DelFlg = true;
                }
            }
        }

        /// <summary>
        /// 削除ルールに沿って、削除フラグをON
        /// </summary>
        public void DeleteFlagSetting()
        {
            // Only sets flags and never clears one, so calling this after DeleteExceptQR adds to
            // what that method marked.
            for (int i = 0; i < this.iWorkList.Count; i++)
            {
                // 払戻データは情報のみとする
                if ((this.iWorkList[i].KippuKbn & 1) == 1)
                {
                    // Only the lowest bit of KippuKbn is tested. A value of 3 gives 3 & 1 = 1 and
                    // is flagged, while 2 gives 0 and falls through to the next rule. This rule
                    // also applies to summary entries, whose KippuKbn comes from the group's last
                    // entry.
                    iWorkList[i].DelFlg = true;
                }
                //SPReserveからの情報の場合
                else if (this.iWorkList[i].SummaryFlg == false && this.iWorkList[i].ReqUkeNo != string.Empty)
                {
                    //事前購入で払戻は除外
                    if (this.iWorkList[i].UkeJt == "01")
                    {
                        // Only entries copied from Reservation can match here, because
                        // CopyDtaTKHtryToTemporary sets UkeJt to the empty string. Summary entries
                        // never reach this test, because SummaryFlg is checked first.
                        iWorkList[i].DelFlg = true;
                    }

                    //特急券はUKKで取得しているため以下のケースは除外
                    //・SPRのチケット购入はするが、乗車しない
                    //・SPRの予約はするが、購入しない
                    else if (this.iWorkList[i].YoyakuJt == "02"
                        || this.iWorkList[i].YoyakuJt == "03")
                    {
                        // Only entries copied from ContentsOfUse can have a non-empty YoyakuJt
                        // here, because CopyDtaNAHtryToTemporary sets YoyakuJt to the empty
                        // string. An entry with YoyakuJt "02" or "03" is kept only when it has a
                        // PnrRef.
                        if (string.IsNullOrEmpty(this.iWorkList[i].PnrRef))
                        {
                            iWorkList[i].DelFlg = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///対象ReservationInformationを判別する
        /// </summary>
        /// <param name="summaryFlg">集約処理からくる場合のみ：true</param>
        /// <returns>対象リスト</returns>
        public List<WkHtryReservation> GetReservationsList(bool summaryFlg)
        {
            // Selects entries that are not flagged and have RideCancelFlg false. These are the
            // Reservation copies plus the summary entries of groups that had at least one UkeJt
            // "01" entry. With summaryFlg true, only summary entries qualify.
            List<WkHtryReservation> entryList = new List<WkHtryReservation>();
            // 対象リストを作成
            foreach (WkHtryReservation obj in this.iWorkList)
            {
                //取消フラグ　true:キップレストからの情報
                if (obj.RideCancelFlg == false)
                {
                    // 削除フラグがOFF
                    if (obj.DelFlg == false)
                    {
                        if (summaryFlg)
                        {
                            // まとめ情報
                            if (obj.SummaryFlg == true)
                            {
                                entryList.Add(obj);
                            }
                        }
                        else
                        {
                            entryList.Add(obj);
                        }
                    }
                }
            }

            if (entryList.Count != 0)
            {
                // 旅程情報リストを、利用日/時刻で昇順にソート
                Comparison<WkHtryReservation> ascendingOrder = AscendingOrder;
                // Sorting again is needed because summary entries were appended after
                // MakeListData's sort. The result is earliest first, and an empty result is
                // returned without sorting.
                entryList.Sort(ascendingOrder);
            }
            return entryList;
        }

        /// <summary>
        ///対象ContentsOfUseを判別する
        /// </summary>
        /// <param name="summaryFlg">集約処理からくる場合のみ：true</param>
        /// <returns>対象リスト</returns>
        public List<WkHtryReservation> GetContentsOfUseList(bool summaryFlg)
        {
            // Mirrors GetReservationsList but selects RideCancelFlg true. These are the
            // ContentsOfUse copies and the summary entries of groups that had no UkeJt "01" entry.
            List<WkHtryReservation> entryList = new List<WkHtryReservation>();
            // 対象リストを作成
            foreach (WkHtryReservation obj in this.iWorkList)
            {
                //取消フラグ　true:キップレストからの情報
                if (obj.RideCancelFlg == true)
                {
                    //削除フラグの判定
                    if (obj.DelFlg == false)
                    {
                        //まとめフラグの判定
                        if (summaryFlg)
                        {
                            if (obj.SummaryFlg == true)
                            {
                                entryList.Add(obj);
                            }
                        }
                        else
                        {
                            entryList.Add(obj);
                        }
                    }
                }
            }

            if (entryList.Count != 0)
            {
                // 旅程情報リストを、利用日/時刻で降順にソート
                Comparison<WkHtryReservation> descendingOrder = DescendingOrder;
                // DescendingOrder passes its arguments to DateTime.Compare in reverse, so the
                // latest use time comes first, the opposite of GetReservationsList.
                entryList.Sort(descendingOrder);
            }
            return entryList;
        }

        /// <summary>
        /// 必要なレコードの取得
        /// </summary>
        /// <param name="aKey">指定キー</param>
        /// <param name="aParam">指定パラメーター</param>
        /// <returns>取得リスト</returns>
        public List<WkHtryReservation> GetReservationsRecord(string aKey, string aParam)
        {
            // aKey has to name a public instance property of WkHtryReservation, because
            // Type.GetProperty returns null for an unknown name and the GetValue call then throws.
            // Values are compared as strings, so aKey "PnrRef" with a reception number as aParam
            // returns every entry whose PnrRef matches, flagged or not, in current list order.
            return ExtractGroupApplicationReceptionNumbers(aParam, this.iWorkList, aKey);
        }

        /// <summary>
        /// 対象リストの判定
        /// </summary>
        public bool CheckParamPushData_ResultEstablishment()
        {
            bool result = false;

            // Flagged entries are ignored, so the answer depends on whether the delete methods ran
            // first. Returns true at the first match, and false otherwise, including for an empty
            // list.
            foreach (WkHtryReservation obj in this.iWorkList)
            {
                // 削除フラグがOFF
                if (obj.DelFlg == false)
                {
                    // 予約番号あり
                    if (!string.IsNullOrEmpty(obj.PnrRef))
                    {
                        return true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 事前購入の申込有無の判定
        /// </summary>
        /// <returns>事前購入あり：true</returns>
        public bool CheckParmPushData_FailureResult()
        {
            bool result = false;

            //同じ申込番号のリストを作成
            var aUkeNos = this.CheckDtaNAHtryInApplicationReceptionNumber();
            // Only entries with a non-empty ReqUkeNo are examined, because the groups come from
            // CheckDtaNAHtryInApplicationReceptionNumber. DelFlg is not checked. Summary entries
            // also count, since they copy UkeJt from their group's first entry.
            if (aUkeNos.Count != 0)
            {
                //申込番号のグループ分け
                foreach (string group in aUkeNos)
                {
                    //グループ毎に判別する
                    var aList = ExtractGroupApplicationReceptionNumbers(group, this.iWorkList, "ReqUkeNo");
                    foreach(WkHtryReservation obj in aList)
                    {
                        if(obj.UkeJt == "01")
                        {
                            // 事前購入
                            return true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 乗車券等情報モデルから保存リストにコピー
        /// </summary>
        /// <param name="aReservation">乗車券等情報</param>
        private void CopyDtaNAHtryToTemporary(Reservation aReservation)
        {
            // Fields with no counterpart in a Reservation get fixed values, such as Getpoint 0 and
            // YoyakuJt empty. With YoyakuJt empty, the YoyakuJt rule in DeleteFlagSetting never
            // matches these entries.
            WkHtryReservation obj = new WkHtryReservation();

            obj.KippuKbn = aReservation.KippuKbn;               // 払戻区分
            obj.YoyakuNo = aReservation.YoyakuNo;               // 予約番号
            obj.PnrRef = aReservation.PnrRef;                   // JRおでかけネット受付番号
            obj.YoyakujyunNo = aReservation.YoyakujyunNo;       // 予約順番号
            obj.JiukeNo = aReservation.JiukeNo;                 // REDYTripinfoコード
            obj.YaukeNo = aReservation.YaukeNo;                 // HGWEBコード
            obj.ChuiFlg = aReservation.ChuiFlg;                 // 注意フラグ
            obj.NumOfPassengers = new NumOfPassengers();        // 利用人数
            // aReservation.NumOfPassengers is dereferenced, so it must not be null. The counts go
            // into a new NumOfPassengers instead of sharing the source object.
            obj.NumOfPassengers.AdultCnt = aReservation.NumOfPassengers.AdultCnt;//大人数
            obj.NumOfPassengers.ChildCnt = aReservation.NumOfPassengers.ChildCnt;//子供数
            obj.DepartEki = aReservation.DepartEki;             // 出発駅
            obj.ArrivalEki = aReservation.ArrivalEki;           // 到着駅
            // 時刻のチェック
            if (string.IsNullOrEmpty(aReservation.TimeOfUse))
            {
                // With no time of use, the date-only DateOfUse is stored as the use time and
                // JoshaOnlyFlg marks the entry. The sort comparers later parse whichever string
                // was stored through Functions.StringToDateTime.
                obj.JoshaOnlyFlg = true;                            // 乗車券情報のみフラグ
                obj.DateTimeOfUse = aReservation.DateOfUse;         // 利用日時
            }
            else
            {
                obj.JoshaOnlyFlg = false;                           // 乗車券情報のみフラグ
                obj.DateTimeOfUse = aReservation.DateTimeOfUse;     // 利用日時
            }
            obj.DateTimeOfArrival = aReservation.DateTimeOfArrival;// 到着日時
            obj.TimeRequired = aReservation.TimeRequired;         // 所要時間
            obj.ChangeCnt = aReservation.ChangeCnt;               // 乗換回数
            obj.EkTei = aReservation.EkTei;                       // EKS定過金額
            obj.ShiharaiKin = aReservation.ShiharaiKin;           // 金額
            obj.RiyoPoint = aReservation.RiyoPoint;               // 利用ポイント数
            obj.Getpoint = 0;                                     // 付与ポイント数
            obj.GetyPoint = aReservation.GetyPoint;               // Majica付与ポイント
            obj.KessaiFlg = aReservation.KessaiFlg;               // 決済要否フラグ
            obj.PaymentDeadline = string.Empty;                   // 支払期限
            obj.ShiharaiHouhou = aReservation.ShiharaiHouhou;     // 支払方法
            obj.IdiTorokuJtKbn = aReservation.IdiTorokuJtKbn;     // ID区情報(PUSH情報/KR_DB)
            obj.HakkenQrFlg = aReservation.HakkenQrFlg;           // QR取得フラグ
            obj.RyoFlg = false;                                   // 利用中フラグ
            obj.MeisaiFlg = false;                                // 明細フラグ
            obj.UkeJt = aReservation.UkeJt;                       // 受付状態
            obj.YoyakuJt = string.Empty;                          // 予約状態
            obj.TokkiMei = string.Empty;                          // 特記事項
            obj.HaraiFlg = false;                                 // 特別企画券フラグ
            obj.YukoKikan = 0;                                    // 同一券有効
            obj.ShinomiFlg = false;                               // 申込フラグ
            obj.SksEtlFlg = aReservation.SksEtlFlg;               // 特急券キャンセル予約フラグ
            obj.ZrsTlFlg = aReservation.ZrsTlFlg;                 // 座席キャンセル予約フラグ
            obj.EigyosyoCode = string.Empty;                      // 営業所コード
            obj.RntCarUrl = string.Empty;                         // レンタカー予約ＵＲＬ
            obj.ReqUkeNo = aReservation.ReqUkeNo;                 // 申込受付番号
            obj.FstPnrRef = string.Empty;                         // 先頭のJRおでかけネット受付番号
            obj.FstJiukeNo = string.Empty;                        // 先頭のREDYTripinfoコード
            obj.DelFlg = false;                                   // 削除フラグ
            obj.SummaryFlg = false;                               // まとめフラグ
            // RideCancelFlg false is what sends this entry to GetReservationsList and not to
            // GetContentsOfUseList.
            obj.RideCancelFlg = false;                            // 乗車済/一部取消情報フラグ
            obj.QrReserveFlg = aReservation.QrReserveFlg;         // QR予約フラグ
            obj.BeforeBuyingPnrRef = aReservation.BeforeBuyingPnrRef;  //事前購入ID
            obj.RoundTripFlg = aReservation.RoundTripFlg;         // 往復割引券フラグ
            obj.YusoStatus = aReservation.YusoStatus;             // 郵送ステータス
            obj.SokiyoyakuStatus = aReservation.SokiyoyakuStatus; // 即時予約可能なステータス
            obj.ZawarikokaiFlg = aReservation.ZawarikokaiFlg;     // 座席指定変更可能なステータス          
            obj.YusoJhohenKahi = aReservation.YusoJhohenKahi;     // 郵送情報変更可能な日付
            // 作業用経路保存リストに追加
            this.iWorkList.Add(obj);
        }


        /// <summary>
        /// 利用内容情報から保存リストにコピー
        /// </summary>
        /// <param name="aContentsOfUse">利用内容情報</param>
        private void CopyDtaTKHtryToTemporary(ContentsOfUse aContentsOfUse)
        {
            // Unlike the Reservation copy, UkeJt is set to the empty string and YoyakuJt is taken
            // from the source, so DeleteFlagSetting applies only its YoyakuJt rule to these
            // entries. ChuiFlg, GetyPoint and KessaiFlg are fixed to false or 0.
            WkHtryReservation obj = new WkHtryReservation();

            obj.KippuKbn = aContentsOfUse.KippuKbn;               // 払戻区分
            obj.YoyakuNo = aContentsOfUse.YoyakuNo;               // 予約番号
            obj.PnrRef = aContentsOfUse.PnrRef;                   // JRおでかけネット受付番号
            obj.YoyakujyunNo = aContentsOfUse.YoyakujyunNo;       // 予約順番号
            obj.JiukeNo = aContentsOfUse.JiukeNo;                 // REDYTripinfoコード
            obj.YaukeNo = aContentsOfUse.YaukeNo;                 // HGWEBコード
            obj.ChuiFlg = false;                                  // 注意フラグ
            obj.NumOfPassengers = new NumOfPassengers();          // 利用人数
            obj.NumOfPassengers.AdultCnt = aContentsOfUse.NumOfPassengers.AdultCnt;//大人数
            obj.NumOfPassengers.ChildCnt = aContentsOfUse.NumOfPassengers.ChildCnt;//子供数
            obj.DepartEki = aContentsOfUse.DepartEki;             // 出発駅
            obj.ArrivalEki = aContentsOfUse.ArrivalEki;           // 到着駅
            // 時刻のチェック
            if (string.IsNullOrEmpty(aContentsOfUse.TimeOfUse))
            {
                obj.JoshaOnlyFlg = true;                          // 乗車券情報のみフラグ
                obj.DateTimeOfUse = aContentsOfUse.DateOfUse;     // 利用日時
            }
            else
            {
                obj.JoshaOnlyFlg = false;                         // 乗車券情報のみフラグ
                obj.DateTimeOfUse = aContentsOfUse.DateTimeOfUse; // 利用日時
            }
            obj.DateTimeOfArrival = aContentsOfUse.DateTimeOfArrival; // 到着日時
            obj.TimeRequired = aContentsOfUse.TimeRequired;          // 所要時間
            obj.ChangeCnt = aContentsOfUse.ChangeCnt;                // 乗換回数
            obj.EkTei = aContentsOfUse.EkTei;                        // EKS定過金額
            obj.ShiharaiKin = aContentsOfUse.ShiharaiKin;            // 金額
            obj.RiyoPoint = aContentsOfUse.RiyoPoint;                // 利用ポイント数
            obj.Getpoint = aContentsOfUse.Getpoint;                  // 付与ポイント数
            obj.GetyPoint = 0;                                       // Majica付与ポイント
            obj.KessaiFlg = false;                                   // 決済要否フラグ
            obj.PaymentDeadline = string.Empty;                      // 支払期限
            // ShiharaiHouhou and IdiTorokuJtKbn get the same fixed codes on every entry built from
            // ContentsOfUse.
            obj.ShiharaiHouhou = "1";                                // 支払方法
            obj.IdiTorokuJtKbn = "3";                                // ID区情報(PUSH情報/KR_DB)
            obj.HakkenQrFlg = false;                                 // QR取得フラグ
            obj.RyoFlg = false;                                      // 利用中フラグ
            obj.MeisaiFlg = false;                                   // 明細フラグ
            obj.UkeJt = string.Empty;                                // 受付状態
            obj.YoyakuJt = aContentsOfUse.YoyakuJt;                  // 予約状態
            obj.TokkiMei = string.Empty;                             // 特記事項
            obj.HaraiFlg = aContentsOfUse.HaraiFlg;                  // 特別企画券フラグ
            obj.YukoKikan = 0;                                       // 同一券有効
            obj.ShinomiFlg = false;                                  // 申込フラグ
            obj.SksEtlFlg = aContentsOfUse.SksEtlFlg;                // 特急券キャンセル予約フラグ
            obj.ZrsTlFlg = aContentsOfUse.ZrsTlFlg;                  // 座席キャンセル予約フラグ
            obj.EigyosyoCode = string.Empty;                         // 営業所コード
            obj.RntCarUrl = string.Empty;                            // レンタカー予約ＵＲＬ
            obj.ReqUkeNo = aContentsOfUse.ReqUkeNo;                  // 申込受付番号
            obj.FstPnrRef = string.Empty;                            // 先頭のJRおでかけネット受付番号
            obj.FstJiukeNo = string.Empty;                           // 先頭のREDYTripinfoコード
            obj.DelFlg = false;                                      // 削除フラグ
            obj.SummaryFlg = false;                                  // まとめフラグ
            // RideCancelFlg true is what GetContentsOfUseList selects on.
            obj.RideCancelFlg = true;                                // 乗車済/一部取消情報フラグ
            obj.QrReserveFlg = aContentsOfUse.QrReserveFlg;          // QR予約フラグ
            obj.BeforeBuyingPnrRef = aContentsOfUse.BeforeBuyingPnrRef;  //事前購入ID
            obj.RoundTripFlg = aContentsOfUse.RoundTripFlg;          // 往復割引券フラグ
            obj.SokiyoyakuStatus = aContentsOfUse.SokiyoyakuStatus;  // 即時予約可能なステータス

            // 作業用経路保存リストに追加
            this.iWorkList.Add(obj);
        }

        /// <summary>
        /// 個々のスモマリ文言取得
        /// </summary>
        /// <param name="aFst">先頭</param>
        /// <param name="aLst">最後</param>
        /// <param name="aJLst">受付状態が最後の購入</param>
        /// <param name="aBoardingCancelledFlag">乗車済/一部取消情報フラグ</param>
        private void MakeAddSmmaryStatement(WkHtryReservation aFst, WkHtryReservation aLst, WkHtryReservation? aJLst, bool aBoardingCancelledFlag)
        {
            // Builds one summary entry for a group and appends it to iWorkList. The group's own
            // entries stay in place and are not flagged. PnrRef, JiukeNo, KippuKbn, ShiharaiHouhou
            // and the two cancel-reservation flags come from the last entry aLst. Amounts, points,
            // states and ReqUkeNo come from the first entry aFst.
            WkHtryReservation obj = new WkHtryReservation();

            obj.KippuKbn = aLst.KippuKbn;               /* 払戻区分 */
            obj.YoyakuNo = aLst.YoyakuNo;               /* 予約番号 */
            obj.PnrRef = aLst.PnrRef;                   /* JRおでかけネット受付番号 */
            obj.YoyakujyunNo = aLst.YoyakujyunNo;       /* 予約順番号 */
            obj.JiukeNo = aLst.JiukeNo;                 /* REDYTripinfoコード */
            obj.YaukeNo = aFst.YaukeNo;                 /* HGWEBコード */
            obj.ChuiFlg = aFst.ChuiFlg;                 /* 注意フラグ */
            // 中身は最後の部分
            if (!(aJLst is null))
            {
                // When aJLst is given, the route details and the tail of each time come from it
                // and not from aLst. Each time is spliced: its first eight characters come from
                // aFst and the rest from the other entry. With 12-character values, characters 0–7
                // are aFst's and 8–11 are aJLst's. Both strings need at least eight characters, or
                // Substring throws ArgumentOutOfRangeException.
                obj.NumOfPassengers = new NumOfPassengers();// 利用人数
                obj.NumOfPassengers.AdultCnt = aJLst.NumOfPassengers.AdultCnt;//大人数
                obj.NumOfPassengers.ChildCnt = aJLst.NumOfPassengers.ChildCnt;//子供数
                obj.DepartEki = aJLst.DepartEki;            /* 出発駅 */
                obj.ArrivalEki = aJLst.ArrivalEki;          /* 到着駅 */
                obj.TimeRequired = aJLst.TimeRequired;      /* 所要時間 */
                obj.ChangeCnt = aJLst.ChangeCnt;            /* 乗換回数 */
                obj.FstPnrRef = aJLst.PnrRef;               /* 先頭のJRおでかけネット受付番号 */
                obj.FstJiukeNo = aJLst.JiukeNo;             /* 先頭のREDYTripinfoコード */

                // 利用日時の年月日~最初の結果要素
                obj.DateTimeOfUse = aFst.DateTimeOfUse.Substring(0, 8) + aJLst.DateTimeOfUse.Substring(8);
                // 到着日時の年月日~最初の結果要素
                obj.DateTimeOfArrival = aFst.DateTimeOfArrival.Substring(0, 8) + aJLst.DateTimeOfArrival.Substring(8);
            }
            else
            {
                // Without aJLst, the same fields and the tail of each spliced time come from aLst,
                // the group's latest entry by use time.
                obj.NumOfPassengers = new NumOfPassengers();// 利用人数
                obj.NumOfPassengers.AdultCnt = aLst.NumOfPassengers.AdultCnt;//大人数
                obj.NumOfPassengers.ChildCnt = aLst.NumOfPassengers.ChildCnt;//子供数
                obj.DepartEki = aLst.DepartEki;             /* 出発駅 */
                obj.ArrivalEki = aLst.ArrivalEki;           /* 到着駅 */
                obj.TimeRequired = aLst.TimeRequired;       /* 所要時間 */
                obj.ChangeCnt = aLst.ChangeCnt;             /* 乗換回数 */
                obj.FstPnrRef = aLst.PnrRef;                /* 先頭のJRおでかけネット受付番号 */
                obj.FstJiukeNo = aLst.JiukeNo;              /* 先頭のREDYTripinfoコード */

                // 利用日時の年月日~最初の結果要素
                obj.DateTimeOfUse = aFst.DateTimeOfUse.Substring(0, 8) + aLst.DateTimeOfUse.Substring(8);
                // 到着日時の年月日~最初の結果要素
                obj.DateTimeOfArrival = aFst.DateTimeOfArrival.Substring(0, 8) + aLst.DateTimeOfArrival.Substring(8);
            }

            // These values are copied from aFst, the group's earliest entry. They are not totalled
            // across the group.
            obj.EkTei = aFst.EkTei;                 /* EKS定過金額 */
            obj.ShiharaiKin = aFst.ShiharaiKin;     /* 金額 */
            obj.RiyoPoint = aFst.RiyoPoint;         /* 利用ポイント数 */
            obj.Getpoint = aFst.Getpoint;           /* 付与ポイント数 */
            obj.GetyPoint = aFst.GetyPoint;         /* Majica付与ポイント */
            obj.KessaiFlg = aFst.KessaiFlg;         /* 決済要否フラグ */
            obj.PaymentDeadline = aFst.PaymentDeadline;/* 支払期限 */
            obj.ShiharaiHouhou = aLst.ShiharaiHouhou;/* 支払方法 */
            obj.IdiTorokuJtKbn = aFst.IdiTorokuJtKbn;   /* ID区情報(PUSH情報/KR_DB) */
            obj.HakkenQrFlg = aFst.HakkenQrFlg;     /* QR取得フラグ */
            obj.RyoFlg = aFst.RyoFlg;               /* 利用中フラグ */
            obj.MeisaiFlg = aFst.MeisaiFlg;         /* 明細フラグ */
            obj.UkeJt = aFst.UkeJt;                 /* 受付状態 */
            obj.YoyakuJt = aFst.YoyakuJt;           /* 予約状態 */
            obj.TokkiMei = aFst.TokkiMei;           /* 特記事項 */
            obj.HaraiFlg = aFst.HaraiFlg;           /* 特別企画券フラグ */
            obj.YukoKikan = aFst.YukoKikan;         /* 同一券有効 */
            obj.ShinomiFlg = aFst.ShinomiFlg;       /* 申込フラグ */
            obj.SksEtlFlg = aLst.SksEtlFlg;         /* 特急券キャンセル予約フラグ */
            obj.ZrsTlFlg = aLst.ZrsTlFlg;           /* 座席キャンセル予約フラグ */
            obj.EigyosyoCode = aFst.EigyosyoCode;   /* 営業所コード */
            obj.RntCarUrl = aFst.RntCarUrl;         /* レンタカー予約ＵＲＬ */
            obj.ReqUkeNo = aFst.ReqUkeNo;           /* 申込受付番号 */
            obj.DelFlg = false;                     /* 削除フラグ */
            // SummaryFlg true keeps this entry out of DeleteFlagSetting's ReqUkeNo rules and lets
            // the Get methods select it when summaryFlg is true. Because QrReserveFlg is false,
            // DeleteExceptQR always flags it.
            obj.SummaryFlg = true;                  /* まとめフラグ */
            // This flag decides which Get method returns the summary: false when the group has a
            // UkeJt "01" entry, true otherwise.
            obj.RideCancelFlg = aBoardingCancelledFlag;// 乗車済/一部取消情報フラグ
            obj.JoshaOnlyFlg = false;               /* 乗車券情報のみフラグ */
            obj.QrReserveFlg = false;               /* QR予約フラグ */
            obj.BeforeBuyingPnrRef = null;          /* 事前購入ID */
            obj.RoundTripFlg = false;               /* 往復割引券フラグ */

            //リストに追加
            this.iWorkList.Add(obj);       
        }

        /// <summary>
        /// スモマリ文言取得
        /// </summary>
        /// <param name="aList">同じ申込受付番号のリスト</param>
        public void CreateSmmaryStatement(List<WkHtryReservation> aList)
        {

            // Entries are split by whether UkeJt is "01", and only the two counts are used
            // afterwards. When any "01" entry exists, aJLst is the latest of them by DateTimeOfUse
            // string order. For example, a group with UkeJt "01", "02", "01" in time order gives
            // aFst the first entry, and aLst and aJLst both the third, with RideCancelFlg false. A
            // group of "02", "02" passes a null aJLst and RideCancelFlg true. An empty aList
            // matches neither branch and adds nothing.
            var aAcceptedKaws = new List<WkHtryReservation>(); /* 受付状態が「購入」 */
            var aAccepted = new List<WkHtryReservation>();     /* 受付状態が「購入」以外 */
            foreach (WkHtryReservation res in aList)
            {
                if (res.UkeJt == "01")
                {
                    aAcceptedKaws.Add(res);
                }
                else
                {
                    aAccepted.Add(res);
                }
            }

            // 受付状態が「購入」で1つ以上の場合は、受付状態が「購入」の中に含まれる最後の券番のと合わせて編集する
            if (aAcceptedKaws.Count != 0)
            {
                // 先頭=申込受付番号で取得した最初のデータ
                WkHtryReservation aFst = aList[0];
                // 最後の券要素
                WkHtryReservation aLst = aList[aList.Count - 1];
                // 受付状態が「購入」でまとめた末尾
                WkHtryReservation aJLst = aList.Where(x => x.UkeJt == "01").OrderBy(x => x.DateTimeOfUse).Last();

                // 作成
                this.MakeAddSmmaryStatement(aFst, aLst, aJLst, false);
            }
            // 受付状態が「購入」なしのときなので、申込受付番号に含まれる全て券を対象にして編集する
            else if (aAccepted.Count != 0)
            {
                // 先頭=申込受付番号で取得した最初のデータ
                WkHtryReservation aFst = aList[0];
                // 最後の券要素
                WkHtryReservation aLst = aList[aList.Count - 1];

                // 作成
                this.MakeAddSmmaryStatement(aFst, aLst, null, true);
            }
        }

        /// <summary>
        /// 同じ申込受付番号の確認
        /// </summary>
        /// <returns>申込受付番号のリスト（重複なし）</returns>
        private List<string> CheckDtaNAHtryInApplicationReceptionNumber()
        {
            // Collects each non-null, non-empty ReqUkeNo from the whole list, summary entries
            // included, and removes duplicates, so three entries sharing one number yield one
            // group key.
            List<string> aReqUkeNos = new List<string>();
            // 申込番号を収集
            foreach (WkHtryReservation res in this.iWorkList)
            {
                if (!string.IsNullOrEmpty(res.ReqUkeNo))
                {
                    aReqUkeNos.Add(res.ReqUkeNo);
                }
            }

           return aReqUkeNos.Distinct().ToList();
        }

        /// <summary>
        /// 指定プロパティの値が一致するレコードを抽出する
        /// </summary>
        /// <param name="aProValuep">検索値</param>
        /// <param name="aList">保存リスト</param>
        /// <param name="aProName">    検索プロパティ名</param>
        /// <returns>値が一致したレコード</returns>
        private List<T> ExtractGroupApplicationReceptionNumbers<T>(string aProValuep, List<T> aList, string aProName)
        {
            // Works for any T by reading the named property through reflection on each item.
            // Matches are returned in aList's order, and items whose property value is null never
            // match. The comparison is ordinal string equality on ToString, so a property holding
            // 5 matches only the exact text "5".
            List<T> excludedRecord = new List<T>();

            foreach (var item in aList)
            {
                // 指定プロパティ名の値を取得
                // T型の プロパティを取得し、値をとる
                object? propertyValue = typeof(T).GetProperty(aProName).GetValue(item);

                // 値が一致した場合、抽出リストに追加
                if (propertyValue != null && propertyValue.ToString() == aProValuep)
                {
                    excludedRecord.Add(item);
                }
            }
            return excludedRecord;
        }

        /// <summary>
        /// 利用日時の昇順比較
        /// </summary>
        private static int AscendingOrder(WkHtryReservation a, WkHtryReservation b)
        {
            // Both stored DateTimeOfUse strings are turned into DateTime values by
            // Functions.StringToDateTime. DateTime.Compare then gives negative, zero or positive,
            // which puts the earliest first.
            DateTime aDate = Functions.StringToDateTime(a.DateTimeOfUse, null);
            DateTime bDate = Functions.StringToDateTime(b.DateTimeOfUse, null);
            return DateTime.Compare(aDate, bDate);
        }

        /// <summary>
        /// 利用日時の降順比較
        /// </summary>
        private static int DescendingOrder(WkHtryReservation a, WkHtryReservation b)
        {
            DateTime aDate = Functions.StringToDateTime(a.DateTimeOfUse, null);
            DateTime bDate = Functions.StringToDateTime(b.DateTimeOfUse, null);
            // Same parsing as AscendingOrder, with the arguments to Compare swapped, which
            // reverses the order.
            return DateTime.Compare(bDate, aDate);
        }
    }
}
