// Stand-in for the network utilities: asks .NET whether a network is up.
namespace AMUtils
{
	public static class AMNetwork
	{
		public static bool IsConnected() => System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
	}
}
