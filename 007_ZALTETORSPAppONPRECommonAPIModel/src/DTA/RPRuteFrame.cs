/*
 * A frame for RPRuteHcTrain: WkSyu and a nullable WakuNo, which stays null when absent.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRuteFrame
    {
        [DataMember(Name = "wkSyu")]
        public string WkSyu { get; set; }

        [DataMember(Name = "wakuNo")]
        public int? WakuNo { get; set; }
    }
}
