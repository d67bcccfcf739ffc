using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Callback to be invoked when a
	/// <see cref="PendingResult{R}">PendingResult</see>
	/// is completed.
	/// </summary>
	public interface ResultCallback<R> where R:Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>Called when the <code>result</code> is ready.</summary>
		void onResult(R result);
	}
}
