namespace std
{
    /// <summary>
    /// Iterator base: its first 8 bytes are the node it stands on (nodeOf, iteratorEquals).
    /// </summary>
    internal unsafe struct ba
    {
        internal ax._Node* node;
    }

    internal struct y
    {
        internal ba @base;
    }

    internal struct ax
    {
        internal unsafe struct _Node
        {
            // First, so the node's address is also the address of its link (nodeLinkOf).
            internal _Node* link;
            internal void* value;
        }
    }

    internal unsafe struct ap
    {
        internal void* value;
    }

    internal unsafe struct at
    {
        internal void* value;
    }

    /// <summary>
    /// The tree storage of a container: its head node, whose link chain holds the other nodes, and
    /// their count.
    /// </summary>
    internal unsafe struct an
    {
        internal ax._Node* head;
        internal ulong size;
    }

    internal struct al
    {
        internal an storage;
    }

    internal struct af { }
    internal struct az { }
    internal struct aw { }
    internal struct av { }
    internal struct dp { }
}

internal unsafe partial class Module1
{
    internal static std.ba* wr(std.ba* t)
    {
        std.ba* t1;
        t->node = null;
        t1 = t;
        return t1;
    }

    internal static std.ba* xb(std.ba* t)
    {
        return Module1.wr(t);
    }

    internal static void xf(std.ap* _Pdest, std.at* _Src)
    {
        (*Module1.addressOf(_Pdest)) = _Src->value;
    }

    internal static void ack(std.an* t)
    {
        std.ax._Node* node;
        std.ax._Node* next;
        if (t->head != null)
        {
            node = (*Module1.nodeLinkOf(t->head));
            while (node != null)
            {
                next = (*Module1.nodeLinkOf(node));
                Module1.deallocateNode(null, node, 1);
                node = next;
            }
            // The head goes last: the walk starts from its link.
            Module1.deallocateNode(null, t->head, 1);
        }
        t->head = null;
        t->size = 0;
    }
}
