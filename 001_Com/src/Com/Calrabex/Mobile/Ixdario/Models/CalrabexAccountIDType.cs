/*
 * Managed proxy through which .NET code handles values of a Java enum class. Every JNI lookup goes
 * through one static XAPeerMembers object bound to the class's JNI name. The class handle, the
 * peer members, and the threshold class and type are each read from that same object. The only
 * constructor wraps an existing Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Calrabex.Mobile.Ixdario.Models {
	/// <summary>
	/// Managed binding for the Java enum of account id kinds that setAccountUID takes;
	/// DoNotGenerateAcw means the Java class must come from the SDK at runtime.
	/// </summary>
	[global::Android.Runtime.Register ("com/calrabex/mobile/ixdario/models/CalrabexAccountIDType", DoNotGenerateAcw=true)]
	public sealed class CalrabexAccountIDType : global::Java.Lang.Enum {


		/// <summary>
		/// Hides the base enum's class_ref and returns the JNI class handle for this enum, read
		/// from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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
		/// transfer tells the wrapper how to treat the incoming JNI reference, for example whether
		/// it takes ownership of it.
		/// </summary>
		internal CalrabexAccountIDType (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/calrabex/mobile/ixdario/models/CalrabexAccountIDType", typeof (CalrabexAccountIDType));
	}
}
