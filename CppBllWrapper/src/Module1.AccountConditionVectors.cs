/*
 * Helpers that manage contiguous arrays of fixed-size records: 192-byte PlaceOrder, 20-byte
 * ConditionData and 48-byte TradeAccountID. Each array is tracked by three 32-bit words at its
 * header: the start, one past the last used element, and the end of storage. Storage comes from
 * the counted allocators (dbo, dbq, dci, dex, dez, dfl). Elements are copy-built into slots by bcc
 * or bbw, and the release routines (dau, deg) visit every element before deleting the block and
 * zeroing the header. Other routines handle two-word pointer/counter pairs, where the counter word
 * is passed to bjf when non-zero. A few initializers fill RetData, InterLoginId and TradeChannel
 * values.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Appends a copy of *_Val after the last used 192-byte element, then advances the end word by
    /// 192. When _Val points into this array's own elements, the code saves it as an index first.
    /// If the array is full, bjp(self, 1) runs before anything is copied, and the source address is
    /// rebuilt from the index and the start word read after bjp returns. Example: _Val at start+384
    /// gives index 2, and the source becomes the current start+384.
    /// </summary>
    internal static unsafe void evg(std.gw* self, SelvoZa.FutureBiz.PlaceOrder* _Val) {
        SelvoZa.FutureBiz.PlaceOrder* slot; SelvoZa.FutureBiz.PlaceOrder* innerSlot;
        uint last = ((uint)(*(int*)((nint)self + 4)));
        int inside;
        // _Val lies in [start, last) when it is below the end-of-used word and not below the start
        // word. The comparisons are made as unsigned 32-bit addresses.
        if (!(((nuint)(nint)_Val >= last)) && !(((uint)(*(int*)self)) > (nuint)(nint)_Val)) {
            inside = 1;
        } else {
            inside = 0;
        }
        SelvoZa.FutureBiz.PlaceOrder* savedSlot;
        if ((((byte)inside) != 0)) {
            // A byte offset of 384 divided by the 192-byte element size gives index 2.
            nint index = ((nint)((byte*)_Val - *(int*)self)) / 192;
            // The array is full when the end-of-used word equals the end-of-storage word. In that
            // case bjp is asked for room for one more element before the slot is taken.
            if (((int)last) == *(int*)((nint)self + 8)) {
                bjp(self, 1u);
            }
            SelvoZa.FutureBiz.PlaceOrder* savedInnerSlot; SelvoZa.FutureBiz.PlaceOrder* source = ((SelvoZa.FutureBiz.PlaceOrder*)((byte*)(index * 192) + *(int*)self));
            // The slot is read after bjp, so it reflects any header change bjp made.
            innerSlot = *(SelvoZa.FutureBiz.PlaceOrder**)((nint)self + 4);
            savedInnerSlot = innerSlot;
            bool innerDone = false;
            try {
                if ((innerSlot != null)) {
                    bcc(innerSlot, source);
                }
                innerDone = true;
            } finally {
                if ((innerDone == false)) {
                    delete((void*)savedInnerSlot, (void*)innerSlot);
                }
            }
            *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 192;
        } else {
            // This path is taken when _Val is outside the array, so its address is used directly
            // as the copy source.
            if (((int)last) == *(int*)((nint)self + 8)) {
                bjp(self, 1u);
            }
            slot = *(SelvoZa.FutureBiz.PlaceOrder**)((nint)self + 4);
            savedSlot = slot;
            bool done = false;
            try {
                if ((slot != null)) {
                    bcc(slot, _Val);
                }
                done = true;
            } finally {
                if ((done == false)) {
                    delete((void*)savedSlot, (void*)slot);
                }
            }
            *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 192;
        }
    }
    /// <summary>
    /// Moves the three header words from _Right into self and zeroes _Right, so only self refers to
    /// the storage afterwards. efs runs first on both headers. The tag argument is not read.
    /// </summary>
    internal static unsafe void dar(std.rc* self, std.rc* _Right, std.gx tag) {
        efs(((std._Container_base0*)self), ((std._Container_base0*)_Right));
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }
    /// <summary>
    /// Returns true only when _Ptr is in [start, end-of-used) of this 20-byte-element array, using
    /// the same unsigned test as evg.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool das(std.rc* self, SelvoZa.Strategy.ConditionData* _Ptr) {
        int inside;
        if (!(((nuint)(nint)_Ptr >= ((uint)(*(int*)((nint)self + 4))))) && !(((uint)(*(int*)self)) > (nuint)(nint)_Ptr)) {
            inside = 1;
        } else {
            inside = 0;
        }
        return ((byte)inside) != 0;
    }
    /// <summary>
    /// Releases a ConditionData array. A zero start word means there is no storage, and nothing is
    /// done. Otherwise efg runs, dbf visits every element, the block is deleted, and all three
    /// words are zeroed so a second call is harmless.
    /// </summary>
    internal static unsafe void dau(std.rc* self) {
        if (*(int*)self != 0) {
            efg(((std._Container_base0*)self));
            dbf(self, *(SelvoZa.Strategy.ConditionData**)self, *(SelvoZa.Strategy.ConditionData**)((nint)self + 4));
            delete(*(void**)self);
            *(int*)self = 0;
            *(int*)((nint)self + 4) = 0;
            *(int*)((nint)self + 8) = 0;
        }
    }
    /// <summary>
    /// Takes a range but does nothing.
    /// </summary>
    internal static unsafe void dav(std.rc* self, SelvoZa.Strategy.ConditionData* first, SelvoZa.Strategy.ConditionData* last) {
        return;
    }
    internal static unsafe std.re* daw(std.re* self) {
        return self;
    }
    /// <summary>
    /// Sets all three header words to zero, giving an empty array with no storage. The allocator
    /// argument is not read.
    /// </summary>
    internal static unsafe std.rf* dax(std.rf* self, std.re* allocator) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Ignores self and returns the allocator pointer it was given.
    /// </summary>
    internal static unsafe std.rg* day(std.rf* self, std.rg* allocator) {
        return allocator;
    }
    /// <summary>
    /// Zeroes the pointer word and the counter word of a two-word pair.
    /// </summary>
    internal static unsafe std.rj* daz(std.rj* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    /// <summary>
    /// Passes the counter word at offset 4 to bjf only when it is non-zero. The words themselves
    /// are not cleared.
    /// </summary>
    internal static unsafe void dba(std.rj* self) {
        uint counter = ((uint)(*(int*)((nint)self + 4)));
        if (counter != 0) {
            bjf(counter);
        }
    }
    /// <summary>
    /// Same move as dar, for the 192-byte PlaceOrder array header: copy three words, then zero the
    /// source.
    /// </summary>
    internal static unsafe void dbb(std.gw* self, std.gw* _Right, std.gx tag) {
        efs(((std._Container_base0*)self), ((std._Container_base0*)_Right));
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }
    /// <summary>
    /// Unused room, in elements: (end-of-storage − end-of-used) / 20.
    /// </summary>
    internal static unsafe uint dbc(std.rc* self) {
        return ((uint)((*(int*)((nint)self + 8) - *(int*)((nint)self + 4)) / 20));
    }
    /// <summary>
    /// Element count: (end-of-used − start) / 20. For example, 60 bytes in use gives 3.
    /// </summary>
    internal static unsafe uint dbd(std.rc* self) {
        return ((uint)((*(int*)((nint)self + 4) - *(int*)self) / 20));
    }
    /// <summary>
    /// Largest element count for 20-byte records. 214748364 × 20 = 4294967280 still fits in 32
    /// bits.
    /// </summary>
    internal static unsafe uint dbe(std.rc* self) {
        return 214748364;
    }
    /// <summary>
    /// Calls bsd on the sub-object at byte 4 of each 20-byte element in [_First, _Last). An empty
    /// range calls nothing.
    /// </summary>
    internal static unsafe void dbf(std.rc* self, SelvoZa.Strategy.ConditionData* _First, SelvoZa.Strategy.ConditionData* _Last) {
        SelvoZa.Strategy.ConditionData* current = _First;
        if (((byte*)_First != (byte*)_Last)) {
            do {
                bsd(((std.hz*)((byte*)current + 4)));
                current = (SelvoZa.Strategy.ConditionData*)((byte*)current + 20);
            } while (((byte*)current != (byte*)_Last));
        }
    }
    /// <summary>
    /// Picks a new capacity: the current capacity plus half of it, but never less than _Count. If
    /// adding the half would pass 214748364, grown is 0, so _Count wins. Example: capacity 10 gives
    /// half 5 and grown 15. A _Count of 20 returns 20, and a _Count of 12 returns 15.
    /// </summary>
    internal static unsafe uint dbg(std.rc* self, uint _Count) {
        uint result; uint grown; uint capacity = ((uint)((*(int*)((nint)self + 8) - *(int*)self) / 20)); uint half = capacity >> 1;
        if (((214748364 - half) < capacity)) {
            grown = 0;
        } else {
            grown = half + capacity;
        }
        result = grown;
        uint chosen;
        if ((grown < _Count)) {
            chosen = _Count;
        } else {
            chosen = result;
        }
        result = chosen;
        return result;
    }
    internal static unsafe std.rg* dbj(std.rg* self) {
        return self;
    }
    /// <summary>
    /// Deletes the block. The count is not used.
    /// </summary>
    internal static unsafe void dbk(std.rg* self, SelvoZa.Strategy.ConditionData* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }
    internal static unsafe std.rk* dbl(std.rk* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Total capacity in 20-byte elements, measured from the start word to the end-of-storage word.
    /// </summary>
    internal static unsafe uint dbm(std.rc* self) {
        return ((uint)((*(int*)((nint)self + 8) - *(int*)self) / 20));
    }
    internal static unsafe void dbn(std.re* self, SelvoZa.Strategy.ConditionData* _Ptr, uint count) {
        delete((void*)_Ptr);
    }
    internal static unsafe SelvoZa.Strategy.ConditionData* dbo(std.rg* self, uint _Count) {
        void* memory = null;
        if (_Count != 0) {
            if (214748364 < _Count) {
                efj();
                return null;
            }
            memory = @new(_Count * 20u);
            if (memory == null) {
                efj();
                return null;
            }
        }
        return ((SelvoZa.Strategy.ConditionData*)memory);
    }
    internal static unsafe uint dbp(std.rg* self) {
        return 214748364;
    }
    /// <summary>
    /// Same counted allocation as dbo, reached with a different allocator argument that is not
    /// read.
    /// </summary>
    internal static unsafe SelvoZa.Strategy.ConditionData* dbq(std.re* self, uint _Count) {
        void* memory = null;
        if (_Count != 0) {
            if (214748364 < _Count) {
                efj();
                return null;
            }
            memory = @new(_Count * 20u);
            if (memory == null) {
                efj();
                return null;
            }
        }
        return ((SelvoZa.Strategy.ConditionData*)memory);
    }
    internal static unsafe uint dbr(std.re* _Al) {
        return 214748364;
    }
    internal static unsafe uint dbs(std.re* self) {
        return 214748364;
    }
    /// <summary>
    /// Zeroes both words of the pair, then hands self and _Px to dcq. The words must be zero before
    /// dcq runs.
    /// </summary>
    internal static unsafe std.rd* dbw(std.rd* self, CppBllWrapper.CModelTradingCallbackWrapper* _Px) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        dcq(self, _Px);
        return self;
    }
    internal static unsafe std.rc* dbx(std.rc* _Arg) {
        return _Arg;
    }
    internal static unsafe SelvoZa.Strategy.ConditionData* dby(SelvoZa.Strategy.ConditionData* _Val) {
        return _Val;
    }
    internal static unsafe std.gw* dcc(std.gw* _Arg) {
        return _Arg;
    }
    internal static unsafe SelvoZa.FutureBiz.PlaceOrder* dcd(SelvoZa.FutureBiz.PlaceOrder* _Val) {
        return _Val;
    }
    /// <summary>
    /// Copy-builds a PlaceOrder at _Ptr from source with bcc. A null _Ptr skips the copy. If bcc
    /// throws, _Ptr goes to the two-argument delete in the finally block.
    /// </summary>
    internal static unsafe void dce(std.hu* allocator, SelvoZa.FutureBiz.PlaceOrder* _Ptr, SelvoZa.FutureBiz.PlaceOrder* source) {
        SelvoZa.FutureBiz.PlaceOrder* saved = _Ptr; bool done = false;
        try {
            if ((_Ptr != null)) {
                bcc(_Ptr, source);
            }
            done = true;
        } finally {
            if ((done == false)) {
                delete((void*)saved, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Same guarded copy-build as dce.
    /// </summary>
    internal static unsafe void dcf(std.hu* allocator, SelvoZa.FutureBiz.PlaceOrder* _Ptr, SelvoZa.FutureBiz.PlaceOrder* source) {
        SelvoZa.FutureBiz.PlaceOrder* saved = _Ptr; bool done = false;
        try {
            if ((_Ptr != null)) {
                bcc(_Ptr, source);
            }
            done = true;
        } finally {
            if ((done == false)) {
                delete((void*)saved, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Same element walk as dbf: bsd on byte 4 of each 20-byte record. The allocator is not read.
    /// </summary>
    internal static unsafe void dcg(SelvoZa.Strategy.ConditionData* _First, SelvoZa.Strategy.ConditionData* _Last, std.rg* _Al) {
        SelvoZa.Strategy.ConditionData* current = _First;
        if (((byte*)_First != (byte*)_Last)) {
            do {
                bsd(((std.hz*)((byte*)current + 4)));
                current = (SelvoZa.Strategy.ConditionData*)((byte*)current + 20);
            } while (((byte*)current != (byte*)_Last));
        }
    }
    /// <summary>
    /// Tagged overload with the same walk. The tag only selects this overload.
    /// </summary>
    internal static unsafe void dcg(SelvoZa.Strategy.ConditionData* _First, SelvoZa.Strategy.ConditionData* _Last, std.rg* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        SelvoZa.Strategy.ConditionData* current = _First;
        if (((byte*)_First != (byte*)_Last)) {
            do {
                bsd(((std.hz*)((byte*)current + 4)));
                current = (SelvoZa.Strategy.ConditionData*)((byte*)current + 20);
            } while (((byte*)current != (byte*)_Last));
        }
    }
    /// <summary>
    /// Same counted 20-byte allocation as dbo. The hint is ignored.
    /// </summary>
    internal static unsafe SelvoZa.Strategy.ConditionData* dci(uint _Count, SelvoZa.Strategy.ConditionData* hint) {
        void* memory = null;
        if (_Count != 0) {
            if (214748364 < _Count) {
                efj();
                return null;
            }
            memory = @new(_Count * 20u);
            if (memory == null) {
                efj();
                return null;
            }
        }
        return ((SelvoZa.Strategy.ConditionData*)memory);
    }
    /// <summary>
    /// Replaces the pair's contents. The old counter word goes to bjf first, if non-zero, so it is
    /// handled before being overwritten. The new counter is then stored at offset 4 and the pointer
    /// at offset 0.
    /// </summary>
    internal static unsafe void dcn(std.rj* self, SelvoZa.Strategy.IModelTradingCallback* _Other_ptr, std._Ref_count_base* _Other_rep) {
        uint counter = ((uint)(*(int*)((nint)self + 4)));
        if (counter != 0) {
            bjf(counter);
        }
        *(std._Ref_count_base**)((nint)self + 4) = _Other_rep;
        *(SelvoZa.Strategy.IModelTradingCallback**)self = _Other_ptr;
    }
    internal static unsafe SelvoZa.Strategy.ConditionData* dcr(SelvoZa.Strategy.ConditionData* _Arg) {
        return _Arg;
    }
    internal static unsafe SelvoZa.Strategy.ConditionData* dct(SelvoZa.Strategy.ConditionData* _Arg) {
        return _Arg;
    }
    internal static unsafe SelvoZa.FutureBiz.PlaceOrder* dcv(SelvoZa.FutureBiz.PlaceOrder* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Guarded copy-build of a PlaceOrder, as in dce.
    /// </summary>
    internal static unsafe void dcw(std.hx* _Al, SelvoZa.FutureBiz.PlaceOrder* _Ptr, SelvoZa.FutureBiz.PlaceOrder* source) {
        SelvoZa.FutureBiz.PlaceOrder* saved = _Ptr; bool done = false;
        try {
            if ((_Ptr != null)) {
                bcc(_Ptr, source);
            }
            done = true;
        } finally {
            if ((done == false)) {
                delete((void*)saved, (void*)_Ptr);
            }
        }
    }
    internal static unsafe SelvoZa.FutureBiz.PlaceOrder* dcx(SelvoZa.FutureBiz.PlaceOrder* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Guarded copy-build of a PlaceOrder, as in dce.
    /// </summary>
    internal static unsafe void dcy(std.hx* _Al, SelvoZa.FutureBiz.PlaceOrder* _Ptr, SelvoZa.FutureBiz.PlaceOrder* source) {
        SelvoZa.FutureBiz.PlaceOrder* saved = _Ptr; bool done = false;
        try {
            if ((_Ptr != null)) {
                bcc(_Ptr, source);
            }
            done = true;
        } finally {
            if ((done == false)) {
                delete((void*)saved, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Returns a default tag value. Both pointers are ignored.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag dcz(SelvoZa.Strategy.ConditionData* first, SelvoZa.Strategy.ConditionData* last) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }
    /// <summary>
    /// Forwards the range, destination and allocator to ddt with an extra 0 and a default tag.
    /// </summary>
    internal static unsafe SelvoZa.Strategy.ConditionData* dda(SelvoZa.Strategy.ConditionData* _First, SelvoZa.Strategy.ConditionData* _Last, SelvoZa.Strategy.ConditionData* _Dest, std.rg* _Al) {
        std._Nonscalar_ptr_iterator_tag tag, category = default(std._Nonscalar_ptr_iterator_tag);
        tag = category;
        return ddt(_First, _Last, _Dest, _Al, 0, tag);
    }
    /// <summary>
    /// Runs czw on the member at byte 4. If bit 0 of flags is set, the object is also deleted. The
    /// same address is returned in both cases.
    /// </summary>
    internal static unsafe void* ddb(CppBllWrapper.CModelTradingCallbackWrapper* self, uint flags) {
        czw(((msclr.qz*)((byte*)self + 4)));
        if (((flags & 1) != 0)) {
            delete((void*)self);
        }
        return ((void*)self);
    }
    /// <summary>
    /// Runs only the czw step of ddb, without freeing the object.
    /// </summary>
    internal static unsafe void ddc(CppBllWrapper.CModelTradingCallbackWrapper* self) {
        czw(((msclr.qz*)((byte*)self + 4)));
    }
    /// <summary>
    /// Guarded copy-build of a PlaceOrder from _Val, as in dce.
    /// </summary>
    internal static unsafe void dde(std.hx* self, SelvoZa.FutureBiz.PlaceOrder* _Ptr, SelvoZa.FutureBiz.PlaceOrder* _Val) {
        SelvoZa.FutureBiz.PlaceOrder* saved = _Ptr; bool done = false;
        try {
            if ((_Ptr != null)) {
                bcc(_Ptr, _Val);
            }
            done = true;
        } finally {
            if ((done == false)) {
                delete((void*)saved, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Reads a wrapper pointer stored at byte 12 of self. When it is non-null, czw runs on its
    /// member at byte 4 before the wrapper is deleted.
    /// </summary>
    internal static unsafe void ddg(std.rm* self) {
        CppBllWrapper.CModelTradingCallbackWrapper* wrapper = *(CppBllWrapper.CModelTradingCallbackWrapper**)((nint)self + 12);
        if (wrapper != null) {
            czw(((msclr.qz*)((byte*)wrapper + 4)));
            delete((void*)wrapper);
        }
    }
    /// <summary>
    /// Same replace order as dcn: the old counter goes to bjf if non-zero, then the new counter and
    /// pointer are stored.
    /// </summary>
    internal static unsafe void ddk(std.rd* self, CppBllWrapper.CModelTradingCallbackWrapper* _Px, std._Ref_count_base* _Rx) {
        uint counter = ((uint)(*(int*)((nint)self + 4)));
        if (counter != 0) {
            bjf(counter);
        }
        *(std._Ref_count_base**)((nint)self + 4) = _Rx;
        *(CppBllWrapper.CModelTradingCallbackWrapper**)self = _Px;
    }
    /// <summary>
    /// Guarded copy-build of a PlaceOrder, as in dce.
    /// </summary>
    internal static unsafe void ddm(std.hx* self, SelvoZa.FutureBiz.PlaceOrder* _Ptr, SelvoZa.FutureBiz.PlaceOrder* source) {
        SelvoZa.FutureBiz.PlaceOrder* saved = _Ptr; bool done = false;
        try {
            if ((_Ptr != null)) {
                bcc(_Ptr, source);
            }
            done = true;
        } finally {
            if ((done == false)) {
                delete((void*)saved, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Calls bsd on byte 4 of the single record at _Ptr. The memory is not freed.
    /// </summary>
    internal static unsafe void ddn(std.rg* self, SelvoZa.Strategy.ConditionData* _Ptr) {
        bsd(((std.hz*)((byte*)_Ptr + 4)));
    }
    internal static unsafe SelvoZa.Strategy.ConditionData* ddo(SelvoZa.Strategy.ConditionData* _Src) {
        return _Src;
    }
    /// <summary>
    /// Same forwarding to ddt as dda.
    /// </summary>
    internal static unsafe SelvoZa.Strategy.ConditionData* ddp(SelvoZa.Strategy.ConditionData* _First, SelvoZa.Strategy.ConditionData* _Last, SelvoZa.Strategy.ConditionData* _Dest, std.rg* _Al) {
        std._Nonscalar_ptr_iterator_tag tag, category = default(std._Nonscalar_ptr_iterator_tag);
        tag = category;
        return ddt(_First, _Last, _Dest, _Al, 0, tag);
    }
    /// <summary>
    /// Stores _Src through _Dest and returns _Dest.
    /// </summary>
    internal static unsafe SelvoZa.Strategy.ConditionData** ddq(SelvoZa.Strategy.ConditionData** _Dest, SelvoZa.Strategy.ConditionData* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe void ddr(std.re* _Al, SelvoZa.Strategy.ConditionData* _Ptr) {
        bsd(((std.hz*)((byte*)_Ptr + 4)));
    }
    /// <summary>
    /// Always returns null. The argument is ignored.
    /// </summary>
    internal static unsafe SelvoZa.Strategy.ConditionData* dds(SelvoZa.Strategy.ConditionData* value) {
        return null;
    }
    internal static unsafe void ddu(std.re* self, SelvoZa.Strategy.ConditionData* _Ptr) {
        bsd(((std.hz*)((byte*)_Ptr + 4)));
    }
    /// <summary>
    /// Calls bsd on byte 4 of this record, then deletes the record only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* ddw(SelvoZa.Strategy.ConditionData* self, uint flags) {
        bsd(((std.hz*)((byte*)self + 4)));
        if (((flags & 1) != 0)) {
            delete((void*)self);
        }
        return ((void*)self);
    }
    internal static unsafe SelvoZa.Strategy.ConditionData* ddx(SelvoZa.Strategy.ConditionData* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Empty TradeAccountID array header: all three words are zero.
    /// </summary>
    internal static unsafe std.ro* dea(std.ro* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Move-construct: self is zeroed first so efs sees a defined header. Then _Right's three words
    /// are taken over and _Right is zeroed.
    /// </summary>
    internal static unsafe std.ro* dea(std.ro* self, std.ro* _Right) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        efs(((std._Container_base0*)self), ((std._Container_base0*)_Right));
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
        return self;
    }
    /// <summary>
    /// Releases the array through deg.
    /// </summary>
    internal static unsafe void dec(std.ro* self) {
        deg(self);
    }
    /// <summary>
    /// Move-assign for the 48-byte array, in the same order as dar.
    /// </summary>
    internal static unsafe void ded(std.ro* self, std.ro* _Right, std.gx tag) {
        efs(((std._Container_base0*)self), ((std._Container_base0*)_Right));
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }
    /// <summary>
    /// Range test for 48-byte TradeAccountID elements. The rule is the same as das.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dee(std.ro* self, SelvoZa.TradeAccountID* _Ptr) {
        int inside;
        if (!(((nuint)(nint)_Ptr >= ((uint)(*(int*)((nint)self + 4))))) && !(((uint)(*(int*)self)) > (nuint)(nint)_Ptr)) {
            inside = 1;
        } else {
            inside = 0;
        }
        return ((byte)inside) != 0;
    }
    /// <summary>
    /// Releases a TradeAccountID array. It does nothing when the start word is zero. Otherwise
    /// dgd(…, 0) runs on each 48-byte element, the block is deleted, and the header is zeroed.
    /// </summary>
    internal static unsafe void deg(std.ro* self) {
        if (*(int*)self != 0) {
            efg(((std._Container_base0*)self));
            SelvoZa.TradeAccountID* current; SelvoZa.TradeAccountID* end = *(SelvoZa.TradeAccountID**)((nint)self + 4);
            current = *(SelvoZa.TradeAccountID**)self;
            if (((byte*)current != (byte*)end)) {
                do {
                    dgd(current, 0);
                    current = (SelvoZa.TradeAccountID*)((byte*)current + 48);
                } while (((byte*)current != (byte*)end));
            }
            delete(*(void**)self);
            *(int*)self = 0;
            *(int*)((nint)self + 4) = 0;
            *(int*)((nint)self + 8) = 0;
        }
    }
    /// <summary>
    /// Takes a range but does nothing.
    /// </summary>
    internal static unsafe void deh(std.ro* self, SelvoZa.TradeAccountID* first, SelvoZa.TradeAccountID* last) {
        return;
    }
    internal static unsafe std.rp* dei(std.rp* self) {
        return self;
    }
    /// <summary>
    /// Zeroes the three header words. The allocator is not read.
    /// </summary>
    internal static unsafe std.rq* dej(std.rq* self, std.rp* allocator) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe std.rr* dek(std.rq* self, std.rr* allocator) {
        return allocator;
    }
    /// <summary>
    /// Unused room in 48-byte elements.
    /// </summary>
    internal static unsafe uint del(std.ro* self) {
        return ((uint)((*(int*)((nint)self + 8) - *(int*)((nint)self + 4)) / 48));
    }
    /// <summary>
    /// Element count: (end-of-used − start) / 48. For example, 144 bytes in use gives 3.
    /// </summary>
    internal static unsafe uint dem(std.ro* self) {
        return ((uint)((*(int*)((nint)self + 4) - *(int*)self) / 48));
    }
    /// <summary>
    /// Largest count for 48-byte records. 89478485 × 48 = 4294967280 fits in 32 bits.
    /// </summary>
    internal static unsafe uint den(std.ro* self) {
        return 89478485;
    }
    /// <summary>
    /// Calls dgd(…, 0) on each 48-byte record in [_First, _Last).
    /// </summary>
    internal static unsafe void deo(std.ro* self, SelvoZa.TradeAccountID* _First, SelvoZa.TradeAccountID* _Last) {
        SelvoZa.TradeAccountID* current = _First;
        if (((byte*)_First != (byte*)_Last)) {
            do {
                dgd(current, 0);
                current = (SelvoZa.TradeAccountID*)((byte*)current + 48);
            } while (((byte*)current != (byte*)_Last));
        }
    }
    /// <summary>
    /// Same 1.5× growth rule as dbg, with the 48-byte limit. Example: capacity 4 gives half 2 and
    /// grown 6, so a _Count of 5 returns 6 and a _Count of 9 returns 9.
    /// </summary>
    internal static unsafe uint dep(std.ro* self, uint _Count) {
        uint result; uint grown; uint capacity = ((uint)((*(int*)((nint)self + 8) - *(int*)self) / 48)); uint half = capacity >> 1;
        if (((89478485 - half) < capacity)) {
            grown = 0;
        } else {
            grown = half + capacity;
        }
        result = grown;
        uint chosen;
        if ((grown < _Count)) {
            chosen = _Count;
        } else {
            chosen = result;
        }
        result = chosen;
        return result;
    }
    internal static unsafe std.rr* des(std.rr* self) {
        return self;
    }
    /// <summary>
    /// Deletes the block. The count is not used.
    /// </summary>
    internal static unsafe void det(std.rr* self, SelvoZa.TradeAccountID* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }
    internal static unsafe std.ru* deu(std.ru* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Total capacity in 48-byte elements.
    /// </summary>
    internal static unsafe uint dev(std.ro* self) {
        return ((uint)((*(int*)((nint)self + 8) - *(int*)self) / 48));
    }
    internal static unsafe void dew(std.rp* self, SelvoZa.TradeAccountID* _Ptr, uint count) {
        delete((void*)_Ptr);
    }
    internal static unsafe SelvoZa.TradeAccountID* dex(std.rr* self, uint _Count) {
        void* memory = null;
        if (_Count != 0) {
            if (89478485 < _Count) {
                efj();
                return null;
            }
            memory = @new(_Count * 48u);
            if (memory == null) {
                efj();
                return null;
            }
        }
        return ((SelvoZa.TradeAccountID*)memory);
    }
    internal static unsafe uint dey(std.rr* self) {
        return 89478485;
    }
    /// <summary>
    /// Same counted 48-byte allocation as dex.
    /// </summary>
    internal static unsafe SelvoZa.TradeAccountID* dez(std.rp* self, uint _Count) {
        void* memory = null;
        if (_Count != 0) {
            if (89478485 < _Count) {
                efj();
                return null;
            }
            memory = @new(_Count * 48u);
            if (memory == null) {
                efj();
                return null;
            }
        }
        return ((SelvoZa.TradeAccountID*)memory);
    }
    internal static unsafe uint dfa(std.rp* _Al) {
        return 89478485;
    }
    internal static unsafe uint dfb(std.rp* self) {
        return 89478485;
    }
    internal static unsafe std.ro* dff(std.ro* _Arg) {
        return _Arg;
    }
    internal static unsafe SelvoZa.TradeAccountID* dfg(SelvoZa.TradeAccountID* _Val) {
        return _Val;
    }
    internal static unsafe SelvoZa.TradeAccountID* dfh(SelvoZa.TradeAccountID* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Copy-builds a TradeAccountID at _Ptr with bbw. A null _Ptr skips the copy, and if bbw
    /// throws, _Ptr goes to the two-argument delete.
    /// </summary>
    internal static unsafe void dfi(std.rr* self, SelvoZa.TradeAccountID* _Ptr, SelvoZa.TradeAccountID* source) {
        SelvoZa.TradeAccountID* saved = _Ptr; bool done = false;
        try {
            if ((_Ptr != null)) {
                bbw(_Ptr, source);
            }
            done = true;
        } finally {
            if ((done == false)) {
                delete((void*)saved, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Same per-element dgd walk as deo. The allocator is not read.
    /// </summary>
    internal static unsafe void dfj(SelvoZa.TradeAccountID* _First, SelvoZa.TradeAccountID* _Last, std.rr* _Al) {
        SelvoZa.TradeAccountID* current = _First;
        if (((byte*)_First != (byte*)_Last)) {
            do {
                dgd(current, 0);
                current = (SelvoZa.TradeAccountID*)((byte*)current + 48);
            } while (((byte*)current != (byte*)_Last));
        }
    }
    /// <summary>
    /// Tagged overload with the same walk.
    /// </summary>
    internal static unsafe void dfj(SelvoZa.TradeAccountID* _First, SelvoZa.TradeAccountID* _Last, std.rr* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        SelvoZa.TradeAccountID* current = _First;
        if (((byte*)_First != (byte*)_Last)) {
            do {
                dgd(current, 0);
                current = (SelvoZa.TradeAccountID*)((byte*)current + 48);
            } while (((byte*)current != (byte*)_Last));
        }
    }
    /// <summary>
    /// Same counted 48-byte allocation as dex. The hint is ignored.
    /// </summary>
    internal static unsafe SelvoZa.TradeAccountID* dfl(uint _Count, SelvoZa.TradeAccountID* hint) {
        void* memory = null;
        if (_Count != 0) {
            if (89478485 < _Count) {
                efj();
                return null;
            }
            memory = @new(_Count * 48u);
            if (memory == null) {
                efj();
                return null;
            }
        }
        return ((SelvoZa.TradeAccountID*)memory);
    }
    /// <summary>
    /// Guarded bbw copy-build, as in dfi.
    /// </summary>
    internal static unsafe void dfr(std.rp* _Al, SelvoZa.TradeAccountID* _Ptr, SelvoZa.TradeAccountID* source) {
        SelvoZa.TradeAccountID* saved = _Ptr; bool done = false;
        try {
            if ((_Ptr != null)) {
                bbw(_Ptr, source);
            }
            done = true;
        } finally {
            if ((done == false)) {
                delete((void*)saved, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Returns a default tag. Both pointers are ignored.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag dfs(SelvoZa.TradeAccountID* first, SelvoZa.TradeAccountID* last) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }
    /// <summary>
    /// Forwards the range to dgb with an extra 0 and a default tag.
    /// </summary>
    internal static unsafe SelvoZa.TradeAccountID* dft(SelvoZa.TradeAccountID* _First, SelvoZa.TradeAccountID* _Last, SelvoZa.TradeAccountID* _Dest, std.rr* _Al) {
        std._Nonscalar_ptr_iterator_tag tag, category = default(std._Nonscalar_ptr_iterator_tag);
        tag = category;
        return dgb(_First, _Last, _Dest, _Al, 0, tag);
    }
    /// <summary>
    /// Guarded bbw copy-build, as in dfi.
    /// </summary>
    internal static unsafe void dfu(std.rp* self, SelvoZa.TradeAccountID* _Ptr, SelvoZa.TradeAccountID* source) {
        SelvoZa.TradeAccountID* saved = _Ptr; bool done = false;
        try {
            if ((_Ptr != null)) {
                bbw(_Ptr, source);
            }
            done = true;
        } finally {
            if ((done == false)) {
                delete((void*)saved, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Runs dgd(…, 0) on the single record at _Ptr.
    /// </summary>
    internal static unsafe void dfv(std.rr* self, SelvoZa.TradeAccountID* _Ptr) {
        dgd(_Ptr, 0);
    }
    internal static unsafe SelvoZa.TradeAccountID* dfw(SelvoZa.TradeAccountID* _Src) {
        return _Src;
    }
    /// <summary>
    /// Same forwarding to dgb as dft.
    /// </summary>
    internal static unsafe SelvoZa.TradeAccountID* dfx(SelvoZa.TradeAccountID* _First, SelvoZa.TradeAccountID* _Last, SelvoZa.TradeAccountID* _Dest, std.rr* _Al) {
        std._Nonscalar_ptr_iterator_tag tag, category = default(std._Nonscalar_ptr_iterator_tag);
        tag = category;
        return dgb(_First, _Last, _Dest, _Al, 0, tag);
    }
    internal static unsafe SelvoZa.TradeAccountID** dfy(SelvoZa.TradeAccountID** _Dest, SelvoZa.TradeAccountID* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe void dfz(std.rp* _Al, SelvoZa.TradeAccountID* _Ptr) {
        dgd(_Ptr, 0);
    }
    /// <summary>
    /// Always returns null. The argument is ignored.
    /// </summary>
    internal static unsafe SelvoZa.TradeAccountID* dga(SelvoZa.TradeAccountID* value) {
        return null;
    }
    internal static unsafe void dgc(std.rp* self, SelvoZa.TradeAccountID* _Ptr) {
        dgd(_Ptr, 0);
    }
    /// <summary>
    /// Stores code in the first word. The string at byte 4 gets its words at +16 and +20 zeroed,
    /// then atz, then ats copying from msg starting at 0, with the largest uint as the count.
    /// </summary>
    internal static unsafe RetData* bft(RetData* self, int code, std.bl* msg) {
        *(int*)self = code;
        std.bl* message = (std.bl*)((nint)self + 4);
        *(int*)((nint)message + 16) = 0;
        *(int*)((nint)message + 20) = 0;
        atz(message, false, 0);
        ats(message, msg, 0, 4294967295);
        return self;
    }
    /// <summary>
    /// Same string setup as bft, but with the string placed at the start of self and filled from
    /// pid.
    /// </summary>
    internal static unsafe SelvoZa.InterLoginId* bca(SelvoZa.InterLoginId* self, std.bl* pid) {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        atz(((std.bl*)self), false, 0);
        ats(((std.bl*)self), pid, 0, 4294967295);
        return self;
    }
    /// <summary>
    /// Copies six string members spaced 24 bytes apart (offsets 0–120) with euy. It then copies the
    /// members at 144 and 156 with dgm.
    /// </summary>
    internal static unsafe SelvoZa.TradeChannel* dgi(SelvoZa.TradeChannel* self, SelvoZa.TradeChannel* other) {
        euy(((std.bl*)self), ((std.bl*)other));
        euy(((std.bl*)((nint)self + 24)), ((std.bl*)((nint)other + 24)));
        euy(((std.bl*)((nint)self + 48)), ((std.bl*)((nint)other + 48)));
        euy(((std.bl*)((nint)self + 72)), ((std.bl*)((nint)other + 72)));
        euy(((std.bl*)((nint)self + 96)), ((std.bl*)((nint)other + 96)));
        euy(((std.bl*)((nint)self + 120)), ((std.bl*)((nint)other + 120)));
        dgm(((std.ca*)((nint)self + 144)), ((std.ca*)((nint)other + 144)));
        dgm(((std.ca*)((nint)self + 156)), ((std.ca*)((nint)other + 156)));
        return self;
    }
    [SpecialName]
    internal static unsafe std.rw* dgn(std.rw* self, std.rw* _Other) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        dhc(((std.rx*)self), ((std.rx*)_Other));
        return self;
    }
    /// <summary>
    /// Passes the counter word at offset 4 to bjf when it is non-zero.
    /// </summary>
    internal static unsafe void dgo(std.rw* self) {
        uint counter = ((uint)(*(int*)((nint)self + 4)));
        if (counter != 0) {
            bjf(counter);
        }
    }
    /// <summary>
    /// Returns the pointer word at offset 0. The counter word is not touched.
    /// </summary>
    internal static unsafe SelvoZa.IAuthentication* dgp(std.rw* self) {
        return *(SelvoZa.IAuthentication**)self;
    }
    /// <summary>
    /// True when the words at offsets 0 and 4 are equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dgq(std.ca* self) {
        return ((byte)(*(int*)self == *(int*)((nint)self + 4) ? 1 : 0)) != 0;
    }
    /// <summary>
    /// Does nothing.
    /// </summary>
    internal static unsafe void dgr(std.dw* self, std.dx* other) {
        return;
    }
    internal static unsafe std.rx* dgs(std.rx* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    /// <summary>
    /// Returns the pointer word at offset 0.
    /// </summary>
    internal static unsafe SelvoZa.IAuthentication* dgt(std.rx* self) {
        return *(SelvoZa.IAuthentication**)self;
    }
    /// <summary>
    /// Passes the counter word to bjf when it is non-zero, as in dgo.
    /// </summary>
    internal static unsafe void dgu(std.rx* self) {
        uint counter = ((uint)(*(int*)((nint)self + 4)));
        if (counter != 0) {
            bjf(counter);
        }
    }
}
