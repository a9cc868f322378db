/*
 * Backs a confirmation screen with one bindable text, TopCautionText, whose setter stores the
 * value and then calls OnPropertyChanged even when the text is unchanged.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    /// <summary>
    /// QR最終内容確認画面の表示用エンティティ
    /// </summary>
    public class QRConfirmSubscriptionPageEntity : BaseEntity
    {
        private string _topCautionText;

        /// <summary>
        /// TOP注釈テキスト
        /// </summary>
        public string TopCautionText
        {
            get => _topCautionText;
            set
            {
                _topCautionText = value;
                OnPropertyChanged();
            }
        }
    }
}
