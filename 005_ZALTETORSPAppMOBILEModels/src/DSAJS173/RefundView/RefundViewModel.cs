/*
 * Shows the refund result screen and, during initialization, removes the local push reservations
 * tied to the reservation. InitializeAsync cancels those reservations through the parent view
 * model and only then reports communication completion, so the cancellation happens before the
 * base initialization. The only button, back to home, forwards to the parent.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.RefundView
{
    /// <summary>
    /// 払戻結果表示画面-ViewModelクラス
    /// </summary>
    public class RefundViewModel : BusinessViewModel
    {

        /// <summary>
        /// 本画面に伴うDBプッシュ通知を削除処理
        /// </summary>
        private void RefundLocalPush()
        {
            // rLInfo is used without a null check. Only ReservationInfo is null-conditional, so a
            // missing ReservationInfo passes a null pnrRef to CancelLocalPushReserve.
            var rLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            var pnrRef = rLInfo.ReservationInfo?.PnrReference;
            // 復路の日時変更された時の「自動改札機ボード」「乗車駅接近の通知を送る」のディープ通知を削除する。
            ((QRReservationCompletePageViewModel) parenVm).CancelLocalPushReserve( pnrRef );
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="navigationService">画面遷移サービス。</param>
        public RefundViewModel(INavigationService navigationService) : base(navigationService)
        {
            //画面IDを格納
            ViewModelScreenId = "DSAJS173-011";

            // Only the back button is registered, so no other button key on this screen has a
            // handler.
            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));   // 戻るボタン押下
        }

        /// <inheritdoc/>
        public override Task InitializeAsync(object navigationData)
        {
            //本画面に伴うDBプッシュ通知を削除処理
            RefundLocalPush();
            //通信後処理完了
            parenVm.InitializeCommunicationCompleted(false ,false);

            // Completion is reported before the base initialization task is returned.
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 戻るボタン押下時の処理
        /// </summary>
        /// <returns>タスク</returns>
        public async Task OnBackToHomeClicked()
        {
            // Navigation back is handled entirely by the parent view model.
            await ((QRReservationCompletePageViewModel) parenVm).OnBackToHomeProcessing( );
        }

        /// <summary>
        /// 画面終了処理
        /// </summary>
        public override void Dispose()
        {
            // Holds no page entity of its own, so only the base disposal runs.
            base.Dispose();
        }
    }
}
