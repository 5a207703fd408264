/*
 * Exposes named images from the Licensing.AppResources resources of this assembly through one
 * shared ResourceManager.
 */
using System.Drawing;
using System.Resources;

namespace Licensing
{
	/// <summary>
	/// Strongly typed access to the program's images in AppResources.resx. The art is missing:
	/// each image is a blank placeholder.
	/// </summary>
	class AppResources
	{
		/// <summary>
		/// The base name must match the embedded resource's full name, or every lookup fails.
		/// </summary>
		private static readonly ResourceManager resourceManager = new ResourceManager("Licensing.AppResources", typeof(AppResources).Assembly);

		/// <summary>
		/// Each property looks its object up again by name on every get and casts it: a missing
		/// name yields null, and an object of the wrong type throws InvalidCastException.
		/// </summary>
		internal static Icon earth_preferences { get { return (Icon)resourceManager.GetObject("earth_preferences"); } }
		internal static Bitmap delete { get { return (Bitmap)resourceManager.GetObject("delete"); } }
		internal static Bitmap information { get { return (Bitmap)resourceManager.GetObject("information"); } }
		internal static Bitmap exit { get { return (Bitmap)resourceManager.GetObject("exit"); } }
		internal static Bitmap disk_blue { get { return (Bitmap)resourceManager.GetObject("disk_blue"); } }
		internal static Bitmap disk_blue1 { get { return (Bitmap)resourceManager.GetObject("disk_blue1"); } }
		internal static Bitmap disk_green { get { return (Bitmap)resourceManager.GetObject("disk_green"); } }
		internal static Bitmap copy { get { return (Bitmap)resourceManager.GetObject("copy"); } }
		internal static Bitmap copy1 { get { return (Bitmap)resourceManager.GetObject("copy1"); } }
		internal static Bitmap edit { get { return (Bitmap)resourceManager.GetObject("edit"); } }
		internal static Bitmap flash { get { return (Bitmap)resourceManager.GetObject("flash"); } }
	}
}
