/*
 * Checks a category comment against a fixed length limit. It returns an empty string when the
 * comment fits, or a localized too-long message that names the limit, formatted in invariant
 * culture, when it does not.
 */
using System.Globalization;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects;
using PostSharp.Aspects;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
  public static class CommentValidator
  {
    private const int MaxCategoryCommentLength = 500;

    [OnExceptionAspect(AspectLogKind.Logging, AspectPostSharpExceptionStrategy.DoNothing)]
    public static string Validate(string comment, IResourceProvider resourceProvider)
    {
      // Empty string means the comment is valid. Example: a 500-character comment returns empty,
      // while 501 characters returns the message filled with "500".
      return comment.Length <= MaxCategoryCommentLength ? string.Empty :
        resourceProvider.GetString_DlpCategory_CommentIsTooLong(MaxCategoryCommentLength.ToString(CultureInfo.InvariantCulture));
    }
  }
}
