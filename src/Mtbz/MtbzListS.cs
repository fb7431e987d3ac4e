/*
 * Closes the generic ListS<T> over each element class of the exchange file, since COM cannot
 * expose a generic type. With ClassInterfaceType.None no class interface is generated, so COM
 * clients reach every list through IListS, its default interface.
 */
using System.Runtime.InteropServices;
using TelnoVik.KZ.Common.Utilities;

namespace TelnoVik.KZ.COM.Mtbz
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IListS))]
	public class AccrualListS : ListS<Accrual>
	{
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IListS))]
	public class EmployeeListS : ListS<MtbzEmployee>
	{
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IListS))]
	public class SubdivisionListS : ListS<MtbzSubdivision>
	{
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IListS))]
	public class StatePositionListS : ListS<MtbzStatePosition>
	{
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IListS))]
	public class MtbzSimplifiedAccrualListS : ListS<MtbzSimplifiedAccrual>
	{
	}

	/// <summary>
	/// FOTs keeps its FOT items in this list, and FOTs.AddNew appends each new MtbzTypeFin to it.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IListS))]
	public class TypeFinListS : ListS<MtbzTypeFin>
	{
	}
}
