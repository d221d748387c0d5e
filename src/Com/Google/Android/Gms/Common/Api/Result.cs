namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// A result of an API call that carries its status.
	/// </summary>
	public interface Result
	{
		/// <summary>
		/// Returns the status that tells whether the API call succeeded.
		/// </summary>
		Status getStatus();
	}
}
