/*
 * Base class for business screen models that adds three pre-checks and the routing of
 * communication errors. Each check reads stores from localDataStore, logs with ModelBaseScreenId,
 * asks the BusinessViewModel to show a common error dialog, and returns true so the caller can
 * stop. Communication errors go to a registered callback when there is one, otherwise to the view
 * model's error dialog. Dispose clears both callbacks.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;

/// <summary>
/// 業務画面モデルの基底：サービス時間・緊急閉塞・画面状態の確認と、通信エラーの振り分け
/// </summary>
public class BusinessModel : ModelBase
{
    /// <summary>
    /// 画面ID（ログ・エラーID用）
    /// </summary>
    public string ModelBaseScreenId { get; set; }

    /// <summary>
    /// 通信エラー時にダイアログの代わりに呼ぶ処理
    /// </summary>
    private Action _apiErrorCallBack;

    /// <summary>
    /// お知らせ既読（AI-601/AI-604）の通信エラー時に呼ぶ処理
    /// </summary>
    private Action _apiErrorCallBackAI601Or604;

    /// <summary>
    /// The screen ID starts as ModelId. The model registers itself only with a BusinessViewModel,
    /// and the dialogs below likewise appear only when _viewmodel is one, since each call goes
    /// through as and ?..
    /// </summary>
    protected BusinessModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
    {
        ModelBaseScreenId = ModelId;
        (aVm as BusinessViewModel)?.SetBizModelInstance(this);
    }

    /// <summary>
    /// 定期メンテナンス（サービス時間外）か確認し、該当すれば共通エラーを表示する
    /// </summary>
    /// <returns>true：サービス時間外</returns>
    protected bool CheckClosingTime()
    {
        // Uses the server date from the DtaSVDate store, not the device clock. A null or empty
        // result means the service is open.
        string err = Functions.CheckClosingTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, localDataStore.GetDataStore<AppSettings>());
        if (string.IsNullOrEmpty(err))
        {
            return false;
        }
        ConsoleLog.WriteLine("CheckClosingTime [" + ModelBaseScreenId + "] " + err);
        (_viewmodel as BusinessViewModel)?.CommonErrorDialogDisplay(BusinessViewModel.COMMON_ERROR_CLOSING_TEST);
        return true;
    }

    /// <summary>
    /// 緊急閉塞時間帯か確認し、該当すれば共通エラーを表示する
    /// </summary>
    /// <returns>true：緊急閉塞中</returns>
    protected bool CheckEmergencyWebsiteDown()
    {
        if (!Functions.CheckEmergencyClosing(localDataStore.GetDataStore<DtaSVDate>().SvDate, localDataStore.GetDataStore<AppSettings>()))
        {
            return false;
        }
        ConsoleLog.WriteLine("CheckEmergencyWebsiteDown [" + ModelBaseScreenId + "]");
        (_viewmodel as BusinessViewModel)?.CommonErrorDialogDisplay(BusinessViewModel.COMMON_ERROR_WEB_SITE_SPECIAL_STOP_VERIFICATION);
        return true;
    }

    /// <summary>
    /// 画面状態（DTA-SCRSTT）の整合性を確認し、不整合なら共通エラーを表示する
    /// </summary>
    /// <returns>true：不整合</returns>
    public bool CheckDtaScrsttConsistency()
    {
        string operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
        // All three conditions must hold: non-empty, parsed to a defined eOperationMode, and ASCII
        // digits only. A value such as "1 " with a trailing space fails.
        if (!string.IsNullOrEmpty(operationMode) && Enum.IsDefined(typeof(eOperationMode), operationMode.GetEnumType<eOperationMode>())
            && operationMode.All(char.IsAsciiDigit))
        {
            return false;
        }
        ConsoleLog.WriteLine("CheckDtaScrsttConsistency [" + ModelBaseScreenId + "] OperationMode[" + operationMode + "]");
        (_viewmodel as BusinessViewModel)?.CommonErrorDialogDisplay(BusinessViewModel.COMMON_ERROR_LOCAL_DB_INTEGRITY_VERIFICATION);
        return true;
    }

    /// <summary>
    /// 通信エラー処理：登録されたエラー処理があればそれを呼び、無ければ画面のエラーダイアログを表示する
    /// </summary>
    protected override void BusinessErrorHandling(int aErrorCode, string aApiCode, string aHttpStatosCd)
    {
        // For AI-601 and AI-604 their own callback wins. If it is unset they fall through, so
        // AI-604 with only the general callback set runs the general callback.
        if ((aApiCode == "AI-601" || aApiCode == "AI-604") && _apiErrorCallBackAI601Or604 != null)
        {
            _apiErrorCallBackAI601Or604();
            return;
        }
        if (_apiErrorCallBack != null)
        {
            // A callback receives none of the error details, and no dialog is shown.
            _apiErrorCallBack();
            return;
        }
        (_viewmodel as BusinessViewModel)?.WebApiErrorDialogDisplay(aErrorCode, aApiCode, aHttpStatosCd);
    }

    public void SetApiErrorCallBackFunc(Action aFunction)
    {
        _apiErrorCallBack = aFunction;
    }

    public void SetApiErrorCallBackAI601Or604Func(Action aFunction)
    {
        _apiErrorCallBackAI601Or604 = aFunction;
    }

    /// <summary>
    /// Each setter holds a single callback and replaces the previous one; this clears both slots.
    /// </summary>
    public void SetApiErrorCallBackFuncClear()
    {
        _apiErrorCallBack = null;
        _apiErrorCallBackAI601Or604 = null;
    }

    public override void Dispose()
    {
        // Callbacks are dropped before base disposal, so the model no longer holds references to
        // them.
        SetApiErrorCallBackFuncClear();
        base.Dispose();
    }
}
