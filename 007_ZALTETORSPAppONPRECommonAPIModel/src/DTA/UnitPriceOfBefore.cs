 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 単位前取り運賃
     /// </summary>
     [DataContract]
     public class UnitPriceOfBefore
 
     {
         /// <summary>
         /// 大人前取り運賃
         /// </summary>
         [DataMember(Name = "befAdultTnk")]
         public int BefAdultTnk { get; set; }
 
         /// <summary>
         /// 小児前取り運賃
         /// </summary>
         [DataMember(Name = "befChildTnk")]
         public int BefChildTnk { get; set; }
     }
 }
