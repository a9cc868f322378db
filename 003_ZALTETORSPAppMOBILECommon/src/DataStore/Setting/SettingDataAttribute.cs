/*
 * Declares a memberless marker attribute that is visible only within this assembly.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting
{
    /// <summary>
    ///  アプリ設定情報を定義するクラス
    /// </summary>
    internal class SettingDataAttribute : System.Attribute
    {
        public SettingDataAttribute()
        {
        }
    }
}
