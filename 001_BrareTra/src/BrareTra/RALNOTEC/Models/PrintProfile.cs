/*
 * Holds a named print-tracking profile: a database-generated key, a required name of at most 50
 * characters, a required track option, and flags for tracking print-to-file jobs and counting them
 * as physical. Data annotations take their display labels and validation messages from the
 * RALNOTEC.Strings resources. Validate adds no checks of its own and hands back a fresh result.
 */
namespace BrareTra.RALNOTEC.Models
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class PrintProfile : BasicRulesOwner, IModelValidate
    {
        private int _PrintProfileId;

        private string _Name;

        private PATrackOption _TrackOption;

        private bool _TrackPrintToFile;

        private bool _CountAsPhysical;

        public PrintProfile()
        {
        }

        /// <summary>
        /// Primary key that the database assigns on insert, so an unsaved profile keeps whatever
        /// value was set, zero by default.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int PrintProfileId
        {
            get
            {
                return this._PrintProfileId;
            }

            set
            {
                this._PrintProfileId = value;
            }
        }

        /// <summary>The profile's key (PrintProfileId), as the printers screen names it.</summary>
        [NotMapped]
        public int Id => PrintProfileId;

        [Display(ResourceType = typeof(RALNOTEC.Strings), Name = "Name")]
        [Required(ErrorMessageResourceType = typeof(RALNOTEC.Strings), ErrorMessageResourceName = "Validation...Required")]
        [StringLength(50, ErrorMessageResourceType = typeof(RALNOTEC.Strings), ErrorMessageResourceName = "Validation...StringLength_50")]
        public string Name
        {
            get
            {
                return this._Name;
            }

            set
            {
                this._Name = value;
            }
        }

        /// <summary>
        /// Being an enum value type, this property is never null, so it always holds a value, zero
        /// if never set.
        /// </summary>
        [Display(ResourceType = typeof(RALNOTEC.Strings), Name = "Track_Option")]
        [Required(ErrorMessageResourceType = typeof(RALNOTEC.Strings), ErrorMessageResourceName = "Validation...Required")]
        public PATrackOption TrackOption
        {
            get
            {
                return this._TrackOption;
            }

            set
            {
                this._TrackOption = value;
            }
        }

        [Display(ResourceType = typeof(RALNOTEC.Strings), Name = "Track_Print_To_File")]
        public bool TrackPrintToFile
        {
            get
            {
                return this._TrackPrintToFile;
            }

            set
            {
                this._TrackPrintToFile = value;
            }
        }

        [Display(ResourceType = typeof(RALNOTEC.Strings), Name = "Count_As_Physical")]
        public bool CountAsPhysical
        {
            get
            {
                return this._CountAsPhysical;
            }

            set
            {
                this._CountAsPhysical = value;
            }
        }

        /// <summary>
        /// Builds a new ValidateResult without reading any field of the profile.
        /// </summary>
        public ValidateResult Validate()
        {
            return new ValidateResult();
        }
    }
}
