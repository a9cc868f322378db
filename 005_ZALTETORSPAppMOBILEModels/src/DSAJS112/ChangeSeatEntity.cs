/*
 * Holds one seat change as a pair of sides, before and after. Each side has a facility icon, a
 * coupling display text, a car number, a block number and a row letter, plus flags for a
 * separating border and a heading. Every setter stores its value and raises a change notification
 * through BaseEntity, so each bound field refreshes by itself. The two sides are independent and
 * are stored as given, without comparison or range checks.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 座席変更（変更前・変更後）
    /// </summary>
    public class ChangeSeatEntity : BaseEntity
    {
        /// <summary>
        /// Before-side fields: strings start null and numbers start zero until assigned.
        /// </summary>
        private FacilityIconType _beforeFacilityIconType;
        private string _beforeZoHyoji;
        private int _beforeGoshaNo;
        private int _beforeBlockNo;
        private string _beforeRetsu;
        /// <summary>
        /// After-side fields mirror the before side one for one, so adding a detail to one side
        /// needs the matching field on the other.
        /// </summary>
        private FacilityIconType _afterFacilityIconType;
        private string _afterZoHyoji;
        private int _afterGoshaNo;
        private int _afterBlockNo;
        private string _afterRetsu;
        /// <summary>
        /// Both flags start false, so neither the border nor the heading shows until set.
        /// </summary>
        private bool _isVisibleBorder;
        private bool _isVisibleTitle;
        /// <summary>変更前の設備アイコン</summary>
        public FacilityIconType BeforeFacilityIconType { get => _beforeFacilityIconType; set { _beforeFacilityIconType = value; OnPropertyChanged(); } }

        /// <summary>変更前の増結表示</summary>
        public string BeforeZoHyoji { get => _beforeZoHyoji; set { _beforeZoHyoji = value; OnPropertyChanged(); } }

        /// <summary>変更前の号車</summary>
        public int BeforeGoshaNo { get => _beforeGoshaNo; set { _beforeGoshaNo = value; OnPropertyChanged(); } }

        /// <summary>変更前の番</summary>
        public int BeforeBlockNo { get => _beforeBlockNo; set { _beforeBlockNo = value; OnPropertyChanged(); } }

        /// <summary>変更前の席</summary>
        public string BeforeRetsu { get => _beforeRetsu; set { _beforeRetsu = value; OnPropertyChanged(); } }

        /// <summary>変更後の設備アイコン</summary>
        public FacilityIconType AfterFacilityIconType { get => _afterFacilityIconType; set { _afterFacilityIconType = value; OnPropertyChanged(); } }

        /// <summary>変更後の増結表示</summary>
        public string AfterZoHyoji { get => _afterZoHyoji; set { _afterZoHyoji = value; OnPropertyChanged(); } }

        /// <summary>変更後の号車</summary>
        public int AfterGoshaNo { get => _afterGoshaNo; set { _afterGoshaNo = value; OnPropertyChanged(); } }

        /// <summary>変更後の番</summary>
        public int AfterBlockNo { get => _afterBlockNo; set { _afterBlockNo = value; OnPropertyChanged(); } }

        /// <summary>変更後の席</summary>
        public string AfterRetsu { get => _afterRetsu; set { _afterRetsu = value; OnPropertyChanged(); } }

        /// <summary>区切り線の表示</summary>
        public bool IsVisibleBorder { get => _isVisibleBorder; set { _isVisibleBorder = value; OnPropertyChanged(); } }

        /// <summary>見出しの表示</summary>
        public bool IsVisibleTitle { get => _isVisibleTitle; set { _isVisibleTitle = value; OnPropertyChanged(); } }
    }
}
