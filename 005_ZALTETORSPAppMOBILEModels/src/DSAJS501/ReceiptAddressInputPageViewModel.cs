/*
 * Drives the two-line receipt address screen. Start-up goes InitializeAsync, which creates the
 * model, then InitialProcessingStartAsync, the model's AI-006 call,
 * CallBackBusinessInitializationProcessing, the self event CallBackBusinessDateProcessing,
 * SetScreen and finally UpdateView. SetScreen fills the lines, and CheckInputText enables the
 * issue button when either line has text. Pressing issue validates both lines, then writes the
 * names into DtaTKRcpt and an operation log into DtcIfdata, records DSAJS501 as TransitionParent
 * and opens DSAJS502. DSAJS502 reads that receipt data, and when it returns it sets
 * TransitionParent to DSAJS502 so SetScreen restores the typed names.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System.Text;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS501;

public class ReceiptAddressInputPageViewModel : BusinessViewModel
{
    #region fields
    private ReceiptAddressInputPageModel _modelInstance;
    private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "CallBackBusinessDateProcessing";
    private const string EVENT_UPDATE_VIEW = "UpdateView";
    /// <summary>
    /// Maps the API key to the dialog position used for the retry button; DialogResult matches that
    /// position to rerun start-up.
    /// </summary>
    private Dictionary<string, int> WebApiRetryIdTbl = new Dictionary<string, int> { { "AI-006", PosID_DSAJS501_Retry_Send_AI_KEY_006 } };
    /// <summary>
    /// Read from application resources when the view model is built, so these resource keys must
    /// exist or construction fails.
    /// </summary>
    public Color colorInputError = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
    public Color colorInputErrorText = (Color)Application.Current.Resources["inputErrorTextColorRed"];
    public Color colorCustomGreen = (Color)Application.Current.Resources["colorCustomGreen"];
    private const int PosID_DSAJS501_Retry_Send_AI_KEY_006 = 50106;
    /// <summary>
    /// The error messages are formatted with this value (30), while InputRangeCheck receives 31.
    /// </summary>
    public int MAX_CHARACTER_COUNT = 30;
    public const string OPERATIONLOG_OPERATION_NAME = "ご利用票兼領収書を発行するボタン押下";
    public const string OPRATIONLOG_BUTON_OUTPUT = "ご利用票兼領収書を発行する";
    public const string ERROR_SET_ONE = "SetOne";
    public const string ERROR_SET_TWO = "SetTwo";
    public const string ERROR_CLEAR_ONE = "ClearOne";
    public const string ERROR_CLEAR_TWO = "ClearTwo";
    /// <summary>
    /// Set while an issue press is being handled, so that further taps are dropped.
    /// </summary>
    private bool IssueReceipClicked { get; set; }
    #endregion

    private ReceiptAddressInputEntity _entReceiptAddressInputPage = new ReceiptAddressInputEntity();
    public ReceiptAddressInputEntity EntReceiptAddressInputPage
    {
        get
        {
            return _entReceiptAddressInputPage;
        }
        set
        {
            this._entReceiptAddressInputPage = value;
            this.OnPropertyChanged();
        }
    }      

    public ReceiptAddressInputPageViewModel(INavigationService navigationService) : base(navigationService, false)
    {
        ViewModelScreenId = "DSAJS501";
        AddCommandFunctionTableBtn("btnBack", ExecButtonFunction(BtnBack_OnClicked));
        AddCommandFunctionTableBtn("issueReceipt", ExecButtonFunction(IssueReceipt_OnClicked));
        AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, CallBackBusinessDateProcessing);
        AddCommandFunctionTable(EVENT_UPDATE_VIEW, UpdateView);
    }

    protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
    {
        if (aApiKey == "AI-006")
        {
            // Only -101 from AI-006 gets the retry dialog, whose first button carries position
            // 50106; every other code and API goes to the base handler.
            if (aWebApiErrorCode == -101)
            {
                BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る", WebApiRetryIdTbl[aApiKey], 1);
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
    }

    public override void DialogResult(int pos)
    {
        if (pos == PosID_DSAJS501_Retry_Send_AI_KEY_006)
        {
            // Retry reruns the whole start-up, including the indicator and the AI-006 call, with
            // the same callback.
            _modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
        }
        else
        {
            base.DialogResult(pos);
        }
    }

    private void CallBackBusinessInitializationProcessing()
    {
        ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
    }

    /// <summary>
    /// Raised as a self event once AI-006 completes. It fills the screen first, then raises
    /// UpdateView, which publishes the entity and marks initialisation as complete.
    /// </summary>
    private async Task CallBackBusinessDateProcessing()
    {
        SetScreen();
        ViewModelSelfEvent(EVENT_UPDATE_VIEW);
        await Task.Delay(1);
    }
    /// <summary>
    /// to set screen
    /// </summary>
    public void SetScreen()
    {
        var dtaTKrcpt = localDataStore.GetDataStore<DtaTKRcpt>();
        var backID = localDataStore.GetDataStore<DtaScrStt>();


        // Coming back from DSAJS502 restores the company name and name saved when issue was
        // pressed. Any other entry starts with an empty first line and the user's name on the
        // second.
        if (backID.TransitionParent == "DSAJS502" && dtaTKrcpt !=null)
        {
            _entReceiptAddressInputPage.FirstLineInputText = dtaTKrcpt.CompanyName;
            _entReceiptAddressInputPage.SecondLineInputText = dtaTKrcpt.Name;

        }
        else
        {
            _entReceiptAddressInputPage.FirstLineInputText = string.Empty;
            _entReceiptAddressInputPage.SecondLineInputText = GetName();

        }

        // Sets the button state for the prefilled text, because no text-changed event has fired
        // yet.
        CheckInputText();
    }
    /// <summary>
    /// GetName
    /// </summary>
    /// <returns>first/family name or null empty</returns>
    public string GetName()
    {
        // Family name, a space, then first name. With family "Yamada" and first "Taro" this gives
        // "Yamada Taro"; with only a first name "Taro" it gives " Taro"; with neither, or no user
        // data, it gives an empty string.
        string nameBuilder = string.Empty;
        var dtauser = localDataStore.GetDataStore<DtuUser>();
        string fName = string.IsNullOrEmpty(dtauser?.FirstName) ? string.Empty : dtauser.FirstName;
        string gName = string.IsNullOrEmpty(dtauser?.FamilyName) ? string.Empty : dtauser.FamilyName;
            
        if(!string.IsNullOrEmpty(fName) || !string.IsNullOrEmpty(gName))
        {          
            nameBuilder = gName  + " " + fName ;
        }

        return nameBuilder;
    }

    public async Task IssueBtnEvent()
    {
        string InputText1 = _entReceiptAddressInputPage.FirstLineInputText;
        string InputText2 = _entReceiptAddressInputPage.SecondLineInputText;
        bool InputText1Check = Inputcheck(InputText1);
        bool InputText2Check = Inputcheck(InputText2);
        // Both lines must pass the range and character checks before anything is stored; a null
        // line still goes through all four checks.
        bool RangeCheck1 = Functions.InputRangeCheck(InputText1, MAX_CHARACTER_COUNT+1);
        bool RangeCheck2 = Functions.InputRangeCheck(InputText2, MAX_CHARACTER_COUNT+1);

        if (RangeCheck1 && RangeCheck2 && InputText1Check && InputText2Check)
        {

            SetError(ERROR_CLEAR_ONE, "");
            SetError(ERROR_CLEAR_TWO, "");
            // Order matters here: SetOperationLog reads TransitionParent as the previous screen,
            // so it must run before SetScreenID overwrites it with DSAJS501.
            SetReceiptIssueInformation(InputText1, InputText2);
            SetOperationLog(InputText1, InputText2);
            SetScreenID();


            await navigationService.NavigateChangeModalViewAsync<Models.DSAJS502.ReceiptIssuePageViewModel>();
         
        }
        else
        {
            // Each row shows one message only, and the range check takes priority over the
            // character check. A row that passes has its earlier error cleared.
            if (!RangeCheck1)
            {
                string msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010132");
                msg = String.Format(msg,MAX_CHARACTER_COUNT);
                SetError(ERROR_SET_ONE, msg);
            }else if(!InputText1Check)
            {
                string msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010135");

                SetError(ERROR_SET_ONE, msg);
            }
            else
            {
                SetError(ERROR_CLEAR_ONE, "");

            }
            if (!RangeCheck2)
            {
                string msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010133");
                msg = String.Format(msg, MAX_CHARACTER_COUNT);
                SetError(ERROR_SET_TWO, msg);
            }
            else if (!InputText2Check)
            {
                string msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010136");
                SetError(ERROR_SET_TWO, msg);
            }
            else
            {
                SetError(ERROR_CLEAR_TWO, "");

            }

        }

        // Reassigning the same instance raises PropertyChanged so the bindings pick up the changed
        // error fields.
        EntReceiptAddressInputPage = _entReceiptAddressInputPage;
    }
    /// <summary>
    /// 入力チェックのメソッド
    /// </summary>
    /// <param name="entry"></param>
    /// <returns></returns>
    public bool Inputcheck(string entry)
    {
        // Checks run in order and the first failure returns false: IsHarfKanaIString returning
        // true, or CheckProhibitedString, CheckCharAddedWithJIS2k4 or CheckCP932 returning false.
        if (StringUtil.IsHarfKanaIString(entry, Array.Empty<char>()))
        {
            return false;
        }
        if (!StringUtil.CheckProhibitedString(entry))
        {
            return false;
        }
        if (!StringUtil.CheckCharAddedWithJIS2k4(entry))
        {
            return false;
        }
        if (!StringUtil.CheckCP932(entry))
        {
            return false;
        }
        return true;
    }

    public void SetError(string errorSet, string msg)
    {
        // Keys match the ERROR_ constants. Each row has two visibility flags, and both are set
        // together; an unknown key changes nothing.
        switch (errorSet)
        {
            case "SetOne":
                _entReceiptAddressInputPage.ErrorOneVisible = true;
                _entReceiptAddressInputPage.FirstRowError = msg;
                _entReceiptAddressInputPage.IsVisibleErrorOne = true;
                break;
            case "SetTwo":
                _entReceiptAddressInputPage.ErrorTwoVisible = true;
                _entReceiptAddressInputPage.SecondRowError = msg;
                _entReceiptAddressInputPage.IsVisibleErrorTwo = true;
                break;
            case "ClearOne":
                _entReceiptAddressInputPage.ErrorOneVisible = false;
                _entReceiptAddressInputPage.FirstRowError = "";
                _entReceiptAddressInputPage.IsVisibleErrorOne = false;
                break;
            case "ClearTwo":
                _entReceiptAddressInputPage.ErrorTwoVisible = false;
                _entReceiptAddressInputPage.SecondRowError = "";
                _entReceiptAddressInputPage.IsVisibleErrorTwo = false;
                break;
        }
    }


    private async Task UpdateView()
    {
        this.EntReceiptAddressInputPage = _entReceiptAddressInputPage;
        this.InitializeCommunicationCompleted(false);
        await Task.Delay(1);
    }
    public void CheckFirstInputText(object sender, TextChangedEventArgs e)
    {
        // The entity is set to null in Dispose, so a text change that arrives after disposal is
        // ignored.
        if (_entReceiptAddressInputPage != null)
        {
            CheckInputText();
        }
    }

    public void CheckSecondInputText(object sender, TextChangedEventArgs e)
    {
        if (_entReceiptAddressInputPage != null)
        {
            CheckInputText();
        }
    }
    public void CheckInputText()
    {
        // The button is enabled and green when at least one line is non-empty. When both lines are
        // null or empty it is light gray and disabled.
        if (string.IsNullOrEmpty(_entReceiptAddressInputPage.FirstLineInputText) &&
                string.IsNullOrEmpty(_entReceiptAddressInputPage.SecondLineInputText))
        {
            // ボタンを非エネーブルで表示
            _entReceiptAddressInputPage.IssueButtonBG = Colors.LightGray;
            _entReceiptAddressInputPage.IssueButtonEnabled = false;
        }
        else
        {
            var one = _entReceiptAddressInputPage.FirstLineInputText;
            var two = _entReceiptAddressInputPage.SecondLineInputText;
            if (one != string.Empty || two != string.Empty)
            {
                _entReceiptAddressInputPage.IssueButtonEnabled = true;
                _entReceiptAddressInputPage.IssueButtonBG = colorCustomGreen;
            }
            else
            {
                _entReceiptAddressInputPage.IssueButtonBG = Colors.LightGray;
                _entReceiptAddressInputPage.IssueButtonEnabled = false;
            }

        }
        // Reassigned so PropertyChanged pushes the new button state to the view.
        this.EntReceiptAddressInputPage = _entReceiptAddressInputPage;
    }

    public override Task InitializeAsync(object navigationData)
    {
        _modelInstance = new ReceiptAddressInputPageModel(this, "DSAJS501");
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
            // Dispatched to the UI thread, and not awaited, before the base result is returned.
            Application.Current.Dispatcher.Dispatch(async () =>
            {
                await BtnBack_OnClicked();
            });
        }
        return base.OnBackKeyPressed();
    }

    private async Task BtnBack_OnClicked()
    {
        // Records DSAJS501 as the transition parent before the modal is popped.
        SetScreenID();
        await navigationService.PopModalAsync();
        await Task.Delay(1);
    }

    private async Task IssueReceipt_OnClicked()
    {

        if (IssueReceipClicked == false)
        {

            // The flag stays set during the issue event and for a further 1000 ms, so taps within
            // a second after it finishes are also ignored.
            IssueReceipClicked = true;
            await IssueBtnEvent();
            await Task.Delay(1000);
            IssueReceipClicked = false;
        }

    }

    public override void Dispose()
    {
        _modelInstance?.Dispose();
        _modelInstance = null;
        // Clears the entity's properties and drops it, which is why the text-changed handlers
        // check for null.
        ClearProperty(_entReceiptAddressInputPage);
        _entReceiptAddressInputPage = null;
        base.Dispose();
    }

    public void SetReceiptIssueInformation(string companyName, string name)
    {
        var dtatkrcpt = localDataStore.GetDataStore<DtaTKRcpt>();
        var dtanadtil = localDataStore.GetDataStore<DtaNadtil>();

        // The reservation reference from DtaNadtil is copied alongside the names. An empty second
        // line is stored as null, but the first line is stored as given.
        dtatkrcpt.PnrReference = dtanadtil.PnrRef;
        dtatkrcpt.CompanyName = companyName;
        dtatkrcpt.Name = name;

        if (string.IsNullOrEmpty(name))
        {
            dtatkrcpt.Name = null;

        }

        // The PDF field is cleared, so DSAJS502, which reads Ryopdf, starts without a previously
        // fetched PDF.
        dtatkrcpt.Ryopdf = null;

        localDataStore.SetDataStore(dtatkrcpt);
    }

    public void SetOperationLog(string entry1, string entry2)
    {
        var operationlog = new OperationLog();
        var backID = localDataStore.GetDataStore<DtaScrStt>();
        // Records which screen opened this one, this screen and DSAJS502 as the next screen. The
        // entered lines are logged only as hash fragments, not as text. The log replaces any
        // OperationLog already held in DtcIfdata.
        operationlog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
        operationlog.PrevScreenName = backID.TransitionParent;
        operationlog.ScreenName = "DSAJS501";
        operationlog.NextScreenName = "DSAJS502";
        operationlog.OperationName = OPERATIONLOG_OPERATION_NAME;
        operationlog.Param01 = OPRATIONLOG_BUTON_OUTPUT;
        operationlog.Param02 = GetHashSha256(entry1);
        operationlog.Param03 = GetHashSha256(entry2);

        var operationLogStore = localDataStore.GetDataStore<DtcIfdata>();
        operationLogStore.OperationLog = operationlog;
        localDataStore.SetDataStore(operationLogStore);
    }

    public string GetHashSha256(string str)
    {

        // Null or empty input hashes the empty string. SHA-256 yields 32 bytes, which become 64
        // upper-case hex characters, and Substring(48, 16) keeps the last 16 characters, that is,
        // the last 8 bytes of the hash.
        byte[] strData = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(str) ? string.Empty : str);
        byte[] convertStrData = System.Security.Cryptography.SHA256.Create().ComputeHash(strData);

        StringBuilder strBuilder = new StringBuilder();
        for (int i = 0; i < convertStrData.Length; i++)
        {
            strBuilder.AppendFormat("{0:X2}", convertStrData[i]);
        }
        return strBuilder.ToString().Substring(48, 16);
    }

    public void SetScreenID()
    {
        var backID = localDataStore.GetDataStore<DtaScrStt>();
        // DSAJS502 and SetOperationLog read this value to know which screen came before.
        backID.TransitionParent = "DSAJS501";
        localDataStore.SetDataStore(backID);

    }

}
