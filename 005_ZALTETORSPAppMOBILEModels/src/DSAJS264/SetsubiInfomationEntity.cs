/*
 * Holds the icon, texts and seat numbers shown for one facility entry, along with visibility flags
 * and a text colour.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS264
{
    // 設備情報エンティティ
    public class SetsubiInfomationEntity : MOBILE.Common.Base.BaseEntity
    {
        // 設備Icon
        public string SetsubiIcon { get; set; } = default!;
        // 設備タイトル
        public string SetsubiTitleText { get; set; } = default!;
        // 設備サブタイトル
        public string SetsubiSubText { get; set; } = default!;
        // 席を指定するボタンテキスト
        public string SekisyuText { get; set; } = default!;
        // 自由席エリアが非表示の場合、false
        public bool IsVisibleZohyoji { get; set; } = default;
        // 号車番号
        public string GousyaNo { get; set; } = default!;
        // 番
        public string BanNo { get; set; } = default!;
        // 席
        public string SekiNo { get; set; } = default!;

        /// <summary>
        /// The colour is looked up from the application resources when an instance is constructed,
        /// so construction fails if Application.Current is null or the key is missing.
        /// </summary>
        public Color SeetChangeTextColor { get; set; } = (Color)Application.Current!.Resources["colorCustom#222222"];

        /// <summary>
        /// The seat area starts visible, while IsVisibleZohyoji starts false.
        /// </summary>
        public bool IsVisibleSeatArea { get; set; } = true;
    }
}
