using System.Runtime.InteropServices;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    /// <summary>
    /// Hands typed objects to COM clients as plain object; callers reach members through late
    /// binding.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Fss4Factory
    {
        #region Методы

        /// <summary>
        /// Создает объект BaseFss4
        /// </summary>
        /// <returns></returns>
        public object CreateBaseFss4()
        {
            return new BaseFss4();
        }

        /// <summary>
        /// Создает объект XmlTransferFss4
        /// </summary>
        /// <returns></returns>
        public object CreateXmlTransferFss4()
        {
            return new XmlTransfer();
        }

        /// <summary>
        /// Создает объект XmlReceiverFss4
        /// </summary>
        /// <returns></returns>
        public object CreateXmlReceiverFss4()
        {
            return new XmlReceiver();
        }

        /// <summary>
        /// Создает объект ChislFss4
        /// </summary>
        /// <returns></returns>
        public object CreateChislFss4()
        {
            return new ChislFss4();
        }

        /// <summary>
        /// Создает объект PodpisantFss4
        /// </summary>
        /// <returns></returns>
        public object CreatePodpisantFss4()
        {
            return new PodpisantFss4();
        }

        /// <summary>
        /// Создает объект BlFss4
        /// </summary>
        /// <returns></returns>
        public object CreateBlFss4()
        {
            return new BlFss4();
        }

        /// <summary>
        /// Создает объект BudjetFss4
        /// </summary>
        /// <returns></returns>
        public object CreateBudjetFss4()
        {
            return new BudjetFss4();
        }

        /// <summary>
        /// Создает объект SkeFss4
        /// </summary>
        /// <returns></returns>
        public object CreateSkeFss4()
        {
            return new SkeFss4();
        }

        /// <summary>
        /// Создает объект SkeLsFss4
        /// </summary>
        /// <returns></returns>
        public object CreateSkeLsFss4()
        {
            return new SkeLsFss4();
        }

        /// <summary>
        /// Создает объект ReestrFss4
        /// </summary>
        /// <returns></returns>
        public object CreateReestrFss4()
        {
            return new ReestrFss4();
        }

        /// <summary>
        /// Создает объект LsReestrFss4
        /// </summary>
        /// <returns></returns>
        public object CreateLsReestrFss4()
        {
            return new LsReestrFss4();
        }

        #endregion
    }
}
