/*
 * Records one page: its basic data, the Windows Forms control that shows it, an initialization
 * flag and a DLL name. The control lives in a single field, so PageControl and PagesControl are
 * typed views of it that return null when the control is some other type.
 */
using System.Windows.Forms;
using CalvaTro.UI;

namespace CalvaTro.Data
{
	internal class PageData
	{
		private BasicPageData basicData;
		private System.Windows.Forms.Control control;
		private bool isInitialized;
        private string pageDll;

		public BasicPageData BasicData
		{
			get { 
                // Created lazily on first read, so this getter never returns null.
                if( basicData == null) basicData = new BasicPageData();
                return basicData; }
			set { basicData = value; }
		}

        public PageControl PageControl
        {
            get {
                if (control is PageControl)
					return control as PageControl;
				else
					return null;
            }
            set { control = value; }
        }
		public PagesControl PagesControl
		{
			get
			{
				if (control is PagesControl)
					return control as PagesControl;
				else
					return null;
			}
			set { control = value; }
		}
		public System.Windows.Forms.Control Control
		{
			get { return control; }
			set { control = value; }
		}

		public bool IsInitialized
		{
			get { return isInitialized; }
			set { isInitialized = value; }
		}

        public string PageDll
        {
            get { return pageDll; }
            set { pageDll = value; }
        }

		public PageData()
        {
        }
	}
}
