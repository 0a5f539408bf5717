using System;

[AttributeUsage(AttributeTargets.Field)]
public class DortanorInspectorLabelAttribute : Attribute
{
    public string label;

    public DortanorInspectorLabelAttribute(string label)
    {
        this.label = label;
    }
}
