// Stand-in for the native host program that loads these dialogs: it does the host's part in starting
// each assistant. It allocates the native objects the 003_part bridges point at, creates the
// assistant with those bridges over the simulated analyzer, and shows it modally, owned by the
// host's main window (a hidden form).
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
		string strJob = astrArgs.Length > 0 ? astrArgs[0] : "";
		int nArg = astrArgs.Length > 1 ? int.Parse(astrArgs[1]) : -1;
		Form form;

		Analyzer.PowerUp();
		switch (strJob)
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
		try
		{
			form.ShowDialog(new CXPCMWParent(MainWindow.Handle));
		}
		catch (NotImplementedException e)
		{
			// Mono has no ActiveX, so the About box's logo control cannot be shown there.
			Console.Error.WriteLine(form.Text + " cannot be shown here: " + e.Message);
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// A zeroed native object, as the host would allocate it.
	/// </summary>
	public static T* Allocate<T>() where T : unmanaged
	{
		T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
		*p = default(T);
		return p;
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

	public static AICalWizard CreateAICalWizard(int nAINum, CDialogEx* pDialog)
	{
		AICalWizard wizard = new AICalWizard();
		wizard.AIConfigTable = OpenTable("Analog Input Config");
		wizard.XpHelp = new XPHelpExt(pDialog);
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
		return wizard;
	}

	public static XpAboutForm CreateAboutForm()
	{
		XpAboutForm form = new XpAboutForm();
		form.VersionStr = typeof(Program).Assembly.GetName().Version.ToString();
		return form;
	}
}
