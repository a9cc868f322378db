/*
 * Holds the state of the QR ticket screen: which of the outbound and return tabs is selected, the
 * tab colours that follow from that choice, the list of reservations and the reservation currently
 * displayed. The six colour properties have no fields of their own. Each is computed on every read
 * from the selection flag and looked up by key in the application resources. They refresh only
 * when IsSelectOutboundTab changes and announces them. DispReservationtInfo is a separate
 * reference from ReservationInfoList, and nothing here keeps it pointing at a member of the list.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Collections.ObjectModel;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    public class ShowQRTicketPageEntity : BaseEntity
    {
        /// <summary>
        /// Starts false, so a new page entity colours the return tab as the selected one until
        /// IsSelectOutboundTab is set to true.
        /// </summary>
        public bool _isSelectOutboundTab = false;

        public bool IsVisibleOufukukbn { get; set; }

        /// <summary>
        /// Only OutbounTabTextColor reads this flag, and changing it raises no notification. After
        /// binding, the outbound text is therefore not recoloured until IsSelectOutboundTab next
        /// changes.
        /// </summary>
        public bool IsEnabledOutboundTab { get; set; } = true;

        public bool IsSelectOutboundTab
        {
            get
            {
                return _isSelectOutboundTab;
            }
            set
            {
                // Only a real change announces anything. The six colour names are raised, but
                // IsSelectOutboundTab itself is not, so a view bound directly to this flag is not
                // told of the change.
                if (_isSelectOutboundTab != value)
                {
                    _isSelectOutboundTab = value;
                    OnPropertyChanged(nameof(OutbounTabBackgroundColor));
                    OnPropertyChanged(nameof(OutbounTabTextFrameBackgroundColor));
                    OnPropertyChanged(nameof(OutbounTabTextColor));
                    OnPropertyChanged(nameof(ReturnTabBackgroundColor));
                    OnPropertyChanged(nameof(ReturnTabTextFrameBackgroundColor));
                    OnPropertyChanged(nameof(ReturnTabTextColor));
                }
            }
        }

        /// <summary>
        /// Each colour getter casts a value fetched by key from Application.Current.Resources, so
        /// the application resources must define that key as a Color. The two tabs mirror each
        /// other. For example, with the outbound tab selected, the outbound tab gets a
        /// colorCustom#F0F5F4 background, a colorCustom#007F58 frame and white text. The return tab
        /// then gets a white background, a transparent frame and colorCustom#222222 text.
        /// </summary>
        public Color OutbounTabBackgroundColor
        {
            get
            {
                if (!_isSelectOutboundTab)
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"]);
                }
                else
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#F0F5F4"]);
                }
            }
        }

        public Color OutbounTabTextFrameBackgroundColor
        {
            get
            {
                if (!_isSelectOutboundTab)
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorTransparent"]);
                }
                else
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#007F58"]);
                }
            }
        }

        public Color OutbounTabTextColor
        {
            get
            {
                // A disabled outbound tab always uses colorCustom#9FA1A0 text, whatever the
                // selection. ReturnTabTextColor has no such check and depends on the selection
                // alone.
                if (IsEnabledOutboundTab)
                {
                    if (!_isSelectOutboundTab)
                    {
                        return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#222222"]);
                    }
                    else
                    {
                        return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"]);
                    }
                }
                else
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#9FA1A0"]);
                }
            }
        }

        public Color ReturnTabBackgroundColor
        {
            get
            {
                if (!_isSelectOutboundTab)
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#F0F5F4"]);
                }
                else
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"]);
                }
            }
        }

        public Color ReturnTabTextFrameBackgroundColor
        {
            get
            {
                if (!_isSelectOutboundTab)
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#007F58"]);
                }
                else
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorTransparent"]);
                }
            }
        }

        public Color ReturnTabTextColor
        {
            get
            {
                if (!_isSelectOutboundTab)
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"]);
                }
                else
                {
                    return (Color)(Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#222222"]);
                }
            }
        }
       
        private ObservableCollection<ReservationInfo> _reservationtList = new ObservableCollection<ReservationInfo>();

        /// <summary>
        /// The setter compares references, so reassigning the same collection instance raises no
        /// notification.
        /// </summary>
        public ObservableCollection<ReservationInfo> ReservationInfoList
        {
            get
            {
                return _reservationtList;
            }
            set
            {
                if (value != _reservationtList)
                {
                    _reservationtList = value;
                    OnPropertyChanged(nameof(ReservationInfoList));
                }
            }
        }

        /// <summary>
        /// Starts as an empty ReservationInfo rather than null, so bindings through
        /// DispReservationtInfo have an object to read before any reservation is assigned.
        /// </summary>
        private ReservationInfo _dispReservationtInfo = new ReservationInfo();

        public ReservationInfo DispReservationtInfo
        {
            get
            {
                return _dispReservationtInfo;
            }
            set
            {
                if (value != _dispReservationtInfo)
                {
                    _dispReservationtInfo = value;
                    OnPropertyChanged(nameof(DispReservationtInfo));
                }
            }
        }
    }
}
