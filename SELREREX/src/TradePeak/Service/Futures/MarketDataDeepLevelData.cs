/*
 * Keeps deep-level tick entries for futures contracts in two indexes. codeDics maps a contract
 * code to its entry. tickDics holds the same kind of entries nested by exchange, then by the code
 * type from ContractPropertyEntity.GetCodeType, then by code. One AddTickDeepLevel overload seeds
 * entries from contract properties and raises ContractPropertyChanged; the other stores tick
 * snapshots paired with the contract property DataManager holds for each code, and raises
 * DataDeepLevelDataChanged. Both overloads and the lookup lock on codeDics, and the events fire
 * while that lock is held.
 */
using CppBllWrapper.FutureBiz;
using System.Collections.Generic;
using System;

namespace SELREREX.TradePeak.Service.Futures
{
    public class MarketDataDeepLevelData
    {
        /// <summary>
        /// Both events carry one newly built entity for each processed input item, in input order.
        /// </summary>
        public event EventHandler<DataDeepLevelDataArgs> ContractPropertyChanged;
        public event EventHandler<DataDeepLevelDataArgs> DataDeepLevelDataChanged;

        /// <summary>
        /// Flat index keyed by contract code; its object is also the lock the Add methods hold
        /// while writing both dictionaries.
        /// </summary>
        Dictionary<string, SELREREX.TradePeak.Entity.TickDeepLevelEntity> codeDics = new Dictionary<string, Entity.TickDeepLevelEntity>();
        /// <summary>
        /// Example: an item with exchange E and code X whose GetCodeType yields T is stored at
        /// tickDics[E][T][X].
        /// </summary>
        Dictionary<CppBllWrapper.ExchangePlace, Dictionary<string, Dictionary<string, SELREREX.TradePeak.Entity.TickDeepLevelEntity>>> tickDics = new Dictionary<CppBllWrapper.ExchangePlace, Dictionary<string, Dictionary<string, Entity.TickDeepLevelEntity>>>();

        /// <summary>
        /// The lock covers only fetching the reference; the caller then uses the live dictionary
        /// itself.
        /// </summary>
        public Dictionary<string, SELREREX.TradePeak.Entity.TickDeepLevelEntity> CodeDics
        {
            get
            {
                lock (codeDics)
                {
                    return codeDics;
                }
            }
        }

        /// <summary>
        /// Returns the live nested dictionary; the Add methods write it while holding the codeDics
        /// lock, not this one.
        /// </summary>
        public Dictionary<CppBllWrapper.ExchangePlace, Dictionary<string, Dictionary<string, SELREREX.TradePeak.Entity.TickDeepLevelEntity>>> TickDics
        {
            get
            {
                lock (tickDics)
                {
                    return tickDics;
                }
            }
        }

        /// <summary>
        /// For a new code, stores an entity wrapping an empty TickDeepLevel that has only codeId
        /// set. For a known code, keeps the stored entity and replaces only its ContractProperty,
        /// so tick data already received stays.
        /// </summary>
        public void AddTickDeepLevel(List<ContractProperty> contractPropertys)
        {
            List<Entity.TickDeepLevelEntity> Tickdeeplevels = new List<Entity.TickDeepLevelEntity>();
            lock (codeDics)
            {
                string codetype = string.Empty;
                Entity.ContractPropertyEntity entity = null;
                foreach (var item in contractPropertys)
                {
                    // An empty code leaves codetype and entity as set by the previous item, so
                    // such an item is filed under that item's type and contract property. If the
                    // first item has an empty code, entity is still null and the item is skipped.
                    if (!string.IsNullOrEmpty(item.codeId.code))
                    {
                        codetype = Entity.ContractPropertyEntity.GetCodeType(item.codeId.code);
                        entity = new Entity.ContractPropertyEntity(item);
                    }
                    if (entity == null)
                        continue;
                    var tickDeepLevel = new CppBllWrapper.FutureBiz.TickDeepLevel() { codeId = entity.ContractProperty.codeId };
                    var tickEntity = new Entity.TickDeepLevelEntity(tickDeepLevel, entity);
                    tickEntity.CodeType = codetype;
                    if (!codeDics.ContainsKey(item.codeId.code))
                        codeDics.Add(item.codeId.code, tickEntity);
                    else
                        codeDics[item.codeId.code].ContractProperty = entity;

                    // Missing levels are created on first sight; e.g. the first code X of type T
                    // on exchange E creates tickDics[E] holding only {T: {X: entity}}.
                    if (!tickDics.ContainsKey(item.codeId.exch))
                    {
                        var dics = new Dictionary<string, SELREREX.TradePeak.Entity.TickDeepLevelEntity>();
                        dics.Add(item.codeId.code, tickEntity);
                        var type = new Dictionary<string, Dictionary<string, Entity.TickDeepLevelEntity>>();
                        type.Add(codetype, dics);
                        tickDics.Add(item.codeId.exch, type);
                    }
                    else
                    {

                        var dics = new Dictionary<string, SELREREX.TradePeak.Entity.TickDeepLevelEntity>();
                        if (!tickDics[item.codeId.exch].ContainsKey(codetype))
                        {
                            dics.Add(item.codeId.code, tickEntity);
                            tickDics[item.codeId.exch].Add(codetype, dics);
                        }
                        else
                        {
                            if (!tickDics[item.codeId.exch][codetype].ContainsKey(item.codeId.code))
                                tickDics[item.codeId.exch][codetype].Add(item.codeId.code, tickEntity);
                            else
                                tickDics[item.codeId.exch][codetype][item.codeId.code].ContractProperty = entity;
                        }
                    }

                    // The event list gets the freshly built entity even when the stored entry was
                    // kept and only its contract property updated.
                    Tickdeeplevels.Add(tickEntity);
                }
                // Handlers run inside the codeDics lock, so other threads calling these methods or
                // the lookup wait until they return.
                if (ContractPropertyChanged != null)
                {
                    ContractPropertyChanged(this, new DataDeepLevelDataArgs() { TickEntitys = Tickdeeplevels });
                }
            }
        }

        /// <summary>
        /// Stores tick snapshots: each item replaces the stored entity outright in both indexes,
        /// and its contract property is looked up by code in DataManager's ContractPropertyData.
        /// </summary>
        public void AddTickDeepLevel(List<TickDeepLevel> tickDeepLevels)
        {
            List<Entity.TickDeepLevelEntity> deeplevels = new List<Entity.TickDeepLevelEntity>();
            lock (codeDics)
            {
                string codetype = string.Empty;
                Entity.ContractPropertyEntity entity = null;
                foreach (var item in tickDeepLevels)
                {
                    // An empty code reuses the previous item's code type and contract entity.
                    // Items are not skipped here, so an empty first code is stored with a null
                    // entity.
                    if (!string.IsNullOrEmpty(item.codeId.code))
                    {
                        codetype = Entity.ContractPropertyEntity.GetCodeType(item.codeId.code);
                        entity = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(item.codeId.code);
                    }
                    var tickEntity = new Entity.TickDeepLevelEntity(item, entity);
                    tickEntity.CodeType = codetype;
                    if (!codeDics.ContainsKey(item.codeId.code))
                        codeDics.Add(item.codeId.code, tickEntity);
                    else
                        codeDics[item.codeId.code] = tickEntity;

                    // Same three-level insert as the other overload, except that an existing leaf
                    // is overwritten with the new entity.
                    if (!tickDics.ContainsKey(item.codeId.exch))
                    {
                        var dics = new Dictionary<string, SELREREX.TradePeak.Entity.TickDeepLevelEntity>();
                        dics.Add(item.codeId.code, tickEntity);

                        var type = new Dictionary<string, Dictionary<string, Entity.TickDeepLevelEntity>>();
                        type.Add(codetype, dics);

                        tickDics.Add(item.codeId.exch, type);

                    }
                    else
                    {

                        var dics = new Dictionary<string, SELREREX.TradePeak.Entity.TickDeepLevelEntity>();
                        if (!tickDics[item.codeId.exch].ContainsKey(codetype))
                        {
                            dics.Add(item.codeId.code, tickEntity);
                            tickDics[item.codeId.exch].Add(codetype, dics);
                        }
                        else
                        {
                            if (!tickDics[item.codeId.exch][codetype].ContainsKey(item.codeId.code))
                                tickDics[item.codeId.exch][codetype].Add(item.codeId.code, tickEntity);
                            else
                                tickDics[item.codeId.exch][codetype][item.codeId.code] = tickEntity;
                        }
                    }

                    deeplevels.Add(tickEntity);
                }
                if (DataDeepLevelDataChanged != null)
                {
                    DataDeepLevelDataChanged(this, new DataDeepLevelDataArgs() { TickEntitys = deeplevels });
                }
            }
        }

        /// <summary>
        /// Reads under the same lock that the Add methods hold.
        /// </summary>
        public Entity.TickDeepLevelEntity GeTickDeepLevelEntity(string code)
        {
            // Null or empty codes return null without taking the lock; unknown codes also give
            // null.
            if (string.IsNullOrEmpty(code)) return null;
            Entity.TickDeepLevelEntity entity = null;
            lock (codeDics)
            {
                if (codeDics.ContainsKey(code))
                    entity = codeDics[code];
            }
            return entity;
        }
    }
}
