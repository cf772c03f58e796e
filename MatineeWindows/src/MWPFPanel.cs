using System;
using System.ComponentModel;
using System.Windows.Controls;

/// <summary>
/// Base of the module's panels: a user control whose content is read from a loose XAML view. The
/// view's bindings bind to the panel's own properties. A frame shows the panel (MWPFFrame).
/// </summary>
class MWPFPanel : UserControl, INotifyPropertyChanged
{
	protected MWPFFrame ParentFrame;

	public event PropertyChangedEventHandler PropertyChanged;

	public MWPFPanel(String InXamlName)
	{
		Content = Module1.LoadXaml(InXamlName);
		DataContext = this;
	}

	public virtual void SetParentFrame(MWPFFrame InParentFrame)
	{
		ParentFrame = InParentFrame;
	}

	public MWPFFrame GetParentFrame()
	{
		return ParentFrame;
	}

	/// <summary>Every binding reads its property again.</summary>
	public void RefreshAllProperties()
	{
		OnPropertyChanged(null);
	}

	protected void OnPropertyChanged(String InPropertyName)
	{
		PropertyChangedEventHandler Handler = PropertyChanged;
		if (Handler != null)
		{
			Handler(this, new PropertyChangedEventArgs(InPropertyName));
		}
	}
}
