namespace DrameTec.ColorPicker {
	/// <summary>
	/// Both fields are public and writable, so event handlers can change them.
	/// </summary>
	public class ColorPostBackEventArgs : System.EventArgs {
		/// <summary>
		/// Gets or sets the color value (string), which is the color value selected in the ColorPicker.
		/// </summary>
		/// <returns>color value (string), which is the color value selected in the ColorPicker</returns>
		public string Color;

		/// <summary>
		/// Gets or sets the previous color value (string), which is the color value selected in the ColorPicker before the change.
		/// </summary>
		/// <returns>previous color value (string), which is the color value selected in the ColorPicker before the change</returns>
		public string PreviousColor;

		/// <summary>
		/// Initializes a new instance of the ColorPostBackEventArgs class.
		/// </summary>
		public ColorPostBackEventArgs(string oldColor, string newColor) {
			// The constructor takes the old colour first and the new colour second, so callers
			// must pass them in that order; swapping them would report the change backwards.
			Color = newColor;
			PreviousColor = oldColor;
		}
	}
}
