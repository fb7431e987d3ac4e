/*
 * Builds a WCF client channel to the exchange service using Basic authentication over HTTP
 * transport with credentials. MtbzServiceHelper reads the URI and credentials from its options
 * when CreateChannel is called. It then attaches an endpoint behavior that receives the same
 * options. The message inspector writes the Basic Authorization header into each outgoing request,
 * so the credentials go out up front rather than only after a server challenge.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;

namespace TelnoVik.KZ.COM.Mtbz
{
	public class MtbzServiceOptions
	{
		public long LpuCode { get; set; }
		public string ServiceUri { get; set; }
		public string UserName { get; set; }
		internal string Password { get; set; }
	}

	public class MtbzServiceHelper
	{
		public MtbzServiceHelper(MtbzServiceOptions options)
		{
			Options = options;
		}

		public MtbzServiceOptions Options { get; }

		internal ExchangePortType CreateChannel()
		{
			// The pool size is 31457280 bytes (30 × 1024 × 1024, or 30 MiB) and is reused below as
			// the largest message and buffer size; the int cast fits because the value is below
			// int.MaxValue.
			var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly)
			{
				Security =
				{
					Transport =
					{
						ClientCredentialType = HttpClientCredentialType.Basic
					}
				},
				MaxBufferPoolSize = 31457280
			};
			binding.MaxReceivedMessageSize = binding.MaxBufferPoolSize;
			binding.MaxBufferSize = (int) binding.MaxBufferPoolSize;
			binding.SendTimeout = TimeSpan.FromMinutes(10);

			var address = new EndpointAddress(Options.ServiceUri);

			var exchangePortTypeClient = new ExchangePortTypeClient(binding, address);
			var credentials = exchangePortTypeClient.ClientCredentials;
			var userNamePasswordClientCredential = credentials.UserName;
			userNamePasswordClientCredential.UserName = Options.UserName;
			userNamePasswordClientCredential.Password = Options.Password;

			exchangePortTypeClient.Endpoint.Behaviors.Add(
				new PreemptiveAuthorizationEndpointBehavior(Options));
			return exchangePortTypeClient.ChannelFactory.CreateChannel();
		}
	}

	internal class PreemptiveAuthorizationMessageInspector : IClientMessageInspector
	{
		private readonly MtbzServiceOptions _options;

		/// <summary>
		/// Rebuilt on each request from the current options; for user "u" and password "p", the
		/// text "u:p" encodes to "Basic dTpw".
		/// </summary>
		private string AuthorizationHeader =>
			$"Basic {Convert.ToBase64String(Encoding.UTF8.GetBytes($"{_options.UserName}:{_options.Password}"))}";

		public PreemptiveAuthorizationMessageInspector(MtbzServiceOptions options)
		{
			_options = options;
		}

		public object BeforeSendRequest(
			ref Message request, IClientChannel channel)
		{
			HttpRequestMessageProperty httpRequestMessage;
			// Reuses the HTTP property the request already carries so its other headers are kept;
			// otherwise creates and attaches a new one.
			if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out var httpRequestMessageObject))
			{
				httpRequestMessage = httpRequestMessageObject as HttpRequestMessageProperty;
				httpRequestMessage.Headers[System.Net.HttpRequestHeader.Authorization] = AuthorizationHeader;
			}
			else
			{
				httpRequestMessage = new HttpRequestMessageProperty();
				httpRequestMessage.Headers[System.Net.HttpRequestHeader.Authorization] = AuthorizationHeader;
				request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestMessage);
			}

			// No correlation state is needed because AfterReceiveReply does nothing.
			return null;
		}

		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
		}
	}
}
