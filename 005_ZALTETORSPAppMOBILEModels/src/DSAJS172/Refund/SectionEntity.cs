/*
 * A refund section that adds to the shared section data its seats, visibility flags for the change
 * button and the detail area, and an expandable list of discount details.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Refund
{
    public class SectionEntity: BaseSectionEntity
    {
        public ObservableCollection<SeatNumberEntity> SeatList { get; set; }

        public bool IsVisibleButtonChange { get; set; }

        public bool IsVisibleDetailArea { get; set; }

        private bool _isExpandDetailArea;
        public bool IsExpandDetailArea {
            get
            {
                return _isExpandDetailArea;
            }
            set
            {
                _isExpandDetailArea = value;
                // Only this property raises a change notice here. The other properties are plain
                // auto-properties, so changes to them after binding are not reported by this
                // class.
                OnPropertyChanged(nameof(IsExpandDetailArea));
            } 
        }
        public string DetailTitle { get; set; }

        public ObservableCollection<DiscountDetailEntity> DetailList { get; set; }

        public ICommand ExpandDetailPointAreaCommand { get; set; }
    }
}
