/*
 * Holds one reservation's round-trip kind, its list of trains and a view for changed sections.
 * Only replacing TrainTicketList raises PropertyChanged.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS301;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS302
{
    /// <summary>
    /// 予約情報を表現するエンティティクラス
    /// </summary>
    public class ReservationEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as Oro until a caller assigns another kind.
        /// </summary>
        private IDiInformationLinkPageViewModel.OfukuKubun _ofukuKbn = IDiInformationLinkPageViewModel.OfukuKubun.Oro;

        /// <summary>
        /// 往復区分
        /// </summary>
        public IDiInformationLinkPageViewModel.OfukuKubun OfukuKbn
        {
            get => _ofukuKbn;
            set
            {
                // Stores only a differing value and raises no PropertyChanged, so bindings are not
                // told of the change.
                if (_ofukuKbn != value)
                {
                    _ofukuKbn = value;
                }
            }
        }

        /// <summary>
        /// 列車情報リスト
        /// </summary>
        public ObservableCollection<TrainTicketEntity> TrainTicketList
        {
            get => _trainTicketList;
            set
            {
                // Notifies on every assignment, even of the same instance; adds and removes inside
                // the collection are reported by ObservableCollection itself, not here.
                _trainTicketList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 変更区間のビューを保持
        /// </summary>
        public ContentView SectionsView { get; set; }

        private ObservableCollection<TrainTicketEntity> _trainTicketList;

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
