using SkiaSharp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    /// <summary>
    /// 撮影画像の切り取り範囲
    /// </summary>
    public class CroppingRectangle
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aRect">切り取り範囲</param>
        /// <param name="aAspectRatio">縦横比（null は指定なし）</param>
        public CroppingRectangle(SKRect aRect, float? aAspectRatio)
        {
            Rect = aRect;
            AspectRatio = aAspectRatio;
        }

        /// <summary>切り取り範囲</summary>
        public SKRect Rect { get; set; }

        /// <summary>縦横比</summary>
        public float? AspectRatio { get; }
    }
}
