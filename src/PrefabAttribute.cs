/*
 * Attaches a name to a class; the name is given at construction and read back through Name.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class)]
public class PrefabAttribute : Attribute
{
    private string _name;
    public string Name => _name;

    public PrefabAttribute()
    {
        _name = "";
    }

    public PrefabAttribute(string name)
    {
        _name = name;
    }
}
