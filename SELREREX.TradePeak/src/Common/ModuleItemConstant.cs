/*
 * Builds a static catalogue of ModuleItem descriptors that tell the rest of the application which
 * view to open, under which category, and with what title, icon and default size. Each descriptor
 * names its view by the full type name taken from typeof, so the string follows the class if it is
 * renamed or moved. It can also carry a Parameters array, which is the only thing that tells apart
 * entries sharing one view class. Each category is a ModuleType created once and assigned to every
 * item in it. Because C# runs static field initializers in textual order, ComponentResourcesPath
 * and each category field must stay above the items that read them.
 */
using System.Collections.Generic;
using System.Windows;
using CppBllWrapper;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Views.Account;
using SELREREX.TradePeak.Views.Common;
using SELREREX.TradePeak.Views.Futures;
using SELREREX.TradePeak.Views.Settings;


namespace SELREREX.TradePeak.Common
{
    /// <summary>
    /// Holds only static members, and every descriptor is built once, when the type is first
    /// touched. The item fields are readonly, so they cannot be reassigned, but each Parameters
    /// array is still a single object seen by every reader of that descriptor. MainPages works
    /// differently from the other descriptors. Its three entries name their views as literal
    /// type-name strings instead of through typeof, so the compiler does not catch a rename of
    /// those classes. Their image paths also begin with a slash and the assembly name rather than
    /// with ComponentResourcesPath. ComponentResourcesPath is a mutable static, so changing it at
    /// run time leaves every ModuleImage string already concatenated during type initialization
    /// unchanged.
    /// </summary>
    public class ModuleItemConstant
    {
        /// <summary>
        /// 主界面资源图片路径
        /// </summary>
        public static string ComponentResourcesPath = "pack://application:,,,/SELREREX.TradePeak;component/";

        #region Modules

        /// <summary>
        /// Category for the combined pages, titled with the Chinese word for group. GroupExchQuote,
        /// GroupCustomQuote and GroupAccount use it. The first two set IsShowAsDocument to true,
        /// while GroupAccount leaves it at its default. None of the three passes Parameters, and
        /// all three use a default size of 1200 by 600. This field must be declared before those
        /// items; otherwise their initializers would run first and read the field's default value
        /// instead of this category.
        /// </summary>
        private static ModuleType moduleTypeGroup = new ModuleType("组合");
        /// <summary>
        /// Category for quote and chart views. The six exchange entries all open FuturesQuotes and
        /// differ only in title, icon and the first element of Parameters, which is an
        /// ExchangePlace value. For example, QuoteZJS passes EXCH_CFFEX and QuoteSQS passes
        /// EXCH_SHFE. The second and third elements are always null and an empty string.
        /// QuoteCustom also opens FuturesQuotes but sets neither Parameters nor ModuleTitle.
        /// KlineShareUc and TimeSharingChartUc both open the KlineShareUc view. The first passes a
        /// single CodeID, and the second passes a CodeID followed by false, so that trailing value
        /// is the only difference in what the view receives. Each CodeID is created once, at type
        /// initialization.
        /// </summary>
        private static ModuleType moduleTypeQuote = new ModuleType("行情");
        /// <summary>
        /// Category for order-entry views: PlaceOrder, QuickPlaceOrder, TriggerPlaceOrder,
        /// StepPlaceOrder and BatchPlaceOrder. None of them passes Parameters or sets
        /// IsShowAsDocument. Their default sizes are small, from 220 by 310 for PlaceOrder up to
        /// 650 by 310 for QuickPlaceOrder, compared with the 1200 by 600 used by the quote views.
        /// </summary>
        private static ModuleType moduleTypeTrade = new ModuleType("交易");
        /// <summary>
        /// Category for the list views: AccountList, OrderList, TradeList, PositionList,
        /// TriggerOrderList, TradeAssistantList and ModelTradingList. None of them sets Parameters
        /// or IsShowAsDocument. Their sizes range from 600 by 600 for ModelTradingList to 1200 by
        /// 600 for PositionList, and AccountList is the only one only 300 high. Some icons are
        /// reused: ticket.png also appears on KlineShareUc, and TBico.ico on GroupCustomQuote and
        /// QuoteCustom. The four categories above are private, so outside code reaches them only
        /// through an item's ModuleType.
        /// </summary>
        private static ModuleType moduleTypeQuery = new ModuleType("查询");

        /// <summary>
        /// 交易所行情界面模型
        /// </summary>
        public readonly static ModuleItem GroupExchQuote = new ModuleItem()
        {
            ModuleType = moduleTypeGroup,
            ModuleClass = typeof(ExchQuoteMG).FullName,
            IsShowAsDocument = true,
            ModuleTitle = "交易所行情",
            ModuleImage = ComponentResourcesPath + "Resources/Images/FuturesQ.png",
            ModuleSize = new Size(1200, 600),
        };

        /// <summary>
        /// 自选组行情界面模型
        /// </summary>
        public readonly static ModuleItem GroupCustomQuote = new ModuleItem()
        {
            ModuleType = moduleTypeGroup,
            ModuleClass = typeof(CustomQuoteMG).FullName,
            IsShowAsDocument = true,
            ModuleTitle = "自选组行情",
            ModuleImage = ComponentResourcesPath + "Resources/Images/TBico.ico",
            ModuleSize = new Size(1200, 600),
        };

        /// <summary>
        /// 交易数据界面模型
        /// </summary>
        public readonly static ModuleItem GroupAccount = new ModuleItem()
        {
            ModuleType = moduleTypeGroup,
            ModuleClass = typeof(TradeDataMG).FullName,
            ModuleTitle = "交易数据",
            ModuleImage = ComponentResourcesPath + "Resources/Images/Data.png",
            ModuleSize = new Size(1200, 600),
        };

        /// <summary>
        /// 中金所行情界面模型
        /// </summary>
        public readonly static ModuleItem QuoteZJS = new ModuleItem()
        {
            ModuleType = moduleTypeQuote,
            ModuleClass = typeof(FuturesQuotes).FullName,
            Parameters = new object[] { ExchangePlace.EXCH_CFFEX, null, string.Empty },
            IsShowAsDocument = true,
            ModuleTitle = "中金所",
            ModuleImage = ComponentResourcesPath + "Resources/Images/zjs.png",
            ModuleSize = new Size(1200, 600),
        };
        /// <summary>
        /// 上期所行情界面模型
        /// </summary>
        public readonly static ModuleItem QuoteSQS = new ModuleItem()
        {
            ModuleType = moduleTypeQuote,
            ModuleClass = typeof(FuturesQuotes).FullName,
            Parameters = new object[] { ExchangePlace.EXCH_SHFE, null, string.Empty },
            IsShowAsDocument = true,
            ModuleTitle = "上期所",
            ModuleImage = ComponentResourcesPath + "Resources/Images/sqs.png",
            ModuleSize = new Size(1200, 600),
        };
        /// <summary>
        /// 大商所行情界面模型
        /// </summary>
        public readonly static ModuleItem QuoteDSS = new ModuleItem()
        {
            ModuleType = moduleTypeQuote,
            ModuleClass = typeof(FuturesQuotes).FullName,
            Parameters = new object[] { ExchangePlace.EXCH_DCE, null, string.Empty },
            IsShowAsDocument = true,
            ModuleTitle = "大商所",
            ModuleImage = ComponentResourcesPath + "Resources/Images/dss.png",
            ModuleSize = new Size(1200, 600),
        };
        /// <summary>
        /// 郑商所行情界面模型
        /// </summary>
        public readonly static ModuleItem QuoteZSS = new ModuleItem()
        {
            ModuleType = moduleTypeQuote,
            ModuleClass = typeof(FuturesQuotes).FullName,
            Parameters = new object[] { ExchangePlace.EXCH_CZCE, null, string.Empty },
            IsShowAsDocument = true,
            ModuleTitle = "郑商所",
            ModuleImage = ComponentResourcesPath + "Resources/Images/zss.png",
            ModuleSize = new Size(1200, 600),
        };

        /// <summary>
        /// 上交所行情界面模型
        /// </summary>
        public readonly static ModuleItem QuoteSJS = new ModuleItem()
        {
            ModuleType = moduleTypeQuote,
            ModuleClass = typeof(FuturesQuotes).FullName,
            Parameters = new object[] { ExchangePlace.EXCH_SSE, null, string.Empty },
            IsShowAsDocument = true,
            ModuleTitle = "上交所",
            ModuleImage = ComponentResourcesPath + "Resources/Images/sjs.png",
            ModuleSize = new Size(1200, 600),
        };

        /// <summary>
        /// 深交所行情界面模型
        /// </summary>
        public readonly static ModuleItem QuoteShenJS = new ModuleItem()
        {
            ModuleType = moduleTypeQuote,
            ModuleClass = typeof(FuturesQuotes).FullName,
            Parameters = new object[] { ExchangePlace.EXCH_SZSE, null, string.Empty },
            IsShowAsDocument = true,
            ModuleTitle = "深交所",
            ModuleImage = ComponentResourcesPath + "Resources/Images/SJ.png",
            ModuleSize = new Size(1200, 600),
        };

        /// <summary>
        /// 自选组行情界面模型
        /// </summary>
        public readonly static ModuleItem QuoteCustom = new ModuleItem()
        {
            ModuleType = moduleTypeQuote,
            ModuleClass = typeof(FuturesQuotes).FullName,
            IsShowAsDocument = true,
            ModuleImage = ComponentResourcesPath + "Resources/Images/TBico.ico",
            ModuleSize = new Size(1200, 600),
        };

        /// <summary>
        /// K线界面模型
        /// </summary>
        public readonly static ModuleItem KlineShareUc = new ModuleItem()
        {
            ModuleType = moduleTypeQuote,
            ModuleClass = typeof(Views.Common.KlineShareUc).FullName,
            Parameters = new object[] { new CodeID() },
            ModuleTitle = "K线",
            ModuleImage = ComponentResourcesPath + "Resources/Images/ticket.png",
            ModuleSize = new Size(1200, 600),
        };

        /// <summary>
        /// 分时图界面模型
        /// </summary>
        public readonly static ModuleItem TimeSharingChartUc = new ModuleItem()
        {
            ModuleType = moduleTypeQuote,
            ModuleClass = typeof(Views.Common.KlineShareUc).FullName,
            Parameters = new object[] { new CodeID(), false },
            ModuleTitle = "分时图",
            ModuleImage = ComponentResourcesPath + "Resources/Images/TimeShart.png",
            ModuleSize = new Size(1200, 600),
        };

        /// <summary>
        /// 下单板界面模型
        /// </summary>
        public readonly static ModuleItem PlaceOrder = new ModuleItem()
        {
            ModuleType = moduleTypeTrade,
            ModuleClass = typeof(Views.Futures.PlaceOrder).FullName,
            ModuleTitle = "下单板",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/Qorder.png",
            ModuleSize = new Size(220, 310),
        };

        /// <summary>
        /// 快捷交易界面模型
        /// </summary>
        public readonly static ModuleItem QuickPlaceOrder = new ModuleItem()
        {
            ModuleType = moduleTypeTrade,
            ModuleClass = typeof(Views.Futures.QuickPlaceOrder).FullName,
            ModuleTitle = "快捷下单",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/order.png",
            ModuleSize = new Size(650, 310),
        };

        /// <summary>
        /// 炒单工具界面模型
        /// </summary>
        public readonly static ModuleItem TriggerPlaceOrder = new ModuleItem()
        {
            ModuleType = moduleTypeTrade,
            ModuleClass = typeof(Views.Futures.TriggerPlaceOrder).FullName,
            ModuleTitle = "炒单工具",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/Horder.png",
            ModuleSize = new Size(400, 350),
        };

        /// <summary>
        /// 阶梯下单
        /// </summary>
        public readonly static ModuleItem StepPlaceOrder = new ModuleItem
        {
            ModuleType = moduleTypeTrade,
            ModuleClass = typeof(Views.Futures.StepPlaceOrder).FullName,
            ModuleTitle = "阶梯下单",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/Tade2.png",
            ModuleSize = new Size(400, 300)
        };

        /// <summary>
        /// 批量下单
        /// </summary>
        public readonly static ModuleItem BatchPlaceOrder = new ModuleItem
        {
            ModuleType = moduleTypeTrade,
            ModuleClass = typeof(Views.Futures.BatchPlaceOrder).FullName,
            ModuleTitle = "批量下单",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/Tade1.png",
            ModuleSize = new Size(400, 300)
        };

        /// <summary>
        /// 账号列表界面模型
        /// </summary>
        public readonly static ModuleItem AccountList = new ModuleItem()
        {
            ModuleType = moduleTypeQuery,
            ModuleClass = typeof(Views.Account.AccountList).FullName,
            ModuleTitle = "交易账户",
            ModuleImage = ComponentResourcesPath + "Resources/Images/User.png",
            ModuleSize = new Size(1200, 300)
        };

        /// <summary>
        /// 委托列表界面模型
        /// </summary>
        public readonly static ModuleItem OrderList = new ModuleItem()
        {
            ModuleType = moduleTypeQuery,
            ModuleClass = typeof(Views.Futures.OrderList).FullName,
            ModuleTitle = "委托列表",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/OrderList.png",
            ModuleSize = new Size(1000, 600)
        };

        /// <summary>
        /// 成交列表界面模型
        /// </summary>
        public readonly static ModuleItem TradeList = new ModuleItem()
        {
            ModuleType = moduleTypeQuery,
            ModuleClass = typeof(Views.Futures.TradeList).FullName,
            ModuleTitle = "成交单",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/position.png",
            ModuleSize = new Size(1000, 600)
        };

        /// <summary>
        /// 持仓列表界面模型
        /// </summary>
        public readonly static ModuleItem PositionList = new ModuleItem()
        {
            ModuleType = moduleTypeQuery,
            ModuleClass = typeof(Views.Futures.PositionList).FullName,
            ModuleTitle = "持仓列表",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/ticket.png",
            ModuleSize = new Size(1200, 600)
        };

        /// <summary>
        /// 触发单列表界面模型
        /// </summary>
        public readonly static ModuleItem TriggerOrderList = new ModuleItem()
        {
            ModuleType = moduleTypeQuery,
            ModuleClass = typeof(Views.Futures.TriggerOrderList).FullName,
            ModuleTitle = "触发单",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/depute.png",
            ModuleSize = new Size(1000, 600)
        };

        /// <summary>
        /// 交易助手列表界面模型
        /// </summary>
        public readonly static ModuleItem TradeAssistantList = new ModuleItem()
        {
            ModuleType = moduleTypeQuery,
            ModuleClass = typeof(Views.Futures.TradeAssistantList).FullName,
            ModuleTitle = "交易助手",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/TradeAssistantList.png",
            ModuleSize = new Size(1000, 600)
        };

        /// <summary>
        /// 条件单监控界面模型
        /// </summary>
        public readonly static ModuleItem ModelTradingList = new ModuleItem()
        {
            ModuleType = moduleTypeQuery,
            ModuleClass = typeof(Views.Futures.ModelTradingList).FullName,
            ModuleTitle = "条件单监控",
            ModuleImage =   ComponentResourcesPath + "Resources/Images/TBico.ico",
            ModuleSize = new Size(600, 600)
        };
        /// <summary>
        /// 主界面标签项
        /// </summary>
        public static readonly List<ModuleItem> MainPages = new List<ModuleItem>
        {
            new ModuleItem { ModuleClass = "SELREREX.TradePeak.Views.Futures.StandardTradingPage", ModuleTitle = "多账户下单", ModuleImage = "/SELREREX.TradePeak;component/Resources/Images/Accout.jpg" },
            new ModuleItem { ModuleClass = "SELREREX.TradePeak.Views.Futures.TraditionTradingPage", ModuleTitle = "期货传统下单", ModuleImage = "/SELREREX.TradePeak;component/Resources/Images/Default.jpg" },
            new ModuleItem { ModuleClass = "SELREREX.TradePeak.Views.Futures.TapeReadingPage", ModuleTitle = "看盘", ModuleImage = "/SELREREX.TradePeak;component/Resources/Images/Wagner.jpg" }
        };
        /// <summary>
        /// Category for GenericSettings, SoundSettings, TradeSettings and QuoteSettings. Unlike the
        /// private categories, it is built with an object initializer and takes its title from
        /// Properties.Resources. That title is read once at type initialization, so a later change
        /// of resource culture does not update it. ModuleImage holds inline WPF path markup rather
        /// than a file URI. The field is public and not readonly; replacing it later does not
        /// change the items that already read it during initialization.
        /// </summary>
        public static ModuleType ModuleTypeBaseSettings = new ModuleType()
        {
            ModuleTitle = Properties.Resources.BaseSettings,
            ModuleImage = "F1 M 38,23.5C 38.8643,23.5 39.7109,23.5756 40.5337,23.7206L 42.6275,18.5381L 48.1901,20.787L 46.0964,25.9692C 47.6473,27.0149 48.9851,28.3527 50.0308,29.9036L 55.213,27.8099L 57.4619,33.3725L 52.2794,35.4664C 52.4244,36.2891 52.5,37.1357 52.5,38C 52.5,38.8643 52.4244,39.7109 52.2794,40.5337L 57.4619,42.6275L 55.213,48.1901L 50.0308,46.0964C 49.0795,47.5073 47.8865,48.7418 46.5112,49.7405L 48.7844,54.8462L 43.3041,57.2891L 41.0307,52.1828C 40.0533,52.3906 39.0394,52.5 38,52.5C 37.1357,52.5 36.2891,52.4244 35.4664,52.2794L 33.3725,57.462L 27.8099,55.213L 29.9036,50.0309C 28.3527,48.9851 27.0149,47.6473 25.9691,46.0964L 20.787,48.1901L 18.538,42.6275L 23.7206,40.5336C 23.5756,39.7109 23.5,38.8643 23.5,38C 23.5,37.1357 23.5756,36.2891 23.7206,35.4664L 18.538,33.3725L 20.787,27.8099L 25.9691,29.9036C 26.9205,28.4927 28.1135,27.2582 29.4889,26.2594L 27.2157,21.1537L 32.6959,18.7109L 34.9694,23.8172C 35.9468,23.6094 36.9606,23.5 38,23.5 Z M 38,28C 32.4771,28 28,32.4772 28,38C 28,43.5229 32.4771,48 38,48C 43.5228,48 48,43.5229 48,38C 48,32.4772 43.5228,28 38,28 Z"
        };

        /// <summary>
        /// Category used only by FacadeSettings. Its title comes from the FacadeSettings resource,
        /// while the item's title comes from ThemeSettings, so the category and the page can show
        /// different text. It must be initialized before FacadeSettings reads it.
        /// </summary>
        public static ModuleType ModuleTypeFace = new ModuleType()
        {
            ModuleTitle = Properties.Resources.FacadeSettings,
            ModuleImage = "F1 M 50.6667,34.0417L 50.6667,55.4167L 25.3333,55.4167L 25.3333,34.0417L 20.5833,37.2083L 15.8333,32.4583L 25.3333,22.9583L 31.6667,21.375C 31.6667,23.9984 34.5022,26.125 38,26.125C 41.4978,26.125 44.3333,23.9984 44.3333,21.375L 50.6667,22.9583L 60.1667,32.4583L 55.4167,37.2083L 50.6667,34.0417 Z"
        };

        /// <summary>
        /// Category used only by PermissionSettings. The category and its item both take their
        /// title from the PermissionSettings resource, so they show the same text. Like the other
        /// settings categories, it carries inline path geometry in ModuleImage.
        /// </summary>
        public static ModuleType ModuleTypePermission = new ModuleType()
        {
            ModuleTitle = Properties.Resources.PermissionSettings,
            ModuleImage = "F1 M 54.8392,24.4749C 55.3507,24.2457 55.8111,24.1311 56.2202,24.1311C 56.6172,24.1311 56.966,24.2232 57.2668,24.4073C 57.5675,24.5915 57.8171,24.8339 58.0156,25.1347L 58.4575,26.1536L 58.6017,27.2737C 58.6017,29.6143 58.4667,31.8014 58.1966,33.8351C 57.9266,35.8688 57.5522,37.7644 57.0734,39.5218C 56.5947,41.2793 56.0289,42.8997 55.3763,44.383C 54.7236,45.8663 54.0167,47.232 53.2556,48.4801C 52.4946,49.7281 51.6925,50.8636 50.8496,51.8866C 50.0067,52.9095 49.1556,53.8302 48.2963,54.6486C 45.2682,57.5252 41.8351,59.6285 37.9969,60.9583C 34.1505,59.6285 30.7174,57.5252 27.6976,54.6486C 26.4086,53.421 25.1463,51.9633 23.9105,50.2754C 22.6748,48.5875 21.5751,46.6244 20.6114,44.3861C 19.6478,42.1478 18.8713,39.616 18.2821,36.7905C 17.6929,33.965 17.3982,30.7928 17.3982,27.2737L 17.5609,26.1413L 18.0397,25.1439C 18.2504,24.8493 18.5123,24.613 18.8253,24.435C 19.1383,24.257 19.4933,24.168 19.8902,24.168C 20.2871,24.168 20.7106,24.2703 21.1608,24.4749C 22.196,24.9495 23.1484,25.2851 24.0179,25.4815C 24.8875,25.6779 25.6925,25.7761 26.4332,25.7761C 27.4193,25.7761 28.3052,25.6298 29.0909,25.3372C 29.8765,25.0447 30.5987,24.6743 31.2575,24.2263L 33.0805,22.787L 34.7009,21.3476L 36.2906,20.2336C 36.8266,19.939 37.3954,19.7917 37.9969,19.7917C 38.6107,19.7917 39.1866,19.939 39.7247,20.2336L 41.3175,21.3476L 42.9471,22.787L 44.7701,24.2263C 45.4227,24.6743 46.1419,25.0447 46.9275,25.3372C 47.7132,25.6298 48.5991,25.7761 49.5852,25.7761C 50.3258,25.7761 51.1279,25.6779 51.9913,25.4815C 52.8546,25.2851 53.804,24.9495 54.8392,24.4749 Z"
        };

        /// <summary>
        /// Category used only by SecuritySettings, which takes its title from the same
        /// SecuritySettings resource. Every settings item, including this one, sets ModuleImage to
        /// an empty string and supplies no ModuleSize, IsShowAsDocument or Parameters. The only
        /// icon data the settings entries carry is therefore the geometry on their category.
        /// </summary>
        public static ModuleType ModuleTypeSecurity = new ModuleType()
        {
            ModuleTitle = Properties.Resources.SecuritySettings,
            ModuleImage = "F1 M 22.17,36.4216L 25.3369,36.4216L 25.3369,31.6711C 25.3369,24.6745 31.0087,19.0027 38.0053,19.0027C 45.0019,19.0027 50.6737,24.6745 50.6737,31.6711L 50.6737,36.4216L 53.841,36.4216L 53.8411,57.008L 22.17,57.008L 22.17,36.4216 Z M 45.9231,31.6711C 45.9231,27.2982 42.3782,23.7533 38.0053,23.7533C 33.6324,23.7533 30.0875,27.2982 30.0875,31.6711L 30.0875,36.4216L 45.923,36.4216L 45.9231,31.6711 Z"
        };

        /// <summary>
        /// 常规设置界面模型
        /// </summary>
        public readonly static ModuleItem GenericSettings = new ModuleItem()
        {
            ModuleType = ModuleTypeBaseSettings,
            ModuleClass = typeof(Views.Settings.GenericSettings).FullName,
            ModuleTitle = Properties.Resources.GeneralSettings,
            ModuleImage = "",
        };

        /// <summary>
        /// 声音设置界面模型
        /// </summary>
        public readonly static ModuleItem SoundSettings = new ModuleItem()
        {
            ModuleType = ModuleTypeBaseSettings,
            ModuleClass = typeof(Views.Settings.SoundSettings).FullName,            
            ModuleTitle = Properties.Resources.SoundSettings,
            ModuleImage = "",
        };

        /// <summary>
        /// 设置界面模型
        /// </summary>
        public readonly static ModuleItem TradeSettings = new ModuleItem()
        {
            ModuleType = ModuleTypeBaseSettings,
            ModuleClass = typeof(Views.Settings.TradeSettings).FullName,
            ModuleTitle = Properties.Resources.TradeSettings,
            ModuleImage = "",
        };


        /// <summary>
        /// 行情设置界面模型
        /// </summary>
        public readonly static ModuleItem QuoteSettings = new ModuleItem()
        {
            ModuleType = ModuleTypeBaseSettings,
            ModuleClass = typeof(Views.Settings.QuoteSettings).FullName,
            ModuleTitle = Properties.Resources.QuoteSettings,
            ModuleImage = "",
        };
        
        /// <summary>
        /// 界面皮肤设置界面模型
        /// </summary>
        public readonly static ModuleItem FacadeSettings = new ModuleItem()
        {
            ModuleType = ModuleTypeFace,
            ModuleClass = typeof(Views.Settings.FacadeSettings).FullName,            
            ModuleTitle = Properties.Resources.ThemeSettings,
            ModuleImage = "",
        };

        /// <summary>
        /// 权限设置界面模型
        /// </summary>
        public readonly static ModuleItem PermissionSettings = new ModuleItem()
        {
            ModuleType = ModuleTypePermission,
            ModuleClass = typeof(Views.Settings.PermissionSettings).FullName,
            ModuleTitle = Properties.Resources.PermissionSettings,
            ModuleImage = "",
        };

        /// <summary>
        /// 加密选项设置界面模型
        /// </summary>
        public readonly static ModuleItem SecuritySettings = new ModuleItem()
        {
            ModuleType = ModuleTypeSecurity,
            ModuleClass = typeof(Views.Settings.SecuritySettings).FullName,            
            ModuleTitle = Properties.Resources.SecuritySettings,
            ModuleImage = "",
        };
        #endregion
    }
}
