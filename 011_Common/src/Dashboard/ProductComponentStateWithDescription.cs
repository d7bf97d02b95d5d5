using PostSharp.Patterns.Diagnostics;

namespace Common.Dashboard
{
    /// <summary>
    /// Represents a product component state with its error description
    /// </summary>    
    public struct ProductComponentStateWithDescription
    {
        /// <summary>
        /// As a struct, a default value has a default state and a null error message.
        /// </summary>
        private ProductComponentState state;
        private string errorMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductComponentStateWithDescription" /> structure.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="errorMessage">The error message.</param>
        [Log(AttributeExclude = true)]
        public ProductComponentStateWithDescription(ProductComponentState state, string errorMessage)
            : this()
        {
            // Calling this() first is needed so the fields are definitely assigned before the
            // property setters run.
            this.State = state;
            this.ErrorMessage = errorMessage;
        }


        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public ProductComponentState State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }


        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }
            // Because this is a struct, setting State or ErrorMessage on a copy, such as one read
            // from a property or list, leaves the original unchanged.
            set { this.errorMessage = value; }
        }
    }
}
