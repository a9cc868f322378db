/*
 * Deep copy helpers that round-trip a value through Newtonsoft.Json: serialize with type name
 * handling, then deserialize into the runtime type. The object-typed overload checks the type and
 * forwards to the generic one.
 */
using Newtonsoft.Json;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// オブジェクト拡張
    /// </summary>
    public static class ObjectExtends
    {
        /// <summary>
        /// シリアライズを経由したディープコピー
        /// </summary>
        public static T DeepCopy<T>(this T aObject)
        {
            // Null input returns default(T) without serializing.
            if (aObject == null)
            {
                return default;
            }
            // TypeNameHandling.Auto writes $type where the runtime type differs from the declared
            // one, so derived instances come back as the same derived type. Replace makes
            // collections created in constructors be replaced rather than appended to, which
            // avoids duplicated items.
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto, ObjectCreationHandling = ObjectCreationHandling.Replace };
            string json = JsonConvert.SerializeObject(aObject, typeof(T), settings);
            // Deserializing into aObject.GetType() rather than T keeps the runtime type, so a
            // derived object passed as its base type T is rebuilt as the derived class.
            return (T)JsonConvert.DeserializeObject(json, aObject.GetType(), settings);
        }

        /// <summary>
        /// 型を指定したディープコピー（object として渡された値）
        /// </summary>
        public static T DeepCopy<T>(object aObject)
        {
            // A value that is null or not a T gives default(T) instead of an invalid cast
            // exception.
            return aObject is T value ? DeepCopy(value) : default;
        }
    }
}
