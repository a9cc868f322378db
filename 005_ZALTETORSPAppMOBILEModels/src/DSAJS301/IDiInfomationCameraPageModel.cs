/*
 * Runs text recognition for a captured image on a worker thread, passing the bytes to the view
 * model's web communication controller. It then reads the OCRResult held in the local data store
 * and reports a status code through the callback on the app dispatcher.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZXing;
using ZXing.QrCode;

//========================================================
//業務用名前空間
//========================================================

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    public class IDiInfomationCameraPageModel : BusinessCommon.Model.BusinessModel
    {
        public IDiInfomationCameraPageModel(ViewModelBase aVm, string modelId = "") : base(aVm, modelId)
        {
        }

        /// <summary>
        /// ICカード券面の文字認識（OCRサーバーに画像を送り、結果 OCRResult をデータストアに格納する）
        /// </summary>
        /// <param name="aData">撮影画像</param>
        /// <param name="aFunction">完了時Callback（認識文字列があれば RESULT_OK）</param>
        public void ResultOfReadingCharacterStringInImageData(byte[] aData, WebApiAction aFunction)
        {
            var controler = _viewmodel?.webCommunicationControlera;
            System.Threading.Tasks.Task.Run(() =>
            {
                controler?.CallOCRApiAsync(aData);
                var result = localDataStore?.GetDataStore<Common.WebCommunication.Client.OCRResult>();
                // RESULT_OK needs at least one entry in Results; a null store, null result, null
                // Results or an empty array all give -1.
                int code = (result?.Results != null && result.Results.Length > 0) ? (int)WebApiResult.RESULT_OK : -1;
                // If Application.Current is null, the callback is never invoked.
                Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(() => aFunction?.Invoke(code));
            });
        }
    }
}
