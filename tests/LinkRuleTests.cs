using System;
using Xunit;

// Global's statics are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LinkRuleTests
{
	// A full board but for the empty cells given as x, y pairs.
	[Theory]
	[InlineData(3, 3, 3, 5, new[] { 3, 4 }, true)] // straight line
	[InlineData(3, 3, 3, 5, new int[0], false)] // blocked
	[InlineData(3, 3, 5, 5, new[] { 3, 4, 3, 5, 4, 5 }, true)] // one turn
	[InlineData(3, 3, 5, 3, new[] { 3, 4, 4, 4, 5, 4 }, true)] // two turns
	[InlineData(3, 3, 5, 5, new[] { 3, 4, 4, 4, 4, 5 }, false)] // three turns
	[InlineData(1, 5, 1, 8, new int[0], true)] // round the border ring
	public void CanLinkTurnsAtMostTwiceThroughEmptyCells(int x1, int y1, int x2, int y2, int[] empty, bool linked)
	{
		Array.Clear(Global.Position);
		for (int x = 1; x <= 10; x++) {
			for (int y = 1; y <= 10; y++) {
				Global.Position[x, y] = 1;
			}
		}
		for (int i = 0; i < empty.Length; i += 2) {
			Global.Position[empty[i], empty[i + 1]] = 0;
		}
		Logic.Result = false;
		Assert.Equal(linked, Logic.CanLink(x1, y1, x2, y2));
	}
}
