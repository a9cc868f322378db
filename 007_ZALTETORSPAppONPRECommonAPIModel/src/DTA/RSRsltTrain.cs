/*
 * Train identity nested in RSRsltHcTrain, with TrainName and TrainNo Required. TrainNo is a string
 * here, unlike the int in RPRsltTrain and RPRuteTrain.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltTrain
    {
        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        [Required]
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = string.Empty;

        [Required]
        [DataMember(Name = "trainNo")]
        public string TrainNo { get; set; } = string.Empty;
    }
}
