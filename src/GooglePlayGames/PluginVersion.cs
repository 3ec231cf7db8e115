/*
 * Declares only public constants, string and integer, in a class with no other members. Because
 * they are const, each value is embedded into any assembly that references it when that assembly
 * is compiled, so a changed value reaches callers only after they are rebuilt.
 */
namespace GooglePlayGames
{
    public class PluginVersion
    {
         public const string VersionKeyCPP               = "00911";
         public const string VersionKeyU5                = "00915";
         public const string VersionKey27Patch           = "00927a";
         public const string VersionKeyJarResolver       = "00928";
         public const string VersionKeyNativeCRM         = "00930";
         public const string VersionKeyJNIStats          = "00934";
         public const string VersionKeyJarResolverDLL    = "00935";
         
         public const int    VersionInt                  = 2358;
         public const string VersionString               = "0.9.36";
         
         public const string VersionKey                  = "00936";
         public const int    MinGmsCoreVersionCode 		 = 8487000;
		 public const string PlayServicesVersionConstraint = "9+"; 
    }
}
