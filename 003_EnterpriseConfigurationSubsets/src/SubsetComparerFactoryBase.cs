/*
 * Serves as the base for product-specific factories that build a SubsetComparer. The comparer
 * receives the type manager, the serializer provider, the subclass's special collection
 * formatters, and the item describers: two report task settings types merged with the subclass's
 * own. It also receives a fixed array of three subset types: licensing, DLP licensing and
 * antivirus update status. Subclasses can call FormatFileRecognizerFileType to show a numeric file
 * type as a localized RecognizerFormat name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.FormatRecognizer;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;

namespace Enterprise.Configuration.Subsets
{
	public abstract class SubsetComparerFactoryBase
	{
		private readonly IResourceProvider _resourceProvider;
		private readonly IXmlSubsetSerializerProvider _serializerProvider;
		private readonly ISubsetTypeManager _typeManager;

		protected SubsetComparerFactoryBase(ISubsetTypeManager typeManager, IXmlSubsetSerializerProvider serializerProvider,
										  IResourceProvider resourceProvider)
		{
			this._typeManager = typeManager;
			this._serializerProvider = serializerProvider;
			this._resourceProvider = resourceProvider;
		}

		public ISubsetComparer CreateSubsetComparer()
		{
			return new SubsetComparer(this._typeManager, this._serializerProvider, this.GetSpecialCollectionPropertyFormatters(), this.GetIdentifiableItemDescribers(),
								   new[] {typeof (Licensing.ILicensingDataSubset), typeof(Licensing.IDlpLicensingDataSubset), typeof(Updates.IAntivirusUpdateStatusSubset)});
		}

		protected abstract Dictionary<PropertyInfo, Func<object, string>> GetSpecialCollectionPropertyFormatters();

		protected string FormatFileRecognizerFileType(ulong fileType)
		{
			// The ulong is cast to RecognizerFormat, and the localizer looks up the text for that
			// enum value.
			return EnumValueLocalizer.GetLocalizedValue((RecognizerFormat) fileType, this._resourceProvider);
		}

		private Dictionary<Type, ICollectionItemDescriber> GetIdentifiableItemDescribers()
		{
			IEnumerable<KeyValuePair<Type, ICollectionItemDescriber>>taskDescribers = new Dictionary<Type, ICollectionItemDescriber>
			{
				[typeof (Dlp.Reports.IDlpKpiReportGenerationTaskSettings)] = new TaskDescriber(),
				[typeof (Dlp.Reports.IDlpIncidentsBasedReportGenerationTaskSettings)] = new TaskDescriber(),
			};

			// ToDictionary throws ArgumentException if a subclass returns a describer for one of
			// the two task types, because keys must be unique.
			return taskDescribers.Concat(this.GetProductIdentifiableItemDescribers()).ToDictionary(x => x.Key, x => x.Value);
		}

		protected abstract Dictionary<Type, ICollectionItemDescriber> GetProductIdentifiableItemDescribers();

		protected sealed class TaskDescriber : ICollectionItemDescriber
		{
			#region ICollectionItemDescriber Members

			public string GetIdentifier(object item)
			{
				// The item must implement IIdentifiable; any other item makes the cast throw
				// InvalidCastException.
				return ((IIdentifiable) item).Id;
			}

			public string GetHumanReadableName(object item)
			{
				var task = (Dlp.Reports.ITaskName)item;
				// A task named Weekly is described as Task Name "Weekly".
				return string.Format("Task Name \"{0}\"", task.Name);
			}

			#endregion
		}
	}
}
