// Stand-in for the CefSharp 1.x embedded Chromium browser (CEF, WebView): no registry serves a build
// that runs here and a renderer is not rebuilt. It records what it was asked to load and shows that
// address as text; it renders no page and runs no other script.
// It stands in for the page's script too: under the address, one line where the person at the screen
// types a call as a page's script writes it, e.g. jsObj.CallProgram("FormOpen", "FormCardCreate|1");
// Enter calls that method, with those string arguments, on the object registered under that name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CefSharp
{
    public class Settings
    {
        public string UserAgent { get; set; }
    }

    public static class CEF
    {
        internal static readonly Dictionary<string, object> jsObjects = new Dictionary<string, object>();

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
    /// <summary>Plain control in place of the browser: keeps the loaded address and draws it; a line below
    /// it makes a page's call on a registered object.</summary>
    public class WebView : Control, IWebBrowser
    {
        private const string Literal = @"(?:""(?:[^""\\]|\\.)*""|'(?:[^'\\]|\\.)*')";

        private static readonly Regex Call = new Regex(@"^\s*(\w+)\.(\w+)\s*\((\s*(?:" + Literal + @"(?:\s*,\s*" + Literal + @")*)?\s*)\)\s*;?\s*$");

        private readonly TextBox script = new TextBox();

        private string result = "";

        public string Address { get; private set; } = "";

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public WebView()
        {
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
            script.Location = new Point(8, 30);
            script.Width = 600;
            script.KeyDown += (sender, e) =>
            {
                if (e.KeyCode != Keys.Enter) return;
                e.SuppressKeyPress = true;
                result = Run(script.Text);
                Invalidate();
            };
            Controls.Add(script);
        }

        public void Load(string url)
        {
            Address = url;
            Invalidate();
        }

        /// <summary>Makes a page's call: object.Method("text", ...); says what came of it.</summary>
        private static string Run(string line)
        {
            Match m = Call.Match(line);
            if (!m.Success) return "not a call of the form name.Method(\"text\", ...): " + line;
            object target;
            if (!CEF.jsObjects.TryGetValue(m.Groups[1].Value, out target)) return "no object registered as " + m.Groups[1].Value;
            string[] args;
            try
            {
                args = Regex.Matches(m.Groups[3].Value, Literal).Cast<Match>()
                    .Select(a => Regex.Unescape(a.Value.Substring(1, a.Value.Length - 2))).ToArray();
            }
            catch (ArgumentException ex)
            {
                return "not a text argument: " + ex.Message;
            }
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(i => i.Name == m.Groups[2].Value
                && i.GetParameters().Length == args.Length && i.GetParameters().All(p => p.ParameterType == typeof(string)));
            if (method == null) return "no method " + m.Groups[2].Value + " taking " + args.Length + " text argument(s) on " + m.Groups[1].Value;
            try
            {
                method.Invoke(target, args);
                return "called " + m.Groups[1].Value + "." + method.Name;
            }
            catch (TargetInvocationException ex)
            {
                return "error in " + m.Groups[1].Value + "." + method.Name + ": " + ex.InnerException.Message;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, "[browser stand-in] " + Address, Font, new Point(8, 8), Color.DimGray);
            TextRenderer.DrawText(e.Graphics, result, Font, new Point(8, 56), Color.DimGray);
        }
    }
}
