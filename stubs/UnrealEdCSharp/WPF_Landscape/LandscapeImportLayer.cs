// Stand-in for the control library's landscape import layers: the rows of the landscape edit
// window's import list, each a layer name and the file its weights are read from.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace WPF_Landscape
{
	/// <summary>One import row. Blank while both fields are empty.</summary>
	public class LandscapeImportLayer : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		string LayerNameValue = "";
		string LayerFilenameValue = "";

		public string LayerName
		{
			get { return LayerNameValue; }
			set
			{
				if (LayerNameValue != value)
				{
					LayerNameValue = value;
					OnPropertyChanged("LayerName");
				}
			}
		}

		public string LayerFilename
		{
			get { return LayerFilenameValue; }
			set
			{
				if (LayerFilenameValue != value)
				{
					LayerFilenameValue = value;
					OnPropertyChanged("LayerFilename");
				}
			}
		}

		public bool IsBlank
		{
			get { return string.IsNullOrEmpty(LayerNameValue) && string.IsNullOrEmpty(LayerFilenameValue); }
		}

		void OnPropertyChanged(string Name)
		{
			PropertyChangedEventHandler Handler = PropertyChanged;
			if (Handler != null)
			{
				Handler(this, new PropertyChangedEventArgs(Name));
			}
		}
	}

	/// <summary>The import list. It keeps one blank row at the end to be filled in: filling it in
	/// adds the next.</summary>
	public class LandscapeImportLayers : ObservableCollection<LandscapeImportLayer>
	{
		public LandscapeImportLayers()
		{
			CheckNeedNewEntry();
		}

		/// <summary>Adds a blank row at the end unless the last row is blank already.</summary>
		public void CheckNeedNewEntry()
		{
			if (Count == 0 || !this[Count - 1].IsBlank)
			{
				LandscapeImportLayer NewEntry = new LandscapeImportLayer();
				NewEntry.PropertyChanged += (Sender, Args) => CheckNeedNewEntry();
				Add(NewEntry);
			}
		}
	}
}
