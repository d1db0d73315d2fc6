/*
 * Sets up and drives UI tests of the program in process. StartServer clears the startup folder's
 * data files and starts a stub server on a free loopback port. Run then builds the main window and
 * feeds steps to a timer until every step has returned true, one throws, or 30 seconds pass. Step
 * builders return Func<bool> values that Run retries, and Post and Later queue work on the main
 * window so modal windows run their own loops. Lookups reach private fields and protected methods
 * by reflection, and the static Server and Main are shared across calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.BOI.Common;
using System.BOI.Program;
using StubServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenreNor.Tests
{
    /// <summary>
    /// Starts the program as Main does and drives its windows from a WinForms timer on the test's thread:
    /// each step is tried every 50 ms until it returns true. Actions that may open a modal window go
    /// through Later, so the steps keep running inside that window's loop.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Replaced by each StartServer call, which disposes the previous instance first.
        /// </summary>
        public static Server Server;
        /// <summary>
        /// Replaced by each Run, so Later and Menu only work while a Run is pumping.
        /// </summary>
        public static FormMainNew Main;

        static Ui()
        {
            // Set in the static constructor so it takes effect before any control is created.
            // Creating a control then leaves the test thread's current SynchronizationContext in
            // place.
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        public static string StartupFile(string name)
        {
            return Path.Combine(Application.StartupPath, name);
        }

        /// <summary>A fresh stub server, no Application.ini or Data.db, and [Web] WebSite pointed at the server.</summary>
        public static Server StartServer()
        {
            if (Server != null) Server.Dispose();
            foreach (string file in new[] { "Application.ini", "Data.db", "Error.log" }) File.Delete(StartupFile(file));
            // Port 0 makes the OS choose a free loopback port. The probe releases it at once so
            // the stub server can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new Server(StartupFile("data.json"));
            Server.Start(port);
            INI.Save("Web", "WebSite", Server.BaseUrl);
            return Server;
        }

        /// <summary>
        /// Steps run strictly in order: a step returning false is tried again on the next tick,
        /// about 50 ms later. The run ends when the main window is disposed, and the first recorded
        /// error is then rethrown.
        /// </summary>
        public static void Run(params Func<bool>[] steps)
        {
            PD.User.Logout();
            Main = new FormMainNew();
            int i = 0;
            bool running = false, finished = false;
            Exception error = null;
            // One 30-second deadline covers the whole run, not each step.
            DateTime end = DateTime.Now.AddSeconds(30);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // A step that pumps messages, or that shows a modal window directly, lets further
                // ticks fire inside it. This guard drops those ticks so a step never re-enters
                // itself.
                if (running) return;
                running = true;
                try
                {
                    if (!finished && DateTime.Now > end)
                    {
                        // The step number is 1-based: stuck at i = 2 with five steps, the message
                        // reads "step 3 of 5".
                        error = new TimeoutException("step " + (i + 1) + " of " + steps.Length + " never finished; message box: " + Message());
                        finished = true;
                    }
                    if (!finished)
                    {
                        // With no steps, steps[0] throws on the first tick, and that becomes the
                        // run's error.
                        if (steps[i]()) i++;
                        finished = i == steps.Length;
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                    finished = true;
                }
                finally
                {
                    running = false;
                }
                // Each tick closes one window, so closing continues tick by tick until the main
                // window closes and the pump loop exits.
                if (finished) CloseAll();
            };
            // Catches exceptions thrown from work queued by Later, which runs outside the tick's
            // try block. Only the first error is kept.
            ThreadExceptionEventHandler failed = (s, e) =>
            {
                if (error == null) error = e.Exception;
                finished = true;
            };
            Application.ThreadException += failed;
            Main.Show();
            timer.Start();
            while (!Main.IsDisposed) Pump();
            // Gives queued BeginInvoke calls and close messages about 300 ms to run before the
            // handler and timer go away.
            for (DateTime drain = DateTime.Now.AddMilliseconds(300); DateTime.Now < drain;) Pump();
            timer.Dispose();
            Application.ThreadException -= failed;
            // Rethrows with the original stack trace, so the test fails at the real throw site.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static void Pump()
        {
            Application.DoEvents();
            // The short sleep keeps the loop from spinning a core between message batches.
            Thread.Sleep(10);
        }

        /// <summary>Closes the newest modal window first (others stay disabled under it), then the newest other one, the main window last.</summary>
        private static void CloseAll()
        {
            // Application.OpenForms keeps the order in which forms opened, so LastOrDefault picks
            // the newest.
            Form[] open = Application.OpenForms.Cast<Form>().Where(f => f != Main && !f.IsDisposed).ToArray();
            Form top = open.LastOrDefault(f => f.Modal) ?? open.LastOrDefault();
            if (top == null)
            {
                Main.Close();
                return;
            }
            // Setting DialogResult makes the pending ShowDialog return Cancel to the code that
            // opened the window.
            if (top.Modal) top.DialogResult = DialogResult.Cancel;
            top.Close();
        }

        public static void Later(Action action)
        {
            // The action runs on a later message, after the current tick returns. A ShowDialog
            // inside it therefore runs its own loop while the timer keeps ticking.
            Main.BeginInvoke(action);
        }

        public static Func<bool> Do(Action action)
        {
            return () =>
            {
                action();
                return true;
            };
        }

        public static Func<bool> Post(Action action)
        {
            // Completes at once; the action itself runs after this tick.
            return Do(() => Later(action));
        }

        /// <summary>A step that lets ms pass from its first try.</summary>
        public static Func<bool> Wait(int ms)
        {
            // MaxValue marks "not started", so the clock starts on the first try, not when the
            // step is built. For Wait(500) first tried at time t, it returns true from t + 500 ms.
            DateTime until = DateTime.MaxValue;
            return () =>
            {
                if (until == DateTime.MaxValue) until = DateTime.Now.AddMilliseconds(ms);
                return DateTime.Now >= until;
            };
        }

        public static ToolStripItem Menu(string text)
        {
            // Searches the top-level items and the drop-down of one menu item. Single throws when
            // no item, or more than one, has the text.
            return Field<MenuStrip>(Main, "menuStrip_Main").Items.Cast<ToolStripItem>()
                .Concat(Field<ToolStripMenuItem>(Main, "ToolStripMenuItem_yhzx").DropDownItems.Cast<ToolStripItem>()).Single(m => m.Text == text);
        }

        /// <summary>Whether the back end still accepts a session.</summary>
        public static bool SessionAlive(int uid, int oid, string sid)
        {
            UserInfo user = PD.User;
            // Swaps in a user built from the given ids for one request, then restores the
            // logged-in user.
            PD.User = new UserInfo { ID = uid, OnlineID = oid, SID = sid };
            JSON json = new JSON();
            bool alive = UserForm.RequestFunc("getuserinfo", "", null, ref json);
            PD.User = user;
            return alive;
        }

        public static T Find<T>() where T : Form
        {
            // Returns the newest visible window of the type, or null when none is shown.
            return Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
        }

        public static T Ctl<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants. It throws when the name matches no control or several, or
            // when the control is of another type.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object obj, string name)
        {
            // Looks up instance fields on the object's runtime type. An unknown name gives a null
            // FieldInfo, so GetValue then throws.
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(obj);
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            // Depth-first search that returns the first match in Controls order, checking each
            // control before its children.
            foreach (Control c in parent.Controls)
            {
                T found = c as T;
                if (found != null && match(found)) return found;
                found = Find(c, match);
                if (found != null) return found;
            }
            return null;
        }

        public static void ClickLink(Control parent, string text)
        {
            LinkLabel link = Find<LinkLabel>(parent, l => l.Text == text);
            // Calls the protected OnLinkClicked with the first link, or null when the label has
            // none. This raises LinkClicked without mouse input.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links.Count > 0 ? link.Links[0] : null) });
        }

        public static void Click(Control control)
        {
            // Calls the protected OnClick directly, so the Click event is raised without mouse
            // input.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Text of the open message box, or null.</summary>
        public static string Message()
        {
            Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm" && !f.IsDisposed);
            // The box is matched by type name, and its text is read from the private field
            // msgbox_text.
            return box == null ? null : (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        /// <summary>A step: waits for a message box, checks its text and answers it.</summary>
        public static Func<bool> Expect(string text, DialogResult answer = DialogResult.OK)
        {
            return () =>
            {
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm" && !f.IsDisposed);
                // Returning false makes Run poll again until a box appears. A mismatched text
                // makes Assert throw, which ends the run.
                if (box == null) return false;
                Assert.Equal(text, Message());
                box.DialogResult = answer;
                box.Close();
                return true;
            };
        }

        /// <summary>A step: fills the login dialog when it shows, submits it and waits until the user is logged in.</summary>
        public static Func<bool> Login(string user, string pass)
        {
            // Works in two phases. The first try that finds the dialog fills it and queues the
            // click; later tries wait for a logged-in user and no visible dialog.
            bool submitted = false;
            return () =>
            {
                FormLoginNew login = Find<FormLoginNew>();
                if (!submitted)
                {
                    if (login == null) return false;
                    login.txt_user.Text = user;
                    login.txt_pass.Text = pass;
                    // Queued through Later, so a message box raised by the submit shows modally
                    // outside the tick.
                    Later(() => Ctl<Button>(login, "btn_submit").PerformClick());
                    submitted = true;
                    return false;
                }
                return PD.User.Logined && login == null;
            };
        }

        /// <summary>A step: fills the security password (and the code) of a form and presses its submit button.</summary>
        public static Func<bool> Submit(Func<Control> form, string pass2, bool typeCode)
        {
            return Do(() =>
            {
                // form() is called each time, so the current instance is used when the step runs,
                // not when it is built.
                Ctl<TextBox>(form(), "txt_pass2").Text = pass2;
                if (typeCode) TypeCode(Ctl<System.BOI.Forms.UC_ImgCode>(form(), "uC_ImgCode"));
                Later(() => Ctl<Button>(form(), "btn_submit").PerformClick());
            });
        }

        /// <summary>Types the shown code into the code box.</summary>
        public static void TypeCode(System.BOI.Forms.UC_ImgCode code)
        {
            // The predicate accepts any TextBox, so the first one found inside the control
            // receives the control's Text.
            Find<TextBox>(code, t => true).Text = code.Text;
        }

        public static DataGridView Grid(Form form)
        {
            return Field<System.BOI.Forms.UC_DataView>(form, "uC_DataView1").dataGridView_DB;
        }

        /// <summary>A grid cell as shown, after the form's formatting.</summary>
        public static string Shown(DataGridView grid, int row, string column)
        {
            // Convert.ToString turns a null FormattedValue into an empty string.
            return Convert.ToString(grid.Rows[row].Cells[column].FormattedValue);
        }

        /// <summary>A step: answers the open file dialog with a path.</summary>
        public static Func<bool> ChooseFile(string path)
        {
            return () =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
                if (dlg == null) return false;
                // Reads the dialog's private owner as a FileDialog and types the path into its
                // file-name box.
                object owner = dlg.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner)).Text = path;
                // The button is found by the text Open or Save and clicked later, so the run
                // continues after the dialog closes.
                Later(() => Find<Button>(dlg, b => b.Text == "Open" || b.Text == "Save").PerformClick());
                return true;
            };
        }

        /// <summary>Opens a window by name as a page does, and returns it.</summary>
        public static T Open<T>() where T : Form
        {
            // Passes the window's type name followed by "|1". It returns null if no visible window
            // of that type appears during this call.
            Page("FormOpen", typeof(T).Name + "|1");
            return Find<T>();
        }

        /// <summary>A page's call, as the browser hands it to the registered jsObj.</summary>
        public static void Page(string cmd, string value)
        {
            new JsEvent().CallProgram(cmd, value);
        }
    }
}
