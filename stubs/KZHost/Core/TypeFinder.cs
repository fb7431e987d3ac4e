// Stand-in support: finds the classes that stand in for the host's services: a non-abstract class implementing an
// interface, in the KZHost assembly first and then in the other loaded assemblies (the add-in's among them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace TelnoVik.KZ.Core
{
    internal static class TypeFinder
    {
        public static IEnumerable<Type> Implementations(Type service)
        {
            var own = typeof(TypeFinder).Assembly;
            var assemblies = new[] { own }.Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => a != own && !a.IsDynamic));
            foreach (var assembly in assemblies)
            {
                foreach (var type in LoadableTypes(assembly))
                {
                    if (Implements(type, service))
                        yield return type;
                }
            }
        }

        /// <summary>
        /// A new object of the first implementation that has a public constructor taking (IKZ) or none; null when
        /// there is no such class.
        /// </summary>
        public static object Create(Type service, IKZ kz)
        {
            foreach (var type in Implementations(service))
            {
                if (kz != null)
                {
                    var withKz = type.GetConstructor(new[] { typeof(IKZ) });
                    if (withKz != null)
                        return withKz.Invoke(new object[] { kz });
                }
                var plain = type.GetConstructor(Type.EmptyTypes);
                if (plain != null)
                    return plain.Invoke(new object[0]);
            }
            return null;
        }

        /// <summary>A type whose own dependencies cannot be loaded (e.g. WPF under Mono) implements nothing.</summary>
        private static bool Implements(Type type, Type service)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != service && service.IsAssignableFrom(type);
            }
            catch (Exception e) when (e is TypeLoadException || e is IOException || e is BadImageFormatException)
            {
                return false;
            }
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
