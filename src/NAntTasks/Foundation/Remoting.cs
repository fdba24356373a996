/*
 * Prepares .NET Remoting client calls: Initialize keeps a positive timeout and, only when no
 * channel named "http" is registered yet, registers an HTTP client channel with a binary formatter
 * using that timeout.
 */
using System.Collections.Specialized;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using NAnt.Core;
using Brarito.NAnt.Core;

namespace Brarito.NAnt.TimeKeeper.Tasks {
	public class Remoting {

		#region Constants
		public const string HTTP_CHANNEL = "http";
		protected const int DEFAULT_PORT = 0;
		#endregion

		#region Fields
		private int _timeOut = 30000;
		#endregion

		#region Initialize methods
		public virtual void Initialize(int timeOut) {

			// A zero or negative value keeps the current timeout, which is 30000 ms unless changed
			// earlier.
			if (timeOut > 0) {

				_timeOut = timeOut;
			}

			// After the first registration, later timeouts update this field but not the already
			// registered channel.
			if (IsRegistrationRequired()) {

				RegisterHttpChannel();
			}
		}
		#endregion

		#region Channel methods
		public bool IsRegistrationRequired() {

			return ChannelServices.GetChannel(HTTP_CHANNEL) == null;
		}

		public void RegisterHttpChannel() {

			ListDictionary properties = GetProperties();
			properties["name"] = HTTP_CHANNEL;

			HttpClientChannel httpChannel = new HttpClientChannel(properties, new BinaryClientFormatterSinkProvider());

			ChannelServices.RegisterChannel(httpChannel);
		}
		#endregion
		
		#region Property methods
		public ListDictionary GetProperties() {

			ListDictionary dictionary = new ListDictionary();

			dictionary.Add("port", DEFAULT_PORT);
			dictionary.Add("timeout", _timeOut);
			return dictionary;
		}
		#endregion
	}
}
