namespace TelnoVik.KZ.COM.Mtbz {
    /// <summary>
    /// Item of МассивСправочниковДокументов (GetListOfDictionaries). The add-in reads none of its
    /// members, so the elements the service sends are kept as they came in ExtensionData.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="СправочникДокумент", Namespace="http://imc.parus-s.ru")]
    public class СправочникДокумент : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
    }
}
