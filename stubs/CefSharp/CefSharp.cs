// Stand-in for the CefSharp 1.x embedded Chromium browser (CEF, WebView): no registry serves a build
// that runs here and a renderer is not rebuilt. It records what it was asked to load and shows that
// address as text; it renders no page and runs no script.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CefSharp
{
    public class Settings
    {
        public string UserAgent { get; set; }
    }

    public static class CEF
    {
        private static readonly Dictionary<string, object> jsObjects = new Dictionary<string, object>();

        private static Settings settings;

        /// <summary>Records an object that pages would reach as window.name.</summary>
        public static void RegisterJsObject(string name, object obj)
        {
            jsObjects[name] = obj;
        }

        public static bool Initialize(Settings settings)
        {
            CEF.settings = settings;
            return true;
        }
    }

    public interface IWebBrowser
    {
        string Address { get; }

        void Load(string url);
    }

    public interface ILifeSpanHandler
    {
        void OnBeforeClose(IWebBrowser browser);

        bool OnBeforePopup(IWebBrowser browser, string url, ref int x, ref int y, ref int width, ref int height);
    }
}

namespace CefSharp.WinForms
{
    /// <summary>Plain control in place of the browser: keeps the loaded address and draws it.</summary>
    public class WebView : Control, IWebBrowser
    {
        public string Address { get; private set; } = "";

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public WebView()
        {
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public void Load(string url)
        {
            Address = url;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, "[browser stand-in] " + Address, Font, new Point(8, 8), Color.DimGray);
        }
    }
}
