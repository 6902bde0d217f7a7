/*
 * Holds the HP register page's input: the copier's address and admin password, the HP server
 * address, card reader ids, and the device's name, location and password fields in a nested model.
 * It repeats the HP create form's fields and their validation rules, but it stands alone and uses
 * DeviceId to name the device.
 */
using BrareTra.RALNOTEC.WebResources.EmbeddedDevice;
using BrareTra.Web.Infrastructure;
using System.ComponentModel.DataAnnotations;
using HPRegister = BrareTra.RALNOTEC.WebResources.EmbeddedDevice.HP.Register;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceHP
{
    public class RegisterViewModel
    {
        public int DeviceId { get; set; }

        [Required(ErrorMessageResourceName = "MFPIPOrHostRequired", ErrorMessageResourceType = typeof(Register))]
        public string MFPIPOrHost { get; set; }

        [Required(ErrorMessageResourceName = "MFPAdminPasswordRequired", ErrorMessageResourceType = typeof(Register))]
        public string MFPAdminPassword { get; set; }

        [Required(ErrorMessageResourceName = "HPServerIPOrHostRequired", ErrorMessageResourceType = typeof(HPRegister))]
        public string HPServerIPOrHost { get; set; }

        public bool HPUseCardReader { get; set; }

        /// <summary>
        /// This id is needed only when HPUseCardReader is true, and it is nullable so a blank field
        /// counts as missing.
        /// </summary>
        [RequiredIf("HPUseCardReader", true, false, ErrorMessageResourceName = "HPCardVendorIdRequired", ErrorMessageResourceType = typeof(HPRegister))]
        public ushort? HPCardVendorId { get; set; }

        [RequiredIf("HPUseCardReader", true, false, ErrorMessageResourceName = "HPCardProductIdRequired", ErrorMessageResourceType = typeof(HPRegister))]
        public ushort? HPCardProductId { get; set; }

        /// <summary>
        /// It defaults to true when nothing sets it.
        /// </summary>
        public bool Unregistering { get; set; } = true;

        /// <summary>The device as the register page names it (name, location, administrator password).</summary>
        public DeviceViewModel Device { get; set; } = new DeviceViewModel();

        /// <summary>Whether the register page sets the device's administrator password.</summary>
        public bool UpdateAdminPw { get; set; }
    }

    /// <summary>The device fields of the HP register page.</summary>
    public class DeviceViewModel
    {
        public string Name { get; set; }

        public string Location { get; set; }

        public string AdminPw { get; set; }

        /// <summary>
        /// Validation fails unless the confirmation equals AdminPw exactly, so the two fields must
        /// either both be left empty or both be typed the same.
        /// </summary>
        [Compare("AdminPw")]
        public string AdminPwConf { get; set; }

        public bool UpdateAdminPw { get; set; }
    }
}
