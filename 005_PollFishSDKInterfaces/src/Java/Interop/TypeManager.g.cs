using System;
using Android.Runtime;
using Java.Lang;

namespace Java.Interop {
	internal class __TypeRegistrations {

		static string[] package_com_pollfish_constants_mappings;

		static string[] package_com_pollfish_main_mappings;

		public static void RegisterPackages ()
		{
			Java.Interop.TypeManager.RegisterPackages (
					new[]{ "com/pollfish/constants", "com/pollfish/main" },
					new[]{
						(Converter<string, Type>) lookup_com_pollfish_constants_package,
						(Converter<string, Type>) lookup_com_pollfish_main_package,
					}
			);
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var t = TypeManager.LookupTypeMapping (mappings, javaType);
			if (t == null)
				return null;
			return Type.GetType (t);
		}

		static Type lookup_com_pollfish_constants_package (string klass)
		{
			if (package_com_pollfish_constants_mappings == null) {
				package_com_pollfish_constants_mappings = new string [] {
				"com/pollfish/constants/Position:PollFishSDK.Constants.Position",
				"com/pollfish/constants/UserProperties:PollFishSDK.Constants.UserProperties",
			};
			}
			return Lookup (package_com_pollfish_constants_mappings, klass);
		}

		static Type lookup_com_pollfish_main_package (string klass)
		{
			if (package_com_pollfish_main_mappings == null) {
				package_com_pollfish_main_mappings = new string [] {
				"com/pollfish/main/PollFish:PollFishSDK.Main.PollFish",
				"com/pollfish/main/PollFish$ParamsBuilder:PollFishSDK.Main.PollFish/ParamsBuilder",
			};
			}
			return Lookup (package_com_pollfish_main_mappings, klass);
		}
	}
}
