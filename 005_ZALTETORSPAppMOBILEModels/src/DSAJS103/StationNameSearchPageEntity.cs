/*
 * Holds the bindable display state for the station name search screen: which layouts, labels, list
 * and indicator are shown, the selected route name and typed station name, the result and line
 * lists, and the label colours. All flags start false, the strings start empty and every list
 * starts as a new empty list, so a fresh instance shows nothing and no list or string is null. The
 * list element types are nested classes of StationNameSearchPageViewModel.
 */
using Microsoft.Maui.Graphics; // Color型を使用するために追加

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS103;

/// <summary>
/// 駅名検索入力画面用データエンティティクラス
/// </summary>
public class StationNameSearchPageEntity
{
    /// <summary>
    /// Each visibility flag is a separate auto-property, so showing one layout does not hide
    /// another; a caller switching views must set every affected flag itself.
    /// </summary>
    public bool StationNameSelectionLayout_IsVisible { set; get; } = false;	// 駅名入力情報レイアウト(表示/非表示)
    public bool RouteSelectionLayout_IsVisible { set; get; } = false;		// 経路選択レイアウト(表示/非表示)
    public bool NormalStopStationLayout_IsVisible { set; get; } = false;	// 普通列車停車駅レイアウト(表示/非表示)
    public bool HokkaidoLimitedLineLayout_IsVisible { set; get; } = false;	// 北海道新幹線  限特列車停車線レイアウト(表示 / 非表示)
    public bool HokkaidoLimitedStationLayout_IsVisible { set; get; } = false;	// 北海道新幹線  限特列車停車駅レイアウト(表示 / 非表示)
    public bool NoDataLabel_IsVisible { set; get; } = false;				// 該当なし表示ラベル(表示/非表示)
    public bool RecentlySearchedStationsLabel_IsVisible { set; get; } = false;// 最近検索された駅名一覧表示ラベル(表示/非表示)
    public bool StationDataListView_IsVisible { set; get; } = false;		// 駅名一覧リストビュー(表示/非表示)
    public bool MoreShowButton_IsVisible { set; get; } = false;				// 他の駅名表示ボタン(表示/非表示)
	/// <summary>
	/// IsRunning and IsVisible are independent; setting one leaves the other at its current value,
	/// false by default.
	/// </summary>
	public bool indicator_IsRunning { set; get; } = false;					//情報取得中 アニメーション表示(表示/非表示)
	public bool indicator_IsVisible { set; get; } = false;                  //情報取得中 アニメーション制御(表示/非表示)

    /// <summary>
    /// The route name starts empty rather than null, so it can be bound or compared without a null
    /// check.
    /// </summary>
    public string SelectedTrainLineName { set; get; } = string.Empty;		// 経路名称
    public string InputStationName { set; get; } = string.Empty;			// 駅名入力値
    public string NoDataLabel_Text { set; get; } = string.Empty;            // 該当なし文言

	/// <summary>
	/// The station lists hold SearchStationResultData and the line lists hold TrainLineData;
	/// assigning a new list replaces the reference rather than merging with the old contents.
	/// </summary>
	public List<StationNameSearchPageViewModel.SearchStationResultData> StationDataList { set; get; } = new List<StationNameSearchPageViewModel.SearchStationResultData>();		// 駅情報格納リスト
	public List<StationNameSearchPageViewModel.TrainLineData> TrainLineDataList { set; get; } = new List<StationNameSearchPageViewModel.TrainLineData>();				// 対象路線情報格納リスト
	public List<StationNameSearchPageViewModel.SearchStationResultData> NomalStationList { set; get; } = new List<StationNameSearchPageViewModel.SearchStationResultData>();			// 普通列車駅一覧格納リスト
	public List<StationNameSearchPageViewModel.TrainLineData> LimitedTrainList { set; get; } = new List<StationNameSearchPageViewModel.TrainLineData>();					// 限特列車路線一覧格納リスト
	public List<StationNameSearchPageViewModel.SearchStationResultData> LimitedStationList { set; get; } = new List<StationNameSearchPageViewModel.SearchStationResultData>();			// 限特列車駅一覧格納リスト

    /// <summary>
    /// The route label starts with a white background and box and gray text.
    /// </summary>
    public Color RouteSelectionLabel_BackgroundColor { set; get; } = Colors.White;  // 経路情報Labelの背景カラー
	public Color RouteSelectionLabel_TextColor { set; get; } = Colors.Gray;         // 経路情報Labelのテキストカラー
	/// <summary>
	/// The station name label starts with "#007f5a" for both its box and its text colour, and with
	/// "f2f2f2" as its background.
	/// </summary>
	public Color StationNameSearchLabel_BoxViewBGColor { set; get; } = Color.FromArgb("#007f5a");  // 駅名情報Labelの背景カラー
	public Color RouteSelectionLabel_BoxViewBGColor { set; get; } = Colors.White;  // 経路情報Labelの背景カラー
	public Color StationNameSearchLabel_BackgroundColor { set; get; } = Color.FromArgb("f2f2f2");  // 駅名情報Labelの背景カラー
	public Color StationNameSearchLabel_TextColor { set; get; } = Color.FromArgb("#007f5a");        // 駅名情報Labelのテキストカラー
}
