/*
 * Serves the browser's custom "local" and "res" URL schemes from memory and from the open project.
 * A single shared handler loads the bundled CSS, scripts, images and HTML pages into a dictionary
 * when it is created. Other code can replace entries through the public setters or the
 * screen-service event. For each request, Create looks in that dictionary first, then in the
 * project's image list, then in its web resource list. Every response it returns is wrapped so the
 * browser gets no-cache headers. InitCefSharp must run before any browser is created, and
 * ShutdownCefSharp when the application exits.
 */
using CefSharp;
using CefSharp.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using AppResources.Properties;
using Cyvivia.Models;

namespace Cyvivia.Classes.Controls
{
    using Resources = AppResources.Properties.Resources;

    public class CefSharpSchemeHandler : ISchemeHandlerFactory
    {
        public const string CEF_SHARP_LOG_NAME = "Cef-Sharp-Debug.log";
        /// <summary>
        /// Keys have the form "web/&lt;name&gt;". The setters and the screen-service event can
        /// overwrite entries after construction, and Create returns the stored arrays as they are.
        /// </summary>
        private readonly IDictionary<string, byte[]> _resources;
        public static readonly string Local = "local";
        public static readonly string Res = "res";

        /// <summary>
        /// There is only one instance, and creating it reads every embedded resource into memory.
        /// InitCefSharp passes it to CEF as the factory for both schemes.
        /// </summary>
        private static readonly CefSharpSchemeHandler _handler = new CefSharpSchemeHandler();
        public static CefSharpSchemeHandler Handler => _handler;

        public static void InitCefSharp()
        {
            // The guard makes repeated calls do nothing, because CEF can only be initialized once
            // per process.
            if (!Cef.IsInitialized)
            {
                CefSettings settings = new CefSettings
                {
                    LogSeverity = LogSeverity.Disable
                };
                string debugLogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                      "Dorvoza", "Velocity Console", CEF_SHARP_LOG_NAME);
                // The previous run's log is removed first. Any failure, such as a missing folder
                // or a locked file, is ignored so it cannot block startup.
                try
                {
                    File.Delete(debugLogPath);
                }
                catch (System.Exception) { }
                settings.LogFile = debugLogPath;
                settings.RegisterScheme(new CefCustomScheme
                {
                    SchemeName = Local,
                    SchemeHandlerFactory = Handler
                });
                settings.RegisterScheme(new CefCustomScheme
                {
                    SchemeName = Res,
                    SchemeHandlerFactory = Handler
                });
                // A failure is rethrown as a plain exception that carries only the original
                // message.
                try
                {
                    Cef.Initialize(settings);
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception($"Unable to initialize Cef: {ex.Message}");
                }
            }
        }

        public static void ShutdownCefSharp()
        {
            // The guard lets shutdown be called safely even when initialization never happened or
            // failed.
            if (Cef.IsInitialized)
            {
                Cef.Shutdown();
            }
        }


        private CefSharpSchemeHandler()
        {
            // Names are resolved under the "Cyvivia.Resources." prefix of this assembly. A
            // resource that is not embedded comes back as null rather than throwing.
            byte[] defaultCss = LoadResource("default.css");
            byte[] themeCss = LoadResource("theme.css");
            // The custom stylesheet starts empty. Create serves it as an empty stream until an
            // update event replaces it.
            byte[] customCss = new byte[0];
            byte[] menuImage = LoadResource("menuChevron.png");
            byte[] jQuery = LoadResource("jquery-2.2.4.js");
            byte[] jqueryui = LoadResource("jquery-ui.js");
            byte[] jqueryuiCss = LoadResource("jquery-ui.css");
            byte[] colresizable = LoadResource("colResizable-1.5.min.js");
            byte[] dropitCss = LoadResource("dropit.dropit.css");
            byte[] dropitJs = LoadResource("dropit.dropit.js");
            byte[] toolbarIconCss = LoadResource("toolbar.bootstrap.icons.css");
            byte[] glyphiconsPng = LoadResource("toolbar.glyphicons-halflings.png");
            byte[] toolbarJs = LoadResource("toolbar.jquery.toolbar.js");
            byte[] toolbarCss = LoadResource("toolbar.jquery.toolbars.css");
            byte[] documentData = LoadResource("safeModeDocument.html");
            byte[] documentData2 = LoadResource("formattedDocument.html");
            byte[] documentData3 = LoadResource("themeDocument.html");
            byte[] nativeThemeDocument = LoadResource("nativeThemeDocument.html");
            byte[] stopPng = LoadResource("stop.png");
            byte[] warnPng = LoadResource("warn.png");
            byte[] successPng = LoadResource("success.png");
            byte[] infoPng = LoadResource("info.png");
            byte[] oracleLogo = LoadResource("oracle_logo.png");
            byte[] themeDefaultImg = LoadResource("themeDefaultImg.png");
            byte[] whatsNewDocument = LoadResourceLoc(Resources.WhatsNewHtml);
            // If the what's-new page is missing, a short text naming the missing resource is
            // served in its place.
            if (whatsNewDocument == null)
            {
                whatsNewDocument = Encoding.UTF8.GetBytes("Cannot find " + Resources.WhatsNewHtml);
            }

            _resources = new Dictionary<string, byte[]>{
                {"web/default.css", defaultCss},
                {"web/customCss.css", customCss},
                {"web/theme.css", themeCss},
                {"web/menuChevron.png", menuImage},
                {"web/jQuery.js", jQuery},
                {"web/jquery-ui.js", jqueryui},
                {"web/jquery-ui.css", jqueryuiCss},
                {"web/colResizable-1.5.min.js", colresizable},
                {"web/dropit.css", dropitCss},
                {"web/dropit.js", dropitJs},
                {"web/bootstrap.icons.css", toolbarIconCss},
                {"web/glyphicons-halflings.png", glyphiconsPng},
                {"web/jquery.toolbar.js", toolbarJs},
                {"web/jquery.toolbars.css", toolbarCss},
                {"web/safeModeDocument.html", documentData},
                {"web/formattedDocument.html", documentData2},
                {"web/themeDocument.html", documentData3},
                {"web/nativeThemeDocument.html", nativeThemeDocument},
                {"web/stop.png", stopPng},
                {"web/warn.png", warnPng},
                {"web/success.png", successPng},
                {"web/info.png", infoPng},
                {"web/oracle_logo.png", oracleLogo},
                {"web/themeDefaultImg.png", themeDefaultImg},
                {"web/whatsnew.html", whatsNewDocument}
            };            

            // Content pushed by the screen service arrives here and is stored under "web/" plus
            // the given name.
            ScreenService.CefSharpSchemeResourcesUpdated += 
                ScreenService_CefSharpSchemeContentUpdated;
        }

        /// <summary>
        /// Matches only the exact dictionary key, such as "web/default.css", not a full URL.
        /// </summary>
        public bool HasResource(string uri)
        {
            return _resources.ContainsKey(uri);
        }

        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            var uri = new Uri(request.Url);
            var path = uri.Authority + Uri.UnescapeDataString(uri.AbsolutePath);

            byte[] customResource;
            // The in-memory entries take priority, so a project file with the same path can never
            // override a bundled resource.
            if (_resources.TryGetValue(path, out customResource))
            {
                // A zero-length entry is answered with an empty stream instead of a MemoryStream
                // over no bytes.
                if (customResource.Length == 0)
                {
                    return new NoCacheWrapper(ResourceHandler.FromStream(Stream.Null, GetMimeType(path)));
                }
                return
                    new NoCacheWrapper(ResourceHandler.FromStream(new MemoryStream(customResource),
                        GetMimeType(path)));
            }

            // The project's image list is checked next, and the returned stream is handed to the
            // resource handler.
            Stream imageResource = GetImageResource(path);
            if (imageResource != null)
            {
                return new NoCacheWrapper(ResourceHandler.FromStream(imageResource, GetMimeType(path), true));
            }

            imageResource = GetProjectResource(path);
            if (imageResource != null)
            {
                return new NoCacheWrapper(ResourceHandler.FromStream(imageResource, GetMimeType(path), true));
            }

            // Null is returned when no source has the path.
            return null;
        }

        private Stream GetProjectResource(string path)
        {
            // Project files are only searched while a project with rules information is open.
            if (ProjectManager.Instance.CurrentProject != null &&
                ProjectManager.Instance.CurrentProject.RulesInfo != null)
            {
                // Only "velocity/resources/..." paths are looked up here. Everything below that
                // prefix is matched by file name alone, so the first project file with the same
                // name wins, whatever folder it is in.
                if (!path.StartsWith("velocity/resources/"))
                    return null;

                var queryFileName = Path.GetFileName(path);

                foreach (FileDescription projectFileDescr in ProjectManager.Instance.CurrentProject.WebResourceListInfo)
                {
                    //lets compare just filenames
                    if (Path.GetFileName(projectFileDescr.Path).Equals(queryFileName))
                    {
                        return ProjectManager.Instance.GetFileStream(projectFileDescr.Path);
                    }
                }
            }
            return null;
        }

        public Stream GetImageResource(string path)
        {
            if (ProjectManager.Instance.CurrentProject != null &&
                ProjectManager.Instance.CurrentProject.RulesInfo != null)
            {
                // The "web/" prefix is removed and the slashes are flipped to match the stored
                // project paths. For example, "web/img/a.png" becomes "img\a.png".
                var queryFileName =
                    path.StartsWith("web/")
                        ? path.Substring(4).Replace('/', '\\')
                        : path.Replace('/', '\\');

                foreach (FileDescription projectFileDescr in ProjectManager.Instance.CurrentProject.ImagesListInfo)
                {
                    // The whole relative path must match exactly, including case.
                    if(projectFileDescr.Path.Equals(queryFileName))
                    {
                        return ProjectManager.Instance.GetFileStream(projectFileDescr.Path);
                    }
                }
            }

            return null;
        }

        private string GetMimeType(string fileName)
        {
            // Suffix checks are case-sensitive, so "logo.PNG" falls through to
            // "application/octet-stream".
            if (fileName.EndsWith(".css"))
                return "text/css";
            if (fileName.EndsWith(".js"))
                return "text/javascript";
            if (fileName.EndsWith(".png"))
                return "image/png";
            if (fileName.EndsWith(".manifest"))
                return "text/cache-manifest";
            if (fileName.EndsWith(".html"))
                return "text/html";

            return "application/octet-stream";
        }

        private void SetResource(string resourceName, byte[] resourceData)
        {
            _resources["web/" + resourceName] = resourceData;
        }

        /// <summary>
        /// Pages set through these methods use keys that the constructor never adds. Until they are
        /// set, a request for them falls through to the project lookups.
        /// </summary>
        public void SetNativeModeScreen(byte[] html)
        {
            _resources["web/safeModeContent.html"] = html;
        }

        public void SetFormattedScreen(byte[] html)
        {
            _resources["web/formattedScreen.html"] = html;
        }

        public void SetThemeScreen(byte[] html)
        {
            _resources["web/themeScreen.html"] = html;
        }

        /// <summary>
        /// Replaces the theme stylesheet loaded at construction.
        /// </summary>
        public void SetThemeCSS(byte[] css)
        {
            _resources["web/theme.css"] = css;
        }

        private static byte[] LoadResourceLoc(string resourceName)
        {
            // The resource is looked up in the "AppResources" assembly under its
            // "AppResources.Properties." prefix.
            var entryAssembly = Assembly.Load("AppResources");
            var resourcePath = $"AppResources.Properties.{resourceName}";
            return LoadResource(entryAssembly, resourcePath);
        }

        private static byte[] LoadResource(string resourceName)
        {
            var entryAssembly = Assembly.GetExecutingAssembly();
            var resourcePath = $"Cyvivia.Resources.{resourceName}";
            return LoadResource(entryAssembly, resourcePath);
        }

        private static byte[] LoadResource(Assembly assembly, string resourcePath)
        {
            try
            {
                // If the resource does not exist, the stream is null, and the resulting
                // NullReferenceException is caught so that null is returned. Other exceptions
                // propagate.
                using (var stream = assembly.GetManifestResourceStream(resourcePath))
                {
                    var memoryStream = new MemoryStream();

                    int count;
                    byte[] buffer = new byte[8192];
                    // The resource is copied in 8 KB chunks into a memory buffer, then read back
                    // as one array.
                    while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        memoryStream.Write(buffer, 0, count);
                    }

                    memoryStream.Seek(0L, SeekOrigin.Begin);
                    return new BinaryReader(memoryStream).ReadBytes((int)memoryStream.Length);
                }
            }
            catch (NullReferenceException) { }

            return null;
        }

        private void ScreenService_CefSharpSchemeContentUpdated(string resourceName, byte[] resourceData)
        {
            SetResource(resourceName, resourceData);
        }
    }

    /// <summary>
    /// Passes every call through to the wrapped handler unchanged, except for the response headers.
    /// </summary>
    internal class NoCacheWrapper : IResourceHandler
    {
        private readonly IResourceHandler _handler;

        /// <summary>
        /// One shared collection is given to every response. It turns off browser caching so
        /// updated screens are fetched again on reload, and it allows any origin.
        /// </summary>
        private static readonly NameValueCollection _noCacheResponseHeader = new NameValueCollection
        {
            {"Cache-Control", "no-cache, no-store, must-revalidate"},
            {"Pragma", "no-cache"},
            {"Expires", "0" },
            {"Access-Control-Allow-Origin", "*" }
        };

        public NoCacheWrapper(IResourceHandler handler)
        {
            _handler = handler;
        }

        public void Cancel()
        {
            _handler.Cancel();
        }

        public void Dispose()
        {
            _handler.Dispose();
        }

        public void GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl)
        {
            _handler.GetResponseHeaders(response, out responseLength, out redirectUrl);
            // The headers are assigned after the inner handler has filled the response, so these
            // values replace whatever headers it set.
            response.Headers = _noCacheResponseHeader;
        }

        public bool Open(IRequest request, out bool handleRequest, ICallback callback)
        {
            return _handler.Open(request, out handleRequest, callback);
        }

        public bool ProcessRequest(IRequest request, ICallback callback)
        {
            return _handler.ProcessRequest(request, callback);
        }

        public bool Read(Stream dataOut, out int bytesRead, CefSharp.Callback.IResourceReadCallback callback)
        {
            return _handler.Read(dataOut, out bytesRead, callback);
        }

        public bool ReadResponse(Stream dataOut, out int bytesRead, ICallback callback)
        {
            return _handler.ReadResponse(dataOut, out bytesRead, callback);
        }

        public bool Skip(long bytesToSkip, out long bytesSkipped, CefSharp.Callback.IResourceSkipCallback callback)
        {
            return _handler.Skip(bytesToSkip, out bytesSkipped, callback);
        }
    }
}
