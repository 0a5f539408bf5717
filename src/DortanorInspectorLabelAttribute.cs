/*
 * Attribute that can be placed only on fields, built with a label string.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class DortanorInspectorLabelAttribute : Attribute
{
    public DortanorInspectorLabelAttribute(string label)
    {
    }
}
