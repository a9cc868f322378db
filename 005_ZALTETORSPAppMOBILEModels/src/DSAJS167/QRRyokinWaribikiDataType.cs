/*
 * Holds one row of fare and discount data as plain settable properties with no logic, so every
 * value comes from whoever fills it; unset ints default to 0, the bool to false and strings to
 * null.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    using global::System.Collections.Generic;

    public class QRRyokinWaribikiDataType
    {
        public int Hyoujijun { get; set; }
        public int RosenNoB { get; set; }
        public int RosenNoE { get; set; }
        public bool LatchFlag { get; set; }
        public string SeSyubetu1 { get; set; }
        public string SeSyubetu2 { get; set; }
        public string SeSyubetu3 { get; set; }
        public string RyoWbSbt { get; set; }
        public string RyoKiwariKbn { get; set; }
        public string JoryoIttai { get; set; }
        public string WkShu { get; set; }
        /// <summary>
        /// Nullable, so a missing number stays null rather than reading as 0; VacantType carries a
        /// WakuNo of the same type.
        /// </summary>
        public int? WakuNo { get; set; }
        public string VacantSeatStat { get; set; }
        public int AdultRyo { get; set; }
        public int ChildRyo { get; set; }
        public int JoryoittaiAdult { get; set; }
        public int JoryoittaiChild { get; set; }

        public int UsePAdult { get; set; }
        public int UsePChild { get; set; }
        public int GetPAdult { get; set; }
        public int GetPChild { get; set; }
        public string Kiwarikbn { get; set; }
        public string OtokyuSyoKbn { get; set; }
        public string Kikakucd { get; set; }
        /// <summary>
        /// Nullable long, so an absent value stays null, distinct from 0.
        /// </summary>
        public long? Waribikiritsugaku { get; set; }
        public string Kiwaridispshortname { get; set; }
        public string Kiwaridispname { get; set; }
        public string Incidental { get; set; }
    }
}
