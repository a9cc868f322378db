/*
 * Result codes for launches from another app: zero means no error and each failure kind has its
 * own negative value, with matching log messages.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.ExternalLinkage.ExternalApp
{
    public class CooperateAppConstants
    {
        //-- 起動時のエラーコード
        public const int ERROR_NONE        = 0;
        public const int ERROR_APPID       = -1;
        public const int ERROR_PARAMETER   = -2;

        //--- for Logging
        public const string ERROR_MESSAGE_APPLICATION = "Invalid calling package";
        public const string ERROR_MESSAGE_PARAMETER   = "Invalid parameter";
    }
 }
