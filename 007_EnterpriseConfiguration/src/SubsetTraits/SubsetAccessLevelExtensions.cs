using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;

namespace Enterprise.Configuration.SubsetTraits
{
	public static class SubsetAccessLevelExtensions
	{
		/// <summary>
		/// Full maps to Write; any other value throws.
		/// </summary>
		public static ActiveDirectoryAccess MapToActiveDirectoryAccess(this SubsetAccessLevel subsetAccessLevel)
		{
			switch (subsetAccessLevel)
			{
				case SubsetAccessLevel.Read:
					return ActiveDirectoryAccess.Read;

				case SubsetAccessLevel.Full:
					return ActiveDirectoryAccess.Write;

				default:
					throw new InvalidEnumValueException(subsetAccessLevel);
			}
		}
	}
}
