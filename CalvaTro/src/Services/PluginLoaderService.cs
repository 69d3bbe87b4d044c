/*
 * Loads a DLL from disk and returns an instance of its first public, non-abstract type marked with
 * PageAttribute or PagePartAttribute, if that instance is a UI.PageControl. Each failure (missing
 * file, load or type-listing error, no marked type, construction error, wrong base type) is logged
 * through LANDETROLog and turns into a null result instead of an exception.
 */
using System;
using System.IO;
using System.Reflection;
using GarreNo;

namespace CalvaTro.Services
{
	internal class PluginLoaderService
	{
		public UI.PageControl LoadPlugin(string dllPath)
		{
			if (File.Exists(dllPath)) 
			{
				//Load The File into an Assembly Object
				Assembly objModule;
				Type[] types;
				try
				{
					objModule = Assembly.LoadFrom(dllPath);
					// GetTypes can throw when some types in the module fail to load, and the catch
					// below then rejects the whole module.
					types = objModule.GetTypes();
				}
				catch (Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Error, "Failed to load the module " + dllPath + ": " + ex.Message);
					return null;
				}
                
				//Find the Class
                foreach (Type t in types) 
				{
					// Types are checked in the order GetTypes returns them and the first match
					// wins; for each type, PageAttribute is tested before PagePartAttribute.
					if (t.IsPublic) 
					{
						if (!t.IsAbstract) 
						{
							object[] attributes = t.GetCustomAttributes(typeof(PageAttribute), false);
							if ((attributes != null && attributes.Length > 0))
							{
								return this.CreateObject(objModule.GetType(t.ToString()));
							}

							attributes = t.GetCustomAttributes(typeof(PagePartAttribute), false);
							if ((attributes != null && attributes.Length > 0))
							{
								return this.CreateObject(objModule.GetType(t.ToString()));
							}
						}
					}
				}
				
				LANDETROLog.LogEntry(LANDETROLogType.Error, "Failed to load the plugin implementation from the module " + dllPath);
			}
			else
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error, "The plugin " + dllPath + " doesn't exist");
			}

			return null;
		}

		private UI.PageControl CreateObject(Type type)
		{
			try
			{
				// Activator.CreateInstance needs a public parameterless constructor; if there is
				// none, it throws and the failure is logged below.
				object obj = Activator.CreateInstance(type);
				if (obj is UI.PageControl)
				{
					return obj as UI.PageControl;
				}
				else 
				{
					LANDETROLog.LogEntry(LANDETROLogType.Error, "The plugin control is not a PageControl");
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error, "Failed to create plugin object. {0}" , ex.Message);
			}

			return null;
		}
	}
}
