/*
 * Train identity nested in RPRsltHcTrain; TrainNo is an int here, while RSRsltTrain keeps the same
 * key as a string.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRsltTrain
    {
        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = default!;

        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }
    }
}
