/*
 * Shows the receipt PDF for the names saved by DSAJS501. Start-up makes the AI-006 call, then
 * AI-425, then LoadPdfToScreen, which decodes the base64 Ryopdf from DtaTKRcpt. On Android the
 * bytes are handed to IPdfService and read back into a MemoryStream; on iOS they are written to a
 * file in the documents folder and opened for reading. The stream goes into the entity's
 * PdfDocumentStream. The back button, the back key and the error dialog all set TransitionParent
 * to DSAJS502 and open DSAJS501, so that screen restores its typed names.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.files;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS502;

/// <summary>
/// ViewModel of DSAJS502
/// </summary>
public class ReceiptIssuePageViewModel : BusinessViewModel
{
    private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "CallBackBusinessDateProcessing";
    private const string STRING_PREFIX_PDF = "えきねっと領収書_";
    public const string HTTP_ERROR = "ERROR";
    public const string SCREEN_ID_REQUEST = "ID";
    public const string ERROR_BTN_TO_RECEIPTINPUT = "宛名入力画面に戻る";
    private const int PosID_BACK_TO_DSAJS501 = 1501;
    private ReceiptIssuePageModel _modelInstance;
    private ReceiptIssuePageEntity _entityIni = null;
    /// <summary>
    /// Holds the read stream on iOS so that the back paths can dispose it.
    /// </summary>
    FileStream _file;

    public ReceiptIssuePageViewModel(INavigationService navigationService) : base(navigationService,true)
    {
        ViewModelScreenId = "DSAJS502";
        AddCommandFunctionTableBtn("btnBack", ExecButtonFunction(btnBack_OnClicked));
        AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, CallBackBusinessDateProcessing);
        
    }

    protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
    {
        switch(aApiKey)
        {
            case "AI-006":
                // For each API, -101 and the other listed codes show a specific dialog with the
                // button that returns to address input; any code not listed goes to the base
                // handler.
                if (aWebApiErrorCode == -101)
                {
                    BusinessErrornDialog_TimeOut(ERROR_BTN_TO_RECEIPTINPUT, "ホーム画面に戻る");
                }
                else
                {
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                }
                break;
            case "AI-425":
                if(aWebApiErrorCode == -91)
                {
                    BusinessErrornDialog_HighLoad(ERROR_BTN_TO_RECEIPTINPUT,"ホーム画面に戻る");
                }
                else if(aWebApiErrorCode == -101)
                {
                    BusinessErrornDialog_TimeOut(ERROR_BTN_TO_RECEIPTINPUT,"ホーム画面に戻る");

                }
                else if(aWebApiErrorCode == -92)
                {
                    BusinessErrornDialog_HighLoadError(ERROR_BTN_TO_RECEIPTINPUT,"ホーム画面に戻る");
                }
                else if (aWebApiErrorCode == -1)
                {
                    // -1 shows the JRTicketServiceError dialog only when DtcIfdata.Ans is "3", a
                    // value the model reset before the call.
                    if (localDataStore.GetDataStore<ONPRE.Common.API.Model.DTC.DtcIfdata>().Ans == "3")
                    {
                        BusinessErrornDialog_JRTicketServiceError(ERROR_BTN_TO_RECEIPTINPUT, "ホーム画面に戻る");
                    }
                    else
                    {
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                }
                else
                {
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);

                }
                break;
            default:
                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                break;
        }
    }

    private void CallBackBusinessInitializationProcessing()
    {
        ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
    }

    private async Task CallBackBusinessDateProcessing()
    {
        // Starts AI-425 only after AI-006 has completed, and loads the PDF when it finishes.
        _modelInstance.ReceiptIssueAPIProzessing(LoadPdfToScreen);
        await Task.Delay(1);
    }

    /// <summary>
    /// PDFをクラスに詰める
    /// </summary>
    public void LoadPdfToScreen()
    {
        var dtatkrcpt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaTKRcpt>();
        // A missing PDF sets ErrCodeRenban to "8035" and shows a dialog whose first button uses
        // position 1501, which DialogResult turns into a return to DSAJS501. The dialog is started
        // on a background task and is not awaited.
        if (string.IsNullOrEmpty(dtatkrcpt.Ryopdf))
        {
            ItemTransferOne(HTTP_ERROR);
            var errCode = MessageIdGeneratorCode();
            var errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018116");
             Task.Run(() =>
                    SpecifyTheReturnDestinationDialogDisplay(errMsg, errCode,
                        ERROR_BTN_TO_RECEIPTINPUT, "ホーム画面に戻る", PosID_BACK_TO_DSAJS501));
        }
        else
        {
            byte[] pc_pdfBytes = Convert.FromBase64String(dtatkrcpt.Ryopdf);
            string folderPath = UserFiles.GetDocumentFolder_Path();
            var yoyakuno = localDataStore.GetDataStore<DtaNadtil>().YoyakuNo;
            // The file name is the prefix plus the YoyakuNo from DtaNadtil, so a later issue for
            // the same reservation overwrites the same file on iOS.
            string fileName = STRING_PREFIX_PDF + yoyakuno + ".pdf";
            string destinationFilePath = string.Empty;
            if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android)
            {
                destinationFilePath = folderPath + "\\" + fileName;
                // On Android the entity is filled later, in CreatedPdfFile, once IPdfService
                // invokes that callback.
                DependencyService.Get<BusinessCommon.Controller.Pdf.IPdfService>().CreateFile(fileName, pc_pdfBytes, CreatedPdfFile);
            }
            else if(Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS)
            {
                destinationFilePath = System.IO.Path.Combine(folderPath, fileName);
                // The write streams are closed by the using blocks before the file is reopened for
                // reading; the read stream stays open for the viewer.
                using(FileStream sw = new FileStream(destinationFilePath, FileMode.Create, FileAccess.Write))
                {
                    using (BinaryWriter writer = new BinaryWriter(sw))
                    {
                        writer.Write(pc_pdfBytes, 0, pc_pdfBytes.Length);
                    }
                }
                if (File.Exists(destinationFilePath))
                {
                    _file = new FileStream(destinationFilePath, FileMode.Open, FileAccess.Read);

                    _entityIni.PdfDocumentStream = _file;
                    this.EntScreenData = _entityIni;
                    InitializeCommunicationCompleted(false);
                }
            }
        }
    }

    private void CreatedPdfFile()
    {
        // Wraps the bytes from IPdfService.GetPdfData in a MemoryStream and publishes the entity,
        // which completes initialisation the same way as the iOS branch.
        var msData = new MemoryStream(DependencyService.Get<BusinessCommon.Controller.Pdf.IPdfService>().GetPdfData());
        _entityIni.PdfDocumentStream = msData;
        this.EntScreenData = _entityIni;
        InitializeCommunicationCompleted(false);
    }
    public ReceiptIssuePageEntity EntScreenData
    {
        get { return this._entityIni; }
        set { 
            this._entityIni = value;
            this.OnPropertyChanged();
            }
    }

    public override Task InitializeAsync(object navigationData)
    {
        EntScreenData = new ReceiptIssuePageEntity();
        _modelInstance = new ReceiptIssuePageModel(this, "DSAJS502");
        return base.InitializeAsync(navigationData);
    }

    public override Task InitialProcessingStartAsync()
    {
        _modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
        return base.InitialProcessingStartAsync();
    }

    /// <summary>
    /// バックキーが押下時される処理
    /// </summary>
    /// <returns></returns>
    public override bool OnBackKeyPressed()
    {
        if (PageIsVisible)
        {
            // The streams are released before leaving, and TransitionParent is set to DSAJS502 so
            // DSAJS501 refills its lines from DtaTKRcpt.
            _file?.Dispose();
            _file?.Close();
            EntScreenData.PdfDocumentStream?.Dispose();
            EntScreenData.PdfDocumentStream?.Close();
            // 宛名入力画面に戻る

            ItemTransferOne(SCREEN_ID_REQUEST);
            navigationService.NavigateChangeModalViewAsync<Models.DSAJS501.ReceiptAddressInputPageViewModel>();

        }
        // Returns true without calling the base handler, whether or not the page is visible.
        return true;
    }

    private async Task btnBack_OnClicked()
    {
        _file?.Dispose();
        _file?.Close();
        EntScreenData.PdfDocumentStream?.Dispose();
        EntScreenData.PdfDocumentStream?.Close();
        //宛名入力画面に遷移する
        ItemTransferOne(SCREEN_ID_REQUEST);
        await navigationService.NavigateChangeModalViewAsync<Models.DSAJS501.ReceiptAddressInputPageViewModel>();
    }

    public override void DialogResult(int aPos)
    {
        // Position 1501, or position 0, disposes the iOS stream and returns to DSAJS501; other
        // positions go to the base handler.
        if (aPos == PosID_BACK_TO_DSAJS501 || aPos == 0)
        {
            if (_file != null)
            {
                _file.Dispose();
            }    
            ItemTransferOne(SCREEN_ID_REQUEST);
           navigationService.NavigateChangeModalViewAsync<Models.DSAJS501.ReceiptAddressInputPageViewModel>();

        } else {
            base.DialogResult(aPos);
        }
        
    }

    public override void Dispose()
    {
        _modelInstance?.Dispose();
        _modelInstance = null;
        ClearProperty(_entityIni);
        _entityIni = null;
        base.Dispose();
    }
    /// <summary>
    /// Sets a field on the DtaScrStt object returned by GetDataStore; any other key does nothing.
    /// </summary>
    public void ItemTransferOne(string toDiffer)
    {
        switch(toDiffer)
        {
            case ReceiptIssuePageViewModel.HTTP_ERROR:
                var itemError = localDataStore.GetDataStore<DtaScrStt>();
                itemError.ErrCodeRenban = "8035";
                break;
            case ReceiptIssuePageViewModel.SCREEN_ID_REQUEST:
                var itemId = localDataStore.GetDataStore<DtaScrStt>();
                itemId.TransitionParent = "DSAJS502";
                break;


        }
    }
}
