/*
 * Lets managed code drive a Java object that implements the Java interface
 * com/calrabex/mobile/ixdario/interfaces/IIxdaRio, and lets Java call back into a managed
 * implementation through JNI. Each interface member has two halves. A public method looks up a JNI
 * method ID once, turns its arguments into a JValue array and calls the Java method. A static n_
 * method, wrapped in a delegate by its Get…Handler, turns JNI handles back into managed objects
 * and calls the managed interface member. The constructor must run first: the per-instance class
 * reference it creates is what every method-ID lookup uses, and Dispose releases it.
 */
using System;
using Android.Runtime;

namespace Com.Calrabex.Mobile.Ixdario.Interfaces {
	/// <summary>
	/// The attribute binds this type to the Java interface name; DoNotGenerateAcw=true means no
	/// Android callable wrapper is produced for it, so it only wraps Java objects that already
	/// exist.
	/// </summary>
	[global::Android.Runtime.Register ("com/calrabex/mobile/ixdario/interfaces/IIxdaRio", DoNotGenerateAcw=true)]
	internal class IIxdaRioInvoker : global::Java.Lang.Object, global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio {
		/// <summary>
		/// Shared across all instances and created once per type: it holds the Java interface's
		/// class and supplies both java_class_ref and the JniPeerMembers override below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/calrabex/mobile/ixdario/interfaces/IIxdaRio", typeof (IIxdaRioInvoker));

		/// <summary>
		/// A JNI global reference to the runtime class of the wrapped object, which may be a
		/// concrete class rather than the interface. Every method ID is looked up against it, so it
		/// must be non-zero before any call; it is owned by this instance and freed in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Handle of the interface class itself, not of the wrapped object's class. Validate uses
		/// it for the instance-of test, so any object implementing the interface passes.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the runtime this type's peer-member table; hidden from debugger and IntelliSense
		/// because callers never need it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members; }
		}

		/// <summary>
		/// Returns the concrete class reference, so the base class resolves members against the
		/// wrapped object's real class and not the interface.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed type the peer members were registered for, taken from the shared table
		/// rather than from the runtime type of this instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Turns a raw JNI handle into an IIxdaRio, reusing an existing managed peer where there is
		/// one; transfer decides whether the caller's reference is released.
		/// </summary>
		public static global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so a handle of the wrong type is refused
		/// before the base class takes ownership of it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// Example: a handle to an object whose class does not implement the interface fails
			// this test and throws InvalidCastException naming the object's actual Java class and
			// the expected interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.calrabex.mobile.ixdario.interfaces.IIxdaRio"));
			return handle;
		}

		/// <summary>
		/// Frees the class reference before the base class releases the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check together with the reset below makes a second Dispose call skip the
			// delete instead of freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// By the time the body runs, Validate has checked the handle and the base constructor has
		/// taken it according to transfer, so Handle is usable here.
		/// </summary>
		public IIxdaRioInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid in the current JNI
			// frame, while class_ref must outlive this call.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			// A global reference stays valid across threads and calls until it is deleted, which
			// is what the cached method-ID lookups need.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference has already been copied into the global one, so deleting it here
			// frees the local slot and leaves class_ref usable.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// One delegate per Java method, created lazily and shared by all instances; the same
		/// cache-then-create pattern repeats for every member below.
		/// </summary>
		static Delegate? cb_getActivityLifecycleCallbacks;
#pragma warning disable 0169
		/// <summary>
		/// The cast to _JniMarshal_PP_L fixes the native shape: two pointers (the JNI environment
		/// and this), no further arguments and an object-reference return. In these type names the
		/// letters before the underscore list the parameters and the one after it is the return,
		/// with L for a reference, Z for bool and V for void.
		/// </summary>
		static Delegate GetGetActivityLifecycleCallbacksHandler ()
		{
			if (cb_getActivityLifecycleCallbacks == null)
				cb_getActivityLifecycleCallbacks = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetActivityLifecycleCallbacks);
			return cb_getActivityLifecycleCallbacks;
		}

		/// <summary>
		/// Java-to-managed direction: finds the managed implementation behind native__this, reads
		/// its property and returns a JNI handle to the result.
		/// </summary>
		static IntPtr n_GetActivityLifecycleCallbacks (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the Java caller still owns native__this; the managed side only
			// borrows it.
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle hands Java a fresh local reference to the returned object, which
			// the Java caller then owns.
			return JNIEnv.ToLocalJniHandle (__this.ActivityLifecycleCallbacks);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the getter's method ID; IntPtr.Zero means it has not been looked
		/// up yet.
		/// </summary>
		IntPtr id_getActivityLifecycleCallbacks;
		/// <summary>
		/// Managed-to-Java direction: calls getActivityLifecycleCallbacks on the wrapped object and
		/// wraps the returned reference.
		/// </summary>
		public global::Com.Calrabex.Mobile.Ixdario.Integrationkit.CalrabexActivityLSCallbacks? ActivityLifecycleCallbacks {
			get {
				// The lookup happens on first use only. The descriptor "()L…;" means no arguments
				// and an object return, and it must match the Java method exactly.
				if (id_getActivityLifecycleCallbacks == IntPtr.Zero)
					id_getActivityLifecycleCallbacks = JNIEnv.GetMethodID (class_ref, "getActivityLifecycleCallbacks", "()Lcom/calrabex/mobile/ixdario/integrationkit/CalrabexActivityLSCallbacks;");
				// CallObjectMethod returns a new local reference; TransferLocalRef gives it to
				// GetObject, which releases it after wrapping, so nothing is left to delete here.
				// A null Java result becomes null.
				return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Integrationkit.CalrabexActivityLSCallbacks> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getActivityLifecycleCallbacks), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lazy delegate cache as above, for the no-argument void method destroy.
		/// </summary>
		static Delegate? cb_destroy;
#pragma warning disable 0169
		static Delegate GetDestroyHandler ()
		{
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
			return cb_destroy;
		}

		/// <summary>
		/// Forwards a Java call of destroy to the managed implementation; there are no arguments to
		/// convert.
		/// </summary>
		static void n_Destroy (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Destroy ();
		}
#pragma warning restore 0169

		IntPtr id_destroy;
		/// <summary>
		/// "()V" is the JNI descriptor for no arguments and a void return; the call needs no
		/// argument array.
		/// </summary>
		public unsafe void Destroy ()
		{
			if (id_destroy == IntPtr.Zero)
				id_destroy = JNIEnv.GetMethodID (class_ref, "destroy", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_destroy);
		}

		/// <summary>
		/// The three init overloads each get their own delegate, handler and method-ID field
		/// because JNI tells overloads apart only by descriptor.
		/// </summary>
		static Delegate? cb_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
#pragma warning disable 0169
		static Delegate GetInit_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_Handler ()
		{
			if (cb_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ == null)
				cb_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_);
			return cb_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
		}

		/// <summary>
		/// The two argument handles are borrowed from the Java caller, so each is wrapped with
		/// DoNotTransfer and nothing is released here.
		/// </summary>
		static void n_Init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Application? p0 = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration? p1 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The ! operators only silence nullable warnings; a null reference from Java still
			// reaches Init as null.
			__this.Init (p0!, p1!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the init overload that takes an Application and a configuration object.
		/// </summary>
		IntPtr id_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
		/// <summary>
		/// Both arguments are already Java objects, so their handles go straight into JValues and
		/// no temporary references are made or freed.
		/// </summary>
		public unsafe void Init (global::Android.App.Application p0, global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration p1)
		{
			if (id_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ == IntPtr.Zero)
				id_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ = JNIEnv.GetMethodID (class_ref, "init", "(Landroid/app/Application;Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)V");
			// stackalloc keeps the argument array on the stack for this call only, and its size
			// must equal the argument count in the descriptor, here 2.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_, __args);
		}

		static Delegate? cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInit_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_);
			return cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Each Java string handle is copied into a managed string; the Java references stay owned
		/// by the caller.
		/// </summary>
		static void n_Init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Application? p0 = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.Init (p0!, p1!, p2!);
		}
#pragma warning restore 0169

		IntPtr id_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Init overload with an Application and two strings, matching the descriptor
		/// "(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;)V".
		/// </summary>
		public unsafe void Init (global::Android.App.Application p0, string p1, string p2)
		{
			if (id_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "init", "(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;)V");
			// Managed strings are not Java objects, so each one is copied into a new Java string
			// held by a local reference before it can be passed.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			// Example: Init(app, "a", "b") fills three slots: the Application's handle, then the
			// two new string references, in the descriptor's order.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_, __args);
			// The string references were created in this method, so they are released once the
			// Java call has returned; the Application's reference belongs to its managed wrapper
			// and is left alone.
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}

		static Delegate? cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInit_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_V) n_Init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Same as the two-string form, with a third string converted from its handle.
		/// </summary>
		static void n_Init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Application? p0 = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string? p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.Init (p0!, p1!, p2!, p3!);
		}
#pragma warning restore 0169

		IntPtr id_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Three-string init overload: three temporary Java strings are created and four JValue
		/// slots filled.
		/// </summary>
		public unsafe void Init (global::Android.App.Application p0, string p1, string p2, string p3)
		{
			if (id_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "init", "(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			// Each NewString call holds one local reference, which is why every one is paired with
			// a DeleteLocalRef after the call.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			__args [3] = new JValue (native_p3);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			// Released in the order they were created; all three are freed only after
			// CallVoidMethod returns, because Java may read them until then.
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p3);
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed path of onLocationChanged.
		/// </summary>
		static Delegate? cb_onLocationChanged_Landroid_location_Location_;
#pragma warning disable 0169
		static Delegate GetOnLocationChanged_Landroid_location_Location_Handler ()
		{
			if (cb_onLocationChanged_Landroid_location_Location_ == null)
				cb_onLocationChanged_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnLocationChanged_Landroid_location_Location_);
			return cb_onLocationChanged_Landroid_location_Location_;
		}

		/// <summary>
		/// A null location from Java becomes a null Location and is passed on as is, since the
		/// interface member accepts a nullable argument.
		/// </summary>
		static void n_OnLocationChanged_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Locations.Location? p0 = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLocationChanged (p0);
		}
#pragma warning restore 0169

		IntPtr id_onLocationChanged_Landroid_location_Location_;
		/// <summary>
		/// A null p0 is accepted; its JValue then carries a null reference to Java.
		/// </summary>
		public unsafe void OnLocationChanged (global::Android.Locations.Location? p0)
		{
			if (id_onLocationChanged_Landroid_location_Location_ == IntPtr.Zero)
				id_onLocationChanged_Landroid_location_Location_ = JNIEnv.GetMethodID (class_ref, "onLocationChanged", "(Landroid/location/Location;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onLocationChanged_Landroid_location_Location_, __args);
		}

		/// <summary>
		/// Lazy delegate for setAccountUID; its shape _JniMarshal_PPLL_Z means two references in
		/// and a bool out.
		/// </summary>
		static Delegate? cb_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_Handler ()
		{
			if (cb_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_ == null)
				cb_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_SetAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_);
			return cb_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_;
		}

		/// <summary>
		/// The bool returned by the managed implementation becomes the JNI boolean result seen by
		/// the Java caller.
		/// </summary>
		static bool n_SetAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.CalrabexAccountIDType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.CalrabexAccountIDType> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetAccountUID (p0!, p1!);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_;
		/// <summary>
		/// "(L…CalrabexAccountIDType;Ljava/lang/String;)Z" describes an enum-like object plus a
		/// string returning boolean; only the string needs a temporary Java copy.
		/// </summary>
		public unsafe bool SetAccountUID (global::Com.Calrabex.Mobile.Ixdario.Models.CalrabexAccountIDType? p0, string? p1)
		{
			if (id_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_ == IntPtr.Zero)
				id_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAccountUID", "(Lcom/calrabex/mobile/ixdario/models/CalrabexAccountIDType;Ljava/lang/String;)Z");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			// The result is stored before the string reference is deleted, so freeing the
			// reference cannot affect the returned value.
			bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for setConfiguration, one reference in and a bool out.
		/// </summary>
		static Delegate? cb_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
#pragma warning disable 0169
		static Delegate GetSetConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_Handler ()
		{
			if (cb_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ == null)
				cb_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_SetConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_);
			return cb_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
		}

		/// <summary>
		/// Converts the borrowed configuration handle and returns the managed implementation's
		/// success flag to Java.
		/// </summary>
		static bool n_SetConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetConfiguration (p0!);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
		/// <summary>
		/// Returns the call result directly: with no temporary references there is nothing to clean
		/// up afterwards.
		/// </summary>
		public unsafe bool SetConfiguration (global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration? p0)
		{
			if (id_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ == IntPtr.Zero)
				id_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ = JNIEnv.GetMethodID (class_ref, "setConfiguration", "(Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_, __args);
		}

		/// <summary>
		/// The delegate shape _JniMarshal_PPZ_V carries a bool argument and no return value.
		/// </summary>
		static Delegate? cb_setDevLogsEnabled_Z;
#pragma warning disable 0169
		static Delegate GetSetDevLogsEnabled_ZHandler ()
		{
			if (cb_setDevLogsEnabled_Z == null)
				cb_setDevLogsEnabled_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetDevLogsEnabled_Z);
			return cb_setDevLogsEnabled_Z;
		}

		/// <summary>
		/// A JNI boolean needs no handle conversion, so p0 reaches the managed implementation
		/// unchanged.
		/// </summary>
		static void n_SetDevLogsEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetDevLogsEnabled (p0);
		}
#pragma warning restore 0169

		IntPtr id_setDevLogsEnabled_Z;
		/// <summary>
		/// "(Z)V" means one boolean argument and a void return; the bool goes straight into a
		/// JValue.
		/// </summary>
		public unsafe void SetDevLogsEnabled (bool p0)
		{
			if (id_setDevLogsEnabled_Z == IntPtr.Zero)
				id_setDevLogsEnabled_Z = JNIEnv.GetMethodID (class_ref, "setDevLogsEnabled", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setDevLogsEnabled_Z, __args);
		}

		/// <summary>
		/// Delegate cache for setDeviceUID, one string in and a bool out.
		/// </summary>
		static Delegate? cb_setDeviceUID_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetDeviceUID_Ljava_lang_String_Handler ()
		{
			if (cb_setDeviceUID_Ljava_lang_String_ == null)
				cb_setDeviceUID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_SetDeviceUID_Ljava_lang_String_);
			return cb_setDeviceUID_Ljava_lang_String_;
		}

		/// <summary>
		/// The string arrives as a Java handle and is copied into a managed string before the
		/// managed setter runs.
		/// </summary>
		static bool n_SetDeviceUID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetDeviceUID (p0!);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_setDeviceUID_Ljava_lang_String_;
		/// <summary>
		/// One temporary Java string is made for p0, passed, and then deleted after the boolean
		/// result has been read.
		/// </summary>
		public unsafe bool SetDeviceUID (string? p0)
		{
			if (id_setDeviceUID_Ljava_lang_String_ == IntPtr.Zero)
				id_setDeviceUID_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDeviceUID", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_setDeviceUID_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Shape _JniMarshal_PPZ_Z: a bool in and a bool out.
		/// </summary>
		static Delegate? cb_setRegisterForLocationUpdates_Z;
#pragma warning disable 0169
		static Delegate GetSetRegisterForLocationUpdates_ZHandler ()
		{
			if (cb_setRegisterForLocationUpdates_Z == null)
				cb_setRegisterForLocationUpdates_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_SetRegisterForLocationUpdates_Z);
			return cb_setRegisterForLocationUpdates_Z;
		}

		/// <summary>
		/// Passes the Java boolean straight through and returns the implementation's result.
		/// </summary>
		static bool n_SetRegisterForLocationUpdates_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.SetRegisterForLocationUpdates (p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_setRegisterForLocationUpdates_Z;
		/// <summary>
		/// "(Z)Z" is a boolean argument with a boolean return; no references are created, so the
		/// result is returned directly.
		/// </summary>
		public unsafe bool SetRegisterForLocationUpdates (bool p0)
		{
			if (id_setRegisterForLocationUpdates_Z == IntPtr.Zero)
				id_setRegisterForLocationUpdates_Z = JNIEnv.GetMethodID (class_ref, "setRegisterForLocationUpdates", "(Z)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_setRegisterForLocationUpdates_Z, __args);
		}

		/// <summary>
		/// The first of three trackAction overloads, each told apart by its JNI descriptor and
		/// cached separately.
		/// </summary>
		static Delegate? cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_;
#pragma warning disable 0169
		static Delegate GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Handler ()
		{
			if (cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_ == null)
				cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_);
			return cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_;
		}

		/// <summary>
		/// Wraps the borrowed TrackType handle and returns the managed result to Java.
		/// </summary>
		static bool n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.TrackAction (p0!);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_;
		/// <summary>
		/// Takes a single object argument, so its handle is passed without any temporary reference.
		/// </summary>
		public unsafe bool TrackAction (global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0)
		{
			if (id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_ == IntPtr.Zero)
				id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_ = JNIEnv.GetMethodID (class_ref, "trackAction", "(Lcom/calrabex/mobile/ixdario/models/TrackType;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_, __args);
		}

		/// <summary>
		/// trackAction overload with an extra string argument.
		/// </summary>
		static Delegate? cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_Handler ()
		{
			if (cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_ == null)
				cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_);
			return cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts both arguments from borrowed handles before calling the two-argument managed
		/// overload.
		/// </summary>
		static bool n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.TrackAction (p0!, p1!);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_;
		/// <summary>
		/// The string is copied into a temporary Java string for the call and released once the
		/// result is captured.
		/// </summary>
		public unsafe bool TrackAction (global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0, string? p1)
		{
			if (id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_ == IntPtr.Zero)
				id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "trackAction", "(Lcom/calrabex/mobile/ixdario/models/TrackType;Ljava/lang/String;)Z");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		/// <summary>
		/// trackAction overload carrying a JSONObject payload instead of a string.
		/// </summary>
		static Delegate? cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_;
#pragma warning disable 0169
		static Delegate GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_Handler ()
		{
			if (cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_ == null)
				cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_);
			return cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Both the TrackType and the JSONObject already have managed peer types, so each is
		/// wrapped with GetObject rather than copied.
		/// </summary>
		static bool n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject? p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.TrackAction (p0!, p1!);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_;
		/// <summary>
		/// A JSONObject is already a Java object, so its handle is passed directly and nothing
		/// needs freeing afterwards.
		/// </summary>
		public unsafe bool TrackAction (global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0, global::Org.Json.JSONObject? p1)
		{
			if (id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "trackAction", "(Lcom/calrabex/mobile/ixdario/models/TrackType;Lorg/json/JSONObject;)Z");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_, __args);
		}

		/// <summary>
		/// trackNavigation overload with a navigation type and one string.
		/// </summary>
		static Delegate? cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetTrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Handler ()
		{
			if (cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_ == null)
				cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_TrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_);
			return cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the NavigationType and the string, then returns the managed implementation's
		/// result to Java.
		/// </summary>
		static bool n_TrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.TrackNavigation (p0!, p1!);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_;
		/// <summary>
		/// One temporary string reference surrounds the call; the bool is saved first so the delete
		/// cannot race the return.
		/// </summary>
		public unsafe bool TrackNavigation (global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType? p0, string? p1)
		{
			if (id_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_ == IntPtr.Zero)
				id_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "trackNavigation", "(Lcom/calrabex/mobile/ixdario/models/NavigationType;Ljava/lang/String;)Z");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		/// <summary>
		/// Shape _JniMarshal_PPLLLLL_Z: five reference arguments in and a bool out, matching the
		/// five-parameter trackNavigation.
		/// </summary>
		static Delegate? cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetTrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLL_Z) n_TrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Four string handles are copied into managed strings one by one; argument order must
		/// follow the Java signature.
		/// </summary>
		static bool n_TrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string? p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			string? p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.TrackNavigation (p0!, p1!, p2!, p3!, p4!);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Example: a call with a NavigationType and four strings creates four temporary Java
		/// strings and fills five JValue slots, slot 0 holding the navigation object.
		/// </summary>
		public unsafe bool TrackNavigation (global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType? p0, string? p1, string? p2, string? p3, string? p4)
		{
			if (id_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "trackNavigation", "(Lcom/calrabex/mobile/ixdario/models/NavigationType;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			// The array length, 5, must equal the number of parameters in the descriptor above or
			// the JNI call reads the wrong arguments.
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			__args [3] = new JValue (native_p3);
			__args [4] = new JValue (native_p4);
			bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			// The four string references are freed only after the boolean result is in __ret.
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p3);
			JNIEnv.DeleteLocalRef (native_p4);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for triggerSubmission, no arguments and a void return.
		/// </summary>
		static Delegate? cb_triggerSubmission;
#pragma warning disable 0169
		static Delegate GetTriggerSubmissionHandler ()
		{
			if (cb_triggerSubmission == null)
				cb_triggerSubmission = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_TriggerSubmission);
			return cb_triggerSubmission;
		}

		/// <summary>
		/// Forwards a Java call to the managed implementation with nothing to convert.
		/// </summary>
		static void n_TriggerSubmission (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio __this = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TriggerSubmission ();
		}
#pragma warning restore 0169

		IntPtr id_triggerSubmission;
		/// <summary>
		/// Lazy method-ID lookup with "()V", then a plain void call on the wrapped object.
		/// </summary>
		public unsafe void TriggerSubmission ()
		{
			if (id_triggerSubmission == IntPtr.Zero)
				id_triggerSubmission = JNIEnv.GetMethodID (class_ref, "triggerSubmission", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_triggerSubmission);
		}
	}
}
