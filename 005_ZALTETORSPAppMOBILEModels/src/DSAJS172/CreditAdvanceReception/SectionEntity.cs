/*
 * A section row for the credit advance reception screen, holding a seat list and an expandable
 * detail area with a title, discount rows and a toggle command. Only IsExpandDetailArea raises a
 * change notification, so later changes to the other properties are not announced by this class.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CreditAdvanceReception
{
    /// <summary>
    /// 区間情報
    /// </summary>
    public class SectionEntity : BaseSectionEntity
    {
        /// <summary>
        /// 座席リスト
        /// </summary>
        public ObservableCollection<SeatConditionsEntity> SeatList { get; set; }

        public bool IsVisibleDetailArea {  get; set; }

        private bool _isExpandDetailArea;

        public bool IsExpandDetailArea
        {
            get { return _isExpandDetailArea; }

            set
            {
                _isExpandDetailArea = value;
                OnPropertyChanged("IsExpandDetailArea");
            }
        }


        public string DetailTitle { get; set; }

        public ObservableCollection<DiscountDetailEntity> DetailList { get; set; }

        public ICommand ExpandDetailPointAreaCommand { get; set; }
    }
}
