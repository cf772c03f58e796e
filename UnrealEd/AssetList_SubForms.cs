using System.Windows.Forms;

namespace UnrealEd
{
	/// <summary>
	/// Method prototype for a color picker property change function
	/// </summary>
	delegate void ColorPickerPropertyChangeFunction();
}
