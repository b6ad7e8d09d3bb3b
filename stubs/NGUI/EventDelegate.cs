// Stand-in for NGUI's EventDelegate (outside code): a call bound by name to a method of a script (private ones
// too), with one Parameter per parameter of that method; Execute calls it with the parameters' values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    MonoBehaviour target;
    MethodInfo method;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public EventDelegate.Parameter[] parameters { get; private set; }

    // Binds to the named method of the target's class or of a base class; an unknown name is logged and left unbound.
    public void Set(MonoBehaviour target, string methodName)
    {
        this.target = target;
        method = null;
        for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
            method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == methodName && !m.IsGenericMethod);
        if (method == null)
            Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
        parameters = (method == null ? new ParameterInfo[0] : method.GetParameters()).Select(p => new Parameter()).ToArray();
    }

    // Calls the bound method with the parameters' values; nothing happens when unbound or when the target is destroyed.
    internal bool Execute()
    {
        if (method == null || target == null)
            return false;
        ParameterInfo[] ps = method.GetParameters();
        object[] args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
            args[i] = Player.Convert(parameters[i].value, ps[i].ParameterType);
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate d in list.ToArray())
            if (d != null)
                d.Execute();
    }

    [Serializable]
    public class Parameter
    {
        public object value { get; set; }
    }
}
