/*
 * Shows the product's licence state and, on request, a list of event sources with the log types
 * each one feeds. RefreshData reads the stored key, a validator built from it and the trial data.
 * It then makes one of three panels visible (trial or reseller, invalid key, licensed), sizes the
 * bordered panel for that state and places the source list below it. The source list is built on a
 * background worker into computersList and handed to a virtual list view, which reads rows by
 * index and is re-sorted in place when a column header is clicked. Key edits go through
 * EditLicense, which records the old key, flags a rebuild and calls RefreshData again. Both
 * message boxes share one clickable text range, and computersList is written by the worker and
 * read on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.ServiceProcess;

using CommonUtils;
using EventsManagerAudit;
using selmcrmi;


using System.Diagnostics;
using System.Text;


using System.Security.Principal;
using System.Xml;

using System.Drawing;
using System.Globalization;
using Logger;
using CalvaTro;
using NSESMSettings;


namespace General
{
	/// <summary>
	/// Licensing page that shows the trial, reseller, invalid or full licence state, and lists
	/// event sources in a virtual list filled by a background worker. Framework must be assigned
	/// before the page loads.
	/// </summary>
	public class LicensingPage : System.Windows.Forms.UserControl
	{
		#region constants
		/// <summary>
		/// Values compared against the low 16 bits of a computer's functional type.
		/// </summary>
		protected const int UNKNOWN_OS = 0;
		/// <summary>
		/// In BuildComputerList this value has two effects: it forces the Server text in the
		/// licensing status column, and it shows Server in the OS column.
		/// </summary>
		protected const int WIN_OS_SERVER = 1;
		protected const int WIN_OS_WORKSTATION = 2;
		/// <summary>
		/// Shows the NAString text in the OS column. This differs from the NA text used for
		/// UNKNOWN_OS and for any value that matches no constant.
		/// </summary>
		protected const int NON_WIN_OS = 4;
        /// <summary>
        /// Only the OS column reacts to this value. The licensing status column treats it like any
        /// other value that isn't WIN_OS_SERVER, so the computer's or its group's IsServer flag
        /// decides.
        /// </summary>
        protected const int DEFAULT_SERVER = 8;
		#endregion

		#region visual components

		/// <summary>
		/// Owns the context menu and the image list, which are both created with this container,
		/// and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CalvaTro.UI.BorderedPanel borderedPanel;
		private System.Windows.Forms.LinkLabel linkEditLicenseKey;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label lblLicenseKey;
		private System.Windows.Forms.Label lblComputersLimit;
		private System.Windows.Forms.Label lblProductStatus;
		private System.Windows.Forms.Label lblLicensekeyDescr;
		private System.Windows.Forms.Label lblComputersLimitDescr;
		private System.Windows.Forms.Label lblProductStatusDescr;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblDbOperations;
		private System.Windows.Forms.Label lblDbOperationsDescr;
		/// <summary>
		/// Opened at the mouse position when the framework's bottom note is clicked.
		/// ShowLicenseWarning toggles which of its items are visible, and those settings persist
		/// until the next call.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip menuLicenseExpired;
		private System.Windows.Forms.ToolStripMenuItem enterLicenseKeyToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem visitWwwgficomForMoreInformationToolStripMenuItem;
		/// <summary>
		/// One of the three state panels inside borderedPanel. Every path through RefreshData
		/// leaves exactly one of panelDataNagware, panelValidData and panelDataInvalid visible.
		/// </summary>
		private System.Windows.Forms.Panel panelDataNagware;
		private System.Windows.Forms.Label lblEvalDays;
		private System.Windows.Forms.Label lblLicense;
		private System.Windows.Forms.Label lblLicenseTyoe;
		private System.Windows.Forms.Label lblCriticalSecurity;
		private System.Windows.Forms.Label lblEventsProc;
		private System.Windows.Forms.Label lblCompScanned;
		/// <summary>
		/// Read-only message box. RefreshData styles one phrase in it as a link, and the mouse
		/// handlers turn clicks inside that phrase into EditLicense calls.
		/// </summary>
		private System.Windows.Forms.RichTextBox rchMessage;
		private System.Windows.Forms.Label lblLicenseTypeValue;
		private System.Windows.Forms.Label lblEvalDaysValue;
		private System.Windows.Forms.Label lblLicenseValue;
		private System.Windows.Forms.Label lblEventsProcValue;
		private System.Windows.Forms.Label lblCriticalSecurityValue;
		private System.Windows.Forms.Label lblComputerScannedValue;
		private System.Windows.Forms.LinkLabel linkEditLicenseKeyEval;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnExtendEval;
		private System.Windows.Forms.Button btnBuyNow;
		private System.Windows.Forms.ToolStripMenuItem toolStripExtend;
		private System.Windows.Forms.ToolStripMenuItem toolStripBuyNow;
		private System.Windows.Forms.Panel panelValidData;
		private System.Windows.Forms.Panel panelDataInvalid;
		private System.Windows.Forms.Label lblLicenseKeyInvalid;
		private System.Windows.Forms.Label lblLicenseTypeInvalidValue;
		private System.Windows.Forms.Label lblLicenseTypeInvalid;
		private System.Windows.Forms.Label lblLicenseKeyInvalidValue;
		private System.Windows.Forms.Button btnBuyNowInvalid;
		private System.Windows.Forms.RichTextBox rchMessageInvalid;
		private System.Windows.Forms.LinkLabel linkEditLicenseKeyInvalid;
		private System.Windows.Forms.PictureBox pictureBox2;
		/// <summary>
		/// RefreshData hides this link, and linkResellerExpired, at the start of every call. Only
		/// the matching reseller branch shows it again.
		/// </summary>
		private System.Windows.Forms.LinkLabel linkResellerAboutToExpire;
		private System.Windows.Forms.LinkLabel linkResellerExpired;
		private System.Windows.Forms.Label lblNoiseEvents;
		private System.Windows.Forms.Label label2;
        private TaskPadHeaderNoLine taskPadHeaderNoLine1;
        private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
		private ToolStripMenuItem toolStripInvalidLicense;
		private Panel pnlInvalidKey;
		private Label label9;
		private LinkLabel lnkInvalidKey;
		private Label label7;
		/// <summary>
		/// Holds the source list. It is hidden at each RefreshData and on Leave, and shown again by
		/// any of the three show-details links.
		/// </summary>
		private Panel pnlCompList;
		/// <summary>
		/// Runs in virtual mode, so it keeps no items of its own. Rows come from computersList
		/// through RetrieveVirtualItem, up to VirtualListSize.
		/// </summary>
		private ListView lvComputers;
		private ColumnHeader columnHeaderType;
		private ColumnHeader columnHeaderEventSource;
		private ColumnHeader columnHeaderWinLog;
		private ColumnHeader columnHeaderW3C;
		private ColumnHeader columnHeaderSyslog;
		private ColumnHeader columnHeaderSNMPTraps;
		private ColumnHeader columnHeaderSql;
		private Panel pnlHeader;
		private Label label1;
		private PictureBox pctBoxAddSources;
		private PictureBox pictureBox3;
		private LinkLabel lnkShowDetails;
		/// <summary>
		/// DoWork runs BuildComputerList on a worker thread. RunWorkerCompleted then publishes the
		/// row count on the UI thread.
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundWorkerFillComputers;
		private LinkLabel lnkLabelShowDetailsEval;
        private PictureBox pictureBox4;
		/// <summary>
		/// Docked at the top. RefreshData sets its height to the bordered panel's height plus 10,
		/// which moves the fill-docked source list with it.
		/// </summary>
		private Panel pnlLicenseDetails;
		private LinkLabel lnkLabelShowDetailsInvalid;
		private PictureBox pictureBox5;
		private Label lblStatusNoServ;
		private ColumnHeader columnHeaderGroup;
        private ColumnHeader columnHeaderOS;
        /// <summary>
        /// BuildComputerList picks row icons by index into this list: 2, 3, 4, 5 and 6.
        /// </summary>
        private ImageList imageList;
        private ColumnHeader columnHeaderAudit;
        /// <summary>
        /// Null until LoadHelpTopics succeeds. It becomes "" if the topics file has no
        /// LicensingTopicId node.
        /// </summary>
        private string helpTopicGeneral;
        /// <summary>
        /// The home folder followed directly by the HelpFile node text. LaunchHelp passes it to
        /// every Help.ShowHelp call.
        /// </summary>
        private string helpFile;
		#endregion

		#region other properties
		private bool updateLicenseBand;
		/// <summary>
		/// Character index where the clickable phrase starts. The same range serves rchMessage and
		/// rchMessageInvalid, and 0 means no phrase has been styled yet.
		/// </summary>
		private int selectionClickHereStart;
		/// <summary>
		/// Start plus the phrase length. The mouse handlers treat this end as inclusive.
		/// </summary>
		private int selectionClickHereEnd;
        /// <summary>
        /// Null until LoadHelpTopics succeeds. LaunchKBaseArticle then passes it straight to
        /// Process.Start.
        /// </summary>
        private string linkKbase;

        /// <summary>
        /// Created lazily on the worker thread and recreated after a key change.
        /// </summary>
        private selmcrmi.ComputersSettings.ComputersManager crmiComputers;
        /// <summary>
        /// Reloaded at the start of every build, so the SQL column and the extra SQL rows reflect
        /// the settings as saved at that moment.
        /// </summary>
        private selmcrmi.SQLServerAudit.SQLServerAuditSettings sqlAuditSettings;
        /// <summary>
        /// Null means the list must be built before it is shown. The worker thread replaces it,
        /// RetrieveVirtualItem reads it by index and the column-click handler sorts it in place.
        /// </summary>
        private List<ListViewItem> computersList;
        /// <summary>
        /// Column index used by CompareComputers and the header arrows. Load sets it to 0, and -1
        /// makes the comparer return 0 for every pair.
        /// </summary>
        private int sortColumnIndexComputers;
        /// <summary>
        /// True sorts A to Z. Clicking the same column again flips it.
        /// </summary>
        private bool sortAscendingComputers;
        /// <summary>
        /// Set by EditLicense and cleared by the next BuildComputerList.
        /// </summary>
        private bool IsKeyChanged; 
        private CalvaTro.IFramework framework;
        /// <summary>
        /// Plain pass-through. RefreshData, EditLicense, ShowLicenseWarning and the menu handlers
        /// all dereference it, so it has to be set before any of them run.
        /// </summary>
        public CalvaTro.IFramework Framework { get { return framework; }set { framework = value; } }
        bool isReadOnly;
        /// <summary>
        /// Copied into the key dialog by EditLicense. When the dialog reports read-only, an OK
        /// result changes nothing on this page.
        /// </summary>
        public bool IsReadOnly { get { return isReadOnly; } set { isReadOnly = value; } }


		#endregion
		
		/// <summary>
		/// Builds the designer controls and then applies the shared menu renderer. No licence data
		/// is read until Load.
		/// </summary>
		public LicensingPage()
		{
            // Has to run first, because the next statement uses menuLicenseExpired, which
            // InitializeComponent creates.
            InitializeComponent();

			menuLicenseExpired.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
			updateLicenseBand = false;
		}
		

		#region display related operations


		
        // when entering this page
		private void LicensingPage_Load(System.Object sender, System.EventArgs e)
		{
            // RefreshData dereferences Framework, which is only assigned through the property. The
            // designer never assigns it.
            if (this.DesignMode)
                return;

            // Fills every label for the current state before the user sees the page.
            this.RefreshData();

            // The initial sort is the first column, ascending. It is set after RefreshData, so
            // RefreshData never depends on it.
            sortColumnIndexComputers = 0;
            sortAscendingComputers = true;
		}

		/// <summary>
		/// Rebuilds the licensing display from scratch, so EditLicense can call it again after a
		/// key change. It gathers branding text, the stored key, a validator for that key and the
		/// trial data. It shows the warning bar when 5 or fewer days remain, picks the first
		/// matching state flag, fills that state's panel and finally lays out the panels from the
		/// chosen height.
		/// </summary>
		public void RefreshData()
		{
			//first hide app framework bottom note bar
			Framework.ShowBottomNoteBar("", CalvaTro.BottomNoteType.IconNote,
				new System.EventHandler(OnBottomNoteClick));


			selmcrmi.Branding branding = new selmcrmi.Branding();
			// show product name
			lblProduct.Text = branding.GetProperty("ProductNameLong");

			// show copyright 
			// first replace the "(c)" in the copy right string into "©"
			lblCopyright.Text = branding.GetProperty("Copyright").Replace("(c)","©");


            // The stored key is read once here and reused for every label and for the validator
            // below.
            selmcrmi.Licensing config = new Licensing();
			lblLicenseKey.Text = config.LicenseKey;

			// The validator supplies the allowed server and workstation counts, and the IsValid,
			// IsExpired and HasConnector flags used for the licensed view.
			LicenseValidator license = new LicenseValidator(config.LicenseKey);

            // Trial data holds the state flags, the day counts and the event totals. The else-if
            // chain below tests the flags in a fixed order, so if several were true only the first
            // in that order would apply.
            Nagware.LicenseData data = Nagware.StaticFunctions.GetLicenseData();

            // remove any banner shown
            pnlInvalidKey.Visible = false;
            // Both reseller links start hidden on each call, so a link shown by an earlier state
            // does not survive a change of state.
            linkResellerAboutToExpire.Visible = false;
            linkResellerExpired.Visible = false;

            // The remaining allowance is clamped at zero so the labels never show a negative
            // count. For example, 10 servers allowed with 12 counted gives -2, which becomes 0.
            int TotalServersToLicense = license.ServersAllowed - ComputerTypes.ServersCount;
            if (TotalServersToLicense < 0) TotalServersToLicense = 0;
            int TotalWorkstationsToLicense = license.WorkstationsAllowed - ComputerTypes.WorkstationsCount;
            if (TotalWorkstationsToLicense < 0) TotalWorkstationsToLicense = 0;
            // Any value above zero switches each licence-type text to its Disable format, which
            // takes the disabled count as an extra argument.
            int disabledMachinesCount = ServiceState.ComputersInfo.DisabledMachinesCount;

            // The warning bar appears once 5 or fewer trial days remain. This includes zero and
            // negative values after expiry, which pass through to ShowLicenseWarning unchanged.
            if ((!data.IsLicensed && (data.EvaluationDays - data.DaysPassed <= 5)))
            {
                // Maps the trial data to one of the ReminderState values that ShowLicenseWarning
                // switches on.
                int iOperationType = Nagware.StaticFunctions.GetOperationType(data);
                // The raw remaining-day difference is passed on. For example, 30 evaluation days
                // with 27 passed gives 3.
                ShowLicenseWarning(iOperationType, data.EvaluationDays - data.DaysPassed);
                updateLicenseBand = false;
            }
            
           // Each refresh hides the source list, and the three show-details texts are reset just
           // below to match.
           pnlCompList.Visible = false;

           // All three links are reset because the next state may show a different panel, and each
           // panel has its own link.
           lnkLabelShowDetailsEval.Text = Properties.Resources.ShowDetailsString;
           lnkShowDetails.Text = Properties.Resources.ShowDetailsString;
           lnkLabelShowDetailsInvalid.Text = Properties.Resources.ShowDetailsString;

            //check for nagware data
            if (!data.IsLicensed)
            {
                // Expiry is today plus the remaining days. For example, 30 evaluation days with 25
                // passed gives today + 5. If more days have passed than allowed, the date is in
                // the past.
                DateTime ExpirationDate = System.DateTime.Now;
                ExpirationDate = ExpirationDate.AddDays(-data.DaysPassed +  data.EvaluationDays);

                // A bold copy of the message box font, applied to each phrase located with Find in
                // the branches below.
                Font font = new Font(rchMessage.Font, FontStyle.Bold);

                // Shown first for every unlicensed state. Only the IsInvalid branch swaps it for
                // the invalid panel.
                panelDataNagware.Visible = true;
                panelValidData.Visible = false;
                panelDataInvalid.Visible = false;

                // Panel heights differ by state: 360 for trial and reseller states, 350 for an
                // invalid key and 275 when licensed. The layout below is derived from whichever
                // height is set.
                borderedPanel.Size = new Size(borderedPanel.Size.Width, 360);

                // Short trial still running. This is the only running state that offers both
                // Extend and Buy Now.
                if (data.IsShortEval)
                {
                    // The first argument is the raw difference of days. For example, 30 evaluation
                    // days and 26 passed shows 4 together with the short date of today plus 4.
                    lblEvalDaysValue.Text = String.Format(Properties.Resources.DaysRemAboutToExpire, (data.EvaluationDays - data.DaysPassed).ToString(),
                    ExpirationDate.ToShortDateString());

                    // Chooses between the two licence-type formats, depending on whether the
                    // licensing service reports any disabled machines.
                    if (disabledMachinesCount > 0)
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseTypeDisable, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString(), disabledMachinesCount.ToString());
                    else
                        lblLicenseTypeValue.Text = String.Format(Properties.Resources.LicenseType, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                       license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString());

                    // The key is shown in the trial panel's own label. lblLicenseKey, set earlier,
                    // belongs to the licensed panel.
                    lblLicenseValue.Text = config.LicenseKey.ToString();
                
                    // The message text has to be set before the Find calls, since each search runs
                    // over this text.
                    rchMessage.Text = Properties.Resources.MessageLicShortAboutToExpire;
                    // Each searched resource string must occur in the message text, because Find
                    // returns -1 when the text is absent.
                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.ExtendEvaluationMessage);
                    // Find selects the matched phrase, and setting SelectionStart to the same
                    // index keeps that selection, so the font change covers exactly the phrase.
                    rchMessage.SelectionFont = font;

                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.BuyNowMessage);
                    rchMessage.SelectionFont = font;
                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.HereString);
                    // Underline and blue make the phrase look like a link. The mouse handlers add
                    // the hand cursor and the click behaviour.
                    rchMessage.SelectionFont = new Font(rchMessage.Font, FontStyle.Underline);
                    rchMessage.SelectionColor = Color.RoyalBlue;

                    // The link range is read from SelectionStart after the last Find, so the link
                    // text has to be searched for last. Any Find added after it would move the
                    // recorded range.
                    selectionClickHereStart = rchMessage.SelectionStart;
                    // The range is inclusive at both ends, so the hand cursor and the click cover
                    // one character past the link. For example, a start of 40 with a 4-character
                    // string gives positions 40 to 44.
                    selectionClickHereEnd = rchMessage.SelectionStart + Properties.Resources.HereString.Length;

                    // show no border
                    borderedPanel.Border = CalvaTro.UI.BorderType.None;


                    // The four totals are taken from the trial data as they are. Every unlicensed
                    // branch except IsInvalid fills them the same way.
                    lblComputerScannedValue.Text = string.Format(Properties.Resources.TotalEventSources,data.TotalComputersScanned.ToString());
                    lblCriticalSecurityValue.Text = string.Format(Properties.Resources.TotalCriticalEvents,data.TotalCriticalEvents.ToString());
                    lblNoiseEvents.Text = string.Format(Properties.Resources.TotalEvents, data.TotalNoiseEvents);
                    lblEventsProcValue.Text = string.Format(Properties.Resources.TotalEvents, data.TotalEvents.ToString());
                    // Both buttons can be hidden by a previous state, so each branch sets them
                    // again.
                    btnBuyNow.Visible = true;
                    btnExtendEval.Visible = true;

                }
                else if (data.IsShortEvalExp)
                {
                    // Expired states show the literal "0" rather than the difference, which could
                    // be negative. The expiry date is still computed, and after expiry it falls in
                    // the past.
                    lblEvalDaysValue.Text = string.Format(Properties.Resources.DaysRemExpired, "0",
                        ExpirationDate.ToShortDateString());
                    if (disabledMachinesCount > 0)
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseTypeDisable, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString(), disabledMachinesCount.ToString());
                    else
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseType, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                       license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString());

                    lblLicenseValue.Text = config.LicenseKey.ToString();
                
                    // The short-expired message is styled with the same three phrases as the short
                    // running state, so the same Find order applies.
                    rchMessage.Text = Properties.Resources.MessageLicShortExpired;
                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.ExtendEvaluationMessage);
                    rchMessage.SelectionFont = font;

                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.BuyNowMessage);
                    rchMessage.SelectionFont = font;
                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.HereString);
                    rchMessage.SelectionFont = new Font(rchMessage.Font, FontStyle.Underline);
                    rchMessage.SelectionColor = Color.RoyalBlue;

                    selectionClickHereStart = rchMessage.SelectionStart;
                    selectionClickHereEnd = rchMessage.SelectionStart + Properties.Resources.HereString.Length;

                    // show red border
                    borderedPanel.Border = CalvaTro.UI.BorderType.Red;

                    lblComputerScannedValue.Text = string.Format(Properties.Resources.TotalEventSources,data.TotalComputersScanned.ToString());
                    lblCriticalSecurityValue.Text = string.Format(Properties.Resources.TotalCriticalEvents,data.TotalCriticalEvents.ToString());
                    lblNoiseEvents.Text = string.Format(Properties.Resources.TotalEvents, data.TotalNoiseEvents);
                    lblEventsProcValue.Text = string.Format(Properties.Resources.TotalEvents, data.TotalEvents.ToString());
                    btnBuyNow.Visible = true;
                    btnExtendEval.Visible = true;

                
                }
                else if (data.IsEval)
                {
                    // Extended trial still running. Its message has no extend phrase, so only the
                    // buy phrase and the link are styled.
                    lblEvalDaysValue.Text = string.Format(Properties.Resources.DaysRemAboutToExpire,
                        (data.EvaluationDays - data.DaysPassed).ToString(),
                        ExpirationDate.ToShortDateString());

                    if (disabledMachinesCount > 0)
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseTypeDisable, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString(), disabledMachinesCount.ToString());
                    else
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseType, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString(), disabledMachinesCount.ToString());

                    lblLicenseValue.Text = config.LicenseKey.ToString();
                
                    // The link phrase in this and the next branch is ClickHereString, not
                    // HereString, so the stored range length comes from that string.
                    rchMessage.Text = Properties.Resources.MessageLicExtAboutToExpire;

                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.BuyNowMessage);
                    rchMessage.SelectionFont = font;
                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.ClickHereString);
                    rchMessage.SelectionFont = new Font(rchMessage.Font, FontStyle.Underline);
                    rchMessage.SelectionColor = Color.RoyalBlue;

                    selectionClickHereStart = rchMessage.SelectionStart;
                    selectionClickHereEnd = rchMessage.SelectionStart + Properties.Resources.ClickHereString.Length;

                    // show no border
                    btnExtendEval.Visible = false;
                    btnBuyNow.Visible = true;
                    borderedPanel.Border = CalvaTro.UI.BorderType.None ;


                    lblComputerScannedValue.Text = string.Format(Properties.Resources.TotalEventSources,data.TotalComputersScanned.ToString());
                    lblCriticalSecurityValue.Text = string.Format(Properties.Resources.TotalCriticalEvents,data.TotalCriticalEvents.ToString());
                    lblNoiseEvents.Text = string.Format(Properties.Resources.TotalEvents, data.TotalNoiseEvents);
                    lblEventsProcValue.Text = string.Format(Properties.Resources.TotalEvents, data.TotalEvents.ToString());
                    
                }
                else if (data.IsEvalExp)
                {
                    // Extended trial expired. The layout matches the extended running state,
                    // except for the red border and the expired message.
                    lblEvalDaysValue.Text = string.Format(Properties.Resources.DaysRemExpired, "0",
                    ExpirationDate.ToShortDateString());

                    if (disabledMachinesCount > 0)
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseTypeDisable, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString(), disabledMachinesCount.ToString());
                    else
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseType, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString());

                    lblLicenseValue.Text = config.LicenseKey.ToString();
                
                    rchMessage.Text = Properties.Resources.MessageLicExtExpired;

                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.BuyNowMessage);
                    rchMessage.SelectionFont = font;
                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.ClickHereString);
                    rchMessage.SelectionFont = new Font(rchMessage.Font, FontStyle.Underline);
                    rchMessage.SelectionColor = Color.RoyalBlue;

                    selectionClickHereStart = rchMessage.SelectionStart;
                    selectionClickHereEnd = rchMessage.SelectionStart + Properties.Resources.ClickHereString.Length;

                    // show red border
                   
                    btnExtendEval.Visible = false;
                    btnBuyNow.Visible = true;
                    borderedPanel.Border = CalvaTro.UI.BorderType.Red;

                    lblComputerScannedValue.Text = string.Format(Properties.Resources.TotalEventSources,data.TotalComputersScanned.ToString());
                    lblCriticalSecurityValue.Text = string.Format(Properties.Resources.TotalCriticalEvents,data.TotalCriticalEvents.ToString());
                    lblNoiseEvents.Text = string.Format(Properties.Resources.TotalEvents, data.TotalNoiseEvents);
                    lblEventsProcValue.Text = string.Format(Properties.Resources.TotalEvents, data.TotalEvents.ToString());

                }
                else if (data.IsResell)
                {
                    // Reseller trial still running. Buying goes through a reseller, so both
                    // buttons are hidden and the reseller link is shown.
                    lblEvalDaysValue.Text = string.Format(Properties.Resources.DaysRemAboutToExpire,
                        (data.EvaluationDays - data.DaysPassed).ToString(),
                        ExpirationDate.ToShortDateString());

                    if (disabledMachinesCount > 0)
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseTypeDisable, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString(), disabledMachinesCount.ToString());
                    else
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseType, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString());

                    lblLicenseValue.Text = config.LicenseKey.ToString();
                
                    rchMessage.Text = Properties.Resources.MessageResellerAboutToExpire;
                    // The reseller message is searched for the lower-cased form of the link text,
                    // taken with the invariant culture.
                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.ClickHereString.ToLower(CultureInfo.InvariantCulture));
                    rchMessage.SelectionFont = new Font(rchMessage.Font, FontStyle.Underline);
                    rchMessage.SelectionColor = Color.RoyalBlue;

                    selectionClickHereStart = rchMessage.SelectionStart;
                    selectionClickHereEnd = rchMessage.SelectionStart + Properties.Resources.ClickHereString.Length;

                    // show no border
                    btnExtendEval.Visible = false;
                    // Neither button is offered to reseller trials. The reseller link just below
                    // replaces them.
                    btnBuyNow.Visible = false;
                    borderedPanel.Border = CalvaTro.UI.BorderType.None;
                    linkResellerAboutToExpire.Visible = true;


                    lblComputerScannedValue.Text = string.Format(Properties.Resources.TotalEventSources,data.TotalComputersScanned.ToString());
                    lblCriticalSecurityValue.Text = string.Format(Properties.Resources.TotalCriticalEvents,data.TotalCriticalEvents.ToString());
                    lblNoiseEvents.Text = string.Format(Properties.Resources.TotalEvents, data.TotalNoiseEvents);
                    lblEventsProcValue.Text = string.Format(Properties.Resources.TotalEvents, data.TotalEvents.ToString());


                }
                else if (data.IsResellExp)
                {
                    // Reseller trial expired. It shows zero days like the other expired states.
                    lblEvalDaysValue.Text = string.Format(Properties.Resources.DaysRemExpired, "0",
                    ExpirationDate.ToShortDateString());

                    if (disabledMachinesCount > 0)
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseTypeDisable, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString(), disabledMachinesCount.ToString());
                    else
                        lblLicenseTypeValue.Text = string.Format(Properties.Resources.LicenseType, data.EvaluationDays,
                        license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                        license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString());

                    lblLicenseValue.Text = config.LicenseKey.ToString();
                
                    // The link text is searched in its original case here, unlike the lower-cased
                    // search in the running reseller state.
                    rchMessage.Text = Properties.Resources.MessageResellerExpired;
                    rchMessage.SelectionStart = rchMessage.Find(Properties.Resources.ClickHereString.ToString());
                    rchMessage.SelectionFont = new Font(rchMessage.Font, FontStyle.Underline);
                    rchMessage.SelectionColor = Color.RoyalBlue;

                    selectionClickHereStart = rchMessage.SelectionStart;
                    selectionClickHereEnd = rchMessage.SelectionStart + Properties.Resources.ClickHereString.Length;

                    // show red border
                    btnExtendEval.Visible = false;
                    btnBuyNow.Visible = false;
                    linkResellerExpired.Visible = false;
                    borderedPanel.Border = CalvaTro.UI.BorderType.Red;


                    lblComputerScannedValue.Text = string.Format(Properties.Resources.TotalEventSources,data.TotalComputersScanned.ToString());
                    lblCriticalSecurityValue.Text = string.Format(Properties.Resources.TotalCriticalEvents,data.TotalCriticalEvents.ToString());
                    lblNoiseEvents.Text = string.Format(Properties.Resources.TotalEvents, data.TotalNoiseEvents);
                    lblEventsProcValue.Text = string.Format(Properties.Resources.TotalEvents, data.TotalEvents.ToString());

                    // This branch leaves the expired-reseller link visible. It is the only state
                    // that shows it.
                    linkResellerExpired.Visible = true;
                }
                else if (data.IsInvalid)
                {
                    // The invalid-key state uses its own panel, which has its own message box and
                    // show-details link.
                    panelDataNagware.Visible = false;
                    panelValidData.Visible = false;
                    panelDataInvalid.Visible = true;

                    // The invalid panel needs less height than the trial panel. The layout at the
                    // end of RefreshData follows this value.
                    borderedPanel.Size = new Size(borderedPanel.Size.Width, 350);

                    borderedPanel.Border = CalvaTro.UI.BorderType.Red;

                    // Shows the stored key that was judged invalid, next to the fixed InvalidKey
                    // text.
                    lblLicenseKeyInvalidValue.Text = config.LicenseKey.ToString();
                    lblLicenseTypeInvalidValue.Text = Properties.Resources.InvalidKey;
                
                   
                    // The resource carries a placeholder that receives Environment.NewLine, which
                    // splits the message over two lines.
                    rchMessageInvalid.Text = string.Format(Properties.Resources.MessageInvalidLicKey ,Environment.NewLine);
                    // The note phrase is made bold first, then the buy phrase, and the link phrase
                    // last, so that SelectionStart holds the link's index.
                    rchMessageInvalid.SelectionStart = rchMessageInvalid.Find(Properties.Resources.NoteString);
                    rchMessageInvalid.SelectionFont = font;
                    

                    rchMessageInvalid.SelectionStart = rchMessageInvalid.Find(Properties.Resources.BuyNowMessage);
                    rchMessageInvalid.SelectionFont = font;
                    rchMessageInvalid.SelectionStart = rchMessageInvalid.Find(Properties.Resources.ClickHereString);
                    rchMessageInvalid.SelectionFont = new Font(rchMessageInvalid.Font, FontStyle.Underline);
                    rchMessageInvalid.SelectionColor = Color.RoyalBlue;

                    // The same two range fields serve both rchMessage and rchMessageInvalid. Only
                    // one of their panels is visible after RefreshData, and the branch that ran
                    // last sets the range for it.
                    selectionClickHereStart = rchMessageInvalid.SelectionStart;
                    selectionClickHereEnd = rchMessageInvalid.SelectionStart + Properties.Resources.ClickHereString.Length;
                   




                }
                              
            }
            else
            {
                // Licensed state. Only the valid-data panel is shown, and no trial figures are
                // used.
                panelDataNagware.Visible = false;
                panelValidData.Visible = true;
                panelDataInvalid.Visible = false;

                // The shortest panel height. For example, the details panel below becomes 285 and
                // the source list starts 10 px under the panel's bottom edge.
                borderedPanel.Size = new Size(borderedPanel.Size.Width, 275);

                // show black border
                borderedPanel.Border = CalvaTro.UI.BorderType.Black;

                // Licensed is the only status this label shows, since the label is only visible in
                // this branch.
                lblProductStatus.Text = Properties.Resources.VersionLicensed;

                // The same disabled-count switch as in the trial states. The Full formats omit the
                // evaluation-day argument.
                if (disabledMachinesCount > 0)
                    lblComputersLimit.Text = string.Format(Properties.Resources.LicenseTypeFullDisable,
                    license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                    license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString(),
                    disabledMachinesCount.ToString());
                else
                    lblComputersLimit.Text = string.Format(Properties.Resources.LicenseTypeFull,
                    license.ServersAllowed.ToString(), TotalServersToLicense.ToString(),
                    license.WorkstationsAllowed.ToString(), TotalWorkstationsToLicense.ToString());
               
                // Database operations show as enabled only when the key is valid, not expired and
                // includes the connector.
                lblDbOperations.Text = (license.IsValid && !license.IsExpired && license.HasConnector) ? Properties.Resources.Enabled : Properties.Resources.Disabled;

            }
            // The source list sits 10 px below the bordered panel, and the details panel is 10 px
            // taller than it. For example, 360 gives a details height of 370.
            pnlCompList.Location = new Point(pnlCompList.Location.X, borderedPanel.Location.Y + borderedPanel.Size.Height + 10);
            // Resizing the docked details panel moves the fill-docked source list, because docking
            // lays the list out in the space that is left.
            pnlLicenseDetails.Size = new Size(pnlLicenseDetails.Size.Width, borderedPanel.Size.Height + 10);

            // Invalidate(true) also repaints child controls, so the newly shown panel and its
            // labels are redrawn.
            pnlLicenseDetails.Invalidate(true);
            pnlCompList.Invalidate(true);



		}


        
        /// <summary>
        /// Builds an XPath of the form /HelpTopics/name, so name has to be a single valid element
        /// name. For example, "HelpFile" selects the HelpFile child of the HelpTopics root.
        /// </summary>
        string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            // SelectSingleNode returns the first match only, so duplicate elements after the first
            // are ignored.
            XmlNode node = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            // Returns "" rather than null for a missing node, so callers can tell "loaded but
            // absent" from "not loaded yet".
            return (node == null) ? "" : node.InnerText;
        }
        // use help file's name in local tool configuration file
        private void LoadHelpTopics()
        {
            // Loads three values from the topics file: the help file path, the licensing topic id
            // and the knowledge-base link. Callers run it lazily when their field is still null.
            GlobalConfig gc = new GlobalConfig();
            // The topics file is read from the data folder. The help file path it names is taken
            // as relative to the home folder.
            string helpTopicsFile = gc.DataFolder + "\\toolcfg_helpTopics.xml";
            XmlDocument xmlDoc = new XmlDocument();
            try
            {

                // Load throws on a missing file or malformed XML. The catch below logs the error
                // and returns before any field is set.
                xmlDoc.Load(helpTopicsFile);

                // The two parts are joined with no separator added between them.
                helpFile = gc.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");


                // read help topic id for licensing page
                helpTopicGeneral = GetHelpTopicValue(xmlDoc, "LicensingTopicId");

                // Stored as read and used later as the Process.Start argument for the
                // knowledge-base link.
                linkKbase = GetHelpTopicValue(xmlDoc, "KbaseInvalidKey");

            }
            catch (Exception exc)
            {
                // On any load or parse failure the fields keep their previous values, so a later
                // call that sees null will try loading again.
                LANDETROLog.LogError(exc.Message);
                // Leaves all three fields as they were, so the next help or knowledge-base request
                // tries to load again.
                return;
            }

        }


    

        /// <summary>
        /// Picks a Help.ShowHelp overload from the form of topicId. For example, "1200" opens topic
        /// 1200 by id, and "licensing" is passed as a keyword.
        /// </summary>
        private void LaunchHelp(string topicId)
        {
            // Stays true unless Convert throws. A null topicId converts to 0 under
            // Convert.ToInt32, so it also takes the TopicId path.
            bool isTopicId = true;
            try
            {
                // Only the parse result matters here. A numeric id opens by TopicId, and anything
                // else is passed to ShowHelp as a keyword.
                Convert.ToInt32(topicId);
            }
            catch
            {
                isTopicId = false;
            }

            if (isTopicId)
            {

                // The original string, not the parsed number, is passed as the topic parameter.
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            }
            else
            {
                Help.ShowHelp(this, helpFile, topicId);
            }
        }

		#endregion

        /// <summary>
        /// Opens the modal key dialog. On an OK that isn't read-only, it records the old key,
        /// reports the change, marks the source list for a full rebuild and refreshes this page and
        /// the computers view.
        /// </summary>
        public void EditLicense()
        {
            // The dialog handles key entry and saving. This method only reacts to its result.
            DEditLicenseKey formKey = new DEditLicenseKey();
            formKey.IsReadOnly = IsReadOnly;

            // The stored key is read here, before the dialog can replace it.
            selmcrmi.Licensing GFIkey = new Licensing();
            // The old key is read before the dialog opens, so the audit entry and CallHome record
            // the key being replaced.
            string oldkey = GFIkey.LicenseKey;

            // ShowDialog blocks until the dialog closes. Any result other than OK leaves
            // everything unchanged.
            if (formKey.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // An OK from a read-only dialog is not treated as a key change, so nothing is
                // logged, reported or refreshed.
                if (!formKey.IsReadOnly)
                {
                    AuditOperation.LogInfo("Licensing : Change license key", oldkey);
                    // Reports with check type 4 and the old key. The buy-now handlers use type 5
                    // and an empty key.
                    CallHome(4, oldkey);

                    updateLicenseBand = true;
                    // Makes the next BuildComputerList create a fresh ComputersManager, so counts
                    // and disabled flags reflect the new key.
                    IsKeyChanged = true;

                    // there might be removal of servers or workstations list, so refresh computer list

                    Framework.SendRequest("idGeneral", "idComputers", "refreshRightview", false, null);

                    // check whether change of license makes change to license value display area
                    RefreshData();
                }
            }

        }

        /// <summary>
        /// Shows the expired text as an error note. Clicking the note opens the same context menu
        /// as the other warnings.
        /// </summary>
        public void LicenceExpired()
        {

            Framework.ShowBottomNoteBar(Properties.Resources.EvaluationExpiredWarning, CalvaTro.BottomNoteType.ErrorNote,
                new System.EventHandler(OnBottomNoteClick));

        }

        /// <summary>
        /// Sets the bottom note and the menu items for one reminder state. Running states put the
        /// day count into the note text, and expired and invalid states show fixed text. Menu
        /// visibility persists, since every case sets the same three items.
        /// </summary>
        public void ShowLicenseWarning(int operation, int days)
        {

            // Case labels must be constants, so ReminderState members are compile-time ints. Any
            // other value leaves the bar and the menu items unchanged.
            switch (operation)
            {
                // A short trial that is about to expire offers both extending and buying from the
                // menu.
                case Nagware.ReminderState.AboutToExpireEvalShort:

                    Framework.ShowBottomNoteBar(string.Format(Properties.Resources.BottomNoteAboutToExpire, days.ToString()), CalvaTro.BottomNoteType.IconNote,
                        new System.EventHandler(OnBottomNoteClick));
                    toolStripExtend.Visible = true;
                    toolStripBuyNow.Visible = true;
                    visitWwwgficomForMoreInformationToolStripMenuItem.Visible = false;
                    break;

                // Extended trials cannot be extended again, so only Buy Now stays in the menu.
                case Nagware.ReminderState.AboutToExpireEvalLong:

                    Framework.ShowBottomNoteBar(string.Format(Properties.Resources.BottomNoteAboutToExpire, days.ToString()), CalvaTro.BottomNoteType.IconNote,
                        new System.EventHandler(OnBottomNoteClick));
                    toolStripExtend.Visible = false;
                    toolStripBuyNow.Visible = true;
                    visitWwwgficomForMoreInformationToolStripMenuItem.Visible = false;
                    break;

                case Nagware.ReminderState.ExpiredEvalShort:

                    Framework.ShowBottomNoteBar(Properties.Resources.BottomNoteExpired, CalvaTro.BottomNoteType.ErrorNote,
                        new System.EventHandler(OnBottomNoteClick));
                    toolStripExtend.Visible = true;
                    toolStripBuyNow.Visible = true;
                    visitWwwgficomForMoreInformationToolStripMenuItem.Visible = false;
                    break;

                case Nagware.ReminderState.ExpiredEvalLong:

                    Framework.ShowBottomNoteBar(Properties.Resources.BottomNoteExpired, CalvaTro.BottomNoteType.ErrorNote,
                        new System.EventHandler(OnBottomNoteClick));
                    toolStripExtend.Visible = false;
                    toolStripBuyNow.Visible = true;
                    visitWwwgficomForMoreInformationToolStripMenuItem.Visible = false;
                    break;

                // Reseller trials hide Extend and Buy Now and show the reseller item instead.
                case Nagware.ReminderState.AboutToExpireRseller:

                    Framework.ShowBottomNoteBar(string.Format(Properties.Resources.BottomNoteAboutToExpire, days.ToString()), CalvaTro.BottomNoteType.IconNote,
                        new System.EventHandler(OnBottomNoteClick));
                    toolStripExtend.Visible = false;
                    toolStripBuyNow.Visible = false;
                    visitWwwgficomForMoreInformationToolStripMenuItem.Visible = true;

                    break;

                case Nagware.ReminderState.ExpiredReseller:

                    Framework.ShowBottomNoteBar(Properties.Resources.BottomNoteExpired, CalvaTro.BottomNoteType.ErrorNote,
                        new System.EventHandler(OnBottomNoteClick));
                    toolStripExtend.Visible = false;
                    toolStripBuyNow.Visible = false;
                    visitWwwgficomForMoreInformationToolStripMenuItem.Visible = true;
                    break;

                // An invalid key offers both buying and the reseller item.
                case Nagware.ReminderState.InvalidKey:
                    Framework.ShowBottomNoteBar(Properties.Resources.BottomNoteInvalid, CalvaTro.BottomNoteType.ErrorNote,
                        new System.EventHandler(OnBottomNoteClick));
                    toolStripExtend.Visible = false;
                    toolStripBuyNow.Visible = true;
                    visitWwwgficomForMoreInformationToolStripMenuItem.Visible = true;

                    break;
            }
        }

        /// <summary>
        /// Sends one report through MakeRequest. The response type and the day count come from the
        /// current trial flags, not from the caller.
        /// </summary>
        private void CallHome(int checktype, string oldLicense)
        {
            Nagware.LicenseData data = Nagware.StaticFunctions.GetLicenseData();
            // When no state flag is set (licensed), the request goes out with response type 0 and
            // days -1.
            int responseType = 0;
            int days = -1;


            // All three running states report DaysPassed as the day count. For example, 12 days
            // into a trial sends 12.
            if (data.IsEval || data.IsShortEval || data.IsResell)
            {
                responseType = Nagware.ResponseType.InEvaluation;
                days = data.DaysPassed;
            }
            else if (data.IsEvalExp || data.IsShortEvalExp || data.IsResellExp || data.IsInvalid)
            {
                responseType = Nagware.ResponseType.ExpiredEvaluation;
                days = data.DaysPassed;
            }

            // The old key is passed through unchanged. EditLicense passes the key being replaced,
            // and the buy handlers pass an empty string.
            Nagware.StaticFunctions.MakeRequest(checktype, responseType, days, oldLicense);
        }


        /// <summary>
        /// Opens the knowledge-base link for invalid keys. Both the invalid-key link label and the
        /// invalid-licence menu item call it.
        /// </summary>
        public void LaunchKBaseArticle()
        {
            try
            {
                // Help topics are loaded lazily on first use. Any failure, including a null link
                // or a failed process start, is swallowed without feedback.
                if (this.linkKbase == null)
                    this.LoadHelpTopics();

                // Process.Start with a URL-like string opens it through the shell's default
                // handler.
                System.Diagnostics.Process.Start(this.linkKbase);
            }
            catch
            {
            }

        }

        private void linkEditLicenseKey_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.EditLicense();
        }

        /// <summary>
        /// Only the click is handled here. Which items appear was decided by the last
        /// ShowLicenseWarning call.
        /// </summary>
        private void OnBottomNoteClick(object sender, EventArgs e)
        {
            // Control.MousePosition is in screen coordinates, which is what this Show overload
            // expects.
            this.menuLicenseExpired.Show(Control.MousePosition.X, Control.MousePosition.Y);
        }

        /// <summary>
        /// The "updateLic" argument is handed to the framework's request for this page, rather than
        /// being acted on directly.
        /// </summary>
        private void enterLicenseKeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Routes through the framework's request mechanism rather than opening the dialog
            // directly.
            this.Framework.SendRequest("idGeneral", "idGeneral", "select", true, "updateLic");
        }

        /// <summary>
        /// Opens the reseller link taken from advanced settings. Both reseller link labels open the
        /// same link.
        /// </summary>
        private void visitWwwgficomForMoreInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(NSESMSettings.NSAdvancedSettings.NSAdvancedRequests.O_AdvancedRequests.Link_Resellers);
        }

        /// <summary>
        /// Reports with type 5 before opening the purchase URL, just as the buy-now button does,
        /// but without an audit entry.
        /// </summary>
        private void toolStripBuyNow_Click(object sender, EventArgs e)
        {
            this.CallHome(5, "");
            System.Diagnostics.Process.Start(Nagware.StaticFunctions.CreateURL(false));

        }

        /// <summary>
        /// The extend URL is built with CreateURL(true), the purchase URL with false. This menu
        /// path neither reports nor audits.
        /// </summary>
        private void toolStripExtend_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(Nagware.StaticFunctions.CreateURL(true));
        }

        private void linkEditLicenseKeyEval_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.EditLicense();

        }



        private void linkEditLicenseKeyInvalid_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.EditLicense();
        }

        private void linkResellerExpired_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(NSESMSettings.NSAdvancedSettings.NSAdvancedRequests.O_AdvancedRequests.Link_Resellers);
        }

        private void linkResellerAboutToExpire_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(NSESMSettings.NSAdvancedSettings.NSAdvancedRequests.O_AdvancedRequests.Link_Resellers);
        }

        /// <summary>
        /// Audits the click and opens the extend URL. Unlike buying, it sends no CallHome report.
        /// </summary>
        private void btnExtendEval_Click(object sender, EventArgs e)
        {
            EventsManagerAudit.AuditOperation.LogInfo("Licensing : Extend Eval clicked");
            System.Diagnostics.Process.Start(Nagware.StaticFunctions.CreateURL(true));
        }

        /// <summary>
        /// Reports first, then audits, then opens the purchase URL. Each handler runs these steps
        /// in this order.
        /// </summary>
        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            this.CallHome(5, "");
            EventsManagerAudit.AuditOperation.LogInfo("Licensing : Buy now clicked");

            System.Diagnostics.Process.Start(Nagware.StaticFunctions.CreateURL(false));
        }



        /// <summary>
        /// Sends the same initWizard request to the computers view as the header's console button.
        /// </summary>
        private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
        {
            framework.SendRequest("idGeneral", "idComputers", "select", false,"initWizard");
        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            framework.SendRequest("idGeneral", "idComputers", "select", false, "initWizard");
        }

        /// <summary>
        /// Loads help topics on first use, then opens the licensing topic through LaunchHelp.
        /// </summary>
        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            try
            {

                // Loads help topics on first use. Exceptions from loading or showing help are
                // swallowed.
                if (this.helpTopicGeneral == null)
                    this.LoadHelpTopics();
                this.LaunchHelp(this.helpTopicGeneral);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Opens the key dialog, like the other edit-key links.
        /// </summary>
        private void lnkEditLicenseKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {            
            this.EditLicense();
        }

        /// <summary>
        /// Shows the hand cursor over the styled phrase and the default cursor elsewhere in the
        /// box.
        /// </summary>
        private void rchMessage_MouseMove(object sender, MouseEventArgs e)
        {
			// Zero means no link range has been set. The fields start at 0, so this handler does
			// nothing until RefreshData has styled a link.
			if(selectionClickHereStart == 0)
				return;

			// GetCharIndexFromPosition returns the nearest character index, including points past
			// the end of a line.
			int pos = rchMessage.GetCharIndexFromPosition(e.Location);
			// For example, with a range of 40 to 44 a pointer over index 44 still shows the hand
			// cursor.
			if(selectionClickHereStart <= pos && pos <= selectionClickHereEnd)
			{
				rchMessage.Cursor = Cursors.Hand;
			}
			else
			{
				rchMessage.Cursor = Cursors.Default;
			}

        }

		/// <summary>
		/// A press inside the styled range opens the key dialog. Presses elsewhere do nothing.
		/// </summary>
		private void rchMessage_MouseDown(object sender, MouseEventArgs e)
		{

			// Zero means no link range has been set, as in rchMessage_MouseMove.
			if(selectionClickHereStart == 0)
				return;

			int pos = rchMessage.GetCharIndexFromPosition(e.Location);
			if(selectionClickHereStart <= pos && pos <= selectionClickHereEnd)
			{
				// EditLicense may call RefreshData, which rewrites this box's text and the range
				// before the selection is reset below.
				this.EditLicense();
				// Collapses the selection to the start so the styled link text is not left
				// selected after the dialog closes.
				rchMessage.SelectionStart = 0;
				rchMessage.SelectionLength = 0;
			}
		}

        /// <summary>
        /// The same press handling as rchMessage_MouseDown, applied to the invalid-key message box.
        /// </summary>
        private void rchMessageInvalid_MouseDown(object sender, MouseEventArgs e)
        {
			// Uses the shared range fields, which the IsInvalid branch of RefreshData sets for
			// this box.
			if(selectionClickHereStart == 0)
				return;

		
			// The index is measured in this box, while the range was recorded from whichever
			// branch ran last in RefreshData.
			int pos = rchMessageInvalid.GetCharIndexFromPosition(e.Location);
			if(selectionClickHereStart <= pos && pos <= selectionClickHereEnd)
			{
				this.EditLicense();
				rchMessageInvalid.SelectionStart = 0;
				rchMessageInvalid.SelectionLength = 0;
			}
        }

        /// <summary>
        /// Cursor feedback for the invalid-key box. It mirrors rchMessage_MouseMove.
        /// </summary>
        private void rchMessageInvalid_MouseMove(object sender, MouseEventArgs e)
        {
			if(selectionClickHereStart == 0)
				return;

			int pos = rchMessageInvalid.GetCharIndexFromPosition(e.Location);
			if(selectionClickHereStart <= pos && pos <= selectionClickHereEnd)
			{
				rchMessageInvalid.Cursor = Cursors.Hand;
			}
			else
			{
				rchMessageInvalid.Cursor = Cursors.Default;
			}       
        }

        /// <summary>
        /// Shares LaunchKBaseArticle with the invalid-licence menu item.
        /// </summary>
        private void lnkInvalidKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LaunchKBaseArticle();

        }

        private void toolStripInvalidLicense_Click(object sender, EventArgs e)
        {
            LaunchKBaseArticle();
        }

        /// <summary>
        /// Toggles the source list from the licensed panel. The list is built only when none exists
        /// and no build is running.
        /// </summary>
        private void lnkShowDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!pnlCompList.Visible)
            {
                // Visible is false in this branch, so the toggle shows the panel.
                pnlCompList.Visible = !pnlCompList.Visible;
                // The list is built once per visit to the page; Leave clears it. The IsBusy check
                // stops a second RunWorkerAsync while a build is running, which would throw
                // InvalidOperationException.
                if (computersList == null && !backgroundWorkerFillComputers.IsBusy)
                {
                    this.UseWaitCursor = true;
                    // The virtual size is zeroed before the rebuild, so the list view asks for no
                    // items until RunWorkerCompleted sets the new count.
                    lvComputers.VirtualListSize = 0;
                    backgroundWorkerFillComputers.RunWorkerAsync();
                }
                // The link text tracks visibility, so the next click takes the hide branch.
                lnkShowDetails.Text = Properties.Resources.HideDetailsString;
            }
            else
            {
                // Hiding keeps computersList, so showing the list again reuses it without a
                // rebuild.
                pnlCompList.Visible = !pnlCompList.Visible;
                lnkShowDetails.Text = Properties.Resources.ShowDetailsString;
            }
        }

        /// <summary>
        /// Runs on the worker thread from DoWork. It replaces computersList with a new list, and
        /// only RunWorkerCompleted publishes its count to the list view.
        /// </summary>
        private void BuildComputerList()
        {
            // isWorkstation is reset for each computer. When it is true, the W3C, Syslog, SNMP,
            // SQL and Audit columns all show No.
            bool isWorkstation = false;
            bool enableFeature = false;
            // The manager is created once and reused across rebuilds, except after a key change,
            // when it is recreated.
            if (crmiComputers == null)
            {
                // The first build creates the manager. Later builds reuse it unless IsKeyChanged
                // is set.
                crmiComputers = new selmcrmi.ComputersSettings.ComputersManager();
            }
            
            if (IsKeyChanged)
            {
                // A key change replaces even a manager created moments earlier, and clears the
                // flag so that later builds reuse the new one.
                crmiComputers = new selmcrmi.ComputersSettings.ComputersManager();
                IsKeyChanged = false;
            }
            ListViewItem LVitem = null;

            // Loaded before the loops because both the SQL column and the extra SQL rows read it.
            sqlAuditSettings = selmcrmi.SQLServerAudit.SQLServerAuditSettingsMgr.LoadSettings();
            // A new list is assigned before filling. The view reads nothing meanwhile, since its
            // virtual size was set to 0 before the worker started.
            computersList = new List<ListViewItem>();
            // Each computer gives one row: the name plus nine subitems, one for each of the
            // columns after the name.
            foreach (selmcrmi.ComputersSettings.ComputerInfo computer in crmiComputers.GetAllComputers())
            {
                isWorkstation = false;
                LVitem = new ListViewItem();
                LVitem.Text = computer.Name;

                // The group name fills the Group column. The same group is fetched again below for
                // its IsServer flag.
                LVitem.SubItems.Add(crmiComputers.GetGroup(computer.GroupId).Name);

                selmcrmi.ComputersSettings.ComputerGroupInfo cg = crmiComputers.GetGroup(computer.GroupId);
                // Keeps only the low 16 bits of the functional type before comparing it with the
                // OS constants. For example, 65537 % 65536 = 1, which is WIN_OS_SERVER. A negative
                // value keeps its sign under C# %, matches no constant and falls to the default
                // branch.
                int machinetype = computer.MachineFunctionalType % 65536;

                // A computer disabled by licensing is shown as not licensed with image 5
                // (serverDisable16). isWorkstation is set so the server-only columns below show No
                // for it.
                if (ServiceState.ComputersInfo.GetIsDisabled(computer.Id))
                {
                    // Disabled computers skip the server or workstation decision entirely, and
                    // their OS column is still filled from the functional type.
                    LVitem.SubItems.Add(Properties.Resources.NotLicensed);
                    LVitem.ImageIndex = 5;
                    isWorkstation = true;
                }
                else
                {
                    // A functional type of WIN_OS_SERVER always wins. Otherwise the computer's own
                    // IsServer flag decides, unless the computer inherits the flag, in which case
                    // its group's IsServer decides.
                    if (machinetype == WIN_OS_SERVER)
                    {
                        // Image 4 is the server icon. Inherited server rows use it too, while
                        // workstations use image 2.
                        LVitem.ImageIndex = 4;
                        LVitem.SubItems.Add(Properties.Resources.ServerString);
                    }
                    else
                    {
                        // The computer's own IsServer flag is used only when it does not inherit
                        // from its group.
                        if (computer.InheritIsServer == false)
                        {
                            if (computer.IsServer == true)
                            {
                                LVitem.ImageIndex = 4;
                                LVitem.SubItems.Add(Properties.Resources.ServerString);
                            }
                            else
                            {
                                isWorkstation = true;
                                LVitem.ImageIndex = 2;
                                LVitem.SubItems.Add(Properties.Resources.WksString);
                            }
                        }
                        else if (cg.IsServer == true)
                        {
                            LVitem.ImageIndex = 4;
                            // The inherit suffix marks a value taken from the group. For example,
                            // it reads as the server text followed by the inherit text in
                            // parentheses.
                            LVitem.SubItems.Add(Properties.Resources.ServerString + "(" + Properties.Resources.InheritString + ")");
                        }
                        else
                        {
                            isWorkstation = true;
                            LVitem.ImageIndex = 2;
                            LVitem.SubItems.Add(Properties.Resources.WksString + "(" + Properties.Resources.InheritString + ")");
                        }
                    }
                }

                // Recomputes the same low 16 bits, this time for the OS column.
                machinetype = computer.MachineFunctionalType % 65536;
                // Only exact values match. A combined value such as 3 (server and workstation
                // bits) shows the NA text, like any other value that isn't one of the five
                // constants.
                switch (machinetype)
                {
                    // Each case adds exactly one subitem, so the column count stays the same
                    // whatever the type.
                    case UNKNOWN_OS: LVitem.SubItems.Add(Properties.Resources.NA); break;
                    case WIN_OS_SERVER: LVitem.SubItems.Add(Properties.Resources.ServerString); break;
                    case WIN_OS_WORKSTATION: LVitem.SubItems.Add(Properties.Resources.WksString); break;
                    case NON_WIN_OS: LVitem.SubItems.Add(Properties.Resources.NAString); break;
                    case DEFAULT_SERVER: LVitem.SubItems.Add(Properties.Resources.ServerString); break;
                    default: LVitem.SubItems.Add(Properties.Resources.NA); break;
                }

                // The Windows event logs column is filled for workstations and disabled computers
                // too. The forced No starts with the next column.
                if (!computer.WindowsEventsInheritSettings)
                {
                    // Yes needs a non-null, non-empty log list on the computer itself.
                    if (computer.WindowsEventsLogs != null && computer.WindowsEventsLogs.Count != 0)
                    {
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    }
                    else
                    {
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                    }
                }
                else
                {
                    // For computers that inherit a setting, the group's value is used. The numeric
                    // selector picks which setting; see GetSettingsFromGroup.
                    enableFeature = GetSettingsFromGroup(computer, 0);

                    // The group's log list decides, with the same non-empty rule.
                    if (enableFeature)
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    else
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                }

                // From here on, each SubItems.Add must follow the column order set up in
                // InitializeComponent: Group, Licensing status, OS Type, Windows Event Logs, W3C,
                // Syslog, SNMP Traps, SQL/Oracle audit, Audit. CompareComputers and the virtual
                // list read subitems by position.
                if (isWorkstation)
                {
                    // Workstations and disabled computers show No for W3C logs, whatever their
                    // settings.
                    LVitem.SubItems.Add(Properties.Resources.NoString);
                }
                else if (!computer.W3CInheritSettings)
                {
                    // The computer's own folder list decides, using the same non-empty rule as the
                    // event logs.
                    if (computer.W3CFolders != null && computer.W3CFolders.Count != 0)
                    {
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    }
                    else
                    {
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                    }
                }
                else
                {
                    // Selector 1 reads the group's W3C folder list.
                    enableFeature = GetSettingsFromGroup(computer, 1);
                    if (enableFeature)
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    else
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                }

                if (isWorkstation)
                {
                    // Workstations and disabled computers show No for Syslog.
                    LVitem.SubItems.Add(Properties.Resources.NoString);
                }
                else if (!computer.SyslogInheritSettings)
                {
                    // Syslog uses a plain on or off flag instead of a list.
                    if (computer.SyslogProcessEvents)
                    {
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    }
                    else
                    {
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                    }
                }
                else
                {
                    // Selector 2 reads the group's Syslog flag.
                    enableFeature = GetSettingsFromGroup(computer, 2);
                    if (enableFeature)
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    else
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                }

                if (isWorkstation)
                {
                    // Workstations and disabled computers show No for SNMP traps.
                    LVitem.SubItems.Add(Properties.Resources.NoString);
                }
                else if (!computer.SNMPTrapsInheritSettings)
                {
                    if (computer.SNMPTrapsProcessEvents)
                    {
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    }
                    else
                    {
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                    }
                }
                else
                {
                    // Selector 3 reads the group's SNMP traps flag.
                    enableFeature = GetSettingsFromGroup(computer, 3);
                    if (enableFeature)
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    else
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                }

                if (isWorkstation)
                {
                    // Workstations and disabled computers show No in the SQL audit column.
                    LVitem.SubItems.Add(Properties.Resources.NoString);
                }
                else if (sqlAuditSettings.LookupServerByName(computer.Name) != null || sqlAuditSettings.LookupServerStartingWith(computer.Name + "\\") != null )
                {
                    // A name matches exactly or as an instance prefix. For example, computer DB01
                    // matches the audited server DB01\SQLEXPRESS.
                    LVitem.SubItems.Add(Properties.Resources.YesString);
                }
                else
                {
                    LVitem.SubItems.Add(Properties.Resources.NoString);
                }
                // The Audit column follows the checks setting, or the group's setting when the
                // computer inherits it.
                if (isWorkstation)
                {
                    LVitem.SubItems.Add(Properties.Resources.NoString);
                }
                else if (!computer.InheritChecks)
                {
                    if (computer.ChecksEnabled)
                    {
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    }
                    else
                    {
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                    }
                }
                else
                {
                    // Selector 4 reads the group's ChecksEnabled flag.
                    if (GetSettingsFromGroup(computer, 4))
                        LVitem.SubItems.Add(Properties.Resources.YesString);
                    else
                        LVitem.SubItems.Add(Properties.Resources.NoString);
                }

                // Rows are added in the manager's order. Any sorting happens later, when a column
                // is clicked.
                computersList.Add(LVitem);
            }

            //Add SQL servers that are not in the computers list
            foreach (selmcrmi.SQLServerAudit.SQLGroupInfo group in sqlAuditSettings.Groups)
            {
                // Adds a row for each audited SQL server whose name is not a known computer. A
                // name that appears in two SQL groups produces two rows.
                foreach (selmcrmi.SQLServerAudit.SQLServerInfo sqlComputer in group.Servers)
                {
                    // Servers already listed as computers are skipped, because their SQL column
                    // was set in the loop above.
                    if (crmiComputers.GetComputerByName(sqlComputer.Name) == null)
                    {
                        // Licensed SQL servers get a normal row, and servers disabled by licensing
                        // get the not-licensed row in the else branch.
                        if (!(ServiceState.ComputersInfo.GetIsDisabled(sqlComputer.Id)))
                        {
                            //It's an SQL server
                            LVitem = new ListViewItem();
                            // MSSQL servers get image 3 (db16) and every other server type gets
                            // image 6 (oracle32). Disabled servers get image 5 whatever their
                            // type.
                            if (group.SqlServerType == selmcrmi.SQLServerAudit.SQLServerType.MSSQL)
                            {
                                LVitem.ImageIndex = 3;
                            }
                            else
                            {
                                LVitem.ImageIndex = 6;
                            }
                            // The server name goes in the first column and the SQL group name in
                            // the Group column.
                            LVitem.Text = sqlComputer.Name;
                            LVitem.SubItems.Add(group.Name);
                            // Both the licensing status and the OS column show the server text for
                            // these rows.
                            LVitem.SubItems.Add(Properties.Resources.ServerString);
                            LVitem.SubItems.Add(Properties.Resources.ServerString);

                            // The next four cells are Windows logs, W3C, Syslog and SNMP, and all
                            // of them are No.
                            LVitem.SubItems.Add(Properties.Resources.NoString);
                            LVitem.SubItems.Add(Properties.Resources.NoString);
                            LVitem.SubItems.Add(Properties.Resources.NoString);
                            LVitem.SubItems.Add(Properties.Resources.NoString);

                            // The SQL column is Yes. No Audit subitem is added, so these rows have
                            // one cell fewer than computer rows, and CompareComputers guards for
                            // that.
                            LVitem.SubItems.Add(Properties.Resources.YesString);
                        }
                        else
                        {
                            //It's a license disabled server
                            LVitem = new ListViewItem();
                            if (group.SqlServerType == selmcrmi.SQLServerAudit.SQLServerType.MSSQL)
                            {
                                // Both server types get image 5 when disabled.
                                LVitem.ImageIndex = 5;
                            }
                            else
                            {
                                LVitem.ImageIndex = 5;
                            }
                            LVitem.Text = sqlComputer.Name;
                            LVitem.SubItems.Add(group.Name);
                            // The licensing status column shows the not-licensed text, as it does
                            // for disabled computers.
                            LVitem.SubItems.Add(Properties.Resources.NotLicensed);
                            LVitem.SubItems.Add(Properties.Resources.ServerString);

                            LVitem.SubItems.Add(Properties.Resources.NoString);
                            LVitem.SubItems.Add(Properties.Resources.NoString);
                            LVitem.SubItems.Add(Properties.Resources.NoString);
                            LVitem.SubItems.Add(Properties.Resources.NoString);

                            // Disabled SQL servers show No even in the SQL column. Like licensed
                            // SQL rows, they have no Audit cell.
                            LVitem.SubItems.Add(Properties.Resources.NoString);                            
                        }
                        // Only rows for servers not found among the computers reach this line.
                        computersList.Add(LVitem);
                    }
                }
            }
        }

        /// <summary>
        /// Selector values: 0 is Windows event logs, 1 is W3C folders, 2 is Syslog, 3 is SNMP traps
        /// and 4 is checks. Any other value returns false. A log list counts as enabled only when
        /// it is non-null and non-empty.
        /// </summary>
        private bool GetSettingsFromGroup(selmcrmi.ComputersSettings.ComputerInfo comp, int log)
        {
            bool logsEnabled = false;
            // Reads from the same manager instance that the current build uses.
            selmcrmi.ComputersSettings.ComputerGroupInfo gr = crmiComputers.GetGroup(comp.GroupId);
            switch (log)
            {
                case 0:
                    if (gr.WindowsEventsLogs != null && gr.WindowsEventsLogs.Count != 0)
                    {
                        logsEnabled = true;
                    }
                    break;
                case 1:
                    if (gr.W3CFolders != null && gr.W3CFolders.Count != 0)
                    {
                        logsEnabled = true;
                    }
                    break;
                case 2:
                    if (gr.SyslogProcessEvents)
                    {
                        logsEnabled = true;
                    }
                    break;
                case 3:
                    if (gr.SNMPTrapsProcessEvents)
                    {
                        logsEnabled = true;
                    }
                    break;
                case 4:
                    if (gr.ChecksEnabled)
                    {
                        logsEnabled = true;
                    }
                    break;
            }

            return logsEnabled;
        }

        /// <summary>
        /// Runs on a worker thread. An exception here ends the work and reaches RunWorkerCompleted
        /// through its event args.
        /// </summary>
        private void backgroundWorkerFillComputers_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {     
            BuildComputerList();
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so touching the controls
        /// here is on the UI thread. The virtual size must equal computersList.Count, or
        /// RetrieveVirtualItem would index past the end.
        /// </summary>
        private void backgroundWorkerFillComputers_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Clears the wait cursor set by whichever show-details link started the build.
            this.UseWaitCursor = false;
            // The counts come from ComputerTypes, not from the rows just built, so SQL-only rows
            // are not counted here.
            lblStatusNoServ.Text = string.Format(Properties.Resources.StatusServersString,ComputerTypes.ServersCount.ToString(),ComputerTypes.WorkstationsCount.ToString());
            lvComputers.VirtualListSize = computersList.Count;
            // Focus moves to the list so that the keyboard works on the new rows at once.
            lvComputers.Focus();
        }

        /// <summary>
        /// Items come straight from computersList by index, so sorting that list and refreshing is
        /// enough to reorder the view.
        /// </summary>
        private void lvComputers_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem();
            // The view asks only for indexes below VirtualListSize. The row object is returned
            // from the list itself, replacing the blank item created on the line above.
            e.Item = computersList[e.ItemIndex];
        }

        /// <summary>
        /// Leaving the page hides the source list and resets all three link texts to show.
        /// </summary>
        private void LicensingPage_Leave(object sender, EventArgs e)
        {                      
            // The details panel stays visible if the user comes back. Only the list is hidden.
            pnlCompList.Visible = false;
            // Dropping the list forces a rebuild the next time details are shown. A build that is
            // still running keeps its list, since it is fresh when it completes.
            if (!backgroundWorkerFillComputers.IsBusy)
                computersList = null;

            // Every panel's link is reset, since the next visit may show a different state.
            lnkLabelShowDetailsEval.Text = Properties.Resources.ShowDetailsString;
            lnkLabelShowDetailsInvalid.Text = Properties.Resources.ShowDetailsString;
            lnkShowDetails.Text = Properties.Resources.ShowDetailsString;
        }

        /// <summary>
        /// Toggles the source list from the trial panel.
        /// </summary>
        private void lnkLabelShowDetailsEval_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!pnlCompList.Visible)
            {
                // Visible is false in this branch, so the toggle shows the panel.
                pnlCompList.Visible = !pnlCompList.Visible;
                // Unlike the other two details links, this one also rebuilds after a key change,
                // even when a list already exists.
                if ((computersList == null) || IsKeyChanged)
                {
                    // A running build is left alone even when a rebuild is wanted. That build's
                    // result is shown when it completes.
                    if (!backgroundWorkerFillComputers.IsBusy)
                    {
                        this.UseWaitCursor = true;
                        lvComputers.VirtualListSize = 0;
                        backgroundWorkerFillComputers.RunWorkerAsync();
                    }
                }
                lnkLabelShowDetailsEval.Text = Properties.Resources.HideDetailsString;
            }
            else
            {
                pnlCompList.Visible = !pnlCompList.Visible;
                lnkLabelShowDetailsEval.Text = Properties.Resources.ShowDetailsString;
            }
        }

        /// <summary>
        /// Toggles the source list from the invalid-key panel. It uses the same build rule as
        /// lnkShowDetails.
        /// </summary>
        private void lnkLabelShowDetailsInvalid_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!pnlCompList.Visible)
            {
                pnlCompList.Visible = !pnlCompList.Visible;
                // Builds only when no list exists and no build is running.
                if (computersList == null && !backgroundWorkerFillComputers.IsBusy)
                {
                    this.UseWaitCursor = true;
                    lvComputers.VirtualListSize = 0;
                    backgroundWorkerFillComputers.RunWorkerAsync();
                }
                lnkLabelShowDetailsInvalid.Text = Properties.Resources.HideDetailsString;
            }
            else
            {
                pnlCompList.Visible = !pnlCompList.Visible;
                lnkLabelShowDetailsInvalid.Text = Properties.Resources.ShowDetailsString;
            }
        }

        /// <summary>
        /// SubItems[0] is the item text, so a subitem index equals its column index. Comparison
        /// ignores case, and descending order negates the result. A sort column of -1 means no sort
        /// and leaves the order unchanged.
        /// </summary>
        private int CompareComputers(ListViewItem x, ListViewItem y)
        {
            // Sorts by the text of the chosen column. For example, with column 1 ascending, group
            // Alpha comes before beta, because case is ignored.
            if (sortColumnIndexComputers != -1)
            {
                int comparison = 0;
                switch (sortColumnIndexComputers)
                {
                    case 0:
                        // Column 0 is the item text, which is the same string as SubItems[0].
                        comparison = String.Compare(x.Text, y.Text, true);
                        break;
                    case 1:
                        comparison = String.Compare(x.SubItems[1].Text, y.SubItems[1].Text, true);
                        break;
                    case 2:
                        comparison = String.Compare(x.SubItems[2].Text, y.SubItems[2].Text, true);
                        break;
                    case 3:
                        comparison = String.Compare(x.SubItems[3].Text, y.SubItems[3].Text, true);
                        break;
                    case 4:
                        comparison = String.Compare(x.SubItems[4].Text, y.SubItems[4].Text, true);
                        break;
                    case 5:
                        comparison = String.Compare(x.SubItems[5].Text, y.SubItems[5].Text, true);
                        break;
                    case 6:
                        comparison = String.Compare(x.SubItems[6].Text, y.SubItems[6].Text, true);
                        break;
                    case 7:
                        comparison = String.Compare(x.SubItems[7].Text, y.SubItems[7].Text, true);
                        break;
                    case 8:
                        comparison = String.Compare(x.SubItems[8].Text, y.SubItems[8].Text, true);
                        break;
                    case 9:
                        // SQL-only rows have no Audit cell, so a missing cell compares as "".
                        // Those rows sort before any non-empty Audit text when ascending.
                        comparison = String.Compare(x.SubItems.Count > 9 ? x.SubItems[9].Text : "", y.SubItems.Count > 9 ? y.SubItems[9].Text : "", true);
                        break;
                    
                }
                if (sortAscendingComputers)
                {
                    return comparison;
                }
                else
                {
                    // Negating reverses the order. For example, a comparison of 1 becomes -1, so a
                    // row that sorted later now sorts earlier.
                    return (-1) * comparison;
                }

            }
            else
            {
                // Every pair compares equal, so no order is imposed.
                return 0;
            }
        }

        /// <summary>
        /// Updates the sort state and its header arrow, then re-sorts the backing list and redraws
        /// the view.
        /// </summary>
        private void lvComputers_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the current column flips the direction. A new column clears the header
            // arrows and starts ascending.
            if (sortColumnIndexComputers == e.Column)
            {
                sortAscendingComputers = !sortAscendingComputers;
            }
            else
            {
                // Clearing happens before the index changes, so the old column's arrow is removed.
                ClearListHeaderComputers();
                sortColumnIndexComputers = e.Column;
                sortAscendingComputers = true;
            }
            // The arrow is set after the state change, so it shows the new direction.
            UpdateListHeaderComputers();
            // List.Sort is not stable, so rows with equal text in the sort column may swap places
            // between clicks.
            computersList.Sort(delegate(ListViewItem x, ListViewItem y){return CompareComputers(x,y);});
            // Refresh makes the virtual view request its visible rows again, in the new order of
            // the list.
            lvComputers.Refresh();
        }

        /// <summary>
        /// Sets the arrow on the sort column's header, but only when a sort column is set.
        /// </summary>
        private void UpdateListHeaderComputers()
        {
            if (sortColumnIndexComputers != -1)
            {
                // Header image 0 marks ascending and 1 marks descending.
                CommonUtils.ListViewUtils.SetHeaderImage(lvComputers.Columns[sortColumnIndexComputers],
                    (sortAscendingComputers) ? 0 : 1);
            }
        }

        /// <summary>
        /// Removes every header arrow in the list, but only when a sort column is set.
        /// </summary>
        private void ClearListHeaderComputers()
        {
            if (sortColumnIndexComputers != -1)
            {
                CommonUtils.ListViewUtils.ClearHeaderImages(lvComputers);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the menu and the image list, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code

        /// <summary>
        /// The column order set here is the subitem order that BuildComputerList and
        /// CompareComputers rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicensingPage));
            this.borderedPanel = new CalvaTro.UI.BorderedPanel();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblProduct = new System.Windows.Forms.Label();
            this.panelValidData = new System.Windows.Forms.Panel();
            this.lnkShowDetails = new System.Windows.Forms.LinkLabel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lblLicensekeyDescr = new System.Windows.Forms.Label();
            this.lblDbOperations = new System.Windows.Forms.Label();
            this.lblProductStatusDescr = new System.Windows.Forms.Label();
            this.lblDbOperationsDescr = new System.Windows.Forms.Label();
            this.lblComputersLimitDescr = new System.Windows.Forms.Label();
            this.linkEditLicenseKey = new System.Windows.Forms.LinkLabel();
            this.lblProductStatus = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.lblComputersLimit = new System.Windows.Forms.Label();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.panelDataInvalid = new System.Windows.Forms.Panel();
            this.lnkLabelShowDetailsInvalid = new System.Windows.Forms.LinkLabel();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pnlInvalidKey = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.lnkInvalidKey = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.linkEditLicenseKeyInvalid = new System.Windows.Forms.LinkLabel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnBuyNowInvalid = new System.Windows.Forms.Button();
            this.rchMessageInvalid = new System.Windows.Forms.RichTextBox();
            this.lblLicenseKeyInvalidValue = new System.Windows.Forms.Label();
            this.lblLicenseKeyInvalid = new System.Windows.Forms.Label();
            this.lblLicenseTypeInvalidValue = new System.Windows.Forms.Label();
            this.lblLicenseTypeInvalid = new System.Windows.Forms.Label();
            this.panelDataNagware = new System.Windows.Forms.Panel();
            this.lnkLabelShowDetailsEval = new System.Windows.Forms.LinkLabel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.linkResellerAboutToExpire = new System.Windows.Forms.LinkLabel();
            this.lblNoiseEvents = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.linkResellerExpired = new System.Windows.Forms.LinkLabel();
            this.btnBuyNow = new System.Windows.Forms.Button();
            this.btnExtendEval = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.linkEditLicenseKeyEval = new System.Windows.Forms.LinkLabel();
            this.lblLicenseValue = new System.Windows.Forms.Label();
            this.lblEventsProcValue = new System.Windows.Forms.Label();
            this.lblCriticalSecurityValue = new System.Windows.Forms.Label();
            this.lblComputerScannedValue = new System.Windows.Forms.Label();
            this.lblLicenseTypeValue = new System.Windows.Forms.Label();
            this.lblEvalDaysValue = new System.Windows.Forms.Label();
            this.lblCriticalSecurity = new System.Windows.Forms.Label();
            this.lblEventsProc = new System.Windows.Forms.Label();
            this.lblCompScanned = new System.Windows.Forms.Label();
            this.lblLicense = new System.Windows.Forms.Label();
            this.lblLicenseTyoe = new System.Windows.Forms.Label();
            this.lblEvalDays = new System.Windows.Forms.Label();
            this.rchMessage = new System.Windows.Forms.RichTextBox();
            this.menuLicenseExpired = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.enterLicenseKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.visitWwwgficomForMoreInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripExtend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripBuyNow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripInvalidLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.taskPadHeaderNoLine1 = new CommonUtils.TaskPadHeaderNoLine();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.pnlCompList = new System.Windows.Forms.Panel();
            this.lvComputers = new System.Windows.Forms.ListView();
            this.columnHeaderEventSource = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderGroup = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOS = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWinLog = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderW3C = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSyslog = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSNMPTraps = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSql = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAudit = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblStatusNoServ = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pctBoxAddSources = new System.Windows.Forms.PictureBox();
            this.backgroundWorkerFillComputers = new System.ComponentModel.BackgroundWorker();
            this.pnlLicenseDetails = new System.Windows.Forms.Panel();
            this.borderedPanel.SuspendLayout();
            this.panelValidData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panelDataInvalid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.pnlInvalidKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panelDataNagware.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.menuLicenseExpired.SuspendLayout();
            this.pnlCompList.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxAddSources)).BeginInit();
            this.pnlLicenseDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // borderedPanel
            // 
            this.borderedPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.borderedPanel.Border = CalvaTro.UI.BorderType.Black;
            this.borderedPanel.Controls.Add(this.lblCopyright);
            this.borderedPanel.Controls.Add(this.lblProduct);
            this.borderedPanel.Controls.Add(this.panelValidData);
            this.borderedPanel.Controls.Add(this.panelDataInvalid);
            this.borderedPanel.Controls.Add(this.panelDataNagware);
            this.borderedPanel.Location = new System.Drawing.Point(15, 6);
            this.borderedPanel.MinimumSize = new System.Drawing.Size(650, 0);
            this.borderedPanel.Name = "borderedPanel";
            this.borderedPanel.Size = new System.Drawing.Size(669, 360);
            this.borderedPanel.TabIndex = 3;
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.lblCopyright.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCopyright.Location = new System.Drawing.Point(26, 35);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(247, 13);
            this.lblCopyright.TabIndex = 1;
            this.lblCopyright.Text = "Copyright © 2006-2007 Contoso Corp.";
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblProduct.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProduct.Location = new System.Drawing.Point(25, 13);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(162, 13);
            this.lblProduct.TabIndex = 0;
            this.lblProduct.Text = " Contoso EventsManager 7.0";
            // 
            // panelValidData
            // 
            this.panelValidData.Controls.Add(this.lnkShowDetails);
            this.panelValidData.Controls.Add(this.pictureBox3);
            this.panelValidData.Controls.Add(this.lblLicensekeyDescr);
            this.panelValidData.Controls.Add(this.lblDbOperations);
            this.panelValidData.Controls.Add(this.lblProductStatusDescr);
            this.panelValidData.Controls.Add(this.lblDbOperationsDescr);
            this.panelValidData.Controls.Add(this.lblComputersLimitDescr);
            this.panelValidData.Controls.Add(this.linkEditLicenseKey);
            this.panelValidData.Controls.Add(this.lblProductStatus);
            this.panelValidData.Controls.Add(this.pictureBox);
            this.panelValidData.Controls.Add(this.lblComputersLimit);
            this.panelValidData.Controls.Add(this.lblLicenseKey);
            this.panelValidData.Location = new System.Drawing.Point(20, 59);
            this.panelValidData.Name = "panelValidData";
            this.panelValidData.Size = new System.Drawing.Size(622, 158);
            this.panelValidData.TabIndex = 14;
            // 
            // lnkShowDetails
            // 
            this.lnkShowDetails.AutoSize = true;
            this.lnkShowDetails.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkShowDetails.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkShowDetails.Location = new System.Drawing.Point(234, 60);
            this.lnkShowDetails.Name = "lnkShowDetails";
            this.lnkShowDetails.Size = new System.Drawing.Size(67, 13);
            this.lnkShowDetails.TabIndex = 14;
            this.lnkShowDetails.TabStop = true;
            this.lnkShowDetails.Text = "Show details";
            this.lnkShowDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShowDetails_LinkClicked);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::General.Properties.Resources.source;
            this.pictureBox3.Location = new System.Drawing.Point(214, 58);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(17, 17);
            this.pictureBox3.TabIndex = 13;
            this.pictureBox3.TabStop = false;
            // 
            // lblLicensekeyDescr
            // 
            this.lblLicensekeyDescr.AutoSize = true;
            this.lblLicensekeyDescr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicensekeyDescr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLicensekeyDescr.Location = new System.Drawing.Point(7, 102);
            this.lblLicensekeyDescr.Name = "lblLicensekeyDescr";
            this.lblLicensekeyDescr.Size = new System.Drawing.Size(190, 13);
            this.lblLicensekeyDescr.TabIndex = 4;
            this.lblLicensekeyDescr.Text = "License key                                         :";
            // 
            // lblDbOperations
            // 
            this.lblDbOperations.AutoSize = true;
            this.lblDbOperations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDbOperations.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDbOperations.Location = new System.Drawing.Point(211, 78);
            this.lblDbOperations.Name = "lblDbOperations";
            this.lblDbOperations.Size = new System.Drawing.Size(46, 13);
            this.lblDbOperations.TabIndex = 12;
            this.lblDbOperations.Text = "licensed";
            // 
            // lblProductStatusDescr
            // 
            this.lblProductStatusDescr.AutoSize = true;
            this.lblProductStatusDescr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductStatusDescr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductStatusDescr.Location = new System.Drawing.Point(7, 19);
            this.lblProductStatusDescr.Name = "lblProductStatusDescr";
            this.lblProductStatusDescr.Size = new System.Drawing.Size(192, 13);
            this.lblProductStatusDescr.TabIndex = 2;
            this.lblProductStatusDescr.Text = "Product status                                      :";
            // 
            // lblDbOperationsDescr
            // 
            this.lblDbOperationsDescr.AutoSize = true;
            this.lblDbOperationsDescr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDbOperationsDescr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDbOperationsDescr.Location = new System.Drawing.Point(7, 80);
            this.lblDbOperationsDescr.Name = "lblDbOperationsDescr";
            this.lblDbOperationsDescr.Size = new System.Drawing.Size(191, 13);
            this.lblDbOperationsDescr.TabIndex = 11;
            this.lblDbOperationsDescr.Text = "Database Operations                           :";
            // 
            // lblComputersLimitDescr
            // 
            this.lblComputersLimitDescr.AutoSize = true;
            this.lblComputersLimitDescr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComputersLimitDescr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblComputersLimitDescr.Location = new System.Drawing.Point(7, 41);
            this.lblComputersLimitDescr.Name = "lblComputersLimitDescr";
            this.lblComputersLimitDescr.Size = new System.Drawing.Size(190, 13);
            this.lblComputersLimitDescr.TabIndex = 3;
            this.lblComputersLimitDescr.Text = "License type                                        :";
            // 
            // linkEditLicenseKey
            // 
            this.linkEditLicenseKey.AutoSize = true;
            this.linkEditLicenseKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkEditLicenseKey.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.linkEditLicenseKey.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkEditLicenseKey.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkEditLicenseKey.Location = new System.Drawing.Point(29, 135);
            this.linkEditLicenseKey.Name = "linkEditLicenseKey";
            this.linkEditLicenseKey.Size = new System.Drawing.Size(71, 13);
            this.linkEditLicenseKey.TabIndex = 10;
            this.linkEditLicenseKey.TabStop = true;
            this.linkEditLicenseKey.Text = "Update key...";
            this.linkEditLicenseKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEditLicenseKey_LinkClicked);
            // 
            // lblProductStatus
            // 
            this.lblProductStatus.AutoSize = true;
            this.lblProductStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductStatus.Location = new System.Drawing.Point(211, 19);
            this.lblProductStatus.Name = "lblProductStatus";
            this.lblProductStatus.Size = new System.Drawing.Size(35, 13);
            this.lblProductStatus.TabIndex = 6;
            this.lblProductStatus.Text = "status";
            // 
            // pictureBox
            // 
            this.pictureBox.Image = global::General.Properties.Resources.key16;
            this.pictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox.Location = new System.Drawing.Point(10, 134);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(16, 16);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 9;
            this.pictureBox.TabStop = false;
            // 
            // lblComputersLimit
            // 
            this.lblComputersLimit.AutoSize = true;
            this.lblComputersLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComputersLimit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblComputersLimit.Location = new System.Drawing.Point(211, 41);
            this.lblComputersLimit.Name = "lblComputersLimit";
            this.lblComputersLimit.Size = new System.Drawing.Size(56, 13);
            this.lblComputersLimit.TabIndex = 7;
            this.lblComputersLimit.Text = "computers";
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.AutoSize = true;
            this.lblLicenseKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseKey.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLicenseKey.Location = new System.Drawing.Point(211, 102);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(57, 13);
            this.lblLicenseKey.TabIndex = 8;
            this.lblLicenseKey.Text = "licensekey";
            // 
            // panelDataInvalid
            // 
            this.panelDataInvalid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDataInvalid.Controls.Add(this.lnkLabelShowDetailsInvalid);
            this.panelDataInvalid.Controls.Add(this.pictureBox5);
            this.panelDataInvalid.Controls.Add(this.pnlInvalidKey);
            this.panelDataInvalid.Controls.Add(this.linkEditLicenseKeyInvalid);
            this.panelDataInvalid.Controls.Add(this.pictureBox2);
            this.panelDataInvalid.Controls.Add(this.btnBuyNowInvalid);
            this.panelDataInvalid.Controls.Add(this.rchMessageInvalid);
            this.panelDataInvalid.Controls.Add(this.lblLicenseKeyInvalidValue);
            this.panelDataInvalid.Controls.Add(this.lblLicenseKeyInvalid);
            this.panelDataInvalid.Controls.Add(this.lblLicenseTypeInvalidValue);
            this.panelDataInvalid.Controls.Add(this.lblLicenseTypeInvalid);
            this.panelDataInvalid.Location = new System.Drawing.Point(19, 67);
            this.panelDataInvalid.Name = "panelDataInvalid";
            this.panelDataInvalid.Size = new System.Drawing.Size(621, 232);
            this.panelDataInvalid.TabIndex = 15;
            // 
            // lnkLabelShowDetailsInvalid
            // 
            this.lnkLabelShowDetailsInvalid.AutoSize = true;
            this.lnkLabelShowDetailsInvalid.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkLabelShowDetailsInvalid.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkLabelShowDetailsInvalid.Location = new System.Drawing.Point(235, 29);
            this.lnkLabelShowDetailsInvalid.Name = "lnkLabelShowDetailsInvalid";
            this.lnkLabelShowDetailsInvalid.Size = new System.Drawing.Size(67, 13);
            this.lnkLabelShowDetailsInvalid.TabIndex = 26;
            this.lnkLabelShowDetailsInvalid.TabStop = true;
            this.lnkLabelShowDetailsInvalid.Text = "Show details";
            this.lnkLabelShowDetailsInvalid.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLabelShowDetailsInvalid_LinkClicked);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::General.Properties.Resources.source;
            this.pictureBox5.Location = new System.Drawing.Point(215, 28);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(17, 17);
            this.pictureBox5.TabIndex = 25;
            this.pictureBox5.TabStop = false;
            // 
            // pnlInvalidKey
            // 
            this.pnlInvalidKey.Controls.Add(this.label9);
            this.pnlInvalidKey.Controls.Add(this.lnkInvalidKey);
            this.pnlInvalidKey.Controls.Add(this.label7);
            this.pnlInvalidKey.Location = new System.Drawing.Point(314, 3);
            this.pnlInvalidKey.Name = "pnlInvalidKey";
            this.pnlInvalidKey.Size = new System.Drawing.Size(197, 20);
            this.pnlInvalidKey.TabIndex = 24;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(162, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(10, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = ")";
            // 
            // lnkInvalidKey
            // 
            this.lnkInvalidKey.AutoSize = true;
            this.lnkInvalidKey.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lnkInvalidKey.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkInvalidKey.Location = new System.Drawing.Point(105, 5);
            this.lnkInvalidKey.Name = "lnkInvalidKey";
            this.lnkInvalidKey.Size = new System.Drawing.Size(62, 13);
            this.lnkInvalidKey.TabIndex = 1;
            this.lnkInvalidKey.TabStop = true;
            this.lnkInvalidKey.Text = "click here...";
            this.lnkInvalidKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkInvalidKey_LinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(-1, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(108, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "( For more information";
            // 
            // linkEditLicenseKeyInvalid
            // 
            this.linkEditLicenseKeyInvalid.AutoSize = true;
            this.linkEditLicenseKeyInvalid.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.linkEditLicenseKeyInvalid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.linkEditLicenseKeyInvalid.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkEditLicenseKeyInvalid.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkEditLicenseKeyInvalid.Location = new System.Drawing.Point(231, 76);
            this.linkEditLicenseKeyInvalid.Name = "linkEditLicenseKeyInvalid";
            this.linkEditLicenseKeyInvalid.Size = new System.Drawing.Size(84, 13);
            this.linkEditLicenseKeyInvalid.TabIndex = 21;
            this.linkEditLicenseKeyInvalid.TabStop = true;
            this.linkEditLicenseKeyInvalid.Text = "Update key...";
            this.linkEditLicenseKeyInvalid.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEditLicenseKeyInvalid_LinkClicked);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::General.Properties.Resources.key16;
            this.pictureBox2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox2.Location = new System.Drawing.Point(212, 75);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 20;
            this.pictureBox2.TabStop = false;
            // 
            // btnBuyNowInvalid
            // 
            this.btnBuyNowInvalid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBuyNowInvalid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBuyNowInvalid.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnBuyNowInvalid.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnBuyNowInvalid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuyNowInvalid.ForeColor = System.Drawing.Color.White;
            this.btnBuyNowInvalid.Image = global::General.Properties.Resources.buynow;
            this.btnBuyNowInvalid.Location = new System.Drawing.Point(479, 186);
            this.btnBuyNowInvalid.Name = "btnBuyNowInvalid";
            this.btnBuyNowInvalid.Size = new System.Drawing.Size(139, 32);
            this.btnBuyNowInvalid.TabIndex = 19;
            this.btnBuyNowInvalid.UseVisualStyleBackColor = true;
            // 
            // rchMessageInvalid
            // 
            this.rchMessageInvalid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rchMessageInvalid.BackColor = System.Drawing.Color.White;
            this.rchMessageInvalid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rchMessageInvalid.Location = new System.Drawing.Point(6, 114);
            this.rchMessageInvalid.Name = "rchMessageInvalid";
            this.rchMessageInvalid.Size = new System.Drawing.Size(603, 45);
            this.rchMessageInvalid.TabIndex = 8;
            this.rchMessageInvalid.Text = resources.GetString("rchMessageInvalid.Text");
            this.rchMessageInvalid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rchMessageInvalid_MouseMove);
            this.rchMessageInvalid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rchMessageInvalid_MouseDown);
            // 
            // lblLicenseKeyInvalidValue
            // 
            this.lblLicenseKeyInvalidValue.AutoSize = true;
            this.lblLicenseKeyInvalidValue.ForeColor = System.Drawing.Color.Red;
            this.lblLicenseKeyInvalidValue.Location = new System.Drawing.Point(211, 53);
            this.lblLicenseKeyInvalidValue.Name = "lblLicenseKeyInvalidValue";
            this.lblLicenseKeyInvalidValue.Size = new System.Drawing.Size(35, 13);
            this.lblLicenseKeyInvalidValue.TabIndex = 3;
            this.lblLicenseKeyInvalidValue.Text = "label1";
            // 
            // lblLicenseKeyInvalid
            // 
            this.lblLicenseKeyInvalid.AutoSize = true;
            this.lblLicenseKeyInvalid.Location = new System.Drawing.Point(7, 52);
            this.lblLicenseKeyInvalid.Name = "lblLicenseKeyInvalid";
            this.lblLicenseKeyInvalid.Size = new System.Drawing.Size(193, 13);
            this.lblLicenseKeyInvalid.TabIndex = 2;
            this.lblLicenseKeyInvalid.Text = "License key                                          :";
            // 
            // lblLicenseTypeInvalidValue
            // 
            this.lblLicenseTypeInvalidValue.AutoSize = true;
            this.lblLicenseTypeInvalidValue.ForeColor = System.Drawing.Color.Red;
            this.lblLicenseTypeInvalidValue.Location = new System.Drawing.Point(211, 9);
            this.lblLicenseTypeInvalidValue.Name = "lblLicenseTypeInvalidValue";
            this.lblLicenseTypeInvalidValue.Size = new System.Drawing.Size(35, 13);
            this.lblLicenseTypeInvalidValue.TabIndex = 1;
            this.lblLicenseTypeInvalidValue.Text = "label1";
            // 
            // lblLicenseTypeInvalid
            // 
            this.lblLicenseTypeInvalid.AutoSize = true;
            this.lblLicenseTypeInvalid.Location = new System.Drawing.Point(7, 9);
            this.lblLicenseTypeInvalid.Name = "lblLicenseTypeInvalid";
            this.lblLicenseTypeInvalid.Size = new System.Drawing.Size(193, 13);
            this.lblLicenseTypeInvalid.TabIndex = 0;
            this.lblLicenseTypeInvalid.Text = "License type                                         :";
            // 
            // panelDataNagware
            // 
            this.panelDataNagware.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDataNagware.Controls.Add(this.lnkLabelShowDetailsEval);
            this.panelDataNagware.Controls.Add(this.pictureBox4);
            this.panelDataNagware.Controls.Add(this.linkResellerAboutToExpire);
            this.panelDataNagware.Controls.Add(this.lblNoiseEvents);
            this.panelDataNagware.Controls.Add(this.label2);
            this.panelDataNagware.Controls.Add(this.linkResellerExpired);
            this.panelDataNagware.Controls.Add(this.btnBuyNow);
            this.panelDataNagware.Controls.Add(this.btnExtendEval);
            this.panelDataNagware.Controls.Add(this.pictureBox1);
            this.panelDataNagware.Controls.Add(this.linkEditLicenseKeyEval);
            this.panelDataNagware.Controls.Add(this.lblLicenseValue);
            this.panelDataNagware.Controls.Add(this.lblEventsProcValue);
            this.panelDataNagware.Controls.Add(this.lblCriticalSecurityValue);
            this.panelDataNagware.Controls.Add(this.lblComputerScannedValue);
            this.panelDataNagware.Controls.Add(this.lblLicenseTypeValue);
            this.panelDataNagware.Controls.Add(this.lblEvalDaysValue);
            this.panelDataNagware.Controls.Add(this.lblCriticalSecurity);
            this.panelDataNagware.Controls.Add(this.lblEventsProc);
            this.panelDataNagware.Controls.Add(this.lblCompScanned);
            this.panelDataNagware.Controls.Add(this.lblLicense);
            this.panelDataNagware.Controls.Add(this.lblLicenseTyoe);
            this.panelDataNagware.Controls.Add(this.lblEvalDays);
            this.panelDataNagware.Controls.Add(this.rchMessage);
            this.panelDataNagware.Location = new System.Drawing.Point(20, 59);
            this.panelDataNagware.Name = "panelDataNagware";
            this.panelDataNagware.Size = new System.Drawing.Size(620, 285);
            this.panelDataNagware.TabIndex = 13;
            // 
            // lnkLabelShowDetailsEval
            // 
            this.lnkLabelShowDetailsEval.AutoSize = true;
            this.lnkLabelShowDetailsEval.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkLabelShowDetailsEval.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkLabelShowDetailsEval.Location = new System.Drawing.Point(235, 50);
            this.lnkLabelShowDetailsEval.Name = "lnkLabelShowDetailsEval";
            this.lnkLabelShowDetailsEval.Size = new System.Drawing.Size(67, 13);
            this.lnkLabelShowDetailsEval.TabIndex = 24;
            this.lnkLabelShowDetailsEval.TabStop = true;
            this.lnkLabelShowDetailsEval.Text = "Show details";
            this.lnkLabelShowDetailsEval.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLabelShowDetailsEval_LinkClicked);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::General.Properties.Resources.source;
            this.pictureBox4.Location = new System.Drawing.Point(214, 48);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(17, 17);
            this.pictureBox4.TabIndex = 23;
            this.pictureBox4.TabStop = false;
            // 
            // linkResellerAboutToExpire
            // 
            this.linkResellerAboutToExpire.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkResellerAboutToExpire.AutoSize = true;
            this.linkResellerAboutToExpire.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkResellerAboutToExpire.Location = new System.Drawing.Point(235, 202);
            this.linkResellerAboutToExpire.Name = "linkResellerAboutToExpire";
            this.linkResellerAboutToExpire.Size = new System.Drawing.Size(98, 13);
            this.linkResellerAboutToExpire.TabIndex = 19;
            this.linkResellerAboutToExpire.TabStop = true;
            this.linkResellerAboutToExpire.Text = "nearest Contoso reseller";
            this.linkResellerAboutToExpire.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkResellerAboutToExpire_LinkClicked);
            // 
            // lblNoiseEvents
            // 
            this.lblNoiseEvents.AutoSize = true;
            this.lblNoiseEvents.ForeColor = System.Drawing.Color.Red;
            this.lblNoiseEvents.Location = new System.Drawing.Point(210, 153);
            this.lblNoiseEvents.Name = "lblNoiseEvents";
            this.lblNoiseEvents.Size = new System.Drawing.Size(84, 13);
            this.lblNoiseEvents.TabIndex = 22;
            this.lblNoiseEvents.Text = "Getting values...";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 153);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(194, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Number of noise events found              :";
            // 
            // linkResellerExpired
            // 
            this.linkResellerExpired.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkResellerExpired.AutoSize = true;
            this.linkResellerExpired.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkResellerExpired.Location = new System.Drawing.Point(211, 202);
            this.linkResellerExpired.Name = "linkResellerExpired";
            this.linkResellerExpired.Size = new System.Drawing.Size(98, 13);
            this.linkResellerExpired.TabIndex = 20;
            this.linkResellerExpired.TabStop = true;
            this.linkResellerExpired.Text = "nearest Contoso reseller";
            this.linkResellerExpired.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkResellerExpired_LinkClicked);
            // 
            // btnBuyNow
            // 
            this.btnBuyNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBuyNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBuyNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnBuyNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnBuyNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuyNow.ForeColor = System.Drawing.Color.White;
            this.btnBuyNow.Image = global::General.Properties.Resources.buynow;
            this.btnBuyNow.Location = new System.Drawing.Point(482, 247);
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.Size = new System.Drawing.Size(139, 32);
            this.btnBuyNow.TabIndex = 18;
            this.btnBuyNow.UseVisualStyleBackColor = true;
            this.btnBuyNow.Click += new System.EventHandler(this.btnBuyNow_Click);
            // 
            // btnExtendEval
            // 
            this.btnExtendEval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExtendEval.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExtendEval.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnExtendEval.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnExtendEval.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExtendEval.ForeColor = System.Drawing.Color.White;
            this.btnExtendEval.Image = global::General.Properties.Resources.extendeval;
            this.btnExtendEval.Location = new System.Drawing.Point(311, 242);
            this.btnExtendEval.Name = "btnExtendEval";
            this.btnExtendEval.Size = new System.Drawing.Size(169, 42);
            this.btnExtendEval.TabIndex = 17;
            this.btnExtendEval.UseVisualStyleBackColor = true;
            this.btnExtendEval.Click += new System.EventHandler(this.btnExtendEval_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::General.Properties.Resources.key16;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(214, 92);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            // 
            // linkEditLicenseKeyEval
            // 
            this.linkEditLicenseKeyEval.AutoSize = true;
            this.linkEditLicenseKeyEval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.linkEditLicenseKeyEval.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.linkEditLicenseKeyEval.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkEditLicenseKeyEval.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkEditLicenseKeyEval.Location = new System.Drawing.Point(231, 94);
            this.linkEditLicenseKeyEval.Name = "linkEditLicenseKeyEval";
            this.linkEditLicenseKeyEval.Size = new System.Drawing.Size(71, 13);
            this.linkEditLicenseKeyEval.TabIndex = 15;
            this.linkEditLicenseKeyEval.TabStop = true;
            this.linkEditLicenseKeyEval.Text = "Update key...";
            this.linkEditLicenseKeyEval.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEditLicenseKeyEval_LinkClicked);
            // 
            // lblLicenseValue
            // 
            this.lblLicenseValue.AutoSize = true;
            this.lblLicenseValue.ForeColor = System.Drawing.Color.Red;
            this.lblLicenseValue.Location = new System.Drawing.Point(210, 73);
            this.lblLicenseValue.Name = "lblLicenseValue";
            this.lblLicenseValue.Size = new System.Drawing.Size(75, 13);
            this.lblLicenseValue.TabIndex = 13;
            this.lblLicenseValue.Text = "EVALUATION";
            // 
            // lblEventsProcValue
            // 
            this.lblEventsProcValue.AutoSize = true;
            this.lblEventsProcValue.ForeColor = System.Drawing.Color.Red;
            this.lblEventsProcValue.Location = new System.Drawing.Point(210, 134);
            this.lblEventsProcValue.Name = "lblEventsProcValue";
            this.lblEventsProcValue.Size = new System.Drawing.Size(84, 13);
            this.lblEventsProcValue.TabIndex = 12;
            this.lblEventsProcValue.Text = "Getting values...";
            // 
            // lblCriticalSecurityValue
            // 
            this.lblCriticalSecurityValue.AutoSize = true;
            this.lblCriticalSecurityValue.ForeColor = System.Drawing.Color.Red;
            this.lblCriticalSecurityValue.Location = new System.Drawing.Point(210, 173);
            this.lblCriticalSecurityValue.Name = "lblCriticalSecurityValue";
            this.lblCriticalSecurityValue.Size = new System.Drawing.Size(84, 13);
            this.lblCriticalSecurityValue.TabIndex = 11;
            this.lblCriticalSecurityValue.Text = "Getting values...";
            // 
            // lblComputerScannedValue
            // 
            this.lblComputerScannedValue.AutoSize = true;
            this.lblComputerScannedValue.ForeColor = System.Drawing.Color.Red;
            this.lblComputerScannedValue.Location = new System.Drawing.Point(210, 116);
            this.lblComputerScannedValue.Name = "lblComputerScannedValue";
            this.lblComputerScannedValue.Size = new System.Drawing.Size(84, 13);
            this.lblComputerScannedValue.TabIndex = 10;
            this.lblComputerScannedValue.Text = "Getting values...";
            // 
            // lblLicenseTypeValue
            // 
            this.lblLicenseTypeValue.AutoSize = true;
            this.lblLicenseTypeValue.ForeColor = System.Drawing.Color.Red;
            this.lblLicenseTypeValue.Location = new System.Drawing.Point(210, 28);
            this.lblLicenseTypeValue.Name = "lblLicenseTypeValue";
            this.lblLicenseTypeValue.Size = new System.Drawing.Size(84, 13);
            this.lblLicenseTypeValue.TabIndex = 9;
            this.lblLicenseTypeValue.Text = "Getting values...";
            // 
            // lblEvalDaysValue
            // 
            this.lblEvalDaysValue.AutoSize = true;
            this.lblEvalDaysValue.ForeColor = System.Drawing.Color.Red;
            this.lblEvalDaysValue.Location = new System.Drawing.Point(210, 10);
            this.lblEvalDaysValue.Name = "lblEvalDaysValue";
            this.lblEvalDaysValue.Size = new System.Drawing.Size(84, 13);
            this.lblEvalDaysValue.TabIndex = 8;
            this.lblEvalDaysValue.Text = "Getting values...";
            // 
            // lblCriticalSecurity
            // 
            this.lblCriticalSecurity.AutoSize = true;
            this.lblCriticalSecurity.Location = new System.Drawing.Point(6, 173);
            this.lblCriticalSecurity.Name = "lblCriticalSecurity";
            this.lblCriticalSecurity.Size = new System.Drawing.Size(193, 13);
            this.lblCriticalSecurity.TabIndex = 6;
            this.lblCriticalSecurity.Text = "Number of critical events found            :";
            // 
            // lblEventsProc
            // 
            this.lblEventsProc.AutoSize = true;
            this.lblEventsProc.Location = new System.Drawing.Point(6, 134);
            this.lblEventsProc.Name = "lblEventsProc";
            this.lblEventsProc.Size = new System.Drawing.Size(194, 13);
            this.lblEventsProc.TabIndex = 5;
            this.lblEventsProc.Text = "Number of events processed                :";
            // 
            // lblCompScanned
            // 
            this.lblCompScanned.AutoSize = true;
            this.lblCompScanned.Location = new System.Drawing.Point(6, 116);
            this.lblCompScanned.Name = "lblCompScanned";
            this.lblCompScanned.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCompScanned.Size = new System.Drawing.Size(194, 13);
            this.lblCompScanned.TabIndex = 4;
            this.lblCompScanned.Text = "Event sources scanned to date            :";
            // 
            // lblLicense
            // 
            this.lblLicense.AutoSize = true;
            this.lblLicense.Location = new System.Drawing.Point(6, 73);
            this.lblLicense.Name = "lblLicense";
            this.lblLicense.Size = new System.Drawing.Size(193, 13);
            this.lblLicense.TabIndex = 2;
            this.lblLicense.Text = "License key                                          :";
            // 
            // lblLicenseTyoe
            // 
            this.lblLicenseTyoe.AutoSize = true;
            this.lblLicenseTyoe.Location = new System.Drawing.Point(6, 28);
            this.lblLicenseTyoe.Name = "lblLicenseTyoe";
            this.lblLicenseTyoe.Size = new System.Drawing.Size(193, 13);
            this.lblLicenseTyoe.TabIndex = 1;
            this.lblLicenseTyoe.Text = "License type                                         :";
            // 
            // lblEvalDays
            // 
            this.lblEvalDays.AutoSize = true;
            this.lblEvalDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEvalDays.Location = new System.Drawing.Point(6, 10);
            this.lblEvalDays.Name = "lblEvalDays";
            this.lblEvalDays.Size = new System.Drawing.Size(193, 13);
            this.lblEvalDays.TabIndex = 0;
            this.lblEvalDays.Text = "Evaluation days remaining                    :";
            // 
            // rchMessage
            // 
            this.rchMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rchMessage.BackColor = System.Drawing.Color.White;
            this.rchMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rchMessage.Cursor = System.Windows.Forms.Cursors.Default;
            this.rchMessage.Location = new System.Drawing.Point(9, 202);
            this.rchMessage.Name = "rchMessage";
            this.rchMessage.ReadOnly = true;
            this.rchMessage.Size = new System.Drawing.Size(589, 45);
            this.rchMessage.TabIndex = 7;
            this.rchMessage.Text = resources.GetString("rchMessage.Text");
            this.rchMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rchMessage_MouseMove);
            this.rchMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rchMessage_MouseDown);
            // 
            // menuLicenseExpired
            // 
            this.menuLicenseExpired.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enterLicenseKeyToolStripMenuItem,
            this.toolStripMenuItem2,
            this.visitWwwgficomForMoreInformationToolStripMenuItem,
            this.toolStripExtend,
            this.toolStripBuyNow,
            this.toolStripInvalidLicense});
            this.menuLicenseExpired.Name = "menuLicenseExpired";
            this.menuLicenseExpired.Size = new System.Drawing.Size(251, 120);
            // 
            // enterLicenseKeyToolStripMenuItem
            // 
            this.enterLicenseKeyToolStripMenuItem.Name = "enterLicenseKeyToolStripMenuItem";
            this.enterLicenseKeyToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.enterLicenseKeyToolStripMenuItem.Text = "&Enter license key...";
            this.enterLicenseKeyToolStripMenuItem.Click += new System.EventHandler(this.enterLicenseKeyToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(247, 6);
            // 
            // visitWwwgficomForMoreInformationToolStripMenuItem
            // 
            this.visitWwwgficomForMoreInformationToolStripMenuItem.Name = "visitWwwgficomForMoreInformationToolStripMenuItem";
            this.visitWwwgficomForMoreInformationToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.visitWwwgficomForMoreInformationToolStripMenuItem.Text = "&Find nearest Contoso Reseller…";
            this.visitWwwgficomForMoreInformationToolStripMenuItem.Visible = false;
            this.visitWwwgficomForMoreInformationToolStripMenuItem.Click += new System.EventHandler(this.visitWwwgficomForMoreInformationToolStripMenuItem_Click);
            // 
            // toolStripExtend
            // 
            this.toolStripExtend.Name = "toolStripExtend";
            this.toolStripExtend.Size = new System.Drawing.Size(250, 22);
            this.toolStripExtend.Text = "&Extend Evaluation...";
            this.toolStripExtend.Click += new System.EventHandler(this.toolStripExtend_Click);
            // 
            // toolStripBuyNow
            // 
            this.toolStripBuyNow.Name = "toolStripBuyNow";
            this.toolStripBuyNow.Size = new System.Drawing.Size(250, 22);
            this.toolStripBuyNow.Text = "&Buy Now...";
            this.toolStripBuyNow.Click += new System.EventHandler(this.toolStripBuyNow_Click);
            // 
            // toolStripInvalidLicense
            // 
            this.toolStripInvalidLicense.Name = "toolStripInvalidLicense";
            this.toolStripInvalidLicense.Size = new System.Drawing.Size(250, 22);
            this.toolStripInvalidLicense.Text = "Click here for more &information...";
            this.toolStripInvalidLicense.Visible = false;
            this.toolStripInvalidLicense.Click += new System.EventHandler(this.toolStripInvalidLicense_Click);
            // 
            // taskPadHeaderNoLine1
            // 
            this.taskPadHeaderNoLine1.BackColor = System.Drawing.Color.White;
            this.taskPadHeaderNoLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.taskPadHeaderNoLine1.Location = new System.Drawing.Point(0, 28);
            this.taskPadHeaderNoLine1.Name = "taskPadHeaderNoLine1";
            this.taskPadHeaderNoLine1.Size = new System.Drawing.Size(707, 44);
            this.taskPadHeaderNoLine1.TabIndex = 4;
            this.taskPadHeaderNoLine1.TabStop = false;
            this.taskPadHeaderNoLine1.Title = "Licensing";
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = System.Drawing.Color.White;
            this.headerPanelBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanelBorder.Location = new System.Drawing.Point(0, 0);
            this.headerPanelBorder.Name = "headerPanelBorder";
            this.headerPanelBorder.Size = new System.Drawing.Size(707, 28);
            this.headerPanelBorder.TabIndex = 5;
            this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
            this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
            // 
            // pnlCompList
            // 
            this.pnlCompList.Controls.Add(this.lvComputers);
            this.pnlCompList.Controls.Add(this.pnlHeader);
            this.pnlCompList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCompList.Location = new System.Drawing.Point(0, 441);
            this.pnlCompList.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.pnlCompList.Name = "pnlCompList";
            this.pnlCompList.Padding = new System.Windows.Forms.Padding(3);
            this.pnlCompList.Size = new System.Drawing.Size(707, 287);
            this.pnlCompList.TabIndex = 6;
            this.pnlCompList.Visible = false;
            // 
            // lvComputers
            // 
            this.lvComputers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvComputers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvComputers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderEventSource,
            this.columnHeaderGroup,
            this.columnHeaderType,
            this.columnHeaderOS,
            this.columnHeaderWinLog,
            this.columnHeaderW3C,
            this.columnHeaderSyslog,
            this.columnHeaderSNMPTraps,
            this.columnHeaderSql,
            this.columnHeaderAudit});
            this.lvComputers.FullRowSelect = true;
            this.lvComputers.Location = new System.Drawing.Point(15, 45);
            this.lvComputers.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.lvComputers.MultiSelect = false;
            this.lvComputers.Name = "lvComputers";
            this.lvComputers.Size = new System.Drawing.Size(669, 236);
            this.lvComputers.SmallImageList = this.imageList;
            this.lvComputers.TabIndex = 2;
            this.lvComputers.UseCompatibleStateImageBehavior = false;
            this.lvComputers.View = System.Windows.Forms.View.Details;
            this.lvComputers.VirtualMode = true;
            this.lvComputers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvComputers_ColumnClick);
            this.lvComputers.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvComputers_RetrieveVirtualItem);
            // 
            // columnHeaderEventSource
            // 
            this.columnHeaderEventSource.Text = "Event Source";
            this.columnHeaderEventSource.Width = 120;
            // 
            // columnHeaderGroup
            // 
            this.columnHeaderGroup.Text = "Group";
            this.columnHeaderGroup.Width = 120;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Licensing status";
            this.columnHeaderType.Width = 90;
            // 
            // columnHeaderOS
            // 
            this.columnHeaderOS.Text = "OS Type";
            // 
            // columnHeaderWinLog
            // 
            this.columnHeaderWinLog.Text = "Windows Event Logs";
            this.columnHeaderWinLog.Width = 100;
            // 
            // columnHeaderW3C
            // 
            this.columnHeaderW3C.Text = "W3C Logs";
            this.columnHeaderW3C.Width = 100;
            // 
            // columnHeaderSyslog
            // 
            this.columnHeaderSyslog.Text = "Syslog";
            this.columnHeaderSyslog.Width = 100;
            // 
            // columnHeaderSNMPTraps
            // 
            this.columnHeaderSNMPTraps.Text = "SNMP Traps";
            this.columnHeaderSNMPTraps.Width = 100;
            // 
            // columnHeaderSql
            // 
            this.columnHeaderSql.Text = "Sql Server Audit/Oracle Audit";
            this.columnHeaderSql.Width = 140;
            // 
            // columnHeaderAudit
            // 
            this.columnHeaderAudit.Text = "Audit";
            this.columnHeaderAudit.Width = 120;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "Computer16.ico");
            this.imageList.Images.SetKeyName(3, "db16.ico");
            this.imageList.Images.SetKeyName(4, "server16.ico");
            this.imageList.Images.SetKeyName(5, "serverDisable16.ico");
            this.imageList.Images.SetKeyName(6, "oracle32.png");
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblStatusNoServ);
            this.pnlHeader.Controls.Add(this.label1);
            this.pnlHeader.Controls.Add(this.pctBoxAddSources);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(3, 3);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(701, 37);
            this.pnlHeader.TabIndex = 3;
            // 
            // lblStatusNoServ
            // 
            this.lblStatusNoServ.AutoSize = true;
            this.lblStatusNoServ.Location = new System.Drawing.Point(43, 19);
            this.lblStatusNoServ.Name = "lblStatusNoServ";
            this.lblStatusNoServ.Size = new System.Drawing.Size(154, 13);
            this.lblStatusNoServ.TabIndex = 11;
            this.lblStatusNoServ.Text = "23 servers and 15 workstations";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(43, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Event sources list";
            // 
            // pctBoxAddSources
            // 
            this.pctBoxAddSources.Image = ((System.Drawing.Image)(resources.GetObject("pctBoxAddSources.Image")));
            this.pctBoxAddSources.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pctBoxAddSources.Location = new System.Drawing.Point(12, 3);
            this.pctBoxAddSources.Name = "pctBoxAddSources";
            this.pctBoxAddSources.Size = new System.Drawing.Size(28, 29);
            this.pctBoxAddSources.TabIndex = 9;
            this.pctBoxAddSources.TabStop = false;
            // 
            // backgroundWorkerFillComputers
            // 
            this.backgroundWorkerFillComputers.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerFillComputers_DoWork);
            this.backgroundWorkerFillComputers.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerFillComputers_RunWorkerCompleted);
            // 
            // pnlLicenseDetails
            // 
            this.pnlLicenseDetails.Controls.Add(this.borderedPanel);
            this.pnlLicenseDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLicenseDetails.Location = new System.Drawing.Point(0, 72);
            this.pnlLicenseDetails.Name = "pnlLicenseDetails";
            this.pnlLicenseDetails.Size = new System.Drawing.Size(707, 369);
            this.pnlLicenseDetails.TabIndex = 7;
            // 
            // LicensingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlCompList);
            this.Controls.Add(this.pnlLicenseDetails);
            this.Controls.Add(this.taskPadHeaderNoLine1);
            this.Controls.Add(this.headerPanelBorder);
            this.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.Name = "LicensingPage";
            this.Size = new System.Drawing.Size(707, 728);
            this.Load += new System.EventHandler(this.LicensingPage_Load);
            this.Leave += new System.EventHandler(this.LicensingPage_Leave);
            this.borderedPanel.ResumeLayout(false);
            this.borderedPanel.PerformLayout();
            this.panelValidData.ResumeLayout(false);
            this.panelValidData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panelDataInvalid.ResumeLayout(false);
            this.panelDataInvalid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.pnlInvalidKey.ResumeLayout(false);
            this.pnlInvalidKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panelDataNagware.ResumeLayout(false);
            this.panelDataNagware.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.menuLicenseExpired.ResumeLayout(false);
            this.pnlCompList.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxAddSources)).EndInit();
            this.pnlLicenseDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion


    }
}
