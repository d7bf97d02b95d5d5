namespace Enterprise.Statistics
{
    /// <summary>
    /// A generated report: its name and its HTML body.
    /// </summary>
    public sealed class Report
    {
        public Report(string name, string body)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; private set; }

        public string Body { get; private set; }
    }
}
