// Stand-in for the KZ host's PropertyHelpers (TelnoVik.KZ.Core): a property's name from a lambda, as view models compare it.
using System;
using System.Linq.Expressions;

namespace TelnoVik.KZ.Core
{
    public static class PropertyHelpers
    {
        /// <summary>The name of the property the lambda reads: this.GetPropertyName(() => ReestrDate) is "ReestrDate".</summary>
        public static string GetPropertyName<TOwner, TProperty>(this TOwner owner, Expression<Func<TProperty>> property)
        {
            var member = property.Body as MemberExpression ?? throw new ArgumentException("Ожидается свойство", nameof(property));
            return member.Member.Name;
        }
    }
}
