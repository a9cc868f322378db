/*
 * Backs the same-day reservation cancellation completion screen (screen ID DSAJS173-010), which
 * has no page entity and only one action. InitializeAsync just reports completion to the parent
 * view model and continues with the base initialization. The back-to-home button forwards to the
 * parent's OnBackToHomeProcessing. parenVm must be a QRReservationCompletePageViewModel, since
 * otherwise the as-cast yields null and the call throws.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CancelReceptionView
{
    /// <summary>
    /// 本日分予約のキャンセル受付完了ビューモデル
    /// </summary>
    public class CancelReceptionViewModel : BusinessViewModel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        public CancelReceptionViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // 画面IDの初期化
            ViewModelScreenId = "DSAJS173-010";

            // ボタン押下判定
            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));
        }

        #region オーバーライドメソッド
        /// <summary>
        /// InitializeAsync
        /// </summary>
        /// <param name="navigationData">引数(ナビゲーションパラメータ Dictionary あるいは ナビゲーション引数 object); </param>
        public override Task InitializeAsync(object navigationData)
        {
            // With no screen data to build, this parent call is the only step before base
            // initialization. The other completion screens make the same call after filling their
            // entity.
            parenVm.InitializeCommunicationCompleted(false, false);

            return base.InitializeAsync(navigationData);
        }
        #endregion 

        #region ボタン動作処理
        /// <summary>
        /// トップホームへ戻るボタン押下時処理
        /// </summary>
        /// <remarks>
        /// 「DSA_JS173_010　本日分予約のキャンセル受付完了」画面のトップホームへ戻るボタン押下時に行う処理
        /// 詳細については本日分予約のキャンセル受付完了の画面処理（トップホーム戻る押下時）を参照
        /// </remarks>
        public async Task OnBackToHomeClicked()
        {
            // This is the same parent method the other DSAJS173 completion screens use for their
            // back-to-home button.
            await (parenVm as QRReservationCompletePageViewModel).OnBackToHomeProcessing();
        }
        #endregion

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            // ビューモデルを参照している全てのインスタンスをクリアしメモリ解消
            base.Dispose();
        }
    }
}
