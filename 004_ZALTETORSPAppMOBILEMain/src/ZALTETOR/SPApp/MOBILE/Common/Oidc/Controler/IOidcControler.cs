/*
 * Contract for the OIDC sign-in component. It exposes token and error getters, plus login, PKCE
 * login, refresh and logout operations. Each operation takes an authority and an optional policy
 * authority.
 */
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;

namespace ZALTETOR.SPApp.MOBILE.Common.Oidc.Controler
{
    /// <summary>
    /// OIDC認証制御（App._oidcControler として保持する）
    /// </summary>
    public interface IOidcControler
    {
        /// <summary>
        /// 認証失敗の理由
        /// </summary>
        string ErrorReason { get; set; }

        string AccessTokenn();

        DateTime AccessTokenExpirationTimen();

        string RefreshToken();

        string IdToken();

        bool IsOidcCancel();

        bool OidcRefreshTokenIsEnable(string aAuthority, string? aPolicyAuthority = null);

        Task<bool> OidcLoginAsync(string aAuthority, string? aPolicyAuthority = null);

        Task<bool> OidcPkecLoginAsync(string aAuthority, string? aPolicyAuthority = null);

        Task<bool> OidcRefreshLoginAsync(string aAuthority, string? aPolicyAuthority = null);

        /// <summary>
        /// This overload takes a DtsIwtkns in place of the optional policy authority.
        /// </summary>
        Task<bool> OidcRefreshLoginAsync(string aAuthority, DtsIwtkns dtsIwtkns);

        Task<bool> OidcLogoutAsync();

        void OidcLogout();

        string GetLoginUserNumber();
    }
}
