/*
 * Holds one seat's car, block, row, order and ticket status, plus the IC card options offered for
 * it. Only SelectedICCardItemValue raises PropertyChanged, and it also raises it for
 * SelectValueText. The other properties are plain auto-properties with no notification.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS301;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS302
{
    /// <summary>
    /// 座席情報を表現するエンティティクラス
    /// </summary>
    public class SeatEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// 号車番号
        /// </summary>
        public int GoshaNo { get; set; }

        /// <summary>
        /// 番
        /// </summary>
        public int BlockNo { get; set; }

        /// <summary>
        /// 列
        /// </summary>
        public string Retsu { get; set; }

        /// <summary>
        /// 順
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// チケットステータス
        /// </summary>
        public IDiInformationLinkPageViewModel.TicketStatus TicketStatus { get; set; }

        /// <summary>
        /// 選択したICカードの表現
        /// </summary>
        public ObservableCollection<ICCardComboItemEntity> ICCardList { get; set; }

        /// <summary>
        /// 選択したICカードイテム
        /// </summary>        
        public ICCardComboItemEntity SelectedICCardItemValue
        {
            get => _selectedICCardItemValue;
            set
            {
                // Reassigning the item that is already selected raises nothing.
                if (_selectedICCardItemValue != value)
                {
                    _selectedICCardItemValue = value;
                    OnPropertyChanged();
                    // SelectValueText is computed from the selected item and has no setter, so it
                    // must be announced here. Choosing an item raises two events: first
                    // SelectedICCardItemValue, then SelectValueText.
                    OnPropertyChanged(nameof(SelectValueText)); // 連動して更新
                }
            }
        }

        // Pickerの表示文字列(ICカードイテムに格納された表示文字列)
        public string SelectValueText => SelectedICCardItemValue?.DisplayText;

        /// <summary>
        /// 選択したICカードの表現に対する入力可否フラグ
        /// true: 入力可 / false: 入力不可
        /// </summary>
        public bool IsEnabledICCardList { get; set; } = true;


        /// <summary>
        /// Backing field for SelectedICCardItemValue; null means no card is chosen, and
        /// SelectValueText is then null too.
        /// </summary>
        private ICCardComboItemEntity _selectedICCardItemValue;

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
