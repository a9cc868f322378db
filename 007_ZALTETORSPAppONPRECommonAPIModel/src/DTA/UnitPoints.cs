 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 単位ポイント
     /// </summary>
     [DataContract]
     public class UnitPoints
     {
         /// <summary>
         /// 大人
         /// </summary>
         [DataMember(Name = "adult")]
         public int Adult { get; set; }
 
         /// <summary>
         /// 小児
         /// </summary>
         [DataMember(Name = "child")]
         public int Child { get; set; }
     }
 }
