/*
 * Extends the base section data with a seat list, a breakdown area with its heading and items, and
 * a command for expanding that area. Only the expand flag raises change notification, and the
 * constructor sets nothing, so the lists and the command stay null until assigned.
 */
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeDatetime
{
    public class SectionEntity : BaseSectionEntity
    {
        #region プロパティ

        /// <summary>
        /// 席番リスト
        /// </summary>
        public ObservableCollection<SeatNumberEntity> SeatList { get; set; }
        /// <summary>
        /// 内訳欄の表示フラグ
        /// </summary>
        public bool IsVisibleDetailArea { get; set; }
        /// <summary>
        /// 内訳欄の展開フラグ
        /// </summary>
        private bool _isExpandDetailArea;
        public bool IsExpandDetailArea
        {
            get
            {
                return _isExpandDetailArea;
            }
            // Notifies on every assignment, even an unchanged value; the field is written first so
            // listeners reading the getter see the new state.
            set
            {
                _isExpandDetailArea = value;
                OnPropertyChanged(nameof(IsExpandDetailArea));
            }
        }
        /// <summary>
        /// ポイント内訳欄の見出し
        /// </summary>
        public string DetailTitle { get; set; }
        /// <summary>
        /// ポイント内訳リスト
        /// </summary>
        public ObservableCollection<DiscountDetailEntity> DetailList { get; set; }
        /// <summary>
        /// ポイント内訳欄の展開／展開解除ボタンを押した際に発火するコマンド
        /// </summary>
        public ICommand ExpandDetailPointAreaCommand { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SectionEntity()
        {

        }

        #endregion
    }
}
