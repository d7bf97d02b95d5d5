using System;
using System.Runtime.Serialization;

namespace Enterprise.Automation.TestFacades.Dlp
{
    /// <summary>
    /// What a test's DLP policy is made of: its name, whether it is on, and the category it detects.
    /// </summary>
    [DataContract]
    public sealed class CommonPolicyParameters
    {
        public CommonPolicyParameters(string name, bool isEnabled, Guid categoryId)
        {
            Name = name;
            IsEnabled = isEnabled;
            CategoryId = categoryId;
        }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public bool IsEnabled { get; private set; }

        [DataMember]
        public Guid CategoryId { get; private set; }
    }
}
