/*
 * Manages the lifetimes of native objects reached through raw byte offsets. It allocates arrays
 * with count caps and runs per-element destruction loops that step by fixed element sizes.
 * In-place construction calls delete on the target if the construct call throws, and deleting
 * destructors call delete on self only when bit 0 of their flags is set. Two-word owner handles
 * hold an object pointer at offset 0 and a control pointer at offset 4; the reset and set helpers
 * pass the old control pointer to bjf before overwriting both words. Managed callbacks are held in
 * GCHandle roots and are called only when bll resolves the root to a target.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	/// <summary>
	/// Walks [_First, _Last) and calls cqc with a zero argument on each element; _Al is not read.
	/// _Last must be reachable from _First in whole 48-byte steps, or the inequality test never
	/// ends the loop.
	/// </summary>
	internal static void DestroyEntries(std.mv *_First, std.mv *_Last, std.nz *_Al)
	{
		std.mv *_Ptr = _First;
		while (_Ptr != _Last)
		{
			cqc(_Ptr, 0u);
			// Steps by raw bytes, so 48 is the element stride: three elements starting at address
			// 1000 are visited at 1000, 1048 and 1096, and the loop stops at 1144.
			_Ptr = (std.mv*)((byte*)_Ptr + 48);
		}
	}

	internal static SelvoZa.CodeID *AllocateCodeIds(uint _Count, SelvoZa.CodeID *__unnamed001)
	{
		void *pvVar1 = null;
		if (_Count != 0u)
		{
			// The cap keeps the 32-bit product from wrapping: 153391689 * 28 = 4294967292 fits in
			// a uint, while one more element would pass 4294967295.
			if (153391689u < _Count)
			{
				efj();
				return null;
			}
			pvVar1 = @new(_Count * 28u);
			if (pvVar1 == null)
			{
				efj();
				return null;
			}
		}
		return (SelvoZa.CodeID*)pvVar1;
	}

	internal static std.mv *AllocateEntries(uint _Count, std.mv *__unnamed001)
	{
		void *pvVar1 = null;
		if (_Count != 0u)
		{
			// 89478485 * 48 = 4294967280 still fits in a uint; 89478486 * 48 would exceed
			// 4294967295 and wrap.
			if (89478485u < _Count)
			{
				efj();
				return null;
			}
			pvVar1 = @new(_Count * 48u);
			if (pvVar1 == null)
			{
				efj();
				return null;
			}
		}
		return (std.mv*)pvVar1;
	}

	/// <summary>
	/// Replaces the pointer pair in _Left. The control pointer at offset 4 goes to bjf when it is
	/// non-null, and then the new control and object pointers are stored. No call is made on
	/// _Other_rep, so any reference accounting for the incoming pair rests with the caller.
	/// </summary>
	internal static void ResetPointer(std.ni *_Left, SelvoZa.MarketDataServerStatusNotify *_Other_ptr, std._Ref_count_base *_Other_rep)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Left + 4);
		if (_Rep != null)
		{
			// The old pointer is passed as a uint and the second word sits at offset 4, so this
			// layout assumes 4-byte pointers.
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Left + 4) = _Other_rep;
		*(SelvoZa.MarketDataServerStatusNotify**)_Left = _Other_ptr;
	}

	/// <summary>
	/// This and the following ResetPointer overloads repeat the same release-then-store sequence
	/// and differ only in the object type written at offset 0.
	/// </summary>
	internal static void ResetPointer(std.nj *_Left, SelvoZa.CallbackConractPropertys *_Other_ptr, std._Ref_count_base *_Other_rep)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Left + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Left + 4) = _Other_rep;
		*(SelvoZa.CallbackConractPropertys**)_Left = _Other_ptr;
	}

	internal static void ResetPointer(std.nk *_Left, SelvoZa.CallbackMarketDatas *_Other_ptr, std._Ref_count_base *_Other_rep)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Left + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Left + 4) = _Other_rep;
		*(SelvoZa.CallbackMarketDatas**)_Left = _Other_ptr;
	}

	internal static void ResetPointer(std.nl *_Left, SelvoZa.CallbackTimeSales *_Other_ptr, std._Ref_count_base *_Other_rep)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Left + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Left + 4) = _Other_rep;
		*(SelvoZa.CallbackTimeSales**)_Left = _Other_ptr;
	}

	internal static void ResetPointer(std.nm *_Left, SelvoZa.CallbackDealLists *_Other_ptr, std._Ref_count_base *_Other_rep)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Left + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Left + 4) = _Other_rep;
		*(SelvoZa.CallbackDealLists**)_Left = _Other_ptr;
	}

	internal static void ResetPointer(std.ns *_Left, SelvoZa.CallbackKLines *_Other_ptr, std._Ref_count_base *_Other_rep)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Left + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Left + 4) = _Other_rep;
		*(SelvoZa.CallbackKLines**)_Left = _Other_ptr;
	}

	/// <summary>
	/// Returns its argument unchanged; only the pointer is passed through.
	/// </summary>
	internal static SelvoZa.CodeID *ForwardCodeId(SelvoZa.CodeID *_Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Builds a CodeID at _Ptr from _Val through bbt; a null _Ptr returns at once, and _Al is not
	/// used. If bbt throws, the finally block calls delete on the target before the exception
	/// continues, so _Ptr must point to memory that delete accepts.
	/// </summary>
	internal static void ConstructCodeId(std.nh *_Al, SelvoZa.CodeID *_Ptr, SelvoZa.CodeID *_Val)
	{
		if (_Ptr == null)
		{
			return;
		}
		SelvoZa.CodeID* _Umove_begin = _Ptr;
		bool constructed = false;
		try
		{
			bbt(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			// constructed becomes true only after bbt returns, so this branch runs solely on the
			// exception path.
			if (!constructed)
			{
				delete((void*)_Umove_begin, (void*)_Ptr);
			}
		}
	}

	internal static SelvoZa.CodeID *MoveCodeId(SelvoZa.CodeID *_Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Identical to ConstructCodeId, including the bbt call and the delete on exception.
	/// </summary>
	internal static void ConstructMovedCodeId(std.nh *_Al, SelvoZa.CodeID *_Ptr, SelvoZa.CodeID *_Val)
	{
		if (_Ptr == null)
		{
			return;
		}
		SelvoZa.CodeID* _Umove_begin = _Ptr;
		bool constructed = false;
		try
		{
			bbt(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Umove_begin, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Same construct-or-delete-on-throw pattern for the 48-byte element, with cpj doing the
	/// construction and _Al ignored.
	/// </summary>
	internal static void ConstructEntry(std.nx *_Al, std.mv *_Ptr, std.mv *_Val)
	{
		if (_Ptr == null)
		{
			return;
		}
		std.mv* _Umove_begin = _Ptr;
		bool constructed = false;
		try
		{
			cpj(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Umove_begin, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Returns a default tag for any pair of pointers without reading them; the DestroyRange
	/// overloads take such a tag as their last parameter.
	/// </summary>
	internal static std._Nonscalar_ptr_iterator_tag GetIteratorCategory(SelvoZa.KLine *__unnamed000, SelvoZa.KLine *__unnamed001)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Empty body: KLine ranges get no per-element work, so _First and _Last are never
	/// dereferenced.
	/// </summary>
	internal static void DestroyRange(SelvoZa.KLine *_First, SelvoZa.KLine *_Last, std.oc *_Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
	}

	internal static std._Nonscalar_ptr_iterator_tag GetIteratorCategory(SelvoZa.CodeID *__unnamed000, SelvoZa.CodeID *__unnamed001)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Steps through CodeID elements 28 bytes at a time and passes each one to atz, reinterpreted
	/// as std.bl, with the arguments true and 0.
	/// </summary>
	internal static void DestroyRange(SelvoZa.CodeID *_First, SelvoZa.CodeID *_Last, std.no *_Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		SelvoZa.CodeID *_Ptr = _First;
		while (_Ptr != _Last)
		{
			atz((std.bl*)_Ptr, true, 0U);
			_Ptr = (SelvoZa.CodeID*)((byte*)_Ptr + 28);
		}
	}

	/// <summary>
	/// Forwards to cpn with a zero argument and a default tag and returns cpn's pointer;
	/// UninitializedMoveCodeIds makes the same call.
	/// </summary>
	internal static SelvoZa.CodeID *MoveCodeIds(SelvoZa.CodeID *_First, SelvoZa.CodeID *_Last, SelvoZa.CodeID *_Dest, std.no *_Al)
	{
		std._Nonscalar_ptr_iterator_tag _Constructed = default(std._Nonscalar_ptr_iterator_tag);
		return cpn(_First, _Last, _Dest, _Al, 0, _Constructed);
	}

	internal static std._Nonscalar_ptr_iterator_tag GetIteratorCategory(SelvoZa.FutureBiz.ContractProperty *__unnamed000, SelvoZa.FutureBiz.ContractProperty *__unnamed001)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// ContractProperty elements lie 712 bytes apart, and each is passed to cqd, the same call the
	/// single-element destroy helpers make for this type.
	/// </summary>
	internal static void DestroyRange(SelvoZa.FutureBiz.ContractProperty *_First, SelvoZa.FutureBiz.ContractProperty *_Last, std.oh *_Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		SelvoZa.FutureBiz.ContractProperty *_Ptr = _First;
		while (_Ptr != _Last)
		{
			cqd(_Ptr);
			_Ptr = (SelvoZa.FutureBiz.ContractProperty*)((byte*)_Ptr + 712);
		}
	}

	internal static std._Nonscalar_ptr_iterator_tag GetIteratorCategory(SelvoZa.QuoteServer *__unnamed000, SelvoZa.QuoteServer *__unnamed001)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// QuoteServer elements lie 240 bytes apart, and each is passed to cfg.
	/// </summary>
	internal static void DestroyRange(SelvoZa.QuoteServer *_First, SelvoZa.QuoteServer *_Last, std.ol *_Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		SelvoZa.QuoteServer *_Ptr = _First;
		while (_Ptr != _Last)
		{
			cfg(_Ptr);
			_Ptr = (SelvoZa.QuoteServer*)((byte*)_Ptr + 240);
		}
	}

	internal static std._Nonscalar_ptr_iterator_tag GetIteratorCategory(std.mv *__unnamed000, std.mv *__unnamed001)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same loop as DestroyEntries: cqc with 0 at a 48-byte stride.
	/// </summary>
	internal static void DestroyRange(std.mv *_First, std.mv *_Last, std.nz *_Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		std.mv *_Ptr = _First;
		while (_Ptr != _Last)
		{
			cqc(_Ptr, 0u);
			_Ptr = (std.mv*)((byte*)_Ptr + 48);
		}
	}

	/// <summary>
	/// Forwards to cps with a zero argument and a default tag; UninitializedMoveEntries makes the
	/// same call.
	/// </summary>
	internal static std.mv *MoveEntries(std.mv *_First, std.mv *_Last, std.mv *_Dest, std.nz *_Al)
	{
		std._Nonscalar_ptr_iterator_tag _Constructed = default(std._Nonscalar_ptr_iterator_tag);
		return cps(_First, _Last, _Dest, _Al, 0, _Constructed);
	}

	/// <summary>
	/// Destroys the member at offset 4 through cah, then calls delete on self only if bit 0 of
	/// _Flags is set. With _Flags = 1 the object is destroyed and freed; with 0 it is only
	/// destroyed. Either way the method returns self.
	/// </summary>
	internal static void *DeletingDestructor(MarketDataServerStatusNotifyWrapper *self, uint _Flags)
	{
		cah((msclr.lr*)((byte*)self + 4));
		if ((_Flags & 1U) != 0)
		{
			delete((void*)self);
		}
		return self;
	}

	/// <summary>
	/// Same shape as above; each wrapper type has its own destroy call for its offset-4 member (cam
	/// here, then cba, cbf and cbk).
	/// </summary>
	internal static void *DeletingDestructor(CallbackConractPropertysWrapper *self, uint _Flags)
	{
		cam((msclr.ls*)((byte*)self + 4));
		if ((_Flags & 1U) != 0)
		{
			delete((void*)self);
		}
		return self;
	}

	internal static void *DeletingDestructor(CallbackKLinesWrapper *self, uint _Flags)
	{
		cba((msclr.lv*)((byte*)self + 4));
		if ((_Flags & 1U) != 0)
		{
			delete((void*)self);
		}
		return self;
	}

	internal static void *DeletingDestructor(CallbackDealListsWrapper *self, uint _Flags)
	{
		cbf((msclr.lw*)((byte*)self + 4));
		if ((_Flags & 1U) != 0)
		{
			delete((void*)self);
		}
		return self;
	}

	internal static void *DeletingDestructor(CallbackTimeSalesWrapper *self, uint _Flags)
	{
		cbk((msclr.lx*)((byte*)self + 4));
		if ((_Flags & 1U) != 0)
		{
			delete((void*)self);
		}
		return self;
	}

	/// <summary>
	/// Runs only the offset-4 member destruction used by the matching DeletingDestructor, with no
	/// delete of self.
	/// </summary>
	internal static void DestructWrapper(MarketDataServerStatusNotifyWrapper *self)
	{
		cah((msclr.lr*)((byte*)self + 4));
	}

	internal static void DestructWrapper(CallbackConractPropertysWrapper *self)
	{
		cam((msclr.ls*)((byte*)self + 4));
	}

	internal static void DestructWrapper(CallbackKLinesWrapper *self)
	{
		cba((msclr.lv*)((byte*)self + 4));
	}

	internal static void DestructWrapper(CallbackDealListsWrapper *self)
	{
		cbf((msclr.lw*)((byte*)self + 4));
	}

	internal static void DestructWrapper(CallbackTimeSalesWrapper *self)
	{
		cbk((msclr.lx*)((byte*)self + 4));
	}

	/// <summary>
	/// Another copy of the CodeID pattern: bbt builds the value, and delete is called on the target
	/// only if bbt throws.
	/// </summary>
	internal static void ConstructCopiedCodeId(std.nh *_Al, SelvoZa.CodeID *_Ptr, SelvoZa.CodeID *_Val)
	{
		if (_Ptr == null)
		{
			return;
		}
		SelvoZa.CodeID* _Umove_begin = _Ptr;
		bool constructed = false;
		try
		{
			bbt(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Umove_begin, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Reads a wrapper pointer at offset 12 of self. If it is non-null, the method destroys the
	/// wrapper's offset-4 member with cah and then deletes the wrapper. The field at offset 12 is
	/// left unchanged, so each self must go through this only once.
	/// </summary>
	internal static void DeleteOwnedWrapper(std.ou *self)
	{
		MarketDataServerStatusNotifyWrapper *_Rhs;
		_Rhs = *(MarketDataServerStatusNotifyWrapper**)((byte*)self + 12);
		if (_Rhs != null)
		{
			cah((msclr.lr*)((byte*)_Rhs + 4));
			delete((void*)_Rhs);
		}
	}

	/// <summary>
	/// Same steps as the overload above, using cam for this wrapper type.
	/// </summary>
	internal static void DeleteOwnedWrapper(std.ov *self)
	{
		CallbackConractPropertysWrapper *_Rhs;
		_Rhs = *(CallbackConractPropertysWrapper**)((byte*)self + 12);
		if (_Rhs != null)
		{
			cam((msclr.ls*)((byte*)_Rhs + 4));
			delete((void*)_Rhs);
		}
	}

	internal static void DeleteOwnedWrapper(std.ox *self)
	{
		CallbackKLinesWrapper *_Rhs;
		_Rhs = *(CallbackKLinesWrapper**)((byte*)self + 12);
		if (_Rhs != null)
		{
			cba((msclr.lv*)((byte*)_Rhs + 4));
			delete((void*)_Rhs);
		}
	}

	internal static void DeleteOwnedWrapper(std.oy *self)
	{
		CallbackDealListsWrapper *_Rhs;
		_Rhs = *(CallbackDealListsWrapper**)((byte*)self + 12);
		if (_Rhs != null)
		{
			cbf((msclr.lw*)((byte*)_Rhs + 4));
			delete((void*)_Rhs);
		}
	}

	internal static void DeleteOwnedWrapper(std.oz *self)
	{
		CallbackTimeSalesWrapper *_Rhs;
		_Rhs = *(CallbackTimeSalesWrapper**)((byte*)self + 12);
		if (_Rhs != null)
		{
			cbk((msclr.lx*)((byte*)_Rhs + 4));
			delete((void*)_Rhs);
		}
	}

	/// <summary>
	/// Passes the old control pointer at offset 4 to bjf (skipped when it is null), then stores _Rx
	/// at offset 4 and _Px at offset 0, the same layout ResetPointer uses.
	/// </summary>
	internal static void SetOwnedPointer(std.mp *_Other, MarketDataServerStatusNotifyWrapper *_Px, std._Ref_count_base *_Rx)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Other + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Other + 4) = _Rx;
		*(MarketDataServerStatusNotifyWrapper**)_Other = _Px;
	}

	internal static void SetOwnedPointer(std.mq *_Other, CallbackConractPropertysWrapper *_Px, std._Ref_count_base *_Rx)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Other + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Other + 4) = _Rx;
		*(CallbackConractPropertysWrapper**)_Other = _Px;
	}

	internal static void SetOwnedPointer(std.mr *_Other, CallbackMarketDatasWrapper *_Px, std._Ref_count_base *_Rx)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Other + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Other + 4) = _Rx;
		*(CallbackMarketDatasWrapper**)_Other = _Px;
	}

	internal static void SetOwnedPointer(std.ms *_Other, CallbackKLinesWrapper *_Px, std._Ref_count_base *_Rx)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Other + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Other + 4) = _Rx;
		*(CallbackKLinesWrapper**)_Other = _Px;
	}

	internal static void SetOwnedPointer(std.mt *_Other, CallbackDealListsWrapper *_Px, std._Ref_count_base *_Rx)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Other + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Other + 4) = _Rx;
		*(CallbackDealListsWrapper**)_Other = _Px;
	}

	internal static void SetOwnedPointer(std.mu *_Other, CallbackTimeSalesWrapper *_Px, std._Ref_count_base *_Rx)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)_Other + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
		*(std._Ref_count_base**)((byte*)_Other + 4) = _Rx;
		*(CallbackTimeSalesWrapper**)_Other = _Px;
	}

	/// <summary>
	/// Same construct-or-delete-on-throw body as ConstructCodeId, with the allocator passed as
	/// self.
	/// </summary>
	internal static void AllocatorConstructCodeId(std.nh *self, SelvoZa.CodeID *_Ptr, SelvoZa.CodeID *_Val)
	{
		if (_Ptr == null)
		{
			return;
		}
		SelvoZa.CodeID* _Umove_begin = _Ptr;
		bool constructed = false;
		try
		{
			bbt(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Umove_begin, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Same pattern for the 48-byte element, using cpj.
	/// </summary>
	internal static void AllocatorConstructEntry(std.nx *self, std.mv *_Ptr, std.mv *_Val)
	{
		if (_Ptr == null)
		{
			return;
		}
		std.mv* _Umove_begin = _Ptr;
		bool constructed = false;
		try
		{
			cpj(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Umove_begin, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// KLine elements get no destruction step here, matching the empty DestroyRange.
	/// </summary>
	internal static void DestroyElement(std.oc *self, SelvoZa.KLine *_Ptr)
	{
	}

	/// <summary>
	/// Single-element form of the CodeID loop: one atz call with true and 0.
	/// </summary>
	internal static void DestroyElement(std.no *self, SelvoZa.CodeID *_Ptr)
	{
		atz((std.bl*)_Ptr, true, 0U);
	}

	internal static SelvoZa.CodeID *PassCodeId(SelvoZa.CodeID *_Src)
	{
		return _Src;
	}

	internal static SelvoZa.CodeID *UninitializedMoveCodeIds(SelvoZa.CodeID *_First, SelvoZa.CodeID *_Last, SelvoZa.CodeID *_Dest, std.no *_Al)
	{
		std._Nonscalar_ptr_iterator_tag _Constructed = default(std._Nonscalar_ptr_iterator_tag);
		return cpn(_First, _Last, _Dest, _Al, 0, _Constructed);
	}

	/// <summary>
	/// Writes _Src into *_Dest and returns _Dest, not the stored value.
	/// </summary>
	internal static SelvoZa.CodeID **StorePointer(SelvoZa.CodeID **_Dest, SelvoZa.CodeID *_Src)
	{
		*_Dest = _Src;
		return _Dest;
	}

	internal static void DestroyElement(std.oh *self, SelvoZa.FutureBiz.ContractProperty *_Ptr)
	{
		cqd(_Ptr);
	}

	internal static void DestroyElement(std.ol *self, SelvoZa.QuoteServer *_Ptr)
	{
		cfg(_Ptr);
	}

	internal static void DestroyElement(std.nz *self, std.mv *_Ptr)
	{
		cqc(_Ptr, 0u);
	}

	internal static std.mv *PassEntry(std.mv *_Src)
	{
		return _Src;
	}

	internal static std.mv *UninitializedMoveEntries(std.mv *_First, std.mv *_Last, std.mv *_Dest, std.nz *_Al)
	{
		std._Nonscalar_ptr_iterator_tag _Constructed = default(std._Nonscalar_ptr_iterator_tag);
		return cps(_First, _Last, _Dest, _Al, 0, _Constructed);
	}

	internal static std.mv **StorePointer(std.mv **_Dest, std.mv *_Src)
	{
		*_Dest = _Src;
		return _Dest;
	}

	/// <summary>
	/// No-op for KLine, consistent with DestroyElement and TraitsDestroy for that type.
	/// </summary>
	internal static void DestroyAllocated(std.nf *_Al, SelvoZa.KLine *_Ptr)
	{
	}

	internal static void DestroyAllocated(std.nh *_Al, SelvoZa.CodeID *_Ptr)
	{
		atz((std.bl*)_Ptr, true, 0U);
	}

	/// <summary>
	/// Ignores its argument and returns null.
	/// </summary>
	internal static SelvoZa.CodeID *NullPointer(SelvoZa.CodeID *__unnamed000)
	{
		return null;
	}

	internal static void DestroyAllocated(std.nt *_Al, SelvoZa.FutureBiz.ContractProperty *_Ptr)
	{
		cqd(_Ptr);
	}

	internal static void DestroyAllocated(std.nv *_Al, SelvoZa.QuoteServer *_Ptr)
	{
		cfg(_Ptr);
	}

	internal static void DestroyAllocated(std.nx *_Al, std.mv *_Ptr)
	{
		cqc(_Ptr, 0u);
	}

	internal static std.mv *NullPointer(std.mv *__unnamed000)
	{
		return null;
	}

	internal static void TraitsDestroy(std.nf *_Al, SelvoZa.KLine *_Ptr)
	{
	}

	internal static void TraitsDestroy(std.nh *_Al, SelvoZa.CodeID *_Ptr)
	{
		atz((std.bl*)_Ptr, true, 0U);
	}

	/// <summary>
	/// Same body as ConstructCodeId, but takes the std.no allocator type.
	/// </summary>
	internal static void ConstructCodeId(std.no *_Al, SelvoZa.CodeID *_Ptr, SelvoZa.CodeID *_Val)
	{
		if (_Ptr == null)
		{
			return;
		}
		SelvoZa.CodeID* _Umove_begin = _Ptr;
		bool constructed = false;
		try
		{
			bbt(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Umove_begin, (void*)_Ptr);
			}
		}
	}

	internal static void TraitsDestroy(std.nt *_Al, SelvoZa.FutureBiz.ContractProperty *_Ptr)
	{
		cqd(_Ptr);
	}

	internal static void TraitsDestroy(std.nv *_Al, SelvoZa.QuoteServer *_Ptr)
	{
		cfg(_Ptr);
	}

	internal static void TraitsDestroy(std.nx *_Al, std.mv *_Ptr)
	{
		cqc(_Ptr, 0u);
	}

	/// <summary>
	/// Destroys the CodeID with atz(true, 0) and deletes it only when bit 0 of _Flags is set;
	/// returns self in both cases.
	/// </summary>
	internal static void *DeletingDestructor(SelvoZa.CodeID *self, uint _Flags)
	{
		atz((std.bl*)self, true, 0U);
		if ((_Flags & 1U) != 0)
		{
			delete((void*)self);
		}
		return self;
	}

	/// <summary>
	/// The ContractProperty overload and the QuoteServer overload below follow the same flag rule,
	/// with cqd and cfg as the destroy step.
	/// </summary>
	internal static void *DeletingDestructor(SelvoZa.FutureBiz.ContractProperty *self, uint _Flags)
	{
		cqd(self);
		if ((_Flags & 1U) != 0)
		{
			delete((void*)self);
		}
		return self;
	}

	internal static void *DeletingDestructor(SelvoZa.QuoteServer *self, uint _Flags)
	{
		cfg(self);
		if ((_Flags & 1U) != 0)
		{
			delete((void*)self);
		}
		return self;
	}

	/// <summary>
	/// These four overloads cast self to ContractPropertyBase and call blw. The pointer cast
	/// reinterprets the address without adjusting it, so the base part is taken to start at offset
	/// 0 of each derived kind.
	/// </summary>
	internal static void DestructContractProperty(SelvoZa.FutureBiz.ContractPropertyFuture *self)
	{
		blw((SelvoZa.FutureBiz.ContractPropertyBase*)self);
	}

	internal static void DestructContractProperty(SelvoZa.FutureBiz.ContractPropertyStock *self)
	{
		blw((SelvoZa.FutureBiz.ContractPropertyBase*)self);
	}

	internal static void DestructContractProperty(SelvoZa.FutureBiz.ContractPropertyOption *self)
	{
		blw((SelvoZa.FutureBiz.ContractPropertyBase*)self);
	}

	internal static void DestructContractProperty(SelvoZa.FutureBiz.ContractPropertyForeign *self)
	{
		blw((SelvoZa.FutureBiz.ContractPropertyBase*)self);
	}

	internal static SelvoZa.CodeID *ForwardCodeIdArgument(SelvoZa.CodeID *_Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same construct-or-delete-on-throw body as ConstructCodeId.
	/// </summary>
	internal static void ConstructForwardedCodeId(std.nh *_Al, SelvoZa.CodeID *_Ptr, SelvoZa.CodeID *_Val)
	{
		if (_Ptr == null)
		{
			return;
		}
		SelvoZa.CodeID* _Umove_begin = _Ptr;
		bool constructed = false;
		try
		{
			bbt(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Umove_begin, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Same body as ConstructCodeId once more.
	/// </summary>
	internal static void TraitsConstructCodeId(std.nh *_Al, SelvoZa.CodeID *_Ptr, SelvoZa.CodeID *_Val)
	{
		if (_Ptr == null)
		{
			return;
		}
		SelvoZa.CodeID* _Umove_begin = _Ptr;
		bool constructed = false;
		try
		{
			bbt(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Umove_begin, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Treats offset 4 of self as the GC root. The call goes out only when ToSafeBool returns
	/// non-null, and the item passes through bpg before OnOrderMornitorItem receives it.
	/// </summary>
	internal static void ForwardOrderMonitorItem(CppBllWrapper.CChuringToolCallbackWrapper *self, SelvoZa.Strategy.MonitorItem *item)
	{
		msclr.jv *_Rhs;
		_Rhs = (msclr.jv*)((byte*)self + 4);
		if (ToSafeBool(_Rhs) != null)
		{
			bll((jx*)_Rhs).OnOrderMornitorItem(bpg(item));
		}
	}

	/// <summary>
	/// Same guard as ForwardOrderMonitorItem; corder passes through bpd and is delivered to
	/// OnConditionOrder.
	/// </summary>
	internal static void ForwardConditionOrder(CppBllWrapper.CChuringToolCallbackWrapper *self, SelvoZa.Strategy.ConditionOrderData *corder)
	{
		msclr.jv *_Rhs;
		_Rhs = (msclr.jv*)((byte*)self + 4);
		if (ToSafeBool(_Rhs) != null)
		{
			bll((jx*)_Rhs).OnConditionOrder(bpd(corder));
		}
	}

	/// <summary>
	/// Allocates a GCHandle for _ptr and stores the handle's raw value in the first word of self.
	/// The handle keeps the object reachable by the collector until it is freed, and this method
	/// does not free it.
	/// </summary>
	internal static msclr.jv *InitGcRoot(msclr.jv *self, CppBllWrapper.IChuringToolCallbackClr _ptr)
	{
		System.IntPtr intPtr;
		intPtr = (System.IntPtr)GCHandle.Alloc((object)_ptr);
		*(void**)self = intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// Resolves the stored root to the managed interface through bll, the same call the forwarding
	/// methods use.
	/// </summary>
	internal static CppBllWrapper.IChuringToolCallbackClr GetTarget(msclr.jv *self)
	{
		return bll((jx*)self);
	}

	/// <summary>
	/// Maps whether bll yields a non-null target to one of two msclr._detail_class markers:
	/// _safe_true if it does, _safe_false otherwise. Callers in this class compare the result to
	/// null.
	/// </summary>
	internal static string ToSafeBool(msclr.jv *self)
	{
		bool flag;
		if (bll((jx*)self) != null)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		string result;
		if (flag)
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
	/// Same GCHandle allocation as InitGcRoot, but writes into a jx slot instead of msclr.jv; both
	/// store the handle pointer in the first word.
	/// </summary>
	internal static jx *InitAutoGcRoot(jx *self, CppBllWrapper.IChuringToolCallbackClr t)
	{
		System.IntPtr intPtr;
		intPtr = (System.IntPtr)GCHandle.Alloc((object)t);
		*(void**)self = intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// Returns null for any iterator.
	/// </summary>
	internal static std._Container_base0 *GetContainer(std._Iterator_base0 *__unnamed000)
	{
		return null;
	}

	/// <summary>
	/// Passes self, viewed as std.exception, to efr.
	/// </summary>
	internal static void DestructBadWeakPtr(std.bad_weak_ptr *self)
	{
		efr((std.exception*)self);
	}

	/// <summary>
	/// Orders CodeIDs. Equal addresses compare false; otherwise bvj is tried in both directions,
	/// and only when neither returns true is the int at offset 24 compared. Example: if bvj is
	/// false both ways and the ints are 3 and 7, the result is true, and swapping the arguments
	/// gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CodeIdLess(SelvoZa.CodeID *_Left, SelvoZa.CodeID *_Right)
	{
		// An object compared with itself must give false for a strict ordering, and this check
		// also skips both bvj calls.
		if (_Left == _Right)
		{
			return false;
		}
		if (bvj((std.bl*)_Left, (std.bl*)_Right))
		{
			return true;
		}
		if (bvj((std.bl*)_Right, (std.bl*)_Left))
		{
			return false;
		}
		// Tie-breaker: offset 24 is the last 4 bytes of the 28-byte CodeID stride.
		return *(int*)((byte*)_Left + 24) < *(int*)((byte*)_Right + 24);
	}

	/// <summary>
	/// Nulls both words; Destruct then passes self to ctm as std.pz.
	/// </summary>
	internal static std.pq *Construct(std.pq *self)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		return self;
	}

	internal static void Destruct(std.pq *self)
	{
		ctm((std.pz*)self);
	}

	/// <summary>
	/// Starts from a null pair so cvl writes into a defined state, then cvl takes _Other's contents
	/// through the std.qa view.
	/// </summary>
	[SpecialName]
	internal static std.pm *Construct(std.pm *self, std.pm *_Other)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		cvl((std.qa*)self, (std.qa*)_Other);
		return self;
	}

	/// <summary>
	/// Passes the control pointer at offset 4 to bjf when it is present; neither field is cleared.
	/// </summary>
	internal static void Destruct(std.pm *self)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)self + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
	}

	internal static SelvoZa.ITradeCenter *Get(std.pm *self)
	{
		return *(SelvoZa.ITradeCenter**)self;
	}

	/// <summary>
	/// True when the object pointer at offset 0 is non-null; the control word is not checked.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSet(std.pm *self)
	{
		bool flag;
		if (*(void**)self == null)
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// After nulling both words, stores cuw's result at offset 0; cuw therefore sees self with both
	/// words null.
	/// </summary>
	internal static std.pp *Construct(std.pp *self)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		*(void**)self = cuw((std.qd*)self);
		return self;
	}

	/// <summary>
	/// Hands the insert to cvn with the flag false, _Val and agg, and returns the caller's _Where
	/// rather than anything cvn produces.
	/// </summary>
	internal static std.pt *Insert(std.pp *self, std.pt *_Where, SelvoZa.CodeID *_Val)
	{
		cvn((std.pu*)self, _Where, false, _Val, agg);
		return _Where;
	}

	/// <summary>
	/// Copies the word at offset 0 of self into _Where; the constructors fill this same word from
	/// cuw.
	/// </summary>
	internal static std.pj *Begin(std.pu *self, std.pj *_Where)
	{
		*(void**)_Where = *(void**)self;
		return _Where;
	}

	/// <summary>
	/// The count is the uint at offset 4, which Construct sets to zero, so a new instance reports
	/// 0.
	/// </summary>
	internal static uint Size(std.pu *self)
	{
		return *(uint*)((byte*)self + 4);
	}

	/// <summary>
	/// Nulls three words; Tidy reads the first two and clears all three.
	/// </summary>
	internal static std.iv *Construct(std.iv *self)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		*(void**)((byte*)self + 8) = null;
		return self;
	}

	internal static void Destruct(std.iv *self)
	{
		Tidy(self);
	}

	/// <summary>
	/// Same null-then-copy pattern as the std.pm copy constructor, using cvm on std.qg views.
	/// </summary>
	[SpecialName]
	internal static std.pn *Construct(std.pn *self, std.pn *_Other)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		cvm((std.qg*)self, (std.qg*)_Other);
		return self;
	}

	internal static void Destruct(std.pn *self)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)self + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
	}

	/// <summary>
	/// Like the other Get overloads, returns the word at offset 0 cast to its pointee type and
	/// leaves the control word untouched.
	/// </summary>
	internal static SelvoZa.IMarketDataCenter *Get(std.pn *self)
	{
		return *(SelvoZa.IMarketDataCenter**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSet(std.pn *self)
	{
		bool flag;
		if (*(void**)self == null)
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		return flag;
	}

	internal static SelvoZa.CallbackMarketDatas *Get(std.mr *self)
	{
		return *(SelvoZa.CallbackMarketDatas**)self;
	}

	internal static void Destruct(std.pr *self)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)self + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
	}

	/// <summary>
	/// Unlike Begin(std.pu), this reads the word at offset 4 of self.
	/// </summary>
	internal static std.pv *Begin(std.mz *self, std.pv *_Where)
	{
		*(void**)_Where = *(void**)((byte*)self + 4);
		return _Where;
	}

	internal static SelvoZa.CallbackConractPropertys *Get(std.mq *self)
	{
		return *(SelvoZa.CallbackConractPropertys**)self;
	}

	internal static SelvoZa.MarketDataServerStatusNotify *Get(std.mp *self)
	{
		return *(SelvoZa.MarketDataServerStatusNotify**)self;
	}

	/// <summary>
	/// Calls delete on the pointer held at offset 0 without clearing it; Destruct(std.px) and
	/// Destruct(std.qd) do the same.
	/// </summary>
	internal static void Destruct(std.pw *self)
	{
		delete(*(void**)self);
	}

	internal static void Destruct(std.px *self)
	{
		delete(*(void**)self);
	}

	internal static std.py *Construct(std.py *self)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		return self;
	}

	/// <summary>
	/// Passes self to ctm as std.pz, as Destruct(std.pq) does.
	/// </summary>
	internal static void Destruct(std.py *self)
	{
		ctm((std.pz*)self);
	}

	internal static void Destruct(std.pz *self)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)self + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
	}

	internal static std.qa *Construct(std.qa *self)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		return self;
	}

	internal static SelvoZa.ITradeCenter *Get(std.qa *self)
	{
		return *(SelvoZa.ITradeCenter**)self;
	}

	internal static void Destruct(std.qa *self)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)self + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
	}

	/// <summary>
	/// _Parg and _Al are not read; the body matches Construct(std.pp): both words nulled, then
	/// cuw's result stored at offset 0.
	/// </summary>
	internal static std.pu *Construct(std.pu *self, std.qb *_Parg, std.nh *_Al)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		*(void**)self = cuw((std.qd*)self);
		return self;
	}

	internal static std.pt *Insert(std.pu *self, std.pt *_Where, SelvoZa.CodeID *_Val)
	{
		cvn(self, _Where, false, _Val, agg);
		return _Where;
	}

	/// <summary>
	/// Returns the head word at offset 0 reinterpreted as a pointer to a node pointer.
	/// </summary>
	internal static std.qc **GetHead(std.pu *self)
	{
		return (std.qc**)*(void**)self;
	}

	internal static void Destruct(std.qd *self)
	{
		delete(*(void**)self);
	}

	/// <summary>
	/// Acts only when the first word is non-null, so an empty or already tidied instance is left
	/// alone. In order, it calls efg on the container view, runs ctr over the range from the first
	/// word to the second, deletes the storage and then nulls all three words, so a later Tidy or
	/// Destruct sees an empty instance.
	/// </summary>
	internal static void Tidy(std.iv *self)
	{
		if (*(void**)self != null)
		{
			efg((std._Container_base0*)self);
			ctr(self, *(void**)self, *(void**)((byte*)self + 4));
			// The storage is deleted only after ctr has run over its elements; swapping these
			// steps would hand ctr freed memory.
			delete(*(void**)self);
			*(void**)self = null;
			*(void**)((byte*)self + 4) = null;
			*(void**)((byte*)self + 8) = null;
		}
	}

	/// <summary>
	/// Returns self without writing any field.
	/// </summary>
	internal static std.qe *Construct(std.qe *self)
	{
		return self;
	}

	/// <summary>
	/// Ignores the second argument and nulls three words.
	/// </summary>
	internal static std.qf *Construct(std.qf *self, std.qe *__unnamed001)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		*(void**)((byte*)self + 8) = null;
		return self;
	}

	internal static std.qg *Construct(std.qg *self)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		return self;
	}

	internal static SelvoZa.IMarketDataCenter *Get(std.qg *self)
	{
		return *(SelvoZa.IMarketDataCenter**)self;
	}

	internal static void Destruct(std.qg *self)
	{
		std._Ref_count_base* _Rep;
		_Rep = *(std._Ref_count_base**)((byte*)self + 4);
		if (_Rep != null)
		{
			bjf((uint)_Rep);
		}
	}

	/// <summary>
	/// Stores only the node pointer; _Plist is ignored.
	/// </summary>
	internal static std.pj *Construct(std.pj *self, std.qc *_Pnode, std.qh *_Plist)
	{
		*(std.qc**)self = _Pnode;
		return self;
	}

	internal static SelvoZa.CallbackMarketDatas *Get(std.nk *self)
	{
		return *(SelvoZa.CallbackMarketDatas**)self;
	}

	/// <summary>
	/// Stores only the element pointer; _Pvector is ignored.
	/// </summary>
	internal static std.pv *Construct(std.pv *self, SelvoZa.CodeID *_Parg, std._Container_base0 *_Pvector)
	{
		*(SelvoZa.CodeID**)self = _Parg;
		return self;
	}

	internal static SelvoZa.CallbackConractPropertys *Get(std.nj *self)
	{
		return *(SelvoZa.CallbackConractPropertys**)self;
	}

	internal static SelvoZa.MarketDataServerStatusNotify *Get(std.ni *self)
	{
		return *(SelvoZa.MarketDataServerStatusNotify**)self;
	}

	internal static std.pz *Construct(std.pz *self)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		return self;
	}

	/// <summary>
	/// Same as Construct(std.pu): both words nulled, then cuw's result stored at offset 0; the
	/// unnamed argument and _Al are not read.
	/// </summary>
	internal static std.pw *Construct(std.pw *self, std.qb *__unnamed000, std.nh *_Al)
	{
		*(void**)self = null;
		*(void**)((byte*)self + 4) = null;
		*(void**)self = cuw((std.qd*)self);
		return self;
	}

	/// <summary>
	/// Deletes the node; self is not read.
	/// </summary>
	internal static void FreeNode(std.qd *self, std.qc *_Pnode)
	{
		delete((void*)_Pnode);
	}

	/// <summary>
	/// Reinterprets the node address as the address of its first word, so that word is read and
	/// written as the link to another node.
	/// </summary>
	internal static std.qc **NextNodeReference(std.qc *_Pnode)
	{
		return (std.qc**)_Pnode;
	}
}
