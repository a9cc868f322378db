// Stand-in for the Android framework classes that part 001 and 006 name (Application, Context, Location, Bundle, View, WebView); no device behind it.
using System;
using Android.Runtime;

namespace Android.Content
{
	/// <summary>android.content.Context.</summary>
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public abstract class Context : Java.Lang.Object
	{
		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Android.App
{
	/// <summary>android.app.Application.</summary>
	[Register ("android/app/Application", DoNotGenerateAcw = true)]
	public class Application : Android.Content.Context
	{
		protected Application (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Android.OS
{
	/// <summary>android.os.Bundle.</summary>
	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed class Bundle : Java.Lang.Object
	{
		internal Bundle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Android.Locations
{
	/// <summary>android.location.Location.</summary>
	[Register ("android/location/Location", DoNotGenerateAcw = true)]
	public class Location : Java.Lang.Object
	{
		protected Location (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	/// <summary>The provider status that LocationListener.onStatusChanged reports.</summary>
	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2,
	}

	/// <summary>android.location.LocationListener.</summary>
	[Register ("android/location/LocationListener")]
	public interface ILocationListener : IJavaObject, Java.Interop.IJavaPeerable
	{
		void OnLocationChanged (Location location);

		void OnProviderDisabled (string provider);

		void OnProviderEnabled (string provider);

		void OnStatusChanged (string provider, [GeneratedEnum] Availability status, Android.OS.Bundle extras);
	}
}

namespace Android.Views
{
	/// <summary>android.view.View.</summary>
	[Register ("android/view/View", DoNotGenerateAcw = true)]
	public class View : Java.Lang.Object
	{
		protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Runs the view's click listener on the Java side.
		public virtual bool PerformClick ()
		{
			// In this stub PerformClick always throws a Java.Lang.Exception for the missing Java
			// VM, unlike Android, where performClick calls the view's click listener if one is set
			// and returns whether it did.
			throw JNIEnv.NoJavaVM ("View.performClick");
		}
	}
}

namespace Android.Webkit
{
	/// <summary>android.webkit.WebView (a View, through AbsoluteLayout and ViewGroup).</summary>
	[Register ("android/webkit/WebView", DoNotGenerateAcw = true)]
	public class WebView : Android.Views.View
	{
		protected WebView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Org.Json
{
	/// <summary>org.json.JSONObject.</summary>
	[Register ("org/json/JSONObject", DoNotGenerateAcw = true)]
	public class JSONObject : Java.Lang.Object
	{
		protected JSONObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
