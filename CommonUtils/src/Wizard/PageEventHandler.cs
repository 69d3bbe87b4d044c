namespace CommonUtils.Wizard
{
	public delegate void PageEventHandler(object sender, PageEventArgs e);
}
