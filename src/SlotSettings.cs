using System.Collections.Generic;
using Yurowm.GameCore;

/// <summary>One slot of a level design: its place on the field and what it holds.</summary>
public class SlotSettings
{
	public int2 position;
	public List<SlotContent> content = new List<SlotContent>();

	public SlotSettings(int x, int y)
	{
		position = new int2(x, y);
	}
}
