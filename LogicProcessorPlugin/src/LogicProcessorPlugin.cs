/*
 * Registers three data protocols with the host configuration, then routes ProcessData calls by
 * protocol name to a native logic processor wrapper. A create request builds a native processor,
 * feeds it alert settings and maps a new Guid to its integer id. An events request looks up that
 * id, pushes the event data in, fetches alerts as a string and forwards them to the service
 * provider. A release request frees the native processor and drops its mapping. Initialize must
 * run first, since it creates the wrapper and stores the service provider. UnInitialize sets a
 * locked shutdown flag and shuts the wrapper down.
 */
using System;
using AlveLix;
using LogicProcessorDP;
using LogicProcessorWrapper;
using LANDETROLog;

namespace LogicProcessorPlugin
{
	public class LogicProcessorPlugin : IPluginInterface
	{
		/// <summary>
		/// Maps each Guid handed to callers to its native integer processor id; entries are added
		/// on create and removed on release.
		/// </summary>
		private System.Collections.Hashtable m_logicProcessors;
		private LogicProcessorWr m_processorWr;		
		private IPluginInterface m_sp;
		/// <summary>
		/// Read and written under lock(this), so ProcessData refuses new work once UnInitialize has
		/// begun.
		/// </summary>
		private Boolean m_shutdownInProgress;

		public LogicProcessorPlugin()
		{
			m_logicProcessors = new System.Collections.Hashtable();
			m_shutdownInProgress = false;
		}//LogicProcessorPlugin

		public string ImplementorName
		{
			get { return "Logic processor plugin"; }
		}//ImplementorName

		public ulong Initialize(object initializeObject)
		{
			ulong retVal = 0;
			try
			{
				// A wrong input type throws InvalidCastException here, which the catch turns into
				// uint.MaxValue.
				ConfigurationObject ConfigObj = (ConfigurationObject) initializeObject;
				
				// Protocol names are the type names, which ProcessData compares against
				// dataProtocol.
				ConfigObj.DataProtocols.Add(typeof(CreateLogicProcessor).Name);
				ConfigObj.DataProtocols.Add(typeof(ProcessEvents).Name);
				ConfigObj.DataProtocols.Add(typeof(ReleaseLogicProcessor).Name);

				m_processorWr = new LogicProcessorWr();

				m_sp = ConfigObj.ServiceProvider;

				// Without a service provider alerts could not be forwarded, so initialization
				// reports failure even though the wrapper already exists.
				if (m_sp == null)
					retVal = uint.MaxValue;
				else
					retVal = (ulong) m_processorWr.InitLogicProcessor();
			}
			catch(Exception e)
			{
				LANDETROLog.LANDETROLog.LogError("Exception on initialize: {0}.", e.Message);
				retVal = uint.MaxValue;
			}//catch
      
			return retVal;
		}//Initialize

		/// <summary>
		/// Wrapper exceptions are logged and swallowed, so a create request goes on even if alert
		/// setup fails.
		/// </summary>
		public void FeedAlertingSettings(int processorId, ProcessorType type)
		{
			try
			{
				m_processorWr.InitAlerts(processorId, (int)type);			
			}//try
			catch(Exception e)
			{
				LANDETROLog.LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
			}//catch
		}//FeedAlertingSettings

		public object ProcessData(String dataProtocol, object inputObject, bool expectResults, String senderName, 
			bool sync)
		{
			// Only the flag read is locked; the request body runs outside the lock.
			lock(this)
			{
				if (m_shutdownInProgress)
					return (ulong)uint.MaxValue;						
			}//lock

			// 0ul is returned when dataProtocol matches none of the three names, and after a
			// successful release.
			object retVal = 0ul;

			try
			{
				// Null before Initialize and after UnInitialize.
				if (m_processorWr == null)
				{
					LANDETROLog.LANDETROLog.LogWarning("Logic processor wrapper is null, failing ...");					
					return (ulong)uint.MaxValue;
				}//if

				//Create logic processor request
				if (dataProtocol == typeof(CreateLogicProcessor).Name)
				{					
					LANDETROLog.LANDETROLog.LogInfo("Creating logic processor ...");					

					//Reading the input parameters
					CreateLogicProcessor createInput = (CreateLogicProcessor) inputObject;					

					// Generating results
					CreateLogicProcessorResults createResults = 
						new CreateLogicProcessorResults();

					int processorId = m_processorWr.CreateProcessor((int)createInput.Type, createInput.ComputerName);					

					LANDETROLog.LANDETROLog.LogInfo("Processor created.");
					
					//Process alerting settings
					FeedAlertingSettings(processorId, createInput.Type);					

					LANDETROLog.LANDETROLog.LogInfo("Alerts settings provided ...");					

					//Verify result
					if (processorId >= 0)
					{
						createResults.ProcessorId = Guid.NewGuid();
						m_logicProcessors[createResults.ProcessorId] = processorId;						
						retVal = createResults;

						LANDETROLog.LANDETROLog.LogInfo("Processor id is: {0}.", createResults.ProcessorId);
					}//if
					else retVal = (ulong)uint.MaxValue;
				}//if

				//Process events request
				if (dataProtocol == typeof(ProcessEvents).Name)
				{					
					LANDETROLog.LANDETROLog.LogInfo("Processing events ...");					

					ProcessEvents processEventsInput = (ProcessEvents)inputObject;		
			
					// An unknown Guid gives null from the Hashtable, and the unboxing cast throws,
					// so the catch returns uint.MaxValue.
					int processorId = (int)m_logicProcessors[processEventsInput.ProcessorId];

					LANDETROLog.LANDETROLog.LogInfo("Invoking native processor, processor id is: {0}.", processorId);					

					m_processorWr.ProcessEvents(processorId, processEventsInput.Data);					

					LANDETROLog.LANDETROLog.LogInfo("Getting alerts ...");					

					//Get alerts from native Processor
					string strAlert = m_processorWr.GetAlerts(processorId);		

					LANDETROLog.LANDETROLog.LogInfo("Sending alerts ...");					

					// Hand alerts over to the service provider
					m_sp.ProcessData("TextSendAlert",strAlert, false, ImplementorName, false );										
					
					ProcessEventsResults processEventsResults = 
						new ProcessEventsResults();

					retVal = processEventsResults;
				}//if

				//Release logic processor request
				if (dataProtocol == typeof(ReleaseLogicProcessor).Name)
				{
					ReleaseLogicProcessor releaseInput = 
						(ReleaseLogicProcessor)inputObject;		

					LANDETROLog.LANDETROLog.LogInfo("Releasing logic processor, processor id is: {0}.", releaseInput.ProcessorId);

					int processorId = (int)m_logicProcessors[releaseInput.ProcessorId];
					m_processorWr.ReleaseProcessor(processorId);
					// The mapping is removed only after the native release returns without
					// throwing.
					m_logicProcessors.Remove(releaseInput.ProcessorId);
				}//if
			}//try
			catch(Exception e)
			{
				LANDETROLog.LANDETROLog.LogError("Exception on process data: {0}.", e.Message);
				retVal = (ulong)uint.MaxValue;
			}//catch
      
			return retVal;
		}//ProcessData

		public ulong UnInitialize(object uninitializeObject)
		{
			lock(this)
			{
				m_shutdownInProgress = true;
			}//lock

			// The flag is set first so later requests stop early; nulling the wrapper makes any
			// request past the flag check fail on the null check.
			m_processorWr.ShutDownLogicProcessor();
			m_processorWr = null;

			return 0;
		}//UnInitialize
	}//LogicProcessorPlugin
}//LogicProcessorPlugin
