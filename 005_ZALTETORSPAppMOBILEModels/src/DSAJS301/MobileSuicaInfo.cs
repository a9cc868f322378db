/*
 * Holds one mobile Suica card entry for data binding: card number, card name, registered-card text
 * and list position, each reporting changes through the base entity's OnPropertyChanged.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    /// <summary>
    /// モバイルSUICA情報クラス
    /// </summary>
    public class MobileSuicaInfo : BaseEntity
    {
        #region Properties
        private string _SuicaCardNo;
        /// <summary>
        /// SUICAカード番号
        /// </summary>
        public string SuicaCardNo
        {
            set
            {
                // Comparing first means assigning an equal string raises no notification; string
                // != compares by value, so an equal string instance from elsewhere is skipped too.
                if (_SuicaCardNo != value)
                {
                    _SuicaCardNo = value;
                    OnPropertyChanged("SuicaCardNo");
                }
            }
            get
            {
                return _SuicaCardNo;
            }
        }

        private string _SuicaCardName;
        /// <summary>
        /// SUICAカード名
        /// </summary>
        public string SuicaCardName
        {
            set
            {
                // Same guard as SuicaCardNo: only a different value is stored and announced.
                if (_SuicaCardName != value)
                {
                    _SuicaCardName = value;
                    OnPropertyChanged("SuicaCardName");
                }
            }
            get
            {
                return _SuicaCardName;
            }
        }

        private string _RegisteredSuicaCardTxt;
        /// <summary>
        /// 登録済みのSUICAカード名
        /// </summary>
        public string RegisteredSuicaCardTxt
        {
            set
            {
                if (_RegisteredSuicaCardTxt != value)
                {
                    _RegisteredSuicaCardTxt = value;
                    OnPropertyChanged("RegisteredSuicaCardTxt");
                }
            }
            get
            {
                return _RegisteredSuicaCardTxt;
            }
        }

        private int _listIndex;
        public int ListIndex
        {
            set
            {
                // Unlike the string properties, ListIndex notifies on every assignment, even when
                // the new value equals the current one.
                _listIndex = value;
                OnPropertyChanged("ListIndex");
            }
            get
            {
                return _listIndex;
            }
        }
        #endregion
    }
}
