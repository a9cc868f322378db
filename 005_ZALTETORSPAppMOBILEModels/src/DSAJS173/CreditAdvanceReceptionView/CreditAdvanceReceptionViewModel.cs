/*
 * Backs the ticket credit receipt completion screen (screen ID DSAJS173-008) as a child of the
 * QRReservationCompletePageViewModel in parenVm. InitializeAsync builds a page entity from the
 * parent's reservation number format and the advance reservation number. It adds a ticket frame
 * made from one reservation picked from the DtaNadtil data in localDataStore: the outbound one
 * with request number 1. The OK, back-to-home and how-to-ride handlers only forward to the parent.
 * A parenVm of any other type makes the as-cast null, and the calls throw.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Linq;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CreditAdvanceReceptionView
{
    /// <summary>
    /// 乗車券充当受領完了ビューモデル
    /// </summary>
    public class CreditAdvanceReceptionViewModel : BusinessViewModel
    {
        #region プロパティ
        #region 乗車券充当受領完了画面
        private CreditAdvanceReceptionPageEntity _creditAdvanceReceptionPageEntity = new CreditAdvanceReceptionPageEntity();
        public CreditAdvanceReceptionPageEntity CreditAdvanceReceptionPageEntity
        {
            get => _creditAdvanceReceptionPageEntity;
            set
            {
                _creditAdvanceReceptionPageEntity = value;
                OnPropertyChanged(nameof(CreditAdvanceReceptionPageEntity));
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        public CreditAdvanceReceptionViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // 画面IDの初期化
            ViewModelScreenId = "DSAJS173-008";

            // ボタン押下判定
            AddCommandFunctionTableBtn("BtnConfirm", ExecButtonFunction(OnConfirmClicked));
            AddCommandFunctionTableBtn("BtnBackToHome", ExecButtonFunction(OnBackToHomeClicked));
            // Registered without the ExecButtonFunction wrapper that the two buttons above use.
            AddCommandFunctionTableBtn("LinkHowToRide", OnHowToRideClicked);
        }

        #region オーバーライドメソッド
        /// <summary>
        /// InitializeAsync
        /// </summary>
        /// <param name="navigationData">引数(ナビゲーションパラメータ Dictionary あるいは ナビゲーション引数 object); </param>
        public override Task InitializeAsync(object navigationData)
        {
            // 乗車券充当受領完了画面
            var creditAdvanceReceptionPageEntity = new CreditAdvanceReceptionPageEntity();
            // Filled before assignment because TextReservationNumber does not notify. Publishing
            // the finished entity gives the view one change event with all values set.
            CreateCreditAdvanceReceptionView(creditAdvanceReceptionPageEntity);
            CreditAdvanceReceptionPageEntity = creditAdvanceReceptionPageEntity;

            parenVm.InitializeCommunicationCompleted(false, false);

            return base.InitializeAsync(navigationData);
        }
        #endregion 

        #region ボタン動作処理
        /// <summary>
        /// OKボタン押下時処理
        /// </summary>
        /// <remarks>
        /// 「DSA_JS173_008　乗車券充当受領完了」画面のOKボタン押下時に行う処理
        /// 詳細については乗車券充当受領完了の画面処理（OKボタン押下時）を参照
        /// </remarks>
        public async Task OnConfirmClicked()
        {
            // This is the same parent confirm method that the advance reception and limited
            // express screens call.
            await (parenVm as QRReservationCompletePageViewModel).OnConfirmProcessing();
        }

        /// <summary>
        /// トップホームへ戻るボタン押下時処理
        /// </summary>
        /// <remarks>
        /// 「DSA_JS173_008　乗車券充当受領完了」画面のトップホームへ戻るボタン押下時に行う処理
        /// 詳細については乗車券充当受領完了の画面処理（トップホーム戻る押下時）を参照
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
            // After disposal the field is null, so the CreditAdvanceReceptionPageEntity property
            // returns null.
            ClearProperty(_creditAdvanceReceptionPageEntity);
            _creditAdvanceReceptionPageEntity = null;
            // ビューモデルを参照している全てのインスタンスをクリアしメモリ解消
            base.Dispose();
        }
        /// <summary>
        /// 乗車券充当受領完了画面項目のビューを切り替え
        /// </summary>
        /// <param name="entity">乗車券充当受領完了画面の画面エンティティー（参照渡し）</param>
        /// <remarks>
        /// 引数は、乗車券充当受領完了画面の画面エンティティーをセットする
        /// 引数はnullにしない
        /// </remarks>
        private void CreateCreditAdvanceReceptionView(CreditAdvanceReceptionPageEntity entity)
        {
            // 画面エンティティーの予約番号表示用テキストに予約番号をフォーマット変換してセットする
            entity.TextReservationNumber = string.Format((parenVm as QRReservationCompletePageViewModel).GetReservationNumberFormat(), (parenVm as QRReservationCompletePageViewModel).GetTextReservationNumberFromReservedInAdvanceNumber());

            // 指定席券発行エリアを取得・セット
            entity.TicketArea =　(parenVm as QRReservationCompletePageViewModel).GetTicketFrameEntityFromDtaNadtil(GetNADtilReservationOuroAndKiboNo());
        }

        /// <summary>
        /// 往路かつ希望番号1の指定席の予約情報を取得する
        /// </summary>
        /// <returns>該当する予約情報（予約がない場合はnull）</returns>
        private NADtilReservation GetNADtilReservationOuroAndKiboNo()
        {
            // Reads the reservation data already saved in the local data store. The result is
            // dereferenced at once, so the store is expected to hold a DtaNadtil.
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var reservations = dtaNadtil.Reservations;
            // With no reservation list there is nothing to pick, and null goes on to
            // GetTicketFrameEntityFromDtaNadtil.
            if (reservations == null)
            {
                return null;
            }
            // Both conditions must hold: OfukuKbn "1" and KiboNo equal to 1. For example,
            // reservations ("2",1), ("1",2), ("1",1) yield the third. If none match,
            // FirstOrDefault returns null.
            var reservation = reservations.FirstOrDefault(x => x.OfukuKbn == "1" && x.KiboNo == 1);
            return reservation;
        }
    }
}
