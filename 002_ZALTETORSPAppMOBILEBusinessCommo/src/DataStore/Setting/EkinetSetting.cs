/*
 * Reads the bundled connection settings file and merges every section into one flat map whose keys
 * ignore case. Callers look up a key without naming its section.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting
{
    /// <summary>
    /// 接続先設定（アプリ同梱の EkinetSetting.ini）
    /// LoginURL：接続先のルートURL、Timeout：通信タイムアウト（秒）、APIキー：APIごとのパス
    /// </summary>
    public class EkinetSetting
    {
        /// <summary>同梱の設定ファイル名</summary>
        public const string SETTING_FILE_NAME = "EkinetSetting.ini";

        private readonly Dictionary<string, string> _settings;

        /// <summary>
        /// アプリの配置フォルダの設定ファイルを読み込む
        /// </summary>
        public EkinetSetting() : this(SettingFile.GetDefaultPath(SETTING_FILE_NAME))
        {
        }

        /// <summary>
        /// 指定の設定ファイルを読み込む
        /// </summary>
        public EkinetSetting(string aSettingFilePath)
        {
            _settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Keys from all sections, including lines before any header, share one namespace. A
            // key found in more than one place keeps the value met last.
            foreach (var section in SettingFile.Read(aSettingFilePath).Values)
            {
                foreach (var item in section)
                {
                    _settings[item.Key] = item.Value;
                }
            }
            ConsoleLog.WriteLine("EkinetSetting [" + aSettingFilePath + "] " + _settings.Count + " keys");
        }

        /// <summary>
        /// キーの設定値を取得する（無い場合は空文字）
        /// </summary>
        public string GetApiKeyAndValue(string aKey)
        {
            // A null or unknown key yields an empty string. Stored values come trimmed from
            // SettingFile and are never null.
            return aKey != null && _settings.TryGetValue(aKey, out string value) ? value : string.Empty;
        }
    }
}
