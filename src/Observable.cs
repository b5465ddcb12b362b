/*
 * A value that tells its observers when it changes. Reads as its value through an implicit
 * conversion, so an Observable<int> can be used in sums and comparisons like a plain int.
 * Find looks one up by a "{Class.Member}" name, e.g. "{PlayerCurrency.CollectorsCoinsGold}".
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Observable<T> : IObservableValue
{
    protected T value;

    private readonly List<ValueChangedEvent> observers = new List<ValueChangedEvent>();

    public Observable() { }

    public Observable(T value)
    {
        this.value = value;
    }

    /// <summary>
    /// Setting stores the value and then notifies the observers, but only when it differs from the
    /// old one.
    /// </summary>
    public T Value
    {
        get { return value; }
        set
        {
            bool changed = !EqualityComparer<T>.Default.Equals(this.value, value);
            this.value = value;
            OnValueSet();
            if (changed)
            {
                NotifyObservers();
            }
        }
    }

    /// <summary>Runs after every set, changed or not; ObservablePref saves here.</summary>
    protected virtual void OnValueSet() { }

    public void AddObserver(ValueChangedEvent observer)
    {
        if (observer != null)
        {
            observers.Add(observer);
        }
    }

    public void RemoveObserver(ValueChangedEvent observer)
    {
        observers.Remove(observer);
    }

    protected void NotifyObservers()
    {
        // A copy, so an observer may add or remove observers while being called.
        foreach (ValueChangedEvent observer in observers.ToArray())
        {
            observer();
        }
    }

    /// <summary>
    /// Finds an Observable&lt;T&gt; by name: "{Class.Member}" or "Class.Member", where Member is a
    /// static property or field of Class, or one of its static Instance. Null when not found.
    /// </summary>
    public static Observable<T> Find(string name)
    {
        Observable<T> found = ObservableLookup.Find(name) as Observable<T>;
        if (found == null)
        {
            Debug.LogError("Observable<" + typeof(T).Name + "> not found: " + name);
        }
        return found;
    }

    public static implicit operator T(Observable<T> observable)
    {
        return observable == null ? default(T) : observable.value;
    }

    public override string ToString()
    {
        return value == null ? string.Empty : value.ToString();
    }

    object IObservableValue.BoxedValue { get { return value; } }
}

/// <summary>What ObserverText needs from an Observable of any type.</summary>
internal interface IObservableValue
{
    object BoxedValue { get; }
    void AddObserver(ValueChangedEvent observer);
    void RemoveObserver(ValueChangedEvent observer);
}

/// <summary>Resolves "{Class.Member}" names to the object the member holds.</summary>
internal static class ObservableLookup
{
    private const BindingFlags StaticMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
    private const BindingFlags InstanceMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    public static object Find(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        name = name.Trim().TrimStart('{').TrimEnd('}').Trim();

        // The member is after the last dot; before it is the class, with its namespace if any.
        int dot = name.LastIndexOf('.');
        if (dot <= 0 || dot == name.Length - 1)
        {
            return null;
        }
        Type type = FindType(name.Substring(0, dot));
        string memberName = name.Substring(dot + 1);
        if (type == null)
        {
            return null;
        }

        object result;
        if (TryGetMember(type, null, memberName, StaticMembers, out result))
        {
            return result;
        }

        // Not static: read it from the class's singleton, e.g. PlayerCurrency.Instance.
        object instance;
        if (TryGetMember(type, null, "Instance", StaticMembers, out instance) && instance != null
            && TryGetMember(type, instance, memberName, InstanceMembers, out result))
        {
            return result;
        }
        return null;
    }

    private static Type FindType(string typeName)
    {
        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
        foreach (Assembly assembly in assemblies)
        {
            Type type = assembly.GetType(typeName);
            if (type != null)
            {
                return type;
            }
        }
        // Not a full name: match the class name alone.
        foreach (Assembly assembly in assemblies)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type type in types)
            {
                if (type != null && type.Name == typeName)
                {
                    return type;
                }
            }
        }
        return null;
    }

    private static bool TryGetMember(Type type, object target, string memberName, BindingFlags flags, out object result)
    {
        PropertyInfo property = type.GetProperty(memberName, flags);
        if (property != null && property.GetIndexParameters().Length == 0)
        {
            result = property.GetValue(target, null);
            return true;
        }
        FieldInfo field = type.GetField(memberName, flags);
        if (field != null)
        {
            result = field.GetValue(target);
            return true;
        }
        result = null;
        return false;
    }
}
