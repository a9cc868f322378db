/*
 * Holds one row of a refund amount or refund fee breakdown: a label, its visibility flag, a unit
 * value and a people count, as plain settable properties.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Refund
{
    public class RefundDetailedEntity
    {
        #region Properties

        /// <summary>
        /// 持込区分テキスト
        /// </summary>
        public string JininKbnText {  get; set; }

        /// <summary>
        /// 持込区分Visibleフラグ
        /// </summary>
        public bool IsJininKbnVisible {  get; set; }

        public int Unit { get; set; }

        /// <summary>
        /// 人数
        /// </summary>
        public int PeopleCount { get; set; }

        #endregion

    }
}
