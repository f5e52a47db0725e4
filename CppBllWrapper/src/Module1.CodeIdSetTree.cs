internal partial class Module1
{
    /// <summary>
    /// Runs cyq on each element of [_First, _Last), stepping 352 bytes at a time. An empty range
    /// does nothing. The loop stops only on equality, so _Last must lie a whole number of 352-byte
    /// steps past _First.
    /// </summary>
    internal static unsafe void DestroyTickLevels(std.iv* self, SelvoZa.FutureBiz.TickDeepLevel* _First, SelvoZa.FutureBiz.TickDeepLevel* _Last)
    {
        SelvoZa.FutureBiz.TickDeepLevel* current = _First;
        if (_First != _Last)
        {
            do
            {
                cyq(current);
                current = (SelvoZa.FutureBiz.TickDeepLevel*)((byte*)current + 352);
            } while (current != _Last);
        }
    }

    internal static unsafe std.qi* GetAllocator(std.qf* self, std.qi* _Right)
    {
        return _Right;
    }

    internal static unsafe void Deallocate(std.qi* self, SelvoZa.FutureBiz.TickDeepLevel* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Zeroes all three 4-byte words of self and returns self so the call can be chained.
    /// </summary>
    internal static unsafe std.ql* ConstructEmpty(std.ql* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// The iterator is one word holding the node address; IteratorEquals, CopyIterator and
    /// GetIteratorNode all read that word back.
    /// </summary>
    internal static unsafe std.pl* ConstructTreeIterator(std.pl* self, std.qc* _Pnode, std.qh* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    /// <summary>
    /// Stores the element address in the first word; AdvanceIterator later moves it in 28-byte
    /// steps.
    /// </summary>
    internal static unsafe std.pk* ConstructCodeIdIterator(std.pk* self, SelvoZa.CodeID* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }

    /// <summary>
    /// Both words are zeroed first so self is in a defined state when cuw receives it. cuw's result
    /// then replaces the zero in the first word.
    /// </summary>
    internal static unsafe std.px* ConstructTreeValue(std.px* self, std.nh* _Al)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)cuw((std.qd*)self);
        return self;
    }

    internal static unsafe std.qm* GetAllocator(std.qd* self, std.qm* _Right)
    {
        return _Right;
    }

    internal static unsafe void Deallocate(std.qm* self, std.qc* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Returns the address of the pointer field at offset 4, not its value, so callers can read or
    /// overwrite the link in place.
    /// </summary>
    internal static unsafe std.qc** GetParentRef(std.qc* _Pnode)
    {
        return (std.qc**)((byte*)_Pnode + 4);
    }

    /// <summary>
    /// Returns the address of the field at offset 8; EraseSubtree recurses through this same field.
    /// </summary>
    internal static unsafe std.qc** GetRightRef(std.qc* _Pnode)
    {
        return (std.qc**)((byte*)_Pnode + 8);
    }

    internal static unsafe void Deallocate(std.qe* self, SelvoZa.FutureBiz.TickDeepLevel* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe std.qi* SelectAllocator(std.qi* self)
    {
        return self;
    }

    /// <summary>
    /// Compares only the stored addresses, so two iterators are equal exactly when they refer to
    /// the same block.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(std.pj* self, std.pj* _Right)
    {
        return (byte)(*(int*)self == *(int*)_Right ? 1 : 0) != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEquals(std.pj* self, std.pj* _Right)
    {
        return (byte)((byte)(*(int*)self == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Frees the blocks reachable from _Rootnode until it meets one whose byte at offset 13 is
    /// nonzero. That is the byte GetIsNil exposes, and blocks with it set are not touched. The
    /// pointer at offset 8 is handled by recursion and the pointer at offset 0 by the loop, so
    /// recursion depth grows only along offset-8 links.
    /// </summary>
    internal static unsafe void EraseSubtree(std.pu* self, std.qc* _Rootnode)
    {
        std.qc* node = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 13) == 0)
        {
            do
            {
                EraseSubtree(self, (std.qc*)(*(int*)((byte*)node + 8)));
                // The next block is read before the delete below, because the current block cannot
                // be read once freed.
                node = (std.qc*)(*(int*)node);
                SelvoZa.CodeID* value = (SelvoZa.CodeID*)((byte*)_Rootnode + 16);
                // atz runs on the value at offset 16 while its block is still allocated; the block
                // is released only afterwards.
                atz((std.bl*)value, true, 0u);
                delete((void*)_Rootnode);
                _Rootnode = node;
            } while (*(sbyte*)((byte*)node + 13) == 0);
        }
    }

    /// <summary>
    /// Reads the address held in self's first word and returns the field 8 bytes into that block.
    /// GetRootRef does the same at offset 4, so self must already hold a valid address.
    /// </summary>
    internal static unsafe std.qc** GetRightmostRef(std.pu* self)
    {
        return (std.qc**)(*(int*)self + 8);
    }

    internal static unsafe std.qc** GetRootRef(std.pu* self)
    {
        return (std.qc**)(*(int*)self + 4);
    }

    /// <summary>
    /// Same zero-then-cuw sequence as the std.px overload, applied directly to std.qd.
    /// </summary>
    internal static unsafe std.qd* ConstructTreeValue(std.qd* self, std.nh* _Al)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)cuw(self);
        return self;
    }

    internal static unsafe std.qm* SelectAllocator(std.qm* self)
    {
        return self;
    }

    internal static unsafe void Deallocate(std.qn* self, std.qc* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Layout these accessors rely on: pointer links at offsets 0, 4 and 8, a byte at 12, a byte at
    /// 13 that stops EraseSubtree, and the 28-byte value starting at offset 16.
    /// </summary>
    internal static unsafe sbyte* GetColor(std.qc* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 12);
    }

    internal static unsafe sbyte* GetIsNil(std.qc* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 13);
    }

    internal static unsafe SelvoZa.CodeID* GetNodeValue(std.qc* _Pnode)
    {
        return (SelvoZa.CodeID*)((byte*)_Pnode + 16);
    }

    /// <summary>
    /// Moves the iterator by calling cuz on it viewed as std.pl, which has the same one-word
    /// layout. It returns the same iterator for chaining.
    /// </summary>
    internal static unsafe std.pj* IncrementTreeIterator(std.pj* self)
    {
        cuz((std.pl*)self);
        return self;
    }

    internal static unsafe std.qc* GetIteratorNode(std.pl* self)
    {
        return (std.qc*)(*(int*)self);
    }

    internal static unsafe std.qn* SelectAllocator(std.qn* self)
    {
        return self;
    }

    /// <summary>
    /// Zeroes the two words of self.
    /// </summary>
    internal static unsafe std.qh* ConstructEmpty(std.qh* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static unsafe std.qc* Allocate(std.qm* self, uint _Count)
    {
        void* block = null;
        if (_Count != 0u)
        {
            if (97612893u < _Count || (block = @new(_Count * 44u)) == null)
            {
                efj();
                return null;
            }
        }
        return (std.qc*)block;
    }

    /// <summary>
    /// Same size rule and limit as the other Allocate overload; the limit is also what MaxSize
    /// reports.
    /// </summary>
    internal static unsafe std.qc* Allocate(std.qn* self, uint _Count)
    {
        void* block = null;
        if (_Count != 0u)
        {
            if (97612893u < _Count || (block = @new(_Count * 44u)) == null)
            {
                efj();
                return null;
            }
        }
        return (std.qc*)block;
    }

    /// <summary>
    /// Returns bvj with the operands swapped, so IsGreater(a, b) is bvj(b, a).
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsGreater(std.bl* _Left, std.bl* _Right)
    {
        return bvj(_Right, _Left);
    }

    /// <summary>
    /// Both words are zeroed so cxe starts from an empty pair. cxe receives the word at offset 0
    /// and the word at offset 4 of _Other, plus _Throw.
    /// </summary>
    internal static unsafe std.pr* ConstructSharedPointer(std.pr* self, std.py* _Other, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Throw)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cxe((std.pz*)self, *(int*)_Other, *(int*)((byte*)_Other + 4), _Throw);
        return self;
    }

    internal static unsafe std.qc** ForwardNodePointer(std.qc** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Empty: destroying a stored node pointer performs no work.
    /// </summary>
    internal static unsafe void Destroy(std.qm* self, std.qc** _Ptr)
    {
    }

    internal static unsafe void DestroyTickLevels(SelvoZa.FutureBiz.TickDeepLevel* _First, SelvoZa.FutureBiz.TickDeepLevel* _Last, std.qi* _Al)
    {
        SelvoZa.FutureBiz.TickDeepLevel* current = _First;
        if (_First != _Last)
        {
            do
            {
                cyq(current);
                current = (SelvoZa.FutureBiz.TickDeepLevel*)((byte*)current + 352);
            } while (current != _Last);
        }
    }

    internal static unsafe SelvoZa.CodeID* ForwardCodeId(SelvoZa.CodeID* _Val)
    {
        return _Val;
    }

    internal static unsafe void Destroy(std.qm* self, SelvoZa.CodeID* _Ptr)
    {
        atz((std.bl*)_Ptr, true, 0u);
    }

    /// <summary>
    /// Copies the single pointer word from _Val into _Ptr when _Ptr is not null. A null _Ptr writes
    /// nothing but still counts as complete.
    /// </summary>
    internal static unsafe void Construct(std.qm* self, std.qc** _Ptr, std.qc** _Val)
    {
        std.qc** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            // The flag is set only after the write finishes, so the finally block runs the
            // two-argument delete only when the write leaves by exception.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe std.qc* AllocateNodes(uint _Count, std.qc* __unnamed001)
    {
        void* block = null;
        if (_Count != 0u)
        {
            if (97612893u < _Count || (block = @new(_Count * 44u)) == null)
            {
                efj();
                return null;
            }
        }
        return (std.qc*)block;
    }

    internal static unsafe void DestroyNil(std.pu* self, std._Nil A_0)
    {
    }

    /// <summary>
    /// The GetKey overload taking a value returns it as is. The overload taking a node returns its
    /// offset-16 field, the same one GetNodeValue uses.
    /// </summary>
    internal static unsafe SelvoZa.CodeID* GetKey(std.pu* self, SelvoZa.CodeID* _Val)
    {
        return _Val;
    }

    internal static unsafe SelvoZa.CodeID* GetKey(std.pu* self, std.qc* _Pnode)
    {
        return (SelvoZa.CodeID*)((byte*)_Pnode + 16);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LessThan(std.qb* self, SelvoZa.CodeID* _Left, SelvoZa.CodeID* _Right)
    {
        return crh(_Left, _Right);
    }

    internal static unsafe std.qb* GetAllocator(std.pw* self, std.qb* _Right)
    {
        return _Right;
    }

    internal static unsafe std.pj* DecrementTreeIterator(std.pj* self)
    {
        cwl((std.pl*)self);
        return self;
    }

    /// <summary>
    /// Copies the iterator's single address word into result.
    /// </summary>
    internal static unsafe std.pv* CopyIterator(std.mz* self, std.pv* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Reads the old word at offset 4 before anything is overwritten and passes it to bjf when
    /// nonzero. It then stores _Other_rep at offset 4 and _Other_ptr at offset 0. A zero old word
    /// skips bjf, so an empty self can be reset directly.
    /// </summary>
    internal static unsafe void ResetSharedPointer(std.qa* self, SelvoZa.ITradeCenter* _Other_ptr, std._Ref_count_base* _Other_rep)
    {
        uint oldRep = (uint)(*(int*)((byte*)self + 4));
        if (oldRep != 0u)
        {
            bjf(oldRep);
        }
        *(int*)((byte*)self + 4) = (int)_Other_rep;
        *(int*)self = (int)_Other_ptr;
    }

    internal static unsafe SelvoZa.CodeID* MoveCodeId(SelvoZa.CodeID* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Same steps as the ITradeCenter overload, for the IMarketDataCenter pointer type.
    /// </summary>
    internal static unsafe void ResetSharedPointer(std.qg* self, SelvoZa.IMarketDataCenter* _Other_ptr, std._Ref_count_base* _Other_rep)
    {
        uint oldRep = (uint)(*(int*)((byte*)self + 4));
        if (oldRep != 0u)
        {
            bjf(oldRep);
        }
        *(int*)((byte*)self + 4) = (int)_Other_rep;
        *(int*)self = (int)_Other_ptr;
    }

    /// <summary>
    /// Moves the stored address by _Off elements of 28 bytes each. A negative _Off moves backward;
    /// for example, -2 subtracts 56.
    /// </summary>
    internal static unsafe std.pv* AdvanceIterator(std.pv* self, int _Off)
    {
        *(int*)self = *(int*)self + _Off * 28;
        return self;
    }

    internal static unsafe std.pk* AdvanceIterator(std.pk* self, int _Off)
    {
        *(int*)self = *(int*)self + _Off * 28;
        return self;
    }

    /// <summary>
    /// Zeroes both words so cxk starts from an empty pair, then passes it _Other and _Tag.
    /// </summary>
    internal static unsafe std.mr* ConstructFromCast(std.mr* self, std.pr* _Other, std._Dynamic_tag* _Tag)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cxk((std.nk*)self, (std.pz*)_Other, _Tag);
        return self;
    }

    internal static unsafe std.bidirectional_iterator_tag* GetIteratorCategory(std.bidirectional_iterator_tag* self, std.pj* A_0)
    {
        return self;
    }

    internal static unsafe std.mq* ConstructFromCast(std.mq* self, std.pr* _Other, std._Dynamic_tag* _Tag)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cxo((std.nj*)self, (std.pz*)_Other, _Tag);
        return self;
    }

    internal static unsafe std.mp* ConstructFromCast(std.mp* self, std.pr* _Other, std._Dynamic_tag* _Tag)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cxp((std.ni*)self, (std.pz*)_Other, _Tag);
        return self;
    }

    /// <summary>
    /// Passes the two words of _Other to cxe for self, as ConstructSharedPointer does, but without
    /// zeroing self first.
    /// </summary>
    internal static unsafe void ResetFromOther(std.pz* self, std.pz* _Other, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Throw)
    {
        cxe(self, *(int*)_Other, *(int*)((byte*)_Other + 4), _Throw);
    }

    internal static unsafe void DestroyElement(std.qn* _Al, std.qc** _Ptr)
    {
    }

    /// <summary>
    /// Returns a default tag whose type picks the overload; the pointers are not read.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerCategory(SelvoZa.FutureBiz.TickDeepLevel* A_0, SelvoZa.FutureBiz.TickDeepLevel* A_1)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }

    /// <summary>
    /// Advances the _First parameter itself; the caller's pointer is passed by value, so it is
    /// unaffected.
    /// </summary>
    internal static unsafe void DestroyTickLevels(SelvoZa.FutureBiz.TickDeepLevel* _First, SelvoZa.FutureBiz.TickDeepLevel* _Last, std.qi* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        if (_First != _Last)
        {
            do
            {
                cyq(_First);
                _First = (SelvoZa.FutureBiz.TickDeepLevel*)((byte*)_First + 352);
            } while (_First != _Last);
        }
    }

    internal static unsafe void DestroyElement(std.qn* _Al, SelvoZa.CodeID* _Ptr)
    {
        atz((std.bl*)_Ptr, true, 0u);
    }

    internal static unsafe std.qc** MoveNodePointer(std.qc** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructElement(std.qn* _Al, std.qc** _Ptr, std.qc** _Val)
    {
        std.qc** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Reports the same 97612893 limit that Allocate enforces.
    /// </summary>
    internal static unsafe uint MaxSize(std.pu* self)
    {
        return 97612893u;
    }

    /// <summary>
    /// Same read-release-store order as the other ResetSharedPointer overloads.
    /// </summary>
    internal static unsafe void ResetSharedPointer(std.pz* self, SelvoZa.FutureBiz.CMDSpiForUpdateTradeCenter* _Other_ptr, std._Ref_count_base* _Other_rep)
    {
        uint oldRep = (uint)(*(int*)((byte*)self + 4));
        if (oldRep != 0u)
        {
            bjf(oldRep);
        }
        *(int*)((byte*)self + 4) = (int)_Other_rep;
        *(int*)self = (int)_Other_ptr;
    }

    internal static unsafe uint MaxSize(std.qm* self)
    {
        return 97612893u;
    }

    internal static unsafe uint MaxSizeOf(std.qn* _Al)
    {
        return 97612893u;
    }

    internal static unsafe uint MaxSize(std.qn* self)
    {
        return 97612893u;
    }

    /// <summary>
    /// Rotates the range so that _Mid becomes first and returns where the element at _First ends
    /// up. Empty halves skip RotateRange. Example: 28-byte elements a, b, c with _Mid at b become
    /// b, c, a, and the result is _First + (84 − 28) / 28 × 28 = _First + 56, the slot now holding
    /// a. If _Mid is _First the result is _Last; if _Mid is _Last it is _First.
    /// </summary>
    internal static unsafe SelvoZa.CodeID* Rotate(SelvoZa.CodeID* _First, SelvoZa.CodeID* _Mid, SelvoZa.CodeID* _Last)
    {
        if (_First != _Mid && _Mid != _Last)
        {
            RotateRange(_First, _Mid, _Last, null, null);
        }
        return (SelvoZa.CodeID*)((byte*)_First + ((byte*)_Last - (byte*)_Mid) / 28 * 28);
    }

    internal static unsafe std.qc* BuyNode(std.pu* self, std._Nil __unnamed000, SelvoZa.CodeID* _Val)
    {
        return cyd((std.px*)self, _Val);
    }

    internal static unsafe std.pj* ForwardTreeIterator(std.pj* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.pj* MoveTreeIterator(std.pj* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void Destroy(std.qn* self, std.qc** _Ptr)
    {
    }

    internal static unsafe void Destroy(std.qi* self, SelvoZa.FutureBiz.TickDeepLevel* _Ptr)
    {
        cyq(_Ptr);
    }

    internal static unsafe void Destroy(std.qn* self, SelvoZa.CodeID* _Ptr)
    {
        atz((std.bl*)_Ptr, true, 0u);
    }

    internal static unsafe void Construct(std.qn* self, std.qc** _Ptr, std.qc** _Val)
    {
        std.qc** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Passes the word at offset 4 to bjf when nonzero, then zeroes both words. A second call
    /// therefore finds zero and skips bjf.
    /// </summary>
    internal static unsafe void ReleaseSharedPointer(std.nk* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = 0;
    }

    internal static unsafe void ReleaseSharedPointer(std.nj* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = 0;
    }

    internal static unsafe void ReleaseSharedPointer(std.ni* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = 0;
    }

    /// <summary>
    /// Copies the iterator pair into locals and forwards to czb with a default
    /// _Nonscalar_ptr_iterator_tag, which only selects the overload.
    /// </summary>
    internal static unsafe SelvoZa.CodeID* UninitializedCopy(std.pj _First, std.pj _Last, SelvoZa.CodeID* _Dest, std.no* _Al)
    {
        std.pl last = _Last;
        std.pj first = _First;
        std._Nonscalar_ptr_iterator_tag category = default(std._Nonscalar_ptr_iterator_tag);
        return czb(first, last, _Dest, _Al, category);
    }

    internal static unsafe std.random_access_iterator_tag* GetIteratorCategory(std.random_access_iterator_tag* self, SelvoZa.CodeID** A_0)
    {
        return self;
    }

    internal static unsafe void Rotate(SelvoZa.CodeID* _First, SelvoZa.CodeID* _Mid, SelvoZa.CodeID* _Last, std.random_access_iterator_tag __unnamed003)
    {
        RotateRange(_First, _Mid, _Last, null, null);
    }

    /// <summary>
    /// Counts 28-byte elements; for example, a gap of 84 bytes gives 3.
    /// </summary>
    internal static unsafe int Distance(SelvoZa.CodeID* _First, SelvoZa.CodeID* _Last)
    {
        return (int)(((byte*)_Last - (byte*)_First) / 28);
    }

    /// <summary>
    /// Writes the moved address back through _Where, so the caller's pointer variable changes.
    /// </summary>
    internal static unsafe void Advance(SelvoZa.CodeID** _Where, int _Off)
    {
        *(int*)_Where = *(int*)_Where + _Off * 28;
    }

    internal static unsafe void DestroyElement(std.qe* _Al, SelvoZa.FutureBiz.TickDeepLevel* _Ptr)
    {
        cyq(_Ptr);
    }

    internal static unsafe void FreeNode(std.px* self, std.qc* _Pnode)
    {
        delete((void*)_Pnode);
    }

    internal static unsafe SelvoZa.CodeID* UninitializedCopy(std.pl _First, std.pl _Last, SelvoZa.CodeID* _Dest, std.no* _Al)
    {
        std._Nonscalar_ptr_iterator_tag category = default(std._Nonscalar_ptr_iterator_tag);
        return czb(_First, _Last, _Dest, _Al, category);
    }

    internal static unsafe int* DistanceTypeOf(SelvoZa.CodeID* A_0)
    {
        return null;
    }

    /// <summary>
    /// Rotates [_First, _Last) left by the number of elements before _Mid, moving elements along
    /// cycles of czi swaps. The positions split into gcd(total, shiftCount) independent cycles, and
    /// one cycle is walked per starting hole.
    /// </summary>
    internal static unsafe void RotateRange(SelvoZa.CodeID* _First, SelvoZa.CodeID* _Mid, SelvoZa.CodeID* _Last, int* __unnamed003, SelvoZa.CodeID* __unnamed004)
    {
        int shiftCount = (int)(((byte*)_Mid - (byte*)_First) / 28);
        int total = (int)(((byte*)_Last - (byte*)_First) / 28);
        int factor = total;
        int divisor = shiftCount;
        int remainder;
        // Euclid's algorithm leaves gcd(total, shiftCount) in factor. Example: total 6 and
        // shiftCount 4 give remainders 2 then 0, so factor ends at 2. With shiftCount 0 the loop
        // is skipped and factor stays equal to total.
        if (shiftCount != 0)
        {
            do
            {
                remainder = factor % divisor;
                factor = divisor;
                divisor = remainder;
            } while (remainder != 0);
        }
        // factor equals total when _Mid is _First or _Last, and is 0 for an empty range. In those
        // cases the order is already right, so nothing moves.
        if (factor < total && 0 < factor)
        {
            int shift = shiftCount * 28;
            // Cycles start at indexes factor, factor − 1, and so on down to 1, one start for each
            // residue class modulo factor.
            SelvoZa.CodeID* hole = (SelvoZa.CodeID*)((byte*)_First + factor * 28);
            do
            {
                SelvoZa.CodeID* current = hole;
                SelvoZa.CodeID* next;
                // A step of shiftCount elements that lands exactly on _Last wraps to _First.
                if ((byte*)hole + shift != (byte*)_Last)
                {
                    next = (SelvoZa.CodeID*)((byte*)hole + shift);
                }
                else
                {
                    next = _First;
                }
                SelvoZa.CodeID* following;
                do
                {
                    // Trace with a, b, c and shiftCount 1: factor is 1 and the hole is index 1.
                    // Swapping 1 with 2 gives a, c, b; index 2 then wraps to 0, and swapping gives
                    // b, c, a. The next step returns to the hole and ends the cycle.
                    czi(current, next);
                    current = next;
                    // remaining counts the elements from next to _Last. When it is not above
                    // shiftCount, the step wraps to _First + (shiftCount − remaining) elements.
                    int remaining = (int)(((byte*)_Last - (byte*)next) / 28);
                    if (shiftCount < remaining)
                    {
                        following = (SelvoZa.CodeID*)((byte*)next + shift);
                    }
                    else
                    {
                        following = (SelvoZa.CodeID*)((byte*)_First + (shiftCount - remaining) * 28);
                    }
                    next = following;
                } while (following != hole);
                factor = factor - 1;
                hole = (SelvoZa.CodeID*)((byte*)hole - 28);
            } while (factor > 0);
        }
    }

    /// <summary>
    /// Adds to *_Off rather than assigning: with *_Off at 2 and a 56-byte range, the result is 4.
    /// </summary>
    internal static unsafe void AccumulateDistance(SelvoZa.CodeID* _First, SelvoZa.CodeID* _Last, int* _Off, std.random_access_iterator_tag __unnamed003)
    {
        *_Off = (int)(*_Off + ((byte*)_Last - (byte*)_First) / 28);
    }

    /// <summary>
    /// Same 28-byte stepping as the untagged Advance; the tag only selects this overload.
    /// </summary>
    internal static unsafe void Advance(SelvoZa.CodeID** _Where, int _Off, std.random_access_iterator_tag __unnamed002)
    {
        *(int*)_Where = *(int*)_Where + _Off * 28;
    }

    /// <summary>
    /// Copies *_Val into _Ptr with bbt when _Ptr is not null. If bbt throws, constructed stays
    /// false and the finally block runs the two-argument delete on target.
    /// </summary>
    internal static unsafe void Construct(std.qm* self, SelvoZa.CodeID* _Ptr, SelvoZa.CodeID* _Val)
    {
        SelvoZa.CodeID* target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                bbt(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void Destroy(std.qe* self, SelvoZa.FutureBiz.TickDeepLevel* _Ptr)
    {
        cyq(_Ptr);
    }

    /// <summary>
    /// Always runs cyq; the memory is also freed only when bit 0 of A_0 is set. For example, A_0 =
    /// 1 frees, while 0 or 2 does not. The original address is returned either way, so after a
    /// freeing call it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DeleteTickLevel(SelvoZa.FutureBiz.TickDeepLevel* self, uint A_0)
    {
        cyq(self);
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)self);
        }
        return (void*)self;
    }

    internal static unsafe void DestroyVector(std.kf* self)
    {
        TidyVector(self);
    }

    internal static unsafe std.pl* CopyIterator(std.pj* self, std.pl* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// An empty vector, whose first word is zero, is left untouched. Otherwise efg runs on self
    /// before the buffer at the first word is freed, and all three words are zeroed so later calls
    /// find it empty.
    /// </summary>
    internal static unsafe void TidyVector(std.kf* self)
    {
        if (*(int*)self != 0)
        {
            efg((std._Container_base0*)self);
            delete((void*)(*(int*)self));
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }
    }

    internal static unsafe void DestroyBidAsks(std.kf* self, SelvoZa.BidAsk* _First, SelvoZa.BidAsk* _Last)
    {
    }

    internal static unsafe std.qt* GetAllocator(std.qs* self, std.qt* _Right)
    {
        return _Right;
    }

    internal static unsafe void Deallocate(std.qt* self, SelvoZa.BidAsk* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void Deallocate(std.qw* self, SelvoZa.BidAsk* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe std.qt* SelectAllocator(std.qt* self)
    {
        return self;
    }

    internal static unsafe std.qw* SelectAllocator(std.qw* self)
    {
        return self;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerCategory(std.pl* A_0, SelvoZa.CodeID** A_1)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }

    /// <summary>
    /// Delegates the exchange of the two 28-byte values to czi, the same call RotateRange uses for
    /// each step.
    /// </summary>
    internal static unsafe void SwapCodeIds(SelvoZa.CodeID* _Left, SelvoZa.CodeID* _Right)
    {
        czi(_Left, _Right);
    }

    internal static unsafe void ConstructElement(std.qn* _Al, SelvoZa.CodeID* _Ptr, SelvoZa.CodeID* _Val)
    {
        SelvoZa.CodeID* target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                bbt(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void DestroyBidAsks(SelvoZa.BidAsk* _First, SelvoZa.BidAsk* _Last, std.qt* _Al)
    {
    }

    /// <summary>
    /// Returns the field 16 bytes into the block the iterator refers to, matching GetNodeValue's
    /// offset.
    /// </summary>
    internal static unsafe SelvoZa.CodeID* GetIteratorValue(std.pl* self)
    {
        return (SelvoZa.CodeID*)(*(int*)self + 16);
    }

    /// <summary>
    /// Negation of IteratorEquals: true when the two stored addresses differ.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEquals(std.pl* self, std.pl* _Right)
    {
        return (byte)((byte)(*(int*)self == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(std.pl* self, std.pl* _Right)
    {
        return (byte)(*(int*)self == *(int*)_Right ? 1 : 0) != 0;
    }

    internal static unsafe void Construct(std.qn* self, SelvoZa.CodeID* _Ptr, SelvoZa.CodeID* _Val)
    {
        SelvoZa.CodeID* target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                bbt(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerCategory(SelvoZa.BidAsk* A_0, SelvoZa.BidAsk* A_1)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }

    internal static unsafe void DestroyBidAsks(SelvoZa.BidAsk* _First, SelvoZa.BidAsk* _Last, std.qt* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
    }

    internal static unsafe SelvoZa.CodeID* PassCodeId(SelvoZa.CodeID* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void Destroy(std.qt* self, SelvoZa.BidAsk* _Ptr)
    {
    }

    internal static unsafe void DestroyElement(std.qw* _Al, SelvoZa.BidAsk* _Ptr)
    {
    }

    internal static unsafe void Destroy(std.qw* self, SelvoZa.BidAsk* _Ptr)
    {
    }

    /// <summary>
    /// The handle slot sits 4 bytes into self. The managed call happens only when ToSafeBool
    /// returns non-null; ToSafeBool picks _safe_true or _safe_false by whether the handle has a
    /// target. bqc converts the native data first, so the callback receives a managed
    /// ModelTradingData.
    /// </summary>
    internal static unsafe void OnModelTradeChanged(CppBllWrapper.CModelTradingCallbackWrapper* self, SelvoZa.Strategy.ModelTradingData* data)
    {
        CppBllWrapper.CModelTradingCallbackWrapper* callback = (CppBllWrapper.CModelTradingCallbackWrapper*)((byte*)self + 4);
        if (ToSafeBool((msclr.qz*)callback) != null)
        {
            CppBllWrapper.ModelTradingData managedData = bqc(data);
            GetHandleTarget((ra*)callback).OnModelTradeChanged(managedData);
        }
    }

    /// <summary>
    /// GCHandle.Alloc without a type argument makes a normal handle, which keeps _ptr reachable
    /// until FreeHandle calls Free. The handle value is stored as a 4-byte word at the start of
    /// self.
    /// </summary>
    internal static unsafe msclr.qz* ConstructCallbackRoot(msclr.qz* self, CppBllWrapper.IModelTradingCallbackClr _ptr)
    {
        System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)_ptr);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Goes through ResetCallback, so replacing the callback may dispose the previous target.
    /// </summary>
    internal static unsafe msclr.qz* AssignCallback(msclr.qz* self, CppBllWrapper.IModelTradingCallbackClr _right)
    {
        ResetCallback(self, _right);
        return self;
    }

    internal static unsafe CppBllWrapper.IModelTradingCallbackClr GetCallback(msclr.qz* self)
    {
        return GetHandleTarget((ra*)self);
    }

    /// <summary>
    /// Returns one of two static strings from msclr._detail_class rather than a bool, chosen by
    /// whether GetHandleTarget yields null.
    /// </summary>
    internal static unsafe string ToSafeBool(msclr.qz* self)
    {
        int hasTarget;
        if (GetHandleTarget((ra*)self) == null)
        {
            hasTarget = 0;
        }
        else
        {
            hasTarget = 1;
        }
        string result;
        if ((byte)hasTarget != 0)
        {
            result = msclr._detail_class._safe_true;
        }
        else
        {
            result = msclr._detail_class._safe_false;
        }
        return result;
    }

    internal static unsafe msclr.qz* SetCallback(msclr.qz* self, CppBllWrapper.IModelTradingCallbackClr _right)
    {
        ResetCallback(self, _right);
        return self;
    }

    /// <summary>
    /// Same null test as ToSafeBool, returned as a bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasCallback(msclr.qz* self)
    {
        int hasTarget;
        if (GetHandleTarget((ra*)self) == null)
        {
            hasTarget = 0;
        }
        else
        {
            hasTarget = 1;
        }
        return (byte)hasTarget != 0;
    }

    /// <summary>
    /// Same allocation as ConstructCallbackRoot: a normal GCHandle whose value is stored in the
    /// first word of self.
    /// </summary>
    internal static unsafe ra* AllocateHandle(ra* self, CppBllWrapper.IModelTradingCallbackClr t)
    {
        System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)t);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored word, frees it, and zeroes the word. Afterwards
    /// GetHandleTarget must not be used on this slot, because converting a zero IntPtr to GCHandle
    /// throws InvalidOperationException.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(ra* self)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// The stored word must come from AllocateHandle or ConstructCallbackRoot. The target is cast
    /// to IModelTradingCallbackClr, and a cleared target comes back as null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CppBllWrapper.IModelTradingCallbackClr GetHandleTarget(ra* self)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (CppBllWrapper.IModelTradingCallbackClr)handle.Target;
    }

    /// <summary>
    /// Does nothing when _new_ptr is already the target by reference, so an object is never
    /// disposed while it stays installed. Otherwise the old target, if present and IDisposable, is
    /// disposed before Target changes. Passing null clears the target, after which HasCallback
    /// returns false.
    /// </summary>
    internal static unsafe void ResetCallback(msclr.qz* self, CppBllWrapper.IModelTradingCallbackClr _new_ptr)
    {
        if ((object)GetHandleTarget((ra*)self) != (object)_new_ptr)
        {
            int hasTarget;
            if (GetHandleTarget((ra*)self) == null)
            {
                hasTarget = 0;
            }
            else
            {
                hasTarget = 1;
            }
            if ((byte)hasTarget != 0)
            {
                System.IDisposable disposable = (object)GetHandleTarget((ra*)self) as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            SetHandleTarget((ra*)self, _new_ptr);
        }
    }

    /// <summary>
    /// Changes the Target of the existing handle in place. The handle value in self stays the same,
    /// so no new handle is allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ra* SetHandleTarget(ra* self, CppBllWrapper.IModelTradingCallbackClr t)
    {
        System.IntPtr pointer = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = (object)t;
        return self;
    }

    internal static unsafe std.rc* ConstructEmpty(std.rc* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Takes over the three words of _Right and zeroes them, so _Right is left empty and its own
    /// teardown will not free the buffer self now holds. efs runs on both containers before the
    /// words are copied.
    /// </summary>
    internal static unsafe std.rc* MoveVector(std.rc* self, std.rc* _Right)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        efs((std._Container_base0*)self, (std._Container_base0*)_Right);
        *(int*)self = *(int*)_Right;
        *(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return self;
    }

    internal static unsafe void DestroyVector(std.rc* self)
    {
        dau(self);
    }

    /// <summary>
    /// self is zeroed so dcb starts from an empty pair before taking _Other.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.rd* CopySharedPointer(std.rd* self, std.rd* _Other)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        dcb((std.rj*)self, (std.rj*)_Other);
        return self;
    }

    /// <summary>
    /// Passes the word at offset 4 to bjf when nonzero. Unlike ReleaseSharedPointer, it leaves both
    /// words as they were.
    /// </summary>
    internal static unsafe void DestroySharedPointer(std.rd* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    /// <summary>
    /// Same steps as the std.rc overload: zero self, call efs, copy the three words, then empty
    /// _Right.
    /// </summary>
    internal static unsafe std.gw* MoveVector(std.gw* self, std.gw* _Right)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        efs((std._Container_base0*)self, (std._Container_base0*)_Right);
        *(int*)self = *(int*)_Right;
        *(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return self;
    }
}
