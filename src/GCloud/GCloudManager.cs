/*
 * Lets COM clients create an empty payroll object, fill it, and write it to a UTF-8 XML file with
 * a Payroll root element and an XML declaration.
 */
namespace TelnoVik.KZ.COM.GCloud
{
    using System.Runtime.InteropServices;

    using NLog;

    using TelnoVik.KZ.COM.Forms;
    using TelnoVik.KZ.Common.XmlSerialization;
    using TelnoVik.KZ.Core;
    using TelnoVik.KZ.Core.Helpers;
    using TelnoVik.KZ.Integration.GCloud;
    using TelnoVik.KZ.Integration.GCloud.ComVisibleData;
    using TelnoVik.KZ.Integration.GCloud.ComVisibleData.Parameters;

    /// <summary>
    /// Интеграция с облачным сервисом
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class GCloudManager
    {
        private readonly IKZ _ikz;
        private readonly IOptions _options;

        public GCloudManager(IKZ ikz)
        {
            _ikz = ikz;
            _options = _ikz.GetService<IOptions>();
        }

        public object CreatePayroll()
        {
            return new PayrollType();
        }
    
        /// <summary>
        /// The argument is cast to PayrollType, so any other type throws an InvalidCastException
        /// instead of being skipped. A blank or whitespace namespace is passed on as null.
        /// </summary>
        public void SerializeFuf(string nameFile, object payroll, string defnamespace = null)
        {
            GenericSerializer.CreateSerializer<PayrollType>("Payroll", string.IsNullOrWhiteSpace(defnamespace) ? null : defnamespace, SerializeEncoding.Utf8, AppendXmlDeclaration.Always).WriteFile((PayrollType)payroll, nameFile);
        }

    }
}
