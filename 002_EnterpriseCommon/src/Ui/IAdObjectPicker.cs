using System.Collections.Generic;
using Enterprise.Common.Interop.Interfaces;

namespace Enterprise.Common.Ui
{
    /// <summary>
    /// The directory object picker dialog: the objects the user chose, none if the dialog was cancelled.
    /// </summary>
    public interface IAdObjectPicker
    {
        IEnumerable<ObjectSelection> PickObjects();
    }
}
