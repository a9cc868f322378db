/*
 * Builds message IDs by joining the screen ID, the error sequence and an optional answer part with
 * hyphens, and splits such IDs back with a regular expression to get lookup keys. For screen S1,
 * sequence 01 and answer 2ABC, Generate gives S1-01-2ABC. From that ID, GenerateKey gives 2ABC and
 * GenerateScreenIdKey gives S1-2ABC.
 */
using System.Text.RegularExpressions;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Common.Message
{
    /// <summary>
    /// 画面に表示するメッセージID（エラーコード）の生成
    /// 形式：画面ID-エラー連番[-応答区分＋CUPID＋MOID＋応答コード]
    /// </summary>
    public static class MessageIdGenerator
    {
        private const char SEPARATOR = '-';

        /// <summary>
        /// メッセージIDを生成する
        /// </summary>
        public static string Generate(DtaScrStt aDtaScrStt, DtcIfdata aDtcIfdata, string aScreenId)
        {
            // A null screen ID or sequence becomes empty, so the ID still has its first hyphen.
            string messageId = (aScreenId ?? string.Empty) + SEPARATOR + (aDtaScrStt?.ErrCodeRenban ?? string.Empty);
            string answer = GetAnswerPart(aDtcIfdata);
            if (!string.IsNullOrEmpty(answer))
            {
                messageId += SEPARATOR + answer;
            }
            return messageId;
        }

        /// <summary>
        /// メッセージIDからコメントコード検索キー（画面によらない応答部分）を生成する
        /// </summary>
        public static string GenerateKey(string aMessageId)
        {
            // Without an answer part only two groups succeed, so both key methods return an empty
            // string. An ID with no hyphen matches nothing and gives an empty array.
            string[] parts = Split(aMessageId);
            return parts.Length > 2 ? parts[2] : string.Empty;
        }

        /// <summary>
        /// メッセージIDから画面ID付きのコメントコード検索キーを生成する
        /// </summary>
        public static string GenerateScreenIdKey(string aMessageId)
        {
            string[] parts = Split(aMessageId);
            return parts.Length > 2 ? parts[0] + SEPARATOR + parts[2] : string.Empty;
        }

        private static string GetAnswerPart(DtcIfdata aDtcIfdata)
        {
            if (aDtcIfdata == null || string.IsNullOrEmpty(aDtcIfdata.Ans))
            {
                return string.Empty;
            }
            // The answer part is built only when Ans is non-empty; a null Cupid, Moid or AnsCode
            // adds nothing.
            return aDtcIfdata.Ans + aDtcIfdata.Cupid + aDtcIfdata.Moid + aDtcIfdata.AnsCode;
        }

        private static string[] Split(string aMessageId)
        {
            // 子画面の画面ID（DSAJS611-001 など）は区切りを含むため、子画面番号（3桁）までを画面IDとする
            Match match = Regex.Match(aMessageId ?? string.Empty, @"^([^-]*(?:-\d{3})?)-([^-]*)(?:-(.*))?$");
            // Only groups that matched are kept, in group order, so the array has a third entry
            // only when an answer part follows the sequence.
            return match.Groups.Values.Skip(1).Where(g => g.Success).Select(g => g.Value).ToArray();
        }
    }
}
