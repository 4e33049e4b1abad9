/*
 * Lets C# code and Java call into each other for the Java class
 * sdk/adenda/widget/AdendaGestureListener, which extends the gesture listener and implements
 * IAdendaUnlockWidget. Each bound Java method gets four pieces: a static delegate field, a
 * Get…Handler method that builds that delegate once, a static n_ method that Java calls into, and
 * a public virtual C# member that calls out to Java. A call from Java goes through the n_ method
 * to the C# virtual member, so a C# override answers it. A call from C# goes through the virtual
 * member into Java by JNI. All instances share the static class handle, method IDs and delegates,
 * and each of these is filled on first use.
 */
using System;

namespace Sdk.Adenda.Widget
{
    [global::Android.Runtime.Register("sdk/adenda/widget/AdendaGestureListener", DoNotGenerateAcw = true)]
    public partial class AdendaGestureListener : global::Android.Views.GestureDetector.SimpleOnGestureListener, IAdendaUnlockWidget
    {
        /// <summary>
        /// Filled by FindClass through class_ref on first access and reused afterwards; it stays
        /// IntPtr.Zero until then.
        /// </summary>
        internal static IntPtr java_class_handle;
        private static IntPtr id_ctor_Landroid_app_Activity_;
        /// <summary>
        /// The cb_ fields hold the Java-to-C# callbacks and the id_ fields hold the C#-to-Java
        /// method IDs, one pair for each bound Java method. A cb_ field starts null and an id_
        /// field starts IntPtr.Zero; each is set on first use and then reused.
        /// </summary>
        private static Delegate cb_getDisableBackgroundAutofill;
        private static IntPtr id_getDisableBackgroundAutofill;
        private static Delegate cb_getMaintainAspectRatio;
        private static IntPtr id_getMaintainAspectRatio;
        private static Delegate cb_onClick;
        private static IntPtr id_onClick;
        private static Delegate cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
        private static IntPtr id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
        private static Delegate cb_onNewImpression;
        private static IntPtr id_onNewImpression;
        private static Delegate cb_onUp_Landroid_view_MotionEvent_;
        private static IntPtr id_onUp_Landroid_view_MotionEvent_;
        private static Delegate cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;
        private static IntPtr id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;

        /// <summary>
        /// Called by the runtime to wrap a Java object that already exists; transfer says whether
        /// this wrapper takes over the JNI reference in javaReference or leaves it with the caller.
        /// </summary>
        protected AdendaGestureListener(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        internal static IntPtr class_ref
        {
            get
            {
                // Passing java_class_handle by ref lets FindClass store the resolved class there,
                // so only the first access looks the class up by name.
                return global::Android.Runtime.JNIEnv.FindClass("sdk/adenda/widget/AdendaGestureListener", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType together tell each member whether the running object is
        /// exactly this class or a C# subclass, which decides how it calls into Java below.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(AdendaGestureListener); }
        }

        /// <summary>
        /// The runtime finds this method by the name given in the Register attribute on the getter.
        /// It wraps n_GetDisableBackgroundAutofill with JNINativeWrapper.CreateDelegate once and
        /// caches the result, so every later registration gets the same delegate.
        /// </summary>
        private static Delegate GetGetDisableBackgroundAutofillHandler()
        {
            if (cb_getDisableBackgroundAutofill == null)
            {
                cb_getDisableBackgroundAutofill = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_GetDisableBackgroundAutofill);
            }
            return cb_getDisableBackgroundAutofill;
        }

        /// <summary>
        /// Runs when Java calls getDisableBackgroundAutofill on the Java side of a managed
        /// instance. It maps native__this back to its C# wrapper, then reads the virtual property
        /// so that any C# override supplies the boolean Java receives.
        /// </summary>
        private static bool n_GetDisableBackgroundAutofill(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer leaves the JNI reference with its caller; the wrapper does not take
            // ownership of it or release it.
            var listener = global::Java.Lang.Object.GetObject<AdendaGestureListener>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return listener.DisableBackgroundAutofill;
        }

        public virtual bool DisableBackgroundAutofill
        {
            // The signature "()Z" means no parameters and a boolean return; it must match the Java
            // method exactly or the method lookup fails.
            [global::Android.Runtime.Register("getDisableBackgroundAutofill", "()Z", "GetGetDisableBackgroundAutofillHandler")]
            get
            {
                if (id_getDisableBackgroundAutofill == IntPtr.Zero)
                {
                    id_getDisableBackgroundAutofill = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "getDisableBackgroundAutofill", "()Z");
                }
                // An exact AdendaGestureListener makes a virtual call with the cached ID. For a
                // subclass, the call is non-virtual to the Java implementation, because a virtual
                // call would reach the subclass's own override again through
                // n_GetDisableBackgroundAutofill. For example, a subclass getter that returns
                // base.DisableBackgroundAutofill takes the CallNonvirtualBooleanMethod branch and
                // gets the Java base value.
                if (GetType() == ThresholdType)
                {
                    return global::Android.Runtime.JNIEnv.CallBooleanMethod(Handle, id_getDisableBackgroundAutofill);
                }
                // On this path the method ID is looked up against ThresholdClass on every call and
                // is not stored in id_getDisableBackgroundAutofill.
                return global::Android.Runtime.JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "getDisableBackgroundAutofill", "()Z"));
            }
        }

        private static Delegate GetGetMaintainAspectRatioHandler()
        {
            if (cb_getMaintainAspectRatio == null)
            {
                cb_getMaintainAspectRatio = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_GetMaintainAspectRatio);
            }
            return cb_getMaintainAspectRatio;
        }

        /// <summary>
        /// Follows the same path as n_GetDisableBackgroundAutofill: it resolves the wrapper, then
        /// reads the virtual MaintainAspectRatio so that a C# override supplies the value.
        /// </summary>
        private static bool n_GetMaintainAspectRatio(IntPtr jnienv, IntPtr native__this)
        {
            var listener = global::Java.Lang.Object.GetObject<AdendaGestureListener>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return listener.MaintainAspectRatio;
        }

        public virtual bool MaintainAspectRatio
        {
            [global::Android.Runtime.Register("getMaintainAspectRatio", "()Z", "GetGetMaintainAspectRatioHandler")]
            get
            {
                if (id_getMaintainAspectRatio == IntPtr.Zero)
                {
                    id_getMaintainAspectRatio = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "getMaintainAspectRatio", "()Z");
                }
                if (GetType() == ThresholdType)
                {
                    return global::Android.Runtime.JNIEnv.CallBooleanMethod(Handle, id_getMaintainAspectRatio);
                }
                return global::Android.Runtime.JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "getMaintainAspectRatio", "()Z"));
            }
        }

        /// <summary>
        /// The delegate type here is Action&lt;IntPtr, IntPtr&gt; because onClick takes no Java
        /// arguments and returns nothing; only the JNI environment and the receiver pass through.
        /// </summary>
        private static Delegate GetOnClickHandler()
        {
            if (cb_onClick == null)
            {
                cb_onClick = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnClick);
            }
            return cb_onClick;
        }

        private static void n_OnClick(IntPtr jnienv, IntPtr native__this)
        {
            var listener = global::Java.Lang.Object.GetObject<AdendaGestureListener>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            listener.OnClick();
        }

        /// <summary>
        /// "()V" is a JNI signature with no parameters and a void return.
        /// </summary>
        [global::Android.Runtime.Register("onClick", "()V", "GetOnClickHandler")]
        public virtual void OnClick()
        {
            if (id_onClick == IntPtr.Zero)
            {
                id_onClick = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "onClick", "()V");
            }
            // The same rule applies here. Only an exact AdendaGestureListener instance uses the
            // cached ID and virtual dispatch. A subclass calls the Java base onClick
            // non-virtually, so its own override is not re-entered.
            if (GetType() == ThresholdType)
            {
                global::Android.Runtime.JNIEnv.CallVoidMethod(Handle, id_onClick);
            }
            else
            {
                global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "onClick", "()V"));
            }
        }

        private static Delegate GetOnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_Handler()
        {
            if (cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ == null)
            {
                cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_);
            }
            return cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
        }

        /// <summary>
        /// native_p0 is the Java CTA_STATUS reference. It is wrapped without taking ownership, so
        /// the C# override receives a typed AdendaUnlockWidgetCTA_STATUS rather than a raw handle.
        /// </summary>
        private static void n_OnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var listener = global::Java.Lang.Object.GetObject<AdendaGestureListener>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var status = global::Java.Lang.Object.GetObject<AdendaUnlockWidgetCTA_STATUS>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            listener.OnCtaEnabledChanged(status);
        }

        [global::Android.Runtime.Register("onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V", "GetOnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_Handler")]
        public virtual unsafe void OnCtaEnabledChanged(AdendaUnlockWidgetCTA_STATUS status)
        {
            if (id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ == IntPtr.Zero)
            {
                id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V");
            }
            // There is one JValue slot for each parameter, in the order of the JNI signature.
            // Stack storage is enough because the JNI call finishes before this method returns.
            global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
            __args[0] = new global::Android.Runtime.JValue(status);
            if (GetType() == ThresholdType)
            {
                global::Android.Runtime.JNIEnv.CallVoidMethod(Handle, id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_, __args);
            }
            else
            {
                global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V"), __args);
            }
        }

        private static Delegate GetOnNewImpressionHandler()
        {
            if (cb_onNewImpression == null)
            {
                cb_onNewImpression = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnNewImpression);
            }
            return cb_onNewImpression;
        }

        /// <summary>
        /// Java's onNewImpression reaches the C# virtual OnNewImpression through this method, which
        /// lets a C# subclass handle the event.
        /// </summary>
        private static void n_OnNewImpression(IntPtr jnienv, IntPtr native__this)
        {
            var listener = global::Java.Lang.Object.GetObject<AdendaGestureListener>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            listener.OnNewImpression();
        }

        [global::Android.Runtime.Register("onNewImpression", "()V", "GetOnNewImpressionHandler")]
        public virtual void OnNewImpression()
        {
            if (id_onNewImpression == IntPtr.Zero)
            {
                id_onNewImpression = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "onNewImpression", "()V");
            }
            if (GetType() == ThresholdType)
            {
                global::Android.Runtime.JNIEnv.CallVoidMethod(Handle, id_onNewImpression);
            }
            else
            {
                global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "onNewImpression", "()V"));
            }
        }

        private static Delegate GetOnUp_Landroid_view_MotionEvent_Handler()
        {
            if (cb_onUp_Landroid_view_MotionEvent_ == null)
            {
                cb_onUp_Landroid_view_MotionEvent_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnUp_Landroid_view_MotionEvent_);
            }
            return cb_onUp_Landroid_view_MotionEvent_;
        }

        /// <summary>
        /// Both the receiver and the MotionEvent argument are wrapped without taking ownership,
        /// then handed to the virtual OnUp.
        /// </summary>
        private static void n_OnUp_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var listener = global::Java.Lang.Object.GetObject<AdendaGestureListener>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var e = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            listener.OnUp(e);
        }

        /// <summary>
        /// The signature "(Landroid/view/MotionEvent;)V" names one object parameter of class
        /// android.view.MotionEvent and a void return. It must match the Java declaration for
        /// GetMethodID to succeed.
        /// </summary>
        [global::Android.Runtime.Register("onUp", "(Landroid/view/MotionEvent;)V", "GetOnUp_Landroid_view_MotionEvent_Handler")]
        public virtual unsafe void OnUp(global::Android.Views.MotionEvent e)
        {
            if (id_onUp_Landroid_view_MotionEvent_ == IntPtr.Zero)
            {
                id_onUp_Landroid_view_MotionEvent_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "onUp", "(Landroid/view/MotionEvent;)V");
            }
            global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
            // The JValue carries the Java reference behind e into the single argument slot.
            __args[0] = new global::Android.Runtime.JValue(e);
            if (GetType() == ThresholdType)
            {
                global::Android.Runtime.JNIEnv.CallVoidMethod(Handle, id_onUp_Landroid_view_MotionEvent_, __args);
            }
            else
            {
                global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "onUp", "(Landroid/view/MotionEvent;)V"), __args);
            }
        }

        /// <summary>
        /// Built lazily like the other handlers. It takes three IntPtr values because the Java
        /// method has one object parameter after the environment and the receiver.
        /// </summary>
        private static Delegate GetSetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_Handler()
        {
            if (cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ == null)
            {
                cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_);
            }
            return cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;
        }

        /// <summary>
        /// The argument is resolved as the IAdendaUnlockInterface interface type, not a concrete
        /// class, so any managed or Java implementation of it can pass through.
        /// </summary>
        private static void n_SetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var listener = global::Java.Lang.Object.GetObject<AdendaGestureListener>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var unlockInterface = global::Java.Lang.Object.GetObject<IAdendaUnlockInterface>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            listener.SetAdendaUnlockInterface(unlockInterface);
        }

        [global::Android.Runtime.Register("setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V", "GetSetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_Handler")]
        public virtual unsafe void SetAdendaUnlockInterface(IAdendaUnlockInterface unlockInterface)
        {
            if (id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ == IntPtr.Zero)
            {
                id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V");
            }
            global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
            // Puts the Java object behind unlockInterface into the single argument slot that
            // setAdendaUnlockInterface expects.
            __args[0] = new global::Android.Runtime.JValue(unlockInterface);
            if (GetType() == ThresholdType)
            {
                global::Android.Runtime.JNIEnv.CallVoidMethod(Handle, id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_, __args);
            }
            else
            {
                global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V"), __args);
            }
        }
    }
}
