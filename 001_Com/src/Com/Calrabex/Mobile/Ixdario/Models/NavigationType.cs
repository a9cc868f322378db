/*
 * Exposes a Java enum of navigation kinds to C# as a sealed wrapper over Java.Lang.Enum, so
 * managed code reads the Java constants instead of defining its own. Every member shares the
 * static _members table, which holds the Java class name and resolves fields and methods at call
 * time from name-plus-signature strings. Each constant property reads the matching Java static
 * field and wraps the returned reference, and ValueOf and Values call the Java enum's static
 * methods the same way.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Calrabex.Mobile.Ixdario.Models {
	/// <summary>
	/// Register ties this type to the Java class by its slash-separated JNI name, and
	/// DoNotGenerateAcw marks it as wrapping an existing Java class, so no Java callable wrapper is
	/// created for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/calrabex/mobile/ixdario/models/NavigationType", DoNotGenerateAcw=true)]
	public sealed class NavigationType : global::Java.Lang.Enum {


		/// <summary>
		/// Returns the JNI handle of the Java class held by _members; new hides the class_ref
		/// inherited from Java.Lang.Enum so lookups use this class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this type's _members makes inherited Java.Lang.Object and Enum members resolve
		/// against the NavigationType Java class rather than the base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java enum reference, and transfer says whether the wrapper takes over
		/// that reference. Because the constructor is internal, C# callers cannot make new
		/// constants and get them only from the static properties, ValueOf or Values.
		/// </summary>
		internal NavigationType (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Field and method ids are looked up through this table from strings of the form
		/// name.descriptor, such as ACCOUNT.Lcom/calrabex/mobile/ixdario/models/NavigationType; for
		/// the Account field.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/calrabex/mobile/ixdario/models/NavigationType", typeof (NavigationType));
		[global::Android.Runtime.Register  ("ACCOUNT")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType Account {
			// Each read performs a JNI static-field read; GetObject wraps the returned local
			// reference, and TransferLocalRef hands its release to the wrapper. The trailing !
			// only affects nullable analysis.
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (_members.StaticFields.GetObjectValue ("ACCOUNT.Lcom/calrabex/mobile/ixdario/models/NavigationType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("APP")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType App {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (_members.StaticFields.GetObjectValue ("APP.Lcom/calrabex/mobile/ixdario/models/NavigationType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("CART")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType Cart {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (_members.StaticFields.GetObjectValue ("CART.Lcom/calrabex/mobile/ixdario/models/NavigationType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("CHECKOUT")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType Checkout {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (_members.StaticFields.GetObjectValue ("CHECKOUT.Lcom/calrabex/mobile/ixdario/models/NavigationType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("HELP")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType Help {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (_members.StaticFields.GetObjectValue ("HELP.Lcom/calrabex/mobile/ixdario/models/NavigationType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("PRODUCT")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType Product {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (_members.StaticFields.GetObjectValue ("PRODUCT.Lcom/calrabex/mobile/ixdario/models/NavigationType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("SEARCH")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType Search {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (_members.StaticFields.GetObjectValue ("SEARCH.Lcom/calrabex/mobile/ixdario/models/NavigationType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.models']/class[@name='NavigationType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/calrabex/mobile/ixdario/models/NavigationType;", "")]
		public static unsafe global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType ValueOf (string? p0)
		{
			// Turns the managed name into a Java string local reference, which the finally block
			// deletes whether valueOf returns or throws.
			IntPtr jnistr_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/calrabex/mobile/ixdario/models/NavigationType;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (jnistr_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Java's valueOf matches names exactly: "CART" yields Cart, while "Cart" or an
				// unknown name makes Java throw IllegalArgumentException, which reaches the C#
				// caller as an exception.
				return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (jnistr_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.models']/class[@name='NavigationType']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/calrabex/mobile/ixdario/models/NavigationType;", "")]
		public static unsafe global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType[] Values ()
		{
			const string __id = "values.()[Lcom/calrabex/mobile/ixdario/models/NavigationType;";
				// Java's values() returns the constants in the order the Java enum declares them,
				// as a fresh array on each call.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray copies the Java array into a managed array of wrappers and, through
				// TransferLocalRef, releases the Java array's local reference.
				return (global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType));
		}
	}
}
