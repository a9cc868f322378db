/*
 * Plain property bag with no logic; its WkShu, WakuNo and Incidental share names and types with
 * QRRyokinWaribikiDataType, and an unset Vacant reads false.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    using global::System.Collections.Generic;

    public class VacantType
    {
        public int RosenNo { get; set; }
        public string Shubetu { get; set; }
        public string KiwariKubun { get; set; }
        public string KikakuCode { get; set; }
        public string WkShu { get; set; }
        public int? WakuNo { get; set; }
        public bool Vacant { get; set; }
        public string Incidental { get; set; }
        public string ChoiceOtoKyuKbn { get; set; }
    }
}
