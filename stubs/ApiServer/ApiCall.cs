// Stand-in for the server the app talks to (see README): one API call, its DtcIfdata envelope in and out.
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ApiServer
{
    /// <summary>
    /// 業務エラー（エラー用の連携データで答える）
    /// </summary>
    public class ApiError : Exception
    {
        public APIStatusCode Status { get; }
        public string Ans { get; }
        public string AnsCode { get; }

        public ApiError(string ans, string ansCode, string details, APIStatusCode status = APIStatusCode.ErrorDataTerminal) : base(details)
        {
            Ans = ans;
            AnsCode = ansCode;
            Status = status;
        }

        /// <summary>送られたデータの誤り</summary>
        public static ApiError BadRequest(string details) => new ApiError("2", "E001", details);

        /// <summary>対象が見つからない・受け付けられない</summary>
        public static ApiError Refused(string ansCode, string details) => new ApiError("3", ansCode, details);
    }

    /// <summary>
    /// param の type（データストアのキー）と 007 の型の対応
    /// </summary>
    public static class TypeKeys
    {
        private static readonly Dictionary<string, Type> byKey = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// param が送られて来ない呼び出し（GET）に答えるキーの形：false = 型の完全名、true = Description 名（DTA-PHCOND）
        /// </summary>
        public static bool DescriptionByDefault { get; set; }

        static TypeKeys()
        {
            foreach (var type in typeof(DtcIfdata).Assembly.GetTypes())
            {
                if (type.GetCustomAttribute<DataContractAttribute>() == null)
                {
                    continue;
                }
                byKey[type.FullName] = type;
                var desc = type.GetCustomAttribute<DescriptionAttribute>();
                if (desc != null)
                {
                    byKey.TryAdd(desc.Description, type);
                }
            }
        }

        public static Type Resolve(string key) => key != null && byKey.TryGetValue(key, out var type) ? type : null;

        public static bool IsDescription(string key) => key != null && !key.Contains('.') && Resolve(key) != null;

        public static string KeyOf(Type type, bool description)
        {
            var desc = type.GetCustomAttribute<DescriptionAttribute>();
            return description && desc != null ? desc.Description : type.FullName;
        }
    }

    /// <summary>
    /// 1回の呼び出し：受け取った連携データと、返す param
    /// </summary>
    public class ApiCall
    {
        private readonly List<Param> answer = new List<Param>();

        public string ApiId { get; }
        public string Method { get; }
        public DtcIfdata Request { get; }
        public IQueryCollection Query { get; }
        /// <summary>リクエストのルートURL（URL設定の {root} に入れる）</summary>
        public string Root { get; }
        /// <summary>返す param のキーの形（リクエストに合わせる）</summary>
        public bool DescriptionKeys { get; }

        public ApiCall(string apiId, string method, DtcIfdata request, IQueryCollection query, string root)
        {
            ApiId = apiId;
            Method = method;
            Request = request;
            Query = query;
            Root = root;
            var first = request.Params?.FirstOrDefault(p => TypeKeys.Resolve(p?.Type) != null);
            DescriptionKeys = first != null ? TypeKeys.IsDescription(first.Type) : TypeKeys.DescriptionByDefault;
        }

        /// <summary>送られた T（無ければ null）</summary>
        public T Get<T>() where T : class
        {
            var param = Request.Params?.LastOrDefault(p => p != null && TypeKeys.Resolve(p.Type) == typeof(T));
            if (param?.Data == null)
            {
                return null;
            }
            try
            {
                return param.Data is JToken token ? token.ToObject<T>() : JToken.FromObject(param.Data).ToObject<T>();
            }
            catch (Exception ex)
            {
                throw ApiError.BadRequest(TypeKeys.KeyOf(typeof(T), true) + " を読めません: " + ex.Message);
            }
        }

        /// <summary>送られた T（無ければエラー）</summary>
        public T Need<T>() where T : class
        {
            return Get<T>() ?? throw ApiError.BadRequest(TypeKeys.KeyOf(typeof(T), true) + " がありません");
        }

        /// <summary>返す param を加える（同じ型は置き換え）</summary>
        public void Put(object data)
        {
            string key = TypeKeys.KeyOf(data.GetType(), DescriptionKeys);
            answer.RemoveAll(p => p.Type == key);
            answer.Add(new Param { Type = key, Data = data });
        }

        public Param[] Answer => answer.ToArray();
    }
}
