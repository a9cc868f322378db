/*
 * Carries the trip details handed to the east Japan service app, checks them and packs them for
 * sending. The twelve public properties are plain pass-through setters, so nothing is checked when
 * a value is assigned. ValidateRouteInformationParam calls one validator per property in a fixed
 * order. Each validator logs its input, then either throws ArgumentException whose ParamName is
 * the matching KEY_ constant or returns true. MakeEastParmData separately turns the properties
 * into an array of name/value EastParm entries, zero-padding month, day, hour and minute to two
 * digits. Packing never runs the validators.
 */
using System.ComponentModel.DataAnnotations;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.ExternalLinkage.ExternalApp
{
    public class EastJapanAppParam 
    {        
        // 東日本不通アプリ仕様書の記載通りに変数を定義
        public const string KEY_COOPERATE       = "COOPERATE";
        public const string KEY_COOPERATE_IOS   = "app.eki.net.com";
        /// <summary>
        /// Each KEY_ constant does two jobs: it is the Name that MakeEastParmData writes, and it is
        /// the ParamName of the exception that the matching validator throws. Renaming one changes
        /// both the outgoing key and the reported error.
        /// </summary>
        public const string KEY_JOUSYAYYYY      = "JOUSYAYYYY";
        public const string KEY_JOUSYAMM        = "JOUSYAMM";
        public const string KEY_JOUSYADD        = "JOUSYADD";
        public const string KEY_HATSUJIHH       = "HATSUJIHH";
        public const string KEY_HATSUJIMM       = "HATSUJIMM";
        public const string KEY_JEKI1           = "JEKI1";
        public const string KEY_KEKI1           = "KEKI1";
        public const string KEY_APPID           = "APPID";
        public const string KEY_TRAINKANA       = "TRAINKANA";
        public const string KEY_TRAINNO         = "TRAINNO";
        public const string KEY_JOGE            = "JOGE";
        public const string KEY_ADULT           = "ADULT";
        public const string KEY_CHILD           = "CHILD";

        //-- メンバー変数定義
        private int _boardingDateYear = -1;                             //JOUSYAYYYY
        /// <summary>
        /// Like the year field above, every int field starts at -1, which is below each validator's
        /// lower bound. An unset number therefore makes ValidateRouteInformationParam throw.
        /// </summary>
        private int _boardingDateMonth = -1;                            //JOUSYAMM
        private int _boardingDateDay = -1;                              //JOUSYADD
        private int _departureTimeHour = -1;                            //HATSUJIHH
        private int _departureTimeMinute = -1;                          //HATSUJIMM
        /// <summary>
        /// String fields start empty, and the station and train-name validators reject empty text.
        /// </summary>
        private string _departureStation = string.Empty;                //JEKI1      
        private string _arrivalStation = string.Empty;                  //KEKI1
        private string _trainName = string.Empty;                       //TRAINKANA
        private int _trainNo = -1;                                      //TRAINNO
        /// <summary>
        /// An empty _upDown passes ValidateParamJoge unless TrainNo is 0.
        /// </summary>
        private string _upDown = string.Empty;                          //JOGE
        private int _numberOfAdult = -1;                                //ADULT
        private int _numberOfChild = -1;                                //CHILD

        //-- Propertyでセットする
        public int BoardingDateYear
        {
            // Getters and setters only pass the value through, so any int or string, including
            // null, is stored as given.
            get { return this._boardingDateYear; }
            set { this._boardingDateYear = value; }
        }

        public int BoardingDateMonth
        {
            get { return this._boardingDateMonth; }
            set { this._boardingDateMonth = value; }
        }

        public int BoardingDateDay
        {
            get { return this._boardingDateDay; }
            set { this._boardingDateDay = value; }
        }

        public int DepartureTimeHour
        {
            get { return this._departureTimeHour; }
            set { this._departureTimeHour = value; }
        }

        public int DepartureTimeMinute
        {
            get { return this._departureTimeMinute; }
            set { this._departureTimeMinute = value; }
        }

        /// <summary>
        /// StringLength is DataAnnotations metadata; it takes effect only when a DataAnnotations
        /// validator is run on this object. The explicit check here is ValidateParamJEki.
        /// </summary>
        [StringLength(4)]
        public string DepartureStation
        {
            get { return this._departureStation; }
            set { this._departureStation = value; }
        }

        [StringLength(4)]
        public string ArrivalStation
        {
            get { return this._arrivalStation; }
            set { this._arrivalStation = value; }
        }

        /// <summary>
        /// The limit of 5 matches the count given to StringUtil in ValidateParamTrainKana.
        /// </summary>
        [StringLength(5)]
        public string TrainName
        {
            get { return this._trainName; }
            set { this._trainName = value; }
        }

        public int TrainNo
        {
            get { return this._trainNo; }
            set { this._trainNo = value; }
        }

        /// <summary>
        /// A length of 1 fits the only non-empty values ValidateParamJoge accepts, "1" and "2".
        /// </summary>
        [StringLength(1)]
        public string UpDown
        {
            get { return this._upDown; }
            set { this._upDown = value; }
        }

        public int NumberOfAdult
        {
            get { return this._numberOfAdult; }
            set { this._numberOfAdult = value; }
        }

        public int NumberOfChild
        {
            get { return this._numberOfChild; }
            set { this._numberOfChild = value; }
        }

        /// <summary>
        /// Param初期化
        /// </summary>
        public EastJapanAppParam() : base()
        {
        }

        /// <summary>
        /// 乗車年(規格外の入力検証)
        /// validate boarding date year
        /// </summary>
        /// <param name="jousyaYYYY">boarding date year</param>
        /// <returns>result</returns>
        public bool ValidateParamJousyaYYYY(int jousyaYYYY)
        {
            // The input is logged before any check, so rejected values also appear in the log.
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamJousyaYYYY() param = " + jousyaYYYY.ToString());
            // Accepted range is 0 to 9999. For example, 2024 returns true, while -1 throws with
            // ParamName "JOUSYAYYYY". No validator returns false; every failure is an exception.
            if (jousyaYYYY < 0)
            {
                throw new ArgumentException("Invalid parameter", KEY_JOUSYAYYYY);
            }
            if (jousyaYYYY > 9999)
            {
                throw new ArgumentException("Invalid parameter", KEY_JOUSYAYYYY);
            }
            return true;
        }

        /// <summary>
        /// 乗車月(規格外の入力検証)
        /// validate boarding date month
        /// </summary>
        /// <param name="jousyaMM">boarding date month</param>
        /// <returns>result</returns>
        public bool ValidateParamJousyaMM(int jousyaMM)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamJousyaMM() param = " + jousyaMM.ToString());
            // Accepted range is 1 to 12, so 0 and 13 both throw.
            if (jousyaMM < 1)
            {
                throw new ArgumentException("Invalid parameter", KEY_JOUSYAMM);
            }
            if (jousyaMM > 12)
            {
                throw new ArgumentException("Invalid parameter", KEY_JOUSYAMM);
            }
            return true;
        }

        /// <summary>
        /// 乗車日(規格外の入力検証)
        /// validate boarding date day
        /// </summary>
        /// <param name="jousyaDD">boarding date day</param>
        /// <returns>result</returns>
        public bool ValidateParamJousyaDD(int jousyaDD)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamJousyaDD() param = " + jousyaDD.ToString());
            // The day is checked only against 1 to 31, not against the month. Month 2 with day 30
            // therefore passes here.
            if (jousyaDD < 1)
            {
                throw new ArgumentException("Invalid parameter", KEY_JOUSYADD);
            }
            if (jousyaDD > 31)
            {
                throw new ArgumentException("Invalid parameter", KEY_JOUSYADD);
            }
            return true;
        }

        /// <summary>
        /// 発時(規格外の入力検証)
        /// validate departure time hour
        /// </summary>
        /// <param name="hatsujiHH">departure time hour</param>
        /// <returns>result</returns>
        public bool ValidateParamHatsujiHH(int hatsujiHH)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamHatsujiHH() param = " + hatsujiHH.ToString());
            // Accepted range is 0 to 23, so 24 throws.
            if (hatsujiHH < 0)
            {
                throw new ArgumentException("Invalid parameter", KEY_HATSUJIHH);
            }
            if (hatsujiHH > 23)
            {
                throw new ArgumentException("Invalid parameter", KEY_HATSUJIHH);
            }
            return true;
        }

        /// <summary>
        /// 発分(規格外の入力検証)
        /// validate departure time minute
        /// </summary>
        /// <param name="hatsujiMM">departure time minute</param>
        /// <returns>result</returns>
        public bool ValidateParamHatsujiMM(int hatsujiMM)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamHatsujiMM() param = " + hatsujiMM.ToString());
            // Accepted range is 0 to 59.
            if (hatsujiMM < 0)
            {
                throw new ArgumentException("Invalid parameter", KEY_HATSUJIMM);
            }
            if (hatsujiMM > 59)
            {
                throw new ArgumentException("Invalid parameter", KEY_HATSUJIMM);
            }
            return true;
        }

        /// <summary>
        /// 発駅(形式誤り・規格外の入力検証)
        /// validate departure station
        /// </summary>
        /// <param name="jEki">departure station</param>
        /// <returns>result</returns>
        public bool ValidateParamJEki(string jEki)
        {
            // String concatenation turns null into empty text, so this log line does not itself
            // throw on null.
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamJEki() param = " + jEki);
            // Null and empty input are rejected first, so StringUtil only ever receives a
            // non-empty string.
            if (jEki == null)
            {
                throw new ArgumentException("Invalid parameter", KEY_JEKI1);
            }

            if (jEki == string.Empty)
            {
                throw new ArgumentException("Invalid parameter", KEY_JEKI1);
            }

            // The count check uses 4, the same figure as the StringLength on DepartureStation.
            if (!StringUtil.IsMatchWordCount(jEki, 4))
            {
                throw new ArgumentException("Invalid parameter", KEY_JEKI1);
            }

            return true;
        }

        /// <summary>
        /// 着駅(形式誤り・規格外の入力検証)
        /// validate arrival station
        /// </summary>
        /// <param name="kEki">arrival statio</param>
        /// <returns>result</returns>
        public bool ValidateParamKEki(string kEki)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamKEki() param = " + kEki);
            if (kEki == null)
            {
                throw new ArgumentException("Invalid parameter", KEY_KEKI1);
            }

            if (kEki == string.Empty)
            {
                throw new ArgumentException("Invalid parameter", KEY_KEKI1);
            }

            // Same rules as the departure station: non-null, non-empty, and passing the StringUtil
            // check with 4.
            if (!StringUtil.IsMatchWordCount(kEki, 4))
            {
                throw new ArgumentException("Invalid parameter", KEY_KEKI1);
            }

            return true;
        }

        /// <summary>
        /// アプリ固有キーワード桁数、文字数超過
        /// </summary>
        /// <param name="appID">アプリ固有キーワード</param>
        /// <returns>結果</returns>
        public bool ValidateParamAppID(string appID)
        {
            // No property holds the app ID. This check runs only when called directly;
            // ValidateRouteInformationParam does not call it, and MakeEastParmData does not emit
            // the ID.
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamAppID() param = " + appID);
            if (appID == null)
            {
                throw new ArgumentException("Invalid parameter", KEY_APPID);
            }

            if (appID == string.Empty)
            {
                throw new ArgumentException("Invalid parameter", KEY_APPID);
            }

            // Non-null, non-empty input must also pass the StringUtil single-byte check with a
            // limit of 12.
            if (!StringUtil.IsSbcsAlphaNumSymbolString(appID, 12))
            {
                throw new ArgumentException("Invalid parameter", KEY_APPID);
            }

            return true;
        }

        /// <summary>
        /// 列車名称(カナ)(形式誤り・規格外の入力検証)
        /// validate train name
        /// </summary>
        /// <param name="trainKana">列車名称(カナ)</param>
        /// <returns>結果</returns>
        public bool ValidateParamTrainKana(string trainKana)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamTrainKana() param = " + trainKana);
            if (trainKana == null)
            {
                throw new ArgumentException("Invalid parameter", KEY_TRAINKANA);
            }

            if (trainKana == string.Empty)
            {
                throw new ArgumentException("Invalid parameter", KEY_TRAINKANA);
            }

            // Uses a different StringUtil helper than the station checks, with a limit of 5.
            if (!StringUtil.IsWithinWordCount(trainKana, 5))
            {
                throw new ArgumentException("Invalid parameter", KEY_TRAINKANA);
            }

            return true;
        }

        /// <summary>
        /// 列車番号(規格外の入力検証)
        /// validate train no
        /// </summary>
        /// <param name="trainNo">列車番号</param>
        /// <returns>結果</returns>
        public bool ValidateParamTrainNo(int trainNo)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamTrainNo() param = " + trainNo.ToString());
            // Accepted range is 0 to 999.
            if (trainNo < 0)
            {
                throw new ArgumentException("Invalid parameter", KEY_TRAINNO);
            }
            if (trainNo > 999)
            {
                throw new ArgumentException("Invalid parameter", KEY_TRAINNO);
            }
            return true;
        }

        /// <summary>
        /// 上下(規格外の入力検証)
        /// validate up down
        /// </summary>
        /// <param name="joge">上下</param>
        /// <returns>結果</returns>
        public bool ValidateParamJoge(string joge)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamJoge() param = " + joge);
            // The check reads the TrainNo property, so TrainNo must already be set. With TrainNo
            // 0, a null or empty joge throws; with TrainNo 12, empty joge passes.
            if (TrainNo == 0 && string.IsNullOrEmpty(joge))
            {                
                throw new ArgumentException("Invalid parameter", KEY_JOGE);
            }

            // Any non-empty value other than "1" or "2" throws whatever TrainNo is. For example,
            // "3" fails, and so does " 1" with a leading space.
            if (!string.IsNullOrEmpty(joge) && !joge.Equals("1") && !joge.Equals("2"))
            {
                throw new ArgumentException("Invalid parameter", KEY_JOGE);
            }
            return true;
        }

        /// <summary>
        /// 大人(規格外の入力検証)
        /// validate number of adult
        /// </summary>
        /// <param name="adult">大人人数</param>
        /// <returns>結果</returns>
        public bool ValidateParamAdult(int adult)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamAdult() param = " + adult.ToString());
            // Accepted range is 0 to 6. No combined limit with the child count is checked, so 0
            // adults and 0 children pass.
            if (adult < 0)
            {
                throw new ArgumentException("Invalid parameter", KEY_ADULT);
            }
            if (adult > 6)
            {
                throw new ArgumentException("Invalid parameter", KEY_ADULT);
            }
            return true;
        }

        /// <summary>
        /// 子人(規格外の入力検証)
        /// validate number of child
        /// </summary> 
        /// <param name="child">子人人数</param>
        /// <returns>結果</returns>
        public bool ValidateParamChild(int child)
        {
            ConsoleLog.WriteLine("[EastJapanApp] ValidateParamChild() param = " + child.ToString());
            // Same 0 to 6 range as adults.
            if (child < 0)
            {
                throw new ArgumentException("Invalid parameter", KEY_CHILD);
            }
            if (child > 6)
            {
                throw new ArgumentException("Invalid parameter", KEY_CHILD);
            }
            return true;
        }


        /// <summary>
        /// 仕様変更：運行情報（BR2104）呼び出し時にバリデーションを実行
        /// validation of east japan app
        /// </summary>
        /// <returns>validate result</returns>
        public bool ValidateRouteInformationParam()
        {
            // Checks run in this order and the first failure ends the call, leaving later fields
            // unchecked. A freshly constructed object throws here at the year, because it is still
            // -1. TrainNo is validated before UpDown, which ValidateParamJoge needs.
            ValidateParamJousyaYYYY(this.BoardingDateYear);
            ValidateParamJousyaMM(this.BoardingDateMonth);
            ValidateParamJousyaDD(this.BoardingDateDay);
            ValidateParamHatsujiHH(this.DepartureTimeHour);
            ValidateParamHatsujiMM(this.DepartureTimeMinute);
            ValidateParamJEki(this.DepartureStation);
            ValidateParamKEki(this.ArrivalStation);
            ValidateParamTrainKana(this.TrainName);
            ValidateParamTrainNo(this.TrainNo);
            ValidateParamJoge(this.UpDown);
            ValidateParamAdult(this.NumberOfAdult);
            ValidateParamChild(this.NumberOfChild);
            // Reaching this line means every check passed; all failures leave by exception.
            return true;
        }

        /// <summary>
        /// 東日本不通アプリへ渡すパラメータ作成用
        /// </summary>
        /// <returns>東日本不通アプリへ渡すパラメータ(乗車年月日、発時、発駅、着駅、列車カナ、列車No、上下、大人人数、子人人数)</returns>
        public ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.EastParm[] MakeEastParmData()
        {
            // Index of the next slot to fill; it advances once per key in the fixed order below.
            Int32 cntEast = 0;          // 東日本パラメータデータカウント//
            // The length comes from reflection over the runtime type's public properties,
            // currently 12, which matches the 12 entries written below. Adding a public property
            // leaves a trailing entry with no Name or Value set, and removing one makes the last
            // write go out of range.
            ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.EastParm[] eastParm = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.EastParm[this.GetType().GetProperties().Length];
            for (int i = 0; i < eastParm.Length; i++)
            {
                // Every slot gets its own new EastParm, so no entry is null when its Name is
                // assigned.
                eastParm[i] = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.EastParm();
            }
            // 東日本不通アプリケーションには下記のパラメータを渡している
            // 乗車年 乗車月 乗車日 発時 発分 発駅 着駅 列車名(カナ) 列車No 上下 大人人数 子供人数
            eastParm[cntEast].Name = KEY_JOUSYAYYYY;
            // The year is not padded: 2024 gives "2024", and the unset default gives "-1".
            eastParm[cntEast].Value = this.BoardingDateYear.ToString();
            cntEast++;
            eastParm[cntEast].Name = KEY_JOUSYAMM;
            // "D2" pads to two digits: 3 gives "03", 12 gives "12", and the default -1 gives
            // "-01".
            eastParm[cntEast].Value = this.BoardingDateMonth.ToString("D2");
            cntEast++;
            eastParm[cntEast].Name = KEY_JOUSYADD;
            eastParm[cntEast].Value = this.BoardingDateDay.ToString("D2");
            cntEast++;
            eastParm[cntEast].Name = KEY_HATSUJIHH;
            eastParm[cntEast].Value = this.DepartureTimeHour.ToString("D2");
            cntEast++;
            eastParm[cntEast].Name = KEY_HATSUJIMM;
            eastParm[cntEast].Value = this.DepartureTimeMinute.ToString("D2");
            cntEast++;
            eastParm[cntEast].Name = KEY_JEKI1;
            // Strings are copied as stored, so an unset station goes out as empty text.
            eastParm[cntEast].Value = this.DepartureStation;
            cntEast++;
            eastParm[cntEast].Name = KEY_KEKI1;
            eastParm[cntEast].Value = this.ArrivalStation;
            cntEast++;
            eastParm[cntEast].Name = KEY_TRAINKANA;
            eastParm[cntEast].Value = this.TrainName;
            cntEast++;
            eastParm[cntEast].Name = KEY_TRAINNO;
            // The train number is not padded, so 7 gives "7".
            eastParm[cntEast].Value = this.TrainNo.ToString();
            cntEast++;
            eastParm[cntEast].Name = KEY_JOGE;
            eastParm[cntEast].Value = this.UpDown;
            cntEast++;
            eastParm[cntEast].Name = KEY_ADULT;
            eastParm[cntEast].Value = this.NumberOfAdult.ToString();
            cntEast++;
            eastParm[cntEast].Name = KEY_CHILD;
            // This is slot index 11, the last of the 12, so the counter is not advanced again.
            eastParm[cntEast].Value = this.NumberOfChild.ToString();
            
            // No validation runs here; unchecked values go out exactly as formatted above.
            return eastParm;
        }

        /// <summary>
        /// ダンプ
        /// </summary>
        public void DumpEastJapanAppParam()
        {
            // Reads the backing fields directly. Because the properties are pass-through, these
            // are the same values the properties return.
            ConsoleLog.WriteLine("[Dump]DumpEastJapanAppParam Dump start.");
            ConsoleLog.WriteLine("[Dump]KEY_JOUSYAYYYY -> BoardingDateYear    = " + this._boardingDateYear.ToString());
            ConsoleLog.WriteLine("[Dump]KEY_JOUSYAMM   -> BoardingDateMonth   = " + this._boardingDateMonth.ToString());
            ConsoleLog.WriteLine("[Dump]KEY_JOUSYADD   -> BoardingDateDay     = " + this._boardingDateDay.ToString());
            ConsoleLog.WriteLine("[Dump]KEY_HATSUJIHH  -> DepartureTimeHour   = " + this._departureTimeHour.ToString());
            ConsoleLog.WriteLine("[Dump]KEY_HATSUJIMM  -> DepartureTimeMinute = " + this._departureTimeMinute.ToString());
            ConsoleLog.WriteLine("[Dump]KEY_JEKI       -> DepartureStation    = " + this._departureStation);
            ConsoleLog.WriteLine("[Dump]KEY_KEKI       -> ArrivalStation      = " + this._arrivalStation);
            ConsoleLog.WriteLine("[Dump]KEY_TRAINKANA  -> TrainName           = " + this._trainName);
            ConsoleLog.WriteLine("[Dump]KEY_TRAINNO    -> TrainNo             = " + this._trainNo.ToString());
            ConsoleLog.WriteLine("[Dump]KEY_JOGE       -> UpDown              = " + this._upDown);
            ConsoleLog.WriteLine("[Dump]KEY_ADULT      -> NumberOfAdult       = " + this._numberOfAdult.ToString());
            ConsoleLog.WriteLine("[Dump]KEY_CHILD      -> NumberOfChild       = " + this._numberOfChild.ToString());
        }
    }
}
