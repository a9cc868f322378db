using Android.Locations;
using Java.Lang;
using Org.Json;
using System;

namespace Com.Calrabex.Mobile.Ixdario.Interfaces
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']"
    [global::Android.Runtime.Register("com/calrabex/mobile/ixdario/interfaces/IIxdaRio", "", "Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker")]
    public interface IIxdaRio : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
    {
        /// <summary>
        /// Read-only binding of the Java getter getActivityLifecycleCallbacks, which returns a
        /// CalrabexActivityLSCallbacks. Like every member here, the Register attribute ties it to
        /// the Java name and JNI signature, and to a handler on IIxdaRioInvoker in the ZenvoLio
        /// assembly. The handler name is the part before the colon, and the invoker type and
        /// assembly are the part after it. Changing the Java name, the signature string or the
        /// return type without changing the Java side breaks the lookup at run time, not at compile
        /// time. Java overloads such as init and trackAction become separate C# overloads only
        /// because their JNI signatures differ, so each attribute must keep its own exact signature
        /// string. The trailing Z in several signatures is the Java boolean return that appears
        /// here as bool. The interface extends IJavaObject and IJavaPeerable, so an implementation
        /// has to be a Java peer rather than a plain managed class.
        /// </summary>
        global::Com.Calrabex.Mobile.Ixdario.Integrationkit.CalrabexActivityLSCallbacks ActivityLifecycleCallbacks
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='getActivityLifecycleCallbacks' and count(parameter)=0]"
            [global::Android.Runtime.Register("getActivityLifecycleCallbacks", "()Lcom/calrabex/mobile/ixdario/integrationkit/CalrabexActivityLSCallbacks;", "GetGetActivityLifecycleCallbacksHandler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
            get;
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='destroy' and count(parameter)=0]"
        [global::Android.Runtime.Register("destroy", "()V", "GetDestroyHandler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        void Destroy();


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.app.Application'] and parameter[2][@type='com.calrabex.mobile.ixdario.models.IxdaRioConfiguration']]"
        [global::Android.Runtime.Register("init", "(Landroid/app/Application;Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)V", "GetInit_Landroid_app_Application_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        void Init(global::Android.App.Application p0, global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration p1);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='init' and count(parameter)=3 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
        [global::Android.Runtime.Register("init", "(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;)V", "GetInit_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        void Init(global::Android.App.Application p0, string p1, string p2);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='init' and count(parameter)=4 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
        [global::Android.Runtime.Register("init", "(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetInit_Landroid_app_Application_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        void Init(global::Android.App.Application p0, string p1, string p2, string p3);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='onLocationChanged' and count(parameter)=1 and parameter[1][@type='android.location.Location']]"
        [global::Android.Runtime.Register("onLocationChanged", "(Landroid/location/Location;)V", "GetOnLocationChanged_Landroid_location_Location_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        void OnLocationChanged(global::Android.Locations.Location p0);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='setAccountUID' and count(parameter)=2 and parameter[1][@type='com.calrabex.mobile.ixdario.models.CalrabexAccountIDType'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register("setAccountUID", "(Lcom/calrabex/mobile/ixdario/models/CalrabexAccountIDType;Ljava/lang/String;)Z", "GetSetAccountUID_Lcom_calrabex_mobile_ixdario_models_CalrabexAccountIDType_Ljava_lang_String_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        bool SetAccountUID(global::Com.Calrabex.Mobile.Ixdario.Models.CalrabexAccountIDType p0, string p1);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='setConfiguration' and count(parameter)=1 and parameter[1][@type='com.calrabex.mobile.ixdario.models.IxdaRioConfiguration']]"
        [global::Android.Runtime.Register("setConfiguration", "(Lcom/calrabex/mobile/ixdario/models/IxdaRioConfiguration;)Z", "GetSetConfiguration_Lcom_calrabex_mobile_ixdario_models_IxdaRioConfiguration_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        bool SetConfiguration(global::Com.Calrabex.Mobile.Ixdario.Models.IxdaRioConfiguration p0);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='setDevLogsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [global::Android.Runtime.Register("setDevLogsEnabled", "(Z)V", "GetSetDevLogsEnabled_ZHandler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        void SetDevLogsEnabled(bool p0);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='setDeviceUID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register("setDeviceUID", "(Ljava/lang/String;)Z", "GetSetDeviceUID_Ljava_lang_String_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        bool SetDeviceUID(string p0);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='setRegisterForLocationUpdates' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [global::Android.Runtime.Register("setRegisterForLocationUpdates", "(Z)Z", "GetSetRegisterForLocationUpdates_ZHandler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        bool SetRegisterForLocationUpdates(bool p0);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='trackAction' and count(parameter)=1 and parameter[1][@type='com.calrabex.mobile.ixdario.models.TrackType']]"
        [global::Android.Runtime.Register("trackAction", "(Lcom/calrabex/mobile/ixdario/models/TrackType;)Z", "GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        bool TrackAction(global::Com.Calrabex.Mobile.Ixdario.Models.TrackType p0);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='trackAction' and count(parameter)=2 and parameter[1][@type='com.calrabex.mobile.ixdario.models.TrackType'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register("trackAction", "(Lcom/calrabex/mobile/ixdario/models/TrackType;Ljava/lang/String;)Z", "GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Ljava_lang_String_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        bool TrackAction(global::Com.Calrabex.Mobile.Ixdario.Models.TrackType p0, string p1);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='trackAction' and count(parameter)=2 and parameter[1][@type='com.calrabex.mobile.ixdario.models.TrackType'] and parameter[2][@type='org.json.JSONObject']]"
        [global::Android.Runtime.Register("trackAction", "(Lcom/calrabex/mobile/ixdario/models/TrackType;Lorg/json/JSONObject;)Z", "GetTrackAction_Lcom_calrabex_mobile_ixdario_models_TrackType_Lorg_json_JSONObject_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        bool TrackAction(global::Com.Calrabex.Mobile.Ixdario.Models.TrackType p0, global::Org.Json.JSONObject p1);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='trackNavigation' and count(parameter)=2 and parameter[1][@type='com.calrabex.mobile.ixdario.models.NavigationType'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register("trackNavigation", "(Lcom/calrabex/mobile/ixdario/models/NavigationType;Ljava/lang/String;)Z", "GetTrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        bool TrackNavigation(global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType p0, string p1);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='trackNavigation' and count(parameter)=5 and parameter[1][@type='com.calrabex.mobile.ixdario.models.NavigationType'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String']]"
        [global::Android.Runtime.Register("trackNavigation", "(Lcom/calrabex/mobile/ixdario/models/NavigationType;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "GetTrackNavigation_Lcom_calrabex_mobile_ixdario_models_NavigationType_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        bool TrackNavigation(global::Com.Calrabex.Mobile.Ixdario.Models.NavigationType p0, string p1, string p2, string p3, string p4);


        // Metadata.xml XPath method reference: path="/api/package[@name='com.calrabex.mobile.ixdario.interfaces']/interface[@name='IIxdaRio']/method[@name='triggerSubmission' and count(parameter)=0]"
        [global::Android.Runtime.Register("triggerSubmission", "()V", "GetTriggerSubmissionHandler:Com.Calrabex.Mobile.Ixdario.Interfaces.IIxdaRioInvoker, ZenvoLio")]
        void TriggerSubmission();

    }
}
