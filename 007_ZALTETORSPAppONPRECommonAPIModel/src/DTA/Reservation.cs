using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>予約情報</summary>
    [DataContract]
    public class Reservation
    {
        /// <summary>切符区分</summary>
        [DataMember(Name = "kippuKbn")]
        public int KippuKbn { get; set; }

        /// <summary>予約No.</summary>
        [DataMember(Name = "yoyakuNo")]
        public string YoyakuNo { get; set; }

        /// <summary>予約番号</summary>
        [DataMember(Name = "pnrRef")]
        public string PnrRef { get; set; }

        /// <summary>予約順位</summary>
        [DataMember(Name = "yoyakujyunNo")]
        public int? YoyakujyunNo { get; set; }

        /// <summary>受付番号（乗車日２ヶ月前）</summary>
        [DataMember(Name = "jiukeNo")]
        public string JiukeNo { get; set; }

        /// <summary>受付番号（乗車日１ヶ月前）</summary>
        [DataMember(Name = "yaukeNo")]
        public string YaukeNo { get; set; }

        /// <summary>注意表示フラグ</summary>
        [DataMember(Name = "chuiFlg")]
        public bool ChuiFlg { get; set; }

        /// <summary>[N]人数情報</summary>
        [DataMember(Name = "numOfPassengers")]
        public NumOfPassengers NumOfPassengers { get; set; }

        /// <summary>積駅略称</summary>
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; }

        /// <summary>卸駅略称</summary>
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; }

        /// <summary>乗車日</summary>
        [DataMember(Name = "dateOfUse")]
        public string DateOfUse { get; set; } = string.Empty;

        /// <summary>発車時刻</summary>
        [DataMember(Name = "timeOfUse")]
        public string TimeOfUse { get; set; } = string.Empty;

        /// <summary>着車時刻</summary>
        [DataMember(Name = "timeOfArrival")]
        public string TimeOfArrival { get; set; } = string.Empty;
       
        /// <summary>当日予約受付時刻</summary>
        [DataMember(Name = "dateTimeOfUse")]
        public string DateTimeOfUse{ get; set; }
       
        /// <summary>当日予約卸時刻</summary>
        [DataMember(Name = "dateTimeOfArrival")]
        public string DateTimeOfArrival{ get; set; }
        
        /// <summary>乗車時間</summary>
        [DataMember(Name = "timeRequired")]
        public int? TimeRequired { get; set; }

        /// <summary>乗換回数</summary>
        [DataMember(Name = "changeCnt")]
        public int? ChangeCnt { get; set; }

        /// <summary>EK停止数</summary>
        [DataMember(Name = "ekTei")]
        public int? EkTei { get; set; }

        /// <summary>支払金額(合計)</summary>
        [DataMember(Name = "shiharaiKin")]
        public int ShiharaiKin { get; set; }

        /// <summary>利用ポイント(合計)</summary>
        [DataMember(Name = "riyoPoint")]
        public int RiyoPoint { get; set; }

        /// <summary>獲得ポイント(合計)</summary>
        [DataMember(Name = "getyPoint")]
        public int GetyPoint { get; set; }

        /// <summary>決済フラグ</summary>
        [DataMember(Name = "kessaiFlg")]
        public bool? KessaiFlg { get; set; }

        /// <summary>お支払い日時(期限日時)</summary>
        [DataMember(Name = "paymentDeadline")]
        public string PaymentDeadline { get; set; }

        /// <summary>支払方法</summary>
        [DataMember(Name = "shiharaiHouhou")]
        public string ShiharaiHouhou { get; set; }

        /// <summary>Idi登録ﾕｰｻﾞ端末区分</summary>
        [DataMember(Name = "idiTorokuJtKbn")]
        public string IdiTorokuJtKbn { get; set; }

        /// <summary>QR発券有無</summary>
        [DataMember(Name = "hakkenQrFlg")]
        public bool HakkenQrFlg { get; set; }

        /// <summary>無手数料調査用ﾌﾗｸﾞ</summary>
        [DataMember(Name = "mutesuryuFlg")]
        public bool MutesuryuFlg { get; set; }

        /// <summary>領収書発行状態</summary>
        [DataMember(Name = "ryoFlg")]
        public bool RyoFlg { get; set; }

        /// <summary>明細書発行状態</summary>
        [DataMember(Name = "meisaiFlg")]
        public bool MeisaiFlg { get; set; }

        /// <summary>受付日時</summary>
        [DataMember(Name = "ukeJt")]
        public string UkeJt { get; set; }

        /// <summary>特記事項文言</summary>
        [DataMember(Name = "tokkiMei")]
        public string TokkiMei { get; set; }

        /// <summary>有効期間</summary>
        [DataMember(Name = "yukoKikan")]
        public int YukoKikan { get; set; }

        /// <summary>しのみフラグ</summary>
        [DataMember(Name = "shinomiFlg")]
        public bool? ShinomiFlg { get; set; }

        /// <summary>副業ETlFLG</summary>
        [DataMember(Name = "sksEtlFlg")]
        public bool SksEtlFlg { get; set; }

        /// <summary>中止ETLフラグ</summary>
        [DataMember(Name = "zrsTlFlg")]
        public bool ZrsTlFlg { get; set; }

        /// <summary>営業所コード</summary>
        [DataMember(Name = "eigyosyoCode")]
        public string EigyosyoCode { get; set; }

        /// <summary>レンタカーURL</summary>
        [DataMember(Name = "rntCarUrl")]
        public string RntCarUrl { get; set; }

        /// <summary>依頼受付番号</summary>
        [DataMember(Name = "reqUkeNo")]
        public string ReqUkeNo { get; set; }

        /// <summary>QR指定乗車券予約フラグ</summary>
        [DataMember(Name = "qrReserveFlg")]
        public bool QrReserveFlg { get; set; }

        /// <summary>購入前 PnrRef</summary>
        [DataMember(Name = "beforeBuyingPnrRef")]
        public string BeforeBuyingPnrRef { get; set; }

        /// <summary>往復互換区分</summary>
        [DataMember(Name = "roundTripFlg")]
        public bool RoundTripFlg { get; set; }

        /// <summary>往路精算番号</summary>
        [DataMember(Name = "fstPnrRef")]
        public string FstPnrRef { get; set; }

        /// <summary>往路受付番号</summary>
        [DataMember(Name = "fstJiukeNo")]
        public string FstJiukeNo { get; set; }

        /// <summary>削除フラグ</summary>
        [DataMember(Name = "delFlg")]
        public bool? DelFlg { get; set; }

        /// <summary>輸送ｽﾃｰﾀｽ</summary>
        [DataMember(Name = "yusoStatus")]
        public string YusoStatus { get; set; }

        /// <summary>速払予約ｽﾃｰﾀｽ</summary>
        [DataMember(Name = "sokiyoyakuStatus")]
        public string SokiyoyakuStatus { get; set; }

        /// <summary>座歯転フラグ</summary>
        [DataMember(Name = "zawarikokaiFlg")]
        public bool? ZawarikokaiFlg { get; set; }

        /// <summary>輸送情報変更額フラグ</summary>
        [DataMember(Name = "yusoJhohenKahi")]
        public bool? YusoJhohenKahi { get; set; }
    }
}
