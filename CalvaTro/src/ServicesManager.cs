using System;
using System.Collections.Generic;

namespace CalvaTro
{
	/// <summary>
	/// Maps a requested type to an implementation type and keeps one shared instance per requested
	/// type, created on first request.
	/// </summary>
	public class ServicesManager
	{
		private Dictionary<Type, Type> registerdTypes;
		private Dictionary<Type, object> services;
		public ServicesManager()
		{
			this.registerdTypes = new Dictionary<Type, Type>();
			this.services = new Dictionary<Type, object>();
		}
		/// <summary>
		/// Returns the cached instance, creates and caches it on first request, or returns null
		/// when the type was never registered.
		/// </summary>
		public object GetService(Type type)
		{
			if (services.ContainsKey(type))
			{
				return this.services[type];
			}
			else
			{
				if (registerdTypes.ContainsKey(type))
				{
					//return new instance
					Type serviceType = this.registerdTypes[type];
					// The implementation needs a public parameterless constructor, because no
					// arguments are passed.
					object service = Activator.CreateInstance(serviceType);
					this.services.Add(type, service);
					return service;
				}
			}
			return null;
		}
		/// <summary>
		/// when you register a service that takes no constructor params
		/// </summary>
		/// <param name="type"></param>
		public void RegisterService(Type type)
		{
			this.RegisterService(type, type);
		}
		/// <summary>
		/// use this method if you want this type to match another type 
		/// for example if you have an interface IsomeRequiredService to match with class SomeRequiredServiceImpl
		/// </summary>
		/// <param name="registeredType"></param>
		/// <param name="objectType"></param>
		public void RegisterService(Type registeredType, Type objectType)
		{
			// Registering the same requested type twice throws, because Dictionary.Add rejects
			// duplicate keys.
			this.registerdTypes.Add(registeredType, objectType);
		}
	}
}
