using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;

/// <summary>
/// QRで表示する路線情報エリアEntity
/// </summary>
public class QRRouteInformationAreaEntity : INotifyPropertyChanged
{
    #region プロパティ
    /// <summary>
    /// フィールド
    /// </summary>
    private Discount _discounts;

    /// <summary>
    /// PropertyChanged イベント
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// リソースにデータバインドを行う場合のUIプロパティ変更通知
    /// </summary>
    /// <param name="propertyName"></param>
    protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
        // Raised only by the setters that call this method, Discounts and SectionYusoStatus. Every
        // auto-property in this class changes without notice, so a view bound to one of them shows
        // a new value only after the binding is applied again. CallerMemberName fills in the
        // property name when no argument is passed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// EquipmentProductArea3_StringにviewのButtonTextをバインド
    /// </summary>
    public string EquipmentProductArea3String { get; set; } = "予約済み";

    /// <summary>
    /// viewのBackgroundColorをバインド
    /// </summary>
    public Color PreviousDirectionsColor { get; set; } = Colors.Transparent;

    /// <summary>
    /// viewのBackgroundColorをバインド
    /// </summary>
    public Color PresentDirectionsColor { get; set; } = Colors.Transparent;
    #endregion 

    #region プロパティ QRES0190用
    /// <summary> 直通区分 </summary>
    private string _sectionYusoStatus = string.Empty;
    #endregion  

    #region コンストラクタ
    /// <summary>
    /// 路線情報エリアエンティティコンストラクタ
    /// </summary>
    /// <param name="aRosenNo">路線No</param>
    public QRRouteInformationAreaEntity(int aRosenNo)
    {
        // Only the route number is set here. The string and FacilityInfo properties stay null
        // until assigned, which is why the display texts below test with IsNullOrEmpty and the
        // *IsVisible properties test for null.
        this.RosenNo = aRosenNo;
    }
    #endregion

    #region プロパティ
    /// <summary>
    /// 路線情報エリアの選択状態（Tap用）
    /// </summary>
    public bool RosenIsSelected { get; set; }

    /// <summary>
    /// 路線No
    /// </summary>
    public int RosenNo { get; set; }

    /// <summary>
    /// 系別区分
    /// </summary>
    public string StrainSkbt { get; set; }

    /// <summary>
    /// 事業者コード
    /// </summary>
    public string JCode { get; set; }

    /// <summary>
    /// 鉄道会社コード
    /// </summary>
    public string KCode { get; set; }

    /// <summary>
    /// 利用月日
    /// </summary>
    public string DateTimeOfUse { get; set; }

    /// <summary>
    /// 到達月日
    /// </summary>
    public string DateTimeOfArrival { get; set; }

    /// <summary>
    /// 出発駅名
    /// </summary>
    public string DepartEkiName { get; set; }

    /// <summary>
    /// 到達駅名
    /// </summary>
    public string ArriveEkiName { get; set; }

    /// <summary>
    /// 列車名
    /// </summary>
    public string RosenTrainName { get; set; }

    /// <summary>
    /// 縦型設備かどうか?
    /// </summary>
    public bool IsVerticalEquipment { get; set; }

    /// <summary>
    /// 横型設備かどうか?
    /// </summary>
    public bool IsHorizontalEquipment { get { return !IsVerticalEquipment; } }

    /// <summary>
    /// ラッチフラグ
    /// </summary>
    public bool LatchFlag { get; set; }

    /// <summary>
    /// 割引エリアフラグ
    /// </summary>
    public bool DiscountAreaFlag { get; set; }

    /// <summary>
    /// 予約済みフラグ
    /// </summary>
    public bool ReservedFlag { get; set; }

    /// <summary>
    /// 設備エリアを持つ路線か（いずれかの設備を表示する）
    /// </summary>
    public bool FacilityAreaFlag => HazaFacilityIsVisible || HazaTrainDeskFacilityIsVisible || RozaFacilityIsVisible
        || RozaTrainDeskFacilityIsVisible || AzaFacilityIsVisible || FreeFacilityIsVisible;

    /// <summary>
    /// 指定企画コード
    /// </summary>
    public string ReservedKikakuCode { get; set; }

    /// <summary>
    /// 用途設備商品その１
    /// </summary>
    public bool EquipmentProductArea1 { get; set; }

    /// <summary>
    /// 用途設備商品その２
    /// </summary>
    public bool EquipmentProductArea2 { get; set; }

    /// <summary>
    /// 用途設備商品その３
    /// </summary>
    public bool EquipmentProductArea3 { get; set; }

    /// <summary>
    /// 用途設備情報エンティティ
    /// </summary>
    public EquipmentProduct EntityEquipmentProductArea3 { get; set; }

    /// <summary>
    /// 波座（発）設備情報
    /// </summary>
    public FacilityInfo HazaFacility { get; set; }

    /// <summary>
    /// 波座（発）設備情報の表示制御
    /// </summary>
    public bool HazaFacilityIsVisible { get { return HazaFacility != null; } }

    /// <summary>
    /// 波座（発）設備情報列インデックス
    /// </summary>
    public int HazaFacilityColumnIndex { get; set; }

    /// <summary>
    /// 波座（発）設備情報
    /// </summary>
    public FacilityInfo HazaTrainDeskFacility { get; set; }

    /// <summary>
    /// 波座（発）設備情報の表示制御
    /// </summary>
    public bool HazaTrainDeskFacilityIsVisible { get { return HazaTrainDeskFacility != null; } }

    /// <summary>
    /// 波座（発）設備情報列インデックス
    /// </summary>
    public int HazaTrainDeskFacilityColumnIndex { get; set; }

    /// <summary>
    /// 波座（着）設備情報
    /// </summary>
    public FacilityInfo RozaFacility { get; set; }

    /// <summary>
    /// 波座（着）設備情報の表示制御
    /// </summary>
    public bool RozaFacilityIsVisible { get { return RozaFacility != null; } }

    /// <summary>
    /// 波座（着）設備情報列インデックス
    /// </summary>
    public int RozaFacilityColumnIndex { get; set; }

    /// <summary>
    /// 波座（着）設備情報
    /// </summary>
    public FacilityInfo RozaTrainDeskFacility { get; set; }

    /// <summary>
    /// 波座（着）設備情報の表示制御
    /// </summary>
    public bool RozaTrainDeskFacilityIsVisible { get { return RozaTrainDeskFacility != null; } }

    /// <summary>
    /// 波座（着）設備情報列インデックス
    /// </summary>
    public int RozaTrainDeskFacilityColumnIndex { get; set; }

    /// <summary>
    /// 座（発）設備情報
    /// </summary>
    public FacilityInfo AzaFacility { get; set; }

    /// <summary>
    /// 座（発）設備情報の表示制御
    /// </summary>
    public bool AzaFacilityIsVisible { get { return AzaFacility != null; } }

    /// <summary>
    /// 座（発）設備情報列インデックス
    /// </summary>
    public int AzaFacilityColumnIndex { get; set; }

    /// <summary>
    /// 座（発）設備情報行インデックス
    /// </summary>
    public int AzaFacilityRowIndex { get; set; }

    /// <summary>
    /// 座（発）設備情報種別行インデックス
    /// </summary>
    public int AzaFacilityTypeRowIndex { get; set; }

    /// <summary>
    /// 自由席（着）設備情報
    /// </summary>
    public FacilityInfo FreeFacility { get; set; }

    /// <summary>
    /// 自由席設備情報の表示制御
    /// </summary>
    public bool FreeFacilityIsVisible { get { return FreeFacility != null; } }

    /// <summary>
    /// 自由席設備情報列インデックス
    /// </summary>
    public int FreeFacilityColumnIndex { get; set; }

    /// <summary>
    /// 自由席設備情報行インデックス
    /// </summary>
    public int FreeFacilityRowIndex { get; set; }

    /// <summary>
    /// 自由席設備情報種別行インデックス
    /// </summary>
    public int FreeFacilityTypeRowIndex { get; set; }

    /// <summary>
    /// 割引情報
    /// </summary>
    public Discount Discounts
    {
        get { return _discounts; }
        set
        {
            // Replacing the Discount object notifies the view. Changes inside the current object
            // are reported through Discount's own PropertyChanged.
            _discounts = value;
            // Raised on every assignment, including assigning the same instance again.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// 出発駅側種別アイコン文字列
    /// </summary>
    public string DepartureStationTypeIcon { get; set; }

    /// <summary>
    /// 到着日時（利用月日）文字列
    /// </summary>
    public string PreviousDateTimeOfArrival { get; set; }

    /// <summary>
    /// 連続した到着日時（到達月日）文字列
    /// </summary>
    public string LastDateTimeOfArrival { get; set; }

    /// <summary>
    /// 利用月日 表示文字列
    /// </summary>
    public string TextForTimeOfUse
    {
        get
        {
            // A null DateTimeOfUse is returned as an empty string, so the bound text never
            // receives null. This getter raises no notification of its own, so a later change to
            // DateTimeOfUse is not pushed to the view.
            if (string.IsNullOrEmpty(this.DateTimeOfUse))
            {
                return string.Empty;
            }
            return this.DateTimeOfUse;
        }
    }

    /// <summary>
    /// 到着日の表示文字列（利用月日）
    /// </summary>
    public string TextForPreviousDateTimeOfArrival
    {
        get
        {
            // Same null-to-empty rule as TextForTimeOfUse, applied to PreviousDateTimeOfArrival.
            if (string.IsNullOrEmpty(this.PreviousDateTimeOfArrival))
            {
                return string.Empty;
            }
            return this.PreviousDateTimeOfArrival;
        }
    }

    /// <summary>
    /// 到着日の表示文字列（到達月日）
    /// </summary>
    public string TextForLastDateTimeOfArrival
    {
        get
        {
            // Same null-to-empty rule as TextForTimeOfUse, applied to LastDateTimeOfArrival.
            if (string.IsNullOrEmpty(this.LastDateTimeOfArrival))
            {
                return string.Empty;
            }
            return this.LastDateTimeOfArrival;
        }
    }

    /// <summary>
    /// 直通区分文字列
    /// </summary>
    public string SectionYusoStatus
    {
        get { return _sectionYusoStatus; }
        set
        {
            // The field starts as an empty string, so this reads null only after null is assigned
            // here.
            _sectionYusoStatus = value;
            // Raised on every assignment, even when the value is unchanged.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// 運行計画情報が運ﾌｧ保存した情報か（運休、遅延を表示するか）
    /// </summary>
    public bool IsShowSuspendOrDelayInfo { get; set; }

    /// <summary>
    /// 発車時刻超過アイコンを表示するか
    /// </summary>
    public bool IsShowDepartureTimeExceedIcon { get; set; }
    #endregion

    #region インナークラス
    /// <summary>
    /// 設備情報バインディング用Entity
    /// </summary>
    public class EquipmentProduct
    {
        /// <summary>設備アイコン画像名</summary>
        public string EquipmentIcon { get; set; }
        /// <summary>設備名称</summary>
        public string EquipmentName { get; set; }
        /// <summary>設備注釈</summary>
        public string EquipmentNameComment { get; set; }
        /// <summary>設備表示フラグ</summary>
        public bool IsVisibleEquipment { get; set; } = true;
        /// <summary>商品名称</summary>
        public string ProductName { get; set; }
    }

    /// <summary>
    /// 設備情報バインディング用Entity
    /// </summary>
    public class FacilityInfo : INotifyPropertyChanged
    {

        /// <summary>
        /// PropertyChanged イベント
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// リソースにデータバインドを行う場合のUIプロパティ変更通知
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FacilityInfo(int aRosenNo)
        {
            // Only RosenNo is set. The icon, title, comment and all eight WakuInfo slots stay null
            // until assigned, so each slot must be null-checked before use.
            this.RosenNo = aRosenNo;
        }

        /// <summary>
        /// 路線No
        /// </summary>
        public int RosenNo { get; set; }

        /// <summary>
        /// 設備情報 設備種別アイコン
        /// </summary>
        public string SeShubetuIcon { get; set; }

        /// <summary>
        /// 設備情報 設備種別名称
        /// </summary>
        public string SeShubetuTitle { get; set; }

        /// <summary>
        /// 設備情報 設備種別注釈
        /// </summary>
        public string SeShubetuComment { get; set; }

        /// <summary>
        /// 枠情報（横型設備）
        /// </summary>
        public WakuInfo WakuForHorizontal { get; set; }

        /// <summary>
        /// 枠情報１
        /// </summary>
        public WakuInfo Waku1 { get; set; }

        /// <summary>
        /// 枠情報２
        /// </summary>
        public WakuInfo Waku2 { get; set; }

        /// <summary>
        /// 枠情報３
        /// </summary>
        public WakuInfo Waku3 { get; set; }

        /// <summary>
        /// 枠情報４
        /// </summary>
        public WakuInfo Waku4 { get; set; }

        /// <summary>
        /// 枠情報５
        /// </summary>
        public WakuInfo Waku5 { get; set; }

        /// <summary>
        /// 枠情報６
        /// </summary>
        public WakuInfo Waku6 { get; set; }

        /// <summary>
        /// 枠情報７
        /// </summary>
        public WakuInfo Waku7 { get; set; }

        /// <summary>
        /// One seat frame inside a facility row. Its background colour is worked out from
        /// IsSelected and WakuIsEnabled at the moment IsSelected is assigned.
        /// </summary>
        public class WakuInfo : INotifyPropertyChanged
        {
            /// <summary>
            /// 枠情報コンストラクタ
            /// </summary>
            /// <param name="aShubetu">設備情報種別</param>
            /// <param name="aRosenNo">路線No</param>
            public WakuInfo(string aShubetu, int aRosenNo)
            {
                // seShubetu and RosenNo come only from the constructor. WakuNo stays null until
                // assigned.
                this.seShubetu = aShubetu;
                this.RosenNo = aRosenNo;
            }

            /// <summary>枠選択変更</summary>
            private bool _IsSelected;

            /// <summary>
            /// 背景色
            /// </summary>
            private Color _backgroudColor;

            /// <summary>
            /// フィールド
            /// </summary>
            private string _seatsVctIcon;

            /// <summary>
            /// フィールド
            /// </summary>
            private bool _wakuIsEnabled;

            /// <summary>
            /// PropertyChanged イベント
            /// </summary>
            public event PropertyChangedEventHandler? PropertyChanged;

            /// <summary>
            /// リソースにデータバインドを行う場合のUIプロパティ変更通知
            /// </summary>
            /// <param name="propertyName"></param>
            protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            /// <summary>
            /// 枠情報  設備種別
            /// </summary>
            public string seShubetu { get; set; }

            /// <summary>
            /// 路線No
            /// </summary>
            public int RosenNo { get; set; }

            /// <summary>
            /// 枠情報  枠No
            /// </summary>
            public int? WakuNo { get; set; }

            /// <summary>
            /// 枠情報  枠選択変更
            /// </summary>
            public bool IsSelected
            {
                get { return _IsSelected; }
                set
                {
                    // The stored flag changes without a PropertyChanged for IsSelected. Only the
                    // colour change below is announced.
                    _IsSelected = value;

                    // WakuIsEnabled is read only here. Changing WakuIsEnabled later does not
                    // recolour the frame, so set it before IsSelected, or assign IsSelected again
                    // afterwards.
                    if (this.WakuIsEnabled)
                    {
                        // Enabled and selected gives colorCustomGreen; enabled and unselected
                        // gives colorWhite. Application.Current must exist, and each key must be
                        // present in its resources and hold a Color. A missing key throws from the
                        // resource lookup, and a value that is not a Color throws on the cast.
                        this.BackgroudColor = value == true ? (Color)Application.Current!.Resources["colorCustomGreen"] : (Color)Application.Current!.Resources["colorWhite"];
                    }
                    else
                    {
                        // A disabled frame is always gray, even when true is assigned. _IsSelected
                        // still keeps that true, so IsSelected and the colour can disagree.
                        this.BackgroudColor = (Color)Application.Current!.Resources["colorCustomGray"]; ;
                    }
                }
            }

            /// <summary>
            /// Pickerの背景色
            /// </summary>
            public Color BackgroudColor
            {
                get { return _backgroudColor; }
                set
                {
                    _backgroudColor = value;
                    // Notifies on every assignment, so each IsSelected assignment redraws the
                    // background even when the colour stays the same.
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// 座席VCTアイコン
            /// </summary>
            public string SeatsVctIcon
            {
                get { return _seatsVctIcon; }
                set
                {
                    // Notifies only on an actual change, using ordinal string comparison, so
                    // assigning the same icon name again does not redraw.
                    if (value != _seatsVctIcon)
                    {
                        _seatsVctIcon = value;
                        OnPropertyChanged();
                    }
                }
            }

            /// <summary>
            /// 種別注釈
            /// </summary>
            public string GcSkbtComment { get; set; }

            /// <summary>
            /// 備考欄
            /// </summary>
            public string TrainDeskComment { get; set; }

            /// <summary>
            /// 禁煙区分
            /// </summary>
            public string KiwakiKbn { get; set; }

            /// <summary>
            /// 往復区分
            /// </summary>
            public eRyowari OtoKyuKbn { get; set; }

            /// <summary>
            /// 企画コード
            /// </summary>
            public string KikakuCode { get; set; }

            /// <summary>
            /// 割引区分名称（短縮版）
            /// </summary>
            public string ShortNameForPercent { get; set; }

            /// <summary>
            /// 手数料/使用ポイントラベル
            /// </summary>
            public string TextForFeeLable { get; set; }

            /// <summary>
            /// 使用ポイントラベル
            /// </summary>
            public string TextForPointsUsedLable { get; set; }

            /// <summary>
            /// 獲得ポイント数
            /// </summary>
            public int GetPoints { get; set; }

            /// <summary>
            /// 表示するとき、または枠を有効にするときに使う
            /// </summary>
            public bool WakuIsEnabled
            {
                get { return _wakuIsEnabled; }
                set
                {
                    // Notifies only on an actual change. BackgroudColor is not updated here (see
                    // IsSelected).
                    if (value != _wakuIsEnabled)
                    {
                        _wakuIsEnabled = value;
                        OnPropertyChanged();
                    }
                }
            }

            /// <summary>
            /// 枠情報タップ時設定（コンボボックスでやっていない処理はコマンドを定義してここに指定する）
            /// </summary>
            public ICommand WakuCommand { get; set; }
        }
    }

    /// <summary>
    /// 割引情報Entity
    /// </summary>
    public class Discount : INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged イベント
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// リソースにデータバインドを行う場合のUIプロパティ変更通知
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Raised by every property of this class except ViewDisCount,
            // ViewDisCountBindingContext and DisableCalculateButtonText.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// フィールド
        /// </summary>
        private string _departureToArrivalText;

        /// <summary>
        /// フィールド
        /// </summary>
        private string _discountHeaderComment;

        /// <summary>
        /// フィールド
        /// </summary>
        private string _latchDescription;

        /// <summary>
        /// フィールド
        /// </summary>
        private bool _isShowCalculate;

        /// <summary>
        /// フィールド
        /// </summary>
        private bool _isShowDisableCalculate;

        /// <summary>
        /// フィールド
        /// </summary>
        private ICommand _showCalculateCommand;

        /// <summary>
        /// フィールド
        /// </summary>
        private bool _isShowDisCountContent;

        /// <summary>
        /// フィールド
        /// </summary>
        private bool _isIsShowSpace;

        /// <summary>
        /// 割引区分リスト（画面表示用）初期化
        /// </summary>
        private ObservableCollection<VacantSeatDataType>? _viewDisCount = new ObservableCollection<VacantSeatDataType>();

        /// <summary>
        /// 割引Aバインド設定用フィールド
        /// </summary>
        private List<VacantSeatDataType>? _viewDisCountBindingContext;

        /// <summary>
        /// （出発駅名）から（到着駅名）のデータを表示
        /// </summary>
        public string DepartureToArrivalText
        {
            get { return _departureToArrivalText; }
            set
            {
                _departureToArrivalText = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 割引区分見出し注釈
        /// </summary>
        public string DiscountHeaderComment
        {
            get { return _discountHeaderComment; }
            set
            {
                _discountHeaderComment = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ラッチフラグで判定した文言
        /// </summary>
        public string LatchDescription
        {
            get { return _latchDescription; }
            set
            {
                _latchDescription = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 「料金を計算する」ボタン表示制御
        /// </summary>
        public bool IsShowCalculate
        {
            get { return _isShowCalculate; }
            set
            {
                _isShowCalculate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 「料金を計算する」ボタン表示制御
        /// true:ボタン表示、false:ボタン非表示
        /// </summary>
        public bool IsShowDisableCalculate
        {
            get { return _isShowDisableCalculate; }
            set
            {
                // IsShowCalculate and IsShowDisableCalculate are separate flags. Setting one does
                // not clear the other.
                _isShowDisableCalculate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 「料金を計算する」ボタンテキスト
        /// </summary>
        public string DisableCalculateButtonText { get; set; } = "料金を計算する";

        /// <summary>
        /// 「料金を計算する」ボタンタップ時処理
        /// </summary>
        public ICommand ShowCalculateCommand
        {
            get { return _showCalculateCommand; }
            set
            {
                // A command swapped in here is announced, so the button picks up the new handler.
                // Assigning null leaves the button with no command.
                _showCalculateCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 割引内容表示制御
        /// true:表示、false:非表示
        /// </summary>
        public bool IsShowDisCountContent
        {
            get { return _isShowDisCountContent; }
            set
            {
                _isShowDisCountContent = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 割引区分リスト（画面表示用）
        /// </summary>
        public ObservableCollection<VacantSeatDataType>? ViewDisCount
        {
            get
            {
                return _viewDisCount;
            }
            set
            {
                // No notification is raised, so a view bound to ViewDisCount keeps the old
                // collection after a replacement. Adding to or removing from the existing
                // ObservableCollection is reported through its own collection-changed events. The
                // field starts as an empty collection, not null.
                _viewDisCount = value;
            }
        }

        /// <summary>
        /// 割引Aバインド設定用パラメータ
        /// </summary>
        public List<VacantSeatDataType>? ViewDisCountBindingContext
        {
            get
            {
                return _viewDisCountBindingContext;
            }
            set
            {
                // A plain List with no notification of any kind. It starts null, and later changes
                // to its items are not reported to the view.
                _viewDisCountBindingContext = value;
            }
        }

        /// <summary>
        /// 一部表示パターンの空枠表示制御するプロパティ
        /// true:表示、false:非表示
        /// </summary>
        public bool IsShowSpace
        {
            get { return _isIsShowSpace; }
            set
            {
                // The backing field is named _isIsShowSpace, but the notification still carries
                // "IsShowSpace" because CallerMemberName takes the property name.
                _isIsShowSpace = value;

                OnPropertyChanged();
            }
        }
    }
    #endregion
}
