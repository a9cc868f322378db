// Stand-in for the device camera preview (DSAJS301-001): the camera is a device. This control shows
// no picture and never delivers a captured frame; the IC card number is entered by hand on DSAJS301.
using System;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomView
{
    /// <summary>
    /// 撮影状態
    /// </summary>
    public enum CaptureOptions
    {
        /// <summary>停止中</summary>
        STOPPED = 0,
        /// <summary>撮影開始</summary>
        START = 1,
        /// <summary>文字認識中</summary>
        RUNNING = 2
    }

    /// <summary>
    /// カメラプレビュー（端末のカメラ。ここでは映像を出さない）
    /// </summary>
    public class CustomCameraPreview : View
    {
        /// <summary>プレビュー開始失敗時のCallback</summary>
        public static Action<string> CameraSettingError { get; set; }

        /// <summary>撮影完了時のCallback（撮影画像）</summary>
        public static Action<byte[]> CustomCameraPreviewCallBack { get; set; }
    }
}
