// Stand-in for the KZ host's PersonId (TelnoVik.KZ.Core): the identifier of a person's account.
using System;

namespace TelnoVik.KZ.Core
{
    public sealed class PersonId : IEquatable<PersonId>
    {
        public static readonly PersonId EmptyId = new PersonId("");

        public PersonId(string id)
        {
            Value = (id ?? "").Trim();
        }

        public string Value { get; }

        public bool Equals(PersonId other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PersonId);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Value);
        }

        public override string ToString()
        {
            return Value;
        }

        public static bool operator ==(PersonId a, PersonId b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(PersonId a, PersonId b)
        {
            return !(a == b);
        }
    }
}
