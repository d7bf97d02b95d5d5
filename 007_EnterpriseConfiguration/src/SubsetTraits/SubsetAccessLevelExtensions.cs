using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;

namespace Enterprise.Configuration.SubsetTraits
{
	public static class SubsetAccessLevelExtensions
	{
		/// <summary>
		/// Read maps to reading the properties, Write to writing them; any other value throws.
		/// </summary>
		public static ActiveDirectoryAccess MapToActiveDirectoryAccess(this SubsetAccessLevel subsetAccessLevel)
		{
			switch (subsetAccessLevel)
			{
				case SubsetAccessLevel.Read:
					return ActiveDirectoryAccess.ReadProperty;

				case SubsetAccessLevel.Write:
					return ActiveDirectoryAccess.WriteProperty;

				default:
					throw new InvalidEnumValueException(subsetAccessLevel);
			}
		}
	}
}
