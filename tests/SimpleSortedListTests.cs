/*
 * Tests SimpleSortedList: ordering of values, duplicate keys, lookups and mixed key types.
 */
using System;
using Xunit;
using TalreLin.Geometry.Utilities;

public class SimpleSortedListTests
{
    [Fact]
    public void SimpleSortedList_OrdersRefusesDuplicatesLooksUp()
    {
        var l = new SimpleSortedList();
        foreach (string k in new[] { "b", "d", "a", "c" }) l.Add(k, k.ToUpper());
        // Keys added as b, d, a and c give their values in descending key order.
        Assert.Equal(new object[] { "D", "C", "B", "A" }, l.Values);
        // A duplicate key throws and leaves the count at 4; a missing key throws on the indexer.
        Assert.Throws<InvalidOperationException>(() => l.Add("b", "X"));
        Assert.Equal(4, l.Count);
        Assert.Equal("C", l["c"]);
        Assert.True(l.ContainsKey("a"));
        Assert.False(l.ContainsKey("e"));
        Assert.Throws<ArgumentOutOfRangeException>(() => l["e"]);
        l.Add(1, "one");
        // Adding "1" after the integer 1 throws, yet ContainsKey("1") is false, and 1 still finds
        // "one".
        Assert.Throws<InvalidOperationException>(() => l.Add("1", "X"));
        Assert.False(l.ContainsKey("1"));
        Assert.Equal("one", l[1]);
    }
}
