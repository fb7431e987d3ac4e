// Stand-in for the KZ host's RegisterServiceAttribute (TelnoVik.KZ.Core): marks a class that the host registers
// as a service, under the given name or, without one, under the interfaces it implements.
using System;

namespace TelnoVik.KZ.Core
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterServiceAttribute : Attribute
    {
        public RegisterServiceAttribute(string name = null)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
