// Stand-in for the VALROVIA.Core reflection helper (its library isn't available here): finds subclasses.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace VALROVIA.Core;

public static class ReflectionUtils
{
    public static IEnumerable<Type> GetAllTypesExtending(AppDomain domain, Type type)
    {
        var result = new List<Type>();
        foreach (Assembly assembly in domain.GetAssemblies())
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
            foreach (Type t in types)
            {
                if (t != null && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.IsSubclassOf(type))
                {
                    result.Add(t);
                }
            }
        }
        return result;
    }
}
