using System;

/// <summary>
/// A display label for an enum member or field, optionally with the enum values the field offers.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumLabelAttribute : Attribute
{
	public readonly string label;
	public readonly int[] values;

	public EnumLabelAttribute(string label, params int[] values)
	{
		this.label = label;
		this.values = values;
	}
}
