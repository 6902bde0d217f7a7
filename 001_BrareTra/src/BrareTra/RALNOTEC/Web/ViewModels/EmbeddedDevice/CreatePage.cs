using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice
{
    /// <summary>
    /// The members the precompiled register page (~/Views/EmbeddedDevice/Create) reads and posts.
    /// </summary>
    public partial class CreateViewModel
    {
        private DeviceRecord _device;

        /// <summary>
        /// The device as the page's fields name it (EmbeddedDevice.*); its brand, model, serial number
        /// and address are this form's type, name, serial number and host.
        /// </summary>
        public DeviceRecord EmbeddedDevice => _device ?? (_device = new DeviceRecord(this));

        /// <summary>The labels of the model, address and MAC address fields.</summary>
        public string Model => EmbeddedDevice.Model;
        public string IPAddress => EmbeddedDevice.IPAddress;
        public string MacAddress => EmbeddedDevice.MacAddress;

        public string ReturnURL { get; set; }
        public int? PAType { get; set; }
        public string ButtonTypeClicked { get; set; }
        public string ModalId { get; set; }
        public string SelectedTabContainer { get; set; }
        public string FormType { get; set; }

        /// <summary>SNMP counters and firmware dates: no copier here reports them (empty).</summary>
        public int? TroubleshootingMonoPrintCount { get; set; }
        public int? TroubleshootingColourPrintCount { get; set; }
        public DateTime? TroubleshootingFirmwareDate { get; set; }
        public DateTime? PAFirmwareDate { get; set; }

        /// <summary>The model of the page's scan dialog (Views/EmbeddedDevice/Scan); it has none.</summary>
        public object Scan { get; set; }

        /// <summary>The choices as the options of a select, the selected one marked.</summary>
        public static string OptionsHtml(IEnumerable<SelectListItem> items)
        {
            return string.Concat(items.Select(i => "<option value=\"" + HttpUtility.HtmlAttributeEncode(i.Value) + "\"" + (i.Selected ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(i.Text) + "</option>"));
        }
    }

    public class DeviceRecord
    {
        private readonly CreateViewModel _form;

        public DeviceRecord(CreateViewModel form)
        {
            _form = form;
        }

        /// <summary>The copier type (the page's brand).</summary>
        public long BrandId
        {
            get { return (long)_form.Type; }
            set { _form.Type = (Models.PACopierType)value; }
        }

        public string Model
        {
            get { return _form.Name; }
            set { _form.Name = value; }
        }

        public string SerialNumber
        {
            get { return _form.SerialNumber; }
            set { _form.SerialNumber = value; }
        }

        /// <summary>The copier's address (its host).</summary>
        public string IPAddress { get; set; }

        /// <summary>The brand select's options: the copier types the controller offers.</summary>
        public string BrandOptionsHTML { get; set; }

        // What the page shows of another program's device record (software versions, connections, SNMP
        // and hardware details): no copier here has any, so these stay empty.
        public int EmbeddedDeviceId { get; set; }
        public bool IsActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? LastModified { get; set; }
        public string LastModifiedBy { get; set; }
        public bool IsDeleted { get; set; }
        public string PACode { get; set; }
        public int? PAType { get; set; }
        public string MacAddress { get; set; }
        public int? EmbeddedDeviceGoldenMasterId { get; set; }
        public string EmbeddedDeviceGoldenMasterFriendlyVersionOptions { get; set; }
        public string ConnectionType { get; set; }
        public string ConnectionTypeOptionsHTML { get; set; }
        public string ConnectionName { get; set; }
        public string ConnectionNameOptionsHTML { get; set; }
        public string SNMPSystemVersion { get; set; }
        public int? OfficeMachineDetailID { get; set; }
        public string OfficeMachineDetailName { get; set; }
        public string HardwareVersion { get; set; }
        public DeviceHardware OfficeMachineHardware { get; set; }
        public string PAFirmwareVersion { get; set; }
        public DateTime? PAFirmwareDate { get; set; }
    }

    public class DeviceHardware
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
