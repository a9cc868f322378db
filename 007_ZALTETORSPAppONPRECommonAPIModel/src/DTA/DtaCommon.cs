using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 工程別ポイント情報配列
    /// </summary>
    [DataContract]
    public class KoteiBetsuPointInfoArray
    {
        /// <summary>
        /// 往復区分
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].kteiRsnKbnフィールド格納値を発行側コードサービスで変換して返却する。</para>
        /// <para>J1 → 01:往路</para>
        /// <para>J2 → 02:復路</para>
        /// <para>上記以外 → 99:不明</para>
        /// </remarks>
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; } = default!;

        /// <summary>
        /// 列車番号B
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].trainNoBフィールド格納値をIntパース化して返却する。</para>
        /// </remarks>
        [DataMember(Name = "rosenNoB")]
        public int RosenNoB { get; set; }

        /// <summary>
        /// 列車番号E
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].trainNoEフィールド格納値をIntパース化して返却する。</para>
        /// </remarks>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        /// <summary>
        /// 決済種別
        /// </summary>
        /// <remarks>
        /// <para>決済種別識別区分に基づき値を返却する。</para>
        /// <para>決済種別識別区分 → 返却値</para>
        /// <para>ICN(決済種別=IC) → 01:IC決済</para>
        /// <para>POS、IRY(決済種別=カード) → 02:カード決済</para>
        /// <para>上記以外 → 99:不明</para>
        /// </remarks>
        [DataMember(Name = "kessaiSbt")]
        public string KessaiSbt { get; set; } = default!;

        /// <summary>
        /// Fポイント付与単価
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].fPointAdTnkフィールド格納値をIntパース化して返却する。</para>
        /// </remarks>
        [DataMember(Name = "fPointAdTnk")]
        public int FPointAdTnk { get; set; }

        /// <summary>
        /// Fポイント差替単価
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].fPointChTnkフィールド格納値をIntパース化して返却する。</para>
        /// </remarks>
        [DataMember(Name = "fPointChTnk")]
        public int FPointChTnk { get; set; }

        /// <summary>
        /// Bポイント付与値
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].bPointAdTnkフィールド格納値をParseIntパース化して返却する。</para>
        /// <para>ただし、非数値の場合は0とする。</para>
        /// </remarks>
        [DataMember(Name = "bPointCnt")]
        public int? BPointCnt { get; set; }

        /// <summary>
        /// ポイント対象工程フラグ
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].pointTaishoFLGフィールド格納値に基づき返却する。</para>
        /// <para>F(ポイント対象外):false</para>
        /// <para>T(ポイント対象):true</para>
        /// <para>その他:false</para>
        /// </remarks>
        [DataMember(Name = "pointFlg")]
        public bool? PointFlg { get; set; }
    }


    /// <summary>
    /// ボーナスポイント情報配列
    /// </summary>
    [DataContract]
    public class BonusPointInfoArray
    {
        /// <summary>
        /// 往復区分
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].ofukuKbnフィールド格納値を発行側コードサービスで変換して返却する。</para>
        /// <para>J1 → 01:往路</para>
        /// <para>J2 → 02:復路</para>
        /// <para>上記以外 → 99:不明</para>
        /// </remarks>
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; } = default!;

        /// <summary>
        /// 列車番号B
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].trainNoBフィールド格納値をIntパース化して返却する。</para>
        /// </remarks>
        [DataMember(Name = "rosenNoB")]
        public int RosenNoB { get; set; }

        /// <summary>
        /// 列車番号E
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].trainNoEフィールド格納値をIntパース化して返却する。</para>
        /// </remarks>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        /// <summary>
        /// 決済種別
        /// </summary>
        /// <remarks>
        /// <para>決済種別識別区分に基づき値を返却する。</para>
        /// <para>決済種別識別区分 → 返却値</para>
        /// <para>ICN(決済種別=IC) → 01:IC決済</para>
        /// <para>POS、IRY(決済種別=カード) → 02:カード決済</para>
        /// <para>上記以外 → 99:不明</para>
        /// </remarks>
        [DataMember(Name = "kessaiSbt")]
        public string KessaiSbt { get; set; } = default!;

        /// <summary>
        /// ＢＰ名称
        /// </summary>
        /// <remarks>
        ///<para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].bPointNameフィールド格納値を返却する。</para>
        /// </remarks>
        [DataMember(Name = "bPointName")]
        public string BPointName { get; set; } = default!;

        /// <summary>
        /// ＢＰ種別
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].bPointSbtフィールド格納値を発行側コードサービスで変換して返却する。</para>
        /// </remarks>
        [DataMember(Name = "bPointSbt")]
        public string BPointSbt { get; set; } = default!;

        /// <summary>
        /// ＢＰ付与単価
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].bPointAdTnkフィールド格納値をIntパース化して返却する。</para>
        /// <para>注）必須チェックがない項目のためnull到達もあり得る。必ず数値化する。</para>
        /// </remarks>
        [DataMember(Name = "bPointAdTnk")]
        public int BPointAdTnk { get; set; }

        /// <summary>
        /// ＢＰ差替単価
        /// </summary>
        /// <remarks>
        /// <para> ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].bPointChTnkフィールド格納値をIntパース化して返却する。</para>
        /// <para>注）必須チェックがない項目のためnull到達もあり得る。必ず数値化する。</para>
        /// </remarks>
        [DataMember(Name = "bPointChTnk")]
        public int BPointChTnk { get; set; }
    }


    /// <summary>
    /// 予約関連情報
    /// </summary>
    [DataContract]
    public class YoyakuKanrenInfo
    {
        /// <summary>
        /// 予約番号
        /// </summary>
        [DataMember(Name = "yoyakuNo")]
        public string YoyakuNo { get; set; } = default!;
        /// <summary>
        /// 予約番号PNR発行域
        /// </summary>
        [DataMember(Name = "pnrRef")]
        public string PnrRef { get; set; } = default!;
        /// <summary>
        /// 予約順番号
        /// </summary>
        /// <remarks>
        /// <para>[ユーザ定義保存データ.DTA-KETBETSULIST.RawData.kteis[].yoyakujyunNo]にて、</para>
        /// <para>0埋め4桁で設定される値をInt.Parseにて返却する。</para>
        /// </remarks>
        [DataMember(Name = "yoyakujyunNo")]
        public int YoyakujyunNo { get; set; }

        /// <summary>
        /// Ekinet受取コード
        /// </summary>
        [DataMember(Name = "ekinetUketoriCd")]
        public string EkinetUketoriCd { get; set; } = default!;
    }


    /// <summary>
    /// 受付番号情報配列
    /// </summary>
    [DataContract]
    public class UketsukeBangoKanrenInfoArray
    {
        /// <summary>
        /// Ekinet受付番号
        /// </summary>
        [DataMember(Name = "ukeNo")]
        public string UkeNo { get; set; } = default!;
    }


    /// <summary>
    /// 工程単位情報
    /// </summary>
    [DataContract]
    public class KoteiTaniInfo
    {
        /// <summary>
        /// 料金おとな人数
        /// </summary>
        /// <remarks>
        /// <para>おとなの場合、乗車券種別＝１0、２０、３０の場合は運賃人数を返却する</para>
        /// <para>それ以外の場合は総計</para>
        /// </remarks>
        [DataMember(Name = "adultCnt")]
        public int AdultCnt { get; set; }

        /// <summary>
        /// 料金こども人数
        /// </summary>
        /// <remarks>
        ///<para>おとなの場合、乗車券種別＝１0、２０、３０の場合は運賃人数を返却する</para>
        ///<para>それ以外の場合は総計</para>
        /// </remarks>
        [DataMember(Name = "childCnt")]
        public int ChildCnt { get; set; }

        /// <summary>
        /// 料金おとな単価
        /// </summary>
        [DataMember(Name = "adultTnk")]
        public int AdultTnk { get; set; }

        /// <summary>
        /// 料金こども単価
        /// </summary>
        [DataMember(Name = "childTnk")]
        public int ChildTnk { get; set; }

        /// <summary>
        /// 料金おとな金額
        /// </summary>
        [DataMember(Name = "adultTotal")]
        public int AdultTotal { get; set; }

        /// <summary>
        /// 料金こども金額
        /// </summary>
        [DataMember(Name = "childTotal")]
        public int ChildTotal { get; set; }

        /// <summary>
        /// 料金合計金額
        /// </summary>
        [DataMember(Name = "total")]
        public int Total { get; set; }

        /// <summary>
        /// みどりの窓口対象フラグ
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].midoriMadotaiFlgフィールド格納値に基づき返却する。</para>
        /// <para>F(ポイント対象外):false</para>
        /// <para>T(ポイント対象):true</para>
        /// <para>その他:null</para>
        /// </remarks>
        [DataMember(Name = "mv")]
        public string Mv { get; set; } = default!;

        /// <summary>
        /// 路線解説有無
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].rosenKaitoArray.lengthに基づき算出し、返却する。</para>
        /// </remarks>
        [DataMember(Name = "rosenKaitoCnt")]
        public int RosenKaitoCnt { get; set; }

        /// <summary>
        /// 運賃人数
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].unchinNinsuフィールドをIntパース化して返却する。</para>
        /// </remarks>
        [DataMember(Name = "hMaisu")]
        public int HMaisu { get; set; }

        /// <summary>
        /// 氏名
        /// </summary>
        /// <remarks>
        /// <para>ユーザ定義保存データのDTA-KETBETSULIST.Kteis[].jininInfo.jininInfoArrayに基づき算出し、返却する。</para>
        /// <para>jininInfo == nullの場合：''</para>
        /// <para>それ以外の場合：jininInfo.jininInfoArray.map(x=>x.name).join('、')</para>
        /// </remarks>
        [DataMember(Name = "custName")]
        public string CustName { get; set; } = default!;

        /// <summary>
        /// 区間情報
        /// </summary>
        [DataMember(Name = "sectionInfo")]
        public SectionInfo SectionInfo { get; set; } = default!;

        /// <summary>
        /// 人員情報
        /// </summary>
        [DataMember(Name = "jininInfo")]
        public JininInfo JininInfo { get; set; } = default!;
    }


    /// <summary>
    /// 区間情報
    /// </summary>
    [DataContract]
    public class SectionInfo
    {
        /// <summary>
        /// 路線情報配列
        /// </summary>
        [DataMember(Name = "rosenInfoArray")]
        public RosenInfoArray[] RosenInfoArray { get; set; } = default!;

        /// <summary>
        /// 除斥件情報配列
        /// </summary>
        [DataMember(Name = "joshakenInfoArray")]
        public JoshakenInfoArray[] JoshakenInfoArray { get; set; } = default!;

        /// <summary>
        /// 料金情報配列
        /// </summary>
        [DataMember(Name = "ryokinInfoArray")]
        public RyokinInfoArray[] RyokinInfoArray { get; set; } = default!;

        /// <summary>
        /// 車種情報配列
        /// </summary>
        [DataMember(Name = "strainInfoArray")]
        public StrainInfoArray[] StrainInfoArray { get; set; } = default!;
    }


    /// <summary>
    /// 路線情報配列
    /// </summary>
    [DataContract]
    public class RosenInfoArray
    {
        /// <summary>
        /// 区間SEQ番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { get; set; }

        /// <summary>
        /// 乗車開始年
        /// </summary>
        [DataMember(Name = "joshaYy")]
        public int JoshaYy { get; set; }

        /// <summary>
        /// 乗車開始月
        /// </summary>
        [DataMember(Name = "joshaMm")]
        public int JoshaMm { get; set; }

        /// <summary>
        /// 乗車開始日
        /// </summary>
        [DataMember(Name = "joshaDd")]
        public int JoshaDd { get; set; }

        /// <summary>
        /// 発駅時
        /// </summary>
        [DataMember(Name = "departtHh")]
        public int DeparttHh { get; set; }

        /// <summary>
        /// 発駅分
        /// </summary>
        [DataMember(Name = "departtMm")]
        public int DeparttMm { get; set; }

        /// <summary>
        /// 発駅
        /// </summary>
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; } = default!;

        /// <summary>
        /// 着駅時
        /// </summary>
        [DataMember(Name = "arrivaltHh")]
        public int ArrivaltHh { get; set; }

        /// <summary>
        /// 着駅分
        /// </summary>
        [DataMember(Name = "arrivaltMm")]
        public int ArrivaltMm { get; set; }

        /// <summary>
        /// 着駅
        /// </summary>
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; } = default!;

        /// <summary>
        /// 指定列車区分
        /// </summary>
        [DataMember(Name = "sTrainSkbn")]
        public string STrainSkbn { get; set; } = default!;

        /// <summary>
        /// 列車種別名
        /// </summary>
        [DataMember(Name = "trainSbtName")]
        public string TrainSbtName { get; set; } = default!;

        /// <summary>
        /// 路線列車名
        /// </summary>
        [DataMember(Name = "rosenTrainName")]
        public string RosenTrainName { get; set; } = default!;
    }


    /// <summary>
    /// 除斥件情報配列
    /// </summary>
    [DataContract]
    public class JoshakenInfoArray
    {
        /// <summary>
        /// 除斥件区間番号
        /// </summary>
        [DataMember(Name = "joshakenKukanNo")]
        public int JoshakenKukanNo { get; set; }

        /// <summary>
        /// 乗駅名
        /// </summary>
        [DataMember(Name = "jekiName")]
        public string JekiName { get; set; } = default!;

        /// <summary>
        /// 乗駅種別
        /// </summary>
        [DataMember(Name = "jekiSbt")]
        public string JekiSbt { get; set; } = default!;

        /// <summary>
        /// 発案内駅
        /// </summary>
        [DataMember(Name = "hatsuAnnaiEki")]
        public string HatsuAnnaiEki { get; set; } = default!;

        /// <summary>
        /// 降駅名
        /// </summary>
        [DataMember(Name = "kekiName")]
        public string KekiName { get; set; } = default!;

        /// <summary>
        /// 降駅種別
        /// </summary>
        [DataMember(Name = "kekiSbt")]
        public string KekiSbt { get; set; } = default!;

        /// <summary>
        /// 着案内駅
        /// </summary>
        [DataMember(Name = "chakuAnnaiEki")]
        public string ChakuAnnaiEki { get; set; } = default!;

        /// <summary>
        /// おとな運賃
        /// </summary>
        [DataMember(Name = "adultUn")]
        public int AdultUn { get; set; }

        /// <summary>
        /// こども運賃
        /// </summary>
        [DataMember(Name = "childUn")]
        public int ChildUn { get; set; }

        /// <summary>
        /// 有効期間
        /// </summary>
        [DataMember(Name = "yuKikan")]
        public int YuKikan { get; set; }

        /// <summary>
        /// 営規回数
        /// </summary>
        [DataMember(Name = "ektei")]
        public int Ektei { get; set; }

        /// <summary>
        /// 売上会社区分
        /// </summary>
        [DataMember(Name = "uKaishaKbn")]
        public string UKaishaKbn { get; set; } = default!;

        /// <summary>
        /// 割増券発行号車コード
        /// </summary>
        [DataMember(Name = "wbCode")]
        public string WbCode { get; set; } = default!;

        /// <summary>
        /// 割増券発行号車名称
        /// </summary>
        [DataMember(Name = "wbName")]
        public string WbName { get; set; } = default!;

        /// <summary>
        /// 行先コード
        /// </summary>
        [DataMember(Name = "kkCode")]
        public string KkCode { get; set; } = default!;

        /// <summary>
        /// 切割発行表示
        /// </summary>
        [DataMember(Name = "kiwariHyoji")]
        public string KiwariHyoji { get; set; } = default!;
    }


    /// <summary>
    /// 料金情報配列
    /// </summary>
    [DataContract]
    public class RyokinInfoArray
    {
        /// <summary>
        /// 区間SEQ番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { get; set; }

        /// <summary>
        /// 特急券種別
        /// </summary>
        [DataMember(Name = "sTrainKbn")]
        public string STrainKbn { get; set; } = default!;

        /// <summary>
        /// おとな料金
        /// </summary>
        [DataMember(Name = "adult")]
        public int Adult { get; set; }

        /// <summary>
        /// こども料金
        /// </summary>
        [DataMember(Name = "child")]
        public int Child { get; set; }

        /// <summary>
        /// 営規回数
        /// </summary>
        [DataMember(Name = "ektei")]
        public int Ektei { get; set; }

        /// <summary>
        /// 売上会社区分
        /// </summary>
        [DataMember(Name = "rKaishaKbn")]
        public string RKaishaKbn { get; set; } = default!;

        /// <summary>
        /// おとな獲得予定ポイント
        /// </summary>
        [DataMember(Name = "otonaKakutokuYoteiPoint")]
        public int OtonaKakutokuYoteiPoint { get; set; }

        /// <summary>
        /// こども獲得予定ポイント
        /// </summary>
        [DataMember(Name = "kodomoKakutokuYoteiPoint")]
        public int KodomoKakutokuYoteiPoint { get; set; }
    }


    /// <summary>
    /// 車種情報配列
    /// </summary>
    [DataContract]
    public class StrainInfoArray
    {
        /// <summary>
        /// 区間SEQ番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { get; set; }

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainBan")]
        public int TrainBan { get; set; }

        /// <summary>
        /// 上下別
        /// </summary>
        [DataMember(Name = "joge")]
        public string Joge { get; set; } = default!;

        /// <summary>
        /// 列車名称
        /// </summary>
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = default!;

        /// <summary>
        /// 乗車列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public string TrainNo { get; set; } = default!;

        /// <summary>
        /// 設備種別
        /// </summary>
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; } = default!;

        /// <summary>
        /// 禁煙喫煙
        /// </summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; } = default!;

        /// <summary>
        /// 語車種別
        /// </summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; } = default!;

        /// <summary>
        ///  室内風合
        /// </summary>
        [DataMember(Name = "kosituFutai")]
        public string KosituFutai { get; set; } = default!;

        /// <summary>
        /// GRAN CLASS種別
        /// </summary>
        [DataMember(Name = "gcsKbt")]
        public string GcsKbt { get; set; } = default!;

        /// <summary>
        /// 編成種別
        /// </summary>
        [DataMember(Name = "trainSbt")]
        public string TrainSbt { get; set; } = default!;

        /// <summary>
        /// 定員
        /// </summary>
        [DataMember(Name = "josei")]
        public string Josei { get; set; } = default!;

        /// <summary>
        /// 割増券発行号車コード
        /// </summary>
        [DataMember(Name = "wbCode")]
        public string WbCode { get; set; } = default!;

        /// <summary>
        /// 割増券発行号車名称
        /// </summary>
        [DataMember(Name = "wbName")]
        public string WbName { get; set; } = default!;

        /// <summary>
        /// 行先コード
        /// </summary>
        [DataMember(Name = "kkCode")]
        public string KkCode { get; set; } = default!;

        /// <summary>
        /// 切割発行表示
        /// </summary>
        [DataMember(Name = "kiwariHyoji")]
        public string KiwariHyoji { get; set; } = default!;

        /// <summary>
        /// 料金券種別
        /// </summary>
        [DataMember(Name = "ryokinkenSbt")]
        public string RyokinkenSbt { get; set; } = default!;

        /// <summary>
        /// 最終運賃段階額加算
        /// </summary>
        [DataMember(Name = "utKasan")]
        public string UtKasan { get; set; } = default!;
    }


    /// <summary>
    ///  人員情報
    /// </summary>
    [DataContract]
    public class JininInfo
    {
        /// <summary>
        /// 人員情報配列
        /// </summary>
        [DataMember(Name = "jininShosaiInfoArray")]
        public JininShosaiInfoArray[] JininShosaiInfoArray { get; set; } = default!;

        /// <summary>
        /// 人員数
        /// </summary>
        [DataMember(Name = "jininCnt")]
        public int JininCnt { get; set; }
    }


    /// <summary>
    /// 人員情報配列
    /// </summary>
    [DataContract]
    public class JininShosaiInfoArray
    {
        /// <summary>
        /// Ekinet受付番号内人員番号
        /// </summary>
        [DataMember(Name = "jininNo")]
        public int JininNo { get; set; }

        /// <summary>
        /// 人員取扱い区分
        /// </summary>
        [DataMember(Name = "jininKbn")]
        public string JininKbn { get; set; } = default!;
    }


    /// <summary>
    /// 日次送信用臨時列車本体部
    /// </summary>
    [DataContract]
    [Description("DTA-SOKITRLIST")]
    public class DtaSokiTrList
    {
        /// <summary>
        /// 料金おとな人数
        /// </summary>
        [DataMember(Name = "adult")]
        public int Adult { get; set; }

        /// <summary>
        /// 料金こども人数
        /// </summary>
        [DataMember(Name = "child")]
        public int Child { get; set; }

        /// <summary>
        /// 最終運賃通常額加算
        /// </summary>
        [DataMember(Name = "utKasan")]
        public string UtKasan { get; set; } = default!;

        /// <summary>
        /// 上変前予約番号
        /// </summary>
        [DataMember(Name = "jouHenMaeYoyakuNo")]
        public string? JouHenMaeYoyakuNo { get; set; }

        /// <summary>
        /// 乗変前モード年
        /// </summary>
        [DataMember(Name = "jouHenMaeJousyaYy")]
        public int? JouHenMaeJousyaYy { get; set; }

        /// <summary>
        /// 乗変前モード月
        /// </summary>
        [DataMember(Name = "jouHenMaeJousyaMm")]
        public int? JouHenMaeJousyaMm { get; set; }

        /// <summary>
        /// 乗変前モード日
        /// </summary>
        [DataMember(Name = "jouHenMaeJousyaDd")]
        public int? JouHenMaeJousyaDd { get; set; }

        /// <summary>
        /// 区間数
        /// </summary>
        [DataMember(Name = "kukanCount")]
        public int KukanCount { get; set; }

        /// <summary>
        /// 引継額指定有無
        /// </summary>
        [DataMember(Name = "hikitsugiHgkSiteiUmu")]
        public string HikitsugiHgkSiteiUmu { get; set; } = default!;

        /// <summary>
        /// 配信状態
        /// </summary>
        [DataMember(Name = "yusoStatus")]
        public string YusoStatus { get; set; } = default!;

        /// <summary>
        /// 料金区間配列
        /// </summary>
        [DataMember(Name = "ryokinKukanArray")]
        public RyokinKukanArray[] RyokinKukanArray { get; set; } = default!;
    }


    /// <summary>
    /// 料金区間配列
    /// </summary>
    [DataContract]
    public class RyokinKukanArray
    {
        /// <summary>
        /// 区間SEQ番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { get; set; }

        /// <summary>
        /// 乗車年
        /// </summary>
        [DataMember(Name = "jousyaYy")]
        public int JousyaYy { get; set; }

        /// <summary>
        /// 乗車月
        /// </summary>
        [DataMember(Name = "jousyaMm")]
        public int JousyaMm { get; set; }

        /// <summary>
        /// 乗車日
        /// </summary>
        [DataMember(Name = "jousyaDd")]
        public int JousyaDd { get; set; }

        /// <summary>
        /// 発駅時
        /// </summary>
        [DataMember(Name = "departThh")]
        public int DepartThh { get; set; }

        /// <summary>
        /// 発駅分
        /// </summary>
        [DataMember(Name = "departTmm")]
        public int DepartTmm { get; set; }

        /// <summary>
        /// 着駅時
        /// </summary>
        [DataMember(Name = "arrivalThh")]
        public int ArrivalThh { get; set; }

        /// <summary>
        /// 着駅分
        /// </summary>
        [DataMember(Name = "arrivalTmm")]
        public int ArrivalTmm { get; set; }

        /// <summary>
        /// 乗駅
        /// </summary>
        [DataMember(Name = "jekiCd")]
        public string JekiCd { get; set; } = default!;

        /// <summary>
        /// 降駅
        /// </summary>
        [DataMember(Name = "kekiCd")]
        public string KekiCd { get; set; } = default!;

        /// <summary>
        /// 上下別
        /// </summary>
        [DataMember(Name = "joGe")]
        public string JoGe { get; set; } = default!;

        /// <summary>
        /// 列車名
        /// </summary>
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = default!;

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }

        /// <summary>
        /// 設備種別
        /// </summary>
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; } = default!;

        /// <summary>
        /// 禁煙喫煙
        /// </summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; } = default!;

        /// <summary>
        /// 発券方式
        /// </summary>
        [DataMember(Name = "hakkenHoshiki")]
        public string HakkenHoshiki { get; set; } = default!;

        /// <summary>
        /// 料金ＷＢ種別
        /// </summary>
        [DataMember(Name = "ryoWbsbt")]
        public string RyoWbsbt { get; set; } = default!;

        /// <summary>
        /// 料金企画コード
        /// </summary>
        [DataMember(Name = "ryoKikakuCd")]
        public string RyoKikakuCd { get; set; } = default!;
    }


    /// <summary>
    /// 臨時列車空席照会条件
    /// </summary>
    [DataContract]
    [Description("DTA-SOKIVACCOND")]
    public class DtaSokiVacCond
    {
        /// <summary>
        /// 乗車開始月
        /// </summary>
        [DataMember(Name = "joshaMm")]
        public int JoshaMm { get; set; }

        /// <summary>
        /// 乗車開始日
        /// </summary>
        [DataMember(Name = "joshaDd")]
        public int JoshaDd { get; set; }

        /// <summary>
        /// 乗車駅コード
        /// </summary>
        [DataMember(Name = "joekiCode")]
        public string JoekiCode { get; set; } = default!;

        /// <summary>
        /// 降車駅コード
        /// </summary>
        [DataMember(Name = "koekiCode")]
        public string KoekiCode { get; set; } = default!;

        /// <summary>
        /// 発駅時でデータ時刻で乗車
        /// </summary>
        [DataMember(Name = "deparTtHh")]
        public int DeparTtHh { get; set; }

        /// <summary>
        /// 発駅分でデータ時刻で乗車
        /// </summary>
        [DataMember(Name = "deparTtMm")]
        public int DeparTtMm { get; set; }

        /// <summary>
        /// おとな人数
        /// </summary>
        [DataMember(Name = "adultCnt")]
        public int AdultCnt { get; set; }

        /// <summary>
        /// こども人数
        /// </summary>
        [DataMember(Name = "childCnt")]
        public int ChildCnt { get; set; }

        /// <summary>
        /// 列車群番号指定１
        /// </summary>
        [DataMember(Name = "trainGroupno1")]
        public string TrainGroupno1 { get; set; } = default!;

        /// <summary>
        /// 列車群番号指定２
        /// </summary>
        [DataMember(Name = "trainGroupno2")]
        public string TrainGroupno2 { get; set; } = default!;

        /// <summary>
        /// 列車群番号指定３
        /// </summary>
        [DataMember(Name = "trainGroupno3")]
        public string TrainGroupno3 { get; set; } = default!;

        /// <summary>
        /// 指定枠種
        /// </summary>
        [DataMember(Name = "wakushu")]
        public string Wakushu { get; set; } = default!;

        /// <summary>
        /// 指定１枠NO
        /// </summary>
        [DataMember(Name = "wakuNo")]
        public int? WakuNo { get; set; }

        /// <summary>
        /// ＲＳ界策略コード指定
        /// </summary>
        [DataMember(Name = "rsnCd")]
        public string RsnCd { get; set; } = default!;

        /// <summary>
        /// 引継額指定入力有無
        /// </summary>
        [DataMember(Name = "hikitsugiHgkSiteiUmu")]
        public string HikitsugiHgkSiteiUmu { get; set; } = default!;

        /// <summary>
        /// 乗車時間幅
        /// </summary>
        [DataMember(Name = "joshaYy")]
        public int JoshaYy { get; set; }
    }


    /// <summary>
    /// 臨時列車空席照会結果
    /// </summary>
    [DataContract]
    [Description("DTA-SOKIVACRST")]
    public class DtaSokiVacRst
    {
        /// <summary>
        /// 乗車駅コード
        /// </summary>
        [DataMember(Name = "jekiCd")]
        public string JekiCd { get; set; } = default!;

        /// <summary>
        /// 降車駅コード
        /// </summary>
        [DataMember(Name = "kekiCd")]
        public string KekiCd { get; set; } = default!;

        /// <summary>
        /// 乗車年
        /// </summary>
        [DataMember(Name = "joshaYy")]
        public int JoshaYy { get; set; }

        /// <summary>
        /// 乗車月
        /// </summary>
        [DataMember(Name = "joshaMm")]
        public int JoshaMm { get; set; }

        /// <summary>
        /// 乗車日
        /// </summary>
        [DataMember(Name = "joshaDd")]
        public int JoshaDd { get; set; }

        /// <summary>
        /// 列車数
        /// </summary>
        [DataMember(Name = "strainCount")]
        public int StrainCount { get; set; }

        /// <summary>
        /// 発駅名
        /// </summary>
        [DataMember(Name = "hatuEkimeiKanji")]
        public string HatuEkimeiKanji { get; set; } = default!;

        /// <summary>
        /// 着駅名
        /// </summary>
        [DataMember(Name = "chakuEkimeiKanji")]
        public string ChakuEkimeiKanji { get; set; } = default!;

        /// <summary>
        /// 列車基本情報
        /// </summary>
        [DataMember(Name = "trainInfoArray")]
        public TrainInfoArray[] TrainInfoArray { get; set; } = default!;
    }


    /// <summary>
    /// 列車基本情報
    /// </summary>
    [DataContract]
    public class TrainInfoArray
    {
        /// <summary>
        /// 列車SEQ番号
        /// </summary>
        [DataMember(Name = "resshaCount")]
        public int ResshaCount { get; set; }

        /// <summary>
        /// 発駅時
        /// </summary>
        [DataMember(Name = "deparTtHh")]
        public int DeparTtHh { get; set; }

        /// <summary>
        /// 発駅分
        /// </summary>
        [DataMember(Name = "deparTtMm")]
        public int DeparTtMm { get; set; }

        /// <summary>
        /// 着駅時
        /// </summary>
        [DataMember(Name = "arrivalThh")]
        public int ArrivalThh { get; set; }

        /// <summary>
        /// 着駅分
        /// </summary>
        [DataMember(Name = "arrivalTmm")]
        public int ArrivalTmm { get; set; }

        /// <summary>
        /// 列車名
        /// </summary>
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = default!;

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }

        /// <summary>
        /// 上下別
        /// </summary>
        [DataMember(Name = "joGe")]
        public string JoGe { get; set; } = default!;

        /// <summary>
        /// 列車漢字
        /// </summary>
        [DataMember(Name = "trainKanjiName")]
        public string TrainKanjiName { get; set; } = default!;

        /// <summary>
        /// 設備数
        /// </summary>
        [DataMember(Name = "setsubiCount")]
        public int SetsubiCount { get; set; }

        /// <summary>
        /// 配信状態
        /// </summary>
        [DataMember(Name = "yusoStatus")]
        public string YusoStatus { get; set; } = default!;

        /// <summary>
        /// 解説有無
        /// </summary>
        [DataMember(Name = "kaitoCmnt")]
        public string KaitoCmnt { get; set; } = default!;

        /// <summary>
        /// 車種名
        /// </summary>
        [DataMember(Name = "trainSbtName")]
        public string TrainSbtName { get; set; } = default!;

        /// <summary>
        /// 路線名
        /// </summary>
        [DataMember(Name = "lTrainName")]
        public string LTrainName { get; set; } = default!;

        /// <summary>
        /// 繁忙期指定席注意フラグ
        /// </summary>
        [DataMember(Name = "chuiFlgHiMatagari")]
        public bool? ChuiFlgHiMatagari { get; set; }

        /// <summary>
        /// 設備情報
        /// </summary>
        [DataMember(Name = "facilityInfoArray")]
        public FacilityInfoArray[] FacilityInfoArray { get; set; } = default!;
    }


    /// <summary>
    /// 設備情報
    /// </summary>
    [DataContract]
    public class FacilityInfoArray
    {
        /// <summary>
        /// 列車SEQ番号
        /// </summary>
        [DataMember(Name = "resshaCount")]
        public int ResshaCount { get; set; }

        /// <summary>
        /// 設備SEQ番号
        /// </summary>
        [DataMember(Name = "setsubiCount")]
        public int SetsubiCount { get; set; }

        /// <summary>
        /// 設置種別
        /// </summary>
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; } = default!;

        /// <summary>
        /// 禁煙喫煙
        /// </summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; } = default!;

        /// <summary>
        /// 語車種別
        /// </summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; } = default!;

        /// <summary>
        /// 室内風合
        /// </summary>
        [DataMember(Name = "kosituFutai")]
        public string KosituFutai { get; set; } = default!;

        /// <summary>
        /// GRAN CLASS種別
        /// </summary>
        [DataMember(Name = "granClasssKbt")]
        public string GranClasssKbt { get; set; } = default!;

        /// <summary>
        /// 車番別情報件数
        /// </summary>
        [DataMember(Name = "wakuBetsuCount")]
        public int WakuBetsuCount { get; set; }

        /// <summary>
        /// 空席情報
        /// </summary>
        [DataMember(Name = "vacantSeatInfoArray")]
        public VacantSeatInfoArray[] VacantSeatInfoArray { get; set; } = default!;
    }


    /// <summary>
    /// 空席情報
    /// </summary>
    [DataContract]
    public class VacantSeatInfoArray
    {
        /// <summary>
        /// 列車SEQ番号
        /// </summary>
        [DataMember(Name = "resshaCount")]
        public int ResshaCount { get; set; }

        /// <summary>
        /// 設備SEQ番号
        /// </summary>
        [DataMember(Name = "setsubiCount")]
        public int SetsubiCount { get; set; }

        /// <summary>
        /// 座席指定枠種類
        /// </summary>
        [DataMember(Name = "wkShu")]
        public string WkShu { get; set; } = default!;

        /// <summary>
        /// 指定席枠NO,自由席SEQ番号
        /// </summary>
        [DataMember(Name = "wakuNo")]
        public int? WakuNo { get; set; }
        /// <summary>
        /// 席数
        /// </summary>
        [DataMember(Name = "sekisu")]
        public int? Sekisu { get; set; }

        /// <summary>
        /// 空席状態情報
        /// </summary>
        [DataMember(Name = "vacantSeatStat")]
        public string VacantSeatStat { get; set; } = default!;
    }

    /// <summary>
    /// 予約ＳＨＩＮ集計変更操作用列車項目
    /// </summary>
    [DataContract]
    [Description("DTA-SRTITM")]
    public class DtaSRTItm
    {
        /// <summary>
        /// リザーブ列車項目
        /// </summary>
        [DataMember(Name = "srtitm")]
        public DtaItems Srtitm { get; set; } = default!;
    }

    /// <summary>
    /// 予約ＳＨＩＮ集計用列車リスト
    /// </summary>
    [DataContract]
    [Description("DTA-SRTTLT")]
    public class DtaSRTTlt
    {
        /// <summary>
        /// リザーブ列車リスト
        /// </summary>
        [DataMember(Name = "srttlt")]
        public DtaTRList Srttlt { get; set; } = default!;
    }

    /// <summary>
    /// EKINET座席マップ
    /// </summary>
    [DataContract]
    [Description("DTA-STMAP")]
    public class DtaSTMap
    {
        /// <summary>
        /// 座席マッパ
        /// </summary>
        [DataMember(Name = "seatMaps")]
        public SeatMap[] SeatMaps { get; set; }
    }

    /// <summary>
    /// EKINET保守用日付
    /// </summary>
    [DataContract]
    [Description("DTA-SVDATE")]
    public class DtaSVDate
    {
        /// <summary>
        /// 保守用設定日付
        /// </summary>
        [DataMember(Name = "svDate")]
        public string SvDate { get; set; } = default!;
    }

    /// <summary>
    /// 予約ＴＡＭ集計用メッセージ生成
    /// </summary>
    [DataContract]
    [Description("DTA-TAMILT")]
    public class DtaTAMilt
    {
        /// <summary>
        /// 予約ＴＡＭ集計用メッセージ生成
        /// </summary>
        [DataMember(Name = "reservations")]
        public TAMiltReservation[] Reservations { get; set; } = default!;
    }

    /// <summary>
    /// EKINET会員管理情報履歴
    /// </summary>
    [DataContract]
    [Description("DTA-TKHTRY")]
    public class DtaTKHtry
    {
        /// <summary>
        /// 利用履歴
        /// </summary>
        [DataMember(Name = "contentsOfUses")]
        public ContentsOfUse[] ContentsOfUses { get; set; } = default!;
    }

    /// <summary>
    /// EKINET契約状況情報
    /// </summary>
    [DataContract]
    [Description("DTA-TKPROD")]
    public class DtaTKProd
    {
        /// <summary>
        /// 利用期限情報
        /// </summary>
        [DataMember(Name = "periodUsedTicket")]
        public PeriodUsedTicket PeriodUsedTicket { get; set; } = default!;

        /// <summary>
        /// EKINET利用残時分区分
        /// </summary>
        [DataMember(Name = "riyozaeKbn")]
        public string RiyozaeKbn { get; set; } = default!;

        /// <summary>
        /// EKINET利用済区分
        /// </summary>
        [DataMember(Name = "riyozumiKbn")]
        public string RiyozumiKbn { get; set; } = default!;

        /// <summary>
        /// EKINET利用済最大件数
        /// </summary>
        [DataMember(Name = "riyozumiMaxCnt")]
        public int RiyozumiMaxCnt { get; set; }
    }

    /// <summary>
    /// EKINET予約領収書発行用
    /// </summary>
    [DataContract]
    [Description("DTA-TKRCPT")]
    public class DtaTKRcpt
    {
        /// <summary>
        /// PNR参照番号
        /// </summary>
        [Required]
        [StringLength(11)]
        [DataMember(Name = "pnrReference")]
        public string PnrReference { get; set; } = string.Empty;

        /// <summary>
        /// 契約者漢字社名
        /// </summary>
        [StringLength(30)]
        [DataMember(Name = "companyName")]
        public string CompanyName { get; set; }

        /// <summary>
        /// 契約者漢字氏名
        /// </summary>
        [StringLength(30)]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 予約領収書ＰＤＦ
        /// </summary>
        [DataMember(Name = "ryopdf")]
        public string Ryopdf { get; set; }
    }

    /// <summary>
    /// 予約ＴＯＢ集計変更操作用列車項目
    /// </summary>
    [DataContract]
    [Description("DTA-TOBITM")]
    public class DtaTOBItm
    {
        /// <summary>
        /// リザーブ列車項目
        /// </summary>
        [DataMember(Name = "tobitm")]
        public DtaItems Tobitm { get; set; } = default!;
    }

    /// <summary>
    /// 予約ＴＯＢ集計用列車リスト
    /// </summary>
    [DataContract]
    [Description("DTA-TOBTLT")]
    public class DtaTOBTlt
    {
        /// <summary>
        /// リザーブ列車リスト
        /// </summary>
        [DataMember(Name = "tobtlt")]
        public DtaTRList Tobtlt { get; set; } = default!;
    }
}
