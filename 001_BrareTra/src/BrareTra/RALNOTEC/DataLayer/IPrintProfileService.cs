/*
 * Declares print profile operations for callers: create, update and delete that return a
 * ValidateResult, reads, the default profile, a duplicate name check and a count of the printers
 * in a profile.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
   public interface IPrintProfileService
   {
       ValidateResult Create(PrintProfile profile);

       ValidateResult Delete(int id);

       ValidateResult Update(PrintProfile profile);

       PrintProfile Get(int id);

       List<PrintProfile> GetAll(bool deepLoad = false);

       /// <summary>The profiles by name (GetAll), as the printers screen lists them.</summary>
       List<PrintProfile> List();

       PrintProfile GetDefault();

       void SetDefault(int id);

       bool CheckDuplicateName(string name, int excludeId);

       int GetNumberOfPrintersInProfile(int id);
    }
}
