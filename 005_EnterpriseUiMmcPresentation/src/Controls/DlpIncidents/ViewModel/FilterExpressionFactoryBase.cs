using System.Linq.Expressions;
using Enterprise.Common.Helpers;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
using System.Collections.Generic;
using System;
using System.Linq;
using PostSharp.Aspects;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	/// <summary>
	/// Factory for filters implementation also provides map of compatible data view provider filter types with business data types
	/// </summary>
	public abstract class FilterExpressionFactoryBase<TEntity> : IFilterExpressionFactory
	{
		/// <summary>
		/// Dictionary of all suitable filters: key is filter description, value is UI factory for the filter.
		/// </summary>
		private readonly Dictionary<FilterExpressionDescriptor, Func<FilterExpressionViewModelBase>> _dictionary
			= new Dictionary<FilterExpressionDescriptor, Func<FilterExpressionViewModelBase>>();

		/// <summary>
		/// Default filter expression that is used when new filter criterion is added.
		/// </summary>
		public FilterExpressionDescriptor DefaultFilterDescriptor { get; protected set; }

		/// <summary>
		/// Returns all suitable filters.
		/// </summary>
		public FilterExpressionDescriptor[] FilterDescriptors
		{
			get
			{
				// Returns a snapshot copy; descriptors added later are not reflected in an array
				// already handed out, and the order is not guaranteed to match the order of
				// registration.
				return _dictionary.Keys.ToArray();
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterExpressionFactoryBase{TEntity}"/> class.
		/// </summary>
		protected FilterExpressionFactoryBase()
		{
		}

		/// <summary>
		/// Creates filter pane that match some businessd data property.
		/// </summary>
		/// <param name="filterDescriptor">Data view provider filter types to get appropriate business property.</param>
		/// <returns>Filter pane that match some businessd data property</returns>
		public FilterExpressionViewModelBase CreateFilterExpressionViewModel(
			FilterExpressionDescriptor filterDescriptor)
		{
			// Throws KeyNotFoundException when the descriptor was never passed to Add, and a null
			// descriptor throws ArgumentNullException; each call builds a fresh pane instance.
			return this._dictionary[filterDescriptor]();
		}

		/// <summary>
		/// Adds specified filter property.
		/// </summary>
		/// <param name="expressionName">Expression to create filter's <see cref="FilterExpressionDescriptor.ExpressionName"/> property with.</param>
		/// <param name="fieldExtractor">Expression to create filter's <see cref="FilterExpressionDescriptor.LabelName"/> and <see cref="FilterExpressionDescriptor.FieldName"/>
		/// properties with.</param>
		/// <param name="createModel">Expression to create appropriate <see cref="FilterExpressionViewModelBase"/> instance with.</param>
		protected void Add<TProperty>(string expressionName, Expression<Func<TEntity, TProperty>> fieldExtractor,
			Func<FilterExpressionViewModelBase> createModel)
		{
			// Builds the descriptor from the lambda, then registers it through the overload below,
			// so the same duplicate rule applies.
			Add(CreateFilterDescriptor(expressionName, fieldExtractor), createModel);
		}

		/// <summary>
		/// Builds new filter descriptor.
		/// </summary>
		/// <param name="expressionName">Expression to create filter's <see cref="FilterExpressionDescriptor.ExpressionName"/> property with.</param>
		/// <param name="fieldExtractor">Expression to create filter's <see cref="FilterExpressionDescriptor.LabelName"/> and <see cref="FilterExpressionDescriptor.FieldName"/>
		/// properties with.</param>
		/// <returns>New filter descriptor instance.</returns>
		protected static FilterExpressionDescriptor CreateFilterDescriptor<TProperty>(string expressionName,
			Expression<Func<TEntity, TProperty>> fieldExtractor)
		{
			// The field name comes from the property picked by the lambda, so renaming an entity
			// property changes the descriptor's field with it.
			return new FilterExpressionDescriptor(
				PropertyInfoExtractor<TEntity>.GetName(fieldExtractor),
				expressionName);
		}

		/// <summary>
		/// Adds specified filter property.
		/// </summary>
		/// <param name="filterDescriptor">Descriptior class which defines filter business entity property, {@link FilterExpression} class which selects
		/// suitable rows in data view provider and name of expression used in {@link FilterExpression} class for representing filter in UI.</param>
		/// <param name="createModel">Expression to create appropriate <see cref="FilterExpressionViewModelBase"/> instance with.</param>
		protected void Add(FilterExpressionDescriptor filterDescriptor, Func<FilterExpressionViewModelBase> createModel)
		{
			// Dictionary.Add throws ArgumentException if an equal descriptor is already
			// registered, so each descriptor may be added only once; key equality follows
			// FilterExpressionDescriptor's own Equals and GetHashCode.
			_dictionary.Add(filterDescriptor, () =>
			{
				// The caller's factory runs on every request, not once at registration, so panes
				// are never shared between criteria.
				var result = createModel();
				// FieldName is set after the caller's factory runs, so any FieldName that factory
				// assigns is overwritten; every created pane ends up bound to the descriptor's
				// field.
				result.FieldName = filterDescriptor.FieldName;
				return result;
			}
			);
		}
	}
}
