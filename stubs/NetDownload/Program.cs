// Stand-in for NetDownload, the program of the NetAgent family that QuabeTo hands its own update over to;
// the real one can't be had. Written from its caller alone (frmLiveUpdate.FlushToNetDownload and StartProcess):
// it reads "-app <owner>" and HKCU\Software\JALNOREN\NetDownload, downloads DownloadURL through the system proxy
// to LocalFilename in CurrentDirectory, moving a temp file over the old one (the old QuabeTo may still be
// running), then starts the owner with FINISHED and exits.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Microsoft.Win32;

namespace ValroNix.NetAgent.NetDownload
{
	static class Program
	{
		static void Main(string[] args)
		{
			string owner = args[Array.IndexOf(args, "-app") + 1];
			RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\JALNOREN\\NetDownload");
			string directory = (string)regKey.GetValue("CurrentDirectory");
			string target = Path.Combine(directory, (string)regKey.GetValue("LocalFilename"));
			string temporary = target + ".download";

			WebClient client = new WebClient();
			if ((string)regKey.GetValue("BaseProtocol") == "Ftp")
			{
				client.Credentials = new NetworkCredential((string)regKey.GetValue("Username"), (string)regKey.GetValue("Password"));
			}
			client.DownloadFile((string)regKey.GetValue("DownloadURL"), temporary);
			regKey.Close();

			File.Delete(target);
			File.Move(temporary, target);
			Process.Start(Path.Combine(directory, owner), "FINISHED");
		}
	}
}
