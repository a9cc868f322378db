/*
 * Visible is 0 and Invisible is 1; the Japanese names are aliases of these two.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 普通回数券表示可/不可
    /// </summary>
    public enum FutsuKaisokuVisibleInvisible
    {
        Visible = 0,
        Invisible = 1,
        // 呼び出し側の別名（同じコード）
        表示 = Visible,
        非表示 = Invisible,
    }
}
