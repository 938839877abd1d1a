/*
 * Proxy settings dialog. On Load it fills its controls from GlobalsParameter. OK writes them to a
 * current-user registry key, has frmLiveUpdate read them back, and closes the dialog with OK.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ValroNix.NetAgent.LiveUpdate
{
	public partial class frmConnection : System.Windows.Forms.Form
	{
		public frmConnection()
		{
			InitializeComponent();
		}

		private void frmConnection_Load(object sender, System.EventArgs e)
		{
			chkEnable.Checked = GlobalsParameter.ProxyEnable;
			txtProxyServer.Text = GlobalsParameter.ProxyServer;
			// NumericUpDown accepts 0 to 65535 here, so a saved port outside that range makes this
			// assignment throw.
			numPort.Value = GlobalsParameter.ProxyPort;
			txtUsername.Text = GlobalsParameter.ProxyUsername;
			txtPassword.Text = GlobalsParameter.ProxyPassword;
			rdoManual.Checked = (GlobalsParameter.AuthenType == ProxyAuthenType.Manual);
			// Only Manual checks rdoManual, so both Default and Auto show as automatic.
			rdoAuto.Checked = !rdoManual.Checked;
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// HKCU\Software\JALNOREN\QuabeTo, read back by frmLiveUpdate.ReadProxyConfig

			RegistryKey regKey = Registry.CurrentUser.CreateSubKey("Software\\JALNOREN\\QuabeTo");
			regKey.SetValue("Enable", chkEnable.Checked ? 1 : 0, RegistryValueKind.DWord);
			regKey.SetValue("ProxyServer", txtProxyServer.Text, RegistryValueKind.String);
			regKey.SetValue("Port", (int)numPort.Value, RegistryValueKind.DWord);
			regKey.SetValue("Username", txtUsername.Text, RegistryValueKind.String);
			regKey.SetValue("Password", txtPassword.Text, RegistryValueKind.String);
			// Manual is stored as 1 and automatic as 2, so the dialog never writes 0.
			regKey.SetValue("ProxyType", rdoManual.Checked ? 1 : 2, RegistryValueKind.DWord);
			regKey.Close();

			// Runs after all the values are written, so the read sees the new settings.
			frmLiveUpdate.ReadProxyConfig();
			// Setting DialogResult closes the modal dialog.
			this.DialogResult = DialogResult.OK;
		}
	}
}
