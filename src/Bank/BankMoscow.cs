/*
 * Exposes a COM-visible, late-bound entry point that shows an account-opening dialog and keeps the
 * user's choices. The constructor creates a KZApp and the view model that every other member
 * reads. OpenAccountShowDialog fills that model from two XML files under TABLBANK in the current
 * directory and from the caller's parameter string. It then shows the dialog with the active
 * window as owner and, on confirmation, writes the selected values back to the user file.
 * Afterwards the caller reads OpenAccountDataChanged and OpenAccountDialogResultAsString, which
 * forward to the same view model.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Xml.Linq;
using JetBrains.Annotations;
using TelnoVik.KZ.Controls;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Forms.Banks;

namespace TelnoVik.KZ.COM.Bank
{
    [Guid("AD4D705B-03C7-4F1A-9F05-89C562E96519")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class BankMoscow
    {
        private readonly BankMoscowOpenAccountVm _vm;

        // ReSharper disable RedundantDefaultMemberInitializer
        private readonly string _guideFileName = "_BankMoscowGuides.xml";
        private readonly string _userNastrFileName = "_BankMoscowUser.xml";

        public BankMoscow()
        {
            // ReSharper restore RedundantDefaultMemberInitializer
            new KZApp(true);
            _vm = new BankMoscowOpenAccountVm();
        }

        public bool OpenAccountDataChanged
        {
            get { return _vm.DataChanged; }
        }

        public string OpenAccountDialogResultAsString
        {
            get { return _vm.ToString(); }
        }

        private string GuideXmlPath
        {
            // Resolved again on each access from the current working directory, so if that
            // directory changes between Fill and the save, the two calls point at different files.
            get { return Path.Combine(Directory.GetCurrentDirectory(), @"TABLBANK\", _guideFileName); }
        }

        private string UserXmlPath
        {
            get { return Path.Combine(Directory.GetCurrentDirectory(), @"TABLBANK\", _userNastrFileName); }
        }

        [UsedImplicitly]
        public bool OpenAccountShowDialog(string formParams)
        {
            _vm.Fill(GuideXmlPath, UserXmlPath, formParams);
            var dialog = new BankMoscowOpenAccountDialog(_vm);
            Win32Helpers.SetActiveWindowAsOwner(dialog);
            // ShowDialog returns a nullable bool, so cancelling or closing without a result
            // returns false here and leaves the user file untouched.
            if(dialog.ShowDialog() != true)
                return false;
            SaveSelectedValues(UserXmlPath);
            return true;
        }

        private void SaveSelectedValues(string fileName)
        {
            // Load throws if the file is missing. When there is no SelectedValues element, the
            // document is still saved back with its content unchanged.
            var xDocument = XDocument.Load(fileName);
            var xElement = xDocument.Descendants("SelectedValues").FirstOrDefault();
            if(xElement != null)
            {
                RewriteElement("NumberOfList", _vm.SelectedNumberOfList.ToString(), xElement);
                RewriteElement("DateOfList", _vm.SelectedDateOfList.ToKDateString(), xElement);
                RewriteElement("FileFormat", _vm.SelectedFileFormat.ToString(), xElement);
                RewriteElement("CardType", _vm.SelectedCardType, xElement);
                RewriteElement("BankDepartmentName", _vm.SelectedBankDepartmentName, xElement);
            }
            xDocument.Save(fileName);
        }

        private void RewriteElement(string elementName, string elementValue, XElement parent)
        {
            // An existing child is updated in place, and a missing one is appended at the end of
            // parent, so a file lacking some entries gains them on the first save.
            var element = parent.Element(elementName);
            if(element == null)
            {
                parent.Add(new XElement(elementName, elementValue));
                return;
            }
            element.Value = elementValue;
        }
    }
}
