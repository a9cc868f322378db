using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

#if ANDROID
using Android.Content.PM;
#endif

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172;

public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel
{
    public static readonly Dictionary<string, string> RSRSLTSEAT_NAME_TABLE = new Dictionary<string, string>
    {
        { "ZasekiA", "A" },
        { "ZasekiB", "B" },
        { "ZasekiC", "C" },
        { "ZasekiD", "D" },
        { "ZasekiE", "E" },
        { "ZasekiF", "F" }
    };

    public static readonly Dictionary<string, string> RCSEATSEATSELECTION_NAME_TABLE = new Dictionary<string, string>
    {
        { "ASeki", "A" },
        { "BSeki", "B" },
        { "CSeki", "C" },
        { "DSeki", "D" },
        { "ESeki", "E" },
        { "FSeki", "F" }
    };

    #region DataDisplay
    private Transport MotoYoyaku_ryoukinkennInputData(NADtilSection nADtilSection, ref int index)
    {
        return new Transport
        {
            Duration = new Duration
            {
                StartTime = Functions.ConvertToUnixEpoc(nADtilSection.DateTimeOfUse),
                EndTime = Functions.ConvertToUnixEpoc(nADtilSection.DateTimeOfArrival)
            },
            Leg = index++,
            StartPoint = new StartPoint
            {
                LocationName = new LocationName
                {
                    SpecificLocationName = Functions.CutParentheses(nADtilSection.DepartEki),
                    SpecificLocationType = nADtilSection.JekiCd
                }
            },
            EndPoint = new EndPoint
            {
                LocationName = new LocationName
                {
                    SpecificLocationName = Functions.CutParentheses(nADtilSection.ArrivalEki),
                    SpecificLocationType = nADtilSection.KekiCd
                }
            },
            Class = Functions.ConcatenateClass(nADtilSection),
            SelectSeat = Functions.CheckSelectSeat(nADtilSection.Facility.SetsubiSbt),
            OtherExtras = nADtilSection.Facility.KosituFutai
        };
    }
    private Transport NewYoyakuTicketInputData(RSRuteTicket rSRuteTicket, ref int index, DtaPHRslt dtaPHRslt)
    {
        var resultTicket = new Transport();

        if (rSRuteTicket != null)
        {
            resultTicket.Duration = new Duration
            {
                StartTime = Functions.ConvertToUnixEpocYYMMDD(dtaPHRslt.Paths[0].DateTimeOfUse)
            };

            resultTicket.Leg = index++;

            resultTicket.StartPoint = new StartPoint();
            resultTicket.StartPoint.LocationName = new LocationName();
            resultTicket.StartPoint.LocationName.SpecificLocationName = rSRuteTicket.DepartGuideDsp;
            resultTicket.StartPoint.LocationName.SpecificLocationType = null;

            resultTicket.EndPoint = new EndPoint();
            resultTicket.EndPoint.LocationName = new LocationName();
            resultTicket.EndPoint.LocationName.SpecificLocationName = rSRuteTicket.ArriveGuideDsp;
            resultTicket.EndPoint.LocationName.SpecificLocationType = null;

            resultTicket.Class = null;
            resultTicket.SelectSeat = false;
            resultTicket.OtherExtras = null;
        }

        return resultTicket;
    }

    private Transport NewYoyaku_ryoukinkennInputData(RSRuteSection rSRuteSection, RouteInfo routeInfo, ref int index)
    {
        var dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
        var seatSelection = Functions.CheckSeatSelectionOrSeatRequest(rSRuteSection.HcTrain);
        return new Transport
        {
            Duration = new Duration
            {
                StartTime = Functions.ConvertToUnixEpoc(rSRuteSection.DepartYYMMDD + rSRuteSection.DepartTHHMM + "00"),
                EndTime = Functions.CheckDateTime(rSRuteSection)
            },
            Leg = index++,
            StartPoint = new StartPoint
            {
                LocationName = new LocationName
                {
                    SpecificLocationName = rSRuteSection.FromStationName,
                    SpecificLocationType = rSRuteSection.JEkiCd
                }
            },
            EndPoint = new EndPoint
            {
                LocationName = new LocationName
                {
                    SpecificLocationName = rSRuteSection.ToStationName,
                    SpecificLocationType = rSRuteSection.KEkiCd
                }
            },
            Class = Functions.ConcatenateClass(rSRuteSection, dtaRSRslt, routeInfo.OfukuKbn),
            SelectSeat = Functions.CheckSelectSeat(seatSelection.SetsubiSbt),
            OtherExtras = seatSelection.KosituFutai
        };
    }
    #endregion

    public void SetDtaYoyakuinfo()
    {
        var dtaYoyakuInfo = new DtaYoyakuInfo();
        var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        dtaYoyakuInfo.PnrReference = dtaRLInfo.ReservationInfo?.PnrReference;
        dtaYoyakuInfo.YoyakuJyunNo = dtaRLInfo.ReservationInfo?.OrderOfReserved;
        dtaYoyakuInfo.JiukeNo = dtaRLInfo.ReceiptInfo?.FirstOrDefault()?.ReservedInAdvanceNumber;
        dtaYoyakuInfo.YaukeNo = dtaRLInfo.ReceiptInfo?.FirstOrDefault()?.ReservedInNightyNumber;

        if (Functions.IsKessai(dtaScrStt))
        {
            //Get value DtaNadtil
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            dtaYoyakuInfo.UkeNo = dtaNadtil.UkeNo1;
        }
        else
        {
            dtaYoyakuInfo.UkeNo = dtaRLInfo.ReceiptInfo?.FirstOrDefault()?.ReceiptNumber;
        }

        //Set value DtaYoyakuInfo
        localDataStore.SetDataStore(dtaYoyakuInfo);
    }

    private void ItemTransferToDSAJS167()
    {
        localDataStore.SetDataStore(new DtaPHCond());
        localDataStore.SetDataStore(new DtaPHRslt());
        localDataStore.SetDataStore(new DtaTRList());
        localDataStore.SetDataStore(new DtaItems());
        localDataStore.SetDataStore(new DtaRSRute());
        localDataStore.SetDataStore(new DtaRSRslt());
        localDataStore.SetDataStore(new DtaRCSeat());
        localDataStore.SetDataStore(new DtaIQStmp());
        localDataStore.SetDataStore(new DtaSTMap());

        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        if ((dtaScrStt.RoundTripKbn == "3" && dtaScrStt.ChangeAfterStartUseFlg == "1") || dtaScrStt.OperationMode == "8")
        {
            localDataStore.SetDataStore(localDataStore.GetDataStore<DtaFRTTlt>().Frttlt.DeepCopy<DtaTRList>());
            localDataStore.SetDataStore(localDataStore.GetDataStore<DtaRTCond>().Rtcond.DeepCopy<DtaPHCond>());
            localDataStore.SetDataStore(localDataStore.GetDataStore<DtaRTRslt>().Rtrslt.DeepCopy<DtaPHRslt>());
            dtaScrStt.JizenYakanDspFlg = "0";
            localDataStore.SetDataStore(dtaScrStt);
        }
        else
        {
            localDataStore.SetDataStore(localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.DeepCopy<DtaTRList>());
            localDataStore.SetDataStore(localDataStore.GetDataStore<DtaOBCond>().Obcond.DeepCopy<DtaPHCond>());
            localDataStore.SetDataStore(localDataStore.GetDataStore<DtaOBRslt>().Obrslt.DeepCopy<DtaPHRslt>());
            if (dtaScrStt.RoundTripKbn == "3" && dtaScrStt.OperationMode != "8")
            {
                dtaScrStt.RoundTripKbn = "2";
                dtaScrStt.JizenYakanDspFlg = "0";
                localDataStore.SetDataStore(dtaScrStt);
            }
        }
    }

    private void ItemTransferToDSAJS108()
    {

        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

        switch (dtaScrStt.OperationMode)
        {
            case "5":
                if (!dtaNadtil.Reservations.Any(x => x.OfukuKbn == "2"))
                {
                    dtaScrStt.RoundTripKbn = "1";
                    dtaScrStt.RosenNo = GetMinRosenNo("1");
                }
                else
                {
                    var minOutboundRosenNo = GetMinRosenNo("1");

                    if (minOutboundRosenNo != null)
                    {
                        dtaScrStt.RoundTripKbn = "2";
                        dtaScrStt.RosenNo = minOutboundRosenNo.Value;
                    }
                    else
                    {
                        dtaScrStt.RoundTripKbn = "3";
                        dtaScrStt.RosenNo = GetMinRosenNo("2");
                    }
                }
                break;
            case "8":
                dtaScrStt.RosenNo = GetMinRosenNo("2");
                break;
        }
        localDataStore.SetDataStore(dtaScrStt);
        localDataStore.SetDataStore(new DtaIQStmp());
        localDataStore.SetDataStore(new DtaSTMap());

        int? GetMinRosenNo(string ofukuKbn)
        {
            var sections = dtaNadtil.Reservations
                .FirstOrDefault(x => x.OfukuKbn == ofukuKbn)?
                .Sections.Where(x => x.Facility?.SetsubiSbt != "9");

            if (sections?.Any() ?? false)
            {
                return sections.Min(x => x.RosenNo);
            }

            return null;
        }
    }

    private void ItemTransferToDSAJS264()
    {

        localDataStore.SetDataStore(new DtaRCSeat());
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        dtaScrStt.RosenNo = null;
        localDataStore.SetDataStore(dtaScrStt);

    }

    private void ItemTransferToCancelClick()
    {
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        if (dtaScrStt.BusinessKbn == "3" && dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "5")
        {
            ItemTransferToDtaScrStt9();
            return;
        }

        if (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "0")
        {
            if (dtaScrStt.OperationMode == "5" || dtaScrStt.OperationMode == "8")
            {
                ItemTransferToDtaScrStt10();
                return;
            }
        }

        if (dtaScrStt.BusinessKbn == "2" || dtaScrStt.BusinessKbn == "4")
        {
            if (dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "5")
            {
                ItemTransferToDtaScrStt11();
                return;
            }
        }

        if (dtaScrStt.BusinessKbn == "5" && dtaScrStt.ReservationKbn == "0" && dtaScrStt.OperationMode == "5")
        {
            ItemTransferToDtaScrStt10();
        }

    }

    private void SetInitializeDataStoreDSAJS105()
    {
        localDataStore.SetDataStore(new DtaOBCond());
        localDataStore.SetDataStore(new DtaOBRslt());
        localDataStore.SetDataStore(new DtaPHRslt());
        localDataStore.SetDataStore(new DtaFOBTlt());
        localDataStore.SetDataStore(new DtaFOBItm());
        localDataStore.SetDataStore(new DtaTRList());
        localDataStore.SetDataStore(new DtaItems());
        localDataStore.SetDataStore(new DtaIQStmp());
        localDataStore.SetDataStore(new DtaSTMap());
        localDataStore.SetDataStore(new DtaRSRute());
    }
}
