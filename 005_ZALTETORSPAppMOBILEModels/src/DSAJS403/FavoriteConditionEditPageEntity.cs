/*
 * Holds the bindable state for a page that edits a saved favorite condition: a name with its error
 * message and flag, a journey summary, passenger counts, seat text, and three lists of nested card
 * and club items. Each class that implements INotifyPropertyChanged raises PropertyChanged only
 * from the setters that call OnPropertyChanged, so a bound view refreshes for those properties
 * alone. Properties written as plain auto-properties are read once when bound and again only when
 * the binding is re-evaluated. The nested item classes also expose colors that are computed from
 * their text fields and looked up from the application's resources.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS403
{
    public class FavoriteConditionEditPageEntity : INotifyPropertyChanged
    {
        private string _favoriteName;
        private string _favoriteNameErrorMessage;
        private bool _isErrorFavoriteName;

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name, so a setter can
        /// call this with no argument; the event is raised only if something has subscribed.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public FavoriteData? favoriteData { get; set; }
        public string FavoriteName
        {
            get => _favoriteName;
            set
            {
                // The event is raised even when the new value equals the old one, unlike the two
                // setters below.
                _favoriteName = value;
                OnPropertyChanged();
            }
        }

        public string FavoriteNameErrorMessage
        {
            get => _favoriteNameErrorMessage;
            set
            {
                // The equality check suppresses the event when the value is unchanged, so the view
                // only receives real changes.
                if (_favoriteNameErrorMessage != value)
                {
                    _favoriteNameErrorMessage = value;
                    OnPropertyChanged(nameof(FavoriteNameErrorMessage));
                }
            }
        }
        public bool IsErrorFavoriteName
        {
            get => _isErrorFavoriteName;
            set
            {
                if (_isErrorFavoriteName != value)
                {
                    _isErrorFavoriteName = value;
                    OnPropertyChanged(nameof(IsErrorFavoriteName));
                }
            }
        }
        public string JEkiMei { get; set; }
        public string KEkiMei { get; set; }
        public string EkiMei => JEkiMei + "　→　" + KEkiMei;
        public string RouteName { get; set; }
        public string TrainName { get; set; }
        public string DateTimeOfUse { get; set; }
        public string DateTimeOfArrival { get; set; }
        /// <summary>
        /// The counts are plain auto-properties and raise no change event.
        /// </summary>
        public int Adult { get; set; }
        public int Child { get; set; }
        public string SeatIcon { get; set; }
        public string SeatTitle { get; set; }
        public string SeatComment { get; set; }
        public string WbSbt { get; set; }
        /// <summary>
        /// These visibility flags raise no change event, so setting them after binding does not
        /// update the view by itself.
        /// </summary>
        public bool IsVisiableICCardInformations { get; set; }
        public bool IsVisiableHolidayClubs { get; set; }
        public bool IsVisiableCreditCards { get; set; }

        /// <summary>
        /// The three lists start out empty rather than null. They are plain List instances, so
        /// adding or removing items notifies nothing; only property changes on the items themselves
        /// are announced.
        /// </summary>
        public List<ICCardInformation> ICCardInformations { get; set; } = new List<ICCardInformation>();
        public List<HolidayClub> HolidayClubs { get; set; } = new List<HolidayClub>();
        public List<CreditCard> CreditCards { get; set; } = new List<CreditCard>();
        public class ICCardInformation : INotifyPropertyChanged
        {
            private string _personnelCategory;
            private string _nicknameOfICCard;
            private string _iCCardIcon;
            private string _iCCardNumber;
            private int? _iCCardJininkbn;

            public event PropertyChangedEventHandler? PropertyChanged;
            protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            public string PersonnelCategory
            {
                get => _personnelCategory;
                set
                {
                    _personnelCategory = value;
                    OnPropertyChanged();
                }
            }
            public string NicknameOfICCard
            {
                get => _nicknameOfICCard;
                set
                {
                    _nicknameOfICCard = value;
                    OnPropertyChanged();
                    // The color is derived from the nickname, so the setter also announces
                    // NicknameOfICCardColor; without this second call, a bound color would keep
                    // its old value.
                    OnPropertyChanged(nameof(NicknameOfICCardColor));
                }
            }
            public Microsoft.Maui.Graphics.Color NicknameOfICCardColor
            {
                get
                {
                    // A null or empty nickname shows colorLightGray and any other text shows
                    // colorBlack. The lookup runs on each read and depends on Application.Current
                    // having these keys, each holding a Color.
                    if (string.IsNullOrEmpty(NicknameOfICCard))
                    {
                        return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorLightGray"];
                    }
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorBlack"];
                }
            }
            public string ICCardIcon
            {
                get => _iCCardIcon;
                set
                {
                    _iCCardIcon = value;
                    OnPropertyChanged();
                }
            }
            public string ICCardNumber
            {
                get => _iCCardNumber;
                set
                {
                    _iCCardNumber = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(ICCardNumberColor));
                }
            }

            public Microsoft.Maui.Graphics.Color ICCardNumberColor
            {
                get
                {
                    // An empty number uses colorGray, not the colorLightGray used for an empty
                    // nickname.
                    if (string.IsNullOrEmpty(ICCardNumber))
                    {
                        return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorGray"];
                    }
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorBlack"];
                }
            }
            /// <summary>
            /// This is nullable, so it can be left without a value; the setter announces each
            /// assignment.
            /// </summary>
            public int? ICCardJininkbn
            {
                get => _iCCardJininkbn;
                set
                {
                    _iCCardJininkbn = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// This is a plain data holder with no change notification.
        /// </summary>
        public class SuicaInfor
        {
            public int IdiKbn { get; set; }
            public string iDi { get; set; }
            public string NickName { get; set; }
        }

        public class HolidayClub : INotifyPropertyChanged
        {
            private string _holidayClubTitle;
            private string _membershipNumber;
            private string _error;

            public event PropertyChangedEventHandler? PropertyChanged;
            protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            public string HolidayClubTitle
            {
                get => _holidayClubTitle;
                set
                {
                    _holidayClubTitle = value;
                    OnPropertyChanged();
                }
            }
            public string MembershipNumber
            {
                get => _membershipNumber;
                set
                {
                    _membershipNumber = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// This flag is a plain auto-property, while Error raises an event; changing the flag
            /// alone after binding is not pushed to the view.
            /// </summary>
            public bool IsVisibleError { get; set; }
            public string Error
            {
                get => _error;
                set
                {
                    _error = value;
                    OnPropertyChanged();
                }
            }
        }

        public class CreditCard : INotifyPropertyChanged
        {
            private bool _isCreditCardIsChecked;
            private bool _isCreditCardIsEnabled;
            public event PropertyChangedEventHandler? PropertyChanged;
            protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            /// <summary>
            /// Only the checked and enabled states notify; the card's name, logo, number, count and
            /// expiry below are plain properties.
            /// </summary>
            public bool IsCreditCardIsChecked
            {
                get => _isCreditCardIsChecked;
                set
                {
                    // Like the other setters here, this raises the event even when the value is
                    // unchanged.
                    _isCreditCardIsChecked = value;
                    OnPropertyChanged();
                }
            }
            public bool IsCreditCardIsEnabled
            {
                get => _isCreditCardIsEnabled;
                set
                {
                    _isCreditCardIsEnabled = value;
                    OnPropertyChanged();
                }
            }
            public string CreditName { get; set; }
            public string CreditLogo { get; set; }
            public string CreditNumber { get; set; }
            public string CardCnt { get; set; }
            public string ExpirationDate { get; set; }
            /// <summary>
            /// This expiry-visibility flag raises no change event, so it is read only when the item
            /// is bound or its bindings are re-read.
            /// </summary>
            public bool IsVisiableExpired { get; set; }
        }
    }
}
