/*
 * Holds one vacant-seat result as a set of bindable values: two section objects, three facility
 * objects, flags, display strings, and point and discount figures. Every property setter stores
 * the value in its backing field and then raises PropertyChanged with its own name, so a bound
 * view refreshes one property at a time. The class computes and validates nothing. Callers fill it
 * and read it back, and the command is the only member that does not notify.
 */
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.ComponentModel;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    /// <summary>
    /// 空席情報取得レスポンス
    /// </summary>
    public class VacantSeatDataType : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a view subscribes, which is why OnPropertyChanged uses a
        /// null-conditional call.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// The setters pass the name explicitly with nameof. The CallerMemberName default only
        /// applies when this method is called with no argument from inside a property, and it then
        /// receives that property's name.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Each call creates a new event-args object, and nothing is raised when there are no
            // subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        // 区間
        private ItemsSection _section;
        /// <summary>
        /// Only reassigning Section raises a notification, and changes made inside the assigned
        /// object do not reach this class's event. The same holds for EndSection and the three
        /// facility properties.
        /// </summary>
        public ItemsSection Section
        {
            get => _section;
            set
            {
                // The field is updated before the notification, so handlers that read the property
                // see the new value. There is no equality check, so assigning the same value again
                // still raises the event.
                _section = value;
                OnPropertyChanged(nameof(Section));
            }
        }

        // 終区間
        private ItemsSection _endSection;
        public ItemsSection EndSection
        {
            get => _endSection;
            set
            {
                _endSection = value;
                OnPropertyChanged(nameof(EndSection));
            }
        }

        // 開始「列車設備」
        private ItemsExFacility _startExFacility;
        public ItemsExFacility StartExFacility
        {
            get => _startExFacility;
            set
            {
                _startExFacility = value;
                OnPropertyChanged(nameof(StartExFacility));
            }
        }

        // 中間「列車設備」
        private ItemsExFacility _middleExFacility;
        public ItemsExFacility MiddleExFacility
        {
            get => _middleExFacility;
            set
            {
                _middleExFacility = value;
                OnPropertyChanged(nameof(MiddleExFacility));
            }
        }

        // 終了「列車設備」
        private ItemsExFacility _endExFacility;
        public ItemsExFacility EndExFacility
        {
            get => _endExFacility;
            set
            {
                _endExFacility = value;
                OnPropertyChanged(nameof(EndExFacility));
            }
        }

        // ラッチフラグ
        private bool _latchFlag;
        public bool LatchFlag
        {
            get => _latchFlag;
            set
            {
                _latchFlag = value;
                OnPropertyChanged(nameof(LatchFlag));
            }
        }

        // 種別
        private string _shubetu;
        /// <summary>
        /// No field has an initializer, so string properties such as this one return null until
        /// assigned, and the numeric ones return 0.
        /// </summary>
        public string Shubetu
        {
            get => _shubetu;
            set
            {
                _shubetu = value;
                OnPropertyChanged(nameof(Shubetu));
            }
        }

        // 列車種別（名称）
        private string _strainSkbt;
        public string StrainSkbt
        {
            get => _strainSkbt;
            set
            {
                _strainSkbt = value;
                OnPropertyChanged(nameof(StrainSkbt));
            }
        }

        // 表示順
        private int _hyojijun;
        public int Hyojijun
        {
            get => _hyojijun;
            set
            {
                _hyojijun = value;
                OnPropertyChanged(nameof(Hyojijun));
            }
        }

        // 乗継証区分
        private string _otokyuSyoKbn;
        public string OtokyuSyoKbn
        {
            get => _otokyuSyoKbn;
            set
            {
                _otokyuSyoKbn = value;
                OnPropertyChanged(nameof(OtokyuSyoKbn));
            }
        }

        // きっぷ割区分
        private string _kiwariKubun;
        public string KiwariKubun
        {
            get => _kiwariKubun;
            set
            {
                _kiwariKubun = value;
                OnPropertyChanged(nameof(KiwariKubun));
            }
        }

        // 企画コード
        private string _kikakuCode;
        public string KikakuCode
        {
            get => _kikakuCode;
            set
            {
                _kikakuCode = value;
                OnPropertyChanged(nameof(KikakuCode));
            }
        }

        // 空席情報
        private bool _vacantSeat;
        /// <summary>
        /// The flags are stored independently, so setting VacantSeat does not change
        /// IsDiscountVisible, CheckFlag or any other member.
        /// </summary>
        public bool VacantSeat
        {
            get => _vacantSeat;
            set
            {
                _vacantSeat = value;
                OnPropertyChanged(nameof(VacantSeat));
            }
        }

        // 割引制御
        private bool _isDiscountVisible;
        public bool IsDiscountVisible
        {
            get => _isDiscountVisible;
            set
            {
                _isDiscountVisible = value;
                OnPropertyChanged(nameof(IsDiscountVisible));
            }
        }

        // 略称（表示用）
        private string _shortName;
        public string ShortName
        {
            get => _shortName;
            set
            {
                _shortName = value;
                OnPropertyChanged(nameof(ShortName));
            }
        }

        // 割引名（表示用）
        private string _waribikiName;
        public string WaribikiName
        {
            get => _waribikiName;
            set
            {
                _waribikiName = value;
                OnPropertyChanged(nameof(WaribikiName));
            }
        }

        // 割引金額（表示用）
        private long? _waribikiritsugaku;
        /// <summary>
        /// Being nullable, null stays distinct from a zero amount, and a view bound to it receives
        /// null unchanged.
        /// </summary>
        public long? Waribikiritsugaku
        {
            get => _waribikiritsugaku;
            set
            {
                _waribikiritsugaku = value;
                OnPropertyChanged(nameof(Waribikiritsugaku));
            }
        }

        // 円単位額（表示用）
        private string _price;
        /// <summary>
        /// Kept as text, so any yen formatting must be done before assignment, because the model
        /// does no conversion. UsePoint is also text, while GetPoint below is an int.
        /// </summary>
        public string Price
        {
            get => _price;
            set
            {
                _price = value;
                OnPropertyChanged(nameof(Price));
            }
        }

        // ポイント利用（表示用）
        private string _usePoint;
        public string UsePoint
        {
            get => _usePoint;
            set
            {
                _usePoint = value;
                OnPropertyChanged(nameof(UsePoint));
            }
        }

        // 獲得ポイント（表示用）
        private int _getPoint;
        public int GetPoint
        {
            get => _getPoint;
            set
            {
                _getPoint = value;
                OnPropertyChanged(nameof(GetPoint));
            }
        }

        // 取り崩し件数（内部ロジック用）
        private int _kubunCnt;
        /// <summary>
        /// The lowercase name is what nameof passes to the event, so bindings and handlers must
        /// match kubunCnt exactly, including case.
        /// </summary>
        public int kubunCnt
        {
            get => _kubunCnt;
            set
            {
                _kubunCnt = value;
                OnPropertyChanged(nameof(kubunCnt));
            }
        }

        // チェックフラグ
        private bool _checkFlag;
        public bool CheckFlag
        {
            get => _checkFlag;
            set
            {
                _checkFlag = value;
                OnPropertyChanged(nameof(CheckFlag));
            }
        }

        // チェックボックス制御フラグ
        private bool _isCheckedEnabled;
        /// <summary>
        /// Not linked to CheckFlag in this class, so turning this off leaves CheckFlag with
        /// whatever value it already had.
        /// </summary>
        public bool IsCheckedEnabled
        {
            get => _isCheckedEnabled;
            set
            {
                _isCheckedEnabled = value;
                OnPropertyChanged(nameof(IsCheckedEnabled));
            }
        }

        /// <summary>
        /// An auto-property that raises no PropertyChanged, so a command assigned after a view has
        /// bound to it is not announced through this class's event. It needs to be set before
        /// binding.
        /// </summary>
        public ICommand ChoiceDiscountCommand { get; set; }
    }
}
