/*
 * Answers web API and OCR requests from local data instead of a network call. Each web call
 * validates the request list, builds a DtcIfdata from the shared data store in MakeSendData, and
 * then hands it to StoreReceiveData. StoreReceiveData picks an embedded JSON resource by ApiId and
 * writes every returned Param into the store under its type name. The ILocalDataStore given to the
 * constructor is therefore both the source of request parameters and the only channel for results.
 * Callers read results from the store; the returned value is SRC_OK with HttpStatusCode.OK
 * whenever validation passes.
 */
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTI;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.Net;
using System.Reflection;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller
{


    public class WebCommunicationProtoControler : IWebCommunicationControler
    {
        public const int SRC_NORM_NORM = 0;
        /// <summary>
        /// Shared with the rest of the app and never replaced after construction. It must already
        /// hold a DtcIfdata, plus a DtaPHCond for AI-202 and AI-301, before any web call is made.
        /// </summary>
        private ILocalDataStore ilocalDataStore;

        //コンストラクタでローカルデータストアのインスタンスを受け取る
        public WebCommunicationProtoControler(ILocalDataStore aLds)
        {
            this.ilocalDataStore = aLds;
        }
        /// <summary>
        /// Accepts the client info and keeps nothing, so calling it changes no state.
        /// </summary>
        public void SetWebClinentInfo(WebClinentInfo aInfo)
        {
        }
        #region 他モジュール公開

        /// <summary>
        /// Despite the Async suffix, this runs synchronously and returns only after the store has
        /// been updated. In aList, index 0 is the API id, index 1 is a method name that must be
        /// non-empty, and index 2 is not read here. From index 3 onward come type names whose
        /// stored objects become request parameters.
        /// </summary>
        public WebCommunicationControlerResult CallWebApiToResponseAsync(List<string> aList, NameValueCollection? nvcQueryString = null)
        {
            if (aList == null || aList.Count == 0)
            {
                // An empty or null list stops here, before any indexing. A one-element list passes
                // this check but throws ArgumentOutOfRangeException at the aList[1] check below.
                throw new Exception("aList is Null or Empty");
            }

            // apiIdはaList[0]に入っている想定
            string apiId = aList[0];

            if (string.IsNullOrEmpty(apiId))
            {
                throw new Exception("apiId is Null or Empty");
            }

            // methodはaList[1]に入っている想定（使わないけど
            if ((string.IsNullOrEmpty(aList[1])))
            {
                throw new Exception("method is Null or Empty");
            }

            // apiIdを基にmethodと送信データを生成する
            DtcIfdata sendData = MakeSendData(aList, apiId);

            // 返ってきたJSONをJEISIFDATAとしてTypeごとにデシリアライズしてLocalDataStoreに予め上書き
            StoreReceiveData(sendData);

            // Success is reported whether StoreReceiveData loaded a resource, skipped the id or
            // returned early, so the store contents are the only sign of what happened.
            return new WebCommunicationControlerResult { result = WebCommunicationControlerResult.SRC_OK, HttpStatusCode = HttpStatusCode.OK };
        }

        public void CallOCRApiAsync(byte[] imageData)
        {
            OCRResult result = new OCRResult();
            result.HttpStatusCode = HttpStatusCode.OK;
            result.NumOfCharTotal = 4;
            result.NumOfCharValid = 4;
            result.Results = new OCRResultString[] {
                new OCRResultString() {IsValid=true, ValidChar="JE33A" },
                new OCRResultString() {IsValid=true, ValidChar="9180" },
                new OCRResultString() {IsValid=true, ValidChar="3260" },
                new OCRResultString() {IsValid=true, ValidChar="2579" }
            };
            // The OCR result reaches callers only through the data store, since the method returns
            // nothing.
            ilocalDataStore.SetDataStore(result);
            return;
        }


        #endregion

        #region 他モジュールprivate関数
        /// <summary>
        /// 送信データを作成します
        /// </summary>
        /// <param name="aList"></param>
        /// <param name="apiKey"></param>
        /// <returns></returns>
        private DtcIfdata MakeSendData(List<string> aList, string apiKey)
        {
            // Params is reset to null first, so a list of three or fewer entries yields a request
            // with no parameters.
            DtcIfdata retDtcIfdata = ilocalDataStore.GetDataStore<DtcIfdata>();
            retDtcIfdata.ApiId = apiKey;
            retDtcIfdata.Params = null;
            // リストの4番目以降を順番に調べていき、
            // APIに必要な引数には、データストア内の値をセットしていく
            if (aList.Count > 3)
            {
                List<Param> lParam = new List<Param>();
                // Example: aList = [id, method, x, TypeA, TypeB] gives two Params, TypeA then
                // TypeB. Each Param's Data is the object the store holds under that name, and
                // index 2 (x) is skipped.
                for (int i = 3; i < aList.Count; i++)
                {
                    //i番目のタイプ名を取得
                    string typeFullName = aList[i];
                    Param param = new Param();
                    param.Type = typeFullName;
                    param.Data = ilocalDataStore.GetObjectKeyStore(typeFullName);

                    lParam.Add(param);
                }
                retDtcIfdata.Params = lParam.ToArray();
            }
            return retDtcIfdata;
        }

        /// <summary>
        /// JSONデータをJEIS.SPApp.ONPRE.Common.API.Model.DTC.DtcIfdataにデシリアライズし
        /// Data型ごとにローカルデータストアに書き込みを行います
        /// </summary>
        /// <param name="dtcIfdata"></param>
        /// <returns></returns>
        private void StoreReceiveData(DtcIfdata dtcIfdata)
        {
            // A null request only logs, leaving the store untouched.
            if (dtcIfdata == null)
            {
                ConsoleLog.WriteLine("DtcIfdata isNull!! ");
                return;
            }
            Assembly assembly = this.GetType().Assembly;
            // The resource name is built from the ApiId; for example, ApiId AI-005 maps to the
            // resource ending in TestJsonData.AI-005.json.
            string jsonPath = "ZALTETOR.SPApp.MOBILE.Main.Moc.TestJsonData." + dtcIfdata.ApiId + ".json";

            // 特殊ファイルの条件分岐
            if (dtcIfdata.ApiId == "AI-202")
            {
                // AI-202 and AI-301 switch to a _2 resource when JEkiMei and KEkiMei equal two
                // specific strings; a null JEkiMei throws NullReferenceException at Equals.
                DtaPHCond phCond = ilocalDataStore.GetDataStore<DtaPHCond>();

                if (phCond.JEkiMei.Equals("茅ケ崎") && phCond.KEkiMei.Equals("東京"))
                {
                    jsonPath = "ZALTETOR.SPApp.MOBILE.Main.Moc.TestJsonData.AI-202_2.json";
                }
            }
            else if (dtcIfdata.ApiId == "AI-301")
            {
                DtaPHCond phCond = ilocalDataStore.GetDataStore<DtaPHCond>();

                if (phCond.JEkiMei.Equals("茅ケ崎") && phCond.KEkiMei.Equals("東京"))
                {
                    jsonPath = "ZALTETOR.SPApp.MOBILE.Main.Moc.TestJsonData.AI-301_2.json";
                }
            }

            // This stays null for any ApiId outside the first case group, so the write-back below
            // is skipped and an unlisted id updates nothing.
            DtcIfdata? dtcIfdataFromJson = null;
            // javaでいうところのswitch文での文字列活用
            switch (dtcIfdata.ApiId)
            {
                // Ids in this group deserialize their embedded JSON. If the resource is missing,
                // GetManifestResourceStream returns null and the StreamReader constructor throws.
                case "AI-001":
                case "AI-002":
                case "AI-005":
                case "AI-006":
                case "AI-102":
                case "AI-114":
                case "AI-115":
                case "AI-151":
                case "AI-153":
                case "AI-154":
                case "AI-202":
                case "AI-203":
                case "AI-301":
                case "AI-302":
                case "AI-303":
                case "AI-305":
                case "AI-306":
                case "AI-311":
                case "AI-307":
                case "AI-401":
                case "AI-404":
                case "AI-411":
                case "AI-412":
                case "AI-420":
                case "AI-421":
                case "AI-422":
                case "AI-423":
                case "AI-426":
                case "AI-510":
                case "AI-603":
                case "AI-605":
                case "AI-801":
                case "WEB-002":
                    using (var sr = new StreamReader(assembly.GetManifestResourceStream(jsonPath)))
                    {
                        dtcIfdataFromJson = JsonConvert.DeserializeObject<DtcIfdata>(sr.ReadToEnd());
                        sr.Close();
                    }
                    break;
                // These ids return before any write, so the data store keeps whatever it already
                // held.
                case "AI-003":
                case "AI-007":
                case "AI-110":
                case "AI-111":
                case "AI-116":
                case "AI-116_P":
                case "AI-117":
                case "AI-400":
                case "AI-402":
                case "AI-403":
                case "AI-405":
                case "AI-406":
                case "AI-407":
                case "AI-408":
                case "AI-409":
                case "AI-410":
                    return;
                // These ids also return early with no store update, the same as the previous
                // group.
                case "AI-424":
                case "AI-425":
                case "AI-427":
                case "AI-601":
                case "AI-604":
                case "AI-701":
                case "AI-702":
                case "AI-703":
                case "AI-704":
                case "AI-706":
                case "AI-711":
                case "AI-802":
                case "AI-802_P":
                case "AI-802_D":
                    return;
            }

            // Jsonファイルから取得得た、ZALTETOR.SPApp.ONPRE.Common.APIModel.DTC.DtcIfdataのParamデータ
            // Paramデータは<Type、Data>で構成されている
            if (dtcIfdataFromJson != null && dtcIfdataFromJson.Params != null)
            {
                // ZALTETOR Dataを回す、タイプ名が存在するデータストアなら全件上書き

                foreach (var param in dtcIfdataFromJson.Params)
                {

                    //パラメータDataをシリアライズ
                    string jsonData = JsonConvert.SerializeObject(param.Data);
                    // ParamのTypeをキーにしてデータストアの型取得
                    Type? convertType = this.ilocalDataStore.GetTypeKeyStore(param.Type);

                    // DataStoreから型が変わるとデシリアライズが効かなくなるので
                    // デシリアライズできなかったら初期化したオブジェクト（値はnull)を書き込む
                    var obj = JsonConvert.DeserializeObject(jsonData, convertType!) ?? Activator.CreateInstance(convertType!);

                    // TypeをキーにDataをローカルデータストアに登録
                    this.ilocalDataStore.SetObjectKeyStore(param.Type, obj);

                }

                // Before this point, each Param's Data was round-tripped through JSON into the
                // type the store registers for its Type name, with a fresh default instance used
                // whenever deserialization gives null. Params is then cleared so that the stored
                // envelope keeps ApiId while per-type data lives only under its own keys.
                dtcIfdataFromJson.Params = null;
                ilocalDataStore.SetDataStore(dtcIfdataFromJson);
            }
        }
        /// <summary>
        /// Runs the same validation, send-data build and store update as CallWebApiToResponseAsync
        /// without a query string. The body contains no token handling of its own.
        /// </summary>
        public WebCommunicationControlerResult CallWebApiToResponseAsyncForcedAccessTokenRefresh(List<string> aList)
        {
            if (aList == null || aList.Count == 0)
            {
                throw new Exception("aList is Null or Empty");
            }

            // apiIdはaList[0]に入っている想定
            string apiId = aList[0];

            if (string.IsNullOrEmpty(apiId))
            {
                throw new Exception("apiId is Null or Empty");
            }

            // methodはaList[1]に入っている想定（使わないけど
            if ((string.IsNullOrEmpty(aList[1])))
            {
                throw new Exception("method is Null or Empty");
            }

            // apiIdを基にmethodと送信データを生成する
            DtcIfdata sendData = MakeSendData(aList, apiId);

            // 返ってきたJSONをJEISIFDATAとしてTypeごとにデシリアライズしてLocalDataStoreに予め上書き
            StoreReceiveData(sendData);

            // Like the other entry point, this reports SRC_OK with HttpStatusCode.OK whatever
            // StoreReceiveData did.
            return new WebCommunicationControlerResult { result = WebCommunicationControlerResult.SRC_OK, HttpStatusCode = HttpStatusCode.OK };

        }
    }
    #endregion
}
