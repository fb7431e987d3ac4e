using System;

namespace TelnoVik.KZ.COM.Bank.Common
{
    /// <summary>
    /// Marks a property setter whose value belongs to the options that are saved.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PersistentCallAttribute : Attribute
    {
    }
}
