/*
 * Persists ApiServer records as one serialized file each, at a path built from the negotiation
 * file location, the server's Name and the config extension. Create stamps host, id, identifier,
 * time and deployment type before writing, while Update writes the object unchanged. Every lookup
 * enumerates the records from the base class's GetAll, then rereads and deserializes each one's
 * file from its Name rather than using the enumerated object. Lookups return the first match in
 * enumeration order, or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Helpers;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	internal class ApiServerRepository : BaseRepository<ApiServer>, IApiServerRepository
	{
		/// <summary>
		/// Two servers with the same Name map to the same path, so creating the second overwrites
		/// the first one's file.
		/// </summary>
		public void Create(ApiServer toCreate)
		{
			var serializer = new Serializer<ApiServer>();
			var datasource = toCreate.Name;
			var filename = $"{Constants.NegotiationFileLocation}{datasource}{Constants.ConfigExtension}";
			var dataStore = new FileHelper(filename);
			toCreate.ServerName = Environment.MachineName;
			// The id comes from the base class's GetNewId, which is given the serializer, and it
			// is assigned before serializing so it is stored in the file.
			toCreate.Id = GetNewId(serializer);
			toCreate.ServerIdentifier = Guid.NewGuid();
			toCreate.DateUpdated = DateTime.Now;
			toCreate.DeploymentType = QueueHelper.DeploymentType;
			var dataToStore = serializer.Serialize(toCreate);
			dataStore.Write(dataToStore);

		}


		/// <summary>
		/// Unlike Create, nothing is stamped here, so Id, ServerIdentifier and DateUpdated are kept
		/// exactly as the caller set them.
		/// </summary>
		public void Update(ApiServer toUpdate)
		{
			var serializer = new Serializer<ApiServer>();
			var dataToStore = serializer.Serialize(toUpdate);
			var datasource = toUpdate.Name;
			var filename = $"{Constants.NegotiationFileLocation}{datasource}{Constants.ConfigExtension}";
			var dataStore = new FileHelper(filename);
			dataStore.Write(dataToStore);
		}

		/// <summary>
		/// The file is located through the base GetRecord's DataSource, not rebuilt from a Name as
		/// the other methods do.
		/// </summary>
		public void Delete(int serverId)
		{
			var serverModel = new ApiServer();
			var record = GetRecord(serverModel, serverId);
			var dataStore = new FileHelper(record.DataSource);
			dataStore.Delete();
		}

		public ApiServer GetByHost(string serverName, bool queueServerOnly)
		{
			var dataObject = new ApiServer();
			var serializer = new Serializer<ApiServer>();
			var allRecords = GetAll(dataObject);
			foreach (var record in allRecords)
			{
				var fileLocation = $"{Constants.NegotiationFileLocation}{record.Name}{Constants.ConfigExtension}";
				var dataStore = new FileHelper(fileLocation);
				var contents = dataStore.Read();
				var item = serializer.Deserialize(contents);
				// Matching is by host name, so with several records on one host the first match in
				// enumeration order wins.
				if (item.ServerName != serverName) continue;
				// When queueServerOnly is false, any record with a matching host is returned,
				// whether or not it is a queue server.
				if (queueServerOnly && !item.QueueServer) continue;
				return item;
			}
			return null;
		}
		public ApiServer GetById(int serverId, bool queueServerOnly)
		{
			var dataObject = new ApiServer();
			var serializer = new Serializer<ApiServer>();
			var allRecords = GetAll(dataObject);
			foreach (var record in allRecords)
			{
				var fileLocation = $"{Constants.NegotiationFileLocation}{record.Name}{Constants.ConfigExtension}";
				var dataStore = new FileHelper(fileLocation);
				var contents = dataStore.Read();
				var item = serializer.Deserialize(contents);
				if (item.Id != serverId) continue;
				if (queueServerOnly && !item.QueueServer) continue;
				return item;
			}
			return null;
		}

		public ApiServer GetByIdentifier(Guid serverIdentifier, bool queueServerOnly)
		{
			var dataObject = new ApiServer();
			var serializer = new Serializer<ApiServer>();
			var allRecords = GetAll(dataObject);
			foreach (var record in allRecords)
			{
				var fileLocation = $"{Constants.NegotiationFileLocation}{record.Name}{Constants.ConfigExtension}";
				var dataStore = new FileHelper(fileLocation);
				var contents = dataStore.Read();
				var item = serializer.Deserialize(contents);
				if (item.ServerIdentifier != serverIdentifier) continue;
				if (queueServerOnly && !item.QueueServer) continue;	
				return item;
			}
			return null;
		}


		public ApiServer GetByQueueId(int queueId)
		{
			var dataObject = new ApiServer();
			var serializer = new Serializer<ApiServer>();
			var allRecords = GetAll(dataObject);
			foreach (var record in allRecords)
			{
				var fileLocation = $"{Constants.NegotiationFileLocation}{record.Name}{Constants.ConfigExtension}";
				var dataStore = new FileHelper(fileLocation);
				var contents = dataStore.Read();
				var item = serializer.Deserialize(contents);
				// A null list becomes an empty string, which splits to one empty entry that fails
				// parsing, so that server never matches. For example, "3, x,7" gives the entries
				// "3", " x" and "7", and a queueId of 7 matches.
				var queueList = (item.QueueIdList ?? string.Empty).Split(',');
				var found = false;
				foreach (var mqueueId in queueList)
				{
					int parsedId;
					// Entries that are not integers are skipped instead of throwing an error.
					if (!int.TryParse(mqueueId, out parsedId)) continue;
					if (parsedId != queueId) continue;
					found = true;
					break;
				}
				if (!found) continue;
				return item;
			}
			return null;
		}

		/// <summary>
		/// Returns an empty list, never null, when there are no records.
		/// </summary>
		public List<ApiServer> ListAll(bool queueServerOnly)
		{
			var serverList = new List<ApiServer>();
			var dataObject = new ApiServer();
			var serializer = new Serializer<ApiServer>();
			var allRecords = GetAll(dataObject);
			foreach (var record in allRecords)
			{
				var fileLocation = $"{Constants.NegotiationFileLocation}{record.Name}{Constants.ConfigExtension}";
				var dataStore = new FileHelper(fileLocation);
				var contents = dataStore.Read();
				var item = serializer.Deserialize(contents);
				if (queueServerOnly && !item.QueueServer) continue;
				serverList.Add(item);
			}
			return serverList;
		}
	}
}
