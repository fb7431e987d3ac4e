namespace TelnoVik.KZ.COM.Mtbz
{
	/// <summary>
	/// Marks the root class of a reference ("Dictionary_information") downloaded from the service.
	/// </summary>
	public interface IMtbzReference
	{
	}

	/// <summary>
	/// Marks one element of a downloaded reference; its KTableField properties become the table columns.
	/// </summary>
	public interface IMtbzReferenceItem
	{
	}
}
