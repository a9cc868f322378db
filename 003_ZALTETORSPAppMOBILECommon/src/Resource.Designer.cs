namespace ZALTETOR.SPApp.MOBILE.Common {
	public class Resource : _Microsoft.Android.Resource.Designer.Resource {
	}
}
