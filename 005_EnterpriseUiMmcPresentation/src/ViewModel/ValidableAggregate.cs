/*
 * Merges several validable parts into one: each read of ValidationInformation queries every part
 * in array order and combines their results with Aggregate, so nothing is cached.
 */
using System.Linq;
using Enterprise.Configuration.Validation;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public sealed class ValidableAggregate : IValidable
    {
        private readonly IValidable[] _parts;

        public ValidableAggregate(params IValidable[] parts)
        {
            _parts = parts;
        }

        public ValidationResult ValidationInformation
        {
            get { return _parts.Select(part => part.ValidationInformation).Aggregate(); }
        }
    }
}
