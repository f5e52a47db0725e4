/*
 * Keeps managed callback objects reachable from native memory, and walks native arrays of
 * fixed-size records. Each callback interface gets the same family of helpers. One allocates a
 * GCHandle and writes its pointer value into the first four bytes of a native slot. Others read
 * the handle's Target back, free the handle and zero the slot, or replace the target after
 * disposing an old IDisposable one. Status forwarders read the slot at offset 4 of their wrapper
 * and pass converted text to the callback, while cursor helpers step a 4-byte address by each
 * record's size and compare addresses.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using CppBllWrapper.FutureBiz;
using SelvoZa.Strategy;
using SelvoZa.FutureBiz;
using std;

internal partial class Module1
{
	/// <summary>
	/// Runs atz on the member that starts four bytes into _Ptr; _Al is not read. bza and bzc make
	/// the same call at the same offset, so a change to that offset must be made in all three.
	/// </summary>
	internal static unsafe void byt(std.km* _Al, SelvoZa.Strategy.ConditionParamValue* _Ptr)
	{
		atz((std.bl*)((long)_Ptr + 4L), true, 0u);
	}

	/// <summary>
	/// Returns null whatever A_0 holds, so callers never get a pointer back from it.
	/// </summary>
	internal static unsafe SelvoZa.Strategy.ConditionParamValue* byu(SelvoZa.Strategy.ConditionParamValue* A_0)
	{
		return null;
	}

	/// <summary>
	/// Returns its argument unchanged; byy, byz, bzg, bzj and bzm do the same for other pointer
	/// types.
	/// </summary>
	internal static unsafe std.kt* byx(std.kt* _Arg)
	{
		return _Arg;
	}

	internal static unsafe bool* byy(bool* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.kt* byz(std.kt* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same work as byt: atz on the member at offset 4, with d unused.
	/// </summary>
	internal static unsafe void bza(std.km* d, SelvoZa.Strategy.ConditionParamValue* _Ptr)
	{
		atz((std.bl*)((long)_Ptr + 4L), true, 0u);
	}

	/// <summary>
	/// Applies bpx to _Ptr with i unless _Ptr is null, in which case nothing happens. The flag r
	/// becomes true only after bpx returns, so the finally block calls delete on the storage only
	/// when bpx throws, and the exception still propagates after that cleanup.
	/// </summary>
	internal static unsafe void bzb(std.ko* d, SelvoZa.Strategy.ConditionParamValue* _Ptr, SelvoZa.Strategy.ConditionParamValue* i)
	{
		SelvoZa.Strategy.ConditionParamValue* l = _Ptr;
		bool r = false;
		try
		{
			if (_Ptr == null)
			{
				r = true;
				return;
			}
			bpx(_Ptr, i);
			r = true;
		}
		finally
		{
			if (!r)
			{
				delete((void*)l, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Runs atz on the member at offset 4, then deletes d only when bit 0 of A_0 is set. For
	/// example, A_0 = 1 or 3 deletes, while A_0 = 0 or 2 leaves the storage in place. d is returned
	/// in both cases, so after a delete the returned pointer must not be dereferenced.
	/// </summary>
	internal static unsafe void* bzc(SelvoZa.Strategy.ConditionParamValue* d, uint A_0)
	{
		atz((std.bl*)((long)d + 4L), true, 0u);
		if ((A_0 & 1u) != 0u)
		{
			delete((void*)d);
		}
		return (void*)d;
	}

	/// <summary>
	/// Copies only the first four bytes of _Right into d and returns d so the call can be chained.
	/// </summary>
	internal static unsafe std.le* bze(std.le* d, std.le* _Right)
	{
		*(int*)d = *(int*)_Right;
		return d;
	}

	internal static unsafe SelvoZa.Strategy.ConditionParamValue* bzg(SelvoZa.Strategy.ConditionParamValue* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guard-and-cleanup pattern as bzb: nothing on a null _Ptr, and delete only when bpx
	/// throws.
	/// </summary>
	internal static unsafe void bzh(std.km* _Al, SelvoZa.Strategy.ConditionParamValue* _Ptr, SelvoZa.Strategy.ConditionParamValue* d)
	{
		SelvoZa.Strategy.ConditionParamValue* i = _Ptr;
		bool l = false;
		try
		{
			if (_Ptr == null)
			{
				l = true;
				return;
			}
			bpx(_Ptr, d);
			l = true;
		}
		finally
		{
			if (!l)
			{
				delete((void*)i, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Reinterprets d as the other pointer type without copying or checking anything.
	/// </summary>
	internal static unsafe std.hi* bzi(std.le* d)
	{
		return (std.hi*)d;
	}

	internal static unsafe std.bl* bzj(std.bl* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void bzl(std.km* d, SelvoZa.Strategy.ConditionParamValue* _Ptr, SelvoZa.Strategy.ConditionParamValue* i)
	{
		SelvoZa.Strategy.ConditionParamValue* l = _Ptr;
		bool r = false;
		try
		{
			if (_Ptr == null)
			{
				r = true;
				return;
			}
			bpx(_Ptr, i);
			r = true;
		}
		finally
		{
			if (!r)
			{
				delete((void*)l, (void*)_Ptr);
			}
		}
	}

	internal static unsafe std.le* bzm(std.le* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reads the first 4-byte field of _Tuple and returns that value as a pointer.
	/// </summary>
	internal static unsafe std.bl* bzn(std.le* _Tuple)
	{
		return (std.bl*)*(int*)_Tuple;
	}

	/// <summary>
	/// Forwards a connect event to the managed status callback whose handle slot sits four bytes
	/// into d. cag reports on that slot by returning one of two msclr marker fields, and
	/// OnConnected is called only when that result is non-null. The native text goes through bmw
	/// before it reaches the callback; bzq and bzr repeat this for OnDisconnected and PushMsg.
	/// </summary>
	internal static unsafe void bzp(MarketDataServerStatusNotifyWrapper* d, std.bl* serverName)
	{
		MarketDataServerStatusNotifyWrapper* ptr = (MarketDataServerStatusNotifyWrapper*)((long)d + 4L);
		if (cag((msclr.lr*)ptr) != null)
		{
			cco((md*)ptr).OnConnected(bmw(serverName));
		}
	}

	internal static unsafe void bzq(MarketDataServerStatusNotifyWrapper* d, std.bl* reason)
	{
		MarketDataServerStatusNotifyWrapper* ptr = (MarketDataServerStatusNotifyWrapper*)((long)d + 4L);
		if (cag((msclr.lr*)ptr) != null)
		{
			cco((md*)ptr).OnDisconnected(bmw(reason));
		}
	}

	internal static unsafe void bzr(MarketDataServerStatusNotifyWrapper* d, std.bl* msg)
	{
		MarketDataServerStatusNotifyWrapper* ptr = (MarketDataServerStatusNotifyWrapper*)((long)d + 4L);
		if (cag((msclr.lr*)ptr) != null)
		{
			cco((md*)ptr).PushMsg(bmw(msg));
		}
	}

	/// <summary>
	/// Clears the market-data callback inside a using scope built on msclr.@lock with the object
	/// whose handle sits eight bytes into d. The scope is disposed on exit even when cef throws.
	/// Passing null to cef disposes the current callback first if it implements IDisposable.
	/// </summary>
	internal static unsafe void bzv(CallbackMarketDatasWrapper* d)
	{
		using (msclr.@lock @lock = new msclr.@lock(cdd((mg*)((long)d + 8L))))
		{
			cef((msclr.lt*)((long)d + 4L), null);
		}
	}

	/// <summary>
	/// Allocates a GCHandle for _ptr, which keeps the object from being collected until the handle
	/// is freed. It writes the handle's pointer value as an int into the first four bytes of d.
	/// Whatever the slot held before is overwritten, so it must not still hold a live handle. cai,
	/// can, cas, caw, cbb, cbg, ccm, ccr, ccw, cdb, cdg, cdl and cdq do the same for their own
	/// target types.
	/// </summary>
	internal static unsafe msclr.lr* cad(msclr.lr* d, IMarketDataServerStatusNotify _ptr)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	/// <summary>
	/// Assignment form: hands _right to ced, which disposes and replaces the current target only
	/// when _right is a different object. It returns d so calls can be chained.
	/// </summary>
	internal static unsafe msclr.lr* cae(msclr.lr* d, IMarketDataServerStatusNotify _right)
	{
		ced(d, _right);
		return d;
	}

	/// <summary>
	/// Returns the object that the slot's handle currently targets, read through cco.
	/// </summary>
	internal static unsafe IMarketDataServerStatusNotify caf(msclr.lr* d)
	{
		return cco((md*)d);
	}

	/// <summary>
	/// Reports whether the slot's target is non-null by returning msclr._detail_class._safe_true
	/// when it is and _safe_false otherwise. bzp and its siblings test the returned string against
	/// null. The int num is only an intermediate flag. cal, caq, caz, cbe and cbj repeat this for
	/// the other slot types.
	/// </summary>
	internal static unsafe string cag(msclr.lr* d)
	{
		int num;
		if (cco((md*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		string result;
		if ((byte)num != 0)
		{
			result = msclr._detail_class._safe_true;
		}
		else
		{
			result = msclr._detail_class._safe_false;
		}
		return result;
	}

	/// <summary>
	/// Same handle allocation as cad, here for a contract-properties callback.
	/// </summary>
	internal static unsafe msclr.ls* cai(msclr.ls* d, ICallbackConractPropertys _ptr)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	internal static unsafe msclr.ls* caj(msclr.ls* d, ICallbackConractPropertys _right)
	{
		cee(d, _right);
		return d;
	}

	internal static unsafe ICallbackConractPropertys cak(msclr.ls* d)
	{
		return cct((me*)d);
	}

	internal static unsafe string cal(msclr.ls* d)
	{
		int num;
		if (cct((me*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		string result;
		if ((byte)num != 0)
		{
			result = msclr._detail_class._safe_true;
		}
		else
		{
			result = msclr._detail_class._safe_false;
		}
		return result;
	}

	internal static unsafe msclr.lt* can(msclr.lt* d, ICallbackMarketData _ptr)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	internal static unsafe msclr.lt* cao(msclr.lt* d, ICallbackMarketData _right)
	{
		cef(d, _right);
		return d;
	}

	internal static unsafe ICallbackMarketData cap(msclr.lt* d)
	{
		return ccy((mf*)d);
	}

	internal static unsafe string caq(msclr.lt* d)
	{
		int num;
		if (ccy((mf*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		string result;
		if ((byte)num != 0)
		{
			result = msclr._detail_class._safe_true;
		}
		else
		{
			result = msclr._detail_class._safe_false;
		}
		return result;
	}

	/// <summary>
	/// Handle allocation for a plain object rather than a callback interface.
	/// </summary>
	internal static unsafe msclr.lu* cas(msclr.lu* d, object _ptr)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	internal static unsafe msclr.lu* cat(msclr.lu* d, object _right)
	{
		ceg(d, _right);
		return d;
	}

	/// <summary>
	/// Returns the target with no cast; bzv passes this object to msclr.@lock.
	/// </summary>
	internal static unsafe object cau(msclr.lu* d)
	{
		return cdd((mg*)d);
	}

	internal static unsafe msclr.lv* caw(msclr.lv* d, ICallbackKLine _ptr)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	internal static unsafe msclr.lv* cax(msclr.lv* d, ICallbackKLine _right)
	{
		ceh(d, _right);
		return d;
	}

	internal static unsafe ICallbackKLine cay(msclr.lv* d)
	{
		return cdi((mh*)d);
	}

	internal static unsafe string caz(msclr.lv* d)
	{
		int num;
		if (cdi((mh*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		string result;
		if ((byte)num != 0)
		{
			result = msclr._detail_class._safe_true;
		}
		else
		{
			result = msclr._detail_class._safe_false;
		}
		return result;
	}

	internal static unsafe msclr.lw* cbb(msclr.lw* d, ICallbackDealList _ptr)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	internal static unsafe msclr.lw* cbc(msclr.lw* d, ICallbackDealList _right)
	{
		cei(d, _right);
		return d;
	}

	internal static unsafe ICallbackDealList cbd(msclr.lw* d)
	{
		return cdn((mi*)d);
	}

	internal static unsafe string cbe(msclr.lw* d)
	{
		int num;
		if (cdn((mi*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		string result;
		if ((byte)num != 0)
		{
			result = msclr._detail_class._safe_true;
		}
		else
		{
			result = msclr._detail_class._safe_false;
		}
		return result;
	}

	internal static unsafe msclr.lx* cbg(msclr.lx* d, ICallbackTimeSale _ptr)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	internal static unsafe msclr.lx* cbh(msclr.lx* d, ICallbackTimeSale _right)
	{
		cej(d, _right);
		return d;
	}

	internal static unsafe ICallbackTimeSale cbi(msclr.lx* d)
	{
		return cds((mj*)d);
	}

	internal static unsafe string cbj(msclr.lx* d)
	{
		int num;
		if (cds((mj*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		string result;
		if ((byte)num != 0)
		{
			result = msclr._detail_class._safe_true;
		}
		else
		{
			result = msclr._detail_class._safe_false;
		}
		return result;
	}

	/// <summary>
	/// Copies the first 4-byte field of d into the cursor i; cbm copies the field at offset 4
	/// instead. With cbo stepping and cbp comparing, a loop can move from the first cursor to the
	/// second one record at a time.
	/// </summary>
	internal static unsafe std.ly* cbl(std.iw* d, std.ly* i)
	{
		*(int*)i = *(int*)d;
		return i;
	}

	internal static unsafe std.ly* cbm(std.iw* d, std.ly* i)
	{
		*(int*)i = *(int*)((long)d + 4L);
		return i;
	}

	/// <summary>
	/// Turns the cursor's stored address into a ContractProperty pointer, with no bounds check.
	/// </summary>
	internal static unsafe SelvoZa.FutureBiz.ContractProperty* cbn(std.ly* d)
	{
		return (SelvoZa.FutureBiz.ContractProperty*)*(int*)d;
	}

	/// <summary>
	/// Advances the cursor by 712 bytes, one ContractProperty record. A cursor at address 1000
	/// reaches 1712 after one call and 2424 after two. The comparison in cbp can only end such a
	/// walk when the distance between the two cursors is a whole multiple of 712.
	/// </summary>
	internal static unsafe std.ly* cbo(std.ly* d)
	{
		*(int*)d = *(int*)d + 712;
		return d;
	}

	/// <summary>
	/// Returns true when the two cursors hold different addresses, which is the test that keeps a
	/// walk going. cdu is its equality counterpart.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cbp(std.ly* d, std.ly* _Right)
	{
		int num;
		if (*(int*)d == *(int*)_Right)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return (byte)((num == 0) ? 1 : 0) != 0;
	}

	internal static unsafe std.lz* cbq(std.iv* d, std.lz* i)
	{
		*(int*)i = *(int*)d;
		return i;
	}

	internal static unsafe std.lz* cbr(std.iv* d, std.lz* i)
	{
		*(int*)i = *(int*)((long)d + 4L);
		return i;
	}

	internal static unsafe SelvoZa.FutureBiz.TickDeepLevel* cbs(std.lz* d)
	{
		return (SelvoZa.FutureBiz.TickDeepLevel*)*(int*)d;
	}

	/// <summary>
	/// Steps 352 bytes, one TickDeepLevel record, under the same whole-multiple rule as cbo.
	/// </summary>
	internal static unsafe std.lz* cbt(std.lz* d)
	{
		*(int*)d = *(int*)d + 352;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cbu(std.lz* d, std.lz* _Right)
	{
		int num;
		if (*(int*)d == *(int*)_Right)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return (byte)((num == 0) ? 1 : 0) != 0;
	}

	internal static unsafe std.ma* cbv(std.iu* d, std.ma* i)
	{
		*(int*)i = *(int*)d;
		return i;
	}

	internal static unsafe std.ma* cbw(std.iu* d, std.ma* i)
	{
		*(int*)i = *(int*)((long)d + 4L);
		return i;
	}

	internal static unsafe SelvoZa.KLineWithCodeId* cbx(std.ma* d)
	{
		return (SelvoZa.KLineWithCodeId*)*(int*)d;
	}

	/// <summary>
	/// Steps 88 bytes per KLineWithCodeId record; from address 2000, three calls land on 2264.
	/// </summary>
	internal static unsafe std.ma* cby(std.ma* d)
	{
		*(int*)d = *(int*)d + 88;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cbz(std.ma* d, std.ma* _Right)
	{
		int num;
		if (*(int*)d == *(int*)_Right)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return (byte)((num == 0) ? 1 : 0) != 0;
	}

	internal static unsafe std.mb* cca(std.it* d, std.mb* i)
	{
		*(int*)i = *(int*)d;
		return i;
	}

	internal static unsafe std.mb* ccb(std.it* d, std.mb* i)
	{
		*(int*)i = *(int*)((long)d + 4L);
		return i;
	}

	internal static unsafe SelvoZa.DealList* ccc(std.mb* d)
	{
		return (SelvoZa.DealList*)*(int*)d;
	}

	/// <summary>
	/// Steps 48 bytes per DealList record.
	/// </summary>
	internal static unsafe std.mb* ccd(std.mb* d)
	{
		*(int*)d = *(int*)d + 48;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cce(std.mb* d, std.mb* _Right)
	{
		int num;
		if (*(int*)d == *(int*)_Right)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return (byte)((num == 0) ? 1 : 0) != 0;
	}

	internal static unsafe std.mc* ccf(std.ir* d, std.mc* i)
	{
		*(int*)i = *(int*)d;
		return i;
	}

	internal static unsafe std.mc* ccg(std.ir* d, std.mc* i)
	{
		*(int*)i = *(int*)((long)d + 4L);
		return i;
	}

	internal static unsafe SelvoZa.TimeSale* cch(std.mc* d)
	{
		return (SelvoZa.TimeSale*)*(int*)d;
	}

	/// <summary>
	/// Steps 72 bytes per TimeSale record.
	/// </summary>
	internal static unsafe std.mc* cci(std.mc* d)
	{
		*(int*)d = *(int*)d + 72;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ccj(std.mc* d, std.mc* _Right)
	{
		int num;
		if (*(int*)d == *(int*)_Right)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return (byte)((num == 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Same as cae for the status slot: replaces the callback through ced and returns d.
	/// </summary>
	internal static unsafe msclr.lr* cck(msclr.lr* d, IMarketDataServerStatusNotify _right)
	{
		ced(d, _right);
		return d;
	}

	/// <summary>
	/// Bool form of cag: true when the status slot's handle has a non-null target.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ccl(msclr.lr* d)
	{
		int num;
		if (cco((md*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)num != 0;
	}

	internal static unsafe md* ccm(md* d, IMarketDataServerStatusNotify t)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	/// <summary>
	/// Frees the handle stored in d and zeroes the slot, so the object it held becomes collectable.
	/// Each handle written by an allocator must be freed exactly once. After zeroing, the slot no
	/// longer names a handle and must be refilled before cco reads it again.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void ccn(md* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)d = 0;
	}

	/// <summary>
	/// Rebuilds the GCHandle from the int in the slot and casts its Target to the status interface.
	/// The slot must hold a handle that has not been freed.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe IMarketDataServerStatusNotify cco(md* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		return (IMarketDataServerStatusNotify)gCHandle.Target;
	}

	internal static unsafe msclr.ls* ccp(msclr.ls* d, ICallbackConractPropertys _right)
	{
		cee(d, _right);
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ccq(msclr.ls* d)
	{
		int num;
		if (cct((me*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)num != 0;
	}

	internal static unsafe me* ccr(me* d, ICallbackConractPropertys t)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void ccs(me* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)d = 0;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe ICallbackConractPropertys cct(me* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		return (ICallbackConractPropertys)gCHandle.Target;
	}

	internal static unsafe msclr.lt* ccu(msclr.lt* d, ICallbackMarketData _right)
	{
		cef(d, _right);
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ccv(msclr.lt* d)
	{
		int num;
		if (ccy((mf*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)num != 0;
	}

	internal static unsafe mf* ccw(mf* d, ICallbackMarketData t)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void ccx(mf* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)d = 0;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe ICallbackMarketData ccy(mf* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		return (ICallbackMarketData)gCHandle.Target;
	}

	internal static unsafe msclr.lu* ccz(msclr.lu* d, object _right)
	{
		ceg(d, _right);
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cda(msclr.lu* d)
	{
		int num;
		if (cdd((mg*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)num != 0;
	}

	internal static unsafe mg* cdb(mg* d, object t)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void cdc(mg* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)d = 0;
	}

	/// <summary>
	/// Returns the Target with no cast, so any object type comes back.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe object cdd(mg* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target;
	}

	internal static unsafe msclr.lv* cde(msclr.lv* d, ICallbackKLine _right)
	{
		ceh(d, _right);
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cdf(msclr.lv* d)
	{
		int num;
		if (cdi((mh*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)num != 0;
	}

	internal static unsafe mh* cdg(mh* d, ICallbackKLine t)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void cdh(mh* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)d = 0;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe ICallbackKLine cdi(mh* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		return (ICallbackKLine)gCHandle.Target;
	}

	internal static unsafe msclr.lw* cdj(msclr.lw* d, ICallbackDealList _right)
	{
		cei(d, _right);
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cdk(msclr.lw* d)
	{
		int num;
		if (cdn((mi*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)num != 0;
	}

	internal static unsafe mi* cdl(mi* d, ICallbackDealList t)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void cdm(mi* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)d = 0;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe ICallbackDealList cdn(mi* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		return (ICallbackDealList)gCHandle.Target;
	}

	internal static unsafe msclr.lx* cdo(msclr.lx* d, ICallbackTimeSale _right)
	{
		cej(d, _right);
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cdp(msclr.lx* d)
	{
		int num;
		if (cds((mj*)d) == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)num != 0;
	}

	internal static unsafe mj* cdq(mj* d, ICallbackTimeSale t)
	{
		System.IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)d = (int)value.ToPointer();
		return d;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void cdr(mj* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)d = 0;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe ICallbackTimeSale cds(mj* d)
	{
		nint value = new System.IntPtr(*(int*)d);
		System.Runtime.InteropServices.GCHandle gCHandle = (GCHandle)value;
		return (ICallbackTimeSale)gCHandle.Target;
	}

	/// <summary>
	/// Builds a cursor from a raw element pointer; _Pvector is not read.
	/// </summary>
	internal static unsafe std.ly* cdt(std.ly* d, SelvoZa.FutureBiz.ContractProperty* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)d = (int)_Parg;
		return d;
	}

	/// <summary>
	/// Equality of cursor addresses, the inverse of cbp.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cdu(std.ly* d, std.ly* _Right)
	{
		return (byte)((*(int*)d == *(int*)_Right) ? 1 : 0) != 0;
	}

	internal static unsafe std.lz* cdv(std.lz* d, SelvoZa.FutureBiz.TickDeepLevel* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)d = (int)_Parg;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cdw(std.lz* d, std.lz* _Right)
	{
		return (byte)((*(int*)d == *(int*)_Right) ? 1 : 0) != 0;
	}

	internal static unsafe std.ma* cdx(std.ma* d, SelvoZa.KLineWithCodeId* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)d = (int)_Parg;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cdy(std.ma* d, std.ma* _Right)
	{
		return (byte)((*(int*)d == *(int*)_Right) ? 1 : 0) != 0;
	}

	internal static unsafe std.mb* cdz(std.mb* d, SelvoZa.DealList* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)d = (int)_Parg;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cea(std.mb* d, std.mb* _Right)
	{
		return (byte)((*(int*)d == *(int*)_Right) ? 1 : 0) != 0;
	}

	internal static unsafe std.mc* ceb(std.mc* d, SelvoZa.TimeSale* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)d = (int)_Parg;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cec(std.mc* d, std.mc* _Right)
	{
		return (byte)((*(int*)d == *(int*)_Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Replaces the status callback. Nothing happens when _new_ptr is the same object as the
	/// current target, so reassigning an object never disposes it. Otherwise a non-null current
	/// target that implements IDisposable is disposed before cep receives the new value. Each cco
	/// call rebuilds the handle and reads it again, so the target is looked up up to four times.
	/// </summary>
	internal static unsafe void ced(msclr.lr* d, IMarketDataServerStatusNotify _new_ptr)
	{
		if ((object)cco((md*)d) != (object)_new_ptr)
		{
			if (cco((md*)d) != null)
			{
				if (cco((md*)d) is IDisposable)
				{
					((IDisposable)cco((md*)d)).Dispose();
				}
			}
			cep((md*)d, _new_ptr);
		}
	}

	internal static unsafe void cee(msclr.ls* d, ICallbackConractPropertys _new_ptr)
	{
		if ((object)cct((me*)d) != (object)_new_ptr)
		{
			if (cct((me*)d) != null)
			{
				if (cct((me*)d) is IDisposable)
				{
					((IDisposable)cct((me*)d)).Dispose();
				}
			}
			ceq((me*)d, _new_ptr);
		}
	}

	/// <summary>
	/// Same replace rule for the market-data callback; bzv relies on it to dispose the old callback
	/// when clearing with null.
	/// </summary>
	internal static unsafe void cef(msclr.lt* d, ICallbackMarketData _new_ptr)
	{
		if ((object)ccy((mf*)d) != (object)_new_ptr)
		{
			if (ccy((mf*)d) != null)
			{
				if (ccy((mf*)d) is IDisposable)
				{
					((IDisposable)ccy((mf*)d)).Dispose();
				}
			}
			cer((mf*)d, _new_ptr);
		}
	}

	/// <summary>
	/// Same replace rule for a plain object; because both sides are object, the comparison is by
	/// reference.
	/// </summary>
	internal static unsafe void ceg(msclr.lu* d, object _new_ptr)
	{
		if (cdd((mg*)d) != _new_ptr)
		{
			if (cdd((mg*)d) != null)
			{
				if (cdd((mg*)d) is IDisposable)
				{
					((IDisposable)cdd((mg*)d)).Dispose();
				}
			}
			ces((mg*)d, _new_ptr);
		}
	}

	internal static unsafe void ceh(msclr.lv* d, ICallbackKLine _new_ptr)
	{
		if ((object)cdi((mh*)d) != (object)_new_ptr)
		{
			if (cdi((mh*)d) != null)
			{
				if (cdi((mh*)d) is IDisposable)
				{
					((IDisposable)cdi((mh*)d)).Dispose();
				}
			}
			cet((mh*)d, _new_ptr);
		}
	}

	/// <summary>
	/// Replace rule for the deal-list callback: the old target is disposed when it is a different
	/// IDisposable, then ceu receives the new value.
	/// </summary>
	internal static unsafe void cei(msclr.lw* d, ICallbackDealList _new_ptr)
	{
		if ((object)cdn((mi*)d) != (object)_new_ptr)
		{
			if (cdn((mi*)d) != null)
			{
				if (cdn((mi*)d) is IDisposable)
				{
					((IDisposable)cdn((mi*)d)).Dispose();
				}
			}
			ceu((mi*)d, _new_ptr);
		}
	}
}
