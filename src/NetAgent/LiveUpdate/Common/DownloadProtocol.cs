using System;

namespace ValroNix.NetAgent.LiveUpdate
{
	/// <summary>
	/// The protocol of a product's baseurl in updater.xml.
	/// </summary>
	public enum DownloadProtocol
	{
		Http,
		Ftp
	}
}
