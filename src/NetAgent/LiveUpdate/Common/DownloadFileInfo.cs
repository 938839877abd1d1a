/*
 * Holds one product entry of the update config as public fields: where and how to fetch the file,
 * its credentials, version and date, local target, post-download action and download details.
 */
using System;

namespace ValroNix.NetAgent.LiveUpdate
{
	/// <summary>
	/// One product entry of updater.xml.
	/// </summary>
	public class DownloadFileInfo
	{
		public DownloadProtocol BaseProtocol;
		public string BaseUrl;
		public string Username;
		public string Password;
		public string Filename;
		public string Version;
		public DateTime DateModify;
		public string FileDescription;
		public string ReleaseNote;
		public string LocalFilename;
		public LiveUpdateProcess UpdateProcess;
		public string DownloadURL;
		public bool NeedUpdate;
		public string DownloadTemporaryFile;
	}
}
