/*
 * Bridges a WebView and its page script. InjectJavaScript passes a script to the
 * JavaScriptLoadRequested subscriber. MessageReceived parses JSON with keys "a", "d" and "c" and
 * calls the callback registered under the action name. Cleanup drops the subscriber and all
 * callbacks.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using Newtonsoft.Json;

namespace ObdeTec
{
	public class WebViewEx : WebView
	{
		#region data structure classes

			private class Message
			{
				[JsonProperty( "a" )]
				public string Action
				{
					get;
					set;
				}

				[JsonProperty( "d" )]
				public object Data
				{
					get;
					set;
				}

				[JsonProperty( "c" )]
				public string Callback
				{
					get;
					set;
				}
			}
		#endregion

		public EventHandler<string> JavaScriptLoadRequested;

		private readonly object injectLock = new object ();
		private readonly Dictionary<string, Action<string>> registeredActions;

		public Func<string> GetUrl;

		public WebViewEx( )
		{
			registeredActions = new Dictionary<string, Action<string>> ();
		}

		public void InjectJavaScript ( string script )
		{
			// The lock keeps concurrent injections from running handlers at the same time. With no
			// subscriber, the script is dropped.
			lock (injectLock) 
			{
				var handler = JavaScriptLoadRequested;
				if (handler != null) 
				{
					handler ( this, script );
				}
			}
		}

		public void RegisterCallback( string name, Action<string> action )
		{
			// Dictionary.Add throws ArgumentException if the name is already registered.
			registeredActions.Add( name, action );
		}

		public bool RemoveCallback( string name )
		{
			return registeredActions.Remove( name );
		}

		internal bool TryGetAction( string name, out Action<string> action )
		{
			return registeredActions.TryGetValue( name, out action );
		}

		public void MessageReceived( string message )
		{
			// {"a":"share","d":5} calls the "share" callback with "5". A missing "d" passes null,
			// and an unregistered action is ignored.
			var parsedMessage = JsonConvert.DeserializeObject<Message>( message );
			if (parsedMessage == null || parsedMessage.Action == null) return;

			Action<string> action;
			if (TryGetAction( parsedMessage.Action, out action )) 
			{
				action (parsedMessage.Data?.ToString() );
				return;
			}
		}

        public void Cleanup()
        {
			JavaScriptLoadRequested = null;
			registeredActions.Clear();
        }
	}
}
