/*
 * A main application window that hosts an embedded Chromium web view, a small top banner browser,
 * a menu strip and a status strip. Menu clicks pass each item's Tag string to ExecuteTag, which
 * splits it on '|' and either opens forms by reflection, shows a message box, starts an external
 * program or loads a page into the web view. On load the form asks the server for product settings
 * ("hy") and uses the reply to set the title, banner, background image, home URL and extra menus.
 * A one-shot timer then opens the login dialog with "autologin", and other code reports login,
 * logout and status changes back through the string-keyed CallFunction. Shared state lives in
 * System.BOI.Program.PD (WebSite, HYID, HYokurl, User), which ExecuteTag, CallFunction and the
 * logout paths read and write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using CefSharp;
using System.Diagnostics;
using RenreNor.Properties;

namespace RenreNor
{
    /// <summary>
    /// Control order matters here: the constructor adds webView1 before InitializeComponent adds
    /// the banner, status strip and menu strip, so the Fill-docked view is docked last and takes
    /// only the space the other docked controls leave.
    /// </summary>
    public class FormMainNew : System.BOI.Forms.Form
    {
        #region 内部类
        /// <summary>
        /// 网页内部点击链接触发事件，由于依然保留外部浏览器，所以应当始终返回true.（新窗口中打开）
        /// </summary>
        public class LifeSpanHandler : ILifeSpanHandler
        {
            public void OnBeforeClose(IWebBrowser browser)
            {

            }

            /// <summary>
            /// Web links (http/https) are handed to the system's default handler through
            /// Process.Start, and links with any other scheme are dropped. Returning true in every
            /// case cancels the popup, so the embedded view never opens a window of its own.
            /// </summary>
            public bool OnBeforePopup(IWebBrowser browser, string url, ref int x, ref int y, ref int width, ref int height)
            {
                if (IsWebUrl(url))
                {
                    Process.Start(url);
                }
                return true;
            }
        }
        #endregion

        /// <summary>
        /// 判断是否为http/https网址.
        /// </summary>
        private static bool IsWebUrl(string url)
        {
            Uri uri;
            // The URL must parse as an absolute URI and use the http or https scheme. For example,
            // "page.html" fails TryCreate as a relative URI, and "mailto:x" parses but fails the
            // scheme test.
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Owns notifyIcon, toolTip1 and timer_login, which are created with this container and
        /// disposed together in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.BOI.Forms.MenuStrip menuStrip_Main;
        private System.BOI.Forms.ToolStripMenuItem ToolStripMenuItem_yhzx;
        private System.BOI.Forms.StatusStrip statusStrip1;
        public System.BOI.Forms.ToolStripStatusLabel status_text;
        public System.BOI.Forms.ToolStripProgressBar status_progress;
        private System.BOI.Forms.ToolStripMenuItem 修改密码ToolStripMenuItem;
        private System.BOI.Forms.ToolStripMenuItem ToolStripMenuItem_exit;
        public System.BOI.Forms.ToolStripStatusLabel status_server;
        public System.BOI.Forms.ToolStripStatusLabel status_version;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_login;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_main;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.WebBrowser webBrowser2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_reg;
        private System.BOI.Forms.ToolStripMenuItem toolStripMenuItem_update;
        private System.Windows.Forms.Timer timer_login;
        private CefSharp.WinForms.WebView webView1;
        /// <summary>
        /// Becomes the WindowState when the form is restored from the tray icon.
        /// </summary>
        private FormWindowState lastState = FormWindowState.Normal;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only container-owned components are disposed here; the base call disposes the child
            // controls in Controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The login, register, home, password and update items carry
        /// Tag strings that menu_btn_Click forwards to ExecuteTag. The exit item has its own
        /// handler. The timer starts enabled with a 1000 ms interval, so the login dialog opens
        /// about a second after the message loop begins.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMainNew));
            this.menuStrip_Main = new System.BOI.Forms.MenuStrip();
            this.ToolStripMenuItem_login = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_reg = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_main = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_yhzx = new System.BOI.Forms.ToolStripMenuItem();
            this.修改密码ToolStripMenuItem = new System.BOI.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_update = new System.BOI.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_exit = new System.BOI.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.BOI.Forms.StatusStrip();
            this.status_progress = new System.BOI.Forms.ToolStripProgressBar();
            this.status_text = new System.BOI.Forms.ToolStripStatusLabel();
            this.status_version = new System.BOI.Forms.ToolStripStatusLabel();
            this.status_server = new System.BOI.Forms.ToolStripStatusLabel();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.timer_login = new System.Windows.Forms.Timer(this.components);
            this.menuStrip_Main.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_Main
            // 
            this.menuStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_login,
            this.ToolStripMenuItem_reg,
            this.ToolStripMenuItem_main,
            this.ToolStripMenuItem_yhzx});
            this.menuStrip_Main.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.menuStrip_Main.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_Main.Name = "menuStrip_Main";
            this.menuStrip_Main.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip_Main.Size = new System.Drawing.Size(1499, 28);
            this.menuStrip_Main.TabIndex = 8;
            this.menuStrip_Main.Text = "系统";
            // 
            // ToolStripMenuItem_login
            // 
            this.ToolStripMenuItem_login.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripMenuItem_login.Name = "ToolStripMenuItem_login";
            this.ToolStripMenuItem_login.Size = new System.Drawing.Size(81, 24);
            this.ToolStripMenuItem_login.Tag = "FormLogin";
            this.ToolStripMenuItem_login.Text = "用户登录";
            this.ToolStripMenuItem_login.Click += new System.EventHandler(this.menu_btn_Click);
            // 
            // ToolStripMenuItem_reg
            // 
            this.ToolStripMenuItem_reg.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripMenuItem_reg.Name = "ToolStripMenuItem_reg";
            this.ToolStripMenuItem_reg.Size = new System.Drawing.Size(96, 24);
            this.ToolStripMenuItem_reg.Tag = "Register";
            this.ToolStripMenuItem_reg.Text = "注册新用户";
            this.ToolStripMenuItem_reg.Click += new System.EventHandler(this.menu_btn_Click);
            // 
            // ToolStripMenuItem_main
            // 
            this.ToolStripMenuItem_main.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripMenuItem_main.Name = "ToolStripMenuItem_main";
            this.ToolStripMenuItem_main.Size = new System.Drawing.Size(51, 24);
            this.ToolStripMenuItem_main.Tag = "Main";
            this.ToolStripMenuItem_main.Text = "首页";
            this.ToolStripMenuItem_main.Click += new System.EventHandler(this.menu_btn_Click);
            // 
            // ToolStripMenuItem_yhzx
            // 
            this.ToolStripMenuItem_yhzx.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.修改密码ToolStripMenuItem,
            this.toolStripMenuItem_update,
            this.ToolStripMenuItem_exit});
            this.ToolStripMenuItem_yhzx.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.ToolStripMenuItem_yhzx.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripMenuItem_yhzx.Name = "ToolStripMenuItem_yhzx";
            this.ToolStripMenuItem_yhzx.Size = new System.Drawing.Size(81, 24);
            this.ToolStripMenuItem_yhzx.Text = "用户中心";
            // 
            // 修改密码ToolStripMenuItem
            // 
            this.修改密码ToolStripMenuItem.Name = "修改密码ToolStripMenuItem";
            this.修改密码ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
            this.修改密码ToolStripMenuItem.Tag = "Password";
            this.修改密码ToolStripMenuItem.Text = "修改密码";
            this.修改密码ToolStripMenuItem.Click += new System.EventHandler(this.menu_btn_Click);
            // 
            // toolStripMenuItem_update
            // 
            this.toolStripMenuItem_update.Name = "toolStripMenuItem_update";
            this.toolStripMenuItem_update.Size = new System.Drawing.Size(138, 24);
            this.toolStripMenuItem_update.Tag = "ShowMessage|已经是最新版本";
            this.toolStripMenuItem_update.Text = "升级软件";
            this.toolStripMenuItem_update.Click += new System.EventHandler(this.menu_btn_Click);
            // 
            // ToolStripMenuItem_exit
            // 
            this.ToolStripMenuItem_exit.Name = "ToolStripMenuItem_exit";
            this.ToolStripMenuItem_exit.Size = new System.Drawing.Size(138, 24);
            this.ToolStripMenuItem_exit.Text = "退出系统";
            this.ToolStripMenuItem_exit.Click += new System.EventHandler(this.ToolStripMenuItem_exit_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.status_progress,
            this.status_text,
            this.status_version,
            this.status_server});
            this.statusStrip1.Location = new System.Drawing.Point(0, 773);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1499, 29);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // status_progress
            // 
            this.status_progress.Name = "status_progress";
            this.status_progress.Size = new System.Drawing.Size(133, 25);
            this.status_progress.Value = 50;
            this.status_progress.Visible = false;
            // 
            // status_text
            // 
            this.status_text.Name = "status_text";
            this.status_text.Size = new System.Drawing.Size(1417, 24);
            this.status_text.Spring = true;
            this.status_text.Text = "Loading...";
            this.status_text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // status_version
            // 
            this.status_version.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.status_version.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.status_version.Name = "status_version";
            this.status_version.Size = new System.Drawing.Size(43, 24);
            this.status_version.Text = "版本";
            this.status_version.Visible = false;
            // 
            // status_server
            // 
            this.status_server.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.status_server.Name = "status_server";
            this.status_server.Size = new System.Drawing.Size(62, 24);
            this.status_server.Text = "服务器:";
            // 
            // notifyIcon
            // 
            this.notifyIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDown);
            // 
            // webBrowser2
            // 
            this.webBrowser2.AllowWebBrowserDrop = false;
            this.webBrowser2.Dock = System.Windows.Forms.DockStyle.Top;
            this.webBrowser2.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser2.Location = new System.Drawing.Point(0, 28);
            this.webBrowser2.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.ScriptErrorsSuppressed = true;
            this.webBrowser2.ScrollBarsEnabled = false;
            this.webBrowser2.Size = new System.Drawing.Size(1499, 90);
            this.webBrowser2.TabIndex = 26;
            this.webBrowser2.Url = new System.Uri("", System.UriKind.Relative);
            this.webBrowser2.NewWindow += new System.ComponentModel.CancelEventHandler(this.webBrowser2_NewWindow);
            // 
            // timer_login
            // 
            this.timer_login.Enabled = true;
            this.timer_login.Interval = 1000;
            this.timer_login.Tick += new System.EventHandler(this.timer_login_Tick);
            // 
            // FormMainNew
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1499, 802);
            this.Controls.Add(this.webBrowser2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip_Main);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip_Main;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(800, 551);
            this.Name = "FormMainNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loading...";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.Form_Load);
            this.menuStrip_Main.ResumeLayout(false);
            this.menuStrip_Main.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The JS object is registered and CEF is initialized before any WebView is constructed.
        /// PD.InitParams receives this form before the designer controls exist.
        /// </summary>
        public FormMainNew()
        {
            CEF.RegisterJsObject("jsObj", new JsEvent());
            Settings settings = new Settings();
            settings.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.22 (KHTML, like Gecko) Chrome/25.0.1364.152 Safari/537.22;BOIWEIBO " + System.Windows.Forms.Application.ProductVersion;
            CEF.Initialize(settings);
            System.BOI.Program.PD.InitParams(this, System.BOI.Program.ProgramType.Main);
            webView1 = new CefSharp.WinForms.WebView();
            webView1.Dock = System.Windows.Forms.DockStyle.Fill;
            webView1.Location = new System.Drawing.Point(0, 32);
            webView1.MinimumSize = new System.Drawing.Size(20, 20);
            webView1.Name = "webView1";
            webView1.Size = new System.Drawing.Size(1124, 584);
            webView1.TabIndex = 15;
            // Routes popups requested by pages in the embedded view through
            // LifeSpanHandler.OnBeforePopup.
            webView1.LifeSpanHandler = new LifeSpanHandler();
            this.Controls.Add(webView1);
            InitializeComponent();
            // Runs after the designer controls exist, so the style flags apply to the fully built
            // form.
            InitUI();
        }
        /// <summary>
        /// One instance is reused for every inner-message popup; each call reloads its content and
        /// moves it instead of creating a new form.
        /// </summary>
        public System.BOI.Program.FormInnerMsg frminnerMsg = new System.BOI.Program.FormInnerMsg();
        public FormLoading frmLoading = new FormLoading();

        /// <summary>
        /// 初始化UI.
        /// </summary>
        private void InitUI()
        {
            // Failures are logged to a file named after PD.Type plus ".log" instead of stopping
            // construction.
            try
            {
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                // This is a process-wide setting: HttpWebRequest POSTs send their body without
                // first waiting for a 100-Continue reply.
                ServicePointManager.Expect100Continue = false;
            }
            catch (Exception ex) { System.BOI.Common.CommonFunction.Log(System.BOI.Program.PD.Type.ToString() + ".log", "InitUI:{0}", ex.Message); }
        }
        /// <summary>
        /// 载入窗口.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // This helper is used only to download the background image at 364.
                System.BOI.Common.HTTP webbrowser = new System.BOI.Common.HTTP();
                System.BOI.Program.UserForm.ChangeUI(this);
                notifyIcon.Icon = this.Icon;
                System.BOI.Program.PD.WebSiteName = "官网服务器";
                // The INI value "Web/WebSite" overrides the built-in default base URL, which
                // ExecuteTag and CallFunction later prefix to relative page names.
                System.BOI.Program.PD.WebSite = System.BOI.Common.INI.Load("Web", "WebSite", "http://portal.example/hy/");
                ShowStatus("软件启动.");

                // HYID is fixed before the title and icon are chosen, so the branch at 335 always
                // applies on this path.
                System.BOI.Program.PD.HYID = 1;
                this.Text = "";
                if (System.BOI.Program.PD.HYID == 1)
                {
                    this.Text = "关键词批量生成软件";
                    this.Icon = Resources.key;
                }

                if (System.BOI.Program.PD.HYID == 2) { this.Text = "育肥牛养殖管理软件"; this.Icon = Resources._2; }

                System.BOI.Common.JSON json = new System.BOI.Common.JSON();
                // The "hy" request carries "id=" plus HYID. Only a successful reply that contains
                // a "data" table changes the title, banner, background and menus. If a key that is
                // read below is missing, ToString throws, the catch at 409 logs the error, and the
                // later steps, including the event loop and MenuShowHide(0), are skipped.
                if (System.BOI.Program.UserForm.RequestFuncPHP("hy", "id=" + System.BOI.Program.PD.HYID, null, ref json))
                {
                    if (json.c_hs[("data")] != null)
                    {
                        Hashtable vals = (Hashtable)json.c_hs[("data")];
                        // Stored for the "Main" tag, which loads this URL into the web view or
                        // hides the view when it is empty.
                        System.BOI.Program.PD.HYokurl = vals[("okurl")].ToString();
                        // The window title becomes the server's name and version joined by a
                        // space, for example "X 1.0".
                        this.Text = vals[("name")].ToString() + " " + vals["ver"];
                        // The value of datype picks the banner page: 1 and 2 each navigate the top
                        // banner to a page with the image and link appended as query values, and
                        // any other value (including 0 when the value can't be converted) hides
                        // the banner.
                        int datype = System.BOI.Common.CommonFunction.tInt32(vals[("datype")]);
                        switch (datype)
                        {
                            case 1:
                                webBrowser2.Navigate("http://banner.example/upload/da.html?img=" + vals["daimg"].ToString() + "&url=" + vals["daurl"].ToString());
                                break;
                            case 2:
                                webBrowser2.Navigate("http://banner.example/upload/baidu.html?img=" + vals["daimg"].ToString() + "&url=" + vals["daurl"].ToString());
                                break;
                            default:
                                webBrowser2.Visible = false;
                                break;
                        }
                        // The login image URL from the reply is downloaded and shown as the form
                        // background, centered as the designer sets it.
                        Image img = webbrowser.GetImage(vals[("loginimg")].ToString());
                        this.BackgroundImage = img;
                        string menus = vals[("menus")].ToString();
                        // The exact value "Keyword" adds one item wired to ExecuteTag with the
                        // "Keyword" tag, which opens Form_Keyword as a modal dialog.
                        if (menus == "Keyword")
                        {
                            System.BOI.Forms.ToolStripMenuItem toolStripMenuItem1 = new System.BOI.Forms.ToolStripMenuItem();
                            toolStripMenuItem1.Font = new System.Drawing.Font("微软雅黑", 9F);
                            toolStripMenuItem1.Tag = "Keyword";
                            toolStripMenuItem1.Text = "关键词批量生成";
                            toolStripMenuItem1.Click += new System.EventHandler(this.menu_btn_Click);
                            this.menuStrip_Main.Items.Add(toolStripMenuItem1);
                        }
                        else
                        {
                            // Any other value is split on '|', and each piece becomes a menu item
                            // showing that text. For example, "A|B" adds two items labeled A and
                            // B, with no Tag or Click handler set.
                            string[] ms = menus.Split("|".ToCharArray());
                            foreach (string m in ms)
                            {
                                System.BOI.Forms.ToolStripMenuItem toolStripMenuItem1 = new System.BOI.Forms.ToolStripMenuItem();
                                toolStripMenuItem1.Font = new System.Drawing.Font("微软雅黑", 9F);
                                toolStripMenuItem1.Text = m;
                                this.menuStrip_Main.Items.Add(toolStripMenuItem1);
                            }
                        }

                    }
                    }
                else
                {
                    // When the request fails, the banner shows a default page with no image or
                    // link parameters.
                    webBrowser2.Navigate("http://banner.example/upload/baidu.html");
                }
                //设置一些事件
                foreach (Control f in this.Controls)
                {
                    // If an MDI client area is present, it takes the form's background color and
                    // the form's Paint handler.
                    if (f is MdiClient)
                    {
                        ((MdiClient)f).BackColor = this.BackColor;
                        ((MdiClient)f).Paint += new PaintEventHandler(FormMain_Paint);
                    }
                }

                //显示菜单项
                MenuShowHide(0);
            }
            catch (Exception ex)
            {
                // Exceptions are passed to CatchLog with the second argument true, so the form
                // still opens.
                System.BOI.Common.CommonFunction.CatchLog(ex, true);
            }
        }

        /// <summary>
        /// 窗口触发打开
        /// </summary>
        private void menu_window_Click(object sender, EventArgs e)
        {
            // The Tag must be a numeric string that maps to an MdiLayout value: 0 Cascade, 1
            // TileHorizontal, 2 TileVertical, 3 ArrangeIcons. A non-numeric Tag throws from
            // Convert.ToInt32 and is not caught here.
            string tag = (string)((System.Windows.Forms.ToolStripItem)sender).Tag;
            if (tag == null) return;
            MdiLayout m = (MdiLayout)Convert.ToInt32(tag);
            this.LayoutMdi(m);
        }

        /// <summary>
        /// 显示菜单
        /// </summary>
        /// <param name="type">0未登录，1已登录</param>
        public void MenuShowHide(int type)
        {
            // Type 0 shows only login and register, and 1 shows only home and the user-center
            // menu. Any other value hides all four items.
            try
            {
                //开放的互动平台菜单.
                ToolStripMenuItem_login.Visible = (type == 0);
                ToolStripMenuItem_reg.Visible = (type == 0);
                ToolStripMenuItem_main.Visible = (type == 1);
                ToolStripMenuItem_yhzx.Visible = (type == 1);
            }
            catch (Exception ex) { System.BOI.Common.CommonFunction.CatchLog(ex, true); }
        }
        /// <summary>
        /// 退出.
        /// </summary>
        private void Exit()
        {
            // Ends the process immediately, so FormClosed and its logout request do not run.
            Environment.Exit(Environment.ExitCode);
        }
        /// <summary>
        /// 在状态栏显示信息，同时写日志.
        /// </summary>
        /// <param name="msg"></param>
        public void ShowStatus(string msg)
        {
            // Uses black text; the two-argument overload also writes the message to the log.
            ShowStatus(msg, Color.Black);
        }
        /// <summary>
        /// 在状态栏显示信息，同时写日志.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="forecolor"></param>
        public void ShowStatus(string msg, Color forecolor)
        {
            status_text.ForeColor = forecolor;
            status_text.Text = msg;
            // Every status message is also appended to the PD.Type log file, so the status bar
            // history can be followed in the log.
            System.BOI.Common.CommonFunction.Log(System.BOI.Program.PD.Type.ToString() + ".log", msg);
        }
        /// <summary>
        /// 跳出登录窗口.
        /// </summary>
        private void Login(string param)
        {
            // ShowStatus at 473 overwrites the status_text set just before it; only the server
            // label keeps its text.
            status_server.Text = "服务器: " + "未登录";
            status_text.Text = "请登录系统.";
            ShowStatus("打开登录窗口.");
            object param1 = param;
            // The param value (null from logout, "autologin" from the startup timer) reaches the
            // login form as its Tag.
            FormDialog(typeof(FormLoginNew), ref param1);
        }
        //外部消息触发事件回调函数
        private void Thread_ShowInnerMsg(object sender, System.BOI.Common.ObjectEventArgs e)
        {
            // Calls from worker threads are re-sent through Invoke, so the code below always runs
            // on the UI thread.
            if (this.InvokeRequired)
            {
                System.BOI.Common.ObjectEventHandler hander = new System.BOI.Common.ObjectEventHandler(Thread_ShowInnerMsg);
                this.Invoke(hander, new object[] { sender, e });
                return;
            }
            // The event's ObjectParam is converted to an int message id. The popup shows only when
            // LoadMsg returns true.
            if (frminnerMsg.LoadMsg(System.BOI.Common.CommonFunction.tInt32(e.ObjectParam)))
            {
                Point p;
                System.Drawing.Rectangle r = Screen.PrimaryScreen.WorkingArea;
                // Places the popup at the bottom-right of the primary screen's working area. For
                // example, a 1920x1040 area with a 300x200 popup gives the point (1620, 840).
                p = new Point(r.Width - frminnerMsg.Width, Screen.PrimaryScreen.WorkingArea.Height - frminnerMsg.Height);
                frminnerMsg.Location = p;
                frminnerMsg.Show();
            }
        }
        /// <summary>
        /// 菜单项触发.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_btn_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag is cast to string; an item with no Tag passes null, which ExecuteTag
                // ignores.
                string tag = (string)((System.Windows.Forms.ToolStripItem)sender).Tag;
                ExecuteTag(tag);
            }
            catch (Exception ex) { System.BOI.Common.CommonFunction.CatchLog(ex, true); }
        }
        /// <summary>
        /// 执行tag
        /// </summary>
        /// <param name="tag">参数：[FormOpen(打开窗口)|窗口类型名(无名称空间)|maxCount(如果大于1则可以打开多个，留空则只能打开1个)para1|para..][FormDialog(弹出窗口)|窗口类型名|para1|para2]</param>
        public object ExecuteTag(string tag)
        {
            // The tag is split on '|'. For example, "FormOpen|FormX|2|a|b" resolves FormX, allows
            // two instances and passes "a|b" as the parameter. Only the FormDialog case returns a
            // non-null value; all other cases and all caught exceptions return null.
            try
            {
                if (tag == null) return null;
                string[] values = tag.Split(@"|".ToCharArray());
                int maxcount = 1;
                object param = null;
                switch (values[0])
                {
                    //登录.
                    case "FormLogin":
                        FormDialog(typeof(FormLoginNew), ref param);
                        break;
                    case "FormOpen":
                        //打开一个菜单窗口.
                        if (values.Length < 3) return null;
                        // A count that isn't numeric stops the command, and no form opens.
                        if (!int.TryParse(values[2], out maxcount))
                        {
                            return null;
                        }
                        if (values.Length > 3)
                        {
                            string ps = "";
                            for (int x = 3; x < values.Length; x++)
                            {
                                ps += values[x] + "|";
                            }
                            // The remaining fields are rejoined with '|'. TrimEnd also drops
                            // trailing empty fields, so the values "a", "", "" become "a".
                            param = ps.TrimEnd("|".ToCharArray());
                        }
                        // Type names are resolved first as RenreNor.<name> in the RenreNor
                        // assembly, then as System.BOI.Program.<name> in QiProgram. If neither
                        // resolves, FormOpen and FormDialog receive null and do nothing.
                        Type typeOpen = Type.GetType("RenreNor." + values[1] + ",RenreNor");
                        if (typeOpen == null)
                            typeOpen = Type.GetType("System.BOI.Program." + values[1] + ",QiProgram");
                        FormOpen(typeOpen, maxcount, param);
                        break;
                    case "FormDialog":
                        if (values.Length < 3) return null;
                        if (values.Length > 2)
                        {
                            string ps = "";
                            for (int x = 2; x < values.Length; x++)
                            {
                                ps += values[x] + "|";
                            }
                            param = ps.TrimEnd("|".ToCharArray());
                        }
                        Type type = Type.GetType("RenreNor." + values[1] + ",RenreNor");
                        if (type == null)
                            type = Type.GetType("System.BOI.Program." + values[1] + ",QiProgram");
                        // The dialog can return data only by setting its Tag and closing with OK.
                        // Any other result breaks out, and the method returns null.
                        DialogResult dr = FormDialog(type, ref param);
                        if (dr != DialogResult.OK) break;
                        return param;
                    // Field 1 is the message text, field 2 an optional caption and field 3 an
                    // optional icon name. For example, the update item's tag "ShowMessage|已经是最新版本"
                    // shows that text with the default caption and no icon. An icon name not
                    // listed below keeps None.
                    case "ShowMessage":
                        if (values.Length < 2) return null;
                        System.Windows.Forms.MessageBoxIcon ico = System.Windows.Forms.MessageBoxIcon.None;
                        string caption = "提示窗口";
                        if (values.Length > 2)
                            caption = values[2];
                        if (values.Length > 3)
                        {
                            switch (values[3])
                            {
                                case "Information":
                                    ico = System.Windows.Forms.MessageBoxIcon.Information;
                                    break;
                                case "Error":
                                    ico = System.Windows.Forms.MessageBoxIcon.Error;
                                    break;
                                case "Question":
                                    ico = System.Windows.Forms.MessageBoxIcon.Question;
                                    break;
                                case "Stop":
                                    ico = System.Windows.Forms.MessageBoxIcon.Stop;
                                    break;
                                case "Warning":
                                    ico = System.Windows.Forms.MessageBoxIcon.Warning;
                                    break;
                            }
                        }
                        System.Windows.Forms.MessageBox.Show(values[1], caption, MessageBoxButtons.OK, ico);
                        break;
                    // Starts field 1 with the shell's default handler; a tag without field 1
                    // throws IndexOutOfRangeException, which is caught and logged.
                    case "VistWeb":
                        //显示外部页面
                        System.Diagnostics.Process.Start(values[1]);
                        break;
                    case "Web":
                        //显示WEB页面
                        webView1.Visible = true;
                        // The check is case-sensitive. Values starting with "http" load as given,
                        // and anything else is appended to PD.WebSite, so "password.php" loads
                        // WebSite + "password.php".
                        if (values[1].StartsWith("http"))
                        {
                            webView1.Load(values[1]);
                        }
                        else
                        {
                            webView1.Load(System.BOI.Program.PD.WebSite + values[1]);
                        }
                        break;
                    case "Main"://主页
                        // With no home URL from the server, the web view is hidden, leaving the
                        // background image visible.
                        if (string.IsNullOrEmpty(System.BOI.Program.PD.HYokurl))
                        {
                            webView1.Visible = false;
                        }
                        else
                        {
                            webView1.Visible = true;
                            webView1.Load(System.BOI.Program.PD.HYokurl);
                        }
                        break;
                    case "Password":
                        webView1.Visible = true;
                        // The page gets the logged-in user's ID as the uid query value.
                        webView1.Load(System.BOI.Program.PD.WebSite + "password.php?uid=" + System.BOI.Program.PD.User.ID);
                        break;
                    case "Register":
                        webView1.Visible = true;
                        // The page gets the current HYID as the hyid query value.
                        webView1.Load(System.BOI.Program.PD.WebSite + "register.php?hyid=" + System.BOI.Program.PD.HYID);
                        break;
                    case "Keyword":
                        FormDialog(typeof(RenreNor.Form_Keyword), ref param);

                        break;
                }
            }
            catch (Exception ex) { System.BOI.Common.CommonFunction.CatchLog(ex, true); }
            return null;
        }
        /// <summary>
        /// 安全退出.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_exit_Click(object sender, EventArgs e)
        {
            // The "logout" request result is ignored, and local logout, menu reset and child
            // closing run either way. The item ends with the login dialog instead of ending the
            // process.
            try
            {
                System.BOI.Common.JSON json = new System.BOI.Common.JSON();
                System.BOI.Program.UserForm.RequestFuncPHP("logout", "", null, ref json);

                System.BOI.Program.PD.User.Logout();
                //刷新菜单
                System.BOI.Program.UserForm.ChangeUI(this);

                MenuShowHide(0);
                // MdiChildren returns an array, so closing forms inside the loop does not change
                // the sequence being iterated.
                foreach (Form f in this.MdiChildren)
                {
                    System.BOI.Forms.Form frm = ((System.BOI.Forms.Form)f);
                    frm.Close();
                }
                Login(null);

            }
            catch (Exception ex) { System.BOI.Common.CommonFunction.CatchLog(ex, true); }
        }
        /// <summary>
        /// 模式窗口触发
        /// </summary>
        /// <param name="type"></param>
        /// <param name="extobj"></param>
        public DialogResult FormDialog(Type type, ref object extobj)
        {
            // The form is built and shown by reflection. extobj goes in as the form's Tag, the
            // form is hidden from the taskbar, and parameterless ShowDialog runs it modally. On OK
            // only, the form's Tag is copied back into extobj. The form is disposed after closing.
            // A null type, or a type without these members, yields Cancel.
            try
            {
                if (type == null) return DialogResult.Cancel;
                object frm = Activator.CreateInstance(type);
                System.Reflection.PropertyInfo p;
                p = type.GetProperty("Tag");
                p.SetValue(frm, extobj, null);
                //设置对话模式打开时的参数
                p = type.GetProperty("ShowInTaskbar");
                p.SetValue(frm, false, null);
                System.Reflection.MethodInfo r = type.GetMethod("ShowDialog", new Type[] { });
                DialogResult dlgRet = (DialogResult)r.Invoke(frm, null);
                if (dlgRet == DialogResult.OK)
                {
                    extobj = type.GetProperty("Tag").GetValue(frm, null);
                }
                ((IDisposable)frm).Dispose();
                return dlgRet;
            }
            catch (Exception ex) { System.BOI.Common.CommonFunction.CatchLog(ex, true); }
            return DialogResult.Cancel;
        }
        /// <summary>
        /// MDI窗口触发
        /// </summary>
        /// <param name="type"></param>
        /// <param name="maxCount"></param>
        /// <param name="extobj"></param>
        public object FormOpen(Type type, int maxCount, object extobj)
        {
            // Only open MDI children of exactly this type are counted. With maxCount 1, an
            // existing instance is closed and a new one is created with the new Tag. With maxCount
            // 3 and three open, the third is activated and returned; with two open, another is
            // created. A maxCount below 1, such as 0 from a failed conversion, counts as 1.
            try
            {
                if (type == null) return null;
                if (maxCount < 1) maxCount = 1;
                int i = 0;
                foreach (Form frm0 in this.MdiChildren)
                {
                    System.BOI.Forms.Form frm = ((System.BOI.Forms.Form)frm0);
                    if (((object)frm).GetType().Equals(type))
                    {
                        i++;
                        if (i >= maxCount)
                        {
                            //关闭后重新打开
                            if (maxCount == 1) frm.Close();
                            //强制激活
                            else
                            {
                                frm.Activate();
                                return (object)frm;
                            }
                        }
                    }
                }
                object frm1 = Activator.CreateInstance(type);
                System.Reflection.PropertyInfo p = type.GetProperty("Tag");
                p.SetValue(frm1, extobj, null);
                System.Reflection.MethodInfo r = type.GetMethod("Show", new Type[] { });
                // Show is non-modal, so the method returns the new form while it stays open.
                r.Invoke(frm1, null);
                r = type.GetMethod("Activate", new Type[] { });
                r.Invoke(frm1, null);
                return frm1;
            }
            catch (Exception ex) { System.BOI.Common.CommonFunction.CatchLog(ex, true); }
            return null;
        }
        /// <summary>
        /// 查找窗口
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public object FormFind(Type type)
        {
            try
            {

                // Returns the first MDI child whose runtime type equals type exactly; subclasses
                // do not match, and null is returned when none is found.
                foreach (Form frm0 in this.MdiChildren)
                {
                    System.BOI.Forms.Form frm = ((System.BOI.Forms.Form)frm0);
                    if (((object)frm).GetType().Equals(type))
                    {
                        return (object)frm;
                    }
                }
                return null;
            }
            catch (Exception ex) { System.BOI.Common.CommonFunction.CatchLog(ex, true); }
            return null;
        }
        /// <summary>
        /// 窗口绘图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_Paint(object sender, PaintEventArgs e)
        {
        }


        /// <summary>
        /// 运行主程序
        /// </summary>
        public bool ExecuteProcess()
        {
            try
            {
                // Starts QiRunning.exe from the application's startup folder with the -autorun
                // argument. Start failures are only logged, and the method returns true either
                // way.
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.Arguments = " -autorun";
                info.FileName = System.Windows.Forms.Application.StartupPath + "\\QiRunning.exe";
                System.Diagnostics.Process.Start(info);
            }
            catch (Exception ex)
            {
                System.BOI.Common.CommonFunction.Log(System.BOI.Program.PD.Type.ToString() + ".log", "ExecuteProcess:{0}", ex.Message);
            }
            return true;
        }
        /// <summary>
        /// 绑定启动右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void ToolStripMenuItem_StartRun_Click(object sender, EventArgs e)
        {
            ExecuteProcess();
        }
        /// <summary>
        /// 窗口手动关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The tick thread is aborted before the final status is written and the "logout"
            // request is sent.
            if (System.BOI.Program.PD.ThreadTick != null) System.BOI.Program.PD.ThreadTick.Abort();
            ShowStatus("正常退出.");
            System.BOI.Common.JSON json = new System.BOI.Common.JSON();
            System.BOI.Program.UserForm.RequestFuncPHP("logout", "", null, ref json);
        }
        private void toolStripMenuItem_update_Click(object sender, EventArgs e)
        {
            System.BOI.Forms.CommonForm.ShowMessage("本软件已是最新版本", MessageBoxButtons.OK);
        }

        /// <summary>
        /// A string-keyed entry point for other forms and code. The objs entries are indexed
        /// without length checks, so callers must pass every argument a command reads. The method
        /// returns null unless a branch returns a value (upload, ExecuteTag, FormOpen, FormFind).
        /// </summary>
        public override object CallFunction(string func, params object[] objs)
        {
            // After a login, the logged-in menus are shown, the server name appears in the status
            // bar, and RefreshUser runs with true to reload the user's data.
            if (func == "logined")
            {
                MenuShowHide(1);
                status_server.Text = "服务器: " + System.BOI.Program.PD.WebSiteName;
                status_text.Text = "已成功登录.";
                string[] ps = System.Environment.GetCommandLineArgs();
                CallFunction("RefreshUser", true);
            }
            else if (func == "relogin")
            {
                MenuShowHide(0);
                status_server.Text = "服务器: " + "未登录";
                status_text.Text = "超时退出，请重新登录.";
                object param1 = "autologin";
                // Reopens the login dialog with "autologin" as its Tag.
                FormDialog(typeof(FormLoginNew), ref param1);
            }
            else if (func == "regok")
            {
                MenuShowHide(0);
                status_server.Text = "服务器: " + "未登录";
                status_text.Text = "超时退出，请重新登录.";
                object param1 = "autologin";
                // The new account's username and password (objs[0], objs[1]) are saved to the INI
                // Login section before the login dialog opens with "autologin".
                System.BOI.Common.INI.Save("Login", "Username", objs[0].ToString());
                System.BOI.Common.INI.Save("Login", "Password", objs[1].ToString());
                FormDialog(typeof(FormLoginNew), ref param1);
            }
            else if (func == "RefreshUser")
            {
                //重新读取用户信息
                System.BOI.Common.JSON json = new System.BOI.Common.JSON();
                // objs[0] must be a bool, and false skips the reload. The extended info is
                // requested only after the basic user info succeeds, and both calls reuse the same
                // JSON object.
                if ((bool)objs[0] && System.BOI.Program.UserForm.RequestFunc("getuserinfo", "", null, ref json))
                {
                    System.BOI.Program.PD.User.SetUser(json.c_hs["User"]);
                    if (System.BOI.Program.UserForm.RequestFunc("getuserinfoext", "", null, ref json))
                        System.BOI.Program.PD.User.SetUserInfoExt(json.c_hs["User"]);
                }
            }
            else if (func == "copy")
            {
                Clipboard.SetText(objs[0].ToString());
            }
            else if (func == "upload")
            {
                //上传文件
                OpenFileDialog saveDialog = new OpenFileDialog();
                string varitem = objs[0].ToString();
                string path = "upload/";
                if (objs.Length > 1) path = objs[1].ToString();
                if (objs.Length > 2)
                {
                    saveDialog.Filter = objs[2].ToString().Replace("~", "|");
                }
                saveDialog.Title = "上传附件";
                string fname = System.BOI.Common.INI.Load("Web", "UploadPath", System.Windows.Forms.Application.StartupPath);
                // The last upload folder is remembered in the INI file, and the startup folder is
                // used when that folder no longer exists.
                if (!System.IO.Directory.Exists(fname)) fname = System.Windows.Forms.Application.StartupPath;
                saveDialog.InitialDirectory = fname;
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    fname = saveDialog.FileName;
                    fname = System.IO.Path.GetDirectoryName(fname);
                    System.BOI.Common.INI.Save("Web", "UploadPath", fname);
                    //上传图片
                    System.BOI.Common.HTTP http1 = new System.BOI.Common.HTTP();
                    http1.Posts = "basepath=" + path;
                    // The online id, session id and user id are sent as cookies so upload.php can
                    // tie the file to the logged-in user.
                    http1.SetCookie(new Cookie("oid", System.BOI.Program.PD.User.OnlineID.ToString()));
                    http1.SetCookie(new Cookie("sid", System.BOI.Program.PD.User.SID.ToString()));
                    http1.SetCookie(new Cookie("uid", System.BOI.Program.PD.User.ID.ToString()));
                    string rid = http1.Upload(System.BOI.Program.PD.WebSite + "upload.php", "file", saveDialog.FileName, "");
                    System.BOI.Common.JSON json = new System.BOI.Common.JSON();
                    json.Load(rid);
                    string url = System.BOI.Common.CommonFunction.tString(json.c_hs["url"]);
                    // A returned "url" that doesn't start with "upload" (case-insensitive) counts
                    // as failure and returns "". Cancelling the dialog skips the upload, and the
                    // method returns null.
                    if (!url.StartsWith("upload", StringComparison.CurrentCultureIgnoreCase))
                    {
                        System.BOI.Forms.CommonForm.ShowMessage("上传失败");
                        return "";
                    }
                    return url;
                }
            }
            else if (func == "office")
            {
                // Starts WINWORD.EXE with objs[0] as its argument.
                System.Diagnostics.Process.Start("WINWORD.EXE", objs[0].ToString());
            }
            else if (func == "disweb")
            {
                webView1.Visible = false;
            }
            else if (func == "showmsg")
            {
                System.BOI.Forms.CommonForm.ShowMessage(objs[0].ToString());
            }
            else if (func == "ShowStatus")
            {
                ShowStatus(objs[0].ToString());
            }
            else if (func == "Status_Text")
            {
                status_text.Text = objs[0].ToString();
            }
            else if (func == "ExecuteProcess")
            {
                ExecuteProcess();
            }
            else if (func == "ExecuteTag")
            {
                return ExecuteTag(objs[0].ToString());
            }
            else if (func == "FormOpen")
            {
                //打开窗口
                Type type = null;
                if (objs[0] is Type)
                    type = (Type)objs[0];
                else if (objs[0] is string)
                {
                    string typeName = objs[0].ToString();
                    type = Type.GetType("RenreNor." + typeName + ",RenreNor");
                    if (type == null)
                        type = Type.GetType("System.BOI.Program." + typeName + ",QiProgram");
                }
                if (type != null)
                {
                    int maxCount = 1;
                    object param = null;
                    if (objs.Length > 1)
                        maxCount = System.BOI.Common.CommonFunction.tInt32(objs[1]);
                    if (objs.Length > 2)
                        param = objs[2];
                    return FormOpen(type, maxCount, param);
                }
            }
            else if (func == "FormFind")
            {
                //查找窗口
                if (objs[0] is System.Type)
                {
                    return FormFind((System.Type)objs[0]);
                }
            }
            else if (func == "Web")
            {
                //显示WEB页面
                webView1.Visible = true;
                webView1.Load(System.BOI.Program.PD.WebSite + objs[0]);
            }
            else if (func == "newversion")//有新版本
            {
                status_version.Text = "发现新版本: " + objs[0];
                status_version.Visible = true;
            }
            //处理WEBSOCKET消息.
            else if (func == "WebStatus")
            {
                // Updates are applied only when already on the UI thread; calls from other threads
                // are ignored rather than marshalled.
                if (!this.InvokeRequired)
                {
                    switch ((System.BOI.Program.WebEventTypeTag)objs[0])
                    {
                        case System.BOI.Program.WebEventTypeTag.Message:
                            status_text.Text = objs[1].ToString(); ;
                            break;
                        case System.BOI.Program.WebEventTypeTag.ProgressBar:
                            int v = System.BOI.Common.CommonFunction.tInt32(objs[1]);
                            // A value of 0 hides the progress bar, and any other value shows it
                            // and sets Value. Values outside the bar's range (0 to 100 by default)
                            // throw from the setter, which this branch does not catch.
                            if (v == 0)
                            {
                                if (status_progress.Visible) status_progress.Visible = false;
                            }
                            else
                            {
                                if (!status_progress.Visible) status_progress.Visible = true;
                                status_progress.Value = v;
                            }
                            break;
                    }
                    // Processes pending messages so the status change is painted before control
                    // returns to the caller.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            return null;
        }
        /// <summary>
        /// objs[0] must be a Type. The object passed by ref becomes the dialog's Tag and, on OK,
        /// holds the dialog's returned Tag. The method returns the DialogResult, or null for any
        /// other func.
        /// </summary>
        public object CallFunction(string func, ref object obj, params object[] objs)
        {
            if (func == "FormDialog" && (objs[0] is System.Type))
            {
                System.Type type = (System.Type)objs[0];
                return FormDialog(type, ref obj);
            }
            return null;
        }
        private void notifyIcon_MouseDown(object sender, MouseEventArgs e)
        {
            // Restores the window from the tray: shows it, sets the state saved in lastState,
            // hides the tray icon and returns it to the taskbar.
            this.Show();
            this.Activate();
            this.WindowState = lastState;
            this.notifyIcon.Visible = false;
            this.ShowInTaskbar = true;
        }
        private void ToolStripMenuItem_min_Click(object sender, EventArgs e)
        {
            // The tray icon is shown before the window hides, so there is still a way to restore
            // it.
            this.notifyIcon.Visible = true;
            this.Hide();
        }

        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {

            // Shows inner message id 1 in the same bottom-right position used by
            // Thread_ShowInnerMsg.
            if (frminnerMsg.LoadMsg(1))
            {
                Point p;
                System.Drawing.Rectangle r = Screen.PrimaryScreen.WorkingArea;
                p = new Point(r.Width - frminnerMsg.Width, Screen.PrimaryScreen.WorkingArea.Height - frminnerMsg.Height);
                frminnerMsg.Location = p;
                frminnerMsg.Show();
            }
        }

        private void webBrowser2_NewWindow(object sender, CancelEventArgs e)
        {
            // StatusText holds the link the banner is opening. Web URLs open in the default
            // browser and the new window is cancelled; other targets are left to the control.
            string url = ((WebBrowser)sender).StatusText;
            if (IsWebUrl(url))
            {
                Process.Start(url);
                e.Cancel = true;
            }
        }



        private void timer_login_Tick(object sender, EventArgs e)
        {
            // The timer is disabled before Login runs, because the modal dialog's message loop
            // would otherwise let it tick again and open a second login dialog.
            timer_login.Enabled = false;
            Login("autologin");
        }

    }
}
