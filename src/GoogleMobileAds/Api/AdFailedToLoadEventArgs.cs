/*
 * Event arguments that carry a settable Message string for an ad that failed to load.
 */
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public AdFailedToLoadEventArgs()
		{
		}

		public string Message { get; set; }
	}
}
