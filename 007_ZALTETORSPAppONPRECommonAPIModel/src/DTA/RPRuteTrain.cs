/*
 * Train identity nested in RPRuteHcTrain: a Required TrainName, an int TrainNo and three optional
 * strings.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRuteTrain
    {
        [Required]
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = string.Empty;

        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        /// <summary>
        /// TrainNo is an int here but a string in RSRsltTrain, so copying between the two needs a
        /// conversion.
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }
        
        [DataMember(Name = "trainSbtName")]
        public string TrainSbtName { get; set; }

        [DataMember(Name = "ltrainName")]
        public string LtrainName { get; set; }
    }
}
