/*
 * Declares a COM-visible contract that turns a table object into an EgissoFuf, writes a fuf to a
 * file path, and fills a reference from a table.
 */
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.COM.Reporting.Egisso
{
    [ComVisible(true)]
    public interface IEgissoManager
    {
        EgissoFuf MakeFuf(object table);
        bool SerializeFuf(string filePath, object fuf);
        void FillReference(object table);
    }

    enum MszReferenceFields
    {
        MszGuid,
        MszName,
        LocalCatGuid,
        LocalCatName
    }
}
