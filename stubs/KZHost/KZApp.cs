// Stand-in for the KZ host's KZApp (TelnoVik.KZ).
using System;
using System.Collections.Generic;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ
{
    /// <summary>
    /// The host application object. GetService finds a class that implements the asked interface (in KZHost first,
    /// then in the other loaded assemblies, the add-in's among them), creates it once per KZApp with its public
    /// constructor taking (IKZ) or none, and hands the same object out afterwards.
    /// </summary>
    public class KZApp : IKZ
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        /// <param name="attached">Whether the object is made for a call from the host's scripts; the stand-in serves the
        /// same data from KZ_HOME either way.</param>
        public KZApp(bool attached)
        {
        }

        public T GetService<T>()
        {
            lock (_services)
            {
                if (_services.TryGetValue(typeof(T), out var service))
                    return (T)service;
                service = TypeFinder.Create(typeof(T), this);
                if (service == null)
                    throw new InvalidOperationException($"Служба {typeof(T).FullName} не найдена");
                _services[typeof(T)] = service;
                return (T)service;
            }
        }
    }
}
