/*
 * Reads typed records from the shared localDataStore, edits them and writes them back with
 * SetDataStore, so the other screens see the changes through that store. SetDtaRLInfo fills the RL
 * record's dates of use, receipt, reservation and op code, picking its source by API number and
 * screen-state flags; SetDtaRLInfoSoki does the same from the seat-reservation result records.
 * RestoreDtaRLInfo swaps the RL record for a copy taken from DtaRRInfo. SetDtaScrStt copies up to
 * six IC attach entries into numbered screen-state slots, with a message text for each chosen by
 * GetIdiMsgTxt.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113;

public partial class ReservationCompletePageViewModel : BusinessViewModel
{

    /// <summary>
    /// RL情報格納領域を更新する
    /// </summary>
    /// <param name="opCode">可用性照会コード</param>
    /// <param name="apiNo">API No</param>
    public void SetDtaRLInfo(string opCode, string apiNo)
    {
        // All four records are read before the switch, though each case uses only some of them;
        // only inDtaRlInfo is changed and saved.
        DtaRLInfo inDtaRlInfo = localDataStore.GetDataStore<DtaRLInfo>();
        DtaScrStt inDtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        DtaNadtil inDtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
        DtaRSRute inDtaRsRute = localDataStore.GetDataStore<DtaRSRute>();

        // An unknown apiNo falls to default and the RL record is saved unchanged. Only WEB-002,
        // AI-422, AI-423 and AI-424 set OpCode; AI-405 and AI-407 leave it as it was.
        switch (apiNo)
        {
            case "AI-405":
                // Replaces any earlier dates with a single entry: the boarding date as an
                // eight-digit year-month-day string.
                inDtaRlInfo.DateOfUseInfo = new DateOfUseInfo[]
                {
                    new DateOfUseInfo
                    {
                        DateOfUse = EntScreenData.BoardingDate.ToString("yyyyMMdd")
                    }
                };
                break;

            case "WEB-002":
                List<DateOfUseInfo> lstDouInfoValue = new List<DateOfUseInfo>();
                // Because && binds tighter than ||, this reads as (BusinessKbn "1" with mode 1, 3
                // or 4) or (BusinessKbn "2" with mode 5 or 8 and JoshahenkoKbn "1"). The else-if
                // is (BusinessKbn "2", mode 5 or 8, JoshahenkoKbn "2") or BusinessKbn "3". Any
                // other combination leaves the list empty.
                if (inDtaScrStt.BusinessKbn == "1" &&
                    (inDtaScrStt.OperationMode == "1" ||
                    inDtaScrStt.OperationMode == "4" ||
                    inDtaScrStt.OperationMode == "3") ||
                    inDtaScrStt.BusinessKbn == "2" &&
                    (inDtaScrStt.OperationMode == "5" ||
                    inDtaScrStt.OperationMode == "8") &&
                    inDtaScrStt.JoshahenkoKbn == "1")
                {
                    // Route departure values are copied as they are, with no parsing or
                    // reformatting.
                    if (inDtaRsRute.RouteInfos != null && inDtaRsRute.RouteInfos.Length != 0)
                    {
                        foreach (RouteInfo item in inDtaRsRute.RouteInfos)
                        {
                            lstDouInfoValue.Add(new DateOfUseInfo
                            {
                                DateOfUse = item.DepartYYMMDD
                            });
                        }
                    }
                }
                else if (inDtaScrStt.BusinessKbn == "2" &&
                    (inDtaScrStt.OperationMode == "5" ||
                    inDtaScrStt.OperationMode == "8") &&
                    inDtaScrStt.JoshahenkoKbn == "2" ||
                    inDtaScrStt.BusinessKbn == "3")
                {
                    if (inDtaNadtil.Reservations != null && inDtaNadtil.Reservations.Length != 0)
                    {
                        // Each reservation's DateTimeOfUse string is parsed by StringToDateTime
                        // and then formatted as yyyyMMdd, so the stored form matches the other
                        // branches.
                        foreach (NADtilReservation item in inDtaNadtil.Reservations)
                        {
                            lstDouInfoValue.Add(
                                new DateOfUseInfo
                                {
                                    DateOfUse = item.DateTimeOfUse.StringToDateTime().ToString("yyyyMMdd")
                                });
                        }
                    }
                }
                // An empty list yields a zero-length array, not null, and it overwrites any dates
                // already stored.
                inDtaRlInfo.DateOfUseInfo = lstDouInfoValue.ToArray();
                inDtaRlInfo.OpCode = opCode;
                break;

            case "AI-407":
                // Replaces the receipt list with one entry; DateOfUseInfo and OpCode keep their
                // earlier values.
                inDtaRlInfo.ReceiptInfo = new ReceiptInfo[]
                {
                    new ReceiptInfo
                    {
                        ReceiptNumber = inDtaScrStt.ReceiptOldNumber
                    }
                };
                break;

            case "AI-422":
                List<DateOfUseInfo> lstDouInfo422 = new List<DateOfUseInfo>();
                // Unlike WEB-002, AI-422 takes the route dates whatever the screen-state flags
                // are.
                if (inDtaRsRute.RouteInfos != null && inDtaRsRute.RouteInfos.Length > 0)
                {
                    foreach (RouteInfo item in inDtaRsRute.RouteInfos)
                    {
                        lstDouInfo422.Add(new DateOfUseInfo
                        {
                            DateOfUse = item.DepartYYMMDD
                        });
                    }
                }
                inDtaRlInfo.DateOfUseInfo = lstDouInfo422.ToArray();
                inDtaRlInfo.OpCode = opCode;
                break;

            case "AI-423":
                List<DateOfUseInfo> lstDouInfo423 = new List<DateOfUseInfo>();
                if (inDtaNadtil.Reservations != null && inDtaNadtil.Reservations.Length > 0)
                {
                    foreach (NADtilReservation item in inDtaNadtil.Reservations)
                    {
                        lstDouInfo423.Add(new DateOfUseInfo
                        {
                            DateOfUse = item.DateTimeOfUse.StringToDateTime().ToString("yyyyMMdd")
                        });
                    }
                }
                // ReservationInfo is replaced only when BusinessKbn is "2", JoshahenkoKbn is "1"
                // or "2" and the Nadtil OpCode is "6701"; otherwise the earlier ReservationInfo
                // stays. YoyakujyunNo is turned into an int with Toint here.
                if (inDtaScrStt.BusinessKbn == "2")
                {
                    if (inDtaScrStt.JoshahenkoKbn == "1" || inDtaScrStt.JoshahenkoKbn == "2")
                    {
                        if (inDtaNadtil.OpCode == "6701")
                        {
                            inDtaRlInfo.ReservationInfo = new ReservationInfo
                            {
                                ReservedNumber = inDtaNadtil.YoyakuNo,
                                PnrReference = inDtaNadtil.PnrRef,
                                OrderOfReserved = inDtaNadtil.YoyakujyunNo.Toint()
                            };
                        }
                    }
                }
                inDtaRlInfo.DateOfUseInfo = lstDouInfo423.ToArray();
                inDtaRlInfo.OpCode = opCode;
                break;

            case "AI-424":
                // AI-424 changes only the op code, leaving dates, receipt and reservation as they
                // were.
                inDtaRlInfo.OpCode = opCode;
                break;

            default:
                // 更新なし
                break;

        }

        // Saving is needed for the edits to reach the shared store, including the default case,
        // which saves the record as read.
        localDataStore.SetDataStore(inDtaRlInfo);
    }

    /// <summary>
    /// RL情報格納領域を復元する
    /// </summary>
    public void RestoreDtaRLInfo()
    {
        DtaRLInfo inDtaRlInfo = localDataStore.GetDataStore<DtaRLInfo>();
        // The saved RL record becomes the result of DeepCopy on DtaRRInfo's Rrinfo, dropping
        // whatever the RL record held before.
        inDtaRlInfo = localDataStore.GetDataStore<DtaRRInfo>().Rrinfo.DeepCopy<DtaRLInfo>();

        localDataStore.SetDataStore(inDtaRlInfo);
    }

    /// <summary>
    /// RL情報格納領域を更新する（SOKI席取り）
    /// </summary>
    /// <param name="opCode">可用性照会コード</param>
    /// <param name="apiNo">API No</param>
    public void SetDtaRLInfoSoki(string opCode, string apiNo)
    {
        DtaScrStt inDtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        DtaRLInfo inDtaRlInfo = localDataStore.GetDataStore<DtaRLInfo>();
        // If neither branch below matches, OpCode is still set, DateOfUseInfo becomes an empty
        // array and ReservationInfo keeps its old value.
        List<DateOfUseInfo> lstDouInfoValue = new List<DateOfUseInfo>();
        if (inDtaScrStt.BusinessKbn == "1" &&
            inDtaScrStt.OperationMode == "1")
        {
            DtaSokiRsRst inDtaSokiRsRst = localDataStore.GetDataStore<DtaSokiRsRst>();
            // YoyakujyunNo is assigned directly here, with no Toint conversion as in AI-423.
            inDtaRlInfo.ReservationInfo = new ReservationInfo
            {
                ReservedNumber = inDtaSokiRsRst.YoyakuKanrenInfo.YoyakuNo,
                PnrReference = inDtaSokiRsRst.YoyakuKanrenInfo.PnrRef,
                OrderOfReserved = inDtaSokiRsRst.YoyakuKanrenInfo.YoyakujyunNo
            };
            // Each route entry adds one date; the result-record chain is walked with no null
            // checks.
            foreach (var rosenInfo in inDtaSokiRsRst.KoteiTaniInfo.SectionInfo.RosenInfoArray.ToList())
            {
                int year = rosenInfo.JoshaYy;
                int month = rosenInfo.JoshaMm;
                int day = rosenInfo.JoshaDd;
                // The three parts go straight into the DateTime constructor, JoshaYy used as the
                // calendar year as given; an impossible date such as month 13 or day 31 in a
                // 30-day month throws ArgumentOutOfRangeException.
                var departDate = new DateTime(year, month, day);
                lstDouInfoValue.Add(
                    new DateOfUseInfo
                    {
                        DateOfUse = departDate.ToString("yyyyMMdd")
                    });
            }
        }
        else if (inDtaScrStt.BusinessKbn == "2" &&
            inDtaScrStt.JoshahenkoKbn == "1" &&
            inDtaScrStt.OperationMode == "5")
        {
            // This branch reads the change-result record, not the new-reservation one, but fills
            // ReservationInfo and the dates the same way.
            DtaSokiRsChgRst inDtaSokiRsChgRst = localDataStore.GetDataStore<DtaSokiRsChgRst>();
            inDtaRlInfo.ReservationInfo = new ReservationInfo
            {
                ReservedNumber = inDtaSokiRsChgRst.YoyakuKanrenInfo.YoyakuNo,
                PnrReference = inDtaSokiRsChgRst.YoyakuKanrenInfo.PnrRef,
                OrderOfReserved = inDtaSokiRsChgRst.YoyakuKanrenInfo.YoyakujyunNo
            };
            foreach (var rosenInfo in inDtaSokiRsChgRst.KoteiTaniInfo.SectionInfo.RosenInfoArray.ToList())
            {
                int year = rosenInfo.JoshaYy;
                int month = rosenInfo.JoshaMm;
                int day = rosenInfo.JoshaDd;
                var departDate = new DateTime(year, month, day);
                lstDouInfoValue.Add(
                    new DateOfUseInfo
                    {
                        DateOfUse = departDate.ToString("yyyyMMdd")
                    });
            }
        }

        inDtaRlInfo.OpCode = opCode;
        inDtaRlInfo.DateOfUseInfo = lstDouInfoValue.ToArray();

        localDataStore.SetDataStore(inDtaRlInfo);
    }

    /// <summary>
    /// SC情報格納領域を更新する
    /// </summary>
    public void SetDtaScrStt()
    {
        // The screen state is edited and saved even when there is no attach data, because
        // TransitionParent is always set.
        DtaScrStt inDtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        DtaICAtrs inDtaICAtrs = localDataStore.GetDataStore<DtaICAtrs>();

        // 遷移先を設定する
        inDtaScrStt.TransitionParent = "DSAJS113";

        // A null array leaves every Suika slot untouched. Entry i goes to slot i+1, entries past
        // the sixth are ignored, and for a shorter array the higher slots keep their earlier
        // values.
        if (inDtaICAtrs.AttachStatusInfos != null)
        {
            if (inDtaICAtrs.AttachStatusInfos.Length > 0)
            {
                inDtaScrStt.SuikaIDNo1 = inDtaICAtrs.AttachStatusInfos[0].IdI;
                inDtaScrStt.IdiMsgTxt1 = GetIdiMsgTxt(inDtaICAtrs.AttachStatusInfos[0]);
            }
            if (inDtaICAtrs.AttachStatusInfos.Length > 1)
            {
                inDtaScrStt.SuikaIDNo2 = inDtaICAtrs.AttachStatusInfos[1].IdI;
                inDtaScrStt.IdiMsgTxt2 = GetIdiMsgTxt(inDtaICAtrs.AttachStatusInfos[1]);
            }
            if (inDtaICAtrs.AttachStatusInfos.Length > 2)
            {
                inDtaScrStt.SuikaIDNo3 = inDtaICAtrs.AttachStatusInfos[2].IdI;
                inDtaScrStt.IdiMsgTxt3 = GetIdiMsgTxt(inDtaICAtrs.AttachStatusInfos[2]);
            }
            if (inDtaICAtrs.AttachStatusInfos.Length > 3)
            {
                inDtaScrStt.SuikaIDNo4 = inDtaICAtrs.AttachStatusInfos[3].IdI;
                inDtaScrStt.IdiMsgTxt4 = GetIdiMsgTxt(inDtaICAtrs.AttachStatusInfos[3]);
            }
            if (inDtaICAtrs.AttachStatusInfos.Length > 4)
            {
                inDtaScrStt.SuikaIDNo5 = inDtaICAtrs.AttachStatusInfos[4].IdI;
                inDtaScrStt.IdiMsgTxt5 = GetIdiMsgTxt(inDtaICAtrs.AttachStatusInfos[4]);
            }
            if (inDtaICAtrs.AttachStatusInfos.Length > 5)
            {
                inDtaScrStt.SuikaIDNo6 = inDtaICAtrs.AttachStatusInfos[5].IdI;
                inDtaScrStt.IdiMsgTxt6 = GetIdiMsgTxt(inDtaICAtrs.AttachStatusInfos[5]);
            }
        }

        localDataStore.SetDataStore(inDtaScrStt);
    }

    /// <summary>
    /// Suica状態＝3 　Suica有効　Suica情報なしに表示するコメントがどの旅客の確認メッセージか判定用
    /// </summary>
    private string GetIdiMsgTxt(ICAtrsAttachStatusInfo aIDiInfo)
    {
        // A null or empty status gives an empty message, and no comment store is read.
        if (string.IsNullOrEmpty(aIDiInfo.Status))
        {
            return string.Empty;
        }
        else
        {
            CommentSetting commentSetting = localDataStore.GetDataStore<CommentSetting>();

            // Statuses "2" and "4" map to fixed comment codes, "3" depends on the passenger, and
            // "1" or any other value gives an empty message.
            switch (aIDiInfo.Status)
            {
                case "1":
                    return string.Empty;
                case "2":
                    return commentSetting.GetCommentStore("018084");
                case "3":
                    // First throws InvalidOperationException when no passenger's Idi equals the
                    // entry's IdI, so the attach list and passenger list must stay in step.
                    var passenger = localDataStore.GetDataStore<DtaICAtch>().Passengers.First(x => x.Idi == aIDiInfo.IdI);
                    // JininKbn "2" selects comment 018085; any other value, including null,
                    // selects 018100.
                    if (passenger.JininKbn == "2")
                    {
                        return commentSetting.GetCommentStore("018085");
                    }
                    else
                    {
                        return commentSetting.GetCommentStore("018100");
                    }
                case "4":
                    return commentSetting.GetCommentStore("018083");
                default:
                    return string.Empty;
            }
        }
    }
}
