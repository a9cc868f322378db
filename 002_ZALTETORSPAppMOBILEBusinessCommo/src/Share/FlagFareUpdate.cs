/*
 * Fare update flag stored as 0 for False and 1 for True.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 運賃更新フラグ
    /// </summary>
    public enum FlagFareUpdate
    {
        False = 0,
        True = 1
    }
}
