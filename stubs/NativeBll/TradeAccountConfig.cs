// Stand-in for the native back-end DLL: its per-account settings (ITradeAccountConfigClr): the
// order multiple, the trade parameters and the comment of each trade account, kept in the file
// AccountConfig.xml of the data folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace NativeBll
{
    public class TradeAccountConfig : ITradeAccountConfigClr
    {
        /// <summary>
        /// The settings of one trade account, as stored in the file.
        /// </summary>
        public class Entry
        {
            public string LoginId { get; set; }
            public string TradeId { get; set; }
            public double Multiple { get; set; }
            public string Comment { get; set; }
            public TradeSettingParam TradeParams { get; set; }
        }

        private readonly TradeService service;
        private readonly string file;
        private List<Entry> entries = new List<Entry>();

        internal TradeAccountConfig(TradeService service)
        {
            this.service = service;
            file = Path.Combine(Settings.DataPath, "AccountConfig.xml");
            if (File.Exists(file))
            {
                entries = Read(file);
            }
        }

        private static List<Entry> Read(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (List<Entry>)new XmlSerializer(typeof(List<Entry>)).Deserialize(stream);
            }
        }

        private static void Write(string path, List<Entry> list)
        {
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(List<Entry>)).Serialize(stream, list);
            }
        }

        private void Save()
        {
            try
            {
                Write(file, entries);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("NativeBll AccountConfig.xml: " + ex.Message);
            }
        }

        private Entry Find(TradeAccountID acc, bool create)
        {
            if (acc == null)
            {
                return null;
            }
            Entry e = entries.FirstOrDefault(it => it.LoginId == acc.userId.id && it.TradeId == acc.tradeId);
            if (e == null && create)
            {
                e = new Entry() { LoginId = acc.userId.id, TradeId = acc.tradeId, Multiple = 1, Comment = "" };
                entries.Add(e);
            }
            return e;
        }

        internal string Comment(TradeAccountID acc)
        {
            Entry e = Find(acc, false);
            return e == null ? "" : e.Comment ?? "";
        }

        public double GetUserDefineMultiple(TradeAccountID tradeAcc)
        {
            lock (service.Sync)
            {
                Entry e = Find(tradeAcc, false);
                return e == null ? 1 : e.Multiple;
            }
        }

        public void SetUserDefineMultiple(TradeAccountID tradeAcc, double multiple)
        {
            lock (service.Sync)
            {
                Entry e = Find(tradeAcc, true);
                if (e != null && multiple > 0)
                {
                    e.Multiple = multiple;
                    Save();
                }
            }
        }

        public TradeSettingParam GetUserTradeParamsSetting(TradeAccountID tradeAcc)
        {
            lock (service.Sync)
            {
                Entry e = Find(tradeAcc, false);
                return e == null ? null : e.TradeParams;
            }
        }

        public void SetUserTradeParamsSetting(TradeAccountID tradeAcc, TradeSettingParam tradeParams)
        {
            lock (service.Sync)
            {
                Entry e = Find(tradeAcc, true);
                if (e != null)
                {
                    e.TradeParams = tradeParams;
                    Save();
                }
            }
        }

        public string GetTradeAccountComment(TradeAccountID tradeAccId)
        {
            lock (service.Sync)
            {
                return Comment(tradeAccId);
            }
        }

        public CallResult SetTradeAccountComment(TradeAccountID tradeAccId, string comment)
        {
            lock (service.Sync)
            {
                Entry e = Find(tradeAccId, true);
                if (e == null)
                {
                    return TradeService.Error(1, "账户无效");
                }
                e.Comment = comment ?? "";
                Save();
                return TradeService.Ok();
            }
        }

        /// <summary>
        /// Reads a file written by ExportToFile; its accounts replace the ones held.
        /// </summary>
        public CallResult ImportFromFile(string fileName)
        {
            lock (service.Sync)
            {
                try
                {
                    foreach (Entry e in Read(fileName))
                    {
                        entries.RemoveAll(it => it.LoginId == e.LoginId && it.TradeId == e.TradeId);
                        entries.Add(e);
                    }
                    Save();
                    return TradeService.Ok();
                }
                catch (Exception ex)
                {
                    return TradeService.Error(1, "导入失败: " + ex.Message);
                }
            }
        }

        public CallResult ExportToFile(string fileName)
        {
            lock (service.Sync)
            {
                try
                {
                    Write(fileName, entries);
                    return TradeService.Ok();
                }
                catch (Exception ex)
                {
                    return TradeService.Error(1, "导出失败: " + ex.Message);
                }
            }
        }

        // No caller: user-defined volumes are not kept.
        public void AddUserDefineVolumeType(TradeAccountID tradeAcc, string typeName)
        {
        }

        public void DelUserDefineVolume(TradeAccountID tradeAcc, string typeName, CodeID codeId)
        {
        }

        public void DelUserDefineVolumeType(TradeAccountID tradeAcc, string typeName)
        {
        }

        public List<string> GetUserDefineTypeList(TradeAccountID tradeAcc)
        {
            return new List<string>();
        }

        public List<UserDefineVolume> GetUserDefineVolume(TradeAccountID tradeAcc, string typeName)
        {
            return new List<UserDefineVolume>();
        }

        public void SetUserDefineVolume(TradeAccountID tradeAcc, string typeName, CodeID codeId, int value)
        {
        }
    }
}
