using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC
{
    /// <summary>
    /// 操作ログ
    /// </summary>
    [DataContract]
    public class OperationLog
    {
        /// <summary>
        /// 年月日時分秒（開始日時）
        /// </summary>
        [DataMember(Name = "startDateTime")]
        [Required]
        public string? StartDateTime { get; set; }

        /// <summary>
        /// 呼出し前画面
        /// </summary>
        [DataMember(Name = "prevScreenName")]
        [Required]
        public string? PrevScreenName { get; set; }

        /// <summary>
        /// 操作画面
        /// </summary>
        [DataMember(Name = "screenName")]
        [Required]
        public string? ScreenName { get; set; }

        /// <summary>
        /// 操作画面→呼出し後画面
        /// </summary>
        [DataMember(Name = "nextScreenName")]
        public string? NextScreenName { get; set; }

        /// <summary>
        /// 動作
        /// </summary>
        [DataMember(Name = "operationName")]
        [Required]
        public string? OperationName { get; set; }

        /// <summary>
        /// 動作結果
        /// OK or NG
        /// </summary>
        [DataMember(Name = "result")]
        public string? Result { get; set; }

        /// <summary>
        /// 入力パラメータ01
        /// </summary>
        [DataMember(Name = "param01")]
        public string? Param01 { get; set; }

        /// <summary>
        /// 入力パラメータ02
        /// </summary>
        [DataMember(Name = "param02")]
        public string? Param02 { get; set; }

        /// <summary>
        /// 入力パラメータ03
        /// </summary>
        [DataMember(Name = "param03")]
        public string? Param03 { get; set; }

        /// <summary>
        /// 入力パラメータ04
        /// </summary>
        [DataMember(Name = "param04")]
        public string? Param04 { get; set; }

        /// <summary>
        /// 入力パラメータ05
        /// </summary>
        [DataMember(Name = "param05")]
        public string? Param05 { get; set; }

        /// <summary>
        /// 入力パラメータ06
        /// </summary>
        [DataMember(Name = "param06")]
        public string? Param06 { get; set; }

        /// <summary>
        /// 入力パラメータ07
        /// </summary>
        [DataMember(Name = "param07")]
        public string? Param07 { get; set; }

        /// <summary>
        /// 入力パラメータ08
        /// </summary>
        [DataMember(Name = "param08")]
        public string? Param08 { get; set; }

        /// <summary>
        /// 入力パラメータ09
        /// </summary>
        [DataMember(Name = "param09")]
        public string? Param09 { get; set; }

        /// <summary>
        /// 入力パラメータ10
        /// </summary>
        [DataMember(Name = "param10")]
        public string? Param10 { get; set; }

        /// <summary>
        /// 入力パラメータ11
        /// </summary>
        [DataMember(Name = "param11")]
        public string? Param11 { get; set; }

        /// <summary>
        /// 入力パラメータ12
        /// </summary>
        [DataMember(Name = "param12")]
        public string? Param12 { get; set; }

        /// <summary>
        /// 入力パラメータ13
        /// </summary>
        [DataMember(Name = "param13")]
        public string? Param13 { get; set; }

        /// <summary>
        /// 入力パラメータ14
        /// </summary>
        [DataMember(Name = "param14")]
        public string? Param14 { get; set; }

        /// <summary>
        /// 入力パラメータ15
        /// </summary>
        [DataMember(Name = "param15")]
        public string? Param15 { get; set; }

        /// <summary>
        /// 入力パラメータ16
        /// </summary>
        [DataMember(Name = "param16")]
        public string? Param16 { get; set; }

        /// <summary>
        /// 入力パラメータ17
        /// </summary>
        [DataMember(Name = "param17")]
        public string? Param17 { get; set; }

        /// <summary>
        /// 入力パラメータ18
        /// </summary>
        [DataMember(Name = "param18")]
        public string? Param18 { get; set; }

        /// <summary>
        /// 入力パラメータ19
        /// </summary>
        [DataMember(Name = "param19")]
        public string? Param19 { get; set; }

        /// <summary>
        /// 入力パラメータ20
        /// </summary>
        [DataMember(Name = "param20")]
        public string? Param20 { get; set; }
    }
}
