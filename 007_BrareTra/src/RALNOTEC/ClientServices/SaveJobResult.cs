using Newtonsoft.Json;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Serialization;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// A set of properties that changes will be done to the job and should be returned to the server
    /// </summary>
    public class SaveJobResult
    {
    }
}
