/*
 * One block of seats for RPRsltHcTrain.Seats: a BlockNo plus six string slots, ZasekiA through
 * ZasekiF, each under its own key.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRsltSeat
    {
        [DataMember(Name = "blockNo")]
        public int BlockNo { get; set; }

        /// <summary>
        /// The default! initializers leave each Zaseki slot null until set; the ! only silences the
        /// nullable warning.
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
