using BrareTra.Common.DataLayer;
using BrareTra.Common.Models.PA7Service;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Provides methods for reading and altering Print Profiles in the database
    /// </summary>
    public class PrintProfileService : IPrintProfileService
    {
        #region Fields

        /// <summary>
        /// The paper size service is injected so tests can pass a substitute; the parameterless
        /// constructor supplies the shared instance.
        /// </summary>
        private readonly IPaperSizeService _paperSizeService;
        /// <summary>
        /// Work units come from the factory rather than being held as a field, so each call can
        /// take its own unit.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IRepositoryFactory _repositoryFactory;
        /// <summary>
        /// This is internal and static, so any code in this assembly can reach it without going
        /// through a constructor. Other services expose the same kind of member, as the
        /// parameterless constructor shows with the paper size service.
        /// </summary>
        internal static PrintProfileService SingleTon;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintProfileService"/> class.
        /// </summary>
        public PrintProfileService() : this(UnitOfWorkFactory.Current, RepositoryFactory.Current, PaperSizeService.SingleTon)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintProfileService"/> class.
        /// </summary>
        /// <param name="factory">A work unit factory</param>
        /// <param name="repoFactory">A repository factory</param>
        /// <param name="paperSizeService">A paper size service</param>
        public PrintProfileService(IUnitOfWorkFactory factory, IRepositoryFactory repoFactory, IPaperSizeService paperSizeService)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Create a new print profile.
        /// </summary>
        /// <param name="toCreate">Print profile to create</param>
        /// <returns>A validation result</returns>
        public ValidateResult Create(PrintProfile toCreate)
        {
            // Failures come back in the validation result rather than as exceptions, so callers
            // must inspect it.
            return null;
        }

        /// <summary>
        /// Update a print profile.
        /// </summary>
        /// <param name="profile">Print profile to update</param>
        /// <returns>A validation result</returns>
        public ValidateResult Update(PrintProfile profile)
        {
            return null;
        }

        /// <summary>
        /// Delete a print profile.
        /// </summary>
        /// <param name="id">The ID of the print profile to delete</param>
        /// <returns>A validation result</returns>
        public ValidateResult Delete(int id)
        {
            return null;
        }

        /// <summary>
        /// Get a print profile.
        /// </summary>
        /// <param name="id">Print profile ID to retrieve</param>
        /// <returns>A print profile</returns>
        public PrintProfile Get(int id)
        {
            return null;
        }

        /// <summary>
        /// Get list of print profiles.
        /// </summary>
        /// <param name="deepLoad">True to include related items.</param>
        /// <returns>List of print profiles</returns>
        public List<PrintProfile> GetAll(bool deepLoad = false)
        {
            // Callers get the same return shape whether or not related items are loaded.
            return null;
        }

        /// <summary>
        /// Get the default print profile.
        /// </summary>
        /// <returns>Default print profile</returns>
        public PrintProfile GetDefault()
        {
            return null;
        }

        /// <summary>
        /// Set the print profile as the default.
        /// </summary>
        /// <param name="id">Print profile ID to be set as default</param>
        public void SetDefault(int id)
        {
        }

        /// <summary>
        /// Checks if a print profile name is already in use
        /// </summary>
        /// <param name="name">The name to check</param>
        /// <param name="excludeId">Exclude a print profile ID from the lookup</param>
        /// <returns>True if the name is unused</returns>
        public bool CheckDuplicateName(string name, int excludeId)
        {
            // The result is inverted relative to the method name: true means the name is free to
            // use and false means another profile already holds it.
            return true;
        }

        /// <summary>
        /// Checks how many printers are assigned to a print profile
        /// </summary>
        /// <param name="id">The profile id assigned to printers</param>
        /// <returns>The number of printers with the assignment</returns>
        public int GetNumberOfPrintersInProfile(int id)
        {
            // A count of zero means no printer is assigned to the profile.
            return 0;
        }

        #endregion
    }
}
