 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
 using System.ComponentModel.DataAnnotations;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 履歴予約
     /// </summary>
     [DataContract]
     public class WkHtryReservation
     {
         /// <summary>
         /// きっぷ区分
         /// </summary>
         [DataMember(Name = "kippuKbn")]
         public int KippuKbn { get; set; }
 
         /// <summary>
         /// 予約番号
         /// </summary>
         [DataMember(Name = "yoyakuNo")]
         public string YoyakuNo { get; set; }
 
         /// <summary>
         /// 予約記号番号
         /// </summary>
         [DataMember(Name = "pnrRef")]
         public string PnrRef { get; set; }
 
         /// <summary>
         /// 予約順番号
         /// </summary>
         [DataMember(Name = "yoyakujyunNo")]
         public int? YoyakujyunNo { get; set; }
 
         /// <summary>
         /// 受付番号
         /// </summary>
         [DataMember(Name = "jiukeNo")]
         public string JiukeNo { get; set; }
 
         /// <summary>
         /// 有効番号
         /// </summary>
         [DataMember(Name = "yaukeNo")]
         public string YaukeNo { get; set; }
 
         /// <summary>
         /// 注意フラグ
         /// </summary>
         [DataMember(Name = "chuiFlg")]
         public bool ChuiFlg { get; set; }
 
         /// <summary>
         /// 人数情報
         /// </summary>
         [DataMember(Name = "numOfPassengers")]
         public NumOfPassengers NumOfPassengers { get; set; }
 
 
         /// <summary>
         /// 発駅コード
         /// </summary>
         [DataMember(Name = "departEki")]
         public string DepartEki { get; set; }
 
         /// <summary>
         /// 着駅コード
         /// </summary>
         [DataMember(Name = "arrivalEki")]
         public string ArrivalEki { get; set; }
 
         /// <summary>
         /// 開始日時
         /// </summary>
         [DataMember(Name = "dateTimeOfUse")]
         public string DateTimeOfUse { get; set; }
 
         /// <summary>
         /// 終了日時
         /// </summary>
         [DataMember(Name = "dateTimeOfArrival")]
         public string DateTimeOfArrival { get; set; }
 
         /// <summary>
         /// 所要時間
         /// </summary>
         [DataMember(Name = "timeRequired")]
         public int? TimeRequired { get; set; }
 
         /// <summary>
         /// 乗り換え回数
         /// </summary>
         [DataMember(Name = "changeCnt")]
         public int? ChangeCnt { get; set; }
 
         /// <summary>
         /// 駅帳票払戻手数料
         /// </summary>
         [DataMember(Name = "ekTei")]
         public int? EkTei { get; set; }
 
         /// <summary>
         /// 支払金額
         /// </summary>
         [DataMember(Name = "shiharaiKin")]
         public int ShiharaiKin { get; set; }
 
         /// <summary>
         /// 利用ポイント
         /// </summary>
         [DataMember(Name = "riyoPoint")]
         public int RiyoPoint { get; set; }
 
         /// <summary>
         /// 獲得ポイント
         /// </summary>
         [DataMember(Name = "getpoint")]
         public int Getpoint { get; set; }
 
         /// <summary>
         /// 獲得Ｙポイント
         /// </summary>
         [DataMember(Name = "getyPoint")]
         public int GetyPoint { get; set; }
 
         /// <summary>
         /// 決済フラグ
         /// </summary>
         [DataMember(Name = "kessaiFlg")]
         public bool? KessaiFlg { get; set; }
 
         /// <summary>
         /// 支払期限
         /// </summary>
         [DataMember(Name = "paymentDeadline")]
         public string PaymentDeadline { get; set; }
 
         /// <summary>
         /// 支払方法
         /// </summary>
         [DataMember(Name = "shiharaiHouhou")]
         public string ShiharaiHouhou { get; set; }
 
         /// <summary>
         /// 乗入登録等区分
         /// </summary>
         [DataMember(Name = "idiTorokuJtKbn")]
         public string IdiTorokuJtKbn { get; set; }
 
         /// <summary>
         /// QR発行可能フラグ
         /// </summary>
         [DataMember(Name = "hakkenQrFlg")]
         public bool HakkenQrFlg { get; set; }
 
         /// <summary>
         /// 無手数料扱いフラグ
         /// </summary>
         [DataMember(Name = "mutesuryuFlg")]
         public bool MutesuryuFlg { get; set; }
 
         /// <summary>
         /// 領収書フラグ
         /// </summary>
         [DataMember(Name = "ryoFlg")]
         public bool RyoFlg { get; set; }
 
         /// <summary>
         /// 明細書フラグ
         /// </summary>
         [DataMember(Name = "meisaiFlg")]
         public bool MeisaiFlg { get; set; }
 
         /// <summary>
         /// 受付時刻
         /// </summary>
         [DataMember(Name = "ukeJt")]
         public string UkeJt { get; set; }
 
         /// <summary>
         /// 予約時刻
         /// </summary>
         [DataMember(Name = "yoyakuJt")]
         public string YoyakuJt { get; set; }
 
         /// <summary>
         /// 特記名
         /// </summary>
         [DataMember(Name = "tokkiMei")]
         public string TokkiMei { get; set; }
 
         /// <summary>
         /// 払戻可能フラグ
         /// </summary>
         [DataMember(Name = "haraiFlg")]
         public bool? HaraiFlg { get; set; }
 
         /// <summary>
         /// 有効期間(分)
         /// </summary>
         [DataMember(Name = "yukoKikan")]
         public int YukoKikan { get; set; }
 
         /// <summary>
         /// 要押印フラグ
         /// </summary>
         [DataMember(Name = "shinomiFlg")]
         public bool? ShinomiFlg { get; set; }
 
         /// <summary>
         /// 新幹線完売表示フラグ
         /// </summary>
         [DataMember(Name = "sksEtlFlg")]
         public bool SksEtlFlg { get; set; }
 
         /// <summary>
         /// 在来線完売表示フラグ
         /// </summary>
         [DataMember(Name = "zrsTlFlg")]
         public bool ZrsTlFlg { get; set; }
 
         /// <summary>
         /// 営業所コード
         /// </summary>
         [DataMember(Name = "eigyosyoCode")]
         public string EigyosyoCode { get; set; }
 
         /// <summary>
         /// レンタカーURL
         /// </summary>
         [DataMember(Name = "rntCarUrl")]
         public string RntCarUrl { get; set; }
 
         /// <summary>
         /// 予約要求受付番号
         /// </summary>
         [DataMember(Name = "reqUkeNo")]
         public string ReqUkeNo { get; set; }
 
         /// <summary>
         /// QR予約フラグ
         /// </summary>
         [DataMember(Name = "qrReserveFlg")]
         public bool QrReserveFlg { get; set; }
 
 
 
         /// <summary>
         /// QR事前購入時予約記号
         /// </summary>
         [DataMember(Name = "beforeBuyingPnrRef")]
         public string BeforeBuyingPnrRef { get; set; }
 
 
         /// <summary>
         /// 往復フラグ
         /// </summary>
         [DataMember(Name = "roundTripFlg")]
         public bool RoundTripFlg { get; set; }
 
 
         /// <summary>
         /// 最初の予約記号番号
         /// </summary>
         [DataMember(Name = "fstPnrRef")]
         public string FstPnrRef { get; set; }
 
         /// <summary>
         /// 最初の受付番号
         /// </summary>
         [DataMember(Name = "fstJiukeNo")]
         public string FstJiukeNo { get; set; }
 
         /// <summary>
         /// 削除フラグ
         /// </summary>
         [DataMember(Name = "delFlg")]
         public bool? DelFlg { get; set; }
 
         /// <summary>
         /// 要約表示フラグ
         /// </summary>
         [DataMember(Name = "summaryFlg")]
         public bool? SummaryFlg { get; set; }
 
         /// <summary>
         /// QRライドキャンセルフラグ
         /// </summary>
         [DataMember(Name = "rideCancelFlg")]
         public bool? RideCancelFlg { get; set; }
 
         /// <summary>
         /// 乗車券のみ購入フラグ
         /// </summary>
         [DataMember(Name = "joshaOnlyFlg")]
         public bool? JoshaOnlyFlg { get; set; }
 
         /// <summary>
         /// 宅配便利用状況
         /// </summary>
         [DataMember(Name = "yusoStatus")]
         public string YusoStatus { get; set; }
 
         /// <summary>
         /// 早期予約利用状況
         /// </summary>
         [DataMember(Name = "sokiyoyakuStatus")]
         public string SokiyoyakuStatus { get; set; }
 
 
         /// <summary>
         /// This flag is a nullable bool, like DelFlg and HaraiFlg, so a payload without
         /// "zawarikokaiFlg" leaves it null rather than false. Callers must treat null as a
         /// separate state from false. Making it a plain bool would merge "not sent" with "false".
         /// ChuiFlg, RoundTripFlg and the other plain bool flags in this class already read false
         /// when absent. The key "zawarikokaiFlg" is what the service exchanges, so it must stay
         /// unchanged even if the property is renamed.
         /// </summary>
         [DataMember(Name = "zawarikokaiFlg")]
         public bool? ZawarikokaiFlg { get; set; }
 
 
         /// <summary>
         /// 宅配料返金可否
         /// </summary>
         [DataMember(Name = "yusoJhohenKahi")]
         public bool? YusoJhohenKahi { get; set; }
     }
 }
