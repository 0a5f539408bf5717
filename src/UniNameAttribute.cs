/*
 * A field attribute carrying one name string, read back through its name field.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class UniNameAttribute : Attribute
{
    public string name;

    public UniNameAttribute(string name)
    {
        this.name = name;
    }
}
