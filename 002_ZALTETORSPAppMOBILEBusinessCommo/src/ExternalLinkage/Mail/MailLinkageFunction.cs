/*
 * Opens the platform mail composer with an empty subject and the given text as the body. If mail
 * is unsupported or composing fails, the error is logged instead of thrown.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Mail
{
    /// <summary>
    /// メール連携クラス
    /// </summary>
    public class MailLinkageFunction
    {
        /// <summary>
        /// メール連携
        /// </summary>
        /// <param name="aMsg">本文</param>
        public static async void MailLink(string aMsg)
        {
            // The method is async void, so callers get no task to await; these catch blocks keep
            // failures from escaping the method.
            try
            {
                EmailMessage message = new EmailMessage
                {
                    Subject = "",
                    Body = aMsg
                };

                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException ex)
            {
                // Raised when the device has no mail support.
                ConsoleLog.WriteLine("MailLinkageFunction. FeatureNotSupportedException:" + ex.ToString());
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("MailLinkageFunction. Exception:" + ex.ToString());
            }
        }
    }
}
