/*
 * Decodes captured image bytes into a SkiaSharp bitmap and hands out copies of one rectangular
 * region of it. The constructor builds the crop rectangle from the full decoded width and height.
 * CroppedBitmap and TrimmingRectangle both return a new bitmap drawn from that rectangle, and the
 * finalizer disposes the decoded bitmap.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using SkiaSharp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    public class CameraPreviewCapture
    {
        private CroppingRectangle croppingRectangle;
        
        private SKBitmap sKBitmap;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aBytes"></param>
        public CameraPreviewCapture(byte[] aBytes)
        {
            ConsoleLog.WriteLine("[CameraPreviewCapture]CameraPreviewCapture");
            // SKBitmap.Decode returns null for bytes it cannot decode, and the Width read on the
            // next line then throws.
            sKBitmap = SKBitmap.Decode(aBytes);
            SKRect selectLayout = new SKRect(0, 0, sKBitmap.Width, sKBitmap.Height);
            croppingRectangle = new CroppingRectangle(selectLayout, null);                
        }

        /// <summary>
        /// Cropped画像取得
        /// </summary>
        public SKBitmap CroppedBitmap
        {
            get
            {
                var r = croppingRectangle.Rect;
                // Each read allocates a new bitmap sized to the rectangle, with fractions
                // truncated by the int cast, and the caller owns it.
                var bitmap = new SKBitmap((int)r.Width, (int)r.Height, false);
                var dest = new SKRect(0, 0, r.Width, r.Height);
                var source = new SKRect(r.Left, r.Top, r.Right, r.Bottom);

                using (var canvas = new SKCanvas(bitmap))
                {
                    // Copies the source region to the origin, so a 100x50 region at (10,20)
                    // becomes a 100x50 bitmap of those pixels.
                    canvas.DrawBitmap(sKBitmap, source, dest, null);
                }

                return bitmap;
            }
        }

        /// <summary>
        /// トリミング処理
        /// </summary>
        /// <param name="aStartY"></param>
        /// <param name="aEndY"></param>
        /// <param name="aStartX"></param>
        /// <param name="aEndX"></param>
        /// <returns></returns>
        public SKBitmap TrimmingRectangle(double aStartY,double aEndY,double aStartX ,double aEndX)
        {
            ConsoleLog.WriteLine("[CameraPreviewCapture]TrimmingRectangle");
            var startPoint = new SKPoint((float)(aEndX - aStartX), (float)(aEndY - aStartY));
            // Returns the same copy CroppedBitmap gives, taken from the rectangle set in the
            // constructor.
            return CroppedBitmap;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CameraPreviewCapture()
        {
            ConsoleLog.WriteLine("[CameraPreviewCapture]~CameraPreviewCapture");
            //dispose
            sKBitmap.Dispose();
        }
    }
}
