namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

/// <summary>
/// 業務共通エラー定義（1XY）：Web-API の結果コード（BusinessViewModel.BusinessErrorHandlingProcess と同じ値）
/// </summary>
public static class SP_BUSYINESS_CODE
{
    /// <summary>サービス異常（販売システムの障害）</summary>
    public const int BUSYINESS_E_JRTICKET_SERVICE_ERROR = -1;
    /// <summary>メンテナンス中（該当データなし）</summary>
    public const int BUSYINESS_E_NOT_DATA = -2;
    /// <summary>不測の事態エラー</summary>
    public const int BUSYINESS_E_BUSINESS_CAL_ERROR = -11;
    /// <summary>値範囲（未定義）エラー</summary>
    public const int BUSYINESS_E_JRTICKET_SERVICE_VALUE_ERROR = -12;
    /// <summary>サーバーエラー</summary>
    public const int BUSYINESS_E_HTTP_SERVER_ERROR = -22;
    /// <summary>WAFブロック</summary>
    public const int BUSYINESS_E_WAF = -23;
    /// <summary>高負荷</summary>
    public const int BUSYINESS_E_HIGH_LOAD = -91;
    /// <summary>繁忙緩和エラー</summary>
    public const int BUSYINESS_E_HIGH_LOAD_ERROR = -92;
    /// <summary>WEB-API Client側でタイムアウト</summary>
    public const int BUSYINESS_E_TIME_OUT = -101;
    /// <summary>マスタ同期不整合（アプリバージョン）</summary>
    public const int BUSYINESS_E_APP_VERSION_ERROR = -210;
}
