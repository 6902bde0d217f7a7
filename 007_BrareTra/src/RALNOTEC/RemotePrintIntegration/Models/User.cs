/*
 * Defines plain data models for the remote print integration: a user, a set of cloud endpoint
 * addresses, and the counts returned by the user, job and device synchronization calls. User and
 * Vault each copy their properties into a matching XmlUser or XmlVault object and pass it to
 * Serializer to produce a string. Their DeSerialize methods run the copy in reverse. A failed read
 * gives null for a User but a Vault filled with fixed endpoints, so Vault.DeSerialize always
 * returns an object.
 */
using System;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models.Base;
using BrareTra.RALNOTEC.RemotePrintIntegration.Common;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    /// <summary>
    /// Carries three settable values with no validation and no defaults, so Email and Id start as
    /// null.
    /// </summary>
    public class User
    {
        

        /// <summary>
        ///     User Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        ///     Golbal unique identifier for User, this will be propagated by Source Service
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     True if user account is disabled
        /// </summary>
        public bool Disabled { get; set; }

        public override string ToString()
        {
            // A null Email or Id shows as empty text in the result, because string.Format writes
            // nothing for null arguments.
            return string.Format("Email: {0}, Id: {1}, Disabled: {2}", Email, Id, Disabled);
        }
        /// <summary>
        ///     Serialize an instance of the User class
        /// </summary>
        /// <returns>string representation of User instance</returns>
        public string Serialize()
        {
            // Properties are copied one by one into an XmlUser before serializing. A new property
            // must therefore be added to XmlUser, to this copy and to the copy in DeSerialize.
            var xmlUser = new XmlUser
            {
                Email = Email,
                Id = Id,
                Disabled = Disabled
            };
            return Serializer.Serialize(xmlUser);
        }
        /// <summary>
        /// Deserialize a User instance from string
        /// </summary>
        /// <param name="serialized">the serialization to read the User instance from</param>
        /// <returns>a User instance</returns>
        public static User DeSerialize(string serialized)
        {
            try
            {
                // The bare catch below turns any exception from reading into a null User, so
                // callers must check for null rather than catch.
                var xmlUser = Serializer.Deserialize<XmlUser>(serialized);
                return new User { Email = xmlUser.Email, Id = xmlUser.Id, Disabled = xmlUser.Disabled };
            }
            catch 
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Class that is responsible for vault
    /// </summary>
    public class Vault
    {
        /// <summary>
        /// Gets or sets cloud client endpoint
        /// </summary>
        public string clientEndpoint { get; set; }
        /// <summary>
        /// Gets or sets cloud device access endpoint
        /// </summary>
        public string deviceAccessEndpoint { get; set; }
        /// <summary>
        /// Gets or sets cloud people endpoint
        /// </summary>
        public string peopleEndpoint { get; set; }
        /// <summary>
        /// Gets or sets cloud spool endpoint
        /// </summary>
        public string spoolEndpoint { get; set; }
        /// <summary>
        /// Gets or sets cloud organization endpoint
        /// </summary>
        public string organizationsEndpoint { get; set; }
        /// <summary>
        /// Gets or sets cloud device Endpoint
        /// </summary>
        public string devicesEndpoint { get; set; }

        /// <summary>
        /// Serializes a Vault to an XML string
        /// </summary>
        /// <returns>A serialized Vault object as an XML string</returns>
        public string Serialize()
        {
            // Follows the same copy pattern as User.Serialize. The six endpoint names must match
            // across Vault, XmlVault and both copy blocks, or a value is silently dropped.
            var xmlVault = new XmlVault
            {
                clientEndpoint = clientEndpoint,
                deviceAccessEndpoint = deviceAccessEndpoint,
                peopleEndpoint = peopleEndpoint,
                spoolEndpoint = spoolEndpoint,
                organizationsEndpoint = organizationsEndpoint,
                devicesEndpoint = devicesEndpoint
            };
            return Serializer.Serialize(xmlVault);
        }

        /// <summary>
        /// Deserializes a Vault object from an XML string
        /// </summary>
        /// <param name="serialized">The XML string to deserialize</param>
        /// <returns>A Vault object</returns>
        public static Vault DeSerialize(string serialized)
        {
            try
            {
                // A successful read keeps whatever endpoint values the XML supplies. The defaults
                // below are used only when reading throws.
                var xmlVault = Serializer.Deserialize<XmlVault>(serialized);
                return new Vault
                {
                    clientEndpoint = xmlVault.clientEndpoint,
                    deviceAccessEndpoint = xmlVault.deviceAccessEndpoint,
                    peopleEndpoint = xmlVault.peopleEndpoint,
                    spoolEndpoint = xmlVault.spoolEndpoint,
                    organizationsEndpoint = xmlVault.organizationsEndpoint,
                    devicesEndpoint = xmlVault.devicesEndpoint,
                };
            }
            catch(Exception)
            {
                // Any exception while reading returns this fixed set of endpoints instead of null,
                // so an unreadable string still yields a Vault with every endpoint filled in.
                return new Vault
                {
                    clientEndpoint = "https://client.cloud.example",
                    deviceAccessEndpoint = "https://device-access.cloud.example/api/v1/device-access",
                    peopleEndpoint = "https://people.cloud.example/api/v1/people",
                    spoolEndpoint = "https://spool.cloud.example/api/v1/spool",
                    organizationsEndpoint = "https://organizations.cloud.example/api/v1/organizations",
                    devicesEndpoint = "https://device.cloud.example/api/v1/device"
                };
            }
        }
    }

    /// <summary>
    /// Response from cloud for user synchronization api
    /// </summary>
    public class UserSynchronizationResponseModel
    {
        /// <summary>
        /// Gets or sets the count of deleted users
        /// </summary>
        public int DeletedUsersCount { get; set; }

        /// <summary>
        /// Gets or sets count of added users
        /// </summary>
        public int AddedUsersCount { get; set; }
    }

    /// <summary>
    /// Response from cloud for synchronization jobs api
    /// </summary>
    public class JobSynchronizationResponseModel
    {
        /// <summary>
        /// Gets or sets the total jobs on cloud
        /// </summary>
        public int TotalCloudJobs { get; set; }

        /// <summary>
        /// Gets or sets the processed jobs from cloud
        /// </summary>
        public int ProcessedJobs { get; set; }

        /// <summary>
        /// Gets or sets the deleted jobs count from cloud
        /// </summary>
        public int DeletedJobsFromCloud { get; set; }
    }

    /// <summary>
    /// Response from cloud for device synchronization api
    /// </summary>
    public class DeviceSynchronizationResponseModel
    {
        /// <summary>
        /// Gets or sets the number of added device of cloud
        /// </summary>
        public int AddedDeviceCount { get; set; }

        /// <summary>
        /// Gets or sets the number of updated device on cloud
        /// </summary>
        public int UpdatedDeviceCount { get; set; }
    }
}
