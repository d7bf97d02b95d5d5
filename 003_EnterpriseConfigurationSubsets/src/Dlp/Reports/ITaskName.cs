/*
 * Gives a task a name of 1 to 80 characters.
 */
using Enterprise.Configuration.Validation;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface ITaskName
    {
        /// <summary>
        /// The two patterns give separate messages, so an 81-character name fails only this check
        /// and an empty name fails only the next.
        /// </summary>
        [RegexValidator(Pattern = @"^.{0,80}$",
            MessageTemplateResourceId = "Common_TaskNameTooLong")]
        [RegexValidator(Pattern = @"^.{1,}$",
            MessageTemplateResourceId = "Common_TaskNameEmpty")]
        string Name { get; set; }
    }
}
