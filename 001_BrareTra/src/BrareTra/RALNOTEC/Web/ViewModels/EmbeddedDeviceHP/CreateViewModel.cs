/*
 * Extends the general embedded-device create form with the fields an HP copier needs: the copier's
 * address and admin password, the HP server address, and optional card reader ids. Messages for
 * the copier fields come from the shared Register resources, and those for the HP fields come from
 * the HP resources.
 */
using BrareTra.RALNOTEC.WebResources.EmbeddedDevice;
using BrareTra.Web.Infrastructure;
using System.ComponentModel.DataAnnotations;
using HPRegister = BrareTra.RALNOTEC.WebResources.EmbeddedDevice.HP.Register;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceHP
{
    public class CreateViewModel : EmbeddedDevice.CreateViewModel
    {
        [Required(ErrorMessageResourceName = "MFPIPOrHostRequired", ErrorMessageResourceType = typeof(Register))]
        public string MFPIPOrHost { get; set; }

        [Required(ErrorMessageResourceName = "MFPAdminPasswordRequired", ErrorMessageResourceType = typeof(Register))]
        public string MFPAdminPassword { get; set; }

        [Required(ErrorMessageResourceName = "HPServerIPOrHostRequired", ErrorMessageResourceType = typeof(HPRegister))]
        public string HPServerIPOrHost { get; set; }

        public bool HPUseCardReader { get; set; }

        /// <summary>
        /// This id is required only when HPUseCardReader is true, and the nullable type lets a
        /// blank field count as missing rather than as 0.
        /// </summary>
        [RequiredIf("HPUseCardReader", true, false, ErrorMessageResourceName = "HPCardVendorIdRequired", ErrorMessageResourceType = typeof(HPRegister))]
        public ushort? HPCardVendorId { get; set; }

        [RequiredIf("HPUseCardReader", true, false, ErrorMessageResourceName = "HPCardProductIdRequired", ErrorMessageResourceType = typeof(HPRegister))]
        public ushort? HPCardProductId { get; set; }
    }
}
