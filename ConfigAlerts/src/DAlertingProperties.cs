using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;
using NSGeneralSettings.NSAlertingOptions;
using NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers;

namespace ConfigAlerts
{
	/// <summary>
	/// Alerting Options: the SMTP servers (NSEmail.NSServers, tried in order by the Alerter; the
	/// password stored with Encrypter.Encrypt), the e-mail, network and SMS message templates, and
	/// the SNMP alert destination (NSSnmpAlerts.NSDestination). Opened by AlertsPage.
	/// </summary>
	public class DAlertingProperties : PropertyPageBase
	{
		/// <summary>One SMTP server as edited here; written back to the settings on save.</summary>
		private class ServerRow
		{
			/// <summary>
			/// Empty defaults keep the Length checks in validation from meeting null on added rows.
			/// </summary>
			public string Name = "", SenderEmail = "", SenderDisplayName = "", Username = "", Password = "";
			public int Port = 25;
			public bool LogonRequired;
			/// <summary>
			/// The list box shows each row by its server name.
			/// </summary>
			public override string ToString() { return Name; }
		}

		private bool selectSnmpTab;
		/// <summary>
		/// Set while controls are filled in code, so their change events neither mark the page
		/// dirty nor write into current.
		/// </summary>
		private bool loading;
		private ServerRow current;
		private TabPage tabEmail, tabMessages, tabSnmp;
		private ListBox lbServers;
		private Button btnAddServer, btnRemoveServer;
		private TextBox edServer, edPort, edSenderEmail, edSenderName, edUsername, edPassword;
		private CheckBox chkLogon, chkInternalServer, chkUnicode;
		private TextBox edEmailSubject, edEmailMessage, edNetMessage, edSmsMessage;
		private CheckBox chkHtml;
		private TextBox edSnmpIP, edUdpPort, edTcpPort;
		private CheckBox chkSendUdp, chkSendTcp;
		private ComboBox cbSnmpVersion;

		public DAlertingProperties()
		{
			InitializeComponent();
		}

		/// <summary>Opens the dialog on the SNMP tab.</summary>
		public bool SelectSnmpTab
		{
			get { return selectSnmpTab; }
			set { selectSnmpTab = value; }
		}

		private void DAlertingProperties_Load(object sender, EventArgs e)
		{
			loading = true;
			lbServers.Items.Clear();
			foreach (string key in O_Servers._DObj.Objs.Keys)
			{
				C_Server s = new C_Server(key);
				ServerRow row = new ServerRow();
				row.Name = s.Name;
				row.Port = s.Port;
				row.SenderEmail = s.SenderEmail;
				row.SenderDisplayName = s.SenderDisplayName;
				row.LogonRequired = s.LogonRequired;
				row.Username = s.Username;
				// Passwords stay decrypted while editing and are encrypted again in SaveData.
				row.Password = EncryptionModule.Encrypter.Decrypt(s.Password);
				lbServers.Items.Add(row);
			}
			chkInternalServer.Checked = NSGeneralSettings.NSAlertingOptions.NSEmail.O_Email.UseInternalServer;
			chkUnicode.Checked = O_AlertingOptions.SendUnicodeEmail;
			edEmailSubject.Text = NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.Subject;
			edEmailMessage.Text = NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.Message;
			chkHtml.Checked = NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.HTMLFormat;
			edNetMessage.Text = NSGeneralSettings.NSAlertingOptions.NSNetwork.NSWindows.O_Windows.Message;
			edSmsMessage.Text = NSGeneralSettings.NSAlertingOptions.NSSMS.NSWindows.O_Windows.Message;
			edSnmpIP.Text = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.IP;
			edUdpPort.Text = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.UDPPort.ToString();
			edTcpPort.Text = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.TCPPort.ToString();
			chkSendUdp.Checked = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.SendUDP;
			chkSendTcp.Checked = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.SendTCP;
			// Stored versions 1 to 3 map to indexes 0 to 2, clamped: 2 selects "2c", 0 selects
			// "1", 7 selects "3".
			cbSnmpVersion.SelectedIndex = Math.Max(0, Math.Min(2, NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.SNMPVersion - 1));
			current = null;
			// loading is still set, so this selection does not run ShowServer; the explicit call
			// below does, also when the list is empty.
			if (lbServers.Items.Count > 0)
				lbServers.SelectedIndex = 0;
			ShowServer();
			if (selectSnmpTab)
				tabProperties.SelectedTab = tabSnmp;
			loading = false;
			// Cleared last, after every change event raised while loading has fired.
			IsDirty = false;
		}

		private void ShowServer()
		{
			loading = true;
			current = lbServers.SelectedItem as ServerRow;
			// With no server selected the fields show blank defaults and stay disabled.
			ServerRow r = current ?? new ServerRow();
			edServer.Text = r.Name;
			edPort.Text = r.Port.ToString();
			edSenderEmail.Text = r.SenderEmail;
			edSenderName.Text = r.SenderDisplayName;
			chkLogon.Checked = r.LogonRequired;
			edUsername.Text = r.Username;
			edPassword.Text = r.Password;
			edServer.Enabled = edPort.Enabled = edSenderEmail.Enabled = edSenderName.Enabled = chkLogon.Enabled = current != null && !IsReadOnly;
			edUsername.Enabled = edPassword.Enabled = current != null && !IsReadOnly && r.LogonRequired;
			btnAddServer.Enabled = !IsReadOnly;
			btnRemoveServer.Enabled = current != null && !IsReadOnly;
			loading = false;
		}

		private void OnServerFieldChanged(object sender, EventArgs e)
		{
			if (loading || current == null)
				return;
			int port;
			current.Name = edServer.Text.Trim();
			// A port that is not a number is kept as 0, which validation rejects.
			current.Port = int.TryParse(edPort.Text, out port) ? port : 0;
			current.SenderEmail = edSenderEmail.Text.Trim();
			current.SenderDisplayName = edSenderName.Text;
			current.LogonRequired = chkLogon.Checked;
			current.Username = edUsername.Text;
			current.Password = edPassword.Text;
			edUsername.Enabled = edPassword.Enabled = !IsReadOnly && chkLogon.Checked;
			// Reassigning the row makes the list redraw the edited name; the selection handler
			// sees current still selected and skips ShowServer.
			lbServers.Items[lbServers.SelectedIndex] = current;
			IsDirty = true;
		}

		private void OnChange(object sender, EventArgs e)
		{
			if (!loading)
				IsDirty = true;
		}

		private void lbServers_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skips reloads while ShowServer itself is setting the controls, and reselection of
			// the row already shown.
			if (!loading && lbServers.SelectedItem != current)
				ShowServer();
		}

		private void btnAddServer_Click(object sender, EventArgs e)
		{
			ServerRow row = new ServerRow();
			row.Name = "127.0.0.1";
			lbServers.Items.Add(row);
			lbServers.SelectedItem = row;
			IsDirty = true;
			edServer.Focus();
		}

		private void btnRemoveServer_Click(object sender, EventArgs e)
		{
			if (current == null)
				return;
			lbServers.Items.Remove(current);
			// The first remaining server is selected; ShowServer below also blanks and disables
			// the fields when none is left.
			if (lbServers.Items.Count > 0)
				lbServers.SelectedIndex = 0;
			ShowServer();
			IsDirty = true;
		}

		private bool DAlertingProperties_ValidateData()
		{
			List<string> names = new List<string>();
			foreach (ServerRow r in lbServers.Items)
			{
				// Names are compared lower-cased, so "Mail" and "mail" clash; an empty name fails
				// too.
				if (r.Name.Length == 0 || names.Contains(r.Name.ToLower()))
				{
					MsgBox.Show("Each mail server needs a name of its own.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// A port must be 1 to 65535.
				if (r.Port <= 0 || r.Port > 65535)
				{
					MsgBox.Show("The port of mail server " + r.Name + " is not valid.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				if (r.SenderEmail.Length == 0)
				{
					MsgBox.Show("Mail server " + r.Name + " needs a sender e-mail address.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				names.Add(r.Name.ToLower());
			}
			int udp, tcp;
			// Checked even when sending is off, since SaveData reads both ports with int.Parse.
			if (!int.TryParse(edUdpPort.Text, out udp) || !int.TryParse(edTcpPort.Text, out tcp) || udp <= 0 || tcp <= 0 || udp > 65535 || tcp > 65535)
			{
				MsgBox.Show("The SNMP ports are not valid.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tabProperties.SelectedTab = tabSnmp;
				return false;
			}
			return true;
		}

		private void DAlertingProperties_SaveData(bool isNew, PropertyPageBase sender)
		{
			// The servers are written anew, in the list's order (the Alerter tries them in turn).
			O_Servers._DObj.Objs.Clear();
			foreach (ServerRow r in lbServers.Items)
			{
				C_Server s = new C_Server(r.Name);
				s.Port = r.Port;
				s.SenderEmail = r.SenderEmail;
				s.SenderDisplayName = r.SenderDisplayName;
				s.LogonRequired = r.LogonRequired;
				s.Username = r.Username;
				s.Password = EncryptionModule.Encrypter.Encrypt(r.Password);
			}
			selmcrmi.ConfigMgr.FlushSettings();
			NSGeneralSettings.NSAlertingOptions.NSEmail.O_Email.UseInternalServer = chkInternalServer.Checked;
			O_AlertingOptions.SendUnicodeEmail = chkUnicode.Checked;
			NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.Subject = edEmailSubject.Text;
			NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.Message = edEmailMessage.Text;
			NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.HTMLFormat = chkHtml.Checked;
			NSGeneralSettings.NSAlertingOptions.NSNetwork.NSWindows.O_Windows.Message = edNetMessage.Text;
			NSGeneralSettings.NSAlertingOptions.NSSMS.NSWindows.O_Windows.Message = edSmsMessage.Text;
			NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.IP = edSnmpIP.Text.Trim();
			NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.UDPPort = int.Parse(edUdpPort.Text);
			NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.TCPPort = int.Parse(edTcpPort.Text);
			NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.SendUDP = chkSendUdp.Checked;
			NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.SendTCP = chkSendTcp.Checked;
			// Inverse of the load mapping: index 1 is stored as version 2.
			NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.SNMPVersion = cbSnmpVersion.SelectedIndex + 1;
			EventsManagerAudit.AuditOperation.LogInfo("Alerting : options changed", lbServers.Items.Count + " mail server(s)");
		}

		private static T Row<T>(TabPage page, string label, T control, int y, int width) where T : Control
		{
			if (label != null)
			{
				Label l = new Label();
				l.Text = label;
				l.Location = new Point(10, y + 3);
				l.Size = new Size(130, 16);
				page.Controls.Add(l);
			}
			// Labelled controls start at x 145 beside their label, unlabelled ones at x 10.
			control.Location = new Point(label != null ? 145 : 10, y);
			// Check boxes are forced to 20 pixels high; other controls keep their own height.
			control.Size = new Size(width, control is CheckBox ? 20 : control.Height);
			page.Controls.Add(control);
			return control;
		}

		private TextBox AddText(TabPage page, string label, int y, int width, EventHandler changed)
		{
			TextBox t = Row(page, label, new TextBox(), y, width);
			t.TextChanged += changed;
			return t;
		}

		private CheckBox AddCheck(TabPage page, string text, int y, EventHandler changed)
		{
			CheckBox c = Row(page, null, new CheckBox(), y, 340);
			c.Text = text;
			c.CheckedChanged += changed;
			return c;
		}

		private void InitializeComponent()
		{
			this.tabEmail = new TabPage("E-mail");
			this.tabMessages = new TabPage("Messages");
			this.tabSnmp = new TabPage("SNMP");
			this.tabProperties.SuspendLayout();
			this.SuspendLayout();
			this.tabProperties.Controls.Add(this.tabEmail);
			this.tabProperties.Controls.Add(this.tabMessages);
			this.tabProperties.Controls.Add(this.tabSnmp);

			EventHandler server = new EventHandler(this.OnServerFieldChanged);
			EventHandler change = new EventHandler(this.OnChange);
			this.lbServers = Row(tabEmail, "Mail servers:", new ListBox(), 8, 150);
			this.lbServers.Height = 60;
			this.lbServers.SelectedIndexChanged += new EventHandler(this.lbServers_SelectedIndexChanged);
			this.btnAddServer = Row(tabEmail, null, new Button(), 8, 70);
			this.btnAddServer.Left = 300;
			this.btnAddServer.Text = "&Add";
			this.btnAddServer.Click += new EventHandler(this.btnAddServer_Click);
			this.btnRemoveServer = Row(tabEmail, null, new Button(), 38, 70);
			this.btnRemoveServer.Left = 300;
			this.btnRemoveServer.Text = "&Remove";
			this.btnRemoveServer.Click += new EventHandler(this.btnRemoveServer_Click);
			this.edServer = AddText(tabEmail, "Server:", 76, 150, server);
			this.edPort = AddText(tabEmail, "Port:", 102, 60, server);
			this.edSenderEmail = AddText(tabEmail, "Sender e-mail:", 128, 200, server);
			this.edSenderName = AddText(tabEmail, "Sender display name:", 154, 200, server);
			this.chkLogon = AddCheck(tabEmail, "Server requires &logon", 180, server);
			this.edUsername = AddText(tabEmail, "Username:", 204, 150, server);
			this.edPassword = AddText(tabEmail, "Password:", 230, 150, server);
			this.edPassword.UseSystemPasswordChar = true;
			this.chkInternalServer = AddCheck(tabEmail, "Use the internal mail sender", 262, change);
			this.chkUnicode = AddCheck(tabEmail, "Send e-mail as Unicode", 286, change);

			this.edEmailSubject = AddText(tabMessages, "E-mail subject:", 8, 220, change);
			this.edEmailMessage = AddText(tabMessages, "E-mail message:", 34, 220, change);
			this.edEmailMessage.Multiline = true;
			this.edEmailMessage.Height = 80;
			this.chkHtml = AddCheck(tabMessages, "E-mail in &HTML format", 120, change);
			this.edNetMessage = AddText(tabMessages, "Network message:", 146, 220, change);
			this.edNetMessage.Multiline = true;
			this.edNetMessage.Height = 60;
			this.edSmsMessage = AddText(tabMessages, "SMS message:", 212, 220, change);
			this.edSmsMessage.Multiline = true;
			this.edSmsMessage.Height = 60;

			this.edSnmpIP = AddText(tabSnmp, "Destination host:", 8, 150, change);
			this.chkSendUdp = AddCheck(tabSnmp, "Send over &UDP", 36, change);
			this.edUdpPort = AddText(tabSnmp, "UDP port:", 60, 60, change);
			this.chkSendTcp = AddCheck(tabSnmp, "Send over &TCP", 88, change);
			this.edTcpPort = AddText(tabSnmp, "TCP port:", 112, 60, change);
			this.cbSnmpVersion = Row(tabSnmp, "SNMP version:", new ComboBox(), 140, 80);
			this.cbSnmpVersion.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbSnmpVersion.Items.AddRange(new object[] { "1", "2c", "3" });
			this.cbSnmpVersion.SelectedIndexChanged += change;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Text = "Alerting Options";
			this.Load += new EventHandler(this.DAlertingProperties_Load);
			this.ValidateData += new PropertyPageBase.ValidateDataDelegate(this.DAlertingProperties_ValidateData);
			this.SaveData += new PropertyPageBase.SaveDataDelegate(this.DAlertingProperties_SaveData);
			this.tabProperties.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
