/*
 * Whether the boarding was changed: None is 0, Yes is 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 乗車変更の有無
    /// </summary>
    public enum BoardingChange
    {
        None = 0,
        Yes = 1
    }
}
