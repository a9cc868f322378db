/*
 * Six codes, 1 to 6, with no zero member.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eZasekiHairetsu
	{
		ABPassage = 1, ABandBCPassage = 2, ACPassage=3, BCPassage=4, BDPassage=5, CDPassage=6
	}
}
