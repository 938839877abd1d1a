/*
 * Runs a live-update dialog. It fetches an XML manifest over HTTP, lists the products it describes
 * in a checked list, downloads the checked ones one at a time, then copies or runs each downloaded
 * file. Shown starts a worker thread that calls Initial_config, ReadConfig and ReadXML, and
 * ReadXML fills the list through Invoke. The Update button builds listDownloadFile, and DoUpdate,
 * Download, AsynDownload and ContinueInstall form a loop that advances IndexDownload until
 * PostUpdate installs everything. Per-download fields such as _sUpdateFile, _iTotalBytes and
 * _FileDownload hold the current file, so only one download can run at a time. If the manifest
 * offers a newer build of this updater and the user agrees, settings go to the registry and a
 * separate NetDownload.exe is fetched and started.
 */
using System;
using System.Net;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;

namespace ValroNix.NetAgent.LiveUpdate
{
	
    public partial class frmLiveUpdate : System.Windows.Forms.Form
    {
		/// <summary>
		/// Each delegate matches the signature of a UI method, so code on the worker thread or the
		/// async-read callback can run that method on the UI thread through Control.Invoke.
		/// </summary>
		public delegate void BarInvokerProgressBar(int current, long total);
		public delegate void BarInvoker(int ByteCount);
		public delegate void BarInvokerShowMessageBox(string Message);
		public delegate void BarInvokerWait();
		public delegate void BarUpdateInvokeEnable(bool enable);
		public delegate void BarUpdateDisplay(string Display);
		public delegate void BarInvokerDownloadDescription(string description);
		public delegate void BarInvokerContinue(int Progress);
		public delegate void BarInvokerListUpdate(DownloadFileInfo upInfo);
		public delegate void BarCancelInvokeEnable(bool enable);

		public delegate void BarUpdateDownload(string Download);
		public delegate void BarUpdateProgressBarMax(int value);
		public delegate void BarUpdateProgressBarValue(int value);

		private string Title
		{
			// Used as the window caption and as the caption of the final message box.
			get { return "QuabeTo " + GlobalsParameter.AssemblyVersion; }
		}

    	private const string NEWLINE = "\r\n";
       	/// <summary>
       	/// Manifest entries whose filename equals this, ignoring case, describe the updater itself.
       	/// </summary>
       	private const string QuabeTo = "QUABETO.EXE";

		/// <summary>
		/// One buffer is shared by every BeginRead. Each chunk is written to _oFile before the next
		/// read starts, so only one read uses it at a time.
		/// </summary>
		private byte[] _DataBuffer = new byte[8191];
		private string _NetAgentVersion = "1.0.0.0";
		private DateTime _NetAgentLastMod = new DateTime();
		private string _NetConfigVersion = "1.0.0.0";
		private DownloadProtocol _DownloadProtocol = DownloadProtocol.Http;
		private WebClient _oWebClient;
		private Stream _oStream;
		private FileStream _oFile;
		/// <summary>
		/// Bytes received so far for the current file. DoUpdate resets it to 0 before each
		/// download.
		/// </summary>
		private int _iTotalBytes = 0;
		/// <summary>
		/// Content length reported by the server for the file being fetched. DoUpdate divides it by
		/// 1024 to size the progress bar.
		/// </summary>
		private long _iContentLength = 0;
		private string _sDownloadUrl;
		private DateTime _dLastUpdateDate;
		private string _sInstallPath;
		private string _sUpdateConfigFile;
		private string _sUpdateFile;
		/// <summary>
		/// Holds the raw "process" value of the last manifest entry read.
		/// </summary>
		private string _afterDownloadProcess = "EXCUTE";

		private string[] args = new string[0];

		/// <summary>
		/// Stays false until ReadXML has run. AsynDownload uses it to decide whether a finished
		/// download is the manifest or a product file.
		/// </summary>
		private bool IsreadConfig;
		/// <summary>
		/// Set by cmdCancel_Click. AsynDownload checks it before writing each chunk.
		/// </summary>
		private bool Cancel = false;
		/// <summary>
		/// Set when the program is started with the single argument FINISHED.
		/// </summary>
		private bool Finished = false;

		private string _FtpUser;
		private string _FtpPass;
		private string _FileDownload;
		private string _localFilename;
		private PostProcess pPostProcess;
		/// <summary>
		/// Runs parallel to the items of chkListBoxProduct. UpdateList_List adds to both at once,
		/// so a checked index in the list box is also an index into this list.
		/// </summary>
		private ArrayList preDownloadFile = new ArrayList();
		/// <summary>
		/// The entries checked by the user, in list order. IndexDownload walks through them.
		/// </summary>
		private ArrayList listDownloadFile = new ArrayList();
		/// <summary>
		/// Gets one PostProcess for each completed product download. PostUpdate reads them in
		/// order.
		/// </summary>
		private ArrayList listPostProcess = new ArrayList();
		private ArrayList isDownload = new ArrayList();
		/// <summary>
		/// Index of the next entry in listDownloadFile. Only getDownloadFileInfo advances it.
		/// </summary>
		private int IndexDownload;
		private LiveUpdateProcess _updateProcess = LiveUpdateProcess.Excutable;
		private Version _fileVersion;
		private string _ProgDescription;
		/// <summary>
		/// Built on the first call to GetProxy and reused after that.
		/// </summary>
		private IWebProxy _WebProxy;
		/// <summary>
		/// Collected in cmdInstall_Click and written to disk by WriteRelease.
		/// </summary>
		private string ReleaseNote = "";
		/// <summary>
		/// Local path of the first checked product. WriteRelease puts the release note in that
		/// path's folder.
		/// </summary>
		private string firstPath = "";
		/// <summary>
		/// Installers run by ExcutableProcess. ThankYou deletes them before the program exits.
		/// </summary>
		private ArrayList listFileDelete = new ArrayList();

		/// <summary>
		/// Set when the manifest contains an entry for this updater's own executable.
		/// </summary>
		private bool checkOwner;
		private DownloadFileInfo QuabeToUpdate;
		/// <summary>
		/// Set only when the user answers Yes to the self-update question. It also stops
		/// FormClosing from calling ThankYou.
		/// </summary>
		private bool UpdateQuabeTo = false;

		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button cmdInstall;
		private System.Windows.Forms.Label lblDisplay;
		private System.Windows.Forms.Button cmdCancel;

		private System.Windows.Forms.Label lblDownloaded;
		private System.Windows.Forms.MenuStrip mnuMain;
		private System.Windows.Forms.ToolStripMenuItem mnuConnection;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckedListBox chkListBoxProduct;
		private System.Windows.Forms.ToolTip toolTip1;

		public frmLiveUpdate()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Ends any running NetDownload processes before the form is built. With two arguments it
		/// returns early, so Finished stays false. With one argument equal to FINISHED (trimmed,
		/// any case), Load shows the closing message and exits.
		/// </summary>
		public frmLiveUpdate(string[] args)
		{

			killProcess("NetDownload");

			InitializeComponent();
			this.args = args;

			if (args.Length == 2)
			{
				return;
			}

			if ((args.Length == 1) && (args[0].Trim().ToUpper() == "FINISHED"))
			{
				Finished = true;
			}
		}

		private void cmdCheckUpdate_Click(object sender, System.EventArgs e)
		{
			progressBar1.Style = ProgressBarStyle.Continuous;
			progressBar1.Value = 0;
		}

		/// <summary>
		/// Runs on the thread started in Shown, so every control change goes through Invoke. The
		/// bar shows a marquee while the manifest is fetched, then goes back to continuous at 0 and
		/// the Update button is shown. The error box is shown only if the form still exists,
		/// because Invoke on a disposed form would throw.
		/// </summary>
		private void Initial_config()
		{
			try
			{
				this.Invoke(new BarInvokerWait(BarInvokeWait));
				ReadConfig();
				this.Invoke(new BarInvokerDownloadDescription(UpdateDownloadText), new object[] {""});
				this.Invoke(new BarInvokerContinue(BarInvokeContinue), new object[] {0});
				this.Invoke(new BarUpdateInvokeEnable(UpdateInvokeEnable), new object[] {true});
			}
			catch(Exception ex)
			{
				if (!this.IsDisposed)
				{
					this.Invoke(new BarUpdateDisplay(BarInvokerShowError), new object[] {ex.Message});
				}
			}
		}

		private string CheckVersion(string _lastUpdateVersion, string _currentVersion)
		{
			System.Version curVer = new System.Version(_currentVersion);
			System.Version newVer = new System.Version(_lastUpdateVersion);

			string displayVersion = "";
			if (newVer.CompareTo(curVer) > 0)
			{
				displayVersion ="Version " + newVer.ToString() + " (" + _dLastUpdateDate + ")";
			}
			else
			{
				displayVersion=_dLastUpdateDate.ToString();
			}
			return displayVersion;
		}

		private int CheckNewVersion(Version NewVersion, Version OldVersion)
		{
			if( NewVersion.CompareTo(OldVersion) > 0 )
			{
				// NewVersion > OldVersion
				return 1;
			}
			else if( NewVersion.CompareTo(OldVersion) == 0 )
			{
				// NewVersion = OldVersion
				return 0;
			}
			else
			{
				// NewVersion < OldVersion
				return -1;
			}
		}

		/// <summary>
		/// Fills the proxy globals from a key under HKEY_CURRENT_USER. A missing key or value makes
		/// a null dereference or a failed cast throw. Enable, Port and ProxyType must be DWORD
		/// values for the int casts to work. The catch only turns the proxy off and leaves any
		/// globals already assigned as they are. A ProxyType of 1 means Manual, and any other
		/// number means Auto.
		/// </summary>
		public static void ReadProxyConfig()
		{
			// HKCU\Software\JALNOREN\QuabeTo

			RegistryKey regKey = null;
			try
			{
				regKey = Registry.CurrentUser.OpenSubKey("Software\\JALNOREN\\QuabeTo");

				GlobalsParameter.ProxyEnable = ((int)regKey.GetValue("Enable") == 1);
				GlobalsParameter.ProxyServer = regKey.GetValue("ProxyServer").ToString();
				GlobalsParameter.ProxyPort = (int)regKey.GetValue("Port");
				GlobalsParameter.ProxyUsername = regKey.GetValue("Username").ToString();
				GlobalsParameter.ProxyPassword = regKey.GetValue("Password").ToString();
				GlobalsParameter.AuthenType = ((int)regKey.GetValue("ProxyType") == 1) ? ProxyAuthenType.Manual : ProxyAuthenType.Auto;
			}
			catch
			{
				GlobalsParameter.ProxyEnable = false;
			}
			finally
			{
				if (regKey != null)
				{
					regKey.Close();
				}
			}
		}

		/// <summary>
		/// First sends one request to the manifest URL to check that it can be reached and to
		/// record its length. If that fails, an error is shown and the method returns with
		/// IsreadConfig still false. It then downloads the whole manifest synchronously to a temp
		/// file. Errors from DownloadFile are not caught here and go up to Initial_config's catch.
		/// </summary>
		private void ReadConfig()
		{
			HttpWebRequest request;
			HttpWebResponse responseConfig;
			string configfile = @"http://updates.example/netagent/updater/updater.xml";

			try
			{
				request = (HttpWebRequest)WebRequest.Create(configfile);

				if (GlobalsParameter.ProxyEnable)
				{
					request.Proxy = GetProxy();
				}

				responseConfig = (HttpWebResponse)request.GetResponse();
				_iContentLength = responseConfig.ContentLength;
				responseConfig.Close();
			}
			catch(Exception ex)
			{
				this.Invoke(new BarUpdateDisplay(BarInvokerShowError), new object[] {ex.Message});
				this.Invoke(new BarUpdateDisplay(BarInvokerDisplay), new object[] {""});			
				return;
			}
			
			_sUpdateConfigFile = Path.GetTempFileName();
			WebClient wClient =  new WebClient();
			if (GlobalsParameter.ProxyEnable)
			{
				wClient.Proxy = GetProxy();
			}
			wClient.DownloadFile(configfile, _sUpdateConfigFile);

			autoDownloadConfig();
		}

		/// <summary>
		/// Does the same steps as the manifest branch of AsynDownload. It resets the bar and label,
		/// parses the manifest, hides Cancel, and runs ShowUpdater on the UI thread if the user
		/// accepted the self-update.
		/// </summary>
		private void autoDownloadConfig()
		{
			if(!IsreadConfig)
			{
				this.Invoke(new BarUpdateProgressBarValue(UpdateProgressBarValue), new object[] {0});
				this.Invoke(new BarUpdateDisplay(BarInvokerDownloaded), new object[] {""});			

				ReadXML();
				this.Invoke(new BarCancelInvokeEnable(CancelInvokeEnable), new object[] {false});			

				if (UpdateQuabeTo)
				{
					this.Invoke(new BarInvokerWait(ShowUpdater));
				}
			}
		}

		/// <summary>
		/// Returns the cached proxy if there is one. Otherwise an empty server or a port of 0
		/// throws. In Manual mode the proxy is built only when username and password are both
		/// non-empty, so otherwise null is returned and assigned. Auto mode uses the default
		/// credentials of the current user.
		/// </summary>
		private IWebProxy GetProxy()
		{
			if(_WebProxy != null)
			{
				return _WebProxy;
			}

			if( (GlobalsParameter.ProxyServer.Length == 0) || (GlobalsParameter.ProxyPort == 0))
			{
				throw new NullReferenceException("Proxy Server is null or Proxy Port equal Zero.");
			}
			
			if(GlobalsParameter.AuthenType == ProxyAuthenType.Manual)
			{
				if((GlobalsParameter.ProxyServer.Length > 0) 
					&& (GlobalsParameter.ProxyPort > 0) 
					&& (GlobalsParameter.ProxyUsername.Length > 0) 
					&& (GlobalsParameter.ProxyPassword.Length > 0))
				{
					_WebProxy = new WebProxy(GlobalsParameter.ProxyServer, GlobalsParameter.ProxyPort);
					_WebProxy.Credentials = new NetworkCredential(GlobalsParameter.ProxyUsername, GlobalsParameter.ProxyPassword);
				}
			}
			else
			{
				_WebProxy = new WebProxy(GlobalsParameter.ProxyServer, GlobalsParameter.ProxyPort);
				_WebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
			}
			
			return _WebProxy;
		}

		/// <summary>
		/// Opens the remote stream and creates or truncates the destination file, then starts the
		/// first async read and returns at once. AsynDownload continues the transfer on a callback
		/// thread. Credentials are set only for FTP entries.
		/// </summary>
		private void Download(string Url, string FilePath)
		{
			_oWebClient = new WebClient();
			
			if(_DownloadProtocol == DownloadProtocol.Ftp)
			{
				_oWebClient.Credentials = new NetworkCredential(_FtpUser, _FtpPass);
			}
			
			if (GlobalsParameter.ProxyEnable)
			{
				_oWebClient.Proxy = GetProxy();
			}
			
			_oStream = _oWebClient.OpenRead(Url);
			_oFile = new FileStream(FilePath, FileMode.Create);
			_oStream.BeginRead(_DataBuffer, 0, _DataBuffer.Length, new AsyncCallback(AsynDownload), null);
		}

		/// <summary>
		/// EndRead returning 0 marks the end of the stream. The stream, file and client are then
		/// closed, and the file is handled as the manifest or as a product file depending on
		/// IsreadConfig. A non-zero count is written and the progress is updated on the UI thread,
		/// then the next read is started. This chain of callbacks keeps exactly one read pending.
		/// When Cancel is set, the handles are closed and no further read is started, so the chain
		/// ends.
		/// </summary>
		private void AsynDownload(IAsyncResult ar)
		{
			int byteCount = _oStream.EndRead(ar);
			
			if(byteCount < 1)
			{
				_oStream.Close();
				_oFile.Close();
				_oWebClient.Dispose();

				if(!IsreadConfig)
				{
					this.Invoke(new BarUpdateProgressBarValue(UpdateProgressBarValue), new object[] {0});
					this.Invoke(new BarUpdateDisplay(BarInvokerDownloaded), new object[] {""});			
					ReadXML();
					this.Invoke(new BarCancelInvokeEnable(CancelInvokeEnable), new object[] {false});			

					if (UpdateQuabeTo)
					{
						this.Invoke(new BarInvokerWait(ShowUpdater));
					}
				}
				else
				{
					pPostProcess = new PostProcess();
					// When the process is Excutable, PostUpdate copies the temp download to this
					// temp-folder path, named after the manifest filename, and runs it from there.
					pPostProcess.DestinationFilename = Path.GetTempPath() + @"\" + _FileDownload;
					pPostProcess.SourceFilename = _sUpdateFile;
					pPostProcess.UpdateProcess = _updateProcess;
					pPostProcess.InstallPath = _sInstallPath; 
					pPostProcess.Description = _ProgDescription;
					pPostProcess.FileVersion = _fileVersion;
					listPostProcess.Add(pPostProcess);

					ContinueInstall();
				}
			}
			else
			{

				if (Cancel)
				{
					_oStream.Close();
					_oFile.Close();
					_oWebClient.Dispose();
				}
				else
				{
					this.Invoke(new BarCancelInvokeEnable(CancelInvokeEnable), new object[] {true});			

					_iTotalBytes += byteCount;

					_oFile.Write(_DataBuffer, 0, byteCount);
                    
					this.Invoke(new BarInvokerProgressBar(UpdateProgressBar), new object[] {_iTotalBytes, _iContentLength});
					this.Invoke(new BarInvoker(DisplayBar), new object[] {_iTotalBytes});
					_oStream.BeginRead(_DataBuffer, 0, _DataBuffer.Length, new AsyncCallback(AsynDownload), null);
				}
			}
		}

		private void ShowUpdater()
		{
			// Takes the text after the last backslash of the launch path. For example,
			// C:\Apps\QuabeTo.exe gives QuabeTo.exe, which NetDownload receives as -app.
			string ownername = System.Environment.GetCommandLineArgs()[0].Substring(System.Environment.GetCommandLineArgs()[0].LastIndexOf("\\") + 1);
			if(FlushToNetDownload(ownername,QuabeToUpdate))
			{
				DownloadNetDownloader(ownername, QuabeToUpdate);
			}
			else
			{
				this.AlertError("Can not configure version for update!." + Environment.NewLine + Environment.NewLine + "Please check permission for write HKEY_Current_User in this application.");
			}

		}

		/// <summary>
		/// Downloads NetDownload.exe from the same BaseUrl as the updater's manifest entry into a
		/// temp file. It then copies it to a fixed name in the temp folder and starts it. If the
		/// copy or the start fails, for example because a running copy keeps the file open, all
		/// NetDownload processes are ended and the start is tried once more. A second failure is
		/// not caught here.
		/// </summary>
		private void DownloadNetDownloader(string ownername, DownloadFileInfo QuabeToUpdate)
		{
			WebClient myClient =  new WebClient();

			try
			{
				if (GlobalsParameter.ProxyEnable)
				{
					myClient.Proxy = GetProxy();
				}

				_FileDownload = Path.GetTempFileName();

				myClient.DownloadFile(QuabeToUpdate.BaseUrl + "NetDownload.exe", _FileDownload);
				myClient.Dispose();

				if (!File.Exists(_FileDownload))
				{
					throw new Exception("Can not download file.");	
				}
			}
			catch(Exception ex)
			{
				this.Invoke(new BarUpdateDisplay(BarInvokerShowError), new object[] {ex.Message});				
				this.Invoke(new BarUpdateDisplay(BarInvokerDisplay), new object[] {""});			
				return;
			}

			try
			{
				File.Copy(_FileDownload, Path.GetTempPath()+@"\NetDownload.exe",true);
				File.Delete(_FileDownload);

				StartProcess(ownername, Path.GetTempPath()+@"\NetDownload.exe");
			}
			catch
			{
				killProcess("NetDownload");
				StartProcess(ownername, Path.GetTempPath()+@"\NetDownload.exe");
			}

		}

		/// <summary>
		/// Starts the executable directly, not through the shell, with "-app &lt;ownername&gt;".
		/// Close releases the handle only and does not wait for the process to exit.
		/// </summary>
		private void StartProcess(string ownername, string FullName)
		{
			Process myProcess = new Process();
			myProcess.StartInfo.FileName = FullName;
			myProcess.StartInfo.Arguments = "-app " + ownername;
			myProcess.StartInfo.UseShellExecute = false;
			myProcess.StartInfo.RedirectStandardOutput = false;
			myProcess.StartInfo.RedirectStandardError = false;
			myProcess.Start();
			myProcess.Close();
		}

		/// <summary>
		/// Ends every process with this name (given without extension). The first exception ends
		/// the loop and is ignored.
		/// </summary>
		public  void killProcess(string ProcessName)
		{
			try
			{
				foreach (Process p in Process.GetProcessesByName(ProcessName))
				{
					p.Kill();
					Console.WriteLine("{0:10} {1:-20} killed!",p.Id, p.ProcessName);
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Removes the subkey that FlushToNetDownload writes. Opening Software writable is needed
		/// for DeleteSubKey. Errors are ignored, and the method returns true either way.
		/// </summary>
		private bool DeleteNetDownload()
		{
			bool flag = true;

			string SubKeyName = @"JALNOREN\NetDownload";
			RegistryKey currentUser = Registry.CurrentUser;
			RegistryKey software = currentUser.OpenSubKey(@"Software", true);
			try
			{
				software.DeleteSubKey(SubKeyName);
				flag = true;
			}
			catch
			{
				
			}
			finally
			{
				software.Close();
				currentUser.Close();
			}
			return flag;
		}

		/// <summary>
		/// Stores the updater's manifest entry, the current directory and the owner name under
		/// HKCU\Software so that NetDownload can read them. CreateSubKey opens the existing subkey
		/// on each call. Any failure, such as a null field passed to SetValue, returns false.
		/// </summary>
		private bool FlushToNetDownload(string OwnerName, DownloadFileInfo QuabeToUpdate)
		{
			bool flag = false;
			string SubKeyName = @"JALNOREN\NetDownload";
			
			RegistryKey currentUser = Registry.CurrentUser;
			RegistryKey software = currentUser.OpenSubKey(@"Software", true);
			try
			{
				software.CreateSubKey(SubKeyName).SetValue("BaseProtocol", QuabeToUpdate.BaseProtocol.ToString(), RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("BaseUrl", QuabeToUpdate.BaseUrl, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("DownloadURL", QuabeToUpdate.DownloadURL, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("Filename", QuabeToUpdate.Filename, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("UpdateProcess", QuabeToUpdate.UpdateProcess.ToString(), RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("LocalFilename", QuabeToUpdate.LocalFilename, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("FileDescription", QuabeToUpdate.FileDescription, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("Version", QuabeToUpdate.Version, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("Username", QuabeToUpdate.Username, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("Password", QuabeToUpdate.Password, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("CurrentDirectory", Environment.CurrentDirectory, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).SetValue("OwnerName", OwnerName, RegistryValueKind.String);
				software.CreateSubKey(SubKeyName).Flush();
				flag = true;
			}
			catch
			{
				flag = false;
			}
			finally
			{
				software.Close();
				currentUser.Close();
			}
			return flag;
		}

		private void UpdateProgressBarMax(int value)
		{
			progressBar1.Maximum = value;
		}

		private void UpdateDownloadText(string Text)
		{
			this.lblDownloaded.Text = Text;
		}
		/// <summary>
		/// Converts bytes to KB with integer division and clamps the result to Maximum, because a
		/// Value above Maximum would throw. For example, 5000 bytes sets the bar to 4 and the label
		/// to "4.88 KB of …".
		/// </summary>
		private void UpdateProgressBar(int progress, long total)
		{
			progressBar1.Value = Math.Min(progress / 1024, progressBar1.Maximum);
			this.lblDownloaded.Text = string.Format("{0} of {1}", TotalSize(progress), TotalSize(total));
		}

		private void UpdateProgressBarValue(int value)
		{
			progressBar1.Value = value;
		}

		/// <summary>
		/// Runs on the read callback thread after each product download. IndexDownload has already
		/// moved past the finished entry. With two checked items, the first call sees 1 ≠ 2 and
		/// starts the next download on the UI thread, and the second sees 2 and calls PostUpdate. A
		/// missing temp file shows an error and ends the chain.
		/// </summary>
		private void ContinueInstall()
		{
			this.Invoke(new BarUpdateDisplay(BarInvokerDisplay), new object[] {"Updating .... "});

			if (!File.Exists(_sUpdateFile))
			{
				this.Invoke(new BarUpdateDisplay(BarInvokerShowError), new object[] {"Error while update.."});
			}
			else
			{
				if(IndexDownload == listDownloadFile.Count)
				{
					PostUpdate();
				}
				else
				{
					this.Invoke(new BarInvokerWait(DoUpdate));
				}
			}
		}

		private void BarInvokerDisplay(string message)
		{
			lblDisplay.Text = message;
		}
		
		private void BarInvokerDownloaded(string message)
		{
			this.lblDownloaded.Text = message;
		}

		/// <summary>
		/// Reads the assembly version from .NET metadata and throws for files that are not
		/// assemblies.
		/// </summary>
		public Version AssemblyVersions(FileInfo filename)
		{
			return System.Reflection.AssemblyName.GetAssemblyName(filename.FullName).Version;
		}

		/// <summary>
		/// Reads the Win32 file version resource. A file without one gives 0.0.0.0.
		/// </summary>
		public Version AssemblyVersionsStr(FileInfo filename)
        {
			
            FileVersionInfo productInfo = FileVersionInfo.GetVersionInfo(filename.FullName);

            return new Version(productInfo.FileMajorPart, productInfo.FileMinorPart, productInfo.FileBuildPart, productInfo.FilePrivatePart);
        }

		private void PostUpdate()
		{
			try
			{
				string mainMessage = "Updating software ...";
				this.Invoke(new BarUpdateDisplay(BarInvokerDisplay), new object[] {mainMessage});
				this.Invoke(new BarUpdateDownload(UpdateDownloadText),new object[] {""});

				bool checkNetAgentVersion = true;

				int i = 0;
				int ii = listPostProcess.Count;
				
				this.Invoke(new BarUpdateProgressBarMax(UpdateProgressBarMax), new object[] {100});
				this.Invoke(new BarUpdateProgressBarValue(UpdateProgressBarValue), new object[] {0});

				foreach(PostProcess item in listPostProcess)
				{
					// update process
					i++;

					if(item.InstallPath.IndexOf("NetAgent.exe") > 0 )
					{
						FileInfo neFileInfo;
						Version vFileVersion;

						if(File.Exists("NetAgent.exe"))
						{
							neFileInfo = new FileInfo("NetAgent.exe");
							try
							{
								vFileVersion = AssemblyVersionsStr(neFileInfo);
							}
							catch
							{
								vFileVersion = new Version("1.0.0.0");
							}

							if( CheckNewVersion( new Version("2.1.0.0"), vFileVersion) > 0)
							{
								this.Invoke(new BarInvokerShowMessageBox(AlertWarning), new object[] {"Found NetAgent version not support Live update\r\nPlease contact Mitenix Customer Support for Update new version!."});
								checkNetAgentVersion = false;
							}
						}
						else if(File.Exists(item.InstallPath))
						{
							neFileInfo = new FileInfo(item.InstallPath);
							try
							{
								vFileVersion = AssemblyVersions(neFileInfo);
							}
							catch
							{
								vFileVersion = new Version("1.0.0.0");
							}

							if( CheckNewVersion( new Version("2.1.0.0"), vFileVersion) > 0)
							{
								this.Invoke(new BarInvokerShowMessageBox(AlertWarning), new object[] {"Found NetAgent version not support Live update\r\nPlease contact Mitenix Customer Support for Update new version!."});
								checkNetAgentVersion = false;
							}
						}
					}
					
					if (checkNetAgentVersion)
					{
						if(item.UpdateProcess == LiveUpdateProcess.Excutable)
						{
                            File.Copy(item.SourceFilename, item.DestinationFilename, true);
							File.Delete(item.SourceFilename);
							
							ExcutableProcess(item.DestinationFilename);
						}
						else if(item.UpdateProcess == LiveUpdateProcess.Copy)
						{
							File.Copy(item.SourceFilename, item.InstallPath, true);
							File.Delete(item.SourceFilename);
						}
						else if(item.UpdateProcess == LiveUpdateProcess.Move)
						{
							File.Copy(item.SourceFilename, item.InstallPath, true);
							File.Delete(item.SourceFilename);
						}
					}

					// Integer division sets the step. With 3 items, 100/3 = 33, so the bar shows
					// 33, 66 and 99 before the final 100 below.
					this.Invoke(new BarUpdateProgressBarValue(UpdateProgressBarValue), new object[] {(i*(100/ii))});
				}

				WriteRelease();

				this.Invoke(new BarUpdateProgressBarValue(UpdateProgressBarValue), new object[] {100});
				this.Invoke(new BarUpdateDisplay(BarInvokerDisplay), new object[] {""});
				this.Invoke(new BarUpdateDownload(UpdateDownloadText), new object[] {""});
				this.Invoke(new BarInvokerWait(BarInvokeWait));
				this.Invoke(new BarUpdateProgressBarValue(UpdateProgressBarValue), new object[] {0});
				this.Invoke(new BarInvokerWait(ThankYou));
			
			}
			catch(Exception ex)
			{
				this.Invoke(new  BarInvokerShowMessageBox(AlertError), new object[] {ex.Message});
				ExitUpdate();
			}

		}

		private void AlertInformation(string Message)
		{
			MessageBox.Show(this, Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void AlertError(string Message)
		{
			MessageBox.Show(this, Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void AlertWarning(string Message)
		{
			MessageBox.Show(this, Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void ShowQuestion(string Message)
		{
			DialogResult result = MessageBox.Show(this, Message, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				UpdateQuabeTo = true;
			}
			else
			{
				DeleteNetDownload();
			}

		}

		
		/// <summary>
		/// Does nothing when no notes were collected. The file goes to DirectoryName of firstPath,
		/// which is the file's folder for a file path and the parent for a directory path. Its name
		/// is Release_note_yyyyMMdd.txt, so a second run on the same day overwrites it.
		/// </summary>
		private void WriteRelease()
		{

			if(ReleaseNote.Length == 0)
				return;

			if(firstPath.Length <= 0)
			{
				firstPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\TIFFAEDI";
			}


			if(!Directory.Exists(firstPath) && !File.Exists(firstPath))
				return;

			FileInfo fileinfo = new FileInfo(firstPath);

			string dirname = fileinfo.DirectoryName;

			StreamWriter sw = new StreamWriter(dirname + @"\Release_note_" + DateTime.Now.ToString("yyyyMMdd" )+ ".txt");
			sw.WriteLine(ReleaseNote);
			sw.Flush();
			sw.Close();
		}

		/// <summary>
		/// Called from PostUpdate, from Load when Finished is set, and from FormClosing. It deletes
		/// the installers that were run, ignoring failures, and then exits the application.
		/// </summary>
		private void ThankYou()
		{
			MessageBox.Show(this, "Thank you for use QuabeTo Updates!.", Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
			Thread.Sleep(300);
			
			
			foreach(string filename in listFileDelete)
			{
				try
				{
					File.Delete(filename);
				}
				catch
				{
				}
			}
			
			ExitUpdate();
		}

		/// <summary>
		/// Uses shell execute so Windows picks the handler for the file, and waits for it to exit.
		/// Installers therefore run one at a time in list order, and each one is queued for
		/// deletion only after it ends. Exceptions are rethrown to PostUpdate's catch.
		/// </summary>
		private bool ExcutableProcess(string Fullpath)
		{
			bool flag = false;

			try
			{
				System.Diagnostics.Process p1 = new System.Diagnostics.Process();
				p1.StartInfo.FileName = Fullpath;
				p1.StartInfo.RedirectStandardError =  false;
				p1.StartInfo.RedirectStandardOutput = false;
				p1.StartInfo.UseShellExecute = true;
				p1.Start();

				flag = true; 

				p1.WaitForExit();
				p1.Dispose();
				p1.Close();

				listFileDelete.Add(Fullpath);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return flag;
		}

		/// <summary>
		/// Ends the message loop of the calling thread, disposes the form and then exits the
		/// application.
		/// </summary>
		private void ExitUpdate()
		{
			GC.Collect();
			Application.ExitThread();
			this.Dispose();
			Application.Exit();
		}

		private void DisplayBar(int byteCount)
		{
			if (!Cancel)
			{
				cmdCancel.Enabled = true;
			}
			else
			{
				cmdCancel.Enabled = false;
			}
		}

		/// <summary>
		/// Expects a fixed layout. Two Reads skip the prolog and enter the root. Each pass then
		/// steps into the next entry and reads the child elements in this exact order, and
		/// ReadElementString throws if a name or the order differs. The loop ends at the first node
		/// that is not a start element.
		/// </summary>
		private void ReadXML()
		{
			listDownloadFile.Clear();

			if (File.Exists(_sUpdateConfigFile))
			{
				XmlTextReader reader = new XmlTextReader(_sUpdateConfigFile);
				reader.XmlResolver = null;
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.Read();
				reader.Read();
				DownloadFileInfo downInfo;
				int i = 0;
			
				while (!reader.EOF)
				{
					reader.Read();
					if (!reader.IsStartElement ()) break;
					reader.Read();

					downInfo = new DownloadFileInfo();
					// Any value other than FTP, ignoring case and spaces, selects HTTP.
					downInfo.BaseProtocol = (reader.ReadElementString("baseprotocol").Trim().ToUpper() != "FTP") ? DownloadProtocol.Http : DownloadProtocol.Ftp;
					downInfo.BaseUrl = reader.ReadElementString("baseurl");
					downInfo.Username = reader.ReadElementString("user");
					downInfo.Password = reader.ReadElementString("pass");
					downInfo.Filename = reader.ReadElementString("filename");
					downInfo.Version = reader.ReadElementString("version");
					downInfo.DateModify = StrToDateTime(reader.ReadElementString("datemod"));
					downInfo.FileDescription = reader.ReadElementString("filedescription");
					downInfo.ReleaseNote = reader.ReadElementString("releasenote");
					downInfo.LocalFilename = reader.ReadElementString("localfilename");
					_afterDownloadProcess = reader.ReadElementString("process");
					// COPY maps to Copy and MOVE maps to Move. EXCUTE and every other value map to
					// Excutable.
					downInfo.UpdateProcess = (_afterDownloadProcess.Trim().ToUpper() != "EXCUTE") ? 
						((_afterDownloadProcess.Trim().ToUpper() != "COPY") ? 
						((_afterDownloadProcess.Trim().ToUpper() != "MOVE") ?
						LiveUpdateProcess.Excutable : 
						LiveUpdateProcess.Move) : 
						LiveUpdateProcess.Copy) : 
						LiveUpdateProcess.Excutable;
					// The URL is a plain concatenation, so BaseUrl must end with the separator.
					downInfo.DownloadURL = downInfo.BaseUrl + downInfo.Filename;

					if (downInfo.Filename.Equals(QuabeTo, StringComparison.OrdinalIgnoreCase))
					{
						checkOwner = true;
						QuabeToUpdate = downInfo;
					}

					if(File.Exists(downInfo.LocalFilename))
					{
						downInfo.NeedUpdate = true;
					}
					else
					{
						downInfo.NeedUpdate = false;
					}


					i++;

					// An entry is listed when its local file exists or when it names no local
					// file. An entry whose local file is missing is skipped.
					if((downInfo.NeedUpdate && downInfo.LocalFilename.Length > 0) || downInfo.LocalFilename.Length == 0)
						this.Invoke(new BarInvokerListUpdate(UpdateList_List), new object[] {downInfo});

				}

				reader.Close();

				if (checkOwner)
				{
					checkOwnerUpdate(QuabeToUpdate);
				}
			}

			try
			{
				File.Delete(_sUpdateConfigFile);			
			}
			catch {}

			// Set even when the temp manifest was missing. A parse exception above skips this line
			// and goes up to Initial_config.
			IsreadConfig = true;
		}

		/// <summary>
		/// Asks the user on the UI thread only when the manifest version is strictly newer than the
		/// running version. ShowQuestion then sets UpdateQuabeTo or deletes the registry subkey.
		/// </summary>
		private void checkOwnerUpdate(DownloadFileInfo QuabeToUpdate)
		{
			if (QuabeToUpdate == null)
			{
				return ;
			}

			Version curr = new Version(GlobalsParameter.AssemblyVersion);
			Version latest = new Version(QuabeToUpdate.Version);

			int flag = latest.CompareTo(curr);
			if( flag > 0)
			{
				string msg = "New version of QuabeTo on server (" + latest.ToString() + ")" + Environment.NewLine + "Do you want to update now?.";

				this.Invoke(new BarInvokerShowMessageBox(ShowQuestion), new object[] {msg});
			}
		}

		/// <summary>
		/// Expects at least 17 digits in the form yyyyMMddHHmmssfff. A year that is still at least
		/// 2007 after subtracting 543 is reduced by 543. For example, "25510315093000123" becomes
		/// 2008-03-15 09:30:00.123, while the year 2024 stays as it is. Any failure to parse or
		/// build the date returns the default DateTime.
		/// </summary>
		private DateTime StrToDateTime(string StrDateTime)
		{
			try
			{
				int YYYY = int.Parse(StrDateTime.Substring(0,4));
				int MM = int.Parse(StrDateTime.Substring(4,2));
				int DD = int.Parse(StrDateTime.Substring(6,2));
				int HH = int.Parse(StrDateTime.Substring(8,2));
				int mm = int.Parse(StrDateTime.Substring(10,2));
				int ss = int.Parse(StrDateTime.Substring(12,2));
				int SS = int.Parse(StrDateTime.Substring(14,3));
                if ((YYYY - 543) >= 2007) { YYYY = YYYY - 543; }
				return new DateTime(YYYY, MM, DD, HH, mm, ss, SS);
			}
			catch
			{
				return new DateTime();
			}
		}

		/// <summary>
		/// Runs before Shown starts the worker. In Finished mode it shows the form and calls
		/// ThankYou, which exits. Otherwise the Update button stays disabled and Cancel hidden
		/// until Initial_config enables them.
		/// </summary>
		private void frmLiveUpdate_Load(object sender, System.EventArgs e)
		{
			ReadProxyConfig();
			this.Text = Title;
			if (Finished)
			{
				cmdInstall.Visible = false;
				lblDisplay.Text = "";
				lblDownloaded.Text = "";
				this.Visible = true;			
				progressBar1.Style = ProgressBarStyle.Marquee;
				ThankYou();
			}

			LoadCurrent();
			cmdInstall.Enabled = false;
			cmdCancel.Visible = false;
			lblDisplay.Text="";
			lblDownloaded.Text="";
		}

		private void UpdateList_List(DownloadFileInfo upInfo)
		{
			Version currentVersion;
			bool allowDownload = true;
			if(File.Exists(upInfo.LocalFilename))
			{
				currentVersion = AssemblyVersionsStr(new FileInfo(upInfo.LocalFilename));
				if (currentVersion.CompareTo(new Version("0.0.0.0")) == 0)
				{
					allowDownload = false;
				}
				else
				{
					allowDownload = true;
				}
			}
			else
			{
				currentVersion = new Version("0.0.0.0");
			}

			int result = CheckNewVersion(new Version(upInfo.Version), currentVersion);

			if(!allowDownload)
				return;

			preDownloadFile.Add(upInfo);

			string DisplayMsg = String.Format("{0} ({1})     {2}", upInfo.FileDescription, upInfo.Version, (!currentVersion.Equals(new Version(0,0,0,0))) ? "your version(" + currentVersion.ToString() + ")" : "");
			chkListBoxProduct.Items.Add(DisplayMsg, (upInfo.NeedUpdate && (result == 1)));
		}

		/// <summary>
		/// Reads key=value lines from CONFIG.INI in the working directory, with keys compared
		/// case-insensitively. A missing file, or a line without '=' (where index 1 does not
		/// exist), throws. The empty catch swallows it, and reading stops at that line with the
		/// values read so far kept.
		/// </summary>
		private void LoadCurrent()
		{
			string NextLine = "";

			try
			{
				FileStream f1 = new FileStream(@"CONFIG.INI", FileMode.Open);
				StreamReader r = new StreamReader(f1);

				NextLine = r.ReadLine();

				while(NextLine != null)
				{
					string[] StringDecomposition = NextLine.Split('=');
					if(StringDecomposition[0].Trim().ToUpper() == "NETAGENTVERSION")
					{
						_NetAgentVersion = (StringDecomposition[1].Trim() != null) ? StringDecomposition[1].Trim() : "1.0.0.0";
					}
					else if(StringDecomposition[0].Trim().ToUpper() == "NETCONFIGVERSION")
					{
						_NetConfigVersion = (StringDecomposition[1].Trim() != null)? StringDecomposition[1].Trim() : "1.0.0.0";
					}
					else if(StringDecomposition[0].Trim().ToUpper() == "NETAGENTLASTUPDATE")
					{
						_NetAgentLastMod = (StringDecomposition[1].Trim() != null)? StrToDateTime(StringDecomposition[1].Trim()) : new DateTime();
					}
					
					NextLine = r.ReadLine();
				}

				r.Close();
				f1.Close();
			}
			catch{}
		}

		/// <summary>
		/// Copies each checked entry from preDownloadFile, found at the same index, gives it a
		/// fresh temp file and marks it for download. Its release note is added to ReleaseNote.
		/// </summary>
		private void cmdInstall_Click(object sender, System.EventArgs e)
		{
			listDownloadFile.Clear();
			
			for(int i = 0; i < chkListBoxProduct.CheckedIndices.Count; i++)
			{
				DownloadFileInfo Dln = (DownloadFileInfo)preDownloadFile[chkListBoxProduct.CheckedIndices[i]];
				Dln.NeedUpdate = true;
				Dln.DownloadTemporaryFile = Path.GetTempFileName();
				listDownloadFile.Add(Dln);
				
				//release note
				ReleaseNote = ReleaseNote + Dln.FileDescription + "(" + Dln.Version + "):" + Environment.NewLine + Dln.ReleaseNote + Environment.NewLine + Environment.NewLine;
				if(firstPath.Length == 0)
				{
					firstPath = Dln.LocalFilename;
				}
			}

			if(listDownloadFile.Count == 0)
			{
				MessageBox.Show(this, "No product selected or no update.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
				DoInstall();
		}

		/// <summary>
		/// Runs on the UI thread, clears Cancel and starts the first download.
		/// </summary>
		private void DoInstall()
		{
			progressBar1.Style = ProgressBarStyle.Continuous;
			cmdInstall.Enabled = false;

			Cancel = false;
			cmdCancel.Enabled = true;

			this.Invoke(new BarUpdateDisplay(BarInvokerDisplay), new object[] {"Preparing to download ... "});
			DoUpdate();
		}

		/// <summary>
		/// Returns a fresh DownloadFileInfo when the index is past the end of the list.
		/// </summary>
		private DownloadFileInfo DownloadInfo(int IndexDownload)
		{
			DownloadFileInfo dw = new DownloadFileInfo();
			if(IndexDownload < listDownloadFile.Count)
			{
				dw = (DownloadFileInfo)listDownloadFile[IndexDownload];
			}
			return dw;
		}

		private DownloadFileInfo getDownloadFileInfo()
		{
			// The post-increment returns the current entry and then advances the index, which is
			// why ContinueInstall compares the index with Count.
			return DownloadInfo(this.IndexDownload++);
		}

		/// <summary>
		/// Copies the next entry into the shared current-download fields that AsynDownload and
		/// PostUpdate read. It probes the size with an FTP SIZE command or an HTTP request. If the
		/// server reports no length, ContentLength is -1, and -1/1024 gives a Maximum of 0, so the
		/// bar stays at 0. If the probe fails, an error is shown and the chain stops.
		/// </summary>
		private void DoUpdate()
		{
			DownloadFileInfo Dln = getDownloadFileInfo();

			_iTotalBytes = 0;
			this.Invoke(new BarUpdateDisplay(BarInvokerDisplay), new object[] {""});

				if(Dln.NeedUpdate)
				{
					this.Invoke(new BarUpdateDisplay(BarInvokerDisplay), new object[] {"Downloading " + Dln.FileDescription});
					if (Dln.DownloadURL == null || Dln.DownloadURL.Length == 0)
					{
						cmdInstall.Enabled = false;
						return;
					}

					_DownloadProtocol = Dln.BaseProtocol;
					_sDownloadUrl	= Dln.DownloadURL;
					_FileDownload = Dln.Filename;
					_updateProcess = Dln.UpdateProcess;
					_sInstallPath = Dln.LocalFilename;
					_ProgDescription = Dln.FileDescription;
					_fileVersion = new Version(Dln.Version);

					try
					{
						if(_DownloadProtocol == DownloadProtocol.Ftp)
						{
							_FtpUser = Dln.Username;
							_FtpPass = Dln.Password;
						
							WebRequest sizeRequest = WebRequest.Create(_sDownloadUrl);
							if (GlobalsParameter.ProxyEnable)
							{
								sizeRequest.Proxy = GetProxy();
							}
							sizeRequest.Credentials = new System.Net.NetworkCredential(_FtpUser, _FtpPass);
							sizeRequest.Method = "SIZE";

							WebResponse sizeResponse = sizeRequest.GetResponse();
							_iContentLength = sizeResponse.ContentLength;
							sizeResponse.Close();
						}
						else
						{
							HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_sDownloadUrl);
							if (GlobalsParameter.ProxyEnable)
							{
								request.Proxy = GetProxy();
							}

							HttpWebResponse response = (HttpWebResponse)request.GetResponse();
							_iContentLength = response.ContentLength;
							response.Close();
						}
					}										
					catch(Exception ex)
					{
						MessageBox.Show(this, ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.Invoke(new BarUpdateDisplay(BarInvokerDisplay), new object[] {""});			
						this.Invoke(new BarUpdateDownload(UpdateDownloadText),new object[] {""});
						
						cmdCancel.Visible = false;
						cmdCancel.Enabled = false;
						return;
					}
				
					this.Invoke(new BarUpdateProgressBarMax(UpdateProgressBarMax), new object[] {(int)(_iContentLength/1024)});
					this.Invoke(new BarInvokerProgressBar(UpdateProgressBar), new object[] {0, _iContentLength});

					_sUpdateFile = Dln.DownloadTemporaryFile;
					_localFilename = Dln.LocalFilename;

					Download(_sDownloadUrl, _sUpdateFile);
				}
		}

		private string TotalSize(int size)
		{
			return TotalSize((long)size);
		}

		/// <summary>
		/// Uses binary units. For example, 1536 gives "1.50 KB" and 512 gives "512.00 B".
		/// </summary>
		private string TotalSize(long size)
		{
			string disp = "";

			if (size >= 1099511627776 )
			{
				disp = string.Format("{0:0.00}",size/1099511627776.0) + " TB";
			}
			else if (size >= 1073741824)
			{
				disp = string.Format("{0:0.00}",size/1073741824.0) + " GB";
			}
			else if (size >= 1048576)
			{
				disp = string.Format("{0:0.00}",size/1048576.0) + " MB";
			}
			else if (size >= 1024 )
			{
				disp = string.Format("{0:0.00}",size/1024.0) + " KB";
			}
			else
			{
				disp = string.Format("{0:0.00}",size) + " B";
			}

			return disp;
		}

		/// <summary>
		/// Unless the self-update was accepted, closing the form runs ThankYou, which deletes the
		/// run installers and exits the application.
		/// </summary>
		private void frmLiveUpdate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (!UpdateQuabeTo)
				ThankYou();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// The read loop checks this flag on its next chunk. Close then raises FormClosing.
			this.Cancel = true;
			cmdInstall.Enabled = true;
			lblDisplay.Text = "";
			lblDownloaded.Text = "";
			this.Close();
		}

		private void mnuConnection_Click(object sender, System.EventArgs e)
		{
			frmConnection fConnect = new frmConnection();
			fConnect.StartPosition = FormStartPosition.CenterParent;
			fConnect.ShowDialog(this);
			fConnect.Close();
		}

		/// <summary>
		/// The manifest is fetched on a separate thread so the window appears and stays responsive
		/// while it downloads.
		/// </summary>
		private void frmLiveUpdate_Shown(object sender, System.EventArgs e)
		{
			try
			{
				System.Threading.Thread myThread = new System.Threading.Thread(new System.Threading.ThreadStart(Initial_config));
				myThread.Start();
			}
			catch
			{
			}
			
		}

		#region invoke

		/// <summary>
		/// The methods in this region are the targets of Invoke calls and run on the UI thread.
		/// </summary>
		private void BarInvokeWait()
		{
			progressBar1.Style = ProgressBarStyle.Marquee;
		}

		private void BarInvokeContinue(int progress)
		{
			progressBar1.Style = ProgressBarStyle.Continuous;
			progressBar1.Value = progress;
		}

		private void CancelInvokeEnable(bool enable)
		{
			cmdCancel.Visible = enable;
			cmdCancel.Enabled = enable;
		}

		private void UpdateInvokeEnable(bool enable)
		{
			cmdInstall.Visible = enable;
			cmdInstall.Enabled = enable;
		}

		private void BarInvokerShowInformation(string message)
		{
			MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void BarInvokerShowError(string message)
		{
			MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		#endregion
    }

}
