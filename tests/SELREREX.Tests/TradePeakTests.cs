/*
 * Tests the system settings load and save round trip, the layout page serialization and the
 * condition templates of ConditionDataHelper. LoadConfigs repeats the program's loading steps so
 * the settings tests run without WPF. The file tests write to a temp path with a Guid name and
 * delete it in a finally block, so a failed assert leaves no file behind. The condition tests
 * check the template counts, the filtering of checked entries and the conversion of entities into
 * the values sent to the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CppBllWrapper;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.Utility.Common;
using SELREREX.Utility.Sound;
using Xunit;

namespace SELREREX.Tests
{
    /// <summary>
    /// Rules of the program (003) that do not need WPF: its system settings file and the
    /// condition templates of the trade assistant and strategy orders.
    /// </summary>
    public class TradePeakTests
    {
        /// <summary>
        /// What App.LoadConfigs does with the settings file (App is a WPF Application, so the
        /// steps are repeated here): a missing file gives the defaults, and an empty sound list
        /// takes SoundHelper's.
        /// </summary>
        static SysSettings LoadConfigs(string file)
        {
            // A null result from the deserializer falls back to a new SysSettings, whose defaults
            // the missing-file test checks.
            SysSettings settings = Serializer.XmlDeserializerFromFile<SysSettings>(file) ?? new SysSettings();
            SoundSettings ss = settings.SysBaseSettings.SysSoundSettings;
            // A null or empty sound list is replaced by SoundHelper's list.
            if (ss.SoundList == null || ss.SoundList.Count <= 0)
            {
                ss.SoundList = SoundHelper.SoundList;
            }
            // Writing the list back makes SoundHelper and the settings share one list instance,
            // which is why the defaults test asserts sameness rather than equality.
            SoundHelper.SoundList = ss.SoundList;
            return settings;
        }

        [Fact]
        public void MissingSettingsFileGivesTheDefaults()
        {
            // A Guid file name in the temp folder gives a path where no file exists yet.
            SysSettings settings = LoadConfigs(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"));

            GeneralSettings general = settings.SysBaseSettings.SysGeneralSettins;
            Assert.Equal(Language.Chinese, general.SysLanguage);
            Assert.True(general.StatusBarIsVisible);
            Assert.False(general.LockDockUI);
            Assert.Equal(ThemeType.Default, settings.SysFacadeSettings.SysThemeSettings.SysThemeType);
            Assert.Equal(PlaceOrderPriceType.OpponentPrice, settings.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.PlaceOrderPriceType);
            Assert.True(settings.SysBaseSettings.SysTradeSettings.IsShowConfirmOrder);
            Assert.Same(SoundHelper.SoundList, settings.SysBaseSettings.SysSoundSettings.SoundList);
        }

        [Fact]
        public void SettingsSavedAsTheProgramSavesThemAreLoadedBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // Each value set below differs from its default, so reading it back proves it came
            // from the file.
            SysSettings saved = new SysSettings();
            saved.SysBaseSettings.SysGeneralSettins.LockDockUI = true;
            saved.SysBaseSettings.SysGeneralSettins.StatusBarIsVisible = false;
            saved.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.PlaceOrderPriceType = PlaceOrderPriceType.LastPrice;
            saved.SysBaseSettings.SysTradeSettings.KeyBoardSettings.UseOneKeyPlaceOrder = true;
            try
            {
                // SysGlobals.SerializerSysSettings writes UTF-16.
                Serializer.XmlSerializerToFile(saved, file, Encoding.Unicode);
                SysSettings loaded = LoadConfigs(file);

                Assert.True(loaded.SysBaseSettings.SysGeneralSettins.LockDockUI);
                Assert.False(loaded.SysBaseSettings.SysGeneralSettins.StatusBarIsVisible);
                Assert.Equal(PlaceOrderPriceType.LastPrice, loaded.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.PlaceOrderPriceType);
                Assert.True(loaded.SysBaseSettings.SysTradeSettings.KeyBoardSettings.UseOneKeyPlaceOrder);
                // The list is non-empty either from the file or from SoundHelper's list taken
                // during loading.
                Assert.NotEmpty(loaded.SysBaseSettings.SysSoundSettings.SoundList);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavedPagesKeepTheirModulesAndParameters()
        {
            // What SaveLayout writes to SysLayout.XML and InitDockPage reads back.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            PageDockAttr page = new PageDockAttr { PageClassName = "SELREREX.TradePeak.Views.Futures.StandardTradingPage", PageTitle = "多账户下单" };
            // A null and an empty string sit side by side; the later assert checks that both come
            // back and stay distinct.
            page.ModuleItems.Add(new ModuleItem { ModuleClass = "SELREREX.TradePeak.Views.Futures.FuturesQuotes", Parameters = new object[] { ExchangePlace.CFFEX, null, "" } });
            // A CodeID and a bool are stored as objects; the asserts expect them to come back with
            // their own types, not as strings.
            page.ModuleItems.Add(new ModuleItem { ModuleClass = "SELREREX.TradePeak.Views.Common.KlineShareUc", Parameters = new object[] { new CodeID("IF1509", ExchangePlace.CFFEX), false } });
            try
            {
                // Written without an encoding argument, unlike the settings file.
                Serializer.XmlSerializerToFile(new List<PageDockAttr> { page }, file);
                PageDockAttr loaded = Serializer.XmlDeserializerFromFile<List<PageDockAttr>>(file).Single();

                Assert.Equal(page.PageClassName, loaded.PageClassName);
                Assert.Equal(new object[] { ExchangePlace.CFFEX, null, "" }, loaded.ModuleItems[0].Parameters);
                Assert.Equal(new CodeID("IF1509", ExchangePlace.CFFEX), loaded.ModuleItems[1].Parameters[0]);
                Assert.Equal(false, loaded.ModuleItems[1].Parameters[1]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void EachConditionCategoryHasItsTemplates()
        {
            List<ConditionDataEntity> all = ConditionDataHelper.GetAllConditionDataEntity();

            // The category counts add up to 56 templates (17 + 13 + 13 + 13). The next asserts
            // require every id to be unique and every template to have exactly four parameters.
            Assert.Equal(17, all.Count(c => c.ConditionCategory == ConditionCategory.Entry));
            Assert.Equal(13, all.Count(c => c.ConditionCategory == ConditionCategory.Exit));
            Assert.Equal(13, all.Count(c => c.ConditionCategory == ConditionCategory.Stop));
            Assert.Equal(13, all.Count(c => c.ConditionCategory == ConditionCategory.Goal));
            Assert.Equal(all.Count, all.Select(c => c.ConditionId).Distinct().Count());
            Assert.All(all, c => Assert.Equal(4, c.ConditionData.paramList.Count));
            // The open conditions of a trade mode are the entry templates.
            Assert.Equal(17, ConditionDataHelper.GetConditionDataEntity(ConditionCategory.OpenPriceAttribute).Count);
        }

        [Fact]
        public void OnlyCheckedConditionsOfTheCategoryAreTaken()
        {
            List<ConditionDataEntity> all = ConditionDataHelper.GetAllConditionDataEntity();
            // The expected result below holds only if index 20 lies outside the Entry category, so
            // its check mark must be ignored.
            all[0].IsChecked = true;
            all[20].IsChecked = true;

            List<ConditionDataEntity> entry = ConditionDataHelper.GetConditionDataList(all, ConditionCategory.Entry);

            Assert.Equal(new[] { all[0] }, entry);
        }

        [Fact]
        public void ConditionsAreConvertedForTheEngine()
        {
            List<ConditionDataEntity> entry = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry);

            // A percent deviation is sent as a fraction, negated when CalcText is off.
            ConditionDataEntity turnUp = entry.First(c => c.ConditionId == ConditionID.EntryKdIndicatorsTurnUp);
            // With a value of "5" and CalcText off, the converted value is expected to be -0.05: 5
            // / 100, then negated. The assert formats -0.05 with ToString so the same culture
            // rules apply on both sides.
            turnUp.ConditionData.paramList[0].value = "5";
            turnUp.CalcText = false;
            // A price line only chooses the side; the line itself is not sent.
            ConditionDataEntity openLine = entry.First(c => c.ConditionId == ConditionID.EntryPriceOpenLine);
            // With GreateText off, the converted condition is expected to have greate set to true
            // and to keep a single parameter.
            openLine.GreateText = false;
            // So does the previous candle's line; the down line asks for the lower side.
            ConditionDataEntity downLine = entry.First(c => c.ConditionId == ConditionID.EntryDownLine);
            // A duration in minutes is sent in seconds.
            ConditionDataEntity seconds = entry.First(c => c.ConditionId == ConditionID.EntryOpenLineSeconds);
            // Two minutes in the third parameter are expected to become "120" seconds, that is 2 ×
            // 60.
            seconds.ConditionData.paramList[2].value = "2";
            seconds.TimeText = false;
            // Date and time of day become one value.
            ConditionDataEntity atDate = entry.First(c => c.ConditionId == ConditionID.EntryAtDateTime);
            // The time of day goes in the first parameter and the date in the fourth. The date is
            // written with the current culture's ToString, so the conversion has to parse that
            // format back.
            atDate.ConditionData.paramList[0].value = "09:30:00";
            atDate.ConditionData.paramList[3].value = new DateTime(2015, 9, 9).ToString();
            // Its time of day is no deviation, so CalcText does not negate it.
            atDate.CalcText = false;

            // The results are read by position, so the conversion is expected to keep the input
            // order: turnUp, openLine, seconds, atDate, downLine.
            List<ConditionData> data = ConditionDataHelper.CoverToConditionDataList(new List<ConditionDataEntity> { turnUp, openLine, seconds, atDate, downLine });

            Assert.Equal(ConditionParamType.DeviationPercent, data[0].paramList[0].type);
            Assert.Equal((-0.05).ToString(), data[0].paramList[0].value);
            Assert.Equal(ConditionParamType.CommonIndicatorTurnUpBar, data[0].paramList[1].type);

            Assert.True(data[1].greate);
            Assert.Single(data[1].paramList);

            // Only the parameter of type SecondValue is checked, found with Single, so exactly one
            // such parameter must remain.
            Assert.Equal("120", data[2].paramList.Single(p => p.type == ConditionParamType.SecondValue).value);

            ConditionParamValue dateTime = Assert.Single(data[3].paramList);
            Assert.Equal(ConditionParamType.DateTimeConditionType, dateTime.type);
            // The expected value comes from ClientUtils.DateTimeToLongDate applied to the date
            // combined with 09:30:00, so both sides use the same encoding.
            Assert.Equal(ClientUtils.DateTimeToLongDate(new DateTime(2015, 9, 9, 9, 30, 0)).ToString(), dateTime.value);

            // downLine was left untouched, so the lower side (greate false) and a single parameter
            // are expected.
            Assert.False(data[4].greate);
            Assert.Single(data[4].paramList);
        }
    }
}
