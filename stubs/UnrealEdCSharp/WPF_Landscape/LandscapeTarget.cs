// Stand-in for the control library's landscape targets: the entries of the landscape edit window's
// target list (the heightmap, then one per paint layer) with the values the list shows and edits.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace WPF_Landscape
{
	/// <summary>One target of the list. Hardness and the view mode channels raise PropertyChanged
	/// ("Hardness", "Viewmode") when they change; the rest is fixed at construction.</summary>
	public class LandscapeTarget : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		float HardnessValue;
		// The debug colour channels as a bit mask: 1 red, 2 green, 4 blue.
		int ViewmodeValue;

		public LandscapeTarget(string InLayerName, string InLayerDescription, ImageSource InImage, float InHardness, bool InNoBlending, int InViewmode, int InIndex)
		{
			LayerName = InLayerName;
			LayerDescription = InLayerDescription;
			Image = InImage;
			HardnessValue = InHardness;
			NoBlending = InNoBlending;
			ViewmodeValue = InViewmode;
			Index = InIndex;
		}

		public string LayerName { get; private set; }
		public string LayerDescription { get; private set; }
		public ImageSource Image { get; private set; }
		public bool NoBlending { get; private set; }
		/// <summary>The native layer index; negative for an entry with no layer (the heightmap).</summary>
		public int Index { get; private set; }

		public float Hardness
		{
			get
			{
				return HardnessValue;
			}
			set
			{
				if (HardnessValue != value)
				{
					HardnessValue = value;
					OnPropertyChanged("Hardness");
				}
			}
		}

		public bool ViewmodeR
		{
			get { return (ViewmodeValue & 1) != 0; }
			set { SetViewmodeChannel(1, value); }
		}

		public bool ViewmodeG
		{
			get { return (ViewmodeValue & 2) != 0; }
			set { SetViewmodeChannel(2, value); }
		}

		public bool ViewmodeB
		{
			get { return (ViewmodeValue & 4) != 0; }
			set { SetViewmodeChannel(4, value); }
		}

		void SetViewmodeChannel(int Channel, bool bOn)
		{
			int NewValue = bOn ? (ViewmodeValue | Channel) : (ViewmodeValue & ~Channel);
			if (NewValue != ViewmodeValue)
			{
				ViewmodeValue = NewValue;
				OnPropertyChanged("Viewmode");
			}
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

	/// <summary>The target list.</summary>
	public class LandscapeTargets : ObservableCollection<LandscapeTarget>
	{
	}
}
