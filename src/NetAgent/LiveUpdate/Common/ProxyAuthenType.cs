using System;

namespace ValroNix.NetAgent.LiveUpdate
{
	/// <summary>
	/// How the proxy is authenticated: Manual uses the saved username and password, Auto the default credentials.
	/// </summary>
	public enum ProxyAuthenType
	{
		Default,
		Manual,
		Auto
	}
}
