 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 予約枠一覧情報
     /// </summary>
     [DataContract]
     public class Waku
     {
         /// <summary>
         /// 予約枠種別
         /// </summary>
         [DataMember(Name = "wkShu")]
         public string WkShu { get; set; }
 
         /// <summary>
         /// 予約枠番号
         /// </summary>
         [DataMember(Name = "wakuNo")]
         public int? WakuNo { get; set; }
 
         /// <summary>
         /// 空席情報
         /// </summary>
         [DataMember(Name = "vacantSeatStat")]
         public string VacantSeatStat { get; set; }
     }
 }
