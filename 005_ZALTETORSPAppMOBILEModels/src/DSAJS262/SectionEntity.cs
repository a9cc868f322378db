using System;
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// ViewModel用のEntity（区間）
    /// </summary>
    public class SectionEntity : BaseEntity
    {
        /// <summary>
        /// 列車名
        /// </summary>
        public string TrainName { get; set; }

        /// <summary>
        /// 列車種別名
        /// </summary>
        public string TrainTypeName { get; set; }

        /// <summary>
        /// 特急券区分
        /// </summary>
        public string KippuKbn { get; set; }

        /// <summary>
        /// 指定券区分名
        /// </summary>
        public string KippuName { get; set; }

        /// <summary>
        /// 列車番号
        /// </summary>
        public int TrainNo { get; set; }

        /// <summary>
        /// 輸送障害アイコンの表示有無
        /// </summary>
        public bool YusoShogaiIconIsVisible { get; set; }

        /// <summary>
        /// 列車輸送障害情報の区間ステータス
        /// </summary>
        public string SectionYusoStatus { get; set; }

        /// <summary>
        /// 乗車駅名
        /// </summary>
        public string DepartEkiName { get; set; }

        /// <summary>
        /// 降車駅名
        /// </summary>
        public string ArrivalEkiName { get; set; }

        /// <summary>
        /// 乗車日時
        /// </summary>
        public DateTime DeraptDateTime { get; set; }

        /// <summary>
        /// 降車日時
        /// </summary>
        public DateTime ArrivalDateTime { get; set; }

        /// <summary>
        /// 座席リスト
        /// </summary>
        public ObservableCollection<SeatEntity> SeatList { get; set; }

        /// <summary>
        /// 詳細ボタンのテキスト
        /// </summary>
        public string DetailTitle { get; set; }

        /// <summary>
        /// もっと見るボタンの表示有無
        /// </summary>
        public bool IsVisibleDetailArea { get; set; } = true;

        /// <summary>
        /// 詳細エリアの展開状態を表すフラグ
        /// </summary>
        private bool _isExpandDetailArea;

        /// <summary>
        /// 詳細エリアの展開状態を表すフラグ
        /// </summary>
        public bool IsExpandDetailArea
        {
            get { return _isExpandDetailArea; }
            set
            {
                // IsExpandText is derived from this flag, so it must be notified too or the arrow
                // would not flip when the area expands or collapses.
                _isExpandDetailArea = value;
                OnPropertyChanged(nameof(IsExpandDetailArea));
                OnPropertyChanged(nameof(IsExpandText));
            }
        }

        /// <summary>
        /// 詳細ボタンのテキスト
        /// </summary>
        public string IsExpandText
        {
            get
            {
                if (IsExpandDetailArea)
                {
                    // An expanded area shows the up arrow as a collapse hint, and a collapsed one
                    // shows the down arrow.
                    return "∧";
                }
                return "∨";
            }
        }

        /// <summary>
        /// 詳細リスト
        /// </summary>
        public ObservableCollection<DetailEntity> DetailList { get; set; }
    }
}
