using System.Data.Entity.Infrastructure;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Models;
using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CopyAudit
{
}
