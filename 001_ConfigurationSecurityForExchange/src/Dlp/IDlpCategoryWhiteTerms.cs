using System;
using System.Collections.Generic;
using Enterprise.Configuration.Validation;

namespace Configuration.SecurityForExchange.Dlp
{
	/// <summary>
	/// Содержит информацию о белых словах множества терминов, описывающих критическую информацию.
	/// </summary>
	public interface IDlpCategoryWhiteTerms
	{
		/// <summary>
		/// Массив регулярных выражений, описывающих белые слова множества терминов, описывающих категорию ПУБФ.
		/// </summary>
		ICollection<string> WhiteTermRegularExpressions { get; set; }

		/// <summary>
		/// Возвращает или задает ИД категории терминов ПУБФ.
		/// </summary>
		Guid CategoryId { get; set; }
	}
}
