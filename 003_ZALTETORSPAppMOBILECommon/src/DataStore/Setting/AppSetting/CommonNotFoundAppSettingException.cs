namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting
{

    /// <summary>
    /// アプリ設定情報が存在しない場合にスローする予外クラス
    /// </summary>
    public class CommonNotFoundAppSettingException : System.Exception
    {
    }
}
