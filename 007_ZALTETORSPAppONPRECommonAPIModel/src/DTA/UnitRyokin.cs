 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 単位料金
     /// </summary>
     [DataContract]
     public class UnitRyokin
     {
         /// <summary>
         /// 大人単位料金
         /// </summary>
         [DataMember(Name = "adultUnitRyokin")]
         public int AdultUnitRyokin { get; set; }
 
         /// <summary>
         /// 小児単位料金
         /// </summary>
         [DataMember(Name = "childUnitRyokin")]
         public int ChildUnitRyokin { get; set; }
     }
 }
