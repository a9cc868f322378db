/*
 * Implements IOidcControler with constant results. Every token getter and GetLoginUserNumber
 * return an empty string, and the expiry is today's date. Cancellation reports true, refresh-token
 * validity reports false, and each login, refresh and async logout completes with false. Only the
 * synchronous OidcLogout does any work: it logs its name and then runs ResetAuthState, which
 * writes start and end lines to the console log. ErrorReason starts empty and no member of the
 * class assigns it.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;

namespace ZALTETOR.SPApp.MOBILE.Common.Oidc.Controler
{
    public class OidcProtoControler : IOidcControler
    {
        public string ErrorReason { get; set; } = string.Empty;
        public OidcProtoControler()
        {
        }
        /// <summary>
        /// アクセストークン
        /// </summary>
        /// <returns></returns>
        public string AccessTokenn()
        {
            return string.Empty;
        }
        /// <summary>
        ///  アクセストークンの期限 
        /// </summary>
        /// <returns></returns>
        public DateTime AccessTokenExpirationTimen()
        {
            // DateTime.Today is midnight at the start of the current local date, so the reported
            // expiry is never later than the present moment.
            return DateTime.Today;
        }
        /// <summary>
        /// リフレッシュトークン
        /// </summary>
        /// <returns></returns>
        public string RefreshToken()
        {
            return string.Empty;
        }
        /// <summary>
        ///  Idトークン
        /// </summary>
        /// <returns></returns>
        public string IdToken()
        {
            return string.Empty;
        }
        /// <summary>
        ///  OIDC認証でキャンセルを実行されたかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsOidcCancel()
        {
            // Returns true unconditionally, so any caller that branches on cancellation always
            // takes the cancelled branch.
            return true;
        }
        /// <summary>
        /// リフレッシュトークンが有効かどうかを確認する
        /// </summary>
        /// <returns></returns>
        public bool OidcRefreshTokenIsEnable(string aAuthority, string? aPolicyAuthority = null)
        {
            // Both arguments are ignored, and the answer is false for any authority or policy
            // authority.
            return false;
        }
        /// <summary>
        /// ログイン用（暗黙の付与）
        /// </summary>
        public Task<bool> OidcLoginAsync(string aAuthority, string? aPolicyAuthority = null)
        {
            return Task.FromResult(false);
        }
        /// <summary>
        /// ログイン用
        /// </summary>
        public Task<bool> OidcPkecLoginAsync(string aAuthority, string? aPolicyAuthority = null)
        {
            return Task.FromResult(false);
        }



        /// <summary>
        /// リフレッシュ用
        /// </summary>
        /// <returns></returns>
        public Task<bool> OidcRefreshLoginAsync(string aAuthority, string? aPolicyAuthority = null)
        {
            // Both OidcRefreshLoginAsync overloads differ only in their second parameter. Each
            // ignores its arguments and hands back an already completed task holding false.
            return Task.FromResult(false);
        }
        /// <summary>
        /// リフレッシュ用
        /// </summary>
        /// <returns></returns>
        public Task<bool> OidcRefreshLoginAsync(string aAuthority, DtsIwtkns dtsIwtkns)
        {
            return Task.FromResult(false);
        }
        /// <summary>
        /// ログアウト
        /// </summary>
        public Task<bool> OidcLogoutAsync()
        {
            return Task.FromResult(false);
        }
        /// <summary>
        /// ログアウト
        /// </summary>
        public void OidcLogout()
        {
            ConsoleLog.WriteLine("OidcLogout");
            ResetAuthState();
        }
        /// <summary>
        /// 認証情報クリア
        /// </summary>
        private void ResetAuthState()
        {
            // Nothing runs between the two log calls, so a reset shows up in the log only as a
            // start line directly followed by an end line.
            ConsoleLog.WriteLine("OIDC: ResetAuthState start");

            ConsoleLog.WriteLine("OIDC: ResetAuthState end");

        }
        /// <summary>
        /// ユーザー番号を取得する
        /// </summary>
        /// <returns></returns>
        public string GetLoginUserNumber()
        {
            return string.Empty;
        }
    }
}
