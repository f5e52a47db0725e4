/*
 * Passes events from a native trading core to a managed ITradeDataCallbackClr listener, and gives
 * raw-memory access to the native objects involved. Each Forward method takes a lock on an object
 * read from a field of the native callback object. It then checks the listener kept in the next
 * field, converts the native record with a helper such as bnf, bob or boc, and calls the matching
 * On... method while the lock is still held. The listener slot holds a GCHandle stored as a raw
 * IntPtr: AutoRootConstruct or GcRootConstruct must fill it before AutoRootReplace or GcRootAssign
 * can retarget it. The other helpers read fixed layouts with 4-byte pointers: vectors (begin, end,
 * capacity), iterators, two-field shared pointers (object, counter), and the service object cached
 * in amx.
 */
using System.Runtime.InteropServices;
using System;
using msclr;
using SelvoZa.FutureBiz;

namespace CppBllWrapper
{
    internal unsafe partial class Module1
    {
        /// <summary>
        /// Login result path: converts the native login id with bnf and the result block with bne,
        /// then calls OnUserLogin. The conversion and the call both happen inside the lock, so the
        /// listener cannot be swapped halfway through a callback.
        /// </summary>
        internal static unsafe void ForwardUserLogin(CTradeDataCallbackWrapper* callback, SelvoZa.InterLoginId* tradeId, RetData* rsp)
        {
            // Uses offset 12 for the lock source and 16 for the listener, as ForwardChangePassword
            // does. Most other callbacks use 4 and 8, and the Del callbacks use 8 and 12. Keep
            // each pair matched to its method when changing the callback layout.
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 12))))
            {
                // The slot at this offset is a GCHandle root. The value dma returns for it is the
                // managed listener, the same value AutoRootGet returns.
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 16);
                // With no listener attached, the native data is never converted, so nothing
                // managed is allocated for a dropped event.
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                // bnf is called before OnUserLogin, so the managed id exists before the listener
                // runs.
                CppBllWrapper.InterLoginId loginId = bnf(tradeId);
                dma((sc*)listener).OnUserLogin(loginId, bne(rsp));
            }
        }

        /// <summary>
        /// Converts the native capital record with bob and passes it to OnAddAccount.
        /// ForwardDelAccount uses the same converter but different field offsets.
        /// </summary>
        internal static unsafe void ForwardAddAccount(CTradeDataCallbackWrapper* callback, SelvoZa.Capital* capital)
        {
            // Uses the 4/8 lock and listener pair shared by most of the add and response
            // callbacks.
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.Capital account = bob(capital);
                dma((sc*)listener).OnAddAccount(account);
            }
        }

        /// <summary>
        /// Same shape and same offsets (12 and 16) as ForwardUserLogin; only the listener method
        /// differs.
        /// </summary>
        internal static unsafe void ForwardChangePassword(CTradeDataCallbackWrapper* callback, SelvoZa.InterLoginId* tradeId, RetData* rsp)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 12))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 16);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.InterLoginId loginId = bnf(tradeId);
                dma((sc*)listener).OnChangePassword(loginId, bne(rsp));
            }
        }

        /// <summary>
        /// Logout carries no result block, so only the id is converted with bnf.
        /// </summary>
        internal static unsafe void ForwardUserLogout(CTradeDataCallbackWrapper* callback, SelvoZa.InterLoginId* tradeAccId)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.InterLoginId loginId = bnf(tradeAccId);
                dma((sc*)listener).OnUserLogout(loginId);
            }
        }

        /// <summary>
        /// Forwards a new position record converted by bod, but only when the int at byte offset 64
        /// of the native record is non-zero.
        /// </summary>
        internal static unsafe void ForwardAddPositionSize(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.PositionSizeEx* ps)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                // A zero int at offset 64 drops the event after the listener check, so bod is
                // never called for it. ForwardDelPositionSize has no such check.
                if (*(int*)((byte*)ps + 64) == 0)
                {
                    return;
                }
                CppBllWrapper.FutureBiz.PositionSizeRecord record = bod(ps);
                dma((sc*)listener).OnAddPositionsize(record);
            }
        }

        /// <summary>
        /// Forwards a new order converted by boc. The same offset-64 test as for positions decides
        /// whether it is passed on.
        /// </summary>
        internal static unsafe void ForwardAddOrder(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.Order* order)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                // A zero value here returns before boc runs. ForwardDelOrder converts and forwards
                // without this test.
                if (*(int*)((byte*)order + 64) == 0)
                {
                    return;
                }
                CppBllWrapper.FutureBiz.Order managedOrder = boc(order);
                dma((sc*)listener).OnAddOrder(managedOrder);
            }
        }

        /// <summary>
        /// Insert-order response: the request is converted with bnx and the result with bne, in
        /// that order, before OnRspInsertOrder is called. nRequestId is not passed to the listener.
        /// </summary>
        internal static unsafe void ForwardRspInsertOrder(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.PlaceOrder* order, RetData* rsp, int nRequestId)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.FutureBiz.PlaceOrder placeOrder = bnx(order);
                CppBllWrapper.RspResult result = bne(rsp);
                dma((sc*)listener).OnRspInsertOrder(placeOrder, result);
            }
        }

        /// <summary>
        /// Converts the native Deal with boe into a managed Trade and calls OnAddTrade.
        /// </summary>
        internal static unsafe void ForwardAddTrade(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.Deal* trade)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.FutureBiz.Trade managedTrade = boe(trade);
                dma((sc*)listener).OnAddTrade(managedTrade);
            }
        }

        /// <summary>
        /// Converts a trade account id with bnh and calls OnAddTradeAccount.
        /// </summary>
        internal static unsafe void ForwardAddTradeAccount(CTradeDataCallbackWrapper* callback, SelvoZa.TradeAccountID* tradeAccount)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.TradeAccountID accountId = bnh(tradeAccount);
                dma((sc*)listener).OnAddTradeAccount(accountId);
            }
        }

        /// <summary>
        /// Cancel response: boi converts the native cancel record and bne the result; both are
        /// passed to OnRspCancelOrder.
        /// </summary>
        internal static unsafe void ForwardRspCancelOrder(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.CancelOrderRsp* order, RetData* rsp)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.FutureBiz.CancelOrderRsp cancelResponse = boi(order);
                CppBllWrapper.RspResult result = bne(rsp);
                dma((sc*)listener).OnRspCancelOrder(cancelResponse, result);
            }
        }

        internal static unsafe void ForwardCodeIdList(CTradeDataCallbackWrapper* callback, SelvoZa.CodeID* codeIdList)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                AutoRootToSafeBool((msclr.sb*)((byte*)callback + 8));
            }
        }

        /// <summary>
        /// Error-only response: just the result block is converted with bne and passed to
        /// OnRspError.
        /// </summary>
        internal static unsafe void ForwardRspError(CTradeDataCallbackWrapper* callback, RetData* rsp)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.RspResult result = bne(rsp);
                dma((sc*)listener).OnRspError(result);
            }
        }

        /// <summary>
        /// Delete callbacks use offset 8 for the lock source and 12 for the listener, unlike the
        /// add callbacks that carry the same record types.
        /// </summary>
        internal static unsafe void ForwardDelAccount(CTradeDataCallbackWrapper* callback, SelvoZa.Capital* capital)
        {
            // The lock is held while bob converts the record and OnDelAccount runs.
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 8))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 12);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                dma((sc*)listener).OnDelAccount(bob(capital));
            }
        }

        /// <summary>
        /// Converts with boc and calls OnDelOrder. There is no offset-64 test, so every deleted
        /// order reaching a listener is forwarded.
        /// </summary>
        internal static unsafe void ForwardDelOrder(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.Order* orders)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 8))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 12);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                dma((sc*)listener).OnDelOrder(boc(orders));
            }
        }

        /// <summary>
        /// Converts with bod and calls OnDelPositionsize without the offset-64 test that
        /// ForwardAddPositionSize applies.
        /// </summary>
        internal static unsafe void ForwardDelPositionSize(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.PositionSizeEx* ps)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 8))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 12);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                dma((sc*)listener).OnDelPositionsize(bod(ps));
            }
        }

        /// <summary>
        /// Converts the native Deal with boe and calls OnDelTrade, using the 8/12 offset pair.
        /// </summary>
        internal static unsafe void ForwardDelTrade(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.Deal* trade)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 8))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 12);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                dma((sc*)listener).OnDelTrade(boe(trade));
            }
        }

        /// <summary>
        /// Converts the bank transfer field with bqs and calls OnRspBankCard.
        /// </summary>
        internal static unsafe void ForwardRspBankCard(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.TransferBankField* rsp)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                dma((sc*)listener).OnRspBankCard(bqs(rsp));
            }
        }

        /// <summary>
        /// Passes the result of a future-to-bank transfer, converted by bne, to
        /// OnRspFromFutureToBankByFuture.
        /// </summary>
        internal static unsafe void ForwardRspFutureToBank(CTradeDataCallbackWrapper* callback, RetData* rsp)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.RspResult result = bne(rsp);
                dma((sc*)listener).OnRspFromFutureToBankByFuture(result);
            }
        }

        /// <summary>
        /// Mirror of ForwardRspFutureToBank for the bank-to-future direction.
        /// </summary>
        internal static unsafe void ForwardRspBankToFuture(CTradeDataCallbackWrapper* callback, RetData* rsp)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                CppBllWrapper.RspResult result = bne(rsp);
                dma((sc*)listener).OnRspFromBankToFutureByFuture(result);
            }
        }

        internal static unsafe void HandleTradeAccountId(CTradeDataCallbackWrapper* callback, SelvoZa.TradeAccountID* tradeAccId)
        {
        }

        /// <summary>
        /// Converts the account register field with bqw and calls OnRspQryAccountregister.
        /// </summary>
        internal static unsafe void ForwardRspQryAccountRegister(CTradeDataCallbackWrapper* callback, SelvoZa.FutureBiz.AccountregisterField* rsp)
        {
            using (new msclr.@lock(cdd((mg*)((byte*)callback + 4))))
            {
                msclr.sb* listener = (msclr.sb*)((byte*)callback + 8);
                if (AutoRootToSafeBool(listener) == null)
                {
                    return;
                }
                dma((sc*)listener).OnRspQryAccountregister(bqw(rsp));
            }
        }

        /// <summary>
        /// Allocates a new normal GCHandle for target and writes its IntPtr into the first
        /// pointer-sized field of root. Call this once per slot, before any assign or read, because
        /// the other helpers expect a valid handle there.
        /// </summary>
        internal static unsafe msclr.sb* AutoRootConstruct(msclr.sb* root, CppBllWrapper.ITradeDataCallbackClr target)
        {
            *(IntPtr*)root = GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return root;
        }

        /// <summary>
        /// Both assignment entry points go through AutoRootReplace and return root so calls can be
        /// chained.
        /// </summary>
        internal static unsafe msclr.sb* AutoRootAssign(msclr.sb* root, CppBllWrapper.ITradeDataCallbackClr target)
        {
            AutoRootReplace(root, target);
            return root;
        }

        /// <summary>
        /// Reads the listener held by the root slot; it can be null after a null has been assigned.
        /// </summary>
        internal static unsafe CppBllWrapper.ITradeDataCallbackClr AutoRootGet(msclr.sb* root)
        {
            return dma((sc*)root);
        }

        /// <summary>
        /// Chooses between the two _safe_ values of msclr._detail_class depending on whether a
        /// listener is present. Callers only compare the result with null.
        /// </summary>
        internal static unsafe string AutoRootToSafeBool(msclr.sb* root)
        {
            if (dma((sc*)root) != null)
            {
                return msclr._detail_class._safe_true;
            }
            return msclr._detail_class._safe_false;
        }

        /// <summary>
        /// Order vectors keep the begin pointer at offset 0 and the end pointer at offset 4; these
        /// two helpers copy one of them into a one-pointer iterator.
        /// </summary>
        internal static unsafe std.td* OrderVectorBegin(std.sj* vector, std.td* iterator)
        {
            *(SelvoZa.FutureBiz.Order**)iterator = *(SelvoZa.FutureBiz.Order**)vector;
            return iterator;
        }

        internal static unsafe std.td* OrderVectorEnd(std.sj* vector, std.td* iterator)
        {
            *(SelvoZa.FutureBiz.Order**)iterator = *(SelvoZa.FutureBiz.Order**)((byte*)vector + 4);
            return iterator;
        }

        internal static unsafe SelvoZa.FutureBiz.Order* OrderIteratorDereference(std.td* iterator)
        {
            return *(SelvoZa.FutureBiz.Order**)iterator;
        }

        /// <summary>
        /// Moves the iterator forward by one Order element of 320 bytes. For example, a vector with
        /// begin B and end B+640 yields B, then B+320, and then stops when B+640 equals end.
        /// </summary>
        internal static unsafe std.td* OrderIteratorIncrement(std.td* iterator)
        {
            *(byte**)iterator += 320;
            return iterator;
        }

        /// <summary>
        /// Iterators are compared by the address they hold, so two iterators over different vectors
        /// compare equal only at the same address.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool OrderIteratorNotEquals(std.td* iterator, std.td* _Right)
        {
            return *(SelvoZa.FutureBiz.Order**)iterator != *(SelvoZa.FutureBiz.Order**)_Right;
        }

        /// <summary>
        /// Same layout as the Order vector helpers, with Deal elements.
        /// </summary>
        internal static unsafe std.te* DealVectorBegin(std.si* vector, std.te* iterator)
        {
            *(SelvoZa.FutureBiz.Deal**)iterator = *(SelvoZa.FutureBiz.Deal**)vector;
            return iterator;
        }

        internal static unsafe std.te* DealVectorEnd(std.si* vector, std.te* iterator)
        {
            *(SelvoZa.FutureBiz.Deal**)iterator = *(SelvoZa.FutureBiz.Deal**)((byte*)vector + 4);
            return iterator;
        }

        internal static unsafe SelvoZa.FutureBiz.Deal* DealIteratorDereference(std.te* iterator)
        {
            return *(SelvoZa.FutureBiz.Deal**)iterator;
        }

        /// <summary>
        /// Moves forward by one Deal element of 272 bytes; with begin B and three elements, end is
        /// B+816.
        /// </summary>
        internal static unsafe std.te* DealIteratorIncrement(std.te* iterator)
        {
            *(byte**)iterator += 272;
            return iterator;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool DealIteratorNotEquals(std.te* iterator, std.te* _Right)
        {
            return *(SelvoZa.FutureBiz.Deal**)iterator != *(SelvoZa.FutureBiz.Deal**)_Right;
        }

        /// <summary>
        /// Same behaviour as AutoRootAssign.
        /// </summary>
        internal static unsafe msclr.sb* AutoRootAssignFrom(msclr.sb* root, CppBllWrapper.ITradeDataCallbackClr target)
        {
            AutoRootReplace(root, target);
            return root;
        }

        /// <summary>
        /// Same handle allocation as AutoRootConstruct, for a slot typed sc*.
        /// </summary>
        internal static unsafe sc* GcRootConstruct(sc* root, CppBllWrapper.ITradeDataCallbackClr target)
        {
            *(IntPtr*)root = GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return root;
        }

        /// <summary>
        /// Stores _Parg as the iterator position; the container argument is not read.
        /// </summary>
        internal static unsafe std.td* OrderIteratorConstruct(std.td* iterator, SelvoZa.FutureBiz.Order* _Parg, std._Container_base0* _Pvector)
        {
            *(SelvoZa.FutureBiz.Order**)iterator = _Parg;
            return iterator;
        }

        /// <summary>
        /// Address equality, the inverse of OrderIteratorNotEquals.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool OrderIteratorEquals(std.td* iterator, std.td* _Right)
        {
            return *(SelvoZa.FutureBiz.Order**)iterator == *(SelvoZa.FutureBiz.Order**)_Right;
        }

        /// <summary>
        /// Stores _Parg as the position of a Deal iterator; as for Orders, the container argument
        /// is not read.
        /// </summary>
        internal static unsafe std.te* DealIteratorConstruct(std.te* iterator, SelvoZa.FutureBiz.Deal* _Parg, std._Container_base0* _Pvector)
        {
            *(SelvoZa.FutureBiz.Deal**)iterator = _Parg;
            return iterator;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool DealIteratorEquals(std.te* iterator, std.te* _Right)
        {
            return *(SelvoZa.FutureBiz.Deal**)iterator == *(SelvoZa.FutureBiz.Deal**)_Right;
        }

        /// <summary>
        /// Replaces the listener held by root. Assigning the object already held does nothing.
        /// Otherwise the old listener is disposed if it implements IDisposable, and then the
        /// existing handle is retargeted.
        /// </summary>
        internal static unsafe void AutoRootReplace(msclr.sb* root, CppBllWrapper.ITradeDataCallbackClr newTarget)
        {
            // Compared as object references, so an equal but distinct listener still counts as a
            // replacement.
            if ((object)dma((sc*)root) != (object)newTarget)
            {
                // When the slot holds null there is nothing to dispose, and only the retarget
                // runs.
                if (dma((sc*)root) != null)
                {
                    IDisposable disposable = dma((sc*)root) as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                // The handle allocated at construction is reused, so replacing a listener never
                // frees or allocates a handle.
                GcRootAssign((sc*)root, newTarget);
            }
        }

        internal static unsafe void OrderIteratorCompat(std.td* iterator, std.td* other)
        {
        }

        internal static unsafe void DealIteratorCompat(std.te* iterator, std.te* other)
        {
        }

        /// <summary>
        /// Retargets the existing handle stored in root. The slot must already hold a handle from
        /// AutoRootConstruct or GcRootConstruct.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Security.SecurityCritical]
        internal static unsafe sc* GcRootAssign(sc* root, CppBllWrapper.ITradeDataCallbackClr target)
        {
            // The IntPtr written at construction is turned back into its GCHandle here.
            GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)root);
            handle.Target = target;
            return root;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IntEquals(int* _Left, int* _Right)
        {
            return *_Left == *_Right;
        }

        internal static int MinusOne()
        {
            return -1;
        }

        /// <summary>
        /// Forwards to the CRT _localtime64_s and returns its error code, 0 on success.
        /// </summary>
        internal static unsafe int LocalTime64(tm* _Tm, long* _Time)
        {
            return _localtime64_s(_Tm, _Time);
        }

        /// <summary>
        /// Runs dro on the service and frees its memory only when bit 0 of flags is set. With flags
        /// 1 the object is destroyed and freed; with flags 0 it is only destroyed. The pointer is
        /// returned in both cases.
        /// </summary>
        internal static unsafe void* TradeServiceDeletingDestructor(CTradeServiceCppNative* service, uint flags)
        {
            dro(service);
            // Keeping the free behind this bit lets the same routine destroy an object whose
            // memory is owned elsewhere.
            if ((flags & 1u) != 0u)
            {
                delete((void*)service);
            }
            return (void*)service;
        }

        /// <summary>
        /// Returns the service cached in amx, building it on the first call: 96 bytes are allocated
        /// and dri is run on them.
        /// </summary>
        internal static unsafe CTradeServiceCppNative* GetTradeServiceInstance()
        {
            if (amx == null)
            {
                // A null result from @new skips dri and leaves instance null; amx then stays null
                // and the next call tries again.
                CTradeServiceCppNative* memory = (CTradeServiceCppNative*)@new(96u);
                CTradeServiceCppNative* instance;
                try
                {
                    // If dri throws, the raw block is freed and the exception rethrown, and amx is
                    // never assigned.
                    instance = memory != null ? dri(memory) : null;
                }
                catch
                {
                    delete((void*)memory);
                    throw;
                }
                // amx is written only after dri has returned.
                amx = instance;
            }
            return amx;
        }

        /// <summary>
        /// The getters below read interface pointers stored at fixed offsets (12 through 80) inside
        /// the 96-byte service block built by GetTradeServiceInstance.
        /// </summary>
        internal static unsafe SelvoZa.ITradeCenter* GetTradeCenter(CTradeServiceCppNative* service)
        {
            return *(SelvoZa.ITradeCenter**)((byte*)service + 20);
        }

        internal static unsafe SelvoZa.IMarketDataCenter* GetMarketDataCenter(CTradeServiceCppNative* service)
        {
            return *(SelvoZa.IMarketDataCenter**)((byte*)service + 28);
        }

        internal static unsafe SelvoZa.FutureBiz.IChuringTool* GetChurningTool(CTradeServiceCppNative* service)
        {
            return *(SelvoZa.FutureBiz.IChuringTool**)((byte*)service + 48);
        }

        internal static unsafe SelvoZa.FutureBiz.IAdjustPosition* GetAdjustPosition(CTradeServiceCppNative* service)
        {
            return *(SelvoZa.FutureBiz.IAdjustPosition**)((byte*)service + 56);
        }

        internal static unsafe SelvoZa.FutureBiz.IMultiPlaceOrder* GetMultiPlaceOrder(CTradeServiceCppNative* service)
        {
            return *(SelvoZa.FutureBiz.IMultiPlaceOrder**)((byte*)service + 64);
        }

        internal static unsafe SelvoZa.IAccountControlData* GetAccountControlData(CTradeServiceCppNative* service)
        {
            return *(SelvoZa.IAccountControlData**)((byte*)service + 72);
        }

        /// <summary>
        /// Authentication is stored at offset 12, the lowest of the stored fields, before the trade
        /// center at 20.
        /// </summary>
        internal static unsafe SelvoZa.IAuthentication* GetAuthentication(CTradeServiceCppNative* service)
        {
            return *(SelvoZa.IAuthentication**)((byte*)service + 12);
        }

        internal static unsafe SelvoZa.Strategy.IModelTradingShell* GetModelTradingShell(CTradeServiceCppNative* service)
        {
            return *(SelvoZa.Strategy.IModelTradingShell**)((byte*)service + 80);
        }

        /// <summary>
        /// The shared-pointer helpers use a two-field layout: the object pointer at offset 0 and a
        /// counter pointer at offset 4. Constructing clears both, so the pointer starts empty.
        /// </summary>
        internal static unsafe std.pm* TradeCenterPtrConstruct(std.pm* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        /// <summary>
        /// Returns only the object pointer; the counter is not touched.
        /// </summary>
        internal static unsafe SelvoZa.ITradeCenter* TradeCenterPtrGet(std.pm* pointer)
        {
            return *(SelvoZa.ITradeCenter**)pointer;
        }

        internal static unsafe std.pn* MarketDataCenterPtrConstruct(std.pn* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        internal static unsafe SelvoZa.IMarketDataCenter* MarketDataCenterPtrGet(std.pn* pointer)
        {
            return *(SelvoZa.IMarketDataCenter**)pointer;
        }

        /// <summary>
        /// Constructs an empty trade-service pointer with the same two-field layout.
        /// </summary>
        internal static unsafe std.tn* TradeServicePtrConstruct(std.tn* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        /// <summary>
        /// Calls bjf on the counter only when it is set, so destroying an empty pointer does
        /// nothing.
        /// </summary>
        internal static unsafe void TradeServicePtrDestruct(std.tn* pointer)
        {
            // The counter is read from offset 4 as a 32-bit value.
            uint counter = *(uint*)((byte*)pointer + 4);
            if (counter != 0u)
            {
                bjf(counter);
            }
        }

        /// <summary>
        /// Returns the object field of the trade-service pointer, or null for one that was only
        /// constructed.
        /// </summary>
        internal static unsafe SelvoZa.ITradeService* TradeServicePtrGet(std.tn* pointer)
        {
            return *(SelvoZa.ITradeService**)pointer;
        }

        internal static unsafe std.rw* AuthenticationPtrConstruct(std.rw* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        internal static unsafe SelvoZa.IAuthentication* AuthenticationPtrGet(std.rw* pointer)
        {
            return *(SelvoZa.IAuthentication**)pointer;
        }

        internal static unsafe std.to* ChurningToolPtrConstruct(std.to* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        /// <summary>
        /// Same empty-check as the other destructors in this group.
        /// </summary>
        internal static unsafe void ChurningToolPtrDestruct(std.to* pointer)
        {
            uint counter = *(uint*)((byte*)pointer + 4);
            if (counter != 0u)
            {
                bjf(counter);
            }
        }

        internal static unsafe SelvoZa.FutureBiz.IChuringTool* ChurningToolPtrGet(std.to* pointer)
        {
            return *(SelvoZa.FutureBiz.IChuringTool**)pointer;
        }

        internal static unsafe std.tp* AdjustPositionPtrConstruct(std.tp* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        internal static unsafe void AdjustPositionPtrDestruct(std.tp* pointer)
        {
            uint counter = *(uint*)((byte*)pointer + 4);
            if (counter != 0u)
            {
                bjf(counter);
            }
        }

        internal static unsafe SelvoZa.FutureBiz.IAdjustPosition* AdjustPositionPtrGet(std.tp* pointer)
        {
            return *(SelvoZa.FutureBiz.IAdjustPosition**)pointer;
        }

        internal static unsafe std.tq* MultiPlaceOrderPtrConstruct(std.tq* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        internal static unsafe void MultiPlaceOrderPtrDestruct(std.tq* pointer)
        {
            uint counter = *(uint*)((byte*)pointer + 4);
            if (counter != 0u)
            {
                bjf(counter);
            }
        }

        internal static unsafe SelvoZa.FutureBiz.IMultiPlaceOrder* MultiPlaceOrderPtrGet(std.tq* pointer)
        {
            return *(SelvoZa.FutureBiz.IMultiPlaceOrder**)pointer;
        }

        internal static unsafe std.tl* AccountControlDataPtrConstruct(std.tl* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        /// <summary>
        /// Copy form: starts empty and then lets dye fill the new pointer from _Other.
        /// </summary>
        internal static unsafe std.tl* AccountControlDataPtrConstruct(std.tl* pointer, std.tl* _Other)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            // Both fields are nulled before dye runs, so it always writes into an empty pointer.
            dye((std.tx*)pointer, (std.tx*)_Other);
            return pointer;
        }

        internal static unsafe void AccountControlDataPtrDestruct(std.tl* pointer)
        {
            uint counter = *(uint*)((byte*)pointer + 4);
            if (counter != 0u)
            {
                bjf(counter);
            }
        }

        internal static unsafe SelvoZa.IAccountControlData* AccountControlDataPtrGet(std.tl* pointer)
        {
            return *(SelvoZa.IAccountControlData**)pointer;
        }

        internal static unsafe std.tr* ModelTradingShellPtrConstruct(std.tr* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        internal static unsafe void ModelTradingShellPtrDestruct(std.tr* pointer)
        {
            uint counter = *(uint*)((byte*)pointer + 4);
            if (counter != 0u)
            {
                bjf(counter);
            }
        }

        internal static unsafe SelvoZa.Strategy.IModelTradingShell* ModelTradingShellPtrGet(std.tr* pointer)
        {
            return *(SelvoZa.Strategy.IModelTradingShell**)pointer;
        }

        /// <summary>
        /// Empty holder for the market data SPI with the same two-field layout.
        /// </summary>
        internal static unsafe std.pr* MarketDataSpiPtrConstruct(std.pr* pointer)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            return pointer;
        }

        internal static unsafe SelvoZa.FutureBiz.CMDSpiForUpdateTradeCenter* MarketDataSpiPtrGet(std.pr* pointer)
        {
            return *(SelvoZa.FutureBiz.CMDSpiForUpdateTradeCenter**)pointer;
        }

        /// <summary>
        /// True when an object pointer is stored. The counter field is not checked.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool MarketDataSpiPtrIsSet(std.pr* pointer)
        {
            return *(void**)pointer != null;
        }

        /// <summary>
        /// Starts empty and then copies from _Other through dyg; SharedTkCopyConstruct does the
        /// same through dyh.
        /// </summary>
        internal static unsafe std.tj* SharedTjCopyConstruct(std.tj* pointer, std.tj* _Other)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            dyg((std.tz*)pointer, (std.tz*)_Other);
            return pointer;
        }

        internal static unsafe void SharedTjDestruct(std.tj* pointer)
        {
            uint counter = *(uint*)((byte*)pointer + 4);
            if (counter != 0u)
            {
                bjf(counter);
            }
        }

        /// <summary>
        /// Same copy pattern as SharedTjCopyConstruct, with dyh.
        /// </summary>
        internal static unsafe std.tk* SharedTkCopyConstruct(std.tk* pointer, std.tk* _Other)
        {
            *(void**)pointer = null;
            *(void**)((byte*)pointer + 4) = null;
            dyh((std.ua*)pointer, (std.ua*)_Other);
            return pointer;
        }

        internal static unsafe void SharedTkDestruct(std.tk* pointer)
        {
            uint counter = *(uint*)((byte*)pointer + 4);
            if (counter != 0u)
            {
                bjf(counter);
            }
        }

        /// <summary>
        /// An empty vector has null begin, end and capacity pointers at offsets 0, 4 and 8.
        /// </summary>
        internal static unsafe std.ts* VectorTsConstruct(std.ts* vector)
        {
            *(void**)vector = null;
            *(void**)((byte*)vector + 4) = null;
            *(void**)((byte*)vector + 8) = null;
            return vector;
        }

        /// <summary>
        /// All clean-up for this vector is done by dvk.
        /// </summary>
        internal static unsafe void VectorTsDestruct(std.ts* vector)
        {
            dvk(vector);
        }

        /// <summary>
        /// Appends a copy of *_Val, a 240-byte QuoteServer, at the end pointer and then advances
        /// end by 240. _Val may point into this vector's own storage, which needs the separate path
        /// below.
        /// </summary>
        internal static unsafe void QuoteServerVectorPushBack(std.nb* vector, SelvoZa.QuoteServer* _Val)
        {
            byte* end = *(byte**)((byte*)vector + 4);
            SelvoZa.QuoteServer* source;
            // True when _Val lies inside [begin, end), meaning it is an element of this vector.
            if ((byte*)_Val < end && *(byte**)vector <= (byte*)_Val)
            {
                // The element index is taken before dvo may run. For example, _Val at begin+480
                // gives index 2.
                long index = ((byte*)_Val - *(byte**)vector) / 240;
                // dvo is called only when end has reached the capacity pointer at offset 8.
                if (end == *(byte**)((byte*)vector + 8))
                {
                    dvo(vector, 1u);
                }
                // The source is rebuilt from the base pointer after dvo. For index 2 it is the
                // current begin plus 480, so it follows the buffer if dvo moved it.
                source = (SelvoZa.QuoteServer*)(*(byte**)vector + index * 240);
            }
            else
            {
                // Outside values need no index because their address does not depend on this
                // buffer.
                if (end == *(byte**)((byte*)vector + 8))
                {
                    dvo(vector, 1u);
                }
                source = _Val;
            }
            // The end pointer is read again after dvo, giving the slot for the new element.
            SelvoZa.QuoteServer* slot = *(SelvoZa.QuoteServer**)((byte*)vector + 4);
            try
            {
                // cff runs only for a non-null slot; end is advanced even when it is skipped.
                if (slot != null)
                {
                    cff(slot, source);
                }
            }
            catch
            {
                // If cff throws, this delete call runs on the slot and the exception is rethrown,
                // so the end pointer is not advanced.
                delete((void*)slot, (void*)slot);
                throw;
            }
            *(byte**)((byte*)vector + 4) += 240;
        }

        /// <summary>
        /// Reads the SPI pointer stored in the first field of the holder.
        /// </summary>
        internal static unsafe SelvoZa.FutureBiz.CMDSpiForUpdateTradeCenter* MarketDataSpiHolderGet(std.pz* holder)
        {
            return *(SelvoZa.FutureBiz.CMDSpiForUpdateTradeCenter**)holder;
        }

        /// <summary>
        /// Assignment is done entirely by css on the pointer pair.
        /// </summary>
        internal static unsafe std.pm* TradeCenterPtrAssign(std.pm* pointer, std.pm* _Right)
        {
            css((std.qa*)pointer, (std.qa*)_Right);
            return pointer;
        }

        /// <summary>
        /// Swaps both fields of two trade-center pointers; no counter is incremented or released,
        /// so ownership just changes places.
        /// </summary>
        internal static unsafe void TradeCenterPtrSwap(std.pm* pointer, std.pm* _Other)
        {
            // The counter fields at offset 4 are exchanged first.
            std._Ref_count_base* counter = *(std._Ref_count_base**)((byte*)pointer + 4);
            *(std._Ref_count_base**)((byte*)pointer + 4) = *(std._Ref_count_base**)((byte*)_Other + 4);
            *(std._Ref_count_base**)((byte*)_Other + 4) = counter;
            // Then the object pointers at offset 0 are exchanged.
            SelvoZa.ITradeCenter* center = *(SelvoZa.ITradeCenter**)pointer;
            *(SelvoZa.ITradeCenter**)pointer = *(SelvoZa.ITradeCenter**)_Other;
            *(SelvoZa.ITradeCenter**)_Other = center;
        }

        /// <summary>
        /// Assignment for the market data center pointer is done by ctd, in the same way as
        /// TradeCenterPtrAssign uses css.
        /// </summary>
        internal static unsafe std.pn* MarketDataCenterPtrAssign(std.pn* pointer, std.pn* _Right)
        {
            ctd((std.qg*)pointer, (std.qg*)_Right);
            return pointer;
        }
    }
}
