using System.ComponentModel;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201
{
    /// <summary>
    /// Only ApplicationHistoryStatus raises PropertyChanged; every other property is a plain
    /// auto-property, so a change to it after the row is bound does not reach the display unless
    /// the row is rebound or replaced.
    /// </summary>
    public class ApplicationHistoryCustomControlEntity : INotifyPropertyChanged
    {
        #region イベント定義

        /// <summary>
        /// Stays null until a binding subscribes, which is why it is invoked through a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When called with no argument, CallerMemberName fills in the calling member's name, so a
        /// property setter can call this with no argument.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The null-conditional call makes raising the event with no subscribers a no-op rather
            // than a NullReferenceException.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region プロパティ定義

        #region 該当アプリケーション情報のプロパティ

        private string _applicationHistoryStatus;
        public string ApplicationHistoryStatus
        {
            get { return _applicationHistoryStatus; }
            set
            {
                // There is no equality check, so every assignment raises the event, including one
                // that sets the same text again.
                _applicationHistoryStatus = value;
                // nameof keeps the raised name in step with the property if it is renamed; a
                // mismatched string would leave the bound label stale.
                OnPropertyChanged(nameof(ApplicationHistoryStatus));
            }
        }


        /// <summary>
        /// カスタムリストの行見出し
        /// </summary>
        public string labelMonth { get; set; }

        /// <summary>
        /// 申し込み区分
        /// </summary>
        /// <remarks>
        /// 行見出しの年月に表示する背景色判定に利用
        /// </remarks>
        public string OnerType { get; set; }

        public int ListIndex { get; set; }

        /// <summary>
        ///   出発日  
        /// </summary>
        public string DepartureDate { get; set; }

        /// <summary>
        ///   予約受付番号  
        /// </summary>
        public string ReservationReceptionNumber { get; set; }

        /// <summary>
        ///   発着   
        /// </summary>
        public string DepartureAndArrivalStationName { get; set; }

        /// <summary>
        ///   出発駅
        /// </summary>
        public string DepartureStationName { get; set; }

        /// <summary>
        ///   着駅
        /// </summary>
        public string ArrivalStationName { get; set; }

        /// <summary>
        ///   年
        /// </summary>
        public string Year { get; set; }

        /// <summary>
        ///   月
        /// </summary>
        public string Month { get; set; }

        /// <summary>
        ///   日
        /// </summary>
        public string Day { get; set; }

        /// <summary>
        ///   出発時刻()
        /// </summary>
        public string DepartureTime { get; set; }

        /// <summary>
        ///   到着時刻
        /// </summary>
        public string ArrivalTime { get; set; }

        /// <summary>
        ///   所要時間
        /// </summary>
        /// <remarks>
        ///  1)国内・スーパ海外の場合：予約時間から予約予定時間を取得
        /// 2)周遊の場合：所要時間を表示
        /// </remarks>
        public string RequiredTime { get; set; }

        /// <summary>
        ///   乗車回数
        /// </summary>
        public string NumberOfTransfers { get; set; }

        /// <summary>
        ///   人数
        /// </summary>
        public string NumberOfPeople { get; set; }

        /// <summary>
        ///   予約申込/変更・取消状態文字色   
        /// </summary>

        /// <remarks>
        ///   未決済(申込確定)の場合は「黒色」
        ///   決済済み又はキャンセルの場合は 「さくらねずみ色」
        ///   予約申込/変更・取消状態が取消の場合は 「赤色」
        /// </remarks>
        public bool ApplicationHistoryStatussColor_Red { get; set; }

        /// <summary>
        /// Black starts true and Red starts false, so the status text is black by default. The two
        /// flags are set independently; nothing here stops both being true or both false.
        /// </summary>
        public bool ApplicationHistoryStatusColor_Black { get; set; } = true;

        #endregion

        #region 該当区間情報のプロパティ

        /// <summary>
        ///   きっぷ発券状態
        /// </summary>
        public string TicketingStatus { get; set; }

        /// <summary>
        ///   きっぷ発券状態文言表示
        /// </summary>

        /// <remarks>
        ///  「申込」の場合は非表示
        /// 「取消」の場合は非表示
        /// </remarks>
        public bool TicketingStatus_IsVisible { get; set; } = true;

        /// <summary>
        ///   発券状態
        /// </summary>
        public string PaymentStatus { get; set; }

        /// <summary>
        ///   発券状態文字色
        /// </summary>
        /// <remarks>
        ///   未決済(申込確定)の場合は「黒色」
        ///     決済済み又はキャンセルの場合は 「さくらねずみ色」
        ///     予約申込/変更・取消状態が取消の場合は 「赤色」
        /// </remarks>
        public bool PaymentStatusColor_Red { get; set; }

        /// <summary>
        /// Same defaults as the status colour pair: black until a caller changes it. The Red and
        /// Black flags are independent of each other.
        /// </summary>
        public bool PaymentStatusColor_Black { get; set; } = true;

        /// <summary>
        ///   要ICカード
        /// </summary>
        public string ICCardStatus { get; set; }

        /// <summary>
        ///   要ICカード文言表示
        /// </summary>
        /// <remarks>
        ///   周遊の場合は非表示
        ///   〇未対応の場合は非表示
        /// </remarks>
        public bool ICCardStatus_IsVisible { get; set; } = true;

        /// <summary>
        /// QRコード
        /// </summary>

        /// <remarks>
        /// 申込区分、乗車券表示の内容により下記の通り表示制御を行う
        ///  ＜条件＞行見出しの申込区分ごとに下記色の設定
        /// ・予約の場合 ：＜切符列＞ ZALTETOR.SPAppColor.Color_Yoyaku＜QRコード列＞ ZALTETOR.SPAppColor.Color_Serve
        /// ・申し込みの場合：＜切符列＞ ZALTETOR.SPAppColor.Color_Moshikomi＜QRコード列＞ ZALTETOR.SPAppColor.Color_Preservation
        /// </remarks>
        public bool QRStatusIsVisible { get; set; } = true;


        /// <summary>
        ///   搬送対応アイコン判定
        /// </summary>
        public bool SoukiIconFailureIsVisible { get; set; }


        /// <summary>
        ///   搬送対応アイコン種別
        /// </summary>
        public string SoukiIconStatus { get; set; }

        /// <summary>
        ///   搬送対応アイコン文言表示
        /// </summary>
        /// <remarks>
        ///   「申込」の場合は非表示
        ///   「取消」の場合は非表示
        /// </remarks>
        public bool SoukiIconStatusIsVisible { get; set; }

        /// <summary>
        ///   遅延情報判定
        /// </summary>
        public bool DelayInformationIsVisible { get; set; }

        /// <summary>
        ///   遅延情報_アイコンと太文字の間に表示する文字
        /// </summary>
        public string DelayInformationBoldText { get; set; }

        /// <summary>
        ///   遅延情報_太文字の後ろに表示する普通の文字
        /// </summary>
        public string DelayInformationText { get; set; }

        /// <summary>
        ///   運行情報判定
        /// </summary>
        public bool SuspensionInformationIsVisible { get; set; }

        /// <summary>
        ///   運行情報_アイコンと太文字の間に表示する文字
        /// </summary>
        public string SuspensionInformationBoldText { get; set; }

        /// <summary>
        ///   運行情報_太文字の後ろに表示する普通の文字
        /// </summary>
        public string SuspensionInInformationText { get; set; }

        /// <summary>
        ///   輸送障害アイコン表示
        /// </summary>
        public bool YusoShogaiIconIsVisible { get; set; }

        /// <summary>
        ///   運送状態
        /// </summary>
        public string SectionYusoStatus { get; set; }

        /// <summary>
        ///   時刻表示
        /// </summary>
        /// <remarks>
        ///   下記文字判定により、表示制御を行う
        ///  「取消」の場合は非表示
        /// 「乗車中」の場合は非表示
        /// 「下車済」の場合は非表示
        /// </remarks>
        public bool TimeIsVisible { get; set; } = true;

        #endregion

        #endregion
    }
}
