 using System.Runtime.Serialization;
 using ZALTETOR.SPApp.ONPRE.Common.Const;
 using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
 using System.ComponentModel.DataAnnotations;
 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
 {
     /// <summary>
     /// 列車情報
     /// </summary>
     [DataContract]
     public class TRListSection
     {
         /// <summary>
         /// 路線番号
         /// </summary>
         [DataMember(Name = "rosenNo")]
         public int? RosenNo { get; set; }
 
         /// <summary>
         /// 列車番号
         /// </summary>
         [DataMember(Name = "trainNo")]
         public int TrainNo { get; set; }
 
         /// <summary>
         /// 発車日時
         /// </summary>
         [Required]
         [DataMember(Name = "dateTimeOfUse")]
         public string DateTimeOfUse { get; set; } = string.Empty ;
 
         /// <summary>
         /// 到着日時
         /// </summary>
         [Required]
         [DataMember(Name = "dateTimeOfArrival")]
         public string DateTimeOfArrival { get; set; } = string.Empty ;
 
         /// <summary>
         /// 乗車駅コード
         /// </summary>
         [Required]
         [DataMember(Name = "jEkiCd")]
         public string JEkiCd { get; set; } = string.Empty ;
 
         /// <summary>
         /// 降車駅コード
         /// </summary>
         [Required]
         [DataMember(Name = "kEkiCd")]
         public string KEkiCd { get; set; } = string.Empty ;
 
         /// <summary>
         /// 上下
         /// </summary>
         [Required]
         [DataMember(Name = "joge")]
         public string Joge { get; set; } = string.Empty ;
 
         /// <summary>
         /// 列車名
         /// </summary>
         [Required]
         [DataMember(Name = "trainName")]
         public string TrainName { get; set; } = string.Empty ;
 
         /// <summary>
         /// 半車指示
         /// </summary>
         [DataMember(Name = "hanzaUmu")]
         public string HanzaUmu { get; set; }
 
         /// <summary>
         /// ローザ指示
         /// </summary>
         [DataMember(Name = "rozaUmu")]
         public string RozaUmu { get; set; }
 
         /// <summary>
         /// 自由席指示
         /// </summary>
         [DataMember(Name = "jiyu")]
         public string Jiyu { get; set; }
 
         /// <summary>
         /// グリーン車指示
         /// </summary>
         [DataMember(Name = "gumu")]
         public string Gumu { get; set; }
 
         /// <summary>
         /// 特殊仕様
         /// </summary>
         [DataMember(Name = "knskstbsbt")]
         public string Knskstbsbt { get; set; }
 
         /// <summary>
         /// 予約枠種別
         /// </summary>
         [DataMember(Name = "yoyakuWakuShu")]
         public string YoyakuWakuShu { get; set; }
 
         /// <summary>
         /// 予約枠番号
         /// </summary>
         [DataMember(Name = "yoyakuWakuNo")]
         public int? YoyakuWakuNo { get; set; }
 
         /// <summary>
         /// 引継ぎ号車指定有無区分
         /// </summary>
         [DataMember(Name = "hikitsugiHgkSiteiUmu")]
         public string HikitsugiHgkSiteiUmu { get; set; }
     }
 }
