using System.Diagnostics;
using Enterprise.Common;
using PostSharp.Patterns.Diagnostics;

namespace Common.Emailing
{
	/// <summary>
	/// Email message header
	/// </summary>
	[System.Serializable]
	public sealed class MessageHeader
	{
		/// <summary>
		/// Backing fields keep the class [Serializable] through its fields; the public
		/// parameterless constructor leaves both null until assigned.
		/// </summary>
		private string name;
		private string value;

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageHeader"/> class. 
		/// </summary>
		public MessageHeader()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageHeader"/> class. 
        /// </summary>
        /// <param name="name">The name of the header.</param>
        /// <param name="value">The value of the header.</param>
	    [Log(AttributeExclude = true)]
		public MessageHeader(string name, string value)
		{
			// Both arguments are stored as given, so a null or empty name or value is accepted
			// here.
			this.Name = name;
			this.Value = value;
		}

		/// <summary>
		/// Gets or sets name of the header. 
		/// </summary>
		/// <value>The name of the header.</value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Log(AttributeExclude = true)]
		public string Name
		{
			get
			{
				return this.name;
			}
            [UsedImplicitly]
            [Log(AttributeExclude = true)]
			set
			{
				this.name = value;
			}
		}

		/// <summary>
		/// Gets or sets value of the header.
		/// </summary>
		/// <value>The value of the header.</value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Log(AttributeExclude = true)]
		public string Value
		{
			get
			{
				return this.value;
			}
            [UsedImplicitly]
            [Log(AttributeExclude = true)]
			set
			{
				this.value = value;
			}
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		[Log(AttributeExclude = true)]
		public override string ToString()
		{
			// Doubled braces emit literal braces, so a header named Subject with value Hi prints
			// as {Subject: Hi}.
			return string.Format("{{{0}: {1}}}", this.Name, this.Value);
		}
	}
}
