using System.Collections.ObjectModel;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.AdvanceReception
{
    /// <summary>
    /// 区間エンティティ
    /// </summary>
    public class SectionEntity : BaseSectionEntity
    {
        /// <summary>
        /// Only the expanded state notifies; IsVisibleDetailArea, DetailTitle and the lists must be
        /// filled before binding.
        /// </summary>
        private bool _isExpandDetailArea;
        /// <summary>
        /// 座席リスト
        /// </summary>
        public ObservableCollection<SeatConditionsEntity> SeatList { get; set; }

        /// <summary>
        /// Is Visible For Price Detail Area
        /// </summary>
        public bool IsVisibleDetailArea { get; set; }

        /// <summary>
        /// Is Expanded For Price Detail Area
        /// </summary>
        public bool IsExpandDetailArea
        {
            get => _isExpandDetailArea;
            set
            {
                _isExpandDetailArea = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Detail Title
        /// </summary>
        public string DetailTitle { get; set; }

        /// <summary>
        /// Detail List
        /// </summary>
        public ObservableCollection<DiscountDetailEntity> DetailList { get; set; }
        /// <summary>
        /// Expand Detail Point Area Command
        /// </summary>
        public ICommand ExpandDetailPointAreaCommand { get; set; }
    }
}
