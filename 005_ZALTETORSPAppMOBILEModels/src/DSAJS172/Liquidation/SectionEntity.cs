/*
 * Describes one section of a route, with its seats and a discount detail area that can expand.
 * Only the expanded state notifies bindings when it changes.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Liquidation
{
    public class SectionEntity : BaseSectionEntity
    {
        private bool _isExpandDetailArea;
        public ObservableCollection<SeatNumberEntity> SeatList { get; set; }
        /// <summary>
        /// Visibility, title, lists and command are plain properties, so changing them after
        /// binding raises no notice.
        /// </summary>
        public bool IsVisibleDetailArea { get; set; }
        public bool IsExpandDetailArea
        {
            get { return _isExpandDetailArea; }
            set
            {
                _isExpandDetailArea = value;
                OnPropertyChanged(nameof(IsExpandDetailArea));
            }
        }
        public string DetailTitle { get; set; }
        public ObservableCollection<DiscountDetailEntity> DetailList { get; set; }
        /// <summary>
        /// Assigned from outside; nothing here invokes it or toggles IsExpandDetailArea.
        /// </summary>
        public ICommand ExpandDetailPointAreaCommand { get; set; }
    }
}
