/*
 * Describes the "Exchange" XML message and exposes it to COM clients through late-bound dispatch
 * interfaces. MtbzFuf holds five section objects, and they stay null until the caller assigns
 * them. Each section shown here creates its empty list in its constructor. Its AddNew creates an
 * item, appends it to that list and returns it so the caller can fill it in place. Because items
 * go into the live list, the serialized order follows the order of AddNew calls.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Mtbz
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[XmlRoot("Exchange")]
	public class MtbzFuf
	{
		public Subdivisions Subdivisions { get; set; }

		public Employees Employees { get; set; }

		public Accruals Accruals { get; set; }

		public FOTs FOTs { get; set; }

		public StatePositions StatePositions { get; set; }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class Accruals
	{
		public Accruals()
		{
			Items = new AccrualListS();
		}

		/// <summary>
		/// XmlElement on the list makes each item a repeated Accrual element directly under
		/// Accruals, with no extra wrapper element.
		/// </summary>
		[XmlElement("Accrual")]
		public AccrualListS Items { get; set; }

		public Accrual AddNew()
		{
			var retval = new Accrual();
			Items.Add(retval);
			return retval;
		}
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class Employees
	{
		public Employees()
		{
			Items = new EmployeeListS();
		}

		[XmlElement("Employee")]
		public EmployeeListS Items { get; set; }

		public MtbzEmployee AddNew()
		{
			var employee = new MtbzEmployee();
			Items.Add(employee);
			return employee;
		}
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class Subdivisions
	{
		public Subdivisions()
		{
			Items = new SubdivisionListS();
		}

		[XmlElement("Subdivision")]
		public SubdivisionListS Items { get; set; }

		public MtbzSubdivision AddNew()
		{
			var subdivision = new MtbzSubdivision();
			Items.Add(subdivision);
			return subdivision;
		}
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class StatePositions
	{
		public StatePositions()
		{
			Items = new StatePositionListS();
		}

		public MtbzStatePosition AddNew()
		{
			var position = new MtbzStatePosition();
			Items.Add(position);
			return position;
		}

		[XmlElement("StatePosition")]
		public StatePositionListS Items { get; set; }
	}
}
