// Stand-in for the KZ host's IXMachine (XMachineLib): the host's script engine. XMachineClass (XMachineClass.cs) is the
// stand-in behind it: it runs no script but answers from the file KZ_HOME/scripts.xml (see stubs/README.lib.md).
namespace XMachineLib
{
    public interface IXMachine
    {
        /// <summary>
        /// Runs script source (a text or a block from CreateBlock); args are pairs of a variable's name and its value.
        /// The value the script returns.
        /// </summary>
        object Evaluate(object code, params object[] args);

        /// <summary>Calls the script function name with args; the value it returns.</summary>
        object Call(string name, params object[] args);

        /// <summary>Compiles script source once for repeated Evaluate.</summary>
        object CreateBlock(string source);

        void LoadModule(string module);
        void UnloadModule(string module);
    }
}
