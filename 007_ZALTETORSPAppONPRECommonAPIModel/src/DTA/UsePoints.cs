 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 利用ポイント
     /// </summary>
     [DataContract]
     public class UsePoints
     {
         /// <summary>
         /// 固定利用ポイント
         /// </summary>
         [DataMember(Name = "koteRiyoPoint")]
         public int KoteRiyoPoint { get; set; }
 
         /// <summary>
         /// 固定払手数ポイント
         /// </summary>
         [DataMember(Name = "koteiHaraiTesuPoint")]
         public int KoteiHaraiTesuPoint { get; set; }
     }
 }
