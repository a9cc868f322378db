/*
 * Seat block in RSRsltHcTrain.Seats with the same keys as RPRsltSeat, blockNo and zasekiA through
 * zasekiF, so one payload fits both types.
 */
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA

{
    [DataContract]
    public class RSRsltSeat
    {
        [DataMember(Name = "blockNo")]
        public int BlockNo { get; set; }

        /// <summary>
        /// The six Zaseki strings start null through default!, so check each before use.
        /// </summary>
        [DataMember(Name = "zasekiA")]
        public string ZasekiA { get; set; } = default!;

        [DataMember(Name = "zasekiB")]
        public string ZasekiB { get; set; } = default!;

        [DataMember(Name = "zasekiC")]
        public string ZasekiC { get; set; } = default!;

        [DataMember(Name = "zasekiD")]
        public string ZasekiD { get; set; } = default!;

        [DataMember(Name = "zasekiE")]
        public string ZasekiE { get; set; } = default!;

        [DataMember(Name = "zasekiF")]
        public string ZasekiF { get; set; } = default!;
    }


}
