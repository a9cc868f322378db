/*
 * Parses a small ini format into a map from section name to a key-to-value map. Read walks the
 * lines once and tracks the current section dictionary. An empty-named section is always present
 * and takes any keys that appear before the first header.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting
{
    /// <summary>
    /// アプリに同梱する設定ファイル（ini形式：[セクション]、キー=値、#で始まる行はコメント）の読込
    /// </summary>
    internal static class SettingFile
    {
        /// <summary>
        /// アプリの配置フォルダにある設定ファイルのパス
        /// </summary>
        public static string GetDefaultPath(string aFileName)
        {
            return Path.Combine(AppContext.BaseDirectory, aFileName);
        }

        /// <summary>
        /// セクションごとのキーと値を読み込む（ファイルが無い場合は空）
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> Read(string aPath)
        {
            var sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            var current = new Dictionary<string, string>();
            sections[string.Empty] = current;
            if (!File.Exists(aPath))
            {
                return sections;
            }
            foreach (string rawLine in File.ReadAllLines(aPath))
            {
                string line = rawLine.Trim();
                // Lines starting with ';' are treated as comments too, not only those starting
                // with '#'.
                if (line.Length == 0 || line.StartsWith('#') || line.StartsWith(';'))
                {
                    continue;
                }
                if (line.StartsWith('[') && line.EndsWith(']'))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    // Section names ignore case, and a header seen again reopens the existing
                    // section, so its keys merge; "[]" reopens the empty-named section.
                    if (!sections.TryGetValue(name, out current))
                    {
                        current = new Dictionary<string, string>();
                        sections[name] = current;
                    }
                    continue;
                }
                int index = line.IndexOf('=');
                // index > 0 skips lines with no '=' and lines with an empty key. The value is
                // split at the first '=', so "a = b=c" gives key a and value b=c. A later
                // duplicate key overwrites the earlier one.
                if (index > 0)
                {
                    current[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }
            }
            return sections;
        }
    }
}
