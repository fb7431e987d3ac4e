using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace TelnoVik.KZ.COM.Mtbz
{
	/// <summary>
	/// Puts the Basic Authorization header on every request from the start, instead of waiting for
	/// the server's 401 challenge.
	/// </summary>
	internal class PreemptiveAuthorizationEndpointBehavior : IEndpointBehavior
	{
		private readonly MtbzServiceOptions _options;

		public PreemptiveAuthorizationEndpointBehavior(MtbzServiceOptions options)
		{
			_options = options;
		}

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			clientRuntime.MessageInspectors.Add(new PreemptiveAuthorizationMessageInspector(_options));
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}
	}
}
