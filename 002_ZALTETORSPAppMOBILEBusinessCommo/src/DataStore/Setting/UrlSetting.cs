/*
 * Keeps the URL settings of an AI-001 response as whole UrlSettingDto objects keyed by Name,
 * locked on the dictionary. Registering replaces the set. A lookup for an unknown or null name
 * returns null instead of throwing.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting
{
    /// <summary>
    /// URL設定（共通情報取得 AI-001 の応答 DtcMdparam.UrlSettings）
    /// </summary>
    public class UrlSetting
    {
        private readonly Dictionary<string, UrlSettingDto> _urlSettings = new Dictionary<string, UrlSettingDto>();

        /// <summary>
        /// URL設定を登録し直す
        /// </summary>
        public void RegisterUrlSettingsStore(DtcMdparam aDtcMdparam)
        {
            // A null response or list keeps what was registered before.
            if (aDtcMdparam?.UrlSettings == null)
            {
                return;
            }
            lock (_urlSettings)
            {
                _urlSettings.Clear();
                // Entries that are null or have an empty Name are skipped, and a repeated Name
                // keeps its last item. The Clear above removes names absent from the new response.
                foreach (var item in aDtcMdparam.UrlSettings.Where(x => !string.IsNullOrEmpty(x?.Name)))
                {
                    _urlSettings[item.Name] = item;
                }
            }
        }

        /// <summary>
        /// 名前のURL設定を取得する（無い場合は null）
        /// </summary>
        public UrlSettingDto GetUrlSettingData(string aName)
        {
            lock (_urlSettings)
            {
                return aName != null && _urlSettings.TryGetValue(aName, out var value) ? value : null;
            }
        }

        public void DumpUrlSettings()
        {
            lock (_urlSettings)
            {
                foreach (var item in _urlSettings.Values)
                {
                    ConsoleLog.WriteLine("UrlSetting [" + item.Name + "] = [" + item.Url + "] [" + item.Paramter + "]");
                }
            }
        }
    }
}
