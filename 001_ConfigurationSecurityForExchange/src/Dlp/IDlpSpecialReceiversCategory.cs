using System.Collections.Generic;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Validation;

namespace Configuration.SecurityForExchange.Dlp
{
	/// <summary>
	/// Содержит свойства, описывающие категорию специальных получателей.
	/// </summary>
	public interface IDlpSpecialReceiversCategory : IDlpUserCategory
	{
		/// <summary>
		/// Паттерны получателей электронной почты, которые указываются как белый список.
		/// </summary>
		IList<string> IncludedPatterns { get; set; }

		/// <summary>
		/// Паттерны получателей электронной почты, которые указываются как черный список.
		/// </summary>
		IList<string> ExcludedPatterns { get; set; }

		/// <summary>
		/// 	Примечание.
		/// </summary>
		string Comments { get; set; }
	}
}
