using System.Text;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// An answer of the screens' scripts: whether it went, its message, errors and data.
    /// </summary>
    public class JsonResultData
    {
        public JsonResultData(bool success, string message, object errors = null, object data = null)
        {
            Success = success;
            Message = message;
            Errors = errors;
            Data = data;
        }

        public bool Success { get; }
        public string Message { get; }
        public object Errors { get; }
        public object Data { get; }
    }

    /// <summary>
    /// Data written as JSON by Json.NET (allowed on GET).
    /// </summary>
    public class JsonNetResult : JsonResult
    {
        public JsonNetResult(object data, Encoding contentEncoding)
        {
            Data = data;
            ContentEncoding = contentEncoding;
            JsonRequestBehavior = JsonRequestBehavior.AllowGet;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext.Response;
            response.ContentType = "application/json";
            response.ContentEncoding = ContentEncoding ?? Encoding.UTF8;
            response.Write(JsonConvert.SerializeObject(Data));
        }
    }
}
