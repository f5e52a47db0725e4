/*
 * Native vector, iterator, allocator and shared-pointer helpers for market-data callback wrappers,
 * written as raw reads and writes on a 32-bit pointer layout. A vector is three words: first
 * element, one past the last element, and one past the reserved block; Size, Capacity,
 * UnusedCapacity, Contains and Tidy all read these offsets. Allocate, Construct, DestroyRange and
 * Deallocate handle a block's storage and elements, and Tidy is the teardown path: it destroys any
 * live elements, frees the block and zeroes all three words. Shared pointers are two words, with
 * the second word tested before release. SetHandleTarget retargets a GCHandle whose value is
 * stored in the native object's first word.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Swaps the time-sale callback held behind the handle. If the new callback is the same
    /// reference as the current one, nothing happens, so an object being kept is never disposed.
    /// Otherwise the old one is disposed when it implements IDisposable, and then the handle is
    /// pointed at the new one.
    /// </summary>
    internal static unsafe void ResetTimeSaleCallback(msclr.lx* self, CppBllWrapper.FutureBiz.ICallbackTimeSale newCallback)
    {
        if (!ReferenceEquals(cds((mj*)self), newCallback))
        {
            if (cds((mj*)self) != null)
            {
                // A callback that does not implement IDisposable is replaced without cleanup.
                IDisposable disposable = cds((mj*)self) as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // Runs after disposal, so the handle never points at a callback that is partly torn
            // down.
            SetHandleTarget((mj*)self, newCallback);
        }
    }

    /// <summary>
    /// Takes two iterators and does nothing with either; the same holds for the empty overloads
    /// that follow.
    /// </summary>
    internal static unsafe void NoOp(std.ly* self, std.ly* other)
    {
    }

    internal static unsafe void NoOp(std.lz* self, std.lz* other)
    {
    }

    internal static unsafe void NoOp(std.ma* self, std.ma* other)
    {
    }

    internal static unsafe void NoOp(std.mb* self, std.mb* other)
    {
    }

    internal static unsafe void NoOp(std.mc* self, std.mc* other)
    {
    }

    /// <summary>
    /// Reads the first word of the native object as the IntPtr of an allocated GCHandle and
    /// replaces only its target. The handle stays allocated, so native code holding it now reaches
    /// the new managed object. Returns self so calls can be chained. The other SetHandleTarget
    /// overloads work the same way.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe md* SetHandleTarget(md* self, CppBllWrapper.FutureBiz.IMarketDataServerStatusNotify target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = target;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe me* SetHandleTarget(me* self, CppBllWrapper.FutureBiz.ICallbackConractPropertys target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = target;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mf* SetHandleTarget(mf* self, CppBllWrapper.FutureBiz.ICallbackMarketData target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = target;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mg* SetHandleTarget(mg* self, object target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = target;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mh* SetHandleTarget(mh* self, CppBllWrapper.FutureBiz.ICallbackKLine target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = target;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mi* SetHandleTarget(mi* self, CppBllWrapper.FutureBiz.ICallbackDealList target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = target;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mj* SetHandleTarget(mj* self, CppBllWrapper.FutureBiz.ICallbackTimeSale target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = target;
        return self;
    }

    /// <summary>
    /// Sets first, last and end to zero, which is the empty state that Tidy and Size expect.
    /// </summary>
    internal static unsafe std.mw* ConstructVector(std.mw* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// All teardown goes through Tidy, which does nothing when the first word is zero.
    /// </summary>
    internal static unsafe void DestroyVector(std.mw* self)
    {
        Tidy(self);
    }

    /// <summary>
    /// Copies the first-element word into the iterator. On an empty vector it is zero, the same as
    /// End.
    /// </summary>
    internal static unsafe std.mx* Begin(std.mw* self, std.mx* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Copies the one-past-last word, so a loop from Begin stops here without touching reserved but
    /// unused slots.
    /// </summary>
    internal static unsafe std.mx* End(std.mw* self, std.mx* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    /// <summary>
    /// Returns the element address stored in the iterator's only word.
    /// </summary>
    internal static unsafe SelvoZa.KLine* Dereference(std.my* self)
    {
        return *(SelvoZa.KLine**)self;
    }

    /// <summary>
    /// Moves the stored address forward by 56 bytes, one element of this iterator's stride.
    /// </summary>
    internal static unsafe std.my* Increment(std.my* self)
    {
        *(int*)self = *(int*)self + 56;
        return self;
    }

    /// <summary>
    /// Compares only the stored addresses; two iterators over different vectors are equal if the
    /// numbers match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqual(std.my* self, std.my* right)
    {
        return *(int*)self != *(int*)right;
    }

    /// <summary>
    /// Zeroes both words first, so self starts empty before ckt copies from other.
    /// </summary>
    internal static unsafe std.mp* CopySharedPtr(std.mp* self, std.mp* other)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        ckt((std.ni*)self, (std.ni*)other);
        return self;
    }

    /// <summary>
    /// The second word is the control-block value. An empty pointer, with zero there, makes no call
    /// to bjf. The other ReleaseSharedPtr overloads follow the same rule.
    /// </summary>
    internal static unsafe void ReleaseSharedPtr(std.mp* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    internal static unsafe std.mq* CopySharedPtr(std.mq* self, std.mq* other)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cku((std.nj*)self, (std.nj*)other);
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.mq* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    internal static unsafe std.mr* CopySharedPtr(std.mr* self, std.mr* other)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        ckv((std.nk*)self, (std.nk*)other);
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.mr* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    internal static unsafe std.mu* CopySharedPtr(std.mu* self, std.mu* other)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        ckw((std.nl*)self, (std.nl*)other);
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.mu* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    internal static unsafe std.mt* CopySharedPtr(std.mt* self, std.mt* other)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        ckx((std.nm*)self, (std.nm*)other);
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.mt* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    internal static unsafe std.mz* ConstructVector(std.mz* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    internal static unsafe void DestroyVector(std.mz* self)
    {
        Tidy(self);
    }

    internal static unsafe std.ms* CopySharedPtr(std.ms* self, std.ms* other)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        clb((std.ns*)self, (std.ns*)other);
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.ms* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    /// <summary>
    /// Same empty three-word layout as the other vectors, here for 712-byte ContractProperty
    /// elements.
    /// </summary>
    internal static unsafe std.iw* ConstructVector(std.iw* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    internal static unsafe void DestroyVector(std.iw* self)
    {
        Tidy(self);
    }

    /// <summary>
    /// Iterator seeded from the first-element word.
    /// </summary>
    internal static unsafe std.na* Begin(std.iw* self, std.na* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe std.na* End(std.iw* self, std.na* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    internal static unsafe std.nb* ConstructVector(std.nb* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    internal static unsafe void DestroyVector(std.nb* self)
    {
        Tidy(self);
    }

    /// <summary>
    /// The resulting iterator steps in 240-byte QuoteServer strides.
    /// </summary>
    internal static unsafe std.nc* Begin(std.nb* self, std.nc* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe std.nc* End(std.nb* self, std.nc* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    /// <summary>
    /// Vector of 48-byte elements; its Tidy destroys each element before freeing the block.
    /// </summary>
    internal static unsafe std.nd* ConstructVector(std.nd* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    internal static unsafe void DestroyVector(std.nd* self)
    {
        Tidy(self);
    }

    internal static unsafe SelvoZa.QuoteServer* Dereference(std.nc* self)
    {
        return *(SelvoZa.QuoteServer**)self;
    }

    /// <summary>
    /// Advances by 240 bytes, one QuoteServer.
    /// </summary>
    internal static unsafe std.nc* Increment(std.nc* self)
    {
        *(int*)self = *(int*)self + 240;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqual(std.ne* self, std.ne* right)
    {
        return *(int*)self != *(int*)right;
    }

    /// <summary>
    /// A zero first word means nothing was allocated, so a vector that is empty or already tidied
    /// is left alone. Otherwise efg gets the container, the block is freed and all three words are
    /// zeroed, which makes a second call a no-op. No per-element destruction runs for this KLine
    /// vector.
    /// </summary>
    internal static unsafe void Tidy(std.mw* self)
    {
        if (*(int*)self != 0)
        {
            efg((std._Container_base0*)self);
            // Frees the whole block in one call, from its base address.
            delete(*(void**)self);
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }
    }

    /// <summary>
    /// The allocator has no state, so nothing is written and self is returned. The other
    /// ConstructAllocator overloads do the same.
    /// </summary>
    internal static unsafe std.nf* ConstructAllocator(std.nf* self)
    {
        return self;
    }

    /// <summary>
    /// Zeroes the three storage words; the allocator argument is not read.
    /// </summary>
    internal static unsafe std.ng* ConstructVectorStorage(std.ng* self, std.nf* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    internal static unsafe std.nh* ConstructAllocator(std.nh* self)
    {
        return self;
    }

    /// <summary>
    /// Address equality, the counterpart of NotEqual.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Equal(std.my* self, std.my* right)
    {
        return *(int*)self == *(int*)right;
    }

    /// <summary>
    /// Stores the element address; the vector argument is ignored.
    /// </summary>
    internal static unsafe std.mx* ConstructIterator(std.mx* self, SelvoZa.KLine* element, std._Container_base0* vector)
    {
        *(SelvoZa.KLine**)self = element;
        return self;
    }

    /// <summary>
    /// An empty shared pointer has both words at zero, the state ReleaseSharedPtr skips.
    /// </summary>
    internal static unsafe std.ni* ConstructEmptySharedPtr(std.ni* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.ni* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    internal static unsafe std.nj* ConstructEmptySharedPtr(std.nj* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.nj* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    internal static unsafe std.nk* ConstructEmptySharedPtr(std.nk* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.nk* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    internal static unsafe std.nl* ConstructEmptySharedPtr(std.nl* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.nl* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    internal static unsafe std.nm* ConstructEmptySharedPtr(std.nm* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.nm* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    /// <summary>
    /// Half-open range test against first and last. For first 1000 and last 1056 (two 28-byte
    /// CodeIDs), 1028 is inside, while 1056 and any slot past last are outside, even if reserved.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Contains(std.mz* self, SelvoZa.CodeID* ptr)
    {
        return ptr < *(SelvoZa.CodeID**)((byte*)self + 4) && *(SelvoZa.CodeID**)self <= ptr;
    }

    /// <summary>
    /// Order matters here: the live CodeIDs in [first, last) are destroyed before the block is
    /// deleted, and the words are zeroed last so the vector reads as empty.
    /// </summary>
    internal static unsafe void Tidy(std.mz* self)
    {
        if (*(int*)self != 0)
        {
            efg((std._Container_base0*)self);
            // Only the live range is destroyed; slots between last and end were never constructed.
            DestroyRange(self, *(SelvoZa.CodeID**)self, *(SelvoZa.CodeID**)((byte*)self + 4));
            delete(*(void**)self);
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }
    }

    /// <summary>
    /// Has an empty body, so no iterators are touched for the range.
    /// </summary>
    internal static unsafe void OrphanRange(std.mz* self, SelvoZa.CodeID* first, SelvoZa.CodeID* last)
    {
    }

    internal static unsafe std.nn* ConstructVectorStorage(std.nn* self, std.nh* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Returns result unwritten, since the allocator has no state.
    /// </summary>
    internal static unsafe std.no* GetAllocator(std.nn* self, std.no* result)
    {
        return result;
    }

    internal static unsafe std.ns* ConstructEmptySharedPtr(std.ns* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static unsafe void ReleaseSharedPtr(std.ns* self)
    {
        uint rep = (uint)(*(int*)((byte*)self + 4));
        if (rep != 0u)
        {
            bjf(rep);
        }
    }

    /// <summary>
    /// Same teardown as the CodeID vector, but each element is a 712-byte ContractProperty handled
    /// by cqd.
    /// </summary>
    internal static unsafe void Tidy(std.iw* self)
    {
        if (*(int*)self != 0)
        {
            efg((std._Container_base0*)self);
            DestroyRange(self, *(SelvoZa.FutureBiz.ContractProperty**)self, *(SelvoZa.FutureBiz.ContractProperty**)((byte*)self + 4));
            delete(*(void**)self);
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }
    }

    internal static unsafe std.nt* ConstructAllocator(std.nt* self)
    {
        return self;
    }

    internal static unsafe std.nu* ConstructVectorStorage(std.nu* self, std.nt* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Stores the element address in the iterator; the vector argument is ignored.
    /// </summary>
    internal static unsafe std.na* ConstructIterator(std.na* self, SelvoZa.FutureBiz.ContractProperty* element, std._Container_base0* vector)
    {
        *(SelvoZa.FutureBiz.ContractProperty**)self = element;
        return self;
    }

    /// <summary>
    /// Destroys each 240-byte QuoteServer with cfg, then frees the block and zeroes the words.
    /// </summary>
    internal static unsafe void Tidy(std.nb* self)
    {
        if (*(int*)self != 0)
        {
            efg((std._Container_base0*)self);
            DestroyRange(self, *(SelvoZa.QuoteServer**)self, *(SelvoZa.QuoteServer**)((byte*)self + 4));
            delete(*(void**)self);
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }
    }

    internal static unsafe std.nv* ConstructAllocator(std.nv* self)
    {
        return self;
    }

    internal static unsafe std.nw* ConstructVectorStorage(std.nw* self, std.nv* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Same half-open test against the first and last words, for 48-byte elements.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Contains(std.nd* self, std.mv* ptr)
    {
        return ptr < *(std.mv**)((byte*)self + 4) && *(std.mv**)self <= ptr;
    }

    /// <summary>
    /// Walks the live elements inline rather than through DestroyRange, calling cqc with 0 on each
    /// one in 48-byte steps.
    /// </summary>
    internal static unsafe void Tidy(std.nd* self)
    {
        if (*(int*)self != 0)
        {
            efg((std._Container_base0*)self);
            std.mv* last = *(std.mv**)((byte*)self + 4);
            std.mv* current = *(std.mv**)self;
            // Stops exactly at last; with first equal to last, the loop body never runs.
            while (current != last)
            {
                cqc(current, 0u);
                current = (std.mv*)((byte*)current + 48);
            }
            // Deleted only after every element has been handled, so no element is reached through
            // freed memory.
            delete(*(void**)self);
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }
    }

    /// <summary>
    /// Empty body; no iterator bookkeeping is done.
    /// </summary>
    internal static unsafe void OrphanRange(std.nd* self, std.mv* first, std.mv* last)
    {
    }

    internal static unsafe std.nx* ConstructAllocator(std.nx* self)
    {
        return self;
    }

    internal static unsafe std.ny* ConstructVectorStorage(std.ny* self, std.nx* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    internal static unsafe std.nz* GetAllocator(std.ny* self, std.nz* result)
    {
        return result;
    }

    /// <summary>
    /// Stores a QuoteServer address; the vector argument is ignored.
    /// </summary>
    internal static unsafe std.nc* ConstructIterator(std.nc* self, SelvoZa.QuoteServer* element, std._Container_base0* vector)
    {
        *(SelvoZa.QuoteServer**)self = element;
        return self;
    }

    internal static unsafe SelvoZa.QuoteServer* Dereference(std.ne* self)
    {
        return *(SelvoZa.QuoteServer**)self;
    }

    /// <summary>
    /// Moves the stored address forward by 240 bytes.
    /// </summary>
    internal static unsafe std.ne* Increment(std.ne* self)
    {
        *(int*)self = *(int*)self + 240;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Equal(std.ne* self, std.ne* right)
    {
        return *(int*)self == *(int*)right;
    }

    /// <summary>
    /// Empty body: KLine elements get no per-element teardown in this code.
    /// </summary>
    internal static unsafe void DestroyRange(std.mw* self, SelvoZa.KLine* first, SelvoZa.KLine* last)
    {
    }

    internal static unsafe std.oc* GetAllocator(std.ng* self, std.oc* result)
    {
        return result;
    }

    /// <summary>
    /// The count is ignored and the block is freed from its base pointer. The other Deallocate
    /// overloads behave the same.
    /// </summary>
    internal static unsafe void Deallocate(std.oc* self, SelvoZa.KLine* ptr, uint count)
    {
        delete((void*)ptr);
    }

    /// <summary>
    /// Another three-word vector set to the empty state.
    /// </summary>
    internal static unsafe std.of* ConstructVector(std.of* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    internal static unsafe std.no* ConstructAllocator(std.no* self)
    {
        return self;
    }

    internal static unsafe void Deallocate(std.no* self, SelvoZa.CodeID* ptr, uint count)
    {
        delete((void*)ptr);
    }

    /// <summary>
    /// Stores a KLine address in this iterator type, the one that Increment steps by 56 bytes.
    /// </summary>
    internal static unsafe std.my* ConstructIterator(std.my* self, SelvoZa.KLine* element, std._Container_base0* vector)
    {
        *(SelvoZa.KLine**)self = element;
        return self;
    }

    internal static unsafe void NoOp(std.my* self, std.my* other)
    {
    }

    /// <summary>
    /// Free slots measured from last to end. For end 1280 and last 1196, that is 84 / 28 = 3
    /// CodeIDs.
    /// </summary>
    internal static unsafe uint UnusedCapacity(std.mz* self)
    {
        return (uint)((*(int*)((byte*)self + 8) - *(int*)((byte*)self + 4)) / 28);
    }

    /// <summary>
    /// Element count is the byte distance from first to last divided by the 28-byte stride.
    /// </summary>
    internal static unsafe uint Size(std.mz* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 28);
    }

    /// <summary>
    /// 153391689 * 28 = 4294967292, the largest multiple of 28 that fits in a uint, so count * 28
    /// in Allocate cannot overflow.
    /// </summary>
    internal static unsafe uint MaxSize(std.mz* self)
    {
        return 153391689u;
    }

    /// <summary>
    /// Destroys each CodeID in [first, last) by calling atz with true and 0, stepping 28 bytes. The
    /// first and last pointers must lie the same number of whole elements apart, or the loop never
    /// reaches last.
    /// </summary>
    internal static unsafe void DestroyRange(std.mz* self, SelvoZa.CodeID* first, SelvoZa.CodeID* last)
    {
        SelvoZa.CodeID* current = first;
        while (current != last)
        {
            atz((std.bl*)current, true, 0u);
            current = (SelvoZa.CodeID*)((byte*)current + 28);
        }
    }

    /// <summary>
    /// Grows by half again while that fits under the maximum; otherwise it falls back to the
    /// requested count. For capacity 10 and count 12: half 5, geometric 15, result 15. For count
    /// 20, the result is 20.
    /// </summary>
    internal static unsafe uint CalculateGrowth(std.mz* self, uint count)
    {
        // Uses end minus first, the full reserved capacity, not the live size.
        uint capacity = (uint)((*(int*)((byte*)self + 8) - *(int*)self) / 28);
        uint half = capacity >> 1;
        // Checks max minus half against capacity, so capacity + half is never computed past the
        // maximum. At capacity 153391689, half 76695844 leaves 76695845, which is below capacity,
        // so geometric becomes 0.
        uint geometric = 153391689u - half < capacity ? 0u : half + capacity;
        // When geometric is 0, the requested count is returned unchanged.
        return geometric >= count ? geometric : count;
    }

    internal static unsafe std.og* ConstructVector(std.og* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Calls cqd on each 712-byte ContractProperty from first up to last.
    /// </summary>
    internal static unsafe void DestroyRange(std.iw* self, SelvoZa.FutureBiz.ContractProperty* first, SelvoZa.FutureBiz.ContractProperty* last)
    {
        SelvoZa.FutureBiz.ContractProperty* current = first;
        while (current != last)
        {
            cqd(current);
            current = (SelvoZa.FutureBiz.ContractProperty*)((byte*)current + 712);
        }
    }

    /// <summary>
    /// Stateless allocator; result is returned as given.
    /// </summary>
    internal static unsafe std.oh* GetAllocator(std.nu* self, std.oh* result)
    {
        return result;
    }

    internal static unsafe void Deallocate(std.oh* self, SelvoZa.FutureBiz.ContractProperty* ptr, uint count)
    {
        delete((void*)ptr);
    }

    internal static unsafe std.ok* ConstructVector(std.ok* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Calls cfg on each 240-byte QuoteServer in the range.
    /// </summary>
    internal static unsafe void DestroyRange(std.nb* self, SelvoZa.QuoteServer* first, SelvoZa.QuoteServer* last)
    {
        SelvoZa.QuoteServer* current = first;
        while (current != last)
        {
            cfg(current);
            current = (SelvoZa.QuoteServer*)((byte*)current + 240);
        }
    }

    internal static unsafe std.ol* GetAllocator(std.nw* self, std.ol* result)
    {
        return result;
    }

    internal static unsafe void Deallocate(std.ol* self, SelvoZa.QuoteServer* ptr, uint count)
    {
        delete((void*)ptr);
    }

    internal static unsafe std.op* ConstructVector(std.op* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Free slots in 48-byte units, from last to end.
    /// </summary>
    internal static unsafe uint UnusedCapacity(std.nd* self)
    {
        return (uint)((*(int*)((byte*)self + 8) - *(int*)((byte*)self + 4)) / 48);
    }

    /// <summary>
    /// Live count: (last - first) / 48.
    /// </summary>
    internal static unsafe uint Size(std.nd* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 48);
    }

    /// <summary>
    /// 89478485 * 48 = 4294967280, the largest multiple of 48 below the uint limit.
    /// </summary>
    internal static unsafe uint MaxSize(std.nd* self)
    {
        return 89478485u;
    }

    /// <summary>
    /// Same loop as the inline one in Tidy for this vector: cqc with 0 on each 48-byte element.
    /// </summary>
    internal static unsafe void DestroyRange(std.nd* self, std.mv* first, std.mv* last)
    {
        std.mv* current = first;
        while (current != last)
        {
            cqc(current, 0u);
            current = (std.mv*)((byte*)current + 48);
        }
    }

    /// <summary>
    /// Same growth rule as the 28-byte vector. For capacity 8: half 4, geometric 12. A request for
    /// 5 gets 12, and a request for 30 gets 30.
    /// </summary>
    internal static unsafe uint CalculateGrowth(std.nd* self, uint count)
    {
        uint capacity = (uint)((*(int*)((byte*)self + 8) - *(int*)self) / 48);
        uint half = capacity >> 1;
        uint geometric = 89478485u - half < capacity ? 0u : half + capacity;
        return geometric >= count ? geometric : count;
    }

    internal static unsafe std.nz* ConstructAllocator(std.nz* self)
    {
        return self;
    }

    /// <summary>
    /// The count is ignored; the block is freed from ptr.
    /// </summary>
    internal static unsafe void Deallocate(std.nz* self, std.mv* ptr, uint count)
    {
        delete((void*)ptr);
    }

    internal static unsafe std.oq* ConstructVector(std.oq* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Stores the QuoteServer address; the vector is not used.
    /// </summary>
    internal static unsafe std.ne* ConstructIterator(std.ne* self, SelvoZa.QuoteServer* element, std._Container_base0* vector)
    {
        *(SelvoZa.QuoteServer**)self = element;
        return self;
    }

    internal static unsafe void NoOp(std.ne* self, std.ne* other)
    {
    }

    internal static unsafe void Deallocate(std.nf* self, SelvoZa.KLine* ptr, uint count)
    {
        delete((void*)ptr);
    }

    internal static unsafe std.oc* ConstructAllocator(std.oc* self)
    {
        return self;
    }

    internal static unsafe void Deallocate(std.nh* self, SelvoZa.CodeID* ptr, uint count)
    {
        delete((void*)ptr);
    }

    /// <summary>
    /// A count of zero returns null without calling new. A count above the maximum, or a failed
    /// new, calls efj and returns null. Otherwise the block holds count * 28 bytes, for example 4
    /// CodeIDs in 112 bytes.
    /// </summary>
    internal static unsafe SelvoZa.CodeID* Allocate(std.no* self, uint count)
    {
        void* block = null;
        if (count != 0u)
        {
            // Checked before the multiplication, so count * 28u cannot wrap to a small size.
            if (153391689u < count)
            {
                efj();
                return null;
            }
            block = @new(count * 28u);
            // If efj returns, callers receive null and must check it.
            if (block == null)
            {
                efj();
                return null;
            }
        }
        return (SelvoZa.CodeID*)block;
    }

    internal static unsafe uint MaxSize(std.no* self)
    {
        return 153391689u;
    }

    /// <summary>
    /// Reserved slots: (end - first) / 28.
    /// </summary>
    internal static unsafe uint Capacity(std.mz* self)
    {
        return (uint)((*(int*)((byte*)self + 8) - *(int*)self) / 28);
    }

    internal static unsafe void Deallocate(std.nt* self, SelvoZa.FutureBiz.ContractProperty* ptr, uint count)
    {
        delete((void*)ptr);
    }

    internal static unsafe std.oh* ConstructAllocator(std.oh* self)
    {
        return self;
    }

    internal static unsafe void Deallocate(std.nv* self, SelvoZa.QuoteServer* ptr, uint count)
    {
        delete((void*)ptr);
    }

    internal static unsafe std.ol* ConstructAllocator(std.ol* self)
    {
        return self;
    }

    /// <summary>
    /// Reserved slots: (end - first) / 48.
    /// </summary>
    internal static unsafe uint Capacity(std.nd* self)
    {
        return (uint)((*(int*)((byte*)self + 8) - *(int*)self) / 48);
    }

    internal static unsafe void Deallocate(std.nx* self, std.mv* ptr, uint count)
    {
        delete((void*)ptr);
    }

    /// <summary>
    /// Same rules as the CodeID allocator, using the 48-byte stride and its 89478485 cap. For
    /// example, a count of 3 requests 144 bytes.
    /// </summary>
    internal static unsafe std.mv* Allocate(std.nz* self, uint count)
    {
        void* block = null;
        if (count != 0u)
        {
            if (89478485u < count)
            {
                efj();
                return null;
            }
            block = @new(count * 48u);
            if (block == null)
            {
                efj();
                return null;
            }
        }
        return (std.mv*)block;
    }

    internal static unsafe uint MaxSize(std.nz* self)
    {
        return 89478485u;
    }

    /// <summary>
    /// Same as the other CodeID Allocate: zero gives null, an oversize count or a failed new calls
    /// efj and gives null.
    /// </summary>
    internal static unsafe SelvoZa.CodeID* Allocate(std.nh* self, uint count)
    {
        void* block = null;
        if (count != 0u)
        {
            if (153391689u < count)
            {
                efj();
                return null;
            }
            block = @new(count * 28u);
            if (block == null)
            {
                efj();
                return null;
            }
        }
        return (SelvoZa.CodeID*)block;
    }

    /// <summary>
    /// Same cap as MaxSize for this allocator type.
    /// </summary>
    internal static unsafe uint MaxSizeOf(std.nh* allocator)
    {
        return 153391689u;
    }

    /// <summary>
    /// Allocates count * 48 bytes under the same checks as the other 48-byte allocator.
    /// </summary>
    internal static unsafe std.mv* Allocate(std.nx* self, uint count)
    {
        void* block = null;
        if (count != 0u)
        {
            if (89478485u < count)
            {
                efj();
                return null;
            }
            block = @new(count * 48u);
            if (block == null)
            {
                efj();
                return null;
            }
        }
        return (std.mv*)block;
    }

    internal static unsafe uint MaxSizeOf(std.nx* allocator)
    {
        return 89478485u;
    }

    internal static unsafe uint MaxSize(std.nh* self)
    {
        return 153391689u;
    }

    internal static unsafe uint MaxSize(std.nx* self)
    {
        return 89478485u;
    }

    /// <summary>
    /// Both words are zeroed before cmg receives the raw wrapper pointer, so the pointer starts out
    /// empty. The remaining ConstructSharedPtr overloads do the same with their own wrapper types.
    /// </summary>
    internal static unsafe std.mp* ConstructSharedPtr(std.mp* self, MarketDataServerStatusNotifyWrapper* pointer)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cmg(self, pointer);
        return self;
    }

    internal static unsafe std.mq* ConstructSharedPtr(std.mq* self, CallbackConractPropertysWrapper* pointer)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cmh(self, pointer);
        return self;
    }

    internal static unsafe std.mr* ConstructSharedPtr(std.mr* self, CallbackMarketDatasWrapper* pointer)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cmi(self, pointer);
        return self;
    }

    internal static unsafe std.ms* ConstructSharedPtr(std.ms* self, CallbackKLinesWrapper* pointer)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cmj(self, pointer);
        return self;
    }

    internal static unsafe std.mt* ConstructSharedPtr(std.mt* self, CallbackDealListsWrapper* pointer)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cmk(self, pointer);
        return self;
    }

    internal static unsafe std.mu* ConstructSharedPtr(std.mu* self, CallbackTimeSalesWrapper* pointer)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        cml(self, pointer);
        return self;
    }

    /// <summary>
    /// Identity pass-through; the pointer comes back as given.
    /// </summary>
    internal static unsafe SelvoZa.CodeID* Forward(SelvoZa.CodeID* value)
    {
        return value;
    }

    /// <summary>
    /// Constructs a CodeID in place at ptr from value through bbt, and skips construction when ptr
    /// is null. The flag is set only after bbt returns. If bbt throws, the finally block calls the
    /// two-argument delete on the slot before the exception moves on.
    /// </summary>
    internal static unsafe void Construct(std.no* self, SelvoZa.CodeID* ptr, SelvoZa.CodeID* value)
    {
        SelvoZa.CodeID* original = ptr;
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                bbt(ptr, value);
            }
            constructed = true;
        }
        finally
        {
            // After a normal return this test is false, so nothing is freed.
            if (!constructed)
            {
                delete((void*)original, (void*)ptr);
            }
        }
    }

    /// <summary>
    /// Same steps as Construct: bbt in place, with the two-argument delete run only if bbt throws.
    /// </summary>
    internal static unsafe void ConstructFrom(std.no* self, SelvoZa.CodeID* ptr, SelvoZa.CodeID* value)
    {
        SelvoZa.CodeID* original = ptr;
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                bbt(ptr, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)ptr);
            }
        }
    }

    internal static unsafe std.mv* Forward(std.mv* value)
    {
        return value;
    }

    /// <summary>
    /// Returns the pointer unchanged; nothing is moved here, and the caller's construct call does
    /// the work.
    /// </summary>
    internal static unsafe std.mv* Move(std.mv* argument)
    {
        return argument;
    }

    /// <summary>
    /// In-place construction of a 48-byte element through cpj, with the same null skip and
    /// throw-only delete as the CodeID Construct.
    /// </summary>
    internal static unsafe void Construct(std.nz* self, std.mv* ptr, std.mv* value)
    {
        std.mv* original = ptr;
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                cpj(ptr, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)ptr);
            }
        }
    }

    /// <summary>
    /// Empty body, matching the vector form: KLine ranges are not torn down element by element.
    /// </summary>
    internal static unsafe void DestroyRange(SelvoZa.KLine* first, SelvoZa.KLine* last, std.oc* allocator)
    {
    }

    /// <summary>
    /// Allocator-side destroy: atz with true and 0 on each 28-byte CodeID from first to last.
    /// </summary>
    internal static unsafe void DestroyRange(SelvoZa.CodeID* first, SelvoZa.CodeID* last, std.no* allocator)
    {
        SelvoZa.CodeID* current = first;
        while (current != last)
        {
            atz((std.bl*)current, true, 0u);
            current = (SelvoZa.CodeID*)((byte*)current + 28);
        }
    }

    /// <summary>
    /// Calls cqd on each 712-byte ContractProperty from first up to last.
    /// </summary>
    internal static unsafe void DestroyRange(SelvoZa.FutureBiz.ContractProperty* first, SelvoZa.FutureBiz.ContractProperty* last, std.oh* allocator)
    {
        SelvoZa.FutureBiz.ContractProperty* current = first;
        while (current != last)
        {
            cqd(current);
            current = (SelvoZa.FutureBiz.ContractProperty*)((byte*)current + 712);
        }
    }

    /// <summary>
    /// Calls cfg on each 240-byte QuoteServer; an empty range, where first equals last, makes no
    /// calls.
    /// </summary>
    internal static unsafe void DestroyRange(SelvoZa.QuoteServer* first, SelvoZa.QuoteServer* last, std.ol* allocator)
    {
        SelvoZa.QuoteServer* current = first;
        while (current != last)
        {
            cfg(current);
            current = (SelvoZa.QuoteServer*)((byte*)current + 240);
        }
    }
}
