/*
 * Static helpers behind a native trading wrapper. They initialise raw memory blocks at fixed
 * offsets, size and allocate arrays of 192-byte order records, and hold managed callback objects
 * through GCHandle slots and pointer-and-count pairs. They also convert multibyte text with
 * MultiByteToWideChar and translate enums and position data between the SelvoZa and CppBllWrapper
 * types. Array helpers read pointer slots at offsets 0, 4 and 8 and turn byte distances into
 * element counts by dividing by 192. Position helpers read long-side values at offset 96 and
 * short-side values at offset 184 of one layout, and bod gathers them into a managed record.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// The allocation helpers below call efj when a request is over the count limit or when
	/// allocation returns null, and then return null themselves.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void efj();

	/// <summary>
	/// Windows conversion API, imported with StdCall. bmo calls it with a null output to get the
	/// required length, and bmp calls it with a real buffer to convert.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "MultiByteToWideChar", SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError=true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void delete(void* p0);

	/// <summary>
	/// Zeroes the pointer slot and the count slot before bko copies from _Other, so the copy never
	/// starts from leftover bytes.
	/// </summary>
	[SpecialName]
	internal static unsafe std.js* bjm(std.js* self, std.js* _Other)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		bko((std.jt*)self, (std.jt*)_Other);
		return self;
	}

	/// <summary>
	/// Releases the pair only when its count pointer at offset 4 is nonzero, so an empty pair
	/// passes nothing to bjf.
	/// </summary>
	internal static unsafe void bjn(std.js* self)
	{
		uint rep = (uint)(*(int*)((nint)self + 4));
		
		if (rep != 0u)
		{
			bjf(rep);
			
		}
	}

	/// <summary>
	/// Returns true when _Ptr lies in the half-open range from the pointer at offset 0 up to the
	/// pointer at offset 4. For example, with start 1000 and end 1384, 1000 and 1192 are inside,
	/// but 1384 is not.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bjo(std.gw* self, SelvoZa.FutureBiz.PlaceOrder* _Ptr)
	{
		int inside;
		
		if (!((nuint)_Ptr >= (uint)(*(int*)((nint)self + 4))) && !((uint)(*(int*)self) > (nuint)_Ptr))
		{
			inside = 1;
			
		}
		else
		{
			inside = 0;
			
		}
		
		return (byte)inside != 0;
	}

	internal static unsafe void bjq(std.gw* self, SelvoZa.FutureBiz.PlaceOrder* first, SelvoZa.FutureBiz.PlaceOrder* last)
	{
		
	}

	/// <summary>
	/// Zeroes the three pointer slots at offsets 0, 4 and 8; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.ht* bjr(std.ht* self, std.hx* allocator)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Sets both slots of the pair to zero, so a later bjt or bkv sees no count pointer to release.
	/// </summary>
	internal static unsafe std.jt* bjs(std.jt* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		return self;
	}

	/// <summary>
	/// Passes the count pointer to bjf only when it is nonzero, which leaves a zeroed pair
	/// untouched.
	/// </summary>
	internal static unsafe void bjt(std.jt* self)
	{
		uint rep = (uint)(*(int*)((nint)self + 4));
		
		if (rep != 0u)
		{
			bjf(rep);
			
		}
	}

	/// <summary>
	/// Unused room, in elements: the distance from the pointer at offset 4 to the one at offset 8,
	/// divided by 192.
	/// </summary>
	internal static unsafe uint bju(std.gw* self)
	{
		return (uint)((*(int*)((nint)self + 8) - *(int*)((nint)self + 4)) / 192);
	}

	/// <summary>
	/// Element count: the distance from the pointer at offset 0 to the one at offset 4, divided by
	/// 192. Start 1000 and end 1384 give 2.
	/// </summary>
	internal static unsafe uint bjv(std.gw* self)
	{
		return (uint)((*(int*)((nint)self + 4) - *(int*)self) / 192);
	}

	/// <summary>
	/// Same element limit that the allocators check before multiplying by 192.
	/// </summary>
	internal static unsafe uint bjw(std.gw* self)
	{
		return 22369621u;
	}

	/// <summary>
	/// Chooses a new capacity when _Count elements are needed: current capacity plus half of it, or
	/// _Count if that is larger.
	/// </summary>
	internal static unsafe uint bjx(std.gw* self, uint _Count)
	{
		uint result;
		uint grown;
		
		uint capacity = (uint)((*(int*)((nint)self + 8) - *(int*)self) / 192);
		
		// Capacity 10 gives half 5 and growth to 15. A request of 12 then gets 15, and a request
		// of 20 gets 20.
		uint half = capacity >> 1;
		
		// If adding half would pass the limit, growth is set to 0, so the comparison below falls
		// back to _Count.
		if (22369621u - half < capacity)
		{
			grown = 0u;
			
		}
		else
		{
			grown = half + capacity;
			
		}
		
		result = grown;
		uint chosen;
		
		if (grown >= _Count)
		{
			chosen = result;
			
		}
		else
		{
			chosen = _Count;
			
		}
		
		result = chosen;
		return result;
	}

	/// <summary>
	/// Zeroes the three slots at offsets 0, 4 and 8.
	/// </summary>
	internal static unsafe std.ju* bka(std.ju* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Total capacity in elements: the distance from offset 0 to offset 8, divided by 192.
	/// </summary>
	internal static unsafe uint bkb(std.gw* self)
	{
		return (uint)((*(int*)((nint)self + 8) - *(int*)self) / 192);
	}

	/// <summary>
	/// Allocates room for _Count records of 192 bytes each. A count of zero returns null without
	/// calling efj.
	/// </summary>
	internal static unsafe SelvoZa.FutureBiz.PlaceOrder* bkc(std.hu* self, uint _Count)
	{
		void* memory = null;
		
		if (_Count != 0u)
		{
			// The limit check runs before the multiply. 22369621 × 192 is 4294967232, which still
			// fits in a uint.
			if (22369621u < _Count)
			{
				efj();
				return null;
				
			}
			
			// Nothing is constructed here; callers place records into this memory afterwards.
			memory = @new(_Count * 192u);
			
			if (memory == null)
			{
				efj();
				return null;
				
			}
			
		}
		
		return (SelvoZa.FutureBiz.PlaceOrder*)memory;
	}

	/// <summary>
	/// Limit reported for this allocator; it matches the check in bkc.
	/// </summary>
	internal static unsafe uint bkd(std.hu* self)
	{
		return 22369621u;
	}

	/// <summary>
	/// Same allocation rule as bkc, reached through the other allocator type.
	/// </summary>
	internal static unsafe SelvoZa.FutureBiz.PlaceOrder* bke(std.hx* self, uint _Count)
	{
		void* memory = null;
		
		if (_Count != 0u)
		{
			if (22369621u < _Count)
			{
				efj();
				return null;
				
			}
			
			memory = @new(_Count * 192u);
			
			if (memory == null)
			{
				efj();
				return null;
				
			}
			
		}
		
		return (SelvoZa.FutureBiz.PlaceOrder*)memory;
	}

	/// <summary>
	/// Limit reported through the allocator argument; it matches bke.
	/// </summary>
	internal static unsafe uint bkf(std.hx* _Al)
	{
		return 22369621u;
	}

	internal static unsafe uint bkg(std.hx* self)
	{
		return 22369621u;
	}

	/// <summary>
	/// Zeroes both slots, then lets bky fill the pair from the new wrapper pointer.
	/// </summary>
	internal static unsafe std.js* bkk(std.js* self, CppBllWrapper.CChuringToolCallbackWrapper* _Px)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		bky(self, _Px);
		return self;
	}

	/// <summary>
	/// Returns its argument unchanged, as bkm and blo do.
	/// </summary>
	internal static unsafe SelvoZa.FutureBiz.PlaceOrder* bkl(SelvoZa.FutureBiz.PlaceOrder* _Val)
	{
		return _Val;
	}

	internal static unsafe SelvoZa.FutureBiz.PlaceOrder* bkm(SelvoZa.FutureBiz.PlaceOrder* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copy-constructs a record at _Ptr from value by calling bcc. A null _Ptr does nothing.
	/// </summary>
	internal static unsafe void bkn(std.hu* self, SelvoZa.FutureBiz.PlaceOrder* _Ptr, SelvoZa.FutureBiz.PlaceOrder* value)
	{
		SelvoZa.FutureBiz.PlaceOrder* target = _Ptr;
		bool constructed = false;
		try
		{
			// Setting the flag before the early return stops the finally block from calling delete
			// on a null target.
			if (_Ptr == null)
			{
				constructed = true;
				return;
				
			}
			
			bcc(_Ptr, value);
			
			constructed = true;
			
		}
		finally
		{
			// Reached with the flag still false only when bcc throws; the memory at target is then
			// passed to delete before the exception propagates.
			if (!constructed)
			{
				delete((void*)target, (void*)_Ptr);
				
			}
			
		}
	}

	/// <summary>
	/// Same allocation rule as bkc; the hint pointer is not read.
	/// </summary>
	internal static unsafe SelvoZa.FutureBiz.PlaceOrder* bkq(uint _Count, SelvoZa.FutureBiz.PlaceOrder* hint)
	{
		void* memory = null;
		
		if (_Count != 0u)
		{
			if (22369621u < _Count)
			{
				efj();
				return null;
				
			}
			
			memory = @new(_Count * 192u);
			
			if (memory == null)
			{
				efj();
				return null;
				
			}
			
		}
		
		return (SelvoZa.FutureBiz.PlaceOrder*)memory;
	}

	/// <summary>
	/// Replaces the pair. Any old count pointer goes to bjf first, and only then are the new count
	/// pointer (offset 4) and object pointer (offset 0) stored, so the old reference is not lost.
	/// </summary>
	internal static unsafe void bkv(std.jt* self, SelvoZa.FutureBiz.IChuringToolCallback* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint rep = (uint)(*(int*)((nint)self + 4));
		
		if (rep != 0u)
		{
			bjf(rep);
			
		}
		
		*(int*)((nint)self + 4) = (int)_Other_rep;
		
		*(int*)self = (int)_Other_ptr;
	}

	/// <summary>
	/// Same construction as bkn, reached through the other allocator type.
	/// </summary>
	internal static unsafe void bkz(std.hx* _Al, SelvoZa.FutureBiz.PlaceOrder* _Ptr, SelvoZa.FutureBiz.PlaceOrder* value)
	{
		SelvoZa.FutureBiz.PlaceOrder* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
				return;
				
			}
			
			bcc(_Ptr, value);
			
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
	/// Forwards the range and destination to bls, passing 0 and the iterator tag; the result is
	/// whatever bls returns.
	/// </summary>
	internal static unsafe SelvoZa.FutureBiz.PlaceOrder* bla(SelvoZa.FutureBiz.PlaceOrder* _First, SelvoZa.FutureBiz.PlaceOrder* _Last, SelvoZa.FutureBiz.PlaceOrder* _Dest, std.hu* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag, sourceTag;
		tag = sourceTag;
		return bls(_First, _Last, _Dest, _Al, 0, tag);
	}

	/// <summary>
	/// Releases the handle slot at offset 4 through bld. When bit 0 of flags is set, it also frees
	/// the wrapper itself, and it returns self in both cases.
	/// </summary>
	internal static unsafe void* blb(CppBllWrapper.CChuringToolCallbackWrapper* self, uint flags)
	{
		bld((msclr.jv*)((nint)self + 4));
		
		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
			
		}
		
		return (void*)self;
	}

	/// <summary>
	/// Releases only the handle slot at offset 4 and leaves the wrapper memory to its owner.
	/// </summary>
	internal static unsafe void blc(CppBllWrapper.CChuringToolCallbackWrapper* self)
	{
		bld((msclr.jv*)((nint)self + 4));
	}

	/// <summary>
	/// Reads a wrapper pointer from offset 12. If it is non-null, the handle slot is released first
	/// and then the wrapper is deleted, because the slot lives inside that memory.
	/// </summary>
	internal static unsafe void blf(std.jw* self)
	{
		CppBllWrapper.CChuringToolCallbackWrapper* wrapper = (CppBllWrapper.CChuringToolCallbackWrapper*)*(int*)((nint)self + 12);
		
		if (wrapper != null)
		{
			bld((msclr.jv*)((nint)wrapper + 4));
			
			delete((void*)wrapper);
			
		}
	}

	/// <summary>
	/// True when the handle slot resolves to a non-null target through bll.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool blj(msclr.jv* self)
	{
		int hasTarget;
		
		if (bll((jx*)self) == null)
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
	/// Frees the GCHandle stored as an int at offset 0, then zeroes the slot. Resolving a zero
	/// handle again through a GCHandle cast throws InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void blk(jx* self)
	{
		nint handlePtr = new IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (GCHandle)handlePtr;
		handle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Turns the stored int back into a GCHandle and casts its target. A null target yields null,
	/// and a target of another type throws InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe CppBllWrapper.IChuringToolCallbackClr bll(jx* self)
	{
		nint handlePtr = new IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (GCHandle)handlePtr;
		return (CppBllWrapper.IChuringToolCallbackClr)handle.Target;
	}

	/// <summary>
	/// Same release-then-store order as bkv, used for wrapper pairs.
	/// </summary>
	internal static unsafe void blm(std.js* self, CppBllWrapper.CChuringToolCallbackWrapper* _Px, std._Ref_count_base* _Rx)
	{
		uint rep = (uint)(*(int*)((nint)self + 4));
		
		if (rep != 0u)
		{
			bjf(rep);
			
		}
		
		*(int*)((nint)self + 4) = (int)_Rx;
		
		*(int*)self = (int)_Px;
	}

	/// <summary>
	/// Same construction as bkn, reached through the other allocator type.
	/// </summary>
	internal static unsafe void bln(std.hx* self, SelvoZa.FutureBiz.PlaceOrder* _Ptr, SelvoZa.FutureBiz.PlaceOrder* value)
	{
		SelvoZa.FutureBiz.PlaceOrder* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
				return;
				
			}
			
			bcc(_Ptr, value);
			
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

	internal static unsafe SelvoZa.FutureBiz.PlaceOrder* blo(SelvoZa.FutureBiz.PlaceOrder* _Src)
	{
		return _Src;
	}

	internal static unsafe SelvoZa.FutureBiz.PlaceOrder* blp(SelvoZa.FutureBiz.PlaceOrder* _First, SelvoZa.FutureBiz.PlaceOrder* _Last, SelvoZa.FutureBiz.PlaceOrder* _Dest, std.hu* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag, sourceTag;
		tag = sourceTag;
		return bls(_First, _Last, _Dest, _Al, 0, tag);
	}

	/// <summary>
	/// Writes the pointer into the slot at _Dest and returns that slot.
	/// </summary>
	internal static unsafe SelvoZa.FutureBiz.PlaceOrder** blq(SelvoZa.FutureBiz.PlaceOrder** _Dest, SelvoZa.FutureBiz.PlaceOrder* _Src)
	{
		*(int*)_Dest = (int)_Src;
		return _Dest;
	}

	internal static unsafe SelvoZa.FutureBiz.PlaceOrder* blr(SelvoZa.FutureBiz.PlaceOrder* source)
	{
		return null;
	}

	internal static double abs(double _X)
	{
		return System.Math.Abs(_X);
	}

	/// <summary>
	/// Sets the code at offset 0 to zero. For the block at offset 4, it zeroes the ints at +16 and
	/// +20 before atz initialises it.
	/// </summary>
	internal static unsafe RetData* bft(RetData* self)
	{
		*(int*)self = 0;
		std.bl* message = (std.bl*)((nint)self + 4);
		*(int*)((nint)message + 16) = 0;
		*(int*)((nint)message + 20) = 0;
		atz(message, false, 0u);
		return self;
	}

	internal static unsafe std.hi* bbr(std.hi* self)
	{
		return self;
	}

	/// <summary>
	/// Same field reset as the block inside bft, applied at the start of the login id.
	/// </summary>
	internal static unsafe SelvoZa.InterLoginId* bca(SelvoZa.InterLoginId* self)
	{
		*(int*)((nint)self + 16) = 0;
		*(int*)((nint)self + 20) = 0;
		atz((std.bl*)self, false, 0u);
		return self;
	}

	/// <summary>
	/// Copies through euy and returns self so that calls can be chained.
	/// </summary>
	internal static unsafe SelvoZa.InterLoginId* bly(SelvoZa.InterLoginId* self, SelvoZa.InterLoginId* other)
	{
		euy((std.bl*)self, (std.bl*)other);
		return self;
	}

	/// <summary>
	/// Sum of the doubles at offsets 96 and 88 divided by the double at 64. A base of zero or below
	/// returns 0, which avoids dividing by zero; base 1000 with 50 and 150 gives 0.2.
	/// </summary>
	internal static unsafe double blz(SelvoZa.Capital* self)
	{
		double baseValue = *(double*)((nint)self + 64);
		
		if (baseValue > 0d)
		{
			return (*(double*)((nint)self + 96) + *(double*)((nint)self + 88)) / baseValue;
			
		}
		
		return 0d;
	}

	/// <summary>
	/// Sum of the ints at offsets 24 and 28, which boj copies as today and yestoday.
	/// </summary>
	internal static unsafe int bmb(SelvoZa.FutureBiz.PositionSizeValue* self)
	{
		return *(int*)((nint)self + 28) + *(int*)((nint)self + 24);
	}

	/// <summary>
	/// Adds the balanceDiffer fields of the long side (96+80) and the short side (184+80).
	/// </summary>
	internal static unsafe double bmc(SelvoZa.FutureBiz.PositionSizeEx* self)
	{
		return *(double*)((nint)self + 264) + *(double*)((nint)self + 176);
	}

	/// <summary>
	/// Absolute gap between long lever (96+72) and short lever (184+72).
	/// </summary>
	internal static unsafe double bmd(SelvoZa.FutureBiz.PositionSizeEx* self)
	{
		return System.Math.Abs(*(double*)((nint)self + 168) - *(double*)((nint)self + 256));
	}

	/// <summary>
	/// Signed version of bmd: long lever minus short lever.
	/// </summary>
	internal static unsafe double bme(SelvoZa.FutureBiz.PositionSizeEx* self)
	{
		return *(double*)((nint)self + 168) - *(double*)((nint)self + 256);
	}

	/// <summary>
	/// Sum of the long and short lever fields.
	/// </summary>
	internal static unsafe double bmf(SelvoZa.FutureBiz.PositionSizeEx* self)
	{
		return *(double*)((nint)self + 256) + *(double*)((nint)self + 168);
	}

	/// <summary>
	/// Absolute gap between long market value (96+64) and short market value (184+64).
	/// </summary>
	internal static unsafe double bmg(SelvoZa.FutureBiz.PositionSizeEx* self)
	{
		return System.Math.Abs(*(double*)((nint)self + 160) - *(double*)((nint)self + 248));
	}

	/// <summary>
	/// Sum of the long and short profit fields (offsets 152 and 240).
	/// </summary>
	internal static unsafe double bmh(SelvoZa.FutureBiz.PositionSizeEx* self)
	{
		return *(double*)((nint)self + 240) + *(double*)((nint)self + 152);
	}

	/// <summary>
	/// Net volume: long today plus yestoday, minus short today plus yestoday. Long 3 and short 1
	/// give 2.
	/// </summary>
	internal static unsafe int bmi(SelvoZa.FutureBiz.PositionSizeEx* self)
	{
		return *(int*)((nint)self + 96 + 28) - *(int*)((nint)self + 184 + 28) - *(int*)((nint)self + 184 + 24) + *(int*)((nint)self + 96 + 24);
	}

	/// <summary>
	/// Total volume over both sides.
	/// </summary>
	internal static unsafe int bmj(SelvoZa.FutureBiz.PositionSizeEx* self)
	{
		return *(int*)((nint)self + 184 + 28) + *(int*)((nint)self + 184 + 24) + *(int*)((nint)self + 96 + 28) + *(int*)((nint)self + 96 + 24);
	}

	/// <summary>
	/// Average price weighted by volume across both sides, using each side's avgPrice at +16.
	/// </summary>
	internal static unsafe double bmk(SelvoZa.FutureBiz.PositionSizeEx* self)
	{
		SelvoZa.FutureBiz.PositionSizeValue* shortForAvg, longForAvg;
		int totalVolume;
		SelvoZa.FutureBiz.PositionSizeValue* shortValue;
		SelvoZa.FutureBiz.PositionSizeEx* shortSide;
		SelvoZa.FutureBiz.PositionSizeValue* longValue;
		SelvoZa.FutureBiz.PositionSizeEx* longSide = (SelvoZa.FutureBiz.PositionSizeEx*)((nint)self + 96);
		longValue = (SelvoZa.FutureBiz.PositionSizeValue*)longSide;
		shortSide = (SelvoZa.FutureBiz.PositionSizeEx*)((nint)self + 184);
		shortValue = (SelvoZa.FutureBiz.PositionSizeValue*)shortSide;
		totalVolume = *(int*)((nint)shortValue + 28) + *(int*)((nint)shortValue + 24) + *(int*)((nint)longValue + 28) + *(int*)((nint)longValue + 24);
		
		// With no volume on either side it returns 0 instead of dividing by zero.
		if (totalVolume == 0)
		{
			return 0d;
			
		}
		
		longForAvg = (SelvoZa.FutureBiz.PositionSizeValue*)longSide;
		shortForAvg = (SelvoZa.FutureBiz.PositionSizeValue*)shortSide;
		// The int-times-double products are doubles, so the division is not truncated. Long 3 at
		// 100 and short 1 at 104 give (104 + 300) / 4 = 101.
		return ((*(int*)((nint)shortForAvg + 28) + *(int*)((nint)shortForAvg + 24)) * *(double*)((nint)self + 200) + (*(int*)((nint)longForAvg + 28) + *(int*)((nint)longForAvg + 24)) * *(double*)((nint)self + 112)) / totalVolume;
	}

	/// <summary>
	/// Returns the number of wide chars needed for _count input bytes, plus one for a terminator.
	/// </summary>
	internal static unsafe uint bmo(sbyte* _str, uint _count)
	{
		if (_count > 2147483647u)
		{
			throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		
		// A null output with size 0 asks the API only for the length; code page value 3 and flags
		// 0 are passed unchanged.
		uint length = (uint)MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
		
		// A zero result counts as a failure only when there was input. Empty input returns 1, room
		// for the terminator alone.
		if (length == 0u && _count != 0u)
		{
			throw new System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		
		return length + 1u;
	}

	/// <summary>
	/// Converts into _dest, which holds _size wide chars, and then writes a zero terminator right
	/// after the converted chars.
	/// </summary>
	internal static unsafe void bmp(char* _dest, uint _size, sbyte* _src, uint _count)
	{
		if (_size > 2147483647u || _count > 2147483647u)
		{
			throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
			
		}
		
		uint converted = (uint)MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
		
		// A result of _size or more leaves no room for the terminator. A zero result is only
		// allowed when _size is 1. For example, _size 6 with 5 chars converted puts the terminator
		// at index 5.
		if (converted >= _size || (converted == 0u && _size != 1u))
		{
			throw new System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
			
		}
		
		*(short*)((int)(converted * 2u) + (nint)_dest) = 0;
	}

	internal static unsafe CppBllWrapper.CClrConvert* bmt(CppBllWrapper.CClrConvert* self)
	{
		return self;
	}

	/// <summary>
	/// Builds a CallResult: errCode comes from the int at offset 0, and errMsg comes from bmq on
	/// the text in the block at offset 4.
	/// </summary>
	internal static unsafe CppBllWrapper.CallResult bmu(RetData* retData)
	{
		std.bl* message;
		sbyte* text;
		uint length;
		CppBllWrapper.CallResult result = default;
		message = (std.bl*)((nint)retData + 4);
		length = (uint)(*(int*)((nint)message + 16));
		
		// When the int at +20 is 16 or more, the text is read through the pointer at offset 0 of
		// the block; otherwise it starts at the block itself. The length always comes from +16.
		if (16u <= (uint)(*(int*)((nint)message + 20)))
		{
			text = (sbyte*)*(int*)message;
			
		}
		else
		{
			text = (sbyte*)message;
			
		}
		
		result.errMsg = bmq(text, length);
		result.errCode = *(int*)retData;
		return result;
	}

	/// <summary>
	/// Copies the leading byte, resets the block at offset 4 as bft does, then has ats copy from
	/// other's block with start 0 and count uint.MaxValue.
	/// </summary>
	[SpecialName]
	internal static unsafe SelvoZa.UpdateInfo* bfp(SelvoZa.UpdateInfo* self, SelvoZa.UpdateInfo* other)
	{
		*(byte*)self = *(byte*)other;
		std.bl* message = (std.bl*)((nint)self + 4);
		*(int*)((nint)message + 16) = 0;
		*(int*)((nint)message + 20) = 0;
		atz(message, false, 0u);
		ats(message, (std.bl*)((nint)other + 4), 0u, uint.MaxValue);
		return self;
	}

	/// <summary>
	/// Same extraction as bmu, but into a RspResult.
	/// </summary>
	internal static unsafe CppBllWrapper.RspResult bne(RetData* retData)
	{
		std.bl* message;
		CppBllWrapper.RspResult result = new CppBllWrapper.RspResult();
		result.errCode = *(int*)retData;
		message = (std.bl*)((nint)retData + 4);
		sbyte* text;
		uint length = (uint)(*(int*)((nint)message + 16));
		
		if (16u <= (uint)(*(int*)((nint)message + 20)))
		{
			text = (sbyte*)*(int*)message;
			
		}
		else
		{
			text = (sbyte*)message;
			
		}
		result.errMsg = bmq(text, length);
		return result;
	}

	/// <summary>
	/// Maps each named exchange to its match. Any other value becomes UnkownExch.
	/// </summary>
	internal static CppBllWrapper.ExchangePlace bnj(SelvoZa.ExchangePlace exchange)
	{
		switch (exchange)
		{
			case SelvoZa.ExchangePlace.SHSE:
				return CppBllWrapper.ExchangePlace.SHSE;
			case SelvoZa.ExchangePlace.SZSE:
				return CppBllWrapper.ExchangePlace.SZSE;
			case SelvoZa.ExchangePlace.SHFE:
				return CppBllWrapper.ExchangePlace.SHFE;
			case SelvoZa.ExchangePlace.DCE:
				return CppBllWrapper.ExchangePlace.DCE;
			case SelvoZa.ExchangePlace.ZCE:
				return CppBllWrapper.ExchangePlace.ZCE;
			case SelvoZa.ExchangePlace.CFFEX:
				return CppBllWrapper.ExchangePlace.CFFEX;
			default:
				return CppBllWrapper.ExchangePlace.UnkownExch;
		}
	}

	/// <summary>
	/// Reverse of bnj. Unmatched values become UnKnown.
	/// </summary>
	internal static SelvoZa.ExchangePlace bnk(CppBllWrapper.ExchangePlace exchange)
	{
		switch (exchange)
		{
			case CppBllWrapper.ExchangePlace.SHSE:
				return SelvoZa.ExchangePlace.SHSE;
			case CppBllWrapper.ExchangePlace.SZSE:
				return SelvoZa.ExchangePlace.SZSE;
			case CppBllWrapper.ExchangePlace.SHFE:
				return SelvoZa.ExchangePlace.SHFE;
			case CppBllWrapper.ExchangePlace.DCE:
				return SelvoZa.ExchangePlace.DCE;
			case CppBllWrapper.ExchangePlace.ZCE:
				return SelvoZa.ExchangePlace.ZCE;
			case CppBllWrapper.ExchangePlace.CFFEX:
				return SelvoZa.ExchangePlace.CFFEX;
			default:
				return SelvoZa.ExchangePlace.UnKnown;
		}
	}

	/// <summary>
	/// Open maps to Open and Cover maps to value 1. Every other value, including ones outside the
	/// enum, becomes value 2.
	/// </summary>
	internal static CppBllWrapper.FutureBiz.PositionType bnl(SelvoZa.FutureBiz.PositionType psType)
	{
		if (psType != SelvoZa.FutureBiz.PositionType.Open)
		{
			int value;
			
			if (psType == SelvoZa.FutureBiz.PositionType.Cover)
			{
				value = 1;
				
			}
			else
			{
				value = 2;
				
			}
			
			return (CppBllWrapper.FutureBiz.PositionType)value;
			
		}
		
		return CppBllWrapper.FutureBiz.PositionType.Open;
	}

	/// <summary>
	/// Reverse of bnl with the same fallback to value 2.
	/// </summary>
	internal static SelvoZa.FutureBiz.PositionType bnm(CppBllWrapper.FutureBiz.PositionType psType)
	{
		if (psType != CppBllWrapper.FutureBiz.PositionType.Open)
		{
			int value;
			
			if (psType == CppBllWrapper.FutureBiz.PositionType.Cover)
			{
				value = 1;
				
			}
			else
			{
				value = 2;
				
			}
			
			return (SelvoZa.FutureBiz.PositionType)value;
			
		}
		
		return SelvoZa.FutureBiz.PositionType.Open;
	}

	/// <summary>
	/// Buy maps to Buy and Sell maps to value 1. Anything else becomes value 2.
	/// </summary>
	internal static CppBllWrapper.FutureBiz.Direct bnn(SelvoZa.FutureBiz.DirectType dirct)
	{
		if (dirct != SelvoZa.FutureBiz.DirectType.Buy)
		{
			int value;
			
			if (dirct == SelvoZa.FutureBiz.DirectType.Sell)
			{
				value = 1;
				
			}
			else
			{
				value = 2;
				
			}
			
			return (CppBllWrapper.FutureBiz.Direct)value;
			
		}
		
		return CppBllWrapper.FutureBiz.Direct.Buy;
	}

	/// <summary>
	/// Reverse of bnn with the same fallback.
	/// </summary>
	internal static SelvoZa.FutureBiz.DirectType bno(CppBllWrapper.FutureBiz.Direct direct)
	{
		if (direct != CppBllWrapper.FutureBiz.Direct.Buy)
		{
			int value;
			
			if (direct == CppBllWrapper.FutureBiz.Direct.Sell)
			{
				value = 1;
				
			}
			else
			{
				value = 2;
				
			}
			
			return (SelvoZa.FutureBiz.DirectType)value;
			
		}
		
		return SelvoZa.FutureBiz.DirectType.Buy;
	}

	/// <summary>
	/// The four named aims map directly; anything else becomes UnknownAimType.
	/// </summary>
	internal static CppBllWrapper.FutureBiz.AimType bnp(SelvoZa.FutureBiz.AimType aimType)
	{
		switch (aimType)
		{
			case SelvoZa.FutureBiz.AimType.Hedging:
				return CppBllWrapper.FutureBiz.AimType.Hedging;
			case SelvoZa.FutureBiz.AimType.Speculate:
				return CppBllWrapper.FutureBiz.AimType.Speculate;
			case SelvoZa.FutureBiz.AimType.Arbitrage:
				return CppBllWrapper.FutureBiz.AimType.Arbitrage;
			case SelvoZa.FutureBiz.AimType.MarketMaker:
				return CppBllWrapper.FutureBiz.AimType.MarketMaker;
			default:
				return CppBllWrapper.FutureBiz.AimType.UnknownAimType;
		}
	}

	/// <summary>
	/// Reverse of bnp.
	/// </summary>
	internal static SelvoZa.FutureBiz.AimType bnq(CppBllWrapper.FutureBiz.AimType aimType)
	{
		switch (aimType)
		{
			case CppBllWrapper.FutureBiz.AimType.Hedging:
				return SelvoZa.FutureBiz.AimType.Hedging;
			case CppBllWrapper.FutureBiz.AimType.Speculate:
				return SelvoZa.FutureBiz.AimType.Speculate;
			case CppBllWrapper.FutureBiz.AimType.Arbitrage:
				return SelvoZa.FutureBiz.AimType.Arbitrage;
			case CppBllWrapper.FutureBiz.AimType.MarketMaker:
				return SelvoZa.FutureBiz.AimType.MarketMaker;
			default:
				return SelvoZa.FutureBiz.AimType.UnknownAimType;
		}
	}

	/// <summary>
	/// Maps the seven named statuses; any other value becomes UnknownStatus.
	/// </summary>
	internal static CppBllWrapper.FutureBiz.OrderStatus bnr(SelvoZa.FutureBiz.OrderStatus status)
	{
		switch (status)
		{
			case SelvoZa.FutureBiz.OrderStatus.Uncommitted:
				return CppBllWrapper.FutureBiz.OrderStatus.Uncommitted;
			case SelvoZa.FutureBiz.OrderStatus.Unfilled:
				return CppBllWrapper.FutureBiz.OrderStatus.Unfilled;
			case SelvoZa.FutureBiz.OrderStatus.Filled:
				return CppBllWrapper.FutureBiz.OrderStatus.Filled;
			case SelvoZa.FutureBiz.OrderStatus.PartiallyFilled:
				return CppBllWrapper.FutureBiz.OrderStatus.PartiallyFilled;
			case SelvoZa.FutureBiz.OrderStatus.PartiallyCancelled:
				return CppBllWrapper.FutureBiz.OrderStatus.PartiallyCancelled;
			case SelvoZa.FutureBiz.OrderStatus.Cancelled:
				return CppBllWrapper.FutureBiz.OrderStatus.Cancelled;
			case SelvoZa.FutureBiz.OrderStatus.SysCancelled:
				return CppBllWrapper.FutureBiz.OrderStatus.SysCancelled;
			default:
				return CppBllWrapper.FutureBiz.OrderStatus.UnknownStatus;
		}
	}

	/// <summary>
	/// Copies the block at offset 0 with euy and the int at offset 24 by assignment.
	/// </summary>
	internal static unsafe SelvoZa.CodeID* bnw(SelvoZa.CodeID* self, SelvoZa.CodeID* other)
	{
		euy((std.bl*)self, (std.bl*)other);
		*(int*)((nint)self + 24) = *(int*)((nint)other + 24);
		return self;
	}

	/// <summary>
	/// Copies the two blocks at offsets 0 and 24 through euy.
	/// </summary>
	internal static unsafe SelvoZa.TradeAccountID* bnz(SelvoZa.TradeAccountID* self, SelvoZa.TradeAccountID* other)
	{
		euy((std.bl*)self, (std.bl*)other);
		euy((std.bl*)((nint)self + 24), (std.bl*)((nint)other + 24));
		return self;
	}

	/// <summary>
	/// Copies the blocks at 0 and 60 with euy and the scalar fields between them by assignment.
	/// </summary>
	internal static unsafe SelvoZa.FutureBiz.PlaceOrderData* boa(SelvoZa.FutureBiz.PlaceOrderData* self, SelvoZa.FutureBiz.PlaceOrderData* other)
	{
		euy((std.bl*)self, (std.bl*)other);
		*(int*)((nint)self + 24) = *(int*)((nint)other + 24);
		*(int*)((nint)self + 28) = *(int*)((nint)other + 28);
		*(int*)((nint)self + 32) = *(int*)((nint)other + 32);
		*(int*)((nint)self + 36) = *(int*)((nint)other + 36);
		*(int*)((nint)self + 40) = *(int*)((nint)other + 40);
		*(double*)((nint)self + 48) = *(double*)((nint)other + 48);
		*(int*)((nint)self + 56) = *(int*)((nint)other + 56);
		euy((std.bl*)((nint)self + 60), (std.bl*)((nint)other + 60));
		return self;
	}

	/// <summary>
	/// Fills a PositionSizeRecord from the raw position, using the same formulas as the bm helpers
	/// above, inlined.
	/// </summary>
	internal static unsafe CppBllWrapper.FutureBiz.PositionSizeRecord bod(SelvoZa.FutureBiz.PositionSizeEx* ps)
	{
		CppBllWrapper.FutureBiz.PositionSizeRecord record = new CppBllWrapper.FutureBiz.PositionSizeRecord();
		record.lastPrice = *(double*)((nint)ps + 80);
		record.chgClosePercent = *(double*)((nint)ps + 88);
		record.tradeAcc = bnh((SelvoZa.TradeAccountID*)ps);
		CppBllWrapper.FutureBiz.AimType aimType;
		
		// Raw aim values 0 to 3 map in order; any other value becomes UnknownAimType.
		switch (*(int*)((nint)ps + 76))
		{
			case 0:
				aimType = CppBllWrapper.FutureBiz.AimType.Hedging;
				break;
			case 1:
				aimType = CppBllWrapper.FutureBiz.AimType.Speculate;
				break;
			case 2:
				aimType = CppBllWrapper.FutureBiz.AimType.Arbitrage;
				break;
			case 3:
				aimType = CppBllWrapper.FutureBiz.AimType.MarketMaker;
				break;
			default:
				aimType = CppBllWrapper.FutureBiz.AimType.UnknownAimType;
				break;
		}
		
		record.aimType = aimType;
		SelvoZa.FutureBiz.PositionSizeEx* shortSide, longSide;
		SelvoZa.FutureBiz.PositionSizeValue* shortNet, longNet, shortTotal, longTotal;
		// The code id is read at offset 48 and the trade account at offset 0.
		CppBllWrapper.CodeID codeId = bns((SelvoZa.CodeID*)((nint)ps + 48));
		record.codeId = codeId;
		longSide = (SelvoZa.FutureBiz.PositionSizeEx*)((nint)ps + 96);
		record.Long = boj((SelvoZa.FutureBiz.PositionSizeValue*)longSide);
		shortSide = (SelvoZa.FutureBiz.PositionSizeEx*)((nint)ps + 184);
		record.Short = boj((SelvoZa.FutureBiz.PositionSizeValue*)shortSide);
		record.netLever = *(double*)((nint)ps + 168) - *(double*)((nint)ps + 256);
		record.netAbsLever = System.Math.Abs(*(double*)((nint)ps + 168) - *(double*)((nint)ps + 256));
		record.totalLever = *(double*)((nint)ps + 256) + *(double*)((nint)ps + 168);
		record.netMarketValue = System.Math.Abs(*(double*)((nint)ps + 160) - *(double*)((nint)ps + 248));
		record.holdProfit = *(double*)((nint)ps + 240) + *(double*)((nint)ps + 152);
		longTotal = (SelvoZa.FutureBiz.PositionSizeValue*)longSide;
		shortTotal = (SelvoZa.FutureBiz.PositionSizeValue*)shortSide;
		// Adds today and yestoday on both sides, as bmj does.
		record.totalPosition = *(int*)((nint)shortTotal + 28) + *(int*)((nint)shortTotal + 24) + *(int*)((nint)longTotal + 28) + *(int*)((nint)longTotal + 24);
		longNet = (SelvoZa.FutureBiz.PositionSizeValue*)longSide;
		shortNet = (SelvoZa.FutureBiz.PositionSizeValue*)shortSide;
		record.netPosition = *(int*)((nint)longNet + 28) - *(int*)((nint)shortNet + 28) - *(int*)((nint)shortNet + 24) + *(int*)((nint)longNet + 24);
		// bmk returns 0 when both sides hold no volume.
		record.avgPrice = bmk(ps);
		record.totalBalanceDiffer = *(double*)((nint)ps + 264) + *(double*)((nint)ps + 176);
		return record;
	}

	/// <summary>
	/// Copies one side's fields out of raw memory at fixed offsets.
	/// </summary>
	internal static unsafe CppBllWrapper.FutureBiz.PositionSizeValue boj(SelvoZa.FutureBiz.PositionSizeValue* psv)
	{
		CppBllWrapper.FutureBiz.PositionSizeValue value = new CppBllWrapper.FutureBiz.PositionSizeValue();
		value.avgPrice = *(double*)((nint)psv + 16);
		value.today = *(int*)((nint)psv + 24);
		value.todayCost = *(double*)((nint)psv + 32);
		value.yestoday = *(int*)((nint)psv + 28);
		value.yestodayCost = *(double*)((nint)psv + 40);
		value.frozenClose = *(int*)((nint)psv + 48);
		value.profit = *(double*)((nint)psv + 56);
		value.marketValue = *(double*)((nint)psv + 64);
		value.lever = *(double*)((nint)psv + 72);
		value.balanceDiffer = *(double*)((nint)psv + 80);
		// Recomputed from today and yestoday, not read from a stored field.
		value.total = *(int*)((nint)psv + 24) + *(int*)((nint)psv + 28);
		return value;
	}

	/// <summary>
	/// AnyPrice and LimitPrice map directly. BestPrice becomes value 2, and every other value
	/// becomes value 3.
	/// </summary>
	internal static CppBllWrapper.FutureBiz.OrderPriceType bok(SelvoZa.OrderPriceType opType)
	{
		switch (opType)
		{
			case SelvoZa.OrderPriceType.AnyPrice:
				return CppBllWrapper.FutureBiz.OrderPriceType.AnyPrice;
			case SelvoZa.OrderPriceType.LimitPrice:
				return CppBllWrapper.FutureBiz.OrderPriceType.LimitPrice;
		}
		
		int value;
		
		if (opType == SelvoZa.OrderPriceType.BestPrice)
		{
			value = 2;
			
		}
		else
		{
			value = 3;
			
		}
		
		return (CppBllWrapper.FutureBiz.OrderPriceType)value;
	}

	/// <summary>
	/// Reverse of bok with the same value 2 and 3 fallbacks.
	/// </summary>
	internal static SelvoZa.OrderPriceType bol(CppBllWrapper.FutureBiz.OrderPriceType opType)
	{
		switch (opType)
		{
			case CppBllWrapper.FutureBiz.OrderPriceType.AnyPrice:
				return SelvoZa.OrderPriceType.AnyPrice;
			case CppBllWrapper.FutureBiz.OrderPriceType.LimitPrice:
				return SelvoZa.OrderPriceType.LimitPrice;
		}
		
		int value;
		
		if (opType == CppBllWrapper.FutureBiz.OrderPriceType.BestPrice)
		{
			value = 2;
			
		}
		else
		{
			value = 3;
			
		}
		
		return (SelvoZa.OrderPriceType)value;
	}

	/// <summary>
	/// Reads bid at offset 0, bidVol at 8, ask at 16 and askVol at 24.
	/// </summary>
	internal static unsafe CppBllWrapper.FutureBiz.BidAsk bom(SelvoZa.BidAsk* bidAsk)
	{
		CppBllWrapper.FutureBiz.BidAsk result = new CppBllWrapper.FutureBiz.BidAsk();
		result.ask = *(double*)((nint)bidAsk + 16);
		result.askVol = *(double*)((nint)bidAsk + 24);
		result.bid = *(double*)bidAsk;
		result.bidVol = *(double*)((nint)bidAsk + 8);
		return result;
	}
}
