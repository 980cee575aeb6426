using System.Collections.Generic;
using Yurowm.GameCore;

/// <summary>A chip, block or modifier placed in a slot, by name, with its parameters.</summary>
public class SlotContent
{
	public enum Type
	{
		Chip,
		Block,
		Modifier
	}

	public string name;
	public Type type;
	public List<LevelParameter> parameters = new List<LevelParameter>();

	public SlotContent(string name, Type type)
	{
		this.name = name;
		this.type = type;
	}
}
