/*
 * Exposes a Java class to .NET through JNI, so that managed code can call its methods and read its
 * static fields, and so that Java can call back into a managed subclass. Each public method builds
 * a JNI argument buffer, looks up the Java method through the shared static _members table by a
 * "name.descriptor" key, calls it, and converts the result back into a managed value. Calls from
 * Java go the other way. A static n_* method receives raw JNI handles, wraps them and calls the
 * matching virtual method. The Get*Handler method paired with each n_* method builds its delegate
 * once and caches it in a static cb_* field. Instances come from the parameterless constructor,
 * from the wrapping constructor, or from the Instance and A properties.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Calrabex.Mobile.Ixdario {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']"
	[global::Android.Runtime.Register ("com/calrabex/mobile/ixdario/IxdaRio", DoNotGenerateAcw=true)]
	public class IxdaRio : global::Java.Lang.Object, global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/field[@name='a']"
		[Register ("a")]
		public static global::Com.Calrabex.Mobile.Ixdario.IxdaRio? A {
			// Each read of A fetches the Java static field "a" again; nothing is cached on the
			// managed side, so the value is whatever the Java side last stored.
			get {
				// The key is the Java field name, a dot, then its JNI type descriptor; _members
				// resolves the field from this exact text, so a change to either half makes the
				// lookup fail at runtime.
				const string __id = "a.Lcom/calrabex/mobile/ixdario/IxdaRio;";

				// GetObjectValue returns a JNI local reference; if the Java field holds null, its
				// handle is zero.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef gives the local reference to GetObject, which releases it after
				// wrapping; a zero handle yields null, which is why the property is nullable. If a
				// managed wrapper for that Java object already exists, GetObject returns that
				// wrapper instead of a new one.
				return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/field[@name='c']"
		[Register ("c")]
		public static global::Com.Calrabex.Mobile.Ixdario.Integrationkit.CalrabexActivityLSCallbacks? C {
			// C works the same way as A, reading the static field "c" on every access; the
			// descriptor names the callbacks class as the field's Java type.
			get {
				const string __id = "c.Lcom/calrabex/mobile/ixdario/integrationkit/CalrabexActivityLSCallbacks;";

				// As with A, the local reference returned here is handed over on the next line and
				// must not be used afterwards.
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Integrationkit.CalrabexActivityLSCallbacks> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// class_ref hides the base class member and returns the same JNI class handle as
		/// ThresholdClass, taken from _members rather than looked up again.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// _members is the one table that every member of this class goes through. It is built from
		/// the JNI class name and the managed type, and its StaticFields, StaticMethods and
		/// InstanceMethods resolve IDs from the "name.descriptor" keys used below. The suppressions
		/// cover reflection inside XAPeerMembers that trimming analysis cannot follow.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming doesn't currently support Type.GetFields.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2070:UnrecognizedReflectionPattern", Justification = "Trimming doesn't currently support Type.GetFields.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = "Trimming doesn't currently support Type.GetFields.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Trimming doesn't currently support Type.GetFields.")]
		static readonly JniPeerMembers _members =
			new XAPeerMembers ("com/calrabex/mobile/ixdario/IxdaRio", typeof (IxdaRio));

		/// <summary>
		/// Returning the shared table makes code in the base classes resolve members against this
		/// Java class and not against a base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object machinery which Java class
		/// and which managed type mark the line between this binding and a managed subclass of it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type comes from the same _members table, so the class handle and the type
		/// always describe the same pair.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists; transfer
		/// says whether the wrapper takes over the given reference or makes its own.
		/// </summary>
		protected IxdaRio (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/constructor[@name='IxdaRio' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "Trimming cannot detect JNI interop coming from Java.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072:UnrecognizedReflectionPattern", Justification = "Trimming cannot detect JNI interop coming from Java.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2077:UnrecognizedReflectionPattern", Justification = "Trimming cannot detect JNI interop coming from Java.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2087:UnrecognizedReflectionPattern", Justification = "Trimming cannot detect JNI interop coming from Java.")]
		public unsafe IxdaRio () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists and this managed peer is
			// being attached to it, as happens when Java creates an instance of a managed
			// subclass; creating a second Java object here would leave two peers.
			if (Handle != IntPtr.Zero)
				return;

			// Passing this.GetType() lets a managed subclass allocate its own Java wrapper class
			// instead of the base class. The result is a local reference to an object whose Java
			// constructor has not run yet.
			JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			// The handle is bound before the Java constructor runs, so any call the constructor
			// makes into an overridden method can already find this managed instance.
			SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			// Only now does the Java no-argument constructor run on the allocated object;
			// reversing these steps would leave the peer unbound during construction.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Holds the delegate built on first request, so later registrations reuse it; the static
		/// field also keeps it reachable while Java holds a native pointer to it.
		/// </summary>
		static Delegate? cb_getActivityLifecycleCallbacks;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name given in the getter's Register attribute and
		/// calls it when a managed subclass needs its native methods registered; the first call
		/// builds the delegate and later calls return the cached one.
		/// </summary>
		static Delegate GetGetActivityLifecycleCallbacksHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the entry point so that a managed exception is
			// passed to Java instead of escaping across the JNI boundary; the cast fixes the
			// native shape as env, this and an object-reference result.
			if (cb_getActivityLifecycleCallbacks is null)
				cb_getActivityLifecycleCallbacks = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetActivityLifecycleCallbacks);
			return cb_getActivityLifecycleCallbacks;
		}

		/// <summary>
		/// Java calls this entry point when getActivityLifecycleCallbacks runs on a managed
		/// subclass that overrides ActivityLifecycleCallbacks.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static IntPtr n_GetActivityLifecycleCallbacks (IntPtr jnienv, IntPtr __this)
		{
			// The receiver is looked up with DoNotTransfer because Java owns the incoming
			// reference. The override's result goes through ToLocalJniHandle, which makes a new
			// local reference that Java takes as the return value; null becomes a zero handle.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!.ActivityLifecycleCallbacks);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same lazy cache as above, here for destroy, which has no arguments and a void result.
		/// </summary>
		static Delegate? cb_destroy;
#pragma warning disable 0169
		static Delegate GetDestroyHandler ()
		{
			if (cb_destroy is null)
				cb_destroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
			return cb_destroy;
		}

		/// <summary>
		/// Forwards Java's destroy call to the managed Destroy. The ! asserts that __this maps to a
		/// live managed instance.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static void n_Destroy (IntPtr jnienv, IntPtr __this)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			// Destroy is virtual, so a managed subclass's override runs here.
			__obj.Destroy ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='destroy' and count(parameter)=0]"
		[Register ("destroy", "()V", "GetDestroyHandler")]
		public virtual unsafe void Destroy ()
		{
			// "()V" means no arguments and a void result; the key must match the Java method
			// exactly or the lookup fails when the method is called.
			const string __id = "destroy.()V";

			// No argument buffer is needed, so null is passed. If the runtime type is this class,
			// the call dispatches virtually in Java. For a managed subclass it targets this
			// class's Java method directly, so base.Destroy() called from an override does not
			// recurse back into that override.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cache for the Init overload that takes an Application and an IxdaRioConfiguration; each
		/// overload has its own field and handler because the descriptors differ.
		/// </summary>
		static Delegate? cb_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
#pragma warning disable 0169
		static Delegate GetInit_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_Handler ()
		{
			// _JniMarshal_PPLL_V fixes the native shape: env, this, two object references and a
			// void result.
			if (cb_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ is null)
				cb_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_);
			return cb_init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static void n_Init_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			// Both arguments are wrapped without taking ownership, since Java frees its own
			// references when the native call returns; a zero handle yields null.
			global::Android.App.Application? p0 = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration? p1 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (native_p1, JniHandleOwnership.DoNotTransfer);
			// C# overload resolution on the two wrapped types picks the matching virtual Init, so
			// a subclass override of this overload runs.
			__obj.Init (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.app.Application'] and parameter[2][@type='com.calrabex.mobile.ixdario.models.IxdaRioConfiguration']]"
		[Register ("init", "(Landroid/app/Application;Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)V", "GetInit_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_Handler")]
		public virtual unsafe void Init (global::Android.App.Application? p0, global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration? p1)
		{
			// The descriptor lists both parameter types in order; it is what separates this
			// overload from the other Init methods of the same Java name.
			const string __id = "init.(Landroid/app/Application;Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)V";
			try {
				// stackalloc puts the argument slots on the stack, so each call avoids a heap
				// allocation and the slots are freed when the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Application becomes IntPtr.Zero, which Java receives as null; otherwise
				// the wrapper's handle is passed without creating a new reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// GC.KeepAlive keeps each wrapper reachable until the Java call has finished, so a
				// finalizer cannot release the Java reference while its raw handle is still in
				// __args; finally makes this hold even if the call throws.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cache for the Init overload that takes an Application and two strings.
		/// </summary>
		static Delegate? cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInit_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_ is null)
				cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_);
			return cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static void n_Init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Application? p0 = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a new .NET string without taking the
			// reference; a zero handle gives null.
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__obj.Init (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='init' and count(parameter)=3 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("init", "(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;)V", "GetInit_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void Init (global::Android.App.Application? p0, string? p1, string? p2)
		{
			const string __id = "init.(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;)V";
			// NewString creates Java string local references before the try; a null string becomes
			// IntPtr.Zero, so Java sees null in that position.
			var native_p1 = JNIEnv.NewString (p1);
			var native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Slot order matches the Java parameter order; swapping native_p1 and native_p2
				// would still compile but would pass the strings in the wrong positions.
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The local references made above are deleted whether the call returns or throws,
				// so repeated calls from a long-running thread do not fill the JNI local reference
				// table.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				// Only p0 needs KeepAlive; the strings were passed as raw JNI references that this
				// method owns, not as wrappers that a finalizer could release.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for the Init overload with an Application and three strings; _JniMarshal_PPLLLL_V
		/// adds one object reference to the shape of the two-string overload.
		/// </summary>
		static Delegate? cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInit_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ is null)
				cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_V) n_Init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static void n_Init_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Application? p0 = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The three strings are copied one by one; for example, Java arguments (app, "x",
			// null, "y") arrive as p1 = "x", p2 = null, p3 = "y".
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string? p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			__obj.Init (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='init' and count(parameter)=4 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[Register ("init", "(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetInit_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void Init (global::Android.App.Application? p0, string? p1, string? p2, string? p3)
		{
			const string __id = "init.(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			// Each string gets its own local reference; Init(app, "x", null, "y") fills slots 1 to
			// 3 with a reference, IntPtr.Zero and a reference.
			var native_p1 = JNIEnv.NewString (p1);
			var native_p2 = JNIEnv.NewString (p2);
			var native_p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Each reference made above is deleted here, even when the Java call throws.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for onLocationChanged, which takes one object reference and returns void.
		/// </summary>
		static Delegate? cb_onLocationChanged_Landroid_location_Location_;
#pragma warning disable 0169
		static Delegate GetOnLocationChanged_Landroid_location_Location_Handler ()
		{
			if (cb_onLocationChanged_Landroid_location_Location_ is null)
				cb_onLocationChanged_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnLocationChanged_Landroid_location_Location_);
			return cb_onLocationChanged_Landroid_location_Location_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static void n_OnLocationChanged_Landroid_location_Location_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			// The Location is wrapped without ownership; a Java null reaches the override as null.
			global::Android.Locations.Location? p0 = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
			__obj.OnLocationChanged (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='onLocationChanged' and count(parameter)=1 and parameter[1][@type='android.location.Location']]"
		[Register ("onLocationChanged", "(Landroid/location/Location;)V", "GetOnLocationChanged_Landroid_location_Location_Handler")]
		public virtual unsafe void OnLocationChanged (global::Android.Locations.Location? p0)
		{
			// The descriptor names android.location.Location; a Location from another package
			// would not match this key.
			const string __id = "onLocationChanged.(Landroid/location/Location;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Location is passed to Java as null; the wrapper is kept alive in finally
				// until the call returns.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for setAccountUID; _JniMarshal_PPLL_Z adds a boolean result (Z) to the
		/// two-reference shape.
		/// </summary>
		static Delegate? cb_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_Handler ()
		{
			if (cb_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_ is null)
				cb_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_SetAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_);
			return cb_setAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static bool n_SetAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.CalrabexAccountIDType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.CalrabexAccountIDType> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The override's bool is returned directly as the JNI boolean result; nothing needs to
			// be released.
			bool __ret = __obj.SetAccountUID (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='setAccountUID' and count(parameter)=2 and parameter[1][@type='com.calrabex.mobile.ixdario.models.CalrabexAccountIDType'] and parameter[2][@type='java.lang.String']]"
		[Register ("setAccountUID", "(Lcom/calrabex/mobile/ixdario/models/CalrabexAccountIDType;Ljava/lang/String;)Z", "GetSetAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_Handler")]
		public virtual unsafe bool SetAccountUID (global::Com.Calrabex.Mobile.Ixdario.Models.CalrabexAccountIDType? p0, string? p1)
		{
			const string __id = "setAccountUID.(Lcom/calrabex/mobile/ixdario/models/CalrabexAccountIDType;Ljava/lang/String;)Z";
			// Only the string needs a local reference; the account type is passed through its
			// wrapper's handle.
			var native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// InvokeVirtualBooleanMethod returns Java's boolean. Returning from inside try
				// still runs finally, which deletes the string reference and keeps p0 alive until
				// this point.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for setConfiguration: one object reference in, boolean out.
		/// </summary>
		static Delegate? cb_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
#pragma warning disable 0169
		static Delegate GetSetConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_Handler ()
		{
			if (cb_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ is null)
				cb_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_SetConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_);
			return cb_setConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static bool n_SetConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __obj.SetConfiguration (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='setConfiguration' and count(parameter)=1 and parameter[1][@type='com.calrabex.mobile.ixdario.models.IxdaRioConfiguration']]"
		[Register ("setConfiguration", "(Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)Z", "GetSetConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_Handler")]
		public virtual unsafe bool SetConfiguration (global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration? p0)
		{
			const string __id = "setConfiguration.(Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Here the handle is read straight from p0 without casting; as elsewhere, null
				// becomes IntPtr.Zero.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for setDevLogsEnabled; _JniMarshal_PPZ_V takes a primitive boolean, not a
		/// reference.
		/// </summary>
		static Delegate? cb_setDevLogsEnabled_Z;
#pragma warning disable 0169
		static Delegate GetSetDevLogsEnabled_ZHandler ()
		{
			if (cb_setDevLogsEnabled_Z is null)
				cb_setDevLogsEnabled_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetDevLogsEnabled_Z);
			return cb_setDevLogsEnabled_Z;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static void n_SetDevLogsEnabled_Z (IntPtr jnienv, IntPtr __this, bool p0)
		{
			// The boolean arrives by value, so only the receiver needs wrapping.
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			__obj.SetDevLogsEnabled (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='setDevLogsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setDevLogsEnabled", "(Z)V", "GetSetDevLogsEnabled_ZHandler")]
		public virtual unsafe void SetDevLogsEnabled (bool p0)
		{
			const string __id = "setDevLogsEnabled.(Z)V";

			// There is no try/finally: the only argument is a primitive copied into the slot, so
			// nothing needs releasing or keeping alive.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setDeviceUID: one string reference in, boolean out.
		/// </summary>
		static Delegate? cb_setDeviceUID_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetDeviceUID_Ljava_lang_String_Handler ()
		{
			if (cb_setDeviceUID_Ljava_lang_String_ is null)
				cb_setDeviceUID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_SetDeviceUID_Ljava_lang_String_);
			return cb_setDeviceUID_Ljava_lang_String_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static bool n_SetDeviceUID_Ljava_lang_String_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null string reaches the override as null; otherwise its text is copied.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __obj.SetDeviceUID (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='setDeviceUID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setDeviceUID", "(Ljava/lang/String;)Z", "GetSetDeviceUID_Ljava_lang_String_Handler")]
		public virtual unsafe bool SetDeviceUID (string? p0)
		{
			const string __id = "setDeviceUID.(Ljava/lang/String;)Z";
			// This method creates the only reference it uses, and finally deletes it; no wrapper
			// argument needs KeepAlive.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for setRegisterForLocationUpdates; _JniMarshal_PPZ_Z has primitives on both sides.
		/// </summary>
		static Delegate? cb_setRegisterForLocationUpdates_Z;
#pragma warning disable 0169
		static Delegate GetSetRegisterForLocationUpdates_ZHandler ()
		{
			if (cb_setRegisterForLocationUpdates_Z is null)
				cb_setRegisterForLocationUpdates_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_SetRegisterForLocationUpdates_Z);
			return cb_setRegisterForLocationUpdates_Z;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static bool n_SetRegisterForLocationUpdates_Z (IntPtr jnienv, IntPtr __this, bool p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __obj.SetRegisterForLocationUpdates (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='setRegisterForLocationUpdates' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setRegisterForLocationUpdates", "(Z)Z", "GetSetRegisterForLocationUpdates_ZHandler")]
		public virtual unsafe bool SetRegisterForLocationUpdates (bool p0)
		{
			const string __id = "setRegisterForLocationUpdates.(Z)Z";

			// Primitive in and primitive out, so there is nothing to release, as in
			// SetDevLogsEnabled.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}

		/// <summary>
		/// Cache for the one-argument trackAction. There are three trackAction overloads, and each
		/// has its own field, handler name and descriptor.
		/// </summary>
		static Delegate? cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_;
#pragma warning disable 0169
		static Delegate GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Handler ()
		{
			if (cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_ is null)
				cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_);
			return cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static bool n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			// A zero handle for the TrackType yields null, which is passed on to the override
			// unchanged.
			global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __obj.TrackAction (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='trackAction' and count(parameter)=1 and parameter[1][@type='com.calrabex.mobile.ixdario.models.TrackType']]"
		[Register ("trackAction", "(Lcom/calrabex/mobile/ixdario/models/TrackType;)Z", "GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Handler")]
		public virtual unsafe bool TrackAction (global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0)
		{
			// The descriptor alone picks this overload among the three Java trackAction methods;
			// the Register handler name links it to its own cache.
			const string __id = "trackAction.(Lcom/calrabex/mobile/ixdario/models/TrackType;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for trackAction with a TrackType and a string.
		/// </summary>
		static Delegate? cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_Handler ()
		{
			if (cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_ is null)
				cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_);
			return cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static bool n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// With a string second argument, C# overload resolution picks TrackAction(TrackType,
			// string) and not the JSONObject overload.
			bool __ret = __obj.TrackAction (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='trackAction' and count(parameter)=2 and parameter[1][@type='com.calrabex.mobile.ixdario.models.TrackType'] and parameter[2][@type='java.lang.String']]"
		[Register ("trackAction", "(Lcom/calrabex/mobile/ixdario/models/TrackType;Ljava/lang/String;)Z", "GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_Handler")]
		public virtual unsafe bool TrackAction (global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0, string? p1)
		{
			// The descriptor's second parameter, java/lang/String, separates this overload from
			// the JSONObject one.
			const string __id = "trackAction.(Lcom/calrabex/mobile/ixdario/models/TrackType;Ljava/lang/String;)Z";
			var native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for trackAction with a TrackType and a JSONObject; the native shape is the same as
		/// the string overload, and only the descriptor differs.
		/// </summary>
		static Delegate? cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_;
#pragma warning disable 0169
		static Delegate GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_Handler ()
		{
			if (cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_ is null)
				cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_);
			return cb_trackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static bool n_TrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.TrackType> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The JSONObject is wrapped as a managed Org.Json.JSONObject without taking ownership.
			global::Org.Json.JSONObject? p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __obj.TrackAction (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='trackAction' and count(parameter)=2 and parameter[1][@type='com.calrabex.mobile.ixdario.models.TrackType'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("trackAction", "(Lcom/calrabex/mobile/ixdario/models/TrackType;Lorg/json/JSONObject;)Z", "GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_Handler")]
		public virtual unsafe bool TrackAction (global::Com.Calrabex.Mobile.Ixdario.Models.TrackType? p0, global::Org.Json.JSONObject? p1)
		{
			const string __id = "trackAction.(Lcom/calrabex/mobile/ixdario/models/TrackType;Lorg/json/JSONObject;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Both arguments are object wrappers, so each one maps null to IntPtr.Zero and is
				// kept alive in finally; no local references are created here.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cache for the two-argument trackNavigation.
		/// </summary>
		static Delegate? cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetTrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Handler ()
		{
			if (cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_ is null)
				cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_TrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_);
			return cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static bool n_TrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Only the string is copied; the NavigationType is wrapped like the other model
			// arguments.
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __obj.TrackNavigation (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='trackNavigation' and count(parameter)=2 and parameter[1][@type='com.calrabex.mobile.ixdario.models.NavigationType'] and parameter[2][@type='java.lang.String']]"
		[Register ("trackNavigation", "(Lcom/calrabex/mobile/ixdario/models/NavigationType;Ljava/lang/String;)Z", "GetTrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Handler")]
		public virtual unsafe bool TrackNavigation (global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType? p0, string? p1)
		{
			const string __id = "trackNavigation.(Lcom/calrabex/mobile/ixdario/models/NavigationType;Ljava/lang/String;)Z";
			// The single string reference is made before the try and deleted in finally.
			var native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for the five-argument trackNavigation.
		/// </summary>
		static Delegate? cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetTrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ is null)
				cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLL_Z) n_TrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_trackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static bool n_TrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr __this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType? p0 = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string? p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			string? p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			// The four strings are converted in parameter order and passed in that order to the
			// five-argument override.
			bool __ret = __obj.TrackNavigation (p0, p1, p2, p3, p4);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='trackNavigation' and count(parameter)=5 and parameter[1][@type='com.calrabex.mobile.ixdario.models.NavigationType'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String']]"
		[Register ("trackNavigation", "(Lcom/calrabex/mobile/ixdario/models/NavigationType;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "GetTrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe bool TrackNavigation (global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType? p0, string? p1, string? p2, string? p3, string? p4)
		{
			const string __id = "trackNavigation.(Lcom/calrabex/mobile/ixdario/models/NavigationType;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z";
			// Four local references are created; TrackNavigation(t, "a", null, "b", null) puts a
			// reference, IntPtr.Zero, a reference and IntPtr.Zero in slots 1 to 4.
			var native_p1 = JNIEnv.NewString (p1);
			var native_p2 = JNIEnv.NewString (p2);
			var native_p3 = JNIEnv.NewString (p3);
			var native_p4 = JNIEnv.NewString (p4);
			try {
				// Five slots match the five Java parameters; the NavigationType goes in slot 0,
				// then the strings in their declared order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Every string reference is deleted after the call, including on an exception, and
				// then the NavigationType wrapper is kept alive up to this point.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for triggerSubmission, which has no arguments and a void result.
		/// </summary>
		static Delegate? cb_triggerSubmission;
#pragma warning disable 0169
		static Delegate GetTriggerSubmissionHandler ()
		{
			if (cb_triggerSubmission is null)
				cb_triggerSubmission = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_TriggerSubmission);
			return cb_triggerSubmission;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "User types are registered with the runtime.")]
		static void n_TriggerSubmission (IntPtr jnienv, IntPtr __this)
		{
			global::Com.Calrabex.Mobile.Ixdario.IxdaRio __obj = global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.IxdaRio> (jnienv, __this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the override of TriggerSubmission, if a subclass has one.
			__obj.TriggerSubmission ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='triggerSubmission' and count(parameter)=0]"
		[Register ("triggerSubmission", "()V", "GetTriggerSubmissionHandler")]
		public virtual unsafe void TriggerSubmission ()
		{
			const string __id = "triggerSubmission.()V";

			// No arguments, so no buffer; the dispatch is the same as in Destroy.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='getActivityLifecycleCallbacks' and count(parameter)=0]"
		public virtual unsafe global::Com.Calrabex.Mobile.Ixdario.Integrationkit.CalrabexActivityLSCallbacks? ActivityLifecycleCallbacks {
			// The Register attribute sits on the getter because it binds the Java method
			// getActivityLifecycleCallbacks; its handler name connects it to the cached callback
			// above.
			[Register ("getActivityLifecycleCallbacks", "()Lcom/calrabex/mobile/ixdario/integrationkit/CalrabexActivityLSCallbacks;", "GetGetActivityLifecycleCallbacksHandler")]
			get {
				const string __id = "getActivityLifecycleCallbacks.()Lcom/calrabex/mobile/ixdario/integrationkit/CalrabexActivityLSCallbacks;";
				// The call returns a local reference to the Java result, or a zero handle if Java
				// returned null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef releases that reference after wrapping. A Java null still gives
				// null here despite the !, which is why the property type is nullable.
				return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Integrationkit.CalrabexActivityLSCallbacks> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario']/class[@name='IxdaRio']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio Instance {
			// The handler name is empty because a static method cannot be overridden, so there is
			// no managed callback to register for it.
			[Register ("getInstance", "()Lcom/calrabex/mobile/ixdario/interfaces/IIxdaRio;", "")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming cannot detect JNI interop coming from Java.")]
			get {
				const string __id = "getInstance.()Lcom/calrabex/mobile/ixdario/interfaces/IIxdaRio;";

				// This is a static call, so there is no receiver; null means no arguments. The
				// returned local reference is handed over on the next line.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// The result is exposed as IIxdaRio. A cast to IxdaRio succeeds only if
				// the Java object's class maps to this binding.
				return global::Java.Lang.Object.GetObject<global::Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRio> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}
	}
}
