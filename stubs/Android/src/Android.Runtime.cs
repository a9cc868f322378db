// Stand-in for Android.Runtime of Mono.Android (attributes, JNIEnv, JValue, XAPeerMembers); there is no Java VM behind it.
using System;
using System.Runtime.InteropServices;
using Java.Interop;

namespace Android.Runtime
{
	/// <summary>Who owns a JNI reference handed to a wrapper.</summary>
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	/// <summary>A managed object that stands for a Java object.</summary>
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	/// <summary>Ties a managed member to its Java name and JNI signature.</summary>
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector)
			: this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string Signature { get; }
		public string Connector { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	/// <summary>Marks an int of the Java API that the binding turned into a managed enum.</summary>
	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	/// <summary>Names the resource designer class of an assembly.</summary>
	[AttributeUsage (AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute (string fullName)
		{
			FullName = fullName;
		}

		public string FullName { get; }
		public bool IsApplication { get; set; }
	}

	/// <summary>One JNI argument for the JNIEnv.Call* methods.</summary>
	[StructLayout (LayoutKind.Explicit)]
	public struct JValue
	{
		[FieldOffset (0)] bool z;
		[FieldOffset (0)] int i;
		[FieldOffset (0)] IntPtr l;

		public JValue (bool value) : this ()
		{
			z = value;
		}

		public JValue (int value) : this ()
		{
			i = value;
		}

		public JValue (IntPtr value) : this ()
		{
			l = value;
		}

		public JValue (IJavaObject value) : this ()
		{
			l = value == null ? IntPtr.Zero : value.Handle;
		}
	}

	/// <summary>The member table of a class bound by this runtime.</summary>
	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType)
			: base (jniPeerTypeName, managedPeerType)
		{
		}
	}

	/// <summary>Wraps the delegates that Java calls into managed code.</summary>
	public static class JNINativeWrapper
	{
		// With no Java VM no call comes from Java, so there is no Java exception to raise from a
		// managed one: the delegate is used as it is.
		public static Delegate CreateDelegate (Delegate dlg)
		{
			if (dlg == null)
				throw new ArgumentNullException (nameof (dlg));
			return dlg;
		}
	}

	/// <summary>
	/// The JNI calls of the binding. The stand-in holds no Java objects: a null reference
	/// (IntPtr.Zero) passes as in JNI; anything that needs the Java VM throws.
	/// </summary>
	public static class JNIEnv
	{
		internal static Java.Lang.Exception NoJavaVM (string call)
		{
			return new Java.Lang.Exception ("No Java VM: " + call + " needs the Android runtime.");
		}

		public static IntPtr NewString (string text)
		{
			if (text == null)
				return IntPtr.Zero;
			throw NoJavaVM ("NewString");
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			throw NoJavaVM ("GetString");
		}

		// The stand-in creates no references, so there is none to release.
		public static void DeleteLocalRef (IntPtr jobject)
		{
		}

		public static void DeleteGlobalRef (IntPtr jobject)
		{
		}

		public static IntPtr NewGlobalRef (IntPtr jobject)
		{
			if (jobject == IntPtr.Zero)
				return IntPtr.Zero;
			throw NoJavaVM ("NewGlobalRef");
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value)
		{
			if (value == null || value.Handle == IntPtr.Zero)
				return IntPtr.Zero;
			throw NoJavaVM ("ToLocalJniHandle");
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			throw NoJavaVM ("GetArray");
		}

		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			throw NoJavaVM ("GetObjectClass");
		}

		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			throw NoJavaVM ("IsInstanceOf");
		}

		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			throw NoJavaVM ("GetClassNameFromInstance");
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			throw NoJavaVM ("GetMethodID " + name + signature);
		}

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod)
		{
			throw NoJavaVM ("CallObjectMethod");
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod)
		{
			throw NoJavaVM ("CallVoidMethod");
		}

		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			throw NoJavaVM ("CallVoidMethod");
		}

		public static unsafe bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			throw NoJavaVM ("CallBooleanMethod");
		}
	}
}
