using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TALRITIX;
using Xunit;

// The program keeps its state in statics (Module1, CFUNC, the device), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as a user would: the main window with the stand-in device that
/// TALRITIX_DEVICE picks, under the German culture.
/// </summary>
static class App
{
	public static Main_Form Start(string device)
	{
		if (CFUNC.run)
		{
			Module1.thread_stopping = true;
			CFUNC.run = false;
			Thread.Sleep(300);
		}
		foreach (Form f in Snapshot())
			f.Dispose();
		Module1.read_setup_temp = false;
		Module1.supervisor = false;
		CFUNC.dev_value = "";
		CFUNC.dev_status = 0;
		CFUNC.chg_range = false;
		CultureInfo de = new CultureInfo("de-DE");
		Thread.CurrentThread.CurrentCulture = de;
		Thread.CurrentThread.CurrentUICulture = de;
		CultureInfo.DefaultThreadCurrentCulture = de;
		Environment.SetEnvironmentVariable("TALRITIX_DEVICE", device);
		Main_Form m = new Main_Form();
		m.Show();
		Application.DoEvents();
		return m;
	}

	static Form[] Snapshot()
	{
		Form[] open = new Form[Application.OpenForms.Count];
		for (int i = 0; i < open.Length; i++)
			open[i] = Application.OpenForms[i];
		return open;
	}

	public static setup_Form Setup(Main_Form m)
	{
		m.button2.PerformClick();
		Application.DoEvents();
		return (setup_Form)Application.OpenForms["setup_Form"];
	}

	/// <summary>
	/// Runs the message loop until the condition holds, at most ms milliseconds.
	/// </summary>
	public static bool Until(Func<bool> done, int ms)
	{
		Stopwatch w = Stopwatch.StartNew();
		while (!done() && w.ElapsedMilliseconds < ms)
		{
			Application.DoEvents();
			Thread.Sleep(20);
		}
		return done();
	}

	/// <summary>
	/// Raises an event the way the control itself does, through its On... method.
	/// </summary>
	public static void Raise(Control c, string method, EventArgs e)
	{
		c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
	}
}
