/*
 * Attribute holding a fixed description string for a serialized field.
 */
using UnityEngine;
namespace UnityEngine{
public class DescriptionAttribute : PropertyAttribute
{
	public readonly string description;

	public DescriptionAttribute(string description)
	{
		this.description = description;
	}
}
}
