/*
 * Wraps a Java configuration object so managed code can read and change its values through JNI,
 * and lets Java reach managed overrides of those members. Every property and method looks up a
 * Java method by its name and signature string in the shared _members table and invokes it
 * virtually on the wrapped object. Strings cross the boundary as Java local references that are
 * created, handed over and deleted around each call. In the other direction, each Java method has
 * a static n_ callback and a lazily cached delegate, found through the third argument of its
 * Register attribute, which forwards the call to the managed member so an override in a subclass
 * runs. Members other than the constructors need Handle to point at a live Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Calrabex.Mobile.Ixdario.Models {

	/// <summary>
	/// <para>A public class that wrap all internal configuration values for <c> com.calrabex.mobile.ixdario.InternalFTRSDK </c> . This includes things like the url end points, different SDK configuration numbers etc. </para><para><para static="true">see: </para><para>InternalFTRSDK </para></para>
	/// </summary>
	/// <remarks>
	/// <para>A public class that wrap all internal configuration values for <c> com.calrabex.mobile.ixdario.InternalFTRSDK </c> . This includes things like the url end points, different SDK configuration numbers etc. </para><para><para static="true">see: </para><para>InternalFTRSDK </para></para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/calrabex/mobile/ixdario/models/IxdaRioConfiguration", DoNotGenerateAcw=true)]
	public partial class IxdaRioConfiguration : global::Java.Lang.Object {
		/// <summary>
		/// Shared JNI lookup table for the Java class named here; every constructor, property and
		/// method below resolves its Java method through it by a "name.signature" string, so a
		/// misspelled string fails only when that member is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/calrabex/mobile/ixdario/models/IxdaRioConfiguration", typeof (IxdaRioConfiguration));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the same table; the new modifier hides the
		/// base class member of the same name so code that asks for this type's class reference
		/// gets this Java class and not the base one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// Comes from the table's peer type and is not a per-instance value, so it is the
				// same for every instance.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from the debugger and from editor completion because it exists for the interop
		/// runtime, not for callers.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning this type's table makes the base class's invocation helpers resolve
			// members against this Java class rather than against the base Java class.
			get { return _members; }
		}

		/// <summary>
		/// Also hidden from tooling; the interop runtime reads it, and callers of the class have no
		/// use for it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Same handle as class_ref, exposed through the base class override so the runtime can
			// compare the bound Java class with the object it is working on.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hidden from tooling for the same reason as the other interop members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type that this table was built for, which is this class and not
			// any subclass that derives from it.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime when it wraps a Java reference that already exists; transfer says
		/// whether this peer takes over that reference or leaves the caller's reference alone.
		/// </summary>
		protected IxdaRioConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Binds the Java constructor that takes another instance of this class; passing null sends
		/// a Java null, and what the Java side does with it is decided there.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)V", "")]
		public unsafe IxdaRioConfiguration (global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration? p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means the Java object exists, for example when Java created it
			// and the runtime is activating this managed peer; running the rest would create a
			// second Java object, so the constructor returns.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One argument slot on the stack; JniArgumentValue entries carry raw handles, so
				// nothing here is seen or tracked by the garbage collector.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object reads the base Handle of p0; a null p0 becomes
				// IntPtr.Zero, which JNI treats as a Java null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// For this exact type the Java object is built at once; for a managed subclass
				// GetType() differs and the object is only allocated, which is why a second step
				// follows.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)V", GetType (), __args);
				// The handle must be stored before the Java constructor runs, so that callbacks
				// made from inside that constructor find this peer; TransferLocalRef lets the peer
				// take over and release the local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes construction by running the Java constructor when the previous step
				// only allocated the object; if the object was already built it does nothing
				// further.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)V", this, __args);
			} finally {
				// Keeps p0 alive until the JNI call is over, so its wrapper cannot be finalized
				// and its handle freed while Java is still reading the argument.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Binds the Java constructor taking two strings; both arguments are passed through as
		/// given and their meaning is decided on the Java side.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe IxdaRioConfiguration (string? p0, string? p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the other public constructor: an existing handle means the Java
			// object is already there and must not be created twice.
			if (Handle != IntPtr.Zero)
				return;

			// Each managed string becomes a new Java local reference; these must be released,
			// which the finally block does.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two stack slots, one per Java string, in the order of the Java signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Same two-step creation as the single-argument constructor, now keyed by the
				// two-string signature.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleted in finally so the local reference table does not fill up even when
				// creating the Java object throws; the Java object keeps its own references to the
				// strings if it stores them.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate that lets Java call getBaseApiUrl on a managed override; it stays
		/// null until Java first needs it.
		/// </summary>
		static Delegate? cb_getBaseApiUrl;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Found by name through the Register attribute on the BaseApiUrl getter; it builds the
		/// delegate on first use and then returns the cached one.
		/// </summary>
		static Delegate GetGetBaseApiUrlHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the callback so a managed exception is passed
			// to Java instead of crossing the native boundary unhandled.
			if (cb_getBaseApiUrl == null)
				cb_getBaseApiUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBaseApiUrl);
			return cb_getBaseApiUrl;
		}

		/// <summary>
		/// Entry point from Java: finds the managed peer for the Java object and returns the
		/// property value through it, so an override in a subclass runs.
		/// </summary>
		static IntPtr n_GetBaseApiUrl (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference belongs to the calling Java frame; the peer only
			// borrows it and must not delete it.
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed string goes back as a new local reference, which the Java caller then
			// owns.
			return JNIEnv.NewString (__this.BaseApiUrl);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Cached delegate for the Java setter call into managed code, created on first use like
		/// the getter's.
		/// </summary>
		static Delegate? cb_setBaseApiUrl_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the BaseApiUrl setter; it creates the delegate at
		/// most once per cache fill and returns the cached one after that.
		/// </summary>
		static Delegate GetSetBaseApiUrl_Ljava_lang_String_Handler ()
		{
			if (cb_setBaseApiUrl_Ljava_lang_String_ == null)
				cb_setBaseApiUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBaseApiUrl_Ljava_lang_String_);
			return cb_setBaseApiUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java for the setter: converts the Java string into a managed one and
		/// assigns it through the managed property.
		/// </summary>
		static void n_SetBaseApiUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java string reference belongs to the caller, so it is read with DoNotTransfer
			// and left for the caller to release.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.BaseApiUrl = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Both accessors go to the Java object every time; nothing is cached in managed code, so a
		/// value changed on the Java side is seen at once.
		/// </summary>
		public virtual unsafe string? BaseApiUrl {
			// The third argument names the handler method above, which links Java's getBaseApiUrl
			// to the managed n_ callback when a subclass overrides this getter.
			[global::Android.Runtime.Register ("getBaseApiUrl", "()Ljava/lang/String;", "GetGetBaseApiUrlHandler")]
			get {
				// The id string is the key _members uses to find and cache the Java method id; it
				// must match the Java method name and signature exactly.
				const string __id = "getBaseApiUrl.()Ljava/lang/String;";
				// A virtual call, so an override in a Java subclass is the one that runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetString free the returned local reference after copying
				// its characters; a null Java string gives a null managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Links the Java setter to its handler, as for the getter.
			[global::Android.Runtime.Register ("setBaseApiUrl", "(Ljava/lang/String;)V", "GetSetBaseApiUrl_Ljava_lang_String_Handler")]
			set {
				const string __id = "setBaseApiUrl.(Ljava/lang/String;)V";
				// Creates a Java local reference for the value, released in finally whether or not
				// the call throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Void virtual call; any change the Java setter makes to the stored value is
					// decided on the Java side.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Releasing here keeps repeated sets from leaking local references during a
					// long native frame.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for Java calls to getBufferMaxEvents on managed overrides.
		/// </summary>
		static Delegate? cb_getBufferMaxEvents;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the int-returning callback delegate on first request and returns the cached one
		/// after that.
		/// </summary>
		static Delegate GetGetBufferMaxEventsHandler ()
		{
			if (cb_getBufferMaxEvents == null)
				cb_getBufferMaxEvents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetBufferMaxEvents);
			return cb_getBufferMaxEvents;
		}

		/// <summary>
		/// Returns the managed property through the peer; int values pass across JNI directly, with
		/// no reference to manage.
		/// </summary>
		static int n_GetBufferMaxEvents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.BufferMaxEvents;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only from managed code: only a getter is bound, so this value can't be changed
		/// through this class.
		/// </summary>
		public virtual unsafe int BufferMaxEvents {
			[global::Android.Runtime.Register ("getBufferMaxEvents", "()I", "GetGetBufferMaxEventsHandler")]
			get {
				const string __id = "getBufferMaxEvents.()I";
				// Primitive result, so no local reference is created or released.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the account id getter callback.
		/// </summary>
		static Delegate? cb_getCurrentAccountId;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the CurrentAccountId getter; it creates the delegate
		/// on the first call only.
		/// </summary>
		static Delegate GetGetCurrentAccountIdHandler ()
		{
			if (cb_getCurrentAccountId == null)
				cb_getCurrentAccountId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentAccountId);
			return cb_getCurrentAccountId;
		}

		/// <summary>
		/// Reads the managed property through the peer and returns it to Java as a new string
		/// reference.
		/// </summary>
		static IntPtr n_GetCurrentAccountId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.CurrentAccountId);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the account id setter callback.
		/// </summary>
		static Delegate? cb_setCurrentAccountId_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the CurrentAccountId setter.
		/// </summary>
		static Delegate GetSetCurrentAccountId_Ljava_lang_String_Handler ()
		{
			if (cb_setCurrentAccountId_Ljava_lang_String_ == null)
				cb_setCurrentAccountId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCurrentAccountId_Ljava_lang_String_);
			return cb_setCurrentAccountId_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the caller's Java string, without releasing it, and assigns it through the
		/// managed property.
		/// </summary>
		static void n_SetCurrentAccountId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.CurrentAccountId = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads and writes go to the Java object on every access; the value is not kept on the
		/// managed side.
		/// </summary>
		public virtual unsafe string? CurrentAccountId {
			[global::Android.Runtime.Register ("getCurrentAccountId", "()Ljava/lang/String;", "GetGetCurrentAccountIdHandler")]
			get {
				const string __id = "getCurrentAccountId.()Ljava/lang/String;";
				// Virtual Java call that returns an object reference, which is local to this
				// frame.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The local reference is handed to GetString, which copies the text and releases
				// it.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setCurrentAccountId", "(Ljava/lang/String;)V", "GetSetCurrentAccountId_Ljava_lang_String_Handler")]
			set {
				const string __id = "setCurrentAccountId.(Ljava/lang/String;)V";
				// New local reference for the value, freed in the finally block below.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the default user agent getter callback.
		/// </summary>
		static Delegate? cb_getDefaultUserAgent;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the DefaultUserAgent getter; it creates the delegate
		/// on first use.
		/// </summary>
		static Delegate GetGetDefaultUserAgentHandler ()
		{
			if (cb_getDefaultUserAgent == null)
				cb_getDefaultUserAgent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDefaultUserAgent);
			return cb_getDefaultUserAgent;
		}

		/// <summary>
		/// Java to managed path for the getter: finds the peer, reads the property, returns a new
		/// Java string.
		/// </summary>
		static IntPtr n_GetDefaultUserAgent (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.DefaultUserAgent);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the default user agent setter callback.
		/// </summary>
		static Delegate? cb_setDefaultUserAgent_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the DefaultUserAgent setter.
		/// </summary>
		static Delegate GetSetDefaultUserAgent_Ljava_lang_String_Handler ()
		{
			if (cb_setDefaultUserAgent_Ljava_lang_String_ == null)
				cb_setDefaultUserAgent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDefaultUserAgent_Ljava_lang_String_);
			return cb_setDefaultUserAgent_Ljava_lang_String_;
		}

		/// <summary>
		/// Borrows the Java string with DoNotTransfer and assigns its managed copy.
		/// </summary>
		static void n_SetDefaultUserAgent_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.DefaultUserAgent = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// A string property like BaseApiUrl: every access is a JNI round trip to the Java object.
		/// </summary>
		public virtual unsafe string? DefaultUserAgent {
			[global::Android.Runtime.Register ("getDefaultUserAgent", "()Ljava/lang/String;", "GetGetDefaultUserAgentHandler")]
			get {
				const string __id = "getDefaultUserAgent.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Null from Java comes back as a null managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setDefaultUserAgent", "(Ljava/lang/String;)V", "GetSetDefaultUserAgent_Ljava_lang_String_Handler")]
			set {
				const string __id = "setDefaultUserAgent.(Ljava/lang/String;)V";
				// Local reference created per set and deleted in finally.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the error reporting URL getter callback.
		/// </summary>
		static Delegate? cb_getErrorReportingUrl;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the ErrorReportingUrl getter.
		/// </summary>
		static Delegate GetGetErrorReportingUrlHandler ()
		{
			if (cb_getErrorReportingUrl == null)
				cb_getErrorReportingUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetErrorReportingUrl);
			return cb_getErrorReportingUrl;
		}

		/// <summary>
		/// Returns the managed property's value to Java as a new local string reference.
		/// </summary>
		static IntPtr n_GetErrorReportingUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.ErrorReportingUrl);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the error reporting URL setter callback.
		/// </summary>
		static Delegate? cb_setErrorReportingUrl_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the ErrorReportingUrl setter.
		/// </summary>
		static Delegate GetSetErrorReportingUrl_Ljava_lang_String_Handler ()
		{
			if (cb_setErrorReportingUrl_Ljava_lang_String_ == null)
				cb_setErrorReportingUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetErrorReportingUrl_Ljava_lang_String_);
			return cb_setErrorReportingUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Java to managed setter path, assigning through the possibly overridden property.
		/// </summary>
		static void n_SetErrorReportingUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.ErrorReportingUrl = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Each access calls into Java; the URL is passed as given, with no checking in managed
		/// code.
		/// </summary>
		public virtual unsafe string? ErrorReportingUrl {
			[global::Android.Runtime.Register ("getErrorReportingUrl", "()Ljava/lang/String;", "GetGetErrorReportingUrlHandler")]
			get {
				const string __id = "getErrorReportingUrl.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setErrorReportingUrl", "(Ljava/lang/String;)V", "GetSetErrorReportingUrl_Ljava_lang_String_Handler")]
			set {
				const string __id = "setErrorReportingUrl.(Ljava/lang/String;)V";
				// The value's Java reference lives only for this call and is deleted in finally.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the event cache duration getter callback.
		/// </summary>
		static Delegate? cb_getEventCacheForSeconds;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the int callback delegate once and then returns it from the cache.
		/// </summary>
		static Delegate GetGetEventCacheForSecondsHandler ()
		{
			if (cb_getEventCacheForSeconds == null)
				cb_getEventCacheForSeconds = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetEventCacheForSeconds);
			return cb_getEventCacheForSeconds;
		}

		/// <summary>
		/// Returns the managed property value to Java unchanged.
		/// </summary>
		static int n_GetEventCacheForSeconds (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EventCacheForSeconds;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int; the range of allowed values is set by the Java object, not checked here.
		/// </summary>
		public virtual unsafe int EventCacheForSeconds {
			[global::Android.Runtime.Register ("getEventCacheForSeconds", "()I", "GetGetEventCacheForSecondsHandler")]
			get {
				const string __id = "getEventCacheForSeconds.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the event max age getter callback.
		/// </summary>
		static Delegate? cb_getEventMaxAgeSeconds;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the EventMaxAgeSeconds getter.
		/// </summary>
		static Delegate GetGetEventMaxAgeSecondsHandler ()
		{
			if (cb_getEventMaxAgeSeconds == null)
				cb_getEventMaxAgeSeconds = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetEventMaxAgeSeconds);
			return cb_getEventMaxAgeSeconds;
		}

		/// <summary>
		/// Forwards the Java call to the managed property through the peer.
		/// </summary>
		static int n_GetEventMaxAgeSeconds (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EventMaxAgeSeconds;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int read from the Java object on every access.
		/// </summary>
		public virtual unsafe int EventMaxAgeSeconds {
			[global::Android.Runtime.Register ("getEventMaxAgeSeconds", "()I", "GetGetEventMaxAgeSecondsHandler")]
			get {
				const string __id = "getEventMaxAgeSeconds.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the Java isInternetAvailable callback.
		/// </summary>
		static Delegate? cb_isInternetAvailable;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Uses the boolean-returning marshaller; named by the Register attribute on the
		/// InternetAvailable getter.
		/// </summary>
		static Delegate GetIsInternetAvailableHandler ()
		{
			if (cb_isInternetAvailable == null)
				cb_isInternetAvailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsInternetAvailable);
			return cb_isInternetAvailable;
		}

		/// <summary>
		/// Returns the managed property value; a JNI boolean needs no reference handling.
		/// </summary>
		static bool n_IsInternetAvailable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.InternetAvailable;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the setInternetAvailable callback.
		/// </summary>
		static Delegate? cb_setInternetAvailable_Z;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Uses the boolean-argument marshaller; named by the Register attribute on the
		/// InternetAvailable setter.
		/// </summary>
		static Delegate GetSetInternetAvailable_ZHandler ()
		{
			if (cb_setInternetAvailable_Z == null)
				cb_setInternetAvailable_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetInternetAvailable_Z);
			return cb_setInternetAvailable_Z;
		}

		/// <summary>
		/// Receives the flag from Java and assigns it through the managed property.
		/// </summary>
		static void n_SetInternetAvailable_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.InternetAvailable = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Unlike the string setters, the setter needs no try/finally, because a primitive argument
		/// creates no local reference.
		/// </summary>
		public virtual unsafe bool InternetAvailable {
			[global::Android.Runtime.Register ("isInternetAvailable", "()Z", "GetIsInternetAvailableHandler")]
			get {
				const string __id = "isInternetAvailable.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setInternetAvailable", "(Z)V", "GetSetInternetAvailable_ZHandler")]
			set {
				const string __id = "setInternetAvailable.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool is stored directly as a JNI boolean argument.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the isExplicitBufferFlushing callback.
		/// </summary>
		static Delegate? cb_isExplicitBufferFlushing;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the IsExplicitBufferFlushing getter.
		/// </summary>
		static Delegate GetIsExplicitBufferFlushingHandler ()
		{
			if (cb_isExplicitBufferFlushing == null)
				cb_isExplicitBufferFlushing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsExplicitBufferFlushing);
			return cb_isExplicitBufferFlushing;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static bool n_IsExplicitBufferFlushing (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsExplicitBufferFlushing;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only flag; only the Java getter is bound.
		/// </summary>
		public virtual unsafe bool IsExplicitBufferFlushing {
			[global::Android.Runtime.Register ("isExplicitBufferFlushing", "()Z", "GetIsExplicitBufferFlushingHandler")]
			get {
				const string __id = "isExplicitBufferFlushing.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the isGZIPEnabled callback.
		/// </summary>
		static Delegate? cb_isGZIPEnabled;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the IsGZIPEnabled getter.
		/// </summary>
		static Delegate GetIsGZIPEnabledHandler ()
		{
			if (cb_isGZIPEnabled == null)
				cb_isGZIPEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsGZIPEnabled);
			return cb_isGZIPEnabled;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static bool n_IsGZIPEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsGZIPEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only flag read from the Java object on every access.
		/// </summary>
		public virtual unsafe bool IsGZIPEnabled {
			[global::Android.Runtime.Register ("isGZIPEnabled", "()Z", "GetIsGZIPEnabledHandler")]
			get {
				const string __id = "isGZIPEnabled.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the location refresh distance getter callback.
		/// </summary>
		static Delegate? cb_getLocationRefreshRatioMeters;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the LocationRefreshRatioMeters getter.
		/// </summary>
		static Delegate GetGetLocationRefreshRatioMetersHandler ()
		{
			if (cb_getLocationRefreshRatioMeters == null)
				cb_getLocationRefreshRatioMeters = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLocationRefreshRatioMeters);
			return cb_getLocationRefreshRatioMeters;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static int n_GetLocationRefreshRatioMeters (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LocationRefreshRatioMeters;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int; the Java side decides its value and range.
		/// </summary>
		public virtual unsafe int LocationRefreshRatioMeters {
			[global::Android.Runtime.Register ("getLocationRefreshRatioMeters", "()I", "GetGetLocationRefreshRatioMetersHandler")]
			get {
				const string __id = "getLocationRefreshRatioMeters.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the location refresh interval getter callback.
		/// </summary>
		static Delegate? cb_getLocationRefreshRatioSeconds;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the LocationRefreshRatioSeconds getter.
		/// </summary>
		static Delegate GetGetLocationRefreshRatioSecondsHandler ()
		{
			if (cb_getLocationRefreshRatioSeconds == null)
				cb_getLocationRefreshRatioSeconds = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLocationRefreshRatioSeconds);
			return cb_getLocationRefreshRatioSeconds;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static int n_GetLocationRefreshRatioSeconds (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LocationRefreshRatioSeconds;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int read from the Java object on every access.
		/// </summary>
		public virtual unsafe int LocationRefreshRatioSeconds {
			[global::Android.Runtime.Register ("getLocationRefreshRatioSeconds", "()I", "GetGetLocationRefreshRatioSecondsHandler")]
			get {
				const string __id = "getLocationRefreshRatioSeconds.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the getLogLevel callback.
		/// </summary>
		static Delegate? cb_getLogLevel;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the LogLevel getter.
		/// </summary>
		static Delegate GetGetLogLevelHandler ()
		{
			if (cb_getLogLevel == null)
				cb_getLogLevel = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLogLevel);
			return cb_getLogLevel;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static int n_GetLogLevel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LogLevel;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the setLogLevel callback.
		/// </summary>
		static Delegate? cb_setLogLevel_I;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Uses the int-argument marshaller; named by the Register attribute on the LogLevel
		/// setter.
		/// </summary>
		static Delegate GetSetLogLevel_IHandler ()
		{
			if (cb_setLogLevel_I == null)
				cb_setLogLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetLogLevel_I);
			return cb_setLogLevel_I;
		}

		/// <summary>
		/// Assigns the int from Java through the managed property, so an override sees the change.
		/// </summary>
		static void n_SetLogLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.LogLevel = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Any int can be passed; this class does no range checking and leaves that to the Java
		/// setter.
		/// </summary>
		public virtual unsafe int LogLevel {
			[global::Android.Runtime.Register ("getLogLevel", "()I", "GetGetLogLevelHandler")]
			get {
				const string __id = "getLogLevel.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setLogLevel", "(I)V", "GetSetLogLevel_IHandler")]
			set {
				const string __id = "setLogLevel.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int goes into the argument slot as is, with no reference to release
				// afterwards.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the getMaxEventSize callback, which returns a long.
		/// </summary>
		static Delegate? cb_getMaxEventSize;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Uses the long-returning marshaller to match the J return type.
		/// </summary>
		static Delegate GetGetMaxEventSizeHandler ()
		{
			if (cb_getMaxEventSize == null)
				cb_getMaxEventSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetMaxEventSize);
			return cb_getMaxEventSize;
		}

		/// <summary>
		/// Returns the managed 64-bit value to Java.
		/// </summary>
		static long n_GetMaxEventSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MaxEventSize;
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java return type is long, so this is read with the Int64 invoker; reading it as an
		/// int would cut off larger values.
		/// </summary>
		public virtual unsafe long MaxEventSize {
			[global::Android.Runtime.Register ("getMaxEventSize", "()J", "GetGetMaxEventSizeHandler")]
			get {
				const string __id = "getMaxEventSize.()J";
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the getMobileUid callback.
		/// </summary>
		static Delegate? cb_getMobileUid;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the MobileUid getter.
		/// </summary>
		static Delegate GetGetMobileUidHandler ()
		{
			if (cb_getMobileUid == null)
				cb_getMobileUid = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMobileUid);
			return cb_getMobileUid;
		}

		/// <summary>
		/// Returns the managed property to Java as a new local string reference.
		/// </summary>
		static IntPtr n_GetMobileUid (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.MobileUid);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the setMobileUid callback.
		/// </summary>
		static Delegate? cb_setMobileUid_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the MobileUid setter.
		/// </summary>
		static Delegate GetSetMobileUid_Ljava_lang_String_Handler ()
		{
			if (cb_setMobileUid_Ljava_lang_String_ == null)
				cb_setMobileUid_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMobileUid_Ljava_lang_String_);
			return cb_setMobileUid_Ljava_lang_String_;
		}

		/// <summary>
		/// Borrows the Java string and assigns its managed copy through the property.
		/// </summary>
		static void n_SetMobileUid_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.MobileUid = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// A string property read and written through Java on every access.
		/// </summary>
		public virtual unsafe string? MobileUid {
			[global::Android.Runtime.Register ("getMobileUid", "()Ljava/lang/String;", "GetGetMobileUidHandler")]
			get {
				const string __id = "getMobileUid.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setMobileUid", "(Ljava/lang/String;)V", "GetSetMobileUid_Ljava_lang_String_Handler")]
			set {
				const string __id = "setMobileUid.(Ljava/lang/String;)V";
				// A new local reference for each set, released in finally.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the thread pool size getter callback.
		/// </summary>
		static Delegate? cb_getNetworkExecutorThreadPoolSize;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the NetworkExecutorThreadPoolSize getter.
		/// </summary>
		static Delegate GetGetNetworkExecutorThreadPoolSizeHandler ()
		{
			if (cb_getNetworkExecutorThreadPoolSize == null)
				cb_getNetworkExecutorThreadPoolSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetNetworkExecutorThreadPoolSize);
			return cb_getNetworkExecutorThreadPoolSize;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static int n_GetNetworkExecutorThreadPoolSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.NetworkExecutorThreadPoolSize;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int; this class does not check it.
		/// </summary>
		public virtual unsafe int NetworkExecutorThreadPoolSize {
			[global::Android.Runtime.Register ("getNetworkExecutorThreadPoolSize", "()I", "GetGetNetworkExecutorThreadPoolSizeHandler")]
			get {
				const string __id = "getNetworkExecutorThreadPoolSize.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the initial socket timeout getter callback.
		/// </summary>
		static Delegate? cb_getNetworkInitialSocketTimeout;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the NetworkInitialSocketTimeout getter.
		/// </summary>
		static Delegate GetGetNetworkInitialSocketTimeoutHandler ()
		{
			if (cb_getNetworkInitialSocketTimeout == null)
				cb_getNetworkInitialSocketTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetNetworkInitialSocketTimeout);
			return cb_getNetworkInitialSocketTimeout;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static int n_GetNetworkInitialSocketTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.NetworkInitialSocketTimeout;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int; the unit is not shown in the name, so check the Java side before using
		/// it.
		/// </summary>
		public virtual unsafe int NetworkInitialSocketTimeout {
			[global::Android.Runtime.Register ("getNetworkInitialSocketTimeout", "()I", "GetGetNetworkInitialSocketTimeoutHandler")]
			get {
				const string __id = "getNetworkInitialSocketTimeout.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the max retries getter callback.
		/// </summary>
		static Delegate? cb_getNetworkMaxRetries;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the NetworkMaxRetries getter.
		/// </summary>
		static Delegate GetGetNetworkMaxRetriesHandler ()
		{
			if (cb_getNetworkMaxRetries == null)
				cb_getNetworkMaxRetries = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetNetworkMaxRetries);
			return cb_getNetworkMaxRetries;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static int n_GetNetworkMaxRetries (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.NetworkMaxRetries;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int read from the Java object on every access.
		/// </summary>
		public virtual unsafe int NetworkMaxRetries {
			[global::Android.Runtime.Register ("getNetworkMaxRetries", "()I", "GetGetNetworkMaxRetriesHandler")]
			get {
				const string __id = "getNetworkMaxRetries.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the submit interval getter callback.
		/// </summary>
		static Delegate? cb_getNetworkSubmitIntervalSeconds;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the NetworkSubmitIntervalSeconds getter.
		/// </summary>
		static Delegate GetGetNetworkSubmitIntervalSecondsHandler ()
		{
			if (cb_getNetworkSubmitIntervalSeconds == null)
				cb_getNetworkSubmitIntervalSeconds = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetNetworkSubmitIntervalSeconds);
			return cb_getNetworkSubmitIntervalSeconds;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static int n_GetNetworkSubmitIntervalSeconds (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.NetworkSubmitIntervalSeconds;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int read from the Java object on every access.
		/// </summary>
		public virtual unsafe int NetworkSubmitIntervalSeconds {
			[global::Android.Runtime.Register ("getNetworkSubmitIntervalSeconds", "()I", "GetGetNetworkSubmitIntervalSecondsHandler")]
			get {
				const string __id = "getNetworkSubmitIntervalSeconds.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the backoff multiplier getter callback, which returns a float.
		/// </summary>
		static Delegate? cb_getNetworkTimeoutBackoffMultiplier;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Uses the float-returning marshaller to match the F return type.
		/// </summary>
		static Delegate GetGetNetworkTimeoutBackoffMultiplierHandler ()
		{
			if (cb_getNetworkTimeoutBackoffMultiplier == null)
				cb_getNetworkTimeoutBackoffMultiplier = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetNetworkTimeoutBackoffMultiplier);
			return cb_getNetworkTimeoutBackoffMultiplier;
		}

		/// <summary>
		/// Returns the managed float value to Java.
		/// </summary>
		static float n_GetNetworkTimeoutBackoffMultiplier (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.NetworkTimeoutBackoffMultiplier;
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java return type is float, so this is read with the Single invoker.
		/// </summary>
		public virtual unsafe float NetworkTimeoutBackoffMultiplier {
			[global::Android.Runtime.Register ("getNetworkTimeoutBackoffMultiplier", "()F", "GetGetNetworkTimeoutBackoffMultiplierHandler")]
			get {
				const string __id = "getNetworkTimeoutBackoffMultiplier.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the getSiteId callback.
		/// </summary>
		static Delegate? cb_getSiteId;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the SiteId getter.
		/// </summary>
		static Delegate GetGetSiteIdHandler ()
		{
			if (cb_getSiteId == null)
				cb_getSiteId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSiteId);
			return cb_getSiteId;
		}

		/// <summary>
		/// Returns the managed property to Java as a new local string reference.
		/// </summary>
		static IntPtr n_GetSiteId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.SiteId);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the setSiteId callback.
		/// </summary>
		static Delegate? cb_setSiteId_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the SiteId setter.
		/// </summary>
		static Delegate GetSetSiteId_Ljava_lang_String_Handler ()
		{
			if (cb_setSiteId_Ljava_lang_String_ == null)
				cb_setSiteId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSiteId_Ljava_lang_String_);
			return cb_setSiteId_Ljava_lang_String_;
		}

		/// <summary>
		/// Borrows the Java string and assigns its managed copy through the property.
		/// </summary>
		static void n_SetSiteId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SiteId = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// A string property read and written through Java on every access.
		/// </summary>
		public virtual unsafe string? SiteId {
			[global::Android.Runtime.Register ("getSiteId", "()Ljava/lang/String;", "GetGetSiteIdHandler")]
			get {
				const string __id = "getSiteId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setSiteId", "(Ljava/lang/String;)V", "GetSetSiteId_Ljava_lang_String_Handler")]
			set {
				const string __id = "setSiteId.(Ljava/lang/String;)V";
				// A new local reference for the value, released in finally.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the isRooted callback; it uses the object-returning marshaller
		/// because the Java method returns a boxed Boolean.
		/// </summary>
		static Delegate? cb_isRooted;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on IsRooted.
		/// </summary>
		static Delegate GetIsRootedHandler ()
		{
			if (cb_isRooted == null)
				cb_isRooted = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_IsRooted);
			return cb_isRooted;
		}

		/// <summary>
		/// Returns the managed result to Java as a local reference to the Boolean object.
		/// </summary>
		static IntPtr n_IsRooted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a local reference it can use, and a null result becomes
			// a null Java reference.
			return JNIEnv.ToLocalJniHandle (__this.IsRooted ());
		}
#pragma warning restore 0169

		/// <summary>
		/// A method rather than a property: the getter returns a boxed Boolean while SetIsRooted
		/// takes a primitive, so their types do not pair into one property.
		/// </summary>
		[global::Android.Runtime.Register ("isRooted", "()Ljava/lang/Boolean;", "GetIsRootedHandler")]
		public unsafe virtual global::Java.Lang.Boolean? IsRooted ()
		{
			const string __id = "isRooted.()Ljava/lang/Boolean;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The result can be null when the Java method returns null, so callers must check it
			// before reading its value.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the setFetchConfiguration callback.
		/// </summary>
		static Delegate? cb_setFetchConfiguration_Z;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on SetFetchConfiguration.
		/// </summary>
		static Delegate GetSetFetchConfiguration_ZHandler ()
		{
			if (cb_setFetchConfiguration_Z == null)
				cb_setFetchConfiguration_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetFetchConfiguration_Z);
			return cb_setFetchConfiguration_Z;
		}

		/// <summary>
		/// Forwards the flag from Java to the managed method, so an override runs.
		/// </summary>
		static void n_SetFetchConfiguration_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetFetchConfiguration (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// A plain method, since the matching read is ShouldFetchConfiguration and the names do not
		/// form a get/set pair.
		/// </summary>
		[global::Android.Runtime.Register ("setFetchConfiguration", "(Z)V", "GetSetFetchConfiguration_ZHandler")]
		public unsafe virtual void SetFetchConfiguration (bool p0)
		{
			const string __id = "setFetchConfiguration.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The flag goes into the argument slot directly, with no reference to release.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the setIsRooted callback.
		/// </summary>
		static Delegate? cb_setIsRooted_Z;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on SetIsRooted.
		/// </summary>
		static Delegate GetSetIsRooted_ZHandler ()
		{
			if (cb_setIsRooted_Z == null)
				cb_setIsRooted_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetIsRooted_Z);
			return cb_setIsRooted_Z;
		}

		/// <summary>
		/// Forwards the flag from Java to the managed method.
		/// </summary>
		static void n_SetIsRooted_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetIsRooted (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Takes a primitive bool, while IsRooted returns a nullable boxed Boolean.
		/// </summary>
		[global::Android.Runtime.Register ("setIsRooted", "(Z)V", "GetSetIsRooted_ZHandler")]
		public unsafe virtual void SetIsRooted (bool p0)
		{
			const string __id = "setIsRooted.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Stored directly as a JNI boolean argument.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the setShouldRegisterForLocationUpdates callback.
		/// </summary>
		static Delegate? cb_setShouldRegisterForLocationUpdates_Z;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on SetShouldRegisterForLocationUpdates.
		/// </summary>
		static Delegate GetSetShouldRegisterForLocationUpdates_ZHandler ()
		{
			if (cb_setShouldRegisterForLocationUpdates_Z == null)
				cb_setShouldRegisterForLocationUpdates_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetShouldRegisterForLocationUpdates_Z);
			return cb_setShouldRegisterForLocationUpdates_Z;
		}

		/// <summary>
		/// Forwards the flag from Java to the managed method.
		/// </summary>
		static void n_SetShouldRegisterForLocationUpdates_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetShouldRegisterForLocationUpdates (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Its reading counterpart is the ShouldRegisterForLocationUpdates method.
		/// </summary>
		[global::Android.Runtime.Register ("setShouldRegisterForLocationUpdates", "(Z)V", "GetSetShouldRegisterForLocationUpdates_ZHandler")]
		public unsafe virtual void SetShouldRegisterForLocationUpdates (bool p0)
		{
			const string __id = "setShouldRegisterForLocationUpdates.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A primitive argument, so the call needs no try/finally.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the shouldCacheEvents callback.
		/// </summary>
		static Delegate? cb_shouldCacheEvents;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on ShouldCacheEvents.
		/// </summary>
		static Delegate GetShouldCacheEventsHandler ()
		{
			if (cb_shouldCacheEvents == null)
				cb_shouldCacheEvents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShouldCacheEvents);
			return cb_shouldCacheEvents;
		}

		/// <summary>
		/// Returns the managed method's result to Java.
		/// </summary>
		static bool n_ShouldCacheEvents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShouldCacheEvents ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Bound as a method because its Java name does not start with get or is.
		/// </summary>
		[global::Android.Runtime.Register ("shouldCacheEvents", "()Z", "GetShouldCacheEventsHandler")]
		public unsafe virtual bool ShouldCacheEvents ()
		{
			const string __id = "shouldCacheEvents.()Z";
			// Virtual call with no arguments, so null is passed in place of an argument buffer.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the shouldCompressEvents callback.
		/// </summary>
		static Delegate? cb_shouldCompressEvents;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on ShouldCompressEvents.
		/// </summary>
		static Delegate GetShouldCompressEventsHandler ()
		{
			if (cb_shouldCompressEvents == null)
				cb_shouldCompressEvents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShouldCompressEvents);
			return cb_shouldCompressEvents;
		}

		/// <summary>
		/// Returns the managed method's result to Java.
		/// </summary>
		static bool n_ShouldCompressEvents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShouldCompressEvents ();
		}
#pragma warning restore 0169

		/// <summary>
		/// A method with no arguments that returns a primitive bool read from Java on each call.
		/// </summary>
		[global::Android.Runtime.Register ("shouldCompressEvents", "()Z", "GetShouldCompressEventsHandler")]
		public unsafe virtual bool ShouldCompressEvents ()
		{
			const string __id = "shouldCompressEvents.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the shouldFetchConfiguration callback.
		/// </summary>
		static Delegate? cb_shouldFetchConfiguration;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on ShouldFetchConfiguration.
		/// </summary>
		static Delegate GetShouldFetchConfigurationHandler ()
		{
			if (cb_shouldFetchConfiguration == null)
				cb_shouldFetchConfiguration = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShouldFetchConfiguration);
			return cb_shouldFetchConfiguration;
		}

		/// <summary>
		/// Returns the managed method's result to Java.
		/// </summary>
		static bool n_ShouldFetchConfiguration (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShouldFetchConfiguration ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the flag from Java; the value set through SetFetchConfiguration goes to a separate
		/// Java method.
		/// </summary>
		[global::Android.Runtime.Register ("shouldFetchConfiguration", "()Z", "GetShouldFetchConfigurationHandler")]
		public unsafe virtual bool ShouldFetchConfiguration ()
		{
			const string __id = "shouldFetchConfiguration.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the shouldForceGETRequests callback.
		/// </summary>
		static Delegate? cb_shouldForceGETRequests;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on ShouldForceGETRequests.
		/// </summary>
		static Delegate GetShouldForceGETRequestsHandler ()
		{
			if (cb_shouldForceGETRequests == null)
				cb_shouldForceGETRequests = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShouldForceGETRequests);
			return cb_shouldForceGETRequests;
		}

		/// <summary>
		/// Returns the managed method's result to Java.
		/// </summary>
		static bool n_ShouldForceGETRequests (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShouldForceGETRequests ();
		}
#pragma warning restore 0169

		/// <summary>
		/// A method with no arguments that returns a primitive bool read from Java on each call.
		/// </summary>
		[global::Android.Runtime.Register ("shouldForceGETRequests", "()Z", "GetShouldForceGETRequestsHandler")]
		public unsafe virtual bool ShouldForceGETRequests ()
		{
			const string __id = "shouldForceGETRequests.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the shouldReduceBackgroundNetworking callback.
		/// </summary>
		static Delegate? cb_shouldReduceBackgroundNetworking;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on ShouldReduceBackgroundNetworking.
		/// </summary>
		static Delegate GetShouldReduceBackgroundNetworkingHandler ()
		{
			if (cb_shouldReduceBackgroundNetworking == null)
				cb_shouldReduceBackgroundNetworking = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShouldReduceBackgroundNetworking);
			return cb_shouldReduceBackgroundNetworking;
		}

		/// <summary>
		/// Returns the managed method's result to Java.
		/// </summary>
		static bool n_ShouldReduceBackgroundNetworking (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShouldReduceBackgroundNetworking ();
		}
#pragma warning restore 0169

		/// <summary>
		/// A method with no arguments that returns a primitive bool read from Java on each call.
		/// </summary>
		[global::Android.Runtime.Register ("shouldReduceBackgroundNetworking", "()Z", "GetShouldReduceBackgroundNetworkingHandler")]
		public unsafe virtual bool ShouldReduceBackgroundNetworking ()
		{
			const string __id = "shouldReduceBackgroundNetworking.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the shouldRegisterForLocationUpdates callback.
		/// </summary>
		static Delegate? cb_shouldRegisterForLocationUpdates;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on ShouldRegisterForLocationUpdates.
		/// </summary>
		static Delegate GetShouldRegisterForLocationUpdatesHandler ()
		{
			if (cb_shouldRegisterForLocationUpdates == null)
				cb_shouldRegisterForLocationUpdates = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShouldRegisterForLocationUpdates);
			return cb_shouldRegisterForLocationUpdates;
		}

		/// <summary>
		/// Returns the managed method's result to Java.
		/// </summary>
		static bool n_ShouldRegisterForLocationUpdates (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ShouldRegisterForLocationUpdates ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Reading counterpart of SetShouldRegisterForLocationUpdates; each call asks the Java
		/// object again.
		/// </summary>
		[global::Android.Runtime.Register ("shouldRegisterForLocationUpdates", "()Z", "GetShouldRegisterForLocationUpdatesHandler")]
		public unsafe virtual bool ShouldRegisterForLocationUpdates ()
		{
			const string __id = "shouldRegisterForLocationUpdates.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}
	}
}
