// Stand-in for Java.Interop (JniPeerMembers, JniArgumentValue, JniObjectReference, JniType); there is no Java VM behind it.
using System;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Java.Interop
{
	/// <summary>A managed object that has a Java peer.</summary>
	public interface IJavaPeerable : IDisposable
	{
		JniPeerMembers JniPeerMembers { get; }
	}

	/// <summary>A JNI object reference.</summary>
	public struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
	}

	/// <summary>One JNI argument for the JniPeerMembers calls.</summary>
	[StructLayout (LayoutKind.Explicit)]
	public struct JniArgumentValue
	{
		[FieldOffset (0)] bool z;
		[FieldOffset (0)] int i;
		[FieldOffset (0)] IntPtr l;

		public JniArgumentValue (bool value) : this ()
		{
			z = value;
		}

		public JniArgumentValue (int value) : this ()
		{
			i = value;
		}

		public JniArgumentValue (IntPtr value) : this ()
		{
			l = value;
		}
	}

	/// <summary>A Java class, looked up by its JNI name.</summary>
	public sealed class JniType
	{
		// Looking a class up (FindClass) needs the Java VM.
		public JniType (string classname)
		{
			// In this stub the constructor always throws, unlike Java.Interop, which finds the
			// class through the Java VM and holds a reference to it in PeerReference.
			throw JNIEnv.NoJavaVM ("FindClass " + classname);
		}

		public JniObjectReference PeerReference { get; }
	}

	/// <summary>The Java members of one bound class, found by name and JNI signature.</summary>
	public class JniPeerMembers
	{
		JniType jniPeerType;

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			if (jniPeerTypeName == null)
				throw new ArgumentNullException (nameof (jniPeerTypeName));
			if (managedPeerType == null)
				throw new ArgumentNullException (nameof (managedPeerType));

			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			StaticFields = new JniStaticFields (this);
		}

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniStaticFields StaticFields { get; }

		// The class is looked up on first use, as the real runtime does.
		public JniType JniPeerType {
			get { return jniPeerType ??= new JniType (JniPeerTypeName); }
		}

		public sealed class JniInstanceMethods
		{
			readonly JniPeerMembers members;

			internal JniInstanceMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			Java.Lang.Exception NoJavaVM (string encodedMember)
			{
				return JNIEnv.NoJavaVM (members.JniPeerTypeName + "." + encodedMember);
			}

			/// <summary>
			/// Every create and invoke method of this stub throws a Java.Lang.Exception naming the
			/// type and member, unlike Java.Interop, which resolves the member by its JNI signature
			/// and calls it.
			/// </summary>
			public unsafe JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
			{
				throw NoJavaVM ("<init>" + constructorSignature);
			}

			public unsafe void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJavaVM ("<init>" + constructorSignature);
			}

			public unsafe void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJavaVM (encodedMember);
			}

			public unsafe bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJavaVM (encodedMember);
			}

			public unsafe bool InvokeNonvirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJavaVM (encodedMember);
			}

			public unsafe int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJavaVM (encodedMember);
			}

			public unsafe long InvokeVirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJavaVM (encodedMember);
			}

			public unsafe float InvokeVirtualSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJavaVM (encodedMember);
			}

			public unsafe JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJavaVM (encodedMember);
			}
		}

		public sealed class JniStaticMethods
		{
			readonly JniPeerMembers members;

			internal JniStaticMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			/// <summary>
			/// Static calls and the static field read throw here too, instead of returning the Java
			/// result.
			/// </summary>
			public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters)
			{
				throw JNIEnv.NoJavaVM (members.JniPeerTypeName + "." + encodedMember);
			}

			public unsafe void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters)
			{
				throw JNIEnv.NoJavaVM (members.JniPeerTypeName + "." + encodedMember);
			}
		}

		public sealed class JniStaticFields
		{
			readonly JniPeerMembers members;

			internal JniStaticFields (JniPeerMembers members)
			{
				this.members = members;
			}

			public JniObjectReference GetObjectValue (string encodedMember)
			{
				throw JNIEnv.NoJavaVM (members.JniPeerTypeName + "." + encodedMember);
			}
		}
	}
}
