internal partial class Module1 {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringEquals(std.bl* _Left, std.bl* _Right) {
        sbyte* rightData;
        uint rightSize = (uint)(*(int*)((nint)_Right + 16));
        // Both objects keep a 32-bit size at offset 16 and a capacity at offset 20. For _Right, a
        // capacity of 16 or more means offset 0 holds a pointer to the data. Below 16, the data
        // sits inline starting at offset 0.
        if (16u <= (uint)(*(int*)((nint)_Right + 20))) {
            rightData = *(sbyte**)_Right;
        } else {
            rightData = (sbyte*)_Right;
        }
        // _Left is passed whole to brb, with start 0 and the size read from its offset 16. A zero
        // result from brb counts as equal.
        return brb(_Left, 0u, (uint)(*(int*)((nint)_Left + 16)), rightData, rightSize) == 0;
    }
    /// <summary>
    /// AllocatorsDiffer always yields false, and both AllocatorsEqual overloads always yield true,
    /// whatever pointers are passed.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocatorsDiffer(std.dx* _Left, std.dx* _Right) {
        return false;
    }
    /// <summary>
    /// Walks [_First, _Last) in 24-byte steps and calls euy with each destination and source slot
    /// in turn. It returns the address just past the last slot written. An empty range writes
    /// nothing and returns _Dest. For example, three elements copied to _Dest = 1000 return 1072.
    /// </summary>
    internal static unsafe std.bl* CopyConstructStrings(std.bl* _First, std.bl* _Last, std.bl* _Dest) {
        std.bl* source;
        std.bl* target = _Dest;
        source = _First;
        if ((nint)_First != (nint)_Last) {
            do {
                euy(target, source);
                target = (std.bl*)((nint)target + 24);
                source = (std.bl*)((nint)source + 24);
            } while ((nint)source != (nint)_Last);
        }
        return target;
    }
    internal static unsafe void ResetAuthenticationPtr(std.rx* self, SelvoZa.IAuthentication* _Other_ptr, std._Ref_count_base* _Other_rep) {
        uint oldRep = (uint)(*(int*)((nint)self + 4));
        if (oldRep != 0u) {
            bjf(oldRep);
        }
        *(std._Ref_count_base**)((nint)self + 4) = _Other_rep;
        *(SelvoZa.IAuthentication**)self = _Other_ptr;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocatorsEqual(std.dx* _Left, std.dx* _Right) {
        return true;
    }
    /// <summary>
    /// Same loop as the three-argument overload, but it advances the parameters directly instead of
    /// locals. The tag only selects this overload.
    /// </summary>
    internal static unsafe std.bl* CopyConstructStrings(std.bl* _First, std.bl* _Last, std.bl* _Dest, std._Nonscalar_ptr_iterator_tag tag) {
        if ((nint)_First != (nint)_Last) {
            do {
                euy(_Dest, _First);
                _Dest = (std.bl*)((nint)_Dest + 24);
                _First = (std.bl*)((nint)_First + 24);
            } while ((nint)_First != (nint)_Last);
        }
        return _Dest;
    }
    /// <summary>
    /// CopyStringsWithAllocator and MoveStringsWithAllocator make the identical dho call with a
    /// default tag, so the copy and move entries behave the same.
    /// </summary>
    internal static unsafe std.bl* CopyStringsWithAllocator(std.bl* _First, std.bl* _Last, std.bl* _Dest, std.dx* _Al) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return dho(_First, _Last, _Dest, _Al, tag);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocatorsEqual(std.ee* _Left, std.ee* _Right) {
        return true;
    }
    internal static unsafe std.bl* MoveStringsWithAllocator(std.bl* _First, std.bl* _Last, std.bl* _Dest, std.dx* _Al) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return dho(_First, _Last, _Dest, _Al, tag);
    }
    /// <summary>
    /// self starts as three zero words at offsets 0, 4 and 8. efs then runs on both objects. After
    /// that, _Right's words are copied into self and zeroed in _Right, so the storage is referenced
    /// from self alone.
    /// </summary>
    internal static unsafe std.ca* MoveConstructVector(std.ca* self, std.ca* _Right) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        efs((std._Container_base0*)self, (std._Container_base0*)_Right);
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
        return self;
    }
    /// <summary>
    /// VectorBegin and VectorEnd copy the container words at offsets 0 and 4 into the one-word
    /// iterator result.
    /// </summary>
    internal static unsafe std.sm* VectorBegin(std.ca* self, std.sm* result) {
        *(int*)result = *(int*)self;
        return result;
    }
    internal static unsafe std.sm* VectorEnd(std.ca* self, std.sm* result) {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }
    /// <summary>
    /// The iterator is a single element address. Dereferencing returns it as is.
    /// </summary>
    internal static unsafe std.bl* IteratorValue(std.sm* self) {
        return *(std.bl**)self;
    }
    /// <summary>
    /// Steps the stored address by 24 bytes, the element stride also used by CopyConstructStrings.
    /// </summary>
    internal static unsafe std.sm* IteratorIncrement(std.sm* self) {
        *(int*)self = *(int*)self + 24;
        return self;
    }
    /// <summary>
    /// Delegates entirely to dix, with both maps viewed as tree objects, and returns self.
    /// </summary>
    internal static unsafe std.sl* MoveAssignMap(std.sl* self, std.sl* _Right) {
        dix((std.sn*)self, (std.sn*)_Right);
        return self;
    }
    /// <summary>
    /// Tree iterators hold one node pointer at offset 0. This copies the tree's head node pointer
    /// into the result.
    /// </summary>
    internal static unsafe std.so* TreeHeadIterator(std.sn* self, std.so* result) {
        *(int*)result = *(int*)self;
        return result;
    }
    /// <summary>
    /// A node's value starts 16 bytes in. It follows the left, parent and right links at offsets 0,
    /// 4 and 8 and the bytes at 12 and 13.
    /// </summary>
    internal static unsafe std.sp* TreeIteratorValue(std.so* self) {
        return (std.sp*)(*(nint*)self + 16);
    }
    /// <summary>
    /// Advancing is left entirely to djo, which receives the same one-word iterator storage.
    /// </summary>
    internal static unsafe std.so* TreeIteratorIncrement(std.so* self) {
        djo((std.sx*)self);
        return self;
    }
    /// <summary>
    /// Iterators compare equal only when their node pointers match. No container identity is
    /// checked.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorNotEqual(std.sk* self, std.sk* _Right) {
        return *(int*)self != *(int*)_Right;
    }
    /// <summary>
    /// Each ReleaseTreeHead overload frees the node named by the first word of self. That word is
    /// left unchanged afterwards.
    /// </summary>
    internal static unsafe void ReleaseTreeHead(std.sq* self) {
        delete(*(void**)self);
    }
    internal static unsafe void ReleaseTreeHead(std.sr* self) {
        delete(*(void**)self);
    }
    /// <summary>
    /// Unlike MoveConstructVector, self is not zeroed first. Its three words are simply overwritten
    /// after efs, and _Right is then zeroed.
    /// </summary>
    internal static unsafe void MoveAssignVector(std.ca* self, std.ca* _Right, std.gx tag) {
        efs((std._Container_base0*)self, (std._Container_base0*)_Right);
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }
    /// <summary>
    /// _Pvector is not read. Only the element address is stored.
    /// </summary>
    internal static unsafe std.sm* InitVectorIterator(std.sm* self, std.bl* _Parg, std._Container_base0* _Pvector) {
        *(std.bl**)self = _Parg;
        return self;
    }
    /// <summary>
    /// Reinterprets the head pointer stored at offset 0 as the address of the head's offset-0 link,
    /// the same slot NodeLeft exposes.
    /// </summary>
    internal static unsafe std.ss** LeftmostNode(std.sn* self) {
        return *(std.ss***)self;
    }
    internal static unsafe void ReleaseTreeHead(std.st* self) {
        delete(*(void**)self);
    }
    /// <summary>
    /// _Plist is not read by any InitTreeIterator overload.
    /// </summary>
    internal static unsafe std.so* InitTreeIterator(std.so* self, std.ss* _Pnode, std.su* _Plist) {
        *(std.ss**)self = _Pnode;
        return self;
    }
    /// <summary>
    /// Same offset-16 rule as the other TreeIteratorValue overload.
    /// </summary>
    internal static unsafe std.sp* TreeIteratorValue(std.sk* self) {
        return (std.sp*)(*(nint*)self + 16);
    }
    internal static unsafe std.sk* TreeIteratorIncrement(std.sk* self) {
        djo((std.sx*)self);
        return self;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorEqual(std.sk* self, std.sk* _Right) {
        return *(int*)self == *(int*)_Right;
    }
    /// <summary>
    /// After efs runs on both trees, it exchanges their head pointers at offset 0 and their counts
    /// at offset 4. No node is visited, so the cost does not depend on size.
    /// </summary>
    internal static unsafe void SwapTree(std.sn* self, std.sn* _Right, std.gx tag) {
        efs((std._Container_base0*)self, (std._Container_base0*)_Right);
        uint size;
        std.ss* head = *(std.ss**)self;
        *(int*)self = *(int*)_Right;
        *(std.ss**)_Right = head;
        size = (uint)(*(int*)((nint)self + 4));
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)_Right + 4) = (int)size;
    }
    /// <summary>
    /// Both GetKeyCompare overloads hand back the caller's result buffer without writing into it.
    /// </summary>
    internal static unsafe std.qb* GetKeyCompare(std.sn* self, std.qb* result) {
        return result;
    }
    /// <summary>
    /// Clears the head and count words, then stores the node returned by dkl as the head.
    /// keyCompare and _Al are not read.
    /// </summary>
    internal static unsafe std.sq* ConstructTree(std.sq* self, std.qb* keyCompare, std.sv* _Al) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(std.ss**)self = dkl((std.st*)self);
        return self;
    }
    /// <summary>
    /// Frees only the node memory. Unlike EraseSubtree, no atz call is made on the value at offset
    /// 16.
    /// </summary>
    internal static unsafe void FreeNode(std.st* self, std.ss* _Pnode) {
        delete((void*)_Pnode);
    }
    /// <summary>
    /// Returns the caller's buffer untouched. The allocator object carries nothing to copy.
    /// </summary>
    internal static unsafe std.sw* GetNodeAllocator(std.st* self, std.sw* result) {
        return result;
    }
    /// <summary>
    /// NodeLeft, NodeParent, NodeRight, NodeColor and NodeIsNil return field addresses at offsets
    /// 0, 4, 8, 12 and 13, so callers can read or write through them.
    /// </summary>
    internal static unsafe std.ss** NodeLeft(std.ss* _Pnode) {
        return (std.ss**)_Pnode;
    }
    internal static unsafe std.sp* NodeValue(std.ss* _Pnode) {
        return (std.sp*)((nint)_Pnode + 16);
    }
    internal static unsafe std.sk* InitTreeIterator(std.sk* self, std.ss* _Pnode, std.su* _Plist) {
        *(std.ss**)self = _Pnode;
        return self;
    }
    internal static unsafe std.qb* GetKeyCompare(std.sq* self, std.qb* result) {
        return result;
    }
    internal static unsafe void ReleaseKeyCompare(std.sq* self, std.qb* keyCompare) {
    }
    /// <summary>
    /// Same steps as the other ConstructTree overloads. _Al is not read.
    /// </summary>
    internal static unsafe std.sr* ConstructTree(std.sr* self, std.sv* _Al) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(std.ss**)self = dkl((std.st*)self);
        return self;
    }
    /// <summary>
    /// Both CopyAllocator overloads return self, with no state copied.
    /// </summary>
    internal static unsafe std.sw* CopyAllocator(std.sw* self) {
        return self;
    }
    /// <summary>
    /// _Count is ignored. One delete releases the block that AllocateNodes obtained with one new
    /// call.
    /// </summary>
    internal static unsafe void DeallocateNodes(std.sw* self, std.ss* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// A non-zero byte at offset 13 marks a nil node. EraseSubtree stops on it.
    /// </summary>
    internal static unsafe sbyte* NodeIsNil(std.ss* _Pnode) {
        return (sbyte*)((nint)_Pnode + 13);
    }
    internal static unsafe std.ss** NodeParent(std.ss* _Pnode) {
        return (std.ss**)((nint)_Pnode + 4);
    }
    internal static unsafe std.ss** NodeRight(std.ss* _Pnode) {
        return (std.ss**)((nint)_Pnode + 8);
    }
    internal static unsafe std.sx* InitTreeIterator(std.sx* self, std.ss* _Pnode, std.su* _Plist) {
        *(std.ss**)self = _Pnode;
        return self;
    }
    /// <summary>
    /// Recurses only into right children and walks left children in a loop, so stack depth follows
    /// the right-link depth. For each non-nil node it erases the right subtree, saves the left
    /// link, calls atz on the value at offset 16, frees the node, and continues with the saved left
    /// child. The left link must be read before delete, because the node's memory is gone after it.
    /// A nil root does nothing.
    /// </summary>
    internal static unsafe void EraseSubtree(std.sn* self, std.ss* _Rootnode) {
        std.ss* node = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 13) == 0) {
            do {
                EraseSubtree(self, *(std.ss**)((nint)node + 8));
                node = *(std.ss**)node;
                std.sp* value = (std.sp*)((nint)_Rootnode + 16);
                atz((std.bl*)value, true, 0u);
                delete((void*)_Rootnode);
                _Rootnode = node;
            } while (*(sbyte*)((nint)node + 13) == 0);
        }
    }
    /// <summary>
    /// RightmostNode and RootNode return addresses inside the head node: its offset-8 and offset-4
    /// link slots.
    /// </summary>
    internal static unsafe std.ss** RightmostNode(std.sn* self) {
        return (std.ss**)(*(nint*)self + 8);
    }
    internal static unsafe std.ss** RootNode(std.sn* self) {
        return (std.ss**)(*(nint*)self + 4);
    }
    /// <summary>
    /// dkl receives self directly here. The other ConstructTree overloads cast to this type before
    /// making the same call.
    /// </summary>
    internal static unsafe std.st* ConstructTree(std.st* self, std.sv* allocator) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(std.ss**)self = dkl(self);
        return self;
    }
    internal static unsafe std.sy* CopyAllocator(std.sy* self) {
        return self;
    }
    /// <summary>
    /// count is ignored, as in the std.sw overload.
    /// </summary>
    internal static unsafe void DeallocateNodes(std.sy* self, std.ss* _Ptr, uint count) {
        delete((void*)_Ptr);
    }
    internal static unsafe sbyte* NodeColor(std.ss* _Pnode) {
        return (sbyte*)((nint)_Pnode + 12);
    }
    /// <summary>
    /// Reads the node pointer held in the iterator's first word.
    /// </summary>
    internal static unsafe std.ss* IteratorNode(std.sx* self) {
        return *(std.ss**)self;
    }
    /// <summary>
    /// Zeroes both words and returns self for chaining.
    /// </summary>
    internal static unsafe std.su* ClearContainer(std.su* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    /// <summary>
    /// Returns memory for _Count nodes of 48 bytes each, and a zero count returns null without
    /// allocating. 89478485 is the largest count whose byte size fits in 32 bits (89478485 × 48 =
    /// 4294967280), so the multiplication cannot wrap. A larger count, or a null result from new,
    /// leads to efj and then a null return.
    /// </summary>
    internal static unsafe std.ss* AllocateNodes(std.sw* self, uint _Count) {
        void* memory = null;
        if (_Count != 0u) {
            if (_Count <= 89478485u) {
                memory = @new(_Count * 48u);
            }
            if (memory == null) {
                efj();
                return null;
            }
        }
        return (std.ss*)memory;
    }
    /// <summary>
    /// Same count limit, byte size and failure path as the std.sw overload.
    /// </summary>
    internal static unsafe std.ss* AllocateNodes(std.sy* self, uint _Count) {
        void* memory = null;
        if (_Count != 0u) {
            if (_Count <= 89478485u) {
                memory = @new(_Count * 48u);
            }
            if (memory == null) {
                efj();
                return null;
            }
        }
        return (std.ss*)memory;
    }
    /// <summary>
    /// Each Forward overload returns its argument unchanged.
    /// </summary>
    internal static unsafe std.ca* Forward(std.ca* _Arg) {
        return _Arg;
    }
    internal static unsafe std.sl* Forward(std.sl* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// other is not read. The result is self.
    /// </summary>
    internal static unsafe std.sv* ConvertAllocator(std.sv* self, std.sy* other) {
        return self;
    }
    internal static unsafe std.sn* Forward(std.sn* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// SwapNodeLinks and SwapNodePointers exchange two node pointers through a temporary.
    /// </summary>
    internal static unsafe void SwapNodeLinks(std.ss** _Left, std.ss** _Right) {
        std.ss* saved = *_Left;
        *_Left = *_Right;
        *_Right = saved;
    }
    internal static unsafe std.ss** ForwardNodeLink(std.ss** _Val) {
        return _Val;
    }
    /// <summary>
    /// Does nothing. Only node values, not links, are passed to atz.
    /// </summary>
    internal static unsafe void DestroyNodeLink(std.sw* self, std.ss** _Ptr) {
    }
    internal static unsafe std.sp* Forward(std.sp* _Val) {
        return _Val;
    }
    /// <summary>
    /// Destroys the value by calling atz with true and 0, and leaves the node memory in place.
    /// </summary>
    internal static unsafe void DestroyNodeValue(std.sw* self, std.sp* _Ptr) {
        atz((std.bl*)_Ptr, true, 0u);
    }
    /// <summary>
    /// Copies the 32-bit node pointer from value into *_Ptr when _Ptr is non-null. The flag is set
    /// only after the copy, so the finally block's two-argument delete runs only if the copy
    /// throws.
    /// </summary>
    internal static unsafe void ConstructNodeLink(std.sw* self, std.ss** _Ptr, std.ss** value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)_Ptr = *(int*)value;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// hint is not read. The limit and failure path match the other AllocateNodes overloads.
    /// </summary>
    internal static unsafe std.ss* AllocateNodes(uint _Count, std.ss* hint) {
        void* memory = null;
        if (_Count != 0u) {
            if (_Count <= 89478485u) {
                memory = @new(_Count * 48u);
            }
            if (memory == null) {
                efj();
                return null;
            }
        }
        return (std.ss*)memory;
    }
    internal static unsafe void SwapNodePointers(std.ss** _Left, std.ss** _Right) {
        std.ss* saved = *_Left;
        *_Left = *_Right;
        *_Right = saved;
    }
    /// <summary>
    /// Like DestroyNodeLink, this has no body.
    /// </summary>
    internal static unsafe void TraitsDestroyNodeLink(std.sy* _Al, std.ss** _Ptr) {
    }
    /// <summary>
    /// Same atz call as DestroyNodeValue.
    /// </summary>
    internal static unsafe void TraitsDestroyNodeValue(std.sy* _Al, std.sp* _Ptr) {
        atz((std.bl*)_Ptr, true, 0u);
    }
    internal static unsafe std.ss** ForwardNodeLinkToTraits(std.ss** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Same guarded copy as ConstructNodeLink, reached with the std.sy allocator.
    /// </summary>
    internal static unsafe void TraitsConstructNodeLink(std.sy* _Al, std.ss** _Ptr, std.ss** value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)_Ptr = *(int*)value;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe std.ss** ForwardNodeLinkToConstruct(std.ss** _Arg) {
        return _Arg;
    }
    internal static unsafe void DestroyNodeLink(std.sy* self, std.ss** _Ptr) {
    }
    internal static unsafe void DestroyNodeValue(std.sy* self, std.sp* _Ptr) {
        atz((std.bl*)_Ptr, true, 0u);
    }
    /// <summary>
    /// Same guarded copy as the std.sw ConstructNodeLink overload.
    /// </summary>
    internal static unsafe void ConstructNodeLink(std.sy* self, std.ss** _Ptr, std.ss** value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)_Ptr = *(int*)value;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Calls atz on the pair, then frees its memory only when bit 0 of flags is set. For example,
    /// flags 1 or 3 free it, while 0 or 2 leave it. self is returned either way.
    /// </summary>
    internal static unsafe void* DeletingDestroyPair(std.sp* self, uint flags) {
        atz((std.bl*)self, true, 0u);
        if ((flags & 1u) != 0u) {
            delete((void*)self);
        }
        return (void*)self;
    }
    /// <summary>
    /// Runs atz without freeing, matching DeletingDestroyPair with flags 0.
    /// </summary>
    internal static unsafe void DestroyPair(std.sp* self) {
        atz((std.bl*)self, true, 0u);
    }
    /// <summary>
    /// The first 32-bit word is copied directly. The object starting at offset 4 is copied through
    /// euy.
    /// </summary>
    internal static unsafe RetData* CopyRetData(RetData* self, RetData* other) {
        *(int*)self = *(int*)other;
        euy((std.bl*)((nint)self + 4), (std.bl*)((nint)other + 4));
        return self;
    }
    /// <summary>
    /// Zeroes both words before passing self and _Other to dmw.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ta* CopyCallbackWrapperPtr(std.ta* self, std.ta* _Other) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        dmw((std.tb*)self, (std.tb*)_Other);
        return self;
    }
    /// <summary>
    /// Only the counter word at offset 4 is tested and passed to bjf. Neither word is cleared.
    /// </summary>
    internal static unsafe void ReleaseCallbackWrapperPtr(std.ta* self) {
        uint rep = (uint)(*(int*)((nint)self + 4));
        if (rep != 0u) {
            bjf(rep);
        }
    }
    /// <summary>
    /// Appends a copy of *_Val, 268 bytes per element, with begin at offset 0, end at 4 and
    /// capacity end at 8. When _Val lies inside [begin, end), its index is taken first, because dme
    /// may replace the storage when end equals capacity end. The source is then recomputed from the
    /// new begin.
    /// </summary>
    internal static unsafe void PushBackLoginAccount(std.ix* self, SelvoZa.LoginAccount* _Val) {
        uint last = (uint)(*(int*)((nint)self + 4));
        bool inside = !((nuint)(nint)_Val >= last) && !((uint)(*(int*)self) > (nuint)(nint)_Val);
        if (inside) {
            // For example, _Val at begin + 536 gives index 2, and the source becomes newBegin +
            // 536.
            nint index = ((nint)_Val - *(int*)self) / 268;
            if ((int)last == *(int*)((nint)self + 8)) {
                dme(self, 1u);
            }
            SelvoZa.LoginAccount* source = (SelvoZa.LoginAccount*)(index * 268 + *(int*)self);
            SelvoZa.LoginAccount* target = *(SelvoZa.LoginAccount**)((nint)self + 4);
            bool constructed = false;
            try {
                // end advances by 268 only after bfu returns. If bfu throws, the finally block
                // runs delete on the slot and the count stays unchanged.
                if (target != null) {
                    bfu(target, source);
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*)target, (void*)target);
                }
            }
            *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 268;
        } else {
            // _Val lies outside the storage, so growth cannot move it, and it is read directly.
            if ((int)last == *(int*)((nint)self + 8)) {
                dme(self, 1u);
            }
            SelvoZa.LoginAccount* target = *(SelvoZa.LoginAccount**)((nint)self + 4);
            bool constructed = false;
            try {
                if (target != null) {
                    bfu(target, _Val);
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*)target, (void*)target);
                }
            }
            *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 268;
        }
    }
    /// <summary>
    /// True when the handle in the first word resolves to a non-null target.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsCallbackSet(msclr.sb* self) {
        return GetCallback((sc*)self) != null;
    }
    /// <summary>
    /// The first word holds a GCHandle as a 32-bit value. It is turned back into a handle and
    /// freed, then the word is zeroed. Converting a zero word to a GCHandle throws, so this needs a
    /// live handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeCallbackHandle(sc* self) {
        nint handlePointer = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// The handle's target is cast to ITradeDataCallbackClr. A null target yields null, and a
    /// target of another type throws InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CppBllWrapper.ITradeDataCallbackClr GetCallback(sc* self) {
        nint handlePointer = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (CppBllWrapper.ITradeDataCallbackClr)handle.Target;
    }
    /// <summary>
    /// Zeroes the object word and the counter word, giving an empty pointer pair.
    /// </summary>
    internal static unsafe std.tb* InitTradeCenterCallbackPtr(std.tb* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    /// <summary>
    /// Passes a non-zero counter at offset 4 to bjf. Neither word is cleared.
    /// </summary>
    internal static unsafe void ReleaseTradeCenterCallbackPtr(std.tb* self) {
        uint rep = (uint)(*(int*)((nint)self + 4));
        if (rep != 0u) {
            bjf(rep);
        }
    }
    /// <summary>
    /// True only when begin ≤ _Ptr &lt; end. When begin equals end, no address qualifies.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsInsideLoginAccounts(std.ix* self, SelvoZa.LoginAccount* _Ptr) {
        return !((nuint)(nint)_Ptr >= (uint)(*(int*)((nint)self + 4))) && !((uint)(*(int*)self) > (nuint)(nint)_Ptr);
    }
    internal static unsafe void OrphanLoginAccountRange(std.ix* self, SelvoZa.LoginAccount* first, SelvoZa.LoginAccount* last) {
    }
    /// <summary>
    /// Computes (capacity end − end) / 268. For example, 2680 spare bytes gives 10.
    /// </summary>
    internal static unsafe uint UnusedLoginAccountCapacity(std.ix* self) {
        return (uint)((*(int*)((nint)self + 8) - *(int*)((nint)self + 4)) / 268);
    }
    /// <summary>
    /// Computes (end − begin) / 268, the number of whole elements.
    /// </summary>
    internal static unsafe uint LoginAccountCount(std.ix* self) {
        return (uint)((*(int*)((nint)self + 4) - *(int*)self) / 268);
    }
    /// <summary>
    /// 16025997 × 268 = 4294967196, the largest element count whose byte size fits in 32 bits.
    /// </summary>
    internal static unsafe uint MaxLoginAccounts(std.ix* self) {
        return 16025997u;
    }
    /// <summary>
    /// Proposes capacity plus half of it and returns _Count if _Count is larger. For example,
    /// capacity 10 gives 15, so a request for 16 returns 16. If adding half would pass 16025997,
    /// grown becomes 0 and _Count is returned. Capacity 0 or 1 gains nothing from halving.
    /// </summary>
    internal static unsafe uint GrowLoginAccountCapacity(std.ix* self, uint _Count) {
        uint grown;
        uint capacity = (uint)((*(int*)((nint)self + 8) - *(int*)self) / 268);
        uint half = capacity >> 1;
        if (16025997u - half < capacity) {
            grown = 0u;
        } else {
            grown = half + capacity;
        }
        if (grown >= _Count) {
            return grown;
        }
        return _Count;
    }
    internal static unsafe uint LoginAccountCapacity(std.ix* self) {
        return (uint)((*(int*)((nint)self + 8) - *(int*)self) / 268);
    }
    /// <summary>
    /// Each AllocateLoginAccounts overload follows the AllocateNodes pattern, with 268-byte
    /// elements and the 16025997 cap.
    /// </summary>
    internal static unsafe SelvoZa.LoginAccount* AllocateLoginAccounts(std.ji* self, uint _Count) {
        void* memory = null;
        if (_Count != 0u) {
            if (_Count <= 16025997u) {
                memory = @new(_Count * 268u);
            }
            if (memory == null) {
                efj();
                return null;
            }
        }
        return (SelvoZa.LoginAccount*)memory;
    }
    internal static unsafe uint MaxLoginAccounts(std.ji* self) {
        return 16025997u;
    }
    internal static unsafe SelvoZa.LoginAccount* AllocateLoginAccounts(std.jd* self, uint _Count) {
        void* memory = null;
        if (_Count != 0u) {
            if (_Count <= 16025997u) {
                memory = @new(_Count * 268u);
            }
            if (memory == null) {
                efj();
                return null;
            }
        }
        return (SelvoZa.LoginAccount*)memory;
    }
    internal static unsafe uint TraitsMaxLoginAccounts(std.jd* _Al) {
        return 16025997u;
    }
    internal static unsafe uint MaxLoginAccounts(std.jd* self) {
        return 16025997u;
    }
    /// <summary>
    /// Zeroes the pointer pair, then passes self and _Px to dnj.
    /// </summary>
    internal static unsafe std.ta* ConstructCallbackWrapperPtr(std.ta* self, CTradeDataCallbackWrapper* _Px) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        dnj(self, _Px);
        return self;
    }
    internal static unsafe SelvoZa.LoginAccount* ForwardLoginAccount(SelvoZa.LoginAccount* _Val) {
        return _Val;
    }
    /// <summary>
    /// Every LoginAccount construct helper calls bfu with the same arguments when _Ptr is non-null.
    /// If bfu throws, the two-argument delete runs on _Ptr.
    /// </summary>
    internal static unsafe void ConstructLoginAccount(std.ji* self, SelvoZa.LoginAccount* _Ptr, SelvoZa.LoginAccount* value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                bfu(_Ptr, value);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void ConstructLoginAccountMoved(std.ji* self, SelvoZa.LoginAccount* _Ptr, SelvoZa.LoginAccount* value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                bfu(_Ptr, value);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// hint is not read.
    /// </summary>
    internal static unsafe SelvoZa.LoginAccount* AllocateLoginAccounts(uint _Count, SelvoZa.LoginAccount* hint) {
        void* memory = null;
        if (_Count != 0u) {
            if (_Count <= 16025997u) {
                memory = @new(_Count * 268u);
            }
            if (memory == null) {
                efj();
                return null;
            }
        }
        return (SelvoZa.LoginAccount*)memory;
    }
    /// <summary>
    /// Same steps as ResetAuthenticationPtr. The old counter goes to bjf, then the new counter and
    /// pointer are stored with no call made on them.
    /// </summary>
    internal static unsafe void ResetTradeCenterCallbackPtr(std.tb* self, SelvoZa.ITradeCenterCallback* _Other_ptr, std._Ref_count_base* _Other_rep) {
        uint oldRep = (uint)(*(int*)((nint)self + 4));
        if (oldRep != 0u) {
            bjf(oldRep);
        }
        *(std._Ref_count_base**)((nint)self + 4) = _Other_rep;
        *(SelvoZa.ITradeCenterCallback**)self = _Other_ptr;
    }
    internal static unsafe SelvoZa.LoginAccount* ForwardLoginAccountToTraits(SelvoZa.LoginAccount* _Arg) {
        return _Arg;
    }
    internal static unsafe void TraitsConstructLoginAccount(std.jd* _Al, SelvoZa.LoginAccount* _Ptr, SelvoZa.LoginAccount* value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                bfu(_Ptr, value);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe SelvoZa.LoginAccount* ForwardLoginAccountToConstruct(SelvoZa.LoginAccount* _Arg) {
        return _Arg;
    }
    internal static unsafe void TraitsConstructLoginAccountMoved(std.jd* _Al, SelvoZa.LoginAccount* _Ptr, SelvoZa.LoginAccount* value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                bfu(_Ptr, value);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// UninitializedCopyLoginAccounts and UninitializedMoveLoginAccounts make the identical dod
    /// call, passing 0 and a default tag.
    /// </summary>
    internal static unsafe SelvoZa.LoginAccount* UninitializedCopyLoginAccounts(SelvoZa.LoginAccount* _First, SelvoZa.LoginAccount* _Last, SelvoZa.LoginAccount* _Dest, std.ji* _Al) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return dod(_First, _Last, _Dest, _Al, 0, tag);
    }
    internal static unsafe void ConstructLoginAccount(std.jd* self, SelvoZa.LoginAccount* _Ptr, SelvoZa.LoginAccount* _Val) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                bfu(_Ptr, _Val);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Same release-then-store order as the other Reset helpers.
    /// </summary>
    internal static unsafe void ResetCallbackWrapperPtr(std.ta* self, CTradeDataCallbackWrapper* _Px, std._Ref_count_base* _Rx) {
        uint oldRep = (uint)(*(int*)((nint)self + 4));
        if (oldRep != 0u) {
            bjf(oldRep);
        }
        *(std._Ref_count_base**)((nint)self + 4) = _Rx;
        *(CTradeDataCallbackWrapper**)self = _Px;
    }
    internal static unsafe void ConstructLoginAccountMoved(std.jd* self, SelvoZa.LoginAccount* _Ptr, SelvoZa.LoginAccount* value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                bfu(_Ptr, value);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe SelvoZa.LoginAccount* UncheckedLoginAccount(SelvoZa.LoginAccount* _Src) {
        return _Src;
    }
    internal static unsafe SelvoZa.LoginAccount* UninitializedMoveLoginAccounts(SelvoZa.LoginAccount* _First, SelvoZa.LoginAccount* _Last, SelvoZa.LoginAccount* _Dest, std.ji* _Al) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return dod(_First, _Last, _Dest, _Al, 0, tag);
    }
    /// <summary>
    /// Stores _Src through _Dest and returns _Dest.
    /// </summary>
    internal static unsafe SelvoZa.LoginAccount** StoreLoginAccountPointer(SelvoZa.LoginAccount** _Dest, SelvoZa.LoginAccount* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// value is ignored. The result is always null.
    /// </summary>
    internal static unsafe SelvoZa.LoginAccount* NullLoginAccount(SelvoZa.LoginAccount* value) {
        return null;
    }
    internal static unsafe void ConstructLoginAccountUnchecked(std.ji* self, SelvoZa.LoginAccount* _Ptr, SelvoZa.LoginAccount* value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                bfu(_Ptr, value);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe SelvoZa.LoginAccount* ForwardLoginAccountValue(SelvoZa.LoginAccount* _Arg) {
        return _Arg;
    }
    internal static unsafe void TraitsConstructLoginAccountUnchecked(std.jd* _Al, SelvoZa.LoginAccount* _Ptr, SelvoZa.LoginAccount* value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                bfu(_Ptr, value);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void ConstructLoginAccountUnchecked(std.jd* self, SelvoZa.LoginAccount* _Ptr, SelvoZa.LoginAccount* value) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                bfu(_Ptr, value);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Takes the lock on the object that cdd returns for offset 12. While holding it, calls dqj on
    /// the handle slot at offset 16 with null. The lock is disposed in the finally block if the
    /// body throws, and otherwise after the try, so it is released once on either path.
    /// </summary>
    internal static unsafe void DetachCallback(CTradeDataCallbackWrapper* self) {
        msclr.@lock guard = null;
        msclr.@lock acquired = new msclr.@lock(cdd((mg*)((nint)self + 12)));
        bool completed = false;
        try {
            guard = acquired;
            dqj((msclr.sb*)((nint)self + 16), null);
            completed = true;
        } finally {
            if (!completed) {
                ((System.IDisposable)guard).Dispose();
            }
        }
        ((System.IDisposable)guard).Dispose();
    }
    /// <summary>
    /// Uses the same cdd lock on offset 12 as DetachCallback. The managed callback is called only
    /// when dps reports a non-null handle at offset 16. The native id is converted by bnf before
    /// OnConnected is called. An exception from the callback still releases the lock through the
    /// finally block.
    /// </summary>
    internal static unsafe void NotifyConnected(CTradeDataCallbackWrapper* self, SelvoZa.InterLoginId* uniTradeAccId) {
        msclr.@lock guard = null;
        CTradeDataCallbackWrapper* callback;
        CppBllWrapper.InterLoginId loginId;
        msclr.@lock acquired = new msclr.@lock(cdd((mg*)((nint)self + 12)));
        bool completed = false;
        try {
            guard = acquired;
            callback = (CTradeDataCallbackWrapper*)((nint)self + 16);
            if (dps((msclr.sb*)callback) != null) {
                loginId = bnf(uniTradeAccId);
                GetCallback((sc*)callback).OnConnected(loginId);
            }
            completed = true;
        } finally {
            if (!completed) {
                ((System.IDisposable)guard).Dispose();
            }
        }
        ((System.IDisposable)guard).Dispose();
    }
    /// <summary>
    /// Same locking and dps check as NotifyConnected. bnf converts the id first, then bmw(reason)
    /// is evaluated as the second argument to OnDisconnected.
    /// </summary>
    internal static unsafe void NotifyDisconnected(CTradeDataCallbackWrapper* self, SelvoZa.InterLoginId* uniTradeAccId, std.bl* reason) {
        msclr.@lock guard = null;
        CTradeDataCallbackWrapper* callback;
        CppBllWrapper.InterLoginId loginId;
        msclr.@lock acquired = new msclr.@lock(cdd((mg*)((nint)self + 12)));
        bool completed = false;
        try {
            guard = acquired;
            callback = (CTradeDataCallbackWrapper*)((nint)self + 16);
            if (dps((msclr.sb*)callback) != null) {
                loginId = bnf(uniTradeAccId);
                GetCallback((sc*)callback).OnDisconnected(loginId, bmw(reason));
            }
            completed = true;
        } finally {
            if (!completed) {
                ((System.IDisposable)guard).Dispose();
            }
        }
        ((System.IDisposable)guard).Dispose();
    }
}
