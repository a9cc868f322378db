/*
 * Binds the two texts of the processing-station candidate screen: the entrance or exit wording and
 * the candidate station name. Each setter raises PropertyChanged with the caller's property name.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-001 処理駅候補確認画面のエンティティクラス
    /// </summary>
    public class QRConfirmStationSuggestionPageEntity : BaseEntity
    {
        private string _entranceExitText;
        private string _stationNameText;

        /// <summary>
        /// 入場・出場の文言
        /// </summary>
        public string EntranceExitText
        {
            get => _entranceExitText;
            set { _entranceExitText = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 処理駅候補の駅名
        /// </summary>
        public string StationNameText
        {
            get => _stationNameText;
            set { _stationNameText = value; OnPropertyChanged(); }
        }
    }
}
