/*
 * Drives a modal camera screen that photographs a card, sends the image for character recognition
 * and turns the recognized text into a formatted ID string. The capture button sets CameraFocus
 * from the guide rectangle and moves CaptureStart to START. The preview calls
 * Callback_CaptureCompleted with the image bytes, and the model's recognition callback raises
 * either the recognition-OK or the unrecognizable self-event. Each outcome ends in a popup that
 * offers retry, confirm or leave. Retry re-raises camera start, while confirm and leave write
 * transition data to the local data store before the modal page is popped.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomView;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    /// <summary>
    /// Relies on the base class for localDataStore, navigationService, context and the
    /// ViewModelSelfEvent dispatch.
    /// </summary>
    public class IDiInfomationCameraPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Button ICカード情報入力画面へ戻る.
        /// </summary>
        public const string BUTTON_RETURN_TO_IC_CARD_NEW_REGISTRATION_SCREEN = "ICカード情報入力画面へ戻る";

        /// <summary>
        /// Button もう一度やり直す.
        /// </summary>
        public const string BUTTON_REREAD = "もう一度やり直す";

        /// <summary>
        /// Button button_yes.
        /// </summary>
        public const string BUTTONN_NAME_LOGOUT_YES = "はい";

        /// <summary>
        /// Button button_no.
        /// </summary>
        public const string BUTTON_NAME_LOGOUT_NO = "いいえ";

        /// <summary>
        /// ClassModel
        /// </summary>
        private IDiInfomationCameraPageModel _modelInstance;

        /// <summary>
        /// CaptureGuide
        /// </summary>
        private View _guideView { get; set; }

        /// <summary>
        /// CaptureGuide
        /// </summary>
        public View GuideView
        {
            get { return _guideView; }
            set
            {
                _guideView = value;
                // Change notifications use literal names, so a renamed property needs its string
                // updated too.
                OnPropertyChanged("GuideView");
            }
        }

        /// <summary>
        /// カメラプレビューBinding用のEntityクラス
        /// </summary>
        private CameraPreviewEntity _cameraPreviewEntity { get; set; } = new CameraPreviewEntity();

        /// <summary>
        /// カメラプレビューBinding用のEntityクラス
        /// </summary>
        public CameraPreviewEntity BindingPreviewEntity
        {
            get { return _cameraPreviewEntity; }
            set
            {
                _cameraPreviewEntity = value;
                OnPropertyChanged("BindingPreviewEntity");
            }
        }

        /// <summary>
        /// Capture状態
        /// </summary>
        private CaptureOptions _captureOption { get; set; }

        /// <summary>
        /// Capture開始
        /// </summary>
        public CaptureOptions CaptureStart
        {
            get { return _captureOption; }
            set
            {
                _captureOption = value;
                OnPropertyChanged("CaptureStart");
                // IsEnableCaptureStart has no setter and is derived from CaptureStart, so its
                // change must be raised here for bindings to refresh.
                OnPropertyChanged("IsEnableCaptureStart");
            }
        }

        /// <summary>
        /// Capture停止中
        /// </summary>
        public bool IsEnableCaptureStart
        {
            get
            {
                // Only STOPPED gives true; any other state, such as START or RUNNING, gives false.
                return CaptureStart == CaptureOptions.STOPPED;
            }
        }

        /// <summary>
        /// 撮影範囲
        /// </summary>
        private System.Drawing.Rectangle _cameraFocus { get; set; }

        /// <summary>
        /// 撮影範囲
        /// </summary>
        public System.Drawing.Rectangle CameraFocus
        {
            get { return _cameraFocus; }
            set
            {
                _cameraFocus = value;
                OnPropertyChanged("CameraFocus");
            }
        }

        /// <summary>
        /// CustomCameraPreview
        /// </summary>
        public CustomCameraPreview customCameraPreview { get; set; }

        /// <summary>
        /// PreviewのError結果
        /// </summary>
        /// <param name="error"></param>
        public void CallbackSettingError(string error)
        {
            // Callback破棄
            CustomCameraPreview.CameraSettingError = null;
            ConsoleLog.WriteLine("[DSAJS301-001] CallbackSettingError : " + error);
            // Closes the model's activity indicator, then shows a popup built from comment
            // template 018161 formatted with the current IDiString; its single return button runs
            // EndCameraPreview, and ShowSystemAlertDialog is passed as the last action.
            _modelInstance.DoClosePopUpActivityIndicator();
            // カメラプレビュー開始失敗ダイアログ表示処理
            PopUpAlertDlog popup = new PopUpAlertDlog(
                 string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018161"), IDiString)
                , string.Empty
                , BUTTON_RETURN_TO_IC_CARD_NEW_REGISTRATION_SCREEN
                , new Action(this.EndCameraPreview)
                , string.Empty
                , null
                , new Action(this.ShowSystemAlertDialog)
                );
            // PushAsync is not awaited, so this method returns before the popup appears.
            MopupService.Instance.PushAsync(popup, true);
            return;
        }

        public void CallbackSystemError(string error)
        {
            // Callback破棄
            CustomCameraPreview.CameraSettingError = null;
            ConsoleLog.WriteLine("[DSAJS301-001] CallbackSysTemError : " + error);
            // Unlike CallbackSettingError, no popup with a return button is built here; the base
            // ShowSystemAlertDialog handles the failure.
            _modelInstance.DoClosePopUpActivityIndicator();
            // カメラプレビュー開始失敗ダイアログ表示処理
            ShowSystemAlertDialog();
            return;
        }

        /// <summary>
        /// Captureのcallback結果処理
        /// </summary>
        /// <param name="aData"></param>
        public void Callback_CaptureCompleted(byte[] aData)
        {
            ConsoleLog.WriteLine("[DSAJS301-001]Callback_CaptureCompleted");

            // RUNNING disables capture through IsEnableCaptureStart and tells OnResume to leave
            // the activity indicator open while recognition is in progress.
            _captureOption = CaptureOptions.RUNNING;
            // Assigning through the property raises the change notifications that the field write
            // alone does not.
            CaptureStart = _captureOption;

            // ICCard券面文字認識処理
            _modelInstance.ResultOfReadingCharacterStringInImageData(aData, CallBack_ResultOfReadingCharacterStringInImageData);
        } 

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService"></param>
        public IDiInfomationCameraPageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // The screen id must be set here because InitializeAsync passes it into the model.
            ViewModelScreenId = "DSAJS301-001";
            // Only the back handler is wrapped in ExecButtonFunction; the capture handler is
            // registered directly.
            AddCommandFunctionTableBtn("btnBack", ExecButtonFunction(BtnBack_OnClicked));
            AddCommandFunctionTableBtn("CameraCapture", CameraCapture_OnClicked);
            // Registers handlers under the SELFEVENT_ names that ViewModelSelfEvent is later
            // called with.
            AddCommandFunctionTable(SELFEVENT_CAMERASTART, SelfEvent_CameraStart);
            AddCommandFunctionTable(SELFEVENT_RECOGNITION_OK, SelfEvent_RecognitionOK);
            AddCommandFunctionTable(SELFEVENT_UNRECOGNIZABLE, SelfEvent_Unrecognizable);
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="navigationData"></param>
        /// <returns></returns>
        public override Task InitializeAsync(object navigationData)
        {
            ConsoleLog.WriteLine("[DSAJS301-001]InitializeAsync");
            // The model is created here, not in the constructor, so every handler and callback
            // that uses _modelInstance needs InitializeAsync to have run first.
            _modelInstance = new IDiInfomationCameraPageModel(this, ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 画面表示時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        public override void OnAppearing(object sender, EventArgs eventArgs)
        {
            ConsoleLog.WriteLine("[DSAJS301-001]OnAppearing");
            // Uses the page's first child view type as the guide; if context is not a
            // ContentPageBase, CreateInstance receives null and throws.
            _guideView = Activator.CreateInstance((this.context as ContentPageBase)?.ChildViewInstanceType[0]) as View;
            GuideView = _guideView;
            base.OnAppearing(sender, eventArgs);
            // Camera start then swaps in the second child view type and resets capture to STOPPED.
            ViewModelSelfEvent(SELFEVENT_CAMERASTART);
        }

        /// <summary>
        /// アプリ中断時処理
        /// </summary>
        public override void OnSleep()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]OnSleep");
            // On sleep only the guide is reset to the first child view type; camera start is not
            // raised again until OnResume.
            _guideView = Activator.CreateInstance((this.context as ContentPageBase)?.ChildViewInstanceType[0]) as View;
            GuideView = _guideView;
        }

        /// <summary>
        /// アプリ再開時処理
        /// </summary>
        public override void OnResume()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]OnResume");
            // While recognition is RUNNING the indicator stays open, because the recognition
            // callback closes it; in any other state it is closed here.
            if (CaptureStart != CaptureOptions.RUNNING)
            {
                _modelInstance.DoClosePopUpActivityIndicator();
            }
            _guideView = Activator.CreateInstance((this.context as ContentPageBase)?.ChildViewInstanceType[0]) as View;
            GuideView = _guideView;
            base.OnResume();
            ViewModelSelfEvent(SELFEVENT_CAMERASTART);
        }

        /// <summary>
        /// 戻るボタン押下時処理
        /// </summary>
        /// <returns></returns>
        private async Task BtnBack_OnClicked()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]BtnBack_OnClicked");
            // Records EndCameraPreview transition data, which clears any stored IDi result, before
            // the modal page is popped.
            ItemTransferDtaScrStt("EndCameraPreview");
            CloseCameraPreview();
            await Task.Delay(1);
        }

        /// <summary>
        /// 端末戻るキー押下時処理
        /// </summary>
        /// <returns></returns>
        public override bool OnBackKeyPressed()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]OnBackKeyPressed");
            // The back handler is dispatched to the UI thread and not awaited, so the base result
            // returns before the page is popped.
            Application.Current.Dispatcher.Dispatch(async () =>
            {
                await BtnBack_OnClicked();
            });
            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// 撮影ボタン押下時処理
        /// </summary>
        /// <returns></returns>
        private async Task CameraCapture_OnClicked()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]CameraCapture_OnClicked");
            await MopupService.Instance.PushAsync(new ProgressDialogPage(""), true);
            double topHeight = BindingPreviewEntity.TopHeight;
            double height = BindingPreviewEntity.Height;
            double width = BindingPreviewEntity.Width;
            // Fractions are truncated and x is always 0: a guide with TopHeight 120.7, Width 300.9
            // and Height 190.2 gives Rectangle(0, 120, 300, 190).
            _cameraFocus = new System.Drawing.Rectangle(0, (int)topHeight, (int)width, (int)height);
            CameraFocus = _cameraFocus;
            // Moving to START also makes IsEnableCaptureStart false; the image comes back through
            // Callback_CaptureCompleted.
            CaptureStart = CaptureOptions.START;
            await Task.Delay(1);
        }

        #region SelfEventメソッド定義

        /// <summary>
        /// SelfEVENT CameraStart
        /// </summary>
        public const string SELFEVENT_CAMERASTART = "SelfEvent_CameraStart";

        /// <summary>
        /// SelfEvent CameraStart
        /// </summary>
        /// <returns></returns>
        private async Task SelfEvent_CameraStart()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]SelfEvent_CameraStart");
            // Resets to STOPPED with an empty focus rectangle; this event runs on appearing, on
            // resume and on retry.
            CaptureStart = CaptureOptions.STOPPED;
            CameraFocus = new System.Drawing.Rectangle();
            // Index 1 of the child view types is the guide during preview, while OnAppearing,
            // OnSleep and OnResume set index 0.
            _guideView = Activator.CreateInstance((this.context as ContentPageBase)?.ChildViewInstanceType[1]) as View;

            GuideView = _guideView;

            await Task.Delay(1);
            return;
        }

        /// <summary>
        /// SELFEVENT RecognitionOK
        /// </summary>
        public const string SELFEVENT_RECOGNITION_OK = "SelfEvent_RecognitionOK";

        /// <summary>
        /// SelfEvent RecognitionOK
        /// </summary>
        /// <returns></returns>
        private async Task SelfEvent_RecognitionOK()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]SelfEvent_RecognitionOK");

            //IDiカード認識ダイアログ
            IDiString = GetIDiResult();

            //認識判定
            if (!string.IsNullOrEmpty(IDiString))
            {
                // Template 018045 is formatted with the IDi, and the no and yes labels are passed
                // with RetlyCameraPreview and SuccessCameraPreview in that order.
                PopUpAlertDlog popup = new PopUpAlertDlog(
                    string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018045"), IDiString)
                    , string.Empty
                    , BUTTON_NAME_LOGOUT_NO
                    , BUTTONN_NAME_LOGOUT_YES
                    , new Action(RetlyCameraPreview)
                    , new Action(this.SuccessCameraPreview)
                    , new Action(this.ShowSystemAlertDialog)
                    );
                await MopupService.Instance.PushAsync(popup, true);
            }
            else
            {
                // An empty string means GetIDiResult rejected the text, so it is treated like a
                // failed recognition.
                ViewModelSelfEvent(SELFEVENT_UNRECOGNIZABLE);
            }

            await Task.Delay(1);
            return;
        }

        /// <summary>
        /// SELFEVENT Unrecognizable
        /// </summary>
        public const string SELFEVENT_UNRECOGNIZABLE = "SelfEvent_Unrecognizable";

        /// <summary>
        /// SelfEvent Unrecognizable
        /// </summary>
        /// <returns></returns>
        private async Task SelfEvent_Unrecognizable()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]SelfEvent_Unrecognizable");
            // Offers retry, which re-raises camera start, or leaving through EndCameraPreview,
            // which clears the stored IDi result.
            PopUpAlertDlog popup = new PopUpAlertDlog(
                localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018044")
                , string.Empty
                , BUTTON_REREAD
                , new Action(RetlyCameraPreview)
                , BUTTON_RETURN_TO_IC_CARD_NEW_REGISTRATION_SCREEN
                , new Action(EndCameraPreview)
                , new Action(this.ShowSystemAlertDialog)
                );
            await MopupService.Instance.PushAsync(popup, true);
        }

        /// <summary>
        /// 写真認識処理コールバック
        /// </summary>
        /// <param name="aResult"></param>
        private void CallBack_ResultOfReadingCharacterStringInImageData(int aResult)
        {
            ConsoleLog.WriteLine("[DSAJS301-001]CallBack_ResultOfReadingCharacterStringInImageData");
            // The indicator is closed before either outcome, so the result popups appear without
            // it.
            _modelInstance.DoClosePopUpActivityIndicator();

            // 結果判定
            if (aResult != (int)ModelBase.WebApiResult.RESULT_OK)
            {
                // 認識NG
                ViewModelSelfEvent(SELFEVENT_UNRECOGNIZABLE);
            }
            else
            {
                // 認識OK
                ViewModelSelfEvent(SELFEVENT_RECOGNITION_OK);
            }
            return;
        }
        
        /// <summary>
        /// カメラプレビュー再開始
        /// </summary>
        private void RetlyCameraPreview()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]RetlyCameraPreview");
            // IDiString keeps its previous value until the next recognition succeeds, and the
            // setting-error popup still formats it.
            ViewModelSelfEvent(SELFEVENT_CAMERASTART);
        }

        /// <summary>
        /// 画面終了時処理
        /// </summary>
        private void EndCameraPreview()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]EndCameraPreview");
            ItemTransferDtaScrStt("EndCameraPreview");
            CloseCameraPreview();
        }

        #endregion

        #region プロパティ定義
        /// <summary>
        /// IDi認識文字列
        /// </summary>
        private string IDiString = string.Empty;
        #endregion

        /// <summary>
        /// 認識結果確定時処理
        /// </summary>
        private void SuccessCameraPreview()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]SuccessCameraPreview");
            // The confirmed IDi is stored first; the success case of ItemTransferDtaScrStt leaves
            // IDiRecognitionResult untouched, so the stored value survives.
            OCR_ResultConfirmationCharacterString();
            ItemTransferDtaScrStt("SuccessCameraPreview");
            CloseCameraPreview();
        }

        /// <summary>
        /// カメラプレビュー終了
        /// </summary>
        private void CloseCameraPreview()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]CloseCameraPreview");
            // Clears the static preview callback so it no longer points at this view model after
            // the page closes.
            CustomCameraPreview.CustomCameraPreviewCallBack = null;
            Task.Delay(100);
            navigationService.PopModalAsync(true);
        }

        /// <summary>
        /// ICCardDiの切り出し
        /// </summary>
        /// <returns></returns>
        private string GetIDiResult()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]GetIDiResult");
            // A missing result, or one with fewer than four lines, yields an empty string.
            OCRResult result = localDataStore.GetDataStore<OCRResult>();
            List<OCRResultString> ocrResultList = new List<OCRResultString>();
            //データが存在しない場合
            if (result == null || result.Results == null || result.Results.Length < 4)
            {
                return string.Empty;
            }
            else
            {
                // Takes the last four recognized lines in order: the first must contain a card
                // company string, and each of the other three must be exactly four characters.
                ocrResultList.Add(result.Results[result.Results.Length - 4]);
                ocrResultList.Add(result.Results[result.Results.Length - 3]);
                ocrResultList.Add(result.Results[result.Results.Length - 2]);
                ocrResultList.Add(result.Results[result.Results.Length - 1]);
            }
            Common.DataStore.Setting.AppSetting.AppSettings appSetting = localDataStore.GetDataStore<Common.DataStore.Setting.AppSetting.AppSettings>();
            //カード会社認識文字列
            if (string.Empty.Equals(appSetting.GetAppSettingData("ICCardCompanyStrings")))
            {
                return string.Empty;
            }
            else
            {
                //カード会社認識文字列がない場合
                var addCardCompanyStrings = appSetting.GetAppSettingData("ICCardCompanyStrings").Split(' ');
                bool isCheck = false;
                foreach (var addCardCompanyString in addCardCompanyStrings)
                {
                    if (ocrResultList[0].ValidChar.Contains(addCardCompanyString))
                    {
                        isCheck = true;
                        break;
                    }
                }
                if (!isCheck)
                {
                    return string.Empty;
                }
            }
            //各桁の文字数が規定桁数以外の場合
            if (ocrResultList[1].ValidChar.Length != 4) return string.Empty;
            //各桁の文字数が規定桁数以外の場合
            if (ocrResultList[2].ValidChar.Length != 4) return string.Empty;
            //各桁の文字数が規定桁数以外の場合
            if (ocrResultList[3].ValidChar.Length != 4) return string.Empty;

            //IDi
            string valudChar = string.Empty;
            // The joined text must be 17 characters, so after the three four-character groups the
            // company line must supply exactly 5.
            foreach (OCRResultString ocrResultString in ocrResultList)
            {
                valudChar += ocrResultString.ValidChar;
            }
            //大文字に変換
            valudChar = valudChar.ToUpper();
            //桁数が規定外の場合
            if (valudChar.Length != 17) return string.Empty;

            //区切りスペース挿入位置
            int[] rB = new int[4] { 2, 6, 11, 16 };

            // Spaces go in at 2, 6, 11 and 16 of the growing string, and each insert shifts later
            // characters: ABCDE111122223333 becomes AB CDE111122223333, then AB CDE 111122223333,
            // then AB CDE 1111 22223333, and finally AB CDE 1111 2222 3333.
            foreach (int aNum in rB)
            {
                if (valudChar.Length < aNum) break;
                valudChar = valudChar.Insert(aNum, " ");
            }
            return valudChar;
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        public override void Dispose()
        {
            // Releases the model first, then clears and drops the binding entity and the guide
            // view before base disposal.
            _modelInstance?.Dispose();
            _modelInstance = null;

            ClearProperty(_cameraPreviewEntity);
            _cameraPreviewEntity = null;
            _guideView = null;
            base.Dispose();
        }

        /// <summary>
        /// DtaScrStt情報をItem設定処理
        /// </summary>
        /// <param name="aFunction"></param>
        private void ItemTransferDtaScrStt(string aFunction)
        {
            ConsoleLog.WriteLine("[DSAJS301-001]ItemTransferDtaScrStt");
            DtaScrStt itemData = localDataStore.GetDataStore<DtaScrStt>();

            // Both cases set the parent screen, but only EndCameraPreview clears
            // IDiRecognitionResult; any other name leaves the data as it was.
            switch (aFunction)
            {
                case "SuccessCameraPreview":
                    // 遷移元画面画面
                    itemData.TransitionParent = "DSAJS301";
                    break;

                case "EndCameraPreview":
                    // 遷移元画面画面
                    itemData.TransitionParent = "DSAJS301";

                    // IDi認識結果
                    itemData.IDiRecognitionResult = string.Empty;
                    break;
            }

            // The data is written back even when no case matched.
            localDataStore.SetDataStore<DtaScrStt>(itemData);
        }

        /// <summary>
        /// DtaScrStt情報へIDi認識結果設定処理
        /// </summary>
        private void OCR_ResultConfirmationCharacterString()
        {
            ConsoleLog.WriteLine("[DSAJS301-001]OCR_ResultConfirmationCharacterString");
            DtaScrStt itemData = localDataStore.GetDataStore<DtaScrStt>();
            // Strips the spaces GetIDiResult inserted, so AB CDE 1111 2222 3333 is stored as
            // ABCDE111122223333.
            itemData.IDiRecognitionResult = IDiString.Replace(" ", "");
            localDataStore.SetDataStore<DtaScrStt>(itemData);
        }
    }
}
