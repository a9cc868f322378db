/*
 * Holds the display state of the seat map screen for data binding. Most properties pair a private
 * backing field with a setter that stores the value and calls OnPropertyChanged, so a bound view
 * refreshes on each assignment, even when the value has not changed. GsNo, FrontFacilities and
 * RearFacilities are plain auto-properties that raise no change notification, so changing only
 * them does not refresh a bound view. Text values, including the seat count, are strings, and
 * visibility, checked and enabled states are kept as separate flags.
 */
using System.Collections.Generic;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 座席表画面の表示用データ
    /// </summary>
    public class SeatMapPageEntity : BaseEntity
    {
        /// <summary>
        /// Backing field for SeatMapEntity; replacing the whole entity through the property raises
        /// a notification, but changes inside it do not raise one here.
        /// </summary>
        private SeatMapEntity _seatMapEntity;
        private string _strRouteTrainName;
        private string _strTrainTypeName;
        private string _strTrainNumber;
        private string _strBoardingStationDirection;
        private string _strGetOffStationDirection;
        /// <summary>
        /// Kept as a string although it holds a count, so it is shown exactly as set, with no
        /// number formatting here.
        /// </summary>
        private string _strSeatCount;
        /// <summary>
        /// Text shown together with IsVisbleInvalidSeatMap when no seat can be chosen.
        /// </summary>
        private string _strInvalidSeatMap;
        private string _strNextOrDecisionButtonText;
        private string _strSwitchBackGuide;
        private string _strBoxSeatGuide;
        /// <summary>
        /// The Visble spelling runs through every public name that uses these fields, so binding
        /// paths must use it exactly as written.
        /// </summary>
        private bool _isVisbleSeatMapScrollView;
        private bool _isVisbleInvalidSeatMap;
        /// <summary>
        /// Visibility of the change car button; nothing in this class links it to the car number
        /// flag below.
        /// </summary>
        private bool _isVisbleChangeTrainNumber;
        private bool _isVisbleUpdate;
        private bool _isVisbleTrainNumber;
        private bool _isVisbleNeedAssignSeatCount;
        private bool _isVisblePreviousTrain;
        private bool _isVisbleAutoSelect;
        /// <summary>
        /// Checked state of the auto select option, kept apart from its visibility flag, so an
        /// option can stay checked while it is hidden.
        /// </summary>
        private bool _isCheckedAutoSelect;
        private bool _isVisbleUnchangeSeat;
        private bool _isCheckedUnchangeSeat;
        /// <summary>
        /// The enabled state is kept apart from both visibility and checked state, so the keep seat
        /// option can be shown but disabled.
        /// </summary>
        private bool _isEnableUnchangeSeat;
        /// <summary>
        /// The next/decision button has separate flags for its active and inactive forms. Nothing
        /// here keeps them opposite, so setting one without the other can show both forms or
        /// neither.
        /// </summary>
        private bool _isVisbleActiveNextOrDecisionButton;
        private bool _isVisbleInactiveNextOrDecisionButton;
        /// <summary>
        /// Visibility of the switchback guide; the text lives in its own field and is set apart
        /// from this flag.
        /// </summary>
        private bool _isVisbleSwitchBackGuide;
        /// <summary>
        /// Visibility of the box seat guide, paired with its text field in the same way as the
        /// switchback guide.
        /// </summary>
        private bool _isVisbleBoxSeatGuide;

        /// <summary>座席表（号車の座席データと描画ビュー）</summary>
        public SeatMapEntity SeatMapEntity { get => _seatMapEntity; set { _seatMapEntity = value; OnPropertyChanged(); } }

        /// <summary>表示中の号車番号</summary>
        public int? GsNo { get; set; }

        /// <summary>号車前方の設備画像</summary>
        public List<string> FrontFacilities { get; set; }

        /// <summary>号車後方の設備画像</summary>
        public List<string> RearFacilities { get; set; }

        /// <summary>列車名</summary>
        public string strRouteTrainName { get => _strRouteTrainName; set { _strRouteTrainName = value; OnPropertyChanged(); } }

        /// <summary>列車種別名</summary>
        public string strTrainTypeName { get => _strTrainTypeName; set { _strTrainTypeName = value; OnPropertyChanged(); } }

        /// <summary>号車表示</summary>
        public string strTrainNumber { get => _strTrainNumber; set { _strTrainNumber = value; OnPropertyChanged(); } }

        /// <summary>乗車駅方向</summary>
        public string strBoardingStationDirection { get => _strBoardingStationDirection; set { _strBoardingStationDirection = value; OnPropertyChanged(); } }

        /// <summary>降車駅方向</summary>
        public string strGetOffStationDirection { get => _strGetOffStationDirection; set { _strGetOffStationDirection = value; OnPropertyChanged(); } }

        /// <summary>指定が必要な座席数</summary>
        public string strSeatCount { get => _strSeatCount; set { _strSeatCount = value; OnPropertyChanged(); } }

        /// <summary>座席表を表示できない旨の文言</summary>
        public string strInvalidSeatMap { get => _strInvalidSeatMap; set { _strInvalidSeatMap = value; OnPropertyChanged(); } }

        /// <summary>次へ／決定ボタンの文言</summary>
        public string strNextOrDecisionButtonText { get => _strNextOrDecisionButtonText; set { _strNextOrDecisionButtonText = value; OnPropertyChanged(); } }

        /// <summary>スイッチバックの案内</summary>
        public string strSwitchBackGuide { get => _strSwitchBackGuide; set { _strSwitchBackGuide = value; OnPropertyChanged(); } }

        /// <summary>ボックス席の案内</summary>
        public string strBoxSeatGuide { get => _strBoxSeatGuide; set { _strBoxSeatGuide = value; OnPropertyChanged(); } }

        /// <summary>座席表ビュー</summary>
        public bool IsVisbleSeatMapScrollView { get => _isVisbleSeatMapScrollView; set { _isVisbleSeatMapScrollView = value; OnPropertyChanged(); } }

        /// <summary>指定可能な座席がない旨の表示</summary>
        public bool IsVisbleInvalidSeatMap { get => _isVisbleInvalidSeatMap; set { _isVisbleInvalidSeatMap = value; OnPropertyChanged(); } }

        /// <summary>号車変更ボタン</summary>
        public bool IsVisbleChangeTrainNumber { get => _isVisbleChangeTrainNumber; set { _isVisbleChangeTrainNumber = value; OnPropertyChanged(); } }

        /// <summary>更新ボタン</summary>
        public bool IsVisbleUpdate { get => _isVisbleUpdate; set { _isVisbleUpdate = value; OnPropertyChanged(); } }

        /// <summary>号車表示</summary>
        public bool IsVisbleTrainNumber { get => _isVisbleTrainNumber; set { _isVisbleTrainNumber = value; OnPropertyChanged(); } }

        /// <summary>指定が必要な座席数の表示</summary>
        public bool IsVisbleNeedAssignSeatCount { get => _isVisbleNeedAssignSeatCount; set { _isVisbleNeedAssignSeatCount = value; OnPropertyChanged(); } }

        /// <summary>前の列車ボタン</summary>
        public bool IsVisblePreviousTrain { get => _isVisblePreviousTrain; set { _isVisblePreviousTrain = value; OnPropertyChanged(); } }

        /// <summary>おまかせ指定</summary>
        public bool IsVisbleAutoSelect { get => _isVisbleAutoSelect; set { _isVisbleAutoSelect = value; OnPropertyChanged(); } }

        /// <summary>おまかせ指定の選択状態</summary>
        public bool IsCheckedAutoSelect { get => _isCheckedAutoSelect; set { _isCheckedAutoSelect = value; OnPropertyChanged(); } }

        /// <summary>座席を変更しない</summary>
        public bool IsVisbleUnchangeSeat { get => _isVisbleUnchangeSeat; set { _isVisbleUnchangeSeat = value; OnPropertyChanged(); } }

        /// <summary>座席を変更しないの選択状態</summary>
        public bool IsCheckedUnchangeSeat { get => _isCheckedUnchangeSeat; set { _isCheckedUnchangeSeat = value; OnPropertyChanged(); } }

        /// <summary>座席を変更しないの活性状態</summary>
        public bool IsEnableUnchangeSeat { get => _isEnableUnchangeSeat; set { _isEnableUnchangeSeat = value; OnPropertyChanged(); } }

        /// <summary>次へ／決定ボタン（活性）</summary>
        public bool IsVisbleActiveNextOrDecisionButton { get => _isVisbleActiveNextOrDecisionButton; set { _isVisbleActiveNextOrDecisionButton = value; OnPropertyChanged(); } }

        /// <summary>次へ／決定ボタン（非活性）</summary>
        public bool IsVisbleInactiveNextOrDecisionButton { get => _isVisbleInactiveNextOrDecisionButton; set { _isVisbleInactiveNextOrDecisionButton = value; OnPropertyChanged(); } }

        /// <summary>スイッチバックの案内表示</summary>
        public bool IsVisbleSwitchBackGuide { get => _isVisbleSwitchBackGuide; set { _isVisbleSwitchBackGuide = value; OnPropertyChanged(); } }

        /// <summary>ボックス席の案内表示</summary>
        public bool IsVisbleBoxSeatGuide { get => _isVisbleBoxSeatGuide; set { _isVisbleBoxSeatGuide = value; OnPropertyChanged(); } }
    }
}
