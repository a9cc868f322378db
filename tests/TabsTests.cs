using Xunit;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.Tests;

// Part 004's five tabs and the menu (issue 8): the rules the tabs rest on.
public class TabsTests
{
    [Fact]
    public void ApplicationHistoryKeepsRefundsAndUnboardedPurchasesOutOfTheList()
    {
        var edit = new BoardingCancellationHistoryInformationEdit();
        Reservation Make(string no, int kippuKbn, string ukeJt, string when) => new Reservation
        {
            YoyakuNo = no, KippuKbn = kippuKbn, UkeJt = ukeJt, ReqUkeNo = "R" + no, DateOfUse = when.Substring(0, 8), TimeOfUse = when.Substring(8),
            DateTimeOfUse = when, DateTimeOfArrival = when, NumOfPassengers = new NumOfPassengers { AdultCnt = 1 },
        };
        edit.MakeListData(new[] { Make("3", 0, "", "20260102090000"), Make("1", 1, "", "20260101090000"), Make("2", 0, "01", "20260101100000"), Make("4", 0, "", "20260101110000") }, null, false);
        edit.DeleteFlagSetting();

        // The refund (KippuKbn bit 0) and the prior purchase (UkeJt 01) are dropped; the rest is in use-date order.
        Assert.Equal(new[] { "4", "3" }, edit.GetReservationsList(false).Select(r => r.YoyakuNo));
    }
}
