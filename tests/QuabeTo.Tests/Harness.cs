/*
 * Test helpers for the update window. UpdateServer starts a Python HTTP and FTP server on two free
 * loopback ports over a temp folder of its own, writes updater.xml entries and the files they
 * serve, and sets itself as the process's default web proxy. App runs frmLiveUpdate on its own STA
 * thread and drives it through Invoke and BeginInvoke. Its polling helpers find forms and message
 * boxes among Application.OpenForms. Parallel runs are off because tests share the default proxy,
 * the current directory and registry keys.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValroNix.NetAgent.LiveUpdate.Tests
{
	// The update server stand-in, stubs/update_server.py, on free ports with a temp folder of the test's own,
	// made the test process's system proxy.
	public sealed class UpdateServer : IDisposable
	{
		public const string User = "tester";
		public const string Password = "secret";
		/// <summary>
		/// The GUID in "N" form gives each instance a Root of its own, with no hyphens in the path.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "quabeto-" + Guid.NewGuid().ToString("N"));
		public readonly string Local;
		/// <summary>
		/// Each port is one the operating system reported free when asked.
		/// </summary>
		public readonly int HttpPort = FreePort();
		public readonly int FtpPort = FreePort();
		private readonly Process server;
		private readonly StringBuilder entries = new StringBuilder();

		public UpdateServer()
		{
			Local = Directory.CreateDirectory(Path.Combine(Root, "local")).FullName;
			// Served("") is Root/netagent/updater, which matches the /netagent/updater/ path of
			// the entry URLs.
			Directory.CreateDirectory(Served(""));
			// The script path climbs five levels from the test output folder.
			string script = Path.Combine(TestFolder, "..", "..", "..", "..", "..", "stubs", "update_server.py");
			ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", string.Format("{0} {1} --http-port {2} --ftp-port {3} --user {4} --password {5}", script, Root, HttpPort, FtpPort, User, Password));
			start.UseShellExecute = false;
			start.RedirectStandardError = true;
			server = Process.Start(start);
			// Stderr is redirected and read asynchronously, so the server can't stall on a full
			// pipe.
			server.BeginErrorReadLine();
			// Polls up to 100 times at 100 ms, about 10 s, until the FTP port accepts a
			// connection.
			for (int i = 0; i < 100 && !Listening(FtpPort); i++)
			{
				Thread.Sleep(100);
			}
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", HttpPort) { BypassProxyOnLocal = true };
		}

		public static string TestFolder
		{
			get { return AppDomain.CurrentDomain.BaseDirectory; }
		}

		public string Served(string filename)
		{
			return Path.Combine(Root, "netagent", "updater", filename);
		}

		// A local product file with the given content, returned as its full path.
		public string LocalFile(string name, byte[] content)
		{
			string path = Path.Combine(Local, name);
			File.WriteAllBytes(path, content);
			return path;
		}

		// One entry of updater.xml, with the file it serves.
		public void Add(string description, string version, string localfilename, byte[] content = null, string protocol = "HTTP", string process = "COPY", string filename = null, string datemod = "25691218093015250", string baseurl = null)
		{
			filename = filename ?? description + ".bin";
			if (content != null)
			{
				File.WriteAllBytes(Served(filename), content);
			}
			baseurl = baseurl ?? ((protocol == "FTP") ? "ftp://localhost:" + FtpPort + "/netagent/updater/" : "http://updates.example/netagent/updater/");
			// {7} appears twice: the description itself, and "<description> notes" as the release
			// note.
			entries.AppendFormat("<file><baseprotocol>{0}</baseprotocol><baseurl>{1}</baseurl><user>{2}</user><pass>{3}</pass><filename>{4}</filename><version>{5}</version><datemod>{6}</datemod><filedescription>{7}</filedescription><releasenote>{7} notes</releasenote><localfilename>{8}</localfilename><process>{9}</process></file>",
				protocol, baseurl, User, Password, filename, version, datemod, description, localfilename, process);
			File.WriteAllText(Served("updater.xml"), "<?xml version=\"1.0\"?><updater>" + entries + "</updater>");
		}

		public static int FreePort()
		{
			// Binding port 0 lets the system choose the port. The listener is stopped before
			// returning so the caller can bind it.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static bool Listening(int port)
		{
			try
			{
				// The connection succeeds only once something accepts on the port.
				new TcpClient("127.0.0.1", port).Close();
				return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			// Waits for the server to exit before deleting Root, so its files are no longer in
			// use.
			server.Kill();
			server.WaitForExit();
			Directory.Delete(Root, true);
		}
	}

	// frmLiveUpdate as Program starts it, on an STA thread of its own, driven through its named controls.
	public sealed class App
	{
		public const string ThankYou = "Thank you for use QuabeTo Updates!.";
		public frmLiveUpdate Form;
		private readonly Thread thread;

		public App(params string[] args)
		{
			// Application.Run blocks this thread until the form closes.
			thread = new Thread(() =>
			{
				Form = new frmLiveUpdate(args);
				Application.Run(Form);
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// The constructor returns only once the form has a handle, so Invoke and BeginInvoke
			// work on it from then on.
			Until(() => Form != null && Form.IsHandleCreated);
		}

		public T Get<T>(Func<T> read)
		{
			// Invoke runs the read on the UI thread and blocks until it returns its result.
			return (T)Form.Invoke(read);
		}

		public T Control<T>(string name) where T : Control
		{
			// Looks only at the form's top-level controls, by Name.
			return (T)Form.Controls[name];
		}

		public string[] Items
		{
			get { return Get(() => Control<CheckedListBox>("chkListBoxProduct").Items.Cast<object>().Select(item => item.ToString()).ToArray()); }
		}

		// Waits until the config file is read and Update is enabled.
		public App Ready()
		{
			Until(() => Get(() => Control<Button>("cmdInstall").Enabled));
			return this;
		}

		public void Click(string name)
		{
			// BeginInvoke doesn't wait, because a click that opens a modal message box would block
			// Invoke until the box closes.
			Form.BeginInvoke((Action)(() => ((Button)Form.Controls[name]).PerformClick()));
		}

		public bool Ended()
		{
			// True if the UI thread ends within 30 s, that is, once the form has closed.
			return thread.Join(30000);
		}

		// Polls the condition; the forms change under it (Application.OpenForms, handles), so it may throw before it holds.
		public static void Until(Func<bool> condition)
		{
			// Up to 300 tries at 100 ms, about 30 s, before the assertion fails. Only
			// InvalidOperationException is swallowed.
			for (int i = 0; ; i++)
			{
				try
				{
					if (condition())
					{
						return;
					}
				}
				catch (InvalidOperationException)
				{
				}
				Assert.True(i < 300, "timed out");
				Thread.Sleep(100);
			}
		}

		public static T Open<T>() where T : Form
		{
			T form = null;
			Until(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault()) != null && form.Visible);
			return form;
		}

		// Waits for a message box, presses its button and returns the box's text.
		public static string Answer(string button)
		{
			Form box = null;
			// The box is found by its runtime class name, and its text is read from the private
			// field msgbox_text by reflection.
			Until(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm" && form.Visible)) != null);
			string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
			// Matches the button text with mnemonics removed, so "&Yes" matches "Yes".
			Button answer = box.Controls.OfType<Button>().First(control => control.Text.Replace("&", "") == button);
			box.BeginInvoke((Action)answer.PerformClick);
			// Waits until the box is gone, so the next Answer can't find the same box.
			Until(() => !Application.OpenForms.Cast<Form>().Contains(box));
			return text;
		}
	}
}
