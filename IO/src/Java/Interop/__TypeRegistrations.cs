/*
 * Registers one Java package with TypeManager, paired with a converter that maps Java class names
 * in that package to .NET types. On its first call the converter builds a table of
 * "javaName:managedName" entries and caches it. Each lookup searches this table and passes the
 * matching managed name to Type.GetType.
 */
using System;
using Java.Interop;

namespace Java.Interop {

	internal class __TypeRegistrations {
		private static string[] package_io_branch_referral_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new[]{"io/branch/referral"},
					new Converter<string, Type>[] {
								new Converter<string, Type>(lookup_io_branch_referral_package),
							});
		}

		private static Type Lookup (string[] mappings, string javaType)
		{
			var e = TypeManager.LookupTypeMapping (mappings, javaType);
			// If no entry matches, the lookup returns null and Type.GetType is not called.
			if (e == null) {
				return null;
			}
			return Type.GetType (e);
		}

		private static Type lookup_io_branch_referral_package (string klass)
		{
			// The table is built only on the first lookup, then reused from the static field.
			if (package_io_branch_referral_mappings == null) {
				package_io_branch_referral_mappings = new string[] {
					"io/branch/referral/Branch:IO.Branch.Referral.AndroidNativeBranch",
					"io/branch/referral/Branch$CreditHistoryOrder:IO.Branch.Referral.AndroidNativeBranch/CreditHistoryOrder",
					"io/branch/referral/Branch$INTENT_STATE:IO.Branch.Referral.AndroidNativeBranch/INTENT_STATE",
					"io/branch/referral/Branch$SESSION_STATE:IO.Branch.Referral.AndroidNativeBranch/SESSION_STATE",
					"io/branch/referral/Branch$ShareLinkBuilder:IO.Branch.Referral.AndroidNativeBranch/ShareLinkBuilder",
				};
			}
			return Lookup (package_io_branch_referral_mappings, klass);
		}
	}
}
