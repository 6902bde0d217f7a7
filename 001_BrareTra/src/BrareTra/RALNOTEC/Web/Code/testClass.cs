namespace testNamespace
{
    /// <summary>A row of the servers' statistics test page (~/Views/Servers/Statistics, its ViewBag.dataSource).</summary>
    public class testClass
    {
        public string name { get; set; }
        public string anotherName { get; set; }
    }
}
