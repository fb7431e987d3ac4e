using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace KzScript
{
    /// <summary>
    /// Does what a KZ script does with the add-in: creates a COM-visible class of TelnoVik.KZ.COM.dll by its ProgId
    /// (the ProgId attribute, else the full type name) with its parameterless constructor, as COM activation does,
    /// then makes late-bound calls by name, each on the result of the previous one, and prints what the last returns.
    /// Usage: KzScript ProgId Member [args...] [/ Member [args...]]...
    /// An argument is converted to the parameter's type; "@table:path" passes the host's print table loaded from a file
    /// (once a run: the same path gives the same table). As a script keeps its objects in variables: a call to a void
    /// method goes on with the same object; the call "=name" keeps the current object under name, "$name" as an argument
    /// passes it, and a call starting with "$name" or "@table:path" goes on with that object (its member may follow).
    /// Public fields are read and set like properties; an indexed property (a list's Item) is read with the arguments as
    /// its index. "@map:key=value,key=value" passes the host's map of values (IMapVariant); the call "@ls Tn" is the
    /// host's part of opening a person: it reads the account with that personnel number, which is then the current one
    /// for the calls after it.
    /// </summary>
    internal static class Program
    {
        /// <summary>The objects kept by "=name" (the script's variables).</summary>
        private static readonly Dictionary<string, object> Kept = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The print tables loaded in this run, by full path.</summary>
        private static readonly Dictionary<string, object> Tables = new Dictionary<string, object>(StringComparer.Ordinal);

        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: KzScript ProgId Member [args...] [/ Member [args...]]...");
                return 2;
            }
            try
            {
                object target = Activate(args[0]);
                foreach (var call in SplitCalls(args.Skip(1).ToList()))
                {
                    if (call[0] == "@ls")
                    {
                        OpenAccount(int.Parse(call[1], CultureInfo.InvariantCulture));
                        continue;
                    }
                    if (call.Count == 1 && call[0].StartsWith("="))
                    {
                        Kept[call[0].Substring(1)] = target;
                        continue;
                    }
                    if (call[0].StartsWith("$") || call[0].StartsWith("@table:"))
                    {
                        target = Convert(call[0], typeof(object));
                        call.RemoveAt(0);
                        if (call.Count == 0)
                            continue;
                    }
                    target = Invoke(target, call[0], call.Skip(1).ToArray());
                }
                Print(target);
                return 0;
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine(ex.InnerException);
                return 1;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }
        }

        private static object Activate(string progId)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelnoVik.KZ.COM.dll");
            var assembly = Assembly.LoadFrom(path);
            var type = LoadableTypes(assembly).FirstOrDefault(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId)
                       ?? assembly.GetType(progId, false);
            if (type == null)
                throw new ArgumentException("Класс не зарегистрирован: " + progId);
            return Activator.CreateInstance(type);
        }

        /// <summary>The types that load; those that need WPF do not under Mono.</summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        private static IEnumerable<List<string>> SplitCalls(List<string> args)
        {
            var call = new List<string>();
            foreach (var arg in args)
            {
                if (arg == "/")
                {
                    if (call.Count > 0)
                        yield return call;
                    call = new List<string>();
                    continue;
                }
                call.Add(arg);
            }
            if (call.Count > 0)
                yield return call;
        }

        private static object Invoke(object target, string name, string[] args)
        {
            if (target == null)
                throw new NullReferenceException("Вызов " + name + " у пустого объекта");
            var type = target.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            var methods = type.GetMethods(flags).Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (var method in methods.OrderBy(m => m.GetParameters().Length))
            {
                var parameters = method.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(string[]) && !(args.Length == 1 && args[0].StartsWith("@")))
                    return method.Invoke(target, new object[] { args });
                var required = parameters.Count(p => !p.IsOptional && !IsParams(p));
                if (args.Length < required || (args.Length > parameters.Length && !parameters.Any(IsParams)))
                    continue;
                var result = method.Invoke(target, BindArguments(parameters, args));
                return method.ReturnType == typeof(void) ? target : result;
            }
            // Members with Cyrillic names are not found by IgnoreCase under Mono: compared by name, as methods are.
            var property = type.GetProperties(flags).FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            if (property != null)
            {
                // An indexed property (a list's Item(i)) is read with the call's arguments as its index.
                if (property.GetIndexParameters().Length > 0)
                    return property.GetValue(target, BindArguments(property.GetIndexParameters(), args));
                if (args.Length == 0)
                    return property.GetValue(target);
                property.SetValue(target, Convert(args[0], property.PropertyType));
                return target;
            }
            var field = type.GetFields(flags).FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            if (field != null)
            {
                if (args.Length == 0)
                    return field.GetValue(target);
                field.SetValue(target, Convert(args[0], field.FieldType));
                return target;
            }
            throw new MissingMemberException(type.FullName, name);
        }

        private static bool IsParams(ParameterInfo p) => p.GetCustomAttribute<ParamArrayAttribute>() != null;

        private static object[] BindArguments(ParameterInfo[] parameters, string[] args)
        {
            var values = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                var p = parameters[i];
                if (IsParams(p))
                {
                    var elementType = p.ParameterType.GetElementType();
                    var rest = args.Skip(i).Select(a => Convert(a, elementType)).ToArray();
                    var array = Array.CreateInstance(elementType, rest.Length);
                    Array.Copy(rest, array, rest.Length);
                    values[i] = array;
                }
                else if (i < args.Length)
                    values[i] = Convert(args[i], p.ParameterType);
                else
                    values[i] = p.DefaultValue is DBNull ? (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null) : p.DefaultValue;
            }
            return values;
        }

        /// <summary>
        /// Converts a script argument the way a script's VARIANT reaches the add-in: to the parameter's type, and
        /// for an object parameter to a number when it reads as one.
        /// </summary>
        private static object Convert(string arg, Type type)
        {
            if (arg.StartsWith("@table:"))
                return LoadPrintTable(arg.Substring("@table:".Length));
            if (arg.StartsWith("@map:"))
                return LoadMap(arg.Substring("@map:".Length));
            if (arg.StartsWith("$") && Kept.TryGetValue(arg.Substring(1), out var kept))
                return kept;
            if (type == typeof(string))
                return arg;
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying.IsEnum)
                return int.TryParse(arg, out var e) ? Enum.ToObject(underlying, e) : Enum.Parse(underlying, arg, true);
            if (underlying == typeof(bool))
                return arg == "1" || arg.Equals("true", StringComparison.OrdinalIgnoreCase);
            // A script's array of strings: the items separated by '|'.
            if (underlying == typeof(string[]))
                return arg.Split('|');
            if (underlying == typeof(object))
            {
                if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i))
                    return i;
                if (double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
                    return d;
                return arg;
            }
            return System.Convert.ChangeType(arg, underlying, CultureInfo.InvariantCulture);
        }

        private static object LoadPrintTable(string path)
        {
            var fullPath = Path.GetFullPath(path);
            if (!Tables.TryGetValue(fullPath, out var table))
                Tables[fullPath] = table = usefulLib.PrnTable.Load(path);
            return table;
        }

        /// <summary>The host's map: values that read as whole numbers are ints, true/false booleans, the rest strings.</summary>
        private static object LoadMap(string pairs)
        {
            var map = new usefulLib.MapVariant();
            foreach (var pair in pairs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var at = pair.IndexOf('=');
                var key = at < 0 ? pair : pair.Substring(0, at);
                var text = at < 0 ? "" : pair.Substring(at + 1);
                object value = text;
                if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i))
                    value = i;
                else if (bool.TryParse(text, out var flag))
                    value = flag;
                map.Add(key, value);
            }
            return map;
        }

        private static IDisposable _account;

        /// <summary>The host reads the account (the one read and open is the current one); the previous one is closed.</summary>
        private static void OpenAccount(int tn)
        {
            var list = new TelnoVik.KZ.KZApp(true).GetService<TelnoVik.KZ.Core.ILsList>();
            _account?.Dispose();
            _account = list.ReadLS(list.IdFromTn(tn)) ?? throw new ArgumentException("Нет лицевого счета с ТН " + tn);
        }

        private static void Print(object value)
        {
            if (value == null)
                return;
            if (value is string || !(value is IEnumerable items))
            {
                Console.WriteLine(value);
                return;
            }
            foreach (var item in items)
                Console.WriteLine(item);
        }
    }
}
