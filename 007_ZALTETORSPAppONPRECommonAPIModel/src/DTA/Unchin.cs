 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 運賃
     /// </summary>
     [DataContract]
     public class Unchin
     {
         /// <summary>
         /// 大人運賃
         /// </summary>
         [DataMember(Name = "adultUnchin")]
         public int AdultUnchin { get; set; }
 
         /// <summary>
         /// 小児運賃
         /// </summary>
         [DataMember(Name = "childUnchin")]
         public int ChildUnchin { get; set; }
     }
 }
