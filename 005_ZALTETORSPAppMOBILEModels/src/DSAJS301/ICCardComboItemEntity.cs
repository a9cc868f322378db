/*
 * Models one entry of an IC card selection list for a combo box or list view, where the two
 * path-name constants name the properties used as the selected value and the shown text.
 * DisplayText is computed on every read from the two flags and the card fields. Only ErrorMessage
 * raises PropertyChanged. The other setters are plain auto-properties, so changing ICCardNo, Aisho
 * or the flags after binding does not refresh DisplayText in the view.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    /// <summary>
    /// ICコンボアイテムクラス
    /// </summary>
    /// 
    public class ICCardComboItemEntity : INotifyPropertyChanged
    {
        /// <summary>選択値表示パス名</summary>
        /// <remarks>コンボボックスの選択値取得用</remarks>
        public const string SELECTED_VALUE_PATH_NAME = "ICCardNo";

        /// <summary>表示パス名</summary>
        /// <remarks>コンボボックスの表示用</remarks>
        public const string DISPLAY_MEMBER_PATH_NAME = "DisplayText";

        /// <summary>コンボボックスアイテムの表示用文字列（モバイルSuica）</summary>
        public const string COMBO_ITEM_DISPLAY_TEXT_MOBILE_SUICA = "　JRE IDと連携中のモバイルSuica";
        /// <summary>コンボボックスアイテムの表示用文字列（新規登録）</summary>
        private const string COMBO_ITEM_DISPLAY_TEXT_NEW_REGIST = "　新規登録";

        /// <summary>エラーメッセージ</summary>
        private string _errorMessage;

        /// <summary>プロパティ変更イベント</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the null-conditional call skips raising, and CallerMemberName
            // fills in the calling property's name when no name is passed.
            PropertyChanged?.Invoke(
                this,
                new PropertyChangedEventArgs(propertyName)
                );
        }

        /// <summary>
        /// 交通系ICカード番号プロパティ
        /// </summary>
        public string ICCardNo { get; set; }

        /// <summary>
        /// 表示用文字列
        /// </summary>
        public string DisplayText
        {
            get
            {
                // The mobile Suica flag is tested first, so an item with both flags true shows the
                // mobile Suica text; neither special item ever shows a card number.
                if (IsMobileSuicaItem)
                {
                    // モバイルSuica使用の場合
                    return COMBO_ITEM_DISPLAY_TEXT_MOBILE_SUICA;
                }
                else if (IsNewRegistItem)
                {
                    // 新規登録の場合
                    return COMBO_ITEM_DISPLAY_TEXT_NEW_REGIST;
                }
                else
                {
                    // With Aisho set, the result is a full-width space, the Aisho, a full-width
                    // colon, then ICCardNo as converted by ConvertIDiViewFormat; with null or
                    // empty Aisho the label and colon are dropped and only the leading space and
                    // converted number remain.
                    if (!string.IsNullOrEmpty(Aisho))
                    {
                        // ICカードの場合
                        return "　" + Aisho + "：" + BusinessCommon.Share.IDiViewFormatConverter.ConvertIDiViewFormat(ICCardNo);
                    }
                    else
                    {
                        // ICカードの場合（符号なし）
                        return "　" + BusinessCommon.Share.IDiViewFormatConverter.ConvertIDiViewFormat(ICCardNo);
                    }
                }
            }
        }

        /// <summary>
        /// 符号プロパティ
        /// </summary>
        public string Aisho { get; set; }

        /// <summary>
        /// 新規登録フラグ
        /// </summary>
        public bool IsNewRegistItem { get; set; }

        /// <summary>
        /// モバイルSuica使用フラグ
        /// </summary>
        public bool IsMobileSuicaItem { get; set; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                // Raised on every set, even when the value is unchanged. IDiInfomationEntity reads
                // this message through its combined ErrorMessage, but only re-raises that when its
                // selection or its own IDi message changes.
                _errorMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// IDi紐づけ情報のJininKbnを格納する
        /// ここでは利用しない
        /// GetRelationListの戻り値のために必要
        /// </summary>
        public string JininKbn { get; set; }

        /// <summary>
        /// 交通系ICカード画像ファイル名
        /// </summary>
        public string ICCardImageFileName { get; set; }
    }
}
