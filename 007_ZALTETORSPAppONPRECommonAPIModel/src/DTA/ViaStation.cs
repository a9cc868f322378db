 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 経由駅情報
     /// </summary>
     [DataContract]
     public class ViaStation
     {
         /// <summary>
         /// 経由順番号
         /// </summary>
         [DataMember(Name = "keiyuNo")]
         public int KeiyuNo { get; set; } = 0 ;
 
         /// <summary>
         /// 経由駅名称コード
         /// </summary>
         [DataMember(Name = "keiyuNamaeCd")]
         public string KeiyuNamaeCd { get; set; }
 
         /// <summary>
         /// 経由駅
         /// </summary>
         [DataMember(Name = "station")]
         public string Station { get; set; }
     }
 }
