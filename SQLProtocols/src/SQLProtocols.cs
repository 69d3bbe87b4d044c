using System;

/// <summary>
/// Provides the type descriptions of protocols that may be trafficked between the ESM and the Monitoring Probes.
/// </summary>
public class SQLProtocols 
{
	/// <summary>Instructs the Monitoring Probe to scan the database logs and return new events.</summary>
	/// <remarks>Default: Not applicable</remarks>
	public const String READ_SETTINGS_AND_SCAN = "ReadSettingsAndScan"; 

	/// <summary>Instructs the Monitoring Probe to stop the current scan.</summary>
	/// <remarks>Default: Not applicable</remarks>
	public const String STOP_SCAN = "StopScan";
}
