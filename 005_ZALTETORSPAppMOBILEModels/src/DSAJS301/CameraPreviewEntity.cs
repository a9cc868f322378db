namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    /// <summary>
    /// カメラプレビューBinding用のEntityクラス
    /// </summary>
    public class CameraPreviewEntity
    {
        /// <summary>
        /// Guide矩形の上端位置
        /// </summary>
        public double TopHeight { get; set; }

        /// <summary>
        /// Guide矩形の高さ
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Guide矩形の幅
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Guide矩形
        /// </summary>
        public System.Drawing.Rectangle Bounds { get; set; }

        /// <summary>
        /// CaptureImage表示状態
        /// </summary>
        public bool Image_IsVisible { get; set; }

        /// <summary>
        /// CaptureImage表示Data
        /// </summary>
        public Microsoft.Maui.Controls.ImageSource CaptureImage { get; set; }
    }
}
