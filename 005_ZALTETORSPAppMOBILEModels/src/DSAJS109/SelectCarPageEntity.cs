/*
 * Holds the bindable state of a car-selection screen: visibility flags and text and background
 * colors per seat type, a hosted content view, and a collection of route-train entries that are
 * bindable themselves. The color properties and RouteTrains raise PropertyChanged through
 * OnPropertyChanged, so bound controls refresh when they are reassigned. The bool flags, the codes
 * and the view are plain auto-properties that raise nothing. The nested RouteTrainEntity splits
 * its members the same way: its selection, image and seat-visibility properties notify, while its
 * names, facility list and map data do not.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using System.Collections.ObjectModel;



namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS109;

public class SelectCarPageEntity : INotifyPropertyChanged
{
    public string KekiCd { get; set; }
    public string JekiCd { get; set; }

    // 座席画像非表示
    public bool IsVisiableNormalSeat { get; set; } = false;
    /// <summary>
    /// Each color setter stores the value and then notifies. There is no equality check, so
    /// assigning the same color again still raises PropertyChanged. Until first set, the getter
    /// returns null because Color is a class and the backing field keeps its default.
    /// </summary>
    public Color NormalSeatTextColor
    {
        get => _normalSeatTextColor;
        set
        {
            _normalSeatTextColor = value;
            OnPropertyChanged();
        }
    }
    public Color NormalSeatBgColor
    {
        get => _normalSeatBgColor;
        set
        {
            _normalSeatBgColor = value;
            OnPropertyChanged();
        }
    }
	/// <summary>
	/// Like the other IsVisiable flags, this starts false and raises no change event, so a bound
	/// view sees a new value only when it reads the property again.
	/// </summary>
	public bool IsVisiableFirstFloor { get; set; } = false;
	public Color FirstFloorTextColor
	{
		get => _firstFloorTextColor;
		set
		{
			_firstFloorTextColor = value;
			OnPropertyChanged();
		}
	}
	public Color FirstFloorBgColor
	{
		get => _firstFloorBgColor;
		set
		{
			_firstFloorBgColor = value;
			OnPropertyChanged();
		}
	}
	public bool IsVisiableSecondFloor { get; set; } = false;
	public Color SecondFloorTextColor
	{
		get => _secondFloorTextColor;
		set
		{
			_secondFloorTextColor = value;
			OnPropertyChanged();
		}
	}
	public Color SecondFloorBgColor
	{
		get => _secondFloorBgColor;
		set
		{
			_secondFloorBgColor = value;
			OnPropertyChanged();
		}
	}
	public bool IsVisiableFlatSeat { get; set; } = false;
	public Color FlatSeatTextColor
	{
		get => _flatSeatTextColor;
		set
		{
			_flatSeatTextColor = value;
			OnPropertyChanged();
		}
	}
	public Color FlatSeatBgColor
	{
		get => _flatSeatBgColor;
		set
		{
			_flatSeatBgColor = value;
			OnPropertyChanged();
		}
	}
	public bool IsVisiableRoomA { get; set; } = false;
	public Color RoomATextColor
	{
		get => _roomATextColor;
		set
		{
			_roomATextColor = value;
			OnPropertyChanged();
		}
	}
	public Color RoomABgColor
	{
		get => _roomABgColor;
		set
		{
			_roomABgColor = value;
			OnPropertyChanged();
		}
	}
	public bool IsVisiableRoomB { get; set; } = false;
	public Color RoomBTextColor
	{
		get => _roomBTextColor;
		set
		{
			_roomBTextColor = value;
			OnPropertyChanged();
		}
	}
	public Color RoomBBgColor
	{
		get => _roomBBgColor;
		set
		{
			_roomBBgColor = value;
			OnPropertyChanged();
		}
	}
	/// <summary>
	/// Toggling this or replacing SelectCarView raises no PropertyChanged.
	/// </summary>
	public bool IsShowSelectCarView { get; set; } = false;
    public ContentView SelectCarView { get; set; }

    /// <summary>
    /// Assigning a new collection notifies bindings of the new instance, while adding or removing
    /// items is reported by the ObservableCollection itself.
    /// </summary>
    public ObservableCollection<RouteTrainEntity> RouteTrains
    {
        get => _routeTrains;
        set
        {
            _routeTrains = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Starts as an empty collection, so reading RouteTrains yields null only if null is assigned
    /// through the setter.
    /// </summary>
    private ObservableCollection<RouteTrainEntity> _routeTrains = new ObservableCollection<RouteTrainEntity>();

    #region sub class
    /// <summary>
    /// Each instance in RouteTrains carries its own PropertyChanged event, separate from the outer
    /// entity's.
    /// </summary>
    public class RouteTrainEntity : INotifyPropertyChanged
    {
        public string TrainName { get; set; }
        public string CarNumText { get; set; }

        /// <summary>
        /// Defaults to false, so a newly created entry is not selectable until this is set.
        /// </summary>
        public bool IsEnabledCarSelection
        {
            get => _isEnabledCarSelection;
            set
            {
                _isEnabledCarSelection = value;
                OnPropertyChanged();
            }
        }
        private bool _isEnabledCarSelection = false;

        public string CarNumImage
        {
            get => _carNumImage;
            set
            {
                _carNumImage = value;
                OnPropertyChanged();
            }
        }
        private string _carNumImage;

        /// <summary>
        /// Has no default, so it is null until assigned, and changes to the list raise no
        /// notification.
        /// </summary>
        public List<string> Facilities { get; set; }

        public bool IsVisibleSeat
        {
            get => _isVisibleSeat;
            set
            {
                _isVisibleSeat = value;
                OnPropertyChanged();
            }
        }
        private bool _isVisibleSeat = false;

        public string SeatIconImage
        {
            get => _seatIconImage;
            set
            {
                _seatIconImage = value;
                OnPropertyChanged();
            }
        }
        private string _seatIconImage;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling property's name; for example, the CarNumImage
        /// setter raises "CarNumImage". With no subscribers, the null-conditional call does
        /// nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// These three map-data properties raise no change notification.
        /// </summary>
        public STMapList STMapList { get; set; }
        public List<STMapList> STMapLists { get; set; }
        public STMapCoachFacility STMapCoachFacility { get; set; }
    }
    #endregion
    public event PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    /// <summary>
    /// Backing fields for the color properties, each null until its setter runs.
    /// </summary>
    private Microsoft.Maui.Graphics.Color _normalSeatTextColor;
    private Microsoft.Maui.Graphics.Color _normalSeatBgColor;
	private Microsoft.Maui.Graphics.Color _firstFloorTextColor;
	private Microsoft.Maui.Graphics.Color _firstFloorBgColor;
	private Microsoft.Maui.Graphics.Color _secondFloorTextColor;
	private Microsoft.Maui.Graphics.Color _secondFloorBgColor;
	private Microsoft.Maui.Graphics.Color _flatSeatTextColor;
	private Microsoft.Maui.Graphics.Color _flatSeatBgColor;
	private Microsoft.Maui.Graphics.Color _roomATextColor;
	private Microsoft.Maui.Graphics.Color _roomABgColor;
	private Microsoft.Maui.Graphics.Color _roomBTextColor;
	private Microsoft.Maui.Graphics.Color _roomBBgColor;
}
