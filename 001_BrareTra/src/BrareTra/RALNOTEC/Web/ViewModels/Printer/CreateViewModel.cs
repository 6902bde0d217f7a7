/*
 * Carries an admin's input for creating a printer: its name, chosen profile, make and model, and
 * nested connection settings, along with the profile choices the form lists. PrinterProfiles and
 * PrinterProfile read and write the same backing list, so setting either one replaces what both
 * return. Apart from Name, the properties declare no validation attributes here.
 */
using BrareTra.RALNOTEC.WebResources.Printer;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.Collections.Generic;


namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{

    /// <summary>
    /// This class is intended for Admins to create a Printer.
    /// </summary>
    public class CreateViewModel
    {
        #region Fields

        private string _Name;
        private int _PrinterProfileId;
        private List<SelectListItem> _PrinterProfiles;
        private ConnectionSettingsViewModel _ConnectionSettings;
        /// <summary>
        /// The field is readonly and set to true, and ManuallyCreatedPrinter has no setter, so
        /// every CreateViewModel reports true and a posted value cannot change it.
        /// </summary>
        private readonly bool _ManuallyCreatedPrinter = true;

        #endregion

        #region Public Properties

        /// <summary>
        /// Required rejects null, empty and, by default, whitespace-only names, reporting the
        /// NameMissingError resource.
        /// </summary>
        [Required(ErrorMessageResourceType =  typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "NameMissingError")]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public int PrinterProfileId
        {
            get
            {
                return _PrinterProfileId;
            }
            set
            {
                _PrinterProfileId = value;
            }
        }

        public List<SelectListItem> PrinterProfiles
        {
            get
            {
                return _PrinterProfiles;
            }
            set
            {
                _PrinterProfiles = value;
            }
        }

        /// <summary>
        /// The choices for PrinterProfileId (PrinterProfiles), as the create action names them.
        /// </summary>
        public List<SelectListItem> PrinterProfile
        {
            get
            {
                return _PrinterProfiles;
            }
            set
            {
                _PrinterProfiles = value;
            }
        }

        /// <summary>
        /// Null until bound or assigned, so code that reads ConnectionSettings must handle a
        /// missing nested object.
        /// </summary>
        public ConnectionSettingsViewModel ConnectionSettings
        {
            get
            {
                return _ConnectionSettings;
            }
            set
            {
                _ConnectionSettings = value;
            }
        }

        public bool ManuallyCreatedPrinter
        {
            get
            {
                return _ManuallyCreatedPrinter;
            }
        }

        /// <summary>
        /// The printer's make and model (Printer.ManufacturerModel), which CreateMapper copies both ways.
        /// </summary>
        public string Model { get; set; }

        #endregion
    }
}
