using Android.Runtime;

[assembly:global::Android.Runtime.ResourceDesignerAttribute("ZenvoLio.Resource", IsApplication=false)]

namespace ZenvoLio
{
	/// <summary>
	/// The assembly attribute above names ZenvoLio.Resource, so this class must keep that name and
	/// namespace.
	/// </summary>
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource
	{
		public Resource() : 
				base()
		{}
	}
}
