using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS302
{
    /// <summary>
    /// 列車情報を表現するエンティティクラス
    /// </summary>
    public class TrainTicketEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// 列車名称
        /// </summary>
        public string TrainName { get; set; }

        /// <summary>
        /// 列車種別名称
        /// </summary>
        public string TrainTypeName { get; set; }

        /// <summary>
        /// 切符区分
        /// </summary>
        public string KippuKbn { get; set; }

        /// <summary>
        /// 切符名称
        /// </summary>
        public string KippuName { get; set; }

        /// <summary>
        /// 列車号
        /// </summary>
        public int TrainNo { get; set; }

        /// <summary>
        /// 列車発駅名
        /// </summary>
        public string DepartEkiName { get; set; }

        /// <summary>
        /// 列車着駅名
        /// </summary>
        public string ArrivalEkiName { get; set; }

        /// <summary>
        /// 発車日時
        /// </summary>
        public DateTime DeraptDateTime { get; set; }

        /// <summary>
        /// 到着日時
        /// </summary>
        public DateTime ArrivalDateTime { get; set; }

        /// <summary>
        /// 表示画像種別
        /// </summary>
        public IDiInformationLinkPageViewModel.TicketImageType TicketImageType { get; set; }

        /// <summary>
        /// 設備アイコン
        /// </summary>
        public IDiInformationLinkPageViewModel.FacilityIconType FacilityIconType { get; set; }

        /// <summary>
        /// 座席リスト
        /// </summary>
        public ObservableCollection<SeatEntity> SeatList { get; set; }

        /// <summary>
        /// 座席選択欄のビューを保持（1画面に1つ）
        /// </summary>
        public ContentView SeatView { get; set; }

        /// <summary>
        /// 往復列車番号
        /// </summary>
        public int OfukuTrainNo { get; set; }

        /// <summary>
        /// 列車名称カナ
        /// </summary>
        public string TrainNameKana { get; set; }

        /// <summary>
        /// 上下区分
        /// </summary>
        public string JogeKbn { get; set; }

        /// <summary>
        /// None of the auto-properties in this class raise this event. Values assigned after
        /// binding show only when the item is bound again.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling member's name. A property calling it with no
        /// argument reports itself.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null-conditional call skips raising the event when nothing has subscribed, so a
            // bare entity can be used outside binding.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
