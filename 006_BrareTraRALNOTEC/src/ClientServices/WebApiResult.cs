namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// What the mobile submission answers a mobile app: success, and a message.
    /// </summary>
    public class WebApiResult
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }

        public static WebApiResult Fail(string message)
        {
            return new WebApiResult { IsSuccess = false, Message = message };
        }

        public static WebApiResult Success(string message)
        {
            return new WebApiResult { IsSuccess = true, Message = message };
        }
    }
}
