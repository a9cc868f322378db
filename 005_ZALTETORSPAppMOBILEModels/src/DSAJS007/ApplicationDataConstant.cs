namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS007;

/// <summary>
/// 基本設定画面で使用するアプリケーション定数
/// </summary>
public static class ApplicationDataConstant
{
    /// <summary>
    /// クレジットカードの表示種別詳細（DTU-CREDIT viewSbtShosai）
    /// </summary>
    public enum HYOJISBT
    {
        DEFAULT = 0,      // 通常
        KaisanArea = 1,   // 大人の休日倶楽部ミドル
        OtokyuArea = 2,   // 大人の休日倶楽部ジパング
    }

    /// <summary>
    /// ダイアログ押下結果
    /// </summary>
    public enum MESSAGE_BOX_DIALOG_RESULT
    {
        RESULT_NO = 1,    // ホーム画面に戻る
    }

    /// <summary>
    /// 基本設定画面のエラーダイアログ戻り値
    /// </summary>
    public enum DSAJS007_ERROR_RET
    {
        BASIC_SETTING_SCREEN_BOOT_NG = 7001,   // メニュー画面に戻る
    }

    /// <summary>
    /// 駅名検索画面から戻った時のエラーダイアログ戻り値（再試行）
    /// </summary>
    public enum DSAJS103_ERROR_RET
    {
        BUSINESS_INITIALIZATION_PROCESS = 7031,   // AI-006 再試行
        USER_MANAGEMENT_API_PROCESS = 7032,       // AI-114 再試行
        BASIC_SETTING_BTN_PROCESS = 7033,         // AI-115 再試行
    }

    /// <summary>
    /// 共通エラーダイアログの表示条件
    /// </summary>
    public enum DIALOG_OPEN_CONDITION
    {
        NONE_PRECHECK = 0,   // 事前チェックなし
    }
}

/// <summary>
/// Web API 通信結果コード（BusinessViewModel.BusinessErrorHandlingProcess の判定値）
/// </summary>
public static class WebApiControl
{
    public enum eRet
    {
        SUCCESS_ERRCODE = -1,         // アプリがエラーと判定
        HTTP_FORBIDDEN = -91,         // 高負荷エラー
        HTTP_GATEWAY_TIMEOUT = -92,   // 非高負荷エラー（ゲートウェイタイムアウト）
        TIMEOUT = -101,               // 通信タイムアウト
    }
}

/// <summary>
/// 共通エラーダイアログ
/// </summary>
public static class CommonError
{
    /// <summary>
    /// 押下ボタンの戻り値
    /// </summary>
    public enum eErrorDialog
    {
        Button1 = 1,
        Button2 = 2,
        Button3 = 3,
    }
}
