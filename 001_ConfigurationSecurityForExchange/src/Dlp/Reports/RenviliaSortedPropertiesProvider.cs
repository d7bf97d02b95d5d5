using System;
using System.Linq;
using System.Linq.Expressions;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Renvilia.Dlp.Incidents;

namespace Configuration.SecurityForExchange.Dlp.Reports
{
	/// <summary>
	/// Содержит методы для работы со списком доступных свойств для детального отчета о работе ПУБФ.
	/// </summary>
	public static class RenviliaSortedPropertiesProvider
	{
		/// <summary>
		/// Метод для работы со списком свойств.
		/// </summary>
		/// <param name="sortedPropertyFactory">Фабрика для использования свойств детального отчета.</param>
		/// <param name="resourceProvider">Поставщик ресурсов.</param>
		/// <returns>Все доступные отображаемые свойства.</returns>
		public static ISortedProperty[] GetAllProperties(
			SortedPropertyFactory sortedPropertyFactory, IResourceProvider resourceProvider)
		{
			// The report columns begin with sender, recipients and subject, in that order,
			// followed by the shared columns. Reordering this array changes the column order.
			return (from firstPart in new[]
			{
				Create(incident => incident.SenderName, resourceProvider.GetString_DlpIncidentDetailedReport_IncidentSender(), sortedPropertyFactory),
				Create(incident => incident.ToAddresses, resourceProvider.GetString_DlpIncidentDetailedReport_IncidentToAddresses(), sortedPropertyFactory),
				Create(incident => incident.Subject, resourceProvider.GetString_DlpIncidentDetailedReport_IncidentSubject(), sortedPropertyFactory)
			}
				select firstPart).Concat(CommonSortedPropertiesProvider.GetAllProperties(sortedPropertyFactory, resourceProvider)).ToArray();
		}

		/// <summary>
		/// Создает новый экземпляр свойства, которое может быть использовано для формирования детального отчета.
		/// </summary>
		/// <typeparam name="T">Тип свойства.</typeparam>
		/// <param name="getField">Делегат для получения значения от свойства.</param>
		/// <param name="localizedValue">Локализованное значение.</param>
		/// <param name="sortedPropertyFactory">Фабрика для использования свойств детального отчета.</param>
		/// <returns>Новый экземпляр свойства, которое может быть использовано для формирования детального отчета.</returns>
		public static ISortedProperty Create<T>(
			Expression<Func<DlpIncident, T>> getField, string localizedValue, SortedPropertyFactory sortedPropertyFactory)
		{
			return sortedPropertyFactory.Create(getField, localizedValue);
		}
	}
}
