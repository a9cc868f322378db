/*
 * Holds the name-to-value app settings from an AI-001 response in one dictionary, locked on itself
 * so that registration and reads from different threads don't interleave. RegisterAppSettingStore
 * replaces the whole set. GetAppSettingData throws for any name not yet registered.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting
{
    /// <summary>
    /// アプリ設定（共通情報取得 AI-001 の応答 DtcMdparam.AppSettings）
    /// </summary>
    public class AppSettings
    {
        private readonly Dictionary<string, string> _appSettings = new Dictionary<string, string>();

        /// <summary>
        /// アプリ設定を登録し直す
        /// </summary>
        public void RegisterAppSettingStore(DtcMdparam aDtcMdparam)
        {
            // A null response or a null settings list returns early and keeps the values
            // registered before.
            if (aDtcMdparam?.AppSettings == null)
            {
                return;
            }
            lock (_appSettings)
            {
                // Clearing first drops names that the new response no longer carries.
                _appSettings.Clear();
                // Entries that are null or have an empty Name are skipped; a repeated Name keeps
                // its last value.
                foreach (var item in aDtcMdparam.AppSettings.Where(x => !string.IsNullOrEmpty(x?.Name)))
                {
                    _appSettings[item.Name] = item.Value;
                }
            }
        }

        /// <summary>
        /// アプリ設定値を取得する
        /// </summary>
        /// <exception cref="CommonNotFoundAppSettingException">設定が存在しない場合</exception>
        public string GetAppSettingData(string aKey)
        {
            lock (_appSettings)
            {
                // A null key is reported as not found instead of reaching TryGetValue. Key
                // matching is case-sensitive.
                if (aKey == null || !_appSettings.TryGetValue(aKey, out string value))
                {
                    ConsoleLog.WriteLine("AppSetting not found [" + aKey + "]");
                    throw new CommonNotFoundAppSettingException();
                }
                return value;
            }
        }

        public void DumpAppSettings()
        {
            lock (_appSettings)
            {
                foreach (var item in _appSettings)
                {
                    ConsoleLog.WriteLine("AppSetting [" + item.Key + "] = [" + item.Value + "]");
                }
            }
        }
    }
}
