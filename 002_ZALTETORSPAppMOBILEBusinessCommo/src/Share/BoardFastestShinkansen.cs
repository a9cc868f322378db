/*
 * Take (1) or don't take (0) the fastest Shinkansen; the Japanese names are aliases.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 乗車する最速新幹線
    /// </summary>
    public enum BoardFastestShinkansen
    {
        DontTake = 0,
        Take = 1,
        // 呼び出し側の別名（同じコード）
        乗る = Take,
        乗らない = DontTake,
    }
}
