/*
 * Reports the access rules on the product installation folder, one line per account. Explicit and
 * inherited rules are read with NTAccount names, grouped by account, and reduced to one
 * FileSystemRights value from the Allow rules. A value equal to a named FileSystemRights member is
 * written by name. Any other value is split into 32 bits: the bits listed in BitPositionToRight
 * are named, unlisted set bits are flagged, and the raw bits are printed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

using Enterprise.Common.Collections;
using Enterprise.Common.Helpers;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
	internal sealed class ProductInstallationFolderPermissionsCollector : PermissionsCollectorBase
	{
		/// <summary>
		/// Positions count from the least significant bit, the order BitArray gives an int, so
		/// position 31 is the top bit and position 16 is the lowest bit listed here.
		/// </summary>
		private static readonly Dictionary<int, string> BitPositionToRight = 
			new Dictionary<int, string>{
				{31, "GenericRead"},
				{30, "GenericWrite"},
				{29, "GenericExecute"},
				{28, "GenericAll"},
				{25, "MaximumAllowed"},
				{24, "AccessSystemSecurity"},
				{20, "Synchronize"},
				{19, "WriteOwner"},
				{18, "WriteDac"},
				{17, "ReadControl"},
				{16, "Delete"}};

		private readonly RuntimeEnvironmentBase _runtimeEnvironment;

		public ProductInstallationFolderPermissionsCollector(RuntimeEnvironmentBase runtimeEnvironment, InfoCollectorLogger logger)
			: base(logger)
		{
			_runtimeEnvironment = runtimeEnvironment;
		}

		public override string Description
		{
			get { return "The product installation folder permissions"; }
		}

		protected override string ObjectNotExistsMessage
		{
			get { return "The product version of " + _runtimeEnvironment.ProductName + " could not be detected."; }
		}

		protected override string ObjectPermissionsTitle
		{
			get { return "Permissions for the installation folder:"; }
		}

		protected override void InternalCollectInto(StringBuilder contentBuilder)
		{
			// Grouping by account name merges, for example, an inherited rule and an explicit rule
			// for the same account into one output line.
			var permissions = GetFolderPermissions().GroupBy(permission => permission.IdentityReference.Value);

			foreach (var permission in permissions)
			{
				contentBuilder.Append(permission.Key).Append(" ");

				var effectivePermissions = permission.GetEffectiveAccessPermissions(
					rule => rule.AccessControlType == AccessControlType.Allow,
					rule => rule.FileSystemRights);

				CollectFilePermition(effectivePermissions, contentBuilder);

				contentBuilder.AppendLine();
			}
		}

		protected override bool DoesObjectExist()
		{
			return _runtimeEnvironment.IsProductInstalled();
		}

		private IEnumerable<FileSystemAccessRule> GetFolderPermissions()
		{
			var authorizationRules = Directory.GetAccessControl(_runtimeEnvironment.InstallationPath).GetAccessRules(true, true, typeof (NTAccount));
		
			return authorizationRules.Cast<FileSystemAccessRule>();
		}

		private static void CollectFilePermition(FileSystemRights rights, StringBuilder contentBuilder)
		{
			if (IsKnownRight(rights))
			{
				contentBuilder.AppendLine(rights.ToString());
				return;
			}

			// Reached for values with no enum name. Example: with only bits 31 and 0 set, the
			// output is "GenericRead There are custom permission bits", then a bits line of 1,
			// thirty 0s and 1, because position 0 is printed first.
			var permitionBits = FileSystemRightsToBitArray(rights);

			CollectPermitionDescription(permitionBits, contentBuilder);

			contentBuilder.AppendLine().Append("Permission bits: ");
			
			permitionBits.ForEach(
				permitionBit => contentBuilder.Append(permitionBit ? "1" : "0"));

			contentBuilder.AppendLine();
		}

		private static void CollectPermitionDescription(ICollection<bool> permitionBits, StringBuilder contentBuilder)
		{
			permitionBits.ForEach(
				(permitionBit, position) => {
					if (permitionBit && BitPositionToRight.ContainsKey(position))
					{
						contentBuilder.AppendFormat("{0} ", BitPositionToRight[position]);
					}
				});

			if (DoesPermitionContainsCustomBit(permitionBits))
			{
				contentBuilder.Append("There are custom permission bits");
			}
		}

		private static bool DoesPermitionContainsCustomBit(ICollection<bool> permitionBits)
		{
			// A set bit at any position missing from BitPositionToRight, such as positions 0 to
			// 15, counts as custom.
			for (int position = 0; position < permitionBits.Count(); position++)
			{
				if (permitionBits.ElementAt(position) && BitPositionToRight.ContainsKey(position) == false)
				{
					return true;
				}
			}

			return false;
		}
		
		private static bool[] FileSystemRightsToBitArray(FileSystemRights rights)
		{
			return new BitArray(new [] { (int)rights }).Cast<bool>().ToArray();
		}
		
		private static bool IsKnownRight(FileSystemRights rights)
		{
			// Only an exact match with one named value counts, so a value with bit 31 set, or an
			// unnamed combination of named flags, falls through to the bit listing.
			var knownRights = Enum.GetValues(typeof(FileSystemRights)).Cast<FileSystemRights>();

			return knownRights.Any(enumValue => rights == enumValue);
		}
	}
}
