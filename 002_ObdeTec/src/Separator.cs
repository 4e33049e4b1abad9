using System;

using Xamarin.Forms;

#pragma warning disable 1591

namespace ObdeTec
{
	/// <summary>
	/// Type of orientation.
	/// </summary>
	public enum SeparatorOrientation
	{
		/// <summary>
		/// Vertical is the first member, so the default Orientation of a new Separator is Vertical.
		/// </summary>
		Vertical,
		Horizontal
	}

	/// <summary>
	/// Type of stroke.
	/// </summary>
	public enum StrokeType
	{
		/// <summary>
		/// Solid is the first member, so a Separator defaults to a solid stroke.
		/// </summary>
		Solid,
		Dotted,
		Dashed
	}

	/// <summary>
	/// Separator trait.
	/// </summary>
	public class Separator : View
	{
		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		/// <value>The color.</value>
		public Color Color { get; set; }

		/// <summary>
		/// Gets or sets the orientation.
		/// </summary>
		/// <value>The orientation.</value>
		public SeparatorOrientation Orientation { get; set; }

		/// <summary>
		/// Gets or sets the type of the stroke.
		/// </summary>
		/// <value>The type of the stroke.</value>
		public StrokeType StrokeType { get; set; }

		/// <summary>
		/// Gets or sets the thickness.
		/// </summary>
		/// <value>The thickness.</value>
		public double Thickness { get; set; }

		/// <summary>
		/// Gets or sets the spacing before the line.
		/// </summary>
		/// <value>The spacing before.</value>
		public double SpacingBefore { get; set; }

		/// <summary>
		/// Gets or sets the spacing after the line.
		/// </summary>
		/// <value>The spacing after.</value>
		public double SpacingAfter { get; set; }
	}
}
