/*
 * Describes an update in UpdateInfo and fills it from the running program. CheckForUpdate reads
 * the entry assembly's title, company and version to set the name, a registry key path and the
 * installed version. It takes the download URL from its argument and the change-log URL from the
 * app config. GetFileName works out the local file name for a download URL, asking the server with
 * HEAD requests and following redirects. UpdateInfo is what App decodes from the command line and
 * UpdateWindow consumes.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using Microsoft.Win32;
using System.Xml;

namespace SELREREX.Updater
{
    /// <summary>
    /// Serializable with a public parameterless constructor and settable properties, so it can
    /// round-trip through Serializer's XML form.
    /// </summary>
    [Serializable]
    public class UpdateInfo
    {
        ///构造函数设置默认自动更新
        public UpdateInfo()
        {
            // Defaults to true, so an instance built here installs and restarts without a button
            // press unless the value is changed.
            IsAutoRestartWhenUpdated = true;
        }
        /// <summary>
        /// 是否更新
        /// </summary>
        public bool IsUpdateAvailable
        { 
            get; set;
        }
        /// <summary>
        /// 更新的软件名
        /// </summary>
        public string AppName
        {
            get; set;
        }
        /// <summary>
        /// Shown as the window title prefix in UpdateWindow.
        /// </summary>
        public string AppTitle
        {
            get; set;
        }
        /// <summary>
        /// 更新的注册表
        /// </summary>
        public string RegistryLocation
        {
            get; set;
        }
        /// <summary>
        /// 更新的URL
        /// </summary>
        public string DownloadURL
        {
            get; set;
        }
        /// <summary>
        /// 更新目录URL
        /// </summary>
        public string ChangeLogURL
        {
            get; set;
        }
        /// <summary>
        /// 当前版本
        /// </summary>
        public Version CurrentVersion
        {
            get; set;
        }
        /// <summary>
        /// 安装版本
        /// </summary>
        public Version InstalledVersion
        {
            get; set;
        }
        /// <summary>
        /// 自动重启
        /// </summary>
        public bool IsAutoRestartWhenUpdated
        {
            get; set;
        }
        /// <summary>
        /// 软件目录
        /// </summary>
        public string AppStartupDirectory
        {
            // Target of the copy and working directory of the restarted program in UpdateWindow.
            get; set;
        }
        /// <summary>
        /// 启动文件
        /// </summary>
        public string AppStartupFileName
        {
            get; set;
        }

    }

    public static class UpdaterHelper
    {
        public static Version GetInstalledVersion(Assembly assembly)
        {
            return assembly.GetName().Version;
        }

        public static string GetAppName(Assembly assembly)
        {
            // Without an AssemblyTitle attribute the assembly's simple name is used.
            AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)GetAttribute(assembly, typeof(AssemblyTitleAttribute));
            if (titleAttribute == null)
                return assembly.GetName().Name;

            return titleAttribute.Title;
        }
        
        public static UpdateInfo CheckForUpdate(string appCastURL)
        {
            UpdateInfo updateInfo = new UpdateInfo();

            // No entry assembly in a hosted AppDomain (a test runner); the caller is the program then.
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            
            AssemblyCompanyAttribute companyAttribute = (AssemblyCompanyAttribute)GetAttribute(assembly, typeof(AssemblyCompanyAttribute));
            AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)GetAttribute(assembly, typeof(AssemblyTitleAttribute));

            updateInfo.AppName = GetAppName(assembly);

            var company = companyAttribute != null ? companyAttribute.Company : "";
            // With company C and app A the key is Software\C\A\Updater; without a company it is
            // Software\A\Updater.
            updateInfo.RegistryLocation = !string.IsNullOrEmpty(company) ? string.Format(@"Software\{0}\{1}\Updater", company, updateInfo.AppName) : string.Format(@"Software\{0}\Updater", updateInfo.AppName);
            updateInfo.InstalledVersion = GetInstalledVersion(assembly);
            updateInfo.DownloadURL = appCastURL;
            // Null when the UpdateChangeLogUrl key is missing from the config file.
            updateInfo.ChangeLogURL = System.Configuration.ConfigurationManager.AppSettings["UpdateChangeLogUrl"];
            updateInfo.AppTitle = "综合交易平台";


            return updateInfo;
        }

        private static Attribute GetAttribute(Assembly assembly, Type attributeType)
        {
            // Inherited attributes are ignored and only the first match is returned; no match
            // gives null.
            object[] attributes = assembly.GetCustomAttributes(attributeType, false);

            if (attributes.Length == 0)
                return null;

            return (Attribute)attributes[0];
        }

        /// <summary>
        /// Resolves node text that is a relative URL against baseUri. For example, "pkg.zip" with a
        /// base ending "/a/feed.xml" gives the same host's "/a/pkg.zip". Absolute or ill-formed
        /// text comes back unchanged, and a null node gives an empty string.
        /// </summary>
        private static string GetURL(Uri baseUri, XmlNode xmlNode)
        {
            var url = xmlNode != null ? xmlNode.InnerText : "";

            if (!string.IsNullOrEmpty(url) && Uri.IsWellFormedUriString(url, UriKind.Relative))
            {
                Uri uri = new Uri(baseUri, url);

                if (uri.IsAbsoluteUri)
                    url = uri.AbsoluteUri;
            }

            return url;
        }

        public static string GetFileName(string url)
        {
            string fileName = String.Empty;
            Uri downloadUri = new Uri(url);
            if (downloadUri.Scheme.Equals(Uri.UriSchemeHttp) ||
                    downloadUri.Scheme.Equals(Uri.UriSchemeHttps))
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(downloadUri);
                // A HEAD request without cache or automatic redirects lets the code see redirect
                // headers and the server's file name without downloading the body.
                webRequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                webRequest.Method = "HEAD";
                webRequest.AllowAutoRedirect = false;
                var webResponse = (HttpWebResponse)webRequest.GetResponse();
                if (webResponse.StatusCode.Equals(HttpStatusCode.Found) ||
                    webResponse.StatusCode.Equals(HttpStatusCode.Moved) ||
                    webResponse.StatusCode.Equals(HttpStatusCode.MovedPermanently))
                {
                    // A 301 or 302 with a Location header restarts the lookup on that target,
                    // resolved against the current URI so relative locations work.
                    if (webResponse.Headers["Location"] != null)
                    {
                        string real = new Uri(downloadUri, webResponse.Headers["Location"]).AbsoluteUri;
                        fileName = GetFileName(real);
                        return fileName;
                    }
                }
                
                string contentDisposition = webResponse.Headers["content-disposition"];
                if (!String.IsNullOrEmpty(contentDisposition))
                {
                    var index = contentDisposition.IndexOf("filename=",
                        StringComparison.CurrentCultureIgnoreCase);
                    if (index >= 0)
                        fileName = contentDisposition.Substring(index + "filename=".Length);
                    if (fileName.StartsWith("\"") && fileName.EndsWith("\""))
                        fileName = fileName.Substring(1, fileName.Length - 2);
                    // Keeps only the last path segment, and a bare . or .. counts as no name.
                    fileName = Path.GetFileName(fileName);
                    if (fileName == "." || fileName == "..")
                        fileName = String.Empty;
                }
            }
            if (string.IsNullOrEmpty(fileName))
            {
                // Fallback for non-HTTP schemes or when the header gives no name: the last segment
                // of the URL path, so /files/pkg.zip gives pkg.zip.
                fileName = Path.GetFileName(downloadUri.LocalPath);
            }
            return fileName;
        }
    }
}
