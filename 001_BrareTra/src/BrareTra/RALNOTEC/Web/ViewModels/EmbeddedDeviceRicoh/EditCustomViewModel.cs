/*
 * Holds a device's editable settings, identified by DeviceId, as plain properties; unlike the
 * create model, none carries a validation attribute, so any bound value passes.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh
{
    using BrareTra.RALNOTEC.Embedded;

    public class EditCustomViewModel
    {
        public bool IsAutomaticallyRegistered { get; set; }

        public int DeviceId { get; set; }

        public string ClientServicesUrl { get; set; }

        public string EmbeddedProductVersion { get; set; }

        public RicohEmbeddedProductType EmbeddedProductType { get; set; }

        public string MFPIPOrHost { get; set; }

        public int InactivityTimeout { get; set; }
    }
}
