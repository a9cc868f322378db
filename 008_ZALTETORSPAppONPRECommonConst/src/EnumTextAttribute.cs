/*
 * Attaches a text to each enum member and reads it back by reflection.
 */
using System;
using System.Reflection;

namespace ZALTETOR.SPApp.ONPRE.Common.Const
{
    /// <summary>
    /// Enum フィールド説明文化
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumTextAttribute : Attribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public EnumTextAttribute(string text)
        {
            this.Text = text;
        }

        public string Text { get; }

        /// <summary>
        /// 列挙値からchar列取得
        /// </summary>
        public static string GetText(Enum enumObj)
        {
            // Any failure returns null instead of throwing. This includes a null argument, a value
            // that is not a named member (so GetName yields null and GetField throws), and a
            // member without the attribute (the cast gives null and reading Text throws).
            try
            {
                Type enumType = enumObj.GetType();
                string name = Enum.GetName(enumType, enumObj);
                EnumTextAttribute attribute = (EnumTextAttribute)((EnumTextAttribute)enumType.GetField(name).
                                              GetCustomAttribute(typeof(EnumTextAttribute), false));

                return attribute.Text;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
