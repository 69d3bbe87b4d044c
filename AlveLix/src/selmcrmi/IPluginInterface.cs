using System;

namespace selmcrmi
{
	public interface IPluginInterface
	{
		string				ImplementorName			{ get; }

        UInt64				Initialize				(System.Object initializeObject);			//Initializes the class's procedures.
        UInt64				UnInitialize			(System.Object uninitializeObject);			//Uninitializes the class's procedures.

		/// <summary>
		/// dataProtocol names the format of inputObject; expectResults says whether the caller
		/// wants an object back.
		/// </summary>
		System.Object		ProcessData				(string dataProtocol, 
														 System.Object inputObject,
														 bool expectResults,
														 string senderName, 
														 bool sync);			//Processes Data using the identified Data Protocol.
	}
}
