/*
 * Holds the bindable state of the train choice list: the station pair shown above the list, the
 * list items, the chosen index and whether the Next button is enabled.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS265
{
    /// <summary>
    /// 列車変更選択一覧に関するデータを管理するクラス
    /// </summary>
    public class QrChangeTrainListPageEntity : BaseEntity
    {
        /// <summary>
        /// 出発駅名
        /// </summary>
        public string HatsuekiName { get; set; }

        /// <summary>
        /// 到着駅名
        /// </summary>
        public string ChakuekiName { get; set; }

        /// <summary>
        /// 列車一覧データ格納用
        /// </summary>
        private ObservableCollection<TrainItemEntity> _trainItemListEntScreenData { get; set; } = new();

        /// <summary>
        /// 列車一覧データ格納用
        /// </summary>
        public ObservableCollection<TrainItemEntity> TrainItemListEntScreenData
        {
            get
            {
                return _trainItemListEntScreenData;
            }

            set
            {
                _trainItemListEntScreenData = value;
                // A change is raised on every assignment, even when the same collection is
                // assigned again. Adding items to the existing collection does not pass through
                // here.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 選択状態インデックス格納用
        /// </summary>
        public int? SelectedItemIndex { get; set; }

        /// <summary>
        /// 次へボタン押下可能状態
        /// </summary>
        private bool _isEnabledNextButton { get; set; }

        /// <summary>
        /// 次へボタン押下可能状態
        /// </summary>
        public bool IsEnabledNextButton
        {
            get
            {
                return _isEnabledNextButton;
            }
            set
            {
                _isEnabledNextButton = value;
                // The view model sets this to false when it builds the list and to true once a
                // train is chosen.
                OnPropertyChanged();
            }
        }
    }
}
