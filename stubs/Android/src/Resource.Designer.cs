// Stand-in for _Microsoft.Android.Resource.Designer, the base class of the generated Resource classes.
namespace _Microsoft.Android.Resource.Designer
{
	/// <summary>The base class of each assembly's generated Resource class.</summary>
	public class Resource
	{
	}
}
