/*
 * Edits a list of directory objects for a DLP report on top of the shared editable-list base, with
 * IDlpAdObject as the item type. The base is given a comparer that treats two entries as equal
 * when their ObjectGuid values match. This class supplies what the base needs: an item view model,
 * new models built from objects chosen in the picker, empty models, and XML deserialization into
 * the concrete DlpAdObject type.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Interop.Interfaces;
using Enterprise.Common.Ui;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker.ViewModel;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls
{
	public class DlpReportAdObjectsEditableListViewModel : AdObjectsEditableListViewModelBase<IDlpAdObject>
	{
		private readonly AdObjectsEditableListViewModelArguments _parameters;
		private readonly IXmlSerializerProvider _xmlSerializerProvider;

		public DlpReportAdObjectsEditableListViewModel(
			AdObjectsEditableListViewModelArguments parameters,
			IXmlSerializerProvider xmlSerializerProvider,
			IAdObjectPicker adObjectPicker)
			: base(parameters,
				   (user1, user2) => user1.ObjectGuid == user2.ObjectGuid,
				   xmlSerializerProvider,
				   adObjectPicker,
				   false)
		{
			_parameters = parameters;
			_xmlSerializerProvider = xmlSerializerProvider;
		}

		protected override IAddableItemViewModel<IDlpAdObject> CreateItemViewModel(ISubsetValidator validator)
		{
			// The validator argument is not used, and every item view model is built from the same
			// stored constructor arguments.
			return new DlpAdUserViewModel(_parameters);
		}

		protected override IEnumerable<IDlpAdObject> CreateAdUsersFromPickedObjects(
			IEnumerable<ObjectSelection> selectedObjects)
		{
			// Select is lazy, so picked objects become models only when the sequence is
			// enumerated; each model carries the object's GUID and whether it is a container.
			return selectedObjects.Select(selectedObject => new DlpAdObject
			{
				ObjectGuid = SelectActiveDirectoryObjectHelper.GetGuid(selectedObject),
				IsContainer = SelectActiveDirectoryObjectHelper.IsContainer(selectedObject),
			}).StaticCast<DlpAdObject, IDlpAdObject>();
		}

		protected override bool CanPickAdItems
		{
			get { return true; }
		}
		protected override IDlpAdObject CreateItemModel()
		{
			return new DlpAdObject();
		}

		protected override IDlpAdObject DeserializeModelItem(string source)
		{
			return _xmlSerializerProvider.Deserialize<DlpAdObject>(source);
		}
	}
}
