/*
 * Exposes a Java enum of tracking event kinds to C# as a sealed wrapper over Java.Lang.Enum, with
 * one static property per bound constant plus ValueOf and Values. All members share the static
 * _members table, which names the Java class and resolves every field and method at call time from
 * a name.descriptor string. A property read fetches the Java static field and wraps its local
 * reference. ValueOf sends a name to Java's valueOf and wraps the result. Values converts the Java
 * array from values() into a managed array. No enum state is kept on the C# side; every constant
 * comes from the Java runtime when it is asked for.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Calrabex.Mobile.Ixdario.Models {
	/// <summary>
	/// The slash-separated name must match the Java class exactly. DoNotGenerateAcw marks this as a
	/// wrapper over an existing Java class, so no Java callable wrapper class is created for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/calrabex/mobile/ixdario/models/TrackType", DoNotGenerateAcw=true)]
	public sealed class TrackType : global::Java.Lang.Enum {


		/// <summary>
		/// Hides the inherited class_ref with this enum's own Java class handle, taken from
		/// _members, so class-level lookups target TrackType and not java.lang.Enum.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Handing back this type's _members makes inherited Enum members such as name or ordinal
		/// resolve through the TrackType Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// These threshold members give the binding runtime this class's Java handle and managed
		/// type as the reference point for calls on inherited members. Since the class is sealed, a
		/// wrapped instance's managed type always equals this threshold type.
		/// </summary>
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
		/// Used when Java hands back a reference that needs a managed wrapper; transfer states who
		/// releases that reference. Being internal, this constructor cannot be used to make new
		/// constants.
		/// </summary>
		internal TrackType (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once per type. Each later lookup uses a key joining the Java member name and its
		/// JNI descriptor, for example TAP.Lcom/calrabex/mobile/ixdario/models/TrackType; for the
		/// Tap field.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/calrabex/mobile/ixdario/models/TrackType", typeof (TrackType));
		[global::Android.Runtime.Register  ("ACCEPTED_PROMOTION")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType AcceptedPromotion {
			// Each read makes a JNI static-field call. GetObject then wraps the local reference,
			// and TransferLocalRef lets the wrapper release it. Caching the value in a local
			// avoids repeating the JNI call. The ! only affects nullable analysis and adds no
			// check.
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("ACCEPTED_PROMOTION.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("ACCEPTED_TOS")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType AcceptedTos {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("ACCEPTED_TOS.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("ACCOUNT_ID_ADDED")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType AccountIdAdded {
			// C# names are the Java constant names in Pascal case, so ACCOUNT_ID_ADDED becomes
			// AccountIdAdded. The Register attribute and the lookup string keep the Java spelling,
			// and both must match the Java field.
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("ACCOUNT_ID_ADDED.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("ACCOUNT_LOGIN")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType AccountLogin {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("ACCOUNT_LOGIN.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("ACCOUNT_LOGOUT")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType AccountLogout {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("ACCOUNT_LOGOUT.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("ADD_TO_CART")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType AddToCart {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("ADD_TO_CART.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("APP_ACTIVE")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType AppActive {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("APP_ACTIVE.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("APP_PAUSE")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType AppPause {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("APP_PAUSE.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("CLIPBOARD")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType Clipboard {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("CLIPBOARD.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("CONFIGURATION_UPDATE")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType ConfigurationUpdate {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("CONFIGURATION_UPDATE.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("IS_JAILBROKEN")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType IsJailbroken {
			// The field name in the lookup string is resolved only when the property is read. A
			// misspelt name therefore fails at that first read, not at build time.
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("IS_JAILBROKEN.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("OTHER")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType Other {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("OTHER.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("PAYMENT_INFO")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType PaymentInfo {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("PAYMENT_INFO.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("RATE")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType Rate {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("RATE.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("REFERRER")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType Referrer {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("REFERRER.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("REMOVE_FROM_CART")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType RemoveFromCart {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("REMOVE_FROM_CART.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("SEARCH_QUERY")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType SearchQuery {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("SEARCH_QUERY.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("SHARE")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType Share {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("SHARE.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("TAP")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType Tap {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("TAP.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("TYPING")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType Typing {
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("TYPING.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		[global::Android.Runtime.Register  ("WEBVIEW_TOKEN")]
		public static global::Com.Calrabex.Mobile.Ixdario.Models.TrackType WebviewToken {
			// Like every property above, this builds its result on demand from the Java static
			// field rather than keeping a copy in a C# field.
			get { return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (_members.StaticFields.GetObjectValue ("WEBVIEW_TOKEN.Lcom/calrabex/mobile/ixdario/models/TrackType;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.models']/class[@name='TrackType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/calrabex/mobile/ixdario/models/TrackType;", "")]
		public static unsafe global::Com.Calrabex.Mobile.Ixdario.Models.TrackType ValueOf (string? p0)
		{
			// Makes a Java string local reference from the managed name. The finally block deletes
			// it, so repeated calls do not leave references behind, even when valueOf throws.
			IntPtr jnistr_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/calrabex/mobile/ixdario/models/TrackType;";
				// There is one stack slot because the JNI signature takes exactly one String
				// parameter. The slot is freed when the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (jnistr_p0);
				// Invokes the Java enum's static valueOf through the id resolved from __id,
				// passing the string reference built above.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Names are matched exactly as Java declares them: "ADD_TO_CART" yields AddToCart,
				// but "AddToCart" or "add_to_cart" makes Java throw IllegalArgumentException,
				// which surfaces in C# as an exception.
				return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Deletes only the argument string. The result reference was handed to the wrapper
				// by TransferLocalRef.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (jnistr_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.models']/class[@name='TrackType']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/calrabex/mobile/ixdario/models/TrackType;", "")]
		public static unsafe global::Com.Calrabex.Mobile.Ixdario.Models.TrackType[] Values ()
		{
			const string __id = "values.()[Lcom/calrabex/mobile/ixdario/models/TrackType;";
				// No arguments are passed. Java's values() builds a new array on every call,
				// holding the constants in declaration order.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray walks the Java array and wraps each element as a TrackType in a new
				// managed array, then releases the Java array's local reference because of
				// TransferLocalRef.
				return (global::Com.Calrabex.Mobile.Ixdario.Models.TrackType[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Calrabex.Mobile.Ixdario.Models.TrackType));
		}
	}
}
