 /*
  * Carries one discount entry as a serializable data contract of six string properties, with no
  * logic. None of the properties has an initializer, so any of them not set stays null.
  */
 using System.Runtime.Serialization;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// Only members marked with DataMember are serialized, each under its Name value, so renaming
     /// a property keeps the wire format but editing a Name breaks compatibility.
     /// </summary>
     [DataContract]
     public class WaribikiInfoArray
     {
         /// <summary>
         /// 割引種別
         /// </summary>
         [DataMember(Name = "wbSbt")]
         public string WbSbt { get; set; }
 
         /// <summary>
         /// 割引固定区分
         /// </summary>
         [DataMember(Name = "koteiKbn")]
         public string KoteiKbn { get; set; }
 
 
         /// <summary>
         /// 割引コード
         /// </summary>
         [DataMember(Name = "waribikiCode")]
         public string WaribikiCode { get; set; }
 
         /// <summary>
         /// 企画コード
         /// </summary>
         [DataMember(Name = "kikakuCode")]
         public string KikakuCode { get; set; }
 
         /// <summary>
         /// 企画コード区分
         /// </summary>
         [DataMember(Name = "kikakuCodeSbt")]
         public string KikakuCodeSbt { get; set; }
 
         /// <summary>
         /// 引継ぎ設備種別
         /// </summary>
         [DataMember(Name = "hikitsugiSetsubiSbt")]
         public string HikitsugiSetsubiSbt { get; set; }
     }
 }
