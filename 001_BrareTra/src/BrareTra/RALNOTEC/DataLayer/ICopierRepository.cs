using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="Copier"/> data store.
	/// </summary>
	public interface ICopierRepository
	{

		//Insert and Update methods

		/// <summary>
		/// Creates a new <see cref="Copier"/> in the data store
		/// </summary>
		void Create(BrareTra.RALNOTEC.Models.Copier newCopier);

		/// <summary>
		/// Updates an existing <see cref="Copier"/> in the data store
		/// </summary>
		void Update(BrareTra.RALNOTEC.Models.Copier toUpdate);

		/// <summary>
		/// Updates the embedded configuration (dictionary and profile assignments) for an existing <see cref="Copier"/> in the data store
		/// </summary>
		void UpdateConfiguration(int deviceId, byte[] config);

		/// <summary>
		/// Changes the embedded <see cref="CopierProfile"/> associated wuth an existing <see cref="Copier"/> in the data store
		/// </summary>
		void ChangeProfile(int deviceId, int copierProfileId);

		/// <summary>
		/// Deletes a single <see cref="Copier"/> in the data store
		/// </summary>
		void Delete(int deviceId);
        

		//Select methods

		/// <summary>
		/// Gets a single existing <see cref="Copier"/> from the data store, using its Id 
		/// </summary>
		/// <remarks>if the requested <see cref="Copier"/> does not exist the method returns NULL</remarks>
		BrareTra.RALNOTEC.Models.Copier Get(int deviceId);

		/// <summary>
		/// Gets a single <see cref="Copier"/> from the data store based on the "unique" properties; type, copierKey, companyId
		/// </summary>
		/// <remarks>if the requested <see cref="Copier"/> does not exist the method returns NULL</remarks>
		BrareTra.RALNOTEC.Models.Copier Get(BrareTra.RALNOTEC.Models.PACopierType type, string copierKey, int companyId = 1);
       
		/// <summary>
		/// Gets a single <see cref="Copier"/> based on its association with a particular <see cref="ReleaseToQueue"/>
		/// </summary>
		/// <remarks>If no <see cref="Copier"/> is associated with the release queue, the method returns NULL</remarks>
		BrareTra.RALNOTEC.Models.Copier GetByReleaseQueueId(int releaseToQueueId);

		/// <summary>
		/// Gets a <see cref="CopierCount"/> object for a specified <see cref="PACopierType"/>
		/// </summary>
		/// <remarks>Valid object counts are total, with jobs, or without jobs.</remarks>
		BrareTra.RALNOTEC.Models.CopierCount GetCountsForType(BrareTra.RALNOTEC.Models.PACopierType type);


		//Misc. methods

		/// <summary>
		/// Determines if a <see cref="Copier"/> exists, using a specified set of criteria
		/// </summary>
		/// <remarks>The method allows us to check for duplicates based on copier type, name, port or host path combination</remarks>
		bool Exists(BrareTra.RALNOTEC.Models.PACopierType type, string name = "", string port = "", string host = "");

		/// <summary>
		/// Determines if a specified <see cref="ReleaseToQueue"/> is already assocaited with a <see cref="Copier"/> in the data store
		/// </summary>
		/// <remarks>The method always passes back false for transient copiers - they don't have a ReleaseToQueueId</remarks>
		bool ReleaseQueueInUse(int deviceId, int releaseToQueueId);

		/// <summary>
		/// Determines if a specicifed <see cref="Copier"/> has any jobs associated with it
		/// </summary>
		bool HasJobs(int deviceId);


		//List methods - return real copiers

		/// <summary>
		/// Gets a list of all <see cref="Copier">Copiers</see> of a specific <see cref="PACopierType"/> from the data store
		/// </summary>
		List<BrareTra.RALNOTEC.Models.Copier> ListForType(BrareTra.RALNOTEC.Models.PACopierType type);

		/// <summary>
		/// Gets a list of all <see cref="Copier">Copiers</see>, from a specified company, with job data newer than a specified date
		/// </summary>
		/// <remarks>Used by the last active copiers on the Dashboard</remarks>
		List<BrareTra.RALNOTEC.Models.Copier> ListHasJobs(DateTime hasJobsSince, int companyId = 1);



		//List methods - return copier list items

		/// <summary>
		/// Gets a list of <see cref="CopierListItem">CopierListItems</see> of a specific <see cref="PACopierType"/> from the data store
		/// </summary>
		List<BrareTra.RALNOTEC.Models.CopierListItem> ListItemsForType(BrareTra.RALNOTEC.Models.PACopierType type);

		/// <summary>
		/// Gets a list of <see cref="CopierListItem">CopierListItems</see> of all embedded copiers from the data store
		/// </summary>
		List<BrareTra.RALNOTEC.Models.CopierListItem> ListEmbeddedItems();

		/// <summary>
		/// Gets a list of all <see cref="CopierListItem">CopierListItems</see>, filtered by a set of business criteria, and sorted/paged accordintly to set options
		/// </summary>
		/// <remarks>Used by the search results list for copiers, in the admin console</remarks>
		List<BrareTra.RALNOTEC.Models.CopierListItem> ListItemsForSearch(CopierSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);



	
		//List methods - return copier counts

		/// <summary>
		/// Gets a list of all <see cref="CopierCount">CopierCounts</see> for embedded devices
		/// </summary>
		List<BrareTra.RALNOTEC.Models.CopierCount> ListEmbeddedCounts();



		//List Method - embedded copiers

		///<summary>
		/// Gets a list of all <see cref="Copier">Copiers</see> that are embedded and have no profile assigned
		/// </summary>
		/// <remarks>If admin has copiers to which they wish the default device profile to apply, this method provides the list of those machines</remarks>
		List<Copier> ListEmbeddedWithNoProfile();

		/// <summary>
		/// Returns a list of <see cref="Copier">Embedded Copiers</see> associated with a profile
		/// </summary>
		List<Copier> ListEmbeddedForProfile(int profileId);


		//Return back copiers on a parent basis

		/// <summary>
		/// Returns a list of <see cref="Copier">copiers</see> associated with a particular parent
		/// </summary>
		/// <remarks>Currently, Copier/Parent relationships are only valid for embedded devices</remarks>
		List<Copier> ListForParent(PACopierType type, string parentKey);

		/// <summary>
		/// Returns a list of <see cref="Copier">copiers</see> associated with a particular parent
		/// </summary>
		/// <remarks>Currently, Copier/Parent relationships are only valid for embedded devices</remarks>
		List<CopierListItem> ListItemsForParent(PACopierType type, string parentKey);

		/// <summary>
		/// Returns a list of all known <see cref="Copier"/> parents
		/// </summary>
		/// <remarks>Currently, Copier/Parent relationships are only valid for embedded devices</remarks>
		List<string> ListParents(PACopierType type);
	}
}
