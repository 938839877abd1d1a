using System;

namespace ValroNix.NetAgent.LiveUpdate
{
	/// <summary>
	/// A downloaded file waiting to be installed after all downloads are done.
	/// </summary>
	public class PostProcess
	{
		public string DestinationFilename;
		public string SourceFilename;
		public LiveUpdateProcess UpdateProcess;
		public string InstallPath;
		public string Description;
		public Version FileVersion;
	}
}
