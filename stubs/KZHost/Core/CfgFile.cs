// Stand-in for the KZ host's CfgFile (TelnoVik.KZ.Core): which configuration file a setting lives in.
namespace TelnoVik.KZ.Core
{
    public enum CfgFile
    {
        /// <summary>The user's own settings: KZ_HOME/user.cfg.</summary>
        User,
        /// <summary>The settings shared by all users: KZ_HOME/global.cfg.</summary>
        Global
    }
}
