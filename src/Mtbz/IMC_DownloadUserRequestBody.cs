namespace TelnoVik.KZ.COM.Mtbz {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class IMC_DownloadUserRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string NameUser;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string PasswordUser;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string TapeDownload;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string LPU;
        
        public IMC_DownloadUserRequestBody() {
        }
        
        public IMC_DownloadUserRequestBody(string NameUser, string PasswordUser, string TapeDownload, string LPU) {
            this.NameUser = NameUser;
            this.PasswordUser = PasswordUser;
            this.TapeDownload = TapeDownload;
            this.LPU = LPU;
        }
    }
}
