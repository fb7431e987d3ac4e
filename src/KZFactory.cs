using System;
using System.Reflection;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.ELNRegistry;
using TelnoVik.KZ.Core.Pvso;
using TelnoVik.KZ.COM.Reporting;
using TelnoVik.KZ.COM.Forms;
using TelnoVik.KZ.COM.Forms.FSS4;
using TelnoVik.KZ.COM.Forms.PvsoReports;
using TelnoVik.KZ.COM.Reporting.AverageIncomeForEmploymentService;
using TelnoVik.KZ.COM.FSS.SV;
using TelnoVik.KZ.COM.GCloud;
using TelnoVik.KZ.COM.Mtbz;
using TelnoVik.KZ.COM.Reporting.Egisso;

namespace TelnoVik.KZ.COM
{
	[ComVisible(true)]
    [Guid("86E4EDA4-2A04-42f8-A36E-69378C7FAC55")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class KZFactory : MarshalByRefObject
    {
        /// <summary>
        /// Создает объект.
        /// </summary>
        /// <param name="fileName">Имя файла, в котором находится сборка.</param>
        /// <param name="typeName">Имя типа.</param>
        /// <returns>Объект дл использования.</returns>
        public object CreateObject(string fileName, string typeName)
        {
            // The path is relative to the application base directory; Assembly.LoadFrom loads each
            // assembly once and reuses it.
            Assembly asm = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + @"\" + fileName);
            // Passing true throws TypeLoadException for an unknown type, so a missing type never
            // reaches the null check.
            Type t = asm.GetType(typeName, true);

            // A public constructor taking IKZ is preferred and gets a new KZApp(true); otherwise
            // the parameterless constructor is used.
            ConstructorInfo ctorInfo = t.GetConstructor(BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(IKZ) }, null);
            object obj = ctorInfo == null ? asm.CreateInstance(typeName) : ctorInfo.Invoke(new object[] { new KZApp(true) });
			// CreateInstance returns null when the type is not found.
			if (obj == null)
				throw new NullReferenceException("Ошибка создания объекта. Не найден тип " + typeName);
        	return obj;
        }

        /// <summary>
        /// Создает объект с диалогами.
        /// </summary>
        /// <returns>Созданный объект.</returns>
        public object CreateDialogs()
        {
            return new DialogsImpl();
        }

        /// <summary>
        /// Создает объект для работы с приказами.
        /// </summary>
        /// <returns>Объект.</returns>
        public object CreateOrderAccessor()
        {
            // Every factory method builds a new KZApp(true), so the objects it returns do not
            // share an application handle.
            return new ScriptOrderAccessor(new KZApp(true));
        }

        /// <summary>
        /// Создает объект Трудового договора
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public object EmploymentContract(string s = null)
        {
            var ec = new EmploymentContractScriptWrapper();
            // A null string leaves an empty contract; otherwise Load fills it from the string.
            if (s != null)
                ec.Load(s);
            return ec;
        }

        /// <summary>
        /// Создает класс для печати формы 2НДФЛ
        /// </summary>
        /// <returns></returns>
        public object CreateNdfl2Report()
        {
            return new Ndfl2Report();
        }

        /// <summary>
        /// Создает класс для печати формы 4ФСС
        /// </summary>
        /// <returns></returns>
        public object CreateFss4Factory()
        {
            return new Fss4Factory();
        }

        /// <summary>
        /// ManagersFactory
        /// </summary>
        /// <returns></returns>
        public object CreateMainManagersFactory()
        {
            return new MainManagersFactory(new KZApp(true));
        }
        public TelnoVik.KZ.Core.ELNRegistry.IELNRegistryS GetELNRegistry()
        {
            // The registry is taken from the IRegistries service and wrapped for script access.
            return new ELNRegistryS(new KZApp(true).GetService<IRegistries>().GetElnRegistry());
        }

        public TelnoVik.KZ.Core.Pvso.IFssBenefitRegistryS GetFssBenefitRegistry()
        {
            return new FssBenefitRegistryS(new KZApp(true).GetService<IRegistries>().GetFssBenefitRegistry());
        }

        /// <summary>
        /// Помощник печати ПВСО
        /// </summary>
        /// <returns></returns>
        public object GetPvsoPrintHelper()
        {
            return new PvsoPrintHelper();
        }

        public object GetSedoHelper()
        {
            return new SedoHelper();
        }
        public object CreateMtbzManager()
        {
            return new MtbzManager(new KZApp(true));
        }
        
        /// <summary>
        /// Для Карты СУР
        /// </summary>
        /// <returns></returns>
        public object CreateFssSvManager()
        {
            return new FssSvManager(new KZApp(true));
        }

        /// <summary>
        /// Для ГЕНИ
        /// </summary>
        public object CreateGCloudManager()
        {
            return new GCloudManager(new KZApp(true));
        }
        
        public object GetAverageIncomePrintHelper()
        {
            return new AverageIncomePrintHelper(new KZApp(true));
        }

        /// <summary>
        /// ЕГИССО - для скриптов
        /// </summary>
        /// <returns></returns>
        public IEgissoManager CreateEgissoManager()
        {
            return new EgissoManager(new KZApp(true));
        }
    }
}
