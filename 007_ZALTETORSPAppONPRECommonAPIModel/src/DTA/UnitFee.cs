 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 単位手数料
     /// </summary>
     [DataContract]
     public class UnitFee
     {
         /// <summary>
         /// 大人手数料
         /// </summary>
         [DataMember(Name = "tesuAdult")]
         public int? TesuAdult { get; set; }
 
         /// <summary>
         /// 小児手数料
         /// </summary>
         [DataMember(Name = "tesuChild")]
         public int? TesuChild { get; set; }
     }
 }
