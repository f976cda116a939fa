/*
 * Reads commands from standard input, one per line, and drives a job's view model the way a host
 * would. `open` builds the view model from Jobs over s_Host. `set` and `exec` reach its properties
 * and commands by reflection along dotted paths. The `host` commands change values and items in
 * the HostModel tree, so the view model sees changes that come from the host side. Watch
 * subscribes to every view model reachable from the opened one and prints each property and
 * collection change, while Show and Describe print a snapshot. Any exception a command throws is
 * printed, and reading continues with the next line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using NativeHost;

/// <summary>
/// Does the host's part: makes the job's native object, opens its view model, and then acts as the
/// user (set, exec) or as the host (host, host-add, host-remove) on lines read from standard input.
/// </summary>
internal static partial class Program
{
    /// <summary>
    /// The object that the last `open` built. It is null before any open and after `close`, so
    /// `set` and `exec` then fail with a printed error.
    /// </summary>
    private static object s_ViewModel;
    /// <summary>
    /// The root host object that every job is built over. Only `close` replaces it, so a second
    /// `open` without `close` builds its job over the same host values and the same invocation log.
    /// </summary>
    private static HostModel s_Host = new HostModel();
    /// <summary>
    /// Objects Watch has already subscribed to, compared by reference. A view model that overrides
    /// Equals is therefore never mistaken for another, and no object gets a second handler.
    /// </summary>
    private static readonly HashSet<object> s_Watched = new HashSet<object>(ReferenceEqualityComparer.Instance);

    private static void Main()
    {
        // AnyInvoked is static, so this single handler prints the actions of every HostModel,
        // including host objects created after a `close`.
        HostModel.AnyInvoked += (model, name, parameter) => Console.WriteLine($"host: {name}({parameter})");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits into at most three parts: command, path, and the rest of the line as the
            // argument, which may contain spaces. For example, "set Name my tool" gives "set",
            // "Name" and "my tool".
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without being echoed.
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words[0], words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : null);
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown by a getter, setter or command in
                // TargetInvocationException. One level is unwrapped so the view model's own
                // exception is printed.
                Console.WriteLine($"error: {(e is TargetInvocationException ? e.InnerException : e).GetType().Name}: {(e is TargetInvocationException ? e.InnerException : e).Message}");
            }
        }
    }

    private static void Run(string command, string path, string argument)
    {
        switch (command)
        {
            case "open":
                // A bare `open` looks up the empty string, which no job key matches, so it prints
                // the job names.
                if (!Jobs.TryGetValue(path ?? "", out Func<HostModel, object> open))
                {
                    Console.WriteLine("jobs: " + string.Join(", ", Jobs.Keys));
                    return;
                }
                // The previous view model is replaced without being disposed; only `close`
                // disposes one.
                s_ViewModel = open(s_Host);
                s_Watched.Clear();
                // The job name becomes the prefix of every printed change, for example "changed
                // ToolSetup.Width".
                Watch(s_ViewModel, path);
                Console.WriteLine($"opened {s_ViewModel.GetType().FullName}");
                break;
            case "close":
                (s_ViewModel as IDisposable)?.Dispose();
                Console.WriteLine("closed");
                s_ViewModel = null;
                // Objects built over the old host keep that host. The next `open` starts from
                // empty values and an empty log.
                s_Host = new HostModel();
                break;
            case "show":
                // With no path this shows the view model itself. It then shows the actions
                // recorded on the root host object only, because Invoke logs each call on the
                // object it was called on.
                Show(Resolve(s_ViewModel, path));
                if (path == null)
                    Console.WriteLine("  host invoked: " + string.Join(", ", s_Host.Invoked.Select(call => $"{call.Name}({call.Parameter})")));
                break;
            case "set":
                (object owner, PropertyInfo property) = Property(path);
                property.SetValue(owner, Convert(argument, property.PropertyType));
                break;
            case "exec":
                // A value that is not a command fails this cast with a printed
                // InvalidCastException. A missing path casts the view model itself.
                ICommand toRun = (ICommand)Resolve(s_ViewModel, path);
                object parameter = Convert(argument, typeof(string));
                // An unset command property is reported the same way as one whose CanExecute is
                // false.
                if (toRun == null || !toRun.CanExecute(parameter))
                {
                    Console.WriteLine($"{path} cannot execute");
                    return;
                }
                toRun.Execute(parameter);
                Console.WriteLine($"{path} executed");
                break;
            case "host":
                int dot = path.LastIndexOf('.');
                // The part after the last dot names the value, and the part before it is the host
                // object's path. For example, "host Width.Value 12.5" stores the double 12.5 in
                // Child("Width")["Value"], and with no dot the value goes on the root. The
                // HostModel indexer raises Changed only when the stored value actually differs.
                HostAt(dot < 0 ? "" : path.Substring(0, dot))[path.Substring(dot + 1)] = HostValue(argument);
                break;
            case "host-add":
                HostModel added = new HostModel();
                if (argument != null)
                    added["Value"] = HostValue(argument);
                // The new item goes through an ObservableCollection, so a view model listening to
                // Items sees an Add. A missing path means the root object.
                HostAt(path).Items.Add(added);
                break;
            case "host-remove":
                // With a single word, that word is the index into the root's items. So
                // "host-remove 0" acts on the root, while "host-remove Tools 2" removes item 2 of
                // Tools.
                if (argument == null)
                    (path, argument) = (null, path);
                // A non-numeric index fails in int.Parse, and an index out of range fails in
                // RemoveAt; both are printed as errors.
                HostAt(path).Items.RemoveAt(int.Parse(argument));
                break;
            default:
                Console.WriteLine("commands: open, close, show, set, exec, host, host-add, host-remove");
                break;
        }
    }

    /// <summary>Follows a dotted path of property names and list indexes.</summary>
    private static object Resolve(object root, string path)
    {
        object current = root;
        foreach (string part in (path ?? "").Split('.', StringSplitOptions.RemoveEmptyEntries))
            current = int.TryParse(part, out int index) ? ((IEnumerable)current).Cast<object>().ElementAt(index) : PropertyOf(current.GetType(), part).GetValue(current);
        return current;
    }

    private static (object, PropertyInfo) Property(string path)
    {
        int dot = path.LastIndexOf('.');
        object owner = dot < 0 ? s_ViewModel : Resolve(s_ViewModel, path.Substring(0, dot));
        return (owner, PropertyOf(owner.GetType(), path.Substring(dot + 1)));
    }

    /// <summary>The most derived public property of that name (a subclass may declare it again with another type).</summary>
    private static PropertyInfo PropertyOf(Type type, string name)
    {
        // DeclaredOnly searches one type at a time from the most derived type upward. This avoids
        // the AmbiguousMatchException that a plain GetProperty throws when a property hidden with
        // `new` and its base both match. It returns null when no type in the chain declares the
        // name.
        for (; type != null; type = type.BaseType)
        {
            PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (property != null)
                return property;
        }
        return null;
    }

    /// <summary>The host's object at a dotted path of child names and item indexes.</summary>
    private static HostModel HostAt(string path)
    {
        HostModel current = s_Host;
        foreach (string part in (path ?? "").Split('.', StringSplitOptions.RemoveEmptyEntries))
            current = int.TryParse(part, out int index) ? current.Items[index] : current.Child(part);
        return current;
    }

    private static object HostValue(string text)
    {
        // The checks run in order, so "true" becomes a bool and "3" becomes the double 3.0, never
        // an int. The number is parsed with the invariant culture, so "12.5" uses a dot. Any other
        // text stays a string.
        if (bool.TryParse(text, out bool flag))
            return flag;
        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            return number;
        return text;
    }

    /// <summary>An argument of set or exec: "@path" is the view-model object at that path, else the text as that type.</summary>
    private static object Convert(string text, Type type)
    {
        // Convert.ChangeType cannot target Nullable<T>, so an int? property is converted as int.
        type = Nullable.GetUnderlyingType(type) ?? type;
        // "@path" wins over the property's type, and the resolved object is passed as is; SetValue
        // throws if its type does not fit.
        if (text != null && text.StartsWith("@"))
            return Resolve(s_ViewModel, text.Substring(1));
        // Missing text gives null. Enum values are parsed by name or number.
        return text == null ? null : type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private static void Show(object target)
    {
        // Scalars print on one line with no property listing.
        if (target == null || target is string || target.GetType().IsPrimitive || target is Enum)
        {
            Console.WriteLine(Describe(target));
            return;
        }
        // A collection prints its count first, then its own properties, then its items.
        if (target is IEnumerable list)
            Console.WriteLine($"count = {list.Cast<object>().Count()}");
        foreach (PropertyInfo property in Properties(target))
        {
            string text;
            try
            {
                // A getter that throws shows as its exception type name in parentheses, and the
                // listing continues.
                text = Describe(property.GetValue(target));
            }
            catch (TargetInvocationException e)
            {
                text = "(" + e.InnerException.GetType().Name + ")";
            }
            Console.WriteLine($"  {property.Name} = {text}");
        }
        if (target is IEnumerable items)
            foreach (object item in items)
                Console.WriteLine($"  - {Describe(item)}");
    }

    private static string Describe(object value)
    {
        // The cases are ordered so that commands and strings are handled before IEnumerable;
        // otherwise a string would print as a list of characters.
        switch (value)
        {
            case null:
                return "null";
            case ICommand _:
                return "(command)";
            case string text:
                return "\"" + text + "\"";
            case IEnumerable list:
                return $"[{list.Cast<object>().Count()}: {string.Join(", ", list.Cast<object>().Select(Describe))}]";
        }
        PropertyInfo valueProperty = PropertyOf(value.GetType(), "Value");
        // A notifying object with a Value property prints as {Value = ...}. If the getter throws,
        // it falls through to the type name.
        if (value is INotifyPropertyChanged && valueProperty != null)
        {
            try
            {
                return $"{{Value = {Describe(valueProperty.GetValue(value))}}}";
            }
            catch (TargetInvocationException)
            {
            }
        }
        // Other notifying objects print only their type name, so nested view models are not
        // expanded. Plain values use the invariant culture, so 12.5 prints as "12.5".
        return value is INotifyPropertyChanged ? value.GetType().Name : System.Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>Prints every change of the view model and of the view models it holds.</summary>
    private static void Watch(object target, string path)
    {
        // Add returns false for an object that is already watched, which ends cycles between view
        // models that refer to each other.
        if (target == null || target is string || !s_Watched.Add(target))
            return;
        if (target is INotifyCollectionChanged collection)
        {
            collection.CollectionChanged += (sender, e) =>
            {
                Console.WriteLine($"collection {path}: {e.Action}");
                // Items added later are watched with "[]" in place of an index, because their
                // positions can shift.
                foreach (object item in e.NewItems ?? new object[0])
                    Watch(item, path + "[]");
            };
            foreach (object item in (IEnumerable)target)
                Watch(item, path + "[]");
        }
        if (!(target is INotifyPropertyChanged notifier))
            return;
        notifier.PropertyChanged += (sender, e) =>
        {
            Console.WriteLine($"changed {path}.{e.PropertyName}");
            // The property's new value is watched, so view models swapped in after `open` also
            // report. A null PropertyName or an indexer change is only printed.
            PropertyInfo changed = e.PropertyName == null ? null : PropertyOf(sender.GetType(), e.PropertyName);
            if (changed != null && changed.GetIndexParameters().Length == 0)
                Watch(Get(changed, sender), path + "." + e.PropertyName);
        };
        // Value-type properties are skipped.
        foreach (PropertyInfo property in Properties(target))
            if (!property.PropertyType.IsValueType)
                Watch(Get(property, target), path + "." + property.Name);
    }

    /// <summary>The public properties a view would bind to: no indexers, pointers or WPF types.</summary>
    private static IEnumerable<PropertyInfo> Properties(object target)
    {
        foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            bool shown;
            try
            {
                // GetProperties lists a base property hidden by `new` with another type alongside
                // the one that hides it, and the DeclaringType check keeps only the most derived
                // one. A property whose type's assembly cannot be loaded throws
                // FileNotFoundException and is left out.
                shown = property.GetIndexParameters().Length == 0 && !property.PropertyType.IsPointer && property.DeclaringType == PropertyOf(target.GetType(), property.Name).DeclaringType;
            }
            catch (System.IO.FileNotFoundException)
            {
                shown = false;
            }
            if (shown)
                yield return property;
        }
    }

    private static object Get(PropertyInfo property, object target)
    {
        try
        {
            // A getter that throws gives null, so Watch skips that property instead of failing the
            // `open`.
            return property.GetValue(target);
        }
        catch (TargetInvocationException)
        {
            return null;
        }
    }
}
