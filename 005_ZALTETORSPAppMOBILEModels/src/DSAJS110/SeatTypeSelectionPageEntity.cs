namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS110;

public class SeatTypeSelectionPageEntity
{
}

public class SeatTypeSelectionPageDetailEntity
{
}
