// Stand-in for the safety controller's runtime attribute, which tells the controller what each
// field of the program is.
using System;

public enum FieldType { System, Constant, Variable, Input, Output, SafeInput, SafeOutput }

public class __FieldAttribute : Attribute
{
    public readonly FieldType Type;

    // For a Constant field, the constant itself.
    public readonly int Value;

    public __FieldAttribute(FieldType type, int value, int module, int channel, bool flag)
    {
        this.Type = type;
        this.Value = value;
    }
}
