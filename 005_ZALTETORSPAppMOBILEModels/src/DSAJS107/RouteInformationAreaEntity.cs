/*
 * Defines the bindable data for one route row of a seat-facility display.
 * RouteInformationAreaEntity holds train, time, station and flag values as plain properties. It
 * also has facility slots of the nested FacilityInfo type; each slot's IsVisible flag is true only
 * while that slot is non-null, and each FacilityInfo carries up to eight WakuInfo frames. Among
 * the entity's own properties, only Discounts raises PropertyChanged. In WakuInfo, setting
 * IsSelected recolors the frame from application resources, and the BackgroudColor setter then
 * notifies the view. In Discount, every property with a backing field notifies on set.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

/// <summary>路線情報エリアエンティティ。</summary>
public class RouteInformationAreaEntity : INotifyPropertyChanged
{
	/// <summary>割引クラスフィールド。</summary>
	private Discount _discounts;

	/// <inheritdoc/>
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>OnPropertyChangedイベント</summary>
	/// <param name="propertyName">プロパティ名</param>
	protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
	{
		// The null-conditional call means nothing is raised while no handler is attached. When the
		// caller omits the argument, CallerMemberName fills in the calling member's name, so a
		// call from inside a property setter reports that property.
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>前の方面色</summary>
	public Microsoft.Maui.Graphics.Color PreviousDirectionsColor { get; set; } = Microsoft.Maui.Graphics.Colors.Transparent;

	/// <summary>今回の方面色</summary>
	public Microsoft.Maui.Graphics.Color PresentDirectionsColor { get; set; } = Microsoft.Maui.Graphics.Colors.Transparent;

	/// <summary>コンストラクタ</summary>
	/// <param name="aRosenNo">路線No</param>
	public RouteInformationAreaEntity(int aRosenNo)
	{
		// Only RosenNo is set here. Strings stay null, bools false and indexes 0, and both
		// direction colors keep their Transparent initializers. Every facility slot also starts
		// null, so all the IsVisible flags read false until the caller assigns a FacilityInfo.
		this.RosenNo = aRosenNo;
	}

	/// <summary>列選択状態</summary>
	public bool RosenIsSelected { get; set; }

	/// <summary>路線No</summary>
	public int RosenNo { get; set; }

	/// <summary>列車種別</summary>
	public string StrainSkbt { get; set; }

	/// <summary>JRコード</summary>
	public string JCode { get; set; }

	/// <summary>旅客会社コード</summary>
	public string KCode { get; set; }

	/// <summary>出発時刻(の出)</summary>
	public string DateTimeOfUse { get; set; }

	/// <summary>到着時刻</summary>
	public string DateTimeOfArrival { get; set; }

	/// <summary>出発駅</summary>
	public string DepartEkiName { get; set; }

	/// <summary>到着駅</summary>
	public string ArriveEkiName { get; set; }

	/// <summary>列車名/列車番号</summary>
	public string RosenTrainName { get; set; }

	/// <summary>区間輸送状況フラグ</summary>
	public string SectionYusoStatus { get; set; }

	/// <summary>区間輸送状況</summary>
	public bool IsSectionYusoshogai { get; set; }

	/// <summary>出発不可アイコン表示区分</summary>
	public bool IsVisibleDepartureTimeExceededIcon { get; set; }

	/// <summary>縦設備フラグ</summary>
	public bool IsVerticalEquipment { get; set; }

	/// <summary>横設備フラグ</summary>
	public bool IsHorizontalEquipment { get { return !IsVerticalEquipment; } }

	/// <summary>RINKAI掛け合わせ料金列車ラッチフラグ(B)</summary>
	public bool LatchFlag { get; set; }

	/// <summary>RINKAI掛け合わせ料金の割引有無(B)</summary>
	public bool DiscountAreaFlag { get; set; }

	/// <summary>予約有無</summary>
	public bool ReservedFlag { get; set; }

	/// <summary>予約有りの場合指定された規格の予約をする</summary>
	public string ReservedKikakuCode { get; set; }

	/// <summary>座席設備エリア_列印字フラグ１行目</summary>
	public bool EquipmentProductArea1 { get; set; }

	/// <summary>座席設備エリア_列印字フラグ2行目</summary>
	public bool EquipmentProductArea2 { get; set; }

	/// <summary>座席設備エリア_列印字フラグ3行目</summary>
	public bool EquipmentProductArea3 { get; set; }

	/// <summary>座席設備アイコン・設備名称コメント・商品名を格納したクラス。座席設備エリア_商品名称リストに使われる</summary>
	public EquipmentProduct EntityEquipmentProductArea3 { get; set; }

	/// <summary>八THクラス</summary>
	public FacilityInfo HazaFacility { get; set; }

	/// <summary>八THクラスの可視フラグ</summary>
	public bool HazaFacilityIsVisible { get { return (this.HazaFacility != null); } }

	/// <summary>八</summary>
	public int HazaFacilityColumnIndex { get; set; }

	/// <summary>八車</summary>
	public FacilityInfo HazaTrainDeskFacility { get; set; }

	/// <summary>八車の可視フラグ</summary>
	public bool HazaTrainDeskFacilityIsVisible { get { return (this.HazaTrainDeskFacility != null); } }

	/// <summary>八車</summary>
	public int HazaTrainDeskFacilityColumnIndex { get; set; }

	/// <summary>弎THクラス</summary>
	public FacilityInfo RozaFacility { get; set; }

	/// <summary>弎THクラスの可視フラグ</summary>
	public bool RozaFacilityIsVisible { get { return (this.RozaFacility != null); } }

	/// <summary>弎</summary>
	public int RozaFacilityColumnIndex { get; set; }

	/// <summary>弎車</summary>
	public FacilityInfo RozaTrainDeskFacility { get; set; }

	/// <summary>弎車の可視フラグ</summary>
	public bool RozaTrainDeskFacilityIsVisible { get { return (this.RozaTrainDeskFacility != null); } }

	/// <summary>弎車</summary>
	public int RozaTrainDeskFacilityColumnIndex { get; set; }

	/// <summary>亜THクラス</summary>
	public FacilityInfo AzaFacility { get; set; }

	/// <summary>亜THクラスの可視フラグ</summary>
	public bool AzaFacilityIsVisible { get { return (this.AzaFacility != null); } }

	/// <summary>亜</summary>
	public int AzaFacilityColumnIndex { get; set; }

	/// <summary>亜</summary>
	public int AzaFacilityRowIndex { get; set; }

	/// <summary>亜</summary>
	public int AzaFacilityTypeRowIndex { get; set; }

	/// <summary>自THクラス</summary>
	public FacilityInfo FreeFacility { get; set; }

	/// <summary>自THクラスの可視フラグ</summary>
	public bool FreeFacilityIsVisible { get { return (this.FreeFacility != null); } }

	/// <summary>自</summary>
	public int FreeFacilityColumnIndex { get; set; }

	/// <summary>自</summary>
	public int FreeFacilityRowIndex { get; set; }

	/// <summary>自</summary>
	public int FreeFacilityTypeRowIndex { get; set; }	

	/// <summary>割引エリアクラス</summary>
	public Discount Discounts
	{
		// Returns whatever was last assigned, which may be null before the first assignment.
		get { return this._discounts; }
		// No equality check is made, so assigning the same Discount again still raises
		// PropertyChanged.
		set
		{
			// The field is stored before the event fires, so a handler that reads Discounts during
			// the event sees the new value.
			this._discounts = value;
			// The name is passed explicitly with nameof, so it stays correct even if this call is
			// moved out of the setter.
			this.OnPropertyChanged(nameof(this.Discounts));
		}
	}

	/// <summary>列車アイコン。初期値はnull</summary>
	public string DepartureStationTypeIcon { get; set; }

	/// <summary>前の列選択の時刻(時刻のみ)</summary>
	public string PreviousDateTimeOfArrival { get; set; }

	/// <summary>最終列表示の時刻(時刻のみ)</summary>
	public string LastDateTimeOfArrival { get; set; }

	/// <summary>出発時刻ラベル用のstring</summary>
	public string TextForTimeOfUse { get { return string.IsNullOrEmpty(this.DateTimeOfUse) ? string.Empty : this.DateTimeOfUse; } }

	/// <summary>[のぞみで東⇔西]の[到着時刻(に着)]のラベル用のstring</summary>
	public string TextForPreviousDateTimeOfArrival { get { return string.IsNullOrEmpty(this.PreviousDateTimeOfArrival) ? string.Empty : this.PreviousDateTimeOfArrival; } }

	/// <summary>最終の[到着時刻(に着)]ラベル用のstring</summary>
	public string TextForLastDateTimeOfArrival { get { return string.IsNullOrEmpty(this.LastDateTimeOfArrival) ? string.Empty : this.LastDateTimeOfArrival; } }


	/// <summary>座席設備アイコン・設備名称コメント・商品名を格納したクラス。座席設備エリア_商品名称リストに使われる</summary>
	public class EquipmentProduct
	{
		/// <summary>座席設備アイコン</summary>
		public string EquipmentIcon { get; set; }

		/// <summary>設備名称・コメント</summary>
		public string EquipmentName { get; set; }

		/// <summary>商品名</summary>
		public string EquipmentNameComment { get; set; }

		/// <summary>商品名。座席設備エリア_商品名称リストに使われる</summary>
		public string ProductName { get; set; }
	}

	/// <summary>THコードで行を作る際に使う</summary>
	public class FacilityInfo : INotifyPropertyChanged
	{

		/// <inheritdoc/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged for this FacilityInfo; with no argument, the caller's member name
		/// is used.
		/// </summary>
		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Stores only the route number. The icon, title and comment strings and all eight WakuInfo
		/// slots stay null until the caller fills them.
		/// </summary>
		public FacilityInfo(int aRosenNo)
		{
			this.RosenNo = aRosenNo;
		}

		/// <summary>路線No</summary>
		public int RosenNo { get; set; }

		/// <summary>座席設備種別アイコン画像</summary>
		public string SeShubetuIcon { get; set; }

		/// <summary>座席設備名称</summary>
		public string SeShubetuTitle { get; set; }

		/// <summary>座席設備コメント</summary>
		public string SeShubetuComment { get; set; }



		/// <summary> 縦"THクラスの青枠"。グルーピングされてるクラス内のプロパティ番号は位置に対応した意味はない,直接位置指定するメソッドで使われる</summary>
		public WakuInfo WakuForHorizontal { get; set; }
		/// <summary> 横用"THクラスの青枠"1列目,直接位置指定するメソッドを使わない方は処理が低速化するためIsSelectedを直接変更しない</summary>
		public WakuInfo Waku1 { get; set; }
		/// <summary> 横用"THクラスの青枠"2列目,直接位置指定するメソッドを使わない方は処理が低速化するためIsSelectedを直接変更しない</summary>
		public WakuInfo Waku2 { get; set; }
		/// <summary> 横用"THクラスの青枠"3列目,直接位置指定するメソッドを使わない方は処理が低速化するためIsSelectedを直接変更しない</summary>
		public WakuInfo Waku3 { get; set; }
		/// <summary> 横用"THクラスの青枠"4列目,直接位置指定するメソッドを使わない方は処理が低速化するためIsSelectedを直接変更しない</summary>
		public WakuInfo Waku4 { get; set; }
		/// <summary> 横用"THクラスの青枠"5列目,直接位置指定するメソッドを使わない方は処理が低速化するためIsSelectedを直接変更しない</summary>
		public WakuInfo Waku5 { get; set; }
		/// <summary> 横用"THクラスの青枠"6列目,直接位置指定するメソッドを使わない方は処理が低速化するためIsSelectedを直接変更しない</summary>
		public WakuInfo Waku6 { get; set; }
		/// <summary> 横用"THクラスの青枠"7列目,直接位置指定するメソッドを使わない方は処理が低速化するためIsSelectedを直接変更しない</summary>
		public WakuInfo Waku7 { get; set; }

		/// <summary>THクラス内の"THクラスの青枠"のクラス</summary>
		public class WakuInfo : INotifyPropertyChanged
		{
			/// <summary>
			/// Keeps the raw selection even when the frame is disabled, so IsSelected can read true
			/// while the color shows gray.
			/// </summary>
			private bool _IsSelected;


			/// <summary>
			/// Color in Microsoft.Maui.Graphics is a class, so this reads null until IsSelected or
			/// BackgroudColor is first assigned.
			/// </summary>
			private Microsoft.Maui.Graphics.Color _backgroudColor;
			/// <summary>
			/// The constructor does not touch IsSelected, so no background color is computed at
			/// construction.
			/// </summary>
			public WakuInfo(string aShubetu, int aRosenNo)
			{
				// Stores the column print type given by the caller; the setter applies no
				// validation or normalization.
				this.seShubetu = aShubetu;
				this.RosenNo = aRosenNo;
			}

			/// <inheritdoc/>
			public event PropertyChangedEventHandler PropertyChanged;
			/// <summary>
			/// Shared raise helper for WakuInfo; only BackgroudColor and SeatsVctIcon call it here.
			/// </summary>
			protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
			{
				this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}

			/// <summary>列印字種別</summary>
			public string seShubetu { get; set; }

			/// <summary>路線No</summary>
			public int RosenNo { get; set; }

			/// <summary>座席番号</summary>
			public int? WakuNo { get; set; }

			/// <summary>青○選択</summary>
			public bool IsSelected 
			{ 
				// Returns the stored flag only; the displayed state lives in BackgroudColor.
				get { return this._IsSelected; }
				set 
				{
					// The flag is stored before the color is chosen, and the chosen color does not
					// depend on the stored value being read back.
					this._IsSelected = value;
					// The color is worked out only when IsSelected is assigned, so WakuIsEnabled
					// has to be set first. Changing WakuIsEnabled afterwards leaves the old color
					// until IsSelected is assigned again.
					if (this.WakuIsEnabled)
					{
						// Worked cases: enabled and true gives colorCustomGreen, and enabled and
						// false gives colorWhite. Application.Current must exist, and the key must
						// resolve to a Color, or the lookup or the cast throws.
						this.BackgroudColor = value ? (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGreen"] : (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];
					}
					else
					{
						// A disabled frame is gray whatever value was assigned, so true and false
						// both give colorCustomGray.
						this.BackgroudColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustomGray"];
					}
				} 
			}
			
			/// <summary>THコードで行を作る際に使う/SX列車座席設備情報を作る際に使う</summary>
			public Microsoft.Maui.Graphics.Color BackgroudColor
			{
				get { return this._backgroudColor; }
				// No equality check is made here, so each IsSelected assignment notifies the view
				// even when the color is unchanged.
				set { this._backgroudColor = value; OnPropertyChanged(nameof(this.BackgroudColor)); }
			}
			/// <summary>
			/// Backing field for SeatsVctIcon; it stays null until the first assignment.
			/// </summary>
			private string _seatsVctIcon;
			/// <summary>列印字VCTの座席画像を制御するためのプロパティ</summary>
			public string SeatsVctIcon
			{
				get { return this._seatsVctIcon; }
				set
				{
					// String inequality compares by value. Assigning "a" when the field already
					// holds "a" therefore skips both the store and the notification, while null to
					// "a" notifies.
					if (value != this._seatsVctIcon)
					{
						this._seatsVctIcon = value;
						// Only raised after a real change, which keeps repeated identical
						// assignments from triggering binding updates.
						OnPropertyChanged(nameof(this.SeatsVctIcon));
					}
				}
			}

			/// <summary>GraphQLページ構成データのgcSkbtコメント。お座席空き情報中段コメントなど</summary>
			public string GcSkbtComment { get; set; }

			/// <summary>お座席空き情報中段コメント用</summary>
			public string TrainDeskComment { get; set; }

			/// <summary>往復区分</summary>
			public string KiwakiKbn { get; set; }

			/// <summary>往復区分</summary>
			public BusinessCommon.Share.eRyowari OtoKyuKbn { get; set; }

			/// <summary>企画券コード。中段コメントを表示する際に表示判断のために使う。</summary>
			public string KikakuCode { get; set; }

			/// <summary>TextForPoitsUsedLableを作るために使う</summary>
			public string ShortNameForPercent { get; set; }

			/// <summary>料金ラベルに入る文字列</summary>
			public string TextForFeeLable { get; set; }

			/// <summary>ポイントラベルに入る文字列</summary>
			public string TextForPointsUsedLable { get; set; }

			/// <summary>入得ポイント</summary>
			public int GetPoints { get; set; }

			/// <summary>選択できる青枠か否か</summary>
			public bool WakuIsEnabled { get; set; }
		}
	}


	/// <summary>RINKAI掛け合わせ料金の列情報をもっているクラス。</summary>
	public class Discount : INotifyPropertyChanged
	{
		/// <summary>区間表示ラベル</summary>
		private string _departureToArrivalText;

		/// <summary>割引情報見出しディスクリプション</summary>
		private string _discountHeaderComment;

		/// <summary>割引対象経路ディスクリプション</summary>
		private string _latchDescription;

		/// <summary>取得可否の料金表示要素のズームボタン</summary>
		private bool _isShowCalculate;

		/// <summary>取得不可の料金表示要素のズームボタン</summary>
		private bool _isShowDisableCalculate;

		/// <summary>割引料モーダルを表示するためのズームボタン</summary>
		private bool _isShowDisCountContent;

		/// <summary>モーダルを開くためのViewDisCountが作られているかどうか。WakuContentLayout.ChildAddのRaiseViewで使われる</summary>
		private Microsoft.Maui.Controls.View _viewDisCount;

		/// <summary>隙間を表示するためのフラグ</summary>
		private bool _isIsShowSpace;

		/// <inheritdoc/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raise helper shared by every notifying property of Discount.
		/// </summary>
		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>区間表示ラベル</summary>
		public string DepartureToArrivalText
		{
			// Each assignment raises a notification, even when the text is unchanged.
			get => this._departureToArrivalText; set
			{
				this._departureToArrivalText = value; OnPropertyChanged(nameof(this.DepartureToArrivalText));
			}
		}

		/// <summary>割引情報見出しディスクリプション</summary>
		public string DiscountHeaderComment
		{
			// Same pattern: the field is stored first, then the notification is raised, with no
			// change check.
			get => this._discountHeaderComment; set
			{
				this._discountHeaderComment = value; OnPropertyChanged(nameof(this.DiscountHeaderComment));
			}
		}

		/// <summary>割引対象経路ディスクリプション</summary>
		public string LatchDescription
		{
			// Same pattern for the description of the discounted route: store, then notify.
			get => this._latchDescription; set
			{
				this._latchDescription = value; OnPropertyChanged(nameof(this.LatchDescription));
			}
		}

		/// <summary>取得可否の料金表示要素のズームボタン</summary>
		public bool IsShowCalculate
		{
			get => this._isShowCalculate;
			// Pairs with IsShowDisableCalculate. Each flag is independent, and nothing here keeps
			// the two exclusive, so the caller decides which button shows.
			set
			{
				this._isShowCalculate = value; OnPropertyChanged(nameof(this.IsShowCalculate));
			}
		}

		/// <summary>取得不可の料金表示要素のズームボタン</summary>
		public bool IsShowDisableCalculate
		{
			// Independent of IsShowCalculate, so setting one does not reset the other.
			get => this._isShowDisableCalculate; set
			{
				this._isShowDisableCalculate = value; OnPropertyChanged(nameof(this.IsShowDisableCalculate));
			}
		}

		/// <summary>取得不可の料金表示要素のズームボタンの文言</summary>
		public string DisableCalculateButtonText { get; set; } = "料金を計算する";

		/// <summary>割引料モーダルを表示するためのズームボタン</summary>
		public bool IsShowDisCountContent
		{
			// Raised on every set, so views bound to it re-evaluate even when true is assigned
			// twice.
			get => this._isShowDisCountContent; set
			{
				this._isShowDisCountContent = value; OnPropertyChanged(nameof(this.IsShowDisCountContent));
			}
		}

		/// <summary>モーダルを開くためのViewDisCountが作られているかどうか。WakuContentLayout.ChildAddのRaiseViewで使われる</summary>
		public Microsoft.Maui.Controls.View ViewDisCount
		{
			// Holds a MAUI View instance, so this entity keeps that view alive for as long as the
			// entity itself is referenced.
			get => this._viewDisCount; set
			{
				// Notifies after storing, so a binding sees the new view or null. The paired
				// ViewDisCountBindingContext is a plain property and raises nothing when assigned.
				this._viewDisCount = value; OnPropertyChanged(nameof(this.ViewDisCount));
			}
		}

		/// <summary>ViewDisCountのバインディングコンテキスト</summary>
		public List<VacantSeatDataType> ViewDisCountBindingContext { get; set; }

		/// <summary>区間表示ラベルの隙間を表示するかどうか。true:表示する</summary>
		public bool IsShowSpace
		{
			get => this._isIsShowSpace;
			// The backing field is named _isIsShowSpace; the public property name is IsShowSpace.
			set
			{
				// Store-then-notify like the other Discount setters, with no equality check.
				this._isIsShowSpace = value; OnPropertyChanged(nameof(this.IsShowSpace));
			}
		}
	}
}
