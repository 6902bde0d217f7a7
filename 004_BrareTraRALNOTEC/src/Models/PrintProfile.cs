/*
 * Holds a print profile's id, name and tracking settings and checks them before saving. Validate
 * starts from the base class's result, then requires a non-empty name that the data store does not
 * report as taken, and at least one form of print tracking.
 */
using BrareTra.PSC.Utilities;

namespace BrareTra.RALNOTEC.Models
{
    public class PrintProfile
        : BasicRulesOwner, IModelValidate
    {
        private int _PrintProfileId;
        private string _Name;
        private PATrackOption _TrackOption;
        private bool _TrackPrintToFile;
        private bool _CountAsPhysical;

        public PrintProfile()
            : base()
        {

        }

        public int PrintProfileId { get { return _PrintProfileId; } set { _PrintProfileId = value; } }
        public string Name { get { return _Name; } set { _Name = value; } }

        public PATrackOption TrackOption { get { return _TrackOption; } set { _TrackOption = value; } }
        public bool TrackPrintToFile { get { return _TrackPrintToFile; } set { _TrackPrintToFile = value; } }
        public bool CountAsPhysical { get { return _CountAsPhysical; } set { _CountAsPhysical = value; } }

        public ValidateResult Validate()
        {
            ValidateResult vRes = base.Validate();

            // Only the empty string is tested here; any other name, including one of just spaces,
            // goes on to the name lookup.
            if (Name == "")
            {
                vRes.Err("Name", "Please provide a name for this profile.");
            }
            else if(DataStore.PrintProfile.DoesNameExist(Name, PrintProfileId))
            {
                vRes.Err("Name", "This name is already in use.");
            }

            // Ignore with both flags off leaves nothing tracked, so that one combination is
            // rejected; any single one of the three settings is enough.
            if(TrackOption == PATrackOption.Ignore 
               && !TrackPrintToFile
               && !CountAsPhysical)
            {
                vRes.Err("TrackOption", "Must select a print tracking option.");
            }

            return vRes;
        }
    }
}
