// Stand-in for the native host program that loads these dialogs: it does the host's part in starting
// each assistant and the About box. It allocates the native objects the bridges point at,
// creates the assistant with those bridges over the simulated analyzer, and shows it modally, owned
// by the host's main window (a hidden form).
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using XPCLR;

public static unsafe class Program
{
	private static Form s_frmMainWindow;

	[STAThread]
	public static int Main(string[] astrArgs)
	{
		string strDialog = astrArgs.Length > 0 ? astrArgs[0] : "";
		int nArg = astrArgs.Length > 1 ? int.Parse(astrArgs[1]) : -1;
		Form form;

		Analyzer.PowerUp();
		switch (strDialog)
		{
			case "ai":
				form = CreateAICalWizard(nArg < 0 ? 1 : nArg, Allocate<CDialogEx>());
				break;
			case "ao":
				form = CreateAOCalWizard(nArg < 0 ? 1 : nArg, Allocate<CDialogEx>());
				break;
			case "cmw":
				form = CreateChangeModuleWizard(nArg < 0 ? 0 : nArg, CreateMainWindow());
				break;
			case "about":
				form = CreateAboutForm();
				break;
			default:
				Console.Error.WriteLine("Usage: XPCLR.exe ai [n] | ao [n] | cmw [status] | about");
				return 2;
		}
		form.ShowDialog(new CXPCMWParent(MainWindow.Handle));
		return 0;
	}

	/// <summary>
	/// A zeroed native object, as the host would allocate it; it is freed when the process exits,
	/// as a mixed-mode module frees its native state.
	/// </summary>
	public static T* Allocate<T>() where T : unmanaged
	{
		IntPtr pNative = Marshal.AllocHGlobal(sizeof(T));
		*(T*)pNative = default(T);
		ModuleSupport.ModuleUninitializer._ModuleUninitializer.AddHandler(delegate
		{
			// The handlers may run for both the domain's unload and the process's exit.
			if (pNative != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(pNative);
				pNative = IntPtr.Zero;
			}
		});
		return (T*)pNative;
	}

	private static Form MainWindow
	{
		get
		{
			if (s_frmMainWindow == null)
			{
				s_frmMainWindow = new Form();
				s_frmMainWindow.Text = "Host";
				s_frmMainWindow.Bounds = Screen.PrimaryScreen.WorkingArea;
				s_frmMainWindow.CreateControl();
			}
			return s_frmMainWindow;
		}
	}

	/// <summary>
	/// The host's main window as the module validation assistant reaches it.
	/// </summary>
	public static CWnd* CreateMainWindow()
	{
		CWnd* pMainWindow = Allocate<CWnd>();
		pMainWindow->m_hWnd = (int)MainWindow.Handle;
		return pMainWindow;
	}

	private static XPTABLEExt OpenTable(string strName)
	{
		XPTABLE* pTable = Allocate<XPTABLE>();
		pTable->m_nTable = Analyzer.TableIndex(strName);
		return new XPTABLEExt((nint)pTable);
	}

	/// <summary>
	/// The help ids in IntArray, here and in the other assistants, are the host's, one for each step.
	/// </summary>
	public static AICalWizard CreateAICalWizard(int nAINum, CDialogEx* pDialog)
	{
		AICalWizard wizard = new AICalWizard();
		wizard.AIConfigTable = OpenTable("Analog Input Config");
		wizard.XpHelp = new XPHelpExt(pDialog);
		wizard.XpHelp.IntArray = new int[] { 21001, 21002, 21003, 21004 };
		wizard.m_ptrCalibrationWizardExt = new CXPCalibrationWizardExt();
		wizard.SetAINum(nAINum);
		return wizard;
	}

	public static AOCalWizard CreateAOCalWizard(int nAONum, CDialogEx* pDialog)
	{
		AOCalWizard wizard = new AOCalWizard();
		wizard.AOConfigTable = OpenTable("Analog Output Config");
		wizard.AOStatusTable = OpenTable("Analog Output Status");
		wizard.XpHelp = new XPHelpExt(pDialog);
		wizard.XpHelp.IntArray = new int[] { 22001, 22002, 22003, 22004 };
		wizard.m_ptrCalibrationWizardExt = new CXPCalibrationWizardExt();
		wizard.SetAONum(nAONum);
		return wizard;
	}

	public static ChangeModuleWizard CreateChangeModuleWizard(int nModuleValStartStatus, CWnd* pMainWindow)
	{
		ChangeModuleWizard wizard = new ChangeModuleWizard(nModuleValStartStatus);
		wizard.ChangeModule = new XPChangeModuleExt();
		// The analyzer's inactivity timeout, in seconds.
		wizard.ChangeModule.m_nPageTimeoutInterval = 600;
		wizard.GCConfigTable = OpenTable("GC Config");
		wizard.XpHelp = new XPHelpExt(pMainWindow);
		wizard.XpHelp.IntArray = new int[] { 23001, 23002, 23003, 23004, 23005 };
		return wizard;
	}

	public static XpAboutForm CreateAboutForm()
	{
		XpAboutForm form = new XpAboutForm();
		form.VersionStr = typeof(Program).Assembly.GetName().Version.ToString();
		if (Type.GetType("Mono.Runtime") != null)
		{
			// Mono has no ActiveX, and an ActiveX control throws when its window is made: the logo's
			// place stays blank, as missing art does.
			for (int nControl = form.Controls.Count - 1; nControl >= 0; nControl--)
			{
				if (form.Controls[nControl] is AxHost)
				{
					form.Controls.RemoveAt(nControl);
				}
			}
		}
		return form;
	}
}
