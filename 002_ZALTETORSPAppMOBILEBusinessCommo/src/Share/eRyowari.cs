namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eRyowari
	{
		/// <summary>
		/// Codes differ from eViewSbtShosai for the same names; do not cast between them.
		/// </summary>
		Middle = 1, Jipangu = 2, Non = 3
	}
}
