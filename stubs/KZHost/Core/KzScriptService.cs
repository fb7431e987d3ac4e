// Stand-in for the KZ host's script service (TelnoVik.KZ.Core): the script machine is the host's IXMachine service;
// script objects are new objects of the classes that stand in for them.
using System;
using XMachineLib;

namespace TelnoVik.KZ.Core
{
    internal class KzScriptService : IScriptService
    {
        private readonly IKZ _kz;

        public KzScriptService(IKZ kz)
        {
            _kz = kz;
        }

        public IXMachine GetXMachine()
        {
            return _kz.GetService<IXMachine>();
        }

        public T CreateScriptObject<T>()
        {
            var created = TypeFinder.Create(typeof(T), _kz);
            if (created == null)
                throw new InvalidOperationException($"Нет скриптового объекта {typeof(T).FullName}");
            return (T)created;
        }
    }
}
