// Stand-in for the server the app talks to (see README): start-up, masters, member, settings, notices and favourites.
using System.Text;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ApiServer
{
    public partial class ApiService
    {
        /// <summary>マスタの更新日時（同梱データの版）</summary>
        private const string MASTER_UPDATE_TIME = "20260101000000";

        private readonly HashSet<int> readNotices = new HashSet<int>();
        private readonly List<FavoriteData> favorites = new List<FavoriteData>();
        private DtaBaifst basicSettings;
        private string consentDate;

        private void RegisterMember()
        {
            basicSettings = data.BasicSettings;
            consentDate = data.Member.User.JRTicketGuide;

            // AI-001 共通情報（URL設定・アプリ設定）
            On("AI-001", call => call.Put(new DtcMdparam
            {
                UrlSettings = data.UrlSettings.Select(u => new UrlSettingDto { Name = u.Name, Url = u.Url.Replace("{root}", call.Root), Paramter = u.Paramter }).ToList(),
                AppSettings = data.AppSettings.Select(a => new AppSettingDto { Name = a.Name, Value = a.Value }).ToList(),
            }));
            On("AI-002", Masters);
            // AI-005 端末情報登録、AI-152 ログアウト：結果コードだけ
            On("AI-005", call => call.Get<DtdDvInfo>());
            On("AI-152", call => call.Put(new DtsIwlgtrst { Type = Or(call.Get<DtsIwlgtInfo>()?.Type, "LOGOUT"), Result = 0 }));
            // AI-006 サーバ営業日：この機械の現在時刻
            On("AI-006", call => call.Put(new DtaSVDate { SvDate = Stamp(Now) }));
            On("AI-007", Encrypt);
            On("AI-102", call => call.Put(new DtsOtioinfo { JrTicketGuide = consentDate }));
            On("AI-110", call =>
            {
                string date = Or(call.Get<DtsOtioinfo>()?.JrTicketGuide, call.Get<DtuUser>()?.JRTicketGuide);
                consentDate = string.IsNullOrEmpty(date) ? Now.ToString("yyyyMMdd") : date;
            });
            On("AI-111", IcCardRegistration);
            On("AI-114", Member);
            On("AI-115", call => call.Put(basicSettings));
            On("AI-116", SaveBasicSettings);
            On("AI-116_P", SaveBasicSettings);
            // AI-117 ICカードのBIN表（番号の確認に使う）
            On("AI-117", call => call.Put(new DtaICCBin { IcCardCodes = data.IcCardCodes.ToArray() }));
            // AI-151 トークン更新（サインインは作り直さない：新しい値を返すだけ）
            On("AI-151", call =>
            {
                call.Need<DtsIwreftkn>();
                call.Put(new DtsIwtkns
                {
                    TokenType = "Bearer",
                    AccessToken = Guid.NewGuid().ToString("N"),
                    IdToken = Guid.NewGuid().ToString("N"),
                    RefreshToken = Guid.NewGuid().ToString("N"),
                    ExpiresIn = "3600",
                    ErrorCode = "",
                });
            });
            On("AI-153", call => call.Put(new DtsJidass
            {
                AssociateList = new[] { new AssociateList { OrgId = "JRE", OrgName = "JRE POINT", Id = data.Member.User.JreidUserNumber } },
            }));
            On("AI-154", call => call.Put(new DtsMsinfo
            {
                Birthday = data.Member.User.Birth,
                MobileSuicaInfo = data.Member.SuicaCards.Select(c => new MobileSuicaInfo { CardID = c.IDi, SuicaCardName = c.Aisho, IcCardName = "IC" }).ToArray(),
            }));
            On("AI-510", call => call.Put(data.Member.Points));
            On("AI-601", call => call.Put(Notices<DtuNotice>(call.Get<DtuNotice>()?.Contents, "normal")));
            On("AI-604", call => call.Put(Notices<DtuNtcMyp>(call.Get<DtuNtcMyp>()?.Contents, "user")));
            On("AI-603", call => call.Put(new DtaEmerNc
            {
                TypeOfNotice = "emergency",
                NumOfNotice = data.EmergencyNotices.Count,
                ViewHTML = NoticeHtml(data.EmergencyNotices),
            }));
            On("AI-605", call => call.Put(new DtuNlgRslt
            {
                NewsInforDatas = data.Notices.Select(n => new NoticeData
                {
                    NotificationInfoId = n.Id.ToString(),
                    RecNo = n.Id,
                    Message = n.Title,
                    StartDate = n.Start,
                    EndDate = "",
                    ReadFlg = readNotices.Contains(n.Id) ? "1" : "0",
                    Parameter = "",
                }).ToArray(),
                ReservationRetDatas = Array.Empty<NoticeData>(),
            }));
            On("AI-801", call => call.Put(new DtuSdfvrt { FavoriteDatas = favorites.OrderBy(f => f.FavoriteOrder).ToArray() }));
            On("AI-802", call => SaveFavorite(call, add: true));
            On("AI-802_P", call => SaveFavorite(call, add: false));
            On("AI-802_D", call =>
            {
                foreach (var item in call.Need<DtuSdfvrt>().FavoriteDatas ?? Array.Empty<FavoriteData>())
                {
                    if (favorites.RemoveAll(f => f.Id == item.Id) == 0)
                    {
                        throw ApiError.Refused("0404", "お気に入りが見つかりません: " + item.Id);
                    }
                }
            });
        }

        /// <summary>
        /// AI-002 マスタ同期：端末の件数・最終更新日時（DtcMaktck）と違うマスタだけ全件を返す
        /// （syncCheckType "1" は駅QR情報・買い増し候補を含めない）
        /// </summary>
        private void Masters(ApiCall call)
        {
            var check = call.Get<DtcMaktck>();
            string today = Now.Date.ToString("yyyyMMdd") + "000000";
            T[] Rows<T>(string table, string updateTime, Func<T[]> rows)
            {
                var result = rows();
                var held = check?.CheckList?.FirstOrDefault(c => string.Equals(c?.MasterTabName, table, StringComparison.OrdinalIgnoreCase));
                return held != null && held.RecordNum == result.Length && held.LastUpdateTime == updateTime ? Array.Empty<T>() : result;
            }
            call.Put(new DtmEkekimst
            {
                DataList = Rows("APPEKEKIMST", MASTER_UPDATE_TIME, () => data.Stations.Select((s, i) => new EkekimstData
                {
                    RtCd = data.Lines.First(l => l.Stations.Any(x => x.Code == s.Code)).Code,
                    EkCd = s.Code,
                    RiyouKanouKubun = "3",
                    EkNk = s.Name,
                    EkNkHg = s.Hiragana,
                    EkNkZk = s.Kana,
                    EkNkEg = s.English,
                    EkNkAe = s.English.ToUpperInvariant(),
                    EkFlHo = "0", EkFlEn = "0", EkFlTk = "0", EkFlNn = "0", EkFlSk = "0", EkFlKs = "0", EkFlSs = "0",
                    EkRykNm = s.Name,
                    EkHryKNm = s.Kana,
                    EkHyojiJun = i + 1,
                    UpdateTime = MASTER_UPDATE_TIME,
                }).ToArray()),
            });
            call.Put(new DtmEkrosen
            {
                DataList = Rows("APPEKROSEN", MASTER_UPDATE_TIME, () => data.Lines.Select((l, i) => new EkrosenData
                {
                    RtCd = l.Code,
                    RtNm = l.Name,
                    HyojiJun = i + 1,
                    JouiRsnCd = l.Code,
                    KaiRsnFlg = "0",
                    RiyouKanouKubun = l.RiyouKanouKubun,
                    ShinFlg = l.Shinkansen ? "1" : "0",
                    ZaiFlg = l.Shinkansen ? "0" : "1",
                    UpdateTime = MASTER_UPDATE_TIME,
                    SokiYoyakuFlg = l.Shinkansen ? "1" : "0",
                    TrainGroupNo = l.TrainGroupNo,
                }).ToArray()),
            });
            call.Put(new DtmEkrknysn
            {
                DataList = Rows("APPEKRKNYSN", MASTER_UPDATE_TIME, () => data.Stations.Select((s, i) => new EkrknysnData { EkRyknm2Moji = s.Name.Substring(0, Math.Min(2, s.Name.Length)), YusenDo = i + 1, UpdateTime = MASTER_UPDATE_TIME }).ToArray()),
            });
            // 営業日の表は今日の前後の日付なので、日ごとに更新する
            call.Put(new DtmDaterelation
            {
                DataList = Rows("DATERELATION", today, () => Enumerable.Range(-31, 400).Select(d => Now.Date.AddDays(d)).Select(d => new DaterelationData
                {
                    Date = d.ToString("yyyyMMdd"),
                    KansankiKubun = d.Month == 8 || d.Month == 12 && d.Day > 25 ? "1" : d.Month == 1 && d.Day > 15 || d.Month == 2 ? "2" : "0",
                    SyukujitsuFlag = d.Month == 1 && d.Day == 1 || d.Month == 5 && d.Day >= 3 && d.Day <= 5 ? "1" : "0",
                    DaiyakaiseibiFlag = "0",
                    UntinkaiteibiFlag = "0",
                    DaikaimetickethatsubaikanoukaishibiFlag = "0",
                    UpdateTime = today,
                }).ToArray()),
            });
            call.Put(new DtmKiwaridisp
            {
                DataList = Rows("KIWARIDISP", MASTER_UPDATE_TIME, () => new[]
                {
                    new KiwaridispData { KiwariKbn = "1", KikakuCd = "0001", Waribikiritsugaku = 5, KiwaridispshortName = "ネット割", KiwaridispName = "ネット割引", UpdateTime = MASTER_UPDATE_TIME },
                    new KiwaridispData { KiwariKbn = STANDARD_KIWARI_KBN, KikakuCd = STANDARD_KIKAKU_CD, Waribikiritsugaku = 0, KiwaridispshortName = "通常", KiwaridispName = "通常のきっぷ", UpdateTime = MASTER_UPDATE_TIME },
                    new KiwaridispData { KiwariKbn = QR_KIWARI_KBN, KikakuCd = QR_KIKAKU_CD, Waribikiritsugaku = 0, KiwaridispshortName = "QR", KiwaridispName = "QRチケット料金", UpdateTime = MASTER_UPDATE_TIME },
                }),
            });
            if (check?.SyncCheckType == "1")
            {
                return;
            }
            call.Put(new DtmEkekiqrinfo
            {
                DataList = Rows("APPEKEKIQRINFO", MASTER_UPDATE_TIME, () => data.Stations.Select(s => new EkekiqrinfoData
                {
                    EkCd = s.Code,
                    EkLatitude = s.Latitude,
                    EkLongitude = s.Longitude,
                    EkFlSelf = "1",
                    EkRadiusCheckIn = 300,
                    EkRadiusCheckOut = 300,
                    EkFlAutoCheckIn = "1",
                    EkRadiusGeoFence = 500,
                    EkFlTemprePlace = "0",
                    EkCdTemprePlace = "",
                    // 使用開始日：サーバの営業日より前（611 は営業日より後の駅を候補にしない）
                    UseDate = Now.Date.AddYears(-1).ToString("yyyyMMdd"),
                    UpdateTime = MASTER_UPDATE_TIME,
                }).ToArray()),
            });
            call.Put(new DtmEkbuymorecandidate { DataList = Array.Empty<EkbuymorecandidateData>() });
        }

        /// <summary>AI-007 Web取引識別値つきURL</summary>
        private void Encrypt(ApiCall call)
        {
            var request = call.Need<DtaEncrypt>();
            if (string.IsNullOrEmpty(request.RequestUrlId))
            {
                throw ApiError.BadRequest("requestUrlId がありません");
            }
            string query = string.Join("&", (request.EncryptTargets ?? Array.Empty<EncryptTarget>())
                .Select(t => Uri.EscapeDataString(t.Key ?? "") + "=" + Convert.ToBase64String(Encoding.UTF8.GetBytes(t.Value ?? ""))));
            request.ResponseUrl = call.Root + "web/" + request.RequestUrlId + (query.Length > 0 ? "?" + query : "");
            call.Put(request);
        }

        /// <summary>AI-111 ICカード登録：形の合う番号を会員のICカードに加える
        /// （状態 "1" 登録済み、"2" 登録数の上限、"3" 利用できないカード）</summary>
        private void IcCardRegistration(ApiCall call)
        {
            var request = call.Need<DtaICList>();
            int max = int.Parse(data.AppSettings.First(a => a.Name == "MaxRegIdi").Value);
            var cards = data.Member.SuicaCards.ToList();
            var answer = new List<ICEtrsSuicaCard>();
            foreach (var card in request.SuicaCards ?? Array.Empty<ICListSuicaCard>())
            {
                string status;
                if (!data.IsIcCardNo(card.Idi))
                {
                    status = "3";
                }
                else if (cards.Any(c => c.IDi == card.Idi))
                {
                    status = "1";
                }
                else if (cards.Count >= max)
                {
                    status = "2";
                }
                else
                {
                    cards.Add(new SuicaCard { IDi = card.Idi, Aisho = card.Aisho, IDiKbn = card.JininKbn == "2" ? 2 : 1, IDiHenDate = Now.ToString("yyyyMMdd") });
                    status = "1";
                }
                answer.Add(new ICEtrsSuicaCard { Idi = card.Idi, Status = status });
            }
            data.Member.SuicaCards = cards.ToArray();
            call.Put(new DtaICEtrs { SuicaCards = answer.ToArray() });
        }

        /// <summary>AI-114 会員情報（要否フラグで選ぶ。フラグがなければすべて）</summary>
        private void Member(ApiCall call)
        {
            var flags = call.Get<DtuRuser>();
            var member = data.Member;
            var user = member.User;
            user.JRTicketGuide = consentDate;
            user.SuicaCards = member.SuicaCards;
            call.Put(user);
            if (flags == null || flags.CsYohi != "0")
            {
                call.Put(new DtuCredit { CreditCards = member.CreditCards });
            }
            if (flags == null || flags.WariYohi != "0")
            {
                call.Put(new DtuShogaiSha { IsShogaisha = member.IsShogaisha });
            }
            if (flags == null || flags.PointzandakaYohi == "1")
            {
                call.Put(member.Points);
            }
        }

        /// <summary>AI-116 / AI-116_P 基本設定の登録・更新</summary>
        private void SaveBasicSettings(ApiCall call)
        {
            var settings = call.Need<DtaBaifst>();
            if (call.ApiId.EndsWith("_P", StringComparison.OrdinalIgnoreCase) && basicSettings?.UpdateTime != null
                && !string.IsNullOrEmpty(settings.UpdateTime) && settings.UpdateTime != basicSettings.UpdateTime)
            {
                throw new ApiError("3", "0057", "基本設定は他の端末で更新されています", APIStatusCode.BussinesErrorBasicCon);
            }
            settings.UpdateTime = Stamp(Now);
            basicSettings = settings;
            call.Put(basicSettings);
        }

        /// <summary>AI-601 / AI-604 お知らせ：既読にしてから未読を返す（id 0 はすべて既読）</summary>
        private T Notices<T>(Content[] checkedContents, string type) where T : new()
        {
            var notices = data.Notices.Where(n => n.Type == type).ToList();
            foreach (var content in (checkedContents ?? Array.Empty<Content>()).Where(c => c != null && c.Checked == true))
            {
                foreach (var notice in notices.Where(n => content.Id == 0 || n.Id == content.Id))
                {
                    readNotices.Add(notice.Id);
                }
            }
            var unread = notices.Where(n => !readNotices.Contains(n.Id)).ToList();
            dynamic answer = new T();
            answer.TypeOfNotice = type;
            answer.NumOfUnread = unread.Count;
            answer.ViewHTML = NoticeHtml(notices);
            answer.Contents = unread.Select(n => new Content { Id = n.Id, Checked = false }).ToArray();
            return answer;
        }

        private string NoticeHtml(List<NoticeRow> notices)
        {
            var html = new StringBuilder("<html><body>");
            foreach (var n in notices)
            {
                html.Append("<section><h3>").Append(System.Net.WebUtility.HtmlEncode(n.Title)).Append(readNotices.Contains(n.Id) ? "" : " (未読)")
                    .Append("</h3><p>").Append(System.Net.WebUtility.HtmlEncode(n.Body)).Append("</p></section>");
            }
            return html.Append("</body></html>").ToString();
        }

        /// <summary>AI-802 / AI-802_P お気に入りの登録・更新</summary>
        private void SaveFavorite(ApiCall call, bool add)
        {
            var items = call.Need<DtuSdfvrt>().FavoriteDatas;
            if (items == null || items.Length == 0)
            {
                throw ApiError.BadRequest("favoriteDatas がありません");
            }
            foreach (var item in items)
            {
                if (string.IsNullOrEmpty(item.JEkiCd) && string.IsNullOrEmpty(item.JEkiMei))
                {
                    throw ApiError.BadRequest("お気に入りの乗車駅がありません");
                }
                item.UpdateTime = Stamp(Now);
                // 列車名は号数のない名前（同梱の時刻表の列車名。ホームは号数を TrainNo から足す）
                item.TrainName = data.Train(item.TrainNo ?? 0)?.Name ?? item.TrainName;
                int index = favorites.FindIndex(f => f.Id == item.Id);
                if (add || index < 0)
                {
                    if (!add)
                    {
                        throw ApiError.Refused("0404", "お気に入りが見つかりません: " + item.Id);
                    }
                    if (favorites.Count >= int.Parse(data.AppSettings.First(a => a.Name == "MaxInsertFavoritesListNum").Value))
                    {
                        throw new ApiError("3", "0056", "お気に入りはこれ以上登録できません", APIStatusCode.BussinesErrorFavorite);
                    }
                    item.Id = favorites.Select(f => f.Id ?? 0).DefaultIfEmpty(0).Max() + 1;
                    item.FavoriteOrder ??= favorites.Count + 1;
                    favorites.Add(item);
                }
                else
                {
                    favorites[index] = item;
                }
            }
            call.Put(new DtuSdfvrt { FavoriteDatas = favorites.OrderBy(f => f.FavoriteOrder).ToArray() });
        }
    }
}
