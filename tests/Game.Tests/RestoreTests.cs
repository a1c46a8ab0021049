/*
 * Checks how RestoreScript.Restore brings an old save's arrays up to a given length. Values
 * already there are kept, value slots are padded with defaults, object slots get new instances,
 * and null becomes a whole new array.
 */
using Xunit;

public class RestoreTests
{
	[Fact]
	public void RestoreGrowsAnOldSavesArraysAndKeepsTheirValues()
	{
		Assert.Equal(new[] { 1.5f, 2f, 0f }, RestoreScript.Restore(new[] { 1.5f, 2f }, 3));
		Assert.Equal(new[] { 7, 0 }, RestoreScript.Restore(new[] { 7 }, 2));
		Assert.Equal(new[] { true, false }, RestoreScript.Restore(new[] { true }, 2));
		// A null array gives the full length, filled with zeros.
		Assert.Equal(new int[4], RestoreScript.Restore((int[])null, 4));

		var item = new Item { s = true, t = 12.5 };
		Item[] items = RestoreScript.Restore(new[] { item }, 3);
		Assert.Same(item, items[0]);
		// Kept entries are the same objects, while the new tail is constructed rather than left
		// null; a new ShopSave's items list is empty.
		Assert.NotNull(items[2]);

		var shop = RestoreScript.Restore(new[] { new ShopSave { cUse = 2 } }, 2);
		Assert.Equal(2, shop[0].cUse);
		Assert.Empty(shop[1].items);
		Assert.Equal(10, RestoreScript.Restore(new[] { new GameSave { a = 10 } }, 2)[0].a);

		// an older save without these arrays gets fresh entries
		Assert.NotNull(RestoreScript.Restore((ShopSave[])null, 2)[1]);
		Assert.NotNull(RestoreScript.Restore((GameSave[])null, 2)[1]);
		Assert.NotNull(RestoreScript.Restore((Item[])null, 2)[1]);

		float[] kept = { 1, 2, 3 };
		// An array already longer than asked is returned as the same instance, not cut.
		Assert.Same(kept, RestoreScript.Restore(kept, 2));
	}
}
