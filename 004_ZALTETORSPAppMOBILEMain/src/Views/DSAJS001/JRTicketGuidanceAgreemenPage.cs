/*
 * Shows a web page in a CustomHybridWebView, built in the constructor from the given address and
 * user agent, and passes page events to the splash view model. Failed loads raise
 * "Event_UpdateNotification". Once the page appears, JSON messages from its script are parsed, and
 * one whose "name" is the agree-to-terms value raises "Event_JRTicketInfoUpdate".
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS001;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ErrorEventArgs = ZALTETOR.SPApp.MOBILE.Common.ErrorEventArgs;
using ErrorEventHandler = ZALTETOR.SPApp.MOBILE.Common.ErrorEventHandler;
namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001
{
    /// <summary>
    /// ブラウザへの出力/ブラウザからの入力画面
    /// </summary>
    public class JRTicketGuidanceAgreemenPage : ContentPage
    {
        private SplashPageViewModel _viewmodel;

        private CustomHybridWebView hybridWebView = null;

        private string _pageurl { get; set; } = string.Empty;
        private string _useragent { get; set; } = string.Empty;

        public JRTicketGuidanceAgreemenPage(SplashPageViewModel avml,string aUrl, string aUserAgent = "")
        {
            _pageurl = aUrl;
            _useragent = aUserAgent;
            _viewmodel = avml;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.hybridWebView = new CustomHybridWebView
            {
                Uri = _pageurl,
                UserAgent = _useragent
            };

            hybridWebView.ErrorEvent += new ErrorEventHandler(ErrorLoadPage);

            this.Padding = new Thickness(0, 40, 0, 0);

            Content = this.hybridWebView;           
        }
        
        public void ErrorLoadPage(ErrorEventArgs e)
        {
            // Status 200 (OK) and 304 (not modified, served from cache) count as successful loads,
            // so only other codes notify the view model.
            if (e.ErrorCode!=200 && e.ErrorCode!=304)
            {
                ((ViewModelBase)_viewmodel).ViewModelSelfEvent("Event_UpdateNotification");
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The callback receives the raw JSON string that the page's script posts through the
            // web view bridge.
            hybridWebView.RegisterAction(json =>
            {
                ConsoleLog.WriteLine("javascript interface:" + json);

                try
                {
                    // A message that is valid JSON but not an object, such as "[1]", makes this
                    // cast throw. The catch below logs it, so the exception does not escape the
                    // callback.
                    JObject obj = (JObject)JsonConvert.DeserializeObject(json);
                    ConsoleLog.WriteLineOsv("3-24", "(JObject)JsonConvert.DeserializeObject() param = " + obj);
                    // A missing "name" gives null, which matches neither branch, so the message is
                    // ignored.
                    string strName = obj["name"]?.ToString();
                    if (strName == "EKInet_app_home")
                    {
                        App_home(obj);
                    }
                    else if (strName == "EKInet_app_agreeToTerms")
                    {
                        App_agreeToTerms(obj);
                    }
                }
                catch (Exception ex)
                {
                    ConsoleLog.WriteLine(ex.Message);
                }
            });
        }

        protected void App_home(JObject arg)
        {

        }
        protected void App_agreeToTerms(JObject arg)
        {
            ((ViewModelBase)_viewmodel).ViewModelSelfEvent("Event_JRTicketInfoUpdate");
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the hardware back button cannot
            // leave this page.
            return true;
        }
    }
}
