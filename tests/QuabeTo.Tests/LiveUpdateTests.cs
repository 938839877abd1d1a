/*
 * End-to-end tests of the update window. Each test gets a new UpdateServer, disposed afterwards,
 * and fills updater.xml with entries over local product files. The window runs through App. The
 * tests check the listed items, message boxes, replaced files, registry keys and the release note.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ValroNix.NetAgent.LiveUpdate.Tests
{
	public class LiveUpdateTests : IDisposable
	{
		private static readonly byte[] QuabeToFile = File.ReadAllBytes(typeof(frmLiveUpdate).Assembly.Location);
		private readonly UpdateServer server = new UpdateServer();

		public void Dispose()
		{
			server.Dispose();
		}

		private static byte[] Content(int length)
		{
			// Byte i is i*7 cut to a byte, for example index 40 gives 280, which becomes 24. A
			// wrong or shifted download therefore differs from the expected bytes.
			return Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();
		}

		[Fact]
		public void StartListsProductsWithAVersionAndChecksNewerOnes()
		{
			// Newer has a higher version than the local copy.
			server.Add("Newer", "1.1.0.0", server.LocalFile("newer.exe", QuabeToFile));
			// Same has an equal version.
			server.Add("Same", "1.0.0.0", server.LocalFile("same.exe", QuabeToFile), datemod: "20261218093015250");
			// Installer has an empty localfilename.
			server.Add("Installer", "2.0.0.0", "");
			// Missing points at a file that doesn't exist.
			server.Add("Missing", "2.0.0.0", Path.Combine(server.Local, "missing.exe"));
			// Unversioned is a text file with no version. The expected list holds neither Missing
			// nor Unversioned.
			server.Add("Unversioned", "2.0.0.0", server.LocalFile("notes.txt", Content(10)));

			App app = new App().Ready();

			Assert.Equal("QuabeTo " + typeof(frmLiveUpdate).Assembly.GetName().Version, app.Get(() => app.Form.Text));
			// Installer has no local version, so nothing follows its spaces.
			Assert.Equal(new[] { "Newer (1.1.0.0)     your version(1.0.0.0)", "Same (1.0.0.0)     your version(1.0.0.0)", "Installer (2.0.0.0)     " }, app.Items);
			// Only index 0, Newer, is expected to be checked.
			Assert.Equal(new[] { 0 }, app.Get(() => app.Control<CheckedListBox>("chkListBoxProduct").CheckedIndices.Cast<int>().ToArray()));
			// datemod in the Buddhist year (2569) and in the Gregorian one read as the same date
			ArrayList products = (ArrayList)typeof(frmLiveUpdate).GetField("preDownloadFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Form);
			// Take(2) compares Newer and Same, the two entries whose datemod values differ only in
			// the calendar year.
			Assert.All(products.Cast<DownloadFileInfo>().Take(2), product => Assert.Equal(new DateTime(2026, 12, 18, 9, 30, 15, 250), product.DateModify));

			// Closing the window is expected to show the thank-you box before the UI thread ends.
			app.Form.BeginInvoke((Action)app.Form.Close);
			Assert.Equal(App.ThankYou, App.Answer("OK"));
			Assert.True(app.Ended());
		}

		[Fact]
		public void UpdateReplacesCheckedProductsOverHttpAndFtpButNotAnOldNetAgent()
		{
			// 3000 bytes is 2.93 KB (3000/1024 = 2.93) and 5000 bytes is 4.88 KB, the progress
			// texts checked at the end.
			byte[] overHttp = Content(3000), overFtp = Content(5000), chunked = Content(20000);
			string first = server.LocalFile("first.exe", QuabeToFile), second = server.LocalFile("second.exe", QuabeToFile), third = server.LocalFile("third.exe", QuabeToFile), netAgent = server.LocalFile("NetAgent.exe", QuabeToFile);
			server.Add("First", "1.1.0.0", first, overHttp);
			server.Add("Second", "1.1.0.0", second, overFtp, "FTP", "MOVE");
			// a server that sends no length, for the size request (which closes its response unread) and the download
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + UpdateServer.FreePort() + "/");
			listener.Start();
			new Thread(() =>
			{
				// Serves exactly two requests. Errors are swallowed because the first response is
				// closed by the client before it is fully read.
				for (int i = 0; i < 2; i++)
				{
					HttpListenerResponse response = listener.GetContext().Response;
					response.SendChunked = true;
					try
					{
						response.OutputStream.Write(chunked, 0, chunked.Length);
						response.Close();
					}
					catch (Exception)
					{
					}
				}
			}) { IsBackground = true }.Start();
			server.Add("Chunked", "1.1.0.0", third, baseurl: listener.Prefixes.First());
			// This entry is expected to produce a warning and leave NetAgent.exe untouched.
			server.Add("NetAgent", "2.2.0.0", netAgent, overHttp);
			App app = new App().Ready();
			CheckedListBox list = app.Control<CheckedListBox>("chkListBoxProduct");
			List<string> progress = new List<string>();
			// Subscribes on the UI thread. The lambda returns 0 only because Get needs a result.
			app.Get(() => { Label label = app.Control<Label>("lblDownloaded"); label.TextChanged += delegate { progress.Add(label.Text); }; return 0; });

			// With nothing checked, Update is expected to show the no-selection box.
			app.Get(() => { for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, false); return 0; });
			app.Click("cmdInstall");
			Assert.Equal("No product selected or no update.", App.Answer("OK"));

			app.Get(() => { for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, true); return 0; });
			app.Click("cmdInstall");
			// Two boxes are expected in order, the warning and then the thank-you, before the
			// window ends.
			Assert.StartsWith("Found NetAgent version not support Live update", App.Answer("OK"));
			Assert.Equal(App.ThankYou, App.Answer("OK"));
			Assert.True(app.Ended());

			Assert.Equal(overHttp, File.ReadAllBytes(first));
			Assert.Equal(overFtp, File.ReadAllBytes(second));
			Assert.Equal(chunked, File.ReadAllBytes(third));
			listener.Close();
			Assert.Equal(QuabeToFile, File.ReadAllBytes(netAgent));
			Assert.Contains("2.93 KB of 2.93 KB", progress);
			Assert.Contains("4.88 KB of 4.88 KB", progress);
			// The note is in the local folder, named with today's date, for example
			// Release_note_20240131.txt for 31 January 2024.
			string note = File.ReadAllText(Path.Combine(server.Local, "Release_note_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"));
			Assert.Contains("First(1.1.0.0):" + Environment.NewLine + "First notes", note);
			Assert.Contains("Second(1.1.0.0):" + Environment.NewLine + "Second notes", note);
		}

		[Fact]
		public void ConnectionSavesTheProxyThatFetchesTheConfigAndTheProducts()
		{
			byte[] served = Content(2000);
			string product = server.LocalFile("product.exe", QuabeToFile);
			server.Add("Product", "1.1.0.0", product, served);
			// Points the default proxy at a port nothing listens on, so the first window can't
			// reach the server.
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", UpdateServer.FreePort());
			try
			{
				// no route to the server: an error box, nothing listed
				App app = new App();
				// Only checks that the error box has some text.
				Assert.NotEmpty(App.Answer("OK"));
				app.Ready();
				Assert.Empty(app.Items);

				// BeginInvoke, because the menu item opens a modal dialog.
				app.Form.BeginInvoke((Action)(() => app.Form.MainMenuStrip.Items["mnuConnection"].PerformClick()));
				frmConnection connection = App.Open<frmConnection>();
				// loaded once one of the two proxy types is checked
				App.Until(() => (bool)connection.Invoke((Func<bool>)(() => ((RadioButton)connection.Controls["rdoAuto"]).Checked || ((RadioButton)connection.Controls["rdoManual"]).Checked)));
				connection.Invoke((Action)(() =>
				{
					((CheckBox)connection.Controls["chkEnable"]).Checked = true;
					connection.Controls["txtProxyServer"].Text = "127.0.0.1";
					((NumericUpDown)connection.Controls["numPort"]).Value = server.HttpPort;
					((RadioButton)connection.Controls["rdoManual"]).Checked = true;
					connection.Controls["txtUsername"].Text = "proxyuser";
					connection.Controls["txtPassword"].Text = "proxypass";
					((Button)connection.Controls["cmdOK"]).PerformClick();
				}));
				App.Until(() => !connection.Visible);
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\JALNOREN\QuabeTo"))
				{
					// DWORD values read back as int, and ProxyType 1 means manual.
					Assert.Equal(new object[] { 1, "127.0.0.1", server.HttpPort, "proxyuser", "proxypass", 1 }, new[] { "Enable", "ProxyServer", "Port", "Username", "Password", "ProxyType" }.Select(name => key.GetValue(name)));
				}
				app.Form.BeginInvoke((Action)app.Form.Close);
				Assert.Equal(App.ThankYou, App.Answer("OK"));
				Assert.True(app.Ended());

				// The new window is expected to take the saved proxy over the unreachable default
				// and list Product.
				app = new App().Ready();
				Assert.Equal(new[] { "Product (1.1.0.0)     your version(1.0.0.0)" }, app.Items);
				app.Click("cmdInstall");
				Assert.Equal(App.ThankYou, App.Answer("OK"));
				Assert.True(app.Ended());
				Assert.Equal(served, File.ReadAllBytes(product));

				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\JALNOREN\QuabeTo"))
				{
					// An empty server with port 0 is expected to give the proxy error box on
					// start.
					key.SetValue("ProxyServer", "");
					key.SetValue("Port", 0);
				}
				app = new App();
				Assert.Equal("Proxy Server is null or Proxy Port equal Zero.", App.Answer("OK"));
				app.Ready().Form.BeginInvoke((Action)app.Form.Close);
				Assert.Equal(App.ThankYou, App.Answer("OK"));
				Assert.True(app.Ended());
			}
			finally
			{
				// false means no exception if the key is already gone.
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\JALNOREN\QuabeTo", false);
			}
		}

		[Fact]
		public void CancelDuringADownloadStopsItAndEnds()
		{
			string product = server.LocalFile("big.exe", QuabeToFile);
			// 64 << 20 is 67,108,864 bytes, 64 MiB, so the download is still running when Cancel
			// is clicked.
			server.Add("Big", "1.1.0.0", product, new byte[64 << 20]);
			App app = new App().Ready();

			app.Click("cmdInstall");
			// Cancel is expected to show only while downloading.
			App.Until(() => app.Get(() => app.Control<Button>("cmdCancel").Visible));
			app.Click("cmdCancel");

			Assert.Equal(App.ThankYou, App.Answer("OK"));
			Assert.True(app.Ended());
			// The cancelled download must leave the local file as it was.
			Assert.Equal(QuabeToFile, File.ReadAllBytes(product));
		}

		[Fact]
		public void NewerQuabeToOnTheServerIsHandedToNetDownload()
		{
			byte[] newer = Content(4000);
			server.Add("QuabeTo", "9.0.0.0", "QuabeTo.exe", newer, filename: "QuabeTo.exe");
			File.Copy(Path.Combine(UpdateServer.TestFolder, "NetDownload.exe"), server.Served("NetDownload.exe"));
			string previous = Environment.CurrentDirectory;
			// The registry's CurrentDirectory is expected to equal this folder.
			Environment.CurrentDirectory = server.Local;
			// Child processes inherit the environment but not WebRequest.DefaultWebProxy, so the
			// server is given to them as http_proxy.
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.HttpPort);
			try
			{
				App app = new App();
				Assert.Equal("New version of QuabeTo on server (9.0.0.0)" + Environment.NewLine + "Do you want to update now?.", App.Answer("Yes"));
				string replaced = Path.Combine(server.Local, "QuabeTo.exe");
				// Polls until the local copy holds the newer bytes.
				App.Until(() => File.Exists(replaced) && File.ReadAllBytes(replaced).SequenceEqual(newer));
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\JALNOREN\NetDownload"))
				{
					Assert.Equal(new[] { "Http", "http://updates.example/netagent/updater/QuabeTo.exe", "QuabeTo.exe", "Copy", "9.0.0.0", UpdateServer.User, server.Local },
						new[] { "BaseProtocol", "DownloadURL", "LocalFilename", "UpdateProcess", "Version", "Username", "CurrentDirectory" }.Select(name => key.GetValue(name)));
				}
				app.Form.BeginInvoke((Action)app.Form.Close);
				Assert.True(app.Ended());

				app = new App();
				// Answering No is expected to remove the NetDownload key and go on to the normal
				// product list.
				App.Answer("No");
				App.Until(() => Registry.CurrentUser.OpenSubKey(@"Software\JALNOREN\NetDownload") == null);
				app.Ready().Form.BeginInvoke((Action)app.Form.Close);
				Assert.Equal(App.ThankYou, App.Answer("OK"));
				Assert.True(app.Ended());
			}
			finally
			{
				Environment.CurrentDirectory = previous;
				Environment.SetEnvironmentVariable("http_proxy", null);
			}
		}

		[Fact]
		public void FinishedShowsTheThankYouAndEndsCleanly()
		{
			// FINISHED is expected to show the thank-you box at once and end.
			App app = new App("FINISHED");
			Assert.Equal(App.ThankYou, App.Answer("OK"));
			Assert.True(app.Ended());

			// as the user starts it, where an unhandled exception on any thread ends the process with 1
			Process quabeTo = Process.Start(new ProcessStartInfo(Path.Combine(UpdateServer.TestFolder, "QuabeTo.exe"), "FINISHED") { UseShellExecute = false });
			// Waits up to 60 × 500 ms, 30 s, pressing Return through xdotool each round to dismiss
			// the box.
			for (int i = 0; i < 60 && !quabeTo.WaitForExit(500); i++)
			{
				Process.Start("xdotool", "key Return").WaitForExit();
			}
			Assert.Equal(0, quabeTo.ExitCode);
		}
	}
}
