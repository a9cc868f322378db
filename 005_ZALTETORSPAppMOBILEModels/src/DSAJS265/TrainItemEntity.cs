using ZALTETOR.SPApp.MOBILE.Common.Base;
using System;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS265
{
    /// <summary>
    /// 列車一覧項目エンティティクラス
    /// </summary>
    public class TrainItemEntity : BaseEntity
    {
        /// <summary>
        /// 一覧のインデックス
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 発時刻
        /// </summary>
        public DateTime HatsujikokuDateTime { get; set; }

        /// <summary>
        /// 着時刻
        /// </summary>
        public DateTime ChakujikokuDateTime { get; set; }

        /// <summary>
        /// 列車名
        /// </summary>
        public string TrainMei { get; set; }

        /// <summary>
        /// 上下区分
        /// </summary>
        public string Joge { get; set; }

        /// <summary>
        /// 列車名称
        /// </summary>
        public string TrainName { get; set; }

        /// <summary>
        /// 列車番号数値
        /// </summary>
        public int TrainNo { get; set; }

        /// <summary>
        /// 非活性確認
        /// </summary>
        private bool _isDisabledTrainItem { get; set; }

        /// <summary>
        /// 非活性確認
        /// </summary>
        public bool IsDisabledTrainItem
        {
            get
            {
                return _isDisabledTrainItem;
            }
            set
            {
                _isDisabledTrainItem = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 選択状態
        /// </summary>
        private bool _isSelected { get; set; }

        /// <summary>
        /// 選択状態
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Raised so the row redraws its selected look when another row takes the selection
                // and this one is cleared.
                _isSelected = value;
                OnPropertyChanged();
            }
        }
    }
}
