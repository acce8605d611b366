using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using DBFramework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Helpers of the tests: new databases from the shipped schemas, the main window on them,
// private members by name, and modal dialogs (MessageBox included) answered while a handler waits.
public static class TestEnv
{
    // a new empty folder for the databases
    public static string NewDbFolder()
    {
        // The "N" format gives 32 hex digits without hyphens, so each call gets a folder of its
        // own and no two tests share a database.
        string dir = Path.Combine(Path.GetTempPath(), "cydefen-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // a new database made from a shipped schema, as the program makes it
    public static DBConnect NewDb(string folder, string schema)
    {
        return CydeFen.Form1.openDatabase(Path.Combine(folder, Path.GetFileNameWithoutExtension(schema) + ".db"), schema);
    }

    // texts of the modal dialogs that were answered
    public static List<string> Dialogs = new List<string>();
    // answers a modal dialog; default: a MessageBox gets OK/Yes, other dialogs are closed
    public static Func<Form, bool> OnDialog;

    private static Timer dialogTimer;

    public static void WatchDialogs()
    {
        // One timer per process. Later calls keep the running one, so the tick handler is never
        // attached twice.
        if (dialogTimer != null) return;
        dialogTimer = new Timer { Interval = 50 };
        dialogTimer.Tick += (s, e) =>
        {
            // This iterates over a copy, because answering a dialog closes it and changes
            // Application.OpenForms during the loop.
            foreach (Form f in new List<Form>(ApplicationOpenForms()))
            {
                // The Tag keeps a dialog that is still closing from being logged and answered
                // again on a later tick.
                if (!f.Modal || !f.Visible || f.Tag as string == "answered") continue;
                // A handler that returns true has taken the dialog over, so it is neither logged
                // nor answered here.
                if (OnDialog != null && OnDialog(f)) continue;
                f.Tag = "answered";
                Dialogs.Add(f.Text + ": " + AllText(f));
                // Any result other than None ends a modal form, so Yes also closes a MessageBox
                // that shows only OK.
                f.DialogResult = f.GetType().Name.Contains("MessageBox") ? DialogResult.Yes : DialogResult.Cancel;
            }
        };
        dialogTimer.Start();
    }

    private static IEnumerable<Form> ApplicationOpenForms()
    {
        foreach (Form f in Application.OpenForms) yield return f;
    }

    public static string AllText(Control c)
    {
        string s = c.Text;
        if (c.GetType().Name.Contains("MessageBox")) // Mono's MessageBox paints its text
            foreach (FieldInfo fi in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (fi.FieldType == typeof(string)) s += " " + fi.GetValue(c);
        foreach (Control k in c.Controls) s += " " + AllText(k);
        return s;
    }

    // the main window on new databases in a temporary folder, started as the program starts it
    public static CydeFen.Form1 StartForm1(string dbFolder)
    {
        WatchDialogs();
        Dialogs.Clear();
        // The program reads its folders from these values, so they are rewritten on every start to
        // point the window at this test's folder.
        RegistryKey ttKey = Registry.Users.CreateSubKey(@".DEFAULT\Software\TT-Agility");
        ttKey.SetValue("DB-Path", dbFolder);
        ttKey.SetValue("Backup-Path", dbFolder);
        ttKey.SetValue("Export-Path", dbFolder);
        ttKey.SetValue("Report-Path", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report"));
        ttKey.Close();
        var form = new CydeFen.Form1();
        form.Show();
        // Lets the window finish showing before the test touches its controls.
        Application.DoEvents();
        return form;
    }

    public static System.Collections.Generic.List<string> ItemTexts(ComboBox cb)
    {
        var l = new List<string>();
        foreach (object o in cb.Items) l.Add(cb.GetItemText(o));
        return l;
    }

    public static T Get<T>(object o, string name)
    {
        // Walks up the base types, because GetField does not return private fields that a base
        // class declares.
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (fi != null) return (T)fi.GetValue(fi.IsStatic ? null : o);
        }
        throw new MissingFieldException(o.GetType().Name, name);
    }

    public static object Call(object o, string name, params object[] args)
    {
        // Only the runtime type is searched, and an overloaded name makes GetMethod throw
        // AmbiguousMatchException.
        MethodInfo mi = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        if (mi == null) throw new MissingMethodException(o.GetType().Name, name);
        // Unwrapped so that the test sees the handler's own exception.
        try { return mi.Invoke(mi.IsStatic ? null : o, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }
}
