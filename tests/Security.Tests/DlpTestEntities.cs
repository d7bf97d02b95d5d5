/*
 * Provides minimal DLP category and policy objects for tests. Each gets a fresh random Guid id
 * when constructed, and a policy starts enabled with its other flags false and its texts null
 * until set.
 */
using System;
using Enterprise.Common.Dlp;
using Enterprise.Configuration.Subsets.Dlp;

namespace Security.Tests
{
    /// <summary>
    /// DLP categories and policies as the DLP server gives them, each under a new id; a policy is enabled.
    /// </summary>
    internal static class DlpTestEntities
    {
        /// <summary>
        /// Holds only a name and an id, so two categories with the same name still differ by id.
        /// </summary>
        internal sealed class Category : IDlpCategory
        {
            public Category(string name)
            {
                Name = name;
                Id = Guid.NewGuid();
            }

            public Guid Id { get; set; }
            public string Name { get; set; }
        }

        internal sealed class Policy : IDlpPolicy
        {
            /// <summary>
            /// categoryId links the policy to a category through that category's Id.
            /// </summary>
            public Policy(string name, Guid categoryId)
            {
                Name = name;
                CategoryId = categoryId;
                Id = Guid.NewGuid();
                // This is the only flag the constructor sets; Severity keeps its enum default.
                Enabled = true;
            }

            public Guid Id { get; set; }
            public string Name { get; set; }
            public string RegulationReferenceText { get; set; }
            public Guid CategoryId { get; set; }
            public bool BlockObjects { get; set; }
            public bool Enabled { get; set; }
            public DlpIncidentSeverity Severity { get; set; }
            public bool AttachObjectToIncident { get; set; }
            public bool WriteToEventLogOnIncidentCreated { get; set; }
            public bool SendNotification { get; set; }
            public bool SendToSecurityOfficer { get; set; }
            public bool SendToViolator { get; set; }
            public bool SendToManager { get; set; }
            public bool SendToAdditionalEmailAddresses { get; set; }
            public string AdditionalEmailAddresses { get; set; }
        }
    }
}
