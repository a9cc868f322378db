/*
 * Loads the bundled comment file once, at construction, and answers two lookups from it: a message
 * key maps to a comment code, and a comment code maps to display text. A caller goes from key to
 * code with GetCommentCodeStore, then from code to text with GetCommentStore. Each step returns an
 * empty string when nothing matches.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting
{
    /// <summary>
    /// 画面に表示するコメント（アプリ同梱の CommentSetting.ini）
    /// [Comment] コメントコード=文言、[MessageKey] メッセージIDキー=コメントコード
    /// </summary>
    public class CommentSetting
    {
        /// <summary>同梱の設定ファイル名</summary>
        public const string SETTING_FILE_NAME = "CommentSetting.ini";

        private const string SECTION_COMMENT = "Comment";

        private const string SECTION_MESSAGE_KEY = "MessageKey";

        private readonly Dictionary<string, string> _comments;

        private readonly Dictionary<string, string> _commentCodes;

        public CommentSetting() : this(SettingFile.GetDefaultPath(SETTING_FILE_NAME))
        {
        }

        public CommentSetting(string aSettingFilePath)
        {
            var sections = SettingFile.Read(aSettingFilePath);
            // A missing section, or a missing file, leaves an empty dictionary, so lookups return
            // empty strings rather than failing.
            _comments = sections.TryGetValue(SECTION_COMMENT, out var comments) ? comments : new Dictionary<string, string>();
            _commentCodes = sections.TryGetValue(SECTION_MESSAGE_KEY, out var codes) ? codes : new Dictionary<string, string>();
        }

        /// <summary>
        /// コメントコードの文言を取得する（未定義のコードは空文字：呼出し元は空文字で代わりの文言を選ぶ）
        /// </summary>
        public string GetCommentStore(string aCommentCode)
        {
            if (string.IsNullOrEmpty(aCommentCode))
            {
                return string.Empty;
            }
            // The two characters backslash and n in a stored value become a line break, so A\nB in
            // the file shows as two lines.
            return _comments.TryGetValue(aCommentCode, out string text) ? text.Replace("\\n", "\n") : string.Empty;
        }

        /// <summary>
        /// メッセージIDキーに対応するコメントコードを取得する（無い場合は空文字）
        /// </summary>
        public string GetCommentCodeStore(string aMessageKey)
        {
            return !string.IsNullOrEmpty(aMessageKey) && _commentCodes.TryGetValue(aMessageKey, out string code) ? code : string.Empty;
        }
    }
}
