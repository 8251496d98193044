/*
 * Holds one fingerprint capture: which finger, its image bytes and width and height, all set by
 * the constructor and read-only outside the class.
 */
using RSNet;

namespace QuadeDor.suprema_realscan_run.SupremaWrappers
{
	class SupremaScanResult
	{
		internal RSNetFingerPosition FingerType { get; private set; }
		internal byte[] ImageData { get; private set; }
		internal int Width { get; private set; }
		internal int Height { get; private set; }

		public SupremaScanResult(RSNetFingerPosition fingerType, byte[] imageData, int width, int height)
		{
			this.FingerType = fingerType;
			// Keeps the caller's array reference without copying, so later writes to that array
			// show through ImageData.
			this.ImageData = imageData;
			this.Width = width;
			this.Height = height;
		}
	}
}
