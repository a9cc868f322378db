/*
 * Code-behind that loads the page's XAML layout and hands three reception page types to the base
 * page as child view types.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS106
{
	public partial class AdvanceSubscriptionGuidePage : ContentPageBase
	{
		/// <summary>
		/// Each page instance gets its own array, created at construction.
		/// </summary>
		public Type[] dsajs106views = [typeof(AdvanceReceptionPage), typeof(NightReceptionPage), typeof(TicketlessMultipleDatesAdvanceReceptionPage)];

		public AdvanceSubscriptionGuidePage()
		{
			InitializeComponent();
			ChildViewInstanceType = dsajs106views;
		}
	}
}
