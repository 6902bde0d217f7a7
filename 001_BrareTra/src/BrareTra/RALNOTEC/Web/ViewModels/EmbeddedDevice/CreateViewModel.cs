/*
 * Holds what a form posts to register an embedded copier: the copier type, the chosen profile and
 * its list of choices, the name, the serial number and the MFP sign-in values. Name is the only
 * property with a validation rule. AsCopier turns the posted values into an EmbeddedCopier built
 * for the selected type.
 */
using BrareTra.RALNOTEC.Embedded.Resources;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice
{
    public partial class CreateViewModel
    {
        private PACopierType _type;
        private int _profileId;
        private List<SelectListItem> _profileList;
        private String _name;
        private String _serialNumber;
        private String _copierUserId;
        private String _copierPassword;

       
        public PACopierType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public int ProfileId
        {
            get { return _profileId; }
            set { _profileId = value;}
        }

        public List<SelectListItem> ProfileList
        {
            get { return _profileList; }
            set { _profileList = value; }
        }

        /// <summary>
        /// Model validation fails when Name is missing or blank, and shows the InvalidName text
        /// from the Embedded resource class.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Embedded.Resources.Embedded), ErrorMessageResourceName = "InvalidName")]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public String SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public String MFPUserID
        {
            get { return _copierUserId; }
            set { _copierUserId = value; }
        }

        public String MFPPassword
        {
            get { return _copierPassword; }
            set { _copierPassword = value; }
        }

        /// <summary>
        /// The copier this form registers.
        /// </summary>
        public BrareTra.RALNOTEC.Embedded.EmbeddedCopier AsCopier()
        {
            // Builds a new copier for Type and copies Name, SerialNumber and ProfileId into it.
            // Host is taken from EmbeddedDevice.IPAddress, not from a form field. MFPUserID and
            // MFPPassword are not passed on.
            return new BrareTra.RALNOTEC.Embedded.EmbeddedCopier(Type) { Name = Name, SerialNumber = SerialNumber, ProfileId = ProfileId, Host = EmbeddedDevice.IPAddress };
        }

        /// <summary>
        /// Returns true for every copier type, because the argument is not read.
        /// </summary>
        public bool SupportsEmbedded(PACopierType copierType)
        {
            return true;
        }
    }
}
