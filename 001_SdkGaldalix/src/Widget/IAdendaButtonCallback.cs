namespace Sdk.Adenda.Widget
{
	/// <summary>
	/// Binds this interface to the Java type named here. Java objects that implement it are wrapped
	/// through the named invoker type, so renaming either one breaks the binding.
	/// The SDK calls this for profile data and opt-in/opt-out notifications. A managed
	/// implementation is reached from Java through the connector named in each Register.
	/// </summary>
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaButtonCallback", "", "Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker")]
	public interface IAdendaButtonCallback : global::Android.Runtime.IJavaObject
	{

		/// <summary>
		/// The Register sits on the get accessor because Java sees a plain getUserDob method, not a
		/// property.
		/// </summary>
		string UserDob {
			// The connector names a handler getter on the invoker in the Adenda.Android assembly,
			// so renaming that assembly breaks every registration here.
			[global::Android.Runtime.Register ("getUserDob", "()Ljava/lang/String;", "GetGetUserDobHandler:Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker, Adenda.Android")] get;
		}

		string UserGender {
			[global::Android.Runtime.Register ("getUserGender", "()Ljava/lang/String;", "GetGetUserGenderHandler:Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker, Adenda.Android")] get;
		}

		string UserId {
			[global::Android.Runtime.Register ("getUserId", "()Ljava/lang/String;", "GetGetUserIdHandler:Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker, Adenda.Android")] get;
		}

		/// <summary>
		/// In JNI the return code "F" means a 32-bit float, so coordinates arrive in single
		/// precision.
		/// </summary>
		float UserLatitude {
			[global::Android.Runtime.Register ("getUserLatitude", "()F", "GetGetUserLatitudeHandler:Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker, Adenda.Android")] get;
		}

		float UserLongitude {
			[global::Android.Runtime.Register ("getUserLongitude", "()F", "GetGetUserLongitudeHandler:Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker, Adenda.Android")] get;
		}

		[global::Android.Runtime.Register ("onPostOptIn", "()V", "GetOnPostOptInHandler:Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker, Adenda.Android")]
		void OnPostOptIn ();

		[global::Android.Runtime.Register ("onPostOptOut", "()V", "GetOnPostOptOutHandler:Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker, Adenda.Android")]
		void OnPostOptOut ();

		[global::Android.Runtime.Register ("onPreOptIn", "()V", "GetOnPreOptInHandler:Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker, Adenda.Android")]
		void OnPreOptIn ();

		[global::Android.Runtime.Register ("onPreOptOut", "()V", "GetOnPreOptOutHandler:Sdk.Adenda.Widget.IAdendaButtonCallbackInvoker, Adenda.Android")]
		void OnPreOptOut ();

	}
}
