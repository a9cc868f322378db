/*
 * Holds one ticket's display data: name, stations, validity period, passenger counts, guide texts
 * and a list of detail rows, plus flags for a detail area that can be shown and expanded. Of its
 * properties, only IsExpandDetailArea raises change notifications. Its setter also notifies
 * IsExpandText, so a view bound to the computed arrow text refreshes together with the flag.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    public class TicketEntity : BaseEntity
    {
        /// <summary>
        /// Backing field for IsExpandDetailArea; it defaults to false, so the detail area starts
        /// collapsed and IsExpandText starts as "∨".
        /// </summary>
        private bool _isExpandDetailArea;
        /// <summary>
        /// 切符区分
        /// </summary>
        public string KippuKbn { get; set; }
        /// <summary>
        /// 切符名
        /// </summary>
        public string KippuName { get; set; }
        /// <summary>
        /// 切符出発駅名
        /// </summary>
        public string TicketDepartEkiName { get; set; }
        /// <summary>
        /// 切符到着駅名
        /// </summary>
        public string TicketArrivalEkiName { get; set; }
        /// <summary>
        /// 切符ご利用期間From
        /// </summary>
        public DateTime TicketValidityPeriodFrom { get; set; }
        /// <summary>
        /// 切符ご利用期間To
        /// </summary>
        public DateTime TicketValidityPeriodTo { get; set; }
        /// <summary>
        /// 大人数
        /// </summary>
        public int AdultCnt { get; set; }
        /// <summary>
        /// 小児数
        /// </summary>
        public int ChildCnt { get; set; }
        /// <summary>
        /// 乗継変更案内メッセージ
        /// </summary>
        public string TicketGuideText { get; set; }
        /// <summary>
        /// 変更情報
        /// </summary>
        public string TicketInformationText { get; set; }
        /// <summary>
        /// 詳細タイトル
        /// </summary>
        public string DetailTitle { get; set; }
        /// <summary>
        /// 詳細エリア展開フラグ
        /// </summary>
        public bool IsExpandDetailArea
        {
            get
            {
                return _isExpandDetailArea;
            }
            // Notifications are raised on every set, even when the new value equals the old one.
            set
            {
                _isExpandDetailArea = value;
                OnPropertyChanged("IsExpandDetailArea");
                // IsExpandText has no field or setter of its own, so without this call a binding
                // to it would keep the old glyph.
                OnPropertyChanged("IsExpandText");
            }
        }
        public string IsExpandText
        {
            get
            {
                // Example: after IsExpandDetailArea is set to true this returns "∧", and after it
                // is set to false it returns "∨".
                if(IsExpandDetailArea == true)
                {
                    return "∧";
                }
                return "∨";
            }
        }
        /// <summary>
        /// 明細行リスト
        /// </summary>
        public ObservableCollection<DetailEntity> DetailList { get; set; }
        /// <summary>
        /// 詳細エリア表示フラグ
        /// </summary>
        public bool IsVisibleDetailArea { get; set; } = true;
    }
}
