/*
 * Fills in and drives a license-status dialog built from a LicenseData snapshot passed to the
 * constructor. On Load it checks the license flags in a fixed order and uses the first match to
 * set the status line, the day-count label, the event counters and a read-only rich-text message.
 * Within that message it bolds key phrases and styles one phrase as a link, recording its
 * character range in two fields that the mouse handlers use for hit-testing. Clicking that phrase
 * sends a request through Framework, then re-reads the license data and runs Load again so the
 * dialog shows the new state. The buttons and link labels open URLs, and Buy Now also reports the
 * license state first.
 */
using System;
using System.Windows.Forms;
using CalvaTro;
using NSESMSettings.NSAdvancedSettings.NSAdvancedRequests;
using selmcrmi;
using System.Drawing;
using System.Globalization;
using CalvaTro.UI;
using Nagware.Properties;

namespace Nagware
{
    public partial class NWDialog : Form
    {
        /// <summary>
        /// Backing field for Framework. It is read both through the property and directly, so it
        /// must be assigned before Load reaches the licensed branch and before any link or
        /// rich-text click that sends a request; otherwise those calls dereference null.
        /// </summary>
        private IFramework framework;
        public IFramework Framework
        {
            get { return framework; }
            set { framework = value; }
        }

        /// <summary>
        /// Maps the license flags to a status code for StaticFunctions.MakeRequest. The code is 1
        /// for an active evaluation, short evaluation or resell license, 2 for any expired or
        /// invalid state, and 0 otherwise, for example when licensed. DaysPassed is sent along
        /// unchanged.
        /// </summary>
        private void CallHome()
        {
            int Status = 0;
            // Active states are checked before expired ones, so if both kinds of flag were set the
            // code would be 1.
            if (licenseData.IsEval
                || licenseData.IsShortEval
                || licenseData.IsResell)
            {
                Status = 1;
            }
            else if (licenseData.IsEvalExp
                || licenseData.IsShortEvalExp
                || licenseData.IsResellExp
                || licenseData.IsInvalid)
            {
                Status = 2;
            }
            StaticFunctions.MakeRequest(5, Status, licenseData.DaysPassed, "");
        }

        /// <summary>
        /// InitializeComponent runs first so every control exists before Load. The license snapshot
        /// is stored for use by Load, CallHome and the other handlers.
        /// </summary>
        public NWDialog(LicenseData licenseData)
        {
            InitializeComponent();
            this.licenseData = licenseData;
        }

        /// <summary>
        /// Start and end character indexes of the clickable phrase in rchTextBoxEval; -1 means no
        /// clickable phrase, and the mouse handlers then do nothing. Both bounds are inclusive, so
        /// with a phrase at index 20 and length 4 the end is 24 and indexes 20 through 24 count as
        /// hits.
        /// </summary>
        private int selectionClickHereStart = -1;
        private int selectionClickHereEnd = -1;

        /// <summary>
        /// Also re-run by UpdateDialog after the license changes, so it first restores several
        /// controls to defaults. Only the first matching flag in the else-if chain is used. If no
        /// flag matches, the dialog keeps the defaults and the designer text.
        /// </summary>
        private void NWDialog_Load(object sender, EventArgs e)
        {
            // The window title comes from the branding property ProductNameLong, not from the
            // resource file.
            Branding br = new Branding();
            this.Text=br.GetProperty("ProductNameLong");

            // One bold copy of the message font, shared by every bold phrase in the branch chosen
            // below.
            Font boldFont = new Font(rchTextBoxEval.Font, FontStyle.Bold);
            linkResselerLinkNotExpired.Visible = false;
            linkResellExpired.Visible = false;
            btnBuyNow.Visible = true;
            pnlInvalidKey.Visible = false;

            // Cleared so a reload into a state that sets no phrase cannot hit-test against the old
            // range.
            selectionClickHereEnd = -1;
            selectionClickHereStart = -1;

            // Resets the box to a regular black font before new text is assigned, so formatting
            // from an earlier load does not carry over as the base style.
            rchTextBoxEval.Font = new Font(rchTextBoxEval.Font, FontStyle.Regular);
            rchTextBoxEval.ForeColor = Color.Black;

            DateTime expDate;

            if (licenseData.IsShortEval)
            {
                labelStatus.ForeColor = Color.Black;
                // Days left is EvaluationDays minus DaysPassed, for example 14 minus 10 gives 4,
                // inserted as text into the status format string.
                labelStatus.Text = String.Format(Resources.StatusShortEvaluation, (licenseData.EvaluationDays - licenseData.DaysPassed).ToString());
                rchTextBoxEval.Text = Resources.MessageLicAboutToExpireShort;
                // Assigning Text replaces the content. Selecting all and setting a regular black
                // font then clears any bold or underline left in the control before the phrases
                // are styled again.
                rchTextBoxEval.SelectAll();
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Regular);
                rchTextBoxEval.SelectionColor = Color.Black;
                rchTextBoxEval.Visible = true;
                DateTime dtNow = DateTime.Now;
                // The date shown next to the day count is today plus a day offset computed from
                // DaysPassed.
                dtNow = dtNow.AddDays(10- licenseData.DaysPassed);

                lblEvalDays.Text = String.Format(Resources.DaysLeftAboutToExpire, (licenseData.EvaluationDays - licenseData.DaysPassed).ToString(), dtNow.ToShortDateString());

                // Find selects the matched phrase and returns its index, so the SelectionFont that
                // follows styles only that phrase.
                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.ExtendEvaluationMessage);
                rchTextBoxEval.SelectionFont = boldFont;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.BuyNowMessage);
                rchTextBoxEval.SelectionFont = boldFont;

                // The "here" phrase is drawn underlined in RoyalBlue to look like a link, and its
                // position is recorded next for the mouse handlers.
                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.HereString);
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Underline);
                rchTextBoxEval.SelectionColor = Color.RoyalBlue;

                selectionClickHereStart = rchTextBoxEval.SelectionStart;
                // The end is the start plus the phrase length, which makes it one past the last
                // character; the inclusive check in the mouse handlers therefore also accepts that
                // next index.
                selectionClickHereEnd = rchTextBoxEval.SelectionStart + Resources.HereString.Length;


                // Every branch except the licensed one fills the four counters in the same way
                // from the LicenseData totals.
                lblCompScanned.Text = String.Format(Resources.EventSourceMessage, licenseData.TotalComputersScanned.ToString());
                lblTotalEvAchived.Text = String.Format(Resources.EventsTotal, licenseData.TotalEvents.ToString());
                lblCriticalSecurity.Text = String.Format(Resources.EventsTotalCritical, licenseData.TotalCriticalEvents.ToString());
                lblNoiseEvents.Text = String.Format(Resources.EventsTotalNoise, licenseData.TotalNoiseEvents.ToString());
            }
            else if (licenseData.IsShortEvalExp)
            {
                
                labelStatus.ForeColor = Color.Red;
                labelStatus.Text = Resources.StatusLicExpired;
                expDate = DateTime.Now;
                // Today plus (EvaluationDays minus DaysPassed) gives the expiry date. With 14
                // evaluation days and 20 days passed, it is six days ago.
                expDate = expDate.AddDays(-licenseData.DaysPassed + licenseData.EvaluationDays);
                // An expired license always shows zero days left, together with the computed
                // expiry date.
                lblEvalDays.Text = String.Format(Resources.DaysLeftLicExpired, "0", expDate.ToShortDateString());
                rchTextBoxEval.Visible = true;
                rchTextBoxEval.Text = Resources.MessageLicExpiredShort;
                rchTextBoxEval.SelectAll();
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Regular);
                rchTextBoxEval.SelectionColor = Color.Black;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.BuyNowMessage);
                rchTextBoxEval.SelectionFont = boldFont;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.ExtendEvaluationMessage);
                rchTextBoxEval.SelectionFont = boldFont;


                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.HereString);
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Underline);
                rchTextBoxEval.SelectionColor = Color.RoyalBlue;

                selectionClickHereStart = rchTextBoxEval.SelectionStart;
                selectionClickHereEnd = rchTextBoxEval.SelectionStart + Resources.HereString.Length;

                lblCompScanned.Text = String.Format(Resources.EventSourceMessage, licenseData.TotalComputersScanned.ToString());
                lblTotalEvAchived.Text = String.Format(Resources.EventsTotal, licenseData.TotalEvents.ToString());
                lblCriticalSecurity.Text = String.Format(Resources.EventsTotalCritical, licenseData.TotalCriticalEvents.ToString());
                lblNoiseEvents.Text = String.Format(Resources.EventsTotalNoise, licenseData.TotalNoiseEvents.ToString());
            }
            else if (licenseData.IsEval)
            {
                labelStatus.ForeColor = Color.Black;
                labelStatus.Text = String.Format(Resources.StatusLicAboutToExpire, (licenseData.EvaluationDays - licenseData.DaysPassed).ToString());

                rchTextBoxEval.Visible = true;
                rchTextBoxEval.Text = Resources.MessageLicExtendedAboutToExpire;
                rchTextBoxEval.SelectAll();
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Regular);
                rchTextBoxEval.SelectionColor = Color.Black;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.BuyNowMessage);
                rchTextBoxEval.SelectionFont = boldFont;

                // Extended evaluation and invalid keys use ClickHereString as the link phrase
                // instead of HereString.
                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.ClickHereString);
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Underline);
                rchTextBoxEval.SelectionColor = Color.RoyalBlue;

                selectionClickHereStart = rchTextBoxEval.SelectionStart;
                selectionClickHereEnd = rchTextBoxEval.SelectionStart + Resources.ClickHereString.Length;

                // The extend button is hidden here because an extended evaluation offers no
                // further extension. Short-evaluation states leave it visible.
                btnExtendEval.Visible = false;
                DateTime dtNow = DateTime.Now;
                // The expiry date is today plus the remaining days, for example 30 evaluation days
                // with 25 passed gives five days from now.
                dtNow = dtNow.AddDays(licenseData.EvaluationDays - licenseData.DaysPassed);

                lblEvalDays.Text = String.Format(Resources.DaysLeftAboutToExpire, (licenseData.EvaluationDays - licenseData.DaysPassed).ToString(), dtNow.ToShortDateString());

                lblCompScanned.Text = String.Format(Resources.EventSourceMessage, licenseData.TotalComputersScanned.ToString());
                lblTotalEvAchived.Text = String.Format(Resources.EventsTotal, licenseData.TotalEvents.ToString());
                lblCriticalSecurity.Text = String.Format(Resources.EventsTotalCritical, licenseData.TotalCriticalEvents.ToString());
                lblNoiseEvents.Text = String.Format(Resources.EventsTotalNoise, licenseData.TotalNoiseEvents.ToString());
            }
            else if (licenseData.IsEvalExp)
            {
                labelStatus.ForeColor = Color.Red;
                labelStatus.Text = Resources.StatusLicExpired;

                rchTextBoxEval.Visible = true;
                rchTextBoxEval.Text = Resources.MessageLicExtendedExpired;
                rchTextBoxEval.SelectAll();
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Regular);
                rchTextBoxEval.SelectionColor = Color.Black;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.BuyNowMessage);
                rchTextBoxEval.SelectionFont = boldFont;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.ClickHereString);
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Underline);
                rchTextBoxEval.SelectionColor = Color.RoyalBlue;

                selectionClickHereStart = rchTextBoxEval.SelectionStart;
                selectionClickHereEnd = rchTextBoxEval.SelectionStart + Resources.ClickHereString.Length;

                btnExtendEval.Visible = false;

                expDate = DateTime.Now;
                expDate = expDate.AddDays(licenseData.EvaluationDays - licenseData.DaysPassed);
                lblEvalDays.Text = String.Format(Resources.DaysLeftLicExpired, "0", expDate.ToShortDateString());

                lblCompScanned.Text = String.Format(Resources.EventSourceMessage, licenseData.TotalComputersScanned.ToString());
                lblTotalEvAchived.Text = String.Format(Resources.EventsTotal, licenseData.TotalEvents.ToString());
                lblCriticalSecurity.Text = String.Format(Resources.EventsTotalCritical, licenseData.TotalCriticalEvents.ToString());
                lblNoiseEvents.Text = String.Format(Resources.EventsTotalNoise, licenseData.TotalNoiseEvents.ToString());
            }
            else if (licenseData.IsResell)
            {
                labelStatus.ForeColor = Color.Black;
                labelStatus.Text = String.Format(Resources.StatusLicAboutToExpire, (licenseData.EvaluationDays - licenseData.DaysPassed).ToString());

                DateTime dtNow = DateTime.Now;
                dtNow = dtNow.AddDays(licenseData.EvaluationDays - licenseData.DaysPassed);
                lblEvalDays.Text = String.Format(Resources.DaysLeftAboutToExpire, (licenseData.EvaluationDays - licenseData.DaysPassed).ToString(), dtNow.ToShortDateString());

                rchTextBoxEval.Visible = true;
                rchTextBoxEval.Text = Resources.MessageLicResellerAboutToExpire;
                rchTextBoxEval.SelectAll();
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Regular);
                rchTextBoxEval.SelectionColor = Color.Black;

                // The link phrase is searched for in lower case here. The recorded end still uses
                // the length of ClickHereString, which lowering does not change.
                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.ClickHereString.ToLower(CultureInfo.InvariantCulture));
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Underline);
                rchTextBoxEval.SelectionColor = Color.RoyalBlue;

                selectionClickHereStart = rchTextBoxEval.SelectionStart;
                selectionClickHereEnd = rchTextBoxEval.SelectionStart + Resources.ClickHereString.Length;

                btnExtendEval.Visible = false;
                // Reseller licenses hide both purchase buttons and show the reseller link label
                // instead.
                btnBuyNow.Visible = false;
                lblCompScanned.Text = String.Format(Resources.EventSourceMessage, licenseData.TotalComputersScanned.ToString());
                lblTotalEvAchived.Text = String.Format(Resources.EventsTotal, licenseData.TotalEvents.ToString());
                lblCriticalSecurity.Text = String.Format(Resources.EventsTotalCritical, licenseData.TotalCriticalEvents.ToString());
                lblNoiseEvents.Text = String.Format(Resources.EventsTotalNoise, licenseData.TotalNoiseEvents.ToString());
                linkResselerLinkNotExpired.Visible = true;
                // Brought to the front so it draws above any control it overlaps inside
                // panelEvalKey.
                linkResselerLinkNotExpired.BringToFront();
            }
            else if (licenseData.IsResellExp)
            {
                labelStatus.ForeColor = Color.Red;
                labelStatus.Text = Resources.StatusLicExpired;

                expDate = DateTime.Now;
                expDate = expDate.AddDays(licenseData.EvaluationDays - licenseData.DaysPassed);
                lblEvalDays.Text = String.Format(Resources.DaysLeftLicExpired, "0", expDate.ToShortDateString());

                rchTextBoxEval.Visible = true;
                rchTextBoxEval.Text = Resources.MessageLicResselerExpired;
                rchTextBoxEval.SelectAll();
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Regular);
                rchTextBoxEval.SelectionColor = Color.Black;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.ClickHereString.ToLower(CultureInfo.InvariantCulture));
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Underline);
                rchTextBoxEval.SelectionColor = Color.RoyalBlue;

                selectionClickHereStart = rchTextBoxEval.SelectionStart;
                selectionClickHereEnd = rchTextBoxEval.SelectionStart + Resources.ClickHereString.Length;

                btnExtendEval.Visible = false;
                btnBuyNow.Visible = false;

                lblCompScanned.Text = String.Format(Resources.EventSourceMessage, licenseData.TotalComputersScanned.ToString());
                lblTotalEvAchived.Text = String.Format(Resources.EventsTotal, licenseData.TotalEvents.ToString());
                lblCriticalSecurity.Text = String.Format(Resources.EventsTotalCritical, licenseData.TotalCriticalEvents.ToString());
                lblNoiseEvents.Text = String.Format(Resources.EventsTotalNoise, licenseData.TotalNoiseEvents.ToString());
                // For the expired reseller state the other link label is shown, which opens the
                // same reseller URL.
                linkResellExpired.Visible = true;
            }
            else if (licenseData.IsInvalid)
            {
                labelStatus.ForeColor = Color.Red;
                labelStatus.Text = Resources.StatusInvalidKey;

                rchTextBoxEval.Visible = true;
                // The invalid-key message takes Environment.NewLine as its first format argument,
                // placing a line break at that point.
                rchTextBoxEval.Text = String.Format(Resources.MessageLicInvalid, Environment.NewLine);
                rchTextBoxEval.SelectAll();
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Regular);
                rchTextBoxEval.SelectionColor = Color.Black;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.BuyNowMessage);
                rchTextBoxEval.SelectionFont = boldFont;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.NoteString);
                rchTextBoxEval.SelectionFont = boldFont;

                rchTextBoxEval.SelectionStart = rchTextBoxEval.Find(Resources.ClickHereString);
                rchTextBoxEval.SelectionFont = new Font(rchTextBoxEval.Font, FontStyle.Underline);
                rchTextBoxEval.SelectionColor = Color.RoyalBlue;

                selectionClickHereStart = rchTextBoxEval.SelectionStart;
                selectionClickHereEnd = rchTextBoxEval.SelectionStart + Resources.ClickHereString.Length;

                btnExtendEval.Visible = false;
                // An invalid key shows fixed text instead of a day count and date.
                lblEvalDays.Text = Resources.InvalidLicense;

                lblCompScanned.Text = String.Format(Resources.EventSourceMessage, licenseData.TotalComputersScanned.ToString());
                lblTotalEvAchived.Text = String.Format(Resources.EventsTotal, licenseData.TotalEvents.ToString());
                lblCriticalSecurity.Text = String.Format(Resources.EventsTotalCritical, licenseData.TotalCriticalEvents.ToString());
                lblNoiseEvents.Text = String.Format(Resources.EventsTotalNoise, licenseData.TotalNoiseEvents.ToString());
            }
            else if (licenseData.IsLicensed)
            {
                // A licensed state shows nothing. It sends a select request with true and a null
                // argument, then closes the form from inside Load, before the user sees it.
                Framework.SendRequest("plnware", "idGeneral", "select", true, null);
                this.Close();
            }
           

            
        }

        private void btnExtendEval_Click(object sender, EventArgs e)
        {
            // Passes the URL built by CreateURL(true) to Process.Start, which opens it with the
            // shell's default handler.
            System.Diagnostics.Process.Start(StaticFunctions.CreateURL(true));
        }

     

        
        private void linkResellExpired_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the reseller URL taken from O_AdvancedRequests.Link_Resellers.
            System.Diagnostics.Process.Start(O_AdvancedRequests.Link_Resellers);
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            // Reports the license state through CallHome before opening the purchase URL, which is
            // built with CreateURL(false).
            CallHome();
            System.Diagnostics.Process.Start(StaticFunctions.CreateURL(false));
        }

        private void linkResselerLinkNotExpired_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(O_AdvancedRequests.Link_Resellers);
        }

        private void lnkEditLicenseKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Sends the same license-update request as EnterLicenseKey, then reloads the dialog.
            Framework.SendRequest("plnware", "idGeneral", "select", false, "updateLic");
            UpdateDialog();
        }

        /// <summary>
        /// Reads a new LicenseData snapshot and runs the Load handler again with placeholder
        /// arguments. Load only reads the stored field, so the sender and event arguments are
        /// unused.
        /// </summary>
        private void UpdateDialog()
        {
            licenseData = StaticFunctions.GetLicenseData();
            NWDialog_Load(new object(), new EventArgs());
        }

        /// <summary>
        /// Starts the license-key flow only when the clicked character index falls within the
        /// recorded phrase range.
        /// </summary>
        private void rchTextBoxEval_MouseDown(object sender, MouseEventArgs e)
        {
            if (selectionClickHereStart==-1)
                return;
            int charIndex;
            // GetCharIndexFromPosition returns the character nearest the point, so a click in
            // blank space beside the phrase can still map into the range.
            charIndex = rchTextBoxEval.GetCharIndexFromPosition(e.Location);
            if ((selectionClickHereStart <= charIndex) && (charIndex <= selectionClickHereEnd))
            {
                EnterLicenseKey();
                // Collapses the selection to the start after the reload, so the click leaves no
                // text highlighted.
                rchTextBoxEval.SelectionStart = 0;
                rchTextBoxEval.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Asks the framework to open license entry with the updateLic argument. The dialog is then
        /// refreshed at once from StaticFunctions.GetLicenseData, so it reflects whatever state
        /// that call returns.
        /// </summary>
        private void EnterLicenseKey()
        {
            Framework.SendRequest("plnware", "idGeneral", "select", false, "updateLic");
            UpdateDialog();
        }

        /// <summary>
        /// Shows a hand cursor over the recorded phrase and the default cursor elsewhere, using the
        /// same inclusive range test as the mouse-down handler.
        /// </summary>
        private void rchTextBoxEval_MouseMove(object sender, MouseEventArgs e)
        {
            if (selectionClickHereStart == -1)
                return;
            int charIndex;
            
            charIndex = rchTextBoxEval.GetCharIndexFromPosition(e.Location);
            if ((selectionClickHereStart <= charIndex) && (charIndex <= selectionClickHereEnd))
            {
                rchTextBoxEval.Cursor = Cursors.Hand;
            }
            else
            {
                rchTextBoxEval.Cursor = Cursors.Default;
            }

        }

       

        private void lnkInvalidKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
           // Uses the framework field directly rather than the property, and sends the
           // showInvalidLicenseLink argument without reloading the dialog.
           framework.SendRequest("plnware", "idGeneral", "select", false, "showInvalidLicenseLink");

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Calls AdvancedCallHome.CallLandetroKey.
            AdvancedCallHome.CallLandetroKey();
        }


    }
}
