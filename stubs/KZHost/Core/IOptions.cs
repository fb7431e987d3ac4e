// Stand-in for the KZ host's IOptions (TelnoVik.KZ.Core): the host's options, configuration files and program folders.
using System;
using TelnoVik.KZ.Core.SharedEnums;

namespace TelnoVik.KZ.Core
{
    public interface IOptions
    {
        /// <summary>The option's value in the section; "" when it is not set.</summary>
        string Get(string name, string section);

        /// <summary>The option's value converted to T; the type's default when it is not set.</summary>
        T Get<T>(string name, string section);

        /// <summary>The setting from the first of the files (user, then global when none are given) that has it.</summary>
        string GetFromCfg(string section, string name, string defaultValue, params CfgFile[] files);

        void SetToCfg(CfgFile file, string section, string name, string value);

        /// <summary>The local program folder (no trailing separator).</summary>
        string LocalZPL { get; }

        /// <summary>The remote (network) program folder (no trailing separator).</summary>
        string RemoteZPL { get; }

        /// <summary>The program folder that holds the personal-account resources (TAB_LS).</summary>
        string GetZplPathForLS();

        ResourceLocation GetResourceLocation(string resource);

        /// <summary>The full path of a file given relative to the program folder its resource folder is read from.</summary>
        string UpdatePath(string relativePath);

        ITableTransferOptions TableTransferOptions { get; }

        /// <summary>The absolute month the calculation is in.</summary>
        int SystemMonth { get; }

        DateTime CurrentDate { get; }

        KchNum KchNumFromPseudo(string pseudo);

        KchFieldConfig GetKchFieldConfig(KchNum num);

        /// <summary>The password kept crypted with the key (base64 of the UTF-8 bytes XOR-ed with the key's bytes).</summary>
        string GetPasswordFromCryptedValue(string cryptedValue, string key);
    }

    /// <summary>The names of the transfer file and folder set in the host.</summary>
    public interface ITableTransferOptions
    {
        string GetNameFile();

        string GetNameFileWin();
    }
}
