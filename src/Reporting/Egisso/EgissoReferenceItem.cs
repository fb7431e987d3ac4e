/*
 * A reference row mapped from four table fields, compared by value. Equals requires all four
 * strings to match. The hash comes from ToString, which contains exactly those four values, so
 * equal items always hash alike.
 */
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Reporting.Egisso;

internal class EgissoReferenceItem
{
    [KTableField("MszGuid", SerializationParams = TableFieldSerializationParams.Full)]
    public string MszGuid { get; set; }

    [KTableField("MszName", SerializationParams = TableFieldSerializationParams.Full)]
    public string MszName { get; set; }

    [KTableField("CatGuid", SerializationParams = TableFieldSerializationParams.Full)]
    public string LocalCatGuid { get; set; }

    [KTableField("CatName", SerializationParams = TableFieldSerializationParams.Full)]
    public string LocalCatName { get; set; }

    public override bool Equals(object obj)
    {
        EgissoReferenceItem other = obj as EgissoReferenceItem;
        if (other == null)
        {
            return false;
        }
        return MszGuid == other.MszGuid &&
               MszName == other.MszName &&
               LocalCatGuid == other.LocalCatGuid &&
               LocalCatName == other.LocalCatName;
    }

    public override int GetHashCode()
    {
        // Null and empty fields format the same way, so items that differ only in that respect
        // share a hash but are not Equal. That is allowed for hashing.
        return ToString().GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("MszGuid:{0} MszName:{1} LocalCatGuid:{2} LocalCatName:{3}",
                             MszGuid, MszName, LocalCatGuid, LocalCatName);
    }
}
