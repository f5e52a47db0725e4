/*
 * Holds the futures contract list and a shared category index built from it, and notifies
 * listeners when either the list grows or a contract is removed. AddContractProperty merges a
 * batch into the list, replacing the entries that match and appending the rest, and records each
 * contract's category the first time it appears. The static category map is shared by all
 * instances, so categories gathered through one instance are seen by GetCategoryList everywhere.
 * Both changes lock the contract list, and category writes also lock the category map, always in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELREREX.TradePeak.Entity; 
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 期货合约属性数据
    /// </summary>
    public class ContractPropertyData
    {
        public ContractPropertyData()
        { 
        }
        public event EventHandler<ContractPropertyArgs> ContractPropertyDataChanged; 
        /// <summary>
        /// Lock object for every change to the list as well as its storage; the getter below hands
        /// out this same list object.
        /// </summary>
        private List<ContractPropertyEntity> contractPropertyList = new List<ContractPropertyEntity>();

        public List<ContractPropertyEntity> ContractPropertyList
        {
            get
            {
                lock (contractPropertyList)
                {
                    return contractPropertyList;
                }
            }
        }

        /// <summary>
        /// Static index from the category key produced by ContractPropertyEntity.GetCodeType to its
        /// CategoryEntity; entries are only added, never removed or updated.
        /// </summary>
        private static Dictionary<string, CategoryEntity> categoryList = new Dictionary<string, CategoryEntity>();

        public static Dictionary<string, CategoryEntity> CategoryList
        {
            get
            {
                lock (categoryList)
                {
                    return categoryList;
                }
            }
        }

        /// <summary>
        /// 添加合约属性数据
        /// </summary>
        /// <param name="contractPropertys"></param>
        public void AddContractProperty(List<CppBllWrapper.FutureBiz.ContractProperty> contractPropertys)
        {
            lock (contractPropertyList)
            {
                bool isExist;
                ContractPropertyEntity contractPropertyEntity;
                string categoryID;
                CategoryEntity item;
                // Each incoming contract is matched against the whole list; the inner loop does
                // not stop at the first match, so every equal entry is replaced.
                foreach (CppBllWrapper.FutureBiz.ContractProperty p in contractPropertys)
                {
                    isExist = false;
                    contractPropertyEntity = null;
                    for (int n = 0; n < ContractPropertyList.Count; n++)
                    {
                        if (ContractPropertyList[n].ContractProperty.Equals(p))
                        {
                            // The list slot receives the object returned by Clone, carrying the
                            // new property, rather than the old entity being changed in place.
                            contractPropertyEntity = ContractPropertyList[n].Clone() as ContractPropertyEntity;
                            contractPropertyEntity.ContractProperty = p;
                            ContractPropertyList[n] = contractPropertyEntity;
                            isExist = true;
                        }
                    }
                    // No equal entry found, so the contract is appended; after this step
                    // contractPropertyEntity is non-null for the category lookup below.
                    if (!isExist)
                    {
                        contractPropertyEntity = new ContractPropertyEntity(p);
                        ContractPropertyList.Add(contractPropertyEntity);
                    }


                    CppBllWrapper.CodeID cid = contractPropertyEntity.ContractProperty.codeId;
                    // Several contracts can share one category key; the first one seen in that
                    // category decides its Category and Exch values.
                    categoryID = ContractPropertyEntity.GetCodeType(cid.code);//合约大类 用作顶部合约列表及搜索

                    lock (categoryList)
                    {
                    if (!CategoryList.ContainsKey(categoryID))
                    {
                        item = new CategoryEntity
                        {
                            CategoryID = categoryID,
                            Category = p.category,
                            Exch = contractPropertyEntity.ContractProperty.codeId.exch
                        };
                        CategoryList.Add(categoryID, item);
                    }
                    }


                    
                }
                // Raised once per batch, after all contracts and categories are merged, with the
                // full live list rather than only the changed items.
                if (ContractPropertyDataChanged != null)
                {
                    ContractPropertyArgs args = new ContractPropertyArgs();
                    args.ContractPropertyList = ContractPropertyList;
                    ContractPropertyDataChanged(this, args);
                }
            }
        }





        /// <summary>
        /// 删除合约
        /// </summary>
        /// <param name="contractProperty"></param>
        public void DeleteContractProperty(CppBllWrapper.FutureBiz.ContractProperty contractProperty)
        {
            lock (contractPropertyList)
            {
                ContractPropertyEntity contractPropertyEntity = null;
                // Removes at most one entry, the first equal one, then stops.
                for (int n = 0; n < ContractPropertyList.Count; n++)
                {
                    if (ContractPropertyList[n].ContractProperty.Equals(contractProperty))
                    {
                        contractPropertyEntity = ContractPropertyList[n];
                        ContractPropertyList.Remove(contractPropertyEntity);
                        break;
                    }
                }
                  
                // Raised with the Remove action whether or not a matching entry was found.
                if (ContractPropertyDataChanged != null)
                {
                    ContractPropertyArgs args = new ContractPropertyArgs();
                    args.Action = DataCollectionChangedAction.Remove;
                    args.ContractPropertyList = ContractPropertyList;
                    ContractPropertyDataChanged(this, args);
                }
            }
        }

        /// <summary>
        /// 获取目录列表
        /// </summary>
        /// <returns></returns>
        public static List<CategoryEntity> GetCategoryList(CppBllWrapper.ExchangePlace? exch = null)
        {
            // Starts empty, so a map with no entries yields an empty list rather than null.
            List<CategoryEntity> result = new List<CategoryEntity>();
            lock (categoryList)
            {
                if (CategoryList != null)
                {
                    // A null argument and ExchangePlace.ALL both return every category; any other
                    // value keeps only categories whose Exch equals it, for example only one
                    // exchange's categories.
                    if (exch == CppBllWrapper.ExchangePlace.ALL || !exch.HasValue)
                    {
                        result = CategoryList.Values.ToList();
                    }
                    else
                    {
                        result = CategoryList.Values.Where(item => item.Exch == exch).ToList();
                    }
                }
            }
            return result;
        }

        public ContractPropertyEntity GetContractPropertyEntity(String code)
        {
            {
                ContractPropertyEntity contractPropertyEntity = null;
                if (ContractPropertyList != null)
                {
                    // Matches on the code string alone and returns the first hit, or null when no
                    // contract has that code.
                    ContractPropertyEntity find = ContractPropertyList.Find(item => item.ContractProperty.codeId.code == code);
                    if (find != null)
                        contractPropertyEntity = find;
                }

                
                return contractPropertyEntity;
            }
        }
    }
}
