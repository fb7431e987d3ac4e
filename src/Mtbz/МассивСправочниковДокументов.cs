namespace TelnoVik.KZ.COM.Mtbz {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="МассивСправочниковДокументов", Namespace="http://imc.parus-s.ru", ItemName="СправочникиДокументы")]
    public class МассивСправочниковДокументов : System.Collections.Generic.List<СправочникДокумент> {
    }
}
