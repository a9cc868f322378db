// Stand-in for Java.Lang of Mono.Android (Object, Enum, Boolean, Throwable, Exception); there is no Java VM behind it.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	/// <summary>
	/// The managed peer of a java.lang.Object. With no Java VM a peer never gets a Java object, so
	/// its Handle stays IntPtr.Zero and a handle from elsewhere can't be wrapped.
	/// </summary>
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public class Object : IJavaObject, IJavaPeerable, IDisposable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle { get; private set; }

		public virtual JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected virtual IntPtr ThresholdClass {
			get { return JniPeerMembers.JniPeerType.PeerReference.Handle; }
		}

		protected virtual Type ThresholdType {
			get { return JniPeerMembers.ManagedPeerType; }
		}

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Handle = value;
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			if (handle == IntPtr.Zero)
				return null;
			throw JNIEnv.NoJavaVM ("GetObject<" + typeof (T).FullName + ">");
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		// No Java reference is held, so disposing only forgets the handle.
		protected virtual void Dispose (bool disposing)
		{
			Handle = IntPtr.Zero;
		}
	}

	/// <summary>The managed peer of a java.lang.Enum.</summary>
	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public abstract class Enum : Object
	{
		protected Enum (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	/// <summary>The managed peer of a java.lang.Boolean.</summary>
	[Register ("java/lang/Boolean", DoNotGenerateAcw = true)]
	public sealed class Boolean : Object
	{
		internal Boolean (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	/// <summary>java.lang.Throwable: a managed exception, as in Mono.Android.</summary>
	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public class Throwable : System.Exception
	{
		public Throwable ()
		{
		}

		public Throwable (string message) : base (message)
		{
		}
	}

	/// <summary>java.lang.Exception.</summary>
	[Register ("java/lang/Exception", DoNotGenerateAcw = true)]
	public class Exception : Throwable
	{
		public Exception ()
		{
		}

		public Exception (string message) : base (message)
		{
		}
	}
}

namespace Java.IO
{
	/// <summary>java.io.IOException.</summary>
	[Register ("java/io/IOException", DoNotGenerateAcw = true)]
	public class IOException : Java.Lang.Exception
	{
	}
}

namespace Java.Net
{
	/// <summary>java.net.SocketException.</summary>
	[Register ("java/net/SocketException", DoNotGenerateAcw = true)]
	public class SocketException : Java.IO.IOException
	{
	}

	/// <summary>java.net.UnknownHostException.</summary>
	[Register ("java/net/UnknownHostException", DoNotGenerateAcw = true)]
	public class UnknownHostException : Java.IO.IOException
	{
	}
}
