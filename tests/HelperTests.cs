/*
 * Calls Module1's small helpers directly on stack buffers and checks overlapping character moves,
 * unsigned key order, iterator construction, element construction and the freeing of a linked node
 * chain.
 */
using Xunit;

public unsafe class HelperTests
{
    [Fact]
    public void CharactersMoveThroughMemmove()
    {
        sbyte* text = stackalloc sbyte[] { (sbyte)'a', (sbyte)'b', (sbyte)'c', (sbyte)'d', (sbyte)'e', (sbyte)'f' };
        char* wide = stackalloc char[] { '.', '.', '.', '.' };
        // Source and destination overlap by one byte, so a memmove copy gives "aabcdf"; a plain
        // forward copy one byte at a time would smear the first byte and give "aaaaaf".
        Module1.moveChars(text + 1, text, 4);
        Assert.Equal("aabcdf", new string(text, 0, 6));
        fixed (char* source = "wxyz")
        {
            // Only 3 of the 4 slots are written, so the last '.' must stay.
            Module1.moveWideChars(wide, source, 3);
        }
        Assert.Equal("wxy.", new string(wide, 0, 4));
    }

    [Fact]
    public void LessThanOrdersKeysAsUnsignedNumbers()
    {
        void* small = (void*)1;
        // As a signed long this key is negative, so it sorting after 1 shows that the keys are
        // compared as unsigned numbers.
        void* topBitSet = (void*)0x8000000000000000UL;
        Assert.True(Module1.lessThan(null, &small, &topBitSet));
        Assert.False(Module1.lessThan(null, &topBitSet, &small));
    }

    [Fact]
    public void IteratorsAreMadeWithNoNode()
    {
        std.y first;
        std.y second;
        // Both nodes start as different non-null values, so the assertions show that each
        // constructor clears the node.
        first.@base.node = (std.ax._Node*)1;
        second.@base.node = (std.ax._Node*)2;
        Module1.constructIterator(&first);
        Module1.constructIteratorFrom(&second);
        Assert.True(Module1.iteratorEquals(&first, &second));
        Assert.True(Module1.nodeOf((std.ba*)&first) == null);
    }

    [Fact]
    public void ConstructElementCopiesTheValueAndSkipsANullSlot()
    {
        std.ap slot;
        std.at source;
        slot.value = null;
        source.value = (void*)42;
        Module1.constructElement(null, &slot, &source);
        Assert.True(slot.value == (void*)42);
        // A null slot must be skipped with no write; the test passes if this call returns.
        Module1.constructElement(null, null, &source);
    }

    [Fact]
    public void DestroyContainerGivesBackEveryNode()
    {
        std.al container;
        std.ax._Node* node;
        // Builds a head and three linked nodes, with the last link null; size counts only the
        // three nodes after the head.
        container.storage.head = (std.ax._Node*)Module1.@new((ulong)sizeof(std.ax._Node));
        node = container.storage.head;
        for (int i = 0; i < 3; i++)
        {
            node->link = (std.ax._Node*)Module1.@new((ulong)sizeof(std.ax._Node));
            node = node->link;
        }
        node->link = null;
        container.storage.size = 3;
        Module1.destroyContainer(&container);
        Assert.True(container.storage.head == null);
        Assert.Equal(0UL, container.storage.size);
    }
}
