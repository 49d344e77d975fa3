// Stand-in for Borland Delphi for .NET runtime unit Borland.Vcl.WinInet: only the members this program calls.
using System.Net.NetworkInformation;

namespace Borland.Vcl.WinInet
{
	public class Unit
	{
		private const uint ERROR_NOT_SUPPORTED = 50;

		/// <summary>
		/// Non-zero when this machine has a network interface up, other than the loopback one. No
		/// traffic is sent: the URL and flags are not used.
		/// </summary>
		public static int InternetCheckConnection(string lpszUrl, uint dwFlags, uint dwReserved)
		{
			foreach (NetworkInterface Interface in NetworkInterface.GetAllNetworkInterfaces())
				if (Interface.OperationalStatus == OperationalStatus.Up && Interface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
					return 1;
			return 0;
		}

		/// <summary>
		/// There is no dial-up connection to make here: nothing is dialled and the call fails.
		/// </summary>
		public static uint InternetDial(uint hwndParent, string lpszConnectoid, uint dwFlags, out uint lpdwConnection, uint dwReserved)
		{
			lpdwConnection = 0;
			return ERROR_NOT_SUPPORTED;
		}
	}
}
