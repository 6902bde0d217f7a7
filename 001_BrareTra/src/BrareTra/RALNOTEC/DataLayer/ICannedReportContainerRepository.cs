using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Stores report documents; each one can hold reports and child documents.
    /// </summary>
    public interface ICannedReportContainerRepository
    {
        /// <summary>
        /// Add a new document.
        /// </summary>
        /// <param name="toCreate">CannedReportContainer object for the document to create</param>
        void Create(CannedReportContainer toCreate);

        /// <summary>
        /// Updates an existing document.
        /// </summary>
        /// <param name="toUpdate">CannedReportContainer object for the document to update</param>
        void Update(CannedReportContainer toUpdate);

        /// <summary>
        /// Deletes an existing document.
        /// </summary>
        /// <param name="toDelete">Identifier of document to delete</param>
        void Delete(int toDelete);

        /// <summary>
        /// Get a single document object.
        /// </summary>
        /// <param name="reportId">Identifier of document to retrieve</param>
        CannedReportContainer Get(int reportId);

        /// <summary>
        /// Get a single document by name.
        /// </summary>
        /// <param name="name">Name of document to retrieve</param>
        CannedReportContainer Get(string name);

        /// <summary>
        /// Lists all documents.
        /// </summary>
        /// <param name="pageInfo">paging information, indicate -1 for PageSize and PageIndex to retrieve all documents.  Also returns totalCount if set.</param>
        /// <param name="totalCount">for pagination, returns total records matching for paging info if pageInfo.PageSize is not -1.</param>
        /// <returns>List of CannedReportContainer objects</returns>
        List<CannedReportContainer> ListAll(PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Takes the same paging rules as ListAll, limited to the documents for the given user.
        /// </summary>
        List<CannedReportContainer> ListForUser(int  userId, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Get child document count on a document.
        /// </summary>
        /// <param name="documentId">Identifier of document to retrieve</param>
        /// <returns>integer count of child documents</returns>
        int ChildCount(int documentId);
    }
}
