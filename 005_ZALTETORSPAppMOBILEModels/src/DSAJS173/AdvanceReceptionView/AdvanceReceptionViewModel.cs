/*
 * Backs the advance reservation reception screen (screen ID DSAJS173-003) as a child of the
 * QRReservationCompletePageViewModel held in parenVm. InitializeAsync builds a new page entity by
 * asking the parent for the reservation number format, the number taken from the advance
 * reservation data and a ticket frame built from route data. It then publishes the entity through
 * the property. The OK, back-to-home and how-to-ride handlers do no work of their own and only
 * forward to the matching parent method. Every parent call uses an as-cast, so parenVm must be
 * that type or the call throws a NullReferenceException.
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

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.AdvanceReceptionView
{
    /// <summary>
    /// 予約受付ビューモデル
    /// </summary>
    public class AdvanceReceptionViewModel : BusinessViewModel
    {
        #region プロパティ
        #region 予約受付　予約受付画面
        private AdvanceReceptionPageEntity _advanceReceptionPageEntity = new AdvanceReceptionPageEntity();
        public AdvanceReceptionPageEntity AdvanceReceptionPageEntity
        {
            get => _advanceReceptionPageEntity;
            set
            {
                _advanceReceptionPageEntity = value;
                OnPropertyChanged(nameof(AdvanceReceptionPageEntity));
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 予約受付完了情報を作成
        /// </summary>
        /// <param name="entity">予約受付画面の画面エンティティー</param>
        private void CreateAdvanceReceptionView(AdvanceReceptionPageEntity entity)
        {
            // 画面エンティティーの予約番号表示用テキストに予約番号をフォーマット変換してセットする
            entity.TextReservationNumber = string.Format((parenVm as QRReservationCompletePageViewModel).GetReservationNumberFormat(), (parenVm as QRReservationCompletePageViewModel).GetTextReservationNumberFromReservedInAdvanceNumber());

            // 指定席券発行エリアを取得・セット
            entity.TicketArea =　(parenVm as QRReservationCompletePageViewModel).GetTicketFrameEntityFromDtaRSRute();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        public AdvanceReceptionViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // 画面IDの初期化
            ViewModelScreenId = "DSAJS173-003";

            // ボタン押下判定
            AddCommandFunctionTableBtn("BtnConfirm", ExecButtonFunction(OnConfirmClicked));
            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));
            // The link is registered with the handler itself, not wrapped in ExecButtonFunction as
            // the two buttons above are.
            AddCommandFunctionTableBtn("LinkHowToRide", OnHowToRideClicked);
        }

        #region オーバーライドメソッド
        /// <summary>
        /// InitializeAsync
        /// </summary>
        /// <param name="navigationData">引数(ナビゲーションパラメータ Dictionary あるいは ナビゲーション引数 object); </param>
        public override Task InitializeAsync(object navigationData)
        {
            // 予約受付画面・予約後変更受付結果画面
            var advanceReceptionPageEntity = new AdvanceReceptionPageEntity();
            // The entity is filled while still local and only then assigned, because
            // TextReservationNumber raises no change notification and setting it on an already
            // bound entity would not refresh the screen. Assigning the finished entity raises a
            // single notification for the whole page.
            CreateAdvanceReceptionView(advanceReceptionPageEntity);
            AdvanceReceptionPageEntity = advanceReceptionPageEntity;

            parenVm.InitializeCommunicationCompleted(false, false);

            return base.InitializeAsync(navigationData);
        }
        #endregion 

        #region ボタン動作処理
        /// <summary>
        /// OKボタン押下時処理
        /// </summary>
        /// <remarks>
        /// 「DSA_JS173_003　予約受付」画面のOKボタン押下時に行う処理
        /// 詳細については予約受付の画面処理（OKボタン押下時）を参照
        /// </remarks>
        public async Task OnConfirmClicked()
        {
            // The same parent method is called by the OK buttons of the credit receipt and limited
            // express completion screens.
            await (parenVm as QRReservationCompletePageViewModel).OnConfirmProcessing();
        }

        /// <summary>
        /// トップホームへ戻るボタン押下時処理
        /// </summary>
        /// <remarks>
        /// 「DSA_JS173_003　予約受付」画面のトップホームへ戻るボタン押下時に行う処理
        /// 詳細については予約受付の画面処理（トップホーム戻る押下時）を参照
        /// </remarks>
        public async Task OnBackToHomeClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnBackToHomeProcessing();
        }

        /// <summary>
        /// 乗車方法はこちらリンク押下時処理
        /// </summary>
        public async Task OnHowToRideClicked()
        {
            await (parenVm as QRReservationCompletePageViewModel).OnHowToRideProcessing();
        }
        #endregion

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            // The entity is cleared and the field nulled before base.Dispose, so after disposal
            // the AdvanceReceptionPageEntity property returns null.
            ClearProperty(_advanceReceptionPageEntity);
            _advanceReceptionPageEntity = null;
            // ビューモデルを参照している全てのインスタンスをクリアしメモリ解消
            base.Dispose();
        }
    }
}
