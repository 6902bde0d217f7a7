/*
 * Declares storage for PrintProfile records, with lookups by id, by name or of the default, where
 * deepLoad defaults to false.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
   public interface IPrintProfileRepository
    {
        void Create(PrintProfile toCreate);

        void Delete(int printProfileId);

        void Update(PrintProfile toUpdate);

        /// <summary>
        /// Bulk change of every profile's PATrackOption from one value to another.
        /// </summary>
        void UpdateAllTrackOption(PATrackOption from, PATrackOption to);

        PrintProfile Get(int profileId, bool deepLoad = false);

        PrintProfile GetDefault(bool deepLoad = false);

        PrintProfile Get(string profileName, bool deepLoad = false);

        List<PrintProfile> ListAll(bool deepLoad = false);

        void SetDefault(int printProfileId);

        /// <summary>
        /// Counts profiles with the name while leaving out the profile of excludeId.
        /// </summary>
        int CountNameOccurances(string name, int excludeId);
    }
}
