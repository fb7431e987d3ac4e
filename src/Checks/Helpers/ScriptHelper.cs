/*
 * Runs script text through an XMachine, compiling each distinct source into a block once and
 * caching it, so repeated Evaluate calls with the same text reuse that block. Call passes its name
 * straight to the machine without caching.
 */
using System.Collections;
using XMachineLib;

namespace TelnoVik.KZ.COM.Checks.Helpers
{
    public class ScriptHelper
    {
        public ScriptHelper(IXMachine xMachine)
        {
            _scriptTable = new Hashtable();
            XMachine = xMachine;
        }

        /// <summary>
        /// The machine and the cache are both static and shared by all instances; each constructor
        /// call replaces the machine and starts a new, empty cache.
        /// </summary>
        private static IXMachine XMachine { get; set; }

        private object CreateBlock(string source)
        {
            if (!_scriptTable.ContainsKey(source))
                _scriptTable.Add(source, XMachine.CreateBlock(source));
            return _scriptTable[source];
        }


        public T Evaluate<T>(object code, params object[] args)
        {
            return (T)XMachine.Evaluate(CreateBlock((string)code), args);
        }

        public T Call<T>(string code, params object[] args)
        {
            return (T)XMachine.Call(code, args);
        }

        private static Hashtable _scriptTable;
    }
}
