/*
 * Declares a serializable class with no fields, only a parameterless constructor.
 */
using System;

namespace SyslogDataProtocols
{
	[Serializable]
	public class SyslogStartServer
	{
		public SyslogStartServer()
		{
		}
	}
}
