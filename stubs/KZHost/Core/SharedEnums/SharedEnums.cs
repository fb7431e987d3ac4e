// Stand-in for the KZ host's shared enums (TelnoVik.KZ.Core.SharedEnums).
namespace TelnoVik.KZ.Core.SharedEnums
{
    /// <summary>Whether a resource folder is read from the local or the remote (network) program folder.</summary>
    public enum ResourceLocation
    {
        Local,
        Remote
    }

    /// <summary>How an event shown to the user is rated.</summary>
    public enum UserInteractionEventLevel
    {
        Message,
        Information,
        Notify,
        Warning,
        Error,
        Stop,
        Fatal
    }

    /// <summary>The buttons offered and the user's answer.</summary>
    public enum UserReaction
    {
        None,
        Ok,
        Cancel,
        Yes,
        No,
        OkCancel,
        YesNo,
        YesNoCancel
    }

    /// <summary>How keys map to values in a reference read from a table file.</summary>
    public enum ReferenceType
    {
        /// <summary>A key may repeat; the first row with it wins.</summary>
        Main,
        /// <summary>Every key is unique; a repeated key is an error.</summary>
        OneToOne
    }
}
