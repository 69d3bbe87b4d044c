/*
 * Bundles branding, global config, licensing and resource-string objects with a data-protocol list
 * and a plugin service provider in one holder.
 */
using System.Collections;
using selmcrmi;                   // For Branding

namespace AlveLix
{
	public class ConfigurationObject
	{
		public selmcrmi.Branding Branding;
        public selmcrmi.GlobalConfig GlobalConfig;
        public selmcrmi.Licensing Licensing;
        public selmcrmi.ResStrings ResString;
        public ArrayList DataProtocols;
        public IPluginInterface ServiceProvider;

		public ConfigurationObject()
		{
			Branding = new selmcrmi.Branding();
			GlobalConfig = new selmcrmi.GlobalConfig();
			Licensing = new selmcrmi.Licensing();
			ResString = new selmcrmi.ResStrings();
            // Left null for callers to assign, so code that reads them must set or check them
            // first.
            DataProtocols = null;
            ServiceProvider = null;
		}
	}
}
