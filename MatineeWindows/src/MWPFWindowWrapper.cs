using System;
using System.Windows.Interop;
using System.Windows.Media;

/// <summary>
/// Base of the module's WPF tool windows: owns the interop window (an HwndSource) that hosts the
/// window's WPF content inside the editor. Subclasses create InteropWindow in their Init method.
/// </summary>
unsafe class MWPFWindowWrapper : IDisposable
{
	protected HwndSource InteropWindow;

	/// <summary>The WPF content hosted in the interop window.</summary>
	public Visual GetRootVisual()
	{
		return InteropWindow.RootVisual;
	}

	/// <summary>The interop window's native handle.</summary>
	public HWND__* GetWindowHandle()
	{
		return (HWND__*)InteropWindow.Handle.ToPointer();
	}

	public virtual void Dispose()
	{
		if (InteropWindow != null)
		{
			InteropWindow.Dispose();
			InteropWindow = null;
		}
	}
}

internal partial class Module1
{
	/// <summary>
	/// Reads a loose XAML view (its file sits beside the module's assembly) and returns its root.
	/// </summary>
	internal static System.Windows.Media.Visual LoadXaml(System.String XamlFileName)
	{
		SetupWPFResources();
		var XamlPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Module1).Assembly.Location), XamlFileName);
		using (var XamlStream = System.IO.File.OpenRead(XamlPath))
		{
			return (System.Windows.Media.Visual)System.Windows.Markup.XamlReader.Load(XamlStream);
		}
	}

	/// <summary>
	/// The editor is not a WPF application, so the shared WPF resources (the Application that holds
	/// them) are made once, by the first window that needs them. It stays until it is shut down
	/// explicitly, not when a window closes.
	/// </summary>
	internal static void SetupWPFResources()
	{
		if (System.Windows.Application.Current == null)
		{
			new System.Windows.Application().ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;
		}
	}

	/// <summary>
	/// Last step of making an interop window: its content, just set as the root visual, gets the
	/// shared WPF resources too when it is the first WPF window of the editor.
	/// </summary>
	internal static void FinishHwndSourceSetup()
	{
		SetupWPFResources();
	}

	/// <summary>
	/// A text block that never takes keyboard focus, to show text inside a control without a focus
	/// stop of its own. The tool tip, style and foreground are applied when given.
	/// </summary>
	internal static System.Windows.Controls.TextBlock GetFocusRemovedTextBlock(System.String InText, System.String InToolTip, System.Windows.Style InStyle, System.Windows.Media.Brush InForeground)
	{
		var Result = new System.Windows.Controls.TextBlock();
		Result.Text = InText;
		Result.Focusable = false;
		if (InToolTip != null)
		{
			Result.ToolTip = InToolTip;
		}
		if (InStyle != null)
		{
			Result.Style = InStyle;
		}
		if (InForeground != null)
		{
			Result.Foreground = InForeground;
		}
		return Result;
	}
}
